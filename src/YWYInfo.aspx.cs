/*
 * Code-behind for a single-record web form that adds, copies, edits and views one salesperson row
 * in the XSY table of the DBERP database. Page_Load registers the page ID, master and entity with
 * SingleCardBase on every request and then calls InitPage; the region list is filled only on the
 * first request. The base class drives the record cycle through the overrides here: loading,
 * defaults for new or copied records, combo filling, validation in DataLogicValid, then the
 * before-save and after-save hooks. The hidden field txtOLD_TXY carries the record's previously
 * saved name across postbacks, and both LoadRecord and the duplicate-code check use it.
 */
using System;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public class YWYInfo : SingleCardBase
    {
        protected gtLabel GtLabel1;
        protected gtTextBox RepCodeBox;
        protected gtLabel GtLabel2;
        protected gtTextBox txtTXY;
        protected gtLabel GtLabel3;
        protected gtTextBox MobileBox;
        protected gtLabel GtLabel7;
        protected gtTextBox MnemonicBox;
        protected gtLabel GtLabel8;
        protected gtTextBox PhoneBox;
        protected gtLabel GtLabel9;
        protected gtComboBox DepartmentList;
        protected gtLabel GtLabel10;
        protected gtTextBox txtZZ;
        protected gtLabel GtLabel11;
        protected gtCheckedDropDownList RegionList;
        protected gtLabel GtLabel13;
        protected gtComboBox AreaList;
        protected gtLabel GtLabel14;
        protected gtTextBox PositionNameBox;
        protected gtLabel GtLabel4;
        protected gtComboBox EmployeeList;
        protected gtLabel GtLabel15;
        protected gtTextBox SuperiorCodeBox;
        protected gtTextBox SuperiorNameBox;
        protected gtLabel GtLabel12;
        protected gtDateTimeTextBox StartDateBox;
        protected gtCheckBox DisabledCheck;
        protected gtLabel GtLabel19;
        protected gtDateTimeTextBox EndDateBox;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime ModifiedTimeBox;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Holds the name (XSY_TXY) the record had when loaded or last saved. LoadRecord sends it
        /// back as OLD_XSY_TXY, and an edit uses it to leave the record out of its own duplicate
        /// check.
        /// </summary>
        protected HiddenField txtOLD_TXY;
        protected HiddenField txtRYID;
        protected HiddenField txtRYMC;

        new public MasterSingleCard Master
        {
            // This cast throws InvalidCastException if the page runs under a master that is not a
            // MasterSingleCard.
            get { return (MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// One entity per request, handed to the base class as CurEntity in Page_Load.
        /// </summary>
        private XSY entity = new XSY();
        protected void Page_Load(object sender, EventArgs e)
        {
            // These base-class settings are assigned on every request, including postbacks, and
            // they come before InitPage is called below.
            this.UMID = 100860006;
            this.UMName = "线缆销售报价销售员";
            this.CurMaster = this.Master;
            this.CurEntity = (EntityManager)this.entity;

            this.PageHeight = 400;
            this.PageWidth = 500;

            // The region items are built only on the first request. Postbacks do not rebuild the
            // list here.
            if (Page.IsPostBack == false)
            {
                this.InitControls();
            }

            this.InitPage();
        }

        protected override void SetControlState()
        {
            // Runs after the base state so these three fields stay read-only in every mode. Code
            // fills them: the superior's name from the code lookup, and the maintainer and
            // modified time from the session and clock.
            base.SetControlState();

            this.SuperiorNameBox.Enabled = false;
            this.txtWHR.Enabled = false;
            this.ModifiedTimeBox.Enabled = false;
        }

        #region 数据处理

        protected override void LoadRecord()
        {
            // The old-name key comes from the page parameter XSY_TXY on the first request. On
            // postbacks it comes from the hidden field, which was set after the previous load or
            // save.
            if (Page.IsPostBack == false)
            {
                this.entity.Param.Add("OLD_XSY_TXY", this.PageParam.GetRTrimString("XSY_TXY"));
            }
            else
            {
                this.entity.Param.Add("OLD_XSY_TXY", this.txtOLD_TXY.Value);
            }
            base.LoadRecord();

            // Re-syncs the hidden field to the name just loaded, so the next postback reloads by
            // the current name.
            this.txtOLD_TXY.Value = this.txtTXY.Text.Trim();
        }

        protected override void OnNewRecorder()
        {
            // A new record starts active, valid from today with no end date, stamped with the
            // session user and the current time.
            base.OnNewRecorder();

            this.StartDateBox.Text = CMISproConvert.ConvertDate(DateTime.Today);
            this.EndDateBox.Text = "";

            this.DisabledCheck.Checked = false;


            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.ModifiedTimeBox.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            // The copied values stay, but the copy is reset to an active record starting today,
            // with the current user and time as maintainer.
            base.OnCopyRecorder();

            this.DisabledCheck.Checked = false;
            this.EndDateBox.Text = "";
            this.StartDateBox.Text = CMISproConvert.ConvertDate(DateTime.Today);

            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.ModifiedTimeBox.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        //数据逻辑校验
        protected override bool DataLogicValid()
        {
            // The checks run in order. The first one that fails shows a message and returns false,
            // so save is blocked. True comes back only when every applicable check passes.
            if (base.DataLogicValid() == false) return false;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();

            //销售员资料校验
            if (!this.SuperiorCodeBox.Text.Trim().Equals(""))
            {
                //上级销售员区域与自身区域校验
                sql.Clear();
                // Reads the superior's region so it can be compared with the area chosen on this
                // form.
                sql.Add("select XSY_XSQYID from XSY where XSY_XSYBH=:pXSYBH");

                sql.ParamByName("pXSYBH").Value = this.SuperiorCodeBox.Text.Trim();

                DataSet ds = db.OpenDataSet(sql);

                // With no matching superior row, the "code does not exist" message wins. So a new
                // rep who enters their own not-yet-saved code as superior gets that message, not
                // the self-reference one below.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (!ds.Tables[0].Rows[0][0].ToString().Trim().Equals(this.AreaList.SelectedValue.Trim()))
                    {
                        Confirm.Register("IsQD", "当前区域和上级销售员的区域不一致，是否继续？");
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        // This is a two-pass confirm. The first pass has no answer, so it raises
                        // the question and returns false. On the postback that carries the answer,
                        // "N" clears the confirm and stops the save, and "Y" clears it and lets
                        // validation go on.
                        if (Confirm.GetValue("IsQD").Trim().Equals(""))
                        {
                            Confirm.Ask("IsQD");

                            return false;
                        }
                        else
                        {
                            if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                            {
                                Confirm.Clear();

                                return false;
                            }
                            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                            {
                                Confirm.Clear();
                            }
                        }
                    }
                }
                else
                {
                    this.ShowMessage("上级销售员编码不存在！");

                    return false;
                }


                // A rep may not name themselves as superior. Codes are compared after trimming.
                if (this.SuperiorCodeBox.Text.Trim().Equals(this.RepCodeBox.Text.Trim()))
                {
                    this.ShowMessage("上级销售员不允许为当前销售员！");

                    return false;
                }
            }

            //是否已经存在
            sql.Clear();
            // Blank codes (' ') never count as duplicates. In Edit mode, rows whose name equals
            // the old name are skipped, so the record does not clash with itself. For example,
            // when editing "Zhang" with code S01, a row (S01, Zhang) is ignored but (S01, Li) is
            // rejected. The exclusion is keyed on the name, not the code.
            sql.Add("select 1 from XSY where XSY_XSYBH<>' ' and XSY_XSYBH=:pID");

            if (this.ControlState == TControlState.Edit)
            {
                sql.Add("  and XSY_TXY<>:pOldID ");
                sql.ParamByName("pOldID").Value = this.txtOLD_TXY.Value.Trim();
            }
            sql.ParamByName("pID").Value = this.RepCodeBox.Text.Trim();

            DataSet dataSet = db.OpenDataSet(sql);

            if (dataSet.Tables[0].Rows.Count > 0)
            {
                this.ShowMessage("销售员编码不允许重复！");

                return false;
            }

            //地区不允许选择非末级地区
            if (!this.RegionList.SelectedValue.Trim().Equals(""))
            {
                sql.Clear();
                // Rejects the region if KHDQ marks it as non-leaf (KHDQ_MJBZ='N'). A region with
                // no KHDQ row at all passes this check.
                sql.Add("select 1 from KHDQ ");
                sql.Add(" where KHDQ_MJBZ='N' and " + CMISproDataBase.GetWhereEqual("KHDQ_DQID", this.RegionList.SelectedValue.Trim()));

                DataSet dataSet1 = db.OpenDataSet(sql);

                if (dataSet1.Tables[0].Rows.Count > 0)
                {
                    this.ShowMessage("地区不允许选择非末级地区！");

                    return false;
                }
            }

            // The disabled flag and the end date must agree: checked needs an end date, unchecked
            // must have none. chkTYBZ_CheckedChanged keeps them in step as the box is toggled.
            if (this.DisabledCheck.Checked == true)
            {
                if (this.EndDateBox.Text.Equals(""))
                {
                    this.ShowMessage("当前记录已停用，停用日期不允许为空！");

                    return false;
                }
            }
            else
            {
                if (!this.EndDateBox.Text.Equals(""))
                {
                    this.ShowMessage("当前记录未停用，停用日期不允许填写！");

                    return false;
                }
            }

            // Applies only when both dates are filled. The comparison is strict, so a start date
            // equal to the end date passes, while a start on the 10th with an end on the 5th is
            // rejected.
            if ((this.StartDateBox.Text.Trim().Equals("") == false) && (this.EndDateBox.Text.Trim().Equals("") == false)
                && CMISproConvert.StrToDateTime(this.StartDateBox.Text) > CMISproConvert.StrToDateTime(this.EndDateBox.Text))
            {
                this.ShowMessage("启用日期不允许大于停用日期！");

                return false;
            }

            // When option XSU151 is "Y", the rep code and name must match the GH and RYMC of one
            // personnel row. That row must be flagged as a user and must not be disabled.
            if (this.GetOption("XSU151").Equals("Y"))
            {
                sql.Clear();
                sql.Add("select 1 from RSRYJBXX where RSRYJBXX_GH=:pGH and RSRYJBXX_RYMC=:pRYMC and isnull(RSRYJBXX_USER,' ')='Y' and isnull(RSRYJBXX_TYBZ,' ')<>'Y'");
                sql.ParamByName("pGH").Value = this.RepCodeBox.Text.Trim();
                sql.ParamByName("pRYMC").Value = this.txtTXY.Text.Trim();

                if (db.OpenDataSet(sql).Tables[0].Rows.Count == 0)
                {
                    this.ShowMessage("销售员必须为用户，请核实！");

                    return false;

                }
            }

            /*是否按校验选项校验数据*/
            String sBJU015OptionValue = GetOption("BJU015");

            // BJU015 is matched as a substring. Each field name that appears in it (XSY_BMID,
            // XSY_DQ, XSY_QY, XSY_SJXSYBH) makes the matching input required.
            if (sBJU015OptionValue.Trim().Contains("XSY_BMID"))
            {
                if (this.DepartmentList.SelectedValue.Trim().Equals(""))
                {
                        this.ShowMessage("销售部门不允许为空！");

                        return false;
                }
            }

            if (sBJU015OptionValue.Trim().Contains("XSY_DQ"))
            {
                if (this.RegionList.SelectedValue.Trim().Equals(""))
                {
                        this.ShowMessage("地区不允许为空！");

                        return false;
                }
            }

            if (sBJU015OptionValue.Trim().Contains("XSY_QY"))
            {
                if (this.AreaList.SelectedValue.Trim().Equals(""))
                {
                        this.ShowMessage("区域不允许为空！");

                        return false;
                }
            }

            if (sBJU015OptionValue.Trim().Contains("XSY_SJXSYBH"))
            {
                if (this.SuperiorCodeBox.Text.Trim().Equals(""))
                {
                        this.ShowMessage("上级销售员不允许为空！");

                        return false;
                }
            }

            return true;
        }


        //保存数据前动作
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Every save is stamped with the session user and the current time. Add and Copy have
            // no earlier name, so the old-name key is set to the name being saved.
            if (base.Master_BeforeSaveAction(sender, e) == false) return false;

            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.ModifiedTimeBox.Text = CMISproConvert.ConvertTime(System.DateTime.Now);

            if ((base.ControlState == TControlState.Add) || (base.ControlState == TControlState.Copy))
            {
                this.txtOLD_TXY.Value = this.txtTXY.Text.Trim();
            }             

            return true;
        }

        //保存后动作
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After the save, the hidden field holds the saved name, so later edits and reloads
            // look up the record by its new name.
            this.txtOLD_TXY.Value = this.txtTXY.Text.Trim();



            return base.Master_AfterSaveAction(sender, e);
        }

        //保存后其他提交的代码
        protected override void AfterSave(TDatabase db, ref Boolean ActionIsDone)
        {
            // Adds nothing beyond the base behaviour.
            base.AfterSave(db, ref ActionIsDone);
        }
        #endregion

        #region 设定窗体控件
        //预处理页面数据
        protected override void SetComboxItems()
        {
            // In Browse mode, each combo loads only its current selection, which keeps the saved
            // value displayable. Single quotes are doubled because the value is formatted straight
            // into the SQL text.
            if (base.ControlState == TControlState.Browse)//查看时
            {
                TComboBox.SetComboBox("DBERP", this.DepartmentList, string.Format("select BM_BMID,BM_MC from BM where BM_BMID='{0}'", this.DepartmentList.SelectedValue.Trim().Replace("'", "''")), true);
                TComboBox.SetComboBox("DBERP", this.AreaList, string.Format("select XSQY_XSQYID,XSQY_XSQYMC from XSQY where XSQY_XSQYID='{0}'", this.AreaList.SelectedValue.Trim().Replace("'", "''")), true);
            }
            else//非查看时
            {
                // When option HJU006 is empty, all active leaf departments are listed. Otherwise
                // GetWhereEqual limits the list to the department ID or IDs the option gives.
                if (this.GetOption("HJU006").Equals(""))
                    TComboBox.SetComboBox("DBERP", this.DepartmentList, "select BM_BMID,BM_MC from BM where BM_MJBZ='Y' and BM_TYBZ<>'Y' order by BM_BMID", true);
                else
                    TComboBox.SetComboBox("DBERP", this.DepartmentList, "select BM_BMID,BM_MC from BM where BM_MJBZ='Y' and BM_TYBZ<>'Y' and " + CMISproDataBase.GetWhereEqual("BM_BMID", this.GetOption("HJU006")) + " order by BM_BMID", true);

                TComboBox.SetComboBox("DBERP", this.AreaList, "select XSQY_XSQYID,XSQY_XSQYMC from XSQY where 1=1 order by XSQY_XSQYID", true);
            }

            //所属部门人员
            StaffDirectory.SetComboBox_BMRY_GH(EmployeeList, "isnull(RSRYJBXX_USER,'N') = 'Y'", "", false, true, "");

            base.SetComboxItems();
        }
        #endregion

        private void InitControls()
        {
            // Fills RegionList with leaf regions only. Each item shows the trimmed name and uses
            // the trimmed ID as its value. When option HJU014 is set, GetWhereLead narrows the
            // rows by region ID.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select KHDQ_DQID,KHDQ_DQMC from KHDQ where KHDQ_MJBZ='Y' ");
            if (!this.GetOption("HJU014").Equals(""))
                sql.Add(" and " + CMISproDataBase.GetWhereLead("KHDQ_DQID", this.GetOption("HJU014")));
            sql.Add(" order by KHDQ_DQID");
            DataSet dataSet = db.OpenDataSet(sql);
            RegionList.ClearItems();
            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
            {
                RegionList.Items.Add(new ListItem(dataSet.Tables[0].Rows[i]["KHDQ_DQMC"].ToString().Trim(), dataSet.Tables[0].Rows[i]["KHDQ_DQID"].ToString().Trim()));
            }
        }

        //修改下级销售员区域(修改地区 取消了上级销售员改动 对于取消的让它变成他自己的)
        private void UpdateXJXSYQY(string sQYID, string sSJXSYBH)
        {
            // Sets the area of every direct subordinate of sSJXSYBH to sQYID. It then recurses
            // through each subordinate's code, so the whole chain below the superior takes the new
            // area.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("update XSY set XSY_XSQYID=:pQYID where isnull(XSY_SJXSYBH,' ')<>' ' and XSY_SJXSYBH=:pSJXSYBH");
            sql.ParamByName("pQYID").Value = sQYID.Trim();
            sql.ParamByName("pSJXSYBH").Value = sSJXSYBH.Trim();

            db.ExecSQL(sql);


            sql.Clear();
            // Reads the subordinates again after the update to get their codes for the recursive
            // step. Rows with a blank superior code are excluded.
            sql.Add("select isnull(XSY_XSYBH,' ') as XSY_XSYBH from XSY where isnull(XSY_SJXSYBH,' ')<>' ' and XSY_SJXSYBH=:pSJXSYBH");            
            sql.ParamByName("pSJXSYBH").Value = sSJXSYBH.Trim();

            DataSet dataSet2 = db.OpenDataSet(sql);
            if (dataSet2.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dataSet2.Tables[0].Rows.Count; i++)
                {
                    UpdateXJXSYQY(sQYID, dataSet2.Tables[0].Rows[i][0].ToString().Trim());
                }
            }
        }

        //根据下拉菜单绑定的文本字段获取对应项
        private string GetSYDWIDbyBMID(string BMID)
        {
            // Returns the company of the department as "ID|name", for example "01|Head Office". It
            // returns an empty string when the department is missing, or when the left join finds
            // no company ID.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select GS_SYDWID,GS_GSMC from BM left join GS on GS_SYDWID = BM_SYDWID  where BM_BMID = :pBMID");

            sql.ParamByName("pBMID").Value = BMID;

            DataSet dataSet = db.OpenDataSet(sql);
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                if (!dataSet.Tables[0].Rows[0][0].ToString().Trim().Equals(""))
                    return dataSet.Tables[0].Rows[0][0].ToString().Trim() + "|" + dataSet.Tables[0].Rows[0][1].ToString().Trim();
                else
                    return "";
            }
            else
                return "";
        }

        //是否系统用户名(是否为当前用户名)
        private bool ISXTYHM(string sRYMC)
        {
            // True when any personnel row has exactly this name. Duplicates and user flags are not
            // checked.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select 1 from RSRYJBXX where RSRYJBXX_RYMC = :pRYMC");
            sql.ParamByName("pRYMC").Value = sRYMC;

            return db.OpenDataSet(sql).Tables[0].Rows.Count > 0;
        }

        #region 事件处理
        protected void chkTYBZ_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored in Browse mode. Checking the box sets the end date to today. Unchecking it
            // restarts the record today and clears the end date, which leaves the pair in a state
            // DataLogicValid accepts.
            if (this.ControlState != TControlState.Browse)
            {
                if (this.DisabledCheck.Checked)
                    this.EndDateBox.Text = CMISproConvert.ConvertDate(DateTime.Today);
                else
                {
                    this.StartDateBox.Text = CMISproConvert.ConvertDate(DateTime.Today);
                    this.EndDateBox.Text = "";
                }
            }
        }

        protected void txtTXY_TextChanged(object sender, EventArgs e)
        {
            // The mnemonic is generated from the name only when it is empty, so a code the user
            // typed is never overwritten.
            if (this.MnemonicBox.Text.Trim().Equals(""))
            {
                this.MnemonicBox.Text = CMISproConvert.ConvertZJM(this.txtTXY.Text.Trim());
            }
        }

        protected void txtSJXSYBH_TextChanged(object sender, EventArgs e)
        {
            // Looks up the typed superior code and shows that rep's name, or clears the name when
            // no row is found. When option BJU014 is "Y", the superior's area is also copied into
            // AreaList.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            String sBJU014OptionValue = this.GetOption("BJU014");

            sql.Clear();
            sql.Add("select XSY_TXY,XSY_XSQYID from XSY where XSY_XSYBH=:pXSYBH ");
            sql.ParamByName("pXSYBH").Value = this.SuperiorCodeBox.Text.Trim();
            DataSet dataSet = db.OpenDataSet(sql);

            if (dataSet.Tables[0].Rows.Count > 0)
            {
                this.SuperiorNameBox.Text = dataSet.Tables[0].Rows[0]["XSY_TXY"].ToString().Trim();

                if (sBJU014OptionValue.Equals("Y"))
                {
                    this.AreaList.SelectedValue = dataSet.Tables[0].Rows[0]["XSY_XSQYID"].ToString().Trim();
                }
            }
            else
            {
                this.SuperiorNameBox.Text = "";
            }
        }
        #endregion

        //员工成员下拉选择
        protected void cbxGH_SelectChanged(object sender, EventArgs e)
        {
            // Clearing the employee choice empties both hidden fields. Otherwise the person's ID
            // and name are fetched by the selected code, with one lookup for each field.
            if (this.EmployeeList.SelectedValue.Trim().Equals(""))
            {
                this.txtRYID.Value = "";
                this.txtRYMC.Value = "";
            }
            else
            {
                this.txtRYID.Value = StaffDirectory.GetRYXXByGH(this.EmployeeList.SelectedValue.Trim()).RYID;
                this.txtRYMC.Value = StaffDirectory.GetRYXXByGH(this.EmployeeList.SelectedValue.Trim()).XM;

            }
        }
}
}
