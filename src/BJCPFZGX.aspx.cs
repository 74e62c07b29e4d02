/*
 * Lists process-step rows for one quoted product in a read-only grid; the product is chosen by the
 * XLXHID, XLGGID, XLBZID and DYDJID page parameters. Page_Load turns the master's buttons off and,
 * on the first request, runs the standard query. That query, and paging, let the base class run a
 * query that returns no rows, then bind the grid from GetSQLDataSet. GetSQLDataSet does two
 * lookups: it finds one matching template key, then reads the step rows stored under that key. The
 * report hooks rebuild the same data set, btnLRFZF opens a dialog page, and btnAutoClose closes
 * this window when the hidden txtOpen field reads CLOSE.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BraraRia.CableSalesQuote
{
    public class ProductProcessListPage : SingleGridBase
    {
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// Passed to the base page as CurEntity; its EntityTable.QuerySelSql is overwritten before
        /// every base query run in this class.
        /// </summary>
        private MaterialUsageManager entity = new MaterialUsageManager();
        protected Table CustomButton;
        protected gtToolButton btnLRFZF;
        protected gtButton btnAutoClose;
        protected HtmlTableCell tdlblBZKH;
        protected gtLabel lblGG;
        protected gtGridView ContentGrid;
        /// <summary>
        /// Its client ID is passed to the dialog opened by btnLRFZF as the txtOpen parameter, which
        /// gives that page a way to address this field; btnAutoClose_Click reads its value.
        /// </summary>
        protected HiddenField txtOpen;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860122;
            UMName = "报价产品工艺工序";

            this.CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 600;
            PageWidth = 750;
            // Every standard master button is turned off, so rows can only be viewed, paged,
            // reported or sent on to the fee dialog.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;
            InitPage();
            // Set after InitPage; a client handler that returns false cancels the grid's
            // double-click action.
            ModuleGV.OnClientDblClick = "return false;";
            if (!Page.IsPostBack)
            {
                Init();
                // Called with null sender and args so the grid is filled on the first request
                // without the user starting a query.
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            // The condition 1<>1 never holds, so the base query returns no rows; the grid's real
            // rows come from GetSQLDataSet below.
            entity.EntityTable.QuerySelSql = @"select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
            base.Master_OnStandardQuery(sender, e);

            DataSet dSet = GetSQLDataSet();
            // The grid is bound first with the session, then with the first table of dSet and its
            // row count; when no template key matched, that table is the empty result of the first
            // lookup.
            entity.GridDataBind(ContentGrid, tSession);
            entity.GridDataBind(ContentGrid, dSet.Tables[0], dSet.Tables[0].Rows.Count);
            this.ContentGrid.DataSource = dSet;
        }

        protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = @"select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
            // Clears the selection so no row stays highlighted when the new page is shown.
            this.ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);

            DataSet dSet = GetSQLDataSet();
            // The extra column setup runs only when the entity is set to show a record count.
            if (entity.ShowRecordCount)
            {
                base.GetLMTJColumn(ContentGrid);
            }

            entity.GridDataBind(ContentGrid, tSession);
            entity.GridDataBind(ContentGrid, dSet.Tables[0], dSet.Tables[0].Rows.Count);
            this.ContentGrid.DataSource = dSet;
        }

        protected override void ReportRecordSetAdd()
        {
            // Queries the database again rather than reading the grid; the data set is registered
            // under BJCPBZGX, the same name used for the report fields.
            DataSet dSet = GetSQLDataSet();
            AddUserReportDataSet("BJCPBZGX", dSet);
            base.ReportRecordSetAdd();
        }

        protected override void ReportDataSetAdd()
        {
            DataSet dSet = GetSQLDataSet();
            //报表字段
            for (int i = 0; i < this.ContentGrid.Columns.Count; i++)
            {
                // Each grid column must be a BoundField or this cast throws; its trimmed DataField
                // and its header text become one report field of type S.
                string DataField = ((BoundField)this.ContentGrid.Columns[i]).DataField.Trim();
                string HeaderText = this.ContentGrid.Columns[i].HeaderText;
                AddUserReportField("BJCPBZGX", DataField, HeaderText, "S");
            }
            base.ReportDataSetAdd();
        }

        protected void btnLRFZF_Click(object sender, EventArgs e)
        {
            TPageParams tParam = new TPageParams();
            tParam.UrlPath = "BJCPFZGX_SZFZFInfo.aspx";
            tParam.Title = @"设置辐照费";
            tParam.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
            tParam.AddString("BJFLID", PageParam.GetRTrimString("BJFLID"));
            tParam.AddString("XLXHID", PageParam.GetRTrimString("XLXHID"));
            tParam.AddString("XLGGID", PageParam.GetRTrimString("XLGGID"));
            tParam.AddString("XLBZID", PageParam.GetRTrimString("XLBZID"));
            tParam.AddString("DYDJID", PageParam.GetRTrimString("DYDJID"));
            tParam.AddString("txtOpen", txtOpen.ClientID);
            OpenDialogClickBtn(tParam, this.btnAutoClose.ClientID);
        }

        protected void btnAutoClose_Click(object sender, EventArgs e)
        {
            // Any other trimmed value leaves the window open.
            if (txtOpen.Value.Trim().Equals("CLOSE"))
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Returns the step rows for the product named by the page parameters. When no template key
        /// matches, the result is the empty first lookup, so callers always get Tables[0], possibly
        /// with zero rows.
        /// </summary>
        private DataSet GetSQLDataSet()
        {
            string XLXHID = PageParam.GetRTrimString("XLXHID");
            // Asterisks become ×, so a value such as 3*2.5 is compared as 3×2.5 against
            // XLXHJGCZBNR_XLGGID.
            string XLGGID = PageParam.GetRTrimString("XLGGID").Replace("*", "×");
            string XLBZID = PageParam.GetRTrimString("XLBZID");
            string DYDJID = PageParam.GetRTrimString("DYDJID");
            // These keys stay empty unless the first lookup returns a row.
            string JGCZBID = "";
            string JGCZBBBID = "";
            string JGCZBXH = "";
            string DRHH = "";

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder commandSQL = new SqlBuilder(DBERP);
            DataSet queryDS = new DataSet();

            commandSQL.Clear();
            // Takes at most one key row matching all four parameters; with no order by, which row
            // wins among several matches is not fixed.
            commandSQL.Add(@"select top 1 XLXHJGCZBNR_JGCZBID,XLXHJGCZBNR_JGCZBBBID,XLXHJGCZBNR_JGCZBXH,XLXHJGCZBNR_DRHH from XLXHJGCZBNR 
                      left join XLXHJGCZBML on  XLXHJGCZBML_JGCZBID=XLXHJGCZBNR_JGCZBID and XLXHJGCZBML_JGCZBXH=XLXHJGCZBNR_JGCZBXH
                      where  XLXHJGCZBML_XLXHID=:pBJDXHID  and XLXHJGCZBNR_XLGGID=:pBJDXLGGID
                      and XLXHJGCZBML_XLBZID=:pBJDBZID and XLXHJGCZBML_DYDJID=:pBJDDYDJID  ");

            commandSQL.ParamByName("pBJDXHID").Value = XLXHID;
            commandSQL.ParamByName("pBJDXLGGID").Value = XLGGID;
            commandSQL.ParamByName("pBJDBZID").Value = XLBZID;
            commandSQL.ParamByName("pBJDDYDJID").Value = DYDJID;
            queryDS = DBERP.OpenDataSet(commandSQL);

            // Only a found key triggers the second query, and queryDS is replaced, so the key row
            // itself is never returned.
            if (queryDS.Tables[0].Rows.Count > 0)
            {
                JGCZBID = queryDS.Tables[0].Rows[0]["XLXHJGCZBNR_JGCZBID"].ToString().Trim();
                JGCZBBBID = queryDS.Tables[0].Rows[0]["XLXHJGCZBNR_JGCZBBBID"].ToString().Trim();
                JGCZBXH = queryDS.Tables[0].Rows[0]["XLXHJGCZBNR_JGCZBXH"].ToString().Trim();
                DRHH = queryDS.Tables[0].Rows[0]["XLXHJGCZBNR_DRHH"].ToString().Trim();

                commandSQL.Clear();
                // Distinct XLXHGGGXB rows under the key, ordered by JSXH. BZGXID comes back as the
                // trimmed ID, a bar, then BZGX_MC. A material ID gets its kind as a prefix: kind
                // JYCL with ID A01 gives JYCL_A01, while DTCL, DTCP and JQCL all take DTCL_; a
                // blank ID yields one space. XLCLMC comes from nine material tables, only rows
                // whose WLID is blank, with DTCP looked up as DTCL. SFXXFS is N when null.
                commandSQL.Add(@"select distinct XLXHGGGXB_JGCZBID,XLXHGGGXB_JSXH,rtrim(XLXHGGGXB_BZGXID)||'|'||BZGX_MC AS XLXHGGGXB_BZGXID,XLXHGGGXB_XLCPZLID,XLXHGGGXB_XLCLZLID, 
                               XLXHGGGXB_GYFLJSXH,
                                XLXHGGGXB_XXFZH, isnull(XLXHGGGXB_SFXXFS,'N') as XLXHGGGXB_SFXXFS,XLXHGGGXB_ZLJSGS,  
                               case when rtrim(XLXHGGGXB_XLCLID) <> ' '  then 
                                    case when (XLXHGGGXB_XLCLZLID='DTCL') or (XLXHGGGXB_XLCLZLID='DTCP') or (XLXHGGGXB_XLCLZLID='JQCL') then 'DTCL_' + rtrim(XLXHGGGXB_XLCLID)  
                                         when XLXHGGGXB_XLCLZLID='JYCL' then 'JYCL_' + rtrim(XLXHGGGXB_XLCLID)  
                                         when XLXHGGGXB_XLCLZLID='HTCL' then 'HTCL_' + rtrim(XLXHGGGXB_XLCLID)  
                                         when XLXHGGGXB_XLCLZLID='KZCL' then 'KZCL_' + rtrim(XLXHGGGXB_XLCLID)  
                                         when XLXHGGGXB_XLCLZLID='WHCL' then 'WHCL_' + rtrim(XLXHGGGXB_XLCLID)  
                                         when XLXHGGGXB_XLCLZLID='PBCL' then 'PBCL_' + rtrim(XLXHGGGXB_XLCLID)  
                                         when XLXHGGGXB_XLCLZLID='TCCL' then 'TCCL_' + rtrim(XLXHGGGXB_XLCLID)  
                                         when XLXHGGGXB_XLCLZLID='RBCL' then 'RBCL_' + rtrim(XLXHGGGXB_XLCLID)  
                                         when XLXHGGGXB_XLCLZLID='FZCL' then 'FZCL_' + rtrim(XLXHGGGXB_XLCLID)  
                                         else XLXHGGGXB_XLCLID end 
                               else ' ' end as XLXHGGGXB_XLCLID ,XLCLMC,XLXHGGJSJGB_BXWJ
                          from XLXHGGGXB 
                            LEFT JOIN (select 'DTCL' as XLCLZLID,XLDTCLB_DTCLID as XLCLID,XLDTCLB_WLMC as XLCLMC from XLDTCLB where XLDTCLB_WLID=' ' 
                            union all 
                           select 'JYCL' as XLCLZLID,XLJYCLB_JYCLID as XLCLID,XLJYCLB_WLMC as XLCLMC from XLJYCLB where XLJYCLB_WLID=' ' 
                            union all 
                           select 'HTCL' as XLCLZLID,XLHTCLB_HTCLID as XLCLID,XLHTCLB_WLMC as XLCLMC from XLHTCLB where XLHTCLB_WLID=' ' 
                            union all 
                           select 'KZCL' as XLCLZLID,XLKZCLB_KZCLID as XLCLID,XLKZCLB_WLMC as XLCLMC from XLKZCLB where XLKZCLB_WLID=' ' 
                            union all 
                           select 'WHCL' as XLCLZLID,XLWHCLB_WHCLID as XLCLID,XLWHCLB_WLMC as XLCLMC from XLWHCLB where XLWHCLB_WLID=' ' 
                            union all 
                           select 'PBCL' as XLCLZLID,XLPBCLB_PBCLID as XLCLID,XLPBCLB_WLMC as XLCLMC from XLPBCLB where XLPBCLB_WLID=' ' 
                            union all 
                           select 'TCCL' as XLCLZLID,XLTCCLB_TCCLID as XLCLID,XLTCCLB_WLMC as XLCLMC from XLTCCLB where XLTCCLB_WLID=' ' 
                            union all 
                           select 'RBCL' as XLCLZLID,XLRBCLB_RBCLID as XLCLID,XLRBCLB_WLMC as XLCLMC from XLRBCLB where XLRBCLB_WLID=' ' 
                            union all 
                           select 'FZCL' as XLCLZLID,XLFZCLB_FZCLID as XLCLID,XLFZCLB_WLMC as XLCLMC from XLFZCLB where XLFZCLB_WLID=' ' 
                          )CL ON CL.XLCLZLID=case when XLXHGGGXB_XLCLZLID='DTCP' then 'DTCL' else XLXHGGGXB_XLCLZLID end 
                                AND CL.XLCLID=XLXHGGGXB_XLCLID
                            left join BZGX on BZGX_BZGXID=XLXHGGGXB_BZGXID
                          left join XLXHGGJSJGB on XLXHGGJSJGB_JGCZBID=XLXHGGGXB_JGCZBID and XLXHGGJSJGB_JGCZBBBID=XLXHGGGXB_JGCZBBBID
                          and XLXHGGJSJGB_JGCZBXH=XLXHGGGXB_JGCZBXH and XLXHGGJSJGB_DRHH=XLXHGGGXB_DRHH and XLXHGGJSJGB_JSXH=XLXHGGGXB_JSXH
                          where XLXHGGGXB_JGCZBID=:pJGCZBID
                           and XLXHGGGXB_JGCZBBBID=:pJGCZBBBID
                           and XLXHGGGXB_JGCZBXH=:pJGCZBXH
                           and XLXHGGGXB_DRHH=:pDRHH
                         order by XLXHGGGXB_JSXH ");
                // The four key values read from the first row bind the second query.
                commandSQL.ParamByName("pJGCZBID").Value = JGCZBID;
                commandSQL.ParamByName("pJGCZBBBID").Value = JGCZBBBID;
                commandSQL.ParamByName("pJGCZBXH").Value = JGCZBXH;
                commandSQL.ParamByName("pDRHH").Value = DRHH;
                queryDS = DBERP.OpenDataSet(commandSQL);
            }
            return queryDS;
        }

        private void Init()
        {
            // Appends the raw XLGGID, without the * to × replacement used in the lookup, after the
            // label's existing text.
            lblGG.Text += PageParam.GetRTrimString("XLGGID");
        }
    }
}
