/*
 * Query page that requires a table to be picked in JgbidComboBox before the base query runs. On
 * the first request only, the combo is filled with XLXSJGB rows whose MXBH is BJD and TJYS is 9.
 * PriceTableQueryModel declares the JGBID and CLYLZDDH query fields with their labels.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.TOOLS;//通用数据处理
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ9Query : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox JgbidComboBox;

        private ConductorMaterialQuoteAdjustQuery queryentity = new ConductorMaterialQuoteAdjustQuery();
        public MasterSingleQuery Master
        {
            get{return (MasterSingleQuery)Page.Master;}
        }
        public TZYZBJ9Query()
        {

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860040;
            UMName = "按导体材料产品用途电压分类产品特性调报价";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            if (!Page.IsPostBack)
            {
                InitControl();
            }
            InitPage();
            
        }

        /// <summary>
        /// Stops the query with a message when no table is selected; otherwise the base checks
        /// decide.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (JgbidComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }

        /// <summary>
        /// Each item's value is the JGBID. Its text is the JGBID, then the start and end dates
        /// joined with "至", then "|" and the name when there is one. An empty date shows as "--",
        /// so row P1 with no dates and no name reads "P1|--至--".
        /// </summary>
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='9' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            JgbidComboBox.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            { 
                string jgbid=ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string stryxqs = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string stryxqz = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string jgbmc=ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                if (stryxqs.Equals("")) stryxqs = "--";
                else stryxqs = CMISproConvert.ConvertDate(stryxqs);

                if (stryxqz.Equals("")) stryxqz = "--";
                else stryxqz = CMISproConvert.ConvertDate(stryxqz);

                if(jgbmc.Equals(""))
                    JgbidComboBox.Items.Add(new ListItem(jgbid + "|" + stryxqs + "至" + stryxqz, jgbid));
                else
                    JgbidComboBox.Items.Add(new ListItem(jgbid + "|" + stryxqs + "至" + stryxqz + "|" + jgbmc, jgbid));
            }
        }
    }

    /// <summary>
    /// Named query model declaring two fields, JGBID and CLYLZDDH, each with its display label.
    /// </summary>
    public class PriceTableQueryModel : TBaseNamedQuery
    {
        public PriceTableQueryModel()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("CLYLZDDH", "材料用量制定单号");
        }
    }
}
