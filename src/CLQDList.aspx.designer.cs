namespace BraraRia.CableSalesQuote {
    
    
    public partial class CLQDList {
        
        /// <summary>
        /// CustomButton 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Table CustomButton;
        
        /// <summary>
        /// btnAppendMaterial 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton btnAppendMaterial;
        
        /// <summary>
        /// btnCalcMaterialWeight 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton btnCalcMaterialWeight;
        
        /// <summary>
        /// btnCalcLossRate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton btnCalcLossRate;
        
        /// <summary>
        /// btnRefresh1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh1;
        
        /// <summary>
        /// btnSetMaterialRate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton btnSetMaterialRate;
        
        /// <summary>
        /// btnSort 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton btnSort;
        
        /// <summary>
        /// ContentGrid 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtGridView ContentGrid;
        
        /// <summary>
        /// txtCLMXList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtCLMXList;
        
        /// <summary>
        /// txtCLJGBL 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtCLJGBL;
    }
}
