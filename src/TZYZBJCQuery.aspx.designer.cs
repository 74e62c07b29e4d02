namespace BraraRia.CableSalesQuote {
    
    
    public partial class TZYZBJCQuery {
        
        /// <summary>
        /// QueryTalbe 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Table QueryTalbe;

        /// <summary>
        /// GtLabel4 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;

        /// <summary>
        /// cbxJGBID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxJGBID;

        /// <summary>
        /// GtLabel1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;

        /// <summary>
        /// cbxCPML 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxCPML;
    }
}
