namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆装盘配件（盘具）：一种盘具的材质、外径、内径、宽度、品种和它适用的最小、最大装盘长度
    /// （XLUtils.getXLZPPJBLList 的元素）。数值按文本给出，调用方用 StrToFloat 取数。
    /// </summary>
    public class XLZPPJBLModel
    {
        /// <summary>配件材质</summary>
        public string XLZPCD_PJCZ { get; set; } = "";
        /// <summary>配件外径</summary>
        public string XLZPCD_PJWJ { get; set; } = "";
        /// <summary>配件内径</summary>
        public string XLZPCD_PJNJ { get; set; } = "";
        /// <summary>配件宽度</summary>
        public string XLZPCD_PJKD { get; set; } = "";
        /// <summary>最小装盘长度</summary>
        public string XLZPCD_ZXZPCD { get; set; } = "";
        /// <summary>最大装盘长度</summary>
        public string XLZPCD_ZDZPCD { get; set; } = "";
        /// <summary>配件品种</summary>
        public string XLZPPJ_PJPZ { get; set; } = "";
    }
}
