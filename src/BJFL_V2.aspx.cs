/*
 * Declares two table-mapped entity classes and one plain data holder. Both EntityManager
 * subclasses have empty bodies, so their table, database and Umid come only from the TableMap
 * attribute and their behaviour only from the base class. ClassificationCalcItem just carries five
 * string properties.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_RELATION;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// IsWorkFlow, IsAttach and UseWhr are all set to false. The class body adds nothing, so the
    /// attribute values are the only settings specific to this entity.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCL", Umid = 100860023, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class ClassificationQuote:EntityManager
    {
    }

    /// <summary>
    /// 报价分类及计算陆名信息
    /// </summary>
    public class ClassificationCalcItem
    { 
        /// <summary>
        /// 报价分类ID
        /// </summary>
        public string XLXSBJFLJSLM_BJFLID { get { return _XLXSBJFLJSLM_BJFLID; } set { _XLXSBJFLJSLM_BJFLID = value; } }
        public string XLXSBJFLJSLM_JSLX { get { return _XLXSBJFLJSLM_JSLX; } set { _XLXSBJFLJSLM_JSLX = value; } }
        /// <summary>
        /// 陆名类型
        /// </summary>
        public string XLXSBJFLJSLM_LMLX { get { return _XLXSBJFLJSLM_LMLX; } set { _XLXSBJFLJSLM_LMLX = value; } }
        /// <summary>
        /// 陆名ID
        /// </summary>
        public string XLXSBJFLJSLM_LMID { get { return _XLXSBJFLJSLM_LMID; } set { _XLXSBJFLJSLM_LMID = value; } }
        /// <summary>
        /// 异常标志
        /// </summary> 
        public string XLXSBJFLJSLM_YCBZ { get { return _XLXSBJFLJSLM_YCBZ; } set { _XLXSBJFLJSLM_YCBZ = value; } }

        /// <summary>
        /// Every backing field starts as string.Empty, so a newly constructed item returns empty
        /// strings, not null, from each property until something is assigned.
        /// </summary>
        private string _XLXSBJFLJSLM_BJFLID = string.Empty;
        private string _XLXSBJFLJSLM_JSLX = string.Empty;
        private string _XLXSBJFLJSLM_LMLX = string.Empty;
        private string _XLXSBJFLJSLM_LMID = string.Empty;
        private string _XLXSBJFLJSLM_YCBZ = string.Empty;
    }

    /// <summary>
    /// This entity maps a different table under a different Umid from ClassificationQuote and also
    /// sets QuerySelSql. Its empty body means all query and save behaviour comes from
    /// EntityManager.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860063, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
    public class QuoteDetailStats : EntityManager
    {
    }
}
