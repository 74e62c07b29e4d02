using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class BJCPPJDWZLInfo
    {
        protected gtLabel lblXLBJPJDWZL_XLXHID;
        protected gtComboBox cbxXLXHID;
        protected gtLabel lblXLBJPJDWZL_DYDJID;
        protected gtComboBox cbxDYDJID;
        protected gtLabel lblXLBJPJDWZL_XLGGID;
        protected gtTextBox txtXLGGID;
        protected gtLabel lblXLBJPJDWZL_XLBZID;
        protected gtComboBox cbxXLBZID;
        protected gtLabel lblDWZL;
        protected gtNumTextBox txtDWZL;
        protected gtLabel lblBJCPJLDW;
        protected gtTextBox txtBJCPJLDW;
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        protected HiddenField cbxoldXLXHID;
        protected HiddenField cbxoldDYDJID;
        protected HiddenField txtoldXLGGID;
        protected HiddenField cbxoldXLBZID;
        protected HiddenField txtWHRID;
    }
}
