/*
 * Defines an attribute-mapped entity for price-table factor value rows, and a grid page that lists
 * the factor values of one price table. Page_Load sets up the SingleGridBase module, takes the
 * price table number from the page parameters on first load, and then runs the query. Each query,
 * page change and post-delete refresh rebuilds the list SQL through GetSQL before the grid is
 * bound. GetSQL filters by the price table number and returns no rows when that number is blank.
 * Row binding passes each row's keys on as link parameters and sets the factor value's decimal
 * places from the row's adjust method.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using Newtonsoft.Json;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Maps the class onto table XLXSBJDYZZ1 in DBERP. "where 1=1" lets callers append conditions
    /// that start with "and". EntitySelSql joins XLXSTZYZ, limited to MXBH='BJD', to bring in the
    /// adjust method column. UpdateSql finds the row by its old payment method, so the payment
    /// method key itself can be changed. InsertSql's "where 1&lt;&gt;1" returns the table's columns
    /// with no rows.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDYZZ1", 
  Umid = 100860019, IsWorkFlow = false, IsAttach = false, UseWhr = false,
  QuerySelSql = @"select XLXSBJDYZZ1_JGBID, XLXSBJDYZZ1_YZID, XLXSBJDYZZ1_PJLX, XLXSBJDYZZ1_YZZ, XLXSBJDYZZ1_WHR, XLXSBJDYZZ1_WHRID, XLXSBJDYZZ1_WHSJ 
 from XLXSBJDYZZ1 
 where 1=1 ",
 EntitySelSql = @" select XLXSBJDYZZ1_JGBID, XLXSBJDYZZ1_YZID, XLXSTZYZ_JJFS, XLXSBJDYZZ1_PJLX, 
    XLXSBJDYZZ1_YZZ, XLXSBJDYZZ1_WHR, XLXSBJDYZZ1_WHRID, XLXSBJDYZZ1_WHSJ 
 from XLXSBJDYZZ1 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ1_YZID and XLXSTZYZ_MXBH='BJD' 
 where XLXSBJDYZZ1_JGBID =:XLXSBJDYZZ1_JGBID and XLXSBJDYZZ1_YZID =:XLXSBJDYZZ1_YZID and XLXSBJDYZZ1_PJLX=:XLXSBJDYZZ1_PJLX",
UpdateSql = @" update XLXSBJDYZZ1 
 set XLXSBJDYZZ1_JGBID = :XLXSBJDYZZ1_JGBID, XLXSBJDYZZ1_PJLX=:XLXSBJDYZZ1_PJLX,  XLXSBJDYZZ1_WHR= :XLXSBJDYZZ1_WHR, XLXSBJDYZZ1_WHRID = :XLXSBJDYZZ1_WHRID, XLXSBJDYZZ1_WHSJ=:XLXSBJDYZZ1_WHSJ 
 where XLXSBJDYZZ1_JGBID =:XLXSBJDYZZ1_JGBID and XLXSBJDYZZ1_PJLX=:OLD_XLXSBJDYZZ1_PJLX ",
 InsertSql=@" select XLXSBJDYZZ1_JGBID from XLXSBJDYZZ1 where 1<>1 ",
 DeleteSql=@" delete from XLXSBJDYZZ1 where XLXSBJDYZZ1_JGBID =:XLXSBJDYZZ1_JGBID and XLXSBJDYZZ1_PJLX=:XLXSBJDYZZ1_PJLX "
)]
    public class PriceTableFactorValue : EntityManager
    {


        private String _PriceTableNo;
        /// <summary>
        /// 调价表编号
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ1_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public String PriceTableNo
        {
            get { return _PriceTableNo; }
            set { _PriceTableNo = value; }
        }

        private String _FactorCode;
        /// <summary>
        /// 调价因子编码
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ1_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码",
            Type = FieldType.Boolean, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public String FactorCode
        {
            get { return _FactorCode; }
            set { _FactorCode = value; }
        }
        /// <summary>
        /// OLD_XLXSBJDYZZ1_YZID is not a column of XLXSBJDYZZ1. It holds the factor code the row
        /// had before editing.
        /// </summary>
        private String _OldFactorCode;
        /// <summary>
        /// 原调价因子编码
        /// </summary>
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ1_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false,Length=10)]
        public String OldFactorCode
        {
            get { return _OldFactorCode; }
            set { _OldFactorCode = value; }
        }

        private String _PaymentMethod;
        /// <summary>
        /// 付款方式
        /// </summary>
         [ColumnMapAttribute(DbField = "XLXSBJDYZZ1_PJLX", CtrlName = "cbxPJLX", DbTitle = "付款方式",
            Type = FieldType.Boolean, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 2)]
        public String PaymentMethod
        {
            set { _PaymentMethod = value; }
            get { return _PaymentMethod; }
        }
        /// <summary>
        /// Its DbField matches the :OLD_XLXSBJDYZZ1_PJLX parameter in UpdateSql. The update
        /// therefore matches the stored payment method while it writes the new one.
        /// </summary>
        private String _OldPaymentMethod;
        /// <summary>
        /// 原付款方式
        /// </summary>
         [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ1_PJLX", CtrlName = "txtOLD_PJLX", DbTitle = "原付款方式",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public String OldPaymentMethod
        {
            set { _OldPaymentMethod = value; }
            get { return _OldPaymentMethod; }
        }

        /// <summary>
        /// Filled only from the joined XLXSTZYZ table in EntitySelSql. No SQL in the mapping writes
        /// it back.
        /// </summary>
        private String _AdjustMethod;
        /// <summary>
        /// 调价方式
        /// </summary>
         [ColumnMapAttribute(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式",
            Type = FieldType.Boolean, DefaultValue = "", IsAllowNull = true, IsKey = false,Length=2)]
        public String AdjustMethod
        {
            set { _AdjustMethod = value; }
            get { return _AdjustMethod; }
        }


        /// <summary>
        /// Declared as a number with default "0", but held as a string like the other fields.
        /// </summary>
        private String _FactorValue;
        /// <summary>
        /// 调价因子值
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ1_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值",
            DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public String FactorValue
        {
            get { return _FactorValue; }
            set { _FactorValue = value; }
        }

        private String _Maintainer;
        /// <summary>
        /// 维护人
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ1_WHR", CtrlName = "txtWHR", DbTitle = "维护人", 
      Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public String Maintainer
        {
            get { return _Maintainer; }
            set { _Maintainer = value; }
        }

        private String _MaintainerId;
        /// <summary>
        /// 维护人ID
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ1_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", 
      Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String MaintainerId
        {
            get { return _MaintainerId; }
            set { _MaintainerId = value; }
        }

        /// <summary>
        /// Mapped as DateTime, yet kept as a string.
        /// </summary>
        private String _MaintainTime;
        /// <summary>
        /// 维护时间
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ1_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", 
    Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String MaintainTime
        {
            get { return _MaintainTime; }
            set { _MaintainTime = value; }
        }
    }

    /*
 * PriceFactorValueListPage 类继承自SingleGridBase基类.
 * SingleGridBase 基类实现了查询/列表/细览/录入等基本功能.
 * 对于列表Page功能的选择和定制，以及扩展功能在该类中定制
 */
    public class PriceFactorValueListPage : SingleGridBase
    {
        /// <summary>
        /// Assigned to ModuleGV in Page_Load, so the base class queries and binds through this
        /// grid.
        /// </summary>
        protected gtGridView grdContentGrid;

        /// <summary>
        /// Hides the base Master property and exposes it typed as MasterSingleGrid, so the button
        /// flags below can be set.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860005;
            /* 为模块变量赋值 */
            UMName = "线缆销售报价报价单调价因子";
            this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = queryentity;
            this.sURLTarget = "TZYZBJ_YZZInfo.aspx";
            this.sQueryURLTarget = "TZYZBJ_YZZQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;
            /* 模块按钮控制 */
            this.Master.EnableNewBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            // JJFS is included among the data keys so that moduleGV_RowDataBound can read each
            // row's adjust method without another query.
            DataKeyNames = new string[] { "XLXSBJDYZZ_JGBID", "XLXSBJDYZZ_YZID", "XLXSTZYZ_JJFS" };
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ_JGBID").Visible = false;
            // The price table number is copied from the page parameter only on the first request,
            // before InitPage runs.
            if (!this.IsPostBack)
            {
                //赋值编码
                CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
            }
            // Runs after the entity, grid, URL targets and buttons are assigned, so the base setup
            // sees those values.
            base.InitPage();
            if (!this.IsPostBack)
            {
                // Loads the list straight away on first display, with no sender or event
                // arguments.
                Master_OnStandardQuery(null, null);
            }
        }
        /// <summary>
        /// Rebuilds the condition and the QuerySelSql before the base query runs, so the query uses
        /// the current price table number. It then binds the grid.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            /* 重置查询表SQL实现联动 */
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        /// <summary>
        /// Adds the selected row's price table number and factor code as parameters before the base
        /// delete runs.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLXSBJDYZZ_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ_JGBID"].ToString());
            entity.Param.Add("XLXSBJDYZZ_YZID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ_YZID"].ToString());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// Stops and returns false if the base delete step fails. Otherwise it reloads the list
        /// with the same SQL and clears the selection, so no index points at a removed row.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            InitEntityByCondition();
            /* 重置查询表SQL实现联动 */
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }
        /// <summary>
        /// For data rows, the adjust method sets the factor value's decimal places: "JJ" gives 2,
        /// "MX" or "DX" gives 4, and any other value, empty included, gives 2. The setting goes on
        /// the shared column object, not on the single row.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The trimmed keys and the adjust method become link parameters, which the base
                // class can pass to the detail page.
                LinkPageParam.AddString("XLXSBJDYZZ_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ_YZID"].ToString().Trim());
                LinkPageParam.AddString("JJFS", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_JJFS"].ToString().Trim());

                string tmpJJFS = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_JJFS"].ToString().Trim();
                if (tmpJJFS.Equals("JJ"))
                {
                    grdContentGrid.FindColumnExByFieldName("XLXSBJDYZZ_YZZ").NumberDecimalPlace = 2;
                }
                else if (tmpJJFS.Equals("MX")||tmpJJFS.Equals("DX"))
                {
                    grdContentGrid.FindColumnExByFieldName("XLXSBJDYZZ_YZZ").NumberDecimalPlace = 4;
                }
                else
                {
                    grdContentGrid.FindColumnExByFieldName("XLXSBJDYZZ_YZZ").NumberDecimalPlace = 2;

                }
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// The SQL is rebuilt before paging so the new page uses the same filter. The selection is
        /// cleared because the row index refers to the old page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            /* 重置查询表SQL实现联动 */
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Created with the page instance and handed to CurEntity and CurQueryEntity in Page_Load.
        /// </summary>
        QuoteFactorValue entity = new QuoteFactorValue();
        PriceAdjustmentQuery3 queryentity = new PriceAdjustmentQuery3();
        /// <summary>
        /// 根据查询构造SQL
        /// </summary>
        /// <returns></returns>
        private String GetSQL()
        {
            string pselectSQL ="";
            pselectSQL = @"select XLXSBJDYZZ_JGBID, XLXSBJDYZZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS, XLXSBJDYZZ_YZZ, XLXSBJDYZZ_MINC,XLXSBJDYZZ_MAXC,
    XLXSBJDYZZ_WHRID, XLXSBJDYZZ_WHR, XLXSBJDYZZ_WHSJ
 from XLXSBJDYZZ left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ_YZID and XLXSTZYZ_MXBH='BJD' 
 where XLXSTZYZ_TJYS=' ' ";
            if (!CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                pselectSQL += " and XLXSBJDYZZ_JGBID=:pJGBID ";
                entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            }
            else pselectSQL += " and 1<>1 ";
            // Rows are sorted by price table, then factor code, then the factor's XSXH column.
            pselectSQL += " order by XLXSBJDYZZ_JGBID,XLXSBJDYZZ_YZID,XLXSTZYZ_XSXH ";
            return pselectSQL;
        }


    }
}
