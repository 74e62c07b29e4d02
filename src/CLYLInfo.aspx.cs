/*
 * Edits one XLXSCLQD record, keyed by model (XLXHID), spec (XLGGID), standard (XLBZID) and voltage
 * (DYDJID), by overriding the SingleCardBase load, validate, save, delete and workflow hooks.
 * Page_Load wires the module id, master and entity before base.InitPage, and LoadRecord chooses
 * the row from page parameters or from the hidden txtOLD_* key fields. Those hidden fields
 * remember the key last loaded or saved, so a postback reloads the same row even after the user
 * edits the key controls. On approval at work point "ZZZZ", the static UpdateXLXSCLQD numbers the
 * record inside its JGCZB, and UpdateXLXSCLQD2 reverses that numbering when the record leaves
 * "ZZZZ". A blank voltage is stored and queried as a single space throughout.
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

using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.TableCache;

using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Card page whose behaviour comes entirely from overriding SingleCardBase members and from
    /// postback handlers on the form controls declared at the end of the class.
    /// </summary>
    public class CLYLInfo : SingleCardBase
    {
        /// <summary>
        /// Record object handed to the base class as CurEntity in Page_Load; LoadRecord fills its
        /// Param collection, and sometimes replaces its select SQL, before calling base.LoadRecord.
        /// </summary>
        private CLYL entity = new CLYL();
        
        /// <summary>
        /// Sets the module id, name, master and entity before base.InitPage, because the base
        /// initialisation works through them. Fixed combos are filled only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860014;
            UMName = "线缆销售报价材料用量";
            CurMaster = this.Master as MasterSingleCard;
            CurEntity = entity as EntityManager;
            this.PageHeight = 500;
            this.PageWidth = 700;
            if (!IsPostBack)
            {
                InitControls();
            }
            base.InitPage();
            // The workflow id is looked up from the code "XLXSBJCLYL", the same code
            // SetControlState and CanSubmit use. LoadRecord and Master_wfAfterActionEvent read it
            // to turn a work point id into its display name.
            this.WorkFlowId = _curWorkFlow.GetWFID("XLXSBJCLYL");
        }

        /// <summary>
        /// Runs the base state logic and then, in Edit or Add, applies the workflow form rights.
        /// The display-only fields are disabled after those rights are applied, so the rights call
        /// cannot leave them editable. In Edit it also locks the JGCZB combo once the stored record
        /// already carries quantities or linked material rows. The JGCZB maintenance button appears
        /// only when CheckModule allows it.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            if (this.ControlState == TControlState.Edit || this.ControlState == TControlState.Add)
                _curWorkFlow.SetFormRights(Page, _curWorkFlow.GetWFID("XLXSBJCLYL"), this.ControlState);
            txtLCZT.Enabled = false;
            txtWLMC.Enabled = false;
            txtWLGG.Enabled = false;
            txtWLTZ.Enabled = false;
            txtWLCL.Enabled = false;
            txtJLDW.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            cbxCPMLID.Enabled = false;
            // The material-usage dialog can be opened only in Browse, where the key controls show
            // a saved record rather than unsaved edits.
            btnCLYL.Enabled = this.ControlState == TControlState.Browse;
            lblJGCZB.Enabled = true;

            // The locking queries use the remembered key in the hidden txtOLD_* fields, so they
            // test the record as stored, not values the user may have just typed.
            if (this.ControlState == TControlState.Edit)
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                TSQL dblink = new TSQL(dberp);
                // The loop below finishes this filter as "(XLXSCLQD_SL01<>0 or XLXSCLQD_SL02<>0
                // ... or XLXSCLQD_SL80<>0)". Any one nonzero quantity among the 80 columns
                // matches.
                dblink.Add("select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                dblink.Add("  and (XLXSCLQD_SL01<>0");
                // Counts from 2 to 80 and pads to two digits, so i=2 gives "SL02" and i=80 gives
                // "SL80"; SL01 is already in the opening line.
                for (int i=Convert.ToInt32("2");i<=80;i++)
                {
                    dblink.Add(string.Format(" or XLXSCLQD_SL{0}<>0 ",i.ToString().PadLeft(2,'0')));
                }
                dblink.Add("      )");
                dblink.ParamByName("pXLXHID").Value=txtOLD_XLXHID.Value.Trim();
                dblink.ParamByName("pXLGGID").Value = txtOLD_XLGGID.Value.Trim();
                dblink.ParamByName("pXLBZID").Value = txtOLD_XLBZID.Value.Trim();
                // An empty remembered voltage becomes " ", which is how the voltage is written on
                // save, so the equality test can match a stored blank.
                dblink.ParamByName("pDYDJID").Value = txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim();
                DataSet ds = dberp.OpenDataSet(dblink);
                // A stored row with any nonzero quantity column fixes the JGCZB choice for this
                // record.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    cbxJGCZB.Enabled = false;
                }


                // Second lock: any XLXSCLQDWL row that joins to this record on all four columns
                // JGCZBID, JGCZBBBID, JGCZBXH and DRHH also disables the JGCZB combo.
                dblink.Clear();
                dblink.Add("select 1 from XLXSCLQDWL ");
                dblink.Add("where exists(select 1 from XLXSCLQD ");
                dblink.Add("              where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                dblink.Add("                and XLXSCLQD_JGCZBID=XLXSCLQDWL_JGCZBID and XLXSCLQD_JGCZBBBID=XLXSCLQDWL_JGCZBBBID and XLXSCLQD_JGCZBXH=XLXSCLQDWL_JGCZBXH and XLXSCLQD_DRHH=XLXSCLQDWL_DRHH");
                dblink.Add("             )");
                dblink.ParamByName("pXLXHID").Value = txtOLD_XLXHID.Value.Trim();
                dblink.ParamByName("pXLGGID").Value = txtOLD_XLGGID.Value.Trim();
                dblink.ParamByName("pXLBZID").Value = txtOLD_XLBZID.Value.Trim();
                dblink.ParamByName("pDYDJID").Value = txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim();
                DataSet ds1 = dberp.OpenDataSet(dblink);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    cbxJGCZB.Enabled = false;
                }

                
            }
            // Module 101421008 is the one btnJGCZB_Click opens, so the button is shown only when
            // CheckModule finds that module active and the user holds the insert right on it.
            if (CheckModule("101421008"))
            {
                btnJGCZB.Visible = true;
            }
            else
            {
                btnJGCZB.Visible = false;
            }
        }

        
        /// <summary>
        /// Picks the record in one of three ways. On a first request without a XLXSCLQD_XLXHID page
        /// parameter, it replaces the select SQL and filters by the WFID and WFInst page
        /// parameters. On a first request with that parameter, it uses the four key parameters. On
        /// a postback, it uses the remembered txtOLD_* key. After base.LoadRecord it copies the
        /// loaded key into the hidden fields and rebuilds the JGCZB combo value.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                if (!PageParam.ContainsKey("XLXSCLQD_XLXHID"))
                {
                    // Workflow-driven selection: the record is found by workflow id and instance,
                    // with WL joined to supply material name, spec, TZ, CL and unit columns.
                    entity.EntityTable.EntitySelSql = @"select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WLID,WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW,XLXSCLQD_GCID,
                           XLXSCLQD_BZ,XLXSCLQD_WHR,XLXSCLQD_WHRID,XLXSCLQD_WHSJ,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_CPMLID,
                           XLXSCLQD_WFID,XLXSCLQD_WPID,XLXSCLQD_WFINST,XLXSCLQD_WFAWAITER,XLXSCLQD_WFHANDLER,XLXSCLQD_ACTNAME
                      from XLXSCLQD left join WL on WL_WLID=XLXSCLQD_WLID                                                        
                                                        where XLXSCLQD_WFID=:XLXSCLQD_WFID and XLXSCLQD_WFINST=:XLXSCLQD_WFINST";
                    entity.Param.Add("XLXSCLQD_WFID", PageParam.GetRTrimString("WFID"));
                    entity.Param.Add("XLXSCLQD_WFINST", PageParam.GetRTrimString("WFInst"));
                }
                else
                {
                    entity.Param.Add("XLXSCLQD_XLXHID", PageParam.GetRTrimString("XLXSCLQD_XLXHID"));
                    entity.Param.Add("XLXSCLQD_XLGGID", PageParam.GetRTrimString("XLXSCLQD_XLGGID"));
                    entity.Param.Add("XLXSCLQD_XLBZID", PageParam.GetRTrimString("XLXSCLQD_XLBZID"));
                    // A blank DYDJID parameter is sent as " " to match the stored blank voltage.
                    entity.Param.Add("XLXSCLQD_DYDJID", PageParam.GetRTrimString("XLXSCLQD_DYDJID").Equals("")?" ":PageParam.GetRTrimString("XLXSCLQD_DYDJID"));
                }
            }
            else
            {
                // Postbacks reload by the remembered key, because the on-screen key controls may
                // hold edits that are not yet saved.
                entity.Param.Add("XLXSCLQD_XLXHID", txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSCLQD_XLGGID", txtOLD_XLGGID.Value.Trim());
                entity.Param.Add("XLXSCLQD_XLBZID", txtOLD_XLBZID.Value.Trim());
                entity.Param.Add("XLXSCLQD_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
            }

            base.LoadRecord();

            // Shows the name of the record's current work point, read from the hidden WPID that
            // the load just filled.
            txtLCZT.Text = _curWorkFlow.GetWPName(WorkFlowId, txtWPID.Value.Trim());

            // Remembers the key as loaded; SetControlState and the next postback's LoadRecord
            // query with these values.
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim();
            txtOLD_XLBZID.Value = cbxXLBZID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("")?" ":cbxDYDJID.SelectedValue.Trim();
            txtOLD_CPWLID.Value = txtXLWLID.Text.Trim();
            txtOLD_GCID.Value = cbxGCID.SelectedValue.Trim();
            // The combo value is composed as "JGCZBID|JGCZBBBID". For example, ids "A1" and "2"
            // give "A1|2", and two empty ids give "|", which Master_AfterSaveAction treats as no
            // selection.
            cbxJGCZB.SelectedValue = txtJGCZBID.Value.Trim() + "|" + txtJGCZBBBID.Value.Trim();
            // Keeps the JGCZB value as loaded, so Master_AfterSaveAction can tell when a save
            // gives the record its first JGCZB.
            txtOldJGCZBID.Value = cbxJGCZB.SelectedValue.Trim();
        }

        /// <summary>
        /// After the base clears the form, it preselects the JGCZB combo when that combo holds
        /// exactly one item. It empties the workflow and remembered-key hidden fields so the new
        /// record is not reloaded as the previous one, and stamps the current user and time as
        /// maintainer. txtInsXLXLB starts at "N" until DataLogicValid decides.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            if (cbxJGCZB.ItemsCount == 1) cbxJGCZB.SelectedIndex = 0;
            txtWPID.Value = "";
            txtLCZT.Text = "";
            txtOLD_XLXHID.Value = "";
            txtOLD_XLGGID.Value = "";
            txtOLD_XLBZID.Value = "";
            txtOLD_DYDJID.Value = "";
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            txtOLD_CPWLID.Value = "";
            txtOLD_GCID.Value = "";
            txtInsXLXLB.Value = "N";
            txtOldJGCZBID.Value = "";
        }

        /// <summary>
        /// Does the same resets as OnNewRecorder but keeps the copied field values and does not
        /// auto-select a JGCZB; clearing the remembered key stops the copy from reloading its
        /// source row.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWPID.Value = "";
            txtLCZT.Text = "";
            txtOLD_XLXHID.Value = "";
            txtOLD_XLGGID.Value = "";
            txtOLD_XLBZID.Value = "";
            txtOLD_DYDJID.Value = "";
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            txtOLD_CPWLID.Value = "";
            txtOLD_GCID.Value = "";
            txtInsXLXLB.Value = "N";
            txtOldJGCZBID.Value = "";
        }
        /// <summary>
        /// Runs the base checks, then ordered checks that each show a message and return false at
        /// the first failure. These are: model, spec and standard are required; an entered material
        /// exists and is not disabled; the plant is not disabled; material and plant are set
        /// together; the material's XLXLB mapping matches the key, or the user confirms creating
        /// one; the key falls inside the JGCZB's coverage rows; and the spec separator suits option
        /// XLJGU007.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            TSQL dblink = new TSQL(dberp);

            if (cbxXLXHID.SelectedValue.Trim().Equals("")){
                ShowMessage("型号--不允许为空！");
                return false;
            }

            if (txtXLGGID.Text.Trim().Equals(""))
            {
                ShowMessage("规格--不允许为空！");
                return false;
            }

            if (cbxXLBZID.SelectedValue.Trim().Equals(""))
            { 
                ShowMessage("标准--不允许为空！");
                return false;
            }

            // The material is checked only when entered. A missing WL row fails, and so does
            // WL_TYBZ = "Y".
            if (!txtXLWLID.Text.Trim().Equals(""))
            {
                dblink.Clear();
                dblink.Add("select WL_TYBZ from WL where WL_WLID=:pWLID");
                dblink.ParamByName("pWLID").Value=txtXLWLID.Text.Trim();
                DataSet ds = dberp.OpenDataSet(dblink);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows[0][0].ToString().Trim().Equals("Y"))
                    { 
                        ShowMessage("物料编码已停用，不允许保存！");
                        return false;
                    }
                }
                else
                {
                    ShowMessage("物料编码不存在，不允许保存！");
                    return false;
                }
                
                
            }

            if (!cbxGCID.SelectedValue.Trim().Equals(""))
            {
                // The plant id goes into the SQL text with single quotes doubled, so it stays
                // inside the string literal. The save is refused when that plant has GC_TYBZ =
                // 'Y'.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from GC where GC_GCID='{0}' and GC_TYBZ='Y'", cbxGCID.SelectedValue.Trim().Replace("'", "''"))))
                {
                    ShowMessage("工厂已停用，不允许保存！");
                    return false;
                }
            }

            // Fails when exactly one of material and plant is filled. For example, material "M1"
            // with a blank plant fails, while both blank or both set passes.
            if ((txtXLWLID.Text.Trim().Equals("") && !cbxGCID.SelectedValue.Trim().Equals("")) || (!txtXLWLID.Text.Trim().Equals("") && cbxGCID.SelectedValue.Trim().Equals("")))
            {
                ShowMessage("物料编码和工厂必须同时为空或同时维护！");
                return false;
            }
            
            if (!txtXLWLID.Text.Trim().Equals(""))
            {
                
                dblink.Clear();
                dblink.Clear();
                // Reads the mapping for the material. The model column uses the XSBJXHTH
                // replacement model when one exists, otherwise XLXLB's own model, the same rule
                // the lookup queries use. Only the first returned row is compared.
                dblink.Add("select case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end as XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID ");
                dblink.Add(" from XLXLB");
                dblink.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                dblink.Add(" where XLXLB_WLID = :pWLID ");
                dblink.ParamByName("pWLID").Value = txtXLWLID.Text.Trim();
                DataSet ds = dberp.OpenDataSet(dblink);
                if (ds.Tables[0].Rows.Count > 0)
                { 
                    // Specs are compared after '*' is turned into '×' on both sides, so "3*2.5" on
                    // screen matches "3×2.5" stored. The trimmed stored voltage " " compares equal
                    // to an empty voltage combo.
                    if(!ds.Tables[0].Rows[0]["XLXLB_XLXHID"].ToString().Trim().Equals(cbxXLXHID.SelectedValue.Trim())
                        || !ds.Tables[0].Rows[0]["XLXLB_XLGGID"].ToString().Trim().Replace('*', '×').Equals(txtXLGGID.Text.Trim().Replace('*', '×'))
                        || !ds.Tables[0].Rows[0]["XLXLB_XLBZID"].ToString().Trim().Equals(cbxXLBZID.SelectedValue.Trim())
                        || !ds.Tables[0].Rows[0]["XLXLB_DYDJID"].ToString().Trim().Equals(cbxDYDJID.SelectedValue.Trim()))
                    { 
                        ShowMessage("物料编码与型号、规格、标准、电压等级不匹配！");
                        return false;
                    }
                    // A matching mapping already exists, so AfterSave must not insert another.
                    txtInsXLXLB.Value = "N";
                }
                else
                {
                    // With no mapping, the user is asked in two rounds. The first pass finds no
                    // answer, asks, and returns false. The repeated save reads "Y" or "N", clears
                    // the confirm, and records the answer in txtInsXLXLB for AfterSave.
                    string msgbody = "是否需要同步插入线缆物料数据，建立物料编码与型号、规格、标准、电压等级的对应关系？";
                    Confirm.Register("IsQD", msgbody);
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        txtInsXLXLB.Value = "N";
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                        txtInsXLXLB.Value = "Y";
                    }
                }
            }
            else
            {
                // Without a material there is nothing to map, so no XLXLB row will be inserted.
                txtInsXLXLB.Value = "N";
            }
            
            // Coverage rows are the XLXHJGCZBML rows of the chosen JGCZBID with a negative JGCZBXH
            // and at least one of model, voltage or standard filled. They are read from the hidden
            // txtJGCZBID, not from the combo.
            dblink.Clear();
            dblink.Add("select XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID");
            dblink.Add(" from XLXHJGCZBML");
            dblink.Add(" where XLXHJGCZBML_JGCZBID=:pJGCZBID and XLXHJGCZBML_JGCZBXH<0");
            dblink.Add("   and (isnull(XLXHJGCZBML_XLXHID,' ')<>' ' or isnull(XLXHJGCZBML_DYDJID,' ')<>' ' or isnull(XLXHJGCZBML_XLBZID,' ')<>' ')");
            dblink.Add(" order by XLXHJGCZBML_JGCZBXH");
            dblink.ParamByName("pJGCZBID").Value = txtJGCZBID.Value.Trim();
            DataSet ds1 = dberp.OpenDataSet(dblink);

            bool IsInXHJGCZBML = false;
            // With no coverage rows the JGCZB places no limit, so any key passes.
            if (ds1.Tables[0].Rows.Count == 0) IsInXHJGCZBML = true;
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                string XLXHJGCZBML_XLXHID = ds1.Tables[0].Rows[i]["XLXHJGCZBML_XLXHID"].ToString().Trim();
                string XLXHJGCZBML_DYDJID = ds1.Tables[0].Rows[i]["XLXHJGCZBML_DYDJID"].ToString().Trim();
                string XLXHJGCZBML_XLBZID = ds1.Tables[0].Rows[i]["XLXHJGCZBML_XLBZID"].ToString().Trim();

                // A row covers the key when each of its three columns is blank or equal to the
                // selection; a blank acts as a wildcard. For example, the row (model "", voltage
                // "V1", standard "") accepts any model and standard with voltage V1.
                if (XLXHJGCZBML_XLXHID.Equals("") || (!XLXHJGCZBML_XLXHID.Equals("") && XLXHJGCZBML_XLXHID.Equals(cbxXLXHID.SelectedValue.Trim())))
                { 
                    if (XLXHJGCZBML_DYDJID.Equals("") || (!XLXHJGCZBML_DYDJID.Equals("") && XLXHJGCZBML_DYDJID.Equals(cbxDYDJID.SelectedValue.Trim())))
                    {
                        if (XLXHJGCZBML_XLBZID.Equals("") || (!XLXHJGCZBML_XLBZID.Equals("") && XLXHJGCZBML_XLBZID.Equals(cbxXLBZID.SelectedValue.Trim())))
                        { 
                            IsInXHJGCZBML = true;
                        }
                    }
                }
     
            }

            if (!IsInXHJGCZBML)
            { 
                ShowMessage("型号、标准、电压等级不在规划的尺重表涵盖范围内，请和尺重表负责人联系！");
                return false;
            }
            
            // Option XLJGU007 fixes the spec separator. "A" rejects '*' and suggests the same text
            // with '×', "B" rejects '×' and suggests '*', and any other value skips both checks.
            if (txtXLGGID.Text.Trim().Contains("*")==true)
            {
                if (GetOption(UMID, "XLJGU007").Equals("A"))
                {
                    string msgbodyBZAction = txtXLGGID.Text.Trim().Replace("*", "×");
                    ShowMessage("规格【" + txtXLGGID.Text.Trim() + "】格式有误，应为【" + msgbodyBZAction + "】！");
                    return false;
                }
            }

            if (txtXLGGID.Text.Trim().Contains("×") == true)
            {
                if (GetOption(UMID, "XLJGU007").Equals("B"))
                {
                    string msgbodyBZAction = txtXLGGID.Text.Trim().Replace("×", "*");
                    ShowMessage("规格【" + txtXLGGID.Text.Trim() + "】格式有误，应为【" + msgbodyBZAction + "】！");
                    return false;
                }
            }
            return true;
             
        }

        /// <summary>
        /// Runs last before the save. It requires a JGCZB, splits the combo value into the hidden
        /// id and version fields, restamps the maintainer and time on every save, and turns a blank
        /// voltage into " " so the stored key matches the queries elsewhere.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;
            if (cbxJGCZB.SelectedValue.Trim().Equals(""))
            { 
                ShowMessage("结构尺重表--不允许为空！");
                return false;
            }
            
            // Splitting "A1|2" gives "A1" for the id and "2" for the version. LoadRecord later
            // recombines them for the combo.
            txtJGCZBID.Value = cbxJGCZB.SelectedValue.Trim().Split('|')[0].Trim();
            txtJGCZBBBID.Value = cbxJGCZB.SelectedValue.Trim().Split('|')[1].Trim();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            cbxDYDJID.SelectedValue = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            return true;
        }

        /// <summary>
        /// Runs inside the save with its database db. When the user confirmed creation ("Y"), it
        /// inserts an XLXLB row that maps the material to the saved model, spec, standard and
        /// voltage before base.AfterSave runs.
        /// </summary>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            TSQL dblink = new TSQL(db);
            if (txtInsXLXLB.Value.Trim().Equals("Y"))
            {
                dblink.Clear();
                dblink.Add("insert into XLXLB(XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,");
                dblink.Add("    XLXLB_WLID,XLXLB_WLMC,XLXLB_WLGG,XLXLB_QYRQ,XLXLB_TYBZ,");
                dblink.Add("    XLXLB_WHR,XLXLB_WHRID,XLXLB_WHSJ,XLXLB_XLYSID,XLXLB_DRBZ ");
                dblink.Add("   ) ");
                dblink.Add("   values( ");
                dblink.Add("    :XLXLB_XLXHID,:XLXLB_XLGGID,:XLXLB_XLBZID,:XLXLB_DYDJID,");
                dblink.Add("    :XLXLB_WLID,:XLXLB_WLMC,:XLXLB_WLGG,:XLXLB_QYRQ,:XLXLB_TYBZ,");
                dblink.Add("    :XLXLB_WHR,:XLXLB_WHRID,:XLXLB_WHSJ,:XLXLB_XLYSID,:XLXLB_DRBZ ");
                dblink.Add("   ) ");
                dblink.ParamByName("XLXLB_XLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                // The spec is stored with '×' in place of '*', and a blank voltage as " ",
                // matching how DataLogicValid compares and how the lookups filter voltage.
                dblink.ParamByName("XLXLB_XLGGID").Value = txtXLGGID.Text.Trim().Replace('*', '×');
                dblink.ParamByName("XLXLB_XLBZID").Value = cbxXLBZID.SelectedValue.Trim();
                dblink.ParamByName("XLXLB_DYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("")?" ":cbxDYDJID.SelectedValue.Trim();
                dblink.ParamByName("XLXLB_WLID").Value = txtXLWLID.Text.Trim();
                dblink.ParamByName("XLXLB_WLMC").Value = txtWLMC.Text.Trim();
                dblink.ParamByName("XLXLB_WLGG").Value = txtWLGG.Text.Trim();
                dblink.ParamByName("XLXLB_QYRQ").Value = CMISproConvert.ConvertDate(System.DateTime.Now);
                // The new mapping starts enabled (TYBZ "N"), dated today, with XLYSID "BK" and
                // DRBZ "Y" as fixed values.
                dblink.ParamByName("XLXLB_TYBZ").Value = "N";
                dblink.ParamByName("XLXLB_WHR").Value = tSession.UserName;
                dblink.ParamByName("XLXLB_WHRID").Value = tSession.UserId;
                dblink.ParamByName("XLXLB_WHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);
                dblink.ParamByName("XLXLB_XLYSID").Value = "BK";
                dblink.ParamByName("XLXLB_DRBZ").Value = "Y";
                db.ExecSQL(dblink);
            }
            base.AfterSave(db, ref ActionIsDone);
        }

        /// <summary>
        /// Refreshes the remembered key to the values just saved, so the next postback reloads this
        /// record under its possibly changed key. If the record had no JGCZB before this save and
        /// has one now, it opens CLYL_JGCZBInfo.aspx and passes BJDID, model, voltage, the JGCZB
        /// value and btnRefresh1's client id.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim();
            txtOLD_XLBZID.Value = cbxXLBZID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            txtOLD_CPWLID.Value = txtXLWLID.Text.Trim();
            txtOLD_GCID.Value = cbxGCID.SelectedValue.Trim();

            // An empty string or a lone "|" both mean there was no earlier JGCZB; "|" is what
            // LoadRecord composes from two empty hidden ids.
            if ((txtOldJGCZBID.Value.Trim().Equals("") || txtOldJGCZBID.Value.Trim().Equals("|")) && !cbxJGCZB.SelectedValue.Trim().Equals(""))
            {
                TPageParams PageParam = new TPageParams();
                PageParam.UrlPath = "CLYL_JGCZBInfo.aspx";
                PageParam.AddString("BJDID", txtBJDID.Value.Trim());
                PageParam.AddString("XLXHID", cbxXLXHID.SelectedValue.Trim());
                PageParam.AddString("DYDJID", cbxDYDJID.SelectedValue.Trim());
                PageParam.AddString("JGCZB", cbxJGCZB.SelectedValue.Trim());
                PageParam.AddString("btnRefreshClientID", btnRefresh1.ClientID);
                base.OpenDialog(PageParam);
            }
            // Records the current value, so the dialog opens only on the save that first assigns a
            // JGCZB.
            txtOldJGCZBID.Value = cbxJGCZB.SelectedValue;
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// After the base delete, removes every XLXSCLQDWL row that no longer has an XLXSCLQD row
        /// matching all four link columns. This covers any orphan in the table, not only those of
        /// the deleted record.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
            TSQL dblink = new TSQL(db);

            dblink.Clear();
            dblink.Add("delete from XLXSCLQDWL ");
            dblink.Add("where not exists(select 1 from XLXSCLQD ");
            dblink.Add("                  where XLXSCLQD_JGCZBID=XLXSCLQDWL_JGCZBID and XLXSCLQD_JGCZBBBID=XLXSCLQDWL_JGCZBBBID and XLXSCLQD_JGCZBXH=XLXSCLQDWL_JGCZBXH and XLXSCLQD_DRHH=XLXSCLQDWL_DRHH");
            dblink.Add("                )");
            db.ExecSQL(dblink);
        }

        /// <summary>
        /// Blocks submission in two cases. First, when the current work point's option (named by
        /// the message text) is "Y", the JGCZB must be set and must be of type 'A' in XLJGCZBML.
        /// Second, for the stored record, every material column that the JGCZB defines with BJHQ
        /// '2' and that has a positive quantity must also name a material.
        /// </summary>
        protected override bool CanSubmit()
        {
            // The option is read for the record's current work point in the hidden WPID, so
            // different work points can require or skip the JGCZB check.
            string IFJGCZBNotNull = _curWorkFlow.GetWPOption(_curWorkFlow.GetWFID("XLXSBJCLYL"), txtWPID.Value.Trim(), "结构尺重表为空不允许提交");
            if (IFJGCZBNotNull.Equals("Y"))
            {
                if (txtJGCZBID.Value.Trim().Equals("")){
                    ShowMessage("结构尺重表--不允许为空！");
                    return false;
                }

                if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLJGCZBML where XLJGCZBML_JGCZBID='{0}' and XLJGCZBML_CZBLX='A'", txtJGCZBID.Value.Trim().Replace("'", "''"))))
                {
                    ShowMessage("非“A|材料用量(直接维护)”类结构尺重表，请重新选择！");
                    return false;
                }
            }

            string sXLXHID = cbxXLXHID.SelectedValue.Trim();
            string sXLGGID = txtXLGGID.Text.Trim();
            string sXLBZID = cbxXLBZID.SelectedValue.Trim();
            string sDYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            TSQL dblink = new TSQL(dberp);
            // The loop adds SL01/WLID01 through SL79/WLID79, each followed by a comma, and the
            // line after it adds SL80 and WLID80 without a trailing comma to close the select
            // list.
            dblink.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_WPID,XLXSCLQD_WFID,");
            for (int i = 1; i < 80; i++)
            {
                dblink.Add(string.Format("XLXSCLQD_SL{0},XLXSCLQDWL_WLID{0},",i.ToString().PadLeft(2,'0')));
            }

            dblink.Add(" XLXSCLQD_SL80,XLXSCLQDWL_WLID80 ");
            dblink.Add(" from XLXSCLQD ");
            dblink.Add(" left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH");
            dblink.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            dblink.ParamByName("pXLXHID").Value = sXLXHID;
            dblink.ParamByName("pXLGGID").Value = sXLGGID;
            dblink.ParamByName("pXLBZID").Value = sXLBZID;
            dblink.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet ds = dberp.OpenDataSet(dblink);
            // Only the first stored row is checked; when no row is stored yet, the material check
            // is skipped.
            if (ds.Tables[0].Rows.Count > 0)
            {
                dblink.Clear();
                dblink.Add("select XLJGCZBLM_CLQDL,XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC");
                dblink.Add(" from XLJGCZBLM");
                dblink.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                dblink.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and XLXSBJCL_BJHQ='2'");
                dblink.Add(" order by XLJGCZBLM_CLQDL");
                dblink.ParamByName("pJGCZBID").Value = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                dblink.ParamByName("pJGCZBBBID").Value = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                DataSet ds1 = dberp.OpenDataSet(dblink);
                
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    string sCLQDL = ds1.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    // The column label is reduced to its number, for example "第05列" becomes "05".
                    // That number is then read as XLXSCLQD_SL05 and XLXSCLQDWL_WLID05, so labels
                    // must yield the two-digit suffix.
                    string sDJ=sCLQDL.Replace("第","").Replace("列","");
                    double dSL=CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSCLQD_SL"+sDJ].ToString());
                    string sWLID = ds.Tables[0].Rows[0]["XLXSCLQDWL_WLID"+sDJ].ToString().Trim();
                    // A positive quantity with an empty material id stops the submit and names the
                    // material by id and name.
                    if (dSL > 0 && sWLID.Equals(""))
                    { 
                        ShowMessage(string.Format("{0}|{1}--已维护了材料用量，需要继续指定对应的材料物料才能提交！",ds1.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim(),ds1.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim()));
                        return false;
                    }
                }
            }

            return base.CanSubmit();
        }

        /// <summary>
        /// Runs after the base handling and does nothing if the action failed. It reads the stored
        /// record's previous work point, DRHH, JGCZBXH, JGCZB and its type, checks approval at
        /// "ZZZZ", writes the workflow state into the record, and refreshes the page's work point.
        /// Approval at "ZZZZ" numbers the record with UpdateXLXSCLQD; moving away from a stored
        /// "ZZZZ" unnumbers it with UpdateXLXSCLQD2.
        /// </summary>
        protected override void Master_wfAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone)
        {
            base.Master_wfAfterActionEvent(Sender, Action, ActionIsDone);
            if (!ActionIsDone) return;

            string sDYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            TSQL dblink = new TSQL(Sender.dbe);
            dblink.Clear();
            dblink.Add("select XLXSCLQD_WPID,XLXSCLQD_DRHH,XLXSCLQD_JGCZBXH,XLXSCLQD_JGCZBID,XLJGCZBML_CZBLX from XLXSCLQD ");
            dblink.Add("LEFT JOIN XLJGCZBML ON XLJGCZBML_JGCZBID = XLXSCLQD_JGCZBID ");
            dblink.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            dblink.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            dblink.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
            dblink.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim();
            dblink.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet ds = Sender.dbe.OpenDataSet(dblink);
            string oldWPID = "";
            // These old values must be read before the update below overwrites XLXSCLQD_WPID,
            // because the last step compares the stored work point with the new one.
            double dOldDRHH = 0;
            double dOldJGCZBXH = 0;
            string oldJGCZBID="";
            string oldJGCZBLX = "";
            if (ds.Tables[0].Rows.Count > 0)
            {
                oldWPID = ds.Tables[0].Rows[0]["XLXSCLQD_WPID"].ToString().Trim();
                dOldDRHH =CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSCLQD_DRHH"].ToString());
                dOldJGCZBXH = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBXH"].ToString());
                oldJGCZBID = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                oldJGCZBLX = ds.Tables[0].Rows[0]["XLJGCZBML_CZBLX"].ToString().Trim();
            }
            // An approval that lands at "ZZZZ" requires a stored JGCZB of type 'A' and otherwise
            // throws with a message.
            if (Sender.WPID.Equals("ZZZZ"))
            {
                if (Action == TWFAction.waApprove)
                {
                    if (oldJGCZBID.Equals(""))
                    {
                        ActionIsDone = false;
                        throw new Exception("结构尺重表不允许为空！");
                    }
                    if (!oldJGCZBLX.Equals("A"))
                    {
                        ActionIsDone = false;
                        throw new Exception("非“A|材料用量(直接维护)”类结构尺重表，请重新选择！");
                    }
                }
            }
            
            TDatabase dberp = Sender.dbe;
            // Copies the workflow id, work point, awaiter, handler, instance and action name from
            // the workflow object onto the record by its four-part key, using the workflow's
            // database so the update is part of that action.
            string sql = "update XLXSCLQD set XLXSCLQD_WFID = :pWFID, XLXSCLQD_WPID = :pWPID, XLXSCLQD_WFAWAITER= :pWFAWAITER,XLXSCLQD_WFHANDLER = :pWFHANDLER,XLXSCLQD_WFINST = :pWFINST, XLXSCLQD_ACTNAME = :pACTNAME where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID";

            dblink.Clear();
            dblink.Add(sql);
            dblink.ParamByName("pWFID").Value = Sender.WFID;
            dblink.ParamByName("pWPID").Value = Sender.WPID;
            dblink.ParamByName("pWFAWAITER").Value = Sender.Awaiter;
            dblink.ParamByName("pWFHANDLER").Value = Sender.Handler;
            dblink.ParamByName("pWFINST").Value = Sender.WFInst;
            dblink.ParamByName("pACTNAME").Value = Sender.GetWFActionName(Action);
            dblink.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            dblink.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
            dblink.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim();
            dblink.ParamByName("pDYDJID").Value = sDYDJID;
            dberp.ExecSQL(dblink);
            txtWPID.Value = Sender.WPID;
            txtLCZT.Text = _curWorkFlow.GetWPName(WorkFlowId, Sender.WPID);

            if (Sender.WPID.Equals("ZZZZ") && Action == TWFAction.waApprove)
            {
                // Numbers the record using the JGCZB id and version currently in the hidden
                // fields, not the stored JGCZB read above.
                UpdateXLXSCLQD(Sender.dbe,txtJGCZBID.Value.Trim(),txtJGCZBBBID.Value.Trim(), cbxXLXHID.SelectedValue.Trim(), txtXLGGID.Text.Trim(), cbxXLBZID.SelectedValue.Trim(), sDYDJID, tSession.UserId, tSession.UserName);
            }

            // Passes the stored JGCZBXH and DRHH, so the rows numbered when the record entered
            // "ZZZZ" can be found and reset.
            if (oldWPID.Trim().Equals("ZZZZ") && !Sender.WPID.Trim().Equals("ZZZZ") )
            {
                UpdateXLXSCLQD2(Sender.dbe, txtJGCZBID.Value.Trim(), txtJGCZBBBID.Value.Trim(), dOldJGCZBXH, dOldDRHH,cbxXLXHID.SelectedValue.Trim(), txtXLGGID.Text.Trim(), cbxXLBZID.SelectedValue.Trim(), sDYDJID);
            }
        }

        /// <summary>
        /// In Browse, the combos are cut down to the record's own values: the JGCZB list holds only
        /// the saved id and version, the model and voltage combos hold only their current value,
        /// and the product category combo holds only the current id. In Edit or Add, they list
        /// every type-'A' JGCZB, every model not disabled, the voltages (with the true flag passed)
        /// and the product categories. JGCZB items show "id|name|version" and carry the value
        /// "id|version".
        /// </summary>
        protected override void SetComboxItems()
        {
            TDatabase dberp;
            TSQL dblink;
            DataSet ds;
            if (this.ControlState == TControlState.Browse)
            {
                dberp = TContextDatabases.GetDatabase("DBERP");
                dblink = new TSQL(dberp);
                dblink.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID ");
                dblink.Add(" from XLJGCZBML ");
                dblink.Add(" where XLJGCZBML_JGCZBID=:pJGCZBID and XLJGCZBML_JGCZBBBID=:pJGCZBBBID ");
                dblink.Add(" order by XLJGCZBML_JGCZBID ");
                dblink.ParamByName("pJGCZBID").Value = txtJGCZBID.Value;
                dblink.ParamByName("pJGCZBBBID").Value = txtJGCZBBBID.Value;
                ds = dberp.OpenDataSet(dblink);
                cbxJGCZB.ClearItems();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string JGCZBBBID = ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                    cbxJGCZB.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim() + "|" + JGCZBBBID, ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + JGCZBBBID));
                }

                cbxXLXHID.ClearItems();
                cbxXLXHID.Items.Add(new ListItem(cbxXLXHID.SelectedValue.Trim(), cbxXLXHID.SelectedValue.Trim()));

                cbxDYDJID.ClearItems();
                cbxDYDJID.Items.Add(new ListItem(cbxDYDJID.SelectedValue.Trim(), cbxDYDJID.SelectedValue.Trim()));

                // The current category id is placed in the SQL text with single quotes doubled, so
                // it stays inside the string literal.
                string strSQLCPMLID = string.Format("SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML where 1 = 1 and XLXSCPML_CPMLID = '{0}' ", cbxCPMLID.SelectedValue.Trim().Replace("'", "''"));
                TComboBox.SetComboBox("DBERP", cbxCPMLID, strSQLCPMLID, false);
            }
            else if (this.ControlState == TControlState.Edit || this.ControlState == TControlState.Add)
            {
                dberp = TContextDatabases.GetDatabase("DBERP");
                dblink = new TSQL(dberp);
                dblink.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID ");
                dblink.Add(" from XLJGCZBML ");
                dblink.Add(" where XLJGCZBML_CZBLX = 'A'");
                dblink.Add(" order by XLJGCZBML_JGCZBID");
                ds = dberp.OpenDataSet(dblink);
                cbxJGCZB.ClearItems();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string JGCZBBBID = ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                    cbxJGCZB.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim()+"|"+ ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim()+"|"+ JGCZBBBID, ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + JGCZBBBID));
                }

                string strSQLXLXHID = "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ";
                TComboBox.SetComboBox("DBERP", cbxXLXHID, strSQLXLXHID, false);

                string strSQLDYDJID = "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ";
                TComboBox.SetComboBox("DBERP", cbxDYDJID, strSQLDYDJID, true);

                string strSQLCPMLID = "SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML where isnull(XLXSCPML_TYBZ,'N')<>'Y' order by XLXSCPML_CPMLID ";
                TComboBox.SetComboBox("DBERP", cbxCPMLID, strSQLCPMLID, false);
            }

            base.SetComboxItems();
        }

        /// <summary>
        /// For the material box (TXTXLWLID, compared case-insensitively) it appends, after "!!", a
        /// lookup query. CODE is the material id, and MESSAGE is name, spec, TZ and CL separated by
        /// two spaces, then "|" and the unit. The rows are filtered by voltage, model
        /// (replacement-aware), spec and standard through the named parameters that CodeSQLParam
        /// supplies.
        /// </summary>
        protected override string CodeClass(string ComponentID)
        {
            string qrySQL = base.CodeClass(ComponentID);

            if (ComponentID.Trim().ToUpper().Equals("TXTXLWLID"))
            {
                qrySQL += "!!select XLXLB_WLID as CODE, rtrim(rtrim(rtrim(rtrim(isnull(WL_MC,' '))||'  '||rtrim(isnull(WL_GG,' ')))||'  '||rtrim(isnull(WL_TZ,' ')))||'  '||rtrim(isnull(WL_CL,' ')))||'|'||rtrim(isnull(WL_JLDW,' ')) as MESSAGE " +
                " from XLXLB left join WL on WL_WLID=XLXLB_WLID " +
                " left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID " +
                " where isnull(XLXLB_DYDJID,' ')=:DYDJID " +
                "   and case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end=:XLXHID " +
                "   and XLXLB_XLGGID=:XLGGID " +
                "   and XLXLB_XLBZID=:XLBZID " +
                " order by CODE";
            }
            
            return qrySQL;
        }

        /// <summary>
        /// Binds each ':' parameter name in the CodeClass query to the control that supplies its
        /// value; the names here must match those in the query text.
        /// </summary>
        protected override Dictionary<string, Control> CodeSQLParam()
        {
            Dictionary<string,Control> SQLParam = base.CodeSQLParam();
            SQLParam.Add("DYDJID", cbxDYDJID);
            SQLParam.Add("XLXHID", cbxXLXHID);
            SQLParam.Add("XLGGID", txtXLGGID);
            SQLParam.Add("XLBZID", cbxXLBZID);
            return SQLParam;
        }

        /// <summary>
        /// Fills the standard combo ordered by XLBZ_PX, then id. It fills the plant combo with
        /// disabled plants listed after active ones, because isnull(GC_TYBZ,'N') sorts 'N' before
        /// 'Y', and with a suffix added to their names.
        /// </summary>
        protected void InitControls()
        {
            string strSQLXLBZID = "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID";
            TComboBox.SetComboBox("DBERP", cbxXLBZID, strSQLXLBZID, false);

            string strSQLGCID = "select GC_GCID,case when GC_TYBZ='Y' then rtrim(GC_GCMC)||'(停用)' else GC_GCMC end as Name from GC where 1=1 order by isnull(GC_TYBZ,'N'),GC_GCID ";
            TComboBox.SetComboBox("DBERP", cbxGCID, strSQLGCID, true);

        }

        /// <summary>
        /// Numbers an approved record within its JGCZB. DRHH becomes one more than the largest
        /// positive DRHH under the JGCZBID across all versions; for example, a largest value of 7
        /// gives 8. JGCZBXH is taken from the XLXHJGCZBML row for this model, voltage and standard,
        /// or a new row is inserted. The link rows and the record are then moved to the new
        /// numbers, an XLXHJGCZBNR row is added, and CLQDList.UpdatCLZL runs.
        /// </summary>
        public static void UpdateXLXSCLQD(TDatabase dberp, string sJGCZBID, string sJGCZBBBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sWHRID, string sWHR)
        {
            TSQL dblink = new TSQL(dberp);
            dblink.Add("select max(XLXSCLQD_DRHH) as maxDRHH ");
            dblink.Add(" from XLXSCLQD");
            dblink.Add(" where XLXSCLQD_JGCZBID=:pJGCZBID");
            dblink.Add("   and XLXSCLQD_DRHH>0");
            dblink.ParamByName("pJGCZBID").Value = sJGCZBID;
            DataSet ds = dberp.OpenDataSet(dblink);
            // The starting value 1 is kept only when the query returns no row; otherwise the
            // result is the maximum plus one.
            double dNewDRHH = 1;
            if (ds.Tables[0].Rows.Count > 0)
            {
                dNewDRHH = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][0].ToString()) + 1;
            }
            double dJGCZBXH = 0;
            dblink.Clear();
            dblink.Add("select XLXHJGCZBML_JGCZBXH");
            dblink.Add(" from XLXHJGCZBML");
            dblink.Add(" where XLXHJGCZBML_JGCZBID=:pJGCZBID");
            dblink.Add("   and XLXHJGCZBML_XLXHID=:pXLXHID");
            dblink.Add("   and XLXHJGCZBML_DYDJID=:pDYDJID");
            dblink.Add("   and XLXHJGCZBML_XLBZID=:pXLBZID");
            dblink.ParamByName("pJGCZBID").Value = sJGCZBID;
            dblink.ParamByName("pXLXHID").Value = sXLXHID;
            dblink.ParamByName("pDYDJID").Value = sDYDJID;
            dblink.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet ds1 = dberp.OpenDataSet(dblink);
            // A coverage row for this model, voltage and standard already exists, and its sequence
            // number is reused.
            if (ds1.Tables[0].Rows.Count > 0)
            {
                dJGCZBXH = CMISproConvert.StrToFloat(ds1.Tables[0].Rows[0][0].ToString());
            }
            else
            {
                dblink.Clear();
                // Otherwise it inserts a coverage row whose sequence number is one more than the
                // largest under this JGCZBID; for example, a largest value of 4 gives 5.
                dblink.Add("select max(XLXHJGCZBML_JGCZBXH) from XLXHJGCZBML where XLXHJGCZBML_JGCZBID=:pJGCZBID");
                dblink.ParamByName("pJGCZBID").Value = sJGCZBID;
                DataSet ds2 = dberp.OpenDataSet(dblink);
                double dNewXH = 1;
                if (ds2.Tables[0].Rows.Count > 0)
                {
                    dNewXH = CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0][0].ToString()) + 1;
                }
                dblink.Clear();
                dblink.Add("insert into XLXHJGCZBML(XLXHJGCZBML_JGCZBID,XLXHJGCZBML_JGCZBXH,XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID,XLXHJGCZBML_WHRID,XLXHJGCZBML_WHR,XLXHJGCZBML_WHSJ)");
                dblink.Add(" values(:pJGCZBID,:pJGCZBXH,:pXLXHID,:pDYDJID,:pXLBZID,:pWHRID,:pWHR,:pWHSJ)");
                dblink.ParamByName("pJGCZBID").Value = sJGCZBID;
                dblink.ParamByName("pJGCZBXH").Value = dNewXH;
                dblink.ParamByName("pXLXHID").Value = sXLXHID;
                dblink.ParamByName("pDYDJID").Value = sDYDJID;
                dblink.ParamByName("pXLBZID").Value = sXLBZID;
                dblink.ParamByName("pWHRID").Value = sWHRID;
                dblink.ParamByName("pWHR").Value = sWHR;
                dblink.ParamByName("pWHSJ").Value = System.DateTime.Now;
                dberp.ExecSQL(dblink);
                dJGCZBXH = dNewXH;
            }
            // The link rows must be moved first. Their exists test joins on the record's current
            // JGCZBXH and DRHH, and once the record itself is updated those old numbers would no
            // longer match.
            dblink.Clear();
            dblink.Add("update XLXSCLQDWL set XLXSCLQDWL_DRHH=:pDRHH,XLXSCLQDWL_JGCZBXH=:pJGCZBXH ");
            dblink.Add("where exists(select 1 from XLXSCLQD ");
            dblink.Add("              where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            dblink.Add("                and XLXSCLQD_JGCZBID=XLXSCLQDWL_JGCZBID and XLXSCLQD_JGCZBBBID=XLXSCLQDWL_JGCZBBBID and XLXSCLQD_JGCZBXH=XLXSCLQDWL_JGCZBXH and XLXSCLQD_DRHH=XLXSCLQDWL_DRHH");
            dblink.Add("             )");
            dblink.ParamByName("pDRHH").Value = dNewDRHH;
            dblink.ParamByName("pJGCZBXH").Value = dJGCZBXH;
            dblink.ParamByName("pXLXHID").Value = sXLXHID;
            dblink.ParamByName("pXLGGID").Value = sXLGGID;
            dblink.ParamByName("pXLBZID").Value = sXLBZID;
            dblink.ParamByName("pDYDJID").Value = sDYDJID;
            dberp.ExecSQL(dblink);



            dblink.Clear();
            dblink.Add("update XLXSCLQD set XLXSCLQD_DRHH=:pDRHH,XLXSCLQD_JGCZBXH=:pJGCZBXH ");
            dblink.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            dblink.ParamByName("pDRHH").Value = dNewDRHH;
            dblink.ParamByName("pJGCZBXH").Value = dJGCZBXH;
            dblink.ParamByName("pXLXHID").Value = sXLXHID;
            dblink.ParamByName("pXLGGID").Value = sXLGGID;
            dblink.ParamByName("pXLBZID").Value = sXLBZID;
            dblink.ParamByName("pDYDJID").Value = sDYDJID;
            dberp.ExecSQL(dblink);




            // Logs the new (JGCZBXH, DRHH) pair with the spec in XLXHJGCZBNR; UpdateXLXSCLQD2
            // deletes this row by the same pair.
            dblink.Clear();
            dblink.Add("insert into XLXHJGCZBNR(XLXHJGCZBNR_JGCZBID,XLXHJGCZBNR_JGCZBBBID,XLXHJGCZBNR_JGCZBXH,XLXHJGCZBNR_DRHH,XLXHJGCZBNR_XLGGID,XLXHJGCZBNR_CLFLAG) ");
            dblink.Add("values(:XLXHJGCZBNR_JGCZBID,:XLXHJGCZBNR_JGCZBBBID,:XLXHJGCZBNR_JGCZBXH,:XLXHJGCZBNR_DRHH,:XLXHJGCZBNR_XLGGID,:XLXHJGCZBNR_CLFLAG)");
            dblink.ParamByName("XLXHJGCZBNR_JGCZBID").Value = sJGCZBID;
            dblink.ParamByName("XLXHJGCZBNR_JGCZBBBID").Value = sJGCZBBBID;
            dblink.ParamByName("XLXHJGCZBNR_JGCZBXH").Value = dJGCZBXH;
            dblink.ParamByName("XLXHJGCZBNR_DRHH").Value = dNewDRHH;
            dblink.ParamByName("XLXHJGCZBNR_XLGGID").Value = sXLGGID;
            dblink.ParamByName("XLXHJGCZBNR_CLFLAG").Value = "已插入";
            dberp.ExecSQL(dblink);


            CLQDList.UpdatCLZL(dberp, dblink, sJGCZBID, sJGCZBBBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            
        }

        /// <summary>
        /// Reverses UpdateXLXSCLQD for the old pair (JGCZBXH, DRHH). If link rows carry that pair,
        /// the link rows and the record move to JGCZBXH 0 and a fresh negative DRHH, so they still
        /// join to each other. Otherwise only the record is reset to 0 and 0. It then deletes the
        /// XLXHJGCZBNR row for the pair and, when no other record of this JGCZB, model, standard
        /// and voltage sits at "ZZZZ", the coverage row too.
        /// </summary>
        public static void UpdateXLXSCLQD2(TDatabase dberp, string sJGCZBID ,string sJGCZBBBID, double dJGCZBXH, double dDRHH, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            TSQL dblink = new TSQL(dberp);
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCLQDWL where XLXSCLQDWL_JGCZBID='{0}' and XLXSCLQDWL_JGCZBBBID='{1}' and XLXSCLQDWL_JGCZBXH={2} and XLXSCLQDWL_DRHH={3}", (sJGCZBID ?? "").Replace("'", "''"), (sJGCZBBBID ?? "").Replace("'", "''"), dJGCZBXH, dDRHH)))
            {
                double dNewDRHH = -1;
                dblink.Clear();
                dblink.Add("select min(XLXSCLQD_DRHH) as minDRHH ");
                dblink.Add(" from XLXSCLQD");
                dblink.Add(" where XLXSCLQD_JGCZBID=:pJGCZBID");
                dblink.Add("   and XLXSCLQD_DRHH<0");
                dblink.ParamByName("pJGCZBID").Value = sJGCZBID;
                DataSet ds = dberp.OpenDataSet(dblink);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The negative DRHH is one below the smallest negative DRHH under the JGCZBID;
                    // for example, a smallest value of -3 gives -4. Each unnumbered record
                    // therefore keeps its own pair.
                    dNewDRHH = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][0].ToString()) - 1;
                }
                else 
                {
                    dNewDRHH = -1;
                }

                dblink.Clear();
                dblink.Add("update XLXSCLQDWL set XLXSCLQDWL_JGCZBXH=0,XLXSCLQDWL_DRHH=:pNewDRHH ");
                dblink.Add("where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH ");
                dblink.ParamByName("pNewDRHH").Value = dNewDRHH;
                dblink.ParamByName("pJGCZBID").Value = sJGCZBID;
                dblink.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                dblink.ParamByName("pJGCZBXH").Value = dJGCZBXH;
                dblink.ParamByName("pDRHH").Value = dDRHH;
                dberp.ExecSQL(dblink);


                dblink.Clear();
                dblink.Add("update XLXSCLQD set XLXSCLQD_JGCZBXH=0,XLXSCLQD_DRHH=:pDRHH ");
                dblink.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
                dblink.ParamByName("pDRHH").Value = dNewDRHH;
                dblink.ParamByName("pXLXHID").Value = sXLXHID;
                dblink.ParamByName("pXLGGID").Value = sXLGGID;
                dblink.ParamByName("pXLBZID").Value = sXLBZID;
                dblink.ParamByName("pDYDJID").Value = sDYDJID;
                dberp.ExecSQL(dblink);
            }
            else 
            {
                dblink.Clear();
                dblink.Add("update XLXSCLQD set XLXSCLQD_DRHH=0,XLXSCLQD_JGCZBXH=0 ");
                dblink.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                dblink.ParamByName("pXLXHID").Value = sXLXHID;
                dblink.ParamByName("pXLGGID").Value = sXLGGID;
                dblink.ParamByName("pXLBZID").Value = sXLBZID;
                dblink.ParamByName("pDYDJID").Value = sDYDJID;
                dberp.ExecSQL(dblink);
            }

            dblink.Clear();
            dblink.Add("delete from XLXHJGCZBNR where XLXHJGCZBNR_JGCZBID=:XLXHJGCZBNR_JGCZBID and XLXHJGCZBNR_JGCZBBBID=:XLXHJGCZBNR_JGCZBBBID");
            dblink.Add(" and XLXHJGCZBNR_JGCZBXH=:XLXHJGCZBNR_JGCZBXH and XLXHJGCZBNR_DRHH=:XLXHJGCZBNR_DRHH");
            dblink.ParamByName("XLXHJGCZBNR_JGCZBID").Value = sJGCZBID;
            dblink.ParamByName("XLXHJGCZBNR_JGCZBBBID").Value = sJGCZBBBID;
            dblink.ParamByName("XLXHJGCZBNR_JGCZBXH").Value = dJGCZBXH;
            dblink.ParamByName("XLXHJGCZBNR_DRHH").Value = dDRHH;
            dberp.ExecSQL(dblink);

            // The caller has already moved this record's stored work point away from "ZZZZ", so
            // the test counts only other records before it removes the coverage row.
            if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' and XLXSCLQD_JGCZBID='{0}' and XLXSCLQD_XLXHID='{1}' and XLXSCLQD_XLBZID='{2}' and XLXSCLQD_DYDJID='{3}'", (sJGCZBID ?? "").Replace("'", "''"), (sXLXHID ?? "").Replace("'", "''"), (sXLBZID ?? "").Replace("'", "''"), (sDYDJID ?? "").Replace("'", "''"))))
            {
                dblink.Clear();
                dblink.Add("delete from XLXHJGCZBML where XLXHJGCZBML_JGCZBID=:XLXHJGCZBML_JGCZBID and XLXHJGCZBML_JGCZBXH=:XLXHJGCZBML_JGCZBXH");
                dblink.Add(" and XLXHJGCZBML_XLXHID=:XLXHJGCZBML_XLXHID and XLXHJGCZBML_XLBZID=:XLXHJGCZBML_XLBZID and XLXHJGCZBML_DYDJID=:XLXHJGCZBML_DYDJID");
                dblink.ParamByName("XLXHJGCZBML_JGCZBID").Value = sJGCZBID;
                dblink.ParamByName("XLXHJGCZBML_JGCZBXH").Value = dJGCZBXH;
                dblink.ParamByName("XLXHJGCZBML_XLXHID").Value = sXLXHID;
                dblink.ParamByName("XLXHJGCZBML_XLBZID").Value = sXLBZID;
                dblink.ParamByName("XLXHJGCZBML_DYDJID").Value = sDYDJID;
                dberp.ExecSQL(dblink);
            }
        }

        /// <summary>
        /// Converts the module id text to a number and returns true only when that module is active
        /// and the current user's rights on it allow Insert.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            int USERID = CMISproConvert.StrToInt(sUMID);
            UserRight UserRight = OpRightUtils.GetUserRight(tSession.UserId, USERID);
            return DSActiveModule.IsActiveModule(USERID)
                   && UserRight.Insert;
        }

        /// <summary>
        /// Opens module 101421011 in a tab only when at least one XLBZ standard is marked DZSC =
        /// 'Y'; otherwise it shows a message. It stores the current time in dtNow first, and
        /// btnRefresh is the button handed over for refreshing the page afterwards.
        /// </summary>
        protected void lblXLBZID_Click(object sender, EventArgs e)
        {
            //检查101421003|线缆标准类型勾选有定制生产类型否
            TDatabase _db = TContextDatabases.GetDatabase("DBERP");
            TSQL _q = new TSQL(_db);
            _q.Clear();
            _q.Add("  select XLBZ_XLBZID from XLBZ where XLBZ_DZSC ='Y'      ");
            DataSet ds = _db.OpenDataSet(_q);

            if (ds.Tables[0].Rows.Count > 0)
            { 
                dtNow.Value = System.DateTime.Now.ToString();
                TPageParams PageParam = new TPageParams();
                PageParam.CallAction = TPageCallAction.TAB;
                PageParam.UrlPath = "../Components/N_XLJC/XLDZBZInfo.aspx";
                base.OpenFuncModuleDialog(Convert.ToInt32("101421011"), PageParam, btnRefresh.ClientID);
            }else
            {
                base.ShowMessage("请至“101421003|线缆标准类型”模块勾选能用于定制生产的标准类型！");
            }
        }

        /// <summary>
        /// Reloads the standard combo and keeps its previous selection. It then reloads the
        /// type-'A' JGCZB list and selects the newest such JGCZB the current user maintained after
        /// the time in dtNow, running the JGCZB change handler to update the category. When nothing
        /// newer exists, or the combo is locked, the earlier JGCZB value is restored.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            string oldBZID = cbxXLBZID.SelectedValue.Trim();
            cbxXLBZID.ClearItems();
            string strSQLXLBZID = "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID";
            TComboBox.SetComboBox("DBERP", cbxXLBZID, strSQLXLBZID, false);
            cbxXLBZID.SelectedValue = oldBZID;

            //标准改变，刷新结构尺重表下拉列表

            string oldVal = cbxJGCZB.SelectedValue.Trim();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            TSQL dblink = new TSQL(db);
            dblink.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID ");
            dblink.Add(" from XLJGCZBML ");
            dblink.Add(" where XLJGCZBML_CZBLX = 'A'");
            dblink.Add(" order by XLJGCZBML_JGCZBID");
            DataSet ds = db.OpenDataSet(dblink);
            cbxJGCZB.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string JGCZBBBID = ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                cbxJGCZB.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim() + "|" + JGCZBBBID, ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + JGCZBBBID));
            }

            //获取刚插入的新的结构尺重表的值

            dblink.Clear();
            dblink.Add(" select top 1 XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID ");
            dblink.Add(" from XLJGCZBML ");
            dblink.Add(" where XLJGCZBML_CZBLX = 'A'");
            dblink.Add(" and XLJGCZBML_WHRID = :pWHRID and XLJGCZBML_WHSJ > :pWHSJ");
            dblink.Add(" order by XLJGCZBML_WHSJ desc ");
            dblink.ParamByName("pWHRID").Value = tSession.UserId;
            // dtNow holds the time text set when lblXLBZID_Click or btnJGCZB_Click opened its
            // module, so only JGCZB rows maintained after that moment qualify.
            dblink.ParamByName("pWHSJ").Value = dtNow.Value;
            ds = db.OpenDataSet(dblink);

            if (ds.Tables[0].Rows.Count > 0 && cbxJGCZB.Enabled == true)
            {
                cbxJGCZB.SelectedValue = ds.Tables[0].Rows[0]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + ds.Tables[0].Rows[0]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                cbxJGCZB_SelectedIndexChanged(null, null);//调用选择结构尺重表的代码
            }
            else
                cbxJGCZB.SelectedValue = oldVal;

            FormAreaUpdate();
        }

        /// <summary>
        /// Stamps dtNow, then opens module 101421008 in a tab with FromCLYL = "Y", naming
        /// btnRefresh as the refresh button; btnRefresh_Click can then pick up a JGCZB created
        /// there.
        /// </summary>
        protected void btnJGCZB_Click(object sender, EventArgs e)
        {
            dtNow.Value = System.DateTime.Now.ToString();
            TPageParams PageParam = new TPageParams();
            PageParam.UrlPath = "../Components/N_XLJC/XLJGCZBInfo.aspx";
            PageParam.CallAction = TPageCallAction.TAB;
            PageParam.AddString("FromCLYL", "Y");
            base.OpenFuncModuleDialog(Convert.ToInt32("101421008"), PageParam, btnRefresh.ClientID);
        }

        /// <summary>
        /// Opens CLQDList.aspx in view mode under module 100860002, but only when a JGCZB is
        /// selected.
        /// </summary>
        protected void lblJGCZB_Click(object sender, EventArgs e)
        {
            if (!cbxJGCZB.SelectedValue.Trim().Equals(""))
            {
                TPageParams PageParam = new TPageParams();
                PageParam.UrlPath = "CLQDList.aspx";
                PageParam.CallAction = TPageCallAction.View;
                // The id parameter receives the whole "id|version" value, and the version
                // parameter receives the part after '|'.
                PageParam.AddString("JGCZBIDFromJGCZBML", cbxJGCZB.SelectedValue.Trim());
                PageParam.AddString("JGCZBBBIDFromJGCZBML", cbxJGCZB.SelectedValue.Trim().Split('|')[1].Trim());
                base.OpenFuncModuleDialog(100860002, PageParam);
            }
        }

        /// <summary>
        /// Clears the five display fields before the lookup, so an empty or unknown material id
        /// leaves them blank instead of showing the previous material.
        /// </summary>
        protected void txtXLWLID_TextChanged(object sender, EventArgs e)
        {
            txtWLMC.Text = "";
            txtWLGG.Text = "";
            txtWLTZ.Text = "";
            txtWLCL.Text = "";
            txtJLDW.Text = "";
            if (!txtXLWLID.Text.Trim().Equals(""))
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                TSQL dblink = new TSQL(dberp);
                dblink.Add("select WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW from WL where WL_WLID=:pWLID");
                dblink.ParamByName("pWLID").Value = txtXLWLID.Text.Trim();
                DataSet ds = dberp.OpenDataSet(dblink);
                if (ds.Tables[0].Rows.Count>0)
                {
                    txtWLMC.Text = ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim();
                    txtWLGG.Text = ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
                    txtWLTZ.Text = ds.Tables[0].Rows[0]["WL_TZ"].ToString().Trim();
                    txtWLCL.Text = ds.Tables[0].Rows[0]["WL_CL"].ToString().Trim();
                    txtJLDW.Text = ds.Tables[0].Rows[0]["WL_JLDW"].ToString().Trim();
                }
            }
        }

        /// <summary>
        /// In Add or Edit, a model change selects the first type-'A' JGCZB whose SYXLXHID is this
        /// model (ordered by id) and takes its category. Without such a JGCZB, it falls back to
        /// "XLXSBJ0001|1.0" and that JGCZB's category, or no category. With model, spec and
        /// standard all set, it then looks for mapped materials.
        /// </summary>
        protected void cbxXLXHID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit)
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                TSQL dblink = new TSQL(dberp);
                dblink.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID,XLJGCZBML_CPMLID ");
                dblink.Add(" from XLJGCZBML ");
                dblink.Add(" where XLJGCZBML_CZBLX = 'A'");
                dblink.Add("   and XLJGCZBML_SYXLXHID=:pSYXLXHID");
                dblink.Add(" order by XLJGCZBML_JGCZBID");
                dblink.ParamByName("pSYXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                DataSet ds = dberp.OpenDataSet(dblink);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string JGCZBBBID = ds.Tables[0].Rows[0]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                    cbxJGCZB.SelectedValue = ds.Tables[0].Rows[0]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + JGCZBBBID;
                    cbxCPMLID.SelectedValue = ds.Tables[0].Rows[0]["XLJGCZBML_CPMLID"].ToString().Trim();
                }
                else
                {
                    cbxJGCZB.SelectedValue = "XLXSBJ0001|1.0";
                    dblink.Clear();
                    dblink.Add("select XLJGCZBML_CPMLID ");
                    dblink.Add(" from XLJGCZBML ");
                    dblink.Add(" where XLJGCZBML_JGCZBID = :pJGCZBID ");
                    dblink.ParamByName("pJGCZBID").Value = "XLXSBJ0001";
                    ds = dberp.OpenDataSet(dblink);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        cbxCPMLID.SelectedValue = ds.Tables[0].Rows[0]["XLJGCZBML_CPMLID"].ToString().Trim();
                    }
                    else 
                    {
                        cbxCPMLID.SelectedValue = "";
                    }
                }

                if (!cbxXLXHID.SelectedValue.Trim().Equals("") && !txtXLGGID.Text.Trim().Equals("") && !cbxXLBZID.SelectedValue.Trim().Equals(""))
                { 
                    dblink.Clear();
                    dblink.Add("select XLXLB_WLID,WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW ");
                    dblink.Add("from XLXLB left join WL on WL_WLID=XLXLB_WLID ");
                    dblink.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    dblink.Add("where isnull(XLXLB_DYDJID,' ')=:pDYDJID ");
                    dblink.Add("  and case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end=:pXLXHID ");
                    dblink.Add("  and XLXLB_XLGGID=:pXLGGID ");
                    dblink.Add("  and XLXLB_XLBZID=:pXLBZID ");
                    dblink.Add("order by XLXLB_WLID");
                    dblink.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
                    dblink.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    dblink.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
                    dblink.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim();
                    ds = dberp.OpenDataSet(dblink);
                    // Exactly one mapped material fills the material fields directly. Several open
                    // CLYL_XZWLList.aspx with the client ids of the six fields to fill. None
                    // leaves the fields unchanged.
                    if (ds.Tables[0].Rows.Count == 1)
                    {
                        txtXLWLID.Text = ds.Tables[0].Rows[0]["XLXLB_WLID"].ToString().Trim();
                        txtWLMC.Text = ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim();
                        txtWLGG.Text = ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
                        txtWLTZ.Text = ds.Tables[0].Rows[0]["WL_TZ"].ToString().Trim();
                        txtWLCL.Text = ds.Tables[0].Rows[0]["WL_CL"].ToString().Trim();
                        txtJLDW.Text = ds.Tables[0].Rows[0]["WL_JLDW"].ToString().Trim();
                    }
                    else if (ds.Tables[0].Rows.Count > 1)
                    {

                        TPageParams PageParam = new TPageParams();
                        PageParam.UrlPath = "CLYL_XZWLList.aspx";
                        PageParam.AddString("DYDJID",cbxDYDJID.SelectedValue.Trim());
                        PageParam.AddString("XLXHID",cbxXLXHID.SelectedValue.Trim());
                        PageParam.AddString("XLGGID", txtXLGGID.Text.Trim());
                        PageParam.AddString("XLBZID", cbxXLBZID.SelectedValue.Trim());
                        PageParam.AddString("WLIDCtrlID", txtXLWLID.ClientID);
                        PageParam.AddString("WLMCCtrlID", txtWLMC.ClientID);
                        PageParam.AddString("WLGGCtrlID", txtWLGG.ClientID);
                        PageParam.AddString("WLTZCtrlID", txtWLTZ.ClientID);
                        PageParam.AddString("WLCLCtrlID", txtWLCL.ClientID);
                        PageParam.AddString("JLDWCtrlID", txtJLDW.ClientID);
                        base.OpenDialog(PageParam);
                    }
                }
            }
        }

        /// <summary>
        /// In Add or Edit, a spec change repeats the mapped-material lookup from the model change:
        /// one match fills the fields, several open the picker, and none changes nothing. It does
        /// not touch the JGCZB.
        /// </summary>
        protected void txtXLGGID_TextChanged(object sender, EventArgs e)
        {
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit)
            {
                if (!cbxXLXHID.SelectedValue.Trim().Equals("") && !txtXLGGID.Text.Trim().Equals("") && !cbxXLBZID.SelectedValue.Trim().Equals(""))
                {
                    TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                    TSQL dblink = new TSQL(dberp);
                    dblink.Add("select XLXLB_WLID,WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW ");
                    dblink.Add("from XLXLB left join WL on WL_WLID=XLXLB_WLID ");
                    dblink.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    dblink.Add("where isnull(XLXLB_DYDJID,' ')=:pDYDJID ");
                    dblink.Add("  and case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end =:pXLXHID ");
                    dblink.Add("  and XLXLB_XLGGID=:pXLGGID ");
                    dblink.Add("  and XLXLB_XLBZID=:pXLBZID ");
                    dblink.Add("order by XLXLB_WLID");
                    dblink.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim(); 
                    dblink.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    dblink.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
                    dblink.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim();
                    DataSet ds = dberp.OpenDataSet(dblink);
                    if (ds.Tables[0].Rows.Count == 1)
                    {
                        txtXLWLID.Text = ds.Tables[0].Rows[0]["XLXLB_WLID"].ToString().Trim();
                        txtWLMC.Text = ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim();
                        txtWLGG.Text = ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
                        txtWLTZ.Text = ds.Tables[0].Rows[0]["WL_TZ"].ToString().Trim();
                        txtWLCL.Text = ds.Tables[0].Rows[0]["WL_CL"].ToString().Trim();
                        txtJLDW.Text = ds.Tables[0].Rows[0]["WL_JLDW"].ToString().Trim();
                    }
                    else if (ds.Tables[0].Rows.Count > 1)
                    { 
                        TPageParams PageParam = new TPageParams();
                        PageParam.UrlPath = "CLYL_XZWLList.aspx";
                        PageParam.AddString("DYDJID",cbxDYDJID.SelectedValue.Trim());
                        PageParam.AddString("XLXHID",cbxXLXHID.SelectedValue.Trim());
                        PageParam.AddString("XLGGID",txtXLGGID.Text.Trim());
                        PageParam.AddString("XLBZID",cbxXLBZID.SelectedValue.Trim());
                        PageParam.AddString("WLIDCtrlID", txtXLWLID.ClientID);
                        PageParam.AddString("WLMCCtrlID", txtWLMC.ClientID);
                        PageParam.AddString("WLGGCtrlID", txtWLGG.ClientID);
                        PageParam.AddString("WLTZCtrlID", txtWLTZ.ClientID);
                        PageParam.AddString("WLCLCtrlID", txtWLCL.ClientID);
                        PageParam.AddString("JLDWCtrlID", txtJLDW.ClientID);
                        base.OpenDialog(PageParam);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the product category from the id part of the selected JGCZB and leaves it unchanged
        /// when no XLJGCZBML row matches. btnRefresh_Click also calls it with null arguments, which
        /// it never reads.
        /// </summary>
        protected void cbxJGCZB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit)
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                TSQL dblink = new TSQL(dberp);
                dblink.Clear();
                dblink.Add("select XLJGCZBML_CPMLID from XLJGCZBML where XLJGCZBML_JGCZBID=:pJGCZBID");
                dblink.ParamByName("pJGCZBID").Value = cbxJGCZB.SelectedValue.Trim().Split('|')[0].Trim();
                DataSet ds = dberp.OpenDataSet(dblink);
                if(ds.Tables[0].Rows.Count>0)
                {
                    cbxCPMLID.SelectedValue = ds.Tables[0].Rows[0][0].ToString().Trim();
                }
            }
        }



        /// <summary>
        /// Opens CLYL_CLYLList.aspx for the current key with the standard as "id|text", plant and
        /// material. From the stored record it adds the JGCZB id and version and the unit: CZBJLDW
        /// "1" gives "Kg/Km", "2" gives "Kg/m", and anything else or no stored row keeps "Kg/Km".
        /// </summary>
        protected void btnCLYL_Click(object sender, EventArgs e)
        {
            string XLXHID=cbxXLXHID.SelectedValue.Trim();
            string XLGGID = txtXLGGID.Text.Trim();
            string XLBZID=cbxXLBZID.SelectedValue.Trim();
            string XLBZ="";
            if(!cbxXLBZID.SelectedValue.Trim().Equals("")) XLBZ=XLBZID+"|"+cbxXLBZID.SelectedItem.Text.Trim();
            string DYDJID = cbxDYDJID.SelectedValue.Trim().Equals("")?" ":cbxDYDJID.SelectedValue.Trim();
            string CZBJLDW="Kg/Km";

            TPageParams PageParam = new TPageParams();
            PageParam.UrlPath = "CLYL_CLYLList.aspx";
            PageParam.AddString("XLXHID",XLXHID);
            PageParam.AddString("XLGGID",XLGGID);
            PageParam.AddString("XLBZID",XLBZID);
            PageParam.AddString("DYDJID",DYDJID);
            PageParam.AddString("XLBZ",XLBZ);

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            TSQL dblink = new TSQL(dberp);
            dblink.Add("select XLXSCLQD_WFAWAITER,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLJGCZBML_CZBJLDW from XLXSCLQD ");
            dblink.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID");
            dblink.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            dblink.ParamByName("pXLXHID").Value = XLXHID;
            dblink.ParamByName("pXLGGID").Value = XLGGID;
            dblink.ParamByName("pXLBZID").Value = XLBZID;
            dblink.ParamByName("pDYDJID").Value = DYDJID;
            DataSet ds = dberp.OpenDataSet(dblink);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The awaiter list is matched with commas around the user id, so a list such as
                // ",u1,u2," grants CanE to "u2" but not to "u".
                if(ds.Tables[0].Rows[0]["XLXSCLQD_WFAWAITER"].ToString().Trim().Contains(","+tSession.UserId+",")==true)
                { 
                    PageParam.AddString("CanE", "Y");
                }
                PageParam.AddString("JGCZBID",ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim());
                PageParam.AddString("JGCZBBBID", ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim());
                if (ds.Tables[0].Rows[0]["XLJGCZBML_CZBJLDW"].ToString().Trim().Equals("1"))
                {
                    CZBJLDW="Kg/Km";
                }else if(ds.Tables[0].Rows[0]["XLJGCZBML_CZBJLDW"].ToString().Trim().Equals("2")){
                    CZBJLDW="Kg/m";
                }
            }
            PageParam.AddString("CZBJLDW", CZBJLDW);
            PageParam.AddString("GCID", cbxGCID.SelectedValue.Trim());
            PageParam.AddString("CPWLID", txtXLWLID.Text.Trim());
            base.OpenDialog(PageParam);
            
        }

        #region Web 窗体设计器生成的代码

        protected Table CustomButton;
        protected BraraRia.N_CONTROL.gtToolButton btnCLYL;
        protected BraraRia.N_CONTROL.gtButton btnRefresh;
        protected BraraRia.N_CONTROL.gtButton btnRefresh1;

        protected BraraRia.N_CONTROL.gtLabel lblXLXHID;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected BraraRia.N_CONTROL.gtTextBox txtLCZT;
        protected BraraRia.N_CONTROL.gtLabel lblXLGGID;
        protected BraraRia.N_CONTROL.gtTextBox txtXLGGID;
        protected LinkButton lblXLBZID;
        protected BraraRia.N_CONTROL.gtLabel lbllblXLBZIDMH;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLBZID;
        protected BraraRia.N_CONTROL.gtLabel lblDYDJID;
        protected BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected LinkButton lblJGCZB;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox cbxJGCZB;
        protected gtButton btnJGCZB;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox cbxCPMLID;
        protected BraraRia.N_CONTROL.gtLabel lblWLID;
        protected BraraRia.N_CONTROL.gtTextBox txtXLWLID;
        protected BraraRia.N_CONTROL.gtLabel lblGCID;
        protected BraraRia.N_CONTROL.gtComboBox cbxGCID;
        protected BraraRia.N_CONTROL.gtLabel lblWLMC;
        protected BraraRia.N_CONTROL.gtTextBox txtWLMC;
        protected BraraRia.N_CONTROL.gtLabel lblWLGG;
        protected BraraRia.N_CONTROL.gtTextBox txtWLGG;
        protected BraraRia.N_CONTROL.gtLabel lblWLTZ;
        protected BraraRia.N_CONTROL.gtTextBox txtWLTZ;
        protected BraraRia.N_CONTROL.gtLabel lblWLCL;
        protected BraraRia.N_CONTROL.gtTextBox txtWLCL;
        protected BraraRia.N_CONTROL.gtLabel lblJLDW;
        protected BraraRia.N_CONTROL.gtTextBox txtJLDW;
        protected BraraRia.N_CONTROL.gtLabel lblBZ;
        protected BraraRia.N_CONTROL.gtTextBox txtBZ;
        protected BraraRia.N_CONTROL.gtLabel lblWHR;
        protected BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected BraraRia.N_CONTROL.gtLabel lblWHSJ;
        protected BraraRia.N_CONTROL.gtDateTime datWHSJ;
        /// <summary>
        /// Hidden fields carry state between postbacks: the maintainer id and work point of the
        /// record.
        /// </summary>
        protected HiddenField txtWHRID;
        protected HiddenField txtWPID;
        /// <summary>
        /// Key as last loaded or saved, used by postback loads, SetControlState and the workflow
        /// checks; the voltage is kept as " " when blank.
        /// </summary>
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLGGID;
        protected HiddenField txtOLD_XLBZID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_CPWLID;
        protected HiddenField txtOLD_GCID;
        /// <summary>
        /// JGCZB id and version split from the combo on save and recombined into the combo value on
        /// load.
        /// </summary>
        protected HiddenField txtJGCZBID;
        protected HiddenField txtJGCZBBBID;
        /// <summary>
        /// "Y" or "N" set by DataLogicValid and read by AfterSave to decide whether to insert the
        /// XLXLB mapping.
        /// </summary>
        protected HiddenField txtInsXLXLB;
        /// <summary>
        /// Time text stamped when a maintenance module is opened; btnRefresh_Click selects only
        /// JGCZB rows maintained after it.
        /// </summary>
        protected HiddenField dtNow;
        /// <summary>
        /// JGCZB value as loaded or last saved, compared in Master_AfterSaveAction to detect the
        /// first assignment.
        /// </summary>
        protected HiddenField txtOldJGCZBID;
        protected HiddenField txtBJDID;
        
        /// <summary>
        ///        主窗体 工具条 控件。
        /// </summary>
        ///
        public MasterSingleCard Master
        {
            // Casts the page's master to MasterSingleCard; a master of another type makes this
            // cast throw InvalidCastException.
            get { return (MasterSingleCard)this.Page.Master; }
        }
        #endregion

    }
}
