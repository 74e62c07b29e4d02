namespace BraraRia.CableSalesQuote
{
	public partial class ModelMatchQueryPage
	{
		protected System.Web.UI.WebControls.Table QueryTable;
		protected BraraRia.N_CONTROL.gtLabel GtLabel8;
		protected BraraRia.N_CONTROL.gtTextBox txtJGBXLXHID;
		protected System.Web.UI.WebControls.TableCell TableCell3;
		protected BraraRia.N_CONTROL.gtCheckBox chJGBXHJQPP;
		protected BraraRia.N_CONTROL.gtLabel GtLabel18;
		protected BraraRia.N_CONTROL.gtTextBox txtBJDXLXHID;
		protected System.Web.UI.WebControls.TableCell TableCell1;
		protected BraraRia.N_CONTROL.gtCheckBox chBJDXHJQPP;
		protected BraraRia.N_CONTROL.gtLabel GtLabel4;
		protected BraraRia.N_CONTROL.gtComboBox cbxPXFS;
	}
}
