/*
 * Shows one price-adjustment table (JGBID) as a grid, with one row per quote-quantity range and
 * one numeric column per adjustment factor, and passes row keys to a detail page for editing.
 * Page_Load picks the JGBID, either from the page parameter or the first matching table, and may
 * run the query at once. Every query, page change and post-delete refresh calls GetSQL. GetSQL
 * first calls InitGridView, which reads the factor list into dsTJYS1, adds the grid columns and
 * fills two hidden fields, and then builds a pivot SQL with one TZYZ_ column per factor.
 * BidRangeAdjustEntity maps the stored XLXSBJDYZZ6 rows, one per JGBID, factor and range, and
 * holds the select, update and delete statements used on them.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using System.Web.UI.WebControls;
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MODEL.Page;
    using System.Text;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;


    /// <summary>
    /// The grid columns are built at run time from the factor list of the selected JGBID, so the
    /// set of columns differs from one adjustment table to the next.
    /// </summary>
    public class TZYZBJ6List : SingleGridBase
    {

        protected gtGridView grdContentGrid;
        protected HiddenField txtFirstYZID;
        protected HiddenField txtTJYZList;
        /// <summary>
        /// Row entity. GetSQL replaces its QuerySelSql before every bind, and its Param collection
        /// carries pJGBID and the delete keys.
        /// </summary>
        BidRangeAdjustEntity entity = new BidRangeAdjustEntity();
        /// <summary>
        /// Query entity whose JGBID field drives every query on this page. An empty JGBID yields an
        /// empty grid.
        /// </summary>
        PriceTableEntity queryentity = new PriceTableEntity();

        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)base.Master;
            }
        }
        /// <summary>
        /// Factor list filled by InitGridView. GetSQL loops over Tables[0] of it, which is only
        /// safe because GetSQL calls InitGridView before the loops run.
        /// </summary>
        DataSet dsTJYS1 = new DataSet();
   
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860030;   //控制用户权限的系统编码
            this.UMName = "按报价数量区间调价米数/报价数量调报价";     //显示在主页上的模块名称
            this.CurMaster = this.Master;  //设置当前的Master控件
            this.ModuleGV = this.grdContentGrid;    //设置主表的GridView

            this.CurEntity = entity;               //设置业务类
            this.CurQueryEntity = queryentity;     //设置查询类

            this.sURLTarget = "TZYZBJ6Info.aspx";   //明细页面
            this.sQueryURLTarget = "TZYZBJ6Query.aspx";   //查询页面
            this.PageHeight = 600;
            this.PageWidth = 750;
          
            // The four keys identify a grid row: the JGBID, the smallest factor id in the range,
            // and the upper and lower quantity bounds. BeforeDelete and moduleGV_RowDataBound read
            // the keys by these names.
            this.DataKeyNames = new string[] { "XLXSBJDYZZ6_JGBID","minYZID", "XLXSBJDYZZ6_BJSLSX","XLXSBJDYZZ6_BJSLXX"};
            // Every row carries the same JGBID, because GetSQL selects the parameter value as that
            // column.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ6_JGBID").Visible = false;

            if (!IsPostBack)
            {
                // On the first request, JGBID comes from the page parameter when one is given,
                // otherwise from GetDefaultJGBID, which may return an empty string.
                if (!this.PageParam.GetRTrimString("JGBID").Equals(""))
                    this.CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    this.CurQueryEntity.FieldByName("JGBID").Value = this.GetDefaultJGBID();
            }

            this.InitPage();

            if (!IsPostBack)
            {
                // When a JGBID is passed in, the query always runs. Otherwise it runs only when
                // IsDefaultExecute is set, and until then New and Copy only show an alert.
                if (!this.PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null); 
                else
                {
                    if (this.IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.InitEntityByCondition();

            // GetSQL rebuilds the grid columns and the pivot SQL for the current JGBID, and the
            // result must be in place before the base query runs.
            entity.EntityTable.QuerySelSql = this.GetSQL();

            base.Master_OnStandardQuery(sender, e);

           entity.GridDataBind(grdContentGrid, tSession);

            // New and Copy open the detail form only once a JGBID is chosen.
            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');"; 
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            // The New/Copy form receives the JGBID plus the factor list and first factor id that
            // InitGridView stored in the hidden fields during GetSQL above.
            TPageParams newParams = new TPageParams();

            newParams.AddString("XLXSBJDYZZ6_JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            newParams.AddString("TJYZList", this.txtTJYZList.Value.Trim());
            newParams.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            this.SetNewFormParam(newParams);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {

            // Only the JGBID and the two bounds are passed, matching DeleteSql. Deleting one grid
            // row therefore removes the stored values of every factor in that range, not only the
            // minYZID one.
            entity.Param.Add("XLXSBJDYZZ6_JGBID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ6_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ6_BJSLSX", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ6_BJSLSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ6_BJSLXX", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ6_BJSLXX"].ToString().Trim());
            
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The grid is refreshed only if the base delete handling reports success; otherwise
            // false is returned at once.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
            this.InitEntityByCondition();

            entity.EntityTable.QuerySelSql = this.GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // Selection is cleared so that no row stays selected after the rebind.
            this.grdContentGrid.SelectedIndex = -1;
            return true;
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's link carries its range keys, with minYZID sent as the YZID. It
                // also carries the same factor list and first factor id that New and Copy send.
                LinkPageParam.AddString("XLXSBJDYZZ6_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ6_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ6_BJSLSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ6_BJSLSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ6_BJSLXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ6_BJSLXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ6_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());

                LinkPageParam.AddString("TJYZList", this.txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The pivot SQL is rebuilt for the current JGBID before the base page change rebinds,
            // and the selection is cleared because its index refers to the old page.
            this.InitEntityByCondition();

            entity.EntityTable.QuerySelSql = this.GetSQL();
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        /// <summary>
        /// Builds the pivot query. The outer select returns the JGBID parameter as a constant
        /// column, then the bounds, minYZID and one TZYZ_ column per factor, in the same order
        /// InitGridView added the grid columns.
        /// </summary>
        private string GetSQL()
        {
            this.InitEntityByCondition();

            //初始化grid
            this.InitGridView();
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendLine("select :pJGBID as XLXSBJDYZZ6_JGBID,XLXSBJDYZZ6_BJSLSX,XLXSBJDYZZ6_BJSLXX ");
            sbSql.AppendLine(" ,minYZID");
            // Each factor id from dsTJYS1 becomes a TZYZ_<id> column name in the outer select;
            // InitGridView binds a grid column to that same name.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sbSql.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));

            }
            sbSql.AppendLine(" from ");
            sbSql.AppendLine(" ( ");
            // The inner query groups one JGBID's rows by range. Per factor, the CASE keeps only
            // that factor's value and sum collapses it. For example, rows (range 0–100, A1, 1.5)
            // and (0–100, B2, 0.98) become one row with TZYZ_A1=1.5, TZYZ_B2=0.98 and minYZID=A1.
            // A factor with no row in a range shows 0.
            sbSql.AppendLine(" select XLXSBJDYZZ6_BJSLSX,XLXSBJDYZZ6_BJSLXX,min(XLXSBJDYZZ6_YZID) as minYZID ");
            //插入表动态列
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sbSql.AppendLine(string.Format(",sum(CASE XLXSBJDYZZ6_YZID WHEN '{0}' THEN XLXSBJDYZZ6_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sbSql.AppendLine(" from XLXSBJDYZZ6 ");
            // An empty JGBID gives a condition that is never true, so the grid binds with no rows.
            if (string.IsNullOrEmpty( this.CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sbSql.AppendLine(" where 1<>1 ");
            }
            else {
                sbSql.AppendLine(" where XLXSBJDYZZ6_JGBID = :pJGBID ");
            }
            sbSql.AppendLine(" group by XLXSBJDYZZ6_BJSLSX,XLXSBJDYZZ6_BJSLXX ");
            sbSql.AppendLine(" ) a ");
            sbSql.AppendLine(" where 1=1 ");
            // Rows sort by lower bound first, then by upper bound.
            sbSql.AppendLine(" order by XLXSBJDYZZ6_BJSLXX,XLXSBJDYZZ6_BJSLSX ");
            // pJGBID feeds both the selected constant column and the filter, and it is added even
            // when empty.
            entity.Param.Add("pJGBID",this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sbSql.ToString();
        }

        /// <summary>
        /// Reads the factors of the current JGBID that have model BJD and TJYS 6, ordered by id and
        /// then display order. Each factor becomes a right-aligned numeric grid column and an entry
        /// in txtTJYZList.
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vTSQL = new SqlBuilder(db);
            vTSQL.Clear();
            vTSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            vTSQL.Add("  from XLXSTZYZ");
            vTSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='6' ");
            vTSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            vTSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            vTSQL.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(vTSQL);
            dsTJYS1 = ds;
            // The list is rebuilt from scratch on each call. txtFirstYZID is set only from the
            // first row, so when there are no factors it keeps its prior value.
            txtTJYZList.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sCheckBox = "";
                int DecimalSX = 2;
                // The unit suffix and number of decimals depend on the JJFS code: JJ gives "(元)"
                // with 2 decimals, MX or DX give "(X)" with 4 decimals, and any other code gives
                // "(%)" with 2 decimals.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sCheckBox = "(元)";
                    DecimalSX = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sCheckBox = "(X)";
                    DecimalSX = 4;
                }
                else
                {
                    sCheckBox = "(%)";
                    DecimalSX = 2;
                }

                // The grid header drops the "(X)" suffix, while txtTJYZList keeps it. Columns are
                // 80 wide and use the quantity number format.
                this.AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sCheckBox.Replace("(X)", ""), true, DecimalSX, 80);
                // Entries take the form id|name plus suffix and are comma-separated. For example,
                // factors A1 (JJ) and B2 (MX) give "A1|N1(元),B2|N2(X)" once the trailing comma is
                // trimmed.
                this.txtTJYZList.Value = this.txtTJYZList.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sCheckBox + ",";
                
            }
            this.txtTJYZList.Value = this.txtTJYZList.Value.TrimEnd(new char[] { ',' });
        }
        /// <summary>
        /// Returns the lowest XLXSJGB_JGBID with model BJD and TJYS 6, or an empty string when no
        /// such table exists.
        /// </summary>
        private string GetDefaultJGBID()
        {

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vTSQL = new SqlBuilder(db);
            vTSQL.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='6' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(vTSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// Each AddColumn overload adds a BoundField to Columns and inserts a matching
        /// gtGridView_Column at the front of ColumnsEx, so ColumnsEx ends up in the reverse order
        /// of addition. This overload always sets the CheckBox edit type.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField f2 = new BoundField();
            f2.DataField = sDataField;
            f2.HeaderText = HeadText;
            f2.ItemStyle.Width = Width;
            f2.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(f2);
            gtGridView_Column c1 = new gtGridView_Column();
            c1.DataField = sDataField;
            c1.EditType = TEditType.CheckBox;
            this.grdContentGrid.ColumnsEx.Insert(0, c1);

        }

        /// <summary>
        /// Adds a read-only column that shows a hint.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField f2 = new BoundField();
            f2.DataField = sDataField;
            f2.HeaderText = HeadText;
            f2.ItemStyle.Width = Width;
            f2.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(f2);
            gtGridView_Column c1 = new gtGridView_Column();
            c1.DataField = sDataField;
            c1.EditType = TEditType.ReadOnly;
            c1.ShowHint = true;
            this.grdContentGrid.ColumnsEx.Insert(0, c1);

        }

        /// <summary>
        /// Adds a right-aligned number column with the given decimal places.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField f2 = new BoundField();
            f2.DataField = sDataField;
            f2.HeaderText = HeadText;
            f2.ItemStyle.Width = Width;
            f2.HeaderStyle.Width = Width;
            f2.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(f2);
            gtGridView_Column c1 = new gtGridView_Column();
            c1.DataField = sDataField;
            c1.EditType = TEditType.Number;
            c1.ShowHint = true;
            c1.NumberDecimalPlace = NumberDecimalPlace;
            this.grdContentGrid.ColumnsEx.Insert(0, c1);

        }

        /// <summary>
        /// The overload InitGridView uses: a right-aligned number column that can also use the
        /// quantity number format.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, Boolean NumberIsQuantity, int NumberDecimalPlace, int Width)
        {
            BoundField f2 = new BoundField();
            f2.DataField = sDataField;
            f2.HeaderText = HeadText;
            f2.ItemStyle.Width = Width;
            f2.HeaderStyle.Width = Width;
            f2.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(f2);
            gtGridView_Column c1 = new gtGridView_Column();
            c1.DataField = sDataField;
            c1.EditType = TEditType.Number;
            c1.ShowHint = true;
            c1.NumberIsQuantity = NumberIsQuantity;
            c1.NumberDecimalPlace = NumberDecimalPlace;
            this.grdContentGrid.ColumnsEx.Insert(0, c1);

        }

        /// <summary>
        /// The width is 125 for a DateTime kind and 72 for any other kind, and the header uses the
        /// same width.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField f2 = new BoundField();
            f2.DataField = sDataField;
            f2.HeaderText = HeadText;
            f2.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            f2.HeaderStyle.Width = f2.ItemStyle.Width;
            grdContentGrid.Columns.Add(f2);
            gtGridView_Column c1 = new gtGridView_Column();
            c1.DataField = sDataField;
            c1.EditType = TEditType.DateTime;
            c1.DateTimeEditKins = DateTimeKind;
            this.grdContentGrid.ColumnsEx.Insert(0, c1);
        }
    }

    /// <summary>
    /// EntitySelSql reads one stored value by all four keys and joins XLXSTZYZ to get its JJFS.
    /// UpdateSql matches rows by JGBID and the OLD_ bounds, writes the new bounds, and turns a null
    /// bound or value into 0. DeleteSql removes rows by JGBID and bounds. InsertSql selects no row.
    /// </summary>
    [TableMap(UseWhr=true, DB = "DBERP", DbTableName = "XLXSBJDYZZ6",Umid=100860030,IsWorkFlow=false,IsAttach=false,
        EntitySelSql=" select XLXSBJDYZZ6_JGBID,XLXSBJDYZZ6_YZID,XLXSTZYZ_JJFS,\r\n    XLXSBJDYZZ6_BJSLSX,XLXSBJDYZZ6_BJSLXX,XLXSBJDYZZ6_YZZ,XLXSBJDYZZ6_WHR,XLXSBJDYZZ6_WHRID,XLXSBJDYZZ6_WHSJ \r\n from XLXSBJDYZZ6 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ6_YZID and XLXSTZYZ_MXBH='BJD' \r\n where XLXSBJDYZZ6_JGBID =:XLXSBJDYZZ6_JGBID and XLXSBJDYZZ6_YZID =:XLXSBJDYZZ6_YZID  and XLXSBJDYZZ6_BJSLSX=:XLXSBJDYZZ6_BJSLSX and XLXSBJDYZZ6_BJSLXX=:XLXSBJDYZZ6_BJSLXX", 
        UpdateSql=" update XLXSBJDYZZ6 \r\n set XLXSBJDYZZ6_JGBID = :XLXSBJDYZZ6_JGBID,  \r\n XLXSBJDYZZ6_BJSLSX=isnull(:XLXSBJDYZZ6_BJSLSX,0), XLXSBJDYZZ6_BJSLXX=isnull(:XLXSBJDYZZ6_BJSLXX,0), "+
            " XLXSBJDYZZ6_YZZ = isnull(:XLXSBJDYZZ6_YZZ,0), XLXSBJDYZZ6_WHR= :XLXSBJDYZZ6_WHR, XLXSBJDYZZ6_WHRID = :XLXSBJDYZZ6_WHRID, XLXSBJDYZZ6_WHSJ=:XLXSBJDYZZ6_WHSJ "+
            " where XLXSBJDYZZ6_JGBID =:XLXSBJDYZZ6_JGBID  and XLXSBJDYZZ6_BJSLSX=:OLD_XLXSBJDYZZ6_BJSLSX and XLXSBJDYZZ6_BJSLXX=:OLD_XLXSBJDYZZ6_BJSLXX", 
        InsertSql=" select XLXSBJDYZZ6_JGBID from XLXSBJDYZZ6 where 1 <> 1 ", 
       DeleteSql=" delete from XLXSBJDYZZ6 where XLXSBJDYZZ6_JGBID =:XLXSBJDYZZ6_JGBID and XLXSBJDYZZ6_BJSLSX=:XLXSBJDYZZ6_BJSLSX and XLXSBJDYZZ6_BJSLXX=:XLXSBJDYZZ6_BJSLXX ")]
    public class BidRangeAdjustEntity : EntityManager
    {

        /// <summary>
        /// Key field shared by every row of one adjustment table; it is an 8-character string and
        /// must not be null.
        /// </summary>
        private string _XLXSBJDYZZ6_JGBID ;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ6_JGBID", DbTitle = "调价表编号", CtrlName = "txtJGBID", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJDYZZ6_JGBID
        {
            get
            {
                return this._XLXSBJDYZZ6_JGBID;
            }
            set
            {
                this._XLXSBJDYZZ6_JGBID = value;
            }
        }

        /// <summary>
        /// Factor id. It is part of the key in EntitySelSql, but UpdateSql and DeleteSql do not
        /// filter on it.
        /// </summary>
        private string _XLXSBJDYZZ6_YZID ;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ6_YZID", DbTitle = "调价因子", CtrlName = "cbxYZID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSBJDYZZ6_YZID
        {
            get
            {
                return this._XLXSBJDYZZ6_YZID;
            }
            set
            {
                this._XLXSBJDYZZ6_YZID = value;
            }
        }

        /// <summary>
        /// Previous factor id, not a key.
        /// </summary>
        private string _OLD_XLXSBJDYZZ6_YZID ;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ6_YZID", DbTitle = "原调价因子编码", CtrlName = "txtOLD_YZID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSBJDYZZ6_YZID
        {
            get
            {
                return this._OLD_XLXSBJDYZZ6_YZID;
            }
            set
            {
                this._OLD_XLXSBJDYZZ6_YZID = value;
            }
        }

        /// <summary>
        /// Upper quantity bound, a key held as a string of Number type with default 0.
        /// </summary>
        private string _XLXSBJDYZZ6_BJSLSX ;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ6_BJSLSX", DbTitle = "报价数量上限", CtrlName = "txtBJSLSX", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string XLXSBJDYZZ6_BJSLSX
        {
            get
            {
                return this._XLXSBJDYZZ6_BJSLSX;
            }
            set
            {
                this._XLXSBJDYZZ6_BJSLSX = value;
            }
        }

        /// <summary>
        /// Supplies :OLD_XLXSBJDYZZ6_BJSLSX to UpdateSql, so a range's rows are found by their old
        /// upper bound while the new one is written.
        /// </summary>
        private string _OLD_XLXSBJDYZZ6_BJSLSX;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ6_BJSLSX", DbTitle = "原报价数量上限", CtrlName = "txtOLD_BJSLSX", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OLD_XLXSBJDYZZ6_BJSLSX
        {
            get
            {
                return this._OLD_XLXSBJDYZZ6_BJSLSX;
            }
            set
            {
                this._OLD_XLXSBJDYZZ6_BJSLSX = value;
            }
        }

        /// <summary>
        /// Lower quantity bound, a key. GetSQL sorts on it first.
        /// </summary>
        private string _XLXSBJDYZZ6_BJSLXX ;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ6_BJSLXX", DbTitle = "报价数量下限", CtrlName = "txtBJSLXX", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string XLXSBJDYZZ6_BJSLXX
        {
            get
            {
                return this._XLXSBJDYZZ6_BJSLXX;
            }
            set
            {
                this._XLXSBJDYZZ6_BJSLXX = value;
            }
        }

        /// <summary>
        /// Supplies :OLD_XLXSBJDYZZ6_BJSLXX to UpdateSql, so a range's rows are found by their old
        /// lower bound.
        /// </summary>
        private string _OLD_XLXSBJDYZZ6_BJSLXX;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ6_BJSLXX", DbTitle = "原报价数量下限", CtrlName = "txtOLD_BJSLXX", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OLD_XLXSBJDYZZ6_BJSLXX
        {
            get
            {
                return this._OLD_XLXSBJDYZZ6_BJSLXX;
            }
            set
            {
                this._OLD_XLXSBJDYZZ6_BJSLXX = value;
            }
        }

        /// <summary>
        /// Filled from the joined XLXSTZYZ row in EntitySelSql, not from XLXSBJDYZZ6. Neither
        /// UpdateSql nor DeleteSql uses it.
        /// </summary>
        private string _XLXSTZYZ_JJFS;
        [ColumnMapAttribute(DbField = "XLXSTZYZ_JJFS", DbTitle = "调价方式", CtrlName = "cbxJJFS", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            get
            {
                return this._XLXSTZYZ_JJFS;
            }
            set
            {
                this._XLXSTZYZ_JJFS = value;
            }
        }

        /// <summary>
        /// Factor value. GetSQL sums it into the matching TZYZ_ column, and UpdateSql stores null
        /// as 0.
        /// </summary>
        private string _XLXSBJDYZZ6_YZZ;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ6_YZZ", DbTitle = "因子值", CtrlName = "txtYZZ",  Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZ6_YZZ
        {
            get
            {
                return this._XLXSBJDYZZ6_YZZ;
            }
            set
            {
                this._XLXSBJDYZZ6_YZZ = value;
            }
        }



        /// <summary>
        /// The maintainer name, id and time fields are written by UpdateSql alongside the value.
        /// </summary>
        private string _XLXSBJDYZZ6_WHR;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ6_WHR", DbTitle = "维护人", CtrlName = "txtWHR", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZ6_WHR
        {
            get
            {
                return this._XLXSBJDYZZ6_WHR;
            }
            set
            {
                this._XLXSBJDYZZ6_WHR = value;
            }
        }

        private string _XLXSBJDYZZ6_WHRID;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ6_WHRID", DbTitle = "维护人工号", CtrlName = "txtWHRID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZ6_WHRID
        {
            get
            {
                return this._XLXSBJDYZZ6_WHRID;
            }
            set
            {
                this._XLXSBJDYZZ6_WHRID = value;
            }
        }

        private string _XLXSBJDYZZ6_WHSJ;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ6_WHSJ", DbTitle = "维护时间", CtrlName = "datWHSJ", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZ6_WHSJ
        {
            get
            {
                return this._XLXSBJDYZZ6_WHSJ;
            }
            set
            {
                this._XLXSBJDYZZ6_WHSJ = value;
            }
        }       
                                                             
    }
}
