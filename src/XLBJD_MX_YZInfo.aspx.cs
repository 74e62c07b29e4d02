/*
 * A dialog page for batch price adjustment of a cable sales quote. It collects an adjustment
 * value, a scope and up to three product flags, checks them, and hands them back to the page that
 * opened it. PageParam decides the mode: a TZBZ value picks one of several batch adjustments, and
 * otherwise the page edits the single factor given by YZID, as a number or as a formula (JMBGS =
 * "Y"). InitControl lays out the controls on the first request only. btnOK_Click validates the
 * input and builds a pipe-delimited string. A DialogOperationScript then writes that string into
 * the opener's controls, clicks an opener button so the opener applies it, and closes this dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Members used below, such as PageParam, ShowMessage, GetOption, InitPage and CloseWindow, are
    /// inherited through SingleCardBase.
    /// </summary>
    public class XLBJD_MX_YZInfo : SingleCardBase
    {

        #region 控件

        protected Table PriceTable;
        protected gtToolButton OkButton;
        protected gtToolButton CancelButton;
        protected gtLabel ScopeLabel;
        protected gtComboBox ScopeComboBox;
        protected HtmlTableRow ThirdRow;
        protected gtLabel AdjustItemLabel;
        protected gtComboBox AdjustItemComboBox;
        protected HtmlTableRow SecondRow;
        protected gtLabel ValueLabel;
        /// <summary>
        /// Main numeric input; its decimal places, width and visibility are changed per mode in
        /// InitControl, and its Value is what most modes send back.
        /// </summary>
        protected gtNumTextBox txtYZZ;
        /// <summary>
        /// Shown in place of txtYZZ when JMBGS is "Y"; its text is evaluated as an expression in
        /// btnOK_Click.
        /// </summary>
        protected gtTextBox FormulaTextBox;
        protected gtLabel UnitLabel;
        protected gtComboBox CostTypeComboBox;
        /// <summary>
        /// Second number, shown and sent only in BJXJ mode as the amount added after the percentage
        /// term.
        /// </summary>
        protected gtNumTextBox txtYZZ2;
        /// <summary>
        /// Shown only in BJXJ mode; it is sent as the last Y/N field of that mode's string.
        /// </summary>
        protected gtCheckBox OverLimitCheckBox;
        /// <summary>
        /// With the two checkboxes below, it is sent as a "Y/N,Y/N,Y/N" triple in most modes; its
        /// caption changes per mode.
        /// </summary>
        protected gtCheckBox QuoteCheckBox;
        /// <summary>
        /// OutsourcedCheckBox and NonOutsourcedCheckBox are kept mutually exclusive by the two
        /// CheckedChanged handlers at the end of the class.
        /// </summary>
        protected gtCheckBox OutsourcedCheckBox;
        protected gtCheckBox NonOutsourcedCheckBox;

        #endregion

        #region 属性&变量

        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; nothing else in this class reads it.
        /// </summary>
        CableQuoteAdjustmentEntity entity = new CableQuoteAdjustmentEntity();

        #endregion

        #region 页面事件

        /// <summary>
        /// Identity, size, master and entity are all assigned before InitPage runs, so they are
        /// already in place for it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";

            this.CurMaster = this.Master;
            this.CurEntity = (EntityManager)entity;

            PageHeight = 180;
            PageWidth = 420;

            // Every toolbar button on the master card is switched off, because this dialog does
            // its work only through its own OK and cancel handlers.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            this.InitPage();

            // Layout and defaults are applied on the first request only, so a postback keeps the
            // user's input and choices instead of resetting them.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// Override of a base hook that runs on each state refresh. It enables the two product-type
        /// flags only in single-factor mode (YZID present) or in JGBBJTZ mode, and swaps the
        /// numeric box and the formula box according to JMBGS.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            if (PageParam.ContainsKey("YZID") || PageParam.GetRTrimString("TZBZ").Trim().Equals("JGBBJTZ"))
            {
                OutsourcedCheckBox.Enabled = true;
                NonOutsourcedCheckBox.Enabled = true;
            }
            else
            {
                OutsourcedCheckBox.Enabled = false;
                NonOutsourcedCheckBox.Enabled = false;
            }

            // Without this, the choice between txtYZZ and FormulaTextBox made in InitControl would
            // depend only on the first request.
            if (PageParam.GetRTrimString("JMBGS").Equals("Y"))
            {
                txtYZZ.Visible = false;
                FormulaTextBox.Visible = true;
            }
            else
            {
                txtYZZ.Visible = true;
                FormulaTextBox.Visible = false;
            }
        }

        /// <summary>
        /// Fills the two combo boxes only for the BJJCLLX and LJJCLLX modes; in all other modes
        /// they stay empty and hidden.
        /// </summary>
        protected override void SetComboxItems()
        {
            if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJJCLLX") || PageParam.GetRTrimString("TZBZ").Trim().Equals("LJJCLLX"))
            {
                string sBJFLID = PageParam.GetRTrimString("BJFLID");
                // Factors for the BJFLID category come back in the helper's order, and only those
                // whose XLXSTZYZ_BCYTJ is "Y" become items, keyed by XLXSTZYZ_YZID.
                List<AdjustFactorInfo> lstYZXX = XLBJDUtils.GetBJFLYZOrderByXSXH(sBJFLID);

                AdjustItemComboBox.ClearItems();
                foreach (AdjustFactorInfo yzzz in lstYZXX)
                {
                    if (yzzz.XLXSTZYZ_BCYTJ == "Y")
                        AdjustItemComboBox.Items.Add(new ListItem(yzzz.XLXSTZYZ_YZMC.Trim(), yzzz.XLXSTZYZ_YZID.Trim()));
                }
                // One fixed item is appended after the factors: "BJ" for BJJCLLX, "LJ" for
                // LJJCLLX. So the list is never empty in these modes.
                if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJJCLLX"))
                {
                    AdjustItemComboBox.Items.Add(new ListItem("表价价差率", "BJ"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("LJJCLLX"))
                {
                    AdjustItemComboBox.Items.Add(new ListItem("料价价差率", "LJ"));
                }
                // Selects the first entry. With two qualifying factors the list has three items
                // and the first factor is chosen; with none, the fixed BJ/LJ item is chosen.
                AdjustItemComboBox.SelectedIndex = 0;

                // Cost type is either XDZ or GDZ, with XDZ preselected; its value is sent back
                // only in LJJCLLX mode.
                CostTypeComboBox.ClearItems();
                CostTypeComboBox.Items.Add(new ListItem("相对值", "XDZ"));
                CostTypeComboBox.Items.Add(new ListItem("固定值", "GDZ"));
                CostTypeComboBox.SelectedIndex = 0;
            }

            // The base implementation runs after the items above have been filled.
            base.SetComboxItems();
        }

        #endregion

        #region 动作&方法

        /// <summary>
        /// Starts by hiding every optional control and shrinking the second and third rows; each
        /// branch below then shows only what its mode needs.
        /// </summary>
        void InitControl()
        {
            // Caption used for the price column, "表价" when JGBBJBM is missing or empty; it feeds
            // checkbox labels here and error messages in btnOK_Click.
            string sJGBBJBM = string.IsNullOrEmpty(PageParam.GetRTrimString("JGBBJBM")) ? "表价" : PageParam.GetRTrimString("JGBBJBM");

            AdjustItemLabel.Style["display"] = "none";
            AdjustItemComboBox.Style["display"] = "none";
            CostTypeComboBox.Style["display"] = "none";
            OverLimitCheckBox.Style["display"] = "none";
            txtYZZ2.Style["display"] = "none";
            SecondRow.Style["height"] = "15px";
            ThirdRow.Style["height"] = "15px";
            ThirdRow.Style["display"] = "none";

            // Scope list: "N" only when PLSZAll is "N", "Y" always, "C" when FromXHDYSX is passed,
            // and "D" when PLSZAll is "D". For example, PLSZAll "N" without FromXHDYSX gives N and
            // Y, with N selected.
            ScopeComboBox.ClearItems();
            if (PageParam.GetRTrimString("PLSZAll").Equals("N"))
                ScopeComboBox.Items.Add(new ListItem("勾选记录", "N"));
            ScopeComboBox.Items.Add(new ListItem("整单记录", "Y"));
            if (PageParam.ContainsKey("FromXHDYSX"))
                ScopeComboBox.Items.Add(new ListItem("所查记录", "C"));
            if (PageParam.GetRTrimString("PLSZAll").Equals("D"))
                ScopeComboBox.Items.Add(new ListItem("当前记录", "D"));
            ScopeComboBox.SelectedValue = PageParam.GetRTrimString("PLSZAll");

            QuoteCheckBox.Text = "有" + sJGBBJBM;

            // Single-factor mode: the label shows the factor name (YZMC), and the unit, the
            // precision and the default value depend on JJFS.
            if (PageParam.ContainsKey("YZID"))
            {
                ValueLabel.Text = PageParam.GetRTrimString("YZMC") + "：";

                // Formula mode clears the unit and shows the formula box; the default numeric
                // value is not loaded into it.
                if (PageParam.GetRTrimString("JMBGS").Equals("Y"))
                {
                    UnitLabel.Text = "";
                    txtYZZ.Visible = false;
                    FormulaTextBox.Visible = true;
                }
                else
                {
                    string sJJFS = PageParam.GetRTrimString("JJFS");
                    // These JJFS codes display a percent unit. JJ looks up the factor's adjustment
                    // type, and MX and DX use four decimals. Any other code leaves UnitLabel
                    // unchanged.
                    if (sJJFS.Equals("JD") || sJJFS.Equals("KD") || sJJFS.Equals("SX") || sJJFS.Equals("DD")
                        || sJJFS.Equals("MD") || sJJFS.Equals("MP"))
                    {
                        UnitLabel.Text = "%";
                    }
                    else if (sJJFS.Equals("JJ"))
                    {
                        if (XLBJDUtils.GetYZXXByYZID(PageParam.GetRTrimString("YZID")).XLXSTZYZ_TJLX == "1") //调价类型1表示金额调价，0表示比例调价
                            UnitLabel.Text = "元";
                        else
                            UnitLabel.Text = "";
                    }
                    else if (sJJFS.Equals("MX") || sJJFS.Equals("DX"))
                    {
                        UnitLabel.Text = "";
                        txtYZZ.DecimalPlaces = 4;
                    }
                    // Loads the starting value from DefYZZ, with 0.00 passed as the fallback to
                    // the conversion.
                    txtYZZ.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("DefYZZ"), 0.00);
                }

                // Commas are wrapped around the list so that each test matches a whole item. "1,3"
                // becomes ",1,3,", which checks the quote and non-outsourced flags, and "11" does
                // not match ",1,".
                string sMRTJFW = "," + PageParam.GetRTrimString("MRTJFW") + ",";
                if (sMRTJFW.Contains(",1,"))
                    QuoteCheckBox.Checked = true;
                if (sMRTJFW.Contains(",2,"))
                    OutsourcedCheckBox.Checked = true;
                if (sMRTJFW.Contains(",3,"))
                    NonOutsourcedCheckBox.Checked = true;
            }
            else
            {
                // The three flags stay hidden unless a batch mode below shows them again.
                QuoteCheckBox.Style["display"] = "none";
                OutsourcedCheckBox.Style["display"] = "none";
                NonOutsourcedCheckBox.Style["display"] = "none";

                if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJSL"))
                {
                    // A negative value of option BJU030 switches the box to quantity input;
                    // otherwise the value is used directly as the number of decimal places.
                    int iWSBJBJSLXSWS = CMISproConvert.StrToInt(GetOption("BJU030"));
                    if (iWSBJBJSLXSWS < 0)
                    {
                        txtYZZ.IsQuantity = true;
                    }
                    else
                    {
                        txtYZZ.DecimalPlaces = iWSBJBJSLXSWS;
                    }
                    ValueLabel.Text = "报价数量：";
                    UnitLabel.Text = "";
                    QuoteCheckBox.Style["display"] = "block";
                    OutsourcedCheckBox.Style["display"] = "block";
                    NonOutsourcedCheckBox.Style["display"] = "block";
                    // BJSL starts with the quote flag ticked; the two product-type flags are shown
                    // but left unchecked.
                    QuoteCheckBox.Checked = true;
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("JGBBJTZ"))
                {
                    ValueLabel.Text = "表价(相对值)：";
                    UnitLabel.Text = "";
                    QuoteCheckBox.Style["display"] = "block";
                    OutsourcedCheckBox.Style["display"] = "block";
                    NonOutsourcedCheckBox.Style["display"] = "block";

                    // Decimal places come from JGBBJXSWS, with 2 as the fallback.
                    string sJGBBJXSWS = PageParam.GetRTrimString("JGBBJXSWS");
                    txtYZZ.DecimalPlaces = CMISproConvert.StrToInt(sJGBBJXSWS, 2);
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("SCBJ"))
                {
                    // SCBJ shows no value input at all. btnOK_Click still sends txtYZZ.Value,
                    // which is whatever that hidden box holds.
                    ValueLabel.Visible = false;
                    UnitLabel.Visible = false;
                    QuoteCheckBox.Style["display"] = "block";
                    OutsourcedCheckBox.Style["display"] = "block";
                    NonOutsourcedCheckBox.Style["display"] = "block";

                    OutsourcedCheckBox.Enabled = true;
                    NonOutsourcedCheckBox.Enabled = true;

                    txtYZZ.Visible = false;
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJSF"))
                {
                    // The label shows the markup formula chosen by the summary mode. For an input
                    // of 10 and an old price of 100, "UM" reads 100*(1+10%) = 110; any other mode
                    // reads 100/(1-10%) ≈ 111.11.
                    string sTJFS = XLBJDUtils.GetQuoteSummaryMode();
                    if (sTJFS.Equals("UM"))
                        ValueLabel.Text = "新报价=原报价*(1+";
                    else
                        ValueLabel.Text = "新报价=原报价/(1-";

                    UnitLabel.Text = "%)";
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJXF"))
                {
                    // The markdown formula follows the detail mode. With 10 and 100, "DD" reads
                    // 100/(1+10%) ≈ 90.91; anything else reads 100*(1-10%) = 90.
                    string sTJFS = XLBJDUtils.GetQuoteDetailMode();
                    if (sTJFS.Equals("DD"))
                        ValueLabel.Text = "新报价=原报价/(1+";
                    else
                        ValueLabel.Text = "新报价=原报价*(1-";

                    UnitLabel.Text = "%)";
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJJCLLX"))
                {
                    // BJJCLLX shows the adjust-item row, and the quote checkbox is relabelled and
                    // reused as a single Y/N flag.
                    SecondRow.Style["height"] = "5px";
                    AdjustItemLabel.Style["display"] = "block";
                    AdjustItemComboBox.Style["display"] = "block";
                    ValueLabel.Text = "调整比率：";
                    UnitLabel.Text = "%";
                    QuoteCheckBox.Style["display"] = "block";
                    QuoteCheckBox.Checked = true;
                    QuoteCheckBox.Text = "仅调整外购产品";
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("LJJCLLX"))
                {
                    // LJJCLLX also shows the third row, which holds the cost-type combo, plus the
                    // quote and non-outsourced flags.
                    ThirdRow.Style["height"] = "10px";
                    ThirdRow.Style["display"] = "block";
                    SecondRow.Style["height"] = "10px";
                    AdjustItemLabel.Style["display"] = "block";
                    AdjustItemComboBox.Style["display"] = "block";
                    ValueLabel.Text = "调整比率：";
                    UnitLabel.Text = "%";
                    CostTypeComboBox.Style["display"] = "block";
                    QuoteCheckBox.Style["display"] = "block";
                    NonOutsourcedCheckBox.Style["display"] = "block";

                    TDatabase flDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder flSQL = new SqlBuilder(flDatabase);
                    // The row exists only if the category's LJJCLPLTJFW list holds item 1, found
                    // with the same comma-wrapping match used for MRTJFW; that decides the quote
                    // flag's default.
                    flSQL.Add("select 1 from XLXSBJFL where XLXSBJFL_BJFLID = :pBJFLID and ',' || RTRIM(XLXSBJFL_LJJCLPLTJFW) || ',' like '%,1,%'");
                    flSQL.ParamByName("pBJFLID").Value = PageParam.GetRTrimString("BJFLID");
                    if (flDatabase.OpenDataSet(flSQL).Tables[0].Rows.Count > 0)
                    {
                        QuoteCheckBox.Checked = true;
                    }
                    else
                    {
                        QuoteCheckBox.Checked = false;
                    }
                    NonOutsourcedCheckBox.Checked = true;
                    // Here the quote checkbox is captioned with "无" rather than "有".
                    QuoteCheckBox.Text = "无" + sJGBBJBM;
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJXJ"))
                {
                    // BJXJ takes two numbers for the label's formula "限价*(1-x%)+y". With a limit
                    // of 100, x = 5 and y = 2, that reads 97.
                    OverLimitCheckBox.Style["display"] = "block";
                    txtYZZ2.Style["display"] = "block";
                    ValueLabel.Text = "新报价=限价*（1-";
                    UnitLabel.Text = "%）+";
                    txtYZZ.Style["Width"] = "60px";
                    txtYZZ2.Style["Width"] = "60px";
                    OverLimitCheckBox.Checked = true;
                }
            }
        }

        /// <summary>
        /// Three exclusive paths: any TZBZ runs a batch mode and returns; otherwise JMBGS "Y"
        /// evaluates a formula; otherwise the plain number is checked against the limits. Every
        /// path that passes its checks ends with CloseSelf and Execute on a DialogOperationScript.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            // An empty scope stops everything before any value is written to the opener.
            if (ScopeComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价范围--不允许为空！");
                return;
            }

            DialogOperationScript cScript;

            if (PageParam.ContainsKey("TZBZ"))
            {
                cScript = new DialogOperationScript(this);
                // In every batch mode the scope is written to the opener first, into the control
                // named by txtPLSZAllCID.
                cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), ScopeComboBox.SelectedValue.Trim());

                if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJSL"))
                {
                    // Zero or a negative quantity is rejected; the dialog stays open.
                    if (txtYZZ.Value <= 0)
                    {
                        ShowMessage("报价数量必须大于0！");
                        return;
                    }

                    // Sent as "value|quote,outsourced,non-outsourced", for example "12|Y,N,Y". The
                    // opener's btnRefreshBJSL button is then clicked to apply it.
                    cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtBJSLCID"),
                        txtYZZ.Value.ToString() + "|" + (QuoteCheckBox.Checked ? "Y" : "N") + "," + (OutsourcedCheckBox.Checked ? "Y" : "N") + "," + (NonOutsourcedCheckBox.Checked ? "Y" : "N"));
                    cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJSL"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("JGBBJTZ"))
                {
                    string sJGBBJBM = string.IsNullOrEmpty(PageParam.GetRTrimString("JGBBJBM")) ? "表价" : PageParam.GetRTrimString("JGBBJBM");
                    string sTZJGBBJ = PageParam.GetRTrimString("TZJGBBJ");
                    string sBJDID = PageParam.GetRTrimString("BJDID");
                    string sBJDXHList = PageParam.GetRTrimString("sBJDXHList");


                    // TZBZ "3" blocks the change when a selected detail row of quote BJDID matches
                    // an XLXSCLQD row on all four keys. Scope "Y" checks the whole quote; any
                    // other scope checks only the rows in sBJDXHList, or the whole quote when that
                    // list is empty.
                    if (sTZJGBBJ.Equals("3")) //对已成套的不允许调整
                    {
                        TDatabase froDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                        SqlBuilder froSQL = new SqlBuilder(froDatabase);
                        if (ScopeComboBox.SelectedValue.Equals("Y"))
                        {
                            froSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ");
                            froSQL.Add(" WHERE ISNULL(XLXSCLQD_XLXHID,' ') <> ' ' AND XLXSBJDMX_BJDID=:pBJDID ");
                            froSQL.ParamByName("pBJDID").Value = sBJDID;
                        }
                        else
                        {
                            froSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ");
                            froSQL.Add(" WHERE ISNULL(XLXSCLQD_XLXHID,' ') <> ' ' AND XLXSBJDMX_BJDID=:pBJDID ");
                            if (!sBJDXHList.Equals(""))
                                froSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                            froSQL.ParamByName("pBJDID").Value = sBJDID;
                        }
                        // Matching row numbers are joined with commas, for example rows 3 and 7
                        // give "3,7". Any match aborts with a message naming them.
                        DataSet ds = froDatabase.OpenDataSet(froSQL);
                        string sXHList = "";
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sXHList += ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                        }
                        sXHList = sXHList.TrimEnd(new char[] { ',' });
                        if (!sXHList.Equals(""))
                        {
                            ShowMessage(string.Format("序号为{0}的明细记录不允许调整{1}!", sXHList, sJGBBJBM));
                            return;
                        }
                    }
                    else if (sTZJGBBJ.Equals("4")) //对已有表价的不允许调整
                    {
                        TDatabase froDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                        SqlBuilder froSQL = new SqlBuilder(froDatabase);
                        if (ScopeComboBox.SelectedValue.Equals("Y"))
                        {
                            froSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX  ");
                            froSQL.Add(" WHERE ISNULL(XLXSBJDMX_JGBBJ,0) <> 0 AND XLXSBJDMX_BJDID=:pBJDID ");
                            froSQL.ParamByName("pBJDID").Value = sBJDID;
                        }
                        else
                        {
                            froSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX  ");
                            froSQL.Add(" WHERE ISNULL(XLXSBJDMX_JGBBJ,0) <> 0 AND XLXSBJDMX_BJDID=:pBJDID ");

                            if (!sBJDXHList.Equals(""))
                                froSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                            froSQL.ParamByName("pBJDID").Value = sBJDID;
                        }
                        DataSet ds = froDatabase.OpenDataSet(froSQL);
                        string sXHList = "";
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sXHList += ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                        }
                        sXHList = sXHList.TrimEnd(new char[] { ',' });
                        if (!sXHList.Equals(""))
                        {
                            ShowMessage(string.Format("序号为{0}的明细记录不允许调整{1}!", sXHList, sJGBBJBM));
                            return;
                        }
                    }

                    // Same "value|Y/N,Y/N,Y/N" format as BJSL, written to the txtJGBBJTZCID
                    // control.
                    cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtJGBBJTZCID"),
                        txtYZZ.Value.ToString() + "|" + (QuoteCheckBox.Checked ? "Y" : "N") + "," + (OutsourcedCheckBox.Checked ? "Y" : "N") + "," + (NonOutsourcedCheckBox.Checked ? "Y" : "N"));
                    cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshJGBBJTZ"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("SCBJ"))
                {
                    // SCBJ runs the same "3" and "4" row checks as JGBBJTZ. It writes to the same
                    // txtJGBBJTZCID control but clicks btnRefreshJGBBJSC, and its value comes from
                    // the hidden numeric box.
                    string sJGBBJBM = string.IsNullOrEmpty(PageParam.GetRTrimString("JGBBJBM")) ? "表价" : PageParam.GetRTrimString("JGBBJBM");
                    string sTZJGBBJ = PageParam.GetRTrimString("TZJGBBJ");
                    string sBJDID = PageParam.GetRTrimString("BJDID");
                    string sBJDXHList = PageParam.GetRTrimString("sBJDXHList");

                    if (sTZJGBBJ.Equals("3")) //对已成套的不允许调整
                    {
                        TDatabase froDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                        SqlBuilder froSQL = new SqlBuilder(froDatabase);
                        if (ScopeComboBox.SelectedValue.Equals("Y"))
                        {
                            froSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ");
                            froSQL.Add(" WHERE ISNULL(XLXSCLQD_XLXHID,' ') <> ' ' AND XLXSBJDMX_BJDID=:pBJDID ");
                            froSQL.ParamByName("pBJDID").Value = sBJDID;
                        }
                        else
                        {
                            froSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ");
                            froSQL.Add(" WHERE ISNULL(XLXSCLQD_XLXHID,' ') <> ' ' AND XLXSBJDMX_BJDID=:pBJDID ");
                            if (!sBJDXHList.Equals(""))
                                froSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                            froSQL.ParamByName("pBJDID").Value = sBJDID;
                        }
                        DataSet ds = froDatabase.OpenDataSet(froSQL);
                        string sXHList = "";
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sXHList += ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                        }
                        sXHList = sXHList.TrimEnd(new char[] { ',' });
                        if (!sXHList.Equals(""))
                        {
                            ShowMessage(string.Format("序号为{0}的明细记录不允许调整{1}!", sXHList, sJGBBJBM));
                            return;
                        }
                    }
                    else if (sTZJGBBJ.Equals("4")) //对已有表价的不允许调整
                    {
                        TDatabase froDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                        SqlBuilder froSQL = new SqlBuilder(froDatabase);
                        if (ScopeComboBox.SelectedValue.Equals("Y"))
                        {
                            froSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX  ");
                            froSQL.Add(" WHERE ISNULL(XLXSBJDMX_JGBBJ,0) <> 0 AND XLXSBJDMX_BJDID=:pBJDID ");
                            froSQL.ParamByName("pBJDID").Value = sBJDID;
                        }
                        else
                        {
                            froSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX  ");
                            froSQL.Add(" WHERE ISNULL(XLXSBJDMX_JGBBJ,0) <> 0 AND XLXSBJDMX_BJDID=:pBJDID ");

                            if (!sBJDXHList.Equals(""))
                                froSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                            froSQL.ParamByName("pBJDID").Value = sBJDID;
                        }
                        DataSet ds = froDatabase.OpenDataSet(froSQL);
                        string sXHList = "";
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sXHList += ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                        }
                        sXHList = sXHList.TrimEnd(new char[] { ',' });
                        if (!sXHList.Equals(""))
                        {
                            ShowMessage(string.Format("序号为{0}的明细记录不允许调整{1}!", sXHList, sJGBBJBM));
                            return;
                        }
                    }

                    cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtJGBBJTZCID"),
                        txtYZZ.Value.ToString() + "|" + (QuoteCheckBox.Checked ? "Y" : "N") + "," + (OutsourcedCheckBox.Checked ? "Y" : "N") + "," + (NonOutsourcedCheckBox.Checked ? "Y" : "N"));
                    cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshJGBBJSC"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJSF"))
                {
                    // The range is open: 0 and 100 are both rejected, so 0.5 and 99.9 pass. The
                    // same holds for the markdown branch below.
                    if (txtYZZ.Value <= 0 || txtYZZ.Value >= 100)
                    {
                        ShowMessage("上浮系数只允许在0 - 100之间！");
                        return;
                    }
                    cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtBJSFCID"), txtYZZ.Value.ToString());
                    cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJSF"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJXF"))
                {
                    if (txtYZZ.Value <= 0 || txtYZZ.Value >= 100)
                    {
                        ShowMessage("下浮系数只允许在0 - 100之间！");
                        return;
                    }
                    cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtBJXFCID"), txtYZZ.Value.ToString());
                    cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJXF"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJJCLLX"))
                {
                    // Sends "itemID|value|Y/N", for example "BJ|5|Y"; the scope travels only in
                    // the control written earlier.
                    cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtTZZCID"),
                        AdjustItemComboBox.SelectedValue.Trim() + "|" + 
                        txtYZZ.Value.ToString() + "|" + 
                        (QuoteCheckBox.Checked ? "Y" : "N"));
                    cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJJCL"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("LJJCLLX"))
                {
                    // Here the scope is repeated inside the string, for example "Y|LJ|5|XDZ|Y,Y",
                    // with the last part holding the quote and non-outsourced flags.
                    cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtTZZCID"),
                        ScopeComboBox.SelectedValue.Trim() + "|" +
                        AdjustItemComboBox.SelectedValue.Trim() + "|" +
                        txtYZZ.Value.ToString() + "|" +
                        CostTypeComboBox.SelectedValue.Trim() + "|" +
                        (QuoteCheckBox.Checked ? "Y" : "N") + "," + (NonOutsourcedCheckBox.Checked ? "Y" : "N"));
                    cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshLJJCL"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJXJ"))
                {
                    // Sends "scope|percent|amount|over-limit flag", for example "Y|5|2|Y".
                    cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtTZZCID"),
                        ScopeComboBox.SelectedValue.Trim() + "|" +
                        txtYZZ.Value.ToString() + "|" +
                        txtYZZ2.Value.ToString() + "|" +
                        (OverLimitCheckBox.Checked ? "Y" : "N"));
                    cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJXJ"));
                }

                // If TZBZ matches none of the modes above, only the scope is written and the
                // dialog closes without clicking any opener button.
                cScript.CloseSelf();
                cScript.Execute();

                // Keeps batch modes from falling through into the single-factor paths below.
                return;
            }

            // The formula is evaluated and rounded to six places, then converted by JJFS: JD gives
            // (v-1)*100, so 1.05 becomes 5; MD gives (1-v)*100, so 0.95 becomes 5; MX rounds to
            // four places. Any evaluation error shows the factor name and stops.
            if (PageParam.GetRTrimString("JMBGS").Equals("Y")) //使用简码公式时的处理
            {
                string JJFS = PageParam.GetRTrimString("JJFS");
                double dbYZZ = 0;
                gtExpression oExp = new gtExpression();
                // An empty formula is not evaluated; the value stays 0 and is still checked
                // against the limits and sent.
                if (!FormulaTextBox.Text.Trim().Equals(""))
                {
                    try
                    {
                        dbYZZ = NumberUtils.RoundX(oExp.Evaluate(FormulaTextBox.Text.Trim()), 6);
                        if (JJFS == "JD")
                            dbYZZ = NumberUtils.RoundX((dbYZZ - 1) * 100, 2);
                        if (JJFS == "MD")
                            dbYZZ = NumberUtils.RoundX((1 - dbYZZ) * 100, 2);
                        if (JJFS == "MX")
                            dbYZZ = NumberUtils.RoundX(dbYZZ, 4);
                    }
                    catch
                    {
                        string sYZName = PageParam.GetRTrimString("YZMC");
                        this.ShowMessage(String.Format(sYZName + "设置有误，请修正！"));
                        return;
                    }
                }

                // Each limit is checked only when its parameter is non-empty, so a missing MinYZZ
                // or MaxYZZ means no bound on that side. With MinYZZ "-10", a result of -12 is
                // rejected.
                if (!PageParam.GetRTrimString("MinYZZ").Equals(""))
                {
                    if (dbYZZ < CMISproConvert.StrToFloat(PageParam.GetRTrimString("MinYZZ"), 0.00))
                    {
                        this.ShowMessage(String.Format("公式计算结果为{0}，不允许低于设置的调价最小值{1}！", dbYZZ.ToString(), PageParam.GetRTrimString("MinYZZ")));
                        return;
                    }
                }
                if (!PageParam.GetRTrimString("MaxYZZ").Equals(""))
                {
                    if (dbYZZ > CMISproConvert.StrToFloat(PageParam.GetRTrimString("MaxYZZ"), 0.00))
                    {
                        this.ShowMessage(String.Format("公式计算结果为{0}，不允许高于设置的调价最大值{1}！", dbYZZ.ToString(), PageParam.GetRTrimString("MaxYZZ")));
                        return;
                    }
                }

                string sYZID = PageParam.GetRTrimString("YZID");
                // Format "YZID|value|Y/N,Y/N,Y/N", for example "F01|5|Y,N,N"; the flags are read
                // even when they are hidden or disabled.
                string sYZList = sYZID + "|" + dbYZZ.ToString() + "|" + (QuoteCheckBox.Checked ? "Y" : "N") + "," + (OutsourcedCheckBox.Checked ? "Y" : "N") + "," + (NonOutsourcedCheckBox.Checked ? "Y" : "N");

                cScript = new DialogOperationScript(this);
                cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), ScopeComboBox.SelectedValue.Trim());
                cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), sYZList);
                // The formula text is passed back as well as the computed value, through
                // txtPLSZJMBGSCID.
                cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZJMBGSCID"), FormulaTextBox.Text.Trim());
                cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                cScript.CloseSelf();
                cScript.Execute();
                return;
            }

            // Plain numeric path: the same optional bounds are applied directly to txtYZZ.Value,
            // and the string has the same format as the formula path.
            if (!PageParam.GetRTrimString("MinYZZ").Equals(""))
            {
                if (txtYZZ.Value < CMISproConvert.StrToFloat(PageParam.GetRTrimString("MinYZZ"), 0.00))
                {
                    this.ShowMessage(String.Format("不允许低于设置的调价最小值{0}！", PageParam.GetRTrimString("MinYZZ")));
                    return;
                }
            }
            if (!PageParam.GetRTrimString("MaxYZZ").Equals(""))
            {
                if (txtYZZ.Value > CMISproConvert.StrToFloat(PageParam.GetRTrimString("MaxYZZ"), 0.00))
                {
                    this.ShowMessage(String.Format("不允许高于设置的调价最大值{0}！", PageParam.GetRTrimString("MaxYZZ")));
                    return;
                }
            }
            string sYZID2 = PageParam.GetRTrimString("YZID");
            string sYZList2 = sYZID2 + "|" + txtYZZ.Value.ToString() + "|" + (QuoteCheckBox.Checked ? "Y" : "N") + "," + (OutsourcedCheckBox.Checked ? "Y" : "N") + "," + (NonOutsourcedCheckBox.Checked ? "Y" : "N");

            cScript = new DialogOperationScript(this);
            cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), ScopeComboBox.SelectedValue.Trim());
            cScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), sYZList2);
            cScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            cScript.CloseSelf();
            cScript.Execute();
        }

        /// <summary>
        /// Closes the dialog without writing anything to the opener.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        #endregion

        #region  自定义方法

        /// <summary>
        /// Typed access to the master page, used in Page_Load to switch off the toolbar buttons;
        /// the cast throws if the master is a different type.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }

        #endregion

        /// <summary>
        /// Ticking the outsourced flag clears the non-outsourced one. Unticking changes nothing, so
        /// both may end up unchecked, but never both checked through these handlers.
        /// </summary>
        protected void chkWG_OnCheckedChanged(object sender, EventArgs e)
        {
            if (OutsourcedCheckBox.Checked)
                NonOutsourcedCheckBox.Checked = false;
        }

        /// <summary>
        /// Mirror of the handler above, for the non-outsourced flag.
        /// </summary>
        protected void chkFWG_OnCheckedChanged(object sender, EventArgs e)
        {
            if (NonOutsourcedCheckBox.Checked)
                OutsourcedCheckBox.Checked = false;
        }
    }
}
