using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class CXBJD_QRInfo
    {
        protected Table ItemTable;
        protected gtToolButton FeedbackButton;
        protected gtToolButton CloseButton;
        protected gtLabel lblKHID;
        protected LinkButton linkKHID;
        protected gtLabel lbllinkKHIDMH;
        protected gtTextBox txtKHID;
        protected gtLabel CustomerNameLabel;
        protected gtTextBox CustomerNameBox;
        protected gtLabel GtLabel5;
        protected gtTextBox ContactBox;
        protected gtLabel GtLabel6;
        protected gtTextBox ContactPhoneBox;
        protected gtLabel GtLabel7;
        protected gtTextBox ContactFaxBox;
        protected gtLabel GtLabel1;
        protected gtTextBox ProjectIdBox;
        protected gtLabel GtLabel2;
        protected gtTextBox ProjectNameBox;
        protected gtLabel GtLabel3;
        protected gtTextBox txtTXY;
        protected gtLabel GtLabel4;
        protected gtComboBox SalesDeptCombo;
        protected gtLabel GtLabel8;
        protected gtTextBox SalesmanPhoneBox;
        protected gtLabel GtLabel9;
        protected gtTextBox SalesmanFaxBox;
        protected HiddenField txtInfo;
        protected HiddenField ProjectShortNameField;
    }
}
