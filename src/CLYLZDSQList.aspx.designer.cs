namespace BraraRia.CableSalesQuote {
    
    
    public partial class CLYLZDSQList {
        
        /// <summary>
        /// grdContentGrid 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;
    }
}
