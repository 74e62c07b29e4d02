/*
 * Query page whose only required condition is a price table chosen in cbxJGBID, with a free-text
 * condition in txtFKQXNR. On the first request InitControl fills the combo box with XLXSJGB rows
 * where XLXSJGB_MXBH is 'BJD' and XLXSJGB_TJYS is '8'. QueryLogicValid refuses to run the query
 * while no table is chosen.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.WorkFlow;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ8Query : SingleQueryBase
    {
        /// <summary>
        /// Handed to the base as CurQueryEntity in Page_Load.
        /// </summary>
        private PaymentTermPriceQuery queryentity = new PaymentTermPriceQuery();
        #region//字段定义
        protected Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected BraraRia.N_CONTROL.gtTextBox txtFKQXNR;
        #endregion

        #region//属性定义

        /// <summary>
        /// 母版页属性定义
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860039;//UM. ID
            this.UMName = "按付款期限调报价";//模块名称
            CurMaster = Master;// 母版页引用
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            // Unlike the card and grid pages, InitControl runs here before InitPage.
            if (!IsPostBack)
            {
                InitControl();
            }
            //初始化页面对象
            InitPage();
        }

        #region//查询条件逻辑检查

        protected override bool QueryLogicValid()
        {
            // An empty or blank selection stops the query before any base checks run.
            if (this.cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }
        #endregion
        //初始化控件
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(db);
            MySQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='8' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(MySQL);

            // Existing items are removed first, so each fill shows only the rows just read.
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string strJGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string strYXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string strYXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string strJGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                // An empty start or end date is shown as "--"; any other value goes through
                // CMISproConvert.ConvertDate.
                if (strYXQS.Equals("")) strYXQS = "--"; else strYXQS = CMISproConvert.ConvertDate(strYXQS);
                if (strYXQZ.Equals("")) strYXQZ = "--"; else strYXQZ = CMISproConvert.ConvertDate(strYXQZ);
                // Example: ID "P1" with both dates empty gives the text "P1|--至--"; with name "N"
                // it becomes "P1|--至--|N". The item value is always just the ID.
                if(strJGBMC.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(strJGBID + "|" + strYXQS + "至" + strYXQZ, strJGBID));
                else
                    cbxJGBID.Items.Add(new ListItem(strJGBID + "|" + strYXQS + "至" + strYXQZ + "|" + strJGBMC, strJGBID));
            }
        }
    }
}
