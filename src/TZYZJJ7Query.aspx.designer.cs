namespace BraraRia.CableSalesQuote
{
	public partial class TZYZJJ7Query
	{
		protected System.Web.UI.WebControls.Table QueryTalbe;
		protected BraraRia.N_CONTROL.gtLabel GtLabel3;
		protected BraraRia.N_CONTROL.gtComboBox cbxPriceTable;
		protected BraraRia.N_CONTROL.gtLabel GtLabel6;
		protected BraraRia.N_CONTROL.gtComboBox cbxPXFS;
	}
}
