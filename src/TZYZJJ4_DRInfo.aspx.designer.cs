namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJ4_DRInfo
    {
        protected global::System.Web.UI.WebControls.Table LayoutTable;

        protected global::BraraRia.N_CONTROL.gtToolButton ConfirmButton;

        protected global::BraraRia.N_CONTROL.gtToolButton CancelButton;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;

        protected global::BraraRia.N_CONTROL.gtComboBox AdjustFactorCombo;

        protected global::BraraRia.N_CONTROL.gtLabel FileLabel;

        protected global::BraraRia.N_CONTROL.gtAsyncFileUpload fupdPost;

        protected global::BraraRia.N_CONTROL.gtCheckBox InsertCheckBox;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.HiddenField txtJGBID;
    }
}
