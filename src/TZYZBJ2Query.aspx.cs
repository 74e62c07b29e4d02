/*
 * Builds a query page whose price-table selector, cbxJGBID, is filled once, on first load, from
 * XLXSJGB rows where XLXSJGB_MXBH is 'BJD' and XLXSJGB_TJYS is '2'. On every request, Page_Load
 * hands the master page, the QueryTalbe table and a PriceAdjustmentQuery entity to the
 * SingleQueryBase base before InitPage runs. QueryLogicValid refuses to query until a table has
 * been chosen.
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


using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ2Query : SingleQueryBase
    {

        protected Table QueryTalbe;

        protected gtLabel GtLabel4;

        protected gtComboBox cbxJGBID;

        public MasterSingleQuery Master
        {

            get
            {

                return (MasterSingleQuery)base.Master;
            }
        }

        PriceAdjustmentQuery queryentity = new PriceAdjustmentQuery();

        protected void Page_Load(object sender, EventArgs e)
        {

            UMID = 100860021;

            UMName = "按导体材料电压区间报价数量区间调报价";

            // These assignments also run on postbacks and always come before InitPage; only the
            // combo box fill is limited to the first load.
            CurMaster = Master;

            CurQueryTable = QueryTalbe;

            CurQueryEntity = queryentity;

            if (!IsPostBack)
            {

                //初始化控件

                InitControl();

            }

            InitPage();

        }

        protected override bool QueryLogicValid()
        {
            // The value is trimmed, so a whitespace-only value also counts as empty; an empty
            // selection shows a message and returns false without consulting the base check.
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

            SqlBuilder sql = new SqlBuilder(db);

            sql.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='2' order by XLXSJGB_JGBID");

            System.Data.DataSet ds = db.OpenDataSet(sql);

            cbxJGBID.ClearItems();

            // Each row adds one item whose value is the bare ID and whose text joins the ID, the
            // validity range and, when present, the name. For ID A01 with no start, a converted
            // end E and an empty name, the text is A01|--至E.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string jgbid = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();

                string yxqs = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();

                string yxqz = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();

                string jgbmc = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                if (yxqs.Equals("")) yxqs = "--";
                else yxqs = CMISproConvert.ConvertDate(yxqs);

                if (yxqz.Equals("")) yxqz = "--";
                else yxqz = CMISproConvert.ConvertDate(yxqz);

                if (jgbmc.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz, jgbid));
                else
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + yxqs + "至" + yxqz + "|" + jgbmc, jgbid));

            }


        }
    }
}
