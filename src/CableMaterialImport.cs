/*
 * Binds table XLXSBJCLWL in DBERP to the EntityManager framework. Its select and update SQL are
 * empty, its insert SQL is a single space, and no delete SQL is given.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCLWL", Umid = 100860013, IsWorkFlow = false, UseWhr = false, IsAttach = false,
        QuerySelSql = "", EntitySelSql = "", UpdateSql = "", InsertSql = " ")]
    
    public class CableMaterialImport : EntityManager
    {
        public CableMaterialImport() { }
    }
}
