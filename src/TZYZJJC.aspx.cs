/*
 * Runs a query page that will not run a query until a cbxJGBID entry is chosen. On every request
 * Page_Load hands the page's master, query table and query entity to the SingleQueryBase machinery
 * and then calls InitPage. Only the first load calls InitControl, which fills the two combo boxes
 * from the DBERP database. QueryLogicValid does its own empty-selection check before the base
 * class's checks.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
namespace BraraRia.CableSalesQuote
{
    #region 系统代码-查询
    public class TZYZJJCQuery : SingleQueryBase
    {
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }
        /// <summary>
        /// Holds the query state; it reaches the base class through CurQueryEntity on every
        /// request.
        /// </summary>
        private ProductFeatureAdjustmentQuery queryentity = new ProductFeatureAdjustmentQuery();


        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxCPTX;
        protected void Page_Load(object sender, EventArgs e)
        {
            // These assignments run on postbacks as well as on the first load, and all of them
            // happen before InitPage.
            this.UMID = 100860166;
            this.UMName = "按产品特性调表价";
            this.CurMaster = this.Master;
            this.CurQueryTable = this.QueryTalbe;
            this.CurQueryEntity = queryentity;

            // The combo lists are built once, so a postback does not clear them or reset the
            // user's selection.
            if (!Page.IsPostBack)
            {
                InitControl();
            }

            this.InitPage();
        }

        protected override bool QueryLogicValid()
        {
            // An empty or whitespace-only value stops the query with a message. Otherwise the base
            // class's checks decide.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();

        }
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qry = new SqlBuilder(db);
            // Only rows with MXBH 'JZJ' and TJYS 'C' are listed, in ID order.
            qry.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='C' order by XLXSJGB_JGBID");
            DataSet rsTmp = db.OpenDataSet(qry);
            cbxJGBID.ClearItems();
            for (int i = 0; i < rsTmp.Tables[0].Rows.Count; i++)
            {
                string sXLXSJGB_JGBID = rsTmp.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string sXLXSJGB_YXQS = rsTmp.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string sXLXSJGB_YXQZ = rsTmp.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string sXLXSJGB_JGBMC = rsTmp.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                // An empty start or end date shows as "--". For example, ID T01 with no start date
                // and no name gives the text "T01|--至<end>". The item value is always the bare ID.
                if (sXLXSJGB_YXQS.Equals("")) sXLXSJGB_YXQS = "--"; else sXLXSJGB_YXQS = CMISproConvert.ConvertDate(sXLXSJGB_YXQS);
                if (sXLXSJGB_YXQZ.Equals("")) sXLXSJGB_YXQZ = "--"; else sXLXSJGB_YXQZ = CMISproConvert.ConvertDate(sXLXSJGB_YXQZ);

                if (sXLXSJGB_JGBMC.Equals(""))
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sXLXSJGB_JGBID + "|" + sXLXSJGB_YXQS + "至" + sXLXSJGB_YXQZ, sXLXSJGB_JGBID));
                else
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sXLXSJGB_JGBID + "|" + sXLXSJGB_YXQS + "至" + sXLXSJGB_YXQZ + "|" + sXLXSJGB_JGBMC, sXLXSJGB_JGBID));
            }

            //特性标签
            TComboBox.SetComboBox("DBERP", cbxCPTX, "select distinct XLXHB_XLTXID as ID, XLXHB_XLTXID as Name from XLXHB where 1=1 and isnull(XLXHB_XLTXID,' ')<>' ' order by XLXHB_XLTXID ", true);
        }
    }
    #endregion
}
