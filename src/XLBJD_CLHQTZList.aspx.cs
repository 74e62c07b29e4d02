/*
 * Page_Load fills grdCLHQ once, either from the quotation's saved material prices or from the
 * quote-date prices. Master_OnOK writes the grid back and reprices the quotation inside one
 * transaction. The three recalculation calls share that transaction's database and builder, so
 * they see the rows just inserted. CalcAfterBJDHQChange runs first because the two UPDATE methods
 * read the line columns it leaves behind. On success, a client script refreshes the owner page and
 * closes this dialog.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 调整材料行情：报价单的材料行情（XLXSBJDCLHQ；还没有时为报价日的行情）逐行改含税、无税价格，
    /// 确定后写回报价单的材料行情，按它重算明细的成本与报价、禁超比例和报价单合计，关闭时点击报价单的刷新按钮
    /// </summary>
    public partial class XLBJD_CLHQTZList : OperationBase
    {
        protected ScriptManager ScriptManager1;
        protected gtAjaxGridView grdCLHQ;

        public MasterOperation Master
        {
            get { return (MasterOperation)((Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "调整材料行情";
            CurMaster = Master;
            PageHeight = 400;
            PageWidth = 600;
            // The query and report buttons are hidden. The query panel is also hidden on the first
            // request.
            Master.BtnQueryVisible = false;
            Master.BtnReportVisible = false;
            InitPage();
            grdCLHQ.EnabledToolBar = false;
            // The grid is bound only on the first request, so postbacks keep the user's edits.
            if (!IsPostBack)
            {
                Master.PnlQuery.Visible = false;
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(db);
                SQL.Add("select XLXSBJDCLHQ_BJCLID,XLXSBJCL_BJCLMC,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJG from XLXSBJDCLHQ ");
                SQL.Add("  left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJDCLHQ_BJCLID ");
                SQL.Add(" where XLXSBJDCLHQ_BJDID=:pBJDID order by XLXSBJDCLHQ_BJCLID ");
                SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                DataTable dt = db.OpenDataSet(SQL).Tables[0];
                // When there are no saved rows, the quote-date prices are shown instead. Their
                // columns are aliased to the XLXSBJDCLHQ names, so the grid fields still match.
                if (dt.Rows.Count == 0)
                {
                    SQL.Clear();
                    SQL.Add("select a.XLXSBJCL_BJCLID as XLXSBJDCLHQ_BJCLID,b.XLXSBJCL_BJCLMC,a.HSJG as XLXSBJDCLHQ_HSJG,a.WSJG as XLXSBJDCLHQ_WSJG ");
                    SQL.Add("  from (" + XLBJD_CLHQTZ.GetBJRHQSql() + ") a left join XLXSBJCL b on b.XLXSBJCL_BJCLID=a.XLXSBJCL_BJCLID ");
                    SQL.Add(" order by a.XLXSBJCL_BJCLID ");
                    // BJRQ is converted to a date before binding. This one binding serves all
                    // three :pBJRQ uses in the embedded subquery.
                    SQL.ParamByName("pBJRQ").Value = CMISproConvert.StrToDateTime(PageParam.GetRTrimString("BJRQ"));
                    dt = db.OpenDataSet(SQL).Tables[0];
                }
                grdCLHQ.DataSource = dt;
                grdCLHQ.DataBind();
            }
        }

        protected override bool Master_OnOK()
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sErrMsg = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            try
            {
                // Everything up to CommitTrans runs in one transaction, so a failure in any
                // recalculation also undoes the delete and the inserts.
                db.BeginTrans();
                // All saved rows are deleted and then re-inserted from the grid, so the stored set
                // is exactly the grid's rows.
                SQL.Add("delete from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=:pBJDID ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(SQL);
                foreach (GridViewRow row in grdCLHQ.NewRows)
                {
                    SQL.Clear();
                    SQL.Add("insert into XLXSBJDCLHQ (XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHSJ) ");
                    SQL.Add(" values (:pBJDID,:pBJCLID,:pHSJG,:pWSJG,:pWHR,:pWHRID,:pWHSJ) ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pBJCLID").Value = grdCLHQ.GetValueByFieldName("XLXSBJDCLHQ_BJCLID", row).Trim();
                    // Price text that does not parse is stored as 0 through the fallback argument.
                    SQL.ParamByName("pHSJG").Value = CMISproConvert.StrToFloat(grdCLHQ.GetValueByFieldName("XLXSBJDCLHQ_HSJG", row).Trim(), 0);
                    SQL.ParamByName("pWSJG").Value = CMISproConvert.StrToFloat(grdCLHQ.GetValueByFieldName("XLXSBJDCLHQ_WSJG", row).Trim(), 0);
                    // Each inserted row records the current user and the current time.
                    SQL.ParamByName("pWHR").Value = CurSession.UserName;
                    SQL.ParamByName("pWHRID").Value = CurSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    db.ExecSQL(SQL);
                }
                // Recomputes line costs and amounts from the prices just inserted. It must run
                // before the two UPDATE methods below, which read those line columns.
                XLBJDCalcUtils.CalcAfterBJDHQChange(db, SQL, sBJDID, 0, GetOption("BJU002"), GetOption("BJU003"), GetOption("BJU018"),
                    CurSession.UserId, CurSession.UserName, ref sErrMsg);
                UpdateLJJCL(db, SQL, sBJDID, PageParam.GetRTrimString("JCLLX"), PageParam.GetRTrimString("LJJCLLX"),
                    PageParam.GetRTrimString("CPBJMRXSWS"), GetOption("BJU002"));
                UpdateBJLJJCL(db, SQL, sBJDID, PageParam.GetRTrimString("BJLJJCLLX"));
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                // On any exception, the whole change is rolled back, the message is shown and the
                // dialog stays open.
                db.RollbackTrans();
                ShowMessage("调整材料行情出现错误：" + ex.Message);
                return false;
            }
            DialogOperationScript s = new DialogOperationScript(this);
            s.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            s.CloseSelf();
            s.Execute();
            // The method returns false after a commit as well. Closing is done by the script
            // above.
            return false;
        }
    }
}
