namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJAInfo
    {
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLGGID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLBZID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtTextBox txtTJDH;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ1;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ1;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ11;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ11;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ2;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ2;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ12;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ12;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ3;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ3;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ13;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ13;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ4;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ4;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ14;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ14;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ5;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ5;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ15;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ15;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ6;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ6;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ16;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ16;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ7;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ7;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ17;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ17;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ8;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ8;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ18;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ18;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ9;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ9;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ19;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ19;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ10;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ10;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ20;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ20;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected global::BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected global::BraraRia.N_CONTROL.gtDateTime datWHSJ;
        protected global::System.Web.UI.WebControls.HiddenField txtWHRID;
        protected global::System.Web.UI.WebControls.HiddenField txtJGBID;
        protected global::System.Web.UI.WebControls.HiddenField txtYZID;
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_YZID;
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_XLXHID;
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_XLGGID;
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_XLBZID;
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_DYDJID;
    }
}
