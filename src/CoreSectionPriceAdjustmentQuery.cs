/*
 * Registers the query fields for adjusting cored base prices: a price adjustment table, then range
 * bounds on the main core section's start and end.
 */
using System.Web;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW.G_BASIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 调整有芯基价目的字段项定义类
    /// </summary>
    public class CoreSectionPriceAdjustmentQuery : TBaseNamedQuery
    {
        public CoreSectionPriceAdjustmentQuery()
        {
            this.AddFieldDefs("JGBID", "调价表", false);            
            
            // Start and end each get a >= and a <= field, so both can be bounded.
            this.AddFieldDefs("ZXJMSDY", "主芯截面始>=");
            this.AddFieldDefs("ZXJMSXY", "主芯截面始<=");

            this.AddFieldDefs("ZXJMZDY", "主芯截面止>=");
            this.AddFieldDefs("ZXJMZXY", "主芯截面止<=");
        }
    }
}
