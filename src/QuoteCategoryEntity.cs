/*
 * Maps the XLXSBJFL table in DBERP under module 100860023. Every SQL statement in the table
 * attribute is a single space, so the mapping supplies no query, select, insert, update or delete
 * text of its own. The class adds nothing beyond EntityManager.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.LockFunction;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPROAS.Pur;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPROAS.WorkFlow;

namespace BraraRia.CableSalesQuote
{
    /// <summary>                                             
    /// 表名：XLXSBJFL                                                             
    /// 标题：线缆销售报价分类                                                        
    /// 模块编码：Q100860023                                                     
    /// </summary>                                                            
    [TableMapAttribute(DB = "DBERP",
        DbTableName = "XLXSBJFL", Umid = 100860023,
        IsWorkFlow = false, IsAttach = false,
        QuerySelSql = @" ",
        EntitySelSql = @" ",
        UpdateSql = @" ", InsertSql = @" ",
        DeleteSql = @" ")]
    public class QuoteCategoryEntity : EntityManager
    {        
       
        /// <summary>
        /// Empty, so construction does only what EntityManager does.
        /// </summary>
        public QuoteCategoryEntity()
        {
        }        
    }
}
