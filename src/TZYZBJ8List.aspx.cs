/*
 * Lists adjusted quote factors for one price table, pivoted into one grid row per payment term.
 * Page_Load picks the price table, either from the JGBID page parameter or the first matching
 * table in XLXSJGB, and stores it in the query entity. Each query, delete or page change calls
 * GetSQL, which runs InitGridView first. InitGridView loads the factor list, adds one numeric grid
 * column per factor and fills the hidden txtTJYZList and txtFirstYZID fields. Those hidden values
 * and the row keys then go to the detail page through new-form and per-row link parameters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ8List : SingleGridBase
    {
        protected gtGridView grdContentGrid;
        protected HiddenField txtFirstYZID;
        protected HiddenField txtTJYZList;

        /// <summary>
        /// Entity whose QuerySelSql is replaced by GetSQL before every bind, and whose Param
        /// collection carries the SQL and delete parameters.
        /// </summary>
        private PaymentTermPriceEntity entity = new PaymentTermPriceEntity();
        private PaymentTermPriceQuery queryentity = new PaymentTermPriceQuery();
        /// <summary>
        /// Factor rows loaded by InitGridView, read by GetSQL's two loops. It starts with no
        /// tables, so InitGridView must run before those loops.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();
        public MasterSingleGrid Master
        {
            // Casts the page's master to MasterSingleGrid so its standard New and Copy buttons can
            // be reached.
            get { return (MasterSingleGrid)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860039;
            this.UMName = "按付款期限调报价";
            this.CurMaster = this.Master;
            this.ModuleGV = this.grdContentGrid;
            this.CurEntity = this.entity;
            this.CurQueryEntity = this.queryentity;
            this.sURLTarget = "TZYZBJ8Info.aspx";
            this.sQueryURLTarget = "TZYZBJ8Query.aspx";
            this.PageHeight = 600;
            this.PageWidth =750;

            //绑定表格栏位
            this.DataKeyNames = new string[] { "XLXSBJDYZZ8_JGBID", "minYZID", "XLXSBJDYZZ8_FKQXNR" };

            // The price-table ID stays a data key for links and deletes but is hidden, since every
            // row shows the same value.
            this.grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ8_JGBID").Visible = false;
            if (!Page.IsPostBack)
            {
                // On first load, the JGBID page parameter takes priority. Otherwise
                // GetDefaultJGBID gives the lowest matching ID, or an empty string if there is
                // none.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    this.CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    this.CurQueryEntity.FieldByName("JGBID").Value = this.GetDefaultJGBID();
            }
            // InitPage runs after the JGBID condition is set, so the initial state sees the chosen
            // price table.
            this.InitPage();
            if (!Page.IsPostBack)
            {
                //执行查询语句
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    this.Master_OnStandardQuery(null, null);
                else
                {//默认不执行查询
                    // With no JGBID parameter, the query runs only if IsDefaultExecute is set.
                    // Otherwise New and Copy show an alert instead of opening the card form.
                    if (this.IsDefaultExecute)
                        this.Master_OnStandardQuery(null, null);
                    else
                    {
                        this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // GetSQL also adds pJGBID, and pFKQX when a payment-term filter is given, to
            // entity.Param, so it must run before the base query.
            this.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = this.GetSQL();
            base.Master_OnStandardQuery(sender, e);
            this.entity.GridDataBind(grdContentGrid, tSession);

            // New and Copy open the card form only once a price table is set; an empty JGBID keeps
            // the alert.
            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                this.Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                this.Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            // The hidden fields hold values InitGridView just refreshed inside GetSQL, so the new
            // form gets the current factor list and first factor ID.
            TPageParams newForm = new TPageParams();
            newForm.AddString("XLXSBJDYZZ8_JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            newForm.AddString("TJYZList", this.txtTJYZList.Value.Trim());
            newForm.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            this.SetNewFormParam(newForm);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // A grid row is identified by price table plus payment-term text, so both selected
            // keys are passed as delete parameters.
            this.entity.Param.Add("XLXSBJDYZZ8_JGBID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ8_JGBID"].ToString().Trim());
            this.entity.Param.Add("XLXSBJDYZZ8_FKQXNR", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ8_FKQXNR"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete reports failure, the grid is not rebuilt and false is passed on.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
            this.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = this.GetSQL();
            this.entity.GridDataBind(grdContentGrid, tSession);
            // Clears the selection after rebinding, since the deleted row's index no longer refers
            // to it.
            this.grdContentGrid.SelectedIndex = -1;
            return true;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZ8_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ8_JGBID"].ToString().Trim());
                // A blank payment term is passed as a single space rather than an empty string.
                LinkPageParam.AddString("XLXSBJDYZZ8_FKQXNR", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ8_FKQXNR"].ToString().Trim().Equals("") ? " " : grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ8_FKQXNR"].ToString().Trim());
                // The row's smallest factor ID, minYZID, is sent as the YZID the detail page opens
                // with.
                LinkPageParam.AddString("XLXSBJDYZZ8_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", this.txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL and its parameters are rebuilt before the base paging handler runs, and the
            // selection is cleared so it does not point into the new page.
            this.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = this.GetSQL();
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        //查询sql
        private string GetSQL()
        {
            this.InitEntityByCondition();
            this.InitGridView();
            StringBuilder sql = new StringBuilder();
            // The inner query groups only by payment term, so the price-table ID is echoed from
            // the pJGBID parameter. That is why pJGBID is always added, even when no table is set.
            sql.AppendLine("select :pJGBID as XLXSBJDYZZ8_JGBID,XLXSBJDYZZ8_FKQXNR as FKQX, XLXSBJDYZZ8_FKQXNR");
            sql.AppendLine(" ,minYZID");
            // Outer select list: one TZYZ_<factor ID> column per row in dsTJYS1, in the same order
            // as the grid columns InitGridView added.
            for (int i = 0; i < this.dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sql.AppendLine(string.Format(",TZYZ_{0}", this.dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            sql.AppendLine(" from ");
            sql.AppendLine(" ( ");
            sql.AppendLine(" select XLXSBJDYZZ8_FKQXNR,min(XLXSBJDYZZ8_YZID) as minYZID ");
            for (int i = 0; i < this.dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Pivots the factor values into columns. For factor IDs A and B, each payment-term
                // group gets TZYZ_A = sum of XLXSBJDYZZ8_YZZ over rows with YZID 'A', and likewise
                // TZYZ_B, with 0 where the factor is missing.
                sql.AppendLine(string.Format(",sum(CASE XLXSBJDYZZ8_YZID WHEN '{0}' THEN XLXSBJDYZZ8_YZZ ELSE 0 END) as TZYZ_{0}", this.dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sql.AppendLine(" from XLXSBJDYZZ8 ");
            if (string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                // No price table means a condition that is never true, so the grid binds empty
                // instead of showing all tables.
                sql.AppendLine(" where 1<>1 ");
            }
            else
            {
                sql.AppendLine(" where XLXSBJDYZZ8_JGBID = :pJGBID ");
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("FKQX").Value.Trim()))
            {
                // Contains-match on the payment-term text. An input of 30 becomes the parameter
                // %30%.
                sql.AppendLine(" and XLXSBJDYZZ8_FKQXNR like :pFKQX ");
                this.entity.Param.Add("pFKQX", "%" + this.CurQueryEntity.FieldByName("FKQX").Value.Trim() + "%");
            }
            sql.AppendLine(" group by XLXSBJDYZZ8_FKQXNR ");
            sql.AppendLine(" ) a ");
            sql.AppendLine(" where 1=1 ");
            sql.AppendLine(" order by XLXSBJDYZZ8_FKQXNR");
            this.entity.Param.Add("pJGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sql.ToString();
        }

        //初始化表格、查询语句、参数
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder s = new SqlBuilder(db);

            s.Clear();
            // Factors for the chosen price table, ordered by ID and then XSXH. The first row
            // supplies txtFirstYZID.
            s.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            s.Add("  from XLXSTZYZ");
            s.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='8' ");
            s.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            s.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            s.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(s);
            this.dsTJYS1 = ds;
            // Cleared before rebuilding, because the loop appends to it.
            this.txtTJYZList.Value = "";
            string sJE = "";
            int iWidth = 2;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    this.txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                sJE = "";
                iWidth = 2;
                // JJ gives the header suffix (元) with 2 decimals. MX or DX gives (X) with 4
                // decimals. Any other value gives (%) with 2 decimals.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sJE = "(元)"; iWidth = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sJE = "(X)"; iWidth = 4;
                }
                else
                {
                    sJE = "(%)"; iWidth = 2;
                }
                // This calls the four-argument overload, so iWidth becomes the number of decimal
                // places and 80 the column width. The (X) suffix is removed from the grid header
                // but kept in txtTJYZList.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJE.Replace("(X)", ""), iWidth, 80);
                // Builds entries as ID|name+suffix separated by commas, for example
                // A|Name(元),B|Name(X) once the trailing comma is removed below.
                this.txtTJYZList.Value = this.txtTJYZList.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJE + ",";
            }
            this.txtTJYZList.Value = this.txtTJYZList.Value.TrimEnd(',');
        }

        /// <summary>
        /// Returns the ID of the first matching price table in ascending order, or an empty string
        /// when there is none.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder s = new SqlBuilder(db);
            s.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='8' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(s);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// Appends a BoundField to Columns and inserts its extended settings at index 0 of
        /// ColumnsEx. Its edit type is set to CheckBox.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField colBoundField = new BoundField();
            colBoundField.DataField = sDataField;
            colBoundField.HeaderText = HeadText;
            colBoundField.ItemStyle.Width = Width;
            colBoundField.HeaderStyle.Width = Width;
            this.grdContentGrid.Columns.Add(colBoundField);
            gtGridView_Column c = new gtGridView_Column();
            c.DataField = sDataField;
            c.EditType = TEditType.CheckBox;
            this.grdContentGrid.ColumnsEx.Insert(0, c);
        }

        /// <summary>
        /// Text column with hints, sized to the given width. It is added the same way as the other
        /// overloads.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField colBoundField = new BoundField();
            colBoundField.DataField = sDataField;
            colBoundField.HeaderText = HeadText;
            colBoundField.ItemStyle.Width = Width;
            colBoundField.HeaderStyle.Width = Width;
            this.grdContentGrid.Columns.Add(colBoundField);
            gtGridView_Column c = new gtGridView_Column();
            c.DataField = sDataField;
            c.EditType = TEditType.Text;
            c.ShowHint = true;
            this.grdContentGrid.ColumnsEx.Insert(0, c);
        }

        /// <summary>
        /// Right-aligned numeric column. NumberDecimalPlace sets how many decimals the grid shows.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField colBoundField = new BoundField();
            colBoundField.DataField = sDataField;
            colBoundField.HeaderText = HeadText;
            colBoundField.ItemStyle.Width = Width;
            colBoundField.HeaderStyle.Width = Width;
            colBoundField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.grdContentGrid.Columns.Add(colBoundField);
            gtGridView_Column c = new gtGridView_Column();
            c.DataField = sDataField;
            c.EditType = TEditType.Number;
            c.ShowHint = true;
            c.NumberDecimalPlace = NumberDecimalPlace;
            this.grdContentGrid.ColumnsEx.Insert(0, c);
        }

        /// <summary>
        /// Date column whose width follows the kind: 125 for DateTime, 72 for any other kind.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField colBoundField = new BoundField();
            colBoundField.DataField = sDataField;
            colBoundField.HeaderText = HeadText;
            colBoundField.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            colBoundField.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            this.grdContentGrid.Columns.Add(colBoundField);
            gtGridView_Column c = new gtGridView_Column();
            c.DataField = sDataField;
            c.EditType = TEditType.DateTime;
            c.DateTimeEditKins = DateTimeKind;
            this.grdContentGrid.ColumnsEx.Insert(0, c);
        }
    }
}
