/*
 * Declares QuoteProductTextImportEntity, an EntityManager mapped by its TableMap attribute to
 * table XLXSBJDMX in DBERP under module 100860000 with workflow off; it adds no members, so its
 * behaviour comes from the base class and that mapping.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.HRNote;
using BraraRia.N_MISPRO.Code;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_MISPRO.Interface;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MISPROAS.TOA;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Filter;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.WorkFlow;
using BraraRia.N_PUBLIC.Page.WorkFlow;
using BraraRia.N_PUBLIC.Page.Attach;
using BraraRia.N_CONTROL.Page.Builder;

namespace BraraRia.CableSalesQuote
{
    #region Page
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000, IsWorkFlow = false)]
    public class QuoteProductTextImportEntity : EntityManager
    {
        #region Constructors

        #endregion
    }
    #endregion
}
