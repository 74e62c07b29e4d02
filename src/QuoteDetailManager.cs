/*
 * QuoteDetailManager is an EntityManager with no code of its own. Its TableMapAttribute binds it
 * to XLXSBJDMX in DBERP under Umid 100860037, with IsWorkFlow and UseWhr off and an empty
 * QuerySelSql.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL.WCtrl.NetPark;
using BraraRia.N_CONTROL.WCtrl.UIComponent;
using N_CONTROL = BraraRia.N_CONTROL;



namespace BraraRia.CableSalesQuote
{
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860037, IsWorkFlow = false,
    UseWhr = false, QuerySelSql = "")]
    public class QuoteDetailManager : EntityManager
    {
        #region Page_Load
        public QuoteDetailManager()
        {

        }

        #endregion   

    }
}
