/*
 * Edits dated price rows in XLXSCLHQ, restricted to JGBID 'ZZZZZZZZ', for one material from
 * XLXSBJCL, keyed by BJCLID and the start date YXQS, inside a single-record card built on
 * SingleCardBase. Page_Load configures the card and calls InitControls, which shows either the
 * CGJG price boxes or the F price boxes depending on whether the material has a JGYBJCLID source.
 * SetControlState and set_BeforeEdit then lock fields and preload the prices in effect when Edit
 * starts. Text-changed handlers keep paired prices consistent through the ZZSL percentage, and for
 * materials with a source they rebuild totals from source prices held in hidden fields. On save,
 * AfterSave writes the material's own row and pushes the new prices into every material whose
 * JGYBJCLID points at it and into linked XLXSWLHQ item rows, closing the previous open period
 * whenever a new one is inserted.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Data.DataBase.xml;
using BraraRia.N_MODEL.Data;
using BraraRia.N_MODEL.Data.DataBase.sql;
using BraraRia.N_MODEL.Data.DataBase.xml;
using BraraRia.N_MISPRO.Utility;
using Newtonsoft.Json;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Overrides SingleCardBase hooks for loading, control state, validation and saving, and
    /// supplies the price arithmetic between the boxes; the hidden fields declared below carry
    /// keys, source prices and mode flags from one postback to the next.
    /// </summary>
    public class CLHQInfo : SingleCardBase
    {
        protected Table PriceTable;
        /// <summary>
        /// SetControlState enables this button only in Browse state.
        /// </summary>
        protected gtToolButton btnBL;
        protected gtLabel GtLabel2;
        protected gtTextBox txtBJCLID;
        protected gtLabel lblZZSL;
        /// <summary>
        /// Filled from XLXSBJCL_ZZSL by txtBJCLID_TextChanged and divided by 100 in every
        /// conversion, so a value of 13 means a factor of 1.13; SetControlState disables it in
        /// every state.
        /// </summary>
        protected gtNumTextBox txtZZSL;
        protected gtLabel lblZZSLTag;
        protected gtLabel GtLabel9;
        protected gtTextBox txtCLMC;
        protected gtLabel GtLabel4;
        /// <summary>
        /// Paired with txtHSJG: editing either one recomputes the other through ZZSL. For a
        /// material with a JGYBJCLID source, InitControls disables it and makes it read-only, and
        /// its value is derived from txtWSJGF plus the source price.
        /// </summary>
        protected gtNumTextBox txtWSJG;
        protected gtLabel GtLabel3;
        protected gtLabel lblWSJGF;
        protected gtLabel lblWSCGJG;
        /// <summary>
        /// Shown only when the material has a JGYBJCLID source; it is the amount added on top of
        /// the source material's price when WSJG, HSJG and both CGJG totals are rebuilt.
        /// </summary>
        protected gtNumTextBox txtWSJGF;
        protected gtLabel lblWSJGFRMB;
        /// <summary>
        /// Hidden through CSS display rather than Visible when the material has a source, so the
        /// box is still rendered and its computed value stays in the form.
        /// </summary>
        protected gtNumTextBox txtWSCGJG;
        protected gtLabel lblWSCGJGRMB;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtHSJG;
        protected gtLabel GtLabel5;
        protected gtLabel lblHSJGF;
        protected gtLabel lblHSCGJG;
        protected gtNumTextBox txtHSJGF;
        protected gtLabel lblHSJGFRMB;
        protected gtNumTextBox txtHSCGJG;
        protected gtLabel lblHSCGJGRMB;
        protected gtLabel GtLabel7;
        /// <summary>
        /// With txtBJCLID it identifies the row being edited; its loaded value is copied into
        /// txtOLD_YXQS so a postback reloads the same row even after this box has been changed.
        /// </summary>
        protected gtDateTimeTextBox datYXQS;
        protected gtLabel GtLabel8;
        protected gtDateTimeTextBox datYXQZ;
        protected gtLabel GtLabel11;
        /// <summary>
        /// Written as XLXSCLHQ_BZ only for the edited material's own row; dependent rows created in
        /// AfterSave get an empty remark instead.
        /// </summary>
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Frame for the price history page; Page_Load sets its source once, on the first request.
        /// </summary>
        protected HtmlGenericControl ifrHistory;
        /// <summary>
        /// Keys of the row last loaded or saved; on every postback LoadRecord hands them to the
        /// entity as OLD_XLXSCLHQ_BJCLID and OLD_XLXSCLHQ_YXQS, because the visible boxes may
        /// already hold edited values.
        /// </summary>
        protected HiddenField txtOLD_BJCLID;
        protected HiddenField txtOLD_YXQS;
        protected HiddenField txtOLD_YXQZ;
        /// <summary>
        /// User id paired with txtWHR; OnNewRecorder, OnCopyRecorder and Master_BeforeSaveAction
        /// set both from the session, and AfterSave writes it as WHRID on update.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Source-material prices loaded by set_BeforeEdit or datYXQS_OnTextChanged. They are
        /// stored as strings and parsed with StrToFloat wherever they enter a calculation or an SQL
        /// parameter.
        /// </summary>
        protected HiddenField txtJGYLWSJG1;
        protected HiddenField txtJGYLHSJG1;
        protected HiddenField txtJGYLWSCGJG;
        protected HiddenField txtJGYLHSCGJG;
        /// <summary>
        /// When it holds "Y", Page_Load turns off the master edit button on that request.
        /// </summary>
        protected HiddenField DisabledFlagField;
        /// <summary>
        /// Holds "BL" for the mode in which set_BeforeEdit proposes a period earlier than all
        /// existing ones and DataLogicValid checks its bounds; LoadRecord resets it to empty after
        /// every load.
        /// </summary>
        protected HiddenField StatusField;
        /// <summary>
        /// XLXSBJCL_JGYBJCLID of the current material, filled only by set_BeforeEdit; an empty
        /// value means the material has no source, and datYXQS_OnTextChanged then does nothing.
        /// </summary>
        protected HiddenField txtJGYBJCLID1;
        /// <summary>
        /// Multiplier applied to the source WSJG and HSJG; the shown code only ever sets it to "1",
        /// and AfterSave stores it as XLXSCLHQ_JGBL1.
        /// </summary>
        protected HiddenField ProportionField;

        /// <summary>
        /// Handed to the base card as CurEntity in Page_Load; LoadRecord adds the old-key
        /// parameters to its Param collection before calling base.LoadRecord.
        /// </summary>
        private XLXSCLHQ entity = new XLXSCLHQ();
        private MaterialPriceHistoryModel entity_his = new MaterialPriceHistoryModel();
        /// <summary>
        /// Typed view of the page's master; Page_Load uses it to turn off the insert, copy and
        /// delete buttons and, depending on DisabledFlagField, the edit button.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }
        /// <summary>
        /// Assigns the card settings, price precision and entity before base.InitPage, and checks
        /// DisabledFlagField after it, so that within this method the edit-button decision comes
        /// last.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860003;
            UMName = "线缆销售报价材料行情";

            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 600;
            PageWidth = 750;

            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            // All six price boxes use the same decimal count that the RoundX calls in the change
            // handlers use, so a typed value and a recomputed value show the same precision.
            txtWSJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtWSJGF.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtWSCGJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtHSJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtHSJGF.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            txtHSCGJG.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;
            base.InitPage();

            if (DisabledFlagField.Value.Trim().Equals("Y")) Master.EnableEditBtn = false;
            // Set only on the first request with whatever txtBJCLID holds at that point, so the
            // history frame keeps the material it opened with until the page is requested again.
            if (!IsPostBack)
                ifrHistory.Attributes["src"] = "CLHQHistory.aspx?BJCLID=" + txtBJCLID.Text.Trim();

            // Runs on every request, so the price-box layout is rebuilt from the material's
            // JGYBJCLID each time.
            InitControls();
        }

        /// <summary>
        /// 设置控件状态
        /// </summary>
        protected override void SetControlState()
        {
            // The base sets its own enablement first and the lines below narrow it. BJCLID is
            // editable only while adding or copying, because it is part of the row key once the
            // row exists.
            base.SetControlState();
            #region 对象启用状态
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                txtBJCLID.Enabled = true;
            }
            else
            {
                txtBJCLID.Enabled = false;
            }
            // Name, maintainer, time and rate are filled by lookups or stamps, and both dates are
            // locked here as well; set_BeforeEdit, called below for Edit, re-enables datYXQS only
            // in BL mode, so that call must stay after these lines.
            txtCLMC.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            txtZZSL.Enabled = false;
            datYXQS.Enabled = false;
            datYXQZ.Enabled = false;
            btnBL.Enabled = ControlState == TControlState.Browse;

            // set_BeforeEdit overwrites the price boxes with the prices in effect now and resets
            // the dates, so every switch to Edit starts from stored data rather than from what was
            // displayed.
            if (ControlState == TControlState.Edit)
            {
                set_BeforeEdit();
            }

            // Option BJU013 decides which pair stays editable in Edit: "1" locks the CGJG pair,
            // but only when lblWSCGJG is visible, which InitControls arranges for a material
            // without a source; "2" locks the JG pair; any other value leaves both pairs as they
            // are.
            string sJGYBJ = GetOption("BJU013");
            if (ControlState == TControlState.Edit)
            {
                if (sJGYBJ.Equals("1"))
                {
                    if (lblWSCGJG.Visible)
                    {
                        txtWSCGJG.Enabled = false;
                        txtHSCGJG.Enabled = false;
                    }
                }
                else if (sJGYBJ.Equals("2"))
                {
                    txtWSJG.Enabled = false;
                    txtHSJG.Enabled = false;
                }
            }
            // In Browse, the change log of the row whose YXQS is today's date becomes the tooltip
            // of the maintenance-time label; when no such row exists or its log is empty, the
            // tooltip is left unchanged.
            if (ControlState == TControlState.Browse)
            {
                string sBDQK = "";
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(db);
                tsql.Clear();
                tsql.Add("select XLXSCLHQ_BDQK,XLXSCLHQ_HSJG,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ ");
                tsql.Add("   from XLXSCLHQ  ");
                tsql.Add("   where XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID    ");
                // Today's short date string is the parameter, so only a row starting exactly today
                // matches.
                tsql.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
                tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                DataSet dsTemp = db.OpenDataSet(tsql);
                if (dsTemp.Tables[0].Rows.Count>0)
                {
                    sBDQK = dsTemp.Tables[0].Rows[0]["XLXSCLHQ_BDQK"].ToString().Trim();
                    if (!sBDQK.Equals(""))
                    {
                        // Log entries are joined by '|' (see AppendChangeRecord); replacing it
                        // with CR LF puts each entry on its own line, e.g. "a|b" shows as two
                        // lines.
                        lblWHSJ.ToolTip = sBDQK.Replace("|", "\r\n");
                    }
                }
                
            }
            #endregion
        }

        /// <summary>
        /// Chooses the key of the row to load: on the first request from the page parameters, on
        /// postbacks from the hidden old-key fields. After the base load it writes the loaded keys
        /// back into those fields, clears BL mode and refreshes the material name and rate.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!this.IsPostBack)
            {
                // A missing or empty page parameter is stored as an empty string, never null, for
                // both key parts.
                if (string.IsNullOrEmpty(PageParam.GetRTrimString("XLXSCLHQ_BJCLID")))
                {
                    entity.Param.Add("OLD_XLXSCLHQ_BJCLID", "");
                }
                else
                {
                    entity.Param.Add("OLD_XLXSCLHQ_BJCLID", PageParam.GetRTrimString("XLXSCLHQ_BJCLID"));
                }
                if (string.IsNullOrEmpty(PageParam.GetRTrimString("XLXSCLHQ_YXQS")))
                {
                    entity.Param.Add("OLD_XLXSCLHQ_YXQS", "");
                }
                else
                {
                    entity.Param.Add("OLD_XLXSCLHQ_YXQS", PageParam.GetRTrimString("XLXSCLHQ_YXQS"));
                }

            }
            else
            {
                // On postbacks the boxes may already hold edited values, so the key comes from the
                // hidden fields written after the last load or save instead.
                entity.Param.Add("OLD_XLXSCLHQ_BJCLID", txtOLD_BJCLID.Value);
                entity.Param.Add("OLD_XLXSCLHQ_YXQS", txtOLD_YXQS.Value);
                
            }
            base.LoadRecord();
            // Recorded after base.LoadRecord so they reflect the row actually loaded, which the
            // next postback will ask for again.
            txtOLD_YXQS.Value = datYXQS.Text.Trim();
            txtOLD_YXQZ.Value = datYXQZ.Text.Trim();
            txtOLD_BJCLID.Value = txtBJCLID.Text.Trim();
            // Clearing StatusField ends BL mode at every load, so it lasts for one edit at most.
            StatusField.Value = "";
            // Called directly with null arguments; the handler ignores them and reads only
            // txtBJCLID, filling txtCLMC and txtZZSL from XLXSBJCL.
            txtBJCLID_TextChanged(null, null);
            
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            // A new row defaults to starting today and is stamped with the session user and the
            // current time.
            datYXQS.Text = CMISproConvert.ConvertDate(DateTime.Today);
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

        }

        protected override void OnCopyRecorder()
        {
            // Same defaults as OnNewRecorder, applied over the copied values; unlike OnNewRecorder
            // it does not call the base method.
            datYXQS.Text = CMISproConvert.ConvertDate(DateTime.Today);
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }
        /// <summary>
        /// Returns false at the first rule that fails, after showing its message. Order: base
        /// rules, non-negative prices and rate, the material existing in XLXSBJCL, and in BL mode
        /// the period bounds. Zero passes every price and rate check; only values below zero are
        /// refused.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            if (txtHSJG.Value < 0)
            {
                ShowMessage("含税材料价格不允许小于0！");
                return false;
            }
            if (txtWSJG.Value < 0)
            {
                ShowMessage("无税材料价格不允许小于0！");
                return false;
            }
            if (txtHSCGJG.Value < 0)
            {
                ShowMessage("含税采购价格不允许小于0！");
                return false;
            }
            if (txtWSCGJG.Value < 0)
            {
                ShowMessage("无税采购价格不允许小于0！");
                return false;
            }
            if (txtZZSL.Value < 0)
            {
                ShowMessage("增值税率不允许小于0！");
                return false;
            }
            // The BJCLID is placed in the SQL text with single quotes doubled, so a value such as
            // O'K is searched as 'O''K'.
            if (!CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXSBJCL where XLXSBJCL_BJCLID='" + txtBJCLID.Text.Trim().Replace("'", "''") + "' "))
            {
                ShowMessage("报价材料不存在，不允许保存！");
                return false;
            }
            // BL mode only. The typed start must be strictly earlier than the end that
            // set_BeforeEdit derived: with an end of day D−1, a start of D−2 passes and a start of
            // D−1 is refused.
            if (StatusField.Value.Equals("BL"))
            {
                if (CMISproConvert.StrToDateTime(datYXQS.Text) >= CMISproConvert.StrToDateTime(datYXQZ.Text))
                {
                    ShowMessage("有效期始必须小于有效期止！");
                    return false;
                }
                // For a material with a JGYBJCLID source, the new start may not come before the
                // source's earliest period, since datYXQS_OnTextChanged builds the derived prices
                // from the source price in effect at that start.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(db);
                tsql.Clear();
                tsql.Add(" select XLXSBJCL_JGYBJCLID from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID and isnull(XLXSBJCL_JGYBJCLID,' ') <> ' ' ");
                tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                DataSet dsTemp = db.OpenDataSet(tsql);
                // No row means the material's JGYBJCLID is null or blank (both are filtered out by
                // the isnull test), and the source check is skipped.
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    string sJGYBJCLID = dsTemp.Tables[0].Rows[0]["XLXSBJCL_JGYBJCLID"].ToString().Trim();
                    tsql.Clear();
                    tsql.Add("   select XLXSCLHQ_YXQS ");
                    tsql.Add("   from XLXSCLHQ ");
                    tsql.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                    tsql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID  ");
                    tsql.Add("  and XLXSCLHQ_YXQS=");
                    tsql.Add("   (");
                    tsql.Add("       select min(XLXSCLHQ_YXQS) as maxYXQS");
                    tsql.Add("           from XLXSCLHQ");
                    tsql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    tsql.Add("           and XLXSCLHQ_BJCLID=:pBJCLID");
                    tsql.Add("   )");
                    tsql.ParamByName("pBJCLID").Value = sJGYBJCLID;
                    DataSet dsTemp1 = db.OpenDataSet(tsql);
                    // A source with no XLXSCLHQ rows at all sets no lower bound on the start.
                    if (dsTemp1.Tables[0].Rows.Count > 0)
                    {
                        DateTime dYXQS = CMISproConvert.StrToDateTime(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_YXQS"].ToString().Trim());
                        if (CMISproConvert.StrToDateTime(datYXQS.Text) < dYXQS)
                        {
                            ShowMessage("有效期始必须大于或等于加工原料的最小有效期始！");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        protected override bool Master_BeforeSaveAction(object sender, System.EventArgs e)
        {
            // Stamps maintainer name, id and time just before saving; the AfterSave SQL reads
            // these same controls, so the written rows record who saved and when.
            if (!base.Master_BeforeSaveAction(sender, e)) return false;
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);
        }

        /// <summary>
        /// Writes price rows itself only in Edit state. It loads the current material plus every
        /// material whose JGYBJCLID is the current BJCLID, writes the current material's own row
        /// for datYXQS, then propagates the new prices to each dependent material and its linked
        /// XLXSWLHQ item rows. Any exception is caught and shown with its text, and base.AfterSave
        /// runs afterwards in every case.
        /// </summary>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            if (ControlState == TControlState.Edit)
            {
                try
                {
                    // Defaults for the log entry; each update branch overwrites them from the
                    // existing row before appending to that row's change log.
                    string sBDQK = "";
                    string sWHR = tSession.UserName;
                    string sHSJE = "";
                    string sWHSJ = DateTime.Now.ToString().Trim();
                    string sNoUpdateClassify = "";
                    // Set to 1 once the current material has been written as a material without a
                    // source, so the second pass does not write it again.
                    int iIsUpdateSelfPrice = 0;
                    

                    SqlBuilder tsql = new SqlBuilder(db);
                    tsql.Clear();
                    // Ascending order by JGYBJCLID puts null or blank values before filled ones,
                    // so the first pass meets the source-less row before any dependents.
                    tsql.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where (XLXSBJCL_BJCLID = :pBJCLID or XLXSBJCL_JGYBJCLID = :pBJCLID) order by XLXSBJCL_JGYBJCLID ");
                    tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                    DataSet dsTemp = db.OpenDataSet(tsql);
                    if (dsTemp.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                        {
                            // For a non-empty BJCLID, a row with blank JGYBJCLID can only be the
                            // current material itself, because dependents match through a
                            // JGYBJCLID equal to the current id; this pass therefore handles a
                            // material without a source.
                            if (dsTemp.Tables[0].Rows[i]["XLXSBJCL_JGYBJCLID"].ToString().Trim().Equals(""))
                            {
                                iIsUpdateSelfPrice = 1;
                                tsql.Clear();
                                // Looks for a row starting on the edited start date: found means
                                // update in place, not found means insert a new period.
                                tsql.Add("select XLXSCLHQ_BDQK,XLXSCLHQ_HSJG,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ from XLXSCLHQ where XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID    ");
                                tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                tsql.ParamByName("pBJCLID").Value =txtBJCLID.Text.Trim();
                                DataSet dsTemp1 = db.OpenDataSet(tsql);
                                if (dsTemp1.Tables[0].Rows.Count > 0)
                                {
                                    sBDQK = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_BDQK"].ToString().Trim();
                                    sHSJE = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim();
                                    sWHR = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WHR"].ToString().Trim();
                                    sWHSJ = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WHSJ"].ToString().Trim();
                                    // The existing HSJG, maintainer and time are logged before the
                                    // update, so the log keeps the value being replaced rather
                                    // than the new one.
                                    AppendChangeRecord(sWHSJ, sWHR, sHSJE, ref sBDQK);
                                    tsql.Clear();
                                    tsql.Add(" update XLXSCLHQ ");
                                    tsql.Add(" set XLXSCLHQ_WSJG = :XLXSCLHQ_WSJG,XLXSCLHQ_HSJG=:XLXSCLHQ_HSJG, ");
                                    tsql.Add("     XLXSCLHQ_WSCGJG=:XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG=:XLXSCLHQ_HSCGJG,");
                                    tsql.Add("     XLXSCLHQ_BDQK=:XLXSCLHQ_BDQK,");
                                    tsql.Add("   XLXSCLHQ_YXQS = :XLXSCLHQ_YXQS, XLXSCLHQ_YXQZ = :XLXSCLHQ_YXQZ, XLXSCLHQ_BZ = :XLXSCLHQ_BZ, XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, XLXSCLHQ_WHR = :XLXSCLHQ_WHR, XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ");
                                    tsql.Add("  where XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");

                                    tsql.ParamByName("XLXSCLHQ_WSJG").Value = txtWSJG.Value;
                                    tsql.ParamByName("XLXSCLHQ_HSJG").Value = txtHSJG.Value;
                                    tsql.ParamByName("XLXSCLHQ_WSCGJG").Value = txtWSCGJG.Value;
                                    tsql.ParamByName("XLXSCLHQ_HSCGJG").Value = txtHSCGJG.Value;
                                    tsql.ParamByName("XLXSCLHQ_BDQK").Value = sBDQK;
                                    tsql.ParamByName("XLXSCLHQ_YXQS").Value =datYXQS.Text;
                                    // An empty end date is not sent as text; the parameter is
                                    // cleared instead, and the same rule applies to every YXQZ
                                    // parameter below.
                                    if (datYXQZ.Text.Equals(""))
                                    {
                                        tsql.ParamByName("XLXSCLHQ_YXQZ").Clear();
                                    }
                                    else
                                    {
                                        tsql.ParamByName("XLXSCLHQ_YXQZ").Value =datYXQZ.Text;
                                    }
                                    tsql.ParamByName("XLXSCLHQ_BZ").Value = txtBZ.Text;
                                    tsql.ParamByName("XLXSCLHQ_WHR").Value = txtWHR.Text;
                                    tsql.ParamByName("XLXSCLHQ_WHRID").Value = txtWHRID.Value;
                                    tsql.ParamByName("XLXSCLHQ_WHSJ").Value =datWHSJ.Text;
                                    tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                    tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                                    db.ExecSQL(tsql);
                                }
                                else
                                {
                                    // No row for this start date: a new period is inserted with
                                    // the session user and current time as maintainer, then the
                                    // previous open period is closed.
                                    tsql.Clear();
                                    tsql.Add(" insert into XLXSCLHQ(  ");
                                    tsql.Add("  XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID, XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG, XLXSCLHQ_YXQS, XLXSCLHQ_YXQZ,");
                                    tsql.Add("  XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ  )");
                                    tsql.Add(" values(");
                                    tsql.Add("  :XLXSCLHQ_BJCLID,'ZZZZZZZZ', :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG,:XLXSCLHQ_WSCGJG,:XLXSCLHQ_HSCGJG, :XLXSCLHQ_YXQS, :XLXSCLHQ_YXQZ,");
                                    tsql.Add("  :XLXSCLHQ_BZ, :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ )");
                                    tsql.ParamByName("XLXSCLHQ_WSJG").Value = txtWSJG.Value;
                                    tsql.ParamByName("XLXSCLHQ_HSJG").Value = txtHSJG.Value;
                                    tsql.ParamByName("XLXSCLHQ_WSCGJG").Value = txtWSCGJG.Value;
                                    tsql.ParamByName("XLXSCLHQ_HSCGJG").Value = txtHSCGJG.Value;
                                    tsql.ParamByName("XLXSCLHQ_YXQS").Value = datYXQS.Text;
                                    if (datYXQZ.Text.Equals(""))
                                    {
                                        tsql.ParamByName("XLXSCLHQ_YXQZ").Clear();
                                    }
                                    else
                                    {
                                        tsql.ParamByName("XLXSCLHQ_YXQZ").Value = datYXQZ.Text;
                                    }
                                    tsql.ParamByName("XLXSCLHQ_BZ").Value = txtBZ.Text;
                                    tsql.ParamByName("XLXSCLHQ_WHR").Value = tSession.UserName;
                                    tsql.ParamByName("XLXSCLHQ_WHRID").Value = tSession.UserId;
                                    tsql.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                                    tsql.ParamByName("XLXSCLHQ_BJCLID").Value = txtBJCLID.Text.Trim();
                                    db.ExecSQL(tsql);

                                    // Closes the latest open period that started at least one day
                                    // before the new start by setting its end to the day before:
                                    // an open row starting on day A and a new row on day B > A
                                    // give the A row an end of B−1. The new row never matches,
                                    // since its start B is later than B−1.
                                    tsql.Clear();
                                    tsql.Add(" update XLXSCLHQ set XLXSCLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                                    tsql.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                                    tsql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID");
                                    tsql.Add("   and XLXSCLHQ_YXQS=");
                                    tsql.Add("  (");
                                    tsql.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                                    tsql.Add("       from XLXSCLHQ");
                                    tsql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                                    tsql.Add("       and XLXSCLHQ_BJCLID=:pBJCLID");
                                    tsql.Add("       and XLXSCLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                                    tsql.Add("   )");
                                    tsql.Add("   and XLXSCLHQ_YXQZ is null ");
                                    tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                                    tsql.ParamByName("pYXQS").Value = datYXQS.Text;
                                    db.ExecSQL(tsql);
                                }
                            }
                        }

                        


                        // The second pass over the same rows handles those with a filled
                        // JGYBJCLID: the current material when it has a source, and every
                        // dependent material.
                        string sBJCLID = "";
                        string sUpdateClass = "";
                        for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                        {
                            sBJCLID = dsTemp.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim();

                            if (!dsTemp.Tables[0].Rows[i]["XLXSBJCL_JGYBJCLID"].ToString().Trim().Equals(""))
                            {
                                // A case-insensitive match picks out the current material; the
                                // flag check keeps it from being written twice if the first pass
                                // already wrote it.
                                if (0 == iIsUpdateSelfPrice && string.Equals(sBJCLID, txtBJCLID.Text.Trim(), StringComparison.OrdinalIgnoreCase))
                                {
                                    tsql.Clear();
                                    tsql.Add("select XLXSCLHQ_BDQK,XLXSCLHQ_HSJG,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ from XLXSCLHQ where XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID    ");
                                    tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                    tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                                    DataSet dsTemp1 = db.OpenDataSet(tsql);
                                    if (dsTemp1.Tables[0].Rows.Count > 0)
                                    {
                                        sBDQK = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_BDQK"].ToString().Trim();
                                        sHSJE = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim();
                                        sWHR = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WHR"].ToString().Trim();
                                        sWHSJ = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WHSJ"].ToString().Trim();
                                        AppendChangeRecord(sWHSJ, sWHR, sHSJE, ref sBDQK);

                                        tsql.Clear();
                                        tsql.Add(" update XLXSCLHQ ");
                                        // A material with a source also stores its F parts, the
                                        // source prices in the …1 columns, the JGBL1 multiplier
                                        // and the source id, all taken from the hidden fields that
                                        // set_BeforeEdit filled.
                                        tsql.Add(" set XLXSCLHQ_WSJG = :XLXSCLHQ_WSJG,XLXSCLHQ_HSJG=:XLXSCLHQ_HSJG,XLXSCLHQ_HSJGF=:XLXSCLHQ_HSJGF,XLXSCLHQ_WSJGF=:XLXSCLHQ_WSJGF, ");
                                        tsql.Add("     XLXSCLHQ_WSCGJG=:XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG=:XLXSCLHQ_HSCGJG,XLXSCLHQ_HSJG1=:XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1=:XLXSCLHQ_WSJG1,");
                                        tsql.Add("     XLXSCLHQ_JGBL1=:XLXSCLHQ_JGBL1,XLXSCLHQ_JGYBJCLID1=:XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_BDQK=:XLXSCLHQ_BDQK,");
                                        tsql.Add("   XLXSCLHQ_YXQS = :XLXSCLHQ_YXQS, XLXSCLHQ_YXQZ = :XLXSCLHQ_YXQZ, XLXSCLHQ_BZ = :XLXSCLHQ_BZ, XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, XLXSCLHQ_WHR = :XLXSCLHQ_WHR, XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ");
                                        tsql.Add("  where XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");

                                        tsql.ParamByName("XLXSCLHQ_WSJGF").Value = txtWSJGF.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSJGF").Value = txtHSJGF.Value;
                                        tsql.ParamByName("XLXSCLHQ_WSJG").Value = txtWSJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSJG").Value = txtHSJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_WSCGJG").Value = txtWSCGJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSCGJG").Value = txtHSCGJG.Value;
                                        // The hidden values are strings and are converted with
                                        // StrToFloat before binding, e.g. "113" becomes 113.
                                        tsql.ParamByName("XLXSCLHQ_HSJG1").Value = CMISproConvert.StrToFloat(txtJGYLHSJG1.Value);
                                        tsql.ParamByName("XLXSCLHQ_WSJG1").Value = CMISproConvert.StrToFloat(txtJGYLWSJG1.Value);
                                        tsql.ParamByName("XLXSCLHQ_JGBL1").Value = CMISproConvert.StrToFloat(ProportionField.Value);
                                        tsql.ParamByName("XLXSCLHQ_JGYBJCLID1").Value = txtJGYBJCLID1.Value.Trim();
                                        tsql.ParamByName("XLXSCLHQ_BDQK").Value = sBDQK;
                                        tsql.ParamByName("XLXSCLHQ_YXQS").Value =datYXQS.Text;
                                        if (datYXQZ.Text.Equals(""))
                                        {
                                            tsql.ParamByName("XLXSCLHQ_YXQZ").Clear();
                                        }
                                        else
                                        {
                                            tsql.ParamByName("XLXSCLHQ_YXQZ").Value =datYXQZ.Text;
                                        }
                                        tsql.ParamByName("XLXSCLHQ_BZ").Value = txtBZ.Text;
                                        tsql.ParamByName("XLXSCLHQ_WHR").Value = txtWHR.Text;
                                        tsql.ParamByName("XLXSCLHQ_WHRID").Value = txtWHRID.Value;
                                        tsql.ParamByName("XLXSCLHQ_WHSJ").Value =datWHSJ.Text;
                                        tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                        tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                                        db.ExecSQL(tsql);
                                    }
                                    else
                                    {
                                        // Insert path for a source-backed material: like the
                                        // source-less insert, but with the F parts, source prices,
                                        // multiplier and source id included, followed by the same
                                        // closing of the previous open period.
                                        tsql.Clear();
                                        tsql.Add(" insert into XLXSCLHQ(  ");
                                        tsql.Add("  XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID, XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG, XLXSCLHQ_YXQS, XLXSCLHQ_YXQZ,");
                                        tsql.Add("  XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1,XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ  )");
                                        tsql.Add(" values(");
                                        tsql.Add("  :XLXSCLHQ_BJCLID,'ZZZZZZZZ', :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG, :XLXSCLHQ_WSJGF, :XLXSCLHQ_HSJGF,:XLXSCLHQ_WSCGJG,:XLXSCLHQ_HSCGJG, :XLXSCLHQ_YXQS, :XLXSCLHQ_YXQZ,");
                                        tsql.Add("  :XLXSCLHQ_HSJG1,:XLXSCLHQ_WSJG1,:XLXSCLHQ_JGBL1,:XLXSCLHQ_JGYBJCLID1,:XLXSCLHQ_BZ, :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ )");
                                        tsql.ParamByName("XLXSCLHQ_WSJGF").Value = txtWSJGF.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSJGF").Value = txtHSJGF.Value;
                                        tsql.ParamByName("XLXSCLHQ_WSJG").Value = txtWSJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSJG").Value = txtHSJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_WSCGJG").Value = txtWSCGJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSCGJG").Value = txtHSCGJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSJG1").Value = CMISproConvert.StrToFloat(txtJGYLHSJG1.Value);
                                        tsql.ParamByName("XLXSCLHQ_WSJG1").Value = CMISproConvert.StrToFloat(txtJGYLWSJG1.Value);
                                        tsql.ParamByName("XLXSCLHQ_JGBL1").Value = CMISproConvert.StrToFloat(ProportionField.Value);
                                        tsql.ParamByName("XLXSCLHQ_JGYBJCLID1").Value = txtJGYBJCLID1.Value.Trim();
                                        tsql.ParamByName("XLXSCLHQ_YXQS").Value = datYXQS.Text;
                                        if (datYXQZ.Text.Equals(""))
                                        {
                                            tsql.ParamByName("XLXSCLHQ_YXQZ").Clear();
                                        }
                                        else
                                        {
                                            tsql.ParamByName("XLXSCLHQ_YXQZ").Value = datYXQZ.Text;
                                        }
                                        tsql.ParamByName("XLXSCLHQ_BZ").Value = txtBZ.Text;
                                        tsql.ParamByName("XLXSCLHQ_WHR").Value = tSession.UserName;
                                        tsql.ParamByName("XLXSCLHQ_WHRID").Value = tSession.UserId;
                                        tsql.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                                        tsql.ParamByName("XLXSCLHQ_BJCLID").Value = txtBJCLID.Text.Trim();
                                        db.ExecSQL(tsql);

                                        tsql.Clear();
                                        tsql.Add(" update XLXSCLHQ set XLXSCLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                                        tsql.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                                        tsql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID");
                                        tsql.Add("   and XLXSCLHQ_YXQS=");
                                        tsql.Add("  (");
                                        tsql.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                                        tsql.Add("       from XLXSCLHQ");
                                        tsql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                                        tsql.Add("       and XLXSCLHQ_BJCLID=:pBJCLID");
                                        tsql.Add("       and XLXSCLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                                        tsql.Add("   )");
                                        tsql.Add("   and XLXSCLHQ_YXQZ is null ");
                                        tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                                        tsql.ParamByName("pYXQS").Value = datYXQS.Text;
                                        db.ExecSQL(tsql);
                                    }


                                }
                                else
                                {
                                    // A dependent material: its name is collected for the final
                                    // message, and its row for the edited start date receives the
                                    // current material's prices as its source prices.
                                    sUpdateClass = sUpdateClass + dsTemp.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim() + "、";
                                    tsql.Clear();
                                    tsql.Add("select XLXSCLHQ_BDQK,XLXSCLHQ_HSJG,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ from XLXSCLHQ where XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID    ");
                                    tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                    tsql.ParamByName("pBJCLID").Value = sBJCLID;
                                    DataSet dsTemp1 = db.OpenDataSet(tsql);
                                    if (dsTemp1.Tables[0].Rows.Count > 0)
                                    {
                                        sBDQK = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_BDQK"].ToString().Trim();
                                        sHSJE = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim();
                                        sWHR = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WHR"].ToString().Trim();
                                        sWHSJ = dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WHSJ"].ToString().Trim();
                                        AppendChangeRecord(sWHSJ, sWHR, sHSJE, ref sBDQK);

                                        tsql.Clear();
                                        tsql.Add(" update XLXSCLHQ ");
                                        // The current JG prices become the dependent's WSJG1 and
                                        // HSJG1, and its CGJG becomes the current CGJG plus the
                                        // dependent's own F part; e.g. a current WSCGJG of 100 and
                                        // a dependent WSJGF of 20 give 120.
                                        tsql.Add(" set XLXSCLHQ_WSJG1 = :XLXSCLHQ_WSJG,XLXSCLHQ_HSJG1=:XLXSCLHQ_HSJG, ");
                                        tsql.Add("     XLXSCLHQ_WSCGJG = (:XLXSCLHQ_WSCGJG+XLXSCLHQ_WSJGF),XLXSCLHQ_HSCGJG=(:XLXSCLHQ_HSCGJG+XLXSCLHQ_HSJGF), ");
                                        tsql.Add("     XLXSCLHQ_JGYBJCLID1=:XLXSCLHQ_JGYBJCLID1,");
                                        tsql.Add("     XLXSCLHQ_BDQK=:XLXSCLHQ_BDQK,");
                                        tsql.Add("   XLXSCLHQ_YXQS = :XLXSCLHQ_YXQS, XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, XLXSCLHQ_WHR = :XLXSCLHQ_WHR, XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ");
                                        tsql.Add("  where XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");

                                        tsql.ParamByName("XLXSCLHQ_WSJG").Value = txtWSJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSJG").Value = txtHSJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_WSCGJG").Value = txtWSCGJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSCGJG").Value = txtHSCGJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_JGYBJCLID1").Value = txtBJCLID.Text.Trim();
                                        tsql.ParamByName("XLXSCLHQ_BDQK").Value = sBDQK;
                                        tsql.ParamByName("XLXSCLHQ_YXQS").Value = datYXQS.Text;
                                        tsql.ParamByName("XLXSCLHQ_WHR").Value = txtWHR.Text;
                                        tsql.ParamByName("XLXSCLHQ_WHRID").Value = txtWHRID.Value;
                                        tsql.ParamByName("XLXSCLHQ_WHSJ").Value = datWHSJ.Text;
                                        tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                        tsql.ParamByName("pBJCLID").Value = sBJCLID;
                                        db.ExecSQL(tsql);
                                    }
                                    else
                                    {
                                        // No dependent row on that date: one is built from the
                                        // dependent's latest open period starting on or before the
                                        // new start, copying its F parts and JGBL1 with null taken
                                        // as 0. If no such open period exists, the SELECT returns
                                        // nothing and no row is inserted.
                                        tsql.Clear();
                                        tsql.Add(" insert into XLXSCLHQ(  ");
                                        tsql.Add("  XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID, XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                                        tsql.Add("  XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_JGBL1,XLXSCLHQ_YXQS, XLXSCLHQ_YXQZ,XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ  )");
                                        tsql.Add("   SELECT :pBJCLID,'ZZZZZZZZ', :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG, ");
                                        tsql.Add("  :XLXSCLHQ_WSCGJG + isnull(XLXSCLHQ_WSJGF,0),:XLXSCLHQ_HSCGJG + isnull(XLXSCLHQ_HSJGF,0),");
                                        tsql.Add("  isnull(XLXSCLHQ_WSJGF,0), isnull(XLXSCLHQ_HSJGF,0), ");
                                        tsql.Add("  :XLXSCLHQ_JGYBJCLID1, isnull(XLXSCLHQ_JGBL1,0), ");
                                        tsql.Add("  :pYXQS, :XLXSCLHQ_YXQZ,:XLXSCLHQ_BZ, :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ ");
                                        tsql.Add("  from XLXSCLHQ ");
                                        tsql.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                                        tsql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID");
                                        tsql.Add("   and XLXSCLHQ_YXQS=");
                                        tsql.Add("  (");
                                        tsql.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                                        tsql.Add("       from XLXSCLHQ");
                                        tsql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                                        tsql.Add("       and XLXSCLHQ_BJCLID=:pBJCLID");
                                        tsql.Add("       and XLXSCLHQ_YXQS<=dateadd(day,0,:pYXQS) ");
                                        tsql.Add("   )");
                                        tsql.Add("   and XLXSCLHQ_YXQZ is null ");
                                        tsql.ParamByName("XLXSCLHQ_WSJG").Value = txtWSJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSJG").Value = txtHSJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_WSCGJG").Value = txtWSCGJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_HSCGJG").Value = txtHSCGJG.Value;
                                        tsql.ParamByName("XLXSCLHQ_JGYBJCLID1").Value = txtBJCLID.Text.Trim();
                                        tsql.ParamByName("pYXQS").Value = datYXQS.Text;
                                        if (datYXQZ.Text.Equals(""))
                                        {
                                            tsql.ParamByName("XLXSCLHQ_YXQZ").Clear();
                                        }
                                        else
                                        {
                                            tsql.ParamByName("XLXSCLHQ_YXQZ").Value = datYXQZ.Text;
                                        }
                                        // Dependent rows created here get an empty remark and the
                                        // session user and current time as maintainer.
                                        tsql.ParamByName("XLXSCLHQ_BZ").Value = "";
                                        tsql.ParamByName("XLXSCLHQ_WHR").Value = tSession.UserName;
                                        tsql.ParamByName("XLXSCLHQ_WHRID").Value = tSession.UserId;
                                        tsql.ParamByName("XLXSCLHQ_WHSJ").Value = DateTime.Now;
                                        tsql.ParamByName("pBJCLID").Value = sBJCLID;
                                        db.ExecSQL(tsql);


                                        // This close runs after the insert on purpose: the insert
                                        // reads the same open period, which would no longer match
                                        // YXQZ is null if it were closed first.
                                        tsql.Clear();
                                        tsql.Add(" update XLXSCLHQ set XLXSCLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                                        tsql.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                                        tsql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID");
                                        tsql.Add("   and XLXSCLHQ_YXQS=");
                                        tsql.Add("  (");
                                        tsql.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                                        tsql.Add("       from XLXSCLHQ");
                                        tsql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                                        tsql.Add("       and XLXSCLHQ_BJCLID=:pBJCLID");
                                        tsql.Add("       and XLXSCLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                                        tsql.Add("   )");
                                        tsql.Add("   and XLXSCLHQ_YXQZ is null ");
                                        tsql.ParamByName("pBJCLID").Value = sBJCLID;
                                        tsql.ParamByName("pYXQS").Value = datYXQS.Text;
                                        db.ExecSQL(tsql);
                                    }

                                    // Recomputes the dependent's stored totals from the parts just
                                    // written: WSJG = WSJG1 × JGBL1 + WSJGF, e.g. 100 × 1 + 20 =
                                    // 120, and HSJG likewise. Under SQL arithmetic a null part
                                    // makes the total null.
                                    tsql.Clear();
                                    tsql.Add(" update XLXSCLHQ set XLXSCLHQ_WSJG=XLXSCLHQ_WSJG1*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF, ");
                                    tsql.Add(" \t\t\t\t\t  XLXSCLHQ_HSJG=XLXSCLHQ_HSJG1*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF ");
                                    tsql.Add("  where XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS= :pRQ and XLXSCLHQ_BJCLID = :pBJCLID ");
                                    tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                    tsql.ParamByName("pBJCLID").Value = sBJCLID;
                                    db.ExecSQL(tsql);

                                    tsql.Clear();
                                    // Loads every item link whose material has a name, BJHQ '2'
                                    // and a filled JGYBJCLID, once per dependent; the loop below
                                    // keeps only the links whose BJCLID equals the dependent being
                                    // processed.
                                    tsql.Add(" SELECT XLXSBJCLWL_WLID,XLXSBJCLWL_BJCLID,XLXSBJCL_BJCLMC FROM XLXSBJCLWL ");
                                    tsql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
                                    tsql.Add(" WHERE 1 = 1 AND isnull(XLXSBJCL_BJCLMC, ' ')<> ' ' and XLXSBJCL_BJHQ = '2' and isnull(XLXSBJCL_JGYBJCLID,' ') <> ' '  ");
                                    DataSet dsTemp2 = db.OpenDataSet(tsql);
                                    if (dsTemp2.Tables[0].Rows.Count > 0)
                                    {
                                        for (int j = 0; j < dsTemp2.Tables[0].Rows.Count; j++)
                                        {
                                            // An exact, case-sensitive match against the
                                            // dependent's BJCLID, unlike the case-insensitive
                                            // check earlier.
                                            if (dsTemp2.Tables[0].Rows[j]["XLXSBJCLWL_BJCLID"].ToString().Trim().Equals(sBJCLID))
                                            {
                                                // Contains keeps a material name from being listed
                                                // twice in the message when it has several linked
                                                // items.
                                                if (!sNoUpdateClassify.Contains(dsTemp2.Tables[0].Rows[j]["XLXSBJCL_BJCLMC"].ToString().Trim()))
                                                {
                                                    sNoUpdateClassify = sNoUpdateClassify + dsTemp2.Tables[0].Rows[j]["XLXSBJCL_BJCLMC"].ToString().Trim() + "、";
                                                }

                                                string sWLID = dsTemp2.Tables[0].Rows[j]["XLXSBJCLWL_WLID"].ToString().Trim();

                                                tsql.Clear();
                                                // Item rows are identified by a single-space JGBID,
                                                // the start date and the item id; the same
                                                // update-or-insert-then-close pattern used for
                                                // XLXSCLHQ follows.
                                                tsql.Add("select 1 from XLXSWLHQ where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID    ");
                                                tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                                tsql.ParamByName("pWLID").Value = sWLID;
                                                DataSet dsTemp3 = db.OpenDataSet(tsql);
                                                if (dsTemp3.Tables[0].Rows.Count > 0)
                                                {
                                                    // Same rule as for the dependent material: the
                                                    // current prices become the item's …1 source prices,
                                                    // and CGJG becomes the current CGJG plus the item's
                                                    // own F part.
                                                    tsql.Clear();
                                                    tsql.Add(" update XLXSWLHQ ");
                                                    tsql.Add(" set XLXSWLHQ_WSJG1 = :XLXSWLHQ_WSJG,XLXSWLHQ_HSJG1=:XLXSWLHQ_HSJG, ");
                                                    tsql.Add("  XLXSWLHQ_WSCGJG = (:XLXSWLHQ_WSCGJG + XLXSWLHQ_WSJGF),XLXSWLHQ_HSCGJG=(:XLXSWLHQ_HSCGJG + XLXSWLHQ_HSJGF), ");
                                                    tsql.Add("  XLXSWLHQ_JGYBJCLID1=:XLXSWLHQ_JGYBJCLID1,");
                                                    tsql.Add("   XLXSWLHQ_YXQS = :XLXSWLHQ_YXQS, XLXSWLHQ_WHRID = :XLXSWLHQ_WHRID, XLXSWLHQ_WHR = :XLXSWLHQ_WHR, XLXSWLHQ_WHSJ = :XLXSWLHQ_WHSJ");
                                                    tsql.Add("  where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID ");

                                                    tsql.ParamByName("XLXSWLHQ_WSJG").Value = txtWSJG.Value;
                                                    tsql.ParamByName("XLXSWLHQ_HSJG").Value = txtHSJG.Value;
                                                    tsql.ParamByName("XLXSWLHQ_WSCGJG").Value = txtWSCGJG.Value;
                                                    tsql.ParamByName("XLXSWLHQ_HSCGJG").Value = txtHSCGJG.Value;
                                                    tsql.ParamByName("XLXSWLHQ_JGYBJCLID1").Value = txtBJCLID.Text.Trim();
                                                    tsql.ParamByName("XLXSWLHQ_YXQS").Value = datYXQS.Text;
                                                    tsql.ParamByName("XLXSWLHQ_WHR").Value = txtWHR.Text;
                                                    tsql.ParamByName("XLXSWLHQ_WHRID").Value = txtWHRID.Value;
                                                    tsql.ParamByName("XLXSWLHQ_WHSJ").Value = datWHSJ.Text;
                                                    tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                                    tsql.ParamByName("pWLID").Value = sWLID;
                                                    db.ExecSQL(tsql);
                                                }
                                                else
                                                {
                                                    // Builds the item row from its latest open period
                                                    // starting on or before the new start, copying F
                                                    // parts and JGBL1 with null taken as 0; without such
                                                    // a period, nothing is inserted.
                                                    tsql.Clear();
                                                    tsql.Add(" insert into XLXSWLHQ(  ");
                                                    tsql.Add("  XLXSWLHQ_WLID,XLXSWLHQ_JGBID, XLXSWLHQ_WSJG1,XLXSWLHQ_HSJG1, XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG,");
                                                    tsql.Add("  XLXSWLHQ_JGYBJCLID1,XLXSWLHQ_JGBL1,XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ, XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ)");
                                                    tsql.Add(" SELECT  ");
                                                    tsql.Add("  :XLXSWLHQ_WLID,' ', :XLXSWLHQ_WSJG,:XLXSWLHQ_HSJG,");
                                                    tsql.Add("  isnull(XLXSWLHQ_WSJGF,0),isnull(XLXSWLHQ_HSJGF,0), ");
                                                    tsql.Add("  :XLXSWLHQ_WSCGJG + isnull(XLXSWLHQ_WSJGF,0),:XLXSWLHQ_HSCGJG + isnull(XLXSWLHQ_HSJGF,0),");
                                                    tsql.Add("  :XLXSWLHQ_JGYBJCLID1,isnull(XLXSWLHQ_JGBL1,0), ");
                                                    tsql.Add("  :XLXSWLHQ_YXQS, :XLXSWLHQ_YXQZ,:XLXSWLHQ_BZ, :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ ");
                                                    tsql.Add("   from XLXSWLHQ ");
                                                    tsql.Add("  where XLXSWLHQ_JGBID=' '");
                                                    tsql.Add("   and XLXSWLHQ_WLID=:XLXSWLHQ_WLID");
                                                    tsql.Add("   and XLXSWLHQ_YXQS=");
                                                    tsql.Add("  (");
                                                    tsql.Add("       select max(XLXSWLHQ_YXQS) as maxYXQS");
                                                    tsql.Add("       from XLXSWLHQ");
                                                    tsql.Add("       where XLXSWLHQ_JGBID=' ' ");
                                                    tsql.Add("       and XLXSWLHQ_WLID=:XLXSWLHQ_WLID");
                                                    tsql.Add("       and XLXSWLHQ_YXQS<=dateadd(day,0,:XLXSWLHQ_YXQS) ");
                                                    tsql.Add("   )");
                                                    tsql.Add("   and XLXSWLHQ_YXQZ is null ");
                                                    tsql.ParamByName("XLXSWLHQ_WSJG").Value = txtWSJG.Value;
                                                    tsql.ParamByName("XLXSWLHQ_HSJG").Value = txtHSJG.Value;
                                                    tsql.ParamByName("XLXSWLHQ_WSCGJG").Value = txtWSCGJG.Value;
                                                    tsql.ParamByName("XLXSWLHQ_HSCGJG").Value = txtHSCGJG.Value;
                                                    tsql.ParamByName("XLXSWLHQ_JGYBJCLID1").Value = txtBJCLID.Text.Trim();
                                                    tsql.ParamByName("XLXSWLHQ_YXQS").Value = datYXQS.Text;
                                                    if (datYXQZ.Text.Equals(""))
                                                    {
                                                        tsql.ParamByName("XLXSWLHQ_YXQZ").Clear();
                                                    }
                                                    else
                                                    {
                                                        tsql.ParamByName("XLXSWLHQ_YXQZ").Value = datYXQZ.Text;
                                                    }
                                                    tsql.ParamByName("XLXSWLHQ_WHR").Value = txtWHR.Text;
                                                    tsql.ParamByName("XLXSWLHQ_WHRID").Value = txtWHRID.Value;
                                                    tsql.ParamByName("XLXSWLHQ_WHSJ").Value = datWHSJ.Text;
                                                    tsql.ParamByName("XLXSWLHQ_WLID").Value = sWLID;
                                                    db.ExecSQL(tsql);

                                                    // Runs after the insert for the same reason as the
                                                    // dependent close: the insert's source row must
                                                    // still have an open end when it is read.
                                                    tsql.Clear();
                                                    tsql.Add(" update XLXSWLHQ set XLXSWLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                                                    tsql.Add("  where XLXSWLHQ_JGBID=' '");
                                                    tsql.Add("   and XLXSWLHQ_WLID=:pWLID");
                                                    tsql.Add("   and XLXSWLHQ_YXQS=");
                                                    tsql.Add("  (");
                                                    tsql.Add("       select max(XLXSWLHQ_YXQS) as maxYXQS");
                                                    tsql.Add("       from XLXSWLHQ");
                                                    tsql.Add("       where XLXSWLHQ_JGBID=' ' ");
                                                    tsql.Add("       and XLXSWLHQ_WLID=:pWLID");
                                                    tsql.Add("       and XLXSWLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                                                    tsql.Add("   )");
                                                    tsql.Add("   and XLXSWLHQ_YXQZ is null ");
                                                    tsql.ParamByName("pWLID").Value = sWLID;
                                                    tsql.ParamByName("pYXQS").Value = datYXQS.Text;
                                                    db.ExecSQL(tsql);
                                                }


                                                // Item totals follow the same formula as the
                                                // dependent's: WSJG = WSJG1 × JGBL1 + WSJGF, and
                                                // HSJG likewise.
                                                tsql.Clear();
                                                tsql.Add(" update XLXSWLHQ set XLXSWLHQ_WSJG=XLXSWLHQ_WSJG1*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF, ");
                                                tsql.Add(" \t\t\t\t\t  XLXSWLHQ_HSJG=XLXSWLHQ_HSJG1*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF ");
                                                tsql.Add("  where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID ");
                                                tsql.ParamByName("pRQ").Value = datYXQS.Text.Trim();
                                                tsql.ParamByName("pWLID").Value = sWLID;
                                                db.ExecSQL(tsql);
                                            }
                                        }
                                    }

                                }
                            }

                        }

                        // Trailing separators are trimmed, e.g. "A、B、" becomes "A、B".
                        sUpdateClass = sUpdateClass.TrimEnd('、');
                        sNoUpdateClassify = sNoUpdateClassify.TrimEnd('、');
                        // With both lists non-empty, a two-line message is shown; otherwise
                        // whichever list is non-empty is reported, and nothing is shown when the
                        // current material has no dependents.
                        if (!sUpdateClass.Equals("") && !sNoUpdateClassify.Equals(""))
                        {
                            ShowMessage("已同步调整" + sUpdateClass + "的材料价格！\r\n已同步调整" + sNoUpdateClassify + "的对应物料价格！");
                        }
                        else if (!sUpdateClass.Equals(""))
                        {
                            ShowMessage("已同步调整" + sUpdateClass + "的材料价格！");
                        }
                        else if (!sNoUpdateClassify.Equals(""))
                        {
                            ShowMessage("已同步调整" + sNoUpdateClassify + "的对应物料价格！");
                        }
                    }
                }
                catch (Exception Exc)
                {
                    ShowMessage("调整材料行情出现异常，请联系系统管理员！" + Exc);
                }
                
            }
            base.AfterSave(db, ref ActionIsDone);
        }


        /// <summary>
        /// After a save, the hidden old keys are set to the saved BJCLID and start date before
        /// LoadRecord, whose postback branch reads them, so the reload fetches the row just saved
        /// even when set_BeforeEdit changed the start date. Layout, record, form, control state and
        /// update areas are then refreshed in that order, and the base action runs last.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {

            txtOLD_YXQS.Value = datYXQS.Text.Trim();
            txtOLD_YXQZ.Value = datYXQZ.Text.Trim();
            txtOLD_BJCLID.Value = txtBJCLID.Text.Trim();

            InitControls();
            LoadRecord();
            RefreshForm();
            SetControlState();
            this.FormAreaUpdate();
            this.MenuAreaUpdate();
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// For the txtBJCLID component, appends "!!" and a query returning CODE and MESSAGE pairs
        /// for materials with a non-blank name, ordered by CODE; every other component gets the
        /// base string unchanged.
        /// </summary>
        protected override string CodeClass(string ComponentID)
        {
            string S = base.CodeClass(ComponentID);

            if (ComponentID.Trim().ToUpper().Equals("TXTBJCLID"))
            {
                S = S + "!!" + @"select XLXSBJCL_BJCLID as CODE, XLXSBJCL_BJCLMC as MESSAGE  from XLXSBJCL  where isnull(XLXSBJCL_BJCLMC,' ')<>' '  order by CODE";
            }
            return S;
        }

        protected override bool Master_BeforeEditAction(object sender, System.EventArgs e)
        {
            // Blocks Edit and shows a message when the material's SFQR is 'N'; a BJCLID not found
            // in XLXSBJCL does not block. The id is quoted with doubled single quotes, as in
            // DataLogicValid.
            string sSQL3 = "select 1 from XLXSBJCL where XLXSBJCL_BJCLID = '" + txtBJCLID.Text.Trim().Replace("'", "''") + "' and XLXSBJCL_SFQR='N' ";
            if (CMISproDataBase.ExistsRecord("DBERP", sSQL3))
            {
                ShowMessage("报价材料未确认，不允许编辑！");
                return false;
            }
            return base.Master_BeforeEditAction(sender, e);
        }

        #region 
        /// <summary>
        /// Chooses between two layouts from the material's JGYBJCLID. Blank shows the CGJG pair and
        /// hides the F pair; filled shows the F pair, hides the CGJG pair and locks the JG pair,
        /// whose values the F handlers then derive. An unknown BJCLID gets the source-less layout,
        /// and an empty BJCLID leaves the controls as they are.
        /// </summary>
        private void InitControls()
        {
            if (!txtBJCLID.Text.Trim().Equals(""))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(db);
                tsql.Clear();
                tsql.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID ");
                tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();

                DataSet dsTemp = db.OpenDataSet(tsql);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    // Column 0 is XLXSBJCL_JGYBJCLID; a null converts to an empty string and
                    // counts as no source.
                    if (dsTemp.Tables[0].Rows[0][0].ToString().Trim().Equals(""))
                    {
                        lblWSJGF.Visible = false;
                        txtWSJGF.Visible = false;
                        lblWSJGFRMB.Visible = false;
                        lblWSCGJG.Visible = true;
                        // The CGJG boxes are toggled through CSS display while the labels use
                        // Visible; a control with Visible false is not rendered, whereas a
                        // display-none box stays in the page.
                        txtWSCGJG.Style["display"] = "block";
                        lblWSCGJGRMB.Visible = true;

                        lblHSJGF.Visible = false;
                        txtHSJGF.Visible = false;
                        lblHSJGFRMB.Visible = false;
                        lblHSCGJG.Visible = true;
                        txtHSCGJG.Style["display"] = "block";
                        lblHSCGJGRMB.Visible = true;
                    }
                    else
                    {
                        // Both Enabled and ReadOnly are set on the JG boxes, so in this layout
                        // they cannot be typed into and take their values only from the F
                        // handlers.
                        txtWSJG.Enabled = false;
                        txtWSJG.ReadOnly = true;
                        txtHSJG.Enabled = false;
                        txtHSJG.ReadOnly = true;
                        lblWSJGF.Visible = true;
                        txtWSJGF.Visible = true;
                        lblWSJGFRMB.Visible = true;
                        lblWSCGJG.Visible = false;
                        txtWSCGJG.Style["display"] = "none";
                        lblWSCGJGRMB.Visible = false;

                        lblHSJGF.Visible = true;
                        txtHSJGF.Visible = true;
                        lblHSJGFRMB.Visible = true;
                        lblHSCGJG.Visible = false;
                        txtHSCGJG.Style["display"] = "none";
                        lblHSCGJGRMB.Visible = false;
                    }


                }
                else
                {

                    lblWSJGF.Visible = false;
                    txtWSJGF.Visible = false;
                    lblWSJGFRMB.Visible = false;
                    lblWSCGJG.Visible = true;
                    txtWSCGJG.Style["display"] = "block";
                    lblWSCGJGRMB.Visible = true;

                    lblHSJGF.Visible = false;
                    txtHSJGF.Visible = false;
                    lblHSJGFRMB.Visible = false;
                    lblHSCGJG.Visible = true;
                    txtHSCGJG.Style["display"] = "block";
                    lblHSCGJGRMB.Visible = true;
                }
            }

        }
        #endregion

        #region 修改前事件
        /// <summary>
        /// Prepares Edit: stores the material's source id in txtJGYBJCLID1, loads the prices in
        /// effect now into the price boxes and, for a material with a source, the source's prices
        /// in effect now into the hidden JGYL fields with multiplier 1. It then proposes a period
        /// starting today with an open end or, in BL mode, a period ending the day before the
        /// current earliest start.
        /// </summary>
        private void set_BeforeEdit()
        {
           
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Clear();
            tsql.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID ");
            tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();

            DataSet dsTemp = db.OpenDataSet(tsql);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                txtJGYBJCLID1.Value = dsTemp.Tables[0].Rows[0][0].ToString().Trim();
                // Both branches run the same query for this material's prices; only the source
                // branch reruns it for the source id.
                if(txtJGYBJCLID1.Value.Trim().Equals(""))
                {
                    tsql.Clear();
                    tsql.Add("   select XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG");
                    tsql.Add("   from XLXSCLHQ ");
                    tsql.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                    tsql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID  ");
                    tsql.Add("  and XLXSCLHQ_YXQS=");
                    tsql.Add("   (");
                    tsql.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                    tsql.Add("           from XLXSCLHQ");
                    tsql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    tsql.Add("           and XLXSCLHQ_BJCLID=:pBJCLID");
                    // Picks the row with the greatest start not later than now, which is the
                    // period in effect; a material whose periods all start in the future leaves
                    // the boxes as they were.
                    tsql.Add("           and XLXSCLHQ_YXQS<=:pYXQS");
                    tsql.Add("   )");
                    tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                    tsql.ParamByName("pYXQS").Value = DateTime.Now.ToString();
                    DataSet dsTemp1 = db.OpenDataSet(tsql);
                    if (dsTemp1.Tables[0].Rows.Count > 0)
                    {
                        txtHSJG.Value = CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim());
                        txtWSJG.Value = CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WSJG"].ToString().Trim());
                        txtHSCGJG.Value = CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_HSCGJG"].ToString().Trim());
                        txtWSCGJG.Value = CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WSCGJG"].ToString().Trim());
                    }

                }
                else
                {

                    tsql.Clear();
                    tsql.Add("   select XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG");
                    tsql.Add("   from XLXSCLHQ ");
                    tsql.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                    tsql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID  ");
                    tsql.Add("  and XLXSCLHQ_YXQS=");
                    tsql.Add("   (");
                    tsql.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                    tsql.Add("           from XLXSCLHQ");
                    tsql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    tsql.Add("           and XLXSCLHQ_BJCLID=:pBJCLID");
                    tsql.Add("           and XLXSCLHQ_YXQS<=:pYXQS");
                    tsql.Add("   )");
                    tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
                    tsql.ParamByName("pYXQS").Value = DateTime.Now.ToString();
                    DataSet dsTemp1 = db.OpenDataSet(tsql);
                    if (dsTemp1.Tables[0].Rows.Count > 0)
                    {
                        txtHSJG.Value = CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim());
                        txtWSJG.Value = CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WSJG"].ToString().Trim());
                        txtHSCGJG.Value = CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_HSCGJG"].ToString().Trim());
                        txtWSCGJG.Value = CMISproConvert.StrToFloat(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_WSCGJG"].ToString().Trim());
                    }
                    // The statement text is reused; only the parameters are cleared and re-bound,
                    // here to the source id.
                    tsql.ParamByName("pBJCLID").Clear();
                    tsql.ParamByName("pYXQS").Clear();

                    tsql.ParamByName("pBJCLID").Value = txtJGYBJCLID1.Value.Trim();
                    tsql.ParamByName("pYXQS").Value = DateTime.Now.ToString();
                    DataSet dsTemp2 = db.OpenDataSet(tsql);
                    if (dsTemp2.Tables[0].Rows.Count > 0)
                    {
                        txtJGYLHSJG1.Value = dsTemp2.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim();
                        txtJGYLWSJG1.Value = dsTemp2.Tables[0].Rows[0]["XLXSCLHQ_WSJG"].ToString().Trim();
                        // The multiplier is fixed at 1 whenever source prices are loaded.
                        ProportionField.Value = "1";
                        txtJGYLHSCGJG.Value = dsTemp2.Tables[0].Rows[0]["XLXSCLHQ_HSCGJG"].ToString().Trim();
                        txtJGYLWSCGJG.Value = dsTemp2.Tables[0].Rows[0]["XLXSCLHQ_WSCGJG"].ToString().Trim();
                    }
                }
            }
            // Edit always proposes a period starting today with an open end, so saving writes or
            // updates today's row rather than the row that was displayed.
            datYXQS.Text = DateTime.Now.ToShortDateString();
            datYXQZ.Text = "";
            // BL mode instead proposes a period before all existing ones: with the earliest start
            // on day D, YXQZ becomes D−1, and YXQS is cleared and enabled for the user to fill;
            // DataLogicValid later requires YXQS earlier than D−1. If the material has no rows,
            // the defaults above stay.
            if(StatusField.Value.Equals("BL"))
            {
                tsql.Clear();
                tsql.Add("   select XLXSCLHQ_YXQS ");
                tsql.Add("   from XLXSCLHQ ");
                tsql.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                tsql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID  ");
                tsql.Add("  and XLXSCLHQ_YXQS=");
                tsql.Add("   (");
                tsql.Add("       select min(XLXSCLHQ_YXQS) as maxYXQS");
                tsql.Add("           from XLXSCLHQ");
                tsql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                tsql.Add("           and XLXSCLHQ_BJCLID=:pBJCLID");
                tsql.Add("   )");
                tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();

                DataSet dsTemp1 = db.OpenDataSet(tsql);
                if (dsTemp1.Tables[0].Rows.Count > 0)
                {
                    DateTime dYXQS = CMISproConvert.StrToDateTime(dsTemp1.Tables[0].Rows[0]["XLXSCLHQ_YXQS"].ToString().Trim());
                    dYXQS = dYXQS.AddDays(-1);
                    datYXQS.Text = "";
                    datYXQS.Enabled = true;
                    datYXQZ.Text = dYXQS.ToShortDateString().Trim();
                }

            }
        }
        #endregion

        #region 变对情况相关

        /// <summary>
        /// Appends one entry, "time user price", with the user padded to ten characters and the
        /// fixed price label, to the '|'-separated log in sBDQK. An empty log starts with this
        /// entry alone; otherwise "t1 …" becomes "t1 …|t2 …". When the result exceeds 1000 bytes,
        /// the oldest entry is dropped.
        /// </summary>
        public static void AppendChangeRecord(string sWHSJ,string sUserName,string sHSJE,ref string sBDQK)
        {
            if (sBDQK.Equals(""))
            {
                // PadRight(10) lines up names shorter than ten characters; longer names are left
                // whole.
                sBDQK = sWHSJ + " " + sUserName.PadRight(10,' ') + " 含税价格：" + sHSJE;
            }
            else
            {
                sBDQK = sBDQK+"|"+sWHSJ + " " + sUserName.PadRight(10,' ') + " 含税价格：" + sHSJE;
            }
            // The length is counted in bytes of the system default code page rather than in
            // characters, so characters outside the single-byte range count more than once toward
            // the limit.
            int iDBQK = Encoding.Default.GetBytes(sBDQK.ToCharArray()).Length;
            if (iDBQK > 1000)
            {
                // Drops everything up to and including the first '|', so "a|b|c" becomes "b|c".
                // Only one entry is removed per call, and a log without '|' is kept whole because
                // IndexOf returns −1 and Substring(0) returns the whole string.
                int iPos = sBDQK.IndexOf("|");
                sBDQK = sBDQK.Substring(iPos + 1);
                
            }
            
        }
        #endregion



        #region 控件事件
        /// <summary>
        /// Refreshes name and rate from XLXSBJCL for the typed BJCLID. An unknown or empty id
        /// clears the name and sets the rate to 0, which makes every ZZSL conversion a factor of 1.
        /// </summary>
        protected void txtBJCLID_TextChanged(object sender, EventArgs e)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Add("select XLXSBJCL_BJCLMC,XLXSBJCL_ZZSL from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID");
            tsql.ParamByName("pBJCLID").Value = txtBJCLID.Text.Trim();
            DataSet dsTemp = db.OpenDataSet(tsql);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                txtCLMC.Text = dsTemp.Tables[0].Rows[0][0].ToString().Trim();
                // Column 1 is XLXSBJCL_ZZSL, parsed from text.
                txtZZSL.Value = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0][1].ToString().Trim());
            }
            else
            {
                txtCLMC.Text = "";
                txtZZSL.Value = 0;

            }
        }


        protected void txtWSJG_OnTextChanged(object sender, EventArgs e)
        {
            // For example, WSJG 100 with ZZSL 13 gives 100 × 1.13 = 113, rounded to
            // BJCLPriceDecimal places.
            txtHSJG.Value = NumberUtils.RoundX((double)(txtWSJG.Value * (1 + txtZZSL.Value / 100)), XLBJDUtils.BJCLPriceDecimal);
        }

        protected void txtHSJG_OnTextChanged(object sender, EventArgs e)
        {
            // Inverse of the WSJG handler: HSJG 113 with ZZSL 13 gives 113 / 1.13 = 100. Because
            // each direction rounds, a round trip can differ in the last decimal place.
            txtWSJG.Value = NumberUtils.RoundX((double)(txtHSJG.Value / (1 + txtZZSL.Value / 100)), XLBJDUtils.BJCLPriceDecimal);
        }

        /// <summary>
        /// Rebuilds every total from WSJGF: WSJG = WSJGF + source WSJG × multiplier, HSJGF = WSJGF
        /// with ZZSL added, then HSJG and both CGJG from the F parts plus source values. With WSJGF
        /// 20, ZZSL 13, source WSJG 100, source HSJG 113 and multiplier 1: WSJG 120, HSJGF 22.6,
        /// HSJG 135.6. HSJGF must be set before HSJG, which reads it.
        /// </summary>
        protected void txtWSJGF_OnTextChanged(object sender, EventArgs e)
        {
            txtWSJG.Value = NumberUtils.RoundX((double)(txtWSJGF.Value + CMISproConvert.StrToFloat(txtJGYLWSJG1.Value) * CMISproConvert.StrToFloat(ProportionField.Value)), XLBJDUtils.BJCLPriceDecimal);
            txtHSJGF.Value = NumberUtils.RoundX((double)(txtWSJGF.Value * (1 + txtZZSL.Value / 100)), XLBJDUtils.BJCLPriceDecimal);
            txtHSJG.Value = NumberUtils.RoundX((double)(txtHSJGF.Value + CMISproConvert.StrToFloat(txtJGYLHSJG1.Value) * CMISproConvert.StrToFloat(ProportionField.Value)), XLBJDUtils.BJCLPriceDecimal);
            // The CGJG totals add the source CGJG without the multiplier, unlike WSJG and HSJG.
            txtWSCGJG.Value = NumberUtils.RoundX((double)(txtWSJGF.Value + CMISproConvert.StrToFloat(txtJGYLWSCGJG.Value)), XLBJDUtils.BJCLPriceDecimal);
            txtHSCGJG.Value = NumberUtils.RoundX((double)(txtHSJGF.Value + CMISproConvert.StrToFloat(txtJGYLHSCGJG.Value)), XLBJDUtils.BJCLPriceDecimal);
            
        }

        /// <summary>
        /// Mirror of the WSJGF handler starting from HSJGF: WSJGF is derived by removing ZZSL, e.g.
        /// 22.6 / 1.13 = 20, and must be set before WSJG and WSCGJG, which read it.
        /// </summary>
        protected void txtHSJGF_OnTextChanged(object sender, EventArgs e)
        {
            txtHSJG.Value = NumberUtils.RoundX((double)(txtHSJGF.Value + CMISproConvert.StrToFloat(txtJGYLHSJG1.Value) * CMISproConvert.StrToFloat(ProportionField.Value)), XLBJDUtils.BJCLPriceDecimal);
            txtWSJGF.Value = NumberUtils.RoundX((double)(txtHSJGF.Value / (1 + txtZZSL.Value / 100)), XLBJDUtils.BJCLPriceDecimal);
            txtWSJG.Value = NumberUtils.RoundX((double)(txtWSJGF.Value + CMISproConvert.StrToFloat(txtJGYLWSJG1.Value) * CMISproConvert.StrToFloat(ProportionField.Value)), XLBJDUtils.BJCLPriceDecimal);
            txtHSCGJG.Value = NumberUtils.RoundX((double)(txtHSJGF.Value + CMISproConvert.StrToFloat(txtJGYLHSCGJG.Value)), XLBJDUtils.BJCLPriceDecimal);
            txtWSCGJG.Value = NumberUtils.RoundX((double)(txtWSJGF.Value + CMISproConvert.StrToFloat(txtJGYLWSCGJG.Value)), XLBJDUtils.BJCLPriceDecimal);
        }

        protected void txtWSCGJG_OnTextChanged(object sender, EventArgs e)
        {
            // The CGJG pair converts like the JG pair: WSCGJG 50 with ZZSL 13 gives HSCGJG 56.5.
            txtHSCGJG.Value = NumberUtils.RoundX((double)(txtWSCGJG.Value * (1 + txtZZSL.Value / 100)), XLBJDUtils.BJCLPriceDecimal);
        }

        protected void txtHSCGJG_OnTextChanged(object sender, EventArgs e)
        {
            // HSCGJG 56.5 with ZZSL 13 gives WSCGJG 56.5 / 1.13 = 50.
            txtWSCGJG.Value = NumberUtils.RoundX((double)(txtHSCGJG.Value / (1 + txtZZSL.Value / 100)), XLBJDUtils.BJCLPriceDecimal);
        }
        protected void datYXQS_OnTextChanged(object sender, EventArgs e)
        {
            // Acts only in BL mode for a material with a source: reloads the source prices in
            // effect on the typed start date and rebuilds the four totals from the current F
            // parts. In every other case, a changed start date leaves the prices alone.
            if (StatusField.Value.Equals("BL")&&!txtJGYBJCLID1.Value.Trim().Equals(""))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(db);
                tsql.Clear();
                tsql.Add("   select XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG");
                tsql.Add("   from XLXSCLHQ ");
                tsql.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                tsql.Add("   and XLXSCLHQ_BJCLID=:pBJCLID  ");
                tsql.Add("  and XLXSCLHQ_YXQS=");
                tsql.Add("   (");
                tsql.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                tsql.Add("           from XLXSCLHQ");
                tsql.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                tsql.Add("           and XLXSCLHQ_BJCLID=:pBJCLID");
                // Picks the source's greatest start not later than the typed date; if the source
                // has none, the hidden values and the totals keep their previous contents.
                tsql.Add("           and XLXSCLHQ_YXQS<=:pYXQS");
                tsql.Add("   )");
                tsql.ParamByName("pBJCLID").Value = txtJGYBJCLID1.Value.Trim();

                tsql.ParamByName("pYXQS").Value = datYXQS.Text.Trim();
                DataSet dsTemp2 = db.OpenDataSet(tsql);
                if (dsTemp2.Tables[0].Rows.Count > 0)
                {
                    txtJGYLHSJG1.Value = dsTemp2.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim();
                    txtJGYLWSJG1.Value = dsTemp2.Tables[0].Rows[0]["XLXSCLHQ_WSJG"].ToString().Trim();
                    ProportionField.Value = "1";
                    txtJGYLHSCGJG.Value = dsTemp2.Tables[0].Rows[0]["XLXSCLHQ_HSCGJG"].ToString().Trim();
                    txtJGYLWSCGJG.Value = dsTemp2.Tables[0].Rows[0]["XLXSCLHQ_WSCGJG"].ToString().Trim();
                    // The totals use the F values already in the boxes; the F values themselves
                    // are not recomputed here.
                    txtWSJG.Value = NumberUtils.RoundX((double)(txtWSJGF.Value + CMISproConvert.StrToFloat(txtJGYLWSJG1.Value) * CMISproConvert.StrToFloat(ProportionField.Value)), XLBJDUtils.BJCLPriceDecimal);
                    txtHSJG.Value = NumberUtils.RoundX((double)(txtHSJGF.Value + CMISproConvert.StrToFloat(txtJGYLHSJG1.Value) * CMISproConvert.StrToFloat(ProportionField.Value)), XLBJDUtils.BJCLPriceDecimal);
                    txtWSCGJG.Value = NumberUtils.RoundX((double)(txtWSJGF.Value + CMISproConvert.StrToFloat(txtJGYLWSCGJG.Value)), XLBJDUtils.BJCLPriceDecimal);
                    txtHSCGJG.Value = NumberUtils.RoundX((double)(txtHSJGF.Value + CMISproConvert.StrToFloat(txtJGYLHSCGJG.Value)), XLBJDUtils.BJCLPriceDecimal);
                }
                

            }
        }
        #endregion
    }
}
