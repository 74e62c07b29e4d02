namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJ_YZXZInfo
    {
        protected global::System.Web.UI.WebControls.Table tbl1;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQD;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxYZID;
        protected global::BraraRia.N_CONTROL.gtLabel lblTB;
        protected global::System.Web.UI.WebControls.HiddenField txtJGBID;
        protected global::System.Web.UI.WebControls.HiddenField txtYZID;
        protected global::System.Web.UI.WebControls.HiddenField txtYZMC;
        protected global::System.Web.UI.WebControls.HiddenField txtLY;
    }
}
