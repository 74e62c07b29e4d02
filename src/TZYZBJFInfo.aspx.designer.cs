using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJFInfo
    {
        protected gtLabel GtLabel3;
        protected gtComboBox cbxDTCLID;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel1;
        protected gtTextBox txtXXJGID;
        protected gtLabel GtLabel4;
        protected gtNumTextBox txtBJSLXX;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtBJSLSX;
        protected gtLabel lblBJSLDW;
        protected gtLabel lblTJYZ1;
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblTJYZ11;
        protected gtNumTextBox txtTJYZ11;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblTJYZ12;
        protected gtNumTextBox txtTJYZ12;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblTJYZ13;
        protected gtNumTextBox txtTJYZ13;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblTJYZ14;
        protected gtNumTextBox txtTJYZ14;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblTJYZ15;
        protected gtNumTextBox txtTJYZ15;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblTJYZ16;
        protected gtNumTextBox txtTJYZ16;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblTJYZ17;
        protected gtNumTextBox txtTJYZ17;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblTJYZ18;
        protected gtNumTextBox txtTJYZ18;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblTJYZ19;
        protected gtNumTextBox txtTJYZ19;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;
        protected gtLabel lblTJYZ20;
        protected gtNumTextBox txtTJYZ20;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_XXJGID;
        protected HiddenField txtOLD_DTCLID;
        protected HiddenField txtOLD_BJSLXX;
        protected HiddenField txtOLD_BJSLSX;
    }
}
