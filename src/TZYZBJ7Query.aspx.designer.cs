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
        /// cbxJGBID control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        
        /// <summary>
        /// GtLabel14 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel14;
        
        /// <summary>
        /// cbxCPMLID control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxCPMLID;
        
        /// <summary>
        /// GtLabel1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        
        /// <summary>
        /// cbxXLXHID control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        
        /// <summary>
        /// GtLabel2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        
        /// <summary>
        /// cbxDYDJID control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        
        /// <summary>
        /// chkYCLQDCXWSZ control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtCheckBox chkYCLQDCXWSZ;
        
        /// <summary>
        /// GtLabel16 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel16;
        
        /// <summary>
        /// txtCLYLZDDH control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox txtCLYLZDDH;
        
        /// <summary>
        /// GtLabel3 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        
        /// <summary>
        /// txtXLJGID control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLJGID;
        
        /// <summary>
        /// GtLabel5 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        
        /// <summary>
        /// txtZXJMSDY control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXJMSDY;
        
        /// <summary>
        /// GtLabel6 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        
        /// <summary>
        /// txtZXJMSXY control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXJMSXY;
        
        /// <summary>
        /// GtLabel7 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;
        
        /// <summary>
        /// txtZXJMZDY control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXJMZDY;
        
        /// <summary>
        /// GtLabel8 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel8;
        
        /// <summary>
        /// txtZXJMZXY control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXJMZXY;
    }
}
