namespace BraraRia.CableSalesQuote
{
	public partial class TZYZJJ8_PLSZList
	{
		protected BraraRia.N_CONTROL.gtPageControl Tab;
		protected BraraRia.N_CONTROL.gtPagePanel ListPagePanel;
		protected System.Web.UI.UpdatePanel UPSHD;
		protected BraraRia.N_CONTROL.gtAjaxGridView FactorGrid;
		protected System.Web.UI.WebControls.HiddenField HiddenCableModelId;
		protected System.Web.UI.WebControls.HiddenField HiddenPriceLevelId;
	}
}
