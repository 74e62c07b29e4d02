/*
 * Binds the quote-material table XLXSBJCL in DBERP to an entity with workflow, attachments and
 * UseWhr turned off. It also declares a named query whose filter fields include an exact-match
 * model flag and a start/end pair for main-core cross-section.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCL", Umid = 100860064, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class MaterialRequestEntity : EntityManager
    {
        public MaterialRequestEntity()
        {        
        }
    }

    public class MaterialRequestQueryModel : TBaseNamedQuery
    {
        /// <summary>
        /// Each AddFieldDefs pairs a column key with its on-screen label, so adding or renaming a
        /// filter here changes what the query screen offers.
        /// </summary>
        public MaterialRequestQueryModel()
        {
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("DYDJ", "电压等级");
            AddFieldDefs("ZXJMS", "主芯截面始");
            AddFieldDefs("ZXJMZ", "主芯截面止");
            AddFieldDefs("ZDRWSZ", "制定人未设置");
        }
    }
}
