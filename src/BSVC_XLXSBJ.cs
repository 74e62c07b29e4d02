/*
 * Holds data classes and pages for cable sales quoting. PriceTableRecord keeps one price-table row
 * as strings and builds a display label for it. JGBMLCache loads the whole XLXSJGB table into a
 * DataTable and three sorted DataViews. The two page classes set their module id and name before
 * calling the base InitPage. CLQDYZ_PLSZList lets a user tick factor rows, confirms the choice
 * over two postbacks, then writes the packed choices into the opener page and clicks its refresh
 * button. QuoteQueryCriteria registers search fields, and the empty EntityManager subclasses get
 * their table mapping from their TableMap attributes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Caching;




namespace BraraRia.CableSalesQuote
{
    //==========================报价管理信息类=============
    public class PriceTableRecord
    {
        /// <summary>
        /// Every backing field starts as string.Empty, not null, so BuildDisplayName can call
        /// Equals("") on a freshly created record without a null check.
        /// </summary>
        private string _XLXSJGB_JGBID = string.Empty;
        private string _XLXSJGB_YXQS = string.Empty;
        private string _XLXSJGB_YXQZ = string.Empty;
        private string _XLXSJGB_BZ = string.Empty;
        private string _XLXSJGB_WHRID = string.Empty;
        private string _XLXSJGB_WHR = string.Empty;
        private string _XLXSJGB_WHSJ = string.Empty;
        private string _XLXSJGB_MXBH = string.Empty;
        private string _XLXSJGB_TJYS = string.Empty;
        private string _XLXSJGB_JGBIDS = string.Empty;
        private string _XLXSJGB_XSQYIDS = string.Empty;
        private string _XLXSJGB_JGBMC = string.Empty;
        private string _XLXSJGB_JGCIDS = string.Empty;
        private string _XLXSJGB_CPMLID = string.Empty;
        private string _XLXSJGB_BJLY = string.Empty;
        private string _XLXSJGB_JSBLFS = string.Empty;
        private string _XLXSJGB_WSJGJSLY = string.Empty;
        private string _XLXSJGB_ZZSL = string.Empty;
        private string _XLXSJGB_JJLY = string.Empty;
        private string _XLXSJGB_TJRGH = string.Empty;
        private string _XLXSJGB_TJZT = string.Empty;
        private string _XLXSJGB_TJKSSJ = string.Empty;
        private string _XLXSJGB_TJWCSJ = string.Empty;
        private string _XLXSJGB_JSGS = string.Empty;
        private string _XLXSJGB_MXPXFS = string.Empty;

        public string PriceTableId
        {
            get { return _XLXSJGB_JGBID; }
            set { _XLXSJGB_JGBID = value; }
        }
        public string ValidFrom
        {
            get { return _XLXSJGB_YXQS; }
            set { _XLXSJGB_YXQS = value; }
        }
        public string ValidTo
        {
            get { return _XLXSJGB_YXQZ; }
            set { _XLXSJGB_YXQZ = value; }
        }
        public string Remark
        {
            get { return _XLXSJGB_BZ; }
            set { _XLXSJGB_BZ = value; }
        }
        public string MaintainerId
        {
            get { return _XLXSJGB_WHRID; }
            set { _XLXSJGB_WHRID = value; }
        }
        public string Maintainer
        {
            get { return _XLXSJGB_WHR; }
            set { _XLXSJGB_WHR = value; }
        }
        public string MaintainTime
        {
            get { return _XLXSJGB_WHSJ; }
            set { _XLXSJGB_WHSJ = value; }
        }
        public string DetailNo
        {
            get { return _XLXSJGB_MXBH; }
            set { _XLXSJGB_MXBH = value; }
        }
        public string AdjustRule
        {
            get { return _XLXSJGB_TJYS; }
            set { _XLXSJGB_TJYS = value; }
        }
        public string PriceTableIds
        {
            get { return _XLXSJGB_JGBIDS; }
            set { _XLXSJGB_JGBIDS = value; }
        }
        public string SalesAreaIds
        {
            get { return _XLXSJGB_XSQYIDS; }
            set { _XLXSJGB_XSQYIDS = value; }
        }
        public string PriceTableName
        {
            get { return _XLXSJGB_JGBMC; }
            set { _XLXSJGB_JGBMC = value; }
        }
        public string PriceCategoryIds
        {
            get { return _XLXSJGB_JGCIDS; }
            set { _XLXSJGB_JGCIDS = value; }
        }
        public string ProductCatalogId
        {
            get { return _XLXSJGB_CPMLID; }
            set { _XLXSJGB_CPMLID = value; }
        }
        public string QuoteSource
        {
            get { return _XLXSJGB_BJLY; }
            set { _XLXSJGB_BJLY = value; }
        }
        public string CalcRatioMode
        {
            get { return _XLXSJGB_JSBLFS; }
            set { _XLXSJGB_JSBLFS = value; }
        }
        public string UnsetPriceSource
        {
            get { return _XLXSJGB_WSJGJSLY; }
            set { _XLXSJGB_WSJGJSLY = value; }
        }
        public string MakeQuantity
        {
            get { return _XLXSJGB_ZZSL; }
            set { _XLXSJGB_ZZSL = value; }
        }
        public string ReferenceSource
        {
            get { return _XLXSJGB_JJLY; }
            set { _XLXSJGB_JJLY = value; }
        }
        public string AdjusterNo
        {
            get { return _XLXSJGB_TJRGH; }
            set { _XLXSJGB_TJRGH = value; }
        }
        public string AdjustStatus
        {
            get { return _XLXSJGB_TJZT; }
            set { _XLXSJGB_TJZT = value; }
        }
        public string AdjustStartTime
        {
            get { return _XLXSJGB_TJKSSJ; }
            set { _XLXSJGB_TJKSSJ = value; }
        }
        public string AdjustEndTime
        {
            get { return _XLXSJGB_TJWCSJ; }
            set { _XLXSJGB_TJWCSJ = value; }
        }
        public string CalcFormula
        {
            get { return _XLXSJGB_JSGS; }
            set { _XLXSJGB_JSGS = value; }
        }
        public string DetailSortMode
        {
            get { return _XLXSJGB_MXPXFS; }
            set { _XLXSJGB_MXPXFS = value; }
        }

        /// <summary>
        /// Builds a label from the validity range and the name. An empty date becomes "--", and any
        /// other date goes through CMISproConvert.ConvertDate. With a name the result is
        /// "from至to|name"; without one it is "id|from至to". Example: id "J01" with both dates and
        /// the name empty gives "J01|--至--".
        /// </summary>
        public string BuildDisplayName()
        {
            string sYXQS = this.ValidFrom;
            string sYXQZ = this.ValidTo;
            string sJGBMC = this.PriceTableName;
            string sJGBID = this.PriceTableId;
            if (sYXQS.Equals("")) sYXQS = "--";
            else sYXQS = CMISproConvert.ConvertDate(sYXQS);
            if (sYXQZ.Equals("")) sYXQZ = "--";
            else sYXQZ = CMISproConvert.ConvertDate(sYXQZ);
            // The two branches order the parts differently: the id leads when there is no name,
            // and the dates lead when there is one.
            if (sJGBMC.Equals("")) sJGBMC = sJGBID + "|" + sYXQS + "至" + sYXQZ;
            else sJGBMC = sYXQS + "至" + sYXQZ + "|" + sJGBMC;
            return sJGBMC;
        }

        /// <summary>
        /// True when PriceTableIds holds any text. Null or empty gives false, while a
        /// whitespace-only value counts as present.
        /// </summary>
        public bool HasJGBIDS()
        {
            if (string.IsNullOrEmpty(this.PriceTableIds)) return false;
            else return true;
        }
        /// <summary>
        /// Same test as HasJGBIDS, applied to PriceCategoryIds.
        /// </summary>
        public bool HasJGCIDS()
        {
            if (string.IsNullOrEmpty(this.PriceCategoryIds)) return false;
            else return true;
        }

        /// <summary>
        /// True only when CalcFormula is neither null nor empty. It does not check what the formula
        /// contains.
        /// </summary>
        public bool IsQYGS()
        {
            if (string.IsNullOrEmpty(this.CalcFormula)) return false;
            else return true;
        }
    }

    
    //==========================报价管理缓存类==========================
    class JGBMLCache:DbDataCacheBase
    {

        /// <summary>
        /// PriceTable stays null until FillData runs and the query returns at least one table. The
        /// three views are assigned at the same time as the table.
        /// </summary>
        public DataTable PriceTable;
        /// <summary>
        /// Each view has no row filter, shows current rows, and is sorted on its key column or
        /// columns. DataView.Find can then look up rows by detail number, by id plus detail number,
        /// or by id alone.
        /// </summary>
        public DataView ViewByDetailNo;
        public DataView ViewByIdAndDetailNo;
        public DataView ViewByPriceTableId;

        /// <summary>
        /// The first and last strings passed to the base class match the database and the table
        /// that FillData queries.
        /// </summary>
        public JGBMLCache() : base("DBERP", "N_XLXSBJ_XLXSJGB", "XLXSJGB")
        {

        }
        // 加载数据
        protected override void FillData(string subKey)
        {
            // subKey is ignored, so every fill reloads the entire table. The "where 1=1" clause
            // adds no filter.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();

            // The column list must keep XLXSJGB_JGBID and XLXSJGB_MXBH. The DataViews below sort
            // on them and would throw if either column were missing.
            sql.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_BZ,XLXSJGB_WHRID,XLXSJGB_WHR,XLXSJGB_WHSJ,XLXSJGB_MXBH,\r\n                             XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_XSQYIDS,XLXSJGB_JGBMC,XLXSJGB_JGCIDS,XLXSJGB_CPMLID,XLXSJGB_BJLY,XLXSJGB_JSBLFS,\r\n                             XLXSJGB_JJLY,XLXSJGB_TJRGH,XLXSJGB_TJZT,XLXSJGB_TJKSSJ,XLXSJGB_TJWCSJ,XLXSJGB_JSGS,XLXSJGB_WSJGJSLY,XLXSJGB_ZZSL,XLXSJGB_MXPXFS "
            );
            sql.Add(" from XLXSJGB ");          //报价管理类
            sql.Add(" where 1=1 ");

            // ClassId and SqlId label this statement with the class and the step that issued it.
            sql.ClassId = "N_XLXSBJ.JGBMLCache";
            sql.SqlId = "FillData_1";
            DataSet ds = db.OpenDataSet(sql);

            // If the data set has no tables, the fields are left untouched. A first load then
            // keeps them null, and a later load keeps the earlier data.
            if (ds.Tables.Count > 0)
            {
                PriceTable = ds.Tables[0];
                ViewByDetailNo = new DataView(PriceTable, "", "XLXSJGB_MXBH", DataViewRowState.CurrentRows);
                ViewByIdAndDetailNo = new DataView(PriceTable, "", "XLXSJGB_JGBID,XLXSJGB_MXBH", DataViewRowState.CurrentRows);
                ViewByPriceTableId = new DataView(PriceTable, "", "XLXSJGB_JGBID", DataViewRowState.CurrentRows);
            }
        }
    }

    //手机报价单类
    public class MobilePriceTableQuery : BraraRia.N_MODEL.Page.HelpBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.HiddenField txtGH;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The module id and name are assigned before either InitPage call, so initialization
            // already sees this page's values.
            this.UMID = 100860098;
            this.UMName = "线缆销售价格表查询(H5)";
            ((BraraRia.N_MODEL.Page.PageBase)this).InitPage();
            base.InitPage();
        }
    }
    
    //==========================报价单检索对象===============
    public class QuoteQueryCriteria : TBaseNamedQuery
    {
        /// <summary>
        /// Each call registers a field code with its display label. The first two pass false as a
        /// third argument, while the rest use the default.
        /// </summary>
        public QuoteQueryCriteria()
        {
            this.AddFieldDefs("BJRQFW", "报价日期范围", false);
            this.AddFieldDefs("CXFW", "查询范围", false);
            this.AddFieldDefs("BJDID", "报价单号");
            this.AddFieldDefs("BJRQS", "报价日期始");
            this.AddFieldDefs("BJRQZ", "报价日期止");
            this.AddFieldDefs("TXY", "销售员");
            this.AddFieldDefs("BMID", "销售部门");
            this.AddFieldDefs("XSQY", "销售区域");
            this.AddFieldDefs("KH", "客户");
            this.AddFieldDefs("XM", "项目");
            this.AddFieldDefs("PXFS", "排序方式");
            this.AddFieldDefs("XLXHID", "型号");
            this.AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            this.AddFieldDefs("XLGGID", "规格");
            this.AddFieldDefs("XLGGIDJQPP", "规格精确匹配");
            this.AddFieldDefs("DYDJID", "电压等级");
            this.AddFieldDefs("ST", "标准");
            this.AddFieldDefs("CXXHYBJCPBYZ", "查询型号与报价产品不一致");         //CXXHYBJCPBYZ
            this.AddFieldDefs("BJCP", "报价产品");                                //报价产品
            this.AddFieldDefs("SFBDY", "是否被调用");
            this.AddFieldDefs("CXZBDWPPWL", "查询中标但未匹配物料");
            this.AddFieldDefs("BXSTRFZCP", "不显示他人负责的产品");                  //不显示他人负责的产品
            this.AddFieldDefs("SFZB", "是否中标");
            this.AddFieldDefs("SFQDHT", "是否签订合同");                                 //是否签订合同
            this.AddFieldDefs("SFXDD", "是否下订单");                                 //是否下订单
            this.AddFieldDefs("SFFH", "是否发货");



        }
    }

    

    //==========================布线成本物料类=============
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCLWL", Umid = 100860013, IsWorkFlow = false, UseWhr = false, IsAttach = false, QuerySelSql = "", EntitySelSql = "", UpdateSql = "", InsertSql = " ")]
    public class QuoteMaterialSettings : EntityManager
    {

    }


    //=========================检索材料物料对应因子列表===============
    public class CLQDYZ_PLSZList : OperationBase
    {
        protected BraraRia.N_CONTROL.gtPageControl Tab;
        protected BraraRia.N_CONTROL.gtPagePanel ResultPager;
        protected System.Web.UI.UpdatePanel UPSHD;
        protected BraraRia.N_CONTROL.gtAjaxGridView ResultGrid;
        protected System.Web.UI.WebControls.HiddenField ModelIdField;
        protected System.Web.UI.WebControls.HiddenField VoltageLevelIdField;

        /// <summary>
        /// One entity per page instance. Page_Load registers it with the list set, and
        /// Master_OnQuery fills its criteria before the base query runs.
        /// </summary>
        BatchFactorSettings entity = new BatchFactorSettings();

        /// <summary>
        /// The cast throws InvalidCastException if the page's master is not a MasterOperation.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterOperation Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterOperation)this.Page.Master; }
        }

        /// <summary>
        /// The setup before base.InitPage configures the base page: module id, size, list set and
        /// hidden buttons. Querying and binding happen only on the first request. On later
        /// postbacks the grid keeps its ticked rows, which DataLogicValid and Master_OnOK read.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.UMID = 100860017;
            this.UMName = "按型号规格电压等级标准调表价";
            this.CurMaster = Master;
            this.Tabs = Tab;
            this.PageHeight = 400;
            this.PageWidth = 500;
            // Links the pager, grid, entity and update panel, so the base query and bind work
            // through this page's entity.
            this.AddListSetMap(new ListSet(ResultPager.ID, null, ResultGrid, entity, UPSHD));
            Master.BtnQueryVisible = false;
            Master.BtnReportVisible = false;
            base.InitPage();

            this.ResultGrid.EnabledToolBar = false;
            if (!IsPostBack)
            {
                this.InitControl();
                this.Master_OnQuery();  //加载数据源
                this.GridDataBind();   //绑定数据源

            }
        }

        /// <summary>
        /// The criteria come from the page parameters JGBID, TJYS and YZID, with trailing spaces
        /// trimmed. They are set before base.Master_OnQuery runs, and afterwards the grid selection
        /// is cleared to -1 so no row stays selected after a reload.
        /// </summary>
        protected override void Master_OnQuery()
        {
            entity.sJGBID = this.PageParam.GetRTrimString("JGBID");
            entity.ConditionGroupId = this.PageParam.GetRTrimString("TJYS");
            entity.FactorId = this.PageParam.GetRTrimString("YZID");

            base.Master_OnQuery();
            this.ResultGrid.SelectedIndex = -1;

        }
        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        /// <summary>
        /// Stops OK when no row is ticked. CheckedRows is a comma-separated list of row indexes, as
        /// Master_OnOK splits it and parses each part with StrToInt. Base validation runs only
        /// after this check passes.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (this.ResultGrid.CheckedRows.Trim().Equals(""))
            {
                this.ShowMessage("请勾选需要设置的因子！");
                return false;
            }
            return base.DataLogicValid();
        }


        //重写确认按钮事件
        protected override bool Master_OnOK()
        {
            bool b = base.Master_OnOK();
            if (!b) return false;
            {
                string sMsg = "将批量更新所查记录的因子值，是否继续？";
                if (this.PageParam.GetRTrimString("GXDR").Equals("Y")) sMsg = "将批量更新勾选记录的因子值，是否继续？";
                Confirm.Register("IsQD", sMsg);
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return false;
                }

                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return false;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                // Packs each ticked row as "factorId|value|relative" and joins the entries with
                // commas, skipping rows whose factor id is empty. Example: ticked "0,2" with row 0
                // holding (Y1, 1.5, Y) and row 2 holding (Y3, 2, N) gives "Y1|1.5|Y,Y3|2|N" once
                // the trailing comma is trimmed.
                string sCBRWCG = this.ResultGrid.CheckedRows.Trim();
                string[] sKeys = sCBRWCG.Split(',');
                string sZHXZIDS = "";
                foreach (string sKey in sKeys)
                {
                    string sYZID = this.ResultGrid.GetValueByFieldName("XLXSTZYZ_YZID", this.ResultGrid.NewRows[CMISproConvert.StrToInt(sKey)]).Trim();
                    string sYZZ = this.ResultGrid.GetValueByFieldName("YZZ", this.ResultGrid.NewRows[CMISproConvert.StrToInt(sKey)]).Trim();
                    string sXDZ = this.ResultGrid.GetValueByFieldName("XDZ", this.ResultGrid.NewRows[CMISproConvert.StrToInt(sKey)]).Trim();
                    if (!sYZID.Equals(""))
                    {
                        sZHXZIDS = sZHXZIDS + sYZID + "|" + sYZZ + "|" + sXDZ + ",";
                    }

                    // A trace line is written for every ticked row, including rows left out of the
                    // packed string because their factor id is empty.
                    Mac.MacLog.TraceFormat(String.Format("{0}于{1}批量设置了{2}的因子值为{3}，相对值勾选状态为{4}", this.CurSession.UserName, DateTime.Now.ToString(), sYZID, sYZZ, sXDZ));
                }
                sZHXZIDS = sZHXZIDS.TrimEnd(',');
                // The steps run in order: set the opener control named by TJYZValueCID, click the
                // opener button named by btnRefresh1CID, then close the dialog. Execute comes
                // after all three.
                DialogOperationScript script = new DialogOperationScript(Page);
                script.SetOwnerControlValue(this.PageParam.GetRTrimString("TJYZValueCID"), sZHXZIDS);
                script.ClickOwnerButton(this.PageParam.GetRTrimString("btnRefresh1CID"));

                script.CloseSelf();
                script.Execute();

            }
            return false;
        }
       

        protected override void Grid_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow
                && this.Tab.ActiveTabIndex == 1)
            {
            }
            base.Grid_RowDataBound(sender, e);
        }

        //------------------ Private -------------
        private void InitControl()
        {

            // Hides the master's query and bill panels. Page_Load calls this only on the first
            // request.
            Master.PnlQuery.Visible = false;
            Master.PnlBill.Visible = false;
        }

    }

    /// <summary>
    /// Has no members; the table and module mapping come entirely from the attribute.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMXFD", Umid = 100860084, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
    public class QuoteFactorOpinion : EntityManager
    {

    }

    /// <summary>
    /// Same pattern as QuoteFactorOpinion, mapped to the category factor table.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJFLYZ", Umid = 100860023, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class QuoteCategoryFactorAdjust : EntityManager
    {

    }

    //==========================报价分类信息类=============
    public class CategoryFactorInfo
    {
        /// <summary>
        /// Both ids default to string.Empty, so an unset pair holds empty strings rather than
        /// nulls.
        /// </summary>
        private string _XLXSBJFLYZ_BJFLID = string.Empty;
        private string _XLXSBJFLYZ_YZID = string.Empty;

        public string QuoteCategoryId
        {
            get { return _XLXSBJFLYZ_BJFLID; }
            set { _XLXSBJFLYZ_BJFLID = value; }
        }
        public string FactorId
        {
            get { return _XLXSBJFLYZ_YZID; }
            set { _XLXSBJFLYZ_YZID = value; }
        }
    }
}
