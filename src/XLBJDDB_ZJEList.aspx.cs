/*
 * Shows one quotation from table XLXSBJD in database DBERP next to a second one, in a read-only
 * grid and in a report. The quotation numbers come from the page parameters CurBJDID and LevBJDID.
 * GetSQLDataSet runs one query per number and appends the second result's rows to the first
 * result's table. The first load and every page change set the entity's own query to one that
 * matches no rows, then bind the grid to that merged DataSet instead. The report reuses the same
 * DataSet under the name CX_XLXSBJD.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;


namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDDB_ZJEList : SingleGridBase
    {
        protected gtGridView ContentGrid;
        public MasterSingleGrid Master { get { return (MasterSingleGrid)((System.Web.UI.Page)this).Master; } }
        QuoteComparisonEntity entity = new QuoteComparisonEntity();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860042;
            this.UMName = "报价单对比分析";

            this.CurMaster = Master;
            this.ModuleGV = ContentGrid;
            this.CurEntity = this.entity;
            this.PageHeight = 600;
            this.PageWidth = 750;
            // Grid rows are keyed by quotation number, so a number returned by both queries gives
            // two rows with the same key.
            this.DataKeyNames = new string[] { "XLXSBJD_BJDID" };   //define tableCur main table.key
            // Turning off every toolbar button leaves the grid for viewing only.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;

            this.InitPage();
            // Returning false on the client cancels the row double-click, which would otherwise
            // start the base page's default action.
            this.ModuleGV.OnClientDblClick = "return false;";
            if (!IsPostBack)
            {

                // Only the first request builds the grid here; postbacks rebind through paging or
                // the base page's events.
                this.Master_OnStandardQuery(null, null);
            }
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.Master_OnStandardQuery(sender, e);
            // The condition 1<>1 matches no rows, so the entity's query adds nothing and the grid
            // shows only the rows from GetSQLDataSet.
            this.entity.EntityTable.QuerySelSql = "select TOP 1 XLXSBJD_BJDID  from XLXSBJD where 1<>1";
            DataSet ds = GetSQLDataSet();

            this.entity.GridDataBind(this.ContentGrid, this.tSession);
            // The row count passed with the table is the merged total, for example 1 current row
            // plus 1 compared row gives 2.
            this.entity.GridDataBind(this.ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);

            this.ContentGrid.DataSource = ds;

        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The empty query is set before the base paging logic runs, so the base never loads
            // its own rows.
            this.entity.EntityTable.QuerySelSql = "select TOP 1 XLXSBJD_BJDID  from XLXSBJD where 1<>1";
            base.moduleGV_PageIndexChanging(sender, e);
            // Clearing the selection stops a highlighted row index from carrying over to a
            // different page.
            this.ContentGrid.SelectedIndex = -1;
            DataSet ds = GetSQLDataSet();

            this.entity.GridDataBind(this.ContentGrid, this.tSession);
            this.entity.GridDataBind(this.ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);

            this.ContentGrid.DataSource = ds;
        }

        protected override void ReportRecordSetAdd()
        {
            DataSet ds = GetSQLDataSet();
            this.AddUserReportDataSet("CX_XLXSBJD", ds);
            base.ReportRecordSetAdd();
        }
        protected override void ReportDataSetAdd()
        {
            // The type codes tell the report which fields are text ("S") and which is numeric
            // ("N"); only the total amount is numeric.
            this.AddUserReportField("CX_XLXSBJD", "XLXSBJD_BJDID", "报价单号", "S");
            this.AddUserReportField("CX_XLXSBJD", "XLXSBJD_KH", "客户", "S");
            this.AddUserReportField("CX_XLXSBJD", "XLXSBJD_ZJE", "报价总金额", "N");
            this.AddUserReportField("CX_XLXSBJD", "XLXSBJD_BZ", "备注", "S");
            base.ReportDataSetAdd();
        }
        private DataSet GetSQLDataSet()
        {
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDatabase);
            string CurBJDID = PageParam.GetRTrimString("CurBJDID");
            string LevBJDID = PageParam.GetRTrimString("LevBJDID");
            tSQL.Clear();
            tSQL.Add(" select XLXSBJD_BJDID,XLXSBJD_KH,XLXSBJD_ZJE,XLXSBJD_BZ  from XLXSBJD ");
            tSQL.Add("       where 1 = 1 ");
            // An empty CurBJDID adds 1<>1, so the first query returns the column layout but no
            // rows.
            if (!(CurBJDID == ""))
            {
                tSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJDID", CurBJDID));
            }
            else
            {
                tSQL.Add("       and 1  <> 1 ");

            }
            DataSet ds1 = tDatabase.OpenDataSet(tSQL);

            tSQL.Clear();
            tSQL.Add(" select XLXSBJD_BJDID,XLXSBJD_KH,XLXSBJD_ZJE,XLXSBJD_BZ  from XLXSBJD ");
            tSQL.Add("       where 1 = 1 ");
            if (!(CurBJDID == ""))
            {
                tSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJDID", LevBJDID));
            }
            else
            {
                tSQL.Add("       and 1  <> 1 ");

            }
            // When several rows match, the newest quotation date comes first, and quotation number
            // breaks ties.
            tSQL.Add("       order by XLXSBJD_BJRQ desc,XLXSBJD_BJDID desc ");
            DataSet ds2 = tDatabase.OpenDataSet(tSQL);
            if (ds2.Tables[0].Rows.Count > 0)
            {


                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {

                    // Creating the row from ds1's table gives it the first result's schema. With
                    // CurBJDID "A" and LevBJDID "B", the grid shows row A followed by the rows for
                    // B.
                    DataRow Dr = ds1.Tables[0].NewRow();
                    Dr["XLXSBJD_BJDID"] = ds2.Tables[0].Rows[i]["XLXSBJD_BJDID"].ToString().Trim();
                    Dr["XLXSBJD_ZJE"] = ds2.Tables[0].Rows[i]["XLXSBJD_ZJE"].ToString().Trim();
                    Dr["XLXSBJD_BZ"] = ds2.Tables[0].Rows[i]["XLXSBJD_BZ"].ToString().Trim();
                    Dr["XLXSBJD_KH"] = ds2.Tables[0].Rows[i]["XLXSBJD_KH"].ToString().Trim();
                    ds1.Tables[0].Rows.Add(Dr);

                }

            }
            return ds1;

        }
    }
}
