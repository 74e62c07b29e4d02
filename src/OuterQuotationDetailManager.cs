/*
 * EntityManager tied by TableMap to table XLWBBJDMX in DBERP under Umid 100860043, with IsWorkFlow
 * off. The class adds no members of its own, so all behaviour comes from the EntityManager base.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using System.Web.SessionState;
using System.Web.Security;

using System.Web.Services;
using BraraRia.N_MODEL.Page.Attribute;

using System.Data.SqlClient;
using System.Data.Common;
using BraraRia.N_MODEL.BaseClass;

using BraraRia.N_MISPROAS.Pub;
using BraraRia.N_MISPROAS.Caching;

namespace BraraRia.CableSalesQuote
{
    [TableMap(Umid = 100860043, DB = "DBERP", DbTableName = "XLWBBJDMX", IsWorkFlow = false)]
    public class OuterQuotationDetailManager : EntityManager
    {
        #region 结尾

        #endregion
    }
}
