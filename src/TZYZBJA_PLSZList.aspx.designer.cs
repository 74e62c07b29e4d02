namespace BraraRia.CableSalesQuote {
    
    
    public partial class TZYZBJA_PLSZList {
        /// <summary>
        /// Tab control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtPageControl Tab;
        
        /// <summary>
        /// SpecPricePanel control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtPagePanel SpecPricePanel;
        
        /// <summary>
        /// UPSHD control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.UpdatePanel UPSHD;
        
        /// <summary>
        /// SpecPriceGrid control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtAjaxGridView SpecPriceGrid;
        
        /// <summary>
        /// ModelIdField control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField ModelIdField;
        
        /// <summary>
        /// VoltageIdField control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField VoltageIdField;
    }
}
