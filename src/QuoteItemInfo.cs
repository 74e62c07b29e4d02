/*
 * Declares two row models whose properties are all strings, including quantities, prices and
 * amounts, so readers must parse them. The second model adds HZFS, BJJE and JCL and lacks TZQBJJE.
 */
using BraraRia.N_MODEL.ModelBase;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单明细信息；属性名与查询列名相同，按列名反射赋值
    /// </summary>
    public class QuoteItemInfo : ModelBase
    {
        public string XLXSBJDMX_BJDID { get; set; }
        public string XLXSBJDMX_XH { get; set; }
        public string XLXSBJDMX_BJCP { get; set; }
        public string XLXSBJDMX_BJSL { get; set; }
        public string XLXSBJDMX_CPBJ { get; set; }
        public string XLXSBJDMX_TZQBJJE { get; set; }
        public string XLXSBJDMX_BZ { get; set; }
    }

    /// <summary>
    /// 销售员报价审批汇总明细信息；属性名与查询列名相同，按列名反射赋值
    /// </summary>
    public class XSYBJSPJCLInfo : ModelBase
    {
        public string XLXSBJDMX_BJDID { get; set; }
        public string XLXSBJDMX_XH { get; set; }
        /// <summary>
        /// HZFS is the only property without the XLXSBJDMX_ prefix, so the source query must return
        /// a column named exactly HZFS.
        /// </summary>
        public string HZFS { get; set; }
        public string XLXSBJDMX_BJCP { get; set; }
        public string XLXSBJDMX_BJSL { get; set; }
        public string XLXSBJDMX_CPBJ { get; set; }
        public string XLXSBJDMX_BJJE { get; set; }
        public string XLXSBJDMX_BZ { get; set; }
        public string XLXSBJDMX_JCL { get; set; }
    }
}
