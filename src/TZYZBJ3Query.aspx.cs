/*
 * Query form for one page of the cable sales quote module. On the first request it fills a combo
 * box with price tables from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='3'. On every
 * request it hands its master, query table and query entity to the SingleQueryBase logic through
 * the Cur* properties before InitPage runs. QueryLogicValid blocks the query while no price table
 * is selected.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.FormControl;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ3Query : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;

        private ProductUseQuoteAdjustQuery queryentity = new ProductUseQuoteAdjustQuery();
        public new MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860022;
            UMName = "按产品用途电压等级分类报价数量区间调报价";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            // The list is loaded only on the first request; postbacks depend on the combo keeping
            // its items between requests.
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }
        protected override bool QueryLogicValid()
        {
            // A blank selection stops the query with a message before any base validation runs.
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
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='3' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(SQL);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string JGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string YXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string YXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty dates show as "--". For example, ID J01 with no start and no end gives the
                // text "J01|--至--". When XLXSJGB_JGBMC is set, "|" and the name are appended,
                // while the item value stays the bare ID.
                if (YXQS.Equals("")) YXQS = "--"; else YXQS = CMISproConvert.ConvertDate(YXQS);
                if (YXQZ.Equals("")) YXQZ = "--"; else YXQZ = CMISproConvert.ConvertDate(YXQZ);
                if (JGBMC.Equals(""))
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID + "|" + YXQS + "至" + YXQZ, JGBID));
                else
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID + "|" + YXQS + "至" + YXQZ + "|" + JGBMC, JGBID));
            }
        }
    }
}
