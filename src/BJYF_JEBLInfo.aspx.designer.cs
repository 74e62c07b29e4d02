using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class BJYF_JEBLInfo
    {
        protected gtLabel GtLabel1;
        protected gtComboBox cbxKHSZDPRO;
        protected gtComboBox cbxKHSZDCITY;
        protected gtComboBox cbxKHSZDCOUNTY;
        protected gtLabel GtLabel3;
        protected gtCheckedDropDownList cbxYFJSFS;
        protected gtLabel GtLabel8;
        protected gtNumTextBox txtTCPBL;
        protected gtLabel GtLabel2;
        protected gtLabel GtLabel4;
        protected gtNumTextBox txtLCPBL;
        protected gtLabel GtLabel7;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtXZQHID;
        protected HiddenField txtOLDXZQHID;
    }
}
