/*
 * Code-behind for an ASP.NET web form that shows and edits the material cost of one cable, keyed
 * by model, spec, standard and voltage grade. Page_Load sets up the bill page and binds the detail
 * grid. The overridden hooks copy that four-part key into the entity and its MaterialCostDetail,
 * so the header and the grid rows refer to the same record. Hidden fields carry the loaded key and
 * the structure table choice across postbacks. After a save, the grid rows are written back as one
 * UPDATE on XLXSCLQD inside a transaction, and the grid is then queried again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Bill page for the cable material cost record; the methods below override hooks of
    /// BDOBillBase.
    /// </summary>
    public class CLCBInfo : BDOBillBase
    {
        protected gtLabel lblXLXHID;
        protected gtComboBox cbxXLXHID;
        protected gtLabel lblXLGGID;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtCLCB;
        protected gtNumTextBox txtXH;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxDYDJID;
        protected gtLabel lblST;
        protected gtComboBox cbxST;
        protected gtLabel lblCLZL;
        protected gtNumTextBox txtCLZL;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxJGCZB;
        protected gtLabel lblBZ;
        protected gtTextBox txtBZ;
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        protected gtAjaxGridView grdCLQDMX;
        /// <summary>
        /// Holds the current user's id, set next to the maintainer name whenever a record is
        /// created, copied or saved.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// The txtOLD_ fields keep the key of the loaded record between requests, so a save can
        /// still find the stored row after the user edits the key controls.
        /// </summary>
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLGGID;
        protected HiddenField txtOLD_ST;
        protected HiddenField txtOLD_DYDJ;
        /// <summary>
        /// Keeps the tax-inclusive price flag read from the page parameters; InitQueryString reads
        /// it back on postbacks.
        /// </summary>
        protected HiddenField txtOLD_HSJGBZ;
        /// <summary>
        /// These two fields hold the structure table id and version separately; the combo value
        /// joins them as "id|version".
        /// </summary>
        protected HiddenField txtJGCZBID;
        protected HiddenField txtJGCZBBBID;

        /// <summary>
        /// Hides the base entity field; Page_Load assigns it to CurEntity, so the base page and
        /// this class work on the same instance.
        /// </summary>
        private new CLCB_BDOBill entity = new CLCB_BDOBill();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page identity and size are set again on every request, before any base
            // initialisation runs.
            this.UMID = 100860034;
            this.UMName = "线缆销售报价材料成本";
            this.CurMaster = this.Master as MasterBDOBill;
            this.CurEntity = this.entity;
            this.PageWidth = 750;
            this.PageHeight = 600;

            // Hides all six master toolbar buttons: new, copy, edit, save, cancel and delete.
            this.Master.BtnNewVisible = false;
            this.Master.BtnCopyVisible = false;
            this.Master.BtnEditVisible = false;
            this.Master.BtnSaveVisible = false;
            this.Master.BtnCancelVisible = false;
            this.Master.BtnDeleteVisible = false;

            // Maps the detail grid to the MaterialCostDetail collection of the entity.
            this.AddListSetMap(new ListSet("", null, this.grdCLQDMX, this.entity.MaterialCostDetail, null));

            // Both column headers show the unit taken from option BJU003, so they are rebuilt from
            // that option on each request.
            this.grdCLQDMX.FindColumnByFieldName("CLSL").HeaderText = "材料用量(Kg/" + this.GetOption("BJU003") + ")";
            this.grdCLQDMX.FindColumnByFieldName("CLJE").HeaderText = "材料成本(元/" + this.GetOption("BJU003") + ")";
            // When the default unit resolved from BJU003 is "M", the total cost box and the row
            // cost column show 5 decimal places.
            if (XLBJDUtils.GetDefaultBJU003(this.GetOption("BJU003")).Equals("M")) {
                this.txtCLCB.DecimalPlaces = 5;
                this.grdCLQDMX.FindColumnByFieldName("CLJE").NumberDecimalPlace = 5;
            }

            // InitControls runs on the first request only, but InitPage runs on every request.
            if (!IsPostBack)
            {
                this.InitControls();
            }
            this.InitPage();

            this.grdCLQDMX.EnabledToolBar = false;

            // Sets the new-record flag before the first bind: "Y" in Add state, "N" in every other
            // state.
            if (!IsPostBack)
            {
                if (this.ControlState == TControlState.Add)
                {
                    this.entity.MaterialCostDetail.NewRecord = "Y";
                }
                else
                {
                    this.entity.MaterialCostDetail.NewRecord = "N";
                }
                this.InitGrid();
                // Fills the standard combo once, from XLBZ, sorted by XLBZ_PX and then by id.
                TComboBox.SetComboBox("DBERP", this.cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID", false);
            }

            // The grid's price column takes its decimal places from XLBJDUtils.BJCLPriceDecimal on
            // every request.
            this.grdCLQDMX.FindColumnByFieldName("CLJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
        }
        /// <summary>
        ///  根据界面不同的状态进行控制
        /// </summary>
        protected override void SetControlState()
        {
            // Model and spec form the record key, so they can only be edited while adding or
            // copying. The total cost, total weight, maintainer and time boxes are always
            // read-only.
            base.SetControlState();
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                this.cbxXLXHID.Enabled = true;
                this.txtXLGGID.Enabled = true;
            }
            else
            {
                this.cbxXLXHID.Enabled = false;
                this.txtXLGGID.Enabled = false;
            }
            this.txtCLCB.Enabled = false;
            this.txtCLZL.Enabled = false;
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;
        }
        /// <summary>
        ///  装载记录
        /// </summary>
        protected override void LoadRecord()
        {
            // Chooses the key source before base.LoadRecord runs. On the first request the key
            // comes from the page parameters. On a postback it comes from the hidden fields, which
            // hold the key of the record already shown.
            this.entity.MaterialCostDetail.NewRecord = "N";
            if (!IsPostBack)
            {
                this.entity.ModelCode = this.PageParam.GetRTrimString("XLXSCLQD_XLXHID");
                this.entity.SpecCode = this.PageParam.GetRTrimString("XLXSCLQD_XLGGID");
                this.entity.StandardCode = this.PageParam.GetRTrimString("XLXSCLQD_XLBZID");
                this.entity.VoltageGrade = this.PageParam.GetRTrimString("XLXSCLQD_DYDJID");
                this.txtOLD_XLXHID.Value = this.entity.ModelCode;
                this.txtOLD_XLGGID.Value = this.entity.SpecCode;
                this.txtOLD_ST.Value = this.entity.StandardCode;
                this.txtOLD_DYDJ.Value = this.entity.VoltageGrade;
                this.entity.OLD_XLXHID = this.txtOLD_XLXHID.Value;
                this.entity.OLD_XLGGID = this.txtOLD_XLGGID.Value;
                this.entity.OLD_ST = this.txtOLD_ST.Value;
                this.entity.OLD_DYDJ = this.txtOLD_DYDJ.Value;
                this.entity.MaterialCostDetail.SelectedModelId = this.PageParam.GetRTrimString("XLXSCLQD_XLXHID");
                this.entity.MaterialCostDetail.SelectedSpecId = this.PageParam.GetRTrimString("XLXSCLQD_XLGGID");
                this.entity.MaterialCostDetail.SelectedStandardId = this.PageParam.GetRTrimString("XLXSCLQD_XLBZID");
                this.entity.MaterialCostDetail.SelectedPriceLevelId = this.PageParam.GetRTrimString("XLXSCLQD_DYDJID");
                this.entity.MaterialCostDetail.TaxInclusivePriceFlag = this.PageParam.GetRTrimString("HSJGBZ");
                // The tax flag is stored in its hidden field only on the first request; the
                // postback branch reads it from the page parameters again.
                txtOLD_HSJGBZ.Value = entity.MaterialCostDetail.TaxInclusivePriceFlag;
            }
            else
            {
                this.entity.ModelCode = this.txtOLD_XLXHID.Value;
                this.entity.SpecCode = this.txtOLD_XLGGID.Value;
                this.entity.StandardCode = this.txtOLD_ST.Value;
                this.entity.VoltageGrade = this.txtOLD_DYDJ.Value;
                this.entity.MaterialCostDetail.SelectedModelId = this.txtOLD_XLXHID.Value;
                this.entity.MaterialCostDetail.SelectedSpecId = this.txtOLD_XLGGID.Value;
                this.entity.MaterialCostDetail.SelectedStandardId = this.txtOLD_ST.Value;
                this.entity.MaterialCostDetail.SelectedPriceLevelId = this.txtOLD_DYDJ.Value;
                // Even on a postback, the tax flag is read from the page parameters rather than
                // from its hidden field.
                this.entity.MaterialCostDetail.TaxInclusivePriceFlag = this.PageParam.GetRTrimString("HSJGBZ");
            }
            base.LoadRecord();
            // After the base load fills the controls, the hidden fields and the entity's OLD_
            // values take the loaded key. A later save therefore matches against the key as
            // loaded, not as edited.
            this.txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            this.txtOLD_XLGGID.Value = txtXLGGID.Text.Trim();
            this.txtOLD_ST.Value = cbxST.SelectedValue.Trim();
            this.txtOLD_DYDJ.Value = cbxDYDJID.SelectedValue.Trim();
            this.entity.OLD_XLXHID = this.txtOLD_XLXHID.Value;
            this.entity.OLD_XLGGID = this.txtOLD_XLGGID.Value;
            this.entity.OLD_ST = this.txtOLD_ST.Value;
            this.entity.OLD_DYDJ = this.txtOLD_DYDJ.Value;
            // Rebuilds the "id|version" combo value from the two hidden fields, in the same form
            // as the item values built in SetComboxItems.
            this.cbxJGCZB.SelectedValue = this.txtJGCZBID.Value.Trim() + "|" + this.txtJGCZBBBID.Value.Trim();
            // The total material cost is the sum of CLJE over the grid rows, where text that is
            // not numeric counts as 0. For example, rows of 12.5, 3.25 and blank give 15.75.
            double ldbCLZJ = 0;
            foreach (GridViewRow lgvrRow in this.grdCLQDMX.Rows)
            {
                ldbCLZJ = ldbCLZJ + CMISproConvert.StrToFloat(this.grdCLQDMX.GetValueByFieldName("CLJE", lgvrRow), (double)0);
            }

            this.txtCLCB.Value = ldbCLZJ;
        }
        /// <summary>
        /// 新建记录后触发的事件
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record gets the session user as maintainer and the current time.
            this.txtWHR.Text = this.CurSession.UserName.Trim();
            this.txtWHRID.Value = this.CurSession.UserId.Trim();
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
            // On the first request Page_Load already binds the grid, so the rebind here is done
            // only on postbacks.
            this.entity.MaterialCostDetail.NewRecord = "Y";
            if (IsPostBack)
            {
                this.InitGrid();
            }
        }
        /// <summary>
        /// 复制记录后触发的事件
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            if (!IsPostBack)
            {
                // The copied key comes from the page parameters on the first request and from the
                // hidden fields on postbacks. The maintainer and time are then reset to the
                // current user and now.
                this.cbxXLXHID.SelectedValue = this.PageParam.GetRTrimString("XLXSCLQD_XLXHID");
                this.txtXLGGID.Text = this.PageParam.GetRTrimString("XLXSCLQD_XLGGID");
                this.cbxST.SelectedValue = this.PageParam.GetRTrimString("XLXSCLQD_XLBZID");
                this.cbxDYDJID.SelectedValue = this.PageParam.GetRTrimString("XLXSCLQD_DYDJID");
            }
            else
            {
                this.cbxXLXHID.SelectedValue = this.txtOLD_XLXHID.Value;
                this.txtXLGGID.Text = this.txtOLD_XLGGID.Value;
                this.cbxST.SelectedValue = this.txtOLD_ST.Value;
                this.cbxDYDJID.SelectedValue = this.txtOLD_DYDJ.Value;
            }
            this.txtWHR.Text = this.CurSession.UserName.Trim();
            this.txtWHRID.Value = this.CurSession.UserId.Trim();
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
        }
        /// <summary>
        ///  根据修改或查看记录传过来的ID装载此记录
        /// </summary>
        protected override void InitQueryString()
        {
            // Sets the key used by the base query. On a postback, model and spec are read from the
            // controls, while standard and voltage grade come from the hidden fields.
            this.entity.MaterialCostDetail.NewRecord = "N";
            if (!IsPostBack)
            {
                string lsXLXHID = this.PageParam.GetRTrimString("XLXSCLQD_XLXHID");
                string lsXLGGID = this.PageParam.GetRTrimString("XLXSCLQD_XLGGID");
                string lsST = this.PageParam.GetRTrimString("XLXSCLQD_XLBZID");
                string lsDYDJ = this.PageParam.GetRTrimString("XLXSCLQD_DYDJID");

                this.entity.ModelCode = lsXLXHID;
                this.entity.SpecCode = lsXLGGID;
                this.entity.StandardCode = lsST;
                this.entity.VoltageGrade = lsDYDJ;

                this.entity.MaterialCostDetail.SelectedModelId = lsXLXHID;
                this.entity.MaterialCostDetail.SelectedSpecId = lsXLGGID;
                this.entity.MaterialCostDetail.SelectedStandardId = lsST;
                this.entity.MaterialCostDetail.SelectedPriceLevelId = lsDYDJ;
            }
            else
            {
                this.entity.ModelCode = this.cbxXLXHID.SelectedValue.Trim();
                this.entity.SpecCode = this.txtXLGGID.Text.Trim();
                this.entity.StandardCode = this.txtOLD_ST.Value;
                this.entity.VoltageGrade = this.txtOLD_DYDJ.Value;

                this.entity.MaterialCostDetail.SelectedModelId = this.cbxXLXHID.SelectedValue.Trim();
                this.entity.MaterialCostDetail.SelectedSpecId = this.txtXLGGID.Text.Trim();
                this.entity.MaterialCostDetail.SelectedStandardId = this.txtOLD_ST.Value;
                this.entity.MaterialCostDetail.SelectedPriceLevelId = this.txtOLD_DYDJ.Value;
                // On postbacks the tax flag comes back from its hidden field; on the first request
                // this method does not set it.
                this.entity.MaterialCostDetail.TaxInclusivePriceFlag = this.txtOLD_HSJGBZ.Value;
            }
            base.InitQueryString();
        }
        /// <summary>
        /// Shadows the base Master property with a typed cast; it gives null if the master page is
        /// not a MasterBDOBill.
        /// </summary>
        public new MasterBDOBill Master
        {
            get { return this.Page.Master as MasterBDOBill; }
        }
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // The structure table is required. Every item value built in SetComboxItems has the
            // form "id|version", so the split below yields both parts.
            if (this.cbxJGCZB.SelectedValue.Trim().Equals(""))
            {
                base.ShowMessage("结构尺重表--不允许为空！");
                return false;
            }
            this.txtJGCZBID.Value = this.cbxJGCZB.SelectedValue.Trim().Split('|')[0].Trim();
            this.txtJGCZBBBID.Value = this.cbxJGCZB.SelectedValue.Trim().Split('|')[1].Trim();
            // The maintainer and time are refreshed on every save.
            this.txtWHR.Text = this.CurSession.UserName.Trim();
            this.txtWHRID.Value = this.CurSession.UserId.Trim();
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
            // Gives the entity both keys: the new key from the controls and the key as loaded from
            // the hidden fields, so the base save can locate the stored row even if the key has
            // been edited.
            this.entity.ModelCode = this.cbxXLXHID.SelectedValue.Trim();
            this.entity.SpecCode = this.txtXLGGID.Text.Trim();
            this.entity.StandardCode = this.cbxST.SelectedValue.Trim();
            this.entity.VoltageGrade = this.cbxDYDJID.SelectedValue.Trim();
            this.entity.OLD_XLXHID = this.txtOLD_XLXHID.Value;
            this.entity.OLD_XLGGID = this.txtOLD_XLGGID.Value;
            this.entity.OLD_ST = this.txtOLD_ST.Value;
            this.entity.OLD_DYDJ = this.txtOLD_DYDJ.Value;

            return base.Master_BeforeSaveAction(sender, e);
        }
        protected override bool Master_BeforeDeleteAction(Object sender, EventArgs e)
        {
            // Refuses the delete when XLXSJGBMX has any row with the same four-part key, using the
            // same key values that are shown on the form.
            TDatabase lDb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder lCheckSQL = new SqlBuilder(lDb);
            lCheckSQL.Add("select 1 from XLXSJGBMX where XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and XLXSJGBMX_DYDJID=:pDYDJID");
            lCheckSQL.ParamByName("pXLXHID").Value = this.cbxXLXHID.SelectedValue.Trim();
            lCheckSQL.ParamByName("pXLGGID").Value = this.txtXLGGID.Text.Trim();
            lCheckSQL.ParamByName("pXLBZID").Value = this.cbxST.SelectedValue.Trim();
            lCheckSQL.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim();
            System.Data.DataSet lds = lDb.OpenDataSet(lCheckSQL);
            if (lds != null && lds.Tables.Count > 0 && lds.Tables[0].Rows.Count > 0)
            {
                base.ShowMessage("当前记录已被销售价格表使用，不允许删除！");
                return false;
            }

            // Points the detail selection at the current key so the base delete acts on the
            // matching detail rows.
            this.entity.MaterialCostDetail.NewRecord = "N";
            this.entity.MaterialCostDetail.SelectedModelId = this.cbxXLXHID.SelectedValue.Trim();
            this.entity.MaterialCostDetail.SelectedSpecId = this.txtXLGGID.Text.Trim();
            this.entity.MaterialCostDetail.SelectedStandardId = this.cbxST.SelectedValue.Trim();
            this.entity.MaterialCostDetail.SelectedPriceLevelId = this.cbxDYDJID.SelectedValue.Trim();

            return base.Master_BeforeDeleteAction(sender, e);
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // The hidden fields take the saved key, so the next postback loads the record under
            // its new key.
            this.txtOLD_XLXHID.Value = this.cbxXLXHID.SelectedValue.Trim();
            this.txtOLD_XLGGID.Value = this.txtXLGGID.Text.Trim();
            this.txtOLD_ST.Value = this.cbxST.SelectedValue.Trim();
            this.txtOLD_DYDJ.Value = this.cbxDYDJID.SelectedValue.Trim();

            // The detail write runs in its own transaction on DBERP. If it fails, it is rolled
            // back and false is returned without calling the base after-save.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            db.BeginTrans();
            try
            {
                // Skips the UPDATE when the grid has no rows, but still commits the empty
                // transaction.
                if (this.grdCLQDMX.NewRows.Count > 0)
                {
                    SqlBuilder lSQL = new SqlBuilder(db);
                    lSQL.Clear();
                    lSQL.Add(" update XLXSCLQD set ");
                    // Builds one SET list with three columns per grid row, each named with the
                    // row's CLQDL value padded to two digits. For example, CLQDL 3 gives
                    // XLXSCLQD_SL03, XLXSCLQD_SHL03 and XLXSCLQD_CLJGBL03, filled from CLSL, SHL
                    // and CLJGBL.
                    for (int liCnt = 0; liCnt < this.grdCLQDMX.NewRows.Count; liCnt++)
                    {
                        int IndexROW = CMISproConvert.StrToInt(this.grdCLQDMX.GetValueByFieldName("CLQDL", this.grdCLQDMX.NewRows[liCnt]).ToString().Trim());
                        if (liCnt != 0)
                        {
                            //第二条记录以后需要写上，
                            lSQL.Add(string.Format(" ,XLXSCLQD_SL" + IndexROW.ToString().PadLeft(2, '0') + "={0},XLXSCLQD_SHL" + IndexROW.ToString().PadLeft(2, '0') + "={1},XLXSCLQD_CLJGBL" + IndexROW.ToString().PadLeft(2, '0') + "={2}", 
                                CMISproConvert.StrToFloat(this.grdCLQDMX.GetValueByFieldName("CLSL", this.grdCLQDMX.NewRows[liCnt]).ToString().Trim()),
                                CMISproConvert.StrToFloat(this.grdCLQDMX.GetValueByFieldName("SHL", this.grdCLQDMX.NewRows[liCnt]).ToString().Trim()),
                                CMISproConvert.StrToFloat(this.grdCLQDMX.GetValueByFieldName("CLJGBL", this.grdCLQDMX.NewRows[liCnt]).ToString().Trim())));
                        }
                        else
                        {
                            // The first assignment has no leading comma, so the SET list stays
                            // comma-separated however many rows follow.
                            lSQL.Add(string.Format(" XLXSCLQD_SL" + IndexROW.ToString().PadLeft(2, '0') + "={0},XLXSCLQD_SHL" + IndexROW.ToString().PadLeft(2, '0') + "={1},XLXSCLQD_CLJGBL" + IndexROW.ToString().PadLeft(2, '0') + "={2}",
                                CMISproConvert.StrToFloat(this.grdCLQDMX.GetValueByFieldName("CLSL", this.grdCLQDMX.NewRows[liCnt]).ToString().Trim()),
                                CMISproConvert.StrToFloat(this.grdCLQDMX.GetValueByFieldName("SHL", this.grdCLQDMX.NewRows[liCnt]).ToString().Trim()),
                                CMISproConvert.StrToFloat(this.grdCLQDMX.GetValueByFieldName("CLJGBL", this.grdCLQDMX.NewRows[liCnt]).ToString().Trim())));
                        }
                    } lSQL.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                    // Only the WHERE key is passed as parameters; the numbers are formatted into
                    // the SQL text.
                    lSQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    lSQL.ParamByName("pXLGGID").Value = this.txtXLGGID.Text.Trim();
                    lSQL.ParamByName("pXLBZID").Value = this.cbxST.SelectedValue.Trim();
                    lSQL.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim();

                    db.ExecSQL(lSQL);
                }
                db.CommitTrans();
            }
            catch
            {
                db.RollbackTrans();
                base.ShowMessage("操作数据集出错，请和系统管理员联系！");
                return false;
            }
            // Queries the detail again by the saved key and rebinds the grid. It then clears the
            // save flag and refreshes the form area before the base after-save runs.
            this.entity.MaterialCostDetail.NewRecord = "N";
            this.entity.MaterialCostDetail.SelectedModelId = this.cbxXLXHID.SelectedValue.Trim();
            this.entity.MaterialCostDetail.SelectedSpecId = this.txtXLGGID.Text.Trim();
            this.entity.MaterialCostDetail.SelectedStandardId = this.cbxST.SelectedValue.Trim();
            this.entity.MaterialCostDetail.SelectedPriceLevelId = this.cbxDYDJID.SelectedValue.Trim();

            this.entity.MaterialCostDetail.Query();
            this.grdCLQDMX.DataSource = this.entity.MaterialCostDetail.Entites;
            this.grdCLQDMX.DataBind();
            this.grdCLQDMX.SaveDataInfo.SaveDataFlag = DSaveDataFlag.None;

            this.FormAreaUpdate();
            return base.Master_AfterSaveAction(sender, e);
        }
        /// <summary>
        /// 业务逻辑检查
        /// </summary>
        protected override bool DataLogicValid()
        {
            // The duplicate check applies only when adding or copying; saving an edit may keep its
            // own key.
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                TDatabase lDb = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder lCheckSQL = new SqlBuilder(lDb);
                lCheckSQL.Add("select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                lCheckSQL.ParamByName("pXLXHID").Value = this.cbxXLXHID.SelectedValue.Trim();
                lCheckSQL.ParamByName("pXLGGID").Value = this.txtXLGGID.Text.Trim();
                lCheckSQL.ParamByName("pXLBZID").Value = this.cbxST.SelectedValue;
                lCheckSQL.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim();
                System.Data.DataSet lds = lDb.OpenDataSet(lCheckSQL);
                if (lds != null && lds.Tables.Count > 0 && lds.Tables[0].Rows.Count > 0)
                {
                    base.ShowMessage("已存在相同型号、规格、标准、电压等级的记录，不允许保存！");
                    return false;
                }
            }

            // Walks the entity rows and reads the grid row with the same index. Grid rows whose
            // EditAction is "D" are skipped. ActIndex selects the entity row, so the property
            // reads below return that row's values.
            for (int i = 0; i < this.entity.MaterialCostDetail.Entites.Rows.Count; i++) {
                if (this.grdCLQDMX.NewRows[i].Attributes["EditAction"].Equals("D"))
                {
                    continue;
                }
                this.entity.MaterialCostDetail.ActIndex = i;
                // The quantity must be at least 0. When it is above 0, the usage ratio must be in
                // (0, 1]; when it is 0, the ratio may be anywhere in [0, 1]. For example, quantity
                // 2.4 with ratio 0 is rejected, while quantity 0 with ratio 0 passes.
                if (CMISproConvert.StrToFloat(this.entity.MaterialCostDetail.MaterialQuantity, 0) <0)
                {
                    base.ShowMessage("材料用量不允许小于0！");
                    return false;
                }
                if (CMISproConvert.StrToFloat(this.entity.MaterialCostDetail.MaterialQuantity, 0) > 0)
                {
                    if (CMISproConvert.StrToFloat(this.entity.MaterialCostDetail.MaterialUsageRatio, 0) <= 0)
                    {
                        base.ShowMessage("材料用量比例不允许小于等于0！");
                        return false;
                    }
                    if (CMISproConvert.StrToFloat(this.entity.MaterialCostDetail.MaterialUsageRatio, 0) > 1)
                    {
                        base.ShowMessage("材料用量比例不允许大于1！");
                        return false;
                    }
                }
                else
                {
                    if (CMISproConvert.StrToFloat(this.entity.MaterialCostDetail.MaterialUsageRatio, 0) < 0)
                    {
                        base.ShowMessage("材料用量比例不允许小于0！");
                        return false;
                    }
                    if (CMISproConvert.StrToFloat(this.entity.MaterialCostDetail.MaterialUsageRatio, 0) > 1)
                    {
                        base.ShowMessage("材料用量比例不允许大于1！");
                        return false;
                    }
                }

                // The loss rate must be in [0, 100), so 99.9 passes and 100 is rejected. Any value
                // that is not numeric converts to 0 in all of these checks.
                if (CMISproConvert.StrToFloat(this.entity.MaterialCostDetail.MaterialLossRate, 0) < 0)
                {
                    base.ShowMessage("材料损耗率不允许小于0！");
                    return false;
                }
                if (CMISproConvert.StrToFloat(this.entity.MaterialCostDetail.MaterialLossRate, 0) >= 100)
                {
                    base.ShowMessage("材料损耗率不允许大于等于100%！");
                    return false;
                }
            }

            // Once every row passes, all grid rows are marked "N" in Edit state and "D" in other
            // states, before the base validation runs.
            if (this.ControlState == TControlState.Edit)
            {
                foreach (GridViewRow lgvwRow in this.grdCLQDMX.NewRows)
                {
                    lgvwRow.Attributes["EditAction"] = "N";
                }
            }
            else
            {
                foreach (GridViewRow lgvwRow in this.grdCLQDMX.NewRows)
                {
                    lgvwRow.Attributes["EditAction"] = "D";
                }
            }

            return base.DataLogicValid();
        }
        protected override void SetComboxItems()
        {
            // When browsing, the structure combo loads only the saved entry, found by the id and
            // version in the hidden fields. Item text is "id|name|version" and the value is
            // "id|version".
            if (this.ControlState == TControlState.Browse) {
                //显示界面
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder lSQL = new SqlBuilder(db);
                lSQL.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID  ");
                lSQL.Add(" from XLJGCZBML ");
                lSQL.Add(" where XLJGCZBML_JGCZBID=:pJGCZBID and XLJGCZBML_JGCZBBBID=:pJGCZBBBID");
                lSQL.Add(" order by XLJGCZBML_JGCZBID");
                lSQL.ParamByName("pJGCZBID").Value = this.txtJGCZBID.Value;
                lSQL.ParamByName("pJGCZBBBID").Value = this.txtJGCZBBBID.Value;
                System.Data.DataSet ds = db.OpenDataSet(lSQL);

                this.cbxJGCZB.ClearItems();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string txtJGCZBID=ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                    this.cbxJGCZB.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim()
                        + "|" + txtJGCZBID, (ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim()+"|"+txtJGCZBID)));
                }
                //给修改和删除设置上值
                this.cbxXLXHID.ClearItems();
                // The model and voltage combos are reduced to one item holding the current
                // selection, so the shown value survives without loading the full lists.
                this.cbxXLXHID.Items.Add(new ListItem(this.cbxXLXHID.SelectedValue.Trim(), this.cbxXLXHID.SelectedValue.Trim()));

                this.cbxDYDJID.ClearItems();
                this.cbxDYDJID.Items.Add(new ListItem(this.cbxDYDJID.SelectedValue.Trim(), this.cbxDYDJID.SelectedValue.Trim()));
            }
            else if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy || this.ControlState == TControlState.Edit)
            {
                // In the editing states, the structure combo lists every entry, ordered by id and
                // then version.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder lSQL = new SqlBuilder(db);
                lSQL.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID  ");
                lSQL.Add(" from XLJGCZBML ");
                lSQL.Add(" where 1=1");
                lSQL.Add(" order by XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBBBID ");
                System.Data.DataSet ds = db.OpenDataSet(lSQL);
                this.cbxJGCZB.ClearItems();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string txtJGCZBID=ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                    this.cbxJGCZB.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim()
                        + "|" + txtJGCZBID, (ds.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim()+"|"+txtJGCZBID)));
                }
                // When adding or copying, the only entry is selected if exactly one exists.
                if ((this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy))
                {
                    if (this.cbxJGCZB.ItemsCount == 1) this.cbxJGCZB.SelectedIndex = 0;
                }
                // Models and voltage grades whose TYBZ flag is 'Y' are left out; a null flag
                // counts as 'N'.
                TComboBox.SetComboBox("DBERP", this.cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
                TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ",true);
            }

            base.SetComboxItems();
        }
        /// <summary>
        /// Has no body; Page_Load calls it only on the first request.
        /// </summary>
        private void InitControls()
        {
        }
        /// <summary>
        /// 初始化GRID
        /// </summary>
        private void InitGrid()
        {
            // Binds the detail rows and then clears the save flag, as Master_AfterSaveAction does
            // after its rebind.
            this.grdCLQDMX.DataSource = this.entity.MaterialCostDetail.Entites;
            this.grdCLQDMX.DataBind();
            this.grdCLQDMX.SaveDataInfo.SaveDataFlag = DSaveDataFlag.None;
        }
    }
}
