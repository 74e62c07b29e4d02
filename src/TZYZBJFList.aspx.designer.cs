namespace BraraRia.CableSalesQuote {
    
    
    public partial class TZYZBJFList {
        
        /// <summary>
        /// Table1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Table Table1;

        /// <summary>
        /// GtToolButton1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton GtToolButton1;

        /// <summary>
        /// grdContentGrid 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;

        /// <summary>
        /// txtFirstYZID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtFirstYZID;

        /// <summary>
        /// txtTJYZList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 如果修改了此字段，请将字段声明从设计器文件中移动到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField txtTJYZList;
    }
}
