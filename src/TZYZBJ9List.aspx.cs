/*
 * Lists, for one price-adjustment table, the adjustment factor values of each combination of
 * conductor material, product use, voltage class and XLTXID, one grid row per combination with one
 * numeric column per factor. Page_Load picks the table from the JGBID page parameter or else the
 * lowest matching table ID, then queries. Each query, post-delete refresh and page change goes
 * through GetSQL, which first calls InitGridView to load the table's factors into dsTJYS1, add a
 * grid column per factor and fill two hidden fields. GetSQL then pivots XLXSBJDYZZ9 rows into
 * TZYZ_ columns, and the hidden factor data travels with the New/Copy and row-link parameters.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ9List : SingleGridBase
    {
        /// <summary>
        /// Entity that runs the grid query; GetSQL sets its select text and query parameter, and
        /// BeforeDelete puts the selected row's key values into its Param.
        /// </summary>
        private

        AdjustmentFactorEntity entity = new AdjustmentFactorEntity();
        /// <summary>
        /// Registered as CurQueryEntity; its JGBID field is the price table that every query,
        /// column build and new-form parameter uses.
        /// </summary>
        private ConductorMaterialQuoteAdjustQuery queryentity = new ConductorMaterialQuoteAdjustQuery();
        /// <summary>
        /// Factor definitions for the current table, replaced by InitGridView. GetSQL reads
        /// Tables[0], which exists only after InitGridView has run, so GetSQL calls InitGridView
        /// before reading it.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();
        /// <summary>
        /// The page's master cast to MasterSingleGrid; the cast throws if the page uses a different
        /// master.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)Page.Master;
            }
        }

        /// <summary>
        /// Registers the module settings, grid and entities with the base class on every request,
        /// before InitPage runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860040;
            UMName = "按导体材料产品用途电压分类产品特性调报价";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJ9Info.aspx";
            sQueryURLTarget = "TZYZBJ9Query.aspx";
            PageHeight = 600;
            PageWidth = 750;
            
            // Key order matters: BeforeDelete reads JGBID by position 0, and RowDataBound passes
            // minYZID on as the row's YZID. The JGBID column is hidden because every row carries
            // the same queried value.
            DataKeyNames = new string[] { "XLXSBJDYZZ9_JGBID", "minYZID", "XLXSBJDYZZ9_DTCLID", "XLXSBJDYZZ9_CPYT", "XLXSBJDYZZ9_DYDJFL", "XLXSBJDYZZ9_XLTXID" };
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ9_JGBID").Visible = false;
            if (!IsPostBack)
            {
                // On first load a non-blank JGBID page parameter wins; otherwise the lowest
                // matching table ID is used, or an empty string when there is none.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
            }
            base.InitPage();

            if (!IsPostBack)
            {   
                // A table passed by parameter is queried at once. Without one, the query runs only
                // when IsDefaultExecute is set; otherwise New and Copy just show an alert.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else
                {
                    
                    if (IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the SQL before the base query runs; this also rebuilds the factor columns and
        /// hidden fields. It then binds the grid and enables New/Copy only when a table is chosen.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {   
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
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
            // The new-record form gets the queried table plus the factor list and first factor ID
            // from the hidden fields, which InitGridView filled during GetSQL above.
            TPageParams NewFormParam = new TPageParams();
            NewFormParam.AddString("XLXSBJDYZZ9_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

            //连带前台计算数据
            NewFormParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            NewFormParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());

            SetNewFormParam(NewFormParam);
        }

        /// <summary>
        /// Passes the selected row's keys to the delete. Position 0 of the data keys is
        /// XLXSBJDYZZ9_JGBID.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLXSBJDYZZ9_JGBID", grdContentGrid.SelectedDataKey[0].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ9_DTCLID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ9_DTCLID"].ToString().Trim());
            // For use, voltage class and XLTXID, a value that trims to empty is sent as a single
            // space rather than an empty string. The material ID is sent trimmed as it is.
            entity.Param.Add("XLXSBJDYZZ9_CPYT", grdContentGrid.SelectedDataKey["XLXSBJDYZZ9_CPYT"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSBJDYZZ9_CPYT"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ9_DYDJFL", grdContentGrid.SelectedDataKey["XLXSBJDYZZ9_DYDJFL"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSBJDYZZ9_DYDJFL"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ9_XLTXID", grdContentGrid.SelectedDataKey["XLXSBJDYZZ9_XLTXID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSBJDYZZ9_XLTXID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// After a successful delete, the grid is requeried with fresh SQL and the selection is
        /// cleared. A failed base action returns false without rebinding.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            else
            {
                InitEntityByCondition();
                entity.EntityTable.QuerySelSql = GetSQL();
                entity.GridDataBind(grdContentGrid, tSession);

                grdContentGrid.SelectedIndex = -1;
                return true;
            }
        }

        /// <summary>
        /// Each data row's key values go into LinkPageParam before the base handler runs. The row's
        /// YZID is its smallest factor ID (minYZID), and the factor list and first factor ID are
        /// copied from the hidden fields. Header and footer rows are skipped because DataKeys is
        /// indexed only by data rows.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZ9_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ9_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ9_DTCLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ9_DTCLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ9_CPYT", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ9_CPYT"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ9_DYDJFL", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ9_DYDJFL"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ9_XLTXID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ9_XLTXID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ9_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                //连带前台计算数据
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        
        /// <summary>
        /// Regenerates the SQL so the base paging call requeries the same table. The selection is
        /// cleared so no row index carries over to the new page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Builds a pivot query. The inner select groups XLXSBJDYZZ9 by material, use, voltage
        /// class and XLTXID. For each factor ID in dsTJYS1, it sums XLXSBJDYZZ9_YZZ over the rows
        /// whose YZID equals that ID into TZYZ_&lt;id&gt;. E.g. rows (M1,U1,V,T,A,5) and
        /// (M1,U1,V,T,B,1.2) become one row with TZYZ_A=5, TZYZ_B=1.2 and minYZID=A.
        /// </summary>
        private
        string GetSQL()
        {
            // InitGridView must run first: it loads dsTJYS1, which both loops below read, and adds
            // the matching grid columns.
            InitEntityByCondition();
            InitGridView();

            StringBuilder SQL = new StringBuilder();
            // The queried table ID is selected as a constant so every row carries it as its first
            // data key. DTCLID and CPYT join code and name with a '|' for display.
            SQL.AppendLine(" select :pJGBID as XLXSBJDYZZ9_JGBID, RTRIM(XLXSBJDYZZ9_DTCLID)|| '|' || RTRIM(XLDTCLB_WLMC) as DTCLID, RTRIM(XLXSBJDYZZ9_CPYT)|| '|' || RTRIM(XLCPYT_CPYTMC) as CPYT,  ");
            SQL.AppendLine(" XLXSBJDYZZ9_DYDJFL as DYDJFL,XLXSBJDYZZ9_XLTXID as XLTXID, ");
            SQL.AppendLine(" XLXSBJDYZZ9_DTCLID, XLXSBJDYZZ9_CPYT, ");
            SQL.AppendLine(" XLXSBJDYZZ9_DYDJFL,XLXSBJDYZZ9_XLTXID ");
            SQL.AppendLine(" ,minYZID");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                SQL.AppendLine(String.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQL.AppendLine(" from ");
            SQL.AppendLine(" ( ");
            SQL.AppendLine(" select  XLXSBJDYZZ9_DTCLID, XLXSBJDYZZ9_CPYT, XLXSBJDYZZ9_DYDJFL, XLXSBJDYZZ9_XLTXID,min(XLXSBJDYZZ9_YZID) as minYZID ");

            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                SQL.AppendLine(String.Format(",sum(CASE XLXSBJDYZZ9_YZID WHEN '{0}' THEN XLXSBJDYZZ9_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            SQL.AppendLine(" from XLXSBJDYZZ9 ");
            // An empty JGBID gives a condition that matches nothing, so the grid binds empty
            // rather than listing every table.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                SQL.AppendLine(" where 1<>1 ");
            }
            else
            {
                SQL.AppendLine(" where XLXSBJDYZZ9_JGBID = :pJGBID ");
            }
            SQL.AppendLine(" group by XLXSBJDYZZ9_DTCLID, XLXSBJDYZZ9_CPYT, XLXSBJDYZZ9_DYDJFL,XLXSBJDYZZ9_XLTXID ");
            SQL.AppendLine(" ) a ");
            // The left joins add names. The outer condition keeps only rows whose material record
            // has XLDTCLB_WLID equal to a single space, so groups with no XLDTCLB match are
            // dropped as well.
            SQL.AppendLine(" left join XLDTCLB on XLDTCLB_DTCLID = XLXSBJDYZZ9_DTCLID ");
            SQL.AppendLine(" left join XLCPYT on XLCPYT_CPYT = XLXSBJDYZZ9_CPYT ");
            SQL.AppendLine(" where 1=1 and XLDTCLB_WLID =' ' ");
            SQL.AppendLine(" order by XLXSBJDYZZ9_DTCLID, XLXSBJDYZZ9_CPYT, XLXSBJDYZZ9_DYDJFL,XLXSBJDYZZ9_XLTXID  ");


            // Supplies :pJGBID, which both the select list and the where clause use.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return SQL.ToString();
        }

        /// <summary>
        /// Reads the current table's factors for model BJD and type 9, ordered by ID and then
        /// display order, and stores them in dsTJYS1. Each factor gets a numeric grid column and an
        /// entry in the hidden factor list.
        /// </summary>
        private
        void InitGridView()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder MySql = new SqlBuilder(DB);
            MySql.Clear();
            MySql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            MySql.Add("  from XLXSTZYZ");
            MySql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='9' ");
            MySql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            MySql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            MySql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = DB.OpenDataSet(MySql);
            dsTJYS1 = ds;

            // The list is cleared before rebuilding; txtFirstYZID is assigned only when at least
            // one factor exists.
            txtTJYZList.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                string sstr = "";
                // The pricing mode picks the header suffix and the decimals: JJ gives (元) and 2,
                // MX or DX give (X) and 4, and anything else gives (%) and 2.
                int width = 2;
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sstr = "(元)";
                    width = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sstr = "(X)";
                    width = 4;
                }
                else
                {
                    sstr = "(%)";
                    width = 2;
                }

                // This calls the overload that takes decimals and then width, so every factor
                // column is 80 wide. The (X) suffix is dropped from the header but kept in the
                // hidden list. E.g. factors A (JJ, Base) and B (MX, Mult) give headers Base(元) and
                // Mult, and the list A|Base(元),B|Mult(X) once the trailing comma is trimmed.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sstr.Replace("(X)", ""), width, 80);
                txtTJYZList.Value = txtTJYZList.Value + "" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sstr + ",";
            }
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
        }
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Hidden fields carry the first factor ID and the id|name(suffix) factor list to the
        /// client, and into the new-form and row-link parameters.
        /// </summary>
        protected HiddenField txtFirstYZID;
        protected HiddenField txtTJYZList;

        /// <summary>
        /// Returns the lowest XLXSJGB_JGBID for model BJD and type 9, or an empty string when there
        /// is none, which leaves the page with no table chosen.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='9' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// Each overload appends a BoundField to Columns and inserts the matching extended
        /// definition at the front of ColumnsEx, so ColumnsEx holds the definitions in the reverse
        /// order of Columns. This overload marks the column as a checkbox.
        /// </summary>
        private
        void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {

            BoundField b = new BoundField();
            b.DataField = sDataField;
            b.HeaderText = HeadText;
            b.ItemStyle.Width = Width;
            b.HeaderStyle.Width = Width;

            grdContentGrid.Columns.Add(b);


            gtGridView_Column cogt = new gtGridView_Column();
            cogt.DataField = sDataField;
            cogt.EditType = TEditType.CheckBox;
            grdContentGrid.ColumnsEx.Insert(0, cogt);

        }

        /// <summary>
        /// Text column with hints shown.
        /// </summary>
        private
        void AddColumn(string sDataField, string HeadText, int Width)
        {

            BoundField b = new BoundField();
            b.DataField = sDataField;
            b.HeaderText = HeadText;
            b.ItemStyle.Width = Width;
            b.HeaderStyle.Width = Width;

            grdContentGrid.Columns.Add(b);


            gtGridView_Column cogt = new gtGridView_Column();
            cogt.DataField = sDataField;
            cogt.EditType = TEditType.Text;
            cogt.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, cogt);

        }

        /// <summary>
        /// Right-aligned numeric column; NumberDecimalPlace sets the decimals shown, and Width sets
        /// the pixel width of both cell and header.
        /// </summary>
        private
        void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {

            BoundField b = new BoundField();
            b.DataField = sDataField;
            b.HeaderText = HeadText;
            b.ItemStyle.Width = Width;
            b.HeaderStyle.Width = Width;
            b.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(b);


            gtGridView_Column cogt = new gtGridView_Column();
            cogt.DataField = sDataField;
            cogt.EditType = TEditType.Number;
            cogt.ShowHint = true;
            cogt.NumberDecimalPlace = NumberDecimalPlace; //设置小数点后位数
            grdContentGrid.ColumnsEx.Insert(0, cogt);

        }

        /// <summary>
        /// Date column whose width follows the kind: 125 for DateTime and 72 for any other kind.
        /// </summary>
        private
        void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField b = new BoundField();
            b.DataField = sDataField;
            b.HeaderText = HeadText;
            b.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            b.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            grdContentGrid.Columns.Add(b);

            gtGridView_Column cogt = new gtGridView_Column();
            cogt.DataField = sDataField;
            cogt.EditType = TEditType.DateTime;
            cogt.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, cogt);
        }
    }

    /// <summary>
    /// Named query with two fields: JGBID, labelled as the price table, and FKQX, labelled as the
    /// payment term.
    /// </summary>
    public class PaymentTermPriceQuery : TBaseNamedQuery
    { 
        public PaymentTermPriceQuery() //constructor
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("FKQX", "付款期限", true);
        }
    }
}
