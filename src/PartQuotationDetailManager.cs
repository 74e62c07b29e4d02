/*
 * EntityManager mapped by TableMap to table XLXSBJDMX in DBERP under Umid 100860070, with
 * IsWorkFlow, IsAttach and UseWhr all off. Its empty constructor leaves all behaviour to the base
 * class.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using System.Web.SessionState;
using System.Web.Security;
using BraraRia.N_WORKFLOW;

using System.Web.Services;
using System.Data.SqlClient;

using BraraRia.N_MISPROAS.Pub;
using BraraRia.N_MODEL.ModelBase;

namespace BraraRia.CableSalesQuote
{
    [TableMap(Umid = 100860070, DB = "DBERP", DbTableName = "XLXSBJDMX", IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class PartQuotationDetailManager : EntityManager
    {
        #region 构造函数

        public PartQuotationDetailManager()
        {
        }
        #endregion
    }
}
