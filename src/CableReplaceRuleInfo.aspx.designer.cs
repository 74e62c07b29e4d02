namespace BraraRia.CableSalesQuote
{
    public partial class CableReplaceRuleInfo
    {
        protected global::BraraRia.N_CONTROL.gtLabel GtLabelTHQ;
        protected global::BraraRia.N_CONTROL.gtTextBox txtBeforeModel;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabelTHH;
        protected global::BraraRia.N_CONTROL.gtTextBox txtAfterModel;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel12;
        protected global::BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel13;
        protected global::BraraRia.N_CONTROL.gtDateTime datMaintainTime;
        protected global::System.Web.UI.WebControls.HiddenField txtSerialNo;
        protected global::System.Web.UI.WebControls.HiddenField txtWHRID;
        protected global::System.Web.UI.WebControls.HiddenField txtReplaceType;
    }
}
