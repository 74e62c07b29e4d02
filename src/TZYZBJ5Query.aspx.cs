using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Data.Entity;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Data;
using BraraRia.N_MISPROAS;
using Newtonsoft.Json;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 查询 型号标准电压调整报价5
    /// </summary>
    public class TZYZBJ5Query : SingleQueryBase
    {
        #region =============变量区[Start]================
        #region---------- 查询实体类[Start] ----------
        /// <summary>
        /// Query model handed to the base class as CurQueryEntity on every request in Page_Load.
        /// </summary>
        private PriceTableQueryModel queryentity = new PriceTableQueryModel();
        #endregion ------- 查询实体类[End] ----------

        #region---------- 本页面使用的控件申明[Start] ----------

        /// <summary>
        /// Table of query inputs, given to the base class as CurQueryTable.
        /// </summary>
        protected Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        /// <summary>
        /// Price-table picker: InitControl fills it on first load, and QueryLogicValid refuses to
        /// run a query while its value is empty.
        /// </summary>
        protected BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel16;
        protected BraraRia.N_CONTROL.gtTextBox txtCLYLZDDH;
        #endregion ------- 本页面使用的控件申明[End] ----------
        /// <summary>
        /// Casts the base Master, so this page throws InvalidCastException if it is used with a
        /// master page of any other type.
        /// </summary>
        public MasterSingleQuery Master { get { return (MasterSingleQuery)base.Master; } }
        #endregion =============变量区[End]================

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region-----基类属性应用 [Start]-----
            // These base properties are set on every request, postbacks included, and before
            // InitPage runs.
            this.UMID = 100860029;
            //用于审核查询时候识别本查询页面
            this.UMName = "按销售区域型号标准电压主芯截面范围调报价";
            //页面用Master
            this.CurMaster = Master;
            //查询条件出入战页面效果用table
            this.CurQueryTable = QueryTalbe;
            //查询条件对应的查询实体类，如果相关联需要"_QuerySelSql"
            this.CurQueryEntity = queryentity;

            #endregion  -----基类属性应用 [End]-----
            // The list is built only on the first load, so on postbacks it depends on the control
            // keeping its items.
            if (!IsPostBack)
            {
                InitControl();
            }
            //出入URL参数
            InitPage();
        }
        /// <summary>
        /// 在catchQuery()之前执行，用户验证输入合法性，如果未通过应再此方法返回扩展检查结果
        /// 返回flase,将不再继续执行警告DLG的显示,还有catchQuery()方法的执行
        /// </summary>
        /// <returns>基类验证结果，不想验证返回true</returns>
        protected override bool QueryLogicValid()
        {

            // If nothing is selected or the list is empty, the query stops with a message and the
            // base checks are skipped.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }

            //返回基类验证结果
            return base.QueryLogicValid();
        }

        /// <summary>
        /// 初始化页面控件
        /// </summary>
        private void InitControl()
        {
            TDatabase dbr = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQLstr = new SqlBuilder(dbr);
            // Reads price tables matching two fixed column values, ordered by id, so the dropdown
            // follows id order.
            SQLstr.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='5' order by XLXSJGB_JGBID");
            DataSet ds = dbr.OpenDataSet(SQLstr);
            // Clearing first keeps rows from being duplicated if this method runs again.
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string jgbid = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string qs = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string qz = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string jgbmc = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // An empty start or end date is shown as "--" rather than passed to ConvertDate.
                if (qs.Equals("")) qs = "--";
                else
                    qs = CMISproConvert.ConvertDate(qs);
                if (qz.Equals("")) qz = "--";
                else
                    qz = CMISproConvert.ConvertDate(qz);
                // The item text is id|start至end, with "|name" appended only when a name exists.
                // For example, id "7" with no dates or name shows "7|--至--". The item value is
                // always the bare id.
                if (jgbmc.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + qs + "至" + qz, jgbid));
                else
                    cbxJGBID.Items.Add(new ListItem(jgbid + "|" + qs + "至" + qz + "|" + jgbmc, jgbid));

            }
        }
    }
}
