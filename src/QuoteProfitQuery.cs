/*
 * Registers four named fields, HZFS, XSMX, XSXJ and WGXJ, on a named query; only HZFS passes a
 * third argument, false.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC.View;

namespace BraraRia.CableSalesQuote
{
    public class QuoteProfitQuery : TBaseNamedQuery
    {
        public QuoteProfitQuery()
        {
            AddFieldDefs("HZFS", "汇总方式", false);
            AddFieldDefs("XSMX", "显示明细");
            AddFieldDefs("XSXJ", "显示小计");
            AddFieldDefs("WGXJ", "外购小计");
        }
    }
}
