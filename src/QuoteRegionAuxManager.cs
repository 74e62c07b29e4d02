/*
 * Entity manager bound by its attribute to the XLXSBJDQYFZB table under Umid 100860071.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_MODEL.Item;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;

//==============================================================
//模块源码生成类：QuoteRegionAuxManager
//==============================================================
namespace BraraRia.CableSalesQuote
{
    //销量报价管理_报价表预付导入

    //页面模块实体，唯一对应的页面模块ID。
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDQYFZB", Umid = 100860071, IsWorkFlow = false,UseWhr = false)]
    public class QuoteRegionAuxManager : EntityManager
    {
        /// <summary>
        /// Adds no members; it only calls the base constructor.
        /// </summary>
        public QuoteRegionAuxManager()
            : base()
        {
        }

    }
}
