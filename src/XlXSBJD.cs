/*
 * Declares three table-mapped entity managers, whose constructors do nothing, and one entity
 * object that builds the query for the columns of an outer quotation. The mapping lives entirely
 * in the attributes. XLXSBJDMX is mapped twice, with UseWhr off in one manager and on in the
 * other. The entity's query depends on two public fields, which must be set before SetQuerySql is
 * called.
 */
using System;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW.Data.WF;
using BraraRia.N_WORKFLOW.Data;
using BraraRia.N_WORKFLOW.Action;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Tool;
using BraraRia.N_MODEL.WebToolFactory;
using BraraRia.N_MODEL.DBQuery;
using BraraRia.N_CONTROL.Control;
using BraraRia.N_COMPRESS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Maps manager 100860001 to XLXSJGBMX in DBERP, with every SQL property set to an empty
    /// string.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSJGBMX",//定义数据表与业务操作区域的关系
   Umid = 100860001,
   IsWorkFlow = false,
   UseWhr = false,
   QuerySelSql = "",
   EntitySelSql = "",
   UpdateSql = "",
   InsertSql = "",
   DeleteSql = "")]
    public class SalesPriceDetailManager : EntityManager
    {//结构表体类(相对报表应该自已设置对应的表体底层对象)
        public SalesPriceDetailManager()
        {

        }
    }
      
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDMX",//定义数据表与业务操作区域的关系
Umid = 100860000, IsWorkFlow = false,
IsAttach = false,
UseWhr=false
)]
    public class WatchedMaterialWeightManager : EntityManager
    {//具体报价单取值
        
        public WatchedMaterialWeightManager()
        {
            
        }
    }
    [EntityTypeAttribute(
Db = "DBERP", Table = "XLWBBJDNR", IsWf = false,
IsWhr = false, WhrPrefix = "", IsAttach = false, DocGrpId = "", DocFjs = "")]
    public class XLBJD_WBBJDLMEntity : EntityObject
    {//外部报价单栏目表体底层对象
        /// <summary>
        /// An empty value turns the query into one that returns no rows; any other value enables
        /// filtering.
        /// </summary>
        public string OuterQuotationId = "";
        /// <summary>
        /// Defaults to a single space rather than empty. It is bound only when OuterQuotationId is
        /// set, so it is never checked on its own.
        /// </summary>
        public string sBJDID=" ";
        public override SqlBuilder SetQuerySql()
        {//设置底层查询对象语句
            // The query text is appended after whatever the base builder already holds.
            SqlBuilder vSQL = base.SetQuerySql();
            vSQL.Add("   select XLWBBJDLM_LMBH,XLWBBJDLM_LMMC,XLWBBJDLM_ZDLMLX  from XLWBBJDLM ");
            vSQL.Add("   where 1 = 1 ");
            if (!OuterQuotationId.Equals(""))
            {
                // For example, OuterQuotationId "A1" with the default sBJDID binds both
                // parameters, so a row must match "A1" and a single space.
                vSQL.Add("   and XLWBBJDLM_WBBJDID =:XLWBBJDLM_WBBJDID and XLWBBJDLM_BJDID=:XLWBBJDLM_BJDID ");
                vSQL.ParamByName("XLWBBJDLM_WBBJDID").Value = OuterQuotationId;
                vSQL.ParamByName("XLWBBJDLM_BJDID").Value = sBJDID;
            }
            else
            {
                // 1 <> 1 is always false, so an unset id returns nothing instead of every row.
                vSQL.Add("  and  1 <> 1 ");
            }
            // Rows come back sorted by the column-number field.
            vSQL.Add("order by XLWBBJDLM_LMBH ");
            return vSQL;
        }
    }
    /// <summary>
    /// This maps the same XLXSBJDMX table as WatchedMaterialWeightManager but enables UseWhr and the
    /// tree query.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDMX",//定义数据表与业务操作区域的关系
Umid = 100860000, IsWorkFlow = false, UseWhr = true,
IsAttach = false, TreeQuerySelSql = " ", QuerySelSql = " ", EntitySelSql = " ")]
    public class QuotationBatchManager : TreeEntityManager
    {//批量替换查找选择取值
        
        public QuotationBatchManager()
        {
            
        }
    }
   
}
