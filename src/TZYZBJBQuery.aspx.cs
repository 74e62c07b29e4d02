/*
 * Sets up a single-query page that picks a price table and validates the choice before querying.
 * Every request hands the module id, name, master, query table and query entity to the base class,
 * then calls InitPage. On the first request the price-table combo box is filled from the database.
 * QueryLogicValid rejects an empty selection before deferring to the base checks.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class SalesUnitQuoteQuery : SingleQueryBase
    {
        /// <summary>
        /// Passed to the base class as CurQueryEntity on every request.
        /// </summary>
        QuoteListQuery queryentity = new QuoteListQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            // These assignments run before base.InitPage() at the end of Page_Load, on postbacks
            // as well.
            UMID = 100860054;
            UMName = "按销售单位调报价";
            CurMaster = Master;
            CurQueryTable = this.QueryTalbe;
            CurQueryEntity = queryentity;
            // The list is built only on the first request and is not rebuilt here on postbacks.
            if (!IsPostBack)
            {
                InitControl();
            }
            base.InitPage();
        }
        protected override bool QueryLogicValid()
        {
            // A blank selection returns false at once, so the base validation is skipped.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;   
            }
            return (base.QueryLogicValid());
        }
        private void InitControl()
        {
            TDatabase ADatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder queryDataSql = new SqlBuilder(ADatabase);
            // Only rows with model 'BJD' and type 'B' are listed, in price-table ID order.
            queryDataSql.Add(@"SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='B' order by XLXSJGB_JGBID");
            DataSet adsResult = ADatabase.OpenDataSet(queryDataSql);
            cbxJGBID.ClearItems();
            for (int i = 0; i < adsResult.Tables[0].Rows.Count; i++)
            {
                string strValue = adsResult.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string strStartDate = adsResult.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string strEnDate = adsResult.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string strJGBMC = adsResult.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty dates show as "--", and other dates go through ConvertDate.
                if (strStartDate.Equals("")) strStartDate = "--";
                else strStartDate = CMISproConvert.ConvertDate(strStartDate);
                if (strEnDate.Equals("")) strEnDate = "--";
                else strEnDate = CMISproConvert.ConvertDate(strEnDate);
                // For example, ID "A1" with no dates and no name gives text "A1|--至--" and value
                // "A1". A name is appended as "|name".
                if (strJGBMC.Equals("")) { 
                              cbxJGBID.Items.Add(new ListItem(strValue + "|" + strStartDate + "至" + strEnDate, strValue));
                }
                else {
                cbxJGBID.Items.Add (new ListItem(strValue + "|" + strStartDate + "至" + strEnDate+"|"+strJGBMC, strValue));
                }
            }
        }
        public MasterSingleQuery Master
        {
            get
            {
                // The cast throws InvalidCastException if the page's master is not a
                // MasterSingleQuery.
                return (MasterSingleQuery)base.Master;
            }
        }
    }
}
