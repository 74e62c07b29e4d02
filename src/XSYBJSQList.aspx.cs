/*
 * Lists sales quotes in a grid, filtered by workflow state and query fields, and handles deleting,
 * attachments and workflow actions for the selected row. On the first load, Page_Load reads the
 * column settings in XLXSBJKZXXSZ into static fields and then runs the standard query. Each query
 * path calls InitEntityByCondition and then GetQuerySql, which makes the configured extra columns
 * visible and builds the SQL and its parameters. When rows bind, moduleGV_RowDataBound uses the
 * static settings to blank extra-column cells that do not apply to a row, and GetZFSelected turns
 * stored codes into display text. Handlers for delete, attach and workflow all read the key of the
 * grid's SelectedIndex row, so a row must be selected first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid list page; the base class drives paging, delete, attach and workflow events, and
    /// this class supplies the SQL and per-row handling.
    /// </summary>
    public class XSYBJSQList : SingleGridBase
    {
        /// <summary>
        /// Entity bound to the grid; GetQuerySql adds its query parameters to entity.Param, and
        /// GridDataBind uses it to fill ContentGrid.
        /// </summary>
        private SalesQuote entity = new SalesQuote();
        /// <summary>
        /// Holds the query-form values (SW, WFAWAITER, STATE, KH, XM and others) that GetQuerySql
        /// reads through FieldByName.
        /// </summary>
        private XSYBJSQ_M queryentity = new XSYBJSQ_M();
        // 辅助信息设置项记录
        public static Dictionary<string, string> dicFJXXXSBZ = new Dictionary<string, string>();   // 辅助信息显示标识（按对应字段）
        /// <summary>
        /// These fields are static, so every page instance in the process reads the same values;
        /// they are replaced only on a first (non-postback) load.
        /// </summary>
        public static Dictionary<string, string> dicFJXXSYBJFL = new Dictionary<string, string>(); // 辅助信息适用报价分类（按对应字段）
        /// <summary>
        /// Comma-terminated list of field codes whose values are resolved through an enum SQL, e.g.
        /// "KZZF02,KZZF05,"; moduleGV_RowDataBound tests it with Contains.
        /// </summary>
        public static string sFJXXSZ = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id and name are set before InitPage so the base class can use them while it
            // initialises.
            UMID = 100860061;
            UMName = "销售员报价申请";

            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;

            PageHeight = 500;
            PageWidth = 700;
            // Detail and query pages that the base class opens from the grid, at the PageHeight by
            // PageWidth size set above.
            sURLTarget = "XSYBJSQInfo.aspx";
            sQueryURLTarget = "XSYBJSQQuery.aspx";

            // 界面GridView关键字段
            DataKeyNames = new string[] {
        	    "XLXSBJD_BJDID",
        	    "XLXSBJD_BJFLID",
        	    "XLXSBJD_XMMC",
        	    "XLXSBJD_BJRQ",
        	    "XLXSBJD_ZJE",
        	    "XLXSBJD_WFID",
        	    "XLXSBJD_WFINST"};
            Master.EnableAttachBtn = true;

            // 第一次进入
            if (!IsPostBack)
            {
                // On first entry the query mode SW defaults to "W", which GetQuerySql turns into
                // the workflow-agent filter for the current user.
                CurQueryEntity.FieldByName("SW").Value = "W";
            }
            
            // Runs after CurEntity, CurQueryEntity, ModuleGV and DataKeyNames are assigned, since
            // the base setup reads them.
            InitPage();

            if (!IsPostBack)
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);

                // The settings are collected into new local collections and assigned to the static
                // fields only once all three queries have finished.
                string sFJXXSZNew = "";
                Dictionary<string, string> dicXSBZNew = new Dictionary<string, string>();
                Dictionary<string, string> dicSYBJFLNew = new Dictionary<string, string>();

                // 获取带枚举SQL的辅助信息设置
                sql.Clear();
                sql.Add("select XLXSBJKZXXSZ_MJSQL, XLXSBJKZXXSZ_SRFS,XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ ");
                sql.Add("where 1=1 ");
                // Keeps only rows whose enum SQL is not blank, whose input mode is not 'A', and
                // whose list-display flag is 'Y'.
                sql.Add("  and  rtrim(convert(varchar(4000),isnull(XLXSBJKZXXSZ_MJSQL ,' ')))||' ' <> ' ' and  isnull(XLXSBJKZXXSZ_SRFS,' ') <> 'A' ");
                sql.Add("  and isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y'");

                DataSet ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Each matching field code is appended with a trailing comma, so two rows
                        // KZZF02 and KZZF05 give "KZZF02,KZZF05,".
                        sFJXXSZNew += ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim() + ",";
                    }
                }

                // 获取辅助信息显示标识
                sql.Clear();
                sql.Add(" select XLXSBJKZXXSZ_XSBZ,XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ ");
                sql.Add(" where 1=1 ");
                sql.Add(" and isnull(XLXSBJKZXXSZ_XSBZ,' ') <> ' '");
                sql.Add(" and isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y'");

                ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string sXSBZ = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_XSBZ"].ToString().Trim();
                        string sDYZD = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();

                        // If several settings rows share a field code, the first one read wins and
                        // later ones are ignored.
                        if (!dicXSBZNew.ContainsKey(sDYZD))
                            dicXSBZNew.Add(sDYZD, sXSBZ);
                    }
                }

                // 获取辅助信息适用报价分类
                sql.Clear();
                sql.Add(" select XLXSBJKZXXSZ_SYBJFLID,XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ ");
                sql.Add(" where 1=1 ");
                sql.Add(" and isnull(XLXSBJKZXXSZ_SYBJFLID,' ') <> ' '");
                sql.Add(" and isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y'");

                ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string sBJFL = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                        string sDYZD = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();

                        if (!dicSYBJFLNew.ContainsKey(sDYZD))
                            dicSYBJFLNew.Add(sDYZD, sBJFL);
                    }
                }

                // The swap happens here, so readers of the static fields see either the old
                // settings or the complete new ones.
                sFJXXSZ = sFJXXSZNew;
                dicFJXXXSBZ = dicXSBZNew;
                dicFJXXSYBJFL = dicSYBJFLNew;

                // Fills the grid on first load using the default SW value set above.
                Master_OnStandardQuery(null, null);

            }

        }
        /// <summary>
        /// Hides Page.Master with a typed version so members such as EnableAttachBtn can be reached
        /// without a cast.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)((Page)this).Master;
            }
        }
        protected gtGridView ContentGrid;

        #region 数据库相关方法 添加修改删除
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // Reads the quote id from the data keys of the selected row; this assumes a row is
            // selected.
            string sID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select top 1 XLXSBJYLZD_BJDID from XLXSBJYLZD where XLXSBJYLZD_BJDID = :pBJDID");
            sql.ParamByName("pBJDID").Value = sID;
            // A row in XLXSBJYLZD or BJD for this quote blocks the delete, and returning false
            // stops the base delete.
            if (db.OpenDataSet(sql).Tables[0].Rows.Count > 0)
            {
                ShowMessage("已申请材料用量制定，不允许删除！");
                return false;
            }
            sql.Clear();
            sql.Add("select 1 from BJD where BJD_BJDID = :pBJDID");
            sql.ParamByName("pBJDID").Value = sID;
            if (db.OpenDataSet(sql).Tables[0].Rows.Count > 0)
            {
                ShowMessage("报价单已反馈，不允许删除！");
                return false;
            }

            // 更新填报标志
            XLBJDUtils.UpdateTJBZ(sID, "Delete");

            // 后续执行删除操作
            CurEntity.Param.Add("XLXSBJD_BJDID", sID);
            // The quote id is added as the key parameter before the base class runs the delete.
            return base.Master_BeforeDeleteAction(sender, e);
        }
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The base delete runs first; the related data for the quote is then removed through
            // the same db.
            base.AfterDelete(db, ref ActionIsDone);

            // 删除该报价单相应内容
            SqlBuilder sql = new SqlBuilder(db);
            // The id is read from SelectedIndex again, which still points at the deleted row
            // because the selection is cleared only in Master_AfterDeleteAction.
            XLBJDUtils.AfterDeleteBJD(db, sql, ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
        }
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
            // Rebuilds the query and rebinds so the deleted row disappears, then clears the
            // selection, which pointed at that row.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
            ContentGrid.SelectedIndex = -1;

            return true;
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The entity is initialised before the base query handler and GetQuerySql run, so the
            // parameters added by GetQuerySql go onto the initialised entity.
            InitEntityByCondition();
            base.Master_OnStandardQuery(sender, e);
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
        }
        #endregion

        #region GridView相关方法
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The query SQL is rebuilt before the base class changes page and rebinds; the
            // selection is cleared because a row index has no meaning on another page.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The raw text of the first cell is captured before the next line replaces it with
                // a display name, because the applicability checks below compare against the raw
                // value.
                string sXSBMID = e.Row.Cells[0].Text.Trim();
                string sBJFLID = ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_BJFLID"].ToString().Trim();

                e.Row.Cells[0].Text = _curWorkFlow.GetWPName("XLXSBJ_BJD", e.Row.Cells[0].Text.Trim());
                // The fourth-last and third-last cells hold user ids, which are replaced by user
                // names; this depends on the column order of the grid.
                e.Row.Cells[(e.Row.Cells.Count - 3)].Text = _curWorkFlow.UserInfo.GetUserNames(e.Row.Cells[(e.Row.Cells.Count - 3)].Text.Trim());
                e.Row.Cells[(e.Row.Cells.Count - 4)].Text = _curWorkFlow.UserInfo.GetUserNames(e.Row.Cells[(e.Row.Cells.Count - 4)].Text.Trim());

                // 将不适用的辅助信息清除
                int iKZSZStart = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("KZSZ01"));
                // j runs from 1 to 4, so the codes KZSZ01 to KZSZ04 are checked. Their cells are
                // taken to be next to each other from the KZSZ01 column onward.
                for (int j = 1; j < 5; j++)
                {
                    string dm = "KZSZ" + j.ToString().PadLeft(2, '0');

                    if (dicFJXXXSBZ.ContainsKey(dm))
                    {
                        string sXSBZ = "," + dicFJXXXSBZ[dm] + ",";
                        // Wrapping both sides in commas makes this an exact token match. With the
                        // setting "A1,B2", the text ",A1,B2," contains ",B2," but not ",B,".
                        if (!sXSBZ.Contains("," + sXSBMID + ","))
                        {
                            e.Row.Cells[iKZSZStart + j - 1].Text = "";
                        }
                    }
                    if (dicFJXXSYBJFL.ContainsKey(dm))
                    {
                        string sBJFL = "," + dicFJXXSYBJFL[dm] + ",";
                        // A cell is also blanked when the row's quote category is not listed for
                        // this field, so the cell stays filled only when both checks, where
                        // configured, pass.
                        if (!sBJFL.Contains("," + sBJFLID + ","))
                        {
                            e.Row.Cells[iKZSZStart + j - 1].Text = "";
                        }
                    }
                }

                // 将不适用的辅助信息清除
                int iKZZFStart = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("KZZF01"));
                // Ten KZZF codes, KZZF01 to KZZF10, are handled; the two-digit padding keeps
                // "KZZF01" from matching inside "KZZF10".
                for (int j = 1; j < 11; j++)
                {
                    string dm = "KZZF" + j.ToString().PadLeft(2, '0');

                    // Only fields with an enum SQL are converted from stored codes to display
                    // text, and this happens before the applicability checks, which can still
                    // blank the result.
                    if (sFJXXSZ.Contains(dm))
                        e.Row.Cells[iKZZFStart + j - 1].Text = GetZFSelected(dm, e.Row.Cells[iKZZFStart + j - 1].Text.Trim());

                    if (dicFJXXXSBZ.ContainsKey(dm))
                    {
                        string sXSBZ = "," + dicFJXXXSBZ[dm] + ",";
                        if (!sXSBZ.Contains("," + sXSBMID + ","))
                        {
                            e.Row.Cells[iKZZFStart + j - 1].Text = "";
                        }
                    }
                    if (dicFJXXSYBJFL.ContainsKey(dm))
                    {
                        string sBJFL = "," + dicFJXXSYBJFL[dm] + ",";
                        if (!sBJFL.Contains("," + sBJFLID + ","))
                        {
                            e.Row.Cells[iKZZFStart + j - 1].Text = "";
                        }
                    }
                }

                // 将不适用的辅助信息清除
                int iKZRQStart = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("KZRQ01"));
                // Same applicability checks for the KZRQ01 to KZRQ04 cells.
                for (int j = 1; j < 5; j++)
                {
                    string dm = "KZRQ" + j.ToString().PadLeft(2, '0');

                    if (dicFJXXXSBZ.ContainsKey(dm))
                    {
                        string sXSBZ = "," + dicFJXXXSBZ[dm] + ",";
                        if (!sXSBZ.Contains("," + sXSBMID + ","))
                        {
                            e.Row.Cells[iKZRQStart + j - 1].Text = "";
                        }
                    }
                    if (dicFJXXSYBJFL.ContainsKey(dm))
                    {
                        string sBJFL = "," + dicFJXXSYBJFL[dm] + ",";
                        if (!sBJFL.Contains("," + sBJFLID + ","))
                        {
                            e.Row.Cells[iKZRQStart + j - 1].Text = "";
                        }
                    }
                }

                // 将不适用的辅助信息清除
                int iKZWBStart = ContentGrid.Columns.IndexOf(ContentGrid.FindColumnByFieldName("KZWB01"));
                // Same applicability checks for the KZWB01 to KZWB04 cells.
                for (int j = 1; j < 5; j++)
                {
                    string dm = "KZWB" + j.ToString().PadLeft(2, '0');

                    if (dicFJXXXSBZ.ContainsKey(dm))
                    {
                        string sXSBZ = "," + dicFJXXXSBZ[dm] + ",";
                        if (!sXSBZ.Contains("," + sXSBMID + ","))
                        {
                            e.Row.Cells[iKZWBStart + j - 1].Text = "";
                        }
                    }
                    if (dicFJXXSYBJFL.ContainsKey(dm))
                    {
                        string sBJFL = "," + dicFJXXSYBJFL[dm] + ",";
                        if (!sBJFL.Contains("," + sBJFLID + ","))
                        {
                            e.Row.Cells[iKZWBStart + j - 1].Text = "";
                        }
                    }
                }

                // Workflow id, instance and quote id of this row are put into the link parameters
                // for each data row before the base handler runs.
                LinkPageParam.AddString("WFID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WFID"].ToString().Trim());
                LinkPageParam.AddString("WFINST", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WFINST"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJD_BJDID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_BJDID"].ToString().Trim());
            }
            // The base handler runs for every row type, after the data-row changes above.
            base.moduleGV_RowDataBound(sender, e);
        }
        #endregion

        #region 附件相关
        protected override void BeforeAttach()
        {
            // The attachment update condition is built from the quote id of the selected row.
            attDoc.WorkTableName = "XLXSBJD";
            attDoc.UpdCondition = string.Format(" XLXSBJD_BJDID='{0}'",
                 ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
            
            // A filter is applied only when the helper returns a non-empty string.
            string sFilter=XLBJDUtils.GetAttDocFilter();
            if (!sFilter.Equals(""))
            {
                attDoc.Filter = sFilter;
            }
            base.BeforeAttach();
        }
        #endregion

        #region 流程相关
        protected override void Master_wfAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone)
        {
            // 动作执行后事件（调用基类事件）
            base.Master_wfAfterActionEvent(Sender, Action, ActionIsDone);
            // Nothing further happens unless the workflow action actually completed.
            if (!ActionIsDone) return;

            SqlBuilder sql = new SqlBuilder(Sender.dbe);
            sql.Clear();
            sql.Add(" update XLXSBJD");
            sql.Add(" set XLXSBJD_WFID = :XLXSBJD_WFID, ");
            sql.Add("     XLXSBJD_WPID = :XLXSBJD_WPID, ");
            sql.Add("     XLXSBJD_WFAWAITER = :XLXSBJD_WFAWAITER, ");
            sql.Add("     XLXSBJD_WFHANDLER = :XLXSBJD_WFHANDLER, ");
            sql.Add("     XLXSBJD_WFINST = :XLXSBJD_WFINST, ");
            sql.Add("     XLXSBJD_ACTNAME = :XLXSBJD_ACTNAME ");
            // 数据唯一记录条件
            sql.Add(" where XLXSBJD_BJDID = :XLXSBJD_BJDID ");
            sql.ParamByName("XLXSBJD_WFID").Value = Sender.WFID;
            sql.ParamByName("XLXSBJD_WFINST").Value = Sender.WFInst;
            sql.ParamByName("XLXSBJD_WPID").Value = Sender.WPID;
            sql.ParamByName("XLXSBJD_WFAWAITER").Value = Sender.Awaiter;
            sql.ParamByName("XLXSBJD_WFHANDLER").Value = Sender.Handler;
            sql.ParamByName("XLXSBJD_ACTNAME").Value = Sender.GetWFActionName(Action);
            // 数据唯一记录条件
            sql.ParamByName("XLXSBJD_BJDID").Value = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
            // Copies the workflow's current state, handlers and action name onto the selected
            // quote row, using the workflow's own database connection.
            Sender.dbe.ExecSQL(sql);

            // These key values are read but not passed on below; only the quote id is used.
            string sBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
            string sBJFLID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJFLID"].ToString().Trim();
            string sXMMC = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_XMMC"].ToString().Trim();
            string sBJRQ = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJRQ"].ToString().Trim();
            string sZJE = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_ZJE"].ToString().Trim();
            // 流程到达报价审批后，自动产生报价评审
            string sWPID = TWorkflow.Utils.WFGetBZSWID(Sender.WFID, Sender.WPID);
            // The step id used here comes from WFGetBZSWID for the current point, not from the raw
            // WPID that the check at the end uses.
            if (sWPID == "ZZZZ")
            {
                string sBJPSDID = "";
                Boolean IsNeedBJPS = false;
                // InsBJPS sets sBJPSDID and IsNeedBJPS through ref parameters; dispatch happens
                // only when it reports that a review is needed.
                XLBJD_BDOBill.InsBJPS(sql, Sender.dbe, Sender, Action, sBJDID, tSession, "100860061", ref sBJPSDID, ref IsNeedBJPS);

                if (IsNeedBJPS)
                {
                    XLBJD_BDOBill.DispatchtoZZZZ(sBJPSDID, tSession);
                }
            }

            // When the raw current point is "ZZZZ", the quote completion is updated for the
            // selected row.
            if (Sender.WPID.Equals("ZZZZ"))
                XLBJDUtils.UpdateQuoteCompletion(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
        }
        #endregion

        #region 其他方法
        // 获取当前正确的值
        private string GetZFSelected(String sZDM, String sValue)
        {
            // If the field has no enum SQL setting, the stored value is returned unchanged.
            string sResult = sValue;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            // 获取该辅助信息的枚举SQL及输入方式
            sql.Clear();
            sql.Add("select XLXSBJKZXXSZ_MJSQL, XLXSBJKZXXSZ_SRFS from XLXSBJKZXXSZ ");
            sql.Add("where XLXSBJKZXXSZ_DYZD = :pDYZD ");
            sql.Add("  and  rtrim(convert(varchar(4000),isnull(XLXSBJKZXXSZ_MJSQL ,' ')))||' ' <> ' ' and  isnull(XLXSBJKZXXSZ_SRFS,' ') <> 'A' ");
            sql.ParamByName("pDYZD").Value = sZDM.Trim();
            DataSet ds = db.OpenDataSet(sql);
            // Uses the first settings row: column 0 is the enum SQL and column 1 the input mode;
            // the enum query is expected to return code in column 0 and name in column 1.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Wrapped in commas for the same exact-token matching as in moduleGV_RowDataBound.
                sValue = "," + sValue + ",";

                sResult = "";
                String sql1 = ds.Tables[0].Rows[0][0].ToString().Trim();
                String cslb = ds.Tables[0].Rows[0][1].ToString().Trim(); ;

                sql.Clear();
                sql.Add(sql1);
                DataSet ds1 = db.OpenDataSet(sql);
                // Mode "B" returns only the first matching row as "code|name". With the value
                // "01,03" and rows (01,Red),(02,Green),(03,Blue), the result is "01|Red".
                if (cslb.Trim().Equals("B"))
                {
                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                    {
                        if (sValue.Trim().Contains("," + ds1.Tables[0].Rows[i][0].ToString().Trim() + ","))
                        {
                            sResult += ds1.Tables[0].Rows[i][0].ToString().Trim() + "|" + ds1.Tables[0].Rows[i][1].ToString().Trim();
                            break;
                        }
                    }
                }
                else
                {
                    // Any other mode collects the names of all matching rows, so the same example
                    // gives "Red,Blue," and then "Red,Blue" after the trim.
                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                    {
                        if (sValue.Trim().Contains("," + ds1.Tables[0].Rows[i][0].ToString().Trim() + ","))
                        {
                            sResult += ds1.Tables[0].Rows[i][1].ToString().Trim() + ",";
                        }
                    }
                }

                // Removes the trailing comma; if nothing matched, the result is an empty string
                // rather than the original value.
                sResult = sResult.TrimEnd(',');

            }

            return sResult;
        }
        private void SetFJXX()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            // 显示设置为列表显示的辅助信息列
            sql.Clear();
            // Rows are read in XLXSBJKZXXSZ_BH order; each field set for list display gets its
            // grid column shown and its header set from the configured name.
            sql.Add("select XLXSBJKZXXSZ_MC, XLXSBJKZXXSZ_DYZD from XLXSBJKZXXSZ where isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y' order by XLXSBJKZXXSZ_BH");
            DataSet dsDYXX = db.OpenDataSet(sql);
            for (int i = 0; i <= dsDYXX.Tables[0].Rows.Count - 1; i++)
            {
                ContentGrid.FindColumnByFieldName(dsDYXX.Tables[0].Rows[i][1].ToString().Trim()).Visible = true;
                ContentGrid.FindColumnByFieldName(dsDYXX.Tables[0].Rows[i][1].ToString().Trim()).HeaderText = dsDYXX.Tables[0].Rows[i][0].ToString().Trim();
            }
        }
        private string GetQuerySql()
        {
            // Column visibility is refreshed on every query, before the SQL is built.
            SetFJXX();
            
            // Left joins keep quotes that have no extra-info, company, category or department row;
            // the BJFL, XSDW and BJGSBM columns show "id|name", or a blank when the joined id is
            // blank.
            string sql = " select XLXSBJD_BJDID,XLXSBJD_BJFLID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ,XLXSBJD_SYDWID,XLXSBJD_XSBMID,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_CZJSXY,XLXSBJD_TXY,XLXSBJD_ZJE, case when isnull(XLXSBJFL_BJFLID,' ')=' ' then ' ' else rtrim(XLXSBJD_BJFLID)|| '|' ||XLXSBJFL_BJFLMC end as BJFL, case when isnull(XLXSBJD_SYDWID,' ') = ' ' then ' ' else rtrim(XLXSBJD_SYDWID)|| '|' || GS_GSMC end as XSDW, case when isnull(XLXSBJD_XSBMID,' ') = ' ' then ' ' else rtrim(XLXSBJD_XSBMID)||'|'||BM_MC end as BJGSBM,  XLXSBJKZXX_KZSZ01 as KZSZ01, XLXSBJKZXX_KZSZ02 as KZSZ02, XLXSBJKZXX_KZSZ03 as KZSZ03, XLXSBJKZXX_KZSZ04 as KZSZ04, XLXSBJKZXX_KZSZ05 as KZSZ05,  XLXSBJKZXX_KZZF01 as KZZF01, XLXSBJKZXX_KZZF02 as KZZF02, XLXSBJKZXX_KZZF03 as KZZF03, XLXSBJKZXX_KZZF04 as KZZF04, XLXSBJKZXX_KZZF05 as KZZF05,  XLXSBJKZXX_KZZF06 as KZZF06, XLXSBJKZXX_KZZF07 as KZZF07, XLXSBJKZXX_KZZF08 as KZZF08, XLXSBJKZXX_KZZF09 as KZZF09, XLXSBJKZXX_KZZF10 as KZZF10,  XLXSBJKZXX_KZRQ01 as KZRQ01, XLXSBJKZXX_KZRQ02 as KZRQ02, XLXSBJKZXX_KZRQ03 as KZRQ03, XLXSBJKZXX_KZRQ04 as KZRQ04, XLXSBJKZXX_KZRQ05 as KZRQ05,  XLXSBJKZXX_KZWB01 as KZWB01, XLXSBJKZXX_KZWB02 as KZWB02, XLXSBJKZXX_KZWB03 as KZWB03, XLXSBJKZXX_KZWB04 as KZWB04, XLXSBJKZXX_KZWB05 as KZWB05,  XLXSBJD_DOCGRPID,XLXSBJD_FJS,XLXSBJD_WHR, XLXSBJD_WHRID, XLXSBJD_WHSJ, XLXSBJD_WFID, XLXSBJD_WFINST, XLXSBJD_WPID, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER, XLXSBJD_ACTNAME  from XLXSBJD  left join XLXSBJKZXX on XLXSBJKZXX_BJDID = XLXSBJD_BJDID  left join GS on GS_SYDWID=XLXSBJD_SYDWID left join XLXSBJFL on XLXSBJD_BJFLID=XLXSBJFL_BJFLID left join BM on BM_BMID=XLXSBJD_XSBMID where  1=1 ";
            // SW selects the scope: "W" adds the workflow-agent condition for the current user,
            // "H" adds the handler match, and "A" or any other value adds no workflow filter.
            switch (CurQueryEntity.FieldByName("SW").Value.Trim())
            {
                case "W":
                    sql += "\r\n and " + _curWorkFlow.GetWhereAgent("XLXSBJ_BJD", tSession.UserId, "XLXSBJD_WFAWAITER", "XLXSBJD_WFID", "XLXSBJD_WPID");
                    break;
                case "H":
                    sql += "\r\n and XLXSBJD_WFHANDLER LIKE :XLXSBJD_WFHANDLER ";
                    // The handler column is searched for the user id wrapped in commas, e.g.
                    // "%,u01,%", so a user id that only appears inside another id does not match.
                    entity.Param.Add("XLXSBJD_WFHANDLER", "%," + tSession.UserId + ",%");
                    break;
                case "A":
                    break;
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WFAWAITER").Value.Trim()))
            {
                sql += " \r\n and XLXSBJD_WFAWAITER like :pWFAWITER  ";
                // The awaiter filter uses the same comma-wrapped pattern as the handler filter.
                entity.Param.Add("pWFAWITER", string.Format("%,{0},%", CurQueryEntity.FieldByName("WFAWAITER").Value.Trim()));
            }
            
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("STATE").Value.Trim()))
            {
                sql += "\r\n and " + CMISproDataBase.GetWhereEqual("XLXSBJD_WPID", CurQueryEntity.FieldByName("STATE").Value.Trim());
            }

            if (!CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
            {
                sql += "\r\n and (XLXSBJD_KH like :pKH) ";
                entity.Param.Add("pKH", "%" + CurQueryEntity.FieldByName("KH").Value.Trim() + "%");
            }

            if (!CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
            {
                sql += "\r\n and (XLXSBJD_XMMC like :pXM) ";
                entity.Param.Add("pXM", "%" + CurQueryEntity.FieldByName("XM").Value.Trim() + "%");
            }

            if (!CurQueryEntity.FieldByName("TXY").Value.Trim().Equals(""))
            {
                sql += "\r\n and (XLXSBJD_TXY = :pTXY) ";
                entity.Param.Add("pTXY", CurQueryEntity.FieldByName("TXY").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("XSBM").Value.Trim().Equals(""))
            {
                sql += "\r\n and " + CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", CurQueryEntity.FieldByName("XSBM").Value.Trim());
            }

            if (!CurQueryEntity.FieldByName("BJDID").Value.Trim().Equals(""))
            {
                sql += "\r\n and XLXSBJD_BJDID like :pBJDID ";
                entity.Param.Add("pBJDID", "%" + CurQueryEntity.FieldByName("BJDID").Value.Trim() + "%");
            }

            if (!CurQueryEntity.FieldByName("BJBZ").Value.Trim().Equals(""))
            {
                sql += "\r\n and XLXSBJD_BZ like :pBJBZ ";
                entity.Param.Add("pBJBZ", "%" + CurQueryEntity.FieldByName("BJBZ").Value.Trim() + "%");
            }

            // Option restrictions on quote category, company and department also keep rows where
            // that column is blank, through the "or isnull(...)" branch.
            if (!string.IsNullOrEmpty(GetOption("BJU012").Trim()))
            {
                sql += " and (" + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", GetOption("BJU012").Trim());
                sql += "      or isnull(XLXSBJD_BJFLID, ' ') = ' ')";
            }

            if (!string.IsNullOrEmpty(GetOption("KZZXU003").Trim()))
            {
                sql += " and (" + CMISproDataBase.GetWhereEqual("XLXSBJD_SYDWID", GetOption("KZZXU003").Trim());
                sql += "      or isnull(XLXSBJD_SYDWID, ' ') = ' ')";
            }

            if (!string.IsNullOrEmpty(GetOption("HJU006").Trim()))
            {
                sql += " and (" + CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", GetOption("HJU006").Trim());
                sql += "      or isnull(XLXSBJD_XSBMID, ' ') = ' ')";
            }

            // Adds the date-range condition on XLXSBJD_BJRQ from the BJRQS and BJRQZ query fields.
            sql += CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(), CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim());

            // Newest quote dates come first, with ties ordered by quote id.
            sql += " order by XLXSBJD_BJRQ DESC , XLXSBJD_BJDID ";
            return sql;
        }
        #endregion
    }
}
