/*
 * Shows a small dialog where a user edits two ratio values for the region of one quote, sees three
 * option boxes, and hands the result back to the page that opened it. On first load, InitControl
 * reads the region's current ratios through the quote's region id and saves copies in hidden
 * fields. On OK, btnOK_Click compares the boxes with those copies. If the user passes CheckRight
 * and a value changed, it asks for confirmation and updates the region's row. Unless it is still
 * waiting for that answer, it then writes a packed string into the opener's control, clicks the
 * opener's refresh button and closes itself.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class BJYF_JEBLTJInfo : SingleCardBase
    {
        protected Table FreightTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel CopperRatioLabel;
        protected gtNumTextBox txtTCPBL;
        protected gtLabel GtLabel2;
        protected gtLabel AluminumRatioLabel;
        protected gtNumTextBox AluminumRatioBox;
        protected gtLabel GtLabel4;
        protected gtCheckBox StandardPriceCheck;
        protected gtCheckBox OutsourcedCheck;
        protected gtCheckBox InHouseCheck;
        protected HiddenField RegionIdField;
        protected HiddenField txtOldTCPBL;
        protected HiddenField txtOldLCPBL;

        private QuoteFreightCondition entity = new QuoteFreightCondition();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The module id, name, master, entity and size are set before InitPage so that the
            // base setup uses them. Every toolbar button is turned off, which leaves btnOK_Click
            // and btnQX_Click as the dialog's actions.
            UMID = 100860000;
            UMName = "线缆销售报价单运费";
            CurMaster = Master;
            CurEntity = entity;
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

            InitPage();
            // Controls are filled only on first load. On a postback the boxes keep what the user
            // typed, and the hidden fields keep the values loaded at the start.
            if (!IsPostBack)
            {
                this.InitControl();
            }
        }

        /// <summary>
        /// The ratio boxes are editable only when CheckRight passes, which is the same check
        /// btnOK_Click makes before saving. The two other option boxes are always locked, so they
        /// only show what InitControl set from MRTJFW.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            if (CheckRight())
            {
                txtTCPBL.Enabled = true;
                AluminumRatioBox.Enabled = true;
            }
            else
            {
                txtTCPBL.Enabled = false;
                AluminumRatioBox.Enabled = false;
            }

            OutsourcedCheck.Enabled = false;
            InHouseCheck.Enabled = false;
        }
        
        private void InitControl()
        {
            CopperRatioLabel.Text = "铜产品" + PageParam.GetRTrimString("YZMC") + "：";
            AluminumRatioLabel.Text = "铝产品" + PageParam.GetRTrimString("YZMC") + "：";
            // Wrapping the list in commas matches each code as a whole item. For example, MRTJFW
            // "1,3" becomes ",1,3," and ticks the first and third boxes, while "13" becomes ",13,"
            // and ticks none.
            string sMRTJFW = "," + PageParam.GetRTrimString("MRTJFW") + ",";
            if (sMRTJFW.Contains(",1,")) StandardPriceCheck.Checked = true;
            if (sMRTJFW.Contains(",2,")) OutsourcedCheck.Checked = true;
            if (sMRTJFW.Contains(",3,")) InHouseCheck.Checked = true;

            string sBJDID = PageParam.GetRTrimString("BJDID");
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlH = new SqlBuilder(db);
            // The region is found through the quote: XLXSBJD gives the region id of quote BJDID,
            // and the first matching XLXSBJDQYFZB row supplies both ratios. With no matching row,
            // the boxes keep whatever they held.
            sqlH.Add("select XLXSBJDQYFZB_TCPBL,XLXSBJDQYFZB_LCPBL ");
            sqlH.Add(" from XLXSBJDQYFZB,XLXSBJD ");
            sqlH.Add("where XLXSBJDQYFZB_XZQHID=XLXSBJD_XZQHID ");
            sqlH.Add("  and XLXSBJD_BJDID=:pBJDID");
            sqlH.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsH = db.OpenDataSet(sqlH);
            if (dsH.Tables[0].Rows.Count > 0)
            {
                txtTCPBL.Value = CMISproConvert.StrToFloat(dsH.Tables[0].Rows[0]["XLXSBJDQYFZB_TCPBL"].ToString());
                AluminumRatioBox.Value = CMISproConvert.StrToFloat(dsH.Tables[0].Rows[0]["XLXSBJDQYFZB_LCPBL"].ToString());
            }
            // These copies survive postbacks. btnOK_Click compares against them to decide which
            // ratio changed.
            txtOldTCPBL.Value = txtTCPBL.Value.ToString().Trim();
            txtOldLCPBL.Value = AluminumRatioBox.Value.ToString().Trim();
            RegionIdField.Value = PageParam.GetRTrimString("XZQHID");

            string sJGBBJBM = string.IsNullOrEmpty(PageParam.GetRTrimString("JGBBJBM"))?"表价":PageParam.GetRTrimString("JGBBJBM") ;
            StandardPriceCheck.Text = "有" + sJGBBJBM;
        }
        /// <summary>
        /// Builds the region name used in the confirmation text. When XZQH_FID is "86", only the
        /// province is used; otherwise the province and city are joined. An id with no row gives an
        /// empty string.
        /// </summary>
        private string GetXZQHMC(string sXZQHID)
        {
            string sXZQHMC = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlH = new SqlBuilder(db);
            sqlH.Clear();
            sqlH.Add("select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY from XZQH where XZQH_XZQHID = :pXZQHID ");
            sqlH.ParamByName("pXZQHID").Value = sXZQHID;
            DataSet dsH = db.OpenDataSet(sqlH);
            if (dsH.Tables[0].Rows.Count > 0)
            {
                if (dsH.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().Equals("86"))
                    sXZQHMC = dsH.Tables[0].Rows[0]["XZQH_PROVINCE"].ToString().Trim();
                else
                    sXZQHMC = dsH.Tables[0].Rows[0]["XZQH_PROVINCE"].ToString().Trim() + dsH.Tables[0].Rows[0]["XZQH_CITY"].ToString().Trim();
            }
            return sXZQHMC;
        }
        /// <summary>
        /// Both conditions must hold: the module with id 100860071 must be active, and the current
        /// user's right on that same id must include Edit.
        /// </summary>
        private bool CheckRight()
        {
            UserRight Right = OpRightUtils.GetUserRight(tSession.UserId, 100860071);
            if (DSActiveModule.IsActiveModule(100860071) && Right.Edit)
                return true;
            else
                return false;
        }
        protected void btnOK_Click(object sender, EventArgs e)
        {
            #region 维护运费比例信息

            if (CheckRight())
            {
                string sMSG = "";   
                // sMSG records which ratio changed: "T" for the first box, "L" for the second,
                // "TL" for both. An empty sMSG skips both the prompt and the update.
                if (CMISproConvert.StrToFloat(txtOldTCPBL.Value.Trim()) != txtTCPBL.Value)
                {
                    sMSG += "T";
                }
                if (CMISproConvert.StrToFloat(txtOldLCPBL.Value.Trim()) != AluminumRatioBox.Value)
                {
                    sMSG += "L";
                }
                if (!sMSG.Equals(""))
                {
                    string sXZQH = GetXZQHMC(RegionIdField.Value.Trim());
                    string strMsg = "";
                    if (sMSG.Equals("T")) strMsg = "是否要更新【" + sXZQH + "】【铜产品】的比例？";
                    else if (sMSG.Equals("L")) strMsg = "是否要更新【" + sXZQH + "】【铝产品】的比例？";
                    else strMsg = "是否要更新【" + sXZQH + "】【铜、铝产品】的比例？";
                    // When no answer is stored yet, Confirm.Ask shows the question and the handler
                    // returns before the opener is touched. Once an answer of "Y" or "N" is
                    // present, it is cleared before acting, and only "Y" runs the update.
                    Confirm.Register("IsQD", strMsg );
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                        TDatabase db = TContextDatabases.GetDatabase("DBERP");
                        SqlBuilder sql = new SqlBuilder(db);
                        sql.Clear();
                        // Each ratio clause ends with a comma because the XLXSBJDQYFZB_WHR clause
                        // always follows it. The update touches every XLXSBJDQYFZB row with this
                        // region id, not only the row for this quote.
                        sql.Add(" update XLXSBJDQYFZB set ");
                        if (sMSG.Contains("T")) {
                            sql.Add(" XLXSBJDQYFZB_TCPBL=:XLXSBJDQYFZB_TCPBL,");
                            sql.ParamByName("XLXSBJDQYFZB_TCPBL").Value = txtTCPBL.Value;
                        }
                        if (sMSG.Contains("L")) {
                            sql.Add(" XLXSBJDQYFZB_LCPBL=:XLXSBJDQYFZB_LCPBL,");
                            sql.ParamByName("XLXSBJDQYFZB_LCPBL").Value = AluminumRatioBox.Value;
                        }
                        sql.Add(" XLXSBJDQYFZB_WHR=:XLXSBJDQYFZB_WHR,XLXSBJDQYFZB_WHRID=:XLXSBJDQYFZB_WHRID,XLXSBJDQYFZB_WHSJ=:XLXSBJDQYFZB_WHSJ ");
                        sql.Add(" where XLXSBJDQYFZB_XZQHID=:XLXSBJDQYFZB_XZQHID ");
                        sql.ParamByName("XLXSBJDQYFZB_WHR").Value = tSession.UserName;
                        sql.ParamByName("XLXSBJDQYFZB_WHRID").Value = tSession.UserId;
                        sql.ParamByName("XLXSBJDQYFZB_WHSJ").Value = DateTime.Now;
                        sql.ParamByName("XLXSBJDQYFZB_XZQHID").Value = RegionIdField.Value.Trim();
                        db.ExecSQL(sql);
                    }
                }
            }
            #endregion

            // Packs the result as YZID|first ratio;second ratio|three Y/N flags. For example, YZID
            // A1 with ratios 1.5 and 2 and only the first box ticked gives A1|1.5;2|Y,N,N. This
            // runs whether the update was confirmed, declined or skipped.
            string YZID = PageParam.GetRTrimString("YZID");
            string cYZ = YZID + "|" + txtTCPBL.Value.ToString() + ";" + AluminumRatioBox.Value.ToString() + "|" + (StandardPriceCheck.Checked ? "Y" : "N") + "," +
                (OutsourcedCheck.Checked ? "Y" : "N") + "," + (InHouseCheck.Checked ? "Y" : "N");
            // The steps run in this order once Execute is called: write the packed string into the
            // opener control named by txtPLSZYZListCID, click the opener button named by
            // btnRefreshCID, then close this dialog.
            DialogOperationScript scriptH = new DialogOperationScript(this);
            scriptH.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), cYZ);
            scriptH.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            scriptH.CloseSelf();
            scriptH.Execute();
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// If the page's master is of another type, this cast throws InvalidCastException, and
        /// Page_Load is the first place that would hit it.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)Page.Master;
            }
        }
    }
}
