/*
 * Condition page whose only input is the adjustment table. Page_Load gives the master page, the
 * condition table and a CableQuoteAdjustEntity to the base class through the Cur* fields. It loads
 * the table list on the first request and calls InitPage on every request. QueryLogicValid refuses
 * to query until a table is chosen, then defers to base validation.
 */
using System;
using System.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Common;
using BraraRia.N_MISPRO.ERP;
using BraraRia.N_MISPRO.AppModule;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJKQuery : SingleQueryBase
    {
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }
        #region 页面变量

        /// <summary>
        /// The entity declares JGBID and TZLX fields and becomes the shared CurQueryEntity.
        /// </summary>
        private CableQuoteAdjustEntity queryentity = new CableQuoteAdjustEntity();

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
           
            UMID = 100860152;   //按导体类型电压等级-材料重量调报价
            UMName = "按导体类型电压等级/材料重量调报价";
            // 常用变量初始化
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            
            CurQueryEntity = queryentity;

            // The list is built only on the first request, because InitControl clears it first and
            // would drop the user's selection on a postback.
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }
        protected override bool QueryLogicValid()
        {
            // The page's only own check: a table must be selected before base validation runs.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("调价表--不允许为空！");
                return false;
            }
           

            return base.QueryLogicValid();
         
        }
        
        private void InitControl()
        {
            //调价表的有效起始及终止之间JGB+有效日期
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // Same query as the sibling pages except for the TJYS code 'K', so only that subset of
            // XLXSJGB tables is offered, in JGBID order.
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='K' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            cbxJGBID.ClearItems();
            // Builds one item per row, with the value JGBID and the text "JGBID|start至end" plus
            // "|name" when the name is not blank.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string JGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string YXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string YXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty dates are shown as "--" and are not passed to ConvertDate.
                if (YXQS.Equals("")) YXQS = "--";
                else YXQS = CMISproConvert.ConvertDate(YXQS);
                if (YXQZ.Equals("")) YXQZ = "--";
                else YXQZ = CMISproConvert.ConvertDate(YXQZ);
                if(JGBMC.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ, JGBID));
                else
                    cbxJGBID.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ + "|" + JGBMC, JGBID));
            }
          
        }
        

       


    }
}
