namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJ4Info
    {
        protected BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtTextBox txtXXJGID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZXJMXX;
        protected BraraRia.N_CONTROL.gtLabel GtLabel10;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZXJMSX;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ1;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ1;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ2;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ2;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ3;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ3;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ4;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ4;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ5;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ5;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ6;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ6;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ7;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ7;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ8;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ8;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ9;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ9;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ10;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ10;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtTextBox txtBZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtDateTime datWHSJ;
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        protected System.Web.UI.WebControls.HiddenField txtJGBID;
        protected System.Web.UI.WebControls.HiddenField txtYZID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_YZID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_XLXHID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_DYDJID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_XXJGID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_ZXJMSX;
        protected System.Web.UI.WebControls.HiddenField txtOLD_ZXJMXX;
    }
}
