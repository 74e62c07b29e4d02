namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_WBBJDDRInfo
    {
        protected global::System.Web.UI.WebControls.Table ResultTable;

        protected global::BraraRia.N_CONTROL.gtToolButton ImportButton;

        protected global::BraraRia.N_CONTROL.gtToolButton CloseButton;

        protected global::BraraRia.N_CONTROL.gtLabel ColumnStartLabel;

        protected global::BraraRia.N_CONTROL.gtNumTextBox txtHHS;

        protected global::BraraRia.N_CONTROL.gtLabel RowEndLabel;

        protected global::BraraRia.N_CONTROL.gtNumTextBox RowEndBox;

        protected global::BraraRia.N_CONTROL.gtLabel FileLabel;

        protected global::BraraRia.N_CONTROL.gtAsyncFileUpload fupdPost;

        protected global::BraraRia.N_CONTROL.gtCheckBox chkSheet;

        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList cbxSheetList;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.HiddenField txtLastPath;

        protected global::System.Web.UI.WebControls.HiddenField txtReturn;
    }
}
