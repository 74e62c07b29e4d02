using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class OuterQuoteItemPickerInfo
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel lblcbx;
        protected gtComboBox cbxDefault;
    }
}
