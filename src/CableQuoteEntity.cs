/*
 * Declares the entity mapped by its TableMap attribute to table XLXSBJD in database DBERP under
 * module 100860000, with workflow off; the list page uses an instance to carry its query SQL, bind
 * parameters and grid binding.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;

using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价单选择实体。
    /// </summary>
    [TableMap(DB = "DBERP"
    , DbTableName = "XLXSBJD"
    , Umid = 100860000
    , IsWorkFlow = false
    , UseWhr = true
    , QuerySelSql = @""
    , EntitySelSql = @""
    , UpdateSql = @""
    , InsertSql = @""
    , DeleteSql = @"")]
    public class CableQuoteEntity : EntityManager
    {
        public CableQuoteEntity()
            : base()
        { }
    }
}
