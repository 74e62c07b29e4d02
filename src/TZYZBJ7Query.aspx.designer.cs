namespace BraraRia.CableSalesQuote {
    
    
    public partial class TZYZBJ7Query {
        
        /// <summary>
        /// QueryTalbe control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        
        /// <summary>
        /// GtLabel4 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        
        /// <summary>
        /// PriceTableDropDown control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox PriceTableDropDown;
        
        /// <summary>
        /// GtLabel14 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel14;
        
        /// <summary>
        /// ProductCategoryDropDown control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox ProductCategoryDropDown;
        
        /// <summary>
        /// GtLabel1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        
        /// <summary>
        /// ModelDropDown control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox ModelDropDown;
        
        /// <summary>
        /// GtLabel2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        
        /// <summary>
        /// VoltageDropDown control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox VoltageDropDown;
        
        /// <summary>
        /// NoMaterialListCheck control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtCheckBox NoMaterialListCheck;
        
        /// <summary>
        /// GtLabel16 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel16;
        
        /// <summary>
        /// MaterialListNoBox control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox MaterialListNoBox;
        
        /// <summary>
        /// GtLabel3 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        
        /// <summary>
        /// ConductorStructureBox control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox ConductorStructureBox;
        
        /// <summary>
        /// GtLabel5 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        
        /// <summary>
        /// CoreAreaMinStartBox control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtNumTextBox CoreAreaMinStartBox;
        
        /// <summary>
        /// GtLabel6 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        
        /// <summary>
        /// CoreAreaMaxStartBox control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtNumTextBox CoreAreaMaxStartBox;
        
        /// <summary>
        /// GtLabel7 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;
        
        /// <summary>
        /// CoreAreaMinEndBox control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtNumTextBox CoreAreaMinEndBox;
        
        /// <summary>
        /// GtLabel8 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel8;
        
        /// <summary>
        /// CoreAreaMaxEndBox control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtNumTextBox CoreAreaMaxEndBox;
    }
}
