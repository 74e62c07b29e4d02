/*
 * Matches sheet rows to quote detail lines by sequence number and writes material price and list
 * price into them. btnQD_Click checks the headers, then in one DBERP transaction calls
 * SetLinePrice per row with only unpriced lines eligible, and runs the two quote-wide
 * recalculations once at the end. Any failure rolls all of it back. SetLinePrice is public static
 * and takes the database, builder and user explicitly, so it can run inside a caller's
 * transaction.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 导入无料价产品：报价单导出的“无料价产品报价”表（序号、料价、表价……）填好后导入，
    /// 按序号给报价单中仍无表价、无料价的明细写入料价（材料成本）和表价，产品报价与金额按表价和明细的调整比例算，
    /// 禁超比例和报价单合计重算，关闭时点击报价单的刷新按钮
    /// </summary>
    public class DRWLJCP : SingleCardBase
    {
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected Table DRTable;
        protected gtLabel lblFile;
        protected gtAsyncFileUpload fupdPost;

        private DRWLJCPEntity entity = new DRWLJCPEntity();

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "导入无料价产品";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;
            fupdPost.Filter = "XLS";
            InitPage();
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }
            string sBJDID = PageParam.GetRTrimString("BJDID");
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(PageParam.GetRTrimString("BJFLID"));
            // Decimal places for the product price come from the quote category and are passed to
            // every SetLinePrice call.
            int iCPBJXSWS = CMISproConvert.StrToInt(bjflxx.XLXSBJFL_CPBJMRXSWS);
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            try
            {
                DataTable dt = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "").Tables[0];
                // Columns are found by header name, so their order and any extra columns don't
                // matter; a missing one stops the import before any transaction is opened.
                if (!dt.Columns.Contains("序号") || !dt.Columns.Contains("料价") || !dt.Columns.Contains("表价"))
                {
                    ShowMessage("导入文件应为报价单导出的无料价产品报价（序号、料价、表价列）！");
                    return;
                }
                // The transaction opens only after the headers pass, so the early return above
                // leaves nothing to roll back.
                db.BeginTrans();
                foreach (DataRow dr in dt.Rows)
                {
                    double dXH = CMISproConvert.StrToFloat(dr["序号"].ToString().Trim(), 0);
                    double dLJ = CMISproConvert.StrToFloat(dr["料价"].ToString().Trim(), 0);
                    double dBJ = CMISproConvert.StrToFloat(dr["表价"].ToString().Trim(), 0);
                    // Rows with no sequence number, or with both prices zero or unparsable, are
                    // skipped.
                    if (dXH == 0 || (dLJ == 0 && dBJ == 0))
                        continue;
                    SetLinePrice(db, SQL, sBJDID, dXH, dLJ, dBJ, iCPBJXSWS, CurSession.UserName, CurSession.UserId, true);
                }
                // The quote-wide recalculations run once after all lines, inside the same
                // transaction, using the category's settings.
                XLBJD_CLHQTZList.UpdateLJJCL(db, SQL, sBJDID, bjflxx.XLXSBJFL_BJJCLLX, bjflxx.XLXSBJFL_LJJCLLX, bjflxx.XLXSBJFL_CPBJMRXSWS, GetOption("BJU002"));
                XLBJDUtils.UpdateXLXSBJD(db, SQL, sBJDID, bjflxx.XLXSBJFL_BJJCLLX, bjflxx.XLXSBJFL_LJJCLLX, bjflxx.XLXSBJFL_ZDXJJCLLX, bjflxx.XLXSBJFL_JYF,
                    PageParam.GetRTrimString("YSJDID"), PageParam.GetRTrimString("GYSID"), bjflxx.XLXSBJFL_YFWLID, bjflxx.XLXSBJFL_BJHYF);
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                // Guarded because reading the file and checking the headers can fail before
                // BeginTrans.
                if (db.InTransaction) db.RollbackTrans();
                ShowMessage("导入无料价产品出现错误：" + ex.Message);
                return;
            }
            // Reached only on success: the catch returns, so a failed import leaves the dialog
            // open and the opener is not refreshed.
            DialogOperationScript s = new DialogOperationScript(this);
            s.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            s.CloseSelf();
            s.Execute();
        }

        /// <summary>
        /// 一条明细的料价（材料成本）与表价：产品报价 = 表价 × (1 + 调整比例/100)，按报价分类的小数位数取整，
        /// 金额 = 数量 × 产品报价 + 调整金额；bUnpricedOnly 时只给仍无表价、无料价的明细
        /// </summary>
        public static void SetLinePrice(TDatabase db, SqlBuilder SQL, string sBJDID, double dXH, double dLJ, double dBJ, int iCPBJXSWS,
            string sWHR, string sWHRID, bool bUnpricedOnly)
        {
            SQL.Clear();
            SQL.Add("select XLXSBJDMX_BJSL,XLXSBJDMX_TZCPBJ,XLXSBJDMX_TZBJJE from XLXSBJDMX ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH ");
            // With bUnpricedOnly the line must still have a zero list price and both material
            // costs at zero; otherwise nothing is written.
            if (bUnpricedOnly) SQL.Add(" and XLXSBJDMX_JGBBJ=0 and XLXSBJDMX_CLCB=0 and XLXSBJDMX_BJDHQCLCB=0 ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = dXH;
            DataSet ds = db.OpenDataSet(SQL);
            // When no line matches, the method returns silently and the row counts as skipped.
            if (ds.Tables[0].Rows.Count == 0)
                return;
            DataRow mx = ds.Tables[0].Rows[0];
            // Example: list price 100 and adjustment ratio 5 give 105, rounded to iCPBJXSWS
            // places. A quantity of 20 then gives a pre-adjustment amount of 2100.00, and an
            // adjustment amount of -50 makes the final amount 2050.
            double dCPBJ = XLBJDUtils.RoundSZ(dBJ * (1 + CMISproConvert.StrToFloat(mx["XLXSBJDMX_TZCPBJ"].ToString(), 0) / 100), iCPBJXSWS);
            double dTZQBJJE = NumberUtils.RoundX(CMISproConvert.StrToFloat(mx["XLXSBJDMX_BJSL"].ToString(), 0) * dCPBJ, 2);
            SQL.Clear();
            // The material price goes into both cost fields, and the list price goes into both the
            // list-price and pre-adjustment price fields.
            SQL.Add("update XLXSBJDMX set XLXSBJDMX_CLCB=:pLJ,XLXSBJDMX_BJDHQCLCB=:pLJ,XLXSBJDMX_JGBBJ=:pBJ,XLXSBJDMX_TZQCPBJ=:pBJ,XLXSBJDMX_CPBJ=:pCPBJ,");
            SQL.Add("       XLXSBJDMX_TZQBJJE=:pTZQBJJE,XLXSBJDMX_BJJE=:pBJJE,XLXSBJDMX_WHR=:pWHR,XLXSBJDMX_WHRID=:pWHRID,XLXSBJDMX_WHSJ=:pWHSJ ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH ");
            SQL.ParamByName("pLJ").Value = dLJ;
            SQL.ParamByName("pBJ").Value = dBJ;
            SQL.ParamByName("pCPBJ").Value = dCPBJ;
            SQL.ParamByName("pTZQBJJE").Value = dTZQBJJE;
            SQL.ParamByName("pBJJE").Value = dTZQBJJE + CMISproConvert.StrToFloat(mx["XLXSBJDMX_TZBJJE"].ToString(), 0);
            SQL.ParamByName("pWHR").Value = sWHR;
            SQL.ParamByName("pWHRID").Value = sWHRID;
            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = dXH;
            db.ExecSQL(SQL);
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}
