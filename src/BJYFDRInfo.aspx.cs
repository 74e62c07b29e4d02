/*
 * Imports a freight price sheet from an uploaded Excel file into a weight-interval table and
 * per-region freight tables. Page_Load sets up a small dialog page and the upload control.
 * btnUnDis_Click reads the file, turns its two header rows into column names, and runs
 * ProcessAndImportData inside one transaction on the DBERP database. That call clears the previous
 * intervals, parses each price column header into a weight range, and inserts those ranges
 * numbered from 1. Then, for each sheet row whose province and city match a region, it replaces
 * that region's header and price rows. Any failure rolls back every write, and the uploaded temp
 * file is deleted either way.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPROAS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public class BJYFDRInfo : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtToolButton btnUn;
        protected gtLabel lblWJ;
        protected gtAsyncFileUpload fupdPost;
        protected Label lblTitle;

        /// <summary>
        /// Hides the base Master property to return the typed MasterSingleCard; the cast throws if
        /// the page sits under a master of another type.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860071;
            this.UMName = "线缆销售报价单运费";

            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 180;
            this.PageWidth = 420;

            // Every standard card toolbar button is disabled, so the page acts only through its
            // own buttons.
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            Server.ScriptTimeout = 3600;

            // The upload is kept as a temp file, whose path btnUnDis_Click reads and then deletes.
            // On X86 only XLS is accepted, which matches the reader btnUnDis_Click picks for that
            // bitness; other builds also accept XLSX.
            this.fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;
            if (AppRuntime.BitType == N_MISPROAS.AppBitType.X86)
                this.fupdPost.Filter = "XLS";
            else
                this.fupdPost.Filter = "XLS,XLSX";

            this.InitPage();

            Server.ScriptTimeout = 3600;
            // Hidden through CSS rather than Visible=false, so the button is still rendered into
            // the page markup.
            this.btnUn.Style["display"] = "none";
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindowNoQuery();
        }

        /// <summary>
        /// Every database write made by ProcessAndImportData shares the transaction begun here. A
        /// failure at any later step, including an unreadable file or a sheet with too few header
        /// rows, also rolls back the interval clear and leaves the old configuration in place.
        /// </summary>
        protected void btnUnDis_Click(object sender, EventArgs e)
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            try
            {
                this.lblTitle.Text = "正在导入数据，请稍后...";
                database.BeginTrans();

                DataSet ds = new DataSet();
                // Both readers must yield a DataSet whose first table still holds the two header
                // rows, because ExcelColumnValid expects them.
                if (AppRuntime.BitType == N_MISPROAS.AppBitType.X86)
                {
                    ds = XLBJDUtils.ReadFromExcelFile(this.fupdPost.FilePath, 0, "");
                }
                else
                {
                    this.ReadWJ(this.fupdPost.FilePath, ref ds);
                }
                // Must run before ProcessAndImportData, because the interval parser reads its
                // ranges from the column names produced here.
                this.ExcelColumnValid(ds);

                this.ProcessAndImportData(ds, database, sql);

                database.CommitTrans();
                this.ShowMessage("导入成功！");

                DialogOperationScript dialog = new DialogOperationScript(this);
                dialog.CloseSelf();
                dialog.Execute();
            }
            catch (Exception ex)
            {
                this.lblTitle.Text = "";
                database.RollbackTrans();
                this.ShowMessage(ex.Message);
            }
            finally
            {
                // Runs after success and failure alike, so the temp upload is removed after each
                // attempt.
                System.IO.File.Delete(this.fupdPost.FilePath.Trim());
            }

            this.CloseWindowNoQuery();
        }

        private void ProcessAndImportData(DataSet dataSet, TDatabase database, SqlBuilder sql)
        {
            // Only the first sheet is used. The steps run in a fixed order: old intervals are
            // cleared before new ones are numbered from 1, and region prices need the name-to-ID
            // map built from those inserts.
            DataTable dataTable = dataSet.Tables[0];

            //1、清除原有区间段配置
            this.ClearExistingData(database, sql);
            //2、解析Excel头部（重量区间列）
            var weightIntervals = ParseWeightIntervalColumns(dataTable);
            //3、插入重量区间数据
            var intervalIdMap = InsertWeightIntervalData(database, sql, weightIntervals);
            //4、插入地区运费数据
            InsertRegionFreightData(dataTable, database, sql, intervalIdMap, weightIntervals);
        }

        #region 数据清理与准备

        /// <summary>
        /// 清除原有区间段配置
        /// </summary>
        private void ClearExistingData(TDatabase database, SqlBuilder sql)
        {
            // Only intervals tagged with this formula text are deleted, so intervals stored under
            // other formulas survive. InsertWeightIntervalData writes the same tag back.
            sql.Clear();
            sql.Add(" DELETE FROM XLXSBJYFJZQJ where  XLXSBJYFJZQJ_YFJSGS='运价*运重' ");
            database.ExecSQL(sql);
        }

        /// <summary>
        /// Returns the first matching region ID, trimmed, or an empty string when nothing matches.
        /// The province matches by prefix, so a sheet value matches any stored province that starts
        /// with it, while the city must match exactly. The method takes its own database handle
        /// instead of the one carrying the import transaction.
        /// </summary>
        private string GetXZQHID(string sPro, string sCity)
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Clear();
            sql.Add(" select XZQH_XZQHID from XZQH where XZQH_PROVINCE like :pPRO and  XZQH_CITY=:pCity ");
            sql.ParamByName("pPRO").Value = sPro + "%";
            sql.ParamByName("pCity").Value = sCity;

            DataSet ds = database.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }


        #endregion

        #region 解析重量区间

        /// <summary>
        /// 解析Excel表头中的重量区间，生成重量区间配置
        /// </summary>
        private List<WeightIntervalColumn> ParseWeightIntervalColumns(DataTable dataTable)
        {
            // Columns 0 and 1 hold province and city, so every later column becomes one interval
            // and keeps its index for reading prices. A column whose name cannot be parsed is
            // still added; the method throws only when the sheet has no third column.
            var weightColumns = new List<WeightIntervalColumn>();
            // 数据列从第2列开始（0=地区名称,1=市）
            for (int i = 2; i < dataTable.Columns.Count; i++)
            {
                string columnName = dataTable.Columns[i].ColumnName.Trim();
                var interval = ParseWeightInterval(columnName);
                interval.ColumnIndex = i;
                weightColumns.Add(interval);
            }
            if (weightColumns.Count == 0)
            {
                throw new Exception("Excel文件中未找到重量区间列");
            }
            return weightColumns;
        }
        /// <summary>
        /// 解析重量区间文本
        /// </summary>
        private WeightIntervalColumn ParseWeightInterval(string columnName)
        {
            // Three header shapes are recognised, each optionally carrying the "零担报价" prefix left
            // by header merging. For example, "零担报价1吨以下" becomes 0 to 1, "5吨以上" becomes 5 to 9999,
            // and "1-5吨" is cut before "吨" to "1-5" and split into 1 to 5. Text that fits no
            // shape, or whose numbers fail to parse, drops to the fallback below.
            var result = new WeightIntervalColumn();
            result.ColumnName = columnName;

            try
            {
                // 处理各种格式
                // 格式一：1吨以下
                if (columnName.Contains("以下") || columnName.Contains("以内"))
                {
                    string numStr = columnName.Replace("吨以下", "")
                                            .Replace("吨以内", "")
                                            .Replace("零担报价", "");
                    double upper;
                    if (double.TryParse(numStr, out upper))
                    {
                        result.MinValue = 0;
                        result.MaxValue = upper;
                        return result;
                    }
                }
                // 格式二：1吨以上
                else if (columnName.Contains("以上"))
                {
                    string numStr = columnName.Replace("吨以上", "")
                                            .Replace("零担报价", "");
                    double lower;
                    if (double.TryParse(numStr, out lower))
                    {
                        result.MinValue = lower;
                        result.MaxValue = 9999;
                        return result;
                    }
                }
                // 格式三：1-5吨 / 1~5吨
                else if (columnName.Contains("-") || columnName.Contains("~") || columnName.Contains("至"))
                {
                    // The separators are tried in the order '-', '~', '至'. In a name that mixes
                    // them, the others stay inside a part, and TryParse then fails.
                    char separator = columnName.Contains("-") ? '-' :
                                     columnName.Contains("~") ? '~' : '至';
                    // When the name has no "吨", IndexOf returns -1 and Substring throws. The catch
                    // swallows that, and the column falls through to the unparsed range.
                    string rangeStr = columnName.Substring(0, columnName.IndexOf("吨")).Replace("吨", "").Replace("零担报价", "");

                    string[] parts = rangeStr.Split(new[] { separator.ToString() }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length >= 2)
                    {
                        double lower, upper;
                        if (double.TryParse(parts[0], out lower) &&
                            double.TryParse(parts[1], out upper))
                        {
                            result.MinValue = lower;
                            result.MaxValue = upper;
                            return result;
                        }
                    }
                }
            }
            catch
            {
                // 解析失败则忽略
            }

            // 如果解析不成功，说明表格内有无法识别的重量文本
            result.MinValue = 0;
            // An unrecognised header still yields an interval from 0 to 9999, flagged IsUnparsed,
            // and it is inserted like the others.
            result.MaxValue = 9999;
            result.IsUnparsed = true;
            return result;
        }


        #endregion

        #region 保存重量区间数据


        /// <summary>
        /// 保存重量区间数据并返回区间ID映射（区间段名称 → ID）
        /// </summary>
        private Dictionary<string, int> InsertWeightIntervalData(TDatabase database, SqlBuilder sql, List<WeightIntervalColumn> weightColumns)
        {
            // Interval numbers follow column order from 1, so three columns get 1, 2 and 3. Names
            // are already distinct keys, because renaming a DataTable column to a name another
            // column holds throws.
            Dictionary<string, int> intervalIdMap = new Dictionary<string, int>();
            int intervalId = 1;

            // 插入各个重量区间（在 ParseWeightIntervalColumns 阶段就已经指定了默认区间）
            foreach (var interval in weightColumns)
            {
                sql.Clear();
                sql.Add(@"INSERT INTO XLXSBJYFJZQJ (XLXSBJYFJZQJ_YFJZQH, XLXSBJYFJZQJ_YFJZQJMC, XLXSBJYFJZQJ_YFJZXX, XLXSBJYFJZQJ_YFJZSX,
XLXSBJYFJZQJ_YFJSGS,XLXSBJYFJZQJ_WHR,XLXSBJYFJZQJ_WHRID,XLXSBJYFJZQJ_WHSJ) 
                        VALUES (:XLXSBJYFJZQJ_YFJZQH, :XLXSBJYFJZQJ_YFJZQJMC, :XLXSBJYFJZQJ_YFJZXX, :XLXSBJYFJZQJ_YFJZSX,
:XLXSBJYFJZQJ_YFJSGS,:XLXSBJYFJZQJ_WHR,:XLXSBJYFJZQJ_WHRID,:XLXSBJYFJZQJ_WHSJ)  ");
                sql.ParamByName("XLXSBJYFJZQJ_YFJZQH").Value = intervalId;
                sql.ParamByName("XLXSBJYFJZQJ_YFJZQJMC").Value = interval.ColumnName;
                sql.ParamByName("XLXSBJYFJZQJ_YFJZXX").Value = interval.MinValue;
                sql.ParamByName("XLXSBJYFJZQJ_YFJZSX").Value = interval.MaxValue;
                sql.ParamByName("XLXSBJYFJZQJ_YFJSGS").Value = "运价*运重";
                sql.ParamByName("XLXSBJYFJZQJ_WHR").Value = this.tSession.UserName;
                sql.ParamByName("XLXSBJYFJZQJ_WHRID").Value = this.tSession.UserId;
                sql.ParamByName("XLXSBJYFJZQJ_WHSJ").Value = DateTime.Now;
                database.ExecSQL(sql);

                intervalIdMap[interval.ColumnName] = intervalId;
                intervalId++;
            }
            return intervalIdMap;
        }
        #endregion

        #region 保存地区运费数据

        /// <summary>
        /// 保存地区运费数据（省/市阶梯价 + 直线价）
        /// </summary>
        private void InsertRegionFreightData(DataTable dataTable, TDatabase database, SqlBuilder sql, Dictionary<string, int> intervalIdMap, List<WeightIntervalColumn> weightColumns)
        {
            // For each row, the region's old header and price rows are deleted and rewritten, so a
            // re-import replaces that region's prices. Regions absent from the sheet keep their
            // old rows.
            for (int row = 0; row < dataTable.Rows.Count; row++)
            {
                DataRow dataRow = dataTable.Rows[row];

                string sPro = dataRow[0].ToString().Trim();
                string sCity = dataRow[1].ToString().Trim();
                // The region ID is looked up again for every row; an unmatched row is skipped.
                string sXZQHID = this.GetXZQHID(sPro, sCity);
                if (sXZQHID == "")
                {
                    continue;
                }

                //清除数据
                sql.Clear();
                sql.Add(" delete from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID=:pID ");
                sql.ParamByName("pID").Value = sXZQHID;

                database.ExecSQL(sql);

                sql.Clear();
                sql.Add(" delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pID ");
                sql.ParamByName("pID").Value = sXZQHID;

                database.ExecSQL(sql);

                //地区主表
                sql.Clear();
                sql.Add(@"INSERT INTO XLXSBJDQYFZB (XLXSBJDQYFZB_XZQHID, XLXSBJDQYFZB_YFJSFS, XLXSBJDQYFZB_WHR, XLXSBJDQYFZB_WHRID, XLXSBJDQYFZB_WHSJ) 
                                    VALUES  (:XLXSBJDQYFZB_XZQHID, :XLXSBJDQYFZB_YFJSFS, :XLXSBJDQYFZB_WHR, :XLXSBJDQYFZB_WHRID, :XLXSBJDQYFZB_WHSJ)  ");
                sql.ParamByName("XLXSBJDQYFZB_XZQHID").Value = sXZQHID;
                sql.ParamByName("XLXSBJDQYFZB_YFJSFS").Value = "1";  //重量对应价格
                sql.ParamByName("XLXSBJDQYFZB_WHR").Value = this.tSession.UserName;
                sql.ParamByName("XLXSBJDQYFZB_WHRID").Value = this.tSession.UserId;
                sql.ParamByName("XLXSBJDQYFZB_WHSJ").Value = DateTime.Now;
                database.ExecSQL(sql);


                //价格表
                foreach (var interval in weightColumns)
                {
                    // A cell becomes a price row only if its column exists, is not DBNull, is not
                    // empty and parses as a number. Any other cell is skipped silently, leaving
                    // that region with no price for that interval.
                    if (interval.ColumnIndex < dataRow.Table.Columns.Count &&
                        dataRow[interval.ColumnIndex] != DBNull.Value &&
                        dataRow[interval.ColumnIndex].ToString() != "")
                    {
                        double price = 0;
                        if (double.TryParse(dataRow[interval.ColumnIndex].ToString(), out price))
                        {
                            // This lookup cannot miss, because InsertWeightIntervalData mapped
                            // every interval in weightColumns.
                            int intervalId = intervalIdMap[interval.ColumnName];
                            sql.Clear();
                            sql.Add(@"INSERT INTO XLXSBJDQYFB (XLXSBJDQYFB_XZQHID, XLXSBJDQYFB_YFJZQH, XLXSBJDQYFB_YFDJ, XLXSBJDQYFB_WHR, XLXSBJDQYFB_WHRID, XLXSBJDQYFB_WHSJ) 
                                    VALUES (:XLXSBJDQYFB_XZQHID, :XLXSBJDQYFB_YFJZQH, :XLXSBJDQYFB_YFDJ, :XLXSBJDQYFB_WHR, :XLXSBJDQYFB_WHRID, :XLXSBJDQYFB_WHSJ) ");
                            sql.ParamByName("XLXSBJDQYFB_XZQHID").Value = sXZQHID;
                            sql.ParamByName("XLXSBJDQYFB_YFJZQH").Value = intervalId;
                            sql.ParamByName("XLXSBJDQYFB_YFDJ").Value = price;
                            sql.ParamByName("XLXSBJDQYFB_WHR").Value = this.tSession.UserName;
                            sql.ParamByName("XLXSBJDQYFB_WHRID").Value = this.tSession.UserId;
                            sql.ParamByName("XLXSBJDQYFB_WHSJ").Value = DateTime.Now;
                            database.ExecSQL(sql);
                        }
                    }
                }
            }
        }

        #endregion

        #region 模板数据有效性检测

        /// <summary>
        /// From the third column on, each name is the first-row text followed by the second-row
        /// text. For example, "零担报价" over "1吨以下" gives "零担报价1吨以下", and an empty top cell leaves
        /// just the bottom text. If two columns merge to the same text, the rename throws.
        /// </summary>
        private void ExcelColumnValid(DataSet dataSet)
        {
            DataTable res_sh = dataSet.Tables[0];
            if (res_sh.Rows.Count < 2)
            {
                throw new Exception("Excel文件行数不足，至少需要2行表头");
            }
            DataRow row0 = res_sh.Rows[0];  //第一行
            DataRow row1 = res_sh.Rows[1];  //第二行

            // ---- 替换列名 ----
            for (int i = 2; i < res_sh.Columns.Count; i++)
            {
                string topVal = row0[i].ToString().Trim();      // 第一行
                string bottomVal = row1[i].ToString().Trim();   // 第二行

                string mergedColName = topVal.Trim() + bottomVal.Trim();

                res_sh.Columns[i].ColumnName = mergedColName.Trim();
            }
            // Both header rows are removed, so row 0 is the first data row that
            // InsertRegionFreightData reads.
            res_sh.Rows.RemoveAt(0);
            res_sh.Rows.RemoveAt(0);
        }

        /// <summary>
        /// Any non-empty error text becomes an exception, which the import's catch reports after
        /// rolling back.
        /// </summary>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sErr = "";
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sErr);
            if (!sErr.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！");
            }
        }
        #endregion

        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load.
        /// </summary>
        private QuoteRegionAuxManager entity = new QuoteRegionAuxManager();
    }
}
