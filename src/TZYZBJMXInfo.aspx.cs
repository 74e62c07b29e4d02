/*
 * Edits the values of up to twenty price-adjustment factors, BJ01 to BJ20, for one price table and
 * one payment type, stored as one XLXSBJDYZZ1 row per factor. The page parameter TJYZList drives
 * the whole page; it is a comma-separated list whose entries start with a factor ID and "|".
 * SetTJYZLable labels and formats the boxes on every request, SetControlState unlocks only the
 * listed boxes, LoadRecord fills them, DataLogicValid blocks duplicates, and
 * Master_AfterSaveAction rewrites the rows. The hidden txtOLD_PJLX carries the payment type last
 * loaded or saved across postbacks, and the two report methods pivot the same rows into one column
 * per factor.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价调价因子 - 界面处理单元
    /// </summary>
    public class PaymentFactorDetailPage : SingleCardBase
    {
        protected gtLabel GtLabel7;
        protected gtComboBox cbxPJLX;
        protected gtLabel lblTJYZ1;
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblTJYZ11;
        protected gtNumTextBox txtTJYZ11;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblTJYZ12;
        protected gtNumTextBox txtTJYZ12;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblTJYZ13;
        protected gtNumTextBox txtTJYZ13;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblTJYZ14;
        protected gtNumTextBox txtTJYZ14;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblTJYZ15;
        protected gtNumTextBox txtTJYZ15;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblTJYZ16;
        protected gtNumTextBox txtTJYZ16;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblTJYZ17;
        protected gtNumTextBox txtTJYZ17;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblTJYZ18;
        protected gtNumTextBox txtTJYZ18;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblTJYZ19;
        protected gtNumTextBox txtTJYZ19;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;
        protected gtLabel lblTJYZ20;
        protected gtNumTextBox txtTJYZ20;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Price table ID, copied from the page parameter on new or copy, and used as a key in
        /// every query and write on this page.
        /// </summary>
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// Payment type of the record as last loaded or saved; LoadRecord uses it as the key on
        /// postback, and DataLogicValid compares it with the combo to tell whether an edit changed
        /// the payment type.
        /// </summary>
        protected HiddenField txtOLD_PJLX;

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// Record container handed to the base page as CurEntity; LoadRecord puts the keys JGBID,
        /// PJLX and YZID into its Param before base.LoadRecord runs.
        /// </summary>
        private PriceTableFactorValue entity = new PriceTableFactorValue();

        protected void Page_Load(object sender, EventArgs e)
        {
            //用户的维度ID：用于确定【按钮功能权限】范围
            UMID = 100860019;
            UMName = "按付款方式调报价";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;

            //==============以上代码，开发人员修改时，根据需要进行修改==============
            SetTJYZLable();
            // FirstYZID is copied into txtYZID on the first load only; on postback the hidden
            // field keeps whatever value it was given last.
            if (!IsPostBack)
            {
                InitControls();
            }
            //初始化页面
            InitPage();
        }

        protected override void ReportDataSetAdd()
        {

            TDatabase curDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL1 = new SqlBuilder(curDatabase);
            //获取调价因子数据
            SQL1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            // This factor query uses the same filter and order as the one in ReportRecordSetAdd,
            // so each field TZYZ_<id> added below has a matching column in the pivot query.
            DataSet dsTJYZ = curDatabase.OpenDataSet(SQL1);

            for (int i = 0; i < dsTJYZ.Tables[0].Rows.Count; i++)
            {
                string sDC = "TZYZ_" + dsTJYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sFC = dsTJYZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();

                // Adds a field named TZYZ_<id>, captioned with the factor name, to the dataset
                // XLXSBJDYZZ1.
                AddUserReportField("XLXSBJDYZZ1", sDC, sFC, "N");

            }

            base.ReportDataSetAdd();
        }

        protected override void ReportRecordSetAdd()
        {
            TDatabase curDatabase = TContextDatabases.GetDatabase("DBERP");
            //15、添加一个打印的附加数据接口查询，数据集名称默认为XLXSBJDYZZ1

            SqlBuilder PSQL = new SqlBuilder(curDatabase);

            SqlBuilder SQL1 = new SqlBuilder(curDatabase);
            SQL1.Clear();
            //获取调价因子数据
            SQL1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            SQL1.Add("  from XLXSTZYZ");
            SQL1.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dsTJYZ = curDatabase.OpenDataSet(SQL1);

            for (int i = 0; i < dsTJYZ.Tables[0].Rows.Count; i++)
            {
                // Each factor adds one summed column that keeps only that factor's value, turning
                // the per-factor rows into columns. For factors BJ01 and BJ02 the list grows to
                // ",sum(decode(..., 'BJ01', ...)) as TZYZ_BJ01,sum(decode(..., 'BJ02', ...)) as
                // TZYZ_BJ02".
                PSQL.Add(string.Format(",sum(decode(XLXSBJDYZZ1_YZID, '{0}', XLXSBJDYZZ1_YZZ, 0)) as TZYZ_{0}",
                    dsTJYZ.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The leading constant 1 lets every factor column start with a comma and keeps the
            // select list valid when no factors exist. Key values are inlined with single quotes
            // doubled. With at least one factor, the aggregates have no group by, so they yield a
            // single row.
            PSQL.Text = "select 1" + PSQL.Text + " from XLXSBJDYZZ1 where XLXSBJDYZZ1_JGBID='" + this.txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZ1_PJLX= '" + this.cbxPJLX.SelectedValue.Trim().Replace("'", "''") + "'";

            AddUserReportSQL("XLXSBJDYZZ1", PSQL);
            base.ReportRecordSetAdd();
        }

        //根据控制变量的值，设置控件的状态
        protected override void SetControlState()
        {
            base.SetControlState();
            //维护人
            txtWHR.Enabled = false;
            //维护时间
            datWHSJ.Enabled = false;

            //所有因子的值，都是不允许录入的需通过调价因子目录第定价因子目录维护增删调价因子
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy
                || ControlState == TControlState.Edit)
            {
                // Locks all twenty boxes first, then re-enables those whose ID appears in
                // TJYZList. Box names use the unpadded number (txtTJYZ3), while factor IDs are
                // padded (BJ03).
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    txtYZZ.Enabled = false;
                }
                string[] TJYZList = PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < TJYZList.Length; i++)
                {
                    for (int iJ = 1; iJ <= 20; iJ++)
                    {
                        string sYZID = ("BJ" + iJ.ToString().PadLeft(2, '0') + "|");
                        gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + iJ.ToString().Trim());

                        // Comparing the prefix together with its trailing "|" matches the whole ID
                        // rather than just its start.
                        if (TJYZList[i].StartsWith(sYZID))
                        {
                            txtYZZ.Enabled = true;
                        }
                    }
                }
            }
        }

        //从数据库中取出一条记录
        protected override void LoadRecord()
        {
            // On first load the keys come from the page parameters. On postback they come from the
            // hidden fields, with the payment type taken from txtOLD_PJLX, so the stored record is
            // found even when the combo has since been changed.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ1_JGBID", PageParam.GetRTrimString("XLXSBJDYZZ1_JGBID"));
                entity.Param.Add("XLXSBJDYZZ1_PJLX", PageParam.GetRTrimString("XLXSBJDYZZ1_PJLX"));
                entity.Param.Add("XLXSBJDYZZ1_YZID", PageParam.GetRTrimString("XLXSBJDYZZ1_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZ1_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ1_PJLX", txtOLD_PJLX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ1_YZID", txtYZID.Value.Trim());
            }

            base.LoadRecord();
            // Records the payment type just loaded, so that later postbacks and DataLogicValid
            // compare against it.
            txtOLD_PJLX.Value = this.cbxPJLX.SelectedValue.Trim();
            //根据配件类型、因子ID、价格表ID查询数据赋值
            TDatabase curDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL1 = new SqlBuilder(curDatabase);
            SQL1.Clear();

            SQL1.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", 1));
            SQL1.Add(string.Format(" where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_PJLX=:pPJLX  order by XLXSBJDYZZ{0}_YZID", 1));
            SQL1.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            SQL1.ParamByName("pPJLX").Value = this.cbxPJLX.SelectedValue.Trim();

            // Reads every stored value for this price table and the combo's payment type. A row is
            // shown only if its ID followed by "|" occurs in TJYZList, and only in the box whose
            // BJnn equals that ID; boxes for unlisted factors are left untouched.
            DataSet ds = curDatabase.OpenDataSet(SQL1);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sYZID = ds.Tables[0].Rows[i][0].ToString().Trim();
                // StrToFloat turns the stored text into a double for the numeric box.
                double fYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());
                if (PageParam.GetRTrimString("TJYZList").Contains(sYZID + "|"))
                {
                    for (int iK = 1; iK <= 20; iK++)
                    {
                        string sTJYZ = "BJ" + iK.ToString().PadLeft(2, '0');
                        //根据SYZID的值，定位到对应的录入框赋值
                        gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + iK.ToString().Trim());
                        if (sYZID.Equals(sTJYZ))
                            txtTJYZ.Value = fYZZ;
                    }
                }
            }
        }

        //新增时记录时候设置默认值
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            // A new record takes its price table from the page parameter and is stamped with the
            // current user, user ID and time.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ1_JGBID");
            txtWHR.Text = tSession.UserName;
            //维护人ID
            txtWHRID.Value = tSession.UserId;
            //维护时间
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

        }

        //复制时记录时候设置默认值
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            // Copy sets the same defaults as a new record, so the copy belongs to the caller's
            // price table and carries the current user and time.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ1_JGBID");
            txtWHR.Text = tSession.UserName;
            //维护人ID
            txtWHRID.Value = tSession.UserId;
            //维护时间
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

        }

        //添加或修改记录时，录入数据的效验  
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;

            TDatabase curDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL1 = new SqlBuilder(curDatabase);
            // Checks each listed factor in turn and stops at the first conflict.
            string[] TJYZList = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < TJYZList.Length; i++)
            {
                // Adding or copying is refused if any listed factor already has a row for this
                // price table and payment type. Example: if BJ02 is stored under payment type 01,
                // saving a new record with 01 fails with a message naming the BJ02 entry and
                // "01|<name>".
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    //检查：新价格表，因子ID对应的付款方式是否未曾维护过？
                    SQL1.Clear();
                    SQL1.Add("select XLXSBJDYZZ1_PJLX ");
                    SQL1.Add("from XLXSBJDYZZ1 ");
                    SQL1.Add("where XLXSBJDYZZ1_JGBID=:pJGBID and XLXSBJDYZZ1_YZID=:pYZID and XLXSBJDYZZ1_PJLX =:pPJLX  ");
                    SQL1.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    SQL1.ParamByName("pYZID").Value = TJYZList[i].Split('|')[0];
                    SQL1.ParamByName("pPJLX").Value = this.cbxPJLX.SelectedValue.Trim();
                    DataSet ds = curDatabase.OpenDataSet(SQL1);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string sFKFSIDMC = GetFKFSIDMC(ds.Tables[0].Rows[0]["XLXSBJDYZZ1_PJLX"].ToString());
                        // The message drops "(X)" from the factor entry and shows the payment type
                        // as ID|name from GetFKFSIDMC, or an empty string if that lookup finds
                        // nothing.
                        ShowMessage(string.Format("因子{0}已经维护了{1}付款方式，不允许保存！", TJYZList[i].Replace("(X)", ""), sFKFSIDMC));
                        return false;
                    }
                }
                else
                {
                    // When editing, the check runs only if the payment type differs from the one
                    // loaded; with an unchanged type, the save rewrites that type's rows itself.
                    if (!txtOLD_PJLX.Value.Trim().Equals(this.cbxPJLX.SelectedValue.Trim()))
                    {
                        //检查：新价格表，因子ID对应的付款方式是否未曾维护过？
                        SQL1.Clear();
                        SQL1.Add("select XLXSBJDYZZ1_PJLX ");
                        SQL1.Add("from XLXSBJDYZZ1 ");
                        SQL1.Add("where XLXSBJDYZZ1_JGBID=:pJGBID and XLXSBJDYZZ1_YZID=:pYZID and XLXSBJDYZZ1_PJLX =:pPJLX   ");
                        SQL1.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                        SQL1.ParamByName("pYZID").Value = TJYZList[i].Split('|')[0];
                        SQL1.ParamByName("pPJLX").Value = this.cbxPJLX.SelectedValue.Trim();
                        DataSet ds = curDatabase.OpenDataSet(SQL1);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            string sFKFSIDMC = GetFKFSIDMC(ds.Tables[0].Rows[0]["XLXSBJDYZZ1_PJLX"].ToString());
                            ShowMessage(string.Format("因子{0}已经维护了{1}付款方式，不允许保存！", TJYZList[i].Replace("(X)", ""), sFKFSIDMC));
                            return false;

                        }
                    }
                }
            }
            return true;
        }

        //保存记录前触发
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;
            // Stamps the current user and time once the base pre-save checks have passed.
            txtWHR.Text = tSession.UserName;
            //维护人ID
            txtWHRID.Value = tSession.UserId;
            //维护时间
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }
        //保存记录后执行
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Points the keys used by postback reloads at the payment type just saved and the
            // first factor ID.
            txtOLD_PJLX.Value = this.cbxPJLX.SelectedValue.Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
            
            //更新价格表、价格表明细、调价因子
            string sJGBID = txtJGBID.Value.Trim();
            string sPJLX = cbxPJLX.SelectedValue.Trim();

            TDatabase curDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL1 = new SqlBuilder(curDatabase);
            SQL1.Clear();

            //删除记录
            SQL1.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_PJLX=:pPJLX ", 1));
            SQL1.ParamByName("pJGBID").Value = sJGBID;
            SQL1.ParamByName("pPJLX").Value = sPJLX;
            curDatabase.ExecSQL(SQL1);

            string[] TJYZList = PageParam.GetRTrimString("TJYZList").Split(',');
            // A single timestamp is taken before the loop, so all inserted rows share the same
            // WHSJ.
            DateTime dNow = DateTime.Now;
            for (int i = 0; i < TJYZList.Length; i++)
            {

                SQL1.Clear();
                SQL1.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_PJLX, XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 1));
                SQL1.Add(string.Format(" values(:pJGBID,:PJLX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                SQL1.ParamByName("pJGBID").Value = sJGBID;
                SQL1.ParamByName("PJLX").Value = sPJLX;
                SQL1.ParamByName("pWHR").Value = tSession.UserName;
                SQL1.ParamByName("pWHRID").Value = tSession.UserId;
                SQL1.ParamByName("pWHSJ").Value = dNow;

                // Looks for the box whose BJnn| prefix matches the entry; an entry outside BJ01 to
                // BJ20 inserts nothing. The ID is stored without its trailing "|".
                for (int iK = 1; iK <= 20; iK++)
                {
                    string sTJYZ = "BJ" + iK.ToString().PadLeft(2, '0')+"|";
                    //根据SYZID的值，定位到对应的录入框赋值
                    gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + iK.ToString().Trim());
                    if (TJYZList[i].StartsWith(sTJYZ))
                    {
                        SQL1.ParamByName("pYZID").Value = sTJYZ.TrimEnd('|');
                        SQL1.ParamByName("pYZZ").Value = txtTJYZ.Value;
                        curDatabase.ExecSQL(SQL1);
                    }
                }
            }

            // The base after-save runs last, once the factor rows are written.
            return base.Master_AfterSaveAction(sender, e);
        }

        //设置下拉框的选项
        protected override void SetComboxItems()
        {
            // Payment types come from SFPJ, leaving out rows whose TYBZ is 'Y'; a null TYBZ counts
            // as 'N'.
            TComboBox.SetComboBox("DBERP", cbxPJLX, "select SFPJ_PJLX,SFPJ_PJMC from SFPJ where isnull(SFPJ_TYBZ,'N')<>'Y' order by SFPJ_PJLX", false);

            base.SetComboxItems();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitControls()
        {
            //取因子的第一个ID值
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        //设置调价因子变成变成清晰的因子名称
        private void SetTJYZLable()
        {

            // For each listed entry, the box with the matching BJnn gets its label text and
            // decimal count. Example: "BJ03|名称(X)" gives the label "名称：" and 4 decimals. Entries
            // ending in "(%)" or "(元)" keep that suffix in the label and get 2 decimals. Any other
            // ending leaves DecimalPlaces unchanged.
            string[] TJYZList = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < TJYZList.Length; i++)
            {
                for (int iJ = 1; iJ <= 20; iJ++)
                {
                    string sYZID = ("BJ" + iJ.ToString().PadLeft(2, '0') + "|");
                    gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + iJ.ToString().Trim());
                    gtLabel lblYZZ = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + iJ.ToString().Trim());

                    if (TJYZList[i].StartsWith(sYZID))
                    {
                        string sYZMC = TJYZList[i].Replace(sYZID, "").Replace("(X)", "") + "：";
                        lblYZZ.Text = sYZMC;

                        if (TJYZList[i].EndsWith("(%)") || TJYZList[i].EndsWith("(元)"))
                        {
                            txtYZZ.DecimalPlaces = 2;
                        }
                        else if (TJYZList[i].EndsWith("(X)"))
                        {
                            txtYZZ.DecimalPlaces = 4;
                        }

                    }
                }
            }
        }
        //得到付款方式ID对应的付款方
        private string GetFKFSIDMC(string sFKFSID)
        {
            //获取付款方式名称          
            TDatabase curDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL1 = new SqlBuilder(curDatabase);
            // Looks up one payment type and returns "ID|name", or an empty string when the type is
            // absent or its TYBZ is 'Y'.
            SQL1.Add("select SFPJ_PJLX,SFPJ_PJMC from SFPJ where isnull(SFPJ_TYBZ,'N')<>'Y' and SFPJ_PJLX =:pPJLX  order by SFPJ_PJLX");
            SQL1.ParamByName("pPJLX").Value = sFKFSID;
            DataSet ds = curDatabase.OpenDataSet(SQL1);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim() + "|" + ds.Tables[0].Rows[0][1].ToString().Trim();

            }
            else
                return "";
        }
    }
}
