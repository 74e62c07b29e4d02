/*
 * Condition page for an adjustment-table query that filters on a chosen table, process class,
 * conductor type, voltage grade and four main core section bounds. Page_Load hands the master
 * page, the condition table and the query entity to the base class through the shared Cur* fields.
 * It fills the combo boxes only on the first request and calls InitPage on every request.
 * QueryLogicValid adds two page checks before base validation.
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
    public partial class TZYZBJIQuery : SingleQueryBase
    {
        public MasterSingleQuery Master
        {
            // Throws InvalidCastException if the page's master is not a MasterSingleQuery.
            get { return (MasterSingleQuery)Page.Master; }
        }
        #region 页面变量

        /// <summary>
        /// Becomes the shared CurQueryEntity in Page_Load, so the base class reads the conditions
        /// through it.
        /// </summary>
        private CablePriceAdjustQuery queryentity = new CablePriceAdjustQuery();

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
           
            UMID = 100860149; //按工艺分类导体类型电压等级主芯截面范围调
            UMName = "按工艺分类导体类型电压等级主芯截面范围调";
            // 常用变量初始化
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            // InitControl calls ClearItems before it adds items, so running it on a postback would
            // rebuild the lists and lose the user's selections.
            if (!IsPostBack)
            {
                InitControl();
            }
            // Runs on every request, after the Cur* fields above have been assigned.
            InitPage();
        }
        protected override bool QueryLogicValid()
        {
            // SelectedValue is empty when the table list has no rows or nothing is chosen, so the
            // query cannot run without a table.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("调价表--不允许为空！");
                return false;
            }
            // Each bound is checked on its own, so one box set to -1 rejects the query even if the
            // other three are 0.
            if(txtZXJMSDY.Value <0 || txtZXJMSXY.Value <0 || txtZXJMZDY.Value <0 || txtZXJMZXY.Value <0)
            {
                this.ShowMessage("主芯截面查询不允许小于0！");
                return false;
            }

            // Reached only when both page checks pass.
            return base.QueryLogicValid();
         
        }
        
        private void InitControl()
        {
            //调价表的有效起始及终止之间JGB+有效日期
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // Lists only tables with fixed MXBH and TJYS codes, in JGBID order, so this page
            // offers a different subset from the sibling query pages.
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='I' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            cbxJGBID.ClearItems();
            // Each item's value is the trimmed JGBID and its text is "JGBID|start至end", with
            // "|name" appended if there is one; a row A01 with no dates and no name shows
            // "A01|--至--".
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string JGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string YXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string YXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Blank dates are shown as "--" and are not passed to ConvertDate.
                if (YXQS.Equals("")) YXQS = "--";
                else YXQS = CMISproConvert.ConvertDate(YXQS);
                if (YXQZ.Equals("")) YXQZ = "--";
                else YXQZ = CMISproConvert.ConvertDate(YXQZ);
                if(JGBMC.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ, JGBID));
                else
                    cbxJGBID.Items.Add(new ListItem(JGBID + "|" + YXQS + "至" + YXQZ + "|" + JGBMC, JGBID));
            }
            // The conductor type list is fixed in code with the values T and L and is not read
            // from the database.
            cbxDTLX.ClearItems();
            cbxDTLX.Items.Add(new ListItem("铜芯", "T"));
            cbxDTLX.Items.Add(new ListItem("铝芯", "L"));

            // Voltage grades use the same column for value and text, and rows whose TYBZ is 'Y'
            // are dropped; a null TYBZ counts as 'N', so those rows stay.
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            // Process classes are not filtered and are sorted by their code.
            TComboBox.SetComboBox("DBERP", cbxGYFLBM, "select XLGYFL_GYFLBM as ID,XLGYFL_GYFLMC as Name from XLGYFL where 1=1 order by ID ", true);
        }
        
       


    }
}
