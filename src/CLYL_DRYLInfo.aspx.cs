/*
 * Imports material usage quantities from an uploaded Excel sheet into XLXSCLWLYL for the chosen
 * factory. If the user confirms, it also recomputes the per-product quantity columns of XLXSCLQD
 * from them. The confirm handler first checks the factory and file, then asks a yes/no question.
 * Only once an answer is present does it open a transaction and read the sheet (ReadWJ), check its
 * headers (ExcelColumnValid), write the rows in batches (InsertXLXSCLWLYL) and optionally run the
 * aggregate update (UpdateXLXSCLQD). Any exception in those steps rolls back the transaction and
 * shows its message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_COMPRESS.N_WEB;
using BraraRia.N_PUBLIC2.PublicFunction;
using PdfSharp.Drawing;
using Newtonsoft.Json;

namespace BraraRia.CableSalesQuote
{
    public class CLYL_DRYLInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected System.Web.UI.WebControls.Table ImportTable;
        protected BraraRia.N_CONTROL.gtToolButton ImportButton;
        protected BraraRia.N_CONTROL.gtToolButton CancelButton;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox FactoryComboBox;
        protected BraraRia.N_CONTROL.gtLabel FileLabel;
        protected BraraRia.N_CONTROL.gtAsyncFileUpload fupdPost;
        protected System.Web.UI.WebControls.Label lblTitle;

        /// <summary>
        /// Only passed to the base page through CurEntity in Page_Load; the import itself works on
        /// the database directly.
        /// </summary>
        private CLYL_DRYL2 entity = new CLYL_DRYL2();

        /// <summary>
        /// 重写Master
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return base.Master as BraraRia.N_MODEL.Page.MasterSingleCard; }
        }

        /// <summary>
        /// Page载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860014;
            this.UMName = "线缆销售报价材料用量";

            this.CurMaster = Master;
            this.CurEntity = entity;
            this.PageHeight = 180;
            this.PageWidth = 420;

            //屏蔽工具栏按钮
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Uploads are stored under the application root and limited to XLS/XLSX; FilePath of
            // this control is what btnQD_Click later hands to ReadWJ.
            this.fupdPost.FileSaveType = BraraRia.N_CONTROL.gtAsyncFileUpload.DFileSaveType.AppRoot;
            this.fupdPost.Filter = "XLS,XLSX";

            if (!this.IsPostBack)
            {
                // Factories come from GC, listing only rows whose GC_TYBZ is not 'Y' (null counts
                // as blank); with exactly one factory it is preselected. This runs on the first
                // load only.
                N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", this.FactoryComboBox, "select GC_GCID,GC_GCMC from GC where 1=1 and ISNULL(GC_TYBZ,' ')<>'Y' order by GC_GCID ", false);
                if (this.FactoryComboBox.ItemsCount == 1) this.FactoryComboBox.SelectedIndex = 0;
            }

            base.InitPage();
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // Both checks run before the confirmation, so the question is not asked when the
            // import could not start.
            if (FactoryComboBox.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("请选择工厂！");
                return;
            }

            if (fupdPost.FilePath.Equals(""))
            {
                this.ShowMessage("请选择需要导入的文件！");
                return;
            }

            //设置弹出确认框
            string Ysync = "";
            Confirm.Register("IsQD", "是否需要用最新材料物料用量更新各线缆产品的材料用量？");

            // With no stored answer the question is asked and nothing is imported on this pass; on
            // the pass where an answer is present it is cleared, so the next import asks again.
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else
            {
                // An answer other than Y or N leaves Ysync empty, which imports without the sync
                // step.
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    Ysync = "N";
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                    Ysync = "Y";
                }

                //开始执行导入
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sSQL = new SqlBuilder(dberp);

                try
                {
                    lblTitle.Text = "正在导入数据，请稍后...";
                    // The insert batches and the optional update share this one transaction, so
                    // the recalculation sees the rows just written.
                    dberp.BeginTrans();

                    DataSet ds = new DataSet();
                    // Reading and header checking run inside the try, so a bad file reaches the
                    // catch, rolls back the transaction before anything is written and shows the
                    // error.
                    ReadWJ(fupdPost.FilePath, ref ds);
                    ExcelColumnValid(ds);

                    InsertXLXSCLWLYL(dberp,sSQL,ds);
                    if(Ysync.Equals("Y"))
                    {
                        UpdateXLXSCLQD(dberp, sSQL);
                    }

                    dberp.CommitTrans();

                    if (Ysync.Equals("Y"))
                        this.ShowMessage("完成材料物料用量导入，并同步更新了各线缆产品的材料用量！");
                    else
                        this.ShowMessage("完成材料物料用量导入！");
                    this.CloseWindow();
                }
                catch (System.Exception ex)
                {
                    lblTitle.Text = "";

                    dberp.RollbackTrans();
                    this.ShowMessage(ex.Message);
                }
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }

        /// <summary>
        /// Rebuilds XLXSCLQD_SL01..SL80 for the chosen factory from all its XLXSCLWLYL rows, not
        /// only those just imported. The subquery groups by product material and pivots: a
        /// material's quantity goes into slot nn when its XLXSBJCLWL row maps it to 'BJCLnn0000'.
        /// Materials with no XLXSBJCLWL row drop out of the join. Slots with no material become
        /// 0.0. XLXSCLQD rows whose WLID has no usage rows are left unchanged.
        /// </summary>
        private void UpdateXLXSCLQD(TDatabase dberp, SqlBuilder sSQL)
        {
            sSQL.Clear();
            sSQL.Add("update XLXSCLQD set ");
            // Slots 1..79 end with a comma and slot 80 is appended separately without one, so the
            // list stays valid; e.g. i=7 gives 'XLXSCLQD_SL07=SL07,'.
            for (int i=1;i<80;i++)
            {
                sSQL.Add(string.Format("XLXSCLQD_SL{0}=SL{0},", i.ToString().PadLeft(2,'0')));
            }
            sSQL.Add("XLXSCLQD_SL80=SL80 ");

            sSQL.Add(" from (");
            sSQL.Add("select XLXSCLWLYL_CPWLID as WLID, ");
            for (int i = 1; i < 80; i++)
            {
                // For i=7 this yields sum(case when XLXSBJCLWL_BJCLID='BJCL070000' ...) as SL07;
                // the two-digit padding must match the names used in the set list above.
                sSQL.Add(string.Format("sum(case when XLXSBJCLWL_BJCLID='{0}' then XLXSCLWLYL_SL else 0.0 end) as SL{1}, ", "BJCL" + i.ToString().PadLeft(2,'0') + "0000", i.ToString().PadLeft(2, '0')));
            }
            sSQL.Add("sum(case when XLXSBJCLWL_BJCLID='BJCL800000' then XLXSCLWLYL_SL else 0.0 end) as SL80 ");
            sSQL.Add(" from XLXSCLWLYL,XLXSBJCLWL ");
            sSQL.Add(" where XLXSCLWLYL_GCID=:pGCID ");
            sSQL.Add("   and XLXSCLWLYL_WLID=XLXSBJCLWL_WLID ");
            sSQL.Add("group by XLXSCLWLYL_CPWLID");
            sSQL.Add(") a ");
            sSQL.Add("where XLXSCLQD_GCID=:pGCID and a.WLID=XLXSCLQD_WLID ");

            // The same :pGCID parameter filters both the subquery and the updated rows, so
            // quantities do not cross factories.
            sSQL.ParamByName("pGCID").Value = FactoryComboBox.SelectedValue.Trim();
            dberp.ExecSQL(sSQL);
        }

        /// <summary>
        /// Writes sheet rows as usage records in batches of XX rows. For each batch it first
        /// deletes the factory's existing records with the same product and material pairs, then
        /// inserts the batch as one insert-select of 'union all' rows, so re-importing a pair
        /// replaces its quantity. Column 0 is the product material, 2 the material and 4 the
        /// quantity. Rows with either code blank are skipped but still count toward the batch size.
        /// Maintainer, user id and time are the same for every row.
        /// </summary>
        private void InsertXLXSCLWLYL(TDatabase dberp,SqlBuilder sSQL, DataSet ds)
        {
            int XX = 200;
            int Datarow = 1;
            SqlBuilder xSQL = new SqlBuilder(dberp);
            string strDelSQLIN = "";
            string strInsValue = "";
            string WHR = QuoteText(tSession.UserName);
            string WHRID = QuoteText(tSession.UserId);
            string WHSJ = System.DateTime.Now.ToString();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string CPWL = QuoteText(dr[0].ToString().Trim());
                string WL = QuoteText(dr[2].ToString().Trim());
                // Unparseable quantities become 0. When the default ToString gives scientific
                // notation, e.g. 1E-05, the value is written in fixed-point form with six
                // decimals, 0.000010, so the SQL literal is a plain number.
                double SL = CMISproConvert.StrToFloat(dr[4].ToString(),0);
                string SLStr = "0";
                if(SL.ToString().ToUpper().Contains("E"))
                {
                    SLStr = SL.ToString("0.000000");
                }
                else
                    SLStr = SL.ToString();

                // Codes are tested after quoting; doubling quotes does not turn a non-empty code
                // empty, so this matches testing the trimmed cell.
                if (!CPWL.Equals("") && !WL.Equals(""))
                {
                    // Each pair becomes one OR term of the delete filter and one select of the
                    // insert body; both strings grow until the next flush.
                    if (strDelSQLIN.Trim().Equals(""))
                        strDelSQLIN = string.Format("(XLXSCLWLYL_CPWLID='{0}' and XLXSCLWLYL_WLID='{1}')", CPWL, WL);
                    else
                        strDelSQLIN += string.Format(" or (XLXSCLWLYL_CPWLID='{0}' and XLXSCLWLYL_WLID='{1}')", CPWL, WL);

                    if (strInsValue.Trim().Equals(""))
                        strInsValue = string.Format("select '{0}' as GC,'{1}' as CPWL,'{2}' as WL,{3} as SL,'{4}' as WHR,'{5}' as WHRID,'{6}' as WHSJ ",
                            QuoteText(FactoryComboBox.SelectedValue.Trim()), CPWL, WL, SLStr, WHR, WHRID, WHSJ);
                    else
                        strInsValue += "\r\n union all \r\n" +
                            string.Format("select '{0}' as GC,'{1}' as CPWL,'{2}' as WL,{3} as SL,'{4}' as WHR,'{5}' as WHRID,'{6}' as WHSJ ",
                            QuoteText(FactoryComboBox.SelectedValue.Trim()), CPWL, WL, SLStr, WHR, WHRID, WHSJ);
                }

                // Datarow counts every sheet row from 1, so flushes happen after rows 200, 400 and
                // so on; e.g. 450 rows give two full flushes, and the last 50 go out after the
                // loop. A pair repeated within one batch reaches the insert twice, while a pair
                // repeated in a later batch is removed by that batch's delete before being
                // inserted again.
                if (Datarow >= XX && Datarow % XX == 0)
                {
                    if (!strDelSQLIN.Trim().Equals(""))
                    {
                        // The delete must precede the insert of the same batch; in the other order
                        // it would remove the rows just inserted.
                        xSQL.Clear();
                        xSQL.Add("delete from XLXSCLWLYL where XLXSCLWLYL_GCID=:pGCID ");
                        xSQL.Add(" and (" + strDelSQLIN + ")");
                        xSQL.ParamByName("pGCID").Value = FactoryComboBox.SelectedValue.Trim();
                        dberp.ExecSQL(xSQL);
                        strDelSQLIN = "";
                    }

                    if (!strInsValue.Trim().Equals(""))
                    {
                        sSQL.Clear();
                        sSQL.Add("insert into XLXSCLWLYL(XLXSCLWLYL_GCID,XLXSCLWLYL_CPWLID,XLXSCLWLYL_WLID,XLXSCLWLYL_SL,XLXSCLWLYL_WHR,XLXSCLWLYL_WHRID,XLXSCLWLYL_WHSJ) ");
                        sSQL.Add(strInsValue);
                        dberp.ExecSQL(sSQL);
                        strInsValue = "";
                    }
                }

                Datarow++;
            }

            // Flushes the last partial batch; when the row count is an exact multiple of XX, both
            // strings are already empty and nothing runs here.
            if (!strDelSQLIN.Trim().Equals(""))
            {
                xSQL.Clear();
                xSQL.Add("delete from XLXSCLWLYL where XLXSCLWLYL_GCID=:pGCID ");
                xSQL.Add(" and (" + strDelSQLIN + ")");
                xSQL.ParamByName("pGCID").Value = FactoryComboBox.SelectedValue.Trim();
                dberp.ExecSQL(xSQL);
                strDelSQLIN = "";
            }
            if (!strInsValue.Trim().Equals(""))
            {
                sSQL.Clear();
                sSQL.Add("insert into XLXSCLWLYL(XLXSCLWLYL_GCID,XLXSCLWLYL_CPWLID,XLXSCLWLYL_WLID,XLXSCLWLYL_SL,XLXSCLWLYL_WHR,XLXSCLWLYL_WHRID,XLXSCLWLYL_WHSJ) ");
                sSQL.Add(strInsValue);
                dberp.ExecSQL(sSQL);
                strInsValue = "";
            }
        }

        /// <summary>
        /// Only indexes 0 to 4 are compared, each trimmed header against the expected name in
        /// order. A missing table or a sheet with fewer columns throws inside the try, and the
        /// catch turns that into the same format message.
        /// </summary>
        private void ExcelColumnValid(System.Data.DataSet ds)
        {
            Dictionary<string, string> ExcelCol = new Dictionary<string, string>();
            ExcelCol.Add("0", "产品物料编码");
            ExcelCol.Add("1", "产品物料信息");
            ExcelCol.Add("2", "材料物料编码");
            ExcelCol.Add("3", "材料物料信息");
            ExcelCol.Add("4", "材料物料用量");
            ExcelCol.Add("5", "报价材料");

            for(int i=0;i <5;i++)
            {
                try
                {
                    if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(ExcelCol[i.ToString()].Trim()))
                    {
                        throw new Exception("导入文件的内容格式不正确，请按记录导出的excel格式调整导入文件！");
                    }
                }
                catch { throw new Exception("导入文件的内容格式不正确，请按记录导出的excel格式调整导入文件！"); }
            }
        }

        /// <summary>
        /// Any non-empty message from TExcelData.ReadExcel is treated as failure and replaced by a
        /// generic read error; otherwise the result replaces the DataSet passed by reference.
        /// </summary>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sMessage = "";
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sMessage);
            if (!sMessage.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！");
            }
        }
        /// <summary>
        /// Returns the trimmed cell text with CRLF and LF line breaks removed.
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

        /// <summary>
        /// SQL文本中的单引号转义
        /// </summary>
        private string QuoteText(string value)
        {
            if (value == null) return "";
            return value.Replace("'", "''");
        }
    }
}
