/*
 * Maps an entity to table TJYZJDKCB in DBERP with a fixed Umid and no workflow, adding no members.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    ///成品交单备件管理_业主交单库存表批量设置
    ///成品交单备件管理_业主交单库存表批量设置.cs
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "TJYZJDKCB", Umid = 100860130, IsWorkFlow = false)]
    public class AdjustmentRuleEntity : EntityManager
    {
        public AdjustmentRuleEntity() : base()
        {
        }
    }
}
