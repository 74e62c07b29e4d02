namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkCLQDTX;
    }
}
