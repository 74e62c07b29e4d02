/*
 * Shows the dated price-history rows in XLXSCLHQ for the BJCLID page parameter, restricted to one
 * fixed XLXSCLHQ_JGBID value and sorted newest first by XLXSCLHQ_YXQS. Page_Load wires the grid
 * and entity into the base page and disables every master edit button. On first load it decides
 * which pair of price columns to show, then runs the query. GetQuerySql supplies the SQL text and
 * parameter, and every path that rebinds the grid (standard query, after delete, paging) resets
 * entity.EntityTable.QuerySelSql from it first. Each data row then gets a per-row lookup that puts
 * XLXSCLHQ_BDQK text into a tooltip.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class CLHQHistory : SingleGridBase
    {
        protected gtGridView grdGrid;
        /// <summary>
        /// Holds the query text and its parameters; every handler below binds the grid through this
        /// one instance.
        /// </summary>
        private MaterialPriceHistoryModel entity = new MaterialPriceHistoryModel();
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860003; 
            UMName = "线缆销售报价材料行情";
            CurMaster = Master;
            ModuleGV = grdGrid;
            CurEntity = entity;

            PageWidth = 400;
            PageHeight = 500;
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            // RowDataBound reads DataKeys["HIS_YXQS"] per row, so this key name must match the
            // alias produced in GetQuerySql.
            DataKeyNames = new string[] { "HIS_YXQS" };

            if (!this.IsPostBack)
            {
                // Column visibility is set only on the first load, so it depends on the view state
                // carrying it across postbacks.
                TDatabase Database = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(Database);
                sql.Clear();
                sql.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID ");
                sql.ParamByName("pBJCLID").Value = PageParam.GetRTrimString("BJCLID");
                DataSet ds = Database.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // An empty XLXSBJCL_JGYBJCLID, or no XLXSBJCL row at all, shows the CGJG price
                    // columns and hides the JGF ones; a non-empty value does the reverse.
                    if (ds.Tables[0].Rows[0][0].ToString().Trim().Equals(""))
                    {
                        grdGrid.FindColumnByFieldName("HIS_WSJGF").Visible = false;
                        grdGrid.FindColumnByFieldName("HIS_HSJGF").Visible = false;
                        grdGrid.FindColumnByFieldName("HIS_WSCGJG").Visible = true;
                        grdGrid.FindColumnByFieldName("HIS_HSCGJG").Visible = true;
                    }
                    else
                    {
                        grdGrid.FindColumnByFieldName("HIS_WSJGF").Visible = true;
                        grdGrid.FindColumnByFieldName("HIS_HSJGF").Visible = true;
                        grdGrid.FindColumnByFieldName("HIS_WSCGJG").Visible = false;
                        grdGrid.FindColumnByFieldName("HIS_HSCGJG").Visible = false;
                    }
                }
                else
                {
                    grdGrid.FindColumnByFieldName("HIS_WSJGF").Visible = false;
                    grdGrid.FindColumnByFieldName("HIS_HSJGF").Visible = false;
                    grdGrid.FindColumnByFieldName("HIS_WSCGJG").Visible = true;
                    grdGrid.FindColumnByFieldName("HIS_HSCGJG").Visible = true;
                }
            }
            // Decimal places are applied on every request, outside the IsPostBack check, for all
            // six price columns.
            grdGrid.FindColumnExByFieldName("HIS_WSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdGrid.FindColumnExByFieldName("HIS_WSCGJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdGrid.FindColumnExByFieldName("HIS_WSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdGrid.FindColumnExByFieldName("HIS_HSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            grdGrid.FindColumnExByFieldName("HIS_HSCGJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            grdGrid.FindColumnExByFieldName("HIS_HSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            InitPage();
            // The returned false cancels the grid's client double-click action.
            grdGrid.OnClientDblClick = "return false;";
            if (!this.IsPostBack)
            {
                // Only the first request runs the initial query; later requests rebind through the
                // overrides below.
                Master_OnStandardQuery(null, null);
            }
        }

        #region --重载函数
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL is reset before the base query runs so the base class sees the current
            // BJCLID filter.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdGrid, tSession);
        }
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(grdGrid, tSession);
            // Clearing the selection after the rebind stops the old row index pointing at a
            // different record.
            grdGrid.SelectedIndex = -1;
            return true;
        }
        /// <summary>
        /// Issues one database query per data row: it finds the HIS_WHSJ column position, reads
        /// that row's HIS_YXQS key, and looks up XLXSCLHQ_BDQK for the same BJCLID, date and fixed
        /// JGBID. A non-empty value becomes the cell tooltip with '|' turned into line breaks, so
        /// "a|b" shows as two lines. Any exception is swallowed and the row simply has no tooltip;
        /// the base handler runs in every case.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    string sBJCLID = PageParam.GetRTrimString("BJCLID");
                    string strValue = "";
                    int iCellIndex = grdGrid.Columns.IndexOf(grdGrid.FindColumnByFieldName("HIS_WHSJ"));
                    string sYXQS = grdGrid.DataKeys[e.Row.RowIndex]["HIS_YXQS"].ToString().Trim();
                    TDatabase Database = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sql = new SqlBuilder(Database);
                    sql.Clear();
                    sql.Add("select XLXSCLHQ_BDQK,XLXSCLHQ_HSJG,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ ");
                    sql.Add("   from XLXSCLHQ  ");
                    sql.Add("   where XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID    ");
                    sql.ParamByName("pRQ").Value = sYXQS;
                    sql.ParamByName("pBJCLID").Value = sBJCLID;
                    DataSet ds = Database.OpenDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        strValue = ds.Tables[0].Rows[0]["XLXSCLHQ_BDQK"].ToString().Trim();
                        if (!strValue.Equals(""))
                        {
                            e.Row.Cells[iCellIndex].ToolTip = strValue.Replace("|", "\r\n");
                        }
                    }
                }
                catch { }
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySql();
            // Selection is cleared before paging so it does not carry over to a row on the new
            // page.
            grdGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        #region --数据库相关操作
        /// <summary>
        /// The nulls in price columns become 0.0 and in text columns a single space. The BJCLID
        /// value is placed in entity.Param, not in the returned string, so the text only works
        /// together with that entity's parameters.
        /// </summary>
        private string GetQuerySql()
        {
            string sBJCLID = PageParam.GetRTrimString("BJCLID");
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("select XLXSCLHQ_YXQS as HIS_YXQS,  XLXSCLHQ_YXQZ as HIS_YXQZ,");
            sql.AppendLine("isnull(XLXSCLHQ_WSJGF,0.0) as HIS_WSJGF,isnull(XLXSCLHQ_WSCGJG,0.0) as HIS_WSCGJG, isnull(XLXSCLHQ_WSJG,0.0) as HIS_WSJG,isnull(XLXSCLHQ_HSJGF,0.0) as HIS_HSJGF,isnull(XLXSCLHQ_HSCGJG,0.0) as HIS_HSCGJG,isnull(XLXSCLHQ_HSJG,0.0) as HIS_HSJG,");
            sql.AppendLine("isnull(XLXSCLHQ_BZ, ' ') as HIS_BZ, isnull(XLXSCLHQ_WHR, ' ') as HIS_WHR,XLXSCLHQ_WHRID, XLXSCLHQ_WHSJ as HIS_WHSJ");
            sql.AppendLine("from XLXSCLHQ");
            sql.AppendLine("where XLXSCLHQ_BJCLID =:pXLXSCLHQ_BJCLID and  XLXSCLHQ_JGBID ='ZZZZZZZZ'");
            sql.AppendLine("order by XLXSCLHQ_YXQS desc");
            entity.Param.Add("pXLXSCLHQ_BJCLID", sBJCLID);
            return sql.ToString();
        }
        #endregion
    }
}
