/*
 * Imports an uploaded Excel sheet of per-specification factor values into XLXSJGBYZZA for one
 * price table (JGBID). On first load the page keeps the JGBID from its page parameters in a hidden
 * field and fills the factor drop-down from XLXSTZYZ. On confirm it checks that a file and a
 * factor are chosen, reads the sheet, validates its three headers, and then writes one row per
 * sheet row, all inside one database transaction. The selected factor supplies both the YZID
 * written to every row and the header the third column must carry. On success the owner page is
 * asked to refresh and the dialog closes; any exception rolls back every row.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using DevExpress.XtraSpreadsheet.Export.Rtf;
using BraraRia.N_MISPROAS;
using System.Collections.Generic;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Model;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Task;
using BraraRia.N_COMPRESS;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    public partial class PriceFactorImportPage2 : SingleCardBase
    {
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; nothing else in this file uses it.
        /// </summary>
        private PriceAdjustmentTable entity = new PriceAdjustmentTable();
        /// <summary>
        /// 载入时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

            UMID = enumUM.按产品目录规格调表价;
            UMName = "按产品目录规格调表价";

            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;

            // Every standard toolbar button of the master card is turned off, so the dialog acts
            // only through its own confirm and cancel handlers.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Uploads go to temporary storage and are limited to XLS and XLSX files.
            fupdPost.FileSaveType = BraraRia.N_CONTROL.gtAsyncFileUpload.DFileSaveType.Temp;
            fupdPost.Filter = "XLS,XLSX";

            InitPage(); 

            if (!IsPostBack)
            {
                // Kept in a hidden field so the JGBID survives postbacks; InsertYZZA reads it from
                // there rather than from the page parameters.
                txtJGBID.Value = PageParam.GetRTrimString("JGBID");

                InsertCheckBox.Checked = true;

                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sSQL = new SqlBuilder(dberp);
                sSQL.Clear();
                sSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                sSQL.Add("  from XLXSTZYZ");
                // Only factors of the given price table with MXBH 'JZJ' and TJYS 'A' are offered.
                sSQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='A' ");
                sSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
                sSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                sSQL.ParamByName("pJGBID").Value = txtJGBID.Value;
                DataSet aDataSet = dberp.OpenDataSet(sSQL);
                FactorComboBox.ClearItems();
                for (int i = 0; i < aDataSet.Tables[0].Rows.Count; i++)
                {
                    // The suffix marks the unit: JJ shows "(元)", JD or KD show "(%)", and any
                    // other JJFS gets none. It becomes part of the item text that ExcelColumnValid
                    // expects as the third header, so a factor "X" with JJFS JD needs the header
                    // "X(%)".
                    string sJJName = "";
                    if (aDataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    {
                        sJJName = "(元)";
                    }
                    else if (aDataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || aDataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                    {
                        sJJName = "(%)";
                    }
                    FactorComboBox.Items.Add(new ListItem(aDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim()+sJJName, aDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
            }
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // An empty FilePath means no file has been uploaded yet.
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");

                return;
            }
            // The factor is needed both as the YZID written to every row and for the header check.
            if (FactorComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择待设置的调价因子！");

                return;
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                // The transaction starts before the file is read, so a read error, a header
                // mismatch or a failed statement all land in the catch and roll back every row
                // written so far.
                dberp.BeginTrans();

                DataSet ds = new DataSet();
                // 32-bit processes read through XLBJDUtils and other processes use ReadWJ; either
                // way only the first table of the DataSet is used afterwards.
                if (AppRuntime.BitType == AppBitType.X86)
                    ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                else
                    ReadWJ(fupdPost.FilePath, ref ds);

                ExcelColumnValid(ds);

                InsertYZZA(dberp, sSQL, ds);

                dberp.CommitTrans();

                ShowMessage("设置完成！");

                // After the commit, the owner button whose client ID arrives as btnRefresh1CID is
                // clicked to refresh the owner, and then this dialog closes itself.
                DialogOperationScript test = new DialogOperationScript(this);
                test.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
                test.CloseSelf();
                test.Execute();
            }
            catch (Exception exc)
            {
                // Clears the progress text that was set before the import.
                lblTitle.Text = "";
                dberp.RollbackTrans();
                ShowMessage(exc.Message);
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        //插入或更新调价因子值
        private void InsertYZZA(TDatabase dberp, SqlBuilder sSQL, DataSet ds)
        {
            // The option decides how the multiplication sign in the specification is normalised
            // below; any value other than A or B leaves the specification as typed.
            string sOption = GetOption(102579000, "XLJGU007");//102579000 价格库品牌、系列、规格维护模式

            string sCPMLID;
            string sXLGGID;
            foreach (DataRow rw in ds.Tables[0].Rows)
            {
                // Columns are read by position (0, 1 and 2, the last being the factor value);
                // ExcelColumnValid has already checked their headers.
                sCPMLID = sGetCellTest(rw, 0).Trim();//产品目录ID
                sXLGGID = sGetCellTest(rw, 1).Trim();//规格

                #region 处理规格中乘号问题 begin
                if (sOption.Equals("A"))
                {
                    // The chain funnels every sign into ×: "3x2.5" becomes "3X2.5", then "3*2.5",
                    // then "3×2.5", and an existing "×" is left as it is.
                    sXLGGID = sXLGGID.Replace("x", "X").Replace("X", "*").Replace("*", "×");

                }
                else if (sOption.Equals("B"))
                {
                    // Here everything ends as *: "3x2.5" and "3×2.5" both become "3*2.5".
                    sXLGGID = sXLGGID.Replace("x", "X").Replace("X", "*").Replace("×", "*");

                }
                #endregion 处理规格中乘号问题 end
                sSQL.Clear();
                // A row is identified by JGBID, CPMLID, the normalised XLGGID and the selected
                // YZID; whether it is found decides between insert and update.
                sSQL.Add("select 1 from XLXSJGBYZZA where XLXSJGBYZZA_JGBID=:pJGBID and XLXSJGBYZZA_CPMLID=:pCPMLID and XLXSJGBYZZA_XLGGID=:pXLGGID  and XLXSJGBYZZA_YZID=:pYZID");
                sSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                sSQL.ParamByName("pCPMLID").Value = sCPMLID;
                sSQL.ParamByName("pXLGGID").Value = sXLGGID;
                sSQL.ParamByName("pYZID").Value = FactorComboBox.SelectedValue.Trim();
                DataSet existsSet = dberp.OpenDataSet(sSQL);
                if (existsSet.Tables[0].Rows.Count == 0)
                {
                    // With the checkbox cleared (it starts checked on first load), sheet rows that
                    // have no stored row yet are skipped silently, so only existing values are
                    // updated.
                    if (InsertCheckBox.Checked)
                    {
                        sSQL.Clear();
                        sSQL.Add("insert into XLXSJGBYZZA(XLXSJGBYZZA_JGBID,XLXSJGBYZZA_CPMLID,XLXSJGBYZZA_XLGGID,XLXSJGBYZZA_YZID,XLXSJGBYZZA_YZZ,XLXSJGBYZZA_WHR,XLXSJGBYZZA_WHRID,XLXSJGBYZZA_WHSJ)");
                        sSQL.Add(" values(:XLXSJGBYZZA_JGBID,:XLXSJGBYZZA_CPMLID,:XLXSJGBYZZA_XLGGID,:XLXSJGBYZZA_YZID,:XLXSJGBYZZA_YZZ,:XLXSJGBYZZA_WHR,:XLXSJGBYZZA_WHRID,:XLXSJGBYZZA_WHSJ)");
                        sSQL.ParamByName("XLXSJGBYZZA_JGBID").Value = txtJGBID.Value.Trim();
                        sSQL.ParamByName("XLXSJGBYZZA_CPMLID").Value = sCPMLID;
                        sSQL.ParamByName("XLXSJGBYZZA_XLGGID").Value = sXLGGID;
                        sSQL.ParamByName("XLXSJGBYZZA_YZID").Value = FactorComboBox.SelectedValue.Trim();
                        sSQL.ParamByName("XLXSJGBYZZA_YZZ").Value = CMISproConvert.StrToFloat(sGetCellTest(rw, 2), 0);
                        sSQL.ParamByName("XLXSJGBYZZA_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("XLXSJGBYZZA_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("XLXSJGBYZZA_WHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sSQL);
                    }
                }
                else
                {
                    // Existing rows get the new value, and the current user and time are recorded
                    // as maintainer.
                    sSQL.Clear();
                    sSQL.Add("update XLXSJGBYZZA set XLXSJGBYZZA_YZZ=:XLXSJGBYZZA_YZZ,XLXSJGBYZZA_WHR=:XLXSJGBYZZA_WHR,XLXSJGBYZZA_WHRID=:XLXSJGBYZZA_WHRID,XLXSJGBYZZA_WHSJ=:XLXSJGBYZZA_WHSJ");
                    sSQL.Add(" where XLXSJGBYZZA_JGBID=:XLXSJGBYZZA_JGBID");
                    sSQL.Add("   and XLXSJGBYZZA_CPMLID=:XLXSJGBYZZA_CPMLID");
                    sSQL.Add("   and XLXSJGBYZZA_XLGGID=:XLXSJGBYZZA_XLGGID");
                    sSQL.Add("   and XLXSJGBYZZA_YZID=:XLXSJGBYZZA_YZID");
                    sSQL.ParamByName("XLXSJGBYZZA_JGBID").Value = txtJGBID.Value.Trim();
                    sSQL.ParamByName("XLXSJGBYZZA_CPMLID").Value = sCPMLID;
                    sSQL.ParamByName("XLXSJGBYZZA_XLGGID").Value = sXLGGID;
                    sSQL.ParamByName("XLXSJGBYZZA_YZID").Value = FactorComboBox.SelectedValue.Trim();
                    sSQL.ParamByName("XLXSJGBYZZA_YZZ").Value = CMISproConvert.StrToFloat(sGetCellTest(rw, 2), 0);
                    sSQL.ParamByName("XLXSJGBYZZA_WHR").Value = tSession.UserName;
                    sSQL.ParamByName("XLXSJGBYZZA_WHRID").Value = tSession.UserId;
                    sSQL.ParamByName("XLXSJGBYZZA_WHSJ").Value = System.DateTime.Now;
                    dberp.ExecSQL(sSQL);
                }
            }
        }

        /// <summary>
        /// 判断导入的EXCEL文件格式是不是模板指定的格式
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            // Keys are the column positions as strings, compared with the trimmed DataSet column
            // names.
            Dictionary<string, string> ColumnName = new Dictionary<string, string>();
            ColumnName.Add("0", "产品目录ID");
            ColumnName.Add("1", "规格");
            ColumnName.Add("2", FactorComboBox.SelectedItem.Text.Trim());

            // Only the first three columns are checked and extra columns are ignored; a mismatch
            // throws, which btnQD_Click turns into a rollback and a message.
            for (int i = 0; i < 3; i++)
            {
                if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(ColumnName[i.ToString()].Trim()))
                {
                    throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：产品目录ID、规格、" + FactorComboBox.SelectedItem.Text.Trim() + "！");
                }
            }
        }

        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sErrMsg = "";
            // A non-empty error text from the reader is turned into an exception so the import
            // aborts and rolls back.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", ""
                                           , false, ref sErrMsg);
            if (!sErrMsg.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + sErrMsg);
            }
        }
        /// <summary>
        /// 该方法过滤掉读取EXCEL中的含有回车和换行符的项，否则计算会有问题
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Trim runs first and then inner line breaks are dropped, so "12\r\n5 " becomes "125";
            // a lone "\r" stays in place.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
    }
}
