namespace BraraRia.CableSalesQuote {
    
    
    public partial class TZYZBJA_PLSZXHInfo {
        /// <summary>
        /// ContentTable control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Table ContentTable;
        
        /// <summary>
        /// OkButton control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton OkButton;
        
        /// <summary>
        /// CancelButton control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton CancelButton;
        
        /// <summary>
        /// ModelLabel control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel ModelLabel;
        
        /// <summary>
        /// ModelDropDown control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList ModelDropDown;
        
        /// <summary>
        /// GtLabel1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        
        /// <summary>
        /// VoltageDropDown control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList VoltageDropDown;
    }
}
