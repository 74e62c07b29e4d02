/*
 * Shows a dialog for one cable sales quote line where the user records the bid outcome, the won
 * quantity and the won amount, then saves them. InitControl runs only on the first request. It
 * copies the quote ID, line number and surcharge number from the page parameters into hidden
 * fields, loads the line's stored values and fills the outcome list. Later postbacks read those
 * hidden fields, so every handler depends on InitControl having run once. Changing the outcome or
 * the quantity recomputes the amount as quantity times unit price. When the quotation config
 * enables PolicySurcharge and a nonzero CFXH was passed, values are read from and written to
 * XLXSBJFKCFMX rows, and the quote line receives their totals. btnQR_Click validates, writes
 * everything in one transaction, refreshes the calling page and closes the dialog.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Entity;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class CXBJD_BJFKInfo : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        protected gtLabel lblCPBJ;
        protected gtNumTextBox txtCPBJ;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxZB;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtZBSL;
        protected gtLabel lblJLDW;
        protected gtLabel GtLabel3;
        protected gtNumTextBox txtZBJE;
        /// <summary>
        /// These hidden fields carry the quote ID, line number, the line's BJSL and CFSL quantities
        /// and the surcharge number across postbacks, because they are filled only on the first
        /// request.
        /// </summary>
        protected HiddenField txtBJDID;
        protected HiddenField txtBJDXH;
        protected HiddenField txtBJSL;
        protected HiddenField txtCFSL;
        protected HiddenField txtCFXH;

        private QuoteFeedbackEntity entity = new QuoteFeedbackEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860046;
            UMName = "线缆销售报价反馈";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;

            // The master's standard record buttons are switched off; this dialog saves through
            // btnQR_Click and closes through btnQX_Click.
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

            // InitPage runs on every request, but controls are loaded only on the first one; on
            // postbacks the values typed or computed in the controls must survive rather than be
            // reloaded from the database.
            if (!IsPostBack)
            {
                InitControl();
            }

        }

        protected override void SetControlState()
        {
            base.SetControlState();

            // The won amount is read-only, so the user cannot type it; txtZBSL_TextChanged
            // computes it, or it shows the stored value loaded at startup.
            txtZBJE.Enabled = false;
        }

        private void InitControl()
        {
            txtBJDID.Value = PageParam.GetRTrimString("BJDID");
            // The line and surcharge numbers go through StrToFloat with a 0 default and back to
            // text, so the later checks against "0" decide whether a surcharge row was chosen; for
            // example, "3.0" becomes "3".
            txtBJDXH.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("BJDXH"), 0).ToString();
            txtCFXH.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("CFXH"), 0).ToString();

            // Price decimal places come from option BJU002: an empty value gives 5, and any value
            // is clamped to 0..8, so "12" gives 8 and "-3" gives 0.
            string sDecimalPlaces = GetOption(100860000, "BJU002");
            int DecimalPlaces = string.IsNullOrEmpty(sDecimalPlaces) ? 5 : CMISproConvert.StrToInt(sDecimalPlaces);
            if (DecimalPlaces < 0)
            {
                DecimalPlaces = 0;
            }
            else if (DecimalPlaces > 8)
            {
                DecimalPlaces = 8;
            }
            txtCPBJ.DecimalPlaces = DecimalPlaces;

            // Only Y and P, whose labels mean a full or partial win, allow a quantity; choosing N,
            // F or Q in cbxZB_SelectedIndexChanged forces the quantity and amount to 0.
            cbxZB.ClearItems();
            cbxZB.Items.Add(new ListItem("全部中标", "Y"));
            cbxZB.Items.Add(new ListItem("部分中标", "P"));
            cbxZB.Items.Add(new ListItem("未中标", "N"));
            cbxZB.Items.Add(new ListItem("废标", "F"));
            cbxZB.Items.Add(new ListItem("弃标", "Q"));

            // IsCF is true only when PolicySurcharge is "Y" and a surcharge number other than "0"
            // was passed; cbxZB_SelectedIndexChanged and btnQR_Click repeat the same test.
            bool IsCF = false;
            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
            {
                if (!txtCFXH.Value.Equals("0"))
                {
                    IsCF = true;
                }
            }

            //报价单明细
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSBJDMX_CPBJ,XLXSBJDMX_BJSL,XLXSBJDMX_JLDW,XLXSBJDMX_ZB,XLXSBJDMX_ZBSL,XLXSBJDMX_ZBJE");

            if (IsCF)
            {
                sql.Add(" ,XLXSBJFKCFMX_CFSL");
            }
            else
            {
                // Without a surcharge, a constant 0 is selected under the same alias, so the row
                // read of XLXSBJFKCFMX_CFSL below works with either query shape.
                sql.Add(" ,0 AS XLXSBJFKCFMX_CFSL");
            }

            sql.Add(" from XLXSBJDMX");

            if (IsCF)
            {
                // The LEFT JOIN keeps the quote line even when no surcharge row matches; CFSL is
                // then null and txtCFSL receives empty text.
                sql.Add(" LEFT JOIN XLXSBJFKCFMX ON XLXSBJFKCFMX_BJDID=XLXSBJDMX_BJDID AND XLXSBJFKCFMX_BJDXH=XLXSBJDMX_XH AND XLXSBJFKCFMX_CFXH=:pCFXH ");

                sql.ParamByName("pCFXH").Value = txtCFXH.Value;
            }

            sql.Add(" where XLXSBJDMX_BJDID=:pBJDID");
            sql.Add("   and XLXSBJDMX_XH=:pXH");
            sql.ParamByName("pBJDID").Value = txtBJDID.Value;
            sql.ParamByName("pXH").Value = txtBJDXH.Value;
            DataSet ds = db.OpenDataSet(sql);
            // When no line matches, every control keeps its default and nothing is loaded.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtCPBJ.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_CPBJ"].ToString());

                cbxZB.SelectedValue = ds.Tables[0].Rows[0]["XLXSBJDMX_ZB"].ToString().Trim();
                txtZBSL.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_ZBSL"].ToString());

                lblJLDW.Text = ds.Tables[0].Rows[0]["XLXSBJDMX_JLDW"].ToString().Trim();
                txtZBJE.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_ZBJE"].ToString());

                txtBJSL.Value = ds.Tables[0].Rows[0]["XLXSBJDMX_BJSL"].ToString().Trim();
                txtCFSL.Value = ds.Tables[0].Rows[0]["XLXSBJFKCFMX_CFSL"].ToString().Trim();

                // A line with no stored outcome defaults to Y and runs the change handler, which
                // fills the quantity and amount; otherwise the stored values stay and only the
                // quantity box's enabled state is set.
                if (cbxZB.SelectedValue.Trim().Equals(""))
                {
                    cbxZB.SelectedValue = "Y";
                    cbxZB_SelectedIndexChanged(null, null);
                }
                else
                {
                    if (cbxZB.SelectedValue.Equals("Y") ||
                        cbxZB.SelectedValue.Equals("P"))
                    {
                        txtZBSL.Enabled = true;
                    }
                    else
                    {
                        txtZBSL.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// For Y, the quantity is reset to the full amount (CFSL when in surcharge mode, otherwise
        /// BJSL) and the amount is recomputed. P enables the quantity but keeps whatever it holds.
        /// Any other code zeroes both and locks the quantity. InitControl also calls this handler
        /// directly with null arguments.
        /// </summary>
        protected void cbxZB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxZB.SelectedValue.Equals("Y") ||
              cbxZB.SelectedValue.Equals("P"))
            {
                txtZBSL.Enabled = true;
                if (cbxZB.SelectedValue.Equals("Y"))
                {
                    if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                    {
                        if (!txtCFXH.Value.Equals("0"))
                        {
                            txtZBSL.Value = CMISproConvert.StrToFloat(txtCFSL.Value);
                        }
                        else
                        {
                            txtZBSL.Value = CMISproConvert.StrToFloat(txtBJSL.Value);
                        }
                    }
                    else
                    {
                        txtZBSL.Value = CMISproConvert.StrToFloat(txtBJSL.Value);
                    }
                    txtZBSL_TextChanged(null, null);
                }
            }
            else
            {
                txtZBSL.Value = 0;
                txtZBJE.Value = 0; 
                txtZBSL.Enabled = false;
            }
        }

        protected void txtZBSL_TextChanged(object sender, EventArgs e)
        {
            // The amount is quantity times unit price, rounded to 2 places by RoundX; for example,
            // 100 × 1.23456 = 123.456 gives 123.46. The outcome handler calls this with null
            // arguments.
            txtZBJE.Value = NumberUtils.RoundX(txtZBSL.Value * txtCPBJ.Value, 2);
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {
            // An empty outcome is rejected. The quantity and amount must be positive only for Y
            // and P; other codes skip these checks and save whatever the boxes hold.
            if (cbxZB.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("中标--不允许为空！");
                return;
            }
            else
            {
                if (cbxZB.SelectedValue.Equals("Y") || 
                    cbxZB.SelectedValue.Equals("P"))
                {                
                    if (txtZBSL.Value == 0)
                    {
                        ShowMessage("中标数量--不允许为0！");
                        return;
                    }
                    else if (txtZBSL.Value < 0)
                    {
                        ShowMessage("中标数量--不允许为负数！");
                        return;
                    }

                    if (txtZBJE.Value == 0)
                    {
                        ShowMessage("中标金额--不允许为0！");
                        return;
                    }
                    else if (txtZBJE.Value < 0)
                    {
                        ShowMessage("中标金额--不允许为负数！");
                        return;
                    }
                }
            }                       

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            DataSet ds;

            // All writes and the summary status update share one transaction. Any exception shows
            // its message, rolls back and returns, so the dialog stays open.
            try
            {
                db.BeginTrans();

                if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                {
                    if (!txtCFXH.Value.Equals("0"))
                    {
                        // The surcharge path takes three steps. First, the outcome and maintainer
                        // are written to every surcharge row of this quote line, because this
                        // update has no CFXH filter.
                        sql.Clear();
                        sql.Add(" update XLXSBJFKCFMX set ");
                        sql.Add(" XLXSBJFKCFMX_ZBZT=:XLXSBJFKCFMX_ZB, ");
                        sql.Add(" XLXSBJFKCFMX_WHR=:XLXSBJFKCFMX_WHR, ");
                        sql.Add(" XLXSBJFKCFMX_WHRID=:XLXSBJFKCFMX_WHRID, ");
                        sql.Add(" XLXSBJFKCFMX_WHSJ=:XLXSBJFKCFMX_WHSJ ");
                        sql.Add(" where XLXSBJFKCFMX_BJDID=:pBJDID ");
                        sql.Add(" and XLXSBJFKCFMX_BJDXH=:pXH ");

                        sql.ParamByName("XLXSBJFKCFMX_ZB").Value = cbxZB.SelectedValue.Trim();

                        sql.ParamByName("XLXSBJFKCFMX_WHR").Value = tSession.UserName;
                        sql.ParamByName("XLXSBJFKCFMX_WHRID").Value = tSession.UserId;
                        sql.ParamByName("XLXSBJFKCFMX_WHSJ").Value = DateTime.Now;

                        sql.ParamByName("pBJDID").Value = txtBJDID.Value;
                        sql.ParamByName("pXH").Value = txtBJDXH.Value;

                        db.ExecSQL(sql);

                        //--
                        sql.Clear();
                        // Second, the quantity and amount go only to the chosen surcharge row,
                        // matched by CFXH as well.
                        sql.Add(" update XLXSBJFKCFMX set ");
                        sql.Add(" XLXSBJFKCFMX_ZBSL=:XLXSBJFKCFMX_ZBSL, ");
                        sql.Add(" XLXSBJFKCFMX_ZBJE=:XLXSBJFKCFMX_ZBJE ");
                        sql.Add(" where XLXSBJFKCFMX_BJDID=:pBJDID ");
                        sql.Add(" and XLXSBJFKCFMX_BJDXH=:pXH and XLXSBJFKCFMX_CFXH=:pCFXH ");

                        sql.ParamByName("XLXSBJFKCFMX_ZBSL").Value = txtZBSL.Value;
                        sql.ParamByName("XLXSBJFKCFMX_ZBJE").Value = txtZBJE.Value;

                        sql.ParamByName("XLXSBJFKCFMX_WHR").Value = tSession.UserName;
                        sql.ParamByName("XLXSBJFKCFMX_WHRID").Value = tSession.UserId;
                        sql.ParamByName("XLXSBJFKCFMX_WHSJ").Value = DateTime.Now;

                        sql.ParamByName("pBJDID").Value = txtBJDID.Value;
                        sql.ParamByName("pXH").Value = txtBJDXH.Value;
                        sql.ParamByName("pCFXH").Value = txtCFXH.Value;

                        db.ExecSQL(sql);

                        //--
                        sql.Clear();
                        // Third, the sums run after both updates so they include the values just
                        // written; for example, rows holding 40 and 60 give 100 on the quote line.
                        sql.Add(" SELECT SUM(XLXSBJFKCFMX_ZBSL) AS ZBSL,SUM(XLXSBJFKCFMX_ZBJE) AS ZBJE ");
                        sql.Add(" FROM XLXSBJFKCFMX ");
                        sql.Add(" where XLXSBJFKCFMX_BJDID=:pBJDID ");
                        sql.Add(" and XLXSBJFKCFMX_BJDXH=:pXH ");
                        sql.Add(" GROUP BY XLXSBJFKCFMX_BJDID,XLXSBJFKCFMX_BJDXH ");

                        sql.ParamByName("pBJDID").Value = txtBJDID.Value;
                        sql.ParamByName("pXH").Value = txtBJDXH.Value;

                        ds = db.OpenDataSet(sql);
                        // The quote line takes the outcome plus the summed quantity and amount; if
                        // the grouped query returns no row, the line is left as it was.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            sql.Clear();
                            sql.Add(" update XLXSBJDMX set ");
                            sql.Add(" XLXSBJDMX_ZB=:XLXSBJDMX_ZB, ");
                            sql.Add(" XLXSBJDMX_ZBSL=:XLXSBJDMX_ZBSL, ");
                            sql.Add(" XLXSBJDMX_ZBJE=:XLXSBJDMX_ZBJE, ");

                            sql.Add(" XLXSBJDMX_WHR=:XLXSBJDMX_WHR, ");
                            sql.Add(" XLXSBJDMX_WHRID=:XLXSBJDMX_WHRID, ");
                            sql.Add(" XLXSBJDMX_WHSJ=:XLXSBJDMX_WHSJ ");

                            sql.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                            sql.Add(" and XLXSBJDMX_XH=:pXH ");

                            sql.ParamByName("XLXSBJDMX_ZB").Value = cbxZB.SelectedValue.Trim();
                            sql.ParamByName("XLXSBJDMX_ZBSL").Value = ds.Tables[0].Rows[0]["ZBSL"].ToString().Trim();
                            sql.ParamByName("XLXSBJDMX_ZBJE").Value = ds.Tables[0].Rows[0]["ZBJE"].ToString().Trim();

                            sql.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                            sql.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                            sql.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;

                            sql.ParamByName("pBJDID").Value = txtBJDID.Value;
                            sql.ParamByName("pXH").Value = txtBJDXH.Value;

                            db.ExecSQL(sql);
                        }
                    }
                    else
                    {
                        // Surcharge mode is enabled but no surcharge row was chosen, so the quote
                        // line takes the box values directly.
                        sql.Clear();
                        sql.Add(" update XLXSBJDMX set ");
                        sql.Add(" XLXSBJDMX_ZB=:XLXSBJDMX_ZB, ");
                        sql.Add(" XLXSBJDMX_ZBSL=:XLXSBJDMX_ZBSL, ");
                        sql.Add(" XLXSBJDMX_ZBJE=:XLXSBJDMX_ZBJE, ");

                        sql.Add(" XLXSBJDMX_WHR=:XLXSBJDMX_WHR, ");
                        sql.Add(" XLXSBJDMX_WHRID=:XLXSBJDMX_WHRID, ");
                        sql.Add(" XLXSBJDMX_WHSJ=:XLXSBJDMX_WHSJ ");

                        sql.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                        sql.Add(" and XLXSBJDMX_XH=:pXH ");

                        sql.ParamByName("XLXSBJDMX_ZB").Value = cbxZB.SelectedValue.Trim();
                        sql.ParamByName("XLXSBJDMX_ZBSL").Value = txtZBSL.Value;
                        sql.ParamByName("XLXSBJDMX_ZBJE").Value = txtZBJE.Value;

                        sql.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                        sql.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                        sql.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;

                        sql.ParamByName("pBJDID").Value = txtBJDID.Value;
                        sql.ParamByName("pXH").Value = txtBJDXH.Value;

                        db.ExecSQL(sql);
                    }
                }
                else
                {
                    // Without PolicySurcharge, only the quote line is written, from the box
                    // values.
                    sql.Clear();
                    sql.Add(" update XLXSBJDMX set ");
                    sql.Add(" XLXSBJDMX_ZB=:XLXSBJDMX_ZB, ");
                    sql.Add(" XLXSBJDMX_ZBSL=:XLXSBJDMX_ZBSL, ");
                    sql.Add(" XLXSBJDMX_ZBJE=:XLXSBJDMX_ZBJE, ");

                    sql.Add(" XLXSBJDMX_WHR=:XLXSBJDMX_WHR, ");
                    sql.Add(" XLXSBJDMX_WHRID=:XLXSBJDMX_WHRID, ");
                    sql.Add(" XLXSBJDMX_WHSJ=:XLXSBJDMX_WHSJ ");

                    sql.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                    sql.Add(" and XLXSBJDMX_XH=:pXH ");

                    sql.ParamByName("XLXSBJDMX_ZB").Value = cbxZB.SelectedValue.Trim();
                    sql.ParamByName("XLXSBJDMX_ZBSL").Value = txtZBSL.Value;
                    sql.ParamByName("XLXSBJDMX_ZBJE").Value = txtZBJE.Value;

                    sql.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                    sql.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                    sql.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;

                    sql.ParamByName("pBJDID").Value = txtBJDID.Value;
                    sql.ParamByName("pXH").Value = txtBJDXH.Value;

                    db.ExecSQL(sql);
                }

                // The quote's summary status is updated on the same db object before commit, so it
                // succeeds or rolls back together with the line.
                XLBJDUtils.UpdateQuoteSummaryStatus(db, txtBJDID.Value);
                
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                db.RollbackTrans();
                return;
            }

            var strScript = new DialogOperationScript(this);
            // On success, the owner's button whose ID came in the RefreshCtrlID parameter is
            // clicked so the caller refreshes, and then this dialog closes.
            strScript.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
            strScript.CloseSelf();
            strScript.Execute();

        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Cancel closes the window without writing anything.
            CloseWindow();
        }
    

        #region …… 对母板页的引用 ……

        /// <summary>
        /// Gives typed access to the master page; the cast throws if the page runs under a master
        /// of another type.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        #endregion …… 对母板页的引用 ……
    }
}
