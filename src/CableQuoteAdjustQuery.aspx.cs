/*
 * Builds a single-record query page for price-table adjustments. On every request, Page_Load
 * passes the page's master, query table and CableQuoteAdjustEntity to the SingleQueryBase
 * properties and then calls InitPage. The two drop-downs are filled only on the first request.
 * QueryLogicValid blocks a query until a price table is chosen and only then applies the base
 * checks.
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
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC.Bll;
using BraraRia.N_PUBLIC.Dal;
using BraraRia.N_PUBLIC.Model;
using BraraRia.N_PUBLIC2.Util;
using BraraRia.N_PUBLIC2.Model;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class CableQuoteAdjustQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox cbxTZLX;

        private CableQuoteAdjustEntity queryentity = new CableQuoteAdjustEntity();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860150;
            this.UMName = "按线缆特征类型特征调报价";

            this.CurMaster = this.Master;
            this.CurQueryTable = this.QueryTalbe;
            this.CurQueryEntity = this.queryentity;
            // Lists are built only on the first request; postbacks do not rebuild them here, so
            // the posted selection is not reset by repopulating.
            if (!IsPostBack)
            {
                InitControl();
            }
            this.InitPage();
        }
        /// <summary>
        /// Hides Page.Master with a typed view; the cast throws InvalidCastException if the page
        /// uses any other master type.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleQuery Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterSingleQuery)base.Master;
            }
        }

        protected override bool QueryLogicValid()
        {
            // An empty selection stops the query with a message and skips the base checks
            // entirely.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // Only rows whose XLXSJGB_MXBH is 'BJD' and XLXSJGB_TJYS is 'J' are offered, ordered
            // by XLXSJGB_JGBID.
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='J' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            //价格表
            this.cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string JGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string YXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string YXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Blank validity dates show as "--". Example: JGBID P01 with no start date and no
                // name gives the text "P01|--至" plus the converted end date, with value P01.
                if (YXQS.Equals("")) YXQS = "--"; else YXQS = CMISproConvert.ConvertDate(YXQS);
                if (YXQZ.Equals("")) YXQZ = "--"; else YXQZ = CMISproConvert.ConvertDate(YXQZ);
                // The name segment is appended only when present. The item value is the bare JGBID
                // in both branches, and that is the value QueryLogicValid checks.
                if (JGBMC.Equals(""))
                    this.cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID + "|" + YXQS + "至" + YXQZ, JGBID));
                else
                    this.cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(JGBID + "|" + YXQS + "至" + YXQZ + "|" + JGBMC, JGBID));
            }
            //调整类型
            this.cbxTZLX.ClearItems(); 
            // Four fixed adjustment types, each with text equal to its value.
            this.cbxTZLX.Items.Add(new System.Web.UI.WebControls.ListItem("线缆特性", "线缆特性"));
            this.cbxTZLX.Items.Add(new System.Web.UI.WebControls.ListItem("铠装外护", "铠装外护"));
            this.cbxTZLX.Items.Add(new System.Web.UI.WebControls.ListItem("标准工序", "标准工序"));
            this.cbxTZLX.Items.Add(new System.Web.UI.WebControls.ListItem("报价材料", "报价材料"));
        }
    }
}
