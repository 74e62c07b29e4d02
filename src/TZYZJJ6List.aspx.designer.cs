namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJ6List
    {
        protected global::BraraRia.N_CONTROL.gtGridView ContentGrid;

        protected global::System.Web.UI.WebControls.HiddenField VoltageLevelList;
    }
}
