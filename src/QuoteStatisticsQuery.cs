/*
 * Declares the search fields of the quote statistics query, each registered by key and caption in
 * the constructor for the named-query base class.
 */
using System.Data.SqlClient;

using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单统计
    /// </summary>
    public class QuoteStatisticsQuery : TBaseNamedQuery
    {
        public QuoteStatisticsQuery()
        {
            // BJFLID, HZFS and STATE are the only fields registered with false as the third
            // argument; BJRQS and BJRQZ give the start and end of the quote-date range.
            AddFieldDefs("BJFLID", "报价分类", false);
            AddFieldDefs("HZFS", "汇总方式", false);
            // 报价日期
            AddFieldDefs("BJRQS", "报价日期始");
            AddFieldDefs("BJRQZ", "报价日期止");
            AddFieldDefs("STATE", "流程状态", false);

            AddFieldDefs("KH", "客户");
            AddFieldDefs("XM", "项目");
            AddFieldDefs("TXY", "销售员");
            AddFieldDefs("XSBM", "销售部门");
            AddFieldDefs("XSDW", "销售单位");
            AddFieldDefs("CPYT", "产品用途");
            AddFieldDefs("XH", "型号");
            AddFieldDefs("XSMX", "显示明细");

            AddFieldDefs("DTCLZS", "产品分导体材料展示");

            AddFieldDefs("DCBJCXSY", "多次报价查询所有");
        }

    }
}
