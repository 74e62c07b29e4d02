/*
 * A grid page that shows the factor values of one price table as a pivot, with one row per BJCLID
 * and one column per factor defined for that table. Page_Load takes the price table from the JGBID
 * page parameter, or else from GetDefaultJGBID, and sets the sort mode to '0'. It runs the query
 * at once when a table was passed or when IsDefaultExecute is set. Each query, delete and page
 * change rebuilds the SQL through GetSQL. GetSQL first calls InitGridView, which loads the factor
 * list into dsTJYS1, adds the grid columns and fills txtTJYZList, and then builds its select list
 * from dsTJYS1. The price table, the factor list and the sort mode are passed as parameters to
 * TZYZJJ7Info.aspx for new and linked records.
 */
namespace BraraRia.CableSalesQuote
{
    //引用命名空间
    #region

    using BraraRia.N_CONTROL;
    using BraraRia.N_MODEL.Page;
    using BraraRia.N_MISPRO.Data;
    using System;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using BraraRia.N_MISPRO;

    #endregion

    public class TZYZJJ7List : SingleGridBase
    {
        protected gtGridView ContentGrid;
        protected HiddenField txtTJYZList;

        #region Properties

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }

        #endregion

        //初始化窗体
        #region

        protected void Page_Load(object sender, EventArgs e)
        {
            //设置页头
            //设置功能UMID与窗体名称

            UMID = 100860065;
            UMName = "按报价材料调材料损耗";


            CurMaster = Master;
            ModuleGV = ContentGrid;

            CurEntity = entity;

            CurQueryEntity = qryEntity;
            // Card page and query page that the framework opens from this grid.
            sURLTarget = "TZYZJJ7Info.aspx";
            sQueryURLTarget = "TZYZJJ7Query.aspx";

            PageHeight = 600;
            PageWidth =750;
            Master.EnableCopyBtn = false;

            // Each grid row is keyed by price table and BJCLID, and BeforeDelete and the row-link
            // code read these keys.
            DataKeyNames = new string[] { "XLXSJGBYZZ7_JGBID", "XLXSJGBYZZ7_BJCLID" };


            if (!IsPostBack)
            {
                // On the first request the query entity gets its price table before InitPage. The
                // page parameter takes priority; otherwise GetDefaultJGBID is used, and it may
                // return an empty string.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();

                // Sort mode '0' makes GetSQL order rows by BJCLID; any other value orders them by
                // XLXSBJCL_BJCLMC.
                CurQueryEntity.FieldByName("PXFS").Value = "0";
                
            }
          
            InitPage();

            // The query runs after InitPage. When no price table was passed and default execution
            // is off, the New button only shows an alert until a query is run.
            if (!IsPostBack)
            {

                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    Master_OnStandardQuery(null, null);
                }
                else
                {
                    if (IsDefaultExecute) Master_OnStandardQuery(null, null);
                    else
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }

            }
        }

        #endregion

        #region 自定义数据列表操作及事件处理

        //Master_OnStandardQuery，进行查询
        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            // The SQL is rebuilt before the base query runs, because the grid columns depend on
            // the factors of the currently selected price table.
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(ContentGrid, tSession);

            // New opens the card only when a price table is chosen; otherwise clicking it shows an
            // alert.
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
            }

            
            // Parameters for the new-record card: the price table, the factor list built by
            // InitGridView, and the sort mode.
            TPageParams enprams = new TPageParams();
            enprams.AddString("XLXSJGBYZZ7_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            enprams.AddString("TJYZList", txtTJYZList.Value.Trim());
            enprams.AddString("PXFS", CurQueryEntity.FieldByName("PXFS").Value.Trim());
            SetNewFormParam(enprams);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The selected row's two key values go into the entity's parameters before the base
            // delete runs.
            entity.Param.Add("XLXSJGBYZZ7_JGBID", ContentGrid.SelectedDataKey["XLXSJGBYZZ7_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ7_BJCLID", ContentGrid.SelectedDataKey["XLXSJGBYZZ7_BJCLID"].ToString().Trim());
           
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(Object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e)) return false;
            // After a successful delete the grid is queried again with fresh SQL and the selection
            // is cleared, so no row is left selected.
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(ContentGrid, tSession);

            ContentGrid.SelectedIndex = -1;

            return true;
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL is rebuilt before the base paging handler runs, and the selection is cleared
            // so that it does not carry over to the new page.
            entity.EntityTable.QuerySelSql = GetSQL();

            ContentGrid.SelectedIndex = -1;


            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.InitEntityByCondition();

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's link carries its price table, the factor list and the sort mode,
                // and these are added before the base handler is called.
                LinkPageParam.AddString("XLXSJGBYZZ7_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ7_JGBID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("PXFS", CurQueryEntity.FieldByName("PXFS").Value.Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        private string GetSQL()
        {
            // InitGridView must run before the loops below, because it refills dsTJYS1 with the
            // factors of the current price table.
            base.InitEntityByCondition();
            InitGridView();

            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            // The price table column is taken from the :pJGBID parameter rather than from the
            // data, and BJCL joins the trimmed BJCLID and XLXSBJCL_BJCLMC with '|'.
            sql.AppendLine("select :pJGBID as XLXSJGBYZZ7_JGBID,XLXSJGBYZZ7_BJCLID,");
            sql.AppendLine(" rtrim(XLXSJGBYZZ7_BJCLID)|| '|' || XLXSBJCL_BJCLMC as BJCL ");

            // Adds one output column, TZYZ_<factor ID>, per factor row, in the same order in which
            // InitGridView added the grid columns.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sql.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            sql.AppendLine(" from ");
            sql.AppendLine(" ( ");

            sql.AppendLine(" select XLXSJGBYZZ7_JGBID,XLXSJGBYZZ7_BJCLID ");

            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Pivot step: for each factor, rows with that YZID add their YZZ and all other
                // rows add 0, so the sum gives one value per BJCLID. For example, rows (M1,F1,1.5)
                // and (M1,F2,2) give TZYZ_F1=1.5 and TZYZ_F2=2 for M1, and a BJCLID with no F2 row
                // gets 0.
                sql.AppendLine(string.Format(",sum(CASE XLXSJGBYZZ7_YZID WHEN '{0}' THEN XLXSJGBYZZ7_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            sql.AppendLine(" from XLXSJGBYZZ7 ");
            // With no price table selected, 'where 1<>1' returns no rows instead of the rows of
            // every table.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sql.AppendLine(" where 1<>1 ");
            }
            else
            {
                sql.AppendLine(" where XLXSJGBYZZ7_JGBID = :pJGBID ");
            }

            sql.AppendLine(" group by XLXSJGBYZZ7_JGBID,XLXSJGBYZZ7_BJCLID ");
            sql.AppendLine(" ) a ");
            // The left join keeps BJCLIDs that have no matching XLXSBJCL row.
            sql.AppendLine(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSJGBYZZ7_BJCLID");
            sql.AppendLine(" where 1=1  ");

            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("0"))
            {
                sql.AppendLine(" order by XLXSJGBYZZ7_BJCLID");
            }
            else
            {
                sql.AppendLine(" order by XLXSBJCL_BJCLMC");
            }


            // Supplies :pJGBID for both the select list and the where clause.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return sql.ToString();
        }

        /// <summary>
        /// Loads the factors with MXBH 'JZJ' and TJYS '7' for the current price table, ordered by
        /// XSXH and then YZID. Each factor becomes a numeric grid column and an entry in
        /// txtTJYZList.
        /// </summary>
        private void InitGridView()
        {

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='7' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            sql.Add("order by XLXSTZYZ_XSXH, XLXSTZYZ_YZID ");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();

            System.Data.DataSet ds2 = db.OpenDataSet(sql);
            dsTJYS1 = ds2;
            // The hidden list is reset and rebuilt on every call, so it matches the factors of the
            // current price table.
            txtTJYZList.Value = "";
            for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
            {
                string dw = "";
                // JJFS decides the decimal places and the header suffix: 'JJ' gives 5 decimals and
                // '(元)', 'JD' or 'KD' give 2 decimals and '(%)', and any other value gives 2
                // decimals with no suffix.
                int dws = 2;
                if (ds2.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    dws = 5;
                    dw = "(元)";
                }
                else if (ds2.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || ds2.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    dw = "(%)";
                }

                // A width of 80 is passed to the four-argument overload, which builds a
                // right-aligned numeric column.
                AddColumn("TZYZ_" + ds2.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds2.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + dw, dws, 80);
                // Each entry is 'YZID|name+suffix,', so factors F1 (JJ, named A) and F2 (KD, named
                // B) give 'F1|A(元),F2|B(%)' once the trailing comma is trimmed.
                txtTJYZList.Value = txtTJYZList.Value + ds2.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds2.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + dw + ",";
            }

            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(new char[] { ',' });

        }

        private string GetDefaultJGBID()
        {
            // Returns the first ID, in ID order, of the price tables with MXBH 'JZJ' and TJYS '7',
            // or an empty string when there are none, which makes GetSQL return no rows.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='7' order by XLXSJGB_JGBID");
            System.Data.DataSet ds2 = db.OpenDataSet(sql);
            if (ds2.Tables[0].Rows.Count > 0)
            {
                return ds2.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        #region  AddColumn
        /// <summary>
        /// Each overload appends a visible BoundField to Columns and inserts a matching editor
        /// description at the front of ColumnsEx, so the two lists hold the columns in opposite
        /// orders.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField BF = new BoundField();
            BF.DataField = sDataField;
            BF.HeaderText = HeadText;
            BF.ItemStyle.Width = Width;
            BF.HeaderStyle.Width = Width;
            this.ContentGrid.Columns.Add(BF);

            gtGridView_Column GC = new gtGridView_Column();
            GC.DataField = sDataField;
            GC.EditType = TEditType.CheckBox;
            this.ContentGrid.ColumnsEx.Insert(0, GC);
        }

        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField BF = new BoundField();

            BF.DataField = sDataField;
            BF.HeaderText = HeadText;
            BF.ItemStyle.Width = Width;
            BF.HeaderStyle.Width = Width;

            this.ContentGrid.Columns.Add(BF);

            gtGridView_Column GC = new gtGridView_Column();
            GC.DataField = sDataField;
            GC.EditType = TEditType.Text;
            GC.ShowHint = true;
            this.ContentGrid.ColumnsEx.Insert(0, GC);
        }

        /// <summary>
        /// Numeric editor with the given number of decimal places, right-aligned; InitGridView uses
        /// this overload for every factor column.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField BF = new BoundField();

            BF.DataField = sDataField;
            BF.HeaderText = HeadText;
            BF.ItemStyle.Width = Width;
            BF.HeaderStyle.Width = Width;
            BF.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
            this.ContentGrid.Columns.Add(BF);

            gtGridView_Column GC = new gtGridView_Column();
            GC.DataField = sDataField;
            GC.EditType = TEditType.Number;
            GC.ShowHint = true;
            GC.NumberDecimalPlace = NumberDecimalPlace;
            this.ContentGrid.ColumnsEx.Insert(0, GC);
        }

        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField BF = new BoundField();

            BF.DataField = sDataField;
            BF.HeaderText = HeadText;
            // The width is 125 for the DateTime kind and 72 for any other date kind.
            BF.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            BF.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            this.ContentGrid.Columns.Add(BF);

            gtGridView_Column GC = new gtGridView_Column();
            GC.DataField = sDataField;
            GC.EditType = TEditType.DateTime;
            GC.DateTimeEditKins = DateTimeKind;
            this.ContentGrid.ColumnsEx.Insert(0, GC);
        }

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Grid entity whose QuerySelSql and Param are filled by GetSQL before each bind.
        /// </summary>
        private TZYZJJ7Entity entity = new TZYZJJ7Entity();

        private MaterialLossQueryEntity qryEntity = new MaterialLossQueryEntity();
        /// <summary>
        /// Factor rows from the last InitGridView call; GetSQL reads column 0 (YZID) from them to
        /// build the pivot columns.
        /// </summary>
        private System.Data.DataSet dsTJYS1 = new System.Data.DataSet();
        #endregion

    }
}
