/*
 * Web form for one request record in XLXSBJYLZD and its detail grid. The record is linked to a
 * quote through XLXSBJYLZD_BJDID and to a workflow, and the workflow's step code decides which
 * columns and buttons appear. On each request the page rebuilds a factor map from the quote's
 * category and price tables, adds one value column per factor to the grid, and passes the map to
 * the entity as FactorCodeMap. When a line's key fields are edited, stored factor values are
 * pulled into that row. Saving in the factor-entry steps writes the values back to the
 * XLXSBJDYZZA, XLXSJGBYZZ1 or XLXSJGBYZZ8 tables. Buttons open related dialogs, count unset
 * factors and compute material cost through a staging table.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using BraraRia.N_MISPROAS.SysData;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售部-材料用量制定申请--明细
    /// </summary>
    public class CLYLZDSQInfo : BDOBillBase
    {
        /// <summary>
        /// Business object that the base class loads, saves and deletes. The page sets its KEY from
        /// txtSQDH before each of these. It also fills the XLXSBJYLZDMX child with the workflow
        /// IDs, the waiting flag, the current user and the factor map.
        /// </summary>
        private MaterialUsageRecordEntity entity = new MaterialUsageRecordEntity();
        /// <summary>
        /// Factor map for the current request, rebuilt on every request by GetYZDic. The key is the
        /// factor ID and the value is "JGBID|YZMC|JJFS|TJYS". Other methods split the value on '|':
        /// [0] is the price table, [1] the column header and [2] the calculation method. The field
        /// order must therefore stay exactly as GetYZDic writes it.
        /// </summary>
        private Dictionary<string, string> YZDIC = new Dictionary<string, string>();
        /// <summary>
        /// Map from factor ID to display name, used by Grid_RowDataBound to turn the comma list in
        /// XLXSBJYLZDMX_YZZWSZ into names. Because it is static, a single instance is shared by
        /// every page object in the application domain. Page_Load replaces it on each first
        /// (non-postback) load, and postbacks read whatever the most recent such load stored.
        /// </summary>
        private static Dictionary<string, string> dicYZMC = new Dictionary<string, string>();

        #region 以下属性为用户定义的字段

        /// <summary>
        /// 页面自定义按钮区
        /// </summary>
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton btnPLSZZDR;
        protected gtToolButton btnPLSZXDBZ;
        protected gtToolButton btnDZBZ;
        protected gtToolButton btnCLYL;
        protected gtToolButton btnYJGT;
        protected gtToolButton btnTJYZ;
        protected gtToolButton btnYZZQSTJ;
        protected gtToolButton btnJGWH;
        protected gtToolButton btnJSSSHSLJ;
        protected gtButton btnReLoad;
        protected gtButton btnRefresh;
        protected gtButton btnCallbackSelJGB;
        protected gtButton btnCBZS;
        /// <summary>
        /// 申请单号
        /// </summary>
        protected gtLabel lblSQDH;
        protected gtTextBox txtSQDH;
        /// <summary>
        /// 流程状态
        /// </summary>
        protected gtLabel lblLCZT;
        protected gtTextBox txtLCZT;
        /// <summary>
        /// 申请人工号
        /// </summary>
        protected gtLabel lblSQRGH;
        protected gtComboBox cbxSQRGH;
        /// <summary>
        /// 申请时间
        /// </summary>
        protected gtLabel lblSQSJ;
        protected gtDateTime datSQSJ;
        /// <summary>
        /// 报价单ID
        /// </summary>
        protected LinkButton lblBJDID;
        protected gtLabel lblBJDIDMH;
        protected gtTextBox txtBJDID;
        /// <summary>
        /// 完成时间
        /// </summary>
        protected gtLabel lblWCSJ;
        protected gtDateTime datWCSJ;
        /// <summary>
        /// 填写员
        /// </summary>
        protected gtLabel lblTXY;
        protected gtComboBox cbxTXY;
        protected gtLabel lblFJS;
        protected gtNumTextBox txtFJS;
        /// <summary>
        /// 备注
        /// </summary>
        protected gtLabel lblBZ;
        protected gtTextBox txtBZ;
        /// <summary>
        /// 维护人员
        /// </summary>
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        /// <summary>
        /// 维护时间
        /// </summary>
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Holds the maintainer's user ID. OnNewRecorder and OnCopyRecorder fill it together with
        /// txtWHR.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Workflow step ID of the record. LoadRecord turns it into the status text shown in
        /// txtLCZT.
        /// </summary>
        protected HiddenField txtWPID;
        protected HiddenField txtDOCGRPID;
        /// <summary>
        /// 工作流ID
        /// </summary>
        protected HiddenField txtWFID;
        /// <summary>
        /// 工作流实例
        /// </summary>
        protected HiddenField txtWFINST;
        /// <summary>
        /// Set to "N" or "P" by the price-detail dialog, which receives this field's client ID as
        /// txtTypeClientID. btnReLoad_Click reads it to move to the next or previous line and then
        /// clears it.
        /// </summary>
        protected HiddenField txtType;
        /// <summary>
        /// Receives the price table ID picked in CLYLZDSQ_SelJGBInfo.aspx. btnCallbackSelJGB_Click
        /// reads it.
        /// </summary>
        protected HiddenField txtJGCID_A;
        /// <summary>
        /// These four hidden fields hold the model, spec, standard and voltage of the line last
        /// chosen by btnCBZS_Click. They post back with the form, so a later click with no selected
        /// line sends these earlier values again.
        /// </summary>
        protected HiddenField hidXLXHID;
        protected HiddenField hidXLGGID;
        protected HiddenField hidXLBZID;
        protected HiddenField hidDYDJID;
        /// <summary>
        /// Its data comes from entity.XLXSBJYLZDMX through the ListSet registered in Page_Load. The
        /// factor columns are not in markup; AddColumn appends them at run time.
        /// </summary>
        protected gtAjaxGridView grdXLXSBJYLZDMX;//明细gridvcontrol

        #endregion

        /// <summary>
        /// 母版页
        /// </summary>
        public new MasterBDOBill Master
        {
            get
            {
                // The cast succeeds only when the page runs under a MasterBDOBill master. Any
                // other master makes it throw InvalidCastException.
                return (MasterBDOBill)base.Master;
            }
        }

        /// <summary>
        /// Page_Load主方法
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //1.取UMID和UMName
            UMID = 100860064;
            UMName = "材料用量制定申请";

            //2.取母版的引用
            CurMaster = Master;

            //3.设置此次请求所使用的业务类对象
            CurEntity = this.entity;

            //5.设置页面弹出窗口默认大小
            PageHeight = 600;
            // Default size of popup windows opened from this page, in pixels.
            PageWidth = 750;

            //4.把需要显示列表的控件添加到设置ListSets里
            AddListSetMap(new ListSet("XLXSBJYLZDMX", null, grdXLXSBJYLZDMX, this.entity.XLXSBJYLZDMX, null));

            // The factor map must exist before InitGrid runs below, because AddColumn creates one
            // column pair per map key. On the first load the request number comes from the page
            // parameter XLXSBJYLZD_SQDH. If that parameter is absent, the number is looked up from
            // the workflow ID and instance. On postbacks the number is read back from txtSQDH.
            if (!IsPostBack)
            {
                InitControls();
                string sSQDH = "";
                if (PageParam.ContainsKey("XLXSBJYLZD_SQDH"))
                {
                    sSQDH = PageParam.GetRTrimString("XLXSBJYLZD_SQDH");
                }
                else
                {
                    // GetSQDBHByWF returns "" when no request row has this workflow ID and
                    // instance. GetYZDic then runs its queries with that empty number.
                    sSQDH = GetSQDBHByWF(PageParam.GetRTrimString("WFID"), PageParam.GetRTrimString("WFINST"));
                }
                this.YZDIC = GetYZDic(sSQDH);
                // Filled only on first display. Grid_RowDataBound looks up in it each ID listed in
                // XLXSBJYLZDMX_YZZWSZ.
                dicYZMC = XLBJDUtils.GetALLYZIDDic();
            }
            else
            {
                // The map is an instance field and does not survive between requests, so each
                // postback rebuilds it from the number in txtSQDH.
                this.YZDIC = GetYZDic(this.txtSQDH.Text.Trim());
            }
            // The detail entity receives the map on every request, always after the map has been
            // built above.
            this.entity.XLXSBJYLZDMX.FactorCodeMap = this.YZDIC;

            bool bCanQuery = false, bCanEdit = false, bCanCheck = false, bCanAudit = false;

            // GetRights reports four flags for module UMID. Only the edit flag is used here.
            CurSession.GetRights(UMID, out bCanQuery, out bCanEdit, out bCanCheck, out bCanAudit);
            // CurUserId is set on the detail entity only for users with edit rights. For everyone
            // else it is left unset.
            if (bCanEdit)
            {
                //保存权限
                this.entity.XLXSBJYLZDMX.CurUserId = CurSession.UserId;
            }

            // After the base page setup, the grid toolbar and the master's New and Copy buttons
            // are hidden.
            InitPage();
            this.grdXLXSBJYLZDMX.EnabledToolBar = false;
            this.Master.BtnNewVisible = false;
            this.Master.BtnCopyVisible = false;
            // WorkFlowId is the workflow registered under XLXSBJYLZD. The step lookups throughout
            // this class combine it with WorkFlowInst.
            WorkFlowId = this._CurWorkFlow.GetWFID("XLXSBJYLZD");

            // Column setup and the step check run only when txtSQDH holds a number. With an empty
            // number no factor columns are added during this request.
            if (!string.IsNullOrEmpty(this.txtSQDH.Text.Trim()))
            {
                InitGrid(this.txtSQDH.Text.Trim());

                // WFGetBZSWID turns the current workflow step into a step code. The codes 0055,
                // 0060 and ZZZZ recur through this class as the group in which factor values are
                // entered. Every place that tests for this group checks all three codes.
                string sBZSWID = TWorkflow.Utils.WFGetBZSWID("XLXSBJYLZD", this._CurWorkFlow.GetWPID(WorkFlowId, WorkFlowInst));
                if (sBZSWID.Equals("0055") || sBZSWID.Equals("0060") || sBZSWID.Equals("ZZZZ"))
                {
                    this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_YZZWSZ").Visible = true;
                    // Checks whether the linked quote has a price table that is not blank and
                    // whose MXBH is not JGE. The request number is escaped with SqlText before
                    // being spliced into the statement.
                    string sSQL = string.Format(@" select top 1 XLXSBJD_BJDID from XLXSBJYLZD " +
                                                @"  left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID where 1=1 " +
                                                @" and XLXSBJYLZD_SQDH = '{0}' " +
                                                @"  and isnull(XLXSBJD_JGBID,' ')<>' ' "+
                                                @"  and isnull(XLXSBJD_JGBID,' ') not in (select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JGE')", SqlText(this.txtSQDH.Text.Trim()));
                    // Only when such a quote exists are the tax-inclusive and tax-free list price
                    // columns shown. They start hidden from AddColumn.
                    if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                    {
                        this.grdXLXSBJYLZDMX.FindColumnByFieldName("HSBJ").Visible = true;
                        this.grdXLXSBJYLZDMX.FindColumnByFieldName("WSBJ").Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// 重载InitQueryString()方法
        /// </summary>
        protected override void InitQueryString()
        {
            // Both branches set the same five values. They differ only in where the request number
            // comes from: the page parameters on the first load, or txtSQDH on postbacks.
            base.InitQueryString();

            string sWPID = "";
            string sWFID = "";

            if (!IsPostBack)
            {
                string sSQDH = "";
                if (PageParam.ContainsKey("XLXSBJYLZD_SQDH"))
                {
                    sSQDH = PageParam.GetRTrimString("XLXSBJYLZD_SQDH");
                }
                else
                {
                    sSQDH = GetSQDBHByWF(PageParam.GetRTrimString("WFID"), PageParam.GetRTrimString("WFINST"));
                }

                //设置主对象主键
                this.entity.KEY = sSQDH;
                // GetWFIDBySQDH leaves sWPID and sWFID as "" when the number is not found. The
                // detail entity then receives empty workflow IDs.
                GetWFIDBySQDH(sSQDH, ref sWPID, ref sWFID);
                this.entity.XLXSBJYLZDMX.sWFID = sWFID;
                this.entity.XLXSBJYLZDMX.sWPID = sWPID;
                // IsAwaiter is true only when the current user ID appears as ",id," inside
                // XLXSBJYLZD_WFAWAITER.
                this.entity.XLXSBJYLZDMX.IsAwaiter = IsAWAITER(sSQDH);
                // This assigns this.YZDIC as it stands at the moment of the call. Page_Load also
                // assigns the map right after building it with GetYZDic.
                this.entity.XLXSBJYLZDMX.FactorCodeMap = this.YZDIC;
            }
            else
            {
                //设置主对象主键
                this.entity.KEY = this.txtSQDH.Text.Trim();
                GetWFIDBySQDH(this.txtSQDH.Text.Trim(), ref sWPID, ref sWFID);
                this.entity.XLXSBJYLZDMX.sWFID = sWFID;
                this.entity.XLXSBJYLZDMX.sWPID = sWPID;
                this.entity.XLXSBJYLZDMX.IsAwaiter = IsAWAITER(this.txtSQDH.Text.Trim());
                this.entity.XLXSBJYLZDMX.FactorCodeMap = this.YZDIC;
            }
        }

        /// <summary>
        /// 重载LoadRecord()方法
        /// </summary>
        protected override void LoadRecord()
        {
            base.LoadRecord();

            // The status text is the name of the step stored in txtWPID. base.LoadRecord must
            // therefore fill txtWPID before this line reads it.
            txtLCZT.Text = _CurWorkFlow.GetWPName(WorkFlowId.ToString().Trim(), txtWPID.Value.Trim());
        }

        /// <summary>
        /// 重载OnNewRecorder()方法
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record starts with no workflow step, an empty status, zero attachments, and
            // the current user and server-converted time as maintainer.
            txtWPID.Value = "";
            this.txtLCZT.Text = "";
            this.txtFJS.Value = 0;
            this.txtWHR.Text = CurSession.UserName;
            this.txtWHRID.Value = CurSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
           
        }

        /// <summary>
        /// 重载OnCopyRecorder()方法
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // Runs after the base copy, so the copy's step, status, attachment count and
            // maintainer fields are overwritten instead of carried over from the source.
            txtWPID.Value = "";
            this.txtLCZT.Text = "";
            this.txtFJS.Value = 0;
            this.txtWHR.Text = CurSession.UserName;
            this.txtWHRID.Value = CurSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        /// <summary>
        /// 重载SetControlState()方法
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            // The workflow sets field rights on the form only for new or copied records, using the
            // workflow registered under XLXSBJYLZD.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                _CurWorkFlow.SetFormRights(Page, _CurWorkFlow.GetWFID("XLXSBJYLZD"), ControlState);
            }

            // Header fields are disabled in every state. Only the quote link lblBJDID stays
            // clickable.
            this.lblBJDID.Enabled = true;
            this.txtSQDH.Enabled = false;
            this.txtLCZT.Enabled = false;
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;
            this.txtFJS.Enabled = false;
            this.cbxSQRGH.Enabled = false;
            this.datSQSJ.Enabled = false;
            this.txtBJDID.Enabled = false;
            this.datWCSJ.Enabled = false;
            this.cbxTXY.Enabled = false;

            // Step code of the current workflow step. It drives both the column lock and which
            // buttons are shown below.
            string sBZSWID = TWorkflow.Utils.WFGetBZSWID("XLXSBJYLZD", _CurWorkFlow.GetWPID(WorkFlowId, WorkFlowInst));
            //当前环节是编辑申请表和提材料用量时，材料用量制定人不能手动修改
            if (sBZSWID.Equals("0030") || sBZSWID.Equals("0040"))
            {
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_ZDRGH").ReadOnly = true;
            }

            // These four buttons start hidden on every call. They are shown only in Edit state
            // during the factor-entry steps.
            this.btnJGWH.Visible = false;
            this.btnTJYZ.Visible = false;
            this.btnYZZQSTJ.Visible = false;
            this.btnJSSSHSLJ.Visible = false;

            // Outside Edit state the factor buttons stay hidden whatever the step is.
            if (ControlState == TControlState.Edit)
            {
                //仅草稿、[0055]录入因子值，才有“因子值取三统计”按钮
                //仅[0055]录入因子值，才有“录入因子值”按钮
                if (sBZSWID.Equals("0055") || sBZSWID.Equals("0060") || sBZSWID.Equals("ZZZZ"))
                {
                    this.btnTJYZ.Visible = true;
                    this.btnYZZQSTJ.Visible = true;
                    this.btnJSSSHSLJ.Visible = true;

                    string sSQL = string.Format(@" select top 1 XLXSBJD_BJDID from XLXSBJYLZD " +
                    @"  left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID where 1=1 " +
                    @" and XLXSBJYLZD_SQDH = '{0}'" +
                    @"  and isnull(XLXSBJD_JGBID,' ')<>' '" +
                    @"  and isnull(XLXSBJD_JGBID,' ') not in (select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JGE')", SqlText(this.txtSQDH.Text.Trim()));
                    // btnJGWH appears under the same condition Page_Load uses for the list price
                    // columns: the quote has a non-blank price table whose MXBH is not JGE.
                    if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                    {
                        this.btnJGWH.Visible = true;
                    }
                }
            }

            // btnPLSZZDR is hidden in every step except 0020. When it is visible, its Enabled flag
            // follows the edit test below.
            if (!sBZSWID.Equals("0020"))
                this.btnPLSZZDR.Visible = false;

            string sPZXX = string.Empty;
            // MaterialFeeMethod "4" has three effects: it hides btnPLSZXDBZ here, skips the
            // standard-model check in DataLogicValid, and locks the product key columns in
            // InitGrid. A null or empty method counts as no method.
            BidFormConfig pzXX = XLBJDUtils.GetQuotationConfig(100860014);
            //因子计算方式为布拉格因子计算式时，隐藏批量设置修订标注
            if (!string.IsNullOrEmpty(pzXX.MaterialFeeMethod))
                sPZXX = pzXX.MaterialFeeMethod;
            if(sPZXX.Equals("4"))
                this.btnPLSZXDBZ.Visible = false;
            // The batch buttons can be used only in Edit state and when the master reports edit
            // rights. Visibility was decided separately above, so a button can be visible but
            // disabled.
            this.btnPLSZZDR.Enabled = ControlState == TControlState.Edit && Master.CanEdit;
            this.btnPLSZXDBZ.Enabled = ControlState == TControlState.Edit && Master.CanEdit;
            this.btnYZZQSTJ.Enabled = ControlState == TControlState.Edit && Master.CanEdit;
            this.btnJSSSHSLJ.Enabled = ControlState == TControlState.Edit && Master.CanEdit;
            // The two revised-standard columns follow whether module 102577006 is active. Both
            // branches set visibility explicitly, so the result does not depend on the column's
            // markup default.
            if(DSActiveModule.IsActiveModule(102577006))
            {
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_XDXLBZID").Visible = true;
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_BJDXDXLBZID").Visible = true;
            }
            else
            {
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_XDXLBZID").Visible = false;
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_BJDXDXLBZID").Visible = false;
            }
        }

        /// <summary>
        /// 重载Master_BeforeSaveAction()方法
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // New and copied records get a fresh number generated for column XLXSBJYLZD_SQDH
            // before saving. The entity KEY is set afterwards from that new number, so the key and
            // the field agree.
            if (this.ControlState == TControlState.Copy || this.ControlState == TControlState.Add)
            {
                this.txtSQDH.Text = CMISproDataBase.GetYWBHByNY("DBERP", "XLXSBJYLZD", "XLXSBJYLZD_SQDH", 4);
            }

            //设置主对象主键
            this.entity.KEY = this.txtSQDH.Text.Trim();

            // Returning the base result lets the base class still cancel the save.
            return base.Master_BeforeSaveAction(sender, e);
        }

        /// <summary>
        /// 重载DataLogicValid()方法
        /// </summary>
        /// <returns></returns>
        protected override bool DataLogicValid()
        {
            // Under MaterialFeeMethod "4" the method returns true at once. Both the model check
            // and the base validation are then skipped.
            string sPZXX = string.Empty;
            BidFormConfig pzXX = XLBJDUtils.GetQuotationConfig(100860014);
            if (!string.IsNullOrEmpty(pzXX.MaterialFeeMethod))
                sPZXX = pzXX.MaterialFeeMethod;
            if (sPZXX.Equals("4"))
                return true;

            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);

            List<string> ExistXXs = new List<string>();
            ExistXXs.Clear();
            SQL.Clear();
            // Collects every XLXHID whose XLXHB_TYBZ is not 'Y'. A null flag counts as 'N', so
            // such models are included.
            SQL.Add(" select XLXHB_XLXHID from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by XLXHB_XLXHID ");
            DataSet ds = Database.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ExistXXs.Add(ds.Tables[0].Rows[i][0].ToString().Trim());
                }
            }

            string sMsg = "";
            // Checks every grid row that is not marked for deletion ("D"), is not flagged
            // XLXSBJYLZDMX_BZDBZ = 'Y', and has a model entered. Each such row must use a model
            // from the list above. The first row that fails shows its display order and model, and
            // the save stops.
            foreach (GridViewRow row in grdXLXSBJYLZDMX.NewRows)
            {
                if (!row.Attributes["EditAction"].Equals("D"))
                {
                    if (grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_BZDBZ", row).Trim() != "Y")
                    {
                        if (grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XLXHID", row).Trim() != "")
                        {
                            if (!ExistXXs.Contains(grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XLXHID", row).Trim()))
                            {
                                sMsg = "显示序号为【" + grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJDMX_XSSX", row).Trim() + "】的修订型号【" + grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XLXHID", row).Trim() + "】非标准型号，请检查后重新填写！";
                                ShowMessage(sMsg);
                                return false;
                            }
                        }
                    }
                }
            }

            // The base validation runs only after all rows pass.
            return base.DataLogicValid();
        }

        /// <summary>
        /// 重载SetComboxItems()数据绑定
        /// </summary>
        protected override void SetComboxItems()
        {
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            DataSet ds = new DataSet();

            // Each combo is reduced to a blank entry plus, at most, the single item matching its
            // current value. The stored value still displays even though SetControlState disables
            // these fields.
            SQL.Clear();
            SQL.Add("select RSRYJBXX_GH, RSRYJBXX_RYMC from RSRYJBXX where 1 = 1 and RSRYJBXX_GH =:pRSRYJBXX_GH");
            SQL.ParamByName("pRSRYJBXX_GH").Value = this.cbxSQRGH.SelectedValue.Trim();
            ds = Database.OpenDataSet(SQL);
            this.cbxSQRGH.ClearItems();
            this.cbxSQRGH.Items.Add(new ListItem("", ""));
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.cbxSQRGH.Items.Add(new ListItem(ds.Tables[0].Rows[0][1].ToString().Trim(), ds.Tables[0].Rows[0][0].ToString().Trim()));
            }

            SQL.Clear();
            SQL.Add("select XSY_TXY,XSY_ZJM from XSY where XSY_TXY=:pTXY ");
            SQL.ParamByName("pTXY").Value = this.cbxTXY.SelectedValue.Trim();
            ds = Database.OpenDataSet(SQL);
            this.cbxTXY.ClearItems();
            this.cbxTXY.Items.Add(new ListItem("", ""));
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sTXY = ds.Tables[0].Rows[0][0].ToString().Trim();
                string sZJM = ds.Tables[0].Rows[0][1].ToString().Trim();
                // When XSY_ZJM is empty it is derived from the XSY_TXY value with ConvertZJM. The
                // item text is "ZJM|TXY" and the item value is the TXY itself.
                if (sZJM.Equals(""))
                    sZJM = CMISproConvert.ConvertZJM(sTXY).Trim();
                this.cbxTXY.Items.Add(new ListItem(sZJM + "|" + sTXY, sTXY));
            }


            base.SetComboxItems();
        }

        /// <summary>
        /// 重载Master_BeforeDeleteAction()方法
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            //设置主对象主键
            this.entity.KEY = this.txtSQDH.Text.Trim();

            // The base delete acts on the entity whose KEY was just taken from txtSQDH.
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// 重载Master_AfterSaveAction()方法
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            string sWPID = "";
            string sWFID = "";

            // After a save, the detail entity is queried again with the saved number and its
            // workflow settings. The grid is rebound from the result with SaveDataFlag set to ALL.
            GetWFIDBySQDH(this.txtSQDH.Text.Trim(), ref sWPID, ref sWFID);
            //查询明细表
            this.entity.XLXSBJYLZDMX.sWFID = sWFID;
            this.entity.XLXSBJYLZDMX.sWPID = sWPID;
            this.entity.XLXSBJYLZDMX.IsAwaiter = IsAWAITER(this.txtSQDH.Text.Trim());
            this.entity.XLXSBJYLZDMX.KEY = this.txtSQDH.Text.Trim();

            this.entity.XLXSBJYLZDMX.Query();

            this.grdXLXSBJYLZDMX.DataSource = this.entity.XLXSBJYLZDMX.Entites;
            this.grdXLXSBJYLZDMX.DataBind();
            this.grdXLXSBJYLZDMX.SaveDataInfo.SaveDataFlag = DSaveDataFlag.ALL;

            string sBZSWID = TWorkflow.Utils.WFGetBZSWID("XLXSBJYLZD", _CurWorkFlow.GetWPID(WorkFlowId, WorkFlowInst));
            //[0055]录入因子值  因子值取三统计完成后，更新到XLXSBJDYZZA
            if (sBZSWID.Equals("0055") || sBZSWID.Equals("0060") || sBZSWID.Equals("ZZZZ"))
            {
                // In the factor-entry steps, each added ("A") or edited ("E") row writes its
                // factor cells back to the factor value tables.
                foreach (GridViewRow row in grdXLXSBJYLZDMX.NewRows)
                {
                    //新增或者被编辑的记录
                    if (row.Attributes["EditAction"].Equals("A") || row.Attributes["EditAction"].Equals("E"))
                    {
                        string sXLXHID = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XLXHID", row).Trim();
                        string sXLGGID = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XLGGID", row).Trim();
                        string sXLBZID = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XLBZID", row).Trim();
                        string sDYDJID = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_DYDJID", row).Trim();
                        string sBZDBZ = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_BZDBZ", row).Trim();
                        // Rows missing any of model, spec, standard or voltage are skipped,
                        // because the factor tables are keyed on those four values. Rows flagged
                        // BZDBZ = 'Y' are skipped as well.
                        if (string.IsNullOrEmpty(sXLXHID) || string.IsNullOrEmpty(sXLGGID) || string.IsNullOrEmpty(sXLBZID) 
                            || string.IsNullOrEmpty(sDYDJID) || sBZDBZ == "Y")
                            continue;
                        string sJGBID = string.Empty;
                        string sJGBID_OLD = string.Empty;
                        string sTJDH = string.Empty;
                        // The TJDH code is read from the first key of each price-table group and
                        // reused for the rest of that group, following the order in which the keys
                        // are enumerated. GetYZDic adds them sorted by MXBH, JGBID and YZID.
                        // Example: with K1 and K2 on table J1 and then K3 on J2, K1 and K2 both
                        // use K1_TJDH and K3 uses K3_TJDH. InitGrid likewise shows only the first
                        // TJDH column of each group.
                        foreach (string sKey in this.YZDIC.Keys)
                        {
                            if (!this.YZDIC[sKey].Split('|')[0].Equals(sJGBID_OLD))
                                sTJDH = grdXLXSBJYLZDMX.GetValueByFieldName(sKey + "_TJDH", row).Trim();
                            sJGBID_OLD = this.YZDIC[sKey].Split('|')[0];
                            string sTJYS = "";
                            // The target table is chosen here. A key starting with "BJ" goes to A.
                            // Otherwise a value ending in "1" goes to table 1 and any other value
                            // to table 8. The value ends with TJYS, so "J1|name|method|1" maps to
                            // table 1.
                            if (sKey.StartsWith("BJ"))
                                sTJYS = "A";
                            else
                            {
                                if (this.YZDIC[sKey].EndsWith("1"))
                                    sTJYS = "1";
                                else
                                    sTJYS = "8";
                            }

                            sJGBID = this.YZDIC[sKey].Split('|')[0];
                            string sYZID = sKey;
                            double dYZZ = CMISproConvert.StrToFloat(grdXLXSBJYLZDMX.GetValueByFieldName(sKey, row).Trim());

                            // If a row with the same six keys (table, model, spec, standard,
                            // voltage, factor) exists, it is updated; otherwise a row is inserted.
                            // The existence check and the write are two separate statements.
                            if (HasCLYLZD(sTJYS, sJGBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sYZID))
                                UpdateYZZ(sTJYS, sJGBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sYZID, dYZZ,sTJDH);
                            else
                                InsertYZZ(sTJYS, sJGBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sYZID, dYZZ,sTJDH);  
                        }
                    }
                }
                // After writing, the record is reloaded and the form, control state and form area
                // are redrawn, so the grid shows the values as stored.
                LoadRecord();
                RefreshForm();
                SetControlState();
                FormAreaUpdate();
            }
            
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// 重载BeforeAttach()方法，加载附件前先作一些设置
        /// </summary>
        protected override void BeforeAttach()
        {
            // Attachment handling updates the XLXSBJYLZD row matching the current number and keeps
            // the attachment count in XLXSBJYLZD_FJS. On the client that count is shown in txtFJS.
            // The number is escaped with SqlText.
            this._AttDoc.WorkTableName = "XLXSBJYLZD";
            this._AttDoc.UpdCondition = string.Format("XLXSBJYLZD_SQDH='{0}'", SqlText(this.txtSQDH.Text.Trim()));
            this._AttDoc.FJSFieldName = "XLXSBJYLZD_FJS";
            this._AttDoc.FJSComponentName = this.txtFJS.ClientID;
            base.BeforeAttach();
        }
        
        /// <summary>
        /// 重载Grid_RowDataBound()方法
        /// </summary>
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            switch (e.Row.RowType)
            {
                // Before the base class handles each data row, stored IDs are replaced with
                // display strings. An ID that cannot be found produces "".
                case DataControlRowType.DataRow:
                    //各列显示值和公共方法里面定义的公共必填项做一定转换(包括：增加ID字符;做字典转换)
                    if (grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_ZDRGH", e.Row).Text.Trim() != "")
                    {
                        // The maker's staff number becomes "GH|PYBM|RYMC|GH" through GetZDR.
                        grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_ZDRGH", e.Row).Text = GetZDR(grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_ZDRGH", e.Row).Text);
                    }
                    if (grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_BJDXLBZID", e.Row).Text.Trim() != "")
                    {
                        grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_BJDXLBZID", e.Row).Text = GetXLBZMC(grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_BJDXLBZID", e.Row).Text);
                    }
                    // Revised standards are shown as "ID|ID|name", because the ID is put in front
                    // of GetXLBZMC's "ID|name". Example: S1 named N becomes "S1|S1|N", the same
                    // shape GetXLBZXX writes in CalculateField. An ID that is not found becomes
                    // "S1|".
                    if (grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_BJDXDXLBZID", e.Row).Text.Trim() != "")
                    {
                        grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_BJDXDXLBZID", e.Row).Text = grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_BJDXDXLBZID", e.Row).Text.Trim() + "|" + GetXLBZMC(grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_BJDXDXLBZID", e.Row).Text).Trim();
                    }
                    if (grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_XLBZID", e.Row).Text.Trim() != "")
                    {
                        grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_XLBZID", e.Row).Text = GetXLBZMC(grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_XLBZID", e.Row).Text);
                    }
                    if (grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_XDXLBZID", e.Row).Text.Trim() != "")
                    {
                        grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_XDXLBZID", e.Row).Text = grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_XDXLBZID", e.Row).Text.Trim() + "|" + GetXLBZMC(grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_XDXLBZID", e.Row).Text).Trim();
                    }

                    // The cell holds factor IDs separated by commas, as appended by UpdateYZZWSZ.
                    // Each ID is replaced by its name from dicYZMC. Example: "Y1,Y2" with names A
                    // and B displays "A,B". An ID missing from dicYZMC throws
                    // KeyNotFoundException.
                    if (grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_YZZWSZ", e.Row).Text.Trim() != "")
                    {
                        string sYZID = grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_YZZWSZ", e.Row).Text.Trim();
                        string sYZMC = "";
                        foreach (string sTemp in sYZID.Split(','))
                        {
                            if (!sYZMC.Equals(""))
                                sYZMC += ",";
                            sYZMC += dicYZMC[sTemp];
                        }
                        grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_YZZWSZ", e.Row).Text = sYZMC;
                    }

                    string sBZSWID = TWorkflow.Utils.WFGetBZSWID("XLXSBJYLZD", _CurWorkFlow.GetWPID(WorkFlowId, WorkFlowInst));
                    if (sBZSWID.Equals("0055") || sBZSWID.Equals("0060") || sBZSWID.Equals("ZZZZ"))
                    {
                        double dHSCLCB = CMISproConvert.StrToFloat(grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_HSCLCB", e.Row).Text.Trim(), 0d);
                        // In the factor-entry steps, a row is coloured red when its tax-inclusive
                        // material cost is zero, negative or unparsable (read as 0), unless the
                        // row is flagged BZDBZ = 'Y'.
                        if (dHSCLCB <= 0 && grdXLXSBJYLZDMX.GetCellByFieldName("XLXSBJYLZDMX_BZDBZ", e.Row).Text.Trim() != "Y")
                        {
                            e.Row.BackColor = ColorTranslator.FromHtml("#FF6E69");
                        }
                    }
                    break;
            }
            // The base handler runs for every row type, after the conversions above.
            base.Grid_RowDataBound(sender, e);
        }

        /// <summary>
        /// 添加动态列
        /// </summary>
        private void AddColumn()
        {
            // Columns are appended after those defined in markup. Each factor gets a hidden
            // read-only column named key + "_TJDH" and a hidden numeric column named by the key
            // and headed by the factor name. InitGrid later shows and sizes them. The fixed
            // columns follow, so their positions depend on how many factors there are.
            gtAjaxGridViewColumn column;
            foreach (string sKey in this.YZDIC.Keys)
            {
                column = new gtAjaxGridViewColumn();
                column.HeaderText = "调价代号";
                column.DataField = sKey + "_TJDH";
                column.Width = Unit.Pixel(80);
                column.EditType = TEditType.ReadOnly;
                column.Visible = false;
                this.grdXLXSBJYLZDMX.Columns.Add(column);
           
                column = new gtAjaxGridViewColumn();
                column.HeaderText = this.YZDIC[sKey].Split('|')[1];
                column.DataField = sKey;
                column.Width = Unit.Pixel(72);
                column.EditType = TEditType.Number;
                column.Visible = false;
                this.grdXLXSBJYLZDMX.Columns.Add(column);
            }
            // The unset-factor, list price and cost-flag columns start hidden. Page_Load,
            // SetControlState and InitGrid look these columns up by field name, so they must be
            // added here before those lookups.
            column = new gtAjaxGridViewColumn();
            column.HeaderText = "因子值未设置";
            column.DataField = "XLXSBJYLZDMX_YZZWSZ";
            column.Width = Unit.Pixel(200);
            column.EditType = TEditType.ReadOnly;
            column.ReadOnly = true;
            column.Visible = false;
            this.grdXLXSBJYLZDMX.Columns.Add(column);

            column = new gtAjaxGridViewColumn();
            column.HeaderText = "含税表价";
            column.DataField = "HSBJ";
            column.Width = Unit.Pixel(72);
            column.EditType = TEditType.Number;
            column.ReadOnly = true;
            column.Visible = false;
            this.grdXLXSBJYLZDMX.Columns.Add(column);

            column = new gtAjaxGridViewColumn();
            column.HeaderText = "无税表价";
            column.DataField = "WSBJ";
            column.Width = Unit.Pixel(72);
            column.EditType = TEditType.Number;
            column.ReadOnly = true;
            column.Visible = false;
            this.grdXLXSBJYLZDMX.Columns.Add(column);

            column = new gtAjaxGridViewColumn();
            column.HeaderText = "备注";
            column.DataField = "XLXSBJYLZDMX_BZ";
            column.Width = Unit.Pixel(200);
            column.EditType = TEditType.ReadOnly;
            this.grdXLXSBJYLZDMX.Columns.Add(column);

            column = new gtAjaxGridViewColumn();
            column.HeaderText = "维护人";
            column.DataField = "XLXSBJYLZDMX_WHR";
            column.Width = Unit.Pixel(72);
            column.EditType = TEditType.ReadOnly;
            column.ReadOnly = true;
            this.grdXLXSBJYLZDMX.Columns.Add(column);

            column = new gtAjaxGridViewColumn();
            column.HeaderText = "维护人工号";
            column.DataField = "XLXSBJYLZDMX_WHRID";
            column.Width = Unit.Pixel(70);
            column.EditType = TEditType.ReadOnly;
            column.Visible = false;
            this.grdXLXSBJYLZDMX.Columns.Add(column);

            column = new gtAjaxGridViewColumn();
            column.HeaderText = "维护时间";
            column.DataField = "XLXSBJYLZDMX_WHSJ";
            column.Width = Unit.Pixel(125);
            column.EditType = TEditType.DateTime;
            column.DateTimeEditKind = TDateTimeEditKinds.DateTime;
            column.ReadOnly = true;
            this.grdXLXSBJYLZDMX.Columns.Add(column);
            
            column = new gtAjaxGridViewColumn();
            column.HeaderText = "有无清单";
            column.DataField = "HasCLQD";
            column.Width = Unit.Pixel(72);
            column.EditType = TEditType.ReadOnly;
            column.Visible = false;
            this.grdXLXSBJYLZDMX.Columns.Add(column);
        }

        /// <summary>
        /// 初始化下拉列表等
        /// </summary>
        private void InitControls()
        {
        }

        #region 自定义方法

        /// <summary>
        /// 流程动作后进行数据维护
        /// </summary>
        /// <param name="Sender"></param>
        void WFAfterAction(TWorkflow Sender)
        {
            // Stores the workflow ID and instance reported by the workflow and shows the name of
            // its current step. double.Parse throws when the instance text is not a number.
            this.txtWFID.Value = Sender.WFID;
            this.txtWFINST.Value = Sender.WFInst.ToString();
            this.txtLCZT.Text = _CurWorkFlow.GetWPName(this.txtWFID.Value, _CurWorkFlow.GetWPID(this.txtWFID.Value, double.Parse(this.txtWFINST.Value)));
        }

        /// <summary>
        /// 转义拼接到SQL语句中的字符串值
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles single quotes for values spliced into SQL text, so a'b becomes a''b. Null
            // becomes "".
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 通过流程ID获取申请单号（兼容历史未存储申请单号的数据）
        /// </summary>
        private string GetSQDBHByWF(string sWFID, string sWFINST)
        {
            // Returns the first XLXSBJYLZD_SQDH with this workflow ID and instance, or "" when
            // there is none.
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            SQL.Add("select XLXSBJYLZD_SQDH from XLXSBJYLZD");
            SQL.Add("where XLXSBJYLZD_WFID = :pWFID");
            SQL.Add("  and XLXSBJYLZD_WFINST = :pWFINST");
            SQL.ParamByName("pWFID").Value = sWFID;
            SQL.ParamByName("pWFINST").Value = sWFINST;
            DataSet ds = Database.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 通过申请单号获取流程 ID
        /// </summary>
        private void GetWFIDBySQDH(string sSQDH, ref string sWPID,ref string sWFID)
        {
            // Writes the request's workflow ID and step ID into the ref parameters. When no row
            // matches, both are left as the caller passed them.
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            SQL.Add("select XLXSBJYLZD_WFID,XLXSBJYLZD_WPID from XLXSBJYLZD");
            SQL.Add("where XLXSBJYLZD_SQDH = :pSQDH");
            SQL.ParamByName("pSQDH").Value = sSQDH;
            DataSet ds = Database.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sWFID = ds.Tables[0].Rows[0][0].ToString().Trim();
                sWPID = ds.Tables[0].Rows[0][1].ToString().Trim();
            }
        }

        /// <summary>
        /// 控制是 邮件询价的人 还是只是看明细
        /// </summary>
        /// <param name="sSQDH"></param>
        /// <returns></returns>
        private bool IsAWAITER(string sSQDH)
        {
            // XLXSBJYLZD_WFAWAITER is searched for ",userId,", so an ID is found only when a comma
            // stands on each side of it in the stored text. A missing request gives false.
            bool bResult = false;
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            SQL.Add("select XLXSBJYLZD_WFAWAITER from XLXSBJYLZD");
            SQL.Add("where XLXSBJYLZD_SQDH = :pSQDH");
            SQL.ParamByName("pSQDH").Value = sSQDH;
            DataSet ds = Database.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0][0].ToString().Trim().Contains("," + CurSession.UserId + ","))
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }
            }
            return bResult;
        }

        /// <summary>
        /// 初始化表格一些属性
        /// </summary>
        /// <param name="sSQDH"></param>
        private void InitGrid(string sSQDH)
        {
            // Under MaterialFeeMethod "4", the standard flag, standard, voltage, DZSC, model and
            // spec columns become read-only.
            string sPZXX = string.Empty;
            BidFormConfig pzXX = XLBJDUtils.GetQuotationConfig(100860014);
            if (!string.IsNullOrEmpty(pzXX.MaterialFeeMethod))
                sPZXX = pzXX.MaterialFeeMethod;
            if (sPZXX.Equals("4"))
            {
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_BZDBZ").ReadOnly = true;
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_XLBZID").ReadOnly = true;
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_DYDJID").ReadOnly = true;
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_DZSC").ReadOnly = true;
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_XLXHID").ReadOnly = true; 
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_XLGGID").ReadOnly = true; 
            }

            

            // Factor columns are added on every call, so InitGrid must run only once per request.
            // In steps outside the factor-entry group the columns stay hidden.
            AddColumn();
            string sBZSWID = TWorkflow.Utils.WFGetBZSWID("XLXSBJYLZD", _CurWorkFlow.GetWPID(WorkFlowId, WorkFlowInst));
            if (sBZSWID.Equals("0055") || sBZSWID.Equals("0060") || sBZSWID.Equals("ZZZZ"))
            {
                // Only the first factor of each price table shows its TJDH column. This matches
                // how Master_AfterSaveAction reads one TJDH per table group.
                string sJGBID_OLD = string.Empty;
                foreach (string sKey in this.YZDIC.Keys)
                {
                    if (!this.YZDIC[sKey].Split('|')[0].Equals(sJGBID_OLD))
                        this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey + "_TJDH").Visible = true;
                    sJGBID_OLD = this.YZDIC[sKey].Split('|')[0];
                    this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey).HeaderText = this.YZDIC[sKey].Split('|')[1];
                    // Column width grows with the header length. A header under 8 characters gets
                    // 80px; a longer one gets length × 10 + 20, so 10 characters give 120px.
                    if (this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey).HeaderText.Length < 8)
                    {
                        this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey).Width = Unit.Pixel(80);
                    }
                    else
                    {
                        this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey).Width = Unit.Pixel(this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey).HeaderText.Length * 10 + 20);
                    }
                    //设置小数点显示位数
                    if (this.YZDIC[sKey].Split('|')[2].EndsWith("(MX)") || this.YZDIC[sKey].Split('|')[2].EndsWith("(DX)"))
                    {
                        // Decimal places come from the JJFS part of the map value: ending in (MX)
                        // or (DX) gives 4, (JJ) gives 6, and anything else gives 2.
                        this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey).NumberDecimalPlace = 4;
                    }
                    else
                    {
                        if (this.YZDIC[sKey].Split('|')[2].EndsWith("(JJ)"))
                        {
                            this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey).NumberDecimalPlace = 6;
                        }
                        else
                        {
                            this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey).NumberDecimalPlace = 2;
                        }
                    }

                    this.grdXLXSBJYLZDMX.FindColumnByFieldName(sKey).Visible = true;
                }

                // The cost column's decimal places come from option BJU002 of module 100860000.
                // The value falls back to 2 when the option does not convert to an integer.
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_HSCLCB").NumberDecimalPlace = CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 2);
                this.grdXLXSBJYLZDMX.FindColumnByFieldName("XLXSBJYLZDMX_HSCLCB").Visible = true;
            }
        }

        /// <summary>
        /// 根据人员工号获取显示值
        /// </summary>
        /// <param name="sRYGH"></param>
        /// <returns></returns>
        private string GetZDR(string sRYGH)
        {
            // Returns the ID followed by the CODE column built in SQL, which gives
            // "GH|PYBM|RYMC|GH". Returns "" when the staff number is not found.
            string sResult = "";
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            SQL.Add("select RSRYJBXX_GH as ID, rtrim(isnull(RSRYJBXX_PYBM,' '))||'|'||rtrim(ltrim(isnull(RSRYJBXX_RYMC,' ')))||'|'||rtrim(RSRYJBXX_GH) as CODE ");
            SQL.Add(" from RSRYJBXX");
            SQL.Add(" where 1=1 and RSRYJBXX_GH = :pGH");
            SQL.ParamByName("pGH").Value = sRYGH;
            DataSet ds = Database.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sResult = ds.Tables[0].Rows[0][0].ToString().Trim() + "|" + ds.Tables[0].Rows[0][1].ToString().Trim();
            }
            return sResult;
        }

        /// <summary>
        /// 根据型螺标准ID获取显示值
        /// </summary>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        private string GetXLBZMC(string sXLBZID)
        {
            // Returns "ID|name" for the standard, or "" when it is not found.
            string sResult = "";
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            SQL.Add("select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC  as CODE from XLBZ ");
            SQL.Add(" where 1=1 and XLBZ_XLBZID = :pXLBZID");
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet ds = Database.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sResult = ds.Tables[0].Rows[0][0].ToString().Trim() + "|" + ds.Tables[0].Rows[0][1].ToString().Trim();
            }
            return sResult;
        }

        /// <summary>
        /// 根据报价ID获取谈判员工号
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        private string GetXSYYH(string sBJDID)
        {
            // Finds the XSY_GH of the quote's XLXSBJD_TXY through the XSY table. Returns "" when
            // the quote is missing; an unmatched join also yields an empty value.
            string sResult = "";
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);

            SQL.Add("select XSY_GH from XLXSBJD left join XSY on XSY_TXY =  XLXSBJD_TXY where XLXSBJD_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = Database.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sResult = ds.Tables[0].Rows[0]["XSY_GH"].ToString().Trim();
            }
            return sResult;
        }

        /// <summary>
        /// 检查是否有邮件小精的权限
        /// </summary>
        /// <param name="sGH"></param>
        /// <returns></returns>
        private bool CheckYJXJ(string sGH)
        {
            // True only when module 100232002 is active and the given user has Insert right on it.
            UserRight oUserRight = OpRightUtils.GetUserRight(sGH, 100232002);
            return DSActiveModule.IsActiveModule(100232002) && oUserRight.Insert;
        }

        /// <summary>
        /// 获取抄送人工号集合
        /// </summary>
        /// <param name="sSJR"></param>
        /// <param name="sCSR"></param>
        /// <returns></returns>
        private string GetDefaultCopyFor(string sSJR, string sCSR, string sAWAITER, string sHANDLER)
        {
            // Builds the copy list by appending, in this order, the line makers from the grid,
            // then the workflow's waiting users, then its handling users. An ID is skipped when it
            // is already a recipient or already in the list, when it is the current user, or when
            // it is blank. Lists are wrapped in commas before Contains so only whole IDs match:
            // ",12,345," does not contain ",34,".
            foreach (GridViewRow row in grdXLXSBJYLZDMX.NewRows)
            {
                string sZDRGH = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_ZDRGH", row).Trim();
                if (!("," + sSJR + ",").Contains("," + sZDRGH + ",") && !("," + sCSR + ",").Contains("," + sZDRGH + ",") && !sZDRGH.Equals(CurSession.UserId) && !sZDRGH.Trim().Equals(""))
                {
                    if (!sCSR.Equals(""))
                        sCSR += ",";
                    sCSR += sZDRGH;
                }
            }
            // sAWAITER and sHANDLER are comma lists. Their outer commas are trimmed before
            // splitting, so ",7,9," yields "7" and "9".
            foreach (string sGH in sAWAITER.TrimStart(',').TrimEnd(',').Split(','))
            {
                if (!("," + sSJR + ",").Contains("," + sGH + ",") && !("," + sCSR + ",").Contains("," + sGH + ",") && !sGH.Equals(CurSession.UserId) && !sGH.Trim().Equals(""))
                {
                    if (!sCSR.Equals(""))
                        sCSR += ",";
                    sCSR += sGH;
                }
            }

            foreach (string sGH in sHANDLER.TrimStart(',').TrimEnd(',').Split(','))
            {
                if (!("," + sSJR + ",").Contains("," + sGH + ",") && !("," + sCSR + ",").Contains("," + sGH + ",") && !sGH.Equals(CurSession.UserId) && !sGH.Trim().Equals(""))
                {
                    if (!sCSR.Equals(""))
                        sCSR += ",";
                    sCSR += sGH;
                }
            }
            return sCSR;
        }

        /// <summary>
        /// 按小精材料对比按钮判断
        /// </summary>
        /// <param name="sSQDH"></param>
        /// <param name="sXH"></param>
        /// <returns></returns>
        private bool IFOpenJGBMX(string sSQDH, string sXH)
        {
            // True only when the stored line (request number and XH) exists and has model, spec,
            // standard and voltage all non-empty. btnReLoad_Click uses this to pass over lines the
            // price detail cannot open.
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            SQL.Add("select XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID  ");
            SQL.Add("from XLXSBJYLZDMX ");
            SQL.Add("where 1=1  ");
            SQL.Add("and XLXSBJYLZDMX_SQDH = :pSQDH ");
            SQL.Add("and XLXSBJYLZDMX_XH = :pXH ");
            SQL.ParamByName("pSQDH").Value = sSQDH;
            SQL.ParamByName("pXH").Value = sXH;
            DataSet ds = Database.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sXLXHID = ds.Tables[0].Rows[0]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                string sXLGGID = ds.Tables[0].Rows[0]["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                string sXLBZID = ds.Tables[0].Rows[0]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                string sDYDJID = ds.Tables[0].Rows[0]["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                if (sXLXHID.Equals("") || sXLGGID.Equals("") || sXLBZID.Equals("") || sDYDJID.Equals(""))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 打开小精材料对比
        /// </summary>
        /// <param name="sMXBH"></param>
        /// <param name="sJGBID"></param>
        /// <param name="sCPMLLX"></param>
        /// <param name="sTJYS"></param>
        /// <param name="sBJLY"></param>
        /// <param name="sJJLY"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sDYDJID"></param>
        private void OpenInsJGBMX(string sMXBH, string sJGBID, string sCPMLLX, string sTJYS, string sBJLY, string sJJLY, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Opens the price-detail page in Add mode for a product not yet in the price table. It
            // passes the table settings and the line's four keys, names btnReLoad as the callback,
            // and passes txtType's client ID so the dialog can report next or previous.
            TPageParams pageParams = new TPageParams();
            pageParams.CallAction = TPageCallAction.Add;// new action
            pageParams.UrlPath = "XLJGB_JGBMXInfo.aspx";
            pageParams.AddString("MXBH", sMXBH);
            pageParams.AddString("XLXSJGBMX_JGBID", sJGBID);
            pageParams.AddString("CPMLLX", sCPMLLX);
            pageParams.AddString("TJYS", sTJYS);
            pageParams.AddString("BJLY", sBJLY);
            pageParams.AddString("JJLY", sJJLY);
            pageParams.AddString("FromXLXSBJYLZDMX", "FromXLXSBJYLZDMX");
            pageParams.AddString("XLXSBJYLZDMX_XLXHID", sXLXHID);
            pageParams.AddString("XLXSBJYLZDMX_XLGGID", sXLGGID);
            pageParams.AddString("XLXSBJYLZDMX_XLBZID", sXLBZID);
            pageParams.AddString("XLXSBJYLZDMX_DYDJID", sDYDJID);
            pageParams.AddString("txtTypeClientID", this.txtType.ClientID);

            // Bord tells the dialog which moves are impossible: "PB" on the first line, "NB" on
            // the last, and "PBNB" when there is only one line.
            string sBord = "";
            if (grdXLXSBJYLZDMX.SelectedIndex == 0)
            {
                sBord += "PB";
            }
            if (grdXLXSBJYLZDMX.SelectedIndex == grdXLXSBJYLZDMX.RowCount - 1)
            {
                sBord += "NB";
            }
            pageParams.AddString("Bord", sBord);
            
            // Module 100860001 is opened and btnReLoad is clicked when the dialog finishes.
            OpenFuncModuleDialog(100860001, pageParams, btnReLoad.ClientID);
        }

        /// <summary>
        /// 按申请单号返回
        /// </summary>
        /// <param name="sSQDH"></param>
        /// <returns></returns>
        private string GetBJDIDBySQDH(string sSQDH)
        {
            // Returns the request's quote ID. If several rows matched, the last one read wins;
            // with no row it returns "".
            string sResult = "";
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Add("select XLXSBJYLZD_BJDID from XLXSBJYLZD where XLXSBJYLZD_SQDH=:pSQDH");
            SQL.ParamByName("pSQDH").Value = sSQDH;
            DataSet ds = Database.OpenDataSet(SQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sResult = ds.Tables[0].Rows[i]["XLXSBJYLZD_BJDID"].ToString().Trim();
            }
            return sResult;
        }

        /// <summary>
        /// 返回线缆标准的显示值
        /// </summary>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        private string GetXLBZXX(string sXLBZID)
        {
            // Returns "ID|ID|name" for a standard, or "" when none is found, which includes an
            // empty ID.
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            SQL.Add(" select rtrim(XLBZ_XLBZID)||'|'||rtrim(XLBZ_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ_XLBZID from XLBZ where XLBZ_XLBZID= :pXLBZID  ");
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet ds = Database.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }
        
        /// <summary>
        /// 获取因子字典
        /// </summary>
        /// <param name="sSQDH"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetYZDic(string sSQDH)
        {
            // Builds the factor map in two queries. The first reads the quote's price table, its
            // JGCIDS list and the quote category. The second reads the factors linked to that
            // category or to those price tables.
            string sJGBID = "";
            string sJGCIDS = "";
            string sBJFLID = "";

            Dictionary<string, string> result = new Dictionary<string, string>();
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            SQL.Add(" select XLXSJGB_JGBID,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSBJD_BJFLID from XLXSBJYLZD ");
            SQL.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID ");
            SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID = XLXSBJD_JGBID ");
            SQL.Add(" where XLXSBJYLZD_SQDH = :pSQDH ");
            SQL.ParamByName("pSQDH").Value = sSQDH;
            DataSet ds = Database.OpenDataSet(SQL);
            // Only the first row is used. When no request matches, the three values stay "" and
            // the second query runs with them.
            if (ds.Tables[0].Rows.Count > 0)
            {
                sJGBID = ds.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
                sJGCIDS = ds.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                sBJFLID = ds.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
            }

            SQL.Clear();
            SQL.Add(@"select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JGBID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS from XLXSTZYZ
                        where (
                              exists( select 1 from XLXSBJFLYZ 
                                                where  XLXSTZYZ_YZID=XLXSBJFLYZ_YZID and XLXSBJFLYZ_BJFLID=:pBJFLID
                                        )
                              or exists( select 1 from XLXSJGBYZ 
                                                where XLXSTZYZ_YZID=XLXSJGBYZ_YZID ");
            // With no JGCIDS, a factor must belong to the quote's own price table. Otherwise it
            // may belong to any table in the JGCIDS list, using the condition GetWhereEqual
            // builds.
            if (sJGCIDS.Equals(""))
            {
                SQL.Add("   and XLXSJGBYZ_JGBID=:pJGBID ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
            }
            else
            {
                SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZ_JGBID", sJGCIDS));
            }
            // Only two kinds of factor enter the map: TJYS 'A' with MXBH 'BJD', and TJYS '1' or
            // '8' with MXBH 'JZJ'. The sort keeps factors of one price table next to each other,
            // and the TJDH grouping in InitGrid and Master_AfterSaveAction depends on that.
            SQL.Add(@"       )
                          ) 
                          and(
                                (XLXSTZYZ_TJYS='A' and XLXSTZYZ_MXBH='BJD')
                                or (XLXSTZYZ_TJYS in('1','8') and XLXSTZYZ_MXBH='JZJ')
                              )
                        order by XLXSTZYZ_MXBH,XLXSTZYZ_JGBID,XLXSTZYZ_YZID");
            SQL.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds1 = Database.OpenDataSet(SQL);
            if (ds1.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    string sYZID = ds1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    string sYZMC = ds1.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                    string sJGBIDA = ds1.Tables[0].Rows[i]["XLXSTZYZ_JGBID"].ToString().Trim();
                    string sJJFS = ds1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    string sTJYS = ds1.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim();
                    // Assigning by index means a repeated YZID keeps the last row's value instead
                    // of throwing. Example value: "J1|name|method|1".
                    result[sYZID] = sJGBIDA + "|" + sYZMC + "|" + sJJFS + "|" + sTJYS;
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts one factor value row into the table chosen by TJYS: A goes to XLXSBJDYZZA, 1 to
        /// XLXSJGBYZZ1 and 8 to XLXSJGBYZZ8. Identifying values are bound as parameters. The
        /// maintainer fields take the current user and the current time.
        /// </summary>
        private void InsertYZZ(string sTJYS, string sJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sYZID, double dYZZ,string sTJDH)
        {
            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlErp = new SqlBuilder(dbErp);
            sqlErp.Clear();
            if (sTJYS == "A")
                sqlErp.Add(@"insert into XLXSBJDYZZA (XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)
                      values(:pJGBID,:pXLXHID,:pXLGGID,:pDYDJID,:pXLBZID,:pYZID,:pYZZ,:pTJDH,:pWHR,:pWHRID,:pWHSJ)");
            else if (sTJYS == "1")
                sqlErp.Add(@"insert into XLXSJGBYZZ1 (XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)
                      values(:pJGBID,:pXLXHID,:pXLGGID,:pDYDJID,:pXLBZID,:pYZID,:pYZZ,:pTJDH,:pWHR,:pWHRID,:pWHSJ)");
            else if (sTJYS == "8")
                sqlErp.Add(@"insert into XLXSJGBYZZ8 (XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_DYDJID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_YZZ,XLXSJGBYZZ8_WHR,XLXSJGBYZZ8_WHRID,XLXSJGBYZZ8_WHSJ)
                      values(:pJGBID,:pXLXHID,:pXLGGID,:pDYDJID,:pXLBZID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
            sqlErp.ParamByName("pJGBID").Value = sJGBID;
            sqlErp.ParamByName("pXLXHID").Value = sXLXHID;
            sqlErp.ParamByName("pXLGGID").Value = sXLGGID;
            sqlErp.ParamByName("pXLBZID").Value = sXLBZID;
            sqlErp.ParamByName("pDYDJID").Value = sDYDJID;
            sqlErp.ParamByName("pYZID").Value = sYZID;
            sqlErp.ParamByName("pYZZ").Value = dYZZ;
            // Table 8's statement has no :pTJDH, so that parameter is bound only for tables A and
            // 1.
            if(sTJYS!="8")
                sqlErp.ParamByName("pTJDH").Value = sTJDH;
            sqlErp.ParamByName("pWHR").Value = CurSession.UserName;
            sqlErp.ParamByName("pWHRID").Value = CurSession.UserId;
            // The time is sent as DateTime.Now.ToString(), so its text format follows the server's
            // culture settings.
            sqlErp.ParamByName("pWHSJ").Value = System.DateTime.Now.ToString();
            dbErp.ExecSQL(sqlErp);
        }

        /// <summary>
        /// Updates the value, the TJDH (except in table 8) and the maintainer fields of the row
        /// that matches all six keys. With no matching row the statement changes nothing, which is
        /// why callers check HasCLYLZD first.
        /// </summary>
        private void UpdateYZZ(string sTJYS, string sJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sYZID, double dYZZ,string sTJDH)
        {
            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlErp = new SqlBuilder(dbErp);
            sqlErp.Clear();
            if (sTJYS == "A")
                sqlErp.Add(@"update XLXSBJDYZZA set 
                                            XLXSBJDYZZA_YZZ=:pYZZ,
                                            XLXSBJDYZZA_TJDH=:pTJDH,
                                            XLXSBJDYZZA_WHR=:pWHR,
                                            XLXSBJDYZZA_WHRID=:pWHRID,
                                            XLXSBJDYZZA_WHSJ=:pWHSJ
                                    where       XLXSBJDYZZA_JGBID=:pJGBID
                                            and XLXSBJDYZZA_XLXHID=:pXLXHID
                                            and XLXSBJDYZZA_XLGGID=:pXLGGID
                                            and XLXSBJDYZZA_DYDJID=:pDYDJID
                                            and XLXSBJDYZZA_XLBZID=:pXLBZID
                                            and XLXSBJDYZZA_YZID=:pYZID");
            else if (sTJYS == "1")
                sqlErp.Add(@"update XLXSJGBYZZ1 set 
                                            XLXSJGBYZZ1_YZZ=:pYZZ,
                                            XLXSJGBYZZ1_TJDH=:pTJDH,
                                            XLXSJGBYZZ1_WHR=:pWHR,
                                            XLXSJGBYZZ1_WHRID=:pWHRID,
                                            XLXSJGBYZZ1_WHSJ=:pWHSJ
                                    where       XLXSJGBYZZ1_JGBID=:pJGBID
                                            and XLXSJGBYZZ1_XLXHID=:pXLXHID
                                            and XLXSJGBYZZ1_XLGGID=:pXLGGID
                                            and XLXSJGBYZZ1_DYDJID=:pDYDJID
                                            and XLXSJGBYZZ1_XLBZID=:pXLBZID
                                            and XLXSJGBYZZ1_YZID=:pYZID");
            else if (sTJYS == "8")
                sqlErp.Add(@"update XLXSJGBYZZ8 set 
                                            XLXSJGBYZZ8_YZZ=:pYZZ,
                                            XLXSJGBYZZ8_WHR=:pWHR,
                                            XLXSJGBYZZ8_WHRID=:pWHRID,
                                            XLXSJGBYZZ8_WHSJ=:pWHSJ
                                    where       XLXSJGBYZZ8_JGBID=:pJGBID
                                            and XLXSJGBYZZ8_XLXHID=:pXLXHID
                                            and XLXSJGBYZZ8_XLGGID=:pXLGGID
                                            and XLXSJGBYZZ8_DYDJID=:pDYDJID
                                            and XLXSJGBYZZ8_XLBZID=:pXLBZID
                                            and XLXSJGBYZZ8_YZID=:pYZID");
                // This binding belongs to the method body, not to the last else-if, so it runs for
                // every table despite its indentation.
                sqlErp.ParamByName("pJGBID").Value = sJGBID;
            sqlErp.ParamByName("pXLXHID").Value = sXLXHID;
            sqlErp.ParamByName("pXLGGID").Value = sXLGGID;
            sqlErp.ParamByName("pXLBZID").Value = sXLBZID;
            sqlErp.ParamByName("pDYDJID").Value = sDYDJID;
            sqlErp.ParamByName("pYZID").Value = sYZID;
            sqlErp.ParamByName("pYZZ").Value = dYZZ;
            if (sTJYS != "8")
                sqlErp.ParamByName("pTJDH").Value = sTJDH;
            sqlErp.ParamByName("pWHR").Value = CurSession.UserName;
            sqlErp.ParamByName("pWHRID").Value = CurSession.UserId;
            sqlErp.ParamByName("pWHSJ").Value = System.DateTime.Now.ToString();
            dbErp.ExecSQL(sqlErp);

        }

        /// <summary>
        /// Looks for a row with the same six keys in the table chosen by TJYS. The values are
        /// spliced in as text after SqlText escaping.
        /// </summary>
        private bool HasCLYLZD(string sTJYS, string sJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sYZID)
        {
            string sSQL = "";
            if (sTJYS == "A")
            {
                sSQL = string.Format(@"select 1 from XLXSBJDYZZA where XLXSBJDYZZA_XLXHID = '{0}' and XLXSBJDYZZA_XLGGID = '{1}'
                                            and XLXSBJDYZZA_XLBZID = '{2}' and XLXSBJDYZZA_DYDJID ='{3}'  and XLXSBJDYZZA_JGBID = '{4}' and XLXSBJDYZZA_YZID ='{5}'", SqlText(sXLXHID), SqlText(sXLGGID), SqlText(sXLBZID), SqlText(sDYDJID), SqlText(sJGBID), SqlText(sYZID));
            }
            else if (sTJYS == "1")
            {
                sSQL = string.Format(@"select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_XLXHID = '{0}' and XLXSJGBYZZ1_XLGGID = '{1}'
                                            and XLXSJGBYZZ1_XLBZID = '{2}' and XLXSJGBYZZ1_DYDJID ='{3}'  and XLXSJGBYZZ1_JGBID = '{4}' and XLXSJGBYZZ1_YZID ='{5}'", SqlText(sXLXHID), SqlText(sXLGGID), SqlText(sXLBZID), SqlText(sDYDJID), SqlText(sJGBID), SqlText(sYZID));
            }
           else if (sTJYS == "8")
            {
                sSQL = string.Format(@"select 1 from XLXSJGBYZZ8 where XLXSJGBYZZ8_XLXHID = '{0}' and XLXSJGBYZZ8_XLGGID = '{1}'
                                            and XLXSJGBYZZ8_XLBZID = '{2}' and XLXSJGBYZZ8_DYDJID ='{3}'  and XLXSJGBYZZ8_JGBID = '{4}' and XLXSJGBYZZ8_YZID ='{5}'", SqlText(sXLXHID), SqlText(sXLGGID), SqlText(sXLBZID), SqlText(sDYDJID), SqlText(sJGBID), SqlText(sYZID));
            }

            return CMISproDataBase.ExistsRecord("DBERP", sSQL);
        }
        /// <summary>
        /// 更新系列相应的统计因子完成情况
        /// 再从系列导入明细表
        /// </summary>
        private void UpdateYZZWSZ(string sSQDH,string sJGBID,string sYZID,string sMXBH,string sTJYS)
        {
            // Each branch runs one MERGE. It appends sYZID to XLXSBJYLZDMX_YZZWSZ on every line of
            // the request that has no matching non-zero value for this factor in the table chosen
            // by MXBH and TJYS. The LEFT JOIN leaves YZZ null when nothing matches, and
            // isnull(..,0) = 0 counts that as unset. Grouping by SQDH and XH gives one source row
            // per line. Pairs other than JZJ 4/5 and BJD 4/5/7/E run no statement.
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);

            SQL.Clear();
            if (sMXBH.Equals("JZJ"))
            {
                if (sTJYS.Equals("4"))
                {
                    SQL.Add("merge into XLXSBJYLZDMX tag ");
                    SQL.Add("using ( ");
                    SQL.Add("select XLXSBJYLZDMX_SQDH as SQDH,XLXSBJYLZDMX_XH as XH from XLXSBJYLZDMX left join  ");
                    SQL.Add("(select XLGGB_XLGGID as XLGGID,XLGGB_XXJGID as XXJGID,XLDTJMZHB_DTJM1 as ZXJM,MIN(XLGGB_XH) as minXH ");
                    SQL.Add("from XLGGB left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                    SQL.Add("where 1=1 ");
                    SQL.Add("and XLGGB_XLGGID <>' ' ");
                    // Spec IDs are compared after replacing '*' with '×', so a line stored with
                    // '*' finds the XLGGB spec written with '×'.
                    SQL.Add("group by XLGGB_XLGGID,XLGGB_XXJGID,XLDTJMZHB_DTJM1  ) tmpXLGGB on XLGGID = replace(XLXSBJYLZDMX_XLGGID , '*','×') ");
                    SQL.Add("left join XLXSJGBYZZ4 on  XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ4_XLXHID ");
                    // A blank DYDJID in the factor row matches any voltage, because the CASE then
                    // compares the line's own value with itself.
                    SQL.Add("and case when isnull(XLXSJGBYZZ4_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ4_DYDJID end = XLXSBJYLZDMX_DYDJID ");
                    // A factor row applies when ZXJMXX <= the spec's ZXJM and either ZXJMSX is 0
                    // (no upper limit) or ZXJMSX >= ZXJM. Example: limits 10 and 0 cover any ZXJM
                    // of 10 or more, while 10 and 25 cover 10 through 25. A spec that is not found
                    // counts as ZXJM 0.
                    SQL.Add("and XLXSJGBYZZ4_ZXJMXX<=isnull(tmpXLGGB.ZXJM,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=isnull(tmpXLGGB.ZXJM,0)) or XLXSJGBYZZ4_ZXJMSX=0) ");
                    SQL.Add("and case when isnull(XLXSJGBYZZ4_XXJGID,' ') = ' ' then tmpXLGGB.XXJGID else XLXSJGBYZZ4_XXJGID end = tmpXLGGB.XXJGID ");
                    SQL.Add("and XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID =:pYZID ");
                    SQL.Add("where XLXSBJYLZDMX_SQDH= :pSQDH and isnull(XLXSJGBYZZ4_YZZ,0) = 0 group by XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH ) sor ");
                    SQL.Add("on (XLXSBJYLZDMX_SQDH = SQDH and XLXSBJYLZDMX_XH = XH and XLXSBJYLZDMX_SQDH = :pSQDH) ");
                    // A comma is added unless the field is blank, so ' ' becomes "Y2" and "Y1"
                    // becomes "Y1,Y2". sYZID is spliced in as text after SqlText escaping, while
                    // the other values are bound parameters.
                    SQL.Add("when matched then update set XLXSBJYLZDMX_YZZWSZ  =  rtrim(XLXSBJYLZDMX_YZZWSZ) || case when isnull(XLXSBJYLZDMX_YZZWSZ, ' ') = ' ' then '' else ',' end || '"+SqlText(sYZID.Trim())+"'");

                    SQL.ParamByName("pSQDH").Value = sSQDH;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pYZID").Value = sYZID;
                    Database.ExecSQL(SQL);
                }
                else if (sTJYS.Equals("5"))
                {
                    SQL.Add("merge into XLXSBJYLZDMX tag ");
                    SQL.Add("using ( ");
                    SQL.Add("select XLXSBJYLZDMX_SQDH as SQDH,XLXSBJYLZDMX_XH as XH from XLXSBJYLZDMX left join ");
                    SQL.Add("(select XLGGB_XLGGID as XLGGID,XLGGB_GGZXS as ZXS,XLDTJMZHB_DTJM1 as ZXJM,MIN(XLGGB_XH) as minXH ");
                    SQL.Add("from XLGGB left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                    SQL.Add("where 1=1");
                    SQL.Add("group by XLGGB_XLGGID,XLGGB_GGZXS,XLDTJMZHB_DTJM1  ) tmpXLGGB on XLGGID = REPLACE(XLXSBJYLZDMX_XLGGID , '*','×') ");
                    SQL.Add("left join XLXSJGBYZZ5 on  XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ5_XLXHID ");
                    SQL.Add("and case when isnull(XLXSJGBYZZ5_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ5_DYDJID end = XLXSBJYLZDMX_DYDJID ");
                    SQL.Add("and XLXSJGBYZZ5_ZXJMXX<=isnull(tmpXLGGB.ZXJM,0) and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=isnull(tmpXLGGB.ZXJM,0)) or XLXSJGBYZZ5_ZXJMSX=0) ");
                    // JZJ with TJYS 5 also checks the spec's GGZXS against ZXSXX and ZXSSX, using
                    // the same rule that 0 means no upper limit.
                    SQL.Add("and XLXSJGBYZZ5_ZXSXX<=isnull(tmpXLGGB.ZXS,0) and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=isnull(tmpXLGGB.ZXS,0)) or XLXSJGBYZZ5_ZXSSX=0)");
                    SQL.Add("and XLXSJGBYZZ5_JGBID = :pJGBID and XLXSJGBYZZ5_YZID =:pYZID ");
                    SQL.Add("where XLXSBJYLZDMX_SQDH= :pSQDH and isnull(XLXSJGBYZZ5_YZZ,0) = 0 group by XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH ) sor ");
                    SQL.Add("on (XLXSBJYLZDMX_SQDH = SQDH and XLXSBJYLZDMX_XH = XH and XLXSBJYLZDMX_SQDH = :pSQDH) ");
                    SQL.Add("when matched then update set XLXSBJYLZDMX_YZZWSZ  =  rtrim(XLXSBJYLZDMX_YZZWSZ) || case when isnull(XLXSBJYLZDMX_YZZWSZ, ' ') = ' ' then '' else ',' end || '" + SqlText(sYZID.Trim()) + "'");

                    SQL.ParamByName("pSQDH").Value = sSQDH;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pYZID").Value = sYZID;

                    Database.ExecSQL(SQL);
                }
            }
            else if (sMXBH.Equals("BJD"))
            {
                if (sTJYS.Equals("4"))
                {
                    SQL.Add("merge into XLXSBJYLZDMX tag ");
                    SQL.Add("using ( ");
                    SQL.Add("select XLXSBJYLZDMX_SQDH as SQDH,XLXSBJYLZDMX_XH as XH from XLXSBJYLZDMX left join ");
                    // BJD with TJYS 4 matches on model, table and factor only, with no spec range,
                    // voltage or standard condition.
                    SQL.Add("XLXSBJDYZZ4 on  XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ4_XLXHID ");
                    SQL.Add("and XLXSBJDYZZ4_JGBID = :pJGBID and XLXSBJDYZZ4_YZID =:pYZID ");
                    SQL.Add("where XLXSBJYLZDMX_SQDH= :pSQDH and isnull(XLXSBJDYZZ4_YZZ,0) = 0 group by XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH ) sor ");
                    SQL.Add("on (XLXSBJYLZDMX_SQDH = SQDH and XLXSBJYLZDMX_XH = XH and XLXSBJYLZDMX_SQDH = :pSQDH) ");
                    SQL.Add("when matched then update set XLXSBJYLZDMX_YZZWSZ  =  rtrim(XLXSBJYLZDMX_YZZWSZ) || case when isnull(XLXSBJYLZDMX_YZZWSZ, ' ') = ' ' then '' else ',' end || '" + SqlText(sYZID.Trim()) + "'");
                   
                    SQL.ParamByName("pSQDH").Value = sSQDH;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pYZID").Value = sYZID;

                    Database.ExecSQL(SQL);
                }
                else if (sTJYS.Equals("5"))
                {
                    SQL.Add("merge into XLXSBJYLZDMX tag ");
                    SQL.Add("using ( ");
                    SQL.Add("select XLXSBJYLZDMX_SQDH as SQDH,XLXSBJYLZDMX_XH as XH from XLXSBJYLZDMX left join  ");
                    SQL.Add("(select XLGGB_XLGGID as XLGGID,XLDTJMZHB_DTJM1 as ZXJM,MIN(XLGGB_XH) as minXH ");
                    SQL.Add("from XLGGB left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                    SQL.Add("where 1=1 ");
                    SQL.Add("and XLGGB_XLGGID <>' ' ");
                    SQL.Add("group by XLGGB_XLGGID,XLDTJMZHB_DTJM1  ) tmpXLGGB on XLGGID = replace(XLXSBJYLZDMX_XLGGID , '*','×') ");
                    // BJD with TJYS 5 requires an exact voltage match. A blank XLBZID in the
                    // factor row matches any standard.
                    SQL.Add("left join XLXSBJDYZZ5 on  XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ5_XLXHID AND XLXSBJYLZDMX_DYDJID = XLXSBJDYZZ5_DYDJID ");
                    SQL.Add("and case when isnull(XLXSBJDYZZ5_XLBZID,' ') = ' ' then XLXSBJYLZDMX_XLBZID else XLXSBJDYZZ5_XLBZID end = XLXSBJYLZDMX_XLBZID ");
                    SQL.Add("and XLXSBJDYZZ5_ZXJMXX<=isnull(tmpXLGGB.ZXJM,0) and ((XLXSBJDYZZ5_ZXJMSX<>0 and XLXSBJDYZZ5_ZXJMSX>=isnull(tmpXLGGB.ZXJM,0)) or XLXSBJDYZZ5_ZXJMSX=0) ");
                    SQL.Add("and XLXSBJDYZZ5_JGBID = :pJGBID and XLXSBJDYZZ5_YZID =:pYZID ");
                    SQL.Add("where XLXSBJYLZDMX_SQDH= :pSQDH and isnull(XLXSBJDYZZ5_YZZ,0) = 0 group by XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH ) sor ");
                    SQL.Add("on (XLXSBJYLZDMX_SQDH = SQDH and XLXSBJYLZDMX_XH = XH and XLXSBJYLZDMX_SQDH = :pSQDH) ");
                    SQL.Add("when matched then update set XLXSBJYLZDMX_YZZWSZ  =  rtrim(XLXSBJYLZDMX_YZZWSZ) || case when isnull(XLXSBJYLZDMX_YZZWSZ, ' ') = ' ' then '' else ',' end || '" + SqlText(sYZID.Trim())+"'");
                   
                    SQL.ParamByName("pSQDH").Value = sSQDH;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pYZID").Value = sYZID;
                    Database.ExecSQL(SQL);
                }
                else if (sTJYS.Equals("7"))
                {
                    SQL.Add("merge into XLXSBJYLZDMX tag ");
                    SQL.Add("using ( ");
                    SQL.Add("select XLXSBJYLZDMX_SQDH as SQDH,XLXSBJYLZDMX_XH as XH from XLXSBJYLZDMX left join ");
                    SQL.Add("(select XLGGB_XLGGID as XLGGID,XLGGB_XXJGID as XXJGID,XLDTJMZHB_DTJM1 as ZXJM,MIN(XLGGB_XH) as minXH ");
                    SQL.Add("from XLGGB left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                    SQL.Add("where 1=1 ");
                    SQL.Add("and XLGGB_XLGGID <>' ' ");
                    SQL.Add("group by XLGGB_XLGGID,XLGGB_XXJGID,XLDTJMZHB_DTJM1  ) tmpXLGGB on XLGGID = replace(XLXSBJYLZDMX_XLGGID , '*','×') ");
                    SQL.Add("left join XLXSBJDYZZ7 on  XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ7_XLXHID ");
                    SQL.Add("and case when isnull(XLXSBJDYZZ7_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSBJDYZZ7_DYDJID end = XLXSBJYLZDMX_DYDJID ");
                    SQL.Add("and XLXSBJDYZZ7_ZXJMXX<=isnull(tmpXLGGB.ZXJM,0) and ((XLXSBJDYZZ7_ZXJMSX<>0 and XLXSBJDYZZ7_ZXJMSX>=isnull(tmpXLGGB.ZXJM,0)) or XLXSBJDYZZ7_ZXJMSX=0) ");
                    // BJD with TJYS 7 also treats a blank XXJGID in the factor row as matching the
                    // spec's XXJGID.
                    SQL.Add("and case when isnull(XLXSBJDYZZ7_XXJGID,' ') = ' ' then tmpXLGGB.XXJGID else XLXSBJDYZZ7_XXJGID end = tmpXLGGB.XXJGID ");
                    SQL.Add("and XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_YZID =:pYZID ");
                    SQL.Add("where XLXSBJYLZDMX_SQDH= :pSQDH and isnull(XLXSBJDYZZ7_YZZ,0) = 0 group by XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH ) sor ");
                    SQL.Add("on (XLXSBJYLZDMX_SQDH = SQDH and XLXSBJYLZDMX_XH = XH and XLXSBJYLZDMX_SQDH = :pSQDH) ");
                    SQL.Add("when matched then update set XLXSBJYLZDMX_YZZWSZ  =  rtrim(XLXSBJYLZDMX_YZZWSZ) || case when isnull(XLXSBJYLZDMX_YZZWSZ, ' ') = ' ' then '' else ',' end || '" + SqlText(sYZID.Trim()) + "'");
                   
                    SQL.ParamByName("pSQDH").Value = sSQDH;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pYZID").Value = sYZID;

                    Database.ExecSQL(SQL);
                }
                else if (sTJYS.Equals("E"))
                {
                    SQL.Add("merge into XLXSBJYLZDMX tag ");
                    SQL.Add("using ( ");
                    SQL.Add("select XLXSBJYLZDMX_SQDH as SQDH,XLXSBJYLZDMX_XH as XH from XLXSBJYLZDMX left join ");
                    SQL.Add("(select XLGGB_XLGGID as XLGGID,XLDTJMZHB_DTJM1 as ZXJM,MIN(XLGGB_XH) as minXH ");
                    SQL.Add("from XLGGB left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                    SQL.Add("where 1=1 ");
                    SQL.Add("and XLGGB_XLGGID <>' ' ");
                    SQL.Add("group by XLGGB_XLGGID,XLDTJMZHB_DTJM1  ) tmpXLGGB on XLGGID = replace(XLXSBJYLZDMX_XLGGID , '*','×') ");
                    // BJD with TJYS E uses the ZXJM range and the wildcard voltage, without an
                    // XXJGID condition.
                    SQL.Add("left join XLXSBJDYZZE on  XLXSBJYLZDMX_XLXHID = XLXSBJDYZZE_XLXHID ");
                    SQL.Add("and case when isnull(XLXSBJDYZZE_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSBJDYZZE_DYDJID end = XLXSBJYLZDMX_DYDJID ");
                    SQL.Add("and XLXSBJDYZZE_ZXJMXX<=isnull(tmpXLGGB.ZXJM,0) and ((XLXSBJDYZZE_ZXJMSX<>0 and XLXSBJDYZZE_ZXJMSX>=isnull(tmpXLGGB.ZXJM,0)) or XLXSBJDYZZE_ZXJMSX=0) ");
                    SQL.Add("and XLXSBJDYZZE_JGBID = :pJGBID and XLXSBJDYZZE_YZID =:pYZID ");
                    SQL.Add("where XLXSBJYLZDMX_SQDH= :pSQDH and isnull(XLXSBJDYZZE_YZZ,0) = 0 group by XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH ) sor ");
                    SQL.Add("on (XLXSBJYLZDMX_SQDH = SQDH and XLXSBJYLZDMX_XH = XH and XLXSBJYLZDMX_SQDH = :pSQDH) ");
                    SQL.Add("when matched then update set XLXSBJYLZDMX_YZZWSZ  =  rtrim(XLXSBJYLZDMX_YZZWSZ) || case when isnull(XLXSBJYLZDMX_YZZWSZ, ' ') = ' ' then '' else ',' end || '" + SqlText(sYZID.Trim()) + "'");
                   
                    SQL.ParamByName("pSQDH").Value = sSQDH;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pYZID").Value = sYZID;

                    Database.ExecSQL(SQL);
                }
            }
        }

        #endregion

        #region 事件

        protected void grdXLXSBJYLZDMX_CalculateField(object sender, CalculateFieldEventArgs e)
        {
            // Runs when any of the four product key cells changes. It rebuilds the map from the
            // number in the master data set and returns, through ResultPairs, the revised standard
            // plus each factor's stored value and TJDH for the new keys.
            if (e.EventFieldName.Equals("XLXSBJYLZDMX_XLXHID") || e.EventFieldName.Equals("XLXSBJYLZDMX_XLGGID") || e.EventFieldName.Equals("XLXSBJYLZDMX_XLBZID") || e.EventFieldName.Equals("XLXSBJYLZDMX_DYDJID"))
            {
                this.YZDIC = GetYZDic(e.MasterDataSet["txtSQDH"].Trim());
                string sXLXHID = e.RowData["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                string sXLGGID = e.RowData["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                string sXLBZID = e.RowData["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                // Standard and voltage cells may hold "ID|name" text, so only the part before the
                // first '|' is used as the ID; for example, "S1|N" gives "S1". Model and spec are
                // used as they are.
                string sXLBZLX = e.RowData["XLXSBJYLZDMX_XLBZID"].ToString().Trim().Split('|')[0];
                string sDYDJID = e.RowData["XLXSBJYLZDMX_DYDJID"].ToString().Trim().Split('|')[0];
                // GetReplacementStandardId proposes a revised standard for the four keys. When
                // module 102577006 is active, the proposal is dropped if the current standard is
                // marked DZSC = 'Y' and is not used by any active XLXLB line.
                string sXDXLBZID = XLBJDUtils.GetReplacementStandardId(sXLXHID, sDYDJID, sXLGGID, sXLBZLX);
                //修订导入的标志不判断
                if (DSActiveModule.IsActiveModule(102577006)
                    && !CMISproDataBase.ExistsRecord("DBERP", string.Format(@"SELECT 1 FROM XLBZ WHERE (XLBZ_DZSC <> 'Y' or ( XLBZ_XLBZID in (select distinct XLXLB_XLBZID from XLXLB where isnull(XLXLB_TYBZ,'N') <> 'Y' ))) AND XLBZ_XLBZID='{0}' ", SqlText(sXLBZLX))))
                    sXDXLBZID = "";
                // GetXLBZXX("") returns "", so a dropped proposal clears the revised-standard
                // cell.
                e.ResultPairs.Add("XLXSBJYLZDMX_XDXLBZID", GetXLBZXX(sXDXLBZID));

                // One lookup runs per map entry, so a single key change issues as many queries as
                // there are factors.
                foreach (string sKey in this.YZDIC.Keys)
                {
                    string sTJYS = "";
                    // Keys starting with "BJ" read table A. Otherwise a value ending in "8" reads
                    // table 8, and any other value reads table 1.
                    if (sKey.StartsWith("BJ"))
                        sTJYS = "A";
                    else
                    {
                        if (this.YZDIC[sKey].EndsWith("8"))
                            sTJYS = "8";
                        else
                            sTJYS = "1";
                    }
                    string sJGBID = this.YZDIC[sKey].Split('|')[0];
                    string sYZID = sKey;

                    TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sqlErp = new SqlBuilder(dbErp);
                    sqlErp.Clear();
                    string sSQL = "";
                    if (sTJYS == "A")
                        sSQL = string.Format(@"select XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH from XLXSBJDYZZA where XLXSBJDYZZA_XLXHID = '{0}' and XLXSBJDYZZA_XLGGID = '{1}'
                                            and XLXSBJDYZZA_XLBZID = '{2}' and XLXSBJDYZZA_DYDJID ='{3}'  and XLXSBJDYZZA_JGBID = '{4}' and XLXSBJDYZZA_YZID ='{5}'", SqlText(sXLXHID), SqlText(sXLGGID), SqlText(sXLBZLX), SqlText(sDYDJID), SqlText(sJGBID), SqlText(sYZID));
                    else if (sTJYS == "1")
                        sSQL = string.Format(@"select XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH from XLXSJGBYZZ1 where XLXSJGBYZZ1_XLXHID = '{0}' and XLXSJGBYZZ1_XLGGID = '{1}'
                                            and XLXSJGBYZZ1_XLBZID = '{2}' and XLXSJGBYZZ1_DYDJID ='{3}'  and XLXSJGBYZZ1_JGBID = '{4}' and XLXSJGBYZZ1_YZID ='{5}'", SqlText(sXLXHID), SqlText(sXLGGID), SqlText(sXLBZLX), SqlText(sDYDJID), SqlText(sJGBID), SqlText(sYZID));
                    else if (sTJYS == "8")
                        sSQL = string.Format(@"select XLXSJGBYZZ8_YZZ from XLXSJGBYZZ8 where XLXSJGBYZZ8_XLXHID = '{0}' and XLXSJGBYZZ8_XLGGID = '{1}'
                                            and XLXSJGBYZZ8_XLBZID = '{2}' and XLXSJGBYZZ8_DYDJID ='{3}'  and XLXSJGBYZZ8_JGBID = '{4}' and XLXSJGBYZZ8_YZID ='{5}'", SqlText(sXLXHID), SqlText(sXLGGID), SqlText(sXLBZLX), SqlText(sDYDJID), SqlText(sJGBID), SqlText(sYZID));
                    sqlErp.Add(sSQL);
                    DataSet dsErp = dbErp.OpenDataSet(sqlErp);
                    if (dsErp.Tables[0].Rows.Count > 0)
                    {
                        // Table 8's query returns a single column, so no TJDH result is set for
                        // it. Tables A and 1 return both the value and the TJDH.
                        if (dsErp.Tables[0].Columns.Count > 1)
                            e.ResultPairs.Add(sKey + "_TJDH", dsErp.Tables[0].Rows[0][1].ToString().Trim());
                        e.ResultPairs.Add(sKey, dsErp.Tables[0].Rows[0][0].ToString().Trim());
                    }
                    else//为null时处理
                    {
                        // When no stored value exists, the TJDH is set to a space and the value to
                        // "0". This overwrites whatever the row held before.
                        e.ResultPairs.Add(sKey + "_TJDH", " ");
                        e.ResultPairs.Add(sKey, "0");
                    }
                }
            }

        }

        protected void grdXLXSBJYLZDMX_OnGetDropDownColumnItems(object sender, GetDropDownColumnItemsEventArgs e)
        {
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);

            // 制定人工号下拉列表.

            if (e.EventFieldName.Equals("XLXSBJYLZDMX_ZDRGH"))
            {
                //施工制403等部门下的所有工号，以“|”分隔
                string sORGIDS = "";
                //除了部门下的工号，增加指定工号
                string sGH = "";

                // The configuration of module 100860064 supplies two optional filters:
                // FieldDeptIds, a department list, and AutoAcceptRate, used here as a list of GH
                // values. An empty value leaves that filter off.
                BidFormConfig zdyzdr = XLBJDUtils.GetQuotationConfig(100860064);
                if (!string.IsNullOrEmpty(zdyzdr.FieldDeptIds))
                    sORGIDS = zdyzdr.FieldDeptIds;
                if (!string.IsNullOrEmpty(zdyzdr.AutoAcceptRate))
                    sGH = zdyzdr.AutoAcceptRate;

                SQL.Clear();
                SQL.Add("select RSRYJBXX_GH as ID, rtrim(isnull(RSRYJBXX_PYBM,' '))||'|'||rtrim(ltrim(isnull(RSRYJBXX_RYMC,' ')))||'|'||rtrim(RSRYJBXX_GH) as CODE ");
                SQL.Add("  from RSRYJBXX ");
                SQL.Add("  where 1=1  ");
                // People flagged RSRYJBXX_TYBZ = 'Y' are left out. A null flag counts as not set.
                SQL.Add(" and isnull(RSRYJBXX_TYBZ, 'N') <> 'Y'");
                SQL.Add(" and isnull(RSRYJBXX_USER, 'N') = 'Y'");//只能录入当前启用了 “计算机登录用户”的用户
                //是否限制职工编码
                if (!sORGIDS.Equals(""))
                {
                    // With a department list, the people offered are those in the listed
                    // departments or with no department. The parentheses keep the OR inside the
                    // chain of ANDs.
                    SQL.Add(" and (" + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", sORGIDS));
                    SQL.Add(" or isnull(RSRYJBXX_RZBM, ' ')=' '    )");
                }
                if (!sGH.Equals(""))
                {
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_GH", sGH));
                }
                SQL.Add(" order by isnull(RSRYJBXX_PYBM,' '),RSRYJBXX_GH");
                DataSet Data = Database.OpenDataSet(SQL);

                // The list is cleared first, here and in each branch below. The blank entry is
                // added only when at least one row is found, so an empty result leaves the list
                // with no items at all.
                e.DropDownItems.Clear();
                if (Data.Tables[0].Rows.Count > 0)
                {
                    e.DropDownItems.Add(new ListItem("", ""));
                    for (int i = 0; i < Data.Tables[0].Rows.Count; i++)
                    {
                        e.DropDownItems.Add(new ListItem(Data.Tables[0].Rows[i]["CODE"].ToString().Trim(), Data.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    }
                }
            }

            //型螺标准链接查询
            if (e.EventFieldName.Equals("XLXSBJYLZDMX_XLBZID") || e.EventFieldName.Equals("XLXSBJYLZDMX_BJDXLBZID"))
            {
                SQL.Clear();
                SQL.Add(" select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC  as CODE from XLBZ ");
                // Lines marked DZSC = 'Y' may pick only standards that are also marked DZSC = 'Y'.
                // Other lines see all standards. Both lists are ordered by XLBZ_PX and then ID.
                if (e.RowData["XLXSBJYLZDMX_DZSC"].ToString().Trim().Equals("Y"))
                {
                    SQL.Add(" where 1=1 and isnull(XLBZ_DZSC,'N') = 'Y'  order by XLBZ_PX,XLBZ_XLBZID");
                }
                else
                {
                    SQL.Add(" where 1=1 order by XLBZ_PX,XLBZ_XLBZID");
                }
                DataSet Data2 = Database.OpenDataSet(SQL);

                e.DropDownItems.Clear();
                if (Data2.Tables[0].Rows.Count > 0)
                {
                    e.DropDownItems.Add(new ListItem("", ""));
                    for (int i = 0; i < Data2.Tables[0].Rows.Count; i++)
                    {
                        e.DropDownItems.Add(new ListItem(Data2.Tables[0].Rows[i]["CODE"].ToString().Trim(), Data2.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    }
                }
            }

            //修订线缆标准
            if (e.EventFieldName.Equals("XLXSBJYLZDMX_XDXLBZID")|| e.EventFieldName.Equals("XLXSBJYLZDMX_BJDXDXLBZID"))
            {
                SQL.Clear();
                SQL.Add(" select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC  as CODE from XLBZ ");
              
                // Offers standards that are not marked DZSC = 'Y' or that are used by an active
                // XLXLB line, the same rule CalculateField uses to keep a proposal. Item text is
                // "ID|name" and the value is the ID.
                SQL.Add(" where XLBZ_DZSC <> 'Y' or ( XLBZ_XLBZID in (select distinct XLXLB_XLBZID from XLXLB where isnull(XLXLB_TYBZ,'N') <> 'Y' )) order by XLBZ_PX,XLBZ_XLBZID");
                DataSet Data2 = Database.OpenDataSet(SQL);

                e.DropDownItems.Clear();
                if (Data2.Tables[0].Rows.Count > 0)
                {
                    e.DropDownItems.Add(new ListItem("", ""));
                    for (int i = 0; i < Data2.Tables[0].Rows.Count; i++)
                    {
                        e.DropDownItems.Add(new ListItem(Data2.Tables[0].Rows[i]["ID"].ToString().Trim()+"|"+Data2.Tables[0].Rows[i]["CODE"].ToString().Trim()
                          ,Data2.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    }
                }
            }

            //电压等级
            if (e.EventFieldName.Equals("XLXSBJYLZDMX_DYDJID"))
            {
                SQL.Clear();
                // Offers active voltage grades ordered by XLDYDJB_XH. Text and value are both the
                // ID.
                SQL.Add(" select distinct XLDYDJB_DYDJID as ID,XLDYDJB_XH from XLDYDJB  ");
                SQL.Add(" where isnull(XLDYDJB_TYBZ,' ')<>'Y' order by XLDYDJB_XH ");
                DataSet Data3 = Database.OpenDataSet(SQL);

                e.DropDownItems.Clear();
                if (Data3.Tables[0].Rows.Count > 0)
                {
                    e.DropDownItems.Add(new ListItem("", ""));
                    for (int i = 0; i < Data3.Tables[0].Rows.Count; i++)
                    {
                        e.DropDownItems.Add(new ListItem(Data3.Tables[0].Rows[i]["ID"].ToString().Trim(), Data3.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    }
                }
            }
        }

        #endregion

        #region 按钮处理

        protected void grdXLXSBJYLZDMX_OnAjaxGridCellDoubleClick(object sender, AjaxGridCellDoubleClickEventArgs e)
        {
            // Double-clicking the model or spec cell fills each empty product key from the quote's
            // values in the BJD columns. Keys that already have a value are left as they are.
            if (e.EventFieldName.ToString().Trim().Equals("XLXSBJYLZDMX_XLXHID"))
            {
                string sBJDXLXHID = e.RowData["XLXSBJYLZDMX_BJDXLXHID"].ToString().Trim();
                string sBJDXLGGID = e.RowData["XLXSBJYLZDMX_BJDXLGGID"].ToString().Trim();
                string sBJDXLBZID = e.RowData["XLXSBJYLZDMX_BJDXLBZID"].ToString().Trim();
                string sBJDDYDJID = e.RowData["XLXSBJYLZDMX_BJDDYDJID"].ToString().Trim();
                string sXLXHID = e.RowData["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                string sXLGGID = e.RowData["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                string sXLBZID = e.RowData["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                string sDYDJID = e.RowData["XLXSBJYLZDMX_DYDJID"].ToString().Trim();

                // The clicked cell is tested through EventFieldValue. The other keys are tested
                // through the row data.
                if (e.EventFieldValue.Equals(""))
                {
                    e.ResultPairs.Add("XLXSBJYLZDMX_XLXHID", sBJDXLXHID);
                }
                if (sXLGGID.Equals(""))
                {
                    e.ResultPairs.Add("XLXSBJYLZDMX_XLGGID", sBJDXLGGID);
                }
                if (sXLBZID.Equals(""))
                {
                    e.ResultPairs.Add("XLXSBJYLZDMX_XLBZID", sBJDXLBZID);
                    // String.Split always returns at least one element, so this keeps the part
                    // before the first '|'; for example, "S1|N" becomes "S1".
                    if (sBJDXLBZID.Split('|').Length > 0)
                    {
                        sBJDXLBZID = sBJDXLBZID.Split('|')[0].Trim();
                    }
                    // The revised standard is proposed from the keys as they will be after
                    // filling: each empty key falls back to the quote's value.
                    string sTempXLXHID = sXLXHID.Equals("") ? sBJDXLXHID : sXLXHID;
                    string sTempXLGGID = sXLGGID.Equals("") ? sBJDXLGGID : sXLGGID;
                    string sTempDYDJID = sDYDJID.Equals("") ? sBJDDYDJID : sDYDJID;
                    string sXDXLBZID = XLBJDUtils.GetReplacementStandardId(sTempXLXHID, sTempDYDJID, sTempXLGGID, sBJDXLBZID);
                    //修订导入的标志不判断
                    if (DSActiveModule.IsActiveModule(102577006)
                        && !CMISproDataBase.ExistsRecord("DBERP", string.Format(@"SELECT 1 FROM XLBZ WHERE (XLBZ_DZSC <> 'Y' or ( XLBZ_XLBZID in (select distinct XLXLB_XLBZID from XLXLB where isnull(XLXLB_TYBZ,'N') <> 'Y' ))) AND XLBZ_XLBZID='{0}' ", SqlText(sXLBZID))))
                        sXDXLBZID = "";
                    e.ResultPairs.Add("XLXSBJYLZDMX_XDXLBZID", GetXLBZXX(sXDXLBZID));
                }
                // A voltage of "|" counts as empty, the same as "".
                if (sDYDJID.Equals("")||sDYDJID.Equals("|"))
                {
                    e.ResultPairs.Add("XLXSBJYLZDMX_DYDJID", sBJDDYDJID);
                }
            }
            else if (e.EventFieldName.ToString().Trim().Equals("XLXSBJYLZDMX_XLGGID"))
            {
                // Same filling as the model branch, with the spec as the clicked cell and the
                // model read from the row data.
                string sBJDXLXHID = e.RowData["XLXSBJYLZDMX_BJDXLXHID"].ToString().Trim();
                string sBJDXLGGID = e.RowData["XLXSBJYLZDMX_BJDXLGGID"].ToString().Trim();
                string sBJDXLBZID = e.RowData["XLXSBJYLZDMX_BJDXLBZID"].ToString().Trim();
                string sBJDDYDJID = e.RowData["XLXSBJYLZDMX_BJDDYDJID"].ToString().Trim();
                string sXLXHID = e.RowData["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                string sXLGGID = e.RowData["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                string sXLBZID = e.RowData["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                string sDYDJID = e.RowData["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                if (sXLXHID.Equals(""))
                {
                    e.ResultPairs.Add("XLXSBJYLZDMX_XLXHID", sBJDXLXHID);
                }
                if (e.EventFieldValue.Equals(""))
                {
                    e.ResultPairs.Add("XLXSBJYLZDMX_XLGGID", sBJDXLGGID);
                }
                if (sXLBZID.Equals(""))
                {
                    e.ResultPairs.Add("XLXSBJYLZDMX_XLBZID", sBJDXLBZID);
                    if (sBJDXLBZID.Split('|').Length > 0)
                    {
                        sBJDXLBZID = sBJDXLBZID.Split('|')[0].Trim();
                    }
                    string sTempXLXHID = sXLXHID.Equals("") ? sBJDXLXHID : sXLXHID;
                    string sTempXLGGID = sXLGGID.Equals("") ? sBJDXLGGID : sXLGGID;
                    string sTempDYDJID = sDYDJID.Equals("") ? sBJDDYDJID : sDYDJID;
                    string sXDXLBZID = XLBJDUtils.GetReplacementStandardId(sTempXLXHID, sTempDYDJID, sTempXLGGID, sBJDXLBZID);
                    //修订导入的标志不判断
                    if (DSActiveModule.IsActiveModule(102577006)
                        && !CMISproDataBase.ExistsRecord("DBERP", string.Format(@"SELECT 1 FROM XLBZ WHERE (XLBZ_DZSC <> 'Y' or ( XLBZ_XLBZID in (select distinct XLXLB_XLBZID from XLXLB where isnull(XLXLB_TYBZ,'N') <> 'Y' ))) AND XLBZ_XLBZID='{0}' ", SqlText(sXLBZID))))
                        sXDXLBZID = "";
                    e.ResultPairs.Add("XLXSBJYLZDMX_XDXLBZID", GetXLBZXX(sXDXLBZID));
                }
                if (sDYDJID.Equals("") || sDYDJID.Equals("|"))
                {
                    e.ResultPairs.Add("XLXSBJYLZDMX_DYDJID", sBJDDYDJID);
                }
            }
        }

        /// <summary>
        /// 链接报价单
        /// </summary>
        protected void lblBJDID_Click(object sender, EventArgs e)
        {
            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlErp = new SqlBuilder(dbErp);

            sqlErp.Clear();
            // Looks up the quote named in txtBJDID together with its workflow data. A missing
            // quote only shows a message.
            sqlErp.Add("select XLXSBJD_BJDID, XLXSBJD_WFID, XLXSBJD_WFINST, XLXSBJD_WPID, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER, XLXSBJD_ACTNAME ");
            sqlErp.Add("   from XLXSBJD ");
            sqlErp.Add("   where 1=1 and XLXSBJD_BJDID=:pXLXSBJD_BJDID ");
            sqlErp.ParamByName("pXLXSBJD_BJDID").Value = txtBJDID.Text.Trim();
            DataSet dsErp = dbErp.OpenDataSet(sqlErp);
            if (dsErp.Tables[0].Rows.Count > 0)
            {
                TPageParams pageParams = new TPageParams();
                pageParams.CallAction = TPageCallAction.TAB;
                pageParams.AddString("XLXSBJD_BJDID", dsErp.Tables[0].Rows[0]["XLXSBJD_BJDID"].ToString().Trim());
                pageParams.AddString("WFID", dsErp.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim());
                pageParams.AddString("WFINST", dsErp.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim());

                // A separate workflow object reads the quote's workflow to find the module of its
                // current step. The page's own _CurWorkFlow is left untouched.
                TWorkflow localWorkFlow = new TWorkflow(CurSession, new System.Web.Caching.Cache());
                //获取单据信息，流程当前环节已办理人工号
                localWorkFlow.WFInfo(dsErp.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim(), CMISproConvert.StrToFloat(dsErp.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim()), CurSession.UserId);
                int iWPNMDID = (int)localWorkFlow.WPNMDID;
                int imdid = MacInfoUtils.GetBaseMdId(iWPNMDID);
                // If the step module's base module is 100860061, XSYBJSQInfo.aspx opens; otherwise
                // XLBJDInfo.aspx opens. The URL is chosen before a zero module is replaced with
                // 100860000, so that replacement affects only the module passed to
                // OpenModuleDialog.
                if (imdid == 100860061)
                    pageParams.UrlPath = "XSYBJSQInfo.aspx";
                else
                    pageParams.UrlPath = "XLBJDInfo.aspx";
                if (iWPNMDID == 0) iWPNMDID = 100860000;
                OpenModuleDialog(iWPNMDID, pageParams); //打开页面
            }
            else
            {
                ShowMessage("无对应的报价单记录！");
            }
        }

        /// <summary>
        /// 带出到线缆标准
        /// </summary>
        protected void btnDZBZ_Click(object sender, EventArgs e)
        {
            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlErp = new SqlBuilder(dbErp);
            sqlErp.Clear();
            // The dialog opens only when at least one standard is marked XLBZ_DZSC = 'Y'.
            // Otherwise a message names the standard-type module where the mark is set.
            sqlErp.Add("  select XLBZ_XLBZID from XLBZ where XLBZ_DZSC ='Y'    ");

            DataSet dsErp = dbErp.OpenDataSet(sqlErp);
            if (dsErp.Tables[0].Rows.Count > 0)
            {
                TPageParams pageParams = new TPageParams();
                pageParams.CallAction = TPageCallAction.Add;

                pageParams.UrlPath = "../Components/N_XLJC/XLDZBZInfo.aspx";

                OpenFuncModuleDialog(101421011, pageParams); //打开页面
            }
            else
            {
                ShowMessage("请至“101421003|线缆标准类型”模块勾选能用于定制生产的标准类型！");
            }
        }

        /// <summary>
        /// 统计因子值数量
        /// </summary>
        protected void btnYZZQSTJ_Click(object sender, EventArgs e)
        {
            string sJGBID = "";
            string sJGCIDS = "";
            string sBJFLID = "";

            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlErp = new SqlBuilder(dbErp);

            //初始化系列中标识统计因子完成情况的字段
            sqlErp.Clear();
            // Every line's unset list is first reset to a single space, which UpdateYZZWSZ treats
            // as blank, so the count starts from nothing.
            sqlErp.Add("UPDATE XLXSBJYLZDMX SET XLXSBJYLZDMX_YZZWSZ=' ' WHERE XLXSBJYLZDMX_SQDH=:pSQDH ");
            sqlErp.ParamByName("pSQDH").Value = txtSQDH.Text.Trim();
            dbErp.ExecSQL(sqlErp);

            sqlErp.Clear();
            sqlErp.Add(" select XLXSJGB_JGBID,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSBJD_BJFLID from XLXSBJYLZD ");
            sqlErp.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID ");
            sqlErp.Add(" left join XLXSJGB on XLXSJGB_JGBID = XLXSBJD_JGBID ");
            sqlErp.Add(" where XLXSBJYLZD_SQDH = :pSQDH ");
            sqlErp.ParamByName("pSQDH").Value = txtSQDH.Text.Trim();
            DataSet dsErp = dbErp.OpenDataSet(sqlErp);
            // Only the first row is used. When the request is not found, the factor query runs
            // with empty table and category values.
            if (dsErp.Tables[0].Rows.Count > 0)
            {
                sJGBID = dsErp.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
                sJGCIDS = dsErp.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                sBJFLID = dsErp.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
            }

            //更新系列相应的统计因子完成情况
            //再从系列导入明细表
            sqlErp.Clear();
            sqlErp.Add(@"select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JGBID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS,XLXSTZYZ_MXBH from XLXSTZYZ
                        where (
                              exists( select 1 from XLXSBJFLYZ 
                                                where  XLXSTZYZ_YZID=XLXSBJFLYZ_YZID and XLXSBJFLYZ_BJFLID=:pBJFLID
                                        )
                              or exists( select 1 from XLXSJGBYZ 
                                                where XLXSTZYZ_YZID=XLXSJGBYZ_YZID ");
            if (sJGCIDS.Equals(""))
            {
                sqlErp.Add("   and XLXSJGBYZ_JGBID=:pJGBID ");
                sqlErp.ParamByName("pJGBID").Value = sJGBID;
            }
            else
            {
                sqlErp.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZ_JGBID", sJGCIDS));
            }
            // Only the factor kinds UpdateYZZWSZ handles are selected: TJYS 4, 5, 7 and E under
            // BJD, and 4 and 5 under JZJ.
            sqlErp.Add(@"       )
                          ) 
                          and(
                                (XLXSTZYZ_TJYS in ('4','5','7','E') and XLXSTZYZ_MXBH='BJD')
                                or (XLXSTZYZ_TJYS in ('4','5') and XLXSTZYZ_MXBH='JZJ')
                              )
                        order by XLXSTZYZ_MXBH,XLXSTZYZ_JGBID,XLXSTZYZ_YZID");
            sqlErp.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet dsErp1 = dbErp.OpenDataSet(sqlErp);
            if (dsErp1.Tables[0].Rows.Count > 0)
            {
                //清空菜单
                this.btnTJYZ.Nodes.Clear();
                for (int i = 0; i < dsErp1.Tables[0].Rows.Count; i++)
                {
                    string sYZID = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    string sJGBIDA = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_JGBID"].ToString().Trim();
                    string sMXBH = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_MXBH"].ToString().Trim();
                    string sTJYS = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim();

                    // One MERGE runs per factor. After all of them run, each line's list names
                    // every applicable factor that has no non-zero value.
                    UpdateYZZWSZ(txtSQDH.Text.Trim(), sJGBIDA, sYZID, sMXBH, sTJYS);
                }
            }
            ShowMessage("因子值未设置情况统计完成！");
            // The form is reloaded and redrawn to show the new lists. The factor menu emptied
            // above is rebuilt by btnTJYZ_DropDown.
            LoadRecord();
            RefreshForm();
            SetControlState();
            SetComboxItems();
            FormAreaUpdate();
        }

        /// <summary>
        /// 价格维护
        /// </summary>
        protected void btnJGWH_Click(object sender, EventArgs e)
        {
            // A line must be selected. Everything after this works on the stored copy of that
            // line, so unsaved grid edits are not seen.
            if (grdXLXSBJYLZDMX.SelectedIndex < 0)
            {
                ShowMessage("请选择明细记录！");
                return;
            }
            #region  判断
            string sJGBID = "";
            string sJGCIDS = "";
            string sBJLY = "";

            string sXLXHID = "";
            string sXLGGID = "";
            string sXLBZID = "";
            string sDYDJID = "";

            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlErp = new SqlBuilder(dbErp);
            sqlErp.Clear();
            sqlErp.Add(" select XLXSJGB_JGBID,XLXSJGB_JGCIDS,XLXSJGB_BJLY from XLXSBJYLZD ");
            sqlErp.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID ");
            sqlErp.Add(" left join XLXSJGB on XLXSJGB_JGBID = XLXSBJD_JGBID ");
            sqlErp.Add(" where XLXSBJYLZD_SQDH = :pSQDH ");
            // Only a quote price table with MXBH 'JGB' is read. Otherwise the three values stay
            // "".
            sqlErp.Add(" and XLXSJGB_MXBH = 'JGB' ");
            sqlErp.ParamByName("pSQDH").Value = txtSQDH.Text.Trim();
            DataSet dsErp = dbErp.OpenDataSet(sqlErp);
            if (dsErp.Tables[0].Rows.Count > 0)
            {
                sJGBID = dsErp.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
                sJGCIDS = dsErp.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                sBJLY = dsErp.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
            }

            sqlErp.Clear();
            sqlErp.Add("select XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID  ");
            sqlErp.Add("from XLXSBJYLZDMX ");
            sqlErp.Add("where 1=1  ");
            sqlErp.Add("and XLXSBJYLZDMX_SQDH = :pSQDH ");
            sqlErp.Add("and XLXSBJYLZDMX_XH = :pXH ");
            sqlErp.ParamByName("pSQDH").Value = txtSQDH.Text.Trim();
            sqlErp.ParamByName("pXH").Value = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XH", grdXLXSBJYLZDMX.SelectedIndex);
            DataSet dsErp1 = dbErp.OpenDataSet(sqlErp);
            if (dsErp1.Tables[0].Rows.Count > 0)
            {
                sXLXHID = dsErp1.Tables[0].Rows[0]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                sXLGGID = dsErp1.Tables[0].Rows[0]["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                sXLBZID = dsErp1.Tables[0].Rows[0]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                sDYDJID = dsErp1.Tables[0].Rows[0]["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                // If the stored line is missing any key, the click ends without a message.
                if (sXLXHID.Equals("") || sXLGGID.Equals("") || sXLBZID.Equals("") || sDYDJID.Equals(""))
                {
                    return;
                }
                // 根据基价表ID和明细序号打开小精的“材料清单型号因子网格样式”
                sqlErp.Clear();
                sqlErp.Add("select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGB_MXBH,XLXSCPML_CPMLLX,XLXSJGB_TJYS,XLXSJGB_BJLY,XLXSJGB_JJLY from XLXSJGBMX ");
                sqlErp.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSJGBMX_JGBID");
                sqlErp.Add(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID");
                sqlErp.Add(" where 1=1");
                // Searches the detail of each table in JGCIDS, or of the quote's own table when
                // the list is empty. The first match by table and XH is used.
                if (!sJGCIDS.Equals(""))
                    sqlErp.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS));
                else
                    sqlErp.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                sqlErp.Add("   and XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and XLXSJGBMX_DYDJID=:pDYDJID");
                sqlErp.Add(" order by XLXSJGBMX_JGBID,XLXSJGBMX_XH");
                sqlErp.ParamByName("pXLXHID").Value = sXLXHID;
                sqlErp.ParamByName("pXLGGID").Value = sXLGGID;
                sqlErp.ParamByName("pXLBZID").Value = sXLBZID;
                sqlErp.ParamByName("pDYDJID").Value = sDYDJID;
                DataSet dsErp2 = dbErp.OpenDataSet(sqlErp);
                // When the product is found, the existing detail opens as a tab, with btnReLoad as
                // the callback so the dialog can move on to another line.
                if (dsErp2.Tables[0].Rows.Count > 0)//存在于基价表中
                {
                    TPageParams pageParams = new TPageParams();
                    pageParams.CallAction = TPageCallAction.TAB;
                    pageParams.UrlPath = "XLJGB_JGBMXInfo.aspx";
                    pageParams.AddString("MXBH", dsErp2.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim());
                    pageParams.AddString("XLXSJGBMX_JGBID", dsErp2.Tables[0].Rows[0]["XLXSJGBMX_JGBID"].ToString().Trim());
                    pageParams.AddString("XLXSJGBMX_XH", dsErp2.Tables[0].Rows[0]["XLXSJGBMX_XH"].ToString().Trim());
                    pageParams.AddString("CPMLLX", dsErp2.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim());
                    pageParams.AddString("TJYS", dsErp2.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim());
                    pageParams.AddString("BJLY", dsErp2.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim());
                    pageParams.AddString("JJLY", dsErp2.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim());
                    pageParams.AddString("FromXLXSBJYLZDMX", "FromXLXSBJYLZDMX");
                    pageParams.AddString("XLXSBJYLZDMX_XLXHID", sXLXHID);
                    pageParams.AddString("XLXSBJYLZDMX_XLGGID", sXLGGID);
                    pageParams.AddString("XLXSBJYLZDMX_XLBZID", sXLBZID);
                    pageParams.AddString("XLXSBJYLZDMX_DYDJID", sDYDJID);
                    pageParams.AddString("txtTypeClientID", this.txtType.ClientID);
                    
                    string sBord = "";
                    if (grdXLXSBJYLZDMX.SelectedIndex == 0)
                    {
                        sBord += "PB";
                    }
                    if (grdXLXSBJYLZDMX.SelectedIndex == grdXLXSBJYLZDMX.RowCount - 1)
                    {
                        sBord += "NB";
                    }
                    pageParams.AddString("Bord", sBord);
                    
                    OpenFuncModuleDialog(100860001, pageParams, btnReLoad.ClientID);
                }
                else//不存在于基价表中
                {
                    // When the product is not found and BJLY is not "C", a new detail opens for
                    // the quote's own table. With "C", the tables in JGCIDS whose JJLY is 'A' are
                    // candidates: one candidate opens directly, several open
                    // CLYLZDSQ_SelJGBInfo.aspx for a choice, and none shows a message.
                    if (!sBJLY.Equals("C"))
                    {
                        sqlErp.Clear();
                        sqlErp.Add("select XLXSJGB_MXBH,XLXSCPML_CPMLLX,XLXSJGB_TJYS,XLXSJGB_BJLY,XLXSJGB_JJLY from XLXSJGB ");
                        sqlErp.Add(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID");
                        sqlErp.Add(" where XLXSJGB_JGBID=:pJGBID");
                        sqlErp.ParamByName("pJGBID").Value = sJGBID;
                        DataSet dsErp3 = dbErp.OpenDataSet(sqlErp);
                        if (dsErp3.Tables[0].Rows.Count > 0)
                        {
                            OpenInsJGBMX(dsErp3.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim(), sJGBID, dsErp3.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim(),
                            dsErp3.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim(), dsErp3.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim(), dsErp3.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim(),
                            sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                        }
                    }
                    else
                    {
                        sqlErp.Clear();
                        sqlErp.Add("select XLXSJGB_JGBID,XLXSJGB_CPMLID,XLXSJGB_MXBH,XLXSCPML_CPMLLX,XLXSJGB_TJYS,XLXSJGB_BJLY,XLXSJGB_JJLY ");
                        sqlErp.Add("  from XLXSJGB ");
                        sqlErp.Add(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID");
                        sqlErp.Add(" where " + CMISproDataBase.GetWhereEqual("XLXSJGB_JGBID", sJGCIDS));
                        sqlErp.Add(" and XLXSJGB_JJLY='A'");
                        sqlErp.Add(" order by XLXSJGB_JGBID");
                        DataSet dsErp4 = dbErp.OpenDataSet(sqlErp);
                        if (dsErp4.Tables[0].Rows.Count > 0)
                        {
                            if (dsErp4.Tables[0].Rows.Count == 1)
                            {
                                OpenInsJGBMX(dsErp4.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim(), dsErp4.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim(), dsErp4.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim(),
                                dsErp4.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim(), dsErp4.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim(), dsErp4.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim(),
                                sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                            }
                            else
                            {
                                string sTempJGBIDS = "";
                                for (int i = 0; i < dsErp4.Tables[0].Rows.Count; i++)
                                {
                                    sTempJGBIDS += dsErp4.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim() + ",";
                                }
                                // Candidate IDs are joined with commas and the trailing comma is
                                // removed, giving for example "J1,J2".
                                sTempJGBIDS = sTempJGBIDS.TrimEnd(',');
                                TPageParams pageParams = new TPageParams();
                                pageParams.UrlPath = "CLYLZDSQ_SelJGBInfo.aspx";
                                pageParams.AddString("JGCIDS_A", sTempJGBIDS);
                                pageParams.AddString("JGCID_AClientID", txtJGCID_A.ClientID);
                                // The dialog writes the chosen ID into txtJGCID_A and clicks
                                // btnCallbackSelJGB, which continues in btnCallbackSelJGB_Click.
                                OpenDialogClickBtn(pageParams, btnCallbackSelJGB.ClientID);
                            }
                        }
                        else
                        {
                            ShowMessage("系统未找到材料用量计算类型的基价价格表，请检查当前报价价格表是否还未引用此类型的基价价格表！");
                        }
                    }
                }
            } 
            #endregion
        }

        /// <summary>
        /// 材料用量
        /// </summary>
        protected void btnCLYL_Click(object sender, EventArgs e)
        {
            // Opens the material usage list for the quote in txtBJDID as a tab, passing SYSW =
            // "Y".
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CLYLList.aspx";
            pageParams.CallAction = TPageCallAction.TAB;
            pageParams.AddString("XLXSBJDID", txtBJDID.Text.Trim());
            pageParams.AddString("SYSW", "Y");
            OpenFuncModuleDialog(100860014, pageParams);
        }

        /// <summary>
        /// 返回带出的基价列表
        /// </summary>
        protected void btnCallbackSelJGB_Click(object sender, EventArgs e)
        {
            // Does nothing when no table was chosen. Otherwise it reads the selected line's keys
            // again and opens a new detail for the chosen table. Unlike btnJGWH_Click, it does not
            // stop when a key is empty.
            if (txtJGCID_A.Value.Trim().Equals(""))
                return;

            string sXLXHID = "";
            string sXLGGID = "";
            string sXLBZID = "";
            string sDYDJID = "";

            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlErp = new SqlBuilder(dbErp);
            sqlErp.Clear();
            sqlErp.Add("select XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID  ");
            sqlErp.Add("from XLXSBJYLZDMX ");
            sqlErp.Add("where 1=1  ");
            sqlErp.Add("and XLXSBJYLZDMX_SQDH = :pSQDH ");
            sqlErp.Add("and XLXSBJYLZDMX_XH = :pXH ");
            sqlErp.ParamByName("pSQDH").Value = txtSQDH.Text.Trim();
            sqlErp.ParamByName("pXH").Value = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XH", grdXLXSBJYLZDMX.SelectedIndex);
            DataSet dsErp1 = dbErp.OpenDataSet(sqlErp);
            if (dsErp1.Tables[0].Rows.Count > 0)
            {
                sXLXHID = dsErp1.Tables[0].Rows[0]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                sXLGGID = dsErp1.Tables[0].Rows[0]["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                sXLBZID = dsErp1.Tables[0].Rows[0]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                sDYDJID = dsErp1.Tables[0].Rows[0]["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                // 根据基价表ID和明细序号打开小精的“材料清单型号因子网格样式”
                sqlErp.Clear();
                sqlErp.Add("select XLXSJGB_MXBH,XLXSCPML_CPMLLX,XLXSJGB_TJYS,XLXSJGB_BJLY,XLXSJGB_JJLY from XLXSJGB ");
                sqlErp.Add(" left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID");
                sqlErp.Add(" where XLXSJGB_JGBID=:pJGBID");
                sqlErp.ParamByName("pJGBID").Value = txtJGCID_A.Value.Trim();
                DataSet dsErp = dbErp.OpenDataSet(sqlErp);
                if (dsErp.Tables[0].Rows.Count > 0)
                {
                    OpenInsJGBMX(dsErp.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim(), txtJGCID_A.Value.Trim(), dsErp.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim(),
                       dsErp.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim(), dsErp.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim(), dsErp.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim(),
                       sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                }
            }
        }

        /// <summary>
        /// 加载统计因子菜单
        /// </summary>
        protected void btnTJYZ_DropDown(object sender, EventArgs e)
        {
            string sJGBID = "";
            string sJGCIDS = "";
            string sBJFLID = "";

            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlErp = new SqlBuilder(dbErp);
            sqlErp.Clear();
            sqlErp.Add(" select XLXSJGB_JGBID,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSBJD_BJFLID from XLXSBJYLZD ");
            sqlErp.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID ");
            sqlErp.Add(" left join XLXSJGB on XLXSJGB_JGBID = XLXSBJD_JGBID ");
            sqlErp.Add(" where XLXSBJYLZD_SQDH = :pSQDH ");
            sqlErp.ParamByName("pSQDH").Value = txtSQDH.Text.Trim();
            DataSet dsErp = dbErp.OpenDataSet(sqlErp);
            if (dsErp.Tables[0].Rows.Count > 0)
            {
                sJGBID = dsErp.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
                sJGCIDS = dsErp.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                sBJFLID = dsErp.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
            }

            sqlErp.Clear();
            sqlErp.Add(@"select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JGBID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS,XLXSTZYZ_MXBH from XLXSTZYZ
                        where (
                              exists( select 1 from XLXSBJFLYZ 
                                                where  XLXSTZYZ_YZID=XLXSBJFLYZ_YZID and XLXSBJFLYZ_BJFLID=:pBJFLID
                                        )
                              or exists( select 1 from XLXSJGBYZ 
                                                where XLXSTZYZ_YZID=XLXSJGBYZ_YZID ");
            if (sJGCIDS.Equals(""))
            {
                sqlErp.Add("   and XLXSJGBYZ_JGBID=:pJGBID ");
                sqlErp.ParamByName("pJGBID").Value = sJGBID;
            }
            else
            {
                sqlErp.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZ_JGBID", sJGCIDS));
            }
            // The menu covers every factor kind that has an entry page in btnTJYZ_MenuItemClick:
            // BJD 4, 5, 7, A and E, and JZJ 1, 4, 5 and 8.
            sqlErp.Add(@"       )
                          ) 
                          and(
                                (XLXSTZYZ_TJYS in ('4','5','7','A','E') and XLXSTZYZ_MXBH='BJD')
                                or (XLXSTZYZ_TJYS in ('1','4','5','8') and XLXSTZYZ_MXBH='JZJ')
                              )
                        order by XLXSTZYZ_MXBH,XLXSTZYZ_JGBID,XLXSTZYZ_YZID");
            sqlErp.ParamByName("pBJFLID").Value = sBJFLID;
            string sJGBIDOLD = "";
            string sMXBHOLD = "";

            string sCommandArgument = "";
            string sCommandName = "";
            DataSet dsErp1 = dbErp.OpenDataSet(sqlErp);
            if (dsErp1.Tables[0].Rows.Count > 0)
            {
                //清空菜单
                this.btnTJYZ.Nodes.Clear();
                for (int i = 0; i < dsErp1.Tables[0].Rows.Count; i++)
                {
                    string sYZID = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    string sYZMC = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                    string sTJYS = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim();
                    string sJGBIDA = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_JGBID"].ToString().Trim();
                    string sMXBH = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_MXBH"].ToString().Trim();
                    string sJJFS = dsErp1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();

                    // Consecutive rows with the same MXBH and price table merge into one menu
                    // item; because the rows arrive sorted, each group is contiguous. The argument
                    // is "MXBH,JGBID,TJYS|Y1,Y2…" using the first row's TJYS, and the text joins
                    // the names with "、". Example: rows (BJD,J1,4,Y1,A) and (BJD,J1,4,Y2,B) give
                    // "BJD,J1,4|Y1,Y2" and "A、B".
                    if (i == 0)
                    {
                        sCommandArgument = sMXBH + "," + sJGBIDA + "," + sTJYS + "|" + sYZID;
                        sCommandName = sYZMC;
                        sMXBHOLD = sMXBH;
                        sJGBIDOLD = sJGBIDA;
                    }
                    else
                    {
                        if (sJGBIDOLD.Equals(sJGBIDA) && sMXBHOLD.Equals(sMXBH))
                        {
                            sCommandName += "、" + sYZMC;
                            sCommandArgument += "," + sYZID;
                        }
                        else
                        {
                            this.btnTJYZ.Nodes.Add(new gtTreeNode(sCommandArgument, sCommandName));
                            //计算第2个值
                            sCommandArgument = sMXBH + "," + sJGBIDA + "," + sTJYS + "|" + sYZID;
                            sCommandName = sYZMC;
                            sMXBHOLD = sMXBH;
                            sJGBIDOLD = sJGBIDA;
                        }
                    }
                    
                }
                // The last group is added after the loop, and MenuAreaUpdate redraws the menu.
                // When the query returns no rows, the existing items stay.
                this.btnTJYZ.Nodes.Add(new gtTreeNode(sCommandArgument, sCommandName));

                MenuAreaUpdate();
            }
        }

        /// <summary>
        /// 打开统计因子 --》 录入因子值  --》
        /// </summary>
        protected void btnTJYZ_MenuItemClick(object sender, string sValue)
        {
            // Parses the argument built in btnTJYZ_DropDown. After '|' come the factor IDs, passed
            // on as one TJYZID string even when there are several. Before it come MXBH, JGBID and
            // TJYS. Example: "BJD,J1,4|Y1,Y2" gives MXBH BJD, table J1, TJYS 4 and TJYZID "Y1,Y2".
            string sYZID = sValue.Split('|')[1];
            string sJGBID = sValue.Split('|')[0].Split(',')[1];
            string sMXBH = sValue.Split('|')[0].Split(',')[0];
            string sTJYS = sValue.Split('|')[0].Split(',')[2];

            string sSQDH = this.txtSQDH.Text.Trim();
            TPageParams pageParams = new TPageParams();
            // MXBH and TJYS choose the entry page and its module. Every page receives the table,
            // the factor IDs and the request number, with btnRefresh as callback. A pair with no
            // matching case opens nothing.
            if (sMXBH == "BJD")
            {
                switch (sTJYS)
                {
                    case "4":
                        pageParams.UrlPath = "TZYZBJ4List.aspx";
                        pageParams.AddString("JGBID", sJGBID);
                        pageParams.AddString("TJYZID", sYZID);
                        pageParams.AddString("SQDH", sSQDH);
                        OpenFuncModuleDialog(100860028, pageParams, btnRefresh.ClientID);
                        break;
                    case "5":
                        pageParams.UrlPath = "TZYZBJ5List.aspx";
                        pageParams.AddString("JGBID", sJGBID);
                        pageParams.AddString("TJYZID", sYZID);
                        pageParams.AddString("SQDH", sSQDH);
                        OpenFuncModuleDialog(100860029, pageParams, btnRefresh.ClientID);
                        break;
                    case "7":
                        pageParams.UrlPath = "TZYZBJ7List.aspx";
                        pageParams.AddString("JGBID", sJGBID);
                        pageParams.AddString("TJYZID", sYZID);
                        pageParams.AddString("SQDH", sSQDH);
                        OpenFuncModuleDialog(100860031, pageParams, btnRefresh.ClientID);
                        break;
                    case "A":
                        pageParams.UrlPath = "TZYZBJAList.aspx";
                        pageParams.AddString("JGBID", sJGBID);
                        pageParams.AddString("TJYZID", sYZID);
                        pageParams.AddString("SQDH", sSQDH);
                        OpenFuncModuleDialog(100860041, pageParams, btnRefresh.ClientID);
                        break;
                    case "E":
                        pageParams.UrlPath = "TZYZBJEList.aspx";
                        pageParams.AddString("JGBID", sJGBID);
                        pageParams.AddString("TJYZID", sYZID);
                        pageParams.AddString("SQDH", sSQDH);
                        OpenFuncModuleDialog(100860086, pageParams, btnRefresh.ClientID);
                        break;
                }
            }
            else if (sMXBH == "JZJ")
            {
                switch (sTJYS)
                {
                    case "1":
                        pageParams.UrlPath = "CLQDYZList.aspx";
                        pageParams.AddString("JGBID", sJGBID);
                        pageParams.AddString("TJYZID", sYZID);
                        pageParams.AddString("SQDH", sSQDH);
                        OpenFuncModuleDialog(100860017, pageParams, btnRefresh.ClientID);
                        break;
                    case "4":
                        pageParams.UrlPath = "TZYZJJ4List.aspx";
                        pageParams.AddString("JGBID", sJGBID);
                        pageParams.AddString("TJYZID", sYZID);
                        pageParams.AddString("SQDH", sSQDH);
                        OpenFuncModuleDialog(100860047, pageParams, btnRefresh.ClientID);
                        break;
                    case "5":
                        pageParams.UrlPath = "TZYZJJ5List.aspx";
                        pageParams.AddString("JGBID", sJGBID);
                        pageParams.AddString("TJYZID", sYZID);
                        pageParams.AddString("SQDH", sSQDH);
                        OpenFuncModuleDialog(100860058, pageParams, btnRefresh.ClientID);
                        break;
                    case "8":
                        pageParams.UrlPath = "TZYZJJ8List.aspx";
                        pageParams.AddString("JGBID", sJGBID);
                        pageParams.AddString("TJYZID", sYZID);
                        pageParams.AddString("SQDH", sSQDH);
                        OpenFuncModuleDialog(100860096, pageParams, btnRefresh.ClientID);
                        break;
                }
            }
        }

        /// <summary>
        /// 计算含税材料成本
        /// </summary>
        protected void btnJSSSHSLJ_Click(object sender, EventArgs e)
        {
            // A staging batch is identified by the next free V_XLXSCLQDCB_ID and the server time.
            // Both are bound into every statement below, so only this batch is read, merged and
            // deleted.
            System.DateTime dServerTime = MISproUtils.GetServerTime();
            int iIndex = CMISproDataBase.GetMaxXH("DBERP", "V_XLXSCLQDCB", "V_XLXSCLQDCB_ID", "") + 1;

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(database);

            SQL.Clear();
            // Each distinct key combination among the lines not flagged BZDBZ = 'Y' becomes one
            // staging row. This insert runs before the transaction starts.
            SQL.Add(@"insert into V_XLXSCLQDCB(V_XLXSCLQDCB_ID,V_XLXSCLQDCB_TIMESTAMP,V_XLXSCLQDCB_XLXHID,V_XLXSCLQDCB_XLGGID,V_XLXSCLQDCB_XLBZID,V_XLXSCLQDCB_DYDJID)
                                select distinct :pID,:pTIME,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID
                                from XLXSBJYLZDMX
                                where XLXSBJYLZDMX_SQDH=:pSQDH and isnull(XLXSBJYLZDMX_BZDBZ,' ')<>'Y' ");
            SQL.ParamByName("pID").Value = iIndex;
            SQL.ParamByName("pTIME").Value = dServerTime;
            SQL.ParamByName("pSQDH").Value = txtSQDH.Text.Trim();
            database.ExecSQL(SQL);

            database.BeginTrans();

            try
            {
                // CalcXLXSCLQDCB fills in the staging rows' costs. The MERGE then copies the
                // tax-free and tax-inclusive costs onto every matching line of this request.
                XLBJCLUtils.CalcXLXSCLQDCB(database, SQL, iIndex);
                SQL.Clear();
                SQL.Add(@"merge into XLXSBJYLZDMX tar
                                using V_XLXSCLQDCB sor
                                on(
	                                XLXSBJYLZDMX_XLXHID=V_XLXSCLQDCB_XLXHID
	                                and XLXSBJYLZDMX_XLGGID=V_XLXSCLQDCB_XLGGID
	                                and XLXSBJYLZDMX_XLBZID=V_XLXSCLQDCB_XLBZID
	                                and XLXSBJYLZDMX_DYDJID=V_XLXSCLQDCB_DYDJID
	                                and V_XLXSCLQDCB_ID=:pID
	                                and V_XLXSCLQDCB_TIMESTAMP=:pTIME
                                    and XLXSBJYLZDMX_SQDH=:pSQDH and isnull(XLXSBJYLZDMX_BZDBZ,' ')<>'Y'
                                )
                                when matched then update set XLXSBJYLZDMX_WSCLCB=V_XLXSCLQDCB_WSCLCB,XLXSBJYLZDMX_HSCLCB=V_XLXSCLQDCB_HSCLCB");
                SQL.ParamByName("pID").Value = iIndex;
                SQL.ParamByName("pTIME").Value = dServerTime;
                SQL.ParamByName("pSQDH").Value = txtSQDH.Text.Trim();
                database.ExecSQL(SQL);
                database.CommitTrans();

                ShowMessage("计算成功!");
            }
            catch (Exception ex)
            {
                // On failure the reason is shown and the transaction is rolled back, leaving the
                // line costs as they were.
                ShowMessage("计算失败,原因：" + ex.Message);
                database.RollbackTrans();
            }

            // Staging rows are deleted after the commit or rollback, outside the transaction. The
            // form is then refreshed through btnRefresh_Click.
            SQL.Clear();
            SQL.Add("delete from V_XLXSCLQDCB where V_XLXSCLQDCB_ID=:pID and V_XLXSCLQDCB_TIMESTAMP=:pTIME ");
            SQL.ParamByName("pID").Value = iIndex;
            SQL.ParamByName("pTIME").Value = dServerTime;
            database.ExecSQL(SQL);
            btnRefresh_Click(null, null);
        }

        /// <summary>
        /// 重新加载，走完一条明细的判断后调用这个
        /// </summary>
        protected void btnReLoad_Click(object sender, EventArgs e)
        {
            // Called by the price-detail dialogs after a line is finished. txtType says which way
            // to move; any other value ends the handler without a change.
            int iCurIndex = grdXLXSBJYLZDMX.SelectedIndex;
            bool bOpenXJ = false;
            if (this.txtType.Value.Equals("N"))
            {
                #region 下一行
                // "N" moves down from the next row and "P" moves up, each stopping at the first
                // row that can be opened. The selection is left on the last row tried. The upward
                // loop stops at the first row when nothing is found.
                for (int i = iCurIndex; i < grdXLXSBJYLZDMX.RowCount - 1; i++)//这个行数要减一
                {
                    grdXLXSBJYLZDMX.SelectedIndex = i + 1;
                    if (IFOpenJGBMX(this.txtSQDH.Text.Trim(), grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XH", grdXLXSBJYLZDMX.SelectedIndex)))
                    {
                        bOpenXJ = true;
                        break;
                    }
                }
                #endregion
            }
            else if (this.txtType.Value.Equals("P"))
            {
                #region 上一行
                for (int i = iCurIndex; i > 0; i--)
                {
                    grdXLXSBJYLZDMX.SelectedIndex = i - 1;
                    if (IFOpenJGBMX(this.txtSQDH.Text.Trim(), grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XH", grdXLXSBJYLZDMX.SelectedIndex)))
                    {
                        bOpenXJ = true;
                        break;
                    }
                }
                #endregion
            }
            else
                return;
            this.txtType.Value = "";
            FormAreaUpdate();
            if (bOpenXJ)
                btnJGWH_Click(null, null);
        }

        /// <summary>
        /// 刷新按钮修改
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Clears the checked rows, re-reads the number and workflow settings, forces Edit
            // state, and redraws the form, menu and grid. Dialogs reach this handler through its
            // client ID.
            this.grdXLXSBJYLZDMX.CheckedRows = "";
            InitQueryString();
            ControlState = TControlState.Edit;
            LoadRecord();
            RefreshForm();
            SetControlState();
            SetComboxItems();
            MenuAreaUpdate();
            FormAreaUpdate();
        }

        /// <summary>
        /// 邮件沟通
        /// </summary>
        protected void btnYJGT_Click(object sender, EventArgs e)
        {
            // Sending or viewing mail requires the mail module right from CheckYJXJ.
            if (!CheckYJXJ(CurSession.UserId))
            {
                ShowMessage("无[100232002|邮件]模块权限，无法发送邮件通知！");
                return;
            }
            TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlErp = new SqlBuilder(dbErp);
            //存在沟通邮件，直接打开邮件，若不存在，需创建新的邮件
            //先判断是否已经生成沟通邮件
            sqlErp.Clear();
            // Looks for the newest mail in folder -2 or -3 whose title contains the quote ID and
            // the fixed subject text. The quote ID is escaped with SqlText before it goes into the
            // LIKE pattern.
            sqlErp.Add("select top 1 AFID from AFFAIR  ");
            sqlErp.Add(" where AFTITLE like '%线缆销售报价【" + SqlText(txtBJDID.Text.Trim()) + "】材料用量沟通%' and AFFOLDERID in (-2,-3) order by AFFROMTIME desc  ");
            DataSet dsErp = dbErp.OpenDataSet(sqlErp);
            if (dsErp.Tables[0].Rows.Count > 0)
            {
                string sAFID = dsErp.Tables[0].Rows[0]["AFID"].ToString().Trim();
                string sAFIDNew = "";

                DateTime dSJR = System.DateTime.Now;
                sqlErp.Clear();
                // Compares the user's newest such mail received (folder -2, as recipient) with the
                // newest sent (folder -3, as sender) and opens the later one. If only one exists,
                // that one opens.
                sqlErp.Add("select top 1 AFID,AFFROMTIME from AFFAIR  ");
                sqlErp.Add(" where AFTITLE like '%线缆销售报价【" + SqlText(txtBJDID.Text.Trim()) + "】材料用量沟通%' ");
                sqlErp.Add(" and AFFOLDERID = -2  and AFTOUSRID = :pSJR order by AFFROMTIME desc ");
                sqlErp.ParamByName("pSJR").Value = CurSession.UserId;
                dsErp = new DataSet();
                dsErp = dbErp.OpenDataSet(sqlErp);
                if (dsErp.Tables[0].Rows.Count > 0)
                {
                    sAFIDNew = dsErp.Tables[0].Rows[0]["AFID"].ToString().Trim();
                    dSJR = CMISproConvert.StrToDateTime(dsErp.Tables[0].Rows[0]["AFFROMTIME"].ToString().Trim());
                }
                sqlErp.Clear();
                sqlErp.Add("select top 1 AFID,AFFROMTIME from AFFAIR  ");
                sqlErp.Add(" where AFTITLE like '%线缆销售报价【" + SqlText(txtBJDID.Text.Trim()) + "】材料用量沟通%' ");
                sqlErp.Add(" and AFFOLDERID = -3  and AFFROMUSRID = :pFJR  order by AFFROMTIME desc ");
                sqlErp.ParamByName("pFJR").Value = CurSession.UserId;
                dsErp = new DataSet();
                dsErp = dbErp.OpenDataSet(sqlErp);
                if (dsErp.Tables[0].Rows.Count > 0)
                {
                    DateTime dFJR = CMISproConvert.StrToDateTime(dsErp.Tables[0].Rows[0]["AFFROMTIME"].ToString().Trim());
                    // dSJR starts as the current time but is compared only when a received mail
                    // was found; otherwise sAFIDNew is still empty at this point.
                    if (sAFIDNew.Equals(""))
                        sAFIDNew = dsErp.Tables[0].Rows[0]["AFID"].ToString().Trim();
                    else if (dFJR > dSJR)
                        sAFIDNew = dsErp.Tables[0].Rows[0]["AFID"].ToString().Trim();
                }
                // When the user has neither mail, it opens only if the user is waiting in or has
                // handled this request's workflow, tested as ",id," in those lists. It then shows
                // the first mail found, sAFID.
                if (sAFIDNew.Equals(""))
                {
                    string sWFID = this.WorkFlowId;
                    double iWFINST = this.WorkFlowInst;

                    TWorkflow localWorkFlow = new TWorkflow(CurSession, Cache);
                    //获取单据信息，流程当前环节已办理人工号
                    localWorkFlow.WFInfo(sWFID, iWFINST, CurSession.UserId);
                    if (!localWorkFlow.Awaiter.Contains("," + CurSession.UserId + ",") && !localWorkFlow.Handler.Contains("," + CurSession.UserId + ",")) //判断当前登录人是否是经办人或办理人
                    {
                        ShowMessage("您未参与过邮件沟通，不允许查看邮件内容！");
                        return;
                    }
                    else
                    {
                        //已发起邮件沟通，查看邮件内容，不用进行二次确认
                        TPageParams pageParams = new TPageParams();
                        pageParams.CallAction = TPageCallAction.TAB;
                        pageParams.UrlPath = "CLYLZDSQ_MAILInfo.aspx";
                        pageParams.AddString("AFID", sAFID);
                        OpenDialog(pageParams);
                    }
                }
                else
                {
                    TPageParams pageParams = new TPageParams();
                    pageParams.CallAction = TPageCallAction.TAB;
                    pageParams.UrlPath = "../Components/N_MAIL/JSMAILVIEW.aspx";
                    pageParams.AddString("AFID", sAFIDNew);
                    OpenFuncModuleDialog(100232002, pageParams);
                }
            }
            else        //第一次发送邮件需设置邮件主题、收件人【谈判员】、抄送人【谈判员的上级主管跟制单人】
            {
                // For the first mail, the quote's workflow is looked up so it can be passed on. A
                // missing or empty quote ID stops with a message.
                string sBJDID = txtBJDID.Text.Trim();


                string sWFID = "";
                string sWFINST = "";
                //报价申请单的 工作流ID和工作流实例
                if (!string.IsNullOrEmpty(sBJDID))
                {
                    sqlErp.Clear();
                    sqlErp.Add("select XLXSBJD_WFID,XLXSBJD_WFINST from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
                    sqlErp.ParamByName("pBJDID").Value = sBJDID;
                    dsErp.Clear();
                    dsErp = dbErp.OpenDataSet(sqlErp);
                    if (dsErp.Tables[0].Rows.Count > 0)
                    {
                        sWFID = dsErp.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
                        sWFINST = dsErp.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim();
                    }
                    else
                    {
                        ShowMessage("未找到对应的报价单！");
                        return;
                    }
                }
                else
                {
                    ShowMessage("未找到对应的报价单！");
                    return;
                }


                string sSJR = "";
                string sCSR = "";
                //材料用量制定申请的工作流ID 和 工作流实例
                string sCurWFID = this.WorkFlowId;
                double dCurWFINST = this.WorkFlowInst;
                //获取单据信息，流程当前环节已办理人工号
                TWorkflow _CurWorkFlowA = new TWorkflow(CurSession, Cache);
                _CurWorkFlowA.WFInfo(sCurWFID, dCurWFINST, CurSession.UserId);
                TWorkflow _CurWorkFlowB = new TWorkflow(CurSession, Cache);
                _CurWorkFlowB.WFInfo(sWFID, CMISproConvert.StrToFloat(sWFINST), CurSession.UserId);
                // When the quote's current step module is 100860061, the recipient is the staff
                // number from GetXSYYH and the request's creator is copied. Otherwise the creator
                // is the recipient and the copy list starts empty. GetDefaultCopyFor then adds the
                // line makers and the waiting and handling users.
                double dMDID = _CurWorkFlowB.WPNMDID;
                if (dMDID == 100860061)
                {
                    sSJR = GetXSYYH(sBJDID);
                    sCSR = _CurWorkFlowA.Creater;
                }
                else
                    sSJR = _CurWorkFlowA.Creater;
                sCSR = GetDefaultCopyFor(sSJR, sCSR, _CurWorkFlowA.Awaiter, _CurWorkFlowA.Handler);

                TPageParams pageParams = new TPageParams();
                pageParams.UrlPath = "CLYL_YJGTInfo.aspx";
                pageParams.CallAction = TPageCallAction.Add;
                pageParams.AddString("tmpBJDID", sBJDID);
                pageParams.AddString("tmpWFID", sWFID);
                pageParams.AddString("tmpWFINST", sWFINST);
                pageParams.AddString("tmpSJR", sSJR);
                pageParams.AddString("tmpCSR", sCSR);
                pageParams.AddString("tmpMDID", dMDID.ToString().Trim());
                OpenDialog(pageParams);
            }
        }

        /// <summary>
        /// 批量设置制定人
        /// </summary>
        protected void btnPLSZZDR_Click(object sender, EventArgs e)
        {
            string sXHList = "";
            // CheckedRows is a comma list of row indexes, and each index is turned into that
            // line's XH. With checkboxes off or nothing checked, an empty XH list is passed.
            if (grdXLXSBJYLZDMX.CheckBox && !string.IsNullOrEmpty(grdXLXSBJYLZDMX.CheckedRows))
            {
                foreach (string sTemp in this.grdXLXSBJYLZDMX.CheckedRows.Split(','))
                {
                    int iRowIndex = CMISproConvert.StrToInt(sTemp.Trim());
                    string sXH = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XH", iRowIndex);
                    if (!sXHList.Equals(""))
                        sXHList += ",";
                    sXHList += sXH;
                }
            }
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CLYLZDSQ_MX_ZDRInfo.aspx";
            pageParams.AddString("SQDH", txtSQDH.Text.Trim());
            pageParams.AddString("XHList", sXHList);
            // The dialog is given btnRefresh's client ID as its refresh callback.
            pageParams.AddString("btnRefreshClientID", this.btnRefresh.ClientID);
            OpenDialog(pageParams);
        }

        protected void btnPLSZXDBZ_Click(object sender, EventArgs e)
        {
            // Collects the checked lines in the same way as btnPLSZZDR_Click, for the
            // revised-standard dialog.
            string sXHList = "";
            if (grdXLXSBJYLZDMX.CheckBox && !string.IsNullOrEmpty(grdXLXSBJYLZDMX.CheckedRows))
            {
                foreach (string sTemp in this.grdXLXSBJYLZDMX.CheckedRows.Split(','))
                {
                    int iRowIndex = CMISproConvert.StrToInt(sTemp.Trim());
                    string sXH = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XH", iRowIndex);
                    if (!sXHList.Equals(""))
                        sXHList += ",";
                    sXHList += sXH;
                }
            }
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CLYLZDSQ_MX_XDBZInfo.aspx";
            pageParams.AddString("SQDH", txtSQDH.Text.Trim());
            pageParams.AddString("XHList", sXHList);
            pageParams.AddString("btnRefreshClientID", this.btnRefresh.ClientID);
            OpenDialog(pageParams);
        }

        #endregion 按钮处理

        protected void btnCBZS_Click(object sender, EventArgs e)
        {
            // The product of the selected line: its model, spec, standard and voltage as stored,
            // as 价格维护 reads them.
            if (grdXLXSBJYLZDMX.SelectedIndex >= 0)
            {
                TDatabase dbErp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqlErp = new SqlBuilder(dbErp);
                sqlErp.Add("select XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XH = :pXH ");
                sqlErp.ParamByName("pSQDH").Value = txtSQDH.Text.Trim();
                sqlErp.ParamByName("pXH").Value = grdXLXSBJYLZDMX.GetValueByFieldName("XLXSBJYLZDMX_XH", grdXLXSBJYLZDMX.SelectedIndex);
                DataSet dsErp = dbErp.OpenDataSet(sqlErp);
                if (dsErp.Tables[0].Rows.Count > 0)
                {
                    this.hidXLXHID.Value = dsErp.Tables[0].Rows[0]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                    this.hidXLGGID.Value = dsErp.Tables[0].Rows[0]["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                    this.hidXLBZID.Value = dsErp.Tables[0].Rows[0]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                    this.hidDYDJID.Value = dsErp.Tables[0].Rows[0]["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                }
            }
            // The dialog parameters come from the hidden fields. With no selected line, or a line
            // not found in storage, the values from an earlier click (or empty values) are sent.
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CLYLZD_CBZSList.aspx";
            pageParams.AddString("XLXHID", this.hidXLXHID.Value.Trim());
            pageParams.AddString("XLGGID", this.hidXLGGID.Value.Trim());
            pageParams.AddString("XLBZID", this.hidXLBZID.Value.Trim());
            pageParams.AddString("DYDJID", this.hidDYDJID.Value.Trim());
            OpenDialog(pageParams);
        }
    }
}
