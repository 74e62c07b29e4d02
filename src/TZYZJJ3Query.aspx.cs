/*
 * Builds a query page for price-adjustment step factors by sales region on top of SingleQueryBase.
 * Page_Load gives the base class the page's ID, name, master page, query table and a
 * PriceFactorQuery entity on every request. It fills the three combo boxes only on the first
 * request and then calls InitPage. QueryLogicValid refuses a query when no price table is chosen
 * and otherwise defers to the base check.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 实心干绞线调价步长系数--按销售区域查询页面
    /// </summary>
    public class TZYZJJ3Query : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxJGBID;
        protected gtLabel lblXSQYID;
        protected gtComboBox cbxXSQYID;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxDTCLID;

        /// <summary>
        /// Direct cast, so a master page of any other type throws InvalidCastException when this
        /// property is first read.
        /// </summary>
        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)this.Page.Master;
            }
        }

        PriceFactorQuery queryentity = new PriceFactorQuery();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860026;
            UMName = "按销售区域导体材料型号主芯截面调表价";
           
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = (TBaseNamedQuery)queryentity;

            // Filling only on the first request means the rebuild in InitControl, which clears
            // cbxJGBID, cannot wipe the user's choice on a postback.
            if (!IsPostBack)
            {
                InitControl();
            }

            InitPage();
        }

        protected override bool QueryLogicValid()
        {
            // A blank or whitespace-only value counts as no selection; the base check runs only
            // after a table is chosen.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }

            return base.QueryLogicValid();
        }

        private void InitControl()
        {
            //调价表类型
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tmpSQL = new SqlBuilder(database);
            // Only rows whose XLXSJGB_MXBH is 'JZJ' and whose XLXSJGB_TJYS is '3' are listed, in
            // ID order, and the ID becomes each item's value.
            tmpSQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='3' order by XLXSJGB_JGBID");
            DataSet ds = database.OpenDataSet(tmpSQL);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string tmpJGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string tmpYXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string tmpYXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string tmpJGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty start or end dates show as '--'. Example: ID T01 with no start, an end
                // date and no name shows 'T01|--至' followed by the converted end date. A name is
                // appended after another '|' only when it is present.
                if (tmpYXQS.Equals(""))
                    tmpYXQS = "--";
                else
                    tmpYXQS = CMISproConvert.ConvertDate(tmpYXQS);

                if (tmpYXQZ.Equals(""))
                    tmpYXQZ = "--";
                else
                    tmpYXQZ = CMISproConvert.ConvertDate(tmpYXQZ);

                if (tmpJGBMC.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(tmpJGBID + "|" + tmpYXQS + "至" + tmpYXQZ, tmpJGBID));
                else
                    cbxJGBID.Items.Add(new ListItem(tmpJGBID + "|" + tmpYXQS + "至" + tmpYXQZ + "|" + tmpJGBMC, tmpJGBID));
            }

            // Region and conductor-material lists load straight from their tables. The conductor
            // list keeps only rows whose XLDTCLB_WLID is a single space.
            TComboBox.SetComboBox("DBERP", cbxXSQYID, "select XSQY_XSQYID,XSQY_XSQYMC from XSQY where 1=1 order by XSQY_XSQYID ", true);
            TComboBox.SetComboBox("DBERP", cbxDTCLID, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", true);
        }
    }
}
