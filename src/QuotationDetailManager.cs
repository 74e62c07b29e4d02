/*
 * Declares an entity manager mapped by attribute to table XLXSBJDMX in DBERP, adding no members of
 * its own.
 */
using System.Web;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;   //导入工作流类库

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860008, IsWorkFlow = false, UseWhr=false, QuerySelSql = "")]
    public class QuotationDetailManager : EntityManager
    {
    }
}
