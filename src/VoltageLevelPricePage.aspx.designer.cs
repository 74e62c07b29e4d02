using System.Web.UI.WebControls;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class VoltageLevelPricePage
    {
        protected gtLabel GtLabel3;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel7;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxST;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel1;
        protected gtTextBox txtTJDH;
        protected gtLabel adjustFactor1Label;
        protected gtNumTextBox adjustFactor1Box;
        protected gtLabel adjustFactor2Label;
        protected gtNumTextBox adjustFactor2Box;
        protected gtLabel adjustFactor3Label;
        protected gtNumTextBox adjustFactor3Box;
        protected gtLabel adjustFactor4Label;
        protected gtNumTextBox adjustFactor4Box;
        protected gtLabel adjustFactor5Label;
        protected gtNumTextBox adjustFactor5Box;
        protected gtLabel adjustFactor6Label;
        protected gtNumTextBox adjustFactor6Box;
        protected gtLabel adjustFactor7Label;
        protected gtNumTextBox adjustFactor7Box;
        protected gtLabel adjustFactor8Label;
        protected gtNumTextBox adjustFactor8Box;
        protected gtLabel adjustFactor9Label;
        protected gtNumTextBox adjustFactor9Box;
        protected gtLabel adjustFactor10Label;
        protected gtNumTextBox adjustFactor10Box;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLGGID;
        protected HiddenField txtOLD_XLBZID;
        protected HiddenField txtOLD_DYDJID;
    }
}
