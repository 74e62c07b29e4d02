using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class CableQuotePricePage
    {
        protected Table CustomButton;
        protected gtLabel LabelMaterialCost;
        protected gtNumTextBox TextMaterialCost;
        protected gtLabel LabelUnit;
        protected gtPageControl Tab;
        protected gtPagePanel ShdPanel;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView ShdGrid;
    }
}
