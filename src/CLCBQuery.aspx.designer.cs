using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class CLCBQuery
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel GtLabel2;
        protected gtComboBox JgczbComboBox;
        protected gtLabel GtLabel3;
        protected gtTextBox JgczbBbidTextBox;
        protected gtLabel ModelLabel;
        protected gtComboBox ModelComboBox;
        protected gtLabel SpecLabel;
        protected gtTextBox SpecTextBox;
        protected gtLabel TypeLabel;
        protected gtComboBox TypeComboBox;
        protected gtLabel GtLabel1;
        protected gtComboBox GradeComboBox;
        protected gtCheckBox HsjgCheckBox;
        protected gtCheckBox XswlCheckBox;
        protected gtLabel GtLabel6;
        protected gtComboBox SortComboBox;
    }
}
