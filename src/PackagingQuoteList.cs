/*
 * Shows a read-only grid of the lines of one quotation, giving each line's packaging method,
 * packaging length and a valid price. Page_Load configures the shared grid base and disables its
 * toolbar. On first load it runs the standard query. Querying and paging both replace the base
 * query with one that returns nothing, then bind rows from GetSQLDataSet. The report hooks reuse
 * that dataset under the name BJCPBFSBZCD.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class PackagingQuoteList : SingleGridBase
    {
        protected gtGridView ContentGrid;
        protected HiddenField txtOpen;

        /// <summary>
        /// A single entity instance serves every handler on the page, so the changes they make to
        /// its QuerySelSql persist for the rest of the request.
        /// </summary>
        PackagingQuoteEntity entity = new PackagingQuoteEntity();
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)((Page)this).Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // These module settings are assigned before InitPage() is called further down.
            UMID = 100860124;
            UMName = "报价产品包装方式包装长度";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 600;
            PageWidth = 750;

            // With every standard toolbar button switched off, the page only displays data.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;

            InitPage();
            // Double-clicking a row on the client is cancelled, so it does nothing.
            ModuleGV.OnClientDblClick = "return false;";
            if (!IsPostBack)
            {
                // This runs only on the first request; postbacks reach the data through the query
                // and paging handlers.
                this.Master_OnStandardQuery(null, null);
            }
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The condition 1<>1 is never true, so the base query returns no rows; the rows shown
            // come from GetSQLDataSet.
            entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";

            base.Master_OnStandardQuery(sender, e);
            DataSet ds = GetSQLDataSet();
            entity.GridDataBind(ContentGrid, tSession);
            // Binds once with the session and then with the table and its row count.
            entity.GridDataBind(ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            ContentGrid.DataSource = ds;
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";

            // The selection is cleared so that a row index from the previous page does not stay
            // selected on the new page.
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
            DataSet ds = GetSQLDataSet();
            if (entity.ShowRecordCount)
            {
                this.GetLMTJColumn(ContentGrid);
            }
            entity.GridDataBind(ContentGrid, tSession);
            entity.GridDataBind(ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            ContentGrid.DataSource = ds;
        }
        protected override void ReportRecordSetAdd()
        {
            DataSet ds = GetSQLDataSet();
            AddUserReportDataSet("BJCPBFSBZCD", ds);
            base.ReportRecordSetAdd();
        }
        protected override void ReportDataSetAdd()
        {
            DataSet ds = GetSQLDataSet();
            for (int i = 0; i < ContentGrid.Columns.Count; i++)
            {
                // Every grid column is cast to BoundField, so a column of any other type throws
                // InvalidCastException.
                string fd = ((BoundField)ContentGrid.Columns[i]).DataField.Trim();
                string title = ContentGrid.Columns[i].HeaderText;
                AddUserReportField("BJCPBFSBZCD", fd, title, "S");
            }
            base.ReportDataSetAdd();
        }
        private DataSet GetSQLDataSet()
        {
            // BJDID picks the quotation, and BJDXHList optionally limits which of its line numbers
            // are returned.
            string 报价单id = PageParam.GetRTrimString("BJDID");
            string 报价单行号 = PageParam.GetRTrimString("BJDXHList");
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ssql = new SqlBuilder(db);
            DataSet ds = new DataSet();
            ssql.Clear();
            // For XLBZ, a null or single-blank packaging id is returned as is; otherwise the
            // trimmed id is joined to its type name with '|', so id "A01 " with type name "X"
            // gives "A01|X". Subquery PJ takes, for each category name, the highest price whose
            // validity period contains pDtNow (no end date counts as open-ended), and it is
            // matched to BZFS on trimmed text.
            ssql.Add(@"SELECT XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,
                            CASE WHEN ISNULL(XLXSBJDMX_XLBZID,' ')=' ' THEN XLXSBJDMX_XLBZID ELSE RTRIM(XLXSBJDMX_XLBZID)||'|'||XLBZ_XLBZLXMC END AS XLBZ,
                            XLXSBJDMX_DYDJID,XLXHJGCZBNR_BZFS AS BZFS,XLXHJGCZBNR_DC AS BZCD,PJJG
                        FROM XLXSBJDMX LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID 
                                                        AND XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID AND  XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID 
                        LEFT JOIN XLXHJGCZBNR ON XLXHJGCZBNR_JGCZBID=XLXSCLQD_JGCZBID AND XLXHJGCZBNR_JGCZBBBID=XLXSCLQD_JGCZBBBID 
	                        AND XLXHJGCZBNR_JGCZBXH=XLXSCLQD_JGCZBXH AND XLXHJGCZBNR_DRHH=XLXSCLQD_DRHH
                        LEFT JOIN XLBMYSMX ON XLBMYSMX_YSBM='DC' AND  XLBMYSMX_YSID=XLXHJGCZBNR_DC
                        left join XLBZ ON XLBZ_XLBZID=XLXSBJDMX_XLBZID
                        LEFT JOIN (SELECT XLZPPJFL_PJFLMC,MAX(XLZPPJJG_PJJG) AS PJJG FROM XLZPPJFL
                        LEFT JOIN XLZPPJJG ON XLZPPJJG_PJCZ=XLZPPJFL_PJFLID
		                        WHERE 1=1 and XLZPPJJG_YXQS <= :pDtNow and (XLZPPJJG_YXQZ>=:pDtNow or XLZPPJJG_YXQZ is null) 
		                        GROUP BY XLZPPJFL_PJFLMC) PJ ON RTRIM(XLZPPJFL_PJFLMC)=RTRIM(XLXHJGCZBNR_BZFS)
	                        WHERE XLXSBJDMX_BJDID=:pBJDID ");
            // An empty list adds no line filter, so all lines of the quotation are returned.
            if (!报价单行号.Equals(""))
            {
                ssql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", 报价单行号));
            }
            ssql.Add(" order by XLXSBJDMX_BJDID,XLXSBJDMX_XH ");
            ssql.ParamByName("pBJDID").Value = 报价单id;
            ssql.ParamByName("pDtNow").Value = System.DateTime.Now;
            ds = db.OpenDataSet(ssql);
            return ds;
        }
    }
}
