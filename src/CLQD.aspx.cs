/*
 * Edits one material-list record keyed by four values (model, specification, standard and voltage
 * level) together with a grid of per-category material rows, through the overridden hooks of a
 * bill base class. On the first request the key comes from page parameters, and on postbacks it
 * comes from hidden fields, so the OLD_ fields hold the key the record had before the user edited
 * the controls. A save runs DataLogicValid for row rules and Master_BeforeSaveAction to fill the
 * entity. Master_AfterSaveAction then writes every grid row into numbered columns of the header
 * row in one transaction and re-queries the grid. Deletion is refused while a price-table detail
 * row or a workflow handler references the key.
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
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class CLQDInfo : BDOBillBase
    {
        #region 字段定义
        protected gtLabel labTitle;
        protected gtLabel lblXLXHID;
        protected gtComboBox cbxXLXHID;
        protected gtLabel lblXLGGID;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtXH;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxDYDJID;
        protected gtLabel lblST;
        protected gtComboBox cbxST;
        protected gtLabel lblCLZL;
        protected gtNumTextBox txtCLZL;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxJGCZB;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxCPMLID;
        protected gtLabel lblBZ;
        protected gtTextBox txtBZ;
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        protected gtAjaxGridView grdCLQDMX;
        protected HiddenField txtWHRID;
        /// <summary>
        /// These four hidden fields carry the stored key across postbacks; LoadRecord and
        /// Master_AfterSaveAction reset them from the controls, and the save copies them into
        /// entity.OLD_* alongside the possibly edited key.
        /// </summary>
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLGGID;
        protected HiddenField txtOLD_ST;
        protected HiddenField txtOLD_DYDJ;
        /// <summary>
        /// These two hold the parts of cbxJGCZB's pipe-joined value: LoadRecord joins them back
        /// into "id|bbid" and Master_BeforeSaveAction splits the selection into them.
        /// </summary>
        protected HiddenField txtJGCZBID;
        protected HiddenField txtJGCZBBBID;

        /// <summary>
        /// Registered as CurEntity, so the base class loads and saves through it; MaterialDetails
        /// is the child set bound to grdCLQDMX.
        /// </summary>
        private CLQD_BDOBill entity = new CLQD_BDOBill();
        private Dictionary<string, string> aryTag = new Dictionary<string, string>();
        #endregion 字段定义

        #region 页面控件事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // These page settings and the list-set map are assigned before InitPage, which runs on
            // every request, so they must stay ahead of it.
            UMID = 100860002;
            UMName = "线缆销售报价材料清单";
            CurMaster = this.Master;
            CurEntity = entity;
            PageWidth = 750;
            PageHeight = 600;

            Master.BtnNewVisible = false;
            Master.BtnCopyVisible = false;
            Master.BtnEditVisible = false;
            Master.BtnSaveVisible = false;
            Master.BtnCancelVisible = false;

            AddListSetMap(new ListSet("", null, grdCLQDMX, entity.MaterialDetails, null));
            // The unit text comes from option BJU003, so the grid header and the weight label
            // always show the same unit.
            grdCLQDMX.FindColumnByFieldName("CLSL").HeaderText = "材料用量(Kg/" + GetOption("BJU003") + ")";
            ((Label)lblCLZL).Text = "材料重量(Kg/" + GetOption("BJU003") + ")：";

            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();

            grdCLQDMX.EnabledToolBar = false;

            if (!IsPostBack)
            {
                // The NewRecord flag follows the state here on the first request; LoadRecord,
                // OnNewRecorder and the save and delete hooks reset it as well.
                if (ControlState == TControlState.Add)
                {
                    entity.MaterialDetails.NewRecord = "Y";
                }
                else
                {
                    entity.MaterialDetails.NewRecord = "N";
                }
                InitGrid();

                // The standard list is filled only on the first request, ordered by XLBZ_PX and
                // then by id; view state keeps it on postbacks.
                TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID", false);
            }
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // Model and specification are part of the record key, so they can be edited only while
            // adding or copying; in every other state they stay locked.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                cbxXLXHID.Enabled = true;
                txtXLGGID.Enabled = true;
            }
            else
            {
                cbxXLXHID.Enabled = false;
                txtXLGGID.Enabled = false;
            }

            // These three fields are read-only in every state; the maintainer name and time are
            // stamped by code on new, copy and save.
            txtCLZL.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }
        #endregion 页面控件事件

        #region 数据处理部分
        protected override void LoadRecord()
        {
            entity.MaterialDetails.NewRecord = "N";

            // On the first request the key comes from the page parameters, and on postbacks it
            // comes from the hidden fields written on the previous request.
            if (!IsPostBack)
            {
                entity.ModelId = PageParam.GetRTrimString("XLXSCLQD_XLXHID");
                entity.Specification = PageParam.GetRTrimString("XLXSCLQD_XLGGID");
                entity.Standard = PageParam.GetRTrimString("XLXSCLQD_XLBZID");
                entity.VoltageLevel = PageParam.GetRTrimString("XLXSCLQD_DYDJID");

                txtOLD_XLXHID.Value = entity.ModelId;
                txtOLD_XLGGID.Value = entity.Specification;
                txtOLD_ST.Value = entity.Standard;
                txtOLD_DYDJ.Value = entity.VoltageLevel;

                // OLD_* is set before base.LoadRecord so the load sees the previous key; it is set
                // again below once the controls hold the loaded values.
                entity.OLD_XLXHID = txtOLD_XLXHID.Value;
                entity.OLD_XLGGID = txtOLD_XLGGID.Value;
                entity.OLD_ST = txtOLD_ST.Value;
                entity.OLD_DYDJ = txtOLD_DYDJ.Value;

                entity.MaterialDetails.ModelCode = PageParam.GetRTrimString("XLXSCLQD_XLXHID");
                entity.MaterialDetails.SpecCode = PageParam.GetRTrimString("XLXSCLQD_XLGGID");
                entity.MaterialDetails.StandardCode = PageParam.GetRTrimString("XLXSCLQD_XLBZID");
                entity.MaterialDetails.VoltageLevelCode = PageParam.GetRTrimString("XLXSCLQD_DYDJID");
            }
            else
            {
                entity.ModelId = txtOLD_XLXHID.Value;
                entity.Specification = txtOLD_XLGGID.Value;
                entity.Standard = txtOLD_ST.Value;
                entity.VoltageLevel = txtOLD_DYDJ.Value;

                entity.MaterialDetails.ModelCode = txtOLD_XLXHID.Value;
                entity.MaterialDetails.SpecCode = txtOLD_XLGGID.Value;
                entity.MaterialDetails.StandardCode = txtOLD_ST.Value;
                entity.MaterialDetails.VoltageLevelCode = txtOLD_DYDJ.Value;
            }

            base.LoadRecord();

            // After base.LoadRecord the controls show the stored record, so the hidden fields and
            // OLD_* are re-synced to that loaded key.
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim();
            txtOLD_ST.Value = cbxST.SelectedValue.Trim();
            txtOLD_DYDJ.Value = cbxDYDJID.SelectedValue.Trim();

            entity.OLD_XLXHID = txtOLD_XLXHID.Value;
            entity.OLD_XLGGID = txtOLD_XLGGID.Value;
            entity.OLD_ST = txtOLD_ST.Value;
            entity.OLD_DYDJ = txtOLD_DYDJ.Value;

            // Rebuilds the combo value from its two stored parts, e.g. "A" and "2" give "A|2";
            // with both empty it becomes "|".
            cbxJGCZB.SelectedValue = txtJGCZBID.Value.Trim() + "|" + txtJGCZBBBID.Value.Trim();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record is stamped with the current user and time, and its detail set is
            // flagged as new.
            txtWHR.Text = CurSession.UserName.Trim();
            txtWHRID.Value = CurSession.UserId.Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());

            entity.MaterialDetails.NewRecord = "Y";

            // On postbacks the grid is rebound here; on the first request Page_Load calls InitGrid
            // after InitPage instead.
            if (IsPostBack)
            {
                InitGrid();
            }
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            // A copy pre-fills the four key controls from the source record's key (page parameters
            // first, hidden fields later); the user can then change them because Copy enables the
            // key fields.
            if (!IsPostBack)
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSCLQD_XLXHID");
                txtXLGGID.Text = PageParam.GetRTrimString("XLXSCLQD_XLGGID");
                cbxST.SelectedValue = PageParam.GetRTrimString("XLXSCLQD_XLBZID");
                cbxDYDJID.SelectedValue = PageParam.GetRTrimString("XLXSCLQD_DYDJID");
            }
            else
            {
                cbxXLXHID.SelectedValue = txtOLD_XLXHID.Value;
                txtXLGGID.Text = txtOLD_XLGGID.Value;
                cbxST.SelectedValue = txtOLD_ST.Value;
                cbxDYDJID.SelectedValue = txtOLD_DYDJ.Value;
            }
            txtWHR.Text = CurSession.UserName.Trim();
            txtWHRID.Value = CurSession.UserId.Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
        }

        protected override void InitQueryString()
        {
            entity.MaterialDetails.NewRecord = "N";

            // On postbacks model and specification are read from the controls, but standard and
            // voltage level are read from the hidden fields, so they reflect the stored key rather
            // than the current selections.
            if (!IsPostBack)
            {
                string vXLXHID = PageParam.GetRTrimString("XLXSCLQD_XLXHID");
                string vXLGGID = PageParam.GetRTrimString("XLXSCLQD_XLGGID");
                string vST = PageParam.GetRTrimString("XLXSCLQD_XLBZID");
                string vDYDJID = PageParam.GetRTrimString("XLXSCLQD_DYDJID");

                entity.ModelId = vXLXHID;
                entity.Specification = vXLGGID;
                entity.Standard = vST;
                entity.VoltageLevel = vDYDJID;
                entity.MaterialDetails.ModelCode = vXLXHID;
                entity.MaterialDetails.SpecCode = vXLGGID;
                entity.MaterialDetails.StandardCode = vST;
                entity.MaterialDetails.VoltageLevelCode = vDYDJID;
            }
            else
            {
                entity.ModelId = cbxXLXHID.SelectedValue.Trim();
                entity.Specification = txtXLGGID.Text.Trim();
                entity.Standard = txtOLD_ST.Value;
                entity.VoltageLevel = txtOLD_DYDJ.Value;
                entity.MaterialDetails.ModelCode = cbxXLXHID.SelectedValue.Trim();
                entity.MaterialDetails.SpecCode = txtXLGGID.Text.Trim();
                entity.MaterialDetails.StandardCode = txtOLD_ST.Value;
                entity.MaterialDetails.VoltageLevelCode = txtOLD_DYDJ.Value;
            }

            base.InitQueryString();
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // A structure table must be chosen; an empty selection stops the save before the
            // entity is touched.
            if (cbxJGCZB.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("结构尺重表--不允许为空！");
                return false;
            }
            else
            {
                // Each combo value is "id|bbid", e.g. "A|2" gives "A" and "2"; the parts are
                // stored separately and joined again by LoadRecord.
                txtJGCZBID.Value = cbxJGCZB.SelectedValue.Trim().Split('|')[0].Trim();
                txtJGCZBBBID.Value = cbxJGCZB.SelectedValue.Trim().Split('|')[1].Trim();

                // Every save re-stamps the maintainer and time with the current user and clock.
                txtWHR.Text = CurSession.UserName.Trim();
                txtWHRID.Value = CurSession.UserId.Trim();
                datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());

                // The entity gets the new key from the controls and the previous key from the
                // hidden fields, so both are available to the base save.
                entity.ModelId = cbxXLXHID.SelectedValue.Trim();
                entity.Specification = txtXLGGID.Text.Trim();
                entity.Standard = cbxST.SelectedValue.Trim();
                entity.VoltageLevel = cbxDYDJID.SelectedValue.Trim();

                entity.OLD_XLXHID = txtOLD_XLXHID.Value;
                entity.OLD_XLGGID = txtOLD_XLGGID.Value;
                entity.OLD_ST = txtOLD_ST.Value;
                entity.OLD_DYDJ = txtOLD_DYDJ.Value;
                return base.Master_BeforeSaveAction(sender, e);
            }
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string vSql = "";
            // This query is parameterised; any price-table detail row with the same four-part key
            // blocks deletion, and the message names the first matching price-table id.
            vSql = "select top 1 XLXSJGBMX_JGBID from XLXSJGBMX where XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and XLXSJGBMX_DYDJID=:pDYDJID";
            TDatabase vDbExe = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ASQL = new SqlBuilder(vDbExe);
            ASQL.Add(vSql);
            ASQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            ASQL.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
            ASQL.ParamByName("pXLBZID").Value = cbxST.SelectedValue.Trim();
            ASQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
            DataSet vDs = vDbExe.OpenDataSet(ASQL);
            if (vDs != null && vDs.Tables.Count > 0 && vDs.Tables[0].Rows.Count > 0)
            {
                ShowMessage("当前记录已被销售价格表【" + vDs.Tables[0].Rows[0][0].ToString().Trim() + "】使用，不允许删除！");
                return false;
            }

            // A second block applies when the header row has a workflow handler; isnull(...,'
            // ')<>' ' treats both null and a single space as no handler. Values are quote-escaped
            // by SqlText.
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCLQD where XLXSCLQD_XLXHID='{0}' and XLXSCLQD_XLGGID='{1}' and XLXSCLQD_XLBZID='{2}' and XLXSCLQD_DYDJID='{3}' and isnull(XLXSCLQD_WFHANDLER,' ')<>' '", SqlText(cbxXLXHID.SelectedValue.Trim()), SqlText(txtXLGGID.Text.Trim()), SqlText(cbxST.SelectedValue.Trim()), SqlText(cbxDYDJID.SelectedValue.Trim()))))
            {
                ShowMessage("已经过工作流转，不允许直接删除！");
                return false;
            }

            // The detail set gets the key from the controls so the base delete acts on this
            // record's rows.
            entity.MaterialDetails.NewRecord = "N";
            entity.MaterialDetails.ModelCode = cbxXLXHID.SelectedValue.Trim();
            entity.MaterialDetails.SpecCode = txtXLGGID.Text.Trim();
            entity.MaterialDetails.StandardCode = cbxST.SelectedValue.Trim();
            entity.MaterialDetails.VoltageLevelCode = cbxDYDJID.SelectedValue.Trim();
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // The hidden fields move to the key just saved, so later postbacks load the row under
            // its new key.
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim();
            txtOLD_ST.Value = cbxST.SelectedValue.Trim();
            txtOLD_DYDJ.Value = cbxDYDJID.SelectedValue.Trim();

            // Material rows are written into columns of the header row itself, inside one
            // transaction.
            TDatabase vDbExe = TContextDatabases.GetDatabase("DBERP");
            vDbExe.BeginTrans();
            try
            {
                if (grdCLQDMX.NewRows.Count > 0)
                {
                    SqlBuilder vSql = new SqlBuilder(vDbExe);
                    vSql.Clear();
                    vSql.Add(" update XLXSCLQD set ");
                    int vIndex = 0;
                    int vCqLeiBie = 0;
                    // Builds a single UPDATE in which each row's CLQDL category, padded to two
                    // digits, picks its column triple. For example, category 3 with CLSL 1.5, SHL
                    // 2 and CLJGBL 0.4 gives XLXSCLQD_SL03=1.5, XLXSCLQD_SHL03=2,
                    // XLXSCLQD_CLJGBL03=0.4.
                    for (vIndex = 0; vIndex < grdCLQDMX.NewRows.Count; vIndex++)
                    {
                        vCqLeiBie = CMISproConvert.StrToInt(grdCLQDMX.GetValueByFieldName("CLQDL", grdCLQDMX.NewRows[vIndex]).ToString().Trim());
                        // A comma goes before every assignment except the first, so the SET list
                        // stays well formed.
                        if (vIndex != 0)
                        {
                            vSql.Add(string.Format(" ,XLXSCLQD_SL" + vCqLeiBie.ToString().PadLeft(2, '0') + "={0},XLXSCLQD_SHL" + vCqLeiBie.ToString().PadLeft(2, '0') + "={1},XLXSCLQD_CLJGBL" + vCqLeiBie.ToString().PadLeft(2, '0') + "={2}", CMISproConvert.StrToFloat(grdCLQDMX.GetValueByFieldName("CLSL", grdCLQDMX.NewRows[vIndex]).ToString().Trim()), CMISproConvert.StrToFloat(grdCLQDMX.GetValueByFieldName("SHL", grdCLQDMX.NewRows[vIndex]).ToString().Trim()), CMISproConvert.StrToFloat(grdCLQDMX.GetValueByFieldName("CLJGBL", grdCLQDMX.NewRows[vIndex]).ToString().Trim())));
                        }
                        else
                        {
                            vSql.Add(string.Format(" XLXSCLQD_SL" + vCqLeiBie.ToString().PadLeft(2, '0') + "={0},XLXSCLQD_SHL" + vCqLeiBie.ToString().PadLeft(2, '0') + "={1},XLXSCLQD_CLJGBL" + vCqLeiBie.ToString().PadLeft(2, '0') + "={2}", CMISproConvert.StrToFloat(grdCLQDMX.GetValueByFieldName("CLSL", grdCLQDMX.NewRows[vIndex]).ToString().Trim()), CMISproConvert.StrToFloat(grdCLQDMX.GetValueByFieldName("SHL", grdCLQDMX.NewRows[vIndex]).ToString().Trim()), CMISproConvert.StrToFloat(grdCLQDMX.GetValueByFieldName("CLJGBL", grdCLQDMX.NewRows[vIndex]).ToString().Trim())));
                        }                        
                    }
                    vSql.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                    vSql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    vSql.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
                    vSql.ParamByName("pXLBZID").Value = cbxST.SelectedValue.Trim();
                    vSql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
                    vDbExe.ExecSQL(vSql);
                }
                // The commit also runs when the grid has no rows and no UPDATE was issued.
                vDbExe.CommitTrans();
            }
            catch
            {
                vDbExe.RollbackTrans();
                ShowMessage("操作数据集出错，请和系统管理员联系！");
                return false;
            }            

            // The grid is re-queried from the database by the saved key and its save flag cleared,
            // so it shows the stored values.
            entity.MaterialDetails.NewRecord = "N";
            entity.MaterialDetails.ModelCode = cbxXLXHID.SelectedValue.Trim();
            entity.MaterialDetails.SpecCode = txtXLGGID.Text.Trim();
            entity.MaterialDetails.StandardCode = cbxST.SelectedValue.Trim();
            entity.MaterialDetails.VoltageLevelCode = cbxDYDJID.SelectedValue.Trim();
            entity.MaterialDetails.Query();
            grdCLQDMX.DataSource = entity.MaterialDetails.Entites;
            grdCLQDMX.DataBind();
            grdCLQDMX.SaveDataInfo.SaveDataFlag = DSaveDataFlag.None;

            FormAreaUpdate();

            return base.Master_AfterSaveAction(sender, e);
        }

        protected override bool DataLogicValid()
        {
            // The uniqueness check runs only when adding or copying, because in other states the
            // key controls are disabled.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCLQD where XLXSCLQD_XLXHID='{0}' and XLXSCLQD_XLGGID='{1}' and XLXSCLQD_XLBZID='{2}' and XLXSCLQD_DYDJID='{3}'", SqlText(cbxXLXHID.SelectedValue.Trim()), SqlText(txtXLGGID.Text.Trim()), SqlText(cbxST.SelectedValue), SqlText(cbxDYDJID.SelectedValue.Trim()))))
                {
                    ShowMessage("已存在相同型号、规格、标准、电压等级的记录，不允许保存！");
                    return false;
                }
            }

            // Walks the entity rows but reads the edit mark from grdCLQDMX.NewRows at the same
            // index, so both lists are taken to have the same order and length. Rows marked "D"
            // are skipped.
            for (int i = 0; i < entity.MaterialDetails.Entites.Rows.Count; i++)
            {
                if (grdCLQDMX.NewRows[i].Attributes["EditAction"].Equals("D"))
                {

                }
                else
                {
                    // ActIndex selects the row that MaterialQuantity, MaterialRatio and LossRate
                    // read from.
                    entity.MaterialDetails.ActIndex = i;
                    if (CMISproConvert.StrToFloat(entity.MaterialDetails.MaterialQuantity, 0) < 0)
                    {
                        ShowMessage("材料用量不允许小于0！");
                        return false;
                    }

                    // Values that are not numbers count as 0. With a quantity above 0 the ratio
                    // must lie in (0,1]; with a quantity of 0 it may be 0. For example, quantity 2
                    // with ratio 0 is rejected, and quantity 0 with ratio 0 passes.
                    if (CMISproConvert.StrToFloat(entity.MaterialDetails.MaterialQuantity, 0) > 0)
                    {
                        if (CMISproConvert.StrToFloat(entity.MaterialDetails.MaterialRatio, 0) <= 0)
                        {
                            ShowMessage("材料用量比例不允许小于等于0！");
                            return false;
                        }
                        if (CMISproConvert.StrToFloat(entity.MaterialDetails.MaterialRatio, 0) > 1)
                        {
                            ShowMessage("材料用量比例不允许大于1！");
                            return false;
                        }
                    }
                    else
                    {
                        if (CMISproConvert.StrToFloat(entity.MaterialDetails.MaterialRatio, 0) < 0)
                        {
                            ShowMessage("材料用量比例不允许小于0！");
                            return false;
                        }
                        if (CMISproConvert.StrToFloat(entity.MaterialDetails.MaterialRatio, 0) > 1)
                        {
                            ShowMessage("材料用量比例不允许大于1！");
                            return false;
                        }
                    }

                    // The loss rate must lie in [0,100), e.g. 99.9 passes and 100 is rejected.
                    if (CMISproConvert.StrToFloat(entity.MaterialDetails.LossRate, 0) < 0)
                    {
                        ShowMessage("材料损耗率不允许小于0！");
                        return false;
                    }
                    if (CMISproConvert.StrToFloat(entity.MaterialDetails.LossRate, 0) >= 100)
                    {
                        ShowMessage("材料损耗率不允许大于等于100%！");
                        return false;
                    }                
                }
            }

            // Once the row rules pass, every grid row is re-marked before the base validation: "N"
            // when deleting and "D" otherwise. Master_AfterSaveAction reads the row values
            // directly from the grid.
            if (ControlState == TControlState.Delete)
            {
                foreach (GridViewRow vRow in grdCLQDMX.NewRows)
                {
                    vRow.Attributes["EditAction"] = "N";
                }
            }
            else
            {
                foreach (GridViewRow vRow in grdCLQDMX.NewRows)
                {
                    vRow.Attributes["EditAction"] = "D";
                }
            }

            return base.DataLogicValid();
        }

        protected override void SetComboxItems()
        {
            // In Edit state each combo is narrowed to its current value only, so the record's
            // links cannot be switched while editing.
            if (ControlState == TControlState.Edit)
            {
                TDatabase vDbExe = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder ASQL = new SqlBuilder(vDbExe);
                // Items show "id|name|bbid" but carry the value "id|bbid", which matches the
                // format Master_BeforeSaveAction splits.
                ASQL.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID  ");
                ASQL.Add(" from XLJGCZBML ");
                ASQL.Add(" where XLJGCZBML_JGCZBID=:pJGCZBID and XLJGCZBML_JGCZBBBID=:pJGCZBBBID ");
                ASQL.Add(" order by XLJGCZBML_JGCZBID");
                ASQL.ParamByName("pJGCZBID").Value = txtJGCZBID.Value;
                ASQL.ParamByName("pJGCZBBBID").Value = txtJGCZBBBID.Value;
                DataSet vDs = vDbExe.OpenDataSet(ASQL);
                cbxJGCZB.ClearItems();
                for (int i = 0; i < vDs.Tables[0].Rows.Count; i++)
                {
                    string vBbid = vDs.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                    cbxJGCZB.Items.Add(new ListItem(vDs.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + vDs.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim() + "|" + vBbid, vDs.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + vBbid));
                }

                // The selected value is read before ClearItems, presumably from state the combo
                // keeps; the list is then rebuilt with that one value.
                cbxXLXHID.ClearItems();
                cbxXLXHID.Items.Add(new ListItem(cbxXLXHID.SelectedValue.Trim(), cbxXLXHID.SelectedValue.Trim()));
                cbxDYDJID.ClearItems();
                cbxDYDJID.Items.Add(new ListItem(cbxDYDJID.SelectedValue.Trim(), cbxDYDJID.SelectedValue.Trim()));
                // The product catalog list is reloaded with just its current entry; the id is
                // quote-escaped before being put into the SQL text.
                string vStrSql = string.Format("SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML where 1 = 1 and XLXSCPML_CPMLID = '{0}' ", SqlText(cbxCPMLID.SelectedValue.Trim()));
                TComboBox.SetComboBox("DBERP", cbxCPMLID, vStrSql, false);
            }
            base.SetComboxItems();
        }
        #endregion 数据处理部分

        #region 自定义函数
        private void InitControls()
        {
        }

        private void InitGrid()
        {
            // Binds the grid to the detail set and clears the save flag, so the freshly bound rows
            // are not treated as pending changes.
            grdCLQDMX.DataSource = entity.MaterialDetails.Entites;
            grdCLQDMX.DataBind();
            grdCLQDMX.SaveDataInfo.SaveDataFlag = DSaveDataFlag.None;
        }

        /// <summary>
        /// Doubles single quotes for values placed inside SQL string literals, e.g. O'B becomes
        /// O''B; null is passed through unchanged.
        /// </summary>
        private static string SqlText(string vValue)
        {
            return vValue == null ? null : vValue.Replace("'", "''");
        }
        #endregion 自定义函数

        #region 属性定义
        public MasterBDOBill Master
        {
            // Casts the page's master to MasterBDOBill so Page_Load can hide its New, Copy, Edit,
            // Save and Cancel buttons.
            get { return (MasterBDOBill)((Page)this).Master; }
        }
        #endregion 属性定义
    }
}
