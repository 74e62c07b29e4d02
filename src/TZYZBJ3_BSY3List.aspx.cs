/*
 * Holds two pieces. PriceFactorByRegionEntity maps the XLXSBJDYZZ5 factor table entirely through
 * SQL in its attribute, and TZYZBJ3_BSY3List is a single-grid list page over XLXSBJDYZZ3BSY3 that
 * uses a BasicModelPriceEntity. Each editable key of the mapped entity has an OLD_ twin, so
 * UpdateSql finds the row by its loaded values while its SET list writes the new ones. The page
 * builds its select in GetQuerySelSQL and writes it into QuerySelSql before the standard query, a
 * page change and the post-delete refresh, then binds the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Utility;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    // Maps the price-factor rows keyed by adjust table, model, voltage level and the core
    // cross-section bounds. Region and standard are stored as a single space when null, so update
    // and delete must apply the same substitution or they will match no row.
    [TableMap(DB = "DBERP",
      DbTableName = "XLXSBJDYZZ5",
      Umid = 100860029,
      IsWorkFlow = false,
      IsAttach = false,
      UseWhr = false,
      QuerySelSql = @"select XLXSBJDYZZ5_JGBID, XLXSBJDYZZ5_XSQYID, XLXSBJDYZZ5_XLXHID, XLXSBJDYZZ5_XLBZID, XLXSBJDYZZ5_DYDJID, XLXSBJDYZZ5_ZXJMSX, XLXSBJDYZZ5_ZXJMXX, 
                          XLXSBJDYZZ5_YZID, XLXSBJDYZZ5_YZZ, XLXSBJDYZZ5_WHR, XLXSBJDYZZ5_WHRID, XLXSBJDYZZ5_WHSJ 
                         from XLXSBJDYZZ5 
                       where 1=1 ",
      EntitySelSql = @" select XLXSBJDYZZ5_JGBID, XLXSBJDYZZ5_YZID, XLXSTZYZ_JJFS, 
 XLXSBJDYZZ5_XSQYID, XLXSBJDYZZ5_XLXHID, XLXSBJDYZZ5_XLBZID, XLXSBJDYZZ5_DYDJID, XLXSBJDYZZ5_ZXJMSX, XLXSBJDYZZ5_ZXJMXX, XLXSBJDYZZ5_YZZ, XLXSBJDYZZ5_WHR, XLXSBJDYZZ5_WHRID, XLXSBJDYZZ5_WHSJ 
 from XLXSBJDYZZ5 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ5_YZID and XLXSTZYZ_MXBH='BJD'
 where XLXSBJDYZZ5_JGBID =:XLXSBJDYZZ5_JGBID  and XLXSBJDYZZ5_YZID =:XLXSBJDYZZ5_YZID 
 and XLXSBJDYZZ5_XSQYID=:XLXSBJDYZZ5_XSQYID 
 and XLXSBJDYZZ5_XLXHID =:XLXSBJDYZZ5_XLXHID and XLXSBJDYZZ5_XLBZID=:XLXSBJDYZZ5_XLBZID 
 and XLXSBJDYZZ5_DYDJID =:XLXSBJDYZZ5_DYDJID and XLXSBJDYZZ5_ZXJMSX=:XLXSBJDYZZ5_ZXJMSX and XLXSBJDYZZ5_ZXJMXX=:XLXSBJDYZZ5_ZXJMXX ",
      UpdateSql = @" update XLXSBJDYZZ5 
 set XLXSBJDYZZ5_JGBID = :XLXSBJDYZZ5_JGBID, 
 XLXSBJDYZZ5_XSQYID =isnull(:XLXSBJDYZZ5_XSQYID,' '),XLXSBJDYZZ5_XLXHID=:XLXSBJDYZZ5_XLXHID, XLXSBJDYZZ5_XLBZID=isnull(:XLXSBJDYZZ5_XLBZID,' '), 
 XLXSBJDYZZ5_DYDJID =:XLXSBJDYZZ5_DYDJID, XLXSBJDYZZ5_ZXJMSX=isnull(:XLXSBJDYZZ5_ZXJMSX,0), XLXSBJDYZZ5_ZXJMXX=isnull(:XLXSBJDYZZ5_ZXJMXX,0),XLXSBJDYZZ5_YZZ=isnull(:XLXSBJDYZZ5_YZZ,0), 
 XLXSBJDYZZ5_WHR=:XLXSBJDYZZ5_WHR, XLXSBJDYZZ5_WHRID=:XLXSBJDYZZ5_WHRID, XLXSBJDYZZ5_WHSJ=:XLXSBJDYZZ5_WHSJ 
 where XLXSBJDYZZ5_JGBID =:XLXSBJDYZZ5_JGBID  and XLXSBJDYZZ5_XSQYID=:OLD_XLXSBJDYZZ5_XSQYID 
   and XLXSBJDYZZ5_XLXHID =:OLD_XLXSBJDYZZ5_XLXHID and XLXSBJDYZZ5_XLBZID=:OLD_XLXSBJDYZZ5_XLBZID 
   and XLXSBJDYZZ5_DYDJID =:OLD_XLXSBJDYZZ5_DYDJID and XLXSBJDYZZ5_ZXJMSX=:OLD_XLXSBJDYZZ5_ZXJMSX and XLXSBJDYZZ5_ZXJMXX=:OLD_XLXSBJDYZZ5_ZXJMXX ",
      InsertSql = @" select XLXSBJDYZZ5_JGBID from XLXSBJDYZZ5 where 1 <> 1  ",
      DeleteSql = @" delete from XLXSBJDYZZ5 where XLXSBJDYZZ5_JGBID =:XLXSBJDYZZ5_JGBID 
       and XLXSBJDYZZ5_XSQYID=isnull(:XLXSBJDYZZ5_XSQYID,' ') 
       and XLXSBJDYZZ5_XLXHID=:XLXSBJDYZZ5_XLXHID and XLXSBJDYZZ5_XLBZID=isnull(:XLXSBJDYZZ5_XLBZID,' ') 
       and XLXSBJDYZZ5_DYDJID=:XLXSBJDYZZ5_DYDJID and XLXSBJDYZZ5_ZXJMSX=:XLXSBJDYZZ5_ZXJMSX and XLXSBJDYZZ5_ZXJMXX=:XLXSBJDYZZ5_ZXJMXX ")]
    public class PriceFactorByRegionEntity : EntityManager
    {
        // The adjust table id is the one key that UpdateSql matches on its current value, with no
        // OLD_ twin. Its SET assigns the same parameter it filters by, so an update never moves a
        // row to another table id.
        private string _XLXSBJDYZZ5_JGBID;
        [ColumnMap(DbField = "XLXSBJDYZZ5_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
            IsKey = true, Length = 8)]
        public string AdjustTableId
        {
            get { return _XLXSBJDYZZ5_JGBID; }
            set
            {
                this._XLXSBJDYZZ5_JGBID = value;
            }
        }

        // EntitySelSql compares this column with the parameter directly, without isnull, so
        // reading back a row saved without a region needs the single space, not null.
        private string _XLXSBJDYZZ5_XSQYID;
        [ColumnMap(DbField = "XLXSBJDYZZ5_XSQYID", CtrlName = "cbxXSQYID", DbTitle = "销售区域", Type = FieldType.String, DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 20)]
        public string SalesRegionId
        {
            get { return _XLXSBJDYZZ5_XSQYID; }
            set
            {
                this._XLXSBJDYZZ5_XSQYID = value;
            }
        }

        // OLD_ key fields carry the key values as loaded, for the WHERE clause of UpdateSql. The
        // default of a single space matches how a null region is stored.
        private string _OLD_XLXSBJDYZZ5_XSQYID;
        // Its default is a single space while the current region defaults to empty, so on a new
        // object the two start out different.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ5_XSQYID", CtrlName = "txtOLD_XSQYID", DbTitle = "原销售区域", Type = FieldType.String, DefaultValue = " ", IsAllowNull = true,
            IsKey = false, Length = 20, PrintVisible = false)]
        public string OldSalesRegionId
        {
            get { return _OLD_XLXSBJDYZZ5_XSQYID; }
            set
            {
                this._OLD_XLXSBJDYZZ5_XSQYID = value;
            }
        }

        // Model is an editable key because UpdateSql filters on OldModelId and sets this value.
        // For example, a row loaded with model A and edited to B is found by A and saved with B.
        private string _XLXSBJDYZZ5_XLXHID;
        [ColumnMap(DbField = "XLXSBJDYZZ5_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
            IsKey = true, Length = 40)]
        public string ModelId
        {
            get { return _XLXSBJDYZZ5_XLXHID; }
            set
            {
                this._XLXSBJDYZZ5_XLXHID = value;
            }
        }

        // UpdateSql compares this copy without isnull, and it defaults to empty, so it has to
        // carry the model as loaded before an update runs.
        private string _OLD_XLXSBJDYZZ5_XLXHID;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ5_XLXHID", CtrlName = "txtOLD_XLXHID", DbTitle = "原型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 40, PrintVisible = false)]
        public string OldModelId
        {
            get { return _OLD_XLXSBJDYZZ5_XLXHID; }
            set
            {
                this._OLD_XLXSBJDYZZ5_XLXHID = value;
            }
        }

        // Like the region, standard is not flagged IsKey, yet it appears in the WHERE clause of
        // EntitySelSql, UpdateSql and DeleteSql. Its single-space default already matches the
        // stored form of a missing standard.
        private string _XLXSBJDYZZ5_XLBZID;
        [ColumnMap(DbField = "XLXSBJDYZZ5_XLBZID", CtrlName = "cbxXLBZID", DbTitle = "标准", Type = FieldType.String, DefaultValue = " ", IsAllowNull = true,
            IsKey = false, Length = 10)]
        public string StandardId
        {
            get { return _XLXSBJDYZZ5_XLBZID; }
            set
            {
                this._XLXSBJDYZZ5_XLBZID = value;
            }
        }

        // The single-space default is the same form that UpdateSql's SET stores for a missing
        // standard, so a copy still at its default matches such a row.
        private string _OLD_XLXSBJDYZZ5_XLBZID;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ5_XLBZID", CtrlName = "txtOLD_XLBZID", DbTitle = "原标准", Type = FieldType.String, DefaultValue = " ", IsAllowNull = true,
            IsKey = false, Length = 10, PrintVisible = false)]
        public string OldStandardId
        {
            get { return _OLD_XLXSBJDYZZ5_XLBZID; }
            set
            {
                this._OLD_XLXSBJDYZZ5_XLBZID = value;
            }
        }

        // Voltage grade is a required key, compared directly in every single-row statement with no
        // isnull substitution.
        private string _XLXSBJDYZZ5_DYDJID;
        [ColumnMap(DbField = "XLXSBJDYZZ5_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = false,
            IsKey = true, Length = 20)]
        public string VoltageLevelId
        {
            get { return _XLXSBJDYZZ5_DYDJID; }
            set
            {
                this._XLXSBJDYZZ5_DYDJID = value;
            }
        }

        // Old voltage grade, read only by the WHERE clause of UpdateSql.
        private string _OLD_XLXSBJDYZZ5_DYDJID;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ5_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 20, PrintVisible = false)]
        public string OldVoltageLevelId
        {
            get { return _OLD_XLXSBJDYZZ5_DYDJID; }
            set
            {
                this._OLD_XLXSBJDYZZ5_DYDJID = value;
            }
        }

        // The section bounds are keys compared by equality, not as a range. Editing a bound needs
        // the OLD_ value to find the existing row.
        private string _XLXSBJDYZZ5_ZXJMSX;
        // UpdateSql writes isnull(value,0), so an upper bound left null is stored as 0. DeleteSql
        // then has to be given 0, because it compares without isnull.
        [ColumnMap(DbField = "XLXSBJDYZZ5_ZXJMSX", CtrlName = "txtZXJMSX", DbTitle = "主芯截面上限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false,
            IsKey = true, Length = 0)]
        public string CoreSectionUpperLimit
        {
            get { return _XLXSBJDYZZ5_ZXJMSX; }
            set
            {
                this._XLXSBJDYZZ5_ZXJMSX = value;
            }
        }

        private string _OLD_XLXSBJDYZZ5_ZXJMSX;
        // Typed String although the column it mirrors is Number. Its default "0" equals what
        // UpdateSql stores for a missing bound.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ5_ZXJMSX", CtrlName = "txtOLD_ZXJMSX", DbTitle = "原主芯截面上限", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true,
            IsKey = false, Length = 0)]
        public string OldCoreSectionUpperLimit
        {
            get { return _OLD_XLXSBJDYZZ5_ZXJMSX; }
            set
            {
                this._OLD_XLXSBJDYZZ5_ZXJMSX = value;
            }
        }
        
        private string _XLXSBJDYZZ5_ZXJMXX;
        // The lower bound follows the same rules as the upper bound: UpdateSql saves null as 0,
        // and DeleteSql compares it exactly.
        [ColumnMap(DbField = "XLXSBJDYZZ5_ZXJMXX", CtrlName = "txtZXJMXX", DbTitle = "主芯截面下限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false,
            IsKey = true, Length = 0)]
        public string CoreSectionLowerLimit
        {
            get { return _XLXSBJDYZZ5_ZXJMXX; }
            set
            {
                this._XLXSBJDYZZ5_ZXJMXX = value;
            }
        }

        private string _OLD_XLXSBJDYZZ5_ZXJMXX;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ5_ZXJMXX", CtrlName = "txtOLD_ZXJMXX", DbTitle = "原主芯截面下限", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true,
            IsKey = false, Length = 0)]
        public string OldCoreSectionLowerLimit
        {
            get { return _OLD_XLXSBJDYZZ5_ZXJMXX; }
            set
            {
                this._OLD_XLXSBJDYZZ5_ZXJMXX = value;
            }
        }

        // Factor code is in EntitySelSql's WHERE clause and in its join to XLXSTZYZ. UpdateSql
        // neither sets nor filters on it, and DeleteSql does not filter on it.
        private string _XLXSBJDYZZ5_YZID;
        [ColumnMap(DbField = "XLXSBJDYZZ5_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 10)]
        public string AdjustFactorCode
        {
            get { return _XLXSBJDYZZ5_YZID; }
            set
            {
                this._XLXSBJDYZZ5_YZID = value;
            }
        }

        private string _OLD_XLXSBJDYZZ5_YZID;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ5_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 10)]
        public string OldAdjustFactorCode
        {
            get { return _OLD_XLXSBJDYZZ5_YZID; }
            set
            {
                this._OLD_XLXSBJDYZZ5_YZID = value;
            }
        }

        // This value comes from the joined factor table and is read-only here. UpdateSql never
        // writes it.
        private string _XLXSTZYZ_JJFS;
        // The join admits only XLXSTZYZ rows whose MXBH is 'BJD'. When none matches, the left join
        // still returns the factor row with this value null.
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 2)]
        public string AdjustMethod
        {
            get { return _XLXSTZYZ_JJFS; }
            set
            {
                this._XLXSTZYZ_JJFS = value;
            }
        }

        // A null factor value is stored as 0 by UpdateSql.
        private string _XLXSBJDYZZ5_YZZ;
        [ColumnMap(DbField = "XLXSBJDYZZ5_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true,
            IsKey = false, Length = 0)]
        public string FactorValue
        {
            get { return _XLXSBJDYZZ5_YZZ; }
            set
            {
                this._XLXSBJDYZZ5_YZZ = value;
            }
        }

        // UpdateSql writes WHR, WHRID and WHSJ from these properties as they are, with no isnull,
        // so a null here sets the stored value to null.
        private string _XLXSBJDYZZ5_WHR;
        [ColumnMap(DbField = "XLXSBJDYZZ5_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 30)]
        public string Maintainer
        {
            get { return _XLXSBJDYZZ5_WHR; }
            set
            {
                this._XLXSBJDYZZ5_WHR = value;
            }
        }

        private string _XLXSBJDYZZ5_WHRID;
        [ColumnMap(DbField = "XLXSBJDYZZ5_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 10)]
        public string MaintainerId
        {
            get { return _XLXSBJDYZZ5_WHRID; }
            set
            {
                this._XLXSBJDYZZ5_WHRID = value;
            }
        }

        // Declared as DateTime yet held as a string; the property passes the text through without
        // parsing it.
        private string _XLXSBJDYZZ5_WHSJ;
        [ColumnMap(DbField = "XLXSBJDYZZ5_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true,
            IsKey = false, Length = 10)]
        public string MaintainTime
        {
            get { return _XLXSBJDYZZ5_WHSJ; }
            set
            {
                this._XLXSBJDYZZ5_WHSJ = value;
            }
        }
    }
  

    /// <summary>
    /// List page of excluded basic models. Rows are identified by the model id alone, which is the
    /// only data key.
    /// </summary>
    public class TZYZBJ3_BSY3List : SingleGridBase
    {
        /// <summary>
        /// Assigned to ModuleGV on load. Every query path binds this grid, and its DataKeys supply
        /// the model id for row links and deletes.
        /// </summary>
        protected gtGridView grdContentGrid;
        /// <summary>
        /// A new entity comes with each page instance, and ASP.NET creates a page per request, so
        /// every path that queries must write QuerySelSql again, as the handlers below do.
        /// </summary>
        private BasicModelPriceEntity entity = new BasicModelPriceEntity();

        /// <summary>
        /// Explicit cast of the page's master; a master of any other type throws
        /// InvalidCastException here.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)this.Page.Master;
            }
        }

        /// <summary>
        /// All module settings are assigned on every request, postbacks included, before InitPage
        /// is called.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860022;
            UMName = "按产品用途电压等级分类报价数量区间调报价";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            sURLTarget = "TZYZBJ3_BSY3Info.aspx";
            this.PageWidth = 750;
            this.PageHeight = 600;
            // The RowDataBound and BeforeDelete handlers read this one key name from DataKeys, so
            // renaming it means changing both.
            this.DataKeyNames = new string[] { "XLXSBJDYZZ3BSY3_XLJBXHID" };
            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;
            InitPage();

                    // The first load runs the query so the grid is filled without a click.
                    // Postbacks rebind only through the events below.
                    if (!IsPostBack)
                        Master_OnStandardQuery(null, null);
            
        }

        /// <summary>
        /// On first load this runs with a null sender and null event args, which are passed to the
        /// base unchanged.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The query SQL is set before the base query runs, because the base uses
            // entity.EntityTable.QuerySelSql.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            // The grid is bound from tSession after the base query step, so it reflects the SQL
            // assigned just above.
            entity.GridDataBind(grdContentGrid, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped, because only data rows have an entry in
            // DataKeys at their RowIndex.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Passes the trimmed model id of each row to the detail page link.
                LinkPageParam.AddString("XLXSBJDYZZ3BSY3_XLJBXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3BSY3_XLJBXHID"].ToString().Trim());
            }
            // The base handler runs for every row type, after the link parameter has been added.
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging re-executes the query, so the SQL must be set again. Clearing the selection
            // stops a stale row index from carrying over to the new page.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Delete takes its key from the selected grid row, so a row must be selected.
            // SelectedIndex -1 would throw here.
            entity.Param.Add("XLXSBJDYZZ3BSY3_XLJBXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ3BSY3_XLJBXHID"].ToString().Trim());
            // The key is already in entity.Param when the base delete logic runs.
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The grid is refreshed only when the base delete succeeded.
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            // The refresh uses the same query text as the standard query, so the grid after a
            // delete shows what a new query would show.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            // The selection is cleared after rebinding so the old index cannot point at another
            // row.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        /// <summary>
        /// Adds nothing to the base behaviour; it only forwards the call.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }
        
        /// <summary>
        /// Builds the fixed list query with no filters. The order by model id keeps row order
        /// stable between the requests that rebuild it, so a page index points at the same rows
        /// each time while the data is unchanged.
        /// </summary>
        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("    select XLXSBJDYZZ3BSY3_XLJBXHID, XLXSBJDYZZ3BSY3_BZ,   ");
            strSql.AppendLine("            XLXSBJDYZZ3BSY3_WHR, XLXSBJDYZZ3BSY3_WHRID,XLXSBJDYZZ3BSY3_WHSJ from XLXSBJDYZZ3BSY3  ");
            // where 1=1 is true for every row, so any condition added later would have to start
            // with and.
            strSql.AppendLine("where 1=1 ");
            
            strSql.AppendLine(" order by XLXSBJDYZZ3BSY3_XLJBXHID ");
            return strSql;
        }
    }
}
