namespace BraraRia.CableSalesQuote
{
    public partial class BJPF_ZPList
    {
        protected global::System.Web.UI.WebControls.Table CustomButton;
        protected global::BraraRia.N_CONTROL.gtToolButton btnJSPF;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQKPF;
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh;
        protected global::BraraRia.N_CONTROL.gtLabel lblXSSX;
        protected global::BraraRia.N_CONTROL.gtLabel lblXSSXMH;
        protected global::BraraRia.N_CONTROL.gtTextBox txtBJCP;
        protected global::BraraRia.N_CONTROL.gtLabel lblXLWJ;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtXLWJ;
        protected global::BraraRia.N_CONTROL.gtLabel lblDW_HM;
        protected global::System.Web.UI.WebControls.LinkButton newXLWJ;
        protected global::System.Web.UI.WebControls.LinkButton lblBJMS;
        protected global::BraraRia.N_CONTROL.gtLabel lblBJMSMH;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtBJMS;
        protected global::BraraRia.N_CONTROL.gtLabel lblDW_M;
        protected global::BraraRia.N_CONTROL.gtLabel lblPFYZ;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtPFYZZ;
        protected global::BraraRia.N_CONTROL.gtLabel lblDW_PFYZ;
        protected global::BraraRia.N_CONTROL.gtLabel lblZXWQBS;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXWQBS;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::System.Web.UI.WebControls.LinkButton newZXWQBS;
        protected global::System.Web.UI.WebControls.LinkButton lblZDZPCD;
        protected global::BraraRia.N_CONTROL.gtLabel lblZDZPCDMH;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZDZPCD;
        protected global::BraraRia.N_CONTROL.gtLabel lblDW_ZDM;
        protected global::BraraRia.N_CONTROL.gtLabel lblPJZJE;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtPJZJE;
        protected global::BraraRia.N_CONTROL.gtLabel lblDW_PJZJE;
        protected global::BraraRia.N_CONTROL.gtLabel lblFDYQ;
        protected global::BraraRia.N_CONTROL.gtTextBox txtFDYQ;
        protected global::BraraRia.N_CONTROL.gtLabel lblZXZPCD;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXZPCD;
        protected global::BraraRia.N_CONTROL.gtLabel lblDW_ZXM;
        protected global::BraraRia.N_CONTROL.gtLabel lblPJZPZ;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtPJZPZ;
        protected global::BraraRia.N_CONTROL.gtLabel lblDW_PJZPZ;
        protected global::BraraRia.N_CONTROL.gtGridView grdGrid;
        protected global::System.Web.UI.WebControls.HiddenField txtBJDID;
        protected global::System.Web.UI.WebControls.HiddenField txtXH;
        protected global::System.Web.UI.WebControls.HiddenField txtYZID;
        protected global::System.Web.UI.WebControls.HiddenField txtBJFLID;
        protected global::System.Web.UI.WebControls.HiddenField txtXTCPBJYZ;
        protected global::System.Web.UI.WebControls.HiddenField txtXLXHID;
        protected global::System.Web.UI.WebControls.HiddenField txtXLGGID;
        protected global::System.Web.UI.WebControls.HiddenField txtXLBZID;
        protected global::System.Web.UI.WebControls.HiddenField txtDYDJID;
        protected global::System.Web.UI.WebControls.HiddenField txtBJDJLDW;
        protected global::System.Web.UI.WebControls.HiddenField txtDWZL;
        protected global::System.Web.UI.WebControls.HiddenField txtDWXS;
        protected global::System.Web.UI.WebControls.HiddenField txtNewXLWJ;
        protected global::System.Web.UI.WebControls.HiddenField txtNewZXWQBS;
        protected global::System.Web.UI.WebControls.HiddenField txtPJHS;
    }
}
