namespace BraraRia.CableSalesQuote
{
    public partial class MaterialRatioSettingPage
    {
        protected global::System.Web.UI.WebControls.Table MaterialTable;
        protected global::BraraRia.N_CONTROL.gtToolButton ConfirmButton;
        protected global::BraraRia.N_CONTROL.gtToolButton CancelButton;
        protected global::BraraRia.N_CONTROL.gtLabel MaterialNameLabel;
        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList MaterialNameDropDown;
        protected global::BraraRia.N_CONTROL.gtLabel RatioLabel;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtCLJGBL;
    }
}
