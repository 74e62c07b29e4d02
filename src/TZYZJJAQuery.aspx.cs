/*
 * Drives a query page that adjusts list prices by product-catalog specification, built around a
 * price-table dropdown. Page_Load registers the page's identity, master, query table and query
 * entity, then runs InitPage on every request. The dropdown is filled only on first load, and
 * QueryLogicValid refuses to query until a price table is chosen.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJAQuery : SingleQueryBase
    {
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)((Page)this).Master; }
        }

        //查询条件
        CatalogSpecPriceAdjustQuery queryentity = new CatalogSpecPriceAdjustQuery();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860164;
            UMName = "按产品目录规格调表价";

            //指定页面各控件使用的Masetr和TBaseNamedQuery
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            // Filling the dropdown only on the first request keeps the user's selection from being
            // wiped on postbacks.
            if (!IsPostBack)
            {
                InitControl();
            }

            InitPage();
        }

        /// <summary>
        /// Checks the required price table first, so base validation runs only once a selection
        /// exists.
        /// </summary>
        protected override bool QueryLogicValid()
        {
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
            SqlBuilder sqlStr = new SqlBuilder(db);

            // Only price tables with model code JZJ and adjustment type A are offered, in
            // ascending price-table ID order.
            sqlStr.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB " +
                " where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='A' order by XLXSJGB_JGBID");
            System.Data.DataSet DataSetTmp = db.OpenDataSet(sqlStr);

            //绑定调价表
            cbxJGBID.ClearItems();
            for (int p = 0; p < DataSetTmp.Tables[0].Rows.Count; p++)
            {
                string jgbidstr = DataSetTmp.Tables[0].Rows[p]["XLXSJGB_JGBID"].ToString().Trim();
                string yxqsstr = DataSetTmp.Tables[0].Rows[p]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqzstr = DataSetTmp.Tables[0].Rows[p]["XLXSJGB_YXQZ"].ToString().Trim();
                string jgbmcstr = DataSetTmp.Tables[0].Rows[p]["XLXSJGB_JGBMC"].ToString().Trim();
                // Blank validity dates are shown as "--" rather than passed to ConvertDate.
                if (yxqsstr.Equals(""))
                    yxqsstr = "--";
                else
                    yxqsstr = CMISproConvert.ConvertDate(yxqsstr);
                if (yxqzstr.Equals(""))
                    yxqzstr = "--";
                else
                    yxqzstr = CMISproConvert.ConvertDate(yxqzstr);
                // Item text is ID|start至end, with |name appended when a name exists, while the
                // value is always the bare ID; for example ID P1 with both dates blank and no name
                // gives "P1|--至--".
                if (jgbmcstr.Equals(""))
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(jgbidstr + "|" + yxqsstr + "至" + yxqzstr, jgbidstr));
                else
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(jgbidstr + "|" + yxqsstr + "至" + yxqzstr + "|" + jgbmcstr, jgbidstr));
            }
        }
    }
}
