/*
 * Imports an uploaded Excel sheet of factor values into XLXSJGBYZZ1 for one price table and one
 * factor chosen in the combo box. On first load Page_Load stores the JGBID parameter in a hidden
 * field and lists that table's factors, each labelled with a unit chosen by JJFS. btnQD checks
 * that a file and a factor were chosen and opens a transaction. It then reads the workbook,
 * validates the headers and rows in ExcelColumnValid, and inserts or updates each row in
 * InsertYZZ1. Any exception rolls the whole import back and shows its message. On success it
 * clicks the opener's refresh button and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Runtime;
using BraraRia.N_MISPRO.AutoServant;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Attach;
using BraraRia.N_MODEL.FXGZ;
using BraraRia.N_WORKFLOW;


namespace BraraRia.CableSalesQuote
{
    public class PriceFactorImport : SingleCardBase
    {
        #region  窗体控件定义
        protected System.Web.UI.WebControls.Table ContentTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel GtLabel2;
        protected gtComboBox VoltageFactorComboBox;
        protected gtLabel FileLabel;
        protected gtAsyncFileUpload fupdPost;
        protected gtCheckBox InsertCheckBox;
        protected gtLabel GtLabel1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.HiddenField txtJGBID;
        #endregion

        #region  窗体参数定义
        private VoltageLevelAdjust entity = new VoltageLevelAdjust();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)(this.Page.Master); }
        }
        #endregion

        #region  窗体初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860017;
            UMName = "按型号规格电压等级标准调表价";
            CurMaster = this.Master;
            CurEntity = this.entity;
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

            //文件类型：1-附件 0-全部
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;
            // Limits the upload control to XLS and XLSX files.
            fupdPost.Filter = "XLS,XLSX";

            InitPage();

            if (!Page.IsPostBack)
            {
                // InsertYZZ1 reads the price table id from this hidden field at import time.
                this.txtJGBID.Value = PageParam.GetRTrimString("JGBID");
                // Insert is on by default. When it is unchecked, file rows with no existing record
                // are skipped and only existing records are updated.
                this.InsertCheckBox.Checked = true;

                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sSQL = new SqlBuilder(dberp);
                sSQL.Clear();
                sSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                sSQL.Add("  from XLXSTZYZ");
                // Lists only factors of this price table that match the fixed MXBH and TJYS
                // values, ordered by YZID and then XSXH.
                sSQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' ");
                sSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
                sSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                sSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value;
                DataSet dsYZ = dberp.OpenDataSet(sSQL);
                VoltageFactorComboBox.ClearItems();
                for (int i = 0; i < dsYZ.Tables[0].Rows.Count; i++)
                {
                    string sJJDW = "";
                    // JJFS "JJ" gets "(元)", "JD" or "KD" gets "(%)", and anything else gets no
                    // suffix. A factor named F with JD is shown as "F(%)". That exact text must
                    // later head column 5 of the sheet.
                    if (dsYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    {
                        sJJDW = "(元)";
                    }
                    else if (dsYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || dsYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                    {
                        sJJDW = "(%)";
                    }
                    VoltageFactorComboBox.Items.Add(new System.Web.UI.WebControls.ListItem(dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJJDW, dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
            }
        }
        #endregion

        #region  窗体事件
        //确定按钮
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // An empty FilePath means nothing has been uploaded yet.
            if (this.fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }

            if (VoltageFactorComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择待设置的调价因子！");
                return;
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                // The transaction opens before the file is read. A failed read or validation
                // therefore ends in the same rollback path as a failed write.
                dberp.BeginTrans();
                DataSet ds = new DataSet();
                // On x86, XLBJDUtils reads the file with arguments 0 and "". Otherwise ReadWJ uses
                // TExcelData. Either way only ds.Tables[0] is used.
                if (AppRuntime.BitType == AppBitType.X86)
                    ds = XLBJDUtils.ReadFromExcelFile(this.fupdPost.FilePath, 0, "");
                else
                    ReadWJ(this.fupdPost.FilePath, ref ds);

                //判断导入的Excel 是否列整齐，因为现在用服务器导出的文件，部分地市存在列不整齐
                ExcelColumnValid(ds);

                InsertYZZ1(dberp, sSQL, ds);

                dberp.CommitTrans();
                ShowMessage("设置完成！");
                DialogOperationScript DialogScript = new DialogOperationScript(this);
                // The opener's refresh button id arrives as the btnRefresh1CID parameter.
                DialogScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
                DialogScript.CloseSelf();
                DialogScript.Execute();
            }
            catch (Exception ex)
            {
                // Clears the progress caption set before the import.
                lblTitle.Text = "";
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }
        }

        //取消按钮 
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
        #endregion

        //插入或修改线缆型号规格表
        private void InsertYZZ1(TDatabase dberp, SqlBuilder sSQL, DataSet ds)
        {
            // Maps XLBZID to XLBZLXMC for GetBZXLZBZID. Dictionary.Add throws on a repeated
            // XLBZ_XLBZID, which aborts the import.
            Dictionary<string, string> DictXLBZ = new Dictionary<string, string>();
            //标准
            DictXLBZ.Clear();
            sSQL.Clear();
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet dsTempXLBZ = dberp.OpenDataSet(sSQL);
            if (dsTempXLBZ.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsTempXLBZ.Tables[0].Rows.Count; i++)
                {
                    DictXLBZ.Add(dsTempXLBZ.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), dsTempXLBZ.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }
            string sDEFAULTBZID = XLBJDUtils.GetDefaultXLBZID();

            // The option value decides how the multiplication sign in the spec text is normalised.
            string sOption = GetOption(102579000, "XLJGU007");
            foreach (DataRow Drw in ds.Tables[0].Rows)
            {
                string sXLXH = sGetCellTest(Drw, 0).Trim();
                string sXLGG = sGetCellTest(Drw, 1).Trim();
                if (sOption.Equals("A"))
                {
                    // "A" maps x, X and * all to ×, so "3x2.5" becomes "3×2.5". "B" below maps all
                    // of them to *, so "3×2.5" becomes "3*2.5". Any other option leaves the text
                    // as typed.
                    sXLGG = sXLGG.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                }
                else if (sOption.Equals("B"))
                {
                    sXLGG = sXLGG.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                }

                string sXLBZID = sGetCellTest(Drw, 2).Trim();
                // An empty standard cell is passed on as a single space. GetBZXLZBZID then
                // resolves it together with the default id and the dictionary.
                if (sXLBZID.Equals("")) sXLBZID = " ";
                sXLBZID = XLBJDUtils.GetBZXLZBZID(sXLBZID, sDEFAULTBZID, DictXLBZ);

                string sDYDJID = sGetCellTest(Drw, 3).Trim();

                string sTJDH = "";
                // Column 6 is read only when a column named 调价代号 exists; otherwise an empty code
                // is stored.
                if (ds.Tables[0].Columns.Contains("调价代号"))
                    sTJDH = sGetCellTest(Drw, 5).Trim();

                sSQL.Clear();
                // The full key is the price table, model, spec, voltage, standard and factor. A
                // match leads to an update; no match leads to an insert, or to nothing when insert
                // is off. A key repeated in the file is inserted once and then updated in the same
                // transaction, so the later row's value remains.
                sSQL.Add("select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID and XLXSJGBYZZ1_DYDJID=:pDYDJID and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_YZID=:pYZID");
                sSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                sSQL.ParamByName("pXLXHID").Value = sXLXH;
                sSQL.ParamByName("pXLGGID").Value = sXLGG;
                sSQL.ParamByName("pDYDJID").Value = sDYDJID;
                sSQL.ParamByName("pXLBZID").Value = sXLBZID;
                sSQL.ParamByName("pYZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                if (dberp.OpenDataSet(sSQL).Tables[0].Rows.Count == 0)
                {
                    if (this.InsertCheckBox.Checked == true)
                    {
                        sSQL.Clear();
                        sSQL.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                        sSQL.Add(" values(:XLXSJGBYZZ1_JGBID,:XLXSJGBYZZ1_XLXHID,:XLXSJGBYZZ1_XLGGID,:XLXSJGBYZZ1_DYDJID,:XLXSJGBYZZ1_XLBZID,:XLXSJGBYZZ1_YZID,:XLXSJGBYZZ1_YZZ,:XLXSJGBYZZ1_TJDH,:XLXSJGBYZZ1_WHR,:XLXSJGBYZZ1_WHRID,:XLXSJGBYZZ1_WHSJ)");
                        sSQL.ParamByName("XLXSJGBYZZ1_JGBID").Value = this.txtJGBID.Value.Trim();
                        sSQL.ParamByName("XLXSJGBYZZ1_XLXHID").Value = sXLXH;
                        sSQL.ParamByName("XLXSJGBYZZ1_XLGGID").Value = sXLGG;
                        sSQL.ParamByName("XLXSJGBYZZ1_DYDJID").Value = sDYDJID;
                        sSQL.ParamByName("XLXSJGBYZZ1_XLBZID").Value = sXLBZID;
                        sSQL.ParamByName("XLXSJGBYZZ1_YZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                        // A blank cell is stored as 0. Non-blank text that cannot be read was
                        // already rejected during validation.
                        sSQL.ParamByName("XLXSJGBYZZ1_YZZ").Value = CMISproConvert.StrToFloat(sGetCellTest(Drw, 4), 0d);
                        sSQL.ParamByName("XLXSJGBYZZ1_TJDH").Value = sTJDH;
                        // The maintainer columns record the session's user name, user id and
                        // current server time.
                        sSQL.ParamByName("XLXSJGBYZZ1_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("XLXSJGBYZZ1_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("XLXSJGBYZZ1_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sSQL);
                    }
                }
                else
                {
                    sSQL.Clear();
                    // Changes only the value, the adjust code and the maintainer columns; the key
                    // columns stay as they were.
                    sSQL.Add("update XLXSJGBYZZ1 set XLXSJGBYZZ1_YZZ=:XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH=:XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR=:XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID=:XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ=:XLXSJGBYZZ1_WHSJ");
                    sSQL.Add(" where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID");
                    sSQL.Add("   and XLXSJGBYZZ1_XLXHID=:XLXSJGBYZZ1_XLXHID");
                    sSQL.Add("   and XLXSJGBYZZ1_XLGGID=:XLXSJGBYZZ1_XLGGID");
                    sSQL.Add("   and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID");
                    sSQL.Add("   and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID");
                    sSQL.Add("   and XLXSJGBYZZ1_YZID=:XLXSJGBYZZ1_YZID");
                    sSQL.ParamByName("XLXSJGBYZZ1_JGBID").Value = this.txtJGBID.Value.Trim();
                    sSQL.ParamByName("XLXSJGBYZZ1_XLXHID").Value = sXLXH;
                    sSQL.ParamByName("XLXSJGBYZZ1_XLGGID").Value = sXLGG;
                    sSQL.ParamByName("XLXSJGBYZZ1_DYDJID").Value = sDYDJID;
                    sSQL.ParamByName("XLXSJGBYZZ1_XLBZID").Value = sXLBZID;
                    sSQL.ParamByName("XLXSJGBYZZ1_YZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                    sSQL.ParamByName("XLXSJGBYZZ1_YZZ").Value = CMISproConvert.StrToFloat(sGetCellTest(Drw, 4), 0d);
                    sSQL.ParamByName("XLXSJGBYZZ1_TJDH").Value = sTJDH;
                    sSQL.ParamByName("XLXSJGBYZZ1_WHR").Value = tSession.UserName;
                    sSQL.ParamByName("XLXSJGBYZZ1_WHRID").Value = tSession.UserId;
                    sSQL.ParamByName("XLXSJGBYZZ1_WHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(sSQL);
                }
            }
        }

        //列是否齐整
        private void ExcelColumnValid(DataSet ds)
        {
            // Expected headers are matched by position. Column 5 must equal the selected factor's
            // display text including its unit suffix, for example "F(%)".
            Dictionary<string, string> DictColumn = new Dictionary<string, string>();
            DictColumn.Add("0", "型号");
            DictColumn.Add("1", "规格");
            DictColumn.Add("2", "标准");
            DictColumn.Add("3", "电压等级");
            DictColumn.Add("4", this.VoltageFactorComboBox.SelectedItem.Text.Trim());
            // A sheet with fewer than five columns makes Columns[i] throw
            // IndexOutOfRangeException. Its message is then shown as the import error.
            for (int i = 0; i < 5; i++)
            {
                if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(DictColumn[i.ToString()].Trim()))
                {
                    throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、规格、标准、电压等级、" + this.VoltageFactorComboBox.SelectedItem.Text.Trim() + "！");                
                }
            }
            // An optional sixth column must be 调价代号. Columns after the sixth are not checked.
            if (ds.Tables[0].Columns.Count > 5)
            {
                if (!ds.Tables[0].Columns[5].ColumnName.Trim().Equals("调价代号"))
                    throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、规格、标准、电压等级、" + this.VoltageFactorComboBox.SelectedItem.Text.Trim() + "、调价代号！");
            }

            List<string> ListXLXH = new List<string>();
            List<string> ListXLBZ = new List<string>();
            List<string> ListXLDYDJID = new List<string>();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);

            sSQL.Clear();
            // Only active models are kept, with a null TYBZ counted as 'N'. Values are upper-cased
            // so that file cells match regardless of case.
            sSQL.Add(" select XLXHB_XLXHID from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by XLXHB_XLXHID ");
            DataSet ds2 = dberp.OpenDataSet(sSQL);
            if (ds2.Tables[0].Rows.Count > 0)
            {
                ListXLXH.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    if (!ListXLXH.Contains(ds2.Tables[0].Rows[i][0].ToString().Trim().ToUpper()))
                        ListXLXH.Add(ds2.Tables[0].Rows[i][0].ToString().Trim().ToUpper());
                }
            }

            Dictionary<string, string> DictXLBZ = new Dictionary<string, string>();
            DictXLBZ.Clear();
            sSQL.Clear();
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet dsTempXLBZ = dberp.OpenDataSet(sSQL);
            if (dsTempXLBZ.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsTempXLBZ.Tables[0].Rows.Count; i++)
                {
                    DictXLBZ.Add(dsTempXLBZ.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), dsTempXLBZ.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                    if (!ListXLBZ.Contains(dsTempXLBZ.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim()))
                        ListXLBZ.Add(dsTempXLBZ.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim());
                }
            }

            sSQL.Clear();
            // Only active voltage levels are kept, with a null TYBZ counted as blank.
            sSQL.Add(" select XLDYDJB_DYDJID from XLDYDJB where isnull(XLDYDJB_TYBZ,' ')<>'Y' order by XLDYDJB_XH ");
            ds2 = dberp.OpenDataSet(sSQL);
            if (ds2.Tables[0].Rows.Count > 0)
            {
                ListXLDYDJID.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    if (!ListXLDYDJID.Contains(ds2.Tables[0].Rows[i][0].ToString().Trim().ToUpper()))
                        ListXLDYDJID.Add(ds2.Tables[0].Rows[i][0].ToString().Trim().ToUpper());
                }
            }

            string sDEFAULTBZID = XLBJDUtils.GetDefaultXLBZID();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Cells are trimmed and upper-cased before lookup, so an empty cell fails too.
                // Data row i is reported as sheet row i+2 because the header fills row 1, so the
                // first data row is reported as row 2.
                if (!ListXLXH.Contains(ds.Tables[0].Rows[i][0].ToString().Trim().ToUpper()))
                {
                    throw new Exception("第" + (i + 2).ToString() + "行型号为空或不存在或已停用，不允许导入！");
                }

                if (!ListXLDYDJID.Contains(ds.Tables[0].Rows[i][3].ToString().Trim().ToUpper()))
                {
                    throw new Exception("第" + (i + 2).ToString() + "行电压等级为空或不存在或已停用，不允许导入！");
                }

                // The value is read as the import stores it (CMISproConvert.StrToFloat); only text
                // it cannot read would be stored as 0.
                string sYZZ = sGetCellTest(ds.Tables[0].Rows[i], 4);
                if (!sYZZ.Equals("") && double.IsNaN(CMISproConvert.StrToFloat(sYZZ, double.NaN)))
                {
                    throw new Exception("第" + (i + 2).ToString() + "行" + this.VoltageFactorComboBox.SelectedItem.Text.Trim() + "不是有效数值，不允许导入！");
                }
            }        
        }

        //读取上传的文件
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {           
            string errtext = "";         
            // The reader reports problems through errtext instead of throwing. Any non-empty text
            // is raised here and ends in the rollback in btnQD.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref errtext);
            if (!errtext.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + errtext);
            }                
        }

        //获取文件中单元格的值：单行内换行清除处理
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Removes line breaks inside a cell, so "YJV\r\n22" reads as "YJV22".
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
    }
}
