/*
 * Defines a mapping entity for table XLXSJGBYZZ8 and a grid list page that shows the XLXSBJDYZZD
 * rows of one price table (JGBID) pivoted into one column per factor. On each query the page reads
 * that table's factor definitions from XLXSTZYZ, adds a numeric grid column for each, and builds a
 * grouped SQL statement whose sum(CASE …) expressions fold the per-factor rows of each XLYSID,
 * ZXJMSX and ZXJMXX combination into one grid row. The factor list and the first factor id are
 * kept in hidden fields and passed, with the row keys, to the detail and new-record forms.
 * Deleting a grid row removes every factor row of that group, after which the grid is queried
 * again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_COMPRESS;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPROAS;

using System.Text;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    #region 实体层
    /// <summary>
    /// EntitySelSql and DeleteSql locate a row by the bound key values, while UpdateSql finds it by
    /// the OLD_ values of XLXHID, XLGGID, XLBZID and DYDJID, so a key column can be changed in
    /// place. InsertSql's where 1 &lt;&gt; 1 matches no row and returns only the XLXSJGBYZZ8_JGBID
    /// column. DeleteSql leaves YZID out of its match, so it removes every row sharing the other
    /// five values.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ8", Umid = 100860096, IsWorkFlow = false, IsAttach = false, UseWhr = true,
        EntitySelSql = @" select XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID,XLXSJGBYZZ8_YZID, 
 XLXSJGBYZZ8_WHR,XLXSJGBYZZ8_WHRID,XLXSJGBYZZ8_WHSJ 
 from XLXSJGBYZZ8 
 where XLXSJGBYZZ8_JGBID=:XLXSJGBYZZ8_JGBID and XLXSJGBYZZ8_XLXHID =:XLXSJGBYZZ8_XLXHID and XLXSJGBYZZ8_XLGGID =:XLXSJGBYZZ8_XLGGID and XLXSJGBYZZ8_XLBZID=:XLXSJGBYZZ8_XLBZID  and XLXSJGBYZZ8_DYDJID=:XLXSJGBYZZ8_DYDJID and XLXSJGBYZZ8_YZID=:XLXSJGBYZZ8_YZID",
        UpdateSql = @" update XLXSJGBYZZ8 
 set XLXSJGBYZZ8_XLXHID= :XLXSJGBYZZ8_XLXHID, XLXSJGBYZZ8_XLGGID = :XLXSJGBYZZ8_XLGGID,
   XLXSJGBYZZ8_XLBZID = :XLXSJGBYZZ8_XLBZID, XLXSJGBYZZ8_DYDJID = isnull(:XLXSJGBYZZ8_DYDJID,' ') 
 where XLXSJGBYZZ8_JGBID=:XLXSJGBYZZ8_JGBID and XLXSJGBYZZ8_XLXHID =:OLD_XLXSJGBYZZ8_XLXHID and XLXSJGBYZZ8_XLGGID =:OLD_XLXSJGBYZZ8_XLGGID and XLXSJGBYZZ8_XLBZID=:OLD_XLXSJGBYZZ8_XLBZID    and XLXSJGBYZZ8_DYDJID=:OLD_XLXSJGBYZZ8_DYDJID and XLXSJGBYZZ8_YZID=:XLXSJGBYZZ8_YZID ",
        InsertSql = " select XLXSJGBYZZ8_JGBID from XLXSJGBYZZ8 where 1 <> 1 ",
        DeleteSql = " delete from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID=:XLXSJGBYZZ8_JGBID and XLXSJGBYZZ8_XLXHID =:XLXSJGBYZZ8_XLXHID and XLXSJGBYZZ8_XLGGID =:XLXSJGBYZZ8_XLGGID and XLXSJGBYZZ8_XLBZID=:XLXSJGBYZZ8_XLBZID and XLXSJGBYZZ8_DYDJID=:XLXSJGBYZZ8_DYDJID "
        )]
    public class SpecPriceAdjustEntity : EntityManager
    {
        // IsKey is false here, yet JGBID is still matched in every where clause of the table map.
        [ColumnMap(DbField = "XLXSJGBYZZ8_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false,
            Length = 8)]
        public string TableId { get; set; }
        [ColumnMap(DbField = "XLXSJGBYZZ8_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "型号",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true,
            Length = 40)]
        public string ModelId { get; set; }
        // Each OLD_ property carries a key value as it was before editing; the table map binds it
        // only in the where clause of UpdateSql.
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ8_XLXHID", CtrlName = "txtOLD_XLXHID", DbTitle = "原型号",
           Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 40, PrintVisible = false
       )]
        public string OldModelId { get; set; }


        [ColumnMap(DbField = "XLXSJGBYZZ8_XLGGID", CtrlName = "txtXLGGID", DbTitle = "规格",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true,
            Length = 60)]
        public string SpecId { get; set; }
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ8_XLGGID", CtrlName = "txtOLD_XLGGID", DbTitle = "原规格",
           Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 60, PrintVisible = false
            )]
        public string OldSpecId { get; set; }

        [ColumnMap(DbField = "XLXSJGBYZZ8_XLBZID", CtrlName = "cbxST", DbTitle = "标准",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true,
            Length = 10)]
        public string StandardId { get; set; }
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ8_XLBZID", CtrlName = "txtOLD_XLBZID", DbTitle = "原标准",
           Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 10, PrintVisible = false
            )]
        public string OldStandardId { get; set; }

        [ColumnMap(DbField = "XLXSJGBYZZ8_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true,
            Length = 20)]
        public string VoltageLevelId { get; set; }
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ8_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级",
           Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false,
           Length = 20, PrintVisible = false
            )]
        public string OldVoltageLevelId { get; set; }

        // UpdateSql matches YZID on its current value rather than an OLD_ value, so the factor
        // code cannot be changed through that statement.
        [ColumnMap(DbField = "XLXSJGBYZZ8_YZID", CtrlName = "txtYZID", DbTitle = "调价因子编码",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true,
            Length = 10)]
        public string FactorId { get; set; }

        [ColumnMap(DbField = "XLXSJGBYZZ8_WHR", CtrlName = "txtWHR", DbTitle = "维护人",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false,
            Length = 30)]
        public string Maintainer { get; set; }
        [ColumnMap(DbField = "XLXSJGBYZZ8_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号",
            Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false,
            Length = 10)]
        public string MaintainerId { get; set; }
        [ColumnMap(DbField = "XLXSJGBYZZ8_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间",
            Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false,
            Length = 10)]
        public string MaintainedAt { get; set; }


    }
    #endregion
    #region 查询层
    /// <summary>
    /// Query entity with a single field, JGBID; every query, SQL parameter and form parameter on
    /// the page reads the price table id from it.
    /// </summary>
    public class PriceAdjustQuery : TBaseNamedQuery
    {
        public PriceAdjustQuery()
        {
            AddFieldDefs(@"JGBID", @"调价表", false);
        }
    }
    #endregion 查询层
    /// <summary>
    /// Grid list page for the pivoted factor values; the base page drives query, delete and paging
    /// through the Master_ and moduleGV_ overrides below.
    /// </summary>
    public class TZYZBJDList : SingleGridBase
    {
        /// <summary>
        /// The list's entity; GetSQL replaces its QuerySelSql and fills its Param before each bind,
        /// and BeforeDelete replaces its DeleteSql.
        /// </summary>
        private TZYZBJ_YZZD entity = new TZYZBJ_YZZD();
        private PriceAdjustQuery queryentity = new PriceAdjustQuery();

        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;
        protected global::System.Web.UI.WebControls.HiddenField txtFirstYZID;
        /// <summary>
        /// InitGridView fills this with "id|name(unit)" entries joined by commas, and it is
        /// forwarded as TJYZList to the forms opened from the grid.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField FactorListField;

        // 调因子 及参数 DataSet
        private DataSet dsTJYS1 = new DataSet();

        /// <summary>
        /// Hides the page's Master with a typed cast, so the Standard button properties can be
        /// used; the cast fails if the page runs under another master type.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)((System.Web.UI.Page)this).Master; }
        }

        /// <summary>
        /// Configures the base page, then picks a price table id on first load and runs the query
        /// or blocks the New and Copy buttons.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860085;
            UMName = "按颜色主芯截面范围调报价";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJDInfo.aspx";
            sQueryURLTarget = "TZYZBJDQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            // The base page takes the selected row's values from these keys; BeforeDelete and
            // moduleGV_RowDataBound read them by these exact names, and minYZID comes from the
            // grouped SQL in GetSQL.
            DataKeyNames = new string[] { "XLXSBJDYZZD_JGBID", "minYZID", "XLXSBJDYZZD_XLYSID", "XLXSBJDYZZD_ZXJMXX", "XLXSBJDYZZD_ZXJMSX" };

            // Both columns are still selected by GetSQL, so they exist in the data, but the price
            // table id and the raw XLYSID are hidden from view.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZD_JGBID").Visible = false;
            grdContentGrid.FindColumnByFieldName("XLYSID").Visible = false;

            if (!IsPostBack)
            {
                // The JGBID must be set before InitPage so the first query already filters on it;
                // with no JGBID page parameter, the first id from GetDefaultJGBID is used, or ""
                // when none exists.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
            }

            InitPage();

            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else
                {
                    // When neither a JGBID parameter nor a default query applies, nothing is
                    // loaded, so New and Copy only show an alert instead of opening a form without
                    // a price table.
                    if (IsDefaultExecute)
                        Master_OnStandardQuery(null, null); // 查询
                    else
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }
        #region Master 按钮方法

        /// <summary>
        /// Query order matters: GetSQL must set QuerySelSql and the pJGBID parameter before the
        /// base query runs, and InitGridView (called from GetSQL) must fill the hidden fields
        /// before they are copied into the new-form parameters at the end.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
            // With an empty JGBID the SQL returns no rows (where 1<>1), and New and Copy stay
            // blocked by an alert.
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            // These parameters reach the INSERT and COPY forms, so a new record starts with the
            // current price table, its factor list and its first factor id.
            TPageParams npp = new TPageParams();
            npp.AddString("XLXSBJDYZZD_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            npp.AddString("TJYZList", FactorListField.Value.Trim());
            npp.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            SetNewFormParam(npp);
        }

        /// <summary>
        /// A grid row stands for a whole group of factor rows, so the delete statement is replaced
        /// to remove every row of the selected group whose YZID is one of this price table's
        /// 'BJD'/'D' factors.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZD where XLXSBJDYZZD_JGBID =:XLXSBJDYZZD_JGBID and XLXSBJDYZZD_XLYSID=:XLXSBJDYZZD_XLYSID  and XLXSBJDYZZD_ZXJMSX=:XLXSBJDYZZD_ZXJMSX and XLXSBJDYZZD_ZXJMXX=:XLXSBJDYZZD_ZXJMXX and ";
            entity.EntityTable.DeleteSql += " XLXSBJDYZZD_YZID in (select XLXSTZYZ_YZID from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='D' and XLXSTZYZ_JGBID = :XLXSTZYZ_JGBID) ";

            // The same selected JGBID is bound twice, once for the XLXSBJDYZZD row and once for
            // the XLXSTZYZ subquery.
            entity.Param.Add("XLXSBJDYZZD_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZD_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSTZYZ_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZD_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZD_XLYSID", grdContentGrid.SelectedDataKey["XLXSBJDYZZD_XLYSID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZD_ZXJMSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZD_ZXJMSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZD_ZXJMXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZD_ZXJMXX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Runs only if the base delete succeeded; it rebuilds the query so the grid no longer
        /// shows the deleted group.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // Clears the selection, since the row that was selected has been deleted.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        #endregion Master 按钮方法
        #region GridView 方法与事件
        /// <summary>
        /// Each data row's link carries its group keys plus the factor list, so the detail form can
        /// open every factor value of that group.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZD_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZD_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZD_XLYSID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZD_XLYSID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZD_ZXJMSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZD_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZD_ZXJMXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZD_ZXJMXX"].ToString().Trim());
                // The detail form gets the group's smallest factor id (minYZID) as its YZID, since
                // a grouped row has no single YZID of its own.
                LinkPageParam.AddString("XLXSBJDYZZD_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", FactorListField.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Rebuilds the query text and parameter before the base page changes the page, and clears
        /// the selection so it does not carry over to a row on the new page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        #endregion GridView 方法与事件

        // 修改后得到Grid运行的sql
        private String GetSQL()
        {
            // InitGridView must run first, because it reloads dsTJYS1, which both loops below
            // read, and adds the matching grid columns.
            InitEntityByCondition();
            //初始化Grid
            InitGridView();
            StringBuilder strSql = new StringBuilder();

            // The outer select returns the group keys, the name from XLYSB, minYZID and one
            // TZYZ_<id> column for each factor row in dsTJYS1, in the same order as the inner
            // select.
            strSql.AppendLine("select :pJGBID as XLXSBJDYZZD_JGBID,XLXSBJDYZZD_XLYSID as XLYSID, XLYSB_XLYSMC AS XLYSMC, XLXSBJDYZZD_XLYSID,XLXSBJDYZZD_ZXJMSX,XLXSBJDYZZD_ZXJMXX ");
            strSql.AppendLine(" ,minYZID");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                strSql.AppendLine(String.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            strSql.AppendLine(" from ");
            strSql.AppendLine(" ( ");
            // The inner query groups by XLYSID, ZXJMSX and ZXJMXX; min(YZID) gives each group a
            // single factor id that can serve as a data key.
            strSql.AppendLine(" select XLXSBJDYZZD_XLYSID,XLXSBJDYZZD_ZXJMSX,XLXSBJDYZZD_ZXJMXX,min(XLXSBJDYZZD_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Each factor becomes a column that sums only its own rows and adds 0 for the
                // others. For example, with factors A01 and A02 and a group holding (A01, 1.5) and
                // (A02, 3), the row gets TZYZ_A01 = 1.5 and TZYZ_A02 = 3; a factor with no row in
                // the group shows 0.
                strSql.AppendLine(String.Format(",sum(CASE XLXSBJDYZZD_YZID WHEN '{0}' THEN XLXSBJDYZZD_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            strSql.AppendLine(" from XLXSBJDYZZD ");
            // With no price table selected the inner query matches nothing, so the grid shows no
            // rows, but pJGBID is still bound below.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                strSql.AppendLine(" where 1<>1 ");
            }
            else
            {
                strSql.AppendLine(" where XLXSBJDYZZD_JGBID = :pJGBID ");
            }
            strSql.AppendLine(" group by XLXSBJDYZZD_XLYSID,XLXSBJDYZZD_ZXJMSX,XLXSBJDYZZD_ZXJMXX ");
            strSql.AppendLine(" ) a ");
            // A left join keeps groups whose XLYSID has no entry in XLYSB, and their XLYSMC is
            // then null.
            strSql.AppendLine(" LEFT JOIN XLYSB ON XLYSB_XLYSID = XLXSBJDYZZD_XLYSID ");
            strSql.AppendLine(" where 1=1 ");
            strSql.AppendLine(" order by XLXSBJDYZZD_XLYSID");

            // Adds pJGBID to the entity's Param; it is used both in the select list and in the
            // where clause.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return strSql.ToString();
        }
        /// <summary>
        /// Loads the price table's factors, keeps them in dsTJYS1 for GetSQL, adds one numeric grid
        /// column per factor, and fills the two hidden fields.
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase(@"DBERP");
            SqlBuilder strSql = new SqlBuilder(db);
            strSql.Clear();
            strSql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            strSql.Add("  from XLXSTZYZ");
            // Only factors with model 'BJD' and adjustment type 'D' for the current JGBID are
            // included, ordered by YZID and then XSXH.
            strSql.Add(@" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='D' ");
            strSql.Add(@" and XLXSTZYZ_JGBID = :pJGBID");
            strSql.Add(@"order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            strSql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();

            DataSet ds = db.OpenDataSet(strSql);

            dsTJYS1 = ds;
            FactorListField.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The first factor id is taken from the first returned row; when no factor is
                // returned, txtFirstYZID keeps its earlier value.
                if (i == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sUnit = "";
                // JJFS decides both the unit label and the decimal places: "JJ" gives "(元)" and 2,
                // "MX" or "DX" give "(X)" and 4, and any other value gives "(%)" and 2.
                int iWidth = 2;
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sUnit = "(元)";
                    iWidth = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sUnit = "(X)";
                    iWidth = 4;
                }
                else
                {
                    sUnit="(%)";
                    iWidth = 2;
                }

                // The literal 80 is an int, so this call resolves to the numeric overload, with
                // iWidth as the number of decimal places and 80 as the width. "(X)" is removed
                // from the header only. For example, factor B02 named Rate with JJFS "MX" gets
                // column TZYZ_B02 with header "Rate", 4 decimals and width 80.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit.Replace("(X)", ""), iWidth, 80);
                // The list entry keeps the full unit, so factor B02 from the example adds
                // "B02|Rate(X),".
                FactorListField.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit + ",";
            }
            // Removes the trailing comma, leaving "id|name(unit)" entries separated by commas, or
            // an empty string when there are no factors.
            FactorListField.Value = FactorListField.Value.TrimEnd(',');

     
        }

        /// <summary>
        /// Returns the lowest 'BJD'/'D' price table id in ascending order.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase(@"DBERP");
            SqlBuilder strSql = new SqlBuilder(db);
            strSql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='D' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(strSql);
            // Returns "" when no such price table exists, and Page_Load then blocks New and Copy.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        // 增加数值列
        private void AddColumn(String sDataField, String HeadText, int Width, TEditType CheckBox)
        {
            // Every AddColumn overload appends a BoundField to Columns and inserts its
            // gtGridView_Column at index 0 of ColumnsEx, so ColumnsEx holds the entries in reverse
            // order of addition.
            BoundField boundfield = new BoundField();
            boundfield.DataField = sDataField;
            boundfield.HeaderText = HeadText;
            boundfield.ItemStyle.Width = Width;
            boundfield.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(boundfield);

            gtGridView_Column gvc = new gtGridView_Column();
            gvc.DataField = sDataField;
            gvc.EditType = TEditType.Text;
            // This overload sets the edit type to Text, regardless of the value passed as its last
            // parameter.
            grdContentGrid.ColumnsEx.Insert(0, gvc);
        }

        // 增加字符串列
        private void AddColumn(String sDataField, String HeadText, int Width)
        {
            BoundField boundfield = new BoundField();
            boundfield.DataField = sDataField;
            boundfield.HeaderText = HeadText;
            boundfield.ItemStyle.Width = Width;
            boundfield.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(boundfield);

            gtGridView_Column gvc = new gtGridView_Column();
            gvc.DataField = sDataField;
            gvc.EditType = TEditType.Text;
            gvc.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, gvc);
        }

        // 增加数值系列
        private void AddColumn(String sDataField, String HeadText, int NumberDecimalPlace, int Width)
        {
            // Number overload, used for the factor columns: right-aligned, with the given number
            // of decimal places.
            BoundField boundfield = new BoundField();
            boundfield.DataField = sDataField;
            boundfield.HeaderText = HeadText;
            boundfield.ItemStyle.Width = Width;
            boundfield.HeaderStyle.Width = Width;
            boundfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(boundfield);

            gtGridView_Column gvc = new gtGridView_Column();
            gvc.DataField = sDataField;
            gvc.EditType = TEditType.Number;
            gvc.ShowHint = true;
            gvc.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, gvc);
        }

        // 增加日期系列
        private void AddColumn(String sDataField, String HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField boundfield = new BoundField();
            boundfield.DataField = sDataField;
            boundfield.HeaderText = HeadText;
            // DateTime editing gets a width of 125; any other date kind gets 72.
            boundfield.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72; ;
            boundfield.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            grdContentGrid.Columns.Add(boundfield);

            gtGridView_Column gvc = new gtGridView_Column();
            gvc.DataField = sDataField;
            gvc.EditType = TEditType.DateTime;
            gvc.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, gvc);
        }
    }
}
