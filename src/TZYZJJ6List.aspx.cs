/*
 * Lists adjustment values for one JGBID as a pivot grid. GetSQL calls InitGridView, which reads
 * the factor rows for that JGBID, adds one numeric grid column per factor and fills dsTJYS1 and
 * the VoltageLevelList hidden field. GetSQL then builds one TZYZ_<id> sum column per factor over
 * XLXSJGBYZZ6. Page_Load seeds the query entity from page parameters or a default JGBID before
 * InitPage and runs the first query. Every later requery, delete or page change rebuilds the SQL
 * through GetSQL first, because the factor columns depend on the current JGBID.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJ6List : SingleGridBase
    {
        #region 变量定义
        /// <summary>
        /// Row entity whose EntityTable.QuerySelSql and Param are filled by GetSQL before each
        /// bind.
        /// </summary>
        TZYZJJ6Entity entity = new TZYZJJ6Entity();
        /// <summary>
        /// Query entity holding the JGBID, XLXHID and DYDJID filter values that GetSQL reads.
        /// </summary>
        MaterialLossByModelQuery qryEntity = new MaterialLossByModelQuery();

        /// <summary>
        /// Factor rows from the last InitGridView call. Until then it has no tables, so GetSQL must
        /// call InitGridView before reading Tables[0].
        /// </summary>
        DataSet dsTJYS1 = new DataSet();

        /// <summary>
        /// Typed view of the page's master, giving access to the standard New/Copy buttons.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)this.Page.Master; }
        }
        #endregion 变量定义

        #region 页面基本事件处理

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 初始化
            UMID = 100860059; UMName = "按型号电压等级调材料损耗";

            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;

            //指定表格导入或选择时的目标链接
            sURLTarget = "TZYZJJ6Info.aspx";

            //查询对话框
            sQueryURLTarget = "TZYZJJ6Query.aspx";

            PageHeight = 600; PageWidth = 750;

            Master.EnableCopyBtn = false;

            // These four keys identify a grid row. BeforeDelete and moduleGV_RowDataBound read
            // them back from the selected or bound row.
            DataKeyNames = new string[] {
                "XLXSJGBYZZ6_JGBID","XLXSJGBYZZ6_XLXHID",
                "XLXSJGBYZZ6_DYDJIDS","XLXSJGBYZZ6_BJCLID"
            };
            #endregion 初始化

            // Seeds the query filters only on first load, before InitPage. A JGBID page parameter
            // wins; otherwise the first JGBID from GetDefaultJGBID is used, which may be "".
            if (!this.IsPostBack)
            {
                //接收其他页面传入的参数
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
                // XLXHID is only set when passed in, so an absent parameter leaves that filter
                // empty.
                if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                    CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");

            }

            //InitPage之前调用
            InitPage();

            if (!this.IsPostBack)
            {
                // A passed-in JGBID always runs the query. Otherwise it runs only when
                // IsDefaultExecute is set; if not, New and Copy just show an alert, since no JGBID
                // is loaded yet.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else if (IsDefaultExecute)
                    Master_OnStandardQuery(null, null);
                else
                {
                    Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                    Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                }
            }

        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL must be rebuilt before the base query, because the set of TZYZ_ columns
            // depends on the current JGBID.
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
            // New and Copy open the card form only when a JGBID is set; with an empty JGBID the
            // grid is empty and they only alert.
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

            // Hands the current JGBID and the factor list built by InitGridView (id|name pairs) to
            // the new-record form, plus XLXHID when the page was opened with one.
            TPageParams pageParams = new TPageParams();
            pageParams.AddString("XLXSJGBYZZ6_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            pageParams.AddString("TJYZList", VoltageLevelList.Value.Trim());
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                pageParams.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            SetNewFormParam(pageParams);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Delete parameters come from the selected row's four data keys. DYDJIDS is passed
            // untrimmed, matching how it is stored in the key.
            entity.Param.Add("XLXSJGBYZZ6_JGBID", ContentGrid.SelectedDataKey["XLXSJGBYZZ6_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ6_XLXHID", ContentGrid.SelectedDataKey["XLXSJGBYZZ6_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ6_DYDJIDS", ContentGrid.SelectedDataKey["XLXSJGBYZZ6_DYDJIDS"].ToString());
            entity.Param.Add("XLXSJGBYZZ6_BJCLID", ContentGrid.SelectedDataKey["XLXSJGBYZZ6_BJCLID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete step reports failure, the grid is left as it was.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
            // Rebinds with fresh SQL and clears the selection, so no stale index points at a row
            // that has shifted after the delete.
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(ContentGrid, tSession);
            ContentGrid.SelectedIndex = -1;
            return true;
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Refreshes the SQL before the base handler rebinds the new page. Clearing the
            // selection stops the old row index from selecting a different row on the next page.
            entity.EntityTable.QuerySelSql = GetSQL();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows get link parameters. Header and footer rows have no DataKeys entry at
            // their index.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Sets this row's keys and the factor list on LinkPageParam before the base
                // handler runs, so the row's link carries them.
                LinkPageParam.AddString("XLXSJGBYZZ6_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ6_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ6_XLXHID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ6_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ6_DYDJIDS", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ6_DYDJIDS"].ToString());
                LinkPageParam.AddString("TJYZList", VoltageLevelList.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        #endregion 页面基本事件处理

        #region 子程序
        private string GetSQL()
        {
            // InitGridView fills dsTJYS1, which both loops below read, so it must run before them.
            InitEntityByCondition();
            InitGridView();

            StringBuilder SQLArray = new StringBuilder();
            // JGBID is selected as the bound parameter rather than a column. The outer select adds
            // BJCL as "<BJCLID>|<BJCLMC>" from the left join.
            SQLArray.AppendLine("select :pJGBID as XLXSJGBYZZ6_JGBID,XLXSJGBYZZ6_XLXHID,XLXSJGBYZZ6_DYDJIDS,XLXSJGBYZZ6_BJCLID,");
            SQLArray.AppendLine(" rtrim(XLXSJGBYZZ6_BJCLID)|| '|' || XLXSBJCL_BJCLMC as BJCL ");
            // Example: factors A and B add TZYZ_A and TZYZ_B to the outer select list.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                SQLArray.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQLArray.AppendLine(" from ");

            SQLArray.AppendLine(" ( ");
            SQLArray.AppendLine(" select XLXSJGBYZZ6_JGBID,XLXSJGBYZZ6_XLXHID,XLXSJGBYZZ6_DYDJIDS,XLXSJGBYZZ6_BJCLID ");
            // Pivots the rows into columns. For factor A, sum(CASE XLXSJGBYZZ6_YZID WHEN 'A' THEN
            // XLXSJGBYZZ6_YZZ ELSE 0 END) gives one value per key group, and 0 where no row for A
            // exists.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                SQLArray.AppendLine(string.Format(",sum(CASE XLXSJGBYZZ6_YZID WHEN '{0}' THEN XLXSJGBYZZ6_YZZ ELSE 0 END) as TZYZ_{0}",
                      dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQLArray.AppendLine(" from XLXSJGBYZZ6 ");
            // With no JGBID the "1<>1" condition returns no rows, but the factor columns are still
            // built.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                SQLArray.AppendLine(" where 1<>1 ");
            }
            else
            {
                SQLArray.AppendLine(" where XLXSJGBYZZ6_JGBID = :pJGBID ");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                SQLArray.AppendLine(" and XLXSJGBYZZ6_XLXHID = :pXLXHID ");
                entity.Param.Add("pXLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim());
            }
            // DYDJID is a comma list matched against the comma-wrapped DYDJIDS column, with one OR
            // term per id. Example: "10,35" binds pDYDJID0='10' and pDYDJID1='35'. A row with
            // DYDJIDS "6,10" becomes ",6,10," and matches '%,10,%'.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                string strSQL = " and (";
                int j = 0;
                foreach (string sID in CurQueryEntity.FieldByName("DYDJID").Value.Trim().Split(','))
                {
                    if (j != 0)
                        strSQL += " or ";
                    strSQL += "  ',' || rtrim(XLXSJGBYZZ6_DYDJIDS) || ',' like '%,' || :pDYDJID" + j + " || ',%' ";
                    entity.Param.Add("pDYDJID" + j, sID);
                    j++;
                }
                strSQL += " ) ";
                SQLArray.AppendLine(strSQL);
            }

            // Grouping on the four keys gives one pivoted row per grid record.
            SQLArray.AppendLine(" group by XLXSJGBYZZ6_JGBID,XLXSJGBYZZ6_XLXHID,XLXSJGBYZZ6_DYDJIDS,XLXSJGBYZZ6_BJCLID ");
            SQLArray.AppendLine(" ) a ");
            SQLArray.AppendLine(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSJGBYZZ6_BJCLID");

            SQLArray.AppendLine(" where 1=1  ");
            SQLArray.AppendLine(" order by XLXSJGBYZZ6_XLXHID,XLXSJGBYZZ6_DYDJIDS,XLXSJGBYZZ6_BJCLID");

            // pJGBID is bound even when the JGBID is empty, because the outer select list always
            // refers to it.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return SQLArray.ToString();
        }

        /// <summary>
        /// Reads the factors for the current JGBID in display order. For each one it adds a grid
        /// column and appends to VoltageLevelList.
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='6' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            sql.Add("order by XLXSTZYZ_XSXH, XLXSTZYZ_YZID ");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(sql);

            dsTJYS1 = ds;
            VoltageLevelList.Value = "";
            // JJ factors get 5 decimals and a unit suffix. JD and KD get "(%)" and 2 decimals, and
            // any other factor gets 2 decimals and no suffix.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string TJYZName = "";
                int NumberDecimalPlace = 2;
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    NumberDecimalPlace = 5;
                    TJYZName = "(元)";
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    TJYZName = "(%)";
                }

                // The column name TZYZ_<YZID> must match the aliases GetSQL generates. Each column
                // is 80 wide.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(),
                    ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + TJYZName,
                    NumberDecimalPlace, 80);

                // Builds a list of "id|name+suffix" entries. Example: factor A "X" of kind KD and
                // factor B "Y" of another kind give "A|X(%),B|Y" after the trailing comma is
                // trimmed.
                VoltageLevelList.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|"
                    + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + TJYZName + ","; 
            }
            VoltageLevelList.Value = VoltageLevelList.Value.TrimEnd(',');
            
        }

        /// <summary>
        /// Returns the lowest JGBID with MXBH 'JZJ' and TJYS '6', or "" when none exists. The empty
        /// value sends GetSQL down its no-row branch.
        /// </summary>
        string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='6' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// Like the other overloads, it adds a BoundField at the end of Columns but inserts its
        /// ColumnsEx entry at index 0. ColumnsEx therefore ends up in the reverse order of Columns.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField thisField = new BoundField();
            thisField.DataField = sDataField;
            thisField.HeaderText = HeadText;
            thisField.ItemStyle.Width = Width;
            thisField.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(thisField);

            gtGridView_Column newColumn = new gtGridView_Column();
            newColumn.DataField = sDataField;
            newColumn.EditType = TEditType.CheckBox;
            ContentGrid.ColumnsEx.Insert(0, newColumn);

        }

        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField thisField = new BoundField();
            thisField.DataField = sDataField;
            thisField.HeaderText = HeadText;
            thisField.ItemStyle.Width = Width;
            thisField.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(thisField);

            gtGridView_Column newColumn = new gtGridView_Column();
            newColumn.DataField = sDataField;
            newColumn.EditType = TEditType.Text;
            newColumn.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, newColumn);

        }
        /// <summary>
        /// Overload used for factor columns. It right-aligns the values and sets a number editor
        /// with the given decimal places.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText,
                         int NumberDecimalPlace, int Width)
        {
            BoundField thisField = new BoundField();
            thisField.DataField = sDataField;
            thisField.HeaderText = HeadText;
            thisField.ItemStyle.Width = Width;
            thisField.HeaderStyle.Width = Width;
            thisField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(thisField);

            gtGridView_Column newColumn = new gtGridView_Column();
            newColumn.DataField = sDataField;
            newColumn.EditType = TEditType.Number;
            newColumn.ShowHint = true;
            newColumn.NumberDecimalPlace = NumberDecimalPlace;
            ContentGrid.ColumnsEx.Insert(0, newColumn);

        }
        private void AddColumn(string sDataField, string HeadText,
                                 TDateTimeEditKinds DateTimeKind)
        {
            BoundField thisField = new BoundField();
            thisField.DataField = sDataField;
            thisField.HeaderText = HeadText;
            // Full date-time columns are 125 wide; any other kind is 72.
            thisField.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            thisField.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            ContentGrid.Columns.Add(thisField);

            gtGridView_Column newColumn = new gtGridView_Column();
            newColumn.DataField = sDataField;
            newColumn.EditType = TEditType.DateTime;
            newColumn.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, newColumn);
        }
        #endregion 子程序
    }
}
