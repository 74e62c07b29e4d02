namespace BraraRia.CableSalesQuote {
    
    
    public partial class XSBJYWPZ_BJXDWLInfo {
        
        /// <summary>
        /// GtLabel3 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        
        /// <summary>
        /// cbxXLXHID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        
        /// <summary>
        /// GtLabel7 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;
        
        /// <summary>
        /// txtXLGGID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLGGID;
        
        /// <summary>
        /// GtLabel12 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel12;
        
        /// <summary>
        /// GtLabel8 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel8;
        
        /// <summary>
        /// cbxXLBZID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLBZID;
        
        /// <summary>
        /// GtLabel9 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel9;
        
        /// <summary>
        /// cbxDYDJID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        
        /// <summary>
        /// GtLabel1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        
        /// <summary>
        /// cbxXLYSID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLYSID;
        
        /// <summary>
        /// GtLabel2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        
        /// <summary>
        /// txtWLID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox txtWLID;
        
        /// <summary>
        /// GtLabel4 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        
        /// <summary>
        /// txtWLMC 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox txtWLMC;
        
        /// <summary>
        /// GtLabel6 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        
        /// <summary>
        /// txtGGXH 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox txtGGXH;
        
        /// <summary>
        /// GtLabel10 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel10;
        
        /// <summary>
        /// txtTH 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox txtTH;
        
        /// <summary>
        /// GtLabel11 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel11;
        
        /// <summary>
        /// txtCZ 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox txtCZ;
        
        /// <summary>
        /// GtLabel18 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel18;
        
        /// <summary>
        /// txtWHR 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtTextBox txtWHR;
        
        /// <summary>
        /// GtLabel5 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        
        /// <summary>
        /// datWHSJ 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtDateTime datWHSJ;
        
        /// <summary>
        /// txtWHRID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtWHRID;
        
        /// <summary>
        /// txtOLDXLXHID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtOLDXLXHID;
        
        /// <summary>
        /// txtOLDXLGGID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtOLDXLGGID;
        
        /// <summary>
        /// txtOLDXLBZID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtOLDXLBZID;
        
        /// <summary>
        /// txtOLDDYDJID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtOLDDYDJID;
        
        /// <summary>
        /// txtOLDXLYSID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtOLDXLYSID;
    }
}
