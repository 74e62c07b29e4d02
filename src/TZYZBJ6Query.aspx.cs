/*
 * Fills a price-table drop-down from XLXSJGB rows and hands the page's query table, entity and
 * typed master to SingleQueryBase through its Cur* members. A query is refused unless a price
 * table is selected.
 */
using System;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using System.Data;
using System.Data.SqlClient;
using BraraRia.N_MISPRO.View;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
   public class TZYZBJ6Query : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        PriceTableEntity queryentity = new PriceTableEntity();
        protected void Page_Load(object sender, EventArgs e)
        {
            // These are assigned on every request, before InitPage runs.
            UMID = 100860030;//指定该页的功能id
            UMName = "按报价数量区间调价米数/报价数量调报价";//设置页面标题
            CurMaster = this.Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            // The list is built only on first load, so a postback does not clear and rebuild it
            // and lose the user's selection.
            if (!IsPostBack)
            {
                InitControl();
            }

            InitPage();//系统初始化页面
        }
        /// <summary>
        ///  重写查询前的值校验
        /// </summary>
        /// <returns></returns>
        protected override bool QueryLogicValid()
        {
            // A blank or whitespace-only value stops the query with a message. Otherwise the base
            // validation decides.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }
        //初始化调价表下拉框
        void InitControl()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            // Only rows with MXBH 'BJD' and TJYS '6' are listed, in ID order.
            sql.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC " +
                " from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='6' " +
                " order by XLXSJGB_JGBID	 ");
            DataSet ds = database.OpenDataSet(sql);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string xh = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string rq = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string rq1 = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string text = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // An empty date shows as "--". For example, ID 12 with no start date and no name
                // gives the text "12|--至" plus the converted end date, and the item's value is
                // "12".
                if (rq.Equals(""))
                    rq = "--";
                else
                    rq = CMISproConvert.ConvertDate(rq);
                if (rq1.Equals(""))
                    rq1 = "--";
                else
                    rq1 = CMISproConvert.ConvertDate(rq1);
                // The name is appended after a second "|" only when it is non-empty.
                if (text.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(xh + "|" + rq + "至" + rq1, xh));
                else
                    cbxJGBID.Items.Add(new ListItem(xh + "|" + rq + "至" + rq1 + "|" + text, xh));
            }
        }
        /// <summary>
        /// Hides the inherited Master, so CurMaster receives the typed master.
        /// </summary>
        public MasterSingleQuery Master
        {
            get
            {
                // The cast throws InvalidCastException if the page uses another master type.
                return (MasterSingleQuery)(this.Page).Master;
            }
        }
        
    }
}
