/*
 * Imports quote factor values from an uploaded Excel sheet into one quote, then recalculates that
 * quote. Page_Load sets up the dialog, and btnUnDis_Click does the import inside a single database
 * transaction. It reads the file, checks the column headers with ExcelColumnValid, then runs
 * UpdateBJDYZZ. UpdateBJDYZZ stages the rows in V_BJDYZZ under one batch ID, merges them into
 * XLXSBJDYZZ0, deletes the staged rows and runs the recalculation helpers. The YZID page parameter
 * is a comma-separated list of "id|title" entries and drives both the header check and the column
 * mapping: entry k maps to sheet column 8+k.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.CommonDialog;
using BraraRia.N_MISPRO.Data;
using System.IO;
using System.Data;
using BraraRia.N_MISPROAS;
using System.Text.RegularExpressions;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_YZZDRInfo : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtToolButton btnUn;
        protected gtLabel lblWJ;
        protected gtAsyncFileUpload fupdPost;
        protected Label lblTitle;

        /// <summary>
        /// Assigned to CurEntity in Page_Load so the base card works with this instance.
        /// </summary>
        SalesQuoteSecondaryEntity entity = new SalesQuoteSecondaryEntity();

        /// <summary>
        /// Casts Page.Master, so it throws InvalidCastException if the page runs under a master of
        /// another type.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            this.UMName = "报价单因子值导入";

            this.CurMaster = Master;
            this.CurEntity = (EntityManager)this.entity;
            this.PageHeight = 180;
            this.PageWidth = 420;

            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            Server.ScriptTimeout = 3600;
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;
            // In a 32-bit process only XLS is offered, which matches btnUnDis_Click reading
            // through XLBJDUtils.ReadFromExcelFile there and through ReadWJ otherwise.
            if (N_MISPROAS.AppRuntime.BitType == AppBitType.X86) fupdPost.Filter = "XLS";
            else fupdPost.Filter = "XLS,XLSX";

            InitPage();

            Server.ScriptTimeout = 3600;
            // Hidden with an inline CSS style rather than Visible=false, so the control is still
            // rendered to the page.
            btnUn.Style["display"] = "none";

            // The hint uses the text after the first '|' in the whole YZID string. For
            // "YZ1|Price,YZ2|Cost" that is "Price,YZ2", and a YZID without '|' throws
            // IndexOutOfRangeException here. The value is HTML-encoded because the request
            // parameter goes into label text.
            if (PageParam.GetRTrimString("KJF") == "Y")
            {
                lblTitle.Text = @"导入格式为：序号、型号、规格、标准、电压等级、颜色、计量单位、报价数量、" + HttpUtility.HtmlEncode(PageParam.GetRTrimString("YZID").Split('|')[1]);
            }
        }

        //关闭
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        protected void btnUnDis_Click(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            try
            {
                #region 导入更多因子值
                lblTitle.Text = "正在导入数据，请稍后...";
                // The transaction opens before the file is read, so any exception from reading,
                // validation or UpdateBJDYZZ reaches the catch block and rolls back.
                dberp.BeginTrans();
                DataSet ds = new DataSet();
                if (N_MISPROAS.AppRuntime.BitType == AppBitType.X86)
                {
                    ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                }
                else
                {
                    ReadWJ(fupdPost.FilePath, ref ds);
                }
                // Headers are checked before anything is written, so a sheet laid out the wrong
                // way fails without touching the database.
                ExcelColumnValid(ds); //EXCEL列标题与报价单因子[XLXSBJD_BJYZ],[XLXSBJD_BJYZ1],[XLXSBJD_BJYZ2],[XLXSBJD_BJYZ3],[XLXSBJD_BJYZ4],[XLXSBJD_BJYZ5],[XLXSBJD_BJYZ6],[XLXSBJD_BJYZ7],[XLXSBJD_BJYZ8],[XLXSBJD_BJYZ9]
                UpdateBJDYZZ(dberp, SQL, ds); //报价单因子
                // UpdateBJDYZZ commits and reopens the transaction on Oracle partway through, so
                // the rollback in catch only undoes work done after its last intermediate commit.
                dberp.CommitTrans();
                ShowMessage("导入成功！");
                CloseWindow();
                #endregion 导入更多因子值
            }
            catch (Exception ex)
            {
                lblTitle.Text = "";
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }
            finally
            {
                //删除上传的文件
                File.Delete(fupdPost.FilePath.Trim());
            }
        }

        /// <summary>
        /// 报价单因子
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="ds"></param>
        private void UpdateBJDYZZ(TDatabase dberp, SqlBuilder SQL, DataSet ds)
        {
            // Both values come from page parameters; BJDID scopes every statement below to one
            // quote.
            string BJDID = PageParam.GetRTrimString("BJDID"); //报价单ID
            string YZID = PageParam.GetRTrimString("YZID"); //因子ID

            DateTime ds_time = System.DateTime.Now;
            // One new ID is used for the whole batch, computed as current max plus one. Every
            // staged row shares it, and the merge and delete below filter on it together with
            // BJDID.
            int maxid = CMISproDataBase.GetMaxXH("DBERP", "V_BJDYZZ", "V_BJDYZZ_ID", "") + 1;
            Dictionary<string, string> dybyz = new Dictionary<string, string>();

            // Each entry is split on '|' into id and title. A repeated id makes Dictionary.Add
            // throw ArgumentException, and an entry without '|' throws IndexOutOfRangeException,
            // either of which aborts the import.
            string[] dybyzary = YZID.Split(',');
            string yzh = "";
            foreach (string yzhstr in dybyzary)
            {
                yzh = yzhstr.Split('|')[0];
                // The id minus its first two characters becomes part of column names in the SQL
                // below, so it must consist of letters, digits and underscores. For example, "YZ3"
                // gives suffix "3", which becomes column V_BJDYZZ_YZZ3.
                if (yzh.Length > 2 && !Regex.IsMatch(yzh.Substring(2), "^[A-Za-z0-9_]+$"))
                {
                    throw new Exception("因子ID无效！");
                }
                string yzbt = yzhstr.Split('|')[1];
                dybyz.Add(yzh, yzbt);
            }

            SQL.Clear();
            // Builds one parameterized insert with a column per factor. It is executed once per
            // sheet row by resetting its parameters, not by rebuilding the text.
            SQL.Add(" insert into V_BJDYZZ (V_BJDYZZ_ID,V_BJDYZZ_TIMESTAMP,V_BJDYZZ_BJDID,V_BJDYZZ_BJDXH ");
            foreach (string yzz in dybyz.Keys)
            {
                string yzz1 = yzz;
                SQL.Add(" ," + "V_BJDYZZ_YZZ" + yzz1.Substring(2));
            }
            SQL.Add(" ) ");
            SQL.Add(" values(:V_BJDYZZ_ID,:V_BJDYZZ_TIMESTAMP,:V_BJDYZZ_BJDID,:V_BJDYZZ_BJDXH");
            foreach (string yzz in dybyz.Keys)
            {
                string yzz1 = yzz;
                SQL.Add(" ," + ":" + "V_BJDYZZ_YZZ" + yzz1.Substring(2));
            }
            SQL.Add(" )");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Factor values start in sheet column 8, right after the eight fixed columns, and
                // yzcol advances once per factor key.
                int yzcol = 8;
                // Column 0 holds the row's sequence number, which the merge uses to find the
                // matching quote detail row.
                double xh = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][0].ToString().Trim());
                SQL.ParamByName("V_BJDYZZ_ID").Value = maxid;
                SQL.ParamByName("V_BJDYZZ_TIMESTAMP").Value = ds_time;
                SQL.ParamByName("V_BJDYZZ_BJDID").Value = BJDID;
                SQL.ParamByName("V_BJDYZZ_BJDXH").Value = xh;
                foreach (string yzz in dybyz.Keys)
                {
                    string yzz1 = yzz;

                    //基价法特殊处理
                    //必须除以数量
                    if (PageParam.GetRTrimString("KJF") == "Y")
                    {
                        double bjshuliang = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][7].ToString().Trim()); //报价数量
                        double bjjine = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][yzcol].ToString().Trim()); //报价金额
                        if (bjshuliang == 0)
                        {
                            SQL.ParamByName("V_BJDYZZ_YZZ" + yzz1.Substring(2)).Value = (0);
                        }
                        else
                        {
                            SQL.ParamByName("V_BJDYZZ_YZZ" + yzz1.Substring(2)).Value = Math.Round(bjjine / bjshuliang, 6);
                        }
                    }
                    else SQL.ParamByName("V_BJDYZZ_YZZ" + yzz1.Substring(2)).Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][yzcol].ToString().Trim());
                    yzcol++;
                }
                dberp.ExecSQL(SQL);
            }

            SQL.Clear();
            // Copies the staged values onto XLXSBJDYZZ0 rows matched by quote ID and sequence
            // number. There is only an update branch, so sheet rows whose sequence number has no
            // match change nothing.
            SQL.Add(" merge into XLXSBJDYZZ0 tag ");
            SQL.Add(" using ( ");
            SQL.Add(" select V_BJDYZZ_BJDID,V_BJDYZZ_BJDXH ");
            foreach (string yzz in dybyz.Keys)
            {
                string yzz1 = yzz;
                SQL.Add(" ," + "V_BJDYZZ_YZZ" + yzz1.Substring(2));
            }
            SQL.Add(" from V_BJDYZZ where V_BJDYZZ_ID = :pID and V_BJDYZZ_BJDID = :pBJDID ");
            SQL.Add(" ) sor ");
            SQL.Add(" on (XLXSBJDYZZ0_BJDID = V_BJDYZZ_BJDID and XLXSBJDYZZ0_XH = V_BJDYZZ_BJDXH ) ");
            SQL.Add(" when matched then update set ");
            int m = 0;
            foreach (string yzz in dybyz.Keys)
            {
                string yzz1 = yzz;
                if (m > 0) SQL.Add(" ," + "XLXSBJDYZZ0_YZZ" + yzz1.Substring(2) + " = " + "V_BJDYZZ_YZZ" + yzz1.Substring(2));
                else SQL.Add(" XLXSBJDYZZ0_YZZ" + yzz1.Substring(2) + " = " + "V_BJDYZZ_YZZ" + yzz1.Substring(2));
                m++;
            }
            SQL.ParamByName("pID").Value = maxid;
            SQL.ParamByName("pBJDID").Value = BJDID;
            dberp.ExecSQL(SQL);

            // The staged rows are only needed for the merge, so they are removed in the same
            // transaction.
            SQL.Clear();
            SQL.Add(" delete from V_BJDYZZ where V_BJDYZZ_ID = :pID and V_BJDYZZ_BJDID = :pBJDID ");
            SQL.ParamByName("pID").Value = maxid;
            SQL.ParamByName("pBJDID").Value = BJDID;
            dberp.ExecSQL(SQL);

            // On Oracle the work so far is committed here and a new transaction opened; a later
            // failure cannot undo the merge.
            if (dberp.DriverName == "ORACLE")
            {
                if (dberp.InTransaction)
                {
                    dberp.CommitTrans();
                    dberp.BeginTrans();
                }
            }

            // BJU002 supplies the display precision and BJU003 is passed on to Check_UpdBJSLYZZ.
            string bjfl_xsbjzd = GetOption("BJU002");
            string bjfl_xsswfs = GetOption("BJU003");
            int lastlxs = 1;
            string errscshuom = "";

            SQL.Clear();
            SQL.Add("select XLXSBJD_BJFLID,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF ");
            SQL.Add(" from XLXSBJD ");
            SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
            SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = BJDID;
            DataSet ds1 = dberp.OpenDataSet(SQL);
            // The quote's classification settings below come from this single row, so a missing
            // quote aborts the whole import.
            if (ds1.Tables[0].Rows.Count == 0)
            {
                throw new Exception("报价单记录不存在！");
            }
            // Precision defaults to 5 when the option is empty and is clamped to 0–8. For example,
            // "12" becomes 8 and "-1" becomes 0.
            int prec = string.IsNullOrEmpty(bjfl_xsbjzd) ? 5 : CMISproConvert.StrToInt(bjfl_xsbjzd);
            if (prec < 0) prec = 0;
            else if (prec > 8) prec = 8;

            string bjdBJFLID = ds1.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
            string bjdBJJCLLX = ds1.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim();
            string bjdLJJCLLX = ds1.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim();
            string bjdCPBJMRXSWS = ds1.Tables[0].Rows[0]["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();
            string bjdZDXJJCLLX = ds1.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
            string bjdJYF = ds1.Tables[0].Rows[0]["XLXSBJFL_JYF"].ToString().Trim();
            string bjdYFWLID = ds1.Tables[0].Rows[0]["XLXSBJFL_YFWLID"].ToString().Trim();
            string bjdBJHYF = ds1.Tables[0].Rows[0]["XLXSBJFL_BJHYF"].ToString().Trim();

            // Only UpdateBJDMX gets the clamped prec. UpdateZDXJGS, UpdateJSJGS and
            // Check_UpdBJSLYZZ below get the raw option string.
            XLBJDUtils.UpdateBJDMX(dberp, SQL, bjdBJFLID, BJDID, prec, bjdBJJCLLX, bjdLJJCLLX, bjdCPBJMRXSWS, "", lastlxs);
            if (XLBJDUtils.ExistXSCPML()) //机构设置->系统设置->框架参数设置->参数配置:强制开启输出商品目录、单价计算公式含物料目录
            {
                // The product directory step receives lastlxs - 1, which is 0 here, while the
                // other helpers receive 1.
                XLBJDUtils.UpdateBJDMX_CPMLMC(BJDID, "", lastlxs - 1, true, ref errscshuom); //输出商品目录
                // The helper reports problems through errscshuom rather than throwing, so any
                // non-empty text is turned into an exception that aborts the import.
                if (!errscshuom.Equals("")) 
                {
                    throw new Exception(errscshuom);
                }
            }
            if (dberp.DriverName == "ORACLE") //必须提交事务，否则上层存储过程[XLBJD_UPD_BJJGC]会报锁表错误
            {
                if (dberp.InTransaction)
                {
                    dberp.CommitTrans();
                    dberp.BeginTrans();
                }
            }
            // The remaining helpers run in this order after the second Oracle commit, each using
            // the same quote ID and classification settings.
            XLBJDUtils.UpdateZDXJGS(dberp, SQL, BJDID, bjdBJFLID, bjfl_xsbjzd, "", lastlxs);
            XLBJDUtils.UpdateJSJGS(dberp, SQL, BJDID, bjdBJFLID, bjfl_xsbjzd, "", lastlxs);
            XLBJDCalcUtils.Check_UpdBJSLYZZ(dberp, SQL, BJDID, bjdBJFLID, bjfl_xsbjzd, bjfl_xsswfs);
            XLBJDUtils.UpdateXLXSBJD(dberp, SQL, BJDID, bjdBJJCLLX, bjdLJJCLLX, bjdZDXJJCLLX, bjdJYF, "", "", bjdYFWLID, bjdBJHYF);
        }

        #region EXCEL列标题校验
        /// <summary>
        /// Excel列标题校验[序号],[型号],[规格],[标准],[电压等级],[颜色],[计量单位],[报价数量]+报价单因子[XLXSBJD_BJYZ],[XLXSBJD_BJYZ1],[XLXSBJD_BJYZ2],[XLXSBJD_BJYZ3],[XLXSBJD_BJYZ4],[XLXSBJD_BJYZ5],[XLXSBJD_BJYZ6],[XLXSBJD_BJYZ7],[XLXSBJD_BJYZ8],[XLXSBJD_BJYZ9]
        /// </summary>
        /// <param name="ds"></param>
        private void ExcelColumnValid(DataSet ds)
        {
            // Maps column index (as a string key) to its expected header. Indexes 0–7 are fixed,
            // and each YZID title follows from index 8 in YZID order.
            Dictionary<string, string> dyz = new Dictionary<string, string>();
            dyz.Clear();
            dyz.Add("0", "序号");
            dyz.Add("1", "型号");
            dyz.Add("2", "规格");
            dyz.Add("3", "标准");
            dyz.Add("4", "电压等级");
            dyz.Add("5", "颜色");
            dyz.Add("6", "计量单位");
            dyz.Add("7", "报价数量");
            int i = 8;
            string YZID = PageParam.GetRTrimString("YZID");
            string[] dybyzary = YZID.Split(',');
            string yzbt = "";
            foreach (string yzbtstr in dybyzary)
            {
                yzbt = yzbtstr.Split('|')[1];
                dyz.Add(i.ToString().Trim(), yzbt);
                i++;
            }
            // Each expected header must equal the actual column name at that index after trimming,
            // with an exact match. Columns beyond the expected ones are not checked. A sheet with
            // fewer columns makes Columns[index] throw IndexOutOfRangeException instead of
            // producing the header message.
            foreach (KeyValuePair<string, string> newa in dyz)
            {
                if (!ds.Tables[0].Columns[CMISproConvert.StrToInt(newa.Key.Trim())].ColumnName.Trim().Equals(newa.Value.Trim()))
                {
                    throw new Exception(string.Format("({0})列标题错误，该列为({1})", ds.Tables[0].Columns[CMISproConvert.StrToInt(newa.Key.Trim())].ColumnName.Trim(), newa.Value.Trim()));
                }
            }
        }
        #endregion

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="aDataExcel"></param>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            String errstr = "";
            // Replaces the caller's DataSet outright. Any error text reported through errstr is
            // turned into one generic failure message, and the detail is dropped.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref errstr);
            if (!errstr.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！");
            }
        }
    }

}
