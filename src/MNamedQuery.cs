using System;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价审批的默认查询方案（BidReportService.GetMNamedQuery）：方案名称，以及方案条件中的
    /// 检查汇总方式（1 产品目录，2 产品用途）、是否显示检查明细、是否显示检查小计
    /// </summary>
    [Serializable]
    public class MNamedQuery
    {
        /// <summary>方案名称，没有默认方案时为空</summary>
        public string NQNAME { get; set; } = "";
        /// <summary>检查汇总方式</summary>
        public string JCHZFS { get; set; } = "";
        /// <summary>检查汇总方式名称</summary>
        public string JCHZFSMC { get; set; } = "";
        /// <summary>显示检查明细（Y/N）</summary>
        public string XSJCMX { get; set; } = "";
        /// <summary>显示检查小计（Y/N）</summary>
        public string XSJCXJ { get; set; } = "";
    }
}
