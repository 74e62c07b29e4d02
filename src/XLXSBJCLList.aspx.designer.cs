namespace BraraRia.CableSalesQuote
{
	public partial class XLXSBJCLList
	{
		protected System.Web.UI.WebControls.Table CustomButton;
		protected BraraRia.N_CONTROL.gtToolButton btnQuoteSegments;
		protected BraraRia.N_CONTROL.gtGridView grdContentGrid;
	}
}
