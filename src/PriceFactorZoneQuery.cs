/*
 * Registers fourteen query fields, each with a Chinese display label, when this named query is
 * constructed.
 */
using BraraRia.N_MODEL.Page;
using System.Web;

namespace BraraRia.CableSalesQuote
{
    //报价主界面模型
    public class PriceFactorZoneQuery : TBaseNamedQuery
    {
        public PriceFactorZoneQuery()
            : base()
        {
            // Only this field is registered with a third argument, false.
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("CPMLID", "产品目录");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("DYDJID", "电压等级");
            // Going by their labels, these eight fields give >= and <= bounds on the start and end
            // of main-core cross-section and of quoted quantity.
            AddFieldDefs("ZXJMSDY", "主芯截面始>=");
            AddFieldDefs("ZXJMSXY", "主芯截面始<=");
            AddFieldDefs("ZXJMZDY", "主芯截面止>=");
            AddFieldDefs("ZXJMZXY", "主芯截面止<=");
            AddFieldDefs("BJSLSDY", "报价数量始>=");
            AddFieldDefs("BJSLSXY", "报价数量始<=");
            AddFieldDefs("BJSLZDY", "报价数量止>=");
            AddFieldDefs("BJSLZXY", "报价数量止<=");
            AddFieldDefs("YCLQDCXWSZ", "依材料清单查询未设置型号+电压");
            AddFieldDefs("CLYLZDDH", "材料用量制定单号");

        }
    }
}
