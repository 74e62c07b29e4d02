using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class BJPF_FDQuery
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel ModelLabel;
        protected gtTextBox ModelTextBox;
        protected System.Web.UI.WebControls.TableCell TableCell3;
        protected gtCheckBox ModelCheckBox;
        protected gtLabel SpecLabel;
        protected gtTextBox SpecTextBox;
        protected System.Web.UI.WebControls.TableCell TableCell2;
        protected gtCheckBox SpecCheckBox;
        protected gtLabel GtLabel9;
        protected gtCheckedDropDownList GradeDropDown;
        protected gtLabel TypeLabel;
        protected gtComboBox TypeComboBox;
    }
}
