namespace BraraRia.CableSalesQuote
{
	public partial class TZYZJJ5Query
	{
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtComboBox PriceTableSelect;
        protected BraraRia.N_CONTROL.gtLabel GtLabel16;
        protected BraraRia.N_CONTROL.gtTextBox OrderNoTextBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox ModelSelect;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox VoltageGradeSelect;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtNumTextBox MainSectionStartMinBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtNumTextBox MainSectionStartMaxBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected BraraRia.N_CONTROL.gtNumTextBox MainSectionEndMinBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected BraraRia.N_CONTROL.gtNumTextBox MainSectionEndMaxBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected BraraRia.N_CONTROL.gtNumTextBox CoreCountStartMinBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel10;
        protected BraraRia.N_CONTROL.gtNumTextBox CoreCountStartMaxBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel11;
        protected BraraRia.N_CONTROL.gtNumTextBox CoreCountEndMinBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel12;
        protected BraraRia.N_CONTROL.gtNumTextBox CoreCountEndMaxBox;
    }
}
