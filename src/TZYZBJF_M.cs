/*
 * Defines a named-query entity with seven filter fields: JGBID (passed false as a third argument),
 * DYDJID, XXJGID, and >= / <= bounds on BJSLS and BJSLZ.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Util; 



namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 快速检索实体
    /// </summary>
    public class TZYZBJF_M : TBaseNamedQuery
    {
        public TZYZBJF_M()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("XXJGID", "芯线结构");

            AddFieldDefs("BJSLSDY", "报价数量始>=");
            AddFieldDefs("BJSLSXY", "报价数量始<=");
            AddFieldDefs("BJSLZDY", "报价数量止>=");
            AddFieldDefs("BJSLZXY", "报价数量止<=");
          
        }
    }
}
