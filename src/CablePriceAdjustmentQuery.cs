/*
 * Declares the filter fields of a named query: each AddFieldDefs call pairs a field code with its
 * label, and only JGBID passes false as the third argument.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class CablePriceAdjustmentQuery : TBaseNamedQuery
    {
        public CablePriceAdjustmentQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("XLXHID", "线缆型号");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("XLYSID", "颜色");
            // ZXJMS, ZXJMZ, BJSLS and BJSLZ each get one field labelled >= and one labelled <=, so
            // a filter can bound each of them from both sides.
            AddFieldDefs("ZXJMSDY", "主芯截面始>=");
            AddFieldDefs("ZXJMSXY", "主芯截面始<=");
            AddFieldDefs("ZXJMZDY", "主芯截面止>=");
            AddFieldDefs("ZXJMZXY", "主芯截面止<=");
            AddFieldDefs("BJSLSDY", "报价数量始>=");
            AddFieldDefs("BJSLSXY", "报价数量始<=");
            AddFieldDefs("BJSLZDY", "报价数量止>=");
            AddFieldDefs("BJSLZXY", "报价数量止<=");
        }
    }
}
