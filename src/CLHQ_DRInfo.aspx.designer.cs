namespace BraraRia.CableSalesQuote
{
    public partial class CLHQ_DRInfo
    {
        protected global::System.Web.UI.WebControls.Table ImportTable;

        protected global::BraraRia.N_CONTROL.gtToolButton ImportButton;

        protected global::BraraRia.N_CONTROL.gtToolButton CancelButton;

        protected global::BraraRia.N_CONTROL.gtLabel FileLabel;

        protected global::BraraRia.N_CONTROL.gtAsyncFileUpload fupdPost;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;

        protected global::BraraRia.N_CONTROL.gtCheckBox IncludeTaxCheck;

        protected global::BraraRia.N_CONTROL.gtLabel ColumnHintLabel;

        protected global::BraraRia.N_CONTROL.gtLabel InstructionsLabel;

        protected global::System.Web.UI.WebControls.Label lblTitle;
    }
}
