namespace BraraRia.CableSalesQuote
{
	public partial class TZYZJJ7Info
	{
		protected BraraRia.N_CONTROL.gtPageControl Tab;
		protected BraraRia.N_CONTROL.gtPagePanel ListPagePanel;
		protected System.Web.UI.UpdatePanel UPSHD;
		protected BraraRia.N_CONTROL.gtAjaxGridView MaterialGrid;
	}
}
