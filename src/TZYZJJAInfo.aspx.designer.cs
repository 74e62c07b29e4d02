namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJAInfo
    {
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtComboBox CatalogCombo;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected global::BraraRia.N_CONTROL.gtTextBox SpecTextBox;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor1;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor1;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor2;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor2;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor3;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor3;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor4;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor4;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor5;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor5;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor6;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor6;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor7;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor7;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor8;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor8;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor9;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor9;
        protected global::BraraRia.N_CONTROL.gtLabel LblAdjustFactor10;
        protected global::BraraRia.N_CONTROL.gtNumTextBox AdjustFactor10;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected global::BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected global::BraraRia.N_CONTROL.gtDateTime MaintainTime;
        protected global::System.Web.UI.WebControls.HiddenField txtWHRID;
        protected global::System.Web.UI.WebControls.HiddenField txtJGBID;
        protected global::System.Web.UI.WebControls.HiddenField txtYZID;
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_CPMLID;
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_XLGGID;
    }
}
