/*
 * Entity manager bound by its attribute to the XLXSJGB table under Umid 100860018, with an empty
 * QuerySelSql.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_MODEL.Item;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW;


//==============================================================
//模块源码生成类：销量报价管理_价格表目录
//==============================================================
namespace BraraRia.CableSalesQuote
{
    //页面模块实体，唯一对应的页面模块ID。
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGB", Umid = 100860018, IsWorkFlow = false, IsAttach = false, UseWhr = false, QuerySelSql="")]
    public class OrgUnitManager : EntityManager
    {
        /// <summary>
        /// Adds no members; it only calls the base constructor.
        /// </summary>
        public OrgUnitManager()
            : base()
        {
        }

    }
}
