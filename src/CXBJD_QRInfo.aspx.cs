/*
 * Takes the quote named by the BJDID page parameter, lets the user adjust its header fields, and
 * on confirmation copies it from XLXSBJD and XLXSBJDMX into BJD, BJDMX, TBBJFK and TBBJFKMX, then
 * advances the quote's workflow. Page_Load hides every listed master toolbar button, and
 * InitControl fills the form only on the first request. The TextChanged handlers then fill related
 * fields from KH, GCXM and XSY on postbacks. btnQR_Click runs its checks first, each of which can
 * end the click, and may create a GCXM project behind a confirm round trip. It resolves each
 * line's material and unit factor, using GetJLDWList and DoFindJLDW for the factors, and then does
 * all DBERP writes in one transaction, with an optional copy to DBERP3 in a second transaction.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using Newtonsoft.Json;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.MISPROAS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价反馈
    /// </summary>
    public partial class CXBJD_QRInfo : SingleCardBase
    {
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; a new instance is created with each
        /// page object.
        /// </summary>
        QuoteDetailEntity entity = new QuoteDetailEntity();
        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID and UMName are set before InitPage so the base class sees them. The same
            // numeric ID is passed to GetQuotationConfig throughout btnQR_Click and is used as the
            // UMID of the messages this page sends.
            UMID = 100860046;
            UMName = "线缆销售报价反馈";

            // CurMaster and CurEntity give SingleCardBase the typed master and the entity before
            // InitPage runs; the Master property at the end of the class supplies the cast.
            CurMaster = Master;
            CurEntity = entity;

            //----------窗体设置---------
            PageHeight = 400;
            PageWidth = 500;

            // Each of the nine listed master toolbar buttons is switched off on every request, so
            // the work on this page runs through its own handlers: btnQR_Click, btnQX_Click,
            // linkKHID_Click and the TextChanged events.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // InitPage runs on every request, before InitControl on the first one, so base setup
            // is in place whichever path follows.
            InitPage();
            // Skipping InitControl on postbacks keeps what the user typed. Running it again would
            // overwrite the boxes with the stored quote values, including during the confirm round
            // trips in btnQR_Click.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// Extends the base lookup definition for two boxes by appending '!!' and a SELECT that
        /// returns CODE and MESSAGE columns. The ID is upper-cased before comparing, so 'txtKHID'
        /// becomes 'TXTKHID' and gets the KH query. Any other component ID gets the base result
        /// unchanged.
        /// </summary>
        protected override string CodeClass(string ComponentID)
        {
            var result = base.CodeClass(ComponentID);

            if (ComponentID.ToUpper().Equals("PROJECTIDBOX"))//工程项目号
            {
                result += "!!" + @"select GCXM_XMID AS CODE, GCXM_XMMC AS MESSAGE from GCXM where 1=1 order by CODE ";
            }
            else if (ComponentID.ToUpper().Equals("TXTKHID"))//客户ID
            {
                result += "!!" + @"select KH_KHID as CODE, KH_MC as MESSAGE from KH where 1=1 order by CODE ";
            }
            return result;
        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        private void InitControl()
        {
            // Fills the form from the stored quote. It loads the department combo first, then
            // reads one XLXSBJD row, then fills in a KH ID and a GCXM ID from their names when the
            // stored values are blank, and last sets which KH-ID label or link is visible.
            string sBMID = base.GetOption("HJU006").Trim();//销售部门
            // When option HJU006 holds a value, the combo list is narrowed through GetWhereEqual
            // on BM_BMID. When the option is blank, every BM row is listed. Both queries drop rows
            // whose BM_TYBZ is 'Y', and a null BM_TYBZ counts as a blank.
            if (!sBMID.Equals(""))
            {
                string sSqlXSBM = " SELECT BM_BMID,BM_MC FROM BM where isnull(BM_TYBZ,' ')<>'Y'";
                sSqlXSBM += " and " + CMISproDataBase.GetWhereEqual("BM_BMID", sBMID);
                sSqlXSBM += " order by BM_BMID";
                // The combo is filled before the quote is read, so the SelectedValue assignment
                // further down has items to choose from.
                TComboBox.SetComboBox("DBERP", SalesDeptCombo, sSqlXSBM , false);
            }
            else
            {
                TComboBox.SetComboBox("DBERP", SalesDeptCombo, " SELECT BM_BMID,BM_MC FROM BM where isnull(BM_TYBZ,' ')<>'Y' order by BM_BMID", false);
            }
            // The BJDID parameter is right-trimmed. An ID with no XLXSBJD row skips the whole fill
            // block and leaves the boxes empty; the visibility region at the end still runs.
            string sBJDID = PageParam.GetRTrimString("BJDID");//报价单ID

            TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dbe);

            SQL.Clear();
            SQL.Add("select XLXSBJD_TXY,XLXSBJD_XSBMID,XSY_SJ,XLXSBJD_KHID,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_KHLXR,XLXSBJD_LXDH,XLXSBJD_CZ");
            SQL.Add(" from XLXSBJD");
            // The left join keeps the quote even when XLXSBJD_TXY has no XSY row. XSY_SJ then
            // comes back as DBNull, which ToString turns into an empty phone box.
            SQL.Add(" left join XSY on XSY_TXY=XLXSBJD_TXY");
            SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet tmpDataSet = dbe.OpenDataSet(SQL);
            // Only the first row is read. The DBNull columns become empty strings through
            // ToString, and those empty strings are what the blank tests on sKHMC, sKHID and sXMMC
            // below compare against.
            if (tmpDataSet.Tables[0].Rows.Count > 0)
            {
                string sTXY = tmpDataSet.Tables[0].Rows[0]["XLXSBJD_TXY"].ToString().Trim();
                string sXSBMID = tmpDataSet.Tables[0].Rows[0]["XLXSBJD_XSBMID"].ToString().Trim();
                string sKHID = tmpDataSet.Tables[0].Rows[0]["XLXSBJD_KHID"].ToString().Trim();
                string sKHMC = tmpDataSet.Tables[0].Rows[0]["XLXSBJD_KH"].ToString().Trim();
                string sXMMC = tmpDataSet.Tables[0].Rows[0]["XLXSBJD_XMMC"].ToString().Trim();
                txtTXY.Text = sTXY;

                SalesDeptCombo.SelectedValue = sXSBMID;
                txtKHID.Text = sKHID;
                CustomerNameBox.Text = sKHMC;
                ProjectNameBox.Text = sXMMC;
                ContactBox.Text = tmpDataSet.Tables[0].Rows[0]["XLXSBJD_KHLXR"].ToString().Trim();
                ContactPhoneBox.Text = tmpDataSet.Tables[0].Rows[0]["XLXSBJD_LXDH"].ToString().Trim();
                ContactFaxBox.Text = tmpDataSet.Tables[0].Rows[0]["XLXSBJD_CZ"].ToString().Trim();
                SalesmanPhoneBox.Text = tmpDataSet.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim();

                //客户名称不为空且客户ID为空的情况需要获取
                if (!sKHMC.Equals("") && sKHID.Equals(""))
                {
                    // This runs only when the quote has a KH name but no KH ID. The ORDER BY puts
                    // rows whose KH_TYBZ is null or 'N' ahead of 'Y' rows, then sorts by ID. For
                    // example, K001 flagged 'Y' and K002 with a null flag, both with the same
                    // name, give K002.
                    SQL.Clear();
                    SQL.Add("select KH_KHID from KH where KH_MC=:pKHMC order by isnull(KH_TYBZ,'N'),KH_KHID");
                    SQL.ParamByName("pKHMC").Value = sKHMC;
                    DataSet tmpDataSetKH = dbe.OpenDataSet(SQL);
                    if (tmpDataSetKH.Tables[0].Rows.Count > 0)
                    {
                        // Only the first match is taken, so a name shared by several KH rows
                        // always resolves to the first one in the order above.
                        txtKHID.Text = tmpDataSetKH.Tables[0].Rows[0]["KH_KHID"].ToString().Trim();
                    }
                    //如果客户ID仍为空值，查询是否存在潜在客户
                    if (txtKHID.Text.Trim().Equals(""))
                    {
                        // Fallback when KH had no match: the lowest KHXX_YKHID with the same name
                        // goes into txtKHID. btnQR_Click later requires any non-blank ID to exist
                        // in KH with KH_TYBZ not 'Y', so an ID taken from here is refused there
                        // unless KH also has it.
                        SQL.Clear();
                        SQL.Add("select KHXX_YKHID from KHXX where KHXX_MC = :pKHMC order by KHXX_YKHID");
                        SQL.ParamByName("pKHMC").Value = sKHMC;
                        DataSet tmpDataSetKHXX = dbe.OpenDataSet(SQL);
                        if (tmpDataSetKHXX.Tables[0].Rows.Count > 0)
                        {
                            txtKHID.Text = tmpDataSetKHXX.Tables[0].Rows[0]["KHXX_YKHID"].ToString().Trim();
                        }
                    }
                }

                // When a project name is stored and GCXM has a row with that name, the lowest
                // matching GCXM_XMID fills ProjectIdBox and the name box becomes read-only. With
                // no match, the name stays editable and ProjectIdBox stays empty, which lets
                // btnQR_Click offer to create the project.
                if (!sXMMC.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("select GCXM_XMID from GCXM where GCXM_XMMC=:pXMMC order by GCXM_XMID");
                    SQL.ParamByName("pXMMC").Value = sXMMC;
                    DataSet tmpDataSetXM = dbe.OpenDataSet(SQL);
                    if (tmpDataSetXM.Tables[0].Rows.Count > 0)
                    {
                        ProjectIdBox.Text = tmpDataSetXM.Tables[0].Rows[0]["GCXM_XMID"].ToString().Trim();
                        ProjectNameBox.ReadOnly = true;
                    }
                }
            }

            #region 客户索引
            // The link and its companion label show only when CheckModule passes for 100432045 and
            // the config read for 100860000 has CustomerSource 'KHXX' and CustomerRequirement 'Q'.
            // In every other case, including a failed module check, the plain label shows instead.
            if (CheckModule(100432045))//线缆销售报价客户隐藏优化
            {
                var lcXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860000);
                if(lcXLXSBJPZXX.CustomerSource == "KHXX" && lcXLXSBJPZXX.CustomerRequirement == "Q")
                {
                    lblKHID.Visible = false;
                    linkKHID.Visible = true;
                    lbllinkKHIDMH.Visible = true;
                }
                else
                {
                    lblKHID.Visible = true;
                    linkKHID.Visible = false;
                    lbllinkKHIDMH.Visible = false;
                }
            }
            else
            {
                lblKHID.Visible = true;
                linkKHID.Visible = false;
                lbllinkKHIDMH.Visible = false;
            }
            #endregion
        }
        /// <summary>
        /// True only when the module is active and the session user's right record for the same ID
        /// has Open set; both conditions use the one ID passed in.
        /// </summary>
        private bool CheckModule(int iUMID)
        {
            // The right record is fetched before the active check is evaluated, so it is read even
            // for an inactive module.
            UserRight userRight = OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return DSActiveModule.IsActiveModule(iUMID) && userRight.Open;
        }
        /// <summary>
        /// Each check below ends the click with ShowMessage and return, so no feedback rows are
        /// written until all checks pass. Some checks use the Confirm control: the first pass
        /// registers a question, asks it and returns, and a later pass finds the answer in GetValue
        /// and continues. The DBERP transaction starts only after the checks and the detail query;
        /// the DBERP3 copy follows in its own transaction.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");//报价单ID
            // Option BJU048 equal to exactly 'Y' makes the KH ID, salesman and department
            // required. Any other value skips those three blank checks but still runs the KH
            // existence check below.
            string sKHY = base.GetOption("BJU048");//报价反馈时客户ID为空是否提示Y提示N不提示
            if (sKHY == "Y")
            {
                if (txtKHID.Text.Trim().Equals(""))
                {
                    ShowMessage("客户编码--不允许为空！");
                    return;
                }
            }
            // A non-empty KH ID must exist in KH with KH_TYBZ not 'Y', whatever BJU048 says.
            // Single quotes in the ID are doubled before it is formatted into the SQL text.
            if (!txtKHID.Text.Trim().Equals(""))
            {
                if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from KH where KH_KHID='{0}' and isnull(KH_TYBZ,' ')<>'Y'", txtKHID.Text.Trim().Replace("'", "''"))))
                {
                    ShowMessage("客户编码不存在或已经停用！");
                    return;
                }
            }
            if (sKHY == "Y")
            {
                // Salesman and department are checked only after the KH checks, so with BJU048 'Y'
                // the first failing rule in that order is the one reported.
                if (txtTXY.Text.Trim().Equals(""))
                {
                    ShowMessage("销售员--不允许为空！");
                    return;
                }
                if (SalesDeptCombo.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("销售部门--不允许为空！");
                    return;
                }
            }

            TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dbe);

            //---报价单明细中标运算关系不完全一致，需要进行校正
            SQL.Clear();
            SQL.Add(" select XLXSBJDMX_XSSX from XLXSBJDMX ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
            // Selects ZB 'Y' or 'P' lines whose rounded ZBJE differs from ZBSL × CPBJ rounded the
            // same way. For example, ZBSL 10 and CPBJ 2.5 give 25.00, so a stored ZBJE of 24 is
            // listed.
            SQL.Add(" and RoundFix(XLXSBJDMX_ZBJE,2) <> RoundFix(XLXSBJDMX_ZBSL* XLXSBJDMX_CPBJ,2) and (isnull(XLXSBJDMX_ZB,'N') = 'Y' or isnull(XLXSBJDMX_ZB,'N') = 'P') ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet tmpDataTest = dbe.OpenDataSet(SQL);
            // When any line mismatches, the update rewrites ZBJE with the same expression and
            // filter, the user is shown the list, and the dialog closes without doing the
            // feedback, which has to be run again. sTMP lists display numbers as e.g. '[1],[4]'
            // after TrimEnd removes the last comma.
            if (tmpDataTest.Tables[0].Rows.Count > 0)
            {
                string sTMP = "";
                foreach (DataRow tmpRow in tmpDataTest.Tables[0].Rows)
                {
                    sTMP = sTMP + "[" + tmpRow["XLXSBJDMX_XSSX"].ToString().Trim() + "],";
                }
                sTMP = sTMP.TrimEnd(',');
                SQL.Clear();
                SQL.Add(" update XLXSBJDMX set XLXSBJDMX_ZBJE = RoundFix(XLXSBJDMX_ZBSL* XLXSBJDMX_CPBJ,2) ");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add(" and RoundFix(XLXSBJDMX_ZBJE,2) <> RoundFix(XLXSBJDMX_ZBSL* XLXSBJDMX_CPBJ,2) and (isnull(XLXSBJDMX_ZB,'N') = 'Y' or isnull(XLXSBJDMX_ZB,'N') = 'P') ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                // This update runs before BeginTrans is called, on its own, ahead of the feedback
                // transaction further down.
                dbe.ExecSQL(SQL);
                ShowMessage("如下显示序号中标金额被校正！\r\n" + sTMP);

                DialogOperationScript tmpOpScript = new DialogOperationScript(this);
                // If a RefreshCtrlID parameter was passed, the script clicks that control on the
                // owner page before closing this dialog. Execute sends the queued steps to the
                // client.
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("RefreshCtrlID")))
                    tmpOpScript.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
                tmpOpScript.CloseSelf();
                tmpOpScript.Execute();
                return;
            }

            #region 工程项目初始化
            // tmpPZXX holds the config for this page's ID. It is reused below for
            // EffectiveWithdrawalCap, PaymentLogisticsMatch, the price-field names and
            // ThreeVersionPaymentFlag, while PolicySurcharge and the adjust settings are read
            // through fresh calls with the same ID.
            BidFormConfig tmpPZXX = XLBJDUtils.GetQuotationConfig(100860046);
            // Project creation is possible only when PaymentFieldCategory is 'Y' and a project
            // name is entered. In every other case only a non-blank ProjectIdBox is checked for a
            // GCXM row whose GCXM_TYBZ is not 'Y'.
            if (tmpPZXX.PaymentFieldCategory == "Y")
            {
                if (!ProjectNameBox.Text.Trim().Equals(""))
                {
                    string sqd = "";
                    SQL.Clear();
                    // Looks for a MISPRONAME row for 'GCXM_XMID' in force today: QYRQ on or before
                    // today's date and TYRQ after it. A null TYRQ becomes GETDATE(), which is
                    // after today's midnight, so an open-ended row counts. If one exists, the new
                    // project ID comes from NewDH; otherwise the typed ID is used.
                    SQL.Add(" select 1 from MISPRONAME where MISPRONAME_TZM = 'GCXM_XMID' and MISPRONAME_QYRQ <= :pDate  and ISNULL(MISPRONAME_TYRQ,GETDATE()) > :pDate ");
                    SQL.ParamByName("pDate").Value = DateTime.Now.Date;
                    DataSet ds = dbe.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Creation is offered when the typed ID is blank or has no GCXM row at
                        // all. An ID that exists, even with TYBZ 'Y', goes to the else branch,
                        // where the TYBZ check rejects a stopped project.
                        if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMID='{0}'", ProjectIdBox.Text.Trim().Replace("'", "''"))) || ProjectIdBox.Text.Trim().Equals(""))
                        {
                            sqd = "是否按系统设置的工程项目号编码规则、项目名称自动生成工程项目记录？";
                            Confirm.Register("IsQD", sqd);
                            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                            // On the first pass no answer is stored, so the question is asked and
                            // the click ends. On the next pass 'N' clears the answer and only
                            // validates a typed ID, while 'Y' clears it and creates the GCXM row.
                            // The key 'IsQD' is registered again later for the spec question,
                            // after Clear has run here.
                            if (Confirm.GetValue("IsQD").Trim().Equals(""))
                            {
                                Confirm.Ask("IsQD");
                                return;
                            }
                            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                            {
                                Confirm.Clear();
                                if (!ProjectIdBox.Text.Trim().Equals(""))
                                {
                                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMID='{0}' and isnull(GCXM_TYBZ,' ')<>'Y'", ProjectIdBox.Text.Trim().Replace("'", "''"))))
                                    {
                                        ShowMessage("工程项目号不存在或已经停用！");
                                        return;
                                    }
                                }
                            }
                            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                            {
                                Confirm.Clear();
                                //重名检查
                                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMMC='{0}'", ProjectNameBox.Text.Trim().Replace("'", "''"))))
                                {
                                    // Any GCXM row with the same trimmed name, stopped or not,
                                    // blocks creation and ends the click.
                                    ShowMessage("已存在同名工程项目！");
                                    return;
                                }

                                // NewDH gives the ID under the GCXM_XMID rule for today's date.
                                // The insert fixes JSHB 'CNY', HL 1, TYBZ 'N', WPID 'ZZZZ' and
                                // YWLX 'XM', and XMJC is the name cut by SubStringFunc to 60.
                                string sGCXM_XMID = CMISproDataBase.NewDH("GCXM_XMID", DateTime.Now.Date);
                                SQL.Clear();
                                SQL.Add(" insert into GCXM(GCXM_XMID,GCXM_XMMC,GCXM_XMJC,GCXM_JSHB,GCXM_HL,GCXM_XMRQ,GCXM_XSBM,GCXM_XSY,GCXM_QYRQ,GCXM_TYBZ,GCXM_WPID,GCXM_YWLX,GCXM_KHID,GCXM_WHR,GCXM_WHRID,GCXM_WHSJ) ");
                                SQL.Add(" values(:GCXM_XMID,:GCXM_XMMC,:GCXM_XMJC,'CNY',1,:GCXM_XMRQ,:GCXM_XSBM,:GCXM_XSY,:GCXM_QYRQ,'N','ZZZZ','XM',:GCXM_KHID,:GCXM_WHR,:GCXM_WHRID,:GCXM_WHSJ) ");
                                SQL.ParamByName("GCXM_XMID").Value = sGCXM_XMID;
                                SQL.ParamByName("GCXM_XMMC").Value = ProjectNameBox.Text.Trim();
                                SQL.ParamByName("GCXM_XMJC").Value = XLBJDUtils.SubStringFunc(ProjectNameBox.Text.Trim(), 60);
                                SQL.ParamByName("GCXM_XMRQ").Value = DateTime.Now.Date;
                                SQL.ParamByName("GCXM_XSBM").Value = SalesDeptCombo.SelectedValue.Trim();
                                SQL.ParamByName("GCXM_XSY").Value = txtTXY.Text.Trim();
                                SQL.ParamByName("GCXM_QYRQ").Value = DateTime.Now.Date;
                                SQL.ParamByName("GCXM_KHID").Value = txtKHID.Text.Trim();
                                SQL.ParamByName("GCXM_WHR").Value = tSession.UserName;
                                SQL.ParamByName("GCXM_WHRID").Value = tSession.UserId;
                                SQL.ParamByName("GCXM_WHSJ").Value = DateTime.Now;
                                dbe.ExecSQL(SQL);
                                // Writing the new ID and short name back to the form means the BJD
                                // insert later in this click carries the project just created.
                                ProjectIdBox.Text = sGCXM_XMID;
                                ProjectShortNameField.Value = XLBJDUtils.SubStringFunc(ProjectNameBox.Text.Trim(), 60);

                                // When QYWFByWFVID reports XM_XMDJ, a new instance is started and
                                // its state written to GCXM, then the instance is submitted from
                                // its start step. aa records why that submit is skipped: 2 when
                                // reading the next step throws, 3 when the next awaiter list is
                                // empty or longer than 250 characters, and 4 when the next step is
                                // 'ZZZZ'.
                                TWorkflow tt = new TWorkflow(tSession, new System.Web.Caching.Cache());
                                tt.UMID = 100458011;
                                bool tmpExists = TWorkflow.Utils.QYWFByWFVID("XM_XMDJ");
                                if (tmpExists)
                                {
                                    tt.WFNewInst(tt.GetWFID("XM_XMDJ"), tSession.UserId);
                                    // Stores the new instance's WFID, WPID, awaiter, handler,
                                    // instance number and Submit action name on the GCXM row, with
                                    // quotes in the project ID doubled.
                                    dbe.ExecSQL(string.Format("update GCXM set GCXM_WFID='{0}',GCXM_WPID='{1}', GCXM_WFAWAITER='{2}',GCXM_WFHANDLER='{3}',GCXM_WFINST=isnull({4},0),GCXM_ACTNAME='{5}' where GCXM_XMID='{6}' ",
                                        tt.WFID, tt.WPID, tt.Awaiter, tt.Handler, tt.WFInst, tt.GetWFActionName(TWFAction.Submit), ProjectIdBox.Text.Trim().Replace("'", "''")));
                                    int aa = 1;
                                    string bsWFID = tt.WFID;
                                    double dbWFInst = tt.WFInst;
                                    string bsAwaiter = tt.Awaiter;
                                    string nextAwaiter = "";
                                    tt.Enabled = true;

                                    string bsUserID = tSession.UserId;
                                    tt.CurUserID = bsUserID;
                                    // In this branch the submitting user is always the session
                                    // user. The typed-ID branch below uses the second
                                    // comma-separated awaiter entry instead.
                                    tt.WFInfo(bsWFID, dbWFInst, bsUserID);
                                    TWFActionParam tp = new TWFActionParam();
                                    tp.sOpinion = "";
                                    tp.sNextWFID = bsWFID;
                                    string NextWPID = "";
                                    TStrings ss = new TStrings();
                                    // WFGetNextWFP lists the steps after the start step as text.
                                    // Names(1) becomes NextWPID only when there are at least two
                                    // entries; with fewer, NextWPID stays empty.
                                    ss.Text = tt.WFGetNextWFP(bsWFID, tt.WFGetStartWPID(bsWFID));
                                    try
                                    {
                                        if (ss.Count > 1) { NextWPID = ss.Names(1).Trim(); }
                                    }
                                    catch
                                    {
                                        aa = 2;
                                    }
                                    if (aa == 1)
                                    {
                                        tp.sNextWPID = NextWPID; tp.sNextNotifier = "";
                                        if (!NextWPID.Trim().Equals("ZZZZ"))
                                        {
                                            nextAwaiter = tt.WFGetNextAwaiter(bsWFID, NextWPID);
                                            // An empty awaiter list or one over 250 characters
                                            // sets aa to 3, which skips WFSubmit and the second
                                            // GCXM update.
                                            if (nextAwaiter.Trim().Equals("") || nextAwaiter.Trim().Length > 250)
                                            { aa = 3; }
                                        }
                                        else
                                        { aa = 4; }
                                        if (aa == 1)
                                        {
                                            // Awaiters are wrapped in leading and trailing commas,
                                            // e.g. 'U01,U02' becomes ',U01,U02,'.
                                            tp.sNextAwaiter = "," + nextAwaiter + ",";
                                            // sWFState is '9' when the next step is a stop step
                                            // and '0' otherwise. sWPState below is '9' when
                                            // WFWorkIsDone reports the current user's work as
                                            // done.
                                            if (!tt.WFIsStopWPID(bsWFID, NextWPID))
                                                tp.sWFState = "0";
                                            else
                                                tp.sWFState = "9";
                                            if (tt.WFWorkIsDone(bsWFID, dbWFInst, bsUserID))
                                            {
                                                tp.sWPState = "9";
                                            }
                                            else
                                            {
                                                tp.sWPState = "0";
                                            }
                                            tt.WFSubmit(bsWFID, dbWFInst, bsUserID, tp);
                                            // After WFSubmit, the instance's new WPID, awaiter,
                                            // handler, WFInst, WFID and the Send action name go
                                            // back to the GCXM row through the workflow object's
                                            // own dbe.
                                            tt.dbe.ExecSQL(string.Format("update GCXM set GCXM_WPID='{0}', GCXM_WFAWAITER='{1}', GCXM_WFHANDLER='{2}' ,GCXM_WFINST={3},GCXM_WFID='{4}',GCXM_ACTNAME='{5}' where GCXM_XMID='{6}'  ",
                                                tt.WPID, tt.Awaiter, tt.Handler, tt.WFInst.ToString(), tt.WFID, tt.GetWFActionName(TWFAction.Send), ProjectIdBox.Text.Trim().Replace("'", "''")));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An existing GCXM ID still has to have TYBZ not 'Y'; a blank ID
                            // passes without a check.
                            if (!ProjectIdBox.Text.Trim().Equals(""))
                            {
                                if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMID='{0}' and isnull(GCXM_TYBZ,' ')<>'Y'", ProjectIdBox.Text.Trim().Replace("'", "''"))))
                                {
                                    ShowMessage("工程项目号不存在或已经停用！");
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without an in-force numbering rule, creation is offered only when the
                        // user typed an ID that GCXM lacks, and that typed ID becomes GCXM_XMID. A
                        // blank ID skips both creation and the checks.
                        if (!ProjectIdBox.Text.Trim().Equals("") && !CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMID='{0}'", ProjectIdBox.Text.Trim().Replace("'", "''"))))
                        {
                            sqd = "是否按所填工程项目号、项目名称自动生成工程项目记录？";
                            Confirm.Register("IsQD", sqd);
                            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                            if (Confirm.GetValue("IsQD").Trim().Equals(""))
                            {
                                Confirm.Ask("IsQD");
                                return;
                            }
                            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                            {
                                Confirm.Clear();
                                if (!ProjectIdBox.Text.Trim().Equals(""))
                                {
                                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMID='{0}' and isnull(GCXM_TYBZ,' ')<>'Y'", ProjectIdBox.Text.Trim().Replace("'", "''"))))
                                    {
                                        ShowMessage("工程项目号不存在或已经停用！");
                                        return;
                                    }
                                }
                            }
                            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                            {
                                Confirm.Clear();
                                //重名检查
                                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMMC='{0}'", ProjectNameBox.Text.Trim().Replace("'", "''"))))
                                {
                                    ShowMessage("已存在同名工程项目！");
                                    return;
                                }

                                SQL.Clear();
                                SQL.Add(" insert into GCXM(GCXM_XMID,GCXM_XMMC,GCXM_XMJC,GCXM_JSHB,GCXM_HL,GCXM_XMRQ,GCXM_XSBM,GCXM_XSY,GCXM_QYRQ,GCXM_TYBZ,GCXM_WPID,GCXM_YWLX,GCXM_KHID,GCXM_WHR,GCXM_WHRID,GCXM_WHSJ) ");
                                SQL.Add(" values(:GCXM_XMID,:GCXM_XMMC,:GCXM_XMJC,'CNY',1,:GCXM_XMRQ,:GCXM_XSBM,:GCXM_XSY,:GCXM_QYRQ,'N','ZZZZ','XM',:GCXM_KHID,:GCXM_WHR,:GCXM_WHRID,:GCXM_WHSJ) ");
                                // ProjectIdBox already holds the key here, so after the insert
                                // only ProjectShortNameField is refreshed.
                                SQL.ParamByName("GCXM_XMID").Value = ProjectIdBox.Text.Trim();
                                SQL.ParamByName("GCXM_XMMC").Value = ProjectNameBox.Text.Trim();
                                SQL.ParamByName("GCXM_XMJC").Value = XLBJDUtils.SubStringFunc(ProjectNameBox.Text.Trim(), 60);
                                SQL.ParamByName("GCXM_XMRQ").Value = DateTime.Now.Date;
                                SQL.ParamByName("GCXM_XSBM").Value = SalesDeptCombo.SelectedValue.Trim();
                                SQL.ParamByName("GCXM_XSY").Value = txtTXY.Text.Trim();
                                SQL.ParamByName("GCXM_QYRQ").Value = DateTime.Now.Date;
                                SQL.ParamByName("GCXM_KHID").Value = txtKHID.Text.Trim();
                                SQL.ParamByName("GCXM_WHR").Value = tSession.UserName;
                                SQL.ParamByName("GCXM_WHRID").Value = tSession.UserId;
                                SQL.ParamByName("GCXM_WHSJ").Value = DateTime.Now;
                                dbe.ExecSQL(SQL);
                                ProjectShortNameField.Value = XLBJDUtils.SubStringFunc(ProjectNameBox.Text.Trim(), 60);

                                TWorkflow tt = new TWorkflow(tSession, new System.Web.Caching.Cache());
                                tt.UMID = 100458011;
                                bool tmpExists = TWorkflow.Utils.QYWFByWFVID("XM_XMDJ");
                                if (tmpExists)
                                {
                                    tt.WFNewInst(tt.GetWFID("XM_XMDJ"), tSession.UserId);
                                    dbe.ExecSQL(string.Format("update GCXM set GCXM_WFID='{0}',GCXM_WPID='{1}', GCXM_WFAWAITER='{2}',GCXM_WFHANDLER='{3}',GCXM_WFINST=isnull({4},0),GCXM_ACTNAME='{5}' where GCXM_XMID='{6}' ",
                                        tt.WFID, tt.WPID, tt.Awaiter, tt.Handler, tt.WFInst, tt.GetWFActionName(TWFAction.Submit), ProjectIdBox.Text.Trim().Replace("'", "''")));
                                    int aa = 1;
                                    string bsWFID = tt.WFID;
                                    double dbWFInst = tt.WFInst;
                                    string bsAwaiter = tt.Awaiter;
                                    string nextAwaiter = "";
                                    tt.Enabled = true;

                                    string bsUserID;
                                    try
                                    {
                                        // The submitting user is the second part of the awaiter
                                        // split on commas, so ',U01,' gives 'U01'. When there are
                                        // fewer than two parts, or the awaiter is null, the
                                        // exception is caught and the session user is used.
                                        bsUserID = bsAwaiter.Split(',')[1];
                                    }
                                    catch
                                    {
                                        bsUserID = tSession.UserId;
                                    }
                                    tt.CurUserID = bsUserID;
                                    tt.WFInfo(bsWFID, dbWFInst, bsUserID);
                                    TWFActionParam tp = new TWFActionParam();
                                    tp.sOpinion = "";
                                    tp.sNextWFID = bsWFID;
                                    string NextWPID = "";
                                    TStrings ss = new TStrings();
                                    ss.Text = tt.WFGetNextWFP(bsWFID, tt.WFGetStartWPID(bsWFID));
                                    try
                                    {
                                        if (ss.Count > 1) { NextWPID = ss.Names(1).Trim(); }
                                    }
                                    catch
                                    {
                                        aa = 2;
                                    }
                                    if (aa == 1)
                                    {
                                        tp.sNextWPID = NextWPID; tp.sNextNotifier = "";
                                        if (!NextWPID.Trim().Equals("ZZZZ"))
                                        {
                                            nextAwaiter = tt.WFGetNextAwaiter(bsWFID, NextWPID);
                                            if (nextAwaiter.Trim().Equals("") || nextAwaiter.Trim().Length > 250)
                                            { aa = 3; }
                                        }
                                        else
                                        { aa = 4; }
                                        if (aa == 1)
                                        {
                                            tp.sNextAwaiter = "," + nextAwaiter + ",";
                                            if (!tt.WFIsStopWPID(bsWFID, NextWPID))
                                                tp.sWFState = "0";
                                            else
                                                tp.sWFState = "9";
                                            if (tt.WFWorkIsDone(bsWFID, dbWFInst, bsUserID))
                                            {
                                                tp.sWPState = "9";
                                            }
                                            else
                                            {
                                                tp.sWPState = "0";
                                            }
                                            tt.WFSubmit(bsWFID, dbWFInst, bsUserID, tp);
                                            tt.dbe.ExecSQL(string.Format("update GCXM set GCXM_WPID='{0}', GCXM_WFAWAITER='{1}', GCXM_WFHANDLER='{2}' ,GCXM_WFINST={3},GCXM_WFID='{4}',GCXM_ACTNAME='{5}' where GCXM_XMID='{6}'  ",
                                                tt.WPID, tt.Awaiter, tt.Handler, tt.WFInst.ToString(), tt.WFID, tt.GetWFActionName(TWFAction.Send), ProjectIdBox.Text.Trim().Replace("'", "''")));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!ProjectIdBox.Text.Trim().Equals(""))
                            {
                                if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMID='{0}' and isnull(GCXM_TYBZ,' ')<>'Y'", ProjectIdBox.Text.Trim().Replace("'", "''"))))
                                {
                                    ShowMessage("工程项目号不存在或已经停用！");
                                    return;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // PaymentFieldCategory is 'Y' but no project name was entered, so only a typed
                    // ID is validated.
                    if (!ProjectIdBox.Text.Trim().Equals(""))
                    {
                        if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMID='{0}' and isnull(GCXM_TYBZ,' ')<>'Y'", ProjectIdBox.Text.Trim().Replace("'", "''"))))
                        {
                            ShowMessage("工程项目号不存在或已经停用！");
                            return;
                        }
                    }
                }
            }
            else
            {
                // PaymentFieldCategory is not 'Y': a typed ID must be an existing GCXM row whose
                // TYBZ is not 'Y', and nothing is ever created.
                if (!ProjectIdBox.Text.Trim().Equals(""))
                {
                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GCXM where GCXM_XMID='{0}' and isnull(GCXM_TYBZ,' ')<>'Y'", ProjectIdBox.Text.Trim().Replace("'", "''"))))
                    {
                        ShowMessage("工程项目号不存在或已经停用！");
                        return;
                    }
                }
            }
            #endregion
            //---------------反馈开始------------------------
            string sHBID = "";
            double dHL = 0;
            SQL.Clear();
            // The HB row with HB_BWB 'Y' supplies sHBID and dHL for the BJD header on both
            // databases; if several rows qualify, the first one returned is used. With none, the
            // click stops here, before the feedback transaction begins.
            SQL.Add("select HB_HBID,HB_HL from HB where HB_BWB='Y'");
            DataSet tmpDataSetHB = dbe.OpenDataSet(SQL);
            if (tmpDataSetHB.Tables[0].Rows.Count > 0)
            {
                sHBID = tmpDataSetHB.Tables[0].Rows[0]["HB_HBID"].ToString().Trim();
                dHL = CMISproConvert.StrToFloat(tmpDataSetHB.Tables[0].Rows[0]["HB_HL"].ToString());
            }
            else
            {
                ShowMessage("未设置本位币，请至【100734003|货币维护】功能维护！");
                return;
            }

            #region 不允许的物料ID
            // dnWL collects each WL_WLID whose WL_TYBZ is 'Y'. The ContainsKey guard keeps Add
            // from throwing when two IDs are equal after Trim.
            Dictionary<string, string> dnWL = new Dictionary<string, string>();
            SQL.Clear();
            SQL.Add(" select WL_WLID from WL where isnull(WL_TYBZ,'N') = 'Y' ");
            DataSet tmpDataSetWL = dbe.OpenDataSet(SQL);
            if (tmpDataSetWL.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow tmpRowWL in tmpDataSetWL.Tables[0].Rows)
                {
                    string sWLID = tmpRowWL["WL_WLID"].ToString().Trim();
                    if (!dnWL.ContainsKey(sWLID))
                        dnWL.Add(sWLID, sWLID);
                }
            }
            #endregion
            bool bXLYT = false;
            // bXLYT is true when XLXSBJCPYS has any row. It adds XLYSID to the material join keys
            // below, but only when EffectiveWithdrawalCap is neither 'Z' nor 'X'.
            if (CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJCPYS_CPYT from XLXSBJCPYS where 1=1"))
            {
                bXLYT = true;
            }
            // sXHTHWLID sets the material fallback order and the join shape. 'Y' or 'X' prefers
            // subquery c over a, and any other value prefers a over c. 'Z' or 'X' joins c and a
            // without XLBZID and XLYSID keys.
            string sXHTHWLID = tmpPZXX.EffectiveWithdrawalCap.Trim();

            SQL.Clear();
            // Builds the detail query in pieces. The select list always ends with WLID, WL_MC,
            // WL_GG, WL_JLDW and a column named XLXSBJFKCFMX_CFXH. The FROM part is either the
            // plain XLXSBJDMX table or a derived table of the same name that merges split rows.
            SQL.Add("select XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLXSBJDMX_BZ,XLXSBJDMX_ZDXJ,XLXSBJDMX_JGBBJ,XLXSBJDMX_JSJG, ");
            SQL.Add("       XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID,case isnull(XLXSBJDMX_XLBZID,' ') when ' ' then ' ' else rtrim(XLXSBJDMX_XLBZID)||'|'||XLBZ_XLBZLXMC end as XLBZ,XLXSBJDMX_DZSC,XLXSBJDMX_BJWS,XLXSBJDMX_ZB,XLXSBJDMX_ZBSL,XLXSBJDMX_ZBJE,");
            // WLID is the line's own XLXSBJDMX_WLID when that is not blank, otherwise the first
            // non-blank minWLID in the chosen order. For example, a line with no WLID, c giving
            // 'W10' and a giving 'W05' gets W10 under 'Y' and W05 under, say, 'Z'.
            if (sXHTHWLID == "Y" || sXHTHWLID == "X")
                SQL.Add("       case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(c.minWLID,' ') <> ' ' then c.minWLID else a.minWLID end as WLID,WL_MC,WL_GG,WL_JLDW ");
            else
                SQL.Add("       case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(a.minWLID,' ') <> ' ' then a.minWLID else c.minWLID end as WLID,WL_MC,WL_GG,WL_JLDW ");
            // With PolicySurcharge 'Y', CFXH falls back to the line's XH when the line has no
            // split row. Otherwise CFXH is the constant 0, so the column exists either way for the
            // code that reads it.
            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
            {
                SQL.Add("       ,isnull(XLXSBJFKCFMX_CFXH,XLXSBJDMX_XH) as XLXSBJFKCFMX_CFXH ");
            }
            else
            {
                SQL.Add("       ,0 as XLXSBJFKCFMX_CFXH ");
            }

            // The derived table joins each line to its XLXSBJFKCFMX rows on BJDID and XH, so a
            // line with three split rows yields three rows sharing one XH. The split row's XLYSID,
            // WLID, ZBSL, ZBJE and CFSL take precedence; the line's own value is kept only when
            // the split value is blank (IDs) or null or -1 (numbers).
            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
            {
                SQL.Add(" from (select XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,");
                SQL.Add(" XLXSBJDMX_BZ,XLXSBJDMX_ZDXJ,XLXSBJDMX_JGBBJ,XLXSBJDMX_JSJG,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLBZID,XLXSBJDMX_DZSC,");
                SQL.Add(" XLXSBJDMX_BJWS,XLXSBJDMX_ZB,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID,XLXSBJDMX_BJDID, ");
                SQL.Add(" XLXSBJFKCFMX_CFXH,CASE WHEN ISNULL(XLXSBJFKCFMX_XLYSID,' ')=' ' THEN XLXSBJDMX_XLYSID ELSE XLXSBJFKCFMX_XLYSID END AS XLXSBJDMX_XLYSID, ");
                SQL.Add(" CASE WHEN ISNULL(XLXSBJFKCFMX_WLID,' ')=' ' THEN XLXSBJDMX_WLID ELSE XLXSBJFKCFMX_WLID END AS XLXSBJDMX_WLID, ");
                SQL.Add(" CASE WHEN ISNULL(XLXSBJFKCFMX_ZBSL,-1)=-1 THEN XLXSBJDMX_ZBSL ELSE XLXSBJFKCFMX_ZBSL END as XLXSBJDMX_ZBSL,");
                SQL.Add(" CASE WHEN ISNULL(XLXSBJFKCFMX_ZBJE,-1)=-1 THEN XLXSBJDMX_ZBJE ELSE XLXSBJFKCFMX_ZBJE END as XLXSBJDMX_ZBJE, ");
                SQL.Add(" CASE WHEN ISNULL(XLXSBJFKCFMX_CFSL,-1)=-1 THEN XLXSBJDMX_BJSL ELSE XLXSBJFKCFMX_CFSL END AS XLXSBJDMX_BJSL ");
                SQL.Add("   FROM XLXSBJDMX LEFT JOIN XLXSBJFKCFMX ON XLXSBJFKCFMX_BJDID=XLXSBJDMX_BJDID AND XLXSBJFKCFMX_BJDXH=XLXSBJDMX_XH ");
                SQL.Add("   where XLXSBJDMX_BJDID=:pBJDID  ");
                SQL.Add("  ) XLXSBJDMX");
            }
            else
            {
                SQL.Add(" from XLXSBJDMX ");
            }
            // The XLXSBJXLGGTHB join supplies XLGGIDCH, which both material subqueries match on
            // instead of the line's own XLGGID.
            SQL.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
            SQL.Add("left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");

            if (sXHTHWLID == "Z" || sXHTHWLID == "X")
            {
                // Subquery c takes, for each group of XLXSBJXDWL, the smallest WLID whose WL row
                // has TYBZ not 'Y'. It joins on the line's XDXLXHID and on XLGGIDCH, so a line
                // whose spec has no XLXSBJXLGGTHB row never matches c.
                SQL.Add("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID ");
                SQL.Add("            from XLXSBJXDWL");
                SQL.Add("           where 1=1");
                SQL.Add("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                SQL.Add("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_DYDJID");
                SQL.Add("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and c.DYDJID=XLXSBJDMX_DYDJID ");
                // Subquery a unions two sets from XLXLB, both limited to rows with TYBZ not 'Y'
                // and a WL with TYBZ not 'Y'. Models listed in XSBJXHTH are reported under
                // XSBJXHTH_BJXLXHID, and models not listed keep their own XLXHID, so a line can
                // match a material through the mapped model.
                SQL.Add(" left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_DYDJID as DYDJID, minWLID ");
                SQL.Add("            from ( ");
                SQL.Add("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID,min(XLXLB_WLID)as minWLID ");
                SQL.Add("            from XLXLB ");
                SQL.Add("            where 1=1 ");
                SQL.Add("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                SQL.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                SQL.Add("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                SQL.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID");
                SQL.Add("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                SQL.Add("            union all");
                SQL.Add("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID)as minWLID ");
                SQL.Add("            from XLXLB ");
                SQL.Add("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                SQL.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                SQL.Add("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                SQL.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID ");
                SQL.Add("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.DYDJID=XLXSBJDMX_DYDJID ");
            }
            else
            {
                if (bXLYT)
                {
                    // These are the same c and a subqueries with XLBZID and XLYSID added to the
                    // grouping and join keys. A material then matches only a line with the same
                    // XDXLBZID and XLYSID.
                    SQL.Add("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,XLXSBJXDWL_XLYSID as XLYSID,min(XLXSBJXDWL_WLID) as minWLID ");
                    SQL.Add("            from XLXSBJXDWL");
                    SQL.Add("           where 1=1");
                    SQL.Add("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    SQL.Add("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID,XLXSBJXDWL_XLYSID");
                    SQL.Add("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID= XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID and c.XLYSID=XLXSBJDMX_XLYSID ");

                    SQL.Add(" left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,minWLID ");
                    SQL.Add("            from ( ");
                    SQL.Add("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID,min(XLXLB_WLID)as minWLID ");
                    SQL.Add("            from XLXLB ");
                    SQL.Add("            where 1=1 ");
                    SQL.Add("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    SQL.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    SQL.Add("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                    SQL.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID");
                    SQL.Add("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    SQL.Add("            union all");
                    SQL.Add("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,min(XLXLB_WLID)as minWLID ");
                    SQL.Add("            from XLXLB ");
                    SQL.Add("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                    SQL.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                    SQL.Add("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                    SQL.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID  ");
                    SQL.Add("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID and a.XLYSID=XLXSBJDMX_XLYSID ");
                }
                else
                {
                    // With XLXSBJCPYS empty, the keys include XLBZID but not XLYSID.
                    SQL.Add("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID ");
                    SQL.Add("            from XLXSBJXDWL");
                    SQL.Add("           where 1=1");
                    SQL.Add("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    SQL.Add("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID");
                    SQL.Add("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID ");

                    SQL.Add(" left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID, minWLID ");
                    SQL.Add("            from ( ");
                    SQL.Add("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID)as minWLID ");
                    SQL.Add("            from XLXLB ");
                    SQL.Add("            where 1=1 ");
                    SQL.Add("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    SQL.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    SQL.Add("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                    SQL.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID");
                    SQL.Add("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    SQL.Add("            union all");
                    SQL.Add("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID)as minWLID ");
                    SQL.Add("            from XLXLB ");
                    SQL.Add("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                    SQL.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                    SQL.Add("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                    SQL.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID ");
                    SQL.Add("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID ");
                }
            }

            // The WL join repeats the CASE used for the WLID column, so WL_MC, WL_GG and WL_JLDW
            // describe the material actually chosen. Changing one CASE without the other would
            // pair a line with another material's name and unit.
            if (sXHTHWLID == "Y" || sXHTHWLID == "X")
                SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(c.minWLID,' ') <> ' ' then c.minWLID else a.minWLID end)");
            else
                SQL.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(a.minWLID,' ') <> ' ' then a.minWLID else c.minWLID end)");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
            // Rows come out ordered by XSSX, and with split rows also by CFXH inside a line. The
            // validation loop and every insert loop follow this order.
            SQL.Add(" order by XLXSBJDMX_XSSX");
            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                SQL.Add(" ,XLXSBJFKCFMX_CFXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet tmpDataSet1 = dbe.OpenDataSet(SQL);
            // HSXSList maps each line XH to its unit factor, and XHList records which XH values
            // have been seen. Both are filled in the validation loop and then read by the BJDMX
            // inserts.
            Dictionary<string, double> HSXSList = new Dictionary<string, double>();
            Dictionary<string, string> XHList = new Dictionary<string, string>();

            // With PaymentLogisticsMatch 'Y', each row whose BJCP text differs from its trimmed
            // WL_GG is listed by XSSX, e.g. '2,5', and the user must answer 'Y' to go on; 'N' ends
            // the click. Rows without a material have an empty WL_GG, so they are listed whenever
            // BJCP is non-empty.
            if (tmpPZXX.PaymentLogisticsMatch.Equals("Y"))
            {
                string FKWLPPTX_XSSX = "";
                for (int i = 0; i < tmpDataSet1.Tables[0].Rows.Count; i++)
                {
                    if (!tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJCP"].ToString().Trim().Equals(tmpDataSet1.Tables[0].Rows[i]["WL_GG"].ToString().Trim()))
                    {
                        FKWLPPTX_XSSX = FKWLPPTX_XSSX + tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XSSX"].ToString().Trim() + ",";
                    }
                }
                if (!FKWLPPTX_XSSX.Equals(""))
                {
                    Confirm.Register("IsQD", string.Format("显示序号为{0}的明细记录报价产品与物料规格不一致，是否继续？", FKWLPPTX_XSSX.TrimEnd(',')));
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }
                }
            }

            // This validation loop runs over every row before the transaction starts. It refuses a
            // repeated XH when split rows are off, a stopped material, and a unit with no
            // conversion path, and it fills HSXSList for rows that have a material.
            for (int i = 0; i < tmpDataSet1.Tables[0].Rows.Count; i++)
            {
                string lsXLXSBJDMX_XH = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                string sNZ_XSSX = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XSSX"].ToString().Trim();
                //重复检查
                if (!XHList.ContainsKey(lsXLXSBJDMX_XH))
                    XHList.Add(lsXLXSBJDMX_XH, "1");
                else
                {
                    // With split rows, a repeated XH is expected because one line yields several
                    // rows. Those later rows are only checked for a stopped material and skip the
                    // factor step, so the factor from the line's first row is used for all of
                    // them.
                    if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                    {
                        //已停用物料检查
                        if (dnWL.ContainsKey(tmpDataSet1.Tables[0].Rows[i]["WLID"].ToString().Trim()))
                        {
                            ShowMessage(string.Format("显示序号为[{0}]的明细记录对应物料已停用！", sNZ_XSSX));
                            return;
                        }
                        continue;
                    }
                    // Without split rows, a repeated XH means the joins returned more than one row
                    // for one line. The message shows the XH together with the line's model, spec,
                    // voltage and XLBZ text.
                    string sDF_wlxhqd = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim() + " " + tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim() + " " + tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim() + " " + tmpDataSet1.Tables[0].Rows[i]["XLBZ"].ToString().Trim();
                    ShowMessage(string.Format("将导入重复明细【{0}】【{1}】，请检查是否存在相同产品对应多个物料！", lsXLXSBJDMX_XH, sDF_wlxhqd));
                    return;
                }
                //物料ID
                string sWLID = tmpDataSet1.Tables[0].Rows[i]["WLID"].ToString().Trim();
                // A blank WLID passes without a factor. Such rows get no BJDMX row, so HSXSList is
                // never read for them.
                if (!sWLID.Equals(""))
                {
                    //已停用物料检查
                    if (dnWL.Count > 0)
                    {
                        if (dnWL.ContainsKey(sWLID))
                        {
                            ShowMessage(string.Format("显示序号为[{0}]的明细记录对应物料已停用！", sNZ_XSSX));
                            return;
                        }
                    }
                    //报价单计量单位处理_换算系数
                    string lsBJDDW = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim();
                    string lsWLDW = tmpDataSet1.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim();
                    //如果物料计量单位为空，记录为1
                    //如果报价单计量单位等于物料计量单位，记录为1
                    if (lsWLDW.Equals("") || lsBJDDW.ToUpper().Equals(lsWLDW.ToUpper()))
                    {
                        // The factor is 1 when the material has no unit or the two units match
                        // ignoring case, e.g. 'km' on the line and 'KM' on the material.
                        HSXSList.Add(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim(), 1);
                    }
                    else
                    {
                        //如果报价单计量单位不等于物料计量单位，获取物料计量单位的替代计量单位清单
                        //如果报价单计量单位存在替代计量单位中，记录该替代数量为替代系数
                        //如果报价单计量单位不存在替代计量单位中，提示该记录未找到转换关系
                        Dictionary<string, double> dnJLDWList = new Dictionary<string, double>();
                        // GetJLDWList returns every unit reachable from the material's unit
                        // through JLDWTD, each with its factor. The lookup below is
                        // case-sensitive, unlike the equality test above, so a unit that differs
                        // only in case from a reachable one is reported as missing.
                        GetJLDWList(dnJLDWList, sWLID, lsWLDW);
                        if (!dnJLDWList.ContainsKey(lsBJDDW))
                        {
                            ShowMessage(string.Format("报价计量单位【{0}】与物料计量单位【{1}】未维护替代关系，请至【100812012|替代计量单位维护】模块维护！", lsBJDDW, lsWLDW));
                            return;
                        }
                        else
                        {
                            // Stores the factor found for the line unit, which relates it to the
                            // material unit through the chain walked by DoFindJLDW; the BJDMX
                            // inserts multiply the quantity by it.
                            HSXSList.Add(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim(), dnJLDWList[lsBJDDW]);
                        }
                    }
                }                
            }

            SQL.Clear();
            SQL.Add("select XLXSBJD_BJSM,XLXSBJD_BJRQ,XLXSBJD_ZJE,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_WHRID,XLXSBJD_WHR,XLXSBJD_WHSJ,XLXSBJD_BJFLID,XLXSBJD_WFID,XLXSBJD_WPID,XLXSBJD_WFINST,XLXSBJD_WFAWAITER,XLXSBJD_DOCGRPID,XLXSBJD_FJS ");
            SQL.Add(" from XLXSBJD");
            SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            // tmpDataSet2 re-reads the header columns copied into BJD and the workflow columns
            // used for the transition. With no row, the transaction begins and commits with no
            // writes, and the completion message and notice still go out.
            DataSet tmpDataSet2 = dbe.OpenDataSet(SQL);
            string toWFName = "";
            try
            {
                // Every DBERP write from here to CommitTrans is in one transaction. Any exception
                // shows the full exception text, calls RollbackTrans and ends the click, so the
                // DBERP3 copy and the notice are not sent.
                dbe.BeginTrans();
                if (tmpDataSet2.Tables[0].Rows.Count > 0)
                {
                    SQL.Clear();
                    // BJD_BJDID and BJD_TBID both receive the quote ID. The header mixes stored
                    // quote columns with the current form values for customer, contact,
                    // department, salesman, project and phones, and fixes ZT to 'F' and WPID to
                    // 'ZZZZ'.
                    SQL.Add("insert into BJD(BJD_BJDID,BJD_TBID,BJD_BJDMS,BJD_KHID,BJD_LXR,BJD_BJRQ,BJD_BMID,BJD_TXY,BJD_FKFS,");
                    SQL.Add("                BJD_ZJE,BJD_HBID,BJD_HL,BJD_QRRQ,BJD_BZ,BJD_ZT,BJD_WHRID,BJD_WHR,BJD_WHSJ,");
                    SQL.Add("                BJD_XMID,BJD_WPID,BJD_KHMC,BJD_QRR,BJD_SJ,BJD_TEL,BJD_FAX,BJD_XSYFAX,BJD_XMJC,BJD_XMMC,BJD_BJLXID,BJD_DOCGRPID,BJD_FJS)");
                    SQL.Add(" values(:XLXSBJD_BJDID,:XLXSBJD_BJDID,:XLXSBJD_BJSM,:KHID,:KHLXR,:XLXSBJD_BJRQ,:XSBMID,:TSY,:FKFS,");
                    SQL.Add("        :XLXSBJD_ZJE,:HBID,:HL,:QRRQ,:XLXSBJD_BZ,:ZT,:XLXSBJD_WHRID,:XLXSBJD_WHR,:XLXSBJD_WHSJ,");
                    SQL.Add("        :XMID,'ZZZZ',:KHMC,:QRR,:TXYDH,:LXRDH,:LXRCZ,:TXYCZ,:XMJC,:XMMC,:BJLXID,:DOCGRPID,:FJS )");

                    // 反馈时复制附件
                    double lfXLXSBJD_DOCGRPID = CMISproConvert.StrToFloat(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_DOCGRPID"].ToString().Trim());
                    // Attachments are copied only when the stored DOCGRPID parses to more than 0.
                    // The new group ID and the FJS count then go into BJD; otherwise both stay 0.
                    double lfDOCGRPID = 0.0;
                    double lfFJS = 0.0;
                    if (lfXLXSBJD_DOCGRPID > 0)
                    {
                        lfFJS = CMISproConvert.StrToFloat(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_FJS"].ToString().Trim());
                        List<double> listFileId = new List<double>();

                        DocFileInfo[] docFile = FileService.GetFilesInfo(lfXLXSBJD_DOCGRPID);
                        // Copies the first FJS files of the stored group by position, e.g. FJS 2
                        // takes the IDs at positions 0 and 1. CopyFiles gives a new group, so BJD
                        // gets its own attachment group.
                        for (int i = 0; i < lfFJS; ++i)
                        {
                            listFileId.Add(docFile[i].FileId);
                        }

                        DocFileResult docFileResult = FileService.CopyFiles(listFileId.ToArray(), 0);
                        lfDOCGRPID = docFileResult.GroupId;
                    }
                    SQL.ParamByName("XLXSBJD_BJDID").Value = sBJDID;
                    SQL.ParamByName("XLXSBJD_BJSM").Value = XLBJDUtils.SubStringFunc(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_BJSM"].ToString().Trim(), 40);
                    SQL.ParamByName("KHID").Value = txtKHID.Text.Trim();
                    SQL.ParamByName("KHLXR").Value = ContactBox.Text.Trim();
                    SQL.ParamByName("XLXSBJD_BJRQ").Value = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                    SQL.ParamByName("XSBMID").Value = SalesDeptCombo.SelectedValue.Trim();
                    SQL.ParamByName("TSY").Value = txtTXY.Text.Trim();
                    SQL.ParamByName("FKFS").Value = XLBJDUtils.SubStringFunc(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_FKSM"].ToString().Trim(), 250);
                    SQL.ParamByName("XLXSBJD_ZJE").Value = CMISproConvert.StrToFloat(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_ZJE"].ToString());
                    SQL.ParamByName("HBID").Value = sHBID;
                    SQL.ParamByName("HL").Value = dHL;
                    // QRRQ is today's date as a short date string in the server's current culture;
                    // TBBJFK_FKRQ below is built the same way.
                    SQL.ParamByName("QRRQ").Value = DateTime.Now.ToShortDateString();
                    SQL.ParamByName("XLXSBJD_BZ").Value = XLBJDUtils.SubStringFunc(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_BZ"].ToString().Trim(), 250);
                    SQL.ParamByName("ZT").Value = "F";
                    SQL.ParamByName("XLXSBJD_WHRID").Value = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WHRID"].ToString().Trim();
                    SQL.ParamByName("XLXSBJD_WHR").Value = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WHR"].ToString().Trim();
                    SQL.ParamByName("XLXSBJD_WHSJ").Value = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WHSJ"].ToString().Trim();
                    SQL.ParamByName("XMID").Value = ProjectIdBox.Text.Trim();
                    SQL.ParamByName("KHMC").Value = CustomerNameBox.Text.Trim();
                    SQL.ParamByName("QRR").Value = tSession.UserName;
                    SQL.ParamByName("TXYDH").Value = SalesmanPhoneBox.Text.Trim();
                    SQL.ParamByName("LXRDH").Value = ContactPhoneBox.Text.Trim();
                    SQL.ParamByName("LXRCZ").Value = ContactFaxBox.Text.Trim();
                    SQL.ParamByName("TXYCZ").Value = SalesmanFaxBox.Text.Trim();
                    // XMJC comes from the hidden field, which txtGCXM_TextChanged fills for a
                    // known project ID and the creation branches fill for a new project.
                    SQL.ParamByName("XMJC").Value = ProjectShortNameField.Value.Trim();
                    SQL.ParamByName("XMMC").Value = ProjectNameBox.Text.Trim();
                    SQL.ParamByName("BJLXID").Value = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                    SQL.ParamByName("DOCGRPID").Value = lfDOCGRPID;
                    SQL.ParamByName("FJS").Value = lfFJS;
                    dbe.ExecSQL(SQL);

                    // 自拆发明细序号
                    int iZCXH = 0;
                    // One BJDMX row for each detail row with a non-blank WLID. With split rows
                    // BJDXH is the row's CFXH, which is its split number or the line's XH when it
                    // has no split row; otherwise BJDXH is the line's XH.
                    for (int i = 0; i < tmpDataSet1.Tables[0].Rows.Count; i++)
                    {
                        if (!tmpDataSet1.Tables[0].Rows[i]["WLID"].ToString().Trim().Equals(""))
                        {
                            SQL.Clear();
                            SQL.Add("insert into BJDMX(BJDMX_BJDID,BJDMX_BJDXH,BJDMX_XLXSBJXSSX,BJDMX_WLID,BJDMX_CB,BJDMX_JLDW,BJDMX_HSXS,");
                            SQL.Add("                  BJDMX_BJSL,BJDMX_ZBJSL,BJDMX_PZ,BJDMX_BZ,BJDMX_CBCG,BJDMX_JE,BJDMX_KHWLMC,BJDMX_WLMCGG, ");
                            SQL.Add("                  BJDMX_DZSC,BJDMX_BJWS,BJDMX_JG,BJDMX_KHJG,BJDMX_KHJE,BJDMX_JGBJG) ");
                            SQL.Add(" values(:XLXSBJDMX_BJDID,:XLXSBJDMX_XH,:XLXSBJDMX_XSSX,:WLID,:XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_JLDW,:HSXS,");
                            SQL.Add("        :XLXSBJDMX_BJSL,:ZBJSL,'N',:XLXSBJDMX_BZ,'N',:XLXSBJDMX_BJJE,:XLXSBJDMX_BJCP,:WLMCGG, ");
                            SQL.Add("                  :DZSC,:BJWS,:JG,:KHJG,:KHJE,:JGBJG) ");
                            SQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                            // 获取明细序号
                            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                            {
                                ++iZCXH;
                                SQL.ParamByName("XLXSBJDMX_XH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJFKCFMX_CFXH"].ToString().Trim();
                            }
                            else
                                SQL.ParamByName("XLXSBJDMX_XH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();

                            SQL.ParamByName("XLXSBJDMX_XSSX").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XSSX"].ToString().Trim();
                            SQL.ParamByName("WLID").Value = tmpDataSet1.Tables[0].Rows[i]["WLID"].ToString().Trim();
                            SQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim();
                            // The stored unit takes the material's spelling when the two units
                            // match ignoring case, and the line's own text otherwise.
                            if (tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim().ToUpper() == tmpDataSet1.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim().ToUpper())
                                SQL.ParamByName("XLXSBJDMX_JLDW").Value = tmpDataSet1.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim();
                            else
                                SQL.ParamByName("XLXSBJDMX_JLDW").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim();
                            // HSXSList is keyed by the line XH, not by CFXH, so every split row of
                            // a line uses the same factor. ZBJSL is quantity × factor, e.g. BJSL
                            // 500 with factor 0.001 stores 0.5.
                            SQL.ParamByName("HSXS").Value = HSXSList[tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim()];
                            SQL.ParamByName("XLXSBJDMX_BJSL").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim();
                            SQL.ParamByName("ZBJSL").Value = (CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim()) * HSXSList[tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim()]);
                            SQL.ParamByName("XLXSBJDMX_BZ").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BZ"].ToString().Trim();
                            SQL.ParamByName("XLXSBJDMX_BJJE").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJJE"].ToString().Trim();
                            SQL.ParamByName("XLXSBJDMX_BJCP").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJCP"].ToString().Trim();
                            // WLMCGG is WL_MC alone when WL_GG is blank, and otherwise the name,
                            // two spaces, then the spec.
                            if (tmpDataSet1.Tables[0].Rows[i]["WL_GG"].ToString().Trim().Equals(""))
                                SQL.ParamByName("WLMCGG").Value = tmpDataSet1.Tables[0].Rows[i]["WL_MC"].ToString().Trim();
                            else
                                SQL.ParamByName("WLMCGG").Value = tmpDataSet1.Tables[0].Rows[i]["WL_MC"].ToString().Trim() + "  " + tmpDataSet1.Tables[0].Rows[i]["WL_GG"].ToString().Trim();
                            SQL.ParamByName("DZSC").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_DZSC"].ToString().Trim();
                            SQL.ParamByName("BJWS").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJWS"].ToString().Trim();
                            // Each config field names a column suffix. JG reads 'XLXSBJDMX_' +
                            // PriceControlField from the row, rounded to 4 places, and is 0 when
                            // the suffix is blank. The suffix must name a column in the detail
                            // query's select list, or the DataRow lookup throws and the
                            // transaction rolls back.
                            if (!tmpPZXX.PriceControlField.Equals(""))
                                SQL.ParamByName("JG").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_" + tmpPZXX.PriceControlField].ToString().Trim()), 4);
                            else
                                SQL.ParamByName("JG").Value = 0;
                            if (!tmpPZXX.CustomerLevelControlField.Equals(""))
                            {
                                SQL.ParamByName("KHJG").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_" + tmpPZXX.CustomerLevelControlField].ToString().Trim()), 4);
                                // KHJE is the 4-place price times BJSL, rounded to 2. For example,
                                // 12.34567 becomes 12.3457, and times 10 gives 123.457, which
                                // becomes 123.46.
                                SQL.ParamByName("KHJE").Value = NumberUtils.RoundX(NumberUtils.RoundX(CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_" + tmpPZXX.CustomerLevelControlField].ToString().Trim()), 4) * CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim()), 2);
                            }
                            else
                            {
                                SQL.ParamByName("KHJG").Value = 0;
                                SQL.ParamByName("KHJE").Value = 0;
                            }
                            if (!tmpPZXX.PriceTableGroupControlField.Equals(""))
                                SQL.ParamByName("JGBJG").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_" + tmpPZXX.PriceTableGroupControlField].ToString().Trim()), 4);
                            else
                                SQL.ParamByName("JGBJG").Value = 0;
                            dbe.ExecSQL(SQL);
                        }
                    }
                    // Writes each chosen material back to its source. Without split rows, each
                    // XLXSBJDMX line gets the WLID of the BJDMX row with the same XH. With split
                    // rows, XLXSBJFKCFMX is matched on CFXH, so a line without split rows has no
                    // row to update there. Lines with a blank WLID had no BJDMX row and stay
                    // unchanged.
                    if (!XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                    {
                        SQL.Clear();
                        SQL.Add(" merge into XLXSBJDMX tar ");
                        SQL.Add(" using ( ");
                        SQL.Add(" select BJDMX_BJDID,BJDMX_BJDXH,BJDMX_WLID from BJDMX ");
                        SQL.Add(" where BJDMX_BJDID = :pBJDID ");
                        SQL.Add(" ) sor ");
                        SQL.Add(" on ( ");
                        SQL.Add(" sor.BJDMX_BJDID = XLXSBJDMX_BJDID   ");
                        SQL.Add(" and sor.BJDMX_BJDXH = XLXSBJDMX_XH   ");
                        SQL.Add(" and XLXSBJDMX_BJDID = :pBJDID   ");
                        SQL.Add(" ) ");
                        SQL.Add(" when matched then update set  ");
                        SQL.Add("  XLXSBJDMX_WLID = sor.BJDMX_WLID   ");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dbe.ExecSQL(SQL);
                    }
                    else
                    {
                        SQL.Clear();
                        SQL.Add(" merge into XLXSBJFKCFMX tar ");
                        SQL.Add(" using ( ");
                        SQL.Add(" select BJDMX_BJDID,BJDMX_BJDXH,BJDMX_WLID from BJDMX ");
                        SQL.Add(" where BJDMX_BJDID = :pBJDID ");
                        SQL.Add(" ) sor ");
                        SQL.Add(" on ( ");
                        SQL.Add(" sor.BJDMX_BJDID = XLXSBJFKCFMX_BJDID   ");
                        SQL.Add(" and sor.BJDMX_BJDXH = XLXSBJFKCFMX_CFXH   ");
                        SQL.Add(" and XLXSBJFKCFMX_BJDID = :pBJDID   ");
                        SQL.Add(" ) ");
                        SQL.Add(" when matched then update set  ");
                        SQL.Add("  XLXSBJFKCFMX_WLID = sor.BJDMX_WLID   ");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dbe.ExecSQL(SQL);
                    }

                    #region 反馈工艺派生
                    // Runs only when PriceTableAdjustFormula is not empty, because that value is
                    // the default receiver list for the messages below.
                    if (!string.IsNullOrEmpty(XLBJDUtils.GetQuotationConfig(100860046).PriceTableAdjustFormula))
                    {
                        SQL.Clear();
                        // For this quote's ZB 'P' or 'Y' lines, finds XLXSCLQD entries of table
                        // type 'C' or 'G' with no XLGYBOM PSSJ, or changed after the earliest PSSJ
                        // for the line's material and GYFLBM. Each entry appears once with its
                        // highest line XH, and the ordering keeps rows of one table, version,
                        // model, voltage and XLBZ together.
                        SQL.Add(@"select XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID,isnull(XLJGCZBML_FZR,' ') as XLJGCZBML_FZR,
                                        XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSBJDMX_BJDID,max(XLXSBJDMX_XH) as XLXSBJDMX_XH 
                                        from  XLXSBJDMX
                                        left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID
                                        left join XLXHJGCZBML on XLXHJGCZBML_JGCZBID = XLXSCLQD_JGCZBID and XLXHJGCZBML_JGCZBXH = XLXSCLQD_JGCZBXH
                                        left join XLJGCZBML on XLJGCZBML_JGCZBID  = XLXSCLQD_JGCZBID
                                        left join 
                                        (select min(XLGYBOM_PSSJ) as PSSJ,XLGYBOM_WLID,XLGYBOM_GYFLBM from XLGYBOM 
                                                where exists(select 1 from XLXSBJDMX where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_WLID = XLGYBOM_WLID)
                                              group by XLGYBOM_WLID,XLGYBOM_GYFLBM) GYBOM
                                        on GYBOM.XLGYBOM_WLID = XLXSBJDMX_WLID and GYBOM.XLGYBOM_GYFLBM = XLJGCZBML_GYFLBM
                                        where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_ZB in('P','Y') and (XLJGCZBML_CZBLX = 'C' or XLJGCZBML_CZBLX = 'G')
                                        and (isnull(PSSJ,' ') = ' ' or XLXSCLQD_WHSJ > PSSJ)
                                        group by XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSBJDMX_BJDID,isnull(XLJGCZBML_FZR,' ')
                                        order by XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID  ");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        DataSet tmpDS = dbe.OpenDataSet(SQL);
                        if (tmpDS.Tables[0].Rows.Count > 0)
                        {
                            // NextID is one above the highest existing V_BJCPJGPS_ID and is reused
                            // for every row inserted in this run. All rows of one feedback
                            // therefore share the ID that the messages carry in MsgYWID.
                            int NextID = CMISproDataBase.GetMaxXH("DBERP", "V_BJCPJGPS", "V_BJCPJGPS_ID", "") + 1;
                            SQL.Clear();
                            SQL.Add(
                                @"insert into V_BJCPJGPS
                                                    (V_BJCPJGPS_ID,V_BJCPJGPS_JGCZBID,V_BJCPJGPS_JGCZBBBID,V_BJCPJGPS_JGCZBXH,V_BJCPJGPS_DRHH,V_BJCPJGPS_TIMESTAMP,V_BJCPJGPS_BJDID,V_BJCPJGPS_BJDXH,V_BJCPJGPS_WHR,V_BJCPJGPS_WHRID,V_BJCPJGPS_WHSJ)
                                                    values(:ID,:JGCZBID,:JGCZBBBID,:JGCZBXH,:DRHH,:TIMESTAMP,:BJDID,:BJDXH,:WHR,:WHRID,:WHSJ)");

                            // The first row's keys open the current group. Whenever a row's keys
                            // differ, a message names the group just finished and the keys move
                            // on. The message for the last group is sent after the loop.
                            var lcJGCZBID = tmpDS.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                            var lcJGCZBBBID = tmpDS.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                            var lcXLXHID = tmpDS.Tables[0].Rows[0]["XLXHJGCZBML_XLXHID"].ToString().Trim();
                            var lcDYDJID = tmpDS.Tables[0].Rows[0]["XLXHJGCZBML_DYDJID"].ToString().Trim();
                            var lcXLBZIDD = tmpDS.Tables[0].Rows[0]["XLXHJGCZBML_XLBZID"].ToString().Trim();
                            for (int i = 0; i < tmpDS.Tables[0].Rows.Count; i++)
                            {
                                var lcJGCZBID1 = tmpDS.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim();
                                var lcJGCZBBBID1 = tmpDS.Tables[0].Rows[i]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                                var lcXLXHID1 = tmpDS.Tables[0].Rows[i]["XLXHJGCZBML_XLXHID"].ToString().Trim();
                                var lcDYDJID1 = tmpDS.Tables[0].Rows[i]["XLXHJGCZBML_DYDJID"].ToString().Trim();
                                var lcXLBZIDD1 = tmpDS.Tables[0].Rows[i]["XLXHJGCZBML_XLBZID"].ToString().Trim();
                                if (lcJGCZBID != lcJGCZBID1
                                    || lcJGCZBBBID != lcJGCZBBBID1
                                    || lcXLXHID != lcXLXHID1
                                    || lcDYDJID != lcDYDJID1
                                    || lcXLBZIDD != lcXLBZIDD1)
                                {
                                    // Receivers default to the config list. With
                                    // EffectiveAdjustResponsible 'Y', the FZR name on the row is
                                    // looked up and its GH used instead, but only if that GH is in
                                    // the comma-wrapped list; e.g. list 'A1,B2' and GH 'B2' sends
                                    // to B2 alone. The closing message after the loop always uses
                                    // the whole list.
                                    var lsFZR = XLBJDUtils.GetQuotationConfig(100860046).PriceTableAdjustFormula;
                                    if (XLBJDUtils.GetQuotationConfig(100860046).EffectiveAdjustResponsible == "Y")
                                    {
                                        var lss = tmpDS.Tables[0].Rows[i]["XLJGCZBML_FZR"].ToString().Trim();
                                        var lcTMP = StaffDirectory.GetRYByRYMC(lss).GH;
                                        var lsVal = "," + XLBJDUtils.GetQuotationConfig(100860046).PriceTableAdjustFormula + ",";
                                        if (lcJGCZBID1 != "" && lsVal.Contains("," + lcTMP + ","))
                                        {
                                            lsFZR = lcTMP;
                                        }
                                    }

                                    var tmpMsg = new TMsg();
                                    tmpMsg.MsgClass = "BJFK_JGPS";
                                    tmpMsg.UMID = "100860046";
                                    tmpMsg.MsgContent = string.Format("{0}|{1}尺重表下{2}型号{3}电压{4}标准类型存在部分规格正在进行报价反馈，请检查结构工艺是否需要重新派生！", lcJGCZBID, lcJGCZBBBID, lcXLXHID, lcDYDJID, lcXLBZIDD);
                                    tmpMsg.MsgUmid = 101202010;
                                    tmpMsg.ReceiveUsers = lsFZR;
                                    tmpMsg.MsgYWID = "[BJCPJGPS_ID=" + NextID.ToString().Trim() + "]";
                                    tmpMsg.SendMsg(tSession, tSession.UserName);

                                    lcJGCZBID = lcJGCZBID1;
                                    lcJGCZBBBID = lcJGCZBBBID1;
                                    lcXLXHID = lcXLXHID1;
                                    lcDYDJID = lcDYDJID1;
                                    lcXLBZIDD = lcXLBZIDD1;
                                }

                                // JGCZBXH and DRHH become 0 when they do not parse, while XH is
                                // parsed with the converter's own default.
                                int XLXSCLQD_JGCZBXH = CMISproConvert.StrToInt(tmpDS.Tables[0].Rows[i]["XLXSCLQD_JGCZBXH"].ToString().Trim(), 0);
                                int XLXSCLQD_DRHH = CMISproConvert.StrToInt(tmpDS.Tables[0].Rows[i]["XLXSCLQD_DRHH"].ToString().Trim(), 0);
                                int XLXSBJDMX_XH = CMISproConvert.StrToInt(tmpDS.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim());
                                SQL.ParamByName("ID").Value = NextID;
                                SQL.ParamByName("JGCZBID").Value = lcJGCZBID1;
                                SQL.ParamByName("JGCZBBBID").Value = lcJGCZBBBID1;
                                SQL.ParamByName("JGCZBXH").Value = XLXSCLQD_JGCZBXH;
                                SQL.ParamByName("DRHH").Value = XLXSCLQD_DRHH;
                                // TIMESTAMP comes from MISproUtils.GetServerTime, while WHSJ uses
                                // DateTime.Now on the web server.
                                SQL.ParamByName("TIMESTAMP").Value = MISproUtils.GetServerTime();

                                SQL.ParamByName("BJDID").Value = sBJDID;
                                SQL.ParamByName("BJDXH").Value = XLXSBJDMX_XH;
                                SQL.ParamByName("WHR").Value = tSession.UserName;
                                SQL.ParamByName("WHRID").Value = tSession.UserId;
                                SQL.ParamByName("WHSJ").Value = DateTime.Now;
                                dbe.ExecSQL(SQL);
                            }

                            var tmpMsg1 = new TMsg();
                            tmpMsg1.MsgClass = "BJFK_JGPS";
                            tmpMsg1.UMID = "100860046";
                            tmpMsg1.MsgContent = string.Format("{0}|{1}尺重表下{2}型号{3}电压{4}标准类型存在部分规格正在进行报价反馈，请检查结构工艺是否需要重新派生！", lcJGCZBID, lcJGCZBBBID, lcXLXHID, lcDYDJID, lcXLBZIDD);
                            tmpMsg1.MsgUmid = 101202010;
                            tmpMsg1.MsgYWID = "[BJCPJGPS_ID=" + NextID.ToString().Trim() + "]";
                            tmpMsg1.ReceiveUsers = XLBJDUtils.GetQuotationConfig(100860046).PriceTableAdjustFormula;
                            tmpMsg1.SendMsg(tSession, tSession.UserName);
                        }
                    }
                    #endregion

                    //----------加入报价反馈记录
                    SQL.Clear();
                    // One TBBJFK record per feedback. TBSID is a single space, BJDID and TBID both
                    // hold the quote ID, and FKRQ is today's short date string.
                    SQL.Add("insert into TBBJFK(TBBJFK_TBSID, TBBJFK_BJDID, TBBJFK_BZ, TBBJFK_WHR, TBBJFK_WHRID, TBBJFK_WHSJ,TBBJFK_TBID, TBBJFK_FKRQ)");
                    SQL.Add(" values(' ', :pBJDID,NULL,:pWHR,:pWHRID,:pWHSJ,:pBJDID,:pFKRQ)");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    SQL.ParamByName("pFKRQ").Value = DateTime.Now.ToShortDateString();
                    dbe.ExecSQL(SQL);
                    // 自拆发报价反馈明细表处理
                    if (!XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                    {
                        // Without split rows, TBBJFKMX is filled by one INSERT…SELECT that joins
                        // the BJDMX rows just written to their lines and numbers XH 1, 2, 3… in
                        // BJDXH order. Lines without a material had no BJDMX row, so they are left
                        // out.
                        SQL.Clear();
                        SQL.Add("insert into TBBJFKMX(TBBJFKMX_TBSID, TBBJFKMX_BJDID, TBBJFKMX_XH, TBBJFKMX_BJDXH, TBBJFKMX_ZB,TBBJFKMX_ZBSL, TBBJFKMX_ZBJE) ");
                        SQL.Add("select ' ',BJDMX_BJDID,row_number() over(order by BJDMX_BJDXH) as XH,BJDMX_BJDXH,XLXSBJDMX_ZB,XLXSBJDMX_ZBSL,XLXSBJDMX_ZBJE ");
                        SQL.Add("  from BJDMX,XLXSBJDMX");
                        SQL.Add(" where BJDMX_BJDID=:pBJDID");
                        SQL.Add("   and XLXSBJDMX_BJDID=:pBJDID");
                        SQL.Add("   and XLXSBJDMX_XH=BJDMX_BJDXH");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dbe.ExecSQL(SQL);
                    }
                    else
                    {
                        // With split rows, each detail row gets its own TBBJFKMX row, including
                        // rows with a blank WLID. CFXH is used for both XH and BJDXH, together
                        // with the row's merged ZB, ZBSL and ZBJE.
                        for (int i = 0; i < tmpDataSet1.Tables[0].Rows.Count; i++)
                        {
                            SQL.Clear();
                            SQL.Add("insert into TBBJFKMX(TBBJFKMX_TBSID, TBBJFKMX_BJDID, TBBJFKMX_XH, TBBJFKMX_BJDXH, TBBJFKMX_ZB,TBBJFKMX_ZBSL, TBBJFKMX_ZBJE) ");
                            SQL.Add("values ( ' ',:pBJDID,:pXH,:BJDMX_BJDXH,:XLXSBJDMX_ZB,:XLXSBJDMX_ZBSL,:XLXSBJDMX_ZBJE ) ");
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                            {
                                SQL.ParamByName("pXH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJFKCFMX_CFXH"].ToString().Trim();
                                SQL.ParamByName("BJDMX_BJDXH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJFKCFMX_CFXH"].ToString().Trim();
                            }
                            else
                            {
                                SQL.ParamByName("pXH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                                SQL.ParamByName("BJDMX_BJDXH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                            }
                            SQL.ParamByName("XLXSBJDMX_ZB").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_ZB"].ToString().Trim();
                            SQL.ParamByName("XLXSBJDMX_ZBSL").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_ZBSL"].ToString().Trim();
                            SQL.ParamByName("XLXSBJDMX_ZBJE").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_ZBJE"].ToString().Trim();
                            dbe.ExecSQL(SQL);
                        }
                    }
                    //----------报价反馈相关数据写入
                    string sInsertXSBjlx = string.Format(@"insert into XSBJLX(XSBJLX_LXID,XSBJLX_LXMC,XSBJLX_QYRQ,XSBJLX_TYRQ,XSBJLX_TYBZ,
                                                XSBJLX_WHRID,XSBJLX_WHR,XSBJLX_WHSJ,XSBJLX_BZ)
                                    select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC,XLXSBJFL_QYRQ,XLXSBJFL_TYRQ,XLXSBJFL_TYBZ,
                                    'SUPERVISOR','超级用户',convert(datetime,'{0}'),'线缆销售报价同步设置'
                                    from XLXSBJFL
                                    where XLXSBJFL_BJFLID='{1}'
                                    and not exists(select 1 from XSBJLX where XSBJLX_LXID=XLXSBJFL_BJFLID) ",
                                        DateTime.Now.ToString(), tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim().Replace("'", "''"));
                    // Copies the quote's BJFL category into XSBJLX only when XSBJLX has no row
                    // with that ID yet, so repeated feedback does not add it twice. The maintainer
                    // columns are fixed text, and the date is DateTime.Now.ToString() converted
                    // back by the database.
                    dbe.ExecSQL(sInsertXSBjlx);

                    //----------工作流变迁
                    TWorkflow tt1 = new TWorkflow(tSession, new System.Web.Caching.Cache());
                    // The quote's workflow state comes from tmpDataSet2, which was read before the
                    // transaction began. The instance is then submitted from the stored WPID to
                    // the step after it.
                    string bsWFID = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
                    string bsWPID = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WPID"].ToString().Trim();
                    double dbWFInst = CMISproConvert.StrToFloat(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString());
                    string bsAwaiter = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WFAWAITER"].ToString().Trim();
                    string nextAwaiter = "";
                    int aa = 1;
                    tt1.Enabled = true;
                    string bsUserID = tSession.UserId;
                    tt1.CurUserID = bsUserID;
                    tt1.WFInfo(bsWFID, dbWFInst, bsUserID);
                    TWFActionParam tp = new TWFActionParam();
                    // The opinion text is fixed, so every automatic submit from this page records
                    // the same opinion.
                    tp.sOpinion = "报价反馈自动提交";
                    tp.sNextWFID = bsWFID;
                    string NextWPID = "";
                    TStrings ss = new TStrings();
                    ss.Text = tt1.WFGetNextWFP(bsWFID, bsWPID);
                    try
                    {
                        if (ss.Count > 1) { NextWPID = ss.Names(1).Trim(); }
                    }
                    catch
                    {
                        aa = 2;
                    }
                    tp.sNextWPID = NextWPID; tp.sNextNotifier = "";
                    // Unlike the project flows, the end step 'ZZZZ' is still submitted here, with
                    // an empty awaiter list. aa blocks the submit only after a failed step read
                    // (2) or a bad awaiter list (3).
                    if (!NextWPID.Trim().Equals("ZZZZ"))
                    {
                        nextAwaiter = tt1.WFGetNextAwaiter(bsWFID, NextWPID);
                        if (nextAwaiter.Trim().Equals("") || nextAwaiter.Trim().Length > 250)
                        { aa = 3; }
                    }
                    else
                    {
                        nextAwaiter = "";
                    }
                    if (aa == 1)
                    {
                        if (!NextWPID.Trim().Equals("ZZZZ"))
                        {
                            tp.sNextAwaiter = "," + nextAwaiter + ",";
                        }
                        else
                        {
                            tp.sNextAwaiter = "";
                        }
                        // Same state rules as the project flows: '9' for a stop step or finished
                        // work, '0' otherwise.
                        if (!tt1.WFIsStopWPID(bsWFID, NextWPID))
                            tp.sWFState = "0";
                        else
                            tp.sWFState = "9";
                        if (tt1.WFWorkIsDone(bsWFID, dbWFInst, bsUserID))
                        {
                            tp.sWPState = "9";
                        }
                        else
                        {
                            tp.sWPState = "0";
                        }
                        tt1.WFSubmit(bsWFID, dbWFInst, bsUserID, tp);
                        // After submitting, the new step and actors are written to XLXSBJD and
                        // toWFName takes the step name for the final message. When the submit is
                        // skipped, toWFName stays empty and the plain completion message shows.
                        tt1.dbe.ExecSQL(string.Format("update XLXSBJD set XLXSBJD_WPID='{0}', XLXSBJD_WFAWAITER='{1}', XLXSBJD_WFHANDLER='{2}' ,XLXSBJD_WFINST={3},XLXSBJD_WFID='{4}',XLXSBJD_ACTNAME='{5}' where XLXSBJD_BJDID='{6}'  ",
                            tt1.WPID, tt1.Awaiter, tt1.Handler, tt1.WFInst.ToString(), tt1.WFID, tt1.GetWFActionName(TWFAction.Send), sBJDID.Replace("'", "''")));
                        toWFName = tt1.GetWPName(tt1.WFID, tt1.WPID);
                    }

                    // UpdateTJBZ is called with the tag 'DoBJFK' as the last write before
                    // CommitTrans, after the workflow step.
                    XLBJDUtils.UpdateTJBZ(sBJDID, "DoBJFK");
                }
                dbe.CommitTrans();
                // After commit, option BJU068 equal to 'W' sends the quote through
                // HLXTUtils.DataSend with operation 'I'. The call is still inside the try, so an
                // exception from it goes to the same catch.
                if (base.GetOption("BJU068").Equals("W")) HLXTUtils.DataSend(sBJDID, sBJDID, "I", "XLBJDFS");
            }
            catch (Exception except)
            {
                // Joining a string with the exception calls its ToString, so the user sees the
                // exception type, message and stack trace.
                ShowMessage("反馈操作出错，错误原因：" + except);
                dbe.RollbackTrans();
                return;
            }
            // With ThreeVersionPaymentFlag 'Y', the feedback is repeated on DBERP3 in its own
            // transaction after DBERP has committed. A failure there rolls back only the DBERP3
            // writes, shows the error, and the click still goes on to the completion message.
            if (tmpPZXX.ThreeVersionPaymentFlag == "Y")
            {
                TDatabase dbeSolvoTor = TContextDatabases.GetDatabase("DBERP3");
                SqlBuilder tmpSQLDK = new SqlBuilder(dbeSolvoTor);
                try
                {
                    dbeSolvoTor.BeginTrans();
                    if (tmpDataSet2.Tables[0].Rows.Count > 0)
                    {
                        //----------单据信息插入
                        tmpSQLDK.Clear();
                        // The DBERP3 BJD carries fewer columns: no TBID, contact phones, faxes,
                        // category or attachments.
                        tmpSQLDK.Add("insert into BJD(BJD_BJDID,BJD_BJDMS,BJD_KHID,BJD_LXR,BJD_BJRQ,BJD_BMID,BJD_TXY,BJD_FKFS,");
                        tmpSQLDK.Add("                BJD_ZJE,BJD_HBID,BJD_HL,BJD_QRRQ,BJD_BZ,BJD_ZT,BJD_WHRID,BJD_WHR,BJD_WHSJ,");
                        tmpSQLDK.Add("                BJD_XMID,BJD_WPID,BJD_KHMC)");
                        tmpSQLDK.Add(" values(:XLXSBJD_BJDID,:XLXSBJD_BJSM,:KHID,:KHLXR,:XLXSBJD_BJRQ,:XSBMID,:TSY,:FKFS,");
                        tmpSQLDK.Add("        :XLXSBJD_ZJE,:HBID,:HL,:QRRQ,:XLXSBJD_BZ,:ZT,:XLXSBJD_WHRID,:XLXSBJD_WHR,:XLXSBJD_WHSJ,");
                        tmpSQLDK.Add("        :XMID,'ZZZZ',:KHMC)");
                        tmpSQLDK.ParamByName("XLXSBJD_BJDID").Value = sBJDID;
                        tmpSQLDK.ParamByName("XLXSBJD_BJSM").Value = XLBJDUtils.SubStringFunc(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_BJSM"].ToString().Trim(), 40);
                        tmpSQLDK.ParamByName("KHID").Value = txtKHID.Text.Trim();
                        tmpSQLDK.ParamByName("KHLXR").Value = ContactBox.Text.Trim();
                        tmpSQLDK.ParamByName("XLXSBJD_BJRQ").Value = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                        tmpSQLDK.ParamByName("XSBMID").Value = SalesDeptCombo.SelectedValue.Trim();
                        tmpSQLDK.ParamByName("TSY").Value = txtTXY.Text.Trim();
                        tmpSQLDK.ParamByName("FKFS").Value = XLBJDUtils.SubStringFunc(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_FKSM"].ToString().Trim(), 250);
                        tmpSQLDK.ParamByName("XLXSBJD_ZJE").Value = CMISproConvert.StrToFloat(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_ZJE"].ToString());
                        tmpSQLDK.ParamByName("HBID").Value = sHBID;
                        tmpSQLDK.ParamByName("HL").Value = dHL;
                        tmpSQLDK.ParamByName("QRRQ").Value = DateTime.Now.ToShortDateString();
                        tmpSQLDK.ParamByName("XLXSBJD_BZ").Value = XLBJDUtils.SubStringFunc(tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_BZ"].ToString().Trim(), 250);
                        tmpSQLDK.ParamByName("ZT").Value = "F";
                        tmpSQLDK.ParamByName("XLXSBJD_WHRID").Value = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WHRID"].ToString().Trim();
                        tmpSQLDK.ParamByName("XLXSBJD_WHR").Value = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WHR"].ToString().Trim();
                        tmpSQLDK.ParamByName("XLXSBJD_WHSJ").Value = tmpDataSet2.Tables[0].Rows[0]["XLXSBJD_WHSJ"].ToString().Trim();
                        tmpSQLDK.ParamByName("XMID").Value = ProjectIdBox.Text.Trim();
                        tmpSQLDK.ParamByName("KHMC").Value = CustomerNameBox.Text.Trim();
                        tmpSQLDK.ParamByName("XMJC").Value = ProjectShortNameField.Value.Trim();
                        tmpSQLDK.ParamByName("XMMC").Value = ProjectNameBox.Text.Trim();
                        dbeSolvoTor.ExecSQL(tmpSQLDK);

                        //----------单据明细插入
                        // 自拆发明细序号
                        int iZCXH = 0;
                        for (int i = 0; i < tmpDataSet1.Tables[0].Rows.Count; i++)
                        {
                            if (!tmpDataSet1.Tables[0].Rows[i]["WLID"].ToString().Trim().Equals(""))
                            {
                                tmpSQLDK.Clear();
                                // BJDMX_JG and BJDMX_ZBDJ both take CPBJ here. KHJG and KHJE
                                // always come from ZDXJ instead of the config-chosen columns used
                                // on DBERP.
                                tmpSQLDK.Add("insert into BJDMX(BJDMX_BJDID,BJDMX_BJDXH,BJDMX_WLID,BJDMX_JG,BJDMX_CB,BJDMX_JLDW,BJDMX_HSXS,");
                                tmpSQLDK.Add("                  BJDMX_BJSL,BJDMX_ZBJSL,BJDMX_PZ,BJDMX_BZ,BJDMX_CBCG,BJDMX_JE,BJDMX_KHWLMC, ");
                                tmpSQLDK.Add("                  BJDMX_KHJG,BJDMX_KHJE,BJDMX_ZBDJ) ");
                                tmpSQLDK.Add(" values(:XLXSBJDMX_BJDID,:XLXSBJDMX_XH,:WLID,:XLXSBJDMX_CPBJ,:XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_JLDW,:HSXS,");
                                tmpSQLDK.Add("        :XLXSBJDMX_BJSL,:ZBJSL,'N',:XLXSBJDMX_BZ,'N',:XLXSBJDMX_BJJE,:XLXSBJDMX_BJCP, ");
                                tmpSQLDK.Add("                  :KHJG,:KHJE,:XLXSBJDMX_CPBJ) ");
                                tmpSQLDK.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                                // 获取明细序号
                                if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                                {
                                    ++iZCXH;
                                    tmpSQLDK.ParamByName("XLXSBJDMX_XH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJFKCFMX_CFXH"].ToString().Trim();
                                }
                                else
                                    tmpSQLDK.ParamByName("XLXSBJDMX_XH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();

                                tmpSQLDK.ParamByName("WLID").Value = tmpDataSet1.Tables[0].Rows[i]["WLID"].ToString().Trim();
                                tmpSQLDK.ParamByName("XLXSBJDMX_CPBJ").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_CPBJ"].ToString().Trim();
                                tmpSQLDK.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim();
                                if (tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim().ToUpper() == tmpDataSet1.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim().ToUpper())
                                    tmpSQLDK.ParamByName("XLXSBJDMX_JLDW").Value = tmpDataSet1.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim();
                                else
                                    tmpSQLDK.ParamByName("XLXSBJDMX_JLDW").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim();
                                tmpSQLDK.ParamByName("HSXS").Value = HSXSList[tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim()];
                                tmpSQLDK.ParamByName("XLXSBJDMX_BJSL").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim();
                                tmpSQLDK.ParamByName("ZBJSL").Value = (CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim()) * HSXSList[tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim()]);
                                tmpSQLDK.ParamByName("XLXSBJDMX_BZ").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BZ"].ToString().Trim();
                                tmpSQLDK.ParamByName("XLXSBJDMX_BJJE").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJJE"].ToString().Trim();
                                tmpSQLDK.ParamByName("XLXSBJDMX_BJCP").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJCP"].ToString().Trim();
                                // Same rounding as on DBERP: ZDXJ to 4 places, then times BJSL
                                // rounded to 2.
                                tmpSQLDK.ParamByName("KHJG").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_ZDXJ"].ToString().Trim()), 4);
                                tmpSQLDK.ParamByName("KHJE").Value = NumberUtils.RoundX(NumberUtils.RoundX(CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_ZDXJ"].ToString().Trim()), 4) * CMISproConvert.StrToFloat(tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim()), 2);
                                dbeSolvoTor.ExecSQL(tmpSQLDK);
                            }
                        }

                        //----------报价反馈相关数据写入
                        tmpSQLDK.Clear();
                        // On DBERP3, TBBJFK is keyed by TBBJFK_BJDH and carries no TBID or FKRQ.
                        tmpSQLDK.Add("insert into TBBJFK(TBBJFK_TBSID, TBBJFK_BJDH, TBBJFK_BZ, TBBJFK_WHR, TBBJFK_WHRID, TBBJFK_WHSJ)");
                        tmpSQLDK.Add(" values(' ', :pBJDID,NULL,:pWHR,:pWHRID,:pWHSJ)");
                        tmpSQLDK.ParamByName("pBJDID").Value = sBJDID;
                        tmpSQLDK.ParamByName("pWHR").Value = tSession.UserName;
                        tmpSQLDK.ParamByName("pWHRID").Value = tSession.UserId;
                        tmpSQLDK.ParamByName("pWHSJ").Value = DateTime.Now;
                        dbeSolvoTor.ExecSQL(tmpSQLDK);

                        // 自拆发报价反馈明细表处理
                        for (int i = 0; i < tmpDataSet1.Tables[0].Rows.Count; i++)
                        {
                            // Unlike the DBERP split branch, rows with a blank WLID are skipped
                            // here, and each row also stores CPBJ as ZBDJ.
                            if (!tmpDataSet1.Tables[0].Rows[i]["WLID"].ToString().Trim().Equals(""))
                            {
                                tmpSQLDK.Clear();
                                tmpSQLDK.Add("insert into TBBJFKMX(TBBJFKMX_TBSID, TBBJFKMX_BJDH, TBBJFKMX_XH, TBBJFKMX_BJDXH, TBBJFKMX_ZB,TBBJFKMX_ZBSL, TBBJFKMX_ZBJE,TBBJFKMX_ZBDJ) ");
                                tmpSQLDK.Add("values ( ' ',:pBJDID,:pXH,:BJDMX_BJDXH,:XLXSBJDMX_ZB,:XLXSBJDMX_ZBSL,:XLXSBJDMX_ZBJE,:TBBJFKMX_ZBDJ ) ");
                                tmpSQLDK.ParamByName("pBJDID").Value = sBJDID;
                                if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                                {
                                    tmpSQLDK.ParamByName("pXH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJFKCFMX_CFXH"].ToString().Trim();
                                    tmpSQLDK.ParamByName("BJDMX_BJDXH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJFKCFMX_CFXH"].ToString().Trim();
                                }
                                else
                                {
                                    tmpSQLDK.ParamByName("pXH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                                    tmpSQLDK.ParamByName("BJDMX_BJDXH").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                                }
                                tmpSQLDK.ParamByName("XLXSBJDMX_ZB").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_ZB"].ToString().Trim();
                                tmpSQLDK.ParamByName("XLXSBJDMX_ZBSL").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_ZBSL"].ToString().Trim();
                                tmpSQLDK.ParamByName("XLXSBJDMX_ZBJE").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_ZBJE"].ToString().Trim();
                                tmpSQLDK.ParamByName("TBBJFKMX_ZBDJ").Value = tmpDataSet1.Tables[0].Rows[i]["XLXSBJDMX_CPBJ"].ToString().Trim();
                                dbeSolvoTor.ExecSQL(tmpSQLDK);
                            }
                        }
                    }
                    dbeSolvoTor.CommitTrans();
                }
                catch (Exception except)
                {
                    ShowMessage("反馈操作出错，错误原因：" + except);
                    dbeSolvoTor.RollbackTrans();
                }
            }
            // The success message shows here even when the DBERP3 step failed, since that catch
            // does not return.
            if (!toWFName.Equals(""))
                ShowMessage(string.Format("报价单【{0}】反馈完成，并已自动提交至【{1}】！", sBJDID, toWFName));
            else
                ShowMessage(string.Format("报价单【{0}】反馈完成！", sBJDID));

            //收款员
            string lsMsgTakeinTo = "";
            SQL.Clear();
            // Receivers are the distinct users subscribed to class 'BJFK_WCTX', each followed by a
            // comma, e.g. 'U1,U2,'. With no subscribers the list is empty.
            SQL.Add("SELECT DISTINCT MSGTAKEIN_USRID FROM MSGTAKEIN WHERE MSGTAKEIN_MSGCLASS = 'BJFK_WCTX' ");
            DataSet tmpDS_MSGTAKEIN = dbe.OpenDataSet(SQL);
            for (int m = 0; m < tmpDS_MSGTAKEIN.Tables[0].Rows.Count; m++)
            {
                lsMsgTakeinTo += tmpDS_MSGTAKEIN.Tables[0].Rows[m]["MSGTAKEIN_USRID"].ToString().Trim() + ",";
            }

            TMsg tmpMsgDone = new TMsg();
            tmpMsgDone.MsgClass = "BJFK_WCTX";
            tmpMsgDone.UMID = "100860046";
            tmpMsgDone.MsgUmid = 100384008;
            tmpMsgDone.MsgNumid = 100860046;
            tmpMsgDone.MsgContent = string.Format("报价单【{0}】反馈完成,请下单！", sBJDID);
            // MsgYWID carries '[XLXSBJD_BJDID=<id>]', the same bracketed key=value form the
            // price-structure messages use.
            tmpMsgDone.MsgYWID = "[XLXSBJD_BJDID=" + sBJDID.Trim() + "]";

            tmpMsgDone.ReceiveUsers = lsMsgTakeinTo;
            tmpMsgDone.SendMsg(tSession, tSession.UserName);

            // When opened with FromXLXSBJD 'Y', the dialog sets the callback argument
            // 'WindowClose' and closes its owner as well as itself. Otherwise it closes only
            // itself.
            if (PageParam.GetRTrimString("FromXLXSBJD").Equals("Y"))
            {
                DialogOperationScript tmpOpScript = new DialogOperationScript(this);
                tmpOpScript.SetCallbackArgument("WindowClose");
                tmpOpScript.CloseOwner();
                tmpOpScript.CloseSelf();
                tmpOpScript.Execute();
            }
            else
            {
                DialogOperationScript tmpOpScript = new DialogOperationScript(this);
                tmpOpScript.CloseSelf();
                tmpOpScript.Execute();
            }
        }

        /// <summary>
        /// Seeds the map with the material unit at factor 1 and walks JLDWTD from there; a blank
        /// unit leaves the map empty. The caller passes a fresh dictionary, because Add throws if
        /// the seed key is already present.
        /// </summary>
        public static void GetJLDWList(Dictionary<string, double> sStr, string sWLID, string sWLJLDW)
        {
            if (!sWLJLDW.Trim().Equals(""))
            {
                sStr.Add(sWLJLDW.Trim(), 1);
                DoFindJLDW(sStr, sWLID, sWLJLDW, 1);
            }
        }
        /// <summary>
        /// Depth-first walk over JLDWTD. For unit sJLDW it reads pairs in both directions, limited
        /// to rows for this material or with a blank WLID. Each unit not yet in the map is added
        /// with its factor times fHSXS and then explored. A unit is added before it is explored and
        /// never re-added, so cycles end and the first path found sets the factor.
        /// </summary>
        public static void DoFindJLDW(Dictionary<string, double> sStr, string sWLID, string sJLDW, double fHSXS)
        {
            TDatabase dd = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL1 = new SqlBuilder(dd);
            SQL1.Clear();
            SQL1.Add("select JLDWTD_TDJLDW as JLDW,JLDWTD_HSXS as HSXS,JLDWTD_WLID from JLDWTD");
            SQL1.Add(" where JLDWTD_JLDW=:pJLDW");
            SQL1.Add("  and (JLDWTD_WLID=:pWLID or isnull(JLDWTD_WLID,' ')=' ')");
            SQL1.Add(" union all");
            SQL1.Add(" select JLDWTD_JLDW as JLDW,");
            // Reverse rows yield the inverse factor, or 0 when HSXS is not positive. Worked
            // example from unit M: (M → KM, 0.001) gives KM 0.001; a stored (KM → M, 1000) gives
            // KM 1/1000 as well; from KM, (KM → C, 0.5) gives C 0.001 × 0.5 = 0.0005.
            SQL1.Add("  case when JLDWTD_HSXS > 0 then 1/JLDWTD_HSXS else 0 end as HSXS,");
            SQL1.Add("  JLDWTD_WLID from JLDWTD");
            SQL1.Add(" where JLDWTD_TDJLDW=:pJLDW");
            SQL1.Add("  and (JLDWTD_WLID=:pWLID or isnull(JLDWTD_WLID,' ')=' ')");
            SQL1.Add(" order by JLDW, JLDWTD_WLID desc");

            SQL1.ParamByName("pJLDW").Value = sJLDW;
            SQL1.ParamByName("pWLID").Value = sWLID;
            // Each visited unit costs one query, so the number of round trips grows with the
            // number of units reachable from the material unit.
            DataSet tmpSet = dd.OpenDataSet(SQL1);
            for (int i = 0; i < tmpSet.Tables[0].Rows.Count; i++)
            {
                // Only the first row for a unit counts. The desc order on JLDWTD_WLID decides
                // which of two rows giving the same unit is read first.
                if (!sStr.ContainsKey(tmpSet.Tables[0].Rows[i]["JLDW"].ToString().Trim()))
                {
                    sStr.Add(tmpSet.Tables[0].Rows[i]["JLDW"].ToString().Trim(),
                        CMISproConvert.StrToFloat(tmpSet.Tables[0].Rows[i]["HSXS"].ToString()) * fHSXS);
                    DoFindJLDW(sStr, sWLID, tmpSet.Tables[0].Rows[i]["JLDW"].ToString().Trim(),
                        CMISproConvert.StrToFloat(tmpSet.Tables[0].Rows[i]["HSXS"].ToString()) * fHSXS);
                }
            }
        }

        /// <summary>
        /// Closes the dialog through the base class without writing anything.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            base.CloseWindow();
        }

        /// <summary>
        /// On a KH ID change, the name is always replaced, and cleared when the ID is not found.
        /// Contact and salesman are filled only while still empty. There is no TYBZ filter, so a
        /// stopped customer still fills the boxes, but btnQR_Click refuses it.
        /// </summary>
        protected void txtKHID_TextChanged(object sender, EventArgs e)
        {
            TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL1 = new SqlBuilder(dbe);

            SQL1.Clear();
            SQL1.Add("select KH_MC,KH_LXR,KH_TXY");
            SQL1.Add(" from KH");
            SQL1.Add(" where KH_KHID=:pKHID");
            SQL1.ParamByName("pKHID").Value = txtKHID.Text.Trim();
            DataSet tmpDataSet = dbe.OpenDataSet(SQL1);
            if (tmpDataSet.Tables[0].Rows.Count > 0)
            {
                CustomerNameBox.Text = tmpDataSet.Tables[0].Rows[0]["KH_MC"].ToString().Trim();
                if (ContactBox.Text.Trim().Equals(""))
                    ContactBox.Text = tmpDataSet.Tables[0].Rows[0]["KH_LXR"].ToString().Trim();
                if (txtTXY.Text.Trim().Equals(""))
                    txtTXY.Text = tmpDataSet.Tables[0].Rows[0]["KH_TXY"].ToString().Trim();
            }
            else
                CustomerNameBox.Text = "";
        }

        /// <summary>
        /// Looks up the contact by KH_LXR, narrowed to the entered KH ID when there is one. The
        /// first row by KH_KHID fills phone and fax only where those boxes are still empty. An
        /// empty contact does nothing.
        /// </summary>
        protected void txtLXR_TextChanged(object sender, EventArgs e)
        {
            if (!ContactBox.Text.Trim().Equals(""))
            {
                TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL1 = new SqlBuilder(dbe);

                SQL1.Clear();
                SQL1.Add("select KH_TEL,KH_FAX");
                SQL1.Add(" from KH");
                SQL1.Add(" where KH_LXR=:pLXR");
                // The pKHID parameter is added only together with its clause, so the query never
                // carries an unbound parameter.
                if (!txtKHID.Text.Trim().Equals(""))
                {
                    SQL1.Add(" and KH_KHID=:pKHID");
                    SQL1.ParamByName("pKHID").Value = txtKHID.Text.Trim();
                }
                SQL1.Add(" order by KH_KHID");
                SQL1.ParamByName("pLXR").Value = ContactBox.Text.Trim();
                DataSet tmpDataSet = dbe.OpenDataSet(SQL1);
                if (tmpDataSet.Tables[0].Rows.Count > 0)
                {
                    if (ContactPhoneBox.Text.Trim().Equals(""))
                        ContactPhoneBox.Text = tmpDataSet.Tables[0].Rows[0]["KH_TEL"].ToString().Trim();
                    if (ContactFaxBox.Text.Trim().Equals(""))
                        ContactFaxBox.Text = tmpDataSet.Tables[0].Rows[0]["KH_FAX"].ToString().Trim();
                }
            }
        }

        /// <summary>
        /// A project ID found in GCXM fills the hidden short name and the name, and locks the name
        /// box. An unknown or blank ID clears both and unlocks the name, so a new name can be typed
        /// for the creation step in btnQR_Click.
        /// </summary>
        protected void txtGCXM_TextChanged(object sender, EventArgs e)
        {
            TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL1 = new SqlBuilder(dbe);

            SQL1.Clear();
            SQL1.Add("select GCXM_XMJC,GCXM_XMMC ");
            SQL1.Add(" from GCXM");
            SQL1.Add(" where GCXM_XMID=:pXMID");
            SQL1.ParamByName("pXMID").Value = ProjectIdBox.Text.Trim();
            DataSet tmpDS = dbe.OpenDataSet(SQL1);
            if (tmpDS.Tables[0].Rows.Count > 0)
            {
                ProjectShortNameField.Value = tmpDS.Tables[0].Rows[0]["GCXM_XMJC"].ToString().Trim();
                ProjectNameBox.Text = tmpDS.Tables[0].Rows[0]["GCXM_XMMC"].ToString().Trim();
                ProjectNameBox.ReadOnly = true;
            }
            else
            {
                ProjectNameBox.ReadOnly = false;
                ProjectNameBox.Text = "";
                ProjectShortNameField.Value = "";
            }
        }

        /// <summary>
        /// A non-empty salesman code found in XSY sets the department combo and the salesman phone.
        /// An unknown code leaves both as they were.
        /// </summary>
        protected void txtTXY_TextChanged(object sender, EventArgs e)
        {
            if (!txtTXY.Text.Trim().Equals(""))
            {
                TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL1 = new SqlBuilder(dbe);

                SQL1.Clear();
                SQL1.Add("select XSY_BMID,XSY_SJ");
                SQL1.Add(" from XSY");
                SQL1.Add(" where XSY_TXY=:pTXY");
                SQL1.ParamByName("pTXY").Value = txtTXY.Text.Trim();
                DataSet tmpDS = dbe.OpenDataSet(SQL1);
                if (tmpDS.Tables[0].Rows.Count > 0)
                {
                    SalesDeptCombo.SelectedValue = tmpDS.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim();
                    SalesmanPhoneBox.Text = tmpDS.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim();
                }
            }
        }

        /// <summary>
        /// Opens CXBJD_XKHSQInfo.aspx as a dialog, passing the current customer name as KHMC. The
        /// link is visible only under the module and config conditions set in InitControl.
        /// </summary>
        protected void linkKHID_Click(object sender, EventArgs e)
        {
            TPageParams tPageParams = new TPageParams();
            tPageParams.UrlPath = "CXBJD_XKHSQInfo.aspx";
            tPageParams.AddString("KHMC", CustomerNameBox.Text.Trim());
            OpenDialog(tPageParams);
        }
        /// <summary>
        /// Hides the base Master property behind a typed cast that Page_Load uses for CurMaster and
        /// the toolbar flags. The cast throws InvalidCastException if the page runs under another
        /// master type.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }
    }
}
