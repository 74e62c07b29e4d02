/*
 * Grid page listing, for one price table, the factor values from XLXSJGBYZZ3 pivoted into one row
 * per XSQYID, DTCLID, XLXHID and ZXJM key. The price table ID comes from the JGBID page parameter
 * or, failing that, from GetDefaultJGBID. Each query, page change and delete rebuilds the SQL
 * through GetSQL. GetSQL first calls InitGridView, which reads that table's factors from XLXSTZYZ,
 * adds one numeric grid column per factor and fills the hidden fields passed on to the entry form
 * and to row links. The new and copy buttons open the entry form only once a price table ID is
 * set, and btnTBZJGB shows only when the page was opened with a matching XLJGBID context.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.FormControl;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJ3List : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnTBZJGB;
        protected gtGridView ContentGrid;
        protected HiddenField txtFirstYZID;
        protected HiddenField txtTJYZList;

        private PriceFactorEntry entity = new PriceFactorEntry();
        private PriceFactorQuery qryEntity = new PriceFactorQuery();
        #region
        /// <summary>
        /// Holds the factor rows from the latest InitGridView call; it starts with no tables, so
        /// GetSQL may read it only after InitGridView has filled it.
        /// </summary>
        DataSet dsTJYS1 = new DataSet();
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860026;
            UMName = "按销售区域导体材料型号主芯截面调表价";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            sURLTarget = "TZYZJJ3Info.aspx";
            sQueryURLTarget = "TZYZJJ3Query.aspx";

            PageHeight = 600;
            PageWidth = 750;
            // minYZID is kept as a data key so each row link can pass the lowest factor ID of its
            // group.
            DataKeyNames = new string[] { "XLXSJGBYZZ3_JGBID", "XLXSJGBYZZ3_XSQYID", "XLXSJGBYZZ3_DTCLID", "XLXSJGBYZZ3_XLXHID", "XLXSJGBYZZ3_ZXJM", "minYZID" };
            if (!IsPostBack)
            {
                // The query entity is seeded only on the first request: a passed JGBID wins,
                // otherwise the first ID from GetDefaultJGBID, which may be empty.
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
                    // Without a passed JGBID, the grid loads only if IsDefaultExecute is set;
                    // otherwise new and copy just show an alert until a query runs.
                    if (IsDefaultExecute)
                    {
                        Master_OnStandardQuery(null, null);
                    }
                    else
                    {
                        setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // GetSQL runs first so the factor columns, hidden fields and parameters exist before
            // the base query and the binding that follows.
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);

            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                // With a price table set, new and copy open the entry form in INSERT or COPY mode
                // and return false, so the button causes no postback.
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }
            setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
            // The entry form receives the table ID, the factor list built by InitGridView and the
            // first factor ID.
            TPageParams Params = new TPageParams();
            Params.AddString("XLXSJGBYZZ3_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            Params.AddString("TJYZList", txtTJYZList.Value.Trim());
            Params.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            SetNewFormParam(Params);
        }
        /// <summary>
        /// Copies the table ID and the four group keys of the selected row into entity.Param before
        /// the base delete runs.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            //条件
            entity.Param.Add("XLXSJGBYZZ3_JGBID", ContentGrid.SelectedDataKey["XLXSJGBYZZ3_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ3_XSQYID", ContentGrid.SelectedDataKey["XLXSJGBYZZ3_XSQYID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ3_DTCLID", ContentGrid.SelectedDataKey["XLXSJGBYZZ3_DTCLID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ3_XLXHID", ContentGrid.SelectedDataKey["XLXSJGBYZZ3_XLXHID"].ToString());
            entity.Param.Add("XLXSJGBYZZ3_ZXJM", ContentGrid.SelectedDataKey["XLXSJGBYZZ3_ZXJM"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {

            // If the base step fails, the grid is left as is. Otherwise it is rebound with freshly
            // built SQL and the selection is cleared, since the old index could point at a removed
            // or shifted row.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(ContentGrid, tSession);
            ContentGrid.SelectedIndex = -1;
            return true;
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging rebuilds the SQL and clears the selection before the base handler moves to
            // the new page.
            entity.EntityTable.QuerySelSql = GetSQL();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // For each data row, the link parameters carry its keys, minYZID as the factor ID
                // and the factor list, so the detail form opens on that row.
                LinkPageParam.AddString("XLXSJGBYZZ3_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ3_JGBID"].ToString().Trim());//传递表价ID
                LinkPageParam.AddString("XLXSJGBYZZ3_XSQYID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ3_XSQYID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ3_DTCLID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ3_DTCLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ3_XLXHID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ3_XLXHID"].ToString());
                LinkPageParam.AddString("XLXSJGBYZZ3_ZXJM", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ3_ZXJM"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ3_YZID", ContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// Shows btnTBZJGB only when the page has a non-empty XLJGBID parameter and its JGBID
        /// parameter equals sJGBID. For example, JGBID=A01 with a non-empty XLJGBID shows it for
        /// A01 but hides it for A02, or whenever XLJGBID is blank.
        /// </summary>
        private void setBtnVisibled(string sJGBID)
        {
            //如果是明细调表价，且当前表价ID匹配，那么可以同步至基表
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLJGBID")) && PageParam.GetRTrimString("JGBID").Equals(sJGBID))
                btnTBZJGB.Visible = true;
            else
                btnTBZJGB.Visible = false;
        }
        private string GetSQL()
        {
            // InitGridView must run before the loops below, since they read the factor rows it
            // stores in dsTJYS1.
            InitEntityByCondition();
            InitGridView();
            System.Text.StringBuilder Sql = new System.Text.StringBuilder();
            // :pJGBID is echoed as the table ID column because the inner query groups without it.
            Sql.AppendLine("select :pJGBID as XLXSJGBYZZ3_JGBID,XLXSJGBYZZ3_XSQYID,XLXSJGBYZZ3_DTCLID,XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM,");
            Sql.AppendLine(" rtrim(XLXSJGBYZZ3_XSQYID)|| '|' || XSQY_XSQYMC as XSQY,");
            Sql.AppendLine(" rtrim(XLXSJGBYZZ3_DTCLID)|| '|' || rtrim(XLDTCLB_WLMC) as DTCL,");
            Sql.AppendLine(" minYZID");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                Sql.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            Sql.AppendLine(" from ");
            Sql.AppendLine(" ( ");
            Sql.AppendLine(" select XLXSJGBYZZ3_XSQYID,XLXSJGBYZZ3_DTCLID,XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM,min(XLXSJGBYZZ3_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // This is the pivot: for each factor ID, a summed CASE moves its XLXSJGBYZZ3_YZZ
                // into column TZYZ_<id>, and other factors add 0. For example, a group with rows
                // (F1, 1.5) and (F2, 3) yields TZYZ_F1=1.5, TZYZ_F2=3 and minYZID=F1, and a factor
                // with no row in the group gives 0.
                Sql.AppendLine(string.Format(",sum(CASE XLXSJGBYZZ3_YZID WHEN '{0}' THEN XLXSJGBYZZ3_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            Sql.AppendLine(" from XLXSJGBYZZ3 ");
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                // An empty table ID yields a condition that is never true, so the grid binds with
                // no rows.
                Sql.AppendLine(" where 1<>1 ");
            }
            else
            {
                Sql.AppendLine(" where XLXSJGBYZZ3_JGBID = :pJGBID ");
            }
            // The optional filters add both the clause and its parameter only when the query
            // entity has a value.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XSQYID").Value.Trim()))
            {
                Sql.AppendLine(" and XLXSJGBYZZ3_XSQYID = :pXSQYID ");
                entity.Param.Add("pXSQYID", CurQueryEntity.FieldByName("XSQYID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
            {
                Sql.AppendLine(" and XLXSJGBYZZ3_DTCLID = :pDTCLID ");
                entity.Param.Add("pDTCLID", CurQueryEntity.FieldByName("DTCLID").Value.Trim());
            }
            Sql.AppendLine(" group by XLXSJGBYZZ3_XSQYID,XLXSJGBYZZ3_DTCLID,XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM ");
            Sql.AppendLine(" ) a ");
            Sql.AppendLine(" left join XSQY on XSQY_XSQYID=XLXSJGBYZZ3_XSQYID ");
            Sql.AppendLine(" left join XLDTCLB on XLDTCLB_DTCLID=XLXSJGBYZZ3_DTCLID and XLDTCLB_WLID =' ' ");
            Sql.AppendLine(" where 1=1 ");
            Sql.AppendLine(" order by XLXSJGBYZZ3_XSQYID,");
            Sql.AppendLine(" XLDTCLB_DTCLID,XLXSJGBYZZ3_DTCLID,XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM");
            // pJGBID is added even when the WHERE uses 1<>1, because the outer select still
            // references it.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return Sql.ToString();
        }
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='3' ");
            // Only factors of the current price table are read, ordered by factor ID and then by
            // display order.
            SQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            SQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            SQL.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(SQL);
            dsTJYS1 = ds;
            // The list is reset on each call so it reflects only this table's factors.
            // txtFirstYZID is set only when at least one row exists, so with none it keeps its
            // earlier value.
            txtTJYZList.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0) txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string dw = "";
                int NumberDecimalPlace = 2;
                // JJ factors get 5 decimals and a (元) suffix, JD and KD factors get (%) with 2
                // decimals, and any other kind gets 2 decimals and no suffix.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    NumberDecimalPlace = 5;
                    dw = "(元)";
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    dw = "(%)";
                }
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + dw, NumberDecimalPlace, 80);
                // Builds "id|name+suffix," pairs. With factors F1 (JJ) and F2 (JD) named A and B,
                // the final value after trimming is "F1|A(元),F2|B(%)".
                txtTJYZList.Value = txtTJYZList.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + dw + ",";
            }
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');

        }
        /// <summary>
        /// 获取默认基表表价ID
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='3' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(SQL);
            // Returns the first ID in the query's order, or an empty string when none match; an
            // empty ID makes GetSQL bind no rows.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }
        protected void btnTBZJGB_Click(object sender, EventArgs e)
        {
            string IsQD;
            IsQD = "当前数据将同步至价格表【" + PageParam.GetRTrimString("XLJGBMC") + "】的" + PageParam.GetRTrimString("XLJGBTJYZMC") + "中，并重算表价，是否继续？";
            Confirm.Register("IsQD", IsQD);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // Confirm takes two round trips. With no answer yet, the question is asked and the
            // handler returns; N clears it and stops, and Y clears it and falls through.
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }
            // After confirming, the script clicks the owner page's button whose ID came in the
            // btnRefreshTBCID parameter, then closes this dialog.
            DialogOperationScript dialogOperationScript = new DialogOperationScript(this);
            dialogOperationScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshTBCID"));
            dialogOperationScript.CloseSelf();
            dialogOperationScript.Execute();
        }
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField UMUM = new BoundField();
            UMUM.DataField = sDataField;
            UMUM.HeaderText = HeadText;
            UMUM.ItemStyle.Width = Width;
            UMUM.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(UMUM);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            Column.EditType = TEditType.CheckBox;
            ContentGrid.ColumnsEx.Insert(0, Column);
        }

        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField UMUM = new BoundField();
            UMUM.DataField = sDataField;
            UMUM.HeaderText = HeadText;
            UMUM.ItemStyle.Width = Width;
            UMUM.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(UMUM);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            Column.EditType = TEditType.Text;
            Column.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, Column);
        }

        /// <summary>
        /// Adds a right-aligned bound column and a matching Number editor with the given decimals.
        /// The editor is inserted at the front of ColumnsEx, so its order runs opposite to Columns.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField UMUM = new BoundField();
            UMUM.DataField = sDataField;
            UMUM.HeaderText = HeadText;
            UMUM.ItemStyle.Width = Width;
            UMUM.HeaderStyle.Width = Width;
            UMUM.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(UMUM);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            Column.EditType = TEditType.Number;
            Column.ShowHint = true;
            Column.NumberDecimalPlace = NumberDecimalPlace;
            ContentGrid.ColumnsEx.Insert(0, Column);
        }

        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField UMUM = new BoundField();
            UMUM.DataField = sDataField;
            UMUM.HeaderText = HeadText;
            // Date columns get width 125, and other date-time kinds get 72.
            UMUM.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.Date) ? 125 : 72;
            UMUM.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.Date) ? 125 : 72;
            ContentGrid.Columns.Add(UMUM);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            Column.EditType = TEditType.DateTime;
            Column.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, Column);
        }
    }
}
