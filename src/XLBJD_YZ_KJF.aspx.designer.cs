namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_YZ_KJFInfo
    {
        protected global::System.Web.UI.WebControls.Table ButtonTable;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQD;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;
        protected global::BraraRia.N_CONTROL.gtLabel lblDCKJF;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtDCKJF;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr4;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTSKJF;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr6;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtBJSL;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr2;
        protected global::BraraRia.N_CONTROL.gtLabel lblZKJF;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZKJF;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr3;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkTS;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkFGGS;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr5;
        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;
    }
}
