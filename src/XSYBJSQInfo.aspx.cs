/*
 * Runs a single-record workflow form over the XLXSBJD table on top of SingleCardBase, which calls
 * the overridden hooks in turn: LoadRecord, SetComboxItems, SetControlState, DataLogicValid, the
 * before/after save, edit and delete actions, and the workflow after-action event. Besides its
 * fixed fields, the form draws a block of extra fields inside divFJXX, one per row of
 * entity.dsFJXXSZ. LoadFJXX builds those controls, setFJXXControlState enables and fills them,
 * DataLogicValid copies their values into entity.sFJXXParams, and AfterSave writes that dictionary
 * into XLXSBJKZXX. A configuration row applies only when its comma lists match the current
 * workflow step in txtWPID (0010 when empty) and the category chosen in cbxBJFLID. On first load,
 * customer and project suggestion strings are packed into hidKH and hidXM, and the script
 * registered in OnPreRender reads them in the browser.
 */
using System;
using System.Data;
using System.Collections.Generic; 
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.DAO;
using BraraRia.N_MISPRO.TableCache; 
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Data; 
using BraraRia.N_MISPROAS;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.MISDAO;
using BraraRia.CableSalesQuote; 
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Form page. Its SalesQuote field is passed to the base as CurEntity, so the base loads and
    /// saves through it. The same entity carries the extra-field configuration (dsFJXXSZ) and the
    /// collected values (sFJXXParams) from validation through to AfterSave.
    /// </summary>
    public class XSYBJSQInfo : SingleCardBase
    { 
        /// <summary>
        /// Server controls matched by ID to the page markup. Buttons, combos and text boxes for the
        /// fixed record fields come first, followed by the container divs for the extra-field
        /// block.
        /// </summary>
        protected Table ButtonTable;
        protected gtToolButton btnBJMX;
        protected gtToolButton btnBJFK;
        protected gtButton btnReLoad;
        protected TextBox hidKH;
        protected TextBox hidXM;
        protected HtmlGenericControl divBJZTLabel;
        protected HtmlTableRow tr3;
        protected gtLabel lblBJZT;
        protected gtLabel GtLabel1;
        protected gtTextBox txtBJDID;
        protected gtLabel GtLabel23;
        protected gtTextBox txtWFState;
        protected gtLabel lblBJRQ;
        protected gtDateTimeTextBox datBJRQ;
        protected gtLabel lblBJFLID;
        protected gtComboBox cbxBJFLID;
        protected gtLabel lblSYDWID;
        protected gtComboBox cbxSYDWID;
        protected gtLabel lblXSBMID;
        protected gtComboBox cbxXSBMID;
        protected gtLabel lblKH;
        protected gtTextBox txtKHID;
        protected gtTextBox txtKH;
        protected gtLabel lblXM;
        protected gtTextBox txtXM;
        protected gtLabel lblFKSM;
        protected gtTextBox txtFKSM;
        protected gtLabel lblBZ;
        protected gtTextBox txtBZ;
        protected gtLabel lblCZJSXY;
        protected gtComboBox cbxCZJSXY;
        protected gtLabel lblKHSZD;
        protected gtComboBox cbxKHSZDPRO;
        protected gtComboBox cbxKHSZDCITY;
        protected gtLabel lblYLDZSJ;
        protected gtDateTime datYLDZSJQ;
        protected gtLabel Gtlabel3;
        protected gtDateTime datYLDZSJZ;
        protected gtLabel lblYLZDLCZT;
        protected gtTextBox txtYLZDLCZT;
        protected gtLabel lblTXY;
        protected gtComboBox cbxTXY;
        protected gtLabel lblTXYBMID;
        protected gtComboBox cbxTXYBMID;
        protected gtLabel lblTXYDH;
        protected gtTextBox txtTXYDH;
        protected gtLabel lblFJS;
        protected gtNumTextBox txtFJS;
        protected gtLabel GtLabel14;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel15;
        protected gtDateTime datWHSJ;
        protected HtmlGenericControl divFJXXLabel;
        protected gtLabel lblFJXX;
        protected HtmlGenericControl divFJXX;
        /// <summary>
        /// Hidden fields keep values across round trips without showing them. txtWPID holds the
        /// current workflow step that all extra-field rules compare against. txtXZQHID holds the
        /// region ID that Master_BeforeSaveAction derives from the province and city combos.
        /// </summary>
        protected HiddenField txtWPID;
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;
        protected HiddenField txtCLHQJGBID;
        protected HiddenField txtDOCGRPID;
        protected HiddenField txtXZQHID;
        protected HiddenField txtSQR;
        protected HiddenField txtSQRGH;
        protected HiddenField txtSQRID;
        protected HiddenField txtSQRQ;

        /// <summary>
        /// One entity instance per page request; Page_Load hands it to the base as CurEntity.
        /// </summary>
        SalesQuote entity = new SalesQuote();   
          /// <summary>
          /// Typed view of the page's master page; the cast fails if the page runs under a master
          /// of another type.
          /// </summary>
          public MasterSingleCard Master
          {
              get
              {
                  return ((MasterSingleCard)(this.Page.Master));
              }
          }
          /// <summary>
          /// Sets the module identity, page size and entity on every request, then calls InitPage
          /// and resolves the workflow. After that it decides whether the feedback button is
          /// visible and rebuilds the extra-field block for the current control state.
          /// </summary>
          protected void Page_Load(object sender, System.EventArgs e)
          {
              UMID = int.Parse("100860061");
              UMName = "销售员报价申请";
              CurMaster = Master;
              CurEntity = entity; 
              PageHeight = 500;
              PageWidth = 700;
              Master.EnableAttachBtn = true; 

              // The suggestion strings are built only on the first GET; hidKH and hidXM are
              // TextBoxes, so their text travels back with each postback.
              if (!IsPostBack)
              {
                  LoadUserandGroup();
                  LoadXMGroup();
              }

              // InitPage runs before WorkFlowId is set here, and before ControlState is read
              // below.
              InitPage();
              WorkFlowId = _curWorkFlow.GetWFID("XLXSBJ_BJD");

              //报价反馈按钮是否可见
              if (!IsPostBack)  
              {
                  // Both sides are wrapped in commas so only whole tokens match. For example, list
                  // "0020,0030" becomes ",0020,0030," and step "0030" matches, while step "003"
                  // does not. The button is also shown when the step is ZZZZ.
                  string WPIDList = Utils.WFGetYHSWID(WorkFlowId, "0030");
                  string WPID = _curWorkFlow.GetWPID(WorkFlowId, WorkFlowInst); 
                  if ((("," + WPIDList + ",").Contains("," + WPID + ","))
                      || (WPID.Equals("ZZZZ")))
                  {
                      btnBJFK.Visible = true;
                  }
                  else
                  {
                      btnBJFK.Visible = false;
                  }
              }

              //打开编辑界面时，传入文档库组id
              HiddenField docGrpid = (HiddenField)Master.FindControl("txtDOCGRPID");
              // The ID is copied only when the master page actually contains a control named
              // txtDOCGRPID.
              if (docGrpid != null)
                  txtDOCGRPID.Value = docGrpid.Value;

              //设置附件信息显示状态
              if (ControlState == TControlState.Add)
              {
                  // Add mode passes "A", so LoadFJXX fills the configured starting values.
                  // setFJXXControlState then enables the fields without reloading stored values.
                  LoadFJXX(true, "A", txtBJDID.Text, divFJXX);
                  setFJXXControlState(divFJXX, true, txtBJDID.Text, false, "");
              }
              else if (ControlState == TControlState.Copy)
              {
                  // Copy mode reads the extra-field values of the source record, whose ID comes
                  // from the page parameter rather than from txtBJDID.
                  LoadFJXX(true, "C", PageParam.GetRTrimString("XLXSBJD_BJDID"), divFJXX);
                  setFJXXControlState(divFJXX, true, txtBJDID.Text, false, "");
              }
              else if (ControlState == TControlState.Edit)
              {
                  LoadFJXX(true, "E", txtBJDID.Text, divFJXX);
                  setFJXXControlState(divFJXX, true, txtBJDID.Text, false, "");
              }
              else
              {
                  // Any other state, such as delete or browse, rebuilds the block read-only.
                  LoadFJXX(true, "", txtBJDID.Text, divFJXX);
                  setFJXXControlState(divFJXX, false, txtBJDID.Text, false, "");
              }

          }

          /// <summary>
          /// Chooses how the base finds the record, lets base.LoadRecord fill the controls, and
          /// then derives the display-only values: step name, salesperson phone and department,
          /// province and city, and the XLXSBJYLZD status text.
          /// </summary>
          protected override void LoadRecord()
          { 
              if (!IsPostBack)
              {
                  // On first load without a record ID, the base select is replaced so the record
                  // is found by workflow ID and instance from the page parameters. When the ID is
                  // present, the entity is simply keyed by it.
                  if (!PageParam.ContainsKey("XLXSBJD_BJDID"))
                  {
                      // The derived table takes, for each BJDID, the smallest XLXSBJYLZD_SQDH. The
                      // second left join then brings in that single row's SQSJ and WCSJ. A record
                      // with several XLXSBJYLZD rows still yields one row, and a record with none
                      // still appears with empty columns.
                      entity.EntityTable.EntitySelSql = "SELECT XLXSBJD_BJDID,XLXSBJD_BJFLID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ,XLXSBJD_SYDWID,   XLXSBJD_XSBMID,XLXSBJD_KHID,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_CZJSXY,XLXSBJD_TXY,XLXSBJD_XZQHID,XLXSBJYLZD_SQSJ,XLXSBJYLZD_WCSJ,   XLXSBJD_WFID, XLXSBJD_WPID, XLXSBJD_WFINST, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER, XLXSBJD_ACTNAME,  XLXSBJD_WHRID, XLXSBJD_WHR, XLXSBJD_WHSJ ,XLXSBJD_DOCGRPID ,XLXSBJD_FJS FROM  XLXSBJD   left join (select min(XLXSBJYLZD_SQDH) as YLZDSQDH,XLXSBJYLZD_BJDID from XLXSBJYLZD where 1=1 group by XLXSBJYLZD_BJDID  ) YLZDSQ   on XLXSBJYLZD_BJDID = XLXSBJD_BJDID   left join XLXSBJYLZD on XLXSBJYLZD_SQDH = YLZDSQDH  WHERE XLXSBJD_WFID = :XLXSBJD_WFID and  XLXSBJD_WFINST = :XLXSBJD_WFINST  ";
                      CurEntity.Param.Add("XLXSBJD_WFID", PageParam.GetRTrimString("WFID"));
                      CurEntity.Param.Add("XLXSBJD_WFINST", PageParam.GetRTrimString("WFINST"));
                  }
                  else
                  {
                      // First load with an explicit record ID passed in the page parameters.
                      entity.Param.Add("XLXSBJD_BJDID", PageParam.GetRTrimString("XLXSBJD_BJDID"));
                  }
              }
              else 
              {
                  // On a postback, the record is reloaded by the ID already shown in txtBJDID.
                  entity.Param.Add("XLXSBJD_BJDID", txtBJDID.Text.Trim());
              }

              // The steps that follow read txtWPID, cbxTXY, txtXZQHID and txtBJDID after
              // base.LoadRecord has run.
              base.LoadRecord(); 
              
              //当前步骤
              txtWFState.Text = _curWorkFlow.GetWPName(WorkFlowId.ToString().Trim(), txtWPID.Value);  

              //设置交接邮件人可用和销售员电话默认值
              GetXSYXX(cbxTXY.SelectedValue.Trim());

              //显示客户属地
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              SqlBuilder tsql = new SqlBuilder(db);
              tsql.Clear();
              tsql.Add("select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY from XZQH where XZQH_XZQHID = :pXZQHID ");
              tsql.ParamByName("pXZQHID").Value = txtXZQHID.Value.Trim();
              DataSet ds = db.OpenDataSet(tsql);
              // A single stored region ID is split back into the two combos. If its parent is 86,
              // the ID is itself a province and the city is cleared. Otherwise the parent becomes
              // the province and the ID the city; for example, stored 3201 with parent 32 gives
              // province 32 and city 3201.
              if (ds.Tables[0].Rows.Count > 0)
              {
                  if (ds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().Equals("86"))
                  {
                      cbxKHSZDPRO.SelectedValue = ds.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                      cbxKHSZDCITY.SelectedValue = "";
                  }
                  else
                  {
                      cbxKHSZDPRO.SelectedValue = ds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                      cbxKHSZDCITY.SelectedValue = ds.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                  }
              }

              //用量制定流程状态
              tsql.Clear();
              // Reuses the same smallest-SQDH join to find the workflow step and awaiters of the
              // record's first XLXSBJYLZD request.
              tsql.Add(" select XLXSBJYLZD_WPID,XLXSBJYLZD_WFAWAITER from XLXSBJD ");
              tsql.Add(" left join (select min(XLXSBJYLZD_SQDH) as YLZDSQDH,XLXSBJYLZD_BJDID from XLXSBJYLZD where 1=1 group by XLXSBJYLZD_BJDID  ) YLZDSQ ");
              tsql.Add(" on XLXSBJYLZD_BJDID = XLXSBJD_BJDID ");
              tsql.Add(" left join XLXSBJYLZD on XLXSBJYLZD_SQDH = YLZDSQDH ");
              tsql.Add(" where XLXSBJD_BJDID = :pBJDID ");
              tsql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim(); ;
              ds = db.OpenDataSet(tsql);
              // A row comes back whenever the XLXSBJD record exists. With no request row, the step
              // is empty and falls through to the last branch below.
              if (ds.Tables[0].Rows.Count > 0)
              {
                  string userNames = _curWorkFlow.UserInfo.GetUserNames(ds.Tables[0].Rows[0]["XLXSBJYLZD_WFAWAITER"].ToString().Trim());
                  // Steps ZZZZ and ZZZY map to fixed texts. Any other step is shown as the
                  // awaiting users' names in brackets, followed by that step's name in the
                  // XLXSBJYLZD workflow.
                  if (ds.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim().Equals("ZZZZ"))
                  {
                      txtYLZDLCZT.Text = "结束";
                  }
                  else if (ds.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim().Equals("ZZZY"))
                  {
                      txtYLZDLCZT.Text = "否决";
                  }
                  else
                  { 
                      txtYLZDLCZT.Text = string.Format("待【{0}】" + _curWorkFlow.GetWPName("XLXSBJYLZD", ds.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim()), userNames);
                  } 
              }

              // On postbacks the extra fields are rebuilt read-only and refilled from the stored
              // XLXSBJKZXX row.
              if (IsPostBack)
              {
                  LoadFJXX(true, "", txtBJDID.Text, divFJXX);
                  setFJXXControlState(divFJXX, false, txtBJDID.Text, true, "");
              }
          }

          /// <summary>
          /// Fills defaults for a new record after the base has cleared the form.
          /// </summary>
          protected override void OnNewRecorder()
          {
              base.OnNewRecorder();

              datBJRQ.Text = DateTime.Now.ToShortDateString().Trim();
              cbxBJFLID.SelectedValue = GetMRBJFL();        //带出默认报价分类
              // GetJGBID reads cbxBJFLID and datBJRQ, so it must run after both are set on the two
              // lines above.
              txtJGBID.Value = GetJGBID();                  //带出价格表
              txtYLZDLCZT.Text = ""; 

              //带出默认销售员信息
              SetNewMRBJXX();
              
              // A new record starts with zero attachments, and the current user as maintainer with
              // the current time.
              txtFJS.Value = 0;
              txtWHR.Text = tSession.UserName;
              txtWHRID.Value = tSession.UserId;
              datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);

              // Mode "A" puts each configured starting value into the new extra-field controls.
              LoadFJXX(true, "A", txtBJDID.Text, divFJXX);
              setFJXXControlState(divFJXX, true, txtBJDID.Text, true, ""); 
          }

          /// <summary>
          /// Prepares a copy: resets date, category, price table and maintainer, and clears the
          /// applicant fields. Those are filled again for Add and Copy in Master_BeforeSaveAction.
          /// </summary>
          protected override void OnCopyRecorder()
          {
              // The source record's ID is captured before base.OnCopyRecorder, so LoadFJXX below
              // can read that record's extra-field values.
              string sBJDID = txtBJDID.Text.Trim();
              base.OnCopyRecorder();  
              datBJRQ.Text = DateTime.Now.ToShortDateString().Trim();  
              cbxBJFLID.SelectedValue = GetMRBJFL();        //带出默认报价分类
              txtJGBID.Value = GetJGBID();                  //带出价格表
              txtYLZDLCZT.Text = "";

              //带出默认销售员信息
              SetCopyMRBJXX(); 

              txtFJS.Value = 0;
              txtWHR.Text = tSession.UserName;
              txtWHRID.Value = tSession.UserId;
              datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);

              // Applicant fields are blanked so the copy gets a fresh applicant and date when it
              // is saved.
              txtSQRQ.Value = "";
              txtSQRGH.Value = "";
              txtSQRID.Value = "";
              txtSQRQ.Value = "";

              // Mode "C" with the source ID carries the source record's extra-field values into
              // the copy.
              LoadFJXX(true, "C", sBJDID, divFJXX);
              setFJXXControlState(divFJXX, true, sBJDID, true, ""); 
          }

          /// <summary>
          /// 保存后
          /// </summary>
          /// <param name="sender"></param>
          /// <param name="e"></param>
          /// <returns></returns>
          protected override bool Master_AfterSaveAction(object sender, EventArgs e)
          {
              // After a successful save, the extra fields are locked and reloaded from the
              // database, which by then holds what AfterSave wrote.
              entity.sYBJDID = "";
              setFJXXControlState(divFJXX, false, txtBJDID.Text, true, "");
              //更新报价信息联表
              XSYBJSQFJXX.UpdateLBXSFJXX(txtBJDID.Text.Trim());

              return base.Master_AfterSaveAction(sender, e);
          }

          /// <summary>
          /// 数据保存后写入附加信息
          /// </summary>
          /// <param name="db"></param>
          /// <param name="ActionIsDone"></param>
          protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
          {
              // Writes the values DataLogicValid collected into XLXSBJKZXX, on the same database
              // object as the save. It runs only when divFJXX is visible, which means at least one
              // configuration row applies.
              if (divFJXX.Visible)
              {
                  SqlBuilder tsql = new SqlBuilder(db);
                  tsql.Clear();
                  // An existence check chooses between updating the row and inserting a new one,
                  // so each record keeps at most one XLXSBJKZXX row from this code.
                  tsql.Add("select 1 from XLXSBJKZXX where XLXSBJKZXX_BJDID = :pBJDID ");
                  tsql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                  DataSet ds = db.OpenDataSet(tsql);
                  if (ds.Tables[0].Rows.Count > 0)
                  {
                      tsql.Clear();
                      tsql.Add(" update XLXSBJKZXX set XLXSBJKZXX_WHRID = :pWHRID, XLXSBJKZXX_WHR = :pWHR, XLXSBJKZXX_WHSJ = :pWHSJ ");
                      // Each dictionary key is a full column name such as XLXSBJKZXX_KZZF01, and
                      // it is used as both the column and the parameter name. Keys whose value is
                      // empty or null are still written.
                      foreach (string constraintName in entity.sFJXXParams.Keys)
                      {
                          string key = constraintName;
                          tsql.Add(" ," + key + " = :" + key);
                          tsql.ParamByName(key).Value = entity.sFJXXParams[key];
                      }
                      tsql.Add(" where XLXSBJKZXX_BJDID = :pBJDID ");
                      tsql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                      tsql.ParamByName("pWHRID").Value = tSession.UserId;
                      tsql.ParamByName("pWHR").Value = tSession.UserName;
                      tsql.ParamByName("pWHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                      db.ExecSQL(tsql);
                  }
                  else
                  {
                      // For keys KZSZ01 and KZZF01, this builds "insert into XLXSBJKZXX
                      // (XLXSBJKZXX_BJDID, XLXSBJKZXX_KZSZ01, XLXSBJKZXX_KZZF01, XLXSBJKZXX_WHRID,
                      // ...) values (:XLXSBJKZXX_BJDID, :XLXSBJKZXX_KZSZ01, ...)".
                      tsql.Clear();
                      tsql.Add("insert into XLXSBJKZXX");
                      tsql.Add("(XLXSBJKZXX_BJDID,");
                      foreach (string constraintName in entity.sFJXXParams.Keys)
                      {
                          string key = constraintName;
                          tsql.Add(key + ",");
                      }
                      tsql.Add(" XLXSBJKZXX_WHRID, XLXSBJKZXX_WHR, XLXSBJKZXX_WHSJ)");
                      tsql.Add("values");
                      tsql.Add("(:XLXSBJKZXX_BJDID,");
                      // This loop goes over the same keys in the same order as the column loop
                      // above, so each value lines up with its column.
                      foreach (string constraintName in entity.sFJXXParams.Keys)
                      {
                          string key = constraintName;
                          tsql.Add(":" + key + ",");
                          tsql.ParamByName(key).Value = entity.sFJXXParams[key];
                      }
                      tsql.Add(" :XLXSBJKZXX_WHRID, :XLXSBJKZXX_WHR, :XLXSBJKZXX_WHSJ)");
                      tsql.ParamByName("XLXSBJKZXX_BJDID").Value = txtBJDID.Text.Trim();
                      tsql.ParamByName("XLXSBJKZXX_WHRID").Value = tSession.UserId;
                      tsql.ParamByName("XLXSBJKZXX_WHR").Value = tSession.UserName;
                      tsql.ParamByName("XLXSBJKZXX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                      db.ExecSQL(tsql);
                  }
              }

              // The base hook runs after the extra-field row has been written.
              base.AfterSave(db, ref ActionIsDone);
          }

          //编辑前
          protected override bool Master_BeforeEditAction(object sender, EventArgs e)
          {
              // Rebuilds the block in edit mode. The fields are enabled, and refilled from the
              // database, only when the step's mapped ID is 0010; otherwise they stay read-only.
              LoadFJXX(true, "E", txtBJDID.Text, divFJXX);
              if (Utils.WFGetBZSWID("XLXSBJ_BJD", txtWPID.Value.Trim()).Equals("0010"))
                  setFJXXControlState(divFJXX, true, txtBJDID.Text, true, "");
              else
                  setFJXXControlState(divFJXX, false, txtBJDID.Text, false, "");

              return base.Master_BeforeEditAction(sender, e);
          }

          //查询界面
          protected override void OnNullRecorder()
          {
              // The empty or query view shows the extra-field block read-only.
              base.OnNullRecorder();

              LoadFJXX(true, "", txtBJDID.Text, divFJXX);
              setFJXXControlState(divFJXX, false, txtBJDID.Text, false, "");
          }


          /// <summary>
          /// 设置控件状态与字段权限
          /// </summary>
          protected override void SetControlState()
          {
              // Adjusts visibility and enabled state after the base has applied its own. The
              // province and city inputs are shown only when module 100956005 is active.
              base.SetControlState();

              //客户省市控制【START】
              if (TableCache.DSActiveModule.IsActiveModule(int.Parse("100956005")))
              {
                  lblKHSZD.Visible = true;
                  cbxKHSZDPRO.Visible = true;
                  cbxKHSZDCITY.Visible = true;
              }
              else
              {
                  lblKHSZD.Visible = false;
                  cbxKHSZDPRO.Visible = false;
                  cbxKHSZDCITY.Visible = false;
              }
              //客户省市控制【END】
              BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(100860061);
              // StaffList is wrapped in commas so ",XZQHID," matches only a whole token. When it
              // is present, edit mode locks the province and city.
              string bmyslist = string.Empty;
              if (!string.IsNullOrEmpty(pzxx.StaffList))
              {
                  bmyslist = "," + pzxx.StaffList + ",";
              }
              if (bmyslist.Contains(",XZQHID,"))
              {
                  //设置客户属地
                  if (ControlState == TControlState.Edit)
                  {
                      cbxKHSZDCITY.Enabled = false;
                      cbxKHSZDPRO.Enabled = false;
                  }
              }

              // Field rights from the workflow are applied only for new and copied records.
              if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
              {
                  //设置展示字段的字段可见性，如果新建或复制，则为默认显示；如果是修改和删除，则这部分字段只读
                  _curWorkFlow.SetFormRights(this.Page, _curWorkFlow.GetWFID("XLXSBJ_BJD"), ControlState);
              }

              // Once the record has detail rows in XLXSBJDMX, the date and category (the two
              // inputs GetJGBID uses) are locked and the detail button is enabled. With no rows,
              // the button is disabled.
              int nSL = GetBJMXSL(txtBJDID.Text.Trim());
              if (nSL > 0)
              {
                  datBJRQ.Enabled = false;
                  cbxBJFLID.Enabled = false;
                  btnBJMX.Enabled = true;
              }
              else
                  btnBJMX.Enabled = false;

              // These fields are always read-only; code fills them, not the user.
              txtBJDID.Enabled = false;
              txtWFState.Enabled = false;
              cbxTXYBMID.Enabled = false;
              txtTXYDH.Enabled = false;
              txtFJS.Enabled = false;
              txtWHR.Enabled = false;
              datWHSJ.Enabled = false;
              datYLDZSJQ.Enabled = false;
              datYLDZSJZ.Enabled = false;

              // The feedback button is enabled only in the Delete control state.
              btnBJFK.Enabled = (ControlState == TControlState.Delete);

              //附件信息的显示状态
              Boolean bShow = false;
              // Shows the extra-field area if any configuration row applies. A row applies when
              // its XSBZ list is empty or contains the current step, and its SYBJFLID list is
              // empty or contains the chosen category. OncbxBJFL_Changed repeats the same test.
              if (entity.dsFJXXSZ.Tables[0].Rows.Count > 0)
              {
                  foreach (DataRow dr in entity.dsFJXXSZ.Tables[0].Rows)
                  {
                      string sSXBZ = dr["XLXSBJKZXXSZ_XSBZ"].ToString().Trim();
                      // An empty step counts as 0010. For example, XSBZ "0010,0020" matches a
                      // record that has not yet entered the workflow.
                      string sWPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();
                      string sSYBJFLID = dr["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                      string sBJFLID = cbxBJFLID.SelectedValue.Trim();
                      if (!sSXBZ.Equals(""))
                      {
                          sSXBZ = "," + sSXBZ + ",";
                          if (!sSXBZ.Contains("," + sWPID + ","))
                              continue;
                      }
                      if (!sSYBJFLID.Equals(""))
                      {
                          sSYBJFLID = "," + sSYBJFLID + ",";
                          if (!sSYBJFLID.Contains("," + sBJFLID + ","))
                              continue;
                      }
                      // The first matching row is enough to show all three areas.
                      bShow = true;
                      break;
                  }
              }
              divBJZTLabel.Visible = bShow;
              divFJXXLabel.Visible = bShow;
              divFJXX.Visible = bShow;
              string REF_XZKHYQ = pzxx.CustomerRequirement;//选择客户要求
              string REF_KHJSLY = pzxx.CustomerSource;//客户接收来源
              // With customer source KH and requirement Q, the ID box is shown and the name box
              // narrows from 445 to 340 pixels and becomes read-only. In that case
              // txtKHID_TextChanged fills the name.
              if (REF_KHJSLY == "KH" && REF_XZKHYQ == "Q")
              {
                  txtKHID.Visible = true;
                  txtKH.Width = Unit.Pixel(340);
                  txtKH.Enabled = false;
              }
              else
              {
                  txtKHID.Visible = false;
                  txtKH.Width = Unit.Pixel(445);
                  txtKH.Enabled = true;
              }
          }


          /// <summary>
          /// 控制下拉列表
          /// </summary>
          protected override void SetComboxItems()
          {
              //报价分类【可扩展】
              string sSQL = string.Format(@"select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL where 1 = 1  ");
              // Option BJU012, when set, limits the category list through GetWhereEqual.
              if (!string.IsNullOrEmpty(base.GetOption("BJU012").Trim()))
              {
                  sSQL = sSQL + " and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", base.GetOption("BJU012").Trim());
              }
              // In Delete state, the stored category is added with an OR, so it is still among the
              // items even when the filters above exclude it.
              if (ControlState == TControlState.Delete)
                  sSQL = sSQL + "  or XLXSBJFL_BJFLID = '" + QuoteSql(cbxBJFLID.SelectedValue.Trim()) + "'";
              sSQL += " order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ";
              cbxBJFLID.ClearItems();
              TComboBox.SetComboBox("DBERP", cbxBJFLID, sSQL, false);

              //受益单位 
              sSQL = "select rtrim(GS_SYDWID) as ID,rtrim(GS_GSMC) as MC from GS where 1=1 and isnull(GS_TYBZ,'N')<>'Y'";
              // Option KZZXU003, when set, limits the unit list.
              if (!string.IsNullOrEmpty(base.GetOption("KZZXU003").Trim()))
              {
                  sSQL = sSQL + " and " + CMISproDataBase.GetWhereEqual("GS_SYDWID", base.GetOption("KZZXU003").Trim());
              }
              if (ControlState == TControlState.Delete)
                  sSQL = sSQL + "  or GS_SYDWID = '" + QuoteSql(cbxSYDWID.SelectedValue.Trim()) + "'";
              sSQL += " order by GS_SYDWID  ";
              cbxSYDWID.ClearItems();
              TComboBox.SetComboBox("DBERP", cbxSYDWID, sSQL, false);

              //交接邮件部门
              sSQL = "select distinct rtrim(BM_BMID) as ID, BM_MC as MC from BM  ";
              // This department select is reused below as the base for the sales department list
              // before any order by is added.
              sSQL += " where 1=1 and isnull(BM_TYBZ,'N')<>'Y'  ";
              cbxTXYBMID.ClearItems();
              if (ControlState == TControlState.Delete)
                  TComboBox.SetComboBox("DBERP", cbxTXYBMID, sSQL + " or BM_BMID = '" + QuoteSql(cbxXSBMID.SelectedValue.Trim()) + "' ", true);
              else
                  TComboBox.SetComboBox("DBERP", cbxTXYBMID, sSQL, true);

              //销售部门
              if (!string.IsNullOrEmpty(base.GetOption("HJU006").Trim()))
              {
                  // The sales department list extends the select above with option HJU006 and the
                  // chosen unit. cbxSYDWID must therefore be filled earlier in this method, which
                  // it is.
                  sSQL = sSQL + " and " + CMISproDataBase.GetWhereEqual("BM_BMID", base.GetOption("HJU006").Trim());
              }
              if (!string.IsNullOrEmpty(cbxSYDWID.SelectedValue.Trim()))
                  sSQL = sSQL + " and BM_SYDWID = '" + QuoteSql(cbxSYDWID.SelectedValue.Trim()) + "'";
              if (ControlState == TControlState.Delete)
                  sSQL = sSQL + " or BM_BMID = '" + QuoteSql(cbxXSBMID.SelectedValue.Trim()) + "' ";
              sSQL += " order by rtrim(BM_BMID) ";
              cbxXSBMID.ClearItems();
              TComboBox.SetComboBox("DBERP", cbxXSBMID, sSQL, false);

              //销售员
              sSQL = "select XSY_TXY as ID ,case when ISNULL(XSY_ZJM,' ') = ' ' then XSY_TXY else rtrim(XSY_ZJM) || '|' || XSY_TXY end as MC from XSY left join BM on BM_BMID = XSY_BMID left join GS on GS_SYDWID = BM_SYDWID ";
              // Lists only the current user's own XSY rows plus the salesperson already selected,
              // so a stored salesperson stays selectable. Items show ZJM|TXY, or just TXY when ZJM
              // is blank.
              sSQL += " where 1=1 and ISNULL(XSY_TYBZ,'N') <> 'Y' and (XSY_GH ='" + QuoteSql(tSession.UserId) + "' or XSY_TXY= '" + QuoteSql(cbxTXY.SelectedValue.Trim()) + "') ";
              sSQL += " order by rtrim(BM_BMID) ";
              cbxTXY.ClearItems();
              TComboBox.SetComboBox("DBERP", cbxTXY, sSQL, false);
              cbxTXY.ShowValue = false;

              //出账交接邮件 
              cbxCZJSXY.ClearItems();
              // Fixed three-item list: blank, Y and N.
              cbxCZJSXY.Items.Add(new ListItem("", ""));
              cbxCZJSXY.Items.Add(new ListItem("有", "Y"));
              cbxCZJSXY.Items.Add(new ListItem("无", "N"));
              cbxCZJSXY.ShowValue = false;

              //向导式维护客户属地省市
              if (ControlState == TControlState.Delete)
              {
                  // In Delete state the province list holds only the stored province, and the city
                  // list holds that province's cities.
                  TComboBox.SetComboBox("DBERP", cbxKHSZDPRO, string.Format("select XZQH_XZQHID,XZQH_PROVINCE from XZQH where XZQH_XZQHID = '{0}' and XZQH_XZQHID <> '86' ORDER BY XZQH_XZQHID ", QuoteSql(cbxKHSZDPRO.SelectedValue.Trim())), true);
                  TComboBox.SetComboBox("DBERP", cbxKHSZDCITY, string.Format("select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = '{0}' and XZQH_XZQHID <> '86'  ORDER BY XZQH_XZQHID ", QuoteSql(cbxKHSZDPRO.SelectedValue.Trim())), true);
              }
              else
              {
                  // Otherwise all provinces with parent 86 are listed. The city list is filled
                  // only when a province is already chosen, with a blank first item and
                  // blank-named cities skipped, in the same way as the province change handler.
                  TComboBox.SetComboBox("DBERP", cbxKHSZDPRO, "select XZQH_XZQHID,XZQH_PROVINCE from XZQH where XZQH_FID = '86' ORDER BY XZQH_XZQHID ", true);
                  if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
                  {
                      TDatabase db = TContextDatabases.GetDatabase("DBERP");
                      SqlBuilder tsql = new SqlBuilder(db);
                      tsql.Clear();
                      tsql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                      tsql.Add(" order by XZQH_XZQHID ");
                      tsql.ParamByName("pFID").Value = cbxKHSZDPRO.SelectedValue.Trim();
                      DataSet ds = db.OpenDataSet(tsql);
                      cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                      if (ds.Tables[0].Rows.Count > 0)
                      {
                          for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                          {
                              if (!ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim().Equals(""))
                              {
                                  cbxKHSZDCITY.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim(), ds.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                              }
                          }
                      }
                  }
              }
              // The base hook runs after all combos are filled.
              base.SetComboxItems();
          }


          /// <summary>
          /// 保存前
          /// </summary>
          /// <param name="sender"></param>
          /// <param name="e"></param>
          /// <returns ></returns>
          protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
          {
              // Stamps the maintainer and derives the stored region. For new and copied records it
              // also obtains a record ID and sets the applicant. Last, it picks CLHQJGBID before
              // the base save continues.
              txtWHR.Text = tSession.UserName;
              datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
              txtWHRID.Value = tSession.UserId;

              //更新省市ID
              if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
              {
                  // The city wins over the province; with neither chosen, the region is stored
                  // empty.
                  txtXZQHID.Value = cbxKHSZDCITY.SelectedValue.Trim();
              }
              else if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
              {
                  txtXZQHID.Value = cbxKHSZDPRO.SelectedValue.Trim();
              }
              else
              {
                  txtXZQHID.Value = "";
              }

              //获取记录标识
              if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
              {
                  string errMsg = string.Empty;
                  string sBJDID = string.Empty;
                  // XLBJDUtils.GetBJDID builds the new ID from region, category and unit for
                  // module 100860061. Any returned error text cancels the save.
                  XLBJDUtils.GetBJDID(txtXZQHID.Value.Trim(), cbxBJFLID.SelectedValue.Trim(), cbxSYDWID.SelectedValue.Trim(), 100860061, ref sBJDID, ref errMsg);
                  if (!string.IsNullOrEmpty(errMsg))
                  {
                      ShowMessage(errMsg);
                      return false;
                  }

                  // The applicant fields are set only here, so an edit never changes the original
                  // applicant.
                  txtBJDID.Text = sBJDID;
                  txtSQR.Value = tSession.UserName;
                  txtSQRGH.Value = tSession.UserId;
                  txtSQRID.Value = tSession.RYID;
                  txtSQRQ.Value = System.DateTime.Now.ToString().Trim();
              } 

              //获取价格HQID 
              if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", QuoteSql(cbxBJFLID.SelectedValue.Trim()))))
              {
                  // A category with rows in XLXSBJFLBJRHQCL gets the fixed value ZZZZZZZZ. Any
                  // other category copies the price table ID chosen by GetJGBID.
                  txtCLHQJGBID.Value = "ZZZZZZZZ"; 
              } 
              else
              {
                  txtCLHQJGBID.Value = txtJGBID.Value;
              }

              return base.Master_BeforeSaveAction(sender, e);
          } 

          /// <summary>
          /// 数据合法性检查
          /// </summary>
          /// <returns ></returns>
          protected override bool DataLogicValid()
          {
              // Checks fields in a fixed order, and the first failure shows its message and
              // cancels. Required fixed fields come first, then the customer and project rules
              // from the config. Last, it collects the extra-field values into entity.sFJXXParams
              // for AfterSave.
              if (cbxBJFLID.SelectedValue.Trim().Equals(""))
              {
                  ShowMessage("报价分类不允许为空！");
                  return false;
              }
              if (datBJRQ.Text.Trim().Equals(""))
              {
                  ShowMessage("报价日期不允许为空！");
                  return false;
              }
              if (cbxSYDWID.SelectedValue.Trim().Equals(""))
              {
                  ShowMessage("销售单位不允许为空！");
                  return false;
              }

              if (cbxXSBMID.SelectedValue.Trim().Equals(""))
              {
                  ShowMessage("销售部门不允许为空！");
                  return false;
              }

              if (cbxTXY.SelectedValue.Trim().Equals(""))
              {
                  ShowMessage("销售员不允许为空！");
                  return false;
              }
              // CustomerTitle and ProjectTitle set to Y make customer and project mandatory.
              BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(100860061);
              if (pzxx.CustomerTitle == "Y")
              {
                  if (txtKH.Text.Trim().Equals(""))
                  {
                      ShowMessage("客户不允许为空！");
                      return false;
                  }
              }
              if (pzxx.ProjectTitle == "Y")
              {
                  if (txtXM.Text.Trim().Equals(""))
                  {
                      ShowMessage("项目不允许为空！");
                      return false;
                  }
              }
              // With requirement Q, a typed customer name must exist: in KH and not disabled for
              // source KH, or in KHXX for source KHXX. Any other source skips the check.
              if (!txtKH.Text.Trim().Equals("") && pzxx.CustomerRequirement == "Q")
              {
                  if (pzxx.CustomerSource == "KH")
                  {
                      if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select  1 from KH where KH_MC='{0}' and ISNULL(KH_TYBZ,'N') <> 'Y' ", QuoteSql(txtKH.Text.Trim()))))
                      {
                          ShowMessage("客户不存在或已停用！");
                          return false;
                      }
                  }
                  else if (pzxx.CustomerSource == "KHXX")
                  {
                      if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select  1 from KHXX where KHXX_MC = '{0}' ", QuoteSql(txtKH.Text.Trim()))))
                      {
                          ShowMessage("客户不存在！");
                          return false;
                      }
                  }
              }
              // With requirement Q and source YXXM, the project must exist. When the customer
              // comes from KHXX, the project must also be linked to that customer through
              // KHXX_CRMKHID.
              if (!txtXM.Text.Trim().Equals("") && pzxx.ProjectRequirement == "Q")
              {
                  if (pzxx.ProjectSource == "YXXM")
                  {
                      if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select  1 from YXXM where YXXM_MC='{0}'  ", QuoteSql(txtXM.Text.Trim()))))
                      {
                          ShowMessage("项目不存在！");
                          return false;
                      }
                      if (!txtKH.Text.Trim().Equals("") && pzxx.CustomerSource == "KHXX")
                      {
                          if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select  1 from YXXM left join KHXX on KHXX_CRMKHID = YXXM_CRMKHID where YXXM_MC = '{0}' and  KHXX_MC ='{1}' ", QuoteSql(txtXM.Text.Trim()), QuoteSql(txtKH.Text.Trim()))))
                          {
                              ShowMessage("项目不属于当前客户！");
                              return false;
                          }
                      }
                  }
              }

              // The collection is skipped when the block is hidden, and AfterSave then writes
              // nothing.
              if (divFJXX.Visible)
              {
                  string sErrorName = "";
                  DataSet ds = entity.dsFJXXSZ;
                  // The dictionary is rebuilt on every validation, so stale keys from an earlier
                  // attempt are not written.
                  entity.sFJXXParams.Clear();
                  for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                  {
                      string sSXBZ = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_XSBZ"].ToString().Trim();
                      // The same step and category tests as the display decide whether a row
                      // counts at all.
                      string sWPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();
                      if ((!sSXBZ.Equals("")))
                      {
                          sSXBZ = "," + sSXBZ + ",";
                          if (!sSXBZ.Contains("," + sWPID + ","))
                              continue;
                      }

                      string sSYBJFLID = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                      string sBJFLID = cbxBJFLID.SelectedValue.Trim();
                      if ((!sSYBJFLID.Equals("")))
                      {
                          sSYBJFLID = "," + sSYBJFLID + ",";
                          if (!sSYBJFLID.Contains("," + sBJFLID + ","))
                              continue;
                      }

                      // A row whose WHBZ list lacks the current step is skipped. Its column is
                      // then absent from the dictionary and left unchanged by AfterSave.
                      string sWHBZ = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_WHBZ"].ToString().Trim();
                      if ((!sWHBZ.Equals("")))
                      {
                          sWHBZ = "," + sWHBZ + ",";
                          if (!sWHBZ.Contains("," + sWPID + ","))
                              continue;
                      }

                      // Control IDs are the type prefix (txt, cbx or dat) plus "XLXSBJKZXX_" plus
                      // DYZD, matching the names LoadFJXX creates. A control that is not found
                      // leaves the value empty.
                      string sCtrlName = "XLXSBJKZXX_" + ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                      string sValue = "";
                      // SJLX A is numeric, B is text (SRFS picks a text box, combo or checked
                      // list), D is multi-line text, and C is a date.
                      if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("A"))
                      {
                          gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txt" + sCtrlName);
                          if (txt != null)
                              sValue = txt.Value.ToString();
                          // A numeric 0 counts as empty, so the required check below treats it as
                          // missing.
                          if (sValue.Equals("0"))
                              sValue = "";
                      }
                      else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("B"))
                      {
                          if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("A"))
                          {
                              gtTextBox txt = (gtTextBox)Master.ContentFormControl.FindControl("txt" + sCtrlName);
                              if (txt != null)
                                  sValue = txt.Text.Trim();
                          }
                          else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("B"))
                          {
                              gtComboBox cbx = (gtComboBox)Master.ContentFormControl.FindControl("cbx" + sCtrlName);
                              if (cbx != null)
                              {
                                  sValue = cbx.SelectedValue.Trim();
                                  // A combo or checked-list value over 250 bytes in GB2312, as
                                  // counted by getStringByte, cancels the save.
                                  if (getStringByte(sValue) > 250)
                                  {
                                      ShowMessage(ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MC"].ToString().Trim() + "的选项长度已超过250字节，请重新选择！");
                                      return false;
                                  }
                              }                                  
                          }
                          else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("C"))
                          {
                              gtCheckedDropDownList cbx = (gtCheckedDropDownList)Master.ContentFormControl.FindControl("cbx" + sCtrlName);
                              if (cbx != null)
                              {
                                  sValue = cbx.SelectedValue.Trim();
                                  if (getStringByte(sValue) > 250)
                                  {
                                      ShowMessage(ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MC"].ToString().Trim() + "的选项长度已超过250字节，请重新选择！");
                                      return false;
                                  }
                              }
                          }
                      }
                      else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("D"))
                      {
                          if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("A"))
                          {
                              gtTextBox txt = (gtTextBox)Master.ContentFormControl.FindControl("txt" + sCtrlName);
                              if (txt != null)
                                  sValue = txt.Text.Trim();
                          }
                      }
                      else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("C"))
                      {
                          gtDateTimeTextBox dat = (gtDateTimeTextBox)Master.ContentFormControl.FindControl("dat" + sCtrlName);
                          if (dat != null)
                              sValue = dat.Text.Trim();
                          // An empty date is stored as null instead of an empty string.
                          if (sValue.Equals(""))
                              sValue = null;
                      } 

                      // Handles empty required fields (BT = Y).
                      if (string.IsNullOrEmpty(sValue) && ds.Tables[0].Rows[i]["BT"].ToString().Equals("Y"))
                      {
                          // An empty required field whose column contains KZSZ does not block the
                          // save. Its name is gathered for a single notice after the loop, and any
                          // other empty required field cancels the save at once.
                          if (sCtrlName.Contains("KZSZ"))
                          {
                              if (!sErrorName.Equals(""))
                                  sErrorName += "、";
                              sErrorName += ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MC"].ToString().Trim();
                          }
                          else
                          {
                              ShowMessage(ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MC"].ToString().Trim() + "不允许为空！");
                              return false;
                          }
                      }

                      // The value is stored even when empty or null, so AfterSave writes it to the
                      // column.
                      entity.sFJXXParams.Add(sCtrlName, sValue);
                  }
                  // The gathered names are joined with "、" in one message, and validation then
                  // goes on to the base check.
                  if (!sErrorName.Equals(""))
                      ShowMessage(sErrorName + "存入0值！");
              }            

              return base.DataLogicValid();
          }

          protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
          {
              // The base delete runs first, then XLBJDUtils.AfterDeleteBJD on the same database
              // object.
              base.AfterDelete(db, ref ActionIsDone);

              SqlBuilder tsql = new SqlBuilder(db);
              XLBJDUtils.AfterDeleteBJD(db, tsql, txtBJDID.Text.Trim());
          }
          protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
          {
              // Deleting is refused once any XLXSBJYLZD row refers to the record.
              string sSQL = string.Format("select top 1 XLXSBJYLZD_BJDID from XLXSBJYLZD where XLXSBJYLZD_BJDID='{0}'", QuoteSql(txtBJDID.Text.Trim()));
              if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
              {
                  ShowMessage("已申请材料用量制定，不允许删除！");
                  return false;
              }

              // Deleting is also refused when a BJD row with the same ID exists.
              sSQL = string.Format("select 1 from BJD where BJD_BJDID='{0}'", QuoteSql(txtBJDID.Text.Trim()));
              if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
              {
                  ShowMessage("报价单已反馈，不允许删除！");
                  return false;
              }

              // XLBJDUtils.UpdateTJBZ is called with "Delete" only after both checks pass, and
              // before the base delete action.
              XLBJDUtils.UpdateTJBZ(txtBJDID.Text.Trim(), "Delete");

              return base.Master_BeforeDeleteAction(sender, e);
          }


          /// <summary>
          /// 上传附件之前
          /// </summary>
          protected override void BeforeAttach()
          {
              // The attachment component is told which client element holds the attachment count.
              attDoc.FJSComponentName = txtFJS.ClientID;
              // The condition names the record whose row the attachment component updates. The
              // quote is doubled by QuoteSql.
              attDoc.UpdCondition = string.Format("XLXSBJD_BJDID='{0}'", QuoteSql(txtBJDID.Text.Trim()));

              //设置选择模版文件路径
              string filter = XLBJDUtils.GetAttDocFilter();
              // An empty filter from XLBJDUtils leaves the component's own filter in place.
              if (!filter.Equals(""))
              {
                  attDoc.Filter = filter;
              }
              base.BeforeAttach();
          }

          /// <summary>
          /// 工作流操作后
          /// </summary>
          /// <param name="Sender"></param>
          /// <param name="Action"></param>
          protected override void Master_wfAfterActionEvent(BraraRia.N_WORKFLOW.TWorkflow Sender, BraraRia.N_MISPRO.TWFAction Action, bool ActionIsDone)
          {
              // After a completed workflow action, copies the workflow's ID, step, awaiter,
              // handler, instance and action name into XLXSBJD, and refreshes the step shown.
              base.Master_wfAfterActionEvent(Sender, Action, ActionIsDone);
              // Nothing is written when the action was not carried out.
              if (!ActionIsDone)
                  return;

              TDatabase db = Sender.dbe;

              //Sender的属性值不会变化
              string sSQL = "update XLXSBJD set XLXSBJD_WFID = '{0}', XLXSBJD_WPID = '{1}', XLXSBJD_WFAWAITER= '{2}', XLXSBJD_WFHANDLER = '{3}', XLXSBJD_WFINST = {4}, XLXSBJD_ACTNAME = '{5}' where XLXSBJD_BJDID = '{6}'";
              // Sender.WFInst goes in without quotes as a number; every other value passes through
              // QuoteSql.
              db.ExecSQL(string.Format(sSQL, QuoteSql(Sender.WFID), QuoteSql(Sender.WPID), QuoteSql(Sender.Awaiter), QuoteSql(Sender.Handler), Sender.WFInst, QuoteSql(Sender.GetWFActionName(Action)), QuoteSql(txtBJDID.Text.Trim())));
              txtWFState.Text = _curWorkFlow.GetWPName(Sender.WFID, Sender.WPID);

              // Two different tests follow. The mapped step ID ZZZZ triggers XLBJD_BDOBill.InsBJPS
              // on the workflow's own database, while the raw WPID ZZZZ triggers
              // UpdateQuoteCompletion.
              string sBZSWID = Utils.WFGetBZSWID(Sender.WFID, Sender.WPID);
              SqlBuilder tsql = new SqlBuilder(Sender.dbe);
              if (sBZSWID == "ZZZZ") // 报价完成
              {

                  string sPSID = "";
                  bool bPS = false;
                  //插入配送单上，并分配配送人员
                  XLBJD_BDOBill.InsBJPS(tsql, Sender.dbe, Sender, Action, txtBJDID.Text.Trim(), tSession, "100860061", ref sPSID, ref bPS);

                  // Dispatch runs only when InsBJPS reports through bPS that it made an entry, and
                  // it uses the sPSID it returned.
                  if (bPS)
                  {
                      XLBJD_BDOBill.DispatchtoZZZZ(sPSID, tSession);
                  }
              }
              //更新报价完成时间
              if (Sender.WPID.Equals("ZZZZ"))
                  XLBJDUtils.UpdateQuoteCompletion(txtBJDID.Text.Trim());
          } 

          protected override void OnPreRender(EventArgs e)
          {
              // After the base pre-render, registers the browser script for the customer and
              // project suggestion lists.
              base.OnPreRender(e);

              //在客户输入框中自动检索
              string sScript = ""; 
              // edtKeyUp splits hidKH on "$$," into entries of the form "name↑code". It keeps each
              // entry containing the typed text, or that text in upper case, and lists the name
              // part in lstUSR. It does nothing when txtKH is read-only or the key is Tab. The
              // script also sets the page body's click handler so a click anywhere hides the
              // lists.
              string sPre = @"
            function getPos(el,sProp)  
            {
                var iPos = 0; 
                while (el!=null)  
                {
                    iPos+=el['offset' + sProp] 
                    el = el.offsetParent
                } 
                return iPos;
            }  
            //在客户输入框中自动检索            
            function edtKeyUp(el,m)
            {               
                if(document.getElementById('" + txtKH.ClientID + @"').readOnly)
                    return;
                if(event.keyCode == 9)
                    return;
                var sUsers,sRYList,lstBox;
                sUSR= el.value;
                sUsers=document.getElementById('" + hidKH.ClientID + @"').value;
                lstBox=document.getElementById('lstUSR');                
                lstBox.length=0;
                sRYList=sUsers.split('$$,');
                for(var i=0; i<sRYList.length; i++)
                {
                    var sItem,sUSR;
                    sItem=sRYList[i];
                    if((sRYList[i].indexOf(sUSR)>=0) || (sRYList[i].indexOf(sUSR.toUpperCase())>=0))
                    {  var item;
                       item = sItem.split('↑');
                       if (item[0] != '')
                         lstBox.options.add(new Option(item[0]));   
                    }                
                }
                document.getElementById('btnSel').value=el.id;
//                event.keyCode=0; 
                event.returnValue=false;               
                if(lstBox.length==0)
                    m.style.display='none';
                if(lstBox.length==1)
                {
                  if (lstBox.options[0].text =='')
                  {m.style.display='none';
                  }
                  else if (event.keyCode == 13) m.style.display='none';
                       else m.style.display='';
                }
                if(lstBox.length>1)
                {
                    m.style.display='';                  
                }  
                m.style.pixelLeft =getPos(el,'Left');   
                if((event.keyCode==40)&&(idSel.style.display==''))                
                {
                  var lstBox=document.getElementById('lstUSR');
                  lstBox.focus();
                  if(lstBox.length>0)
                    lstBox.selectedIndex=0;
                }
                
            }

            var isin=false;
            function selectme(obj)
            {
                if(!isin||obj)
                {
                    idSel.style.display='none';
                    idSel2.style.display='none';
                } 
            }
            function lstUSRClick()
            {
                var edtSend
                var lstBox=document.getElementById('lstUSR');
                var ss=lstBox.options[lstBox.selectedIndex].text;
//                event.keyCode=0; 
                event.returnValue=false;          
                edtSend= document.getElementById(document.getElementById('btnSel').value);
                edtSend.value=ss;
                idSel.style.display='none';    
                edtSend.focus();
            }


            /* 以下使窗体点击时selectme(obj)函数被激活： */
            myActivation='selectme(null)';
            if(document.body.onclick)
            {
            eval(document.body.onclick.toString().replace('anonymous()','bodyclick()'));
            document.body.onclick=new Function('bodyclick();'+myActivation);
            }
            else document.body.onclick=new Function(myActivation);

            function cc() 
            { 
             var e = event.srcElement; 
             var r =e.createTextRange(); 
             r.moveStart('character',e.value.length); 
             r.collapse(true); 
             r.select(); 
            } 

            ";

            // edtKeyUp2 splits hidXM entries of the form "name↑code##customer" and lists only
            // projects whose customer equals the current txtKH value. It uses lstUSR2 and btnSel2
            // in the same way edtKeyUp uses lstUSR and btnSel.
            string sPre1 = @"
 
            //在项目输入框中自动检索          
            function edtKeyUp2(el,m)
            {               
                if(document.getElementById('" + txtXM.ClientID + @"').readOnly)
                    return; 
                if(event.keyCode == 9)
                    return;              
                var sUsers,sRYList,lstBox;
                sUSR= el.value;
                sUsers=document.getElementById('" + hidXM.ClientID + @"').value;               
                lstBox=document.getElementById('lstUSR2');                
                lstBox.length=0;
                sRYList=sUsers.split('$$,');
                for(var i=0; i<sRYList.length; i++)
                {
                    var sItem,sUSR;
                    sItem=sRYList[i].split('##');
                    if(((sItem[0].indexOf(sUSR)>=0) || (sItem[0].indexOf(sUSR.toUpperCase())>=0)) && (sItem[1]==document.getElementById('" + txtKH.ClientID + @"').value.trim()))
                    {  var item;
                       item = sItem[0].split('↑');
                       lstBox.options.add(new Option(item[0]));  
                    }  
                }
                document.getElementById('btnSel2').value=el.id;
//                event.keyCode=0; 
                event.returnValue=false;              
                if(lstBox.length==0)
                    m.style.display='none';
                if(lstBox.length==1)
                {
                  if (lstBox.options[0].text =='')
                  {m.style.display='none';
                  }
                  else if (event.keyCode == 13) m.style.display='none';
                       else m.style.display='';
                }
                if(lstBox.length>1)
                {
                    m.style.display='';                  
                }  
                m.style.pixelLeft =getPos(el,'Left'); 

                if((event.keyCode==40)&&(idSel2.style.display==''))                
                {
                  var lstBox=document.getElementById('lstUSR2');
                  lstBox.focus();
                  if(lstBox.length>0)
                    lstBox.selectedIndex=0;
                }                              
            }

            var isin2=false;
            function selectme2(obj)
            {
            if(!isin2||obj)
            {
                idSel.style.display='none';
                idSel2.style.display='none';} 
            }
            function lstUSR2Click()
            {
                var edtSend
                var lstBox=document.getElementById('lstUSR2');
                var ss=lstBox.options[lstBox.selectedIndex].text;
//                event.keyCode=0; 
                event.returnValue=false;          
                edtSend= document.getElementById(document.getElementById('btnSel2').value);
                edtSend.value=ss;
                idSel2.style.display='none';    
                edtSend.focus();                                    
            }


            /* 以下使窗体点击时selectme2(obj)函数被激活： */
//            myActivation='selectme2(null)';
//            if(document.body.onclick)
//            {
//            eval(document.body.onclick.toString().replace('anonymous()','bodyclick()'));
//            document.body.onclick=new Function('bodyclick();'+myActivation);
//            }
//            else document.body.onclick=new Function(myActivation);

            function cc2() 
            { 
             var e = event.srcElement; 
             var r =e.createTextRange(); 
             r.moveStart('character',e.value.length); 
             r.collapse(true); 
             r.select(); 
            } 

            ";
            // The server-side ClientIDs are built into the script text, so it always points at
            // this page's rendered element IDs.
            sScript+=sPre;
            sScript+=sPre1;
            // Registered under one key with script tags added, once per render.
            Page.ClientScript.RegisterStartupScript(GetType(), "Script_PreRender", sScript, true);
          }

          /// <summary>
          /// 控件ID和加密代码类映射
          /// </summary>
          /// <param name="ComponentID"></param>
          /// <returns></returns>
          protected override string CodeClass(string ComponentID)
          {
              
              //客户和项目的检索条件
              string sFilter = GetOption("HJU038").Trim();
              // Extends the base result with a lookup query for the customer, customer-ID and
              // project inputs. Option HJU038 "ZJ" restricts results to the current user as owner,
              // and "BM" to salespeople in the user's department.
              string sResult = base.CodeClass(ComponentID);

              // For txtKH, the customer source picks KH (enabled rows only) or KHXX; with any
              // other source nothing is added.
              if (ComponentID.ToUpper().Trim().Equals("TXTKH"))
              {
                  TDatabase db = TContextDatabases.GetDatabase("DBERP");
                  SqlBuilder tsql = new SqlBuilder(db);
                  string REF_KHJSLY = "";
                  BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(100860061);
                  if (!string.IsNullOrEmpty(pzxx.CustomerSource))
                      REF_KHJSLY = pzxx.CustomerSource;
                  if (REF_KHJSLY.Equals("KH"))
                  {
                      sResult += "!select KH_KHID as CODE, KH_MC as MESSAGE from KH where 1=1 and isnull(KH_TYBZ,'N') <> 'Y' ";
                      // "ZJ" matches KH_TXY against the session user name; "BM" matches KH_TXY
                      // against every XSY_TXY in the user's RzBmId department.
                      if (sFilter.Trim().Equals("ZJ"))
                      {
                          sResult += string.Format("and KH_TXY='{0}'", QuoteSql(tSession.UserName.Trim()));
                      }
                      else if (sFilter.Trim().Equals("BM"))
                      {
                          sResult += string.Format("and KH_TXY in (select XSY_TXY from XSY where XSY_BMID='{0}')", QuoteSql(UserUtils.GetUser(tSession.UserId).RzBmId));
                      }
                      sResult += " order by CODE";
                  }
                  else if (REF_KHJSLY.Equals("KHXX"))
                  {
                      sResult += "!select KHXX_CRMKHID as CODE, KHXX_MC as MESSAGE from KHXX where 1=1 ";
                      if (sFilter.Trim().Equals("ZJ"))
                      {
                          sResult += string.Format("and KHXX_FZR='{0}'", QuoteSql(tSession.UserName.Trim()));
                      }
                      else if (sFilter.Trim().Equals("BM"))
                      {
                          sResult += string.Format("and KHXX_FZR in (select XSY_TXY from XSY where XSY_BMID='{0}')", QuoteSql(UserUtils.GetUser(tSession.UserId).RzBmId));
                      }
                      sResult += " order by CODE";
                  }
              }

              // txtKHID appends "!!" followed by a KH query whose message is "name|TXY", or just
              // the name when TXY is blank.
              if (ComponentID.ToUpper().Trim().Equals("TXTKHID"))
              {
                  sResult += "!!select KH_KHID as CODE, case when isnull(KH_TXY,' ') = ' ' then KH_MC else rtrim(KH_MC) || '|' || KH_TXY end as MESSAGE from KH where 1=1 and isnull(KH_TYBZ,'N') <> 'Y' ";
                  if (sFilter.Trim().Equals("ZJ"))
                  {
                      sResult += string.Format("and KH_TXY='{0}'", QuoteSql(tSession.UserName.Trim()));
                  }
                  else if (sFilter.Trim().Equals("BM"))
                  {
                      sResult += string.Format("and KH_TXY in (select XSY_TXY from XSY where XSY_BMID='{0}')", QuoteSql(UserUtils.GetUser(tSession.UserId).RzBmId));
                  }
                  sResult += " order by CODE";
              }

              // txtXM gets a project query only when the project source is YXXM.
              if (ComponentID.ToUpper().Trim().Equals("TXTXM"))
              {
                  string REF_XMJSLY = "";//项目接收来源
                  BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(100860061);
                  if (!string.IsNullOrEmpty(pzxx.ProjectSource))
                      REF_XMJSLY = pzxx.ProjectSource;
                  if (REF_XMJSLY.Equals("YXXM"))
                  {
                      sResult += "!select YXXM_XMID as CODE, YXXM_MC as MESSAGE from YXXM order by CODE";
                  }
              }

              return sResult;
          }

          //设置交接邮件人信息
          private void GetXSYXX(string TXY)
          {
              // Looks up an enabled salesperson by TXY and takes the first row ordered by
              // BM_SYDWID. A mobile number wins over a landline. When the row has neither, or has
              // no department, the controls keep their current values.
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              SqlBuilder tsql = new SqlBuilder(db);
              tsql.Add(" select XSY_SJ,XSY_DH,XSY_BMID,BM_MC,isnull(BM_SYDWID,'ZZZZ') as BM_SYDWID from XSY ");
              tsql.Add(" left join BM on BM_BMID = XSY_BMID ");
              tsql.Add(" where 1=1 and ISNULL(XSY_TYBZ,'N') <> 'Y' and XSY_TXY = :pTXY ");
              tsql.Add(" order by BM_SYDWID ");
              tsql.ParamByName("pTXY").Value = TXY.Trim();
              DataSet ds = db.OpenDataSet(tsql);
              // An unknown salesperson leaves both fields unchanged, which is why OncbxTXY_Changed
              // clears them first.
              if (ds.Tables[0].Rows.Count > 0)
              {
                  if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim()))
                      txtTXYDH.Text = ds.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim();
                  else if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["XSY_DH"].ToString().Trim()))
                      txtTXYDH.Text = ds.Tables[0].Rows[0]["XSY_DH"].ToString().Trim();
                  if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim()))
                      cbxTXYBMID.SelectedValue = ds.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim();
              }
          }

          /// <summary>
          /// 获取详细产品数量
          /// </summary>
          /// <param name="sBJDID"></param>
          /// <returns></returns>
          private int GetBJMXSL(string sBJDID)
          {
              // Returns how many XLXSBJDMX rows belong to the record, counted from the fetched
              // rows; an empty ID gives whatever rows match an empty ID.
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              SqlBuilder tsql = new SqlBuilder(db);
              tsql.Add(" select XLXSBJDMX_BJDID from XLXSBJDMX ");
              tsql.Add(" where 1 = 1 and XLXSBJDMX_BJDID =:XLXSBJD_BJDID ");
              tsql.ParamByName("XLXSBJD_BJDID").Value = sBJDID;
              DataSet ds = db.OpenDataSet(tsql);
              return ds.Tables[0].Rows.Count;
          }

          //获取默认报价分类
          private string GetMRBJFL()
          {
              // Returns the first enabled category, ordered by XSXH then ID and limited by option
              // BJU012, or "" when none qualifies.
              string sResult = "";
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              SqlBuilder tsql = new SqlBuilder(db);
              tsql.Add(" select XLXSBJFL_BJFLID from XLXSBJFL where 1=1 and isnull(XLXSBJFL_TYBZ,'N') <> 'Y' ");
              // Categories that have any XLXSBJFLKH rows are never chosen as the default.
              tsql.Add(" and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID)");
              string sSQL1 = base.GetOption("BJU012");
              if (!sSQL1.Equals(""))
              {
                  tsql.Add("and  " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", sSQL1));
              }
              tsql.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
              DataSet ds = db.OpenDataSet(tsql);
              if (ds.Tables[0].Rows.Count > 0)
              {
                  sResult = ds.Tables[0].Rows[0]["XLXSBJFL_BJFLID"].ToString().Trim();
              }
              return sResult;
          }

          //获取默认价格BID
          private string GetJGBID()
          {
              // Returns the first key in the dictionary XLBJDUtils.GetJGBIDByXSQYID gives for the
              // current category and date, or "" when it is empty.
              string sResult = "";
              Dictionary<string, string> dicJGB = XLBJDUtils.GetJGBIDByXSQYID("", cbxBJFLID.SelectedValue.Trim(), datBJRQ.Text.Trim(), "");
              foreach (string key in dicJGB.Keys)
              {
                  sResult = key;
                  break;
              }
              return sResult;
          }

          /// <summary>
          /// 新建时带出销售员默认信息
          /// </summary>
          private void SetNewMRBJXX()
          {
              // Loads the current user's first enabled XSY row, ordered by BM_SYDWID. It fills
              // salesperson, phone, both department combos and unit; with no row, the form is left
              // unchanged.
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              SqlBuilder tsql = new SqlBuilder(db);
              tsql.Add(" select XSY_TXY,XSY_ZJM,XSY_SJ,XSY_DH,XSY_BMID,BM_MC,isnull(BM_SYDWID,'ZZZZ') as BM_SYDWID from XSY ");
              tsql.Add(" left join BM on BM_BMID = XSY_BMID ");
              tsql.Add(" left join GS on GS_SYDWID = BM_SYDWID ");
              tsql.Add(" where 1=1 and ISNULL(XSY_TYBZ,'N') <> 'Y' and XSY_GH = :pGH ");
              tsql.Add(" order by BM_SYDWID ");
              tsql.ParamByName("pGH").Value = tSession.UserId;
              DataSet ds = db.OpenDataSet(tsql);
              if (ds.Tables[0].Rows.Count > 0)
              {
                  //默认销售代表（登录用户对应）
                  cbxTXY.SelectedValue = ds.Tables[0].Rows[0]["XSY_TXY"].ToString().Trim();
                  if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim()))
                      txtTXYDH.Text = ds.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim();
                  else if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["XSY_DH"].ToString().Trim()))
                      txtTXYDH.Text = ds.Tables[0].Rows[0]["XSY_DH"].ToString().Trim();
                  if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim()))
                  {
                      //带出销售部门
                      cbxTXYBMID.SelectedValue = ds.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim();
                      cbxXSBMID.SelectedValue = ds.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim();
                  }
                  // The select turns a null unit into ZZZZ, and that value is skipped so the unit
                  // combo is not set to it.
                  if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["BM_SYDWID"].ToString().Trim())
                      && !ds.Tables[0].Rows[0]["BM_SYDWID"].ToString().Trim().Equals("ZZZZ"))
                      cbxSYDWID.SelectedValue = ds.Tables[0].Rows[0]["BM_SYDWID"].ToString().Trim();
              }
          }

          /// <summary>
          /// 复制时带出权属信息
          /// </summary>
          private void SetCopyMRBJXX()
          {
              // Same lookup as SetNewMRBJXX, but only salesperson, phone and TXYBMID are set; the
              // sales department and unit copied from the source record stay.
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              SqlBuilder tsql = new SqlBuilder(db);
              tsql.Add(" select XSY_TXY,XSY_ZJM,XSY_SJ,XSY_DH,XSY_BMID,BM_MC,isnull(BM_SYDWID,'ZZZZ') as BM_SYDWID from XSY ");
              tsql.Add(" left join BM on BM_BMID = XSY_BMID ");
              tsql.Add(" left join GS on GS_SYDWID = BM_SYDWID ");
              tsql.Add(" where 1=1 and ISNULL(XSY_TYBZ,'N') <> 'Y' and XSY_GH = :pGH ");
              tsql.Add(" order by BM_SYDWID ");
              tsql.ParamByName("pGH").Value = tSession.UserId;
              DataSet ds = db.OpenDataSet(tsql);
              if (ds.Tables[0].Rows.Count > 0)
              {
                  //默认销售代表（登录用户对应）
                  cbxTXY.SelectedValue = ds.Tables[0].Rows[0]["XSY_TXY"].ToString().Trim();
                  if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim()))
                      txtTXYDH.Text = ds.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim();
                  else if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["XSY_DH"].ToString().Trim()))
                      txtTXYDH.Text = ds.Tables[0].Rows[0]["XSY_DH"].ToString().Trim();
                  if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim()))
                      cbxTXYBMID.SelectedValue = ds.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim();
              }
          }

          /// <summary>
          /// 得到客户
          /// </summary>
          private void LoadUserandGroup()
          {
              // Fills hidKH with "name↑CODE$$," entries, where CODE is CMISproConvert.ConvertZJM
              // of the name in upper case. The names come from customers on this user's earlier
              // records.
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              StringBuilder sb = new StringBuilder();
              try
              {
                  SqlBuilder tsql = new SqlBuilder(db);
                  DataSet ds;

                  BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(100860061);
                  // Entries are built only when the config has no customer source; otherwise hidKH
                  // ends up empty.
                  if (string.IsNullOrEmpty(pzxx.CustomerSource))
                  {
                      tsql.Clear();
                      tsql.Add(" select distinct XLXSBJD_KH from XLXSBJD ");
                      tsql.Add(" left join XSY on XSY_TXY = XLXSBJD_TXY ");
                      tsql.Add(" where XSY_GH = :pGH ");
                      tsql.Add(" order by XLXSBJD_KH");
                      tsql.ParamByName("pGH").Value = tSession.UserId;
                      ds = db.OpenDataSet(tsql);
                      for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                      {
                          if (!ds.Tables[0].Rows[i]["XLXSBJD_KH"].ToString().Trim().Equals(""))
                          {
                              // Blank customer names are left out of the list.
                              sb.Append(ds.Tables[0].Rows[i]["XLXSBJD_KH"].ToString().Trim() + "↑" + BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertZJM(ds.Tables[0].Rows[i]["XLXSBJD_KH"].ToString().Trim()).ToUpper() + "$$,");
                          }
                      }
                  }
              }
              catch
              {
                  // On any error the message is shown; the finally block still stores whatever was
                  // appended before the failure.
                  ShowMessage("打开数据集出错，请和系统管理员联系！");
                  return;
              }
              finally
              {
                  // Runs on success, on the return inside catch, and when no query ran, in which
                  // case the text is empty.
                  hidKH.Text = sb.ToString().Trim();
              }
          }

          /// <summary>
          /// 得到项目
          /// </summary>
          private void LoadXMGroup()
          {
              // Fills hidXM with "project↑CODE##customer$$," entries from this user's earlier
              // records when the config has no project source. Blank project names are not skipped
              // here.
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              StringBuilder sb = new StringBuilder();
              try
              {
                  SqlBuilder tsql = new SqlBuilder(db);
                  DataSet ds;
                  BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(100860061);
                  if (string.IsNullOrEmpty(pzxx.ProjectSource))
                  {
                      tsql.Clear();
                      tsql.Add(" select distinct XLXSBJD_KH,XLXSBJD_XMMC from XLXSBJD ");
                      tsql.Add(" left join XSY on XSY_TXY = XLXSBJD_TXY ");
                      tsql.Add(" where XSY_GH = :pGH ");
                      tsql.Add(" order by XLXSBJD_KH,XLXSBJD_XMMC");
                      tsql.ParamByName("pGH").Value = tSession.UserId;
                      ds = db.OpenDataSet(tsql);
                      for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                      {
                          // The "##customer" tail lets edtKeyUp2 offer only projects belonging to
                          // the customer currently typed.
                          sb.Append(ds.Tables[0].Rows[i]["XLXSBJD_XMMC"].ToString().Trim() + "↑" + BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertZJM(ds.Tables[0].Rows[i]["XLXSBJD_XMMC"].ToString().Trim()).ToUpper() + "##" + ds.Tables[0].Rows[i]["XLXSBJD_KH"].ToString().Trim() + "$$,");
                      }
                  }
              }
              catch
              {
                  ShowMessage("打开数据集出错，请和系统管理员联系！");
                  return;
              }
              finally
              {
                  hidXM.Text = sb.ToString().Trim();
              }
          }

          //// <summary>
          /// 获取总金额
          /// </summary>
          private string GetZJE(string sBJDID)
          {
              // Returns the record's XLXSBJD_ZJE as trimmed text, or "" when no row matches.
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              SqlBuilder tsql = new SqlBuilder(db);
              tsql.Add(" select XLXSBJD_ZJE from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
              tsql.ParamByName("pBJDID").Value = sBJDID;
              DataSet ds = db.OpenDataSet(tsql);
              if (ds.Tables[0].Rows.Count > 0)
              {
                  return ds.Tables[0].Rows[0]["XLXSBJD_ZJE"].ToString().Trim();
              }
              else
              {
                  return "";
              }
          }

          /// <summary>
          /// 检查系统模块状态
          /// </summary>
          /// <param name="sUMID">模块编码</param>
          /// <returns>【true】：有权限【false】：无权限</returns>
          private bool CheckModule(string sUMID)
          {
              // True only when the module is active and the user's right on it allows Open;
              // non-numeric input goes through CMISproConvert.StrToInt.
              int nUMID = CMISproConvert.StrToInt(sUMID);
              UserRight uright = OpRightUtils.GetUserRight(tSession.UserId, nUMID);
              return TableCache.DSActiveModule.IsActiveModule(nUMID) && uright.Open;
          }

          //加载附件信息信息
          private void LoadFJXX(Boolean bAddValues, string sControlState, string sBJDID, HtmlGenericControl divFJXX)
          {
              // Builds the extra-field table: two fields per row, with each D field on a full row
              // of its own. The div height is set to 22px per counted row.
              if (!sControlState.Equals("A"))
              {
                  if (divFJXX.Controls.Count > 0)
                      if(divFJXX.Controls[0].ID != null)
                          if (divFJXX.Controls[0].ID.Equals("tableXLXSBJKZXX"))
                              if(!sControlState.Equals("C"))
                                return;
              }

              // The early exit above skips rebuilding when the table is already there and the mode
              // is neither A nor C; in every other case the old controls are discarded here.
              divFJXX.Controls.Clear();

              Table tb = new Table();
              tb.ID = "tableXLXSBJKZXX";
              tb.Attributes.Add("cellpadding", "0");
              tb.Attributes.Add("align", "left");
              tb.Attributes.Add("cellspacing", "0");
              tb.Attributes.Add("width", "100%");

              TableRow trForm = new TableRow();
              int iCount = 0;
              // Without a stored XLXSBJKZXX row, bAddValues is switched off, so only configured
              // starting values (mode A) or nothing is shown.
              DataSet values = entity.getXLXSBJKZXX(sBJDID);
              if (values.Tables[0].Rows.Count == 0)
                  bAddValues = false;
              DataSet ds = entity.dsFJXXSZ;
              int nRowSpan = 1;
              Boolean bCanTr = true;
              for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
              {
                  string sSXBZ = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_XSBZ"].ToString().Trim();
                  if (!sSXBZ.Equals(""))
                  {
                      string sWPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();
                      sSXBZ = "," + sSXBZ + ",";
                      if (!sSXBZ.Contains("," + sWPID + ","))
                          continue;
                  }

                  string sSYBJFLID = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                  if (!sSYBJFLID.Equals(""))
                  {
                      string sBJFLID = cbxBJFLID.SelectedValue.Trim();
                      sSYBJFLID = "," + sSYBJFLID + ",";
                      if (!sSYBJFLID.Contains("," + sBJFLID + ","))
                          continue;
                  }

                  // After two fields the row is closed and a new one started, counting one more
                  // visual row.
                  if (iCount == 2)
                  {
                      if(trForm != null)
                        tb.Rows.Add(trForm);
                      trForm = new TableRow();
                      bCanTr = true;
                      iCount = 0;
                      nRowSpan++;
                  }
                  Boolean bBT = ds.Tables[0].Rows[i]["BT"].ToString().Trim().Equals("Y");

                  trForm.Height = 20;
                  string key = "XLXSBJKZXX_" + ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                  string sDefaultValues = "";
                  // Mode A shows each field's configured starting value, but a stored value, when
                  // present, replaces it on the next line.
                  if(sControlState.Equals("A"))
                       sDefaultValues = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_QSZ"].ToString().Trim();
                  if (bAddValues)
                      sDefaultValues = values.Tables[0].Rows[0][key].ToString().Trim();
                  string sText = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MC"].ToString().Trim();
                  // Trace for fields A, B, C, then D with 2 rows. A and B fill row 1. C starts row
                  // 2 (span count 2). D forces a filler for C's row and a new row, and the count
                  // becomes 2+2=4, giving 88px.
                  if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("D"))
                  {
                      if (bCanTr)
                      {
                          iCount = 2;
                          int nRow = CMISproConvert.StrToInt(ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_ROWS"].ToString().Trim(),3);
                          XLXSBJFJXX.createLabel(trForm, key, sText,nRow);
                          XLXSBJFJXX.createTextBox(trForm, key, bBT, sDefaultValues, nRow==0?1:nRow, 0, 3, 0);
                          nRowSpan = nRowSpan + (nRow == 0 ? 1 : nRow);
                          nRowSpan--;
                      }
                      else
                      { 
                          // A half-filled row gets an empty cell spanning the missing (2 - iCount)
                          // label and input pairs before the D field starts its own row.
                          if (iCount != 2 && iCount != 0)
                          {
                              XLXSBJFJXX.createTableCell(trForm, (2 - iCount) * 2, nRowSpan);
                          }
                          if(trForm != null)
                            tb.Rows.Add(trForm);
                          trForm = new TableRow();
                          trForm.Height = 20;
                          iCount = 2;
                          int nRow = CMISproConvert.StrToInt(ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_ROWS"].ToString().Trim(), 3);
                          XLXSBJFJXX.createLabel(trForm, key, sText, nRow);
                          XLXSBJFJXX.createTextBox(trForm, key, bBT, sDefaultValues, nRow == 0 ? 1 : nRow, 0, 3, 0);
                          nRowSpan = nRowSpan + + (nRow == 0 ? 1 : nRow); 
                      }
                      bCanTr = true; 
                  }
                  else
                  {
                      // A normal field takes one of the two slots in the current row and blocks
                      // the D path that reuses the row.
                      bCanTr = false;
                      XLXSBJFJXX.createLabel(trForm, key, sText,0);

                      if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("A"))
                      {
                          XLXSBJFJXX.createNumTextBox(trForm, key, bBT, CMISproConvert.StrToFloat(sDefaultValues,0),
                              ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_JLDW"].ToString().Trim());

                      }
                      else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("B"))
                      { 
                          if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("A"))
                          {
                              XLXSBJFJXX.createTextBox(trForm, key, bBT, sDefaultValues,
                                  CMISproConvert.StrToInt(ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_ROWS"].ToString().Trim()),
                                  CMISproConvert.StrToInt(ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_WIDTH"].ToString().Trim()), 1, 0);
                          }
                          else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("B"))
                          {
                              XLXSBJFJXX.createComboBox(trForm, key, bBT, sDefaultValues, ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MJLB"].ToString().Trim(), 
                                  ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MJSQL"].ToString().Trim(),
                                  CMISproConvert.StrToInt(ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_WIDTH"].ToString().Trim()));
                          }
                          else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("C"))
                          {
                              XLXSBJFJXX.createCheckedDropDownList(trForm, key, bBT, sDefaultValues, ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MJLB"].ToString().Trim(), 
                                  ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MJSQL"].ToString().Trim(), CMISproConvert.StrToInt(ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_WIDTH"].ToString().Trim()));
                          }
                      }
                      else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("C"))
                      {
                          XLXSBJFJXX.createDateTimeTextBox(trForm, key, bBT, sDefaultValues);
                      }
                      iCount++;
                  }
              }

              // A last row with only one field gets an empty filler cell, so rows line up.
              if (iCount != 2)
              {
                  XLXSBJFJXX.createTableCell(trForm, (2 - iCount) * 2, nRowSpan);
              }
              tb.Rows.Add(trForm);


              divFJXX.Controls.Add(tb);

              // Example: 3 counted rows give a 66px high block.
              int nHeight = nRowSpan * 22;
              divFJXX.Style["height"] = nHeight.ToString().Trim() + "px";  
          }

          //设置附件信息控件状态
          private void setFJXXControlState(HtmlGenericControl divFJXX, Boolean bEnable, string sBJDID, Boolean bSetValue, string sControlState)
          {
              // Enables or locks each extra-field control and can refill it from the stored row.
              // It does nothing when the label area is hidden, and skips controls that LoadFJXX
              // did not create.
              if (!divFJXXLabel.Visible)
                  return;

              DataSet values = null;
              // The stored row is read only when values are requested; without one, values are not
              // written.
              if (bSetValue)
              {
                  values = entity.getXLXSBJKZXX(sBJDID);
                  if (values.Tables[0].Rows.Count == 0)
                      bSetValue = false;
              }
              DataSet ds = entity.dsFJXXSZ;
              for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
              {
                  // A field is editable only when bEnable is set and its WHBZ list is empty or
                  // contains the current step (0010 when empty).
                  Boolean bXSKZ = true;
                  string sWHBZ = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_WHBZ"].ToString().Trim();
                  string sWPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();
                  if (!sWHBZ.Equals(""))
                  {
                      sWHBZ = "," + sWHBZ + ",";
                      if (!sWHBZ.Contains("," + sWPID + ","))
                          bXSKZ = false;
                  }
                  string sKey = "XLXSBJKZXX_" + ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                  if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("A"))
                  {
                      gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txt" + sKey);
                      if (txt != null)
                      {
                          // Numeric values go through StrToFloat with 0 as the fallback.
                          txt.Enabled = bEnable ? bXSKZ : false;
                          if (bSetValue)
                              txt.Value = CMISproConvert.StrToFloat(values.Tables[0].Rows[0][sKey].ToString().Trim(),0);
                      }
                  }
                  else
                  {
                      if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("B"))
                      {
                          if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("A"))
                          {
                              gtTextBox txt = (gtTextBox)Master.ContentFormControl.FindControl("txt" + sKey);
                              if (txt != null)
                              {
                                  txt.Enabled = bEnable ? bXSKZ : false;
                                  if (bSetValue)
                                      txt.Text = values.Tables[0].Rows[0][sKey].ToString().Trim();
                              }
                          }
                          else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("B"))
                          {
                              gtComboBox cbx = (gtComboBox)Master.ContentFormControl.FindControl("cbx" + sKey);
                              if (cbx != null)
                              {
                                  cbx.Enabled = bEnable ? bXSKZ : false;
                                  if (bSetValue)
                                      cbx.SelectedValue = values.Tables[0].Rows[0][sKey].ToString().Trim();
                              }
                          }
                          else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("C"))
                          {
                              gtCheckedDropDownList cbx = (gtCheckedDropDownList)Master.ContentFormControl.FindControl("cbx" + sKey);
                              if (cbx != null)
                              {
                                  cbx.Enabled = bEnable ? bXSKZ : false;
                                  if (bSetValue)
                                      cbx.SelectedValue = values.Tables[0].Rows[0][sKey].ToString().Trim();
                              }
                          }
                      }
                      else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("C"))
                      {
                          gtDateTimeTextBox dat = (gtDateTimeTextBox)Master.ContentFormControl.FindControl("dat" + sKey);
                          if (dat != null)
                          {
                              dat.Enabled = bEnable ? bXSKZ : false;
                              if (bSetValue)
                                  dat.Text = CMISproConvert.ConvertDate(values.Tables[0].Rows[0][sKey].ToString().Trim());
                          }
                      }
                      else if (ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("D"))
                      {
                          gtTextBox txt = (gtTextBox)Master.ContentFormControl.FindControl("txt" + sKey);
                          if (txt != null)
                          {
                              txt.Enabled = bEnable ? bXSKZ : false;
                              if (bSetValue)
                                  txt.Text = values.Tables[0].Rows[0][sKey].ToString().Trim();
                          }
                      }
                  }
              }
          }

          //更新联表
          public static void UpdateLBXSFJXX(string sBJDID)
          {
              // Rebuilds the XLXSBJD_LBXSFJXX summary of the fields flagged LBXS = Y, as
              // "title：value" lines joined by CRLF in BJSX and BH order. No update runs when
              // nothing is flagged.
              TDatabase db = TContextDatabases.GetDatabase("DBERP");

              SqlBuilder tsql = new SqlBuilder(db);
              tsql.Clear();
              tsql.Add(" select XLXSBJKZXXSZ_DYZD,XLXSBJKZXXSZ_MC,XLXSBJKZXXSZ_SJLX ");
              tsql.Add(" from XLXSBJKZXXSZ where isnull(XLXSBJKZXXSZ_LBXS,'N') = 'Y' order by XLXSBJKZXXSZ_BJSX,XLXSBJKZXXSZ_BH ");
              DataSet ds = db.OpenDataSet(tsql);
              if (ds.Tables[0].Rows.Count > 0)
              {
                  string sResult = "";
                  tsql.Clear();
                  tsql.Add(" select XLXSBJKZXX_BJDID ");
                  // Only columns KZSZ01-05, KZZF01-10 and KZRQ01-05 are read, so a flagged DYZD
                  // must be one of these names.
                  for (int i = 1; i <= 5; i++)
                  {
                      tsql.Add(" ,XLXSBJKZXX_KZSZ" + i.ToString().PadLeft(2, '0'));
                  }
                  for (int i = 1; i <= 10; i++)
                  {
                      tsql.Add(" ,XLXSBJKZXX_KZZF" + i.ToString().PadLeft(2, '0'));
                  }
                  for (int i = 1; i <= 5; i++)
                  {
                      tsql.Add(" ,XLXSBJKZXX_KZRQ" + i.ToString().PadLeft(2, '0'));
                  }
                  tsql.Add(" from XLXSBJKZXX where XLXSBJKZXX_BJDID = :pBJDID ");
                  tsql.ParamByName("pBJDID").Value = sBJDID;
                  DataSet dsVal = db.OpenDataSet(tsql);

                  // With no stored extra-field row the summary stays "" and the column is still
                  // updated to empty.
                  if (dsVal.Tables[0].Rows.Count > 0)
                  {
                      foreach (DataRow dr in ds.Tables[0].Rows)
                      {
                          if (!sResult.Equals(""))
                              sResult += "\r\n";
                          string sKey = dr["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                          string sTitle = dr["XLXSBJKZXXSZ_MC"].ToString().Trim();
                          string sMode = dr["XLXSBJKZXXSZ_SJLX"].ToString().Trim();
                          string sValue = dsVal.Tables[0].Rows[0]["XLXSBJKZXX_" + sKey].ToString().Trim();
                          // Numeric fields: empty or 0 shows blank, and others are padded, for
                          // example "3.5" to "3.50". Date fields show the short date.
                          if (sMode.Equals("A"))
                          {
                              if (sValue.Equals("") || sValue.Equals("0"))
                                  sValue = "";
                              else
                                  sValue = strPadRight(sValue, 2);
                          }
                          else if (sMode.Equals("C"))
                          {
                              if (!sValue.Equals(""))
                                  sValue = CMISproConvert.StrToDateTime(sValue).ToShortDateString().Trim();
                          }
                          sResult = sResult + sTitle + "：" + sValue;
                      }
                  }

                  // The update runs whenever any field is flagged, replacing the previous summary.
                  tsql.Clear();
                  tsql.Add(" update XLXSBJD set XLXSBJD_LBXSFJXX = :pLBXSFJXX where XLXSBJD_BJDID = :pBJDID ");
                  tsql.ParamByName("pLBXSFJXX").Value = sResult;
                  tsql.ParamByName("pBJDID").Value = sBJDID;
                  db.ExecSQL(tsql);
              }
          }

          int getStringByte(string text)
          {
              // Counts bytes in GB2312, where ASCII characters take one byte and characters
              // outside ASCII take two. For example, "ab" is 2 bytes, and two Chinese characters
              // are 4.
              Encoding encoding = Encoding.GetEncoding("GB2312");

              byte[] bytes = encoding.GetBytes(text);
              return bytes.Length;
          }

          /// <summary>
          /// 数值字符串小数位补零
          /// </summary>
          /// <param name="s"></param>
          /// <param name="x">小数位数</param>
          /// <returns></returns>
          public static string strPadRight(string s, int x)
          {
              // Pads the fraction with zeros to x digits but never cuts it. Examples with x=2:
              // "12.5" gives "12.50", "12" gives "12.00", and "12.345" stays "12.345". With x=0,
              // "12" stays "12".
              string[] parts = s.Split('.');
              if (parts.Length == 2)
                  return parts[0] + "." + parts[1].PadRight(x, '0');
              if (x > 0)
                  return s + "." + "0".PadRight(x, '0');
              return s;
          }

          //SQL字符串值中的单引号转义
          private static string QuoteSql(object value)
          {
              // Doubles each single quote so the value can sit inside a quoted SQL literal, for
              // example O'Neil becomes O''Neil; null becomes "".
              return Convert.ToString(value).Replace("'", "''");
          }

          /// <summary>
          /// 打开报价明细编辑界面
          /// </summary>
          /// <param name="sender"></param>
          /// <param name="e"></param>
          protected void btnBJMX_Click(object sender, EventArgs e)
          {
              // Opens the detail list dialog for the current record ID.
              TPageParams pp = new TPageParams();
              pp.UrlPath = "XSYBJSQInfo_BJMXList.aspx";

              pp.AddString("XLXSBJD_BJDID", txtBJDID.Text.Trim());
              OpenDialog(pp);
          }

          /// <summary>
          /// 报价反馈
          /// </summary>
          /// <param name="sender"></param>
          /// <param name="e"></param>
          protected void btnBJFK_Click(object sender, EventArgs e)
          {
              TPageParams pp = new TPageParams();
              pp.UrlPath = "CXBJDList.aspx";

              pp.AddString("BJDID", txtBJDID.Text.Trim());
              // The callback clicks the hidden reload button, so the page reloads its data when
              // the dialog calls CallBackFun.
              string sScript = "function CallBackFun() {document.getElementById('"
                  + this.btnReLoad.ClientID + "').click();}";

              OpenModuleDialogWithCallBack(int.Parse("100860046"), pp, "CallBackFun", sScript); 
          }

          protected void btnReLoad_Click(object sender, EventArgs e)
          {
              // Reruns the load sequence for the ID in txtBJDID. LoadRecord takes its postback
              // branch, then state and combos are applied and both areas refreshed.
              LoadRecord();

              RefreshForm();

              SetControlState();

              SetComboxItems();

              MenuAreaUpdate();
              FormAreaUpdate();
          }
          protected void OncbxBJFL_Changed(object sender, EventArgs e)
          { 
              // A new category can change the price table and which extra fields apply. This
              // repeats the visibility test from SetControlState and rebuilds the block.
              txtJGBID.Value = GetJGBID(); 

              Boolean bShow = false;
              if (entity.dsFJXXSZ.Tables[0].Rows.Count > 0)
              {
                  foreach (DataRow dr in entity.dsFJXXSZ.Tables[0].Rows)
                  {
                      string sSXBZ = dr["XLXSBJKZXXSZ_XSBZ"].ToString().Trim();
                      string sWPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();
                      string sSYBJFLID = dr["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                      string sBJFLID = cbxBJFLID.SelectedValue.Trim();
                      if (!sSXBZ.Equals(""))
                      {
                          sSXBZ = "," + sSXBZ + ",";
                          if (!sSXBZ.Contains("," + sWPID + ","))
                              continue;
                      }
                      if (!sSYBJFLID.Equals(""))
                      {
                          sSYBJFLID = "," + sSYBJFLID + ",";
                          if (!sSYBJFLID.Contains("," + sBJFLID + ","))
                              continue;
                      }
                      bShow = true;
                      break;
                  }
              }
              divBJZTLabel.Visible = bShow;
              divFJXXLabel.Visible = bShow;
              divFJXX.Visible = bShow;

              //设置附件信息显示状态
              if (ControlState == TControlState.Add)
              {
                  // Only Add, Copy and Edit rebuild here; other states keep the block as it was.
                  LoadFJXX(true, "A", txtBJDID.Text, divFJXX);
                  setFJXXControlState(divFJXX, true, txtBJDID.Text, false, "");
              }
              else if (ControlState == TControlState.Copy)
              {
                  LoadFJXX(true, "C", PageParam.GetRTrimString("XLXSBJD_BJDID"), divFJXX);
                  setFJXXControlState(divFJXX, true, txtBJDID.Text, false, "");
              }
              else if (ControlState == TControlState.Edit)
              {
                  LoadFJXX(true, "E", txtBJDID.Text, divFJXX);
                  setFJXXControlState(divFJXX, true, txtBJDID.Text, false, "");
              }
          }

          protected void OndatBJRQ_Changed(object sender, EventArgs e)
          {
              // The date feeds GetJGBID, so the price table is looked up again.
              txtJGBID.Value = GetJGBID(); 
          }
          
          protected void OncbxXSDW_Changed(object sender, EventArgs e)
          { 
              // Changing the unit clears the department and refills its list, filtered by HJU006
              // and the new unit.
              cbxXSBMID.SelectedValue = "";
              cbxXSBMID.Items.Clear();

              //销售部门
              string sSQL = "select distinct rtrim(BM_BMID) as ID, BM_MC as MC from BM   ";
              sSQL += " where 1=1 and isnull(BM_TYBZ,'N')<>'Y' ";
              if (!string.IsNullOrEmpty(base.GetOption("HJU006").Trim()))
              {
                  sSQL = sSQL + " and " + CMISproDataBase.GetWhereEqual("BM_BMID", base.GetOption("HJU006").Trim());
              }
              if (!string.IsNullOrEmpty(cbxSYDWID.SelectedValue.Trim()))
                  sSQL = sSQL + " and BM_SYDWID = '" + QuoteSql(cbxSYDWID.SelectedValue.Trim()) + "'";
              if (ControlState == TControlState.Delete)
                  sSQL = sSQL + " or BM_BMID = '" + QuoteSql(cbxXSBMID.SelectedValue.Trim()) + "' ";
              sSQL += " order by rtrim(BM_BMID) ";

              TComboBox.SetComboBox("DBERP", cbxXSBMID, sSQL, false);
          }
          protected void OncbxTXY_Changed(object sender, EventArgs e)
          {
              // Cleared first because GetXSYXX keeps old values when the new salesperson has no
              // phone or department.
              txtTXYDH.Text = "";
              cbxTXYBMID.SelectedValue = "";

              GetXSYXX(cbxTXY.SelectedValue.Trim());
          }

          protected void cbxKHSZDPRO_OnSelectedIndexChanged(object sender, EventArgs e)
          {
              // Rebuilds the city list for the chosen province, with a blank first item and blank
              // names skipped.
              if (!IsPostBack)
                  return;
              cbxKHSZDCITY.ClearItems();
              if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
              {
                  TDatabase db = TContextDatabases.GetDatabase("DBERP");
                  SqlBuilder tsql = new SqlBuilder(db);
                  tsql.Clear();
                  tsql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                  tsql.Add(" order by XZQH_XZQHID ");
                  tsql.ParamByName("pFID").Value = cbxKHSZDPRO.SelectedValue.Trim();
                  DataSet ds = db.OpenDataSet(tsql);
                  cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                  if (ds.Tables[0].Rows.Count > 0)
                  {
                      for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                      {
                          if (!ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim().Equals(""))
                          {
                              cbxKHSZDCITY.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim(), ds.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                          }
                      }
                      // Two items means the blank one plus a single city, so that city is selected
                      // automatically.
                      if (cbxKHSZDCITY.Items.Count == 2)
                      {
                          cbxKHSZDCITY.SelectedIndex = 1;
                      }
                  }
              }
              else
              {
                  cbxKHSZDCITY.SelectedValue = "";
              }
          }

          protected void txtKHID_TextChanged(object sender, EventArgs e)
          {
              // Fills the customer name from an enabled KH row with the typed ID; an unknown or
              // disabled ID clears the name.
              TDatabase db = TContextDatabases.GetDatabase("DBERP");
              SqlBuilder tsql = new SqlBuilder(db);
              tsql.Clear();
              tsql.Add("select KH_MC from KH where KH_KHID=:pKHID and isnull(KH_TYBZ,'N') <> 'Y' order by KH_KHID");
              tsql.ParamByName("pKHID").Value = txtKHID.Text.Trim();
              DataSet ds = db.OpenDataSet(tsql);
              if (ds.Tables[0].Rows.Count > 0)
              {
                  txtKH.Text = ds.Tables[0].Rows[0]["KH_MC"].ToString().Trim();
              }
              else
                  txtKH.Text = "";
          }
       }
}
