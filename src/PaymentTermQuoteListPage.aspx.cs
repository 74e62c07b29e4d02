/*
 * This page shows the adjustment values of one price table, chosen by JGBID. The grid has one row
 * per XLXSBJDYZZ1_PJLX and one numeric column per adjustment factor. Page_Load takes JGBID from
 * the page parameters or, failing that, from GetDefaultJGBID, and then queries. Each query goes
 * through GetSQL, which first calls InitGridView: that reads the factors into dsTJYS1, adds their
 * columns and fills two hidden fields. GetSQL then pivots XLXSBJDYZZ1 into one summed column per
 * factor. The hidden fields and row keys are passed to the card form via SetNewFormParam and
 * LinkPageParam.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using System.Text;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    public class PaymentTermQuoteListPage : SingleGridBase
    {
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Holds the YZID of the first factor row read by InitGridView. It is passed to the card
        /// form as FirstYZID.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Holds the factor list built by InitGridView as comma-separated "YZID|name+unit" entries.
        /// It is passed to the card form as TJYZList.
        /// </summary>
        protected HiddenField adjustFactorListField;

        /// <summary>
        /// Page fields are recreated on each request, so entity starts without a QuerySelSql every
        /// time. Every handler that binds or pages the grid therefore sets it again through GetSQL.
        /// </summary>
        private PriceTableFactorValue entity = new PriceTableFactorValue();
        private PaymentMethodPriceQuery queryentity = new PaymentMethodPriceQuery();
        /// <summary>
        /// Written by InitGridView and read by both loops in GetSQL. Until InitGridView runs, this
        /// DataSet has no tables, which is why GetSQL calls InitGridView before touching Tables[0].
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();

        /// <summary>
        /// Hides the base Master with a typed cast, so StandardNewButton and StandardCopyButton can
        /// be reached directly.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860019;
            this.UMName = "按付款方式调报价";
            this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = queryentity;
            this.sURLTarget = "TZYZBJMXInfo.aspx";
            this.sQueryURLTarget = "TZYZBJMXQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;
            // These key names match the aliases GetSQL produces. JGBID and PJLX identify a row's
            // group for deleting and linking. minYZID is the smallest factor ID within that group.
            this.DataKeyNames = new string[3] { "XLXSBJDYZZ1_JGBID", "minYZID", "XLXSBJDYZZ1_PJLX" };
            // GetSQL selects the same :pJGBID value for every row, so this column would repeat one
            // value and is hidden.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ1_JGBID").Visible = false;
            if (!Page.IsPostBack)
            {
                // A JGBID passed in the page parameters takes precedence. Otherwise the first
                // matching table from GetDefaultJGBID is used, and that can be an empty string.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    this.CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    this.CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
            }

            // InitPage runs only after UMID, both entities and the query JGBID are set, so it sees
            // the full configuration.
            this.InitPage();

            if (!Page.IsPostBack)
            {

                // With an explicit JGBID, the grid is always filled on first load. Without one,
                // IsDefaultExecute decides. When no query runs, New and Copy show an alert instead
                // of opening the card form.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    this.Master_OnStandardQuery(null, null);
                else
                {
                    if (IsDefaultExecute)
                        this.Master_OnStandardQuery(null, null);
                    else
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the SQL, runs the base query, then binds the grid. New and Copy open the card
        /// form only when JGBID is non-empty; this is the same check Page_Load applies on first
        /// load.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, this.tSession);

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
            // 传递默认参数
            TPageParams param = new TPageParams();
            param.AddString("XLXSBJDYZZ1_JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            param.AddString("TJYZList", adjustFactorListField.Value.Trim());
            param.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            SetNewFormParam(param);

        }

        /// <summary>
        /// Copies the selected row's JGBID and PJLX from DataKeys into entity.Param before the base
        /// delete runs. They are taken from DataKeys because the JGBID column is hidden.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLXSBJDYZZ1_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ1_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ1_PJLX", grdContentGrid.SelectedDataKey["XLXSBJDYZZ1_PJLX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);

        }
        /// <summary>
        /// If the base delete returns false, nothing is reloaded. Otherwise the grid is requeried
        /// and rebound, and SelectedIndex is set to -1 so no row stays selected after the rows
        /// shift.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, this.tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        /// <summary>
        /// Runs for data rows only. It adds the row's keys, the factor list and the first factor ID
        /// to LinkPageParam before the base builds the row. YZID is taken from minYZID, the
        /// smallest factor ID in that PJLX group.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZ1_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ1_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ1_PJLX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ1_PJLX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ1_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", adjustFactorListField.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// The SQL must be set again before paging because entity is new on each request. The
        /// selection is cleared because the old index would point to a row on the previous page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 设置sql
        /// </summary>
        /// <returns></returns>
        private string GetSQL()
        {

            this.InitEntityByCondition();

            // Must run before the two loops below: it fills dsTJYS1 with the factor rows that both
            // loops read, and it adds the matching grid columns.
            this.InitGridView();

            StringBuilder sb = new StringBuilder();

            // Example: with factors A and B, the inner query returns one row per PJLX holding
            // minYZID, TZYZ_A and TZYZ_B. Each sum takes XLXSBJDYZZ1_YZZ only from rows with that
            // YZID and adds 0 for the rest, so a group with no B rows gets TZYZ_B = 0. The outer
            // query adds JGBID from :pJGBID and a "PJLX|SFPJ_PJMC" label.
            sb.AppendLine("select :pJGBID as XLXSBJDYZZ1_JGBID,rtrim(XLXSBJDYZZ1_PJLX)||'|'||SFPJ_PJMC as PJLX, XLXSBJDYZZ1_PJLX");
            sb.AppendLine(" ,minYZID");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sb.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sb.AppendLine(" from ");
            sb.AppendLine(" ( ");
            sb.AppendLine(" select XLXSBJDYZZ1_PJLX,min(XLXSBJDYZZ1_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sb.AppendLine(string.Format(",sum(CASE XLXSBJDYZZ1_YZID WHEN '{0}' THEN XLXSBJDYZZ1_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sb.AppendLine(" from XLXSBJDYZZ1 ");

            // With an empty JGBID, the 1<>1 condition matches nothing, so the grid binds empty
            // instead of showing the values of every table.
            if (string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sb.AppendLine(" where 1<>1 ");
            }
            else
            {
                sb.AppendLine(" where XLXSBJDYZZ1_JGBID = :pJGBID ");
            }
            sb.AppendLine(" group by XLXSBJDYZZ1_PJLX ");
            sb.AppendLine(" ) a ");
            // A left join keeps a PJLX group in the result even when SFPJ has no matching row.
            sb.AppendLine(" left join SFPJ on SFPJ_PJLX=XLXSBJDYZZ1_PJLX ");
            sb.AppendLine(" where 1=1 ");
            sb.AppendLine(" order by XLXSBJDYZZ1_PJLX");
            // Added even when JGBID is empty, because the outer select still references :pJGBID.
            entity.Param.Add("pJGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return sb.ToString();
        }

        /// <summary>
        /// Reads this table's factors, adds a right-aligned numeric column for each one, and
        /// rebuilds both hidden fields.
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(db);
            sSQL.Clear();
            sSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sSQL.Add("  from XLXSTZYZ");
            // Only factors of this JGBID with MXBH 'BJD' and TJYS '1' are read. They are ordered
            // by YZID and then XSXH, and that order fixes both the column order and which factor
            // counts as first.
            sSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='1' ");
            sSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            sSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sSQL.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(sSQL);
            dsTJYS1 = ds;
            // A HiddenField keeps its posted value across postbacks, so the list is cleared here
            // before it is rebuilt.
            adjustFactorListField.Value = "";
            //动态添加列
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Set only when there is at least one factor row. With no rows, txtFirstYZID keeps
                // whatever value it already had.
                if (i == 0) txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string strDW = "";
                int iDec = 2;
                // JJ gives the unit "(元)" with 2 decimals. MX or DX give "(X)" with 4 decimals.
                // Any other value, including empty, gives "(%)" with 2 decimals.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    strDW = "(元)";
                    iDec = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    strDW = "(X)";
                    iDec = 4;
                }
                else
                {
                    strDW = "(%)";
                    iDec = 2;
                }
                // Example: factor A is JJ with name N1, and factor B is MX with name N2. This
                // produces column TZYZ_A with header "N1(元)" and 2 decimals, and column TZYZ_B
                // with header "N2" and 4 decimals. The header drops "(X)", but the list does not,
                // giving "A|N1(元),B|N2(X),".
                this.AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(),
                    ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + strDW.Replace("(X)",""), iDec, 80);
                adjustFactorListField.Value = adjustFactorListField.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + strDW + ",";
            }

            // Drops the trailing comma, so the example list becomes "A|N1(元),B|N2(X)". With no
            // factors, the field stays "".
            adjustFactorListField.Value = adjustFactorListField.Value.TrimEnd(',');
        }

        /// <summary>
        /// 取得默认调报文JGBID
        /// </summary>
        private string GetDefaultJGBID()
        {
            // Returns the first XLXSJGB_JGBID in ascending order among tables with MXBH 'BJD' and
            // TJYS '1', or "" when none exist. An empty result leads GetSQL to the 1<>1 branch.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(db);
            sSQL.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='1' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";

        }

        /// <summary>
        /// Appends a BoundField to Columns and inserts a numeric-edit gtGridView_Column at the
        /// front of ColumnsEx. Because of the insert at index 0, ColumnsEx holds added columns in
        /// reverse order of Columns.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField TempField = new BoundField();
            TempField.DataField = sDataField;	// 字段名称
            TempField.HeaderText = HeadText;
            TempField.ItemStyle.Width = Width;
            TempField.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(TempField);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;	// 字段名称
            Column.EditType = TEditType.Number;
            grdContentGrid.ColumnsEx.Insert(0, Column);

        }

        /// <summary>
        /// Same pattern as the overload above, but the edit column is text with a hint.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField TempField = new BoundField();
            TempField.DataField = sDataField;	// 字段名称
            TempField.HeaderText = HeadText;
            TempField.ItemStyle.Width = Width;
            TempField.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(TempField);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            Column.EditType = TEditType.Text;
            Column.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, Column);

        }

        /// <summary>
        /// The overload InitGridView uses. It right-aligns cell values and sets the number of
        /// decimal places on the edit column.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField TempField = new BoundField();
            TempField.DataField = sDataField;	// 字段名称
            TempField.HeaderText = HeadText;
            TempField.ItemStyle.Width = Width;
            TempField.HeaderStyle.Width = Width;
            TempField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(TempField);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;	// 字段名称
            Column.EditType = TEditType.Number;
            Column.ShowHint = true;
            Column.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, Column);

        }

        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField TempField = new BoundField();
            TempField.DataField = sDataField;	// 字段名称
            TempField.HeaderText = HeadText;
            // Width is 125 for DateTimeNoSeconds and 72 for any other kind; item and header use
            // the same width.
            TempField.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTimeNoSeconds) ? 125 : 72;
            TempField.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTimeNoSeconds) ? 125 : 72;
            grdContentGrid.Columns.Add(TempField);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            Column.EditType = TEditType.DateTime;
            Column.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, Column);
        }
    }
}
