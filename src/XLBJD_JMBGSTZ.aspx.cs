/*
 * Collects one batch price-adjustment setting for the lines of a cable sales quote and hands it
 * back to the page that opened this dialog. The "TZBZ" page parameter picks a mode. InitControl
 * runs on the first request only and shows, hides and labels controls for that mode.
 * SetComboxItems fills the pick lists for BJJCLLX and LJJCLLX, and SetControlState sets which
 * checkboxes are enabled and whether a number or a formula is typed. On OK, btnOK_Click validates
 * the input and packs it into a "|" and "," delimited string. It then queues that string into
 * owner controls whose IDs arrive as page parameters, clicks an owner refresh button, closes the
 * dialog and runs the script. With no TZBZ, the dialog sets the single adjustment item named by
 * "YZID".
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
using BraraRia.N_MODEL.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Public;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Data.DataAccess;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.Public;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// PageParam, ShowMessage, GetOption, CloseWindow and the overridden hooks are inherited
    /// members used unqualified here. The protected fields are bound to server controls declared in
    /// the page markup.
    /// </summary>
    public class PriceAdjustDialog : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected Table PriceTable;
        protected gtToolButton OkButton;
        protected gtToolButton CancelButton;
        protected gtLabel RangeLabel;
        protected gtComboBox RangeComboBox;
        protected HtmlTableRow ExtraRow;
        protected gtLabel AdjustItemLabel;
        protected gtComboBox AdjustItemComboBox;
        protected HtmlTableRow SecondRow;
        protected gtLabel ValueLabel;
        /// <summary>
        /// Main numeric input. Its meaning and decimal places change per mode: quantity,
        /// percentage, factor or relative price.
        /// </summary>
        protected gtNumTextBox txtYZZ;
        /// <summary>
        /// Replaces txtYZZ when JMBGS is "Y". Its text is evaluated as an expression in
        /// btnOK_Click.
        /// </summary>
        protected gtTextBox FormulaTextBox;
        protected gtLabel UnitLabel;
        protected gtComboBox CostTypeComboBox;
        /// <summary>
        /// Second number, shown only in BJXJ mode, where it is the amount added after the "%）+"
        /// label.
        /// </summary>
        protected gtNumTextBox txtYZZ2;
        /// <summary>
        /// Shown and pre-checked only in BJXJ mode; its state is the last field of that mode's
        /// payload.
        /// </summary>
        protected gtCheckBox TotalLimitCheckBox;
        /// <summary>
        /// This checkbox and the next two are sent as a "Y"/"N" triple such as "Y,N,N". In the
        /// BJJCLLX and LJJCLLX modes this one is relabelled and means something different.
        /// </summary>
        protected gtCheckBox QuotedPriceCheckBox;
        protected gtCheckBox OutsourcedCheckBox;
        protected gtCheckBox NonOutsourcedCheckBox;

        /// <summary>
        /// Sets the page's module identity and dialog size, then turns off every master toolbar
        /// button so that only the dialog's own OK and Cancel act.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            // entity is created by its field initializer before Page_Load runs, so CurEntity
            // receives an existing object.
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

            // InitPage runs on every request, while InitControl below runs only on the first one.
            InitPage();

            // On postback the user's edits return through the posted form. Running InitControl
            // again would overwrite them, for example resetting txtYZZ to DefYZZ or the checkboxes
            // to their defaults.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// 设置控件状态
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();


            // The outsourced and non-outsourced boxes can be changed only when a single item is
            // being set or in JGBBJTZ mode. In the BJSL and LJJCLLX modes InitControl displays
            // them, but they stay disabled here.
            if (this.PageParam.ContainsKey("YZID") || this.PageParam.GetRTrimString("TZBZ").Trim().Equals("JGBBJTZ"))
            {
                this.OutsourcedCheckBox.Enabled = true;
                this.NonOutsourcedCheckBox.Enabled = true;
            }
            else
            {
                this.OutsourcedCheckBox.Enabled = false;
                this.NonOutsourcedCheckBox.Enabled = false;
            }

            // This repeats the number-or-formula swap that InitControl makes for the YZID case, so
            // the chosen input stays consistent whenever this hook runs.
            if (this.PageParam.GetRTrimString("JMBGS").Equals("Y"))
            {
                this.txtYZZ.Visible = false;
                this.FormulaTextBox.Visible = true;
            }
            else
            {
                this.txtYZZ.Visible = true;
                this.FormulaTextBox.Visible = false;
            }
        }

        /// <summary>
        /// Only the BJJCLLX and LJJCLLX modes fill lists here. Every other mode leaves
        /// AdjustItemComboBox and CostTypeComboBox as they are.
        /// </summary>
        protected override void SetComboxItems()
        {
            if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJJCLLX") ||
                PageParam.GetRTrimString("TZBZ").Trim().Equals("LJJCLLX"))
            {
                string sBJFLID = PageParam.GetRTrimString("BJFLID");

                // Loads the adjustment items of the quote category given by BJFLID and keeps them
                // in the order the utility returns.
                var aTZYZXX = XLBJDUtils.GetBJFLYZOrderByXSXH(sBJFLID);

                AdjustItemComboBox.ClearItems();
                foreach (var item in aTZYZXX)
                {
                    // Only items whose BCYTJ flag is exactly "Y" are offered. Their name and ID
                    // are trimmed to form the item text and value.
                    if (item.XLXSTZYZ_BCYTJ == "Y")
                        AdjustItemComboBox.Items.Add(new ListItem(item.XLXSTZYZ_YZMC.Trim(), item.XLXSTZYZ_YZID.Trim()));
                }

                // A mode-specific entry, "BJ" or "LJ", is appended last, so the list is never
                // empty in these two modes. If no item passes the filter, the list holds only that
                // entry and index 0 selects it.
                if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJJCLLX"))
                {
                    AdjustItemComboBox.Items.Add(new ListItem("表价价差率", "BJ"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("LJJCLLX"))
                {
                    AdjustItemComboBox.Items.Add(new ListItem("料价价差率", "LJ"));
                }

                AdjustItemComboBox.SelectedIndex = 0;

                // The XDZ or GDZ value chosen here becomes the fourth field of the LJJCLLX
                // payload.
                CostTypeComboBox.ClearItems();
                CostTypeComboBox.Items.Add(new ListItem("相对值", "XDZ"));
                CostTypeComboBox.Items.Add(new ListItem("固定值", "GDZ"));
                CostTypeComboBox.SelectedIndex = 0;
            }

            base.SetComboxItems();
        }

        //初始化控件
        private void InitControl()
        {
            // Display name for the price used in checkbox text and error messages; it falls back
            // to "表价" when JGBBJBM is empty.
            string sBJDBM = string.IsNullOrEmpty(PageParam.GetRTrimString("JGBBJBM"))
                ? "表价"
                : PageParam.GetRTrimString("JGBBJBM");

            // Starts with the mode-specific controls hidden. Each TZBZ branch below re-shows only
            // the controls it uses.
            this.AdjustItemLabel.Style["display"] = "none";
            this.AdjustItemComboBox.Style["display"] = "none";
            this.CostTypeComboBox.Style["display"] = "none";
            this.TotalLimitCheckBox.Style["display"] = "none";
            this.txtYZZ2.Style["display"] = "none";

            this.SecondRow.Style["height"] = "15px";
            this.ExtraRow.Style["height"] = "15px";

            this.ExtraRow.Style["display"] = "none";

            // "Y" (whole quote) is always offered. "N" and "D" are added only when PLSZAll equals
            // them, and "C" only when the FromXHDYSX key exists. For example, PLSZAll "N" gives
            // the items N and Y with N preselected.
            this.RangeComboBox.ClearItems();
            if (this.PageParam.GetRTrimString("PLSZAll").Equals("N")) this.RangeComboBox.Items.Add(new ListItem("勾选记录", "N"));
            this.RangeComboBox.Items.Add(new ListItem("整单记录", "Y"));
            if (this.PageParam.ContainsKey("FromXHDYSX")) this.RangeComboBox.Items.Add(new ListItem("所查记录", "C"));
            if (this.PageParam.GetRTrimString("PLSZAll").Equals("D")) this.RangeComboBox.Items.Add(new ListItem("当前记录", "D"));
            RangeComboBox.SelectedValue = this.PageParam.GetRTrimString("PLSZAll");

            QuotedPriceCheckBox.Text = "有" + sBJDBM;

            // Single-item mode. The label shows the item name passed in YZMC.
            if (this.PageParam.ContainsKey("YZID"))
            {
                this.ValueLabel.Text = PageParam.GetRTrimString("YZMC") + "：";

                if (this.PageParam.GetRTrimString("JMBGS").Equals("Y"))
                {
                    this.UnitLabel.Text = "";
                    this.txtYZZ.Visible = false;
                    this.FormulaTextBox.Visible = true;
                }
                else
                {
                    // JJFS picks the unit: JD, KD, SX, DD and MD take "%"; JJ takes "元" only when
                    // the item's TJLX is "1"; MX and DX show no unit and allow 4 decimals. Any
                    // other value leaves the unit text from the markup.
                    string adjModel = PageParam.GetRTrimString("JJFS");
                    if (adjModel.Equals("JD") || adjModel.Equals("KD") || adjModel.Equals("SX") || adjModel.Equals("DD") ||
                        adjModel.Equals("MD"))
                    {
                        this.UnitLabel.Text = "%";
                    }
                    else if (adjModel.Equals("JJ"))
                    {
                        if (XLBJDUtils.GetYZXXByYZID(PageParam.GetRTrimString("YZID")).XLXSTZYZ_TJLX == "1")
                            this.UnitLabel.Text = "元";
                        else
                            this.UnitLabel.Text = "";
                    }
                    else if (adjModel.Equals("MX") || adjModel.Equals("DX"))
                    {
                        this.UnitLabel.Text = "";
                        this.txtYZZ.DecimalPlaces = 4;
                    }

                    this.txtYZZ.Value = PageParam.GetRTrimString("DefYZZ").StrToFloat(0);
                }

                // Wrapping the list in commas makes each test match a whole token. MRTJFW "1,3"
                // becomes ",1,3," and checks the quoted-price and non-outsourced boxes, while "13"
                // becomes ",13," and checks neither.
                string sYZTJFW = "," + PageParam.GetRTrimString("MRTJFW") + ",";
                if (sYZTJFW.Contains(",1,")) QuotedPriceCheckBox.Checked = true;
                if (sYZTJFW.Contains(",2,")) OutsourcedCheckBox.Checked = true;
                if (sYZTJFW.Contains(",3,")) NonOutsourcedCheckBox.Checked = true;
            }
            else
            {
                // Without YZID the three scope boxes start hidden. The BJSL, JGBBJTZ, BJJCLLX and
                // LJJCLLX branches bring back the ones they need.
                this.QuotedPriceCheckBox.Style["display"] = "none";
                this.OutsourcedCheckBox.Style["display"] = "none";
                this.NonOutsourcedCheckBox.Style["display"] = "none";

                if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJSL"))
                {
                    // Option BJU030 sets the quantity's precision. A value of 0 or more becomes
                    // the decimal places, for example "3" gives 3 decimals, and a negative value
                    // switches the box to quantity formatting instead.
                    int iBcs = GetOption("BJU030").StrToInt();
                    if (iBcs >= 0)
                    {
                        txtYZZ.DecimalPlaces = iBcs;
                    }
                    else
                    {
                        txtYZZ.IsQuantity = true;
                    }

                    this.ValueLabel.Text = "报价数量：";
                    this.UnitLabel.Text = "";

                    this.QuotedPriceCheckBox.Style["display"] = "block";           
                    this.OutsourcedCheckBox.Style["display"] = "block";
                    this.NonOutsourcedCheckBox.Style["display"] = "block";

                    this.QuotedPriceCheckBox.Checked = true;
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("JGBBJTZ"))
                {
                    this.ValueLabel.Text = "表价(相对值)：";
                    this.UnitLabel.Text = "";

                    this.QuotedPriceCheckBox.Style["display"] = "block";           
                    this.OutsourcedCheckBox.Style["display"] = "block";
                    this.NonOutsourcedCheckBox.Style["display"] = "block";

                    // Decimal places of the relative price come from JGBBJXSWS, and 2 is passed to
                    // StrToInt.
                    string sBcs = PageParam.GetRTrimString("JGBBJXSWS");
                    this.txtYZZ.DecimalPlaces = sBcs.StrToInt(2);
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJSF"))
                {
                    // The label spells out the formula the typed percentage feeds. Mode UM reads
                    // as 原报价*(1+p%), and any other mode reads as 原报价/(1-p%).
                    string sTJFS = XLBJDUtils.GetQuoteSummaryMode();       //计算方式

                    if (sTJFS.Equals("UM"))
                        this.ValueLabel.Text = "新报价=原报价*(1+";
                    else
                        this.ValueLabel.Text = "新报价=原报价/(1-";

                    this.UnitLabel.Text = "%)";
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJXF"))
                {
                    // Here the test is reversed: mode DD reads as 原报价/(1+p%), and any other mode
                    // reads as 原报价*(1-p%).
                    string sTJFS = XLBJDUtils.GetQuoteDetailMode();      //计算方式

                    if (sTJFS.Equals("DD"))
                        this.ValueLabel.Text = "新报价=原报价/(1+";
                    else
                        this.ValueLabel.Text = "新报价=原报价*(1-";

                    this.UnitLabel.Text = "%)";
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJJCLLX"))
                {
                    // In BJJCLLX the quoted-price box is repurposed as "仅调整外购产品", checked by
                    // default. Its state is the last field of this mode's payload.
                    this.SecondRow.Style["height"] = "5px";

                    this.AdjustItemLabel.Style["display"] = "block";
                    this.AdjustItemComboBox.Style["display"] = "block";

                    this.ValueLabel.Text = "调整比率：";
                    this.UnitLabel.Text = "%";

                    this.QuotedPriceCheckBox.Style["display"] = "block";
                    this.QuotedPriceCheckBox.Checked = true;
                    this.QuotedPriceCheckBox.Text = "仅调整外购产品";
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("LJJCLLX"))
                {
                    // LJJCLLX is the only mode that shows ExtraRow and the cost-type list.
                    this.ExtraRow.Style["height"] = "10px";
                    this.ExtraRow.Style["display"] = "block";
                    this.SecondRow.Style["height"] = "10px";

                    this.AdjustItemLabel.Style["display"] = "block";
                    this.AdjustItemComboBox.Style["display"] = "block";

                    this.ValueLabel.Text = "调整比率：";
                    this.UnitLabel.Text = "%";

                    this.CostTypeComboBox.Style["display"] = "block";

                    this.QuotedPriceCheckBox.Style["display"] = "block";           
                    this.NonOutsourcedCheckBox.Style["display"] = "block";

                    // Checks whether token 1 appears in the category's LJJCLPLTJFW comma list,
                    // using the same comma-wrapping match done in SQL. BJFLID is bound as a
                    // parameter, not spliced into the text.
                    TDatabase aDatabase = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder aTSQL = new SqlBuilder(aDatabase);
                    aTSQL.Add("select 1 from XLXSBJFL where XLXSBJFL_BJFLID = :pBJFLID and ',' || RTRIM(XLXSBJFL_LJJCLPLTJFW) || ',' like '%,1,%'");
                    aTSQL.ParamByName("pBJFLID").Value = PageParam.GetRTrimString("BJFLID");
                    DataSet aDataSet = aDatabase.OpenDataSet(aTSQL);
                    if (aDataSet.Tables[0].Rows.Count > 0)
                    {
                        QuotedPriceCheckBox.Checked = true;
                    }
                    else
                    {
                        QuotedPriceCheckBox.Checked = false;
                    }
                    // The non-outsourced box always starts checked in this mode, and the
                    // quoted-price box is relabelled with "无" in front of the price name.
                    this.NonOutsourcedCheckBox.Checked = true;
                    this.QuotedPriceCheckBox.Text = "无" + sBJDBM;
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJXJ"))
                {

                    // BJXJ shows two value boxes narrowed to 60px, so the label, both numbers and
                    // the units read as 限价*（1-x%）+y.
                    this.TotalLimitCheckBox.Style["display"] = "block";
                    this.txtYZZ2.Style["display"] = "block";
                    this.ValueLabel.Text = "新报价=限价*（1-";
                    this.UnitLabel.Text = "%）+";
                    this.txtYZZ.Style["Width"] = "60px";
                    this.txtYZZ2.Style["Width"] = "60px";

                    this.TotalLimitCheckBox.Checked = true;
                }
            }
        }

        //确定
        protected void btnOK_Click(object sender, EventArgs e)
        {
            // Every path below sends the range value, so an empty selection is rejected before
            // anything is queued.
            if (RangeComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价范围--不允许为空！");
                return;
            }

            // A TZBZ key selects one of the batch modes. Without it, the JMBGS flag chooses
            // between the formula and numeric single-item branches. An early return skips
            // CloseSelf and Execute, so the dialog stays open.
            if (this.PageParam.ContainsKey("TZBZ"))
            {
                DialogOperationScript script = new DialogOperationScript(this);
                script.SetOwnerControlValue(this.PageParam.GetRTrimString("txtPLSZAllCID"), RangeComboBox.SelectedValue.Trim());

                if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJSL"))
                {
                    if (txtYZZ.Value <= 0)
                    {
                        ShowMessage("报价数量必须大于0！");
                        return;
                    }

                    // Payload is value|quoted,outsourced,non-outsourced. For example, 500 with
                    // only the quoted box checked gives "500|Y,N,N".
                    script.SetOwnerControlValue(PageParam.GetRTrimString("txtBJSLCID"),
                        this.txtYZZ.Value + "|" + (this.QuotedPriceCheckBox.Checked ? "Y" : "N") +
                        "," + (this.OutsourcedCheckBox.Checked ? "Y" : "N") + "," + (this.NonOutsourcedCheckBox.Checked ? "Y" : "N"));
                    script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJSL"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("JGBBJTZ"))
                {
                    string sBJDBM = string.IsNullOrEmpty(PageParam.GetRTrimString("JGBBJBM"))
                        ? "表价"
                        : PageParam.GetRTrimString("JGBBJBM");
                    // TZJGBBJ "3" blocks lines that match a XLXSCLQD record on all four keys, and
                    // "4" blocks lines whose JGBBJ is non-zero. Any other value skips the check.
                    string sXLGLFL = PageParam.GetRTrimString("TZJGBBJ");
                    string sBJDID = PageParam.GetRTrimString("BJDID");
                    string sBJDMXXHs = PageParam.GetRTrimString("sBJDXHList");

                    if (sXLGLFL.Equals("3"))
                    {
                        TDatabase aDatabase = TContextDatabases.GetDatabase("DBERP");
                        SqlBuilder aTSQL = new SqlBuilder(aDatabase);

                        // Range "Y" checks every line of the quote. Other ranges narrow the check
                        // to the sequence numbers in sBJDXHList when that list is non-empty.
                        if (RangeComboBox.SelectedValue.Equals("Y"))
                        {
                            aTSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ");
                            aTSQL.Add(" WHERE ISNULL(XLXSCLQD_XLXHID,' ') <> ' ' AND XLXSBJDMX_BJDID=:pBJDID ");
                            aTSQL.ParamByName("pBJDID").Value = sBJDID;
                            DataSet aDataSet = aDatabase.OpenDataSet(aTSQL);
                            string sBJDMXXHs1 = "";
                            for (int i = 0; i < aDataSet.Tables[0].Rows.Count; i++)
                            {
                                // Blocked sequence numbers are joined with commas and the trailing
                                // comma is trimmed. Rows 3 and 7 build "3,7," and then "3,7", and
                                // the message names them.
                                sBJDMXXHs1 = sBJDMXXHs1 + aDataSet.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                            }

                            sBJDMXXHs1 = sBJDMXXHs1.TrimEnd(',');
                            if (!sBJDMXXHs1.Equals(""))
                            {
                                this.ShowMessage(string.Format("序号为{0}的明细记录不允许调整{1}!", sBJDMXXHs1, sBJDBM));
                                return;
                            }
                        }
                        else
                        {
                            aTSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ");
                            aTSQL.Add(" WHERE ISNULL(XLXSCLQD_XLXHID,' ') <> ' ' AND XLXSBJDMX_BJDID=:pBJDID ");
                            // An empty selection list adds no IN filter, so the whole quote is
                            // checked.
                            if (!sBJDMXXHs.Equals(""))
                                AddWhereIn(aTSQL, "XLXSBJDMX_XH", sBJDMXXHs);
                            aTSQL.ParamByName("pBJDID").Value = sBJDID;
                            DataSet aDataSet = aDatabase.OpenDataSet(aTSQL);
                            string sBJDMXXHs1 = "";
                            for (int i = 0; i < aDataSet.Tables[0].Rows.Count; i++)
                            {
                                sBJDMXXHs1 = sBJDMXXHs1 + aDataSet.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                            }

                            sBJDMXXHs1 = sBJDMXXHs1.TrimEnd(',');
                            if (!sBJDMXXHs1.Equals(""))
                            {
                                this.ShowMessage(string.Format("序号为{0}的明细记录不允许调整{1}!", sBJDMXXHs1, sBJDBM));
                                return;
                            }
                        }
                    }
                    else if (sXLGLFL.Equals("4"))
                    {
                        TDatabase aDatabase = TContextDatabases.GetDatabase("DBERP");
                        SqlBuilder aTSQL = new SqlBuilder(aDatabase);
                        if (RangeComboBox.SelectedValue.Equals("Y"))
                        {
                            aTSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX  ");
                            aTSQL.Add(" WHERE ISNULL(XLXSBJDMX_JGBBJ,0) <> 0 AND XLXSBJDMX_BJDID=:pBJDID ");
                            aTSQL.ParamByName("pBJDID").Value = sBJDID;
                            DataSet aDataSet = aDatabase.OpenDataSet(aTSQL);
                            string sBJDMXXHs1 = "";
                            for (int i = 0; i < aDataSet.Tables[0].Rows.Count; i++)
                            {
                                sBJDMXXHs1 = sBJDMXXHs1 + aDataSet.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                            }

                            sBJDMXXHs1 = sBJDMXXHs1.TrimEnd(',');
                            if (!sBJDMXXHs1.Equals(""))
                            {
                                this.ShowMessage(string.Format("序号为{0}的明细记录不允许调整{1}!", sBJDMXXHs1, sBJDBM));
                                return;
                            }
                        }
                        else
                        {
                            aTSQL.Add("SELECT XLXSBJDMX_XH FROM XLXSBJDMX  ");
                            aTSQL.Add(" WHERE ISNULL(XLXSBJDMX_JGBBJ,0) <> 0 AND XLXSBJDMX_BJDID=:pBJDID ");
                            if (!sBJDMXXHs.Equals(""))
                                AddWhereIn(aTSQL, "XLXSBJDMX_XH", sBJDMXXHs);
                            aTSQL.ParamByName("pBJDID").Value = sBJDID;
                            DataSet aDataSet = aDatabase.OpenDataSet(aTSQL);
                            string sBJDMXXHs1 = "";
                            for (int i = 0; i < aDataSet.Tables[0].Rows.Count; i++)
                            {
                                sBJDMXXHs1 = sBJDMXXHs1 + aDataSet.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim() + ",";
                            }

                            sBJDMXXHs1 = sBJDMXXHs1.TrimEnd(',');
                            if (!sBJDMXXHs1.Equals(""))
                            {
                                this.ShowMessage(string.Format("序号为{0}的明细记录不允许调整{1}!", sBJDMXXHs1, sBJDBM));
                                return;
                            }
                        }
                    }

                    script.SetOwnerControlValue(PageParam.GetRTrimString("txtJGBBJTZCID"),
                        this.txtYZZ.Value + "|" + (this.QuotedPriceCheckBox.Checked ? "Y" : "N") +
                        "," + (this.OutsourcedCheckBox.Checked ? "Y" : "N") + "," + (this.NonOutsourcedCheckBox.Checked ? "Y" : "N"));
                    script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshJGBBJTZ"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJSF"))
                {
                    // Both bounds are exclusive: 0 and 100 are rejected, and 99.5 is accepted.
                    if (txtYZZ.Value <= 0 || txtYZZ.Value >= 100)
                    {
                        ShowMessage("上浮系数只允许在0 - 100之间！");
                        return;
                    }

                    script.SetOwnerControlValue(PageParam.GetRTrimString("txtBJSFCID"), txtYZZ.Value.ToString());
                    script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJSF"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJXF"))
                {
                    if (txtYZZ.Value <= 0 || txtYZZ.Value >= 100)
                    {
                        ShowMessage("下浮系数只允许在0 - 100之间！");
                        return;
                    }

                    script.SetOwnerControlValue(PageParam.GetRTrimString("txtBJXFCID"), txtYZZ.Value.ToString());
                    script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJXF"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJJCLLX"))
                {
                    // Payload is item|value|flag. For example, the appended "BJ" entry with 5 and
                    // the box checked gives "BJ|5|Y".
                    script.SetOwnerControlValue(PageParam.GetRTrimString("txtTZZCID"),
                        this.AdjustItemComboBox.SelectedValue.Trim() + "|" + this.txtYZZ.Value + "|" +
                        (this.QuotedPriceCheckBox.Checked ? "Y" : "N"));
                    script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJJCL"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("LJJCLLX"))
                {
                    // This mode puts the range first in its payload. For example, "Y|LJ|5|XDZ|N,Y"
                    // means whole quote, item LJ, 5, relative value, quoted-price box unchecked
                    // and non-outsourced box checked.
                    script.SetOwnerControlValue(PageParam.GetRTrimString("txtTZZCID"),
                        RangeComboBox.SelectedValue.Trim() + "|" + this.AdjustItemComboBox.SelectedValue.Trim() + "|" +
                        this.txtYZZ.Value + "|" + this.CostTypeComboBox.SelectedValue.Trim() + "|" +
                        (this.QuotedPriceCheckBox.Checked ? "Y" : "N") + "," + (this.NonOutsourcedCheckBox.Checked ? "Y" : "N"));
                    script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshLJJCL"));
                }
                else if (PageParam.GetRTrimString("TZBZ").Trim().Equals("BJXJ"))
                {
                  // Payload is range|percentage|added amount|total-limit flag. For example,
                  // "Y|10|20|Y".
                  script.SetOwnerControlValue(PageParam.GetRTrimString("txtTZZCID"),
                    this.RangeComboBox.SelectedValue.Trim() + "|" +
                    this.txtYZZ.Value + "|" + this.txtYZZ2.Value + "|" + (this.TotalLimitCheckBox.Checked ? "Y" : "N"));
                    script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshBJXJ"));
                }

                // Any TZBZ value not handled above still reaches this point, so the dialog closes
                // after sending only the range.
                script.CloseSelf();
                script.Execute();
            }
            else if (PageParam.GetRTrimString("JMBGS").Equals("Y"))
            {
                // JJFS decides how the evaluated factor is converted. JD gives (f−1)×100, so 1.05
                // becomes 5. MD gives (1−f)×100, so 0.9 becomes 10. MX rounds to 4 decimals, and
                // other modes keep the 6-decimal result.
                string sCZLM = PageParam.GetRTrimString("JJFS");
                double dYZZ = 0;

                gtExpression ev = new gtExpression();

                // An empty formula is not evaluated, so dYZZ stays 0 and still goes through the
                // bound checks below.
                if (!FormulaTextBox.Text.Trim().Equals(""))
                {
                    try
                    {
                        dYZZ = ev.Evaluate(FormulaTextBox.Text.Trim()).RoundX(6);

                        if (sCZLM == "JD") dYZZ = ((dYZZ - 1) * 100).RoundX(2);
                        if (sCZLM == "MD") dYZZ = ((1 - dYZZ) * 100).RoundX(2);
                        if (sCZLM == "MX") dYZZ = dYZZ.RoundX(4);
                    }
                    catch
                    {
                        string sYZMC = PageParam.GetRTrimString("YZMC");
                        ShowMessage(string.Format(sYZMC + "设置有误，请修正！"));
                        return;
                    }
                }

                // Bounds are compared after the conversion above, so MinYZZ and MaxYZZ are in
                // converted units. An empty parameter means there is no bound on that side.
                if (!PageParam.GetRTrimString("MinYZZ").Equals(""))
                {
                    if (dYZZ < PageParam.GetRTrimString("MinYZZ").StrToFloat())
                    {
                        ShowMessage(string.Format("公式计算结果为{0}，不允许低于设置的调价最小值{1}！", dYZZ.ToString(), PageParam.GetRTrimString("MinYZZ")));
                        return;
                    }
                }

                if (!PageParam.GetRTrimString("MaxYZZ").Equals(""))
                {
                    if (dYZZ > PageParam.GetRTrimString("MaxYZZ").StrToFloat())
                    {
                        ShowMessage(string.Format("公式计算结果为{0}，不允许高于设置的调价最大值{1}！", dYZZ.ToString(),
                            PageParam.GetRTrimString("MaxYZZ")));
                        return;
                    }
                }

                string sYZID = PageParam.GetRTrimString("YZID");
                // Payload is id|value|quoted,outsourced,non-outsourced, for example "A1|5|Y,N,N".
                string sYZZList = sYZID + "|" + dYZZ.ToString() + "|" + (this.QuotedPriceCheckBox.Checked ? "Y" : "N") +
                                  "," + (this.OutsourcedCheckBox.Checked ? "Y" : "N") + "," + (this.NonOutsourcedCheckBox.Checked ? "Y" : "N");

                DialogOperationScript script = new DialogOperationScript(this);
                script.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), RangeComboBox.SelectedValue.Trim());
                script.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), sYZZList);
                // The formula text is also returned so the owner receives the expression as well
                // as its result.
                script.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZJMBGSCID"), FormulaTextBox.Text.Trim());
                script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                script.CloseSelf();
                script.Execute();
            }
            else
            {
                // Same bound rules as the formula branch, applied directly to the typed number.
                if (!PageParam.GetRTrimString("MinYZZ").Equals(""))
                {
                    if (this.txtYZZ.Value < PageParam.GetRTrimString("MinYZZ").StrToFloat())
                    {
                        this.ShowMessage(string.Format("不允许低于设置的调价最小值{0}！", PageParam.GetRTrimString("MinYZZ")));
                        return;
                    }
                }

                if (!PageParam.GetRTrimString("MaxYZZ").Equals(""))
                {
                    if (this.txtYZZ.Value > PageParam.GetRTrimString("MaxYZZ").StrToFloat())
                    {
                        this.ShowMessage(string.Format("不允许高于设置的调价最大值{0}！", PageParam.GetRTrimString("MaxYZZ")));
                        return;
                    }
                }

                string sYZID = PageParam.GetRTrimString("YZID");
                string sYZZList = sYZID + "|" + txtYZZ.Value + "|" + (this.QuotedPriceCheckBox.Checked ? "Y" : "N") +
                                  "," + (this.OutsourcedCheckBox.Checked ? "Y" : "N") + "," + (this.NonOutsourcedCheckBox.Checked ? "Y" : "N");

                DialogOperationScript script = new DialogOperationScript(this);
                script.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), RangeComboBox.SelectedValue.Trim());
                script.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), sYZZList);
                script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                script.CloseSelf();
                script.Execute();
            }
        }

        /// <summary>
        /// Adds an IN filter with one named parameter per comma-separated value. For "3, 7" it
        /// appends " and XLXSBJDMX_XH in (:pXH0,:pXH1)" and binds the trimmed values "3" and "7".
        /// It must run after the WHERE text is added and before the query is opened. The pXH prefix
        /// keeps these parameter names apart from pBJDID.
        /// </summary>
        private static void AddWhereIn(SqlBuilder aTSQL, string sField, string sValues)
        {
            string[] aValues = sValues.Split(',');
            string[] aNames = new string[aValues.Length];
            for (int i = 0; i < aValues.Length; i++)
                aNames[i] = ":pXH" + i;
            aTSQL.Add(" and " + sField + " in (" + string.Join(",", aNames) + ")");
            for (int i = 0; i < aValues.Length; i++)
                aTSQL.ParamByName("pXH" + i).Value = aValues[i].Trim();
        }

        //取消
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without writing anything to the owner page.
            this.CloseWindow();
        }

        /// <summary>
        /// This handler and the next one make the outsourced and non-outsourced boxes exclusive.
        /// Checking one clears the other, and both may still be left unchecked.
        /// </summary>
        protected void chkWG_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.OutsourcedCheckBox.Checked)
                this.NonOutsourcedCheckBox.Checked = false;
        }

        protected void chkFWG_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.NonOutsourcedCheckBox.Checked)
                this.OutsourcedCheckBox.Checked = false;
        }

        /// <summary>
        /// Its instance is handed to the base class through CurEntity in Page_Load.
        /// </summary>
        private CableQuoteAdjustmentEntity entity = new CableQuoteAdjustmentEntity();

        /// <summary>
        /// Hides Page.Master with a typed view, so the toolbar flags in Page_Load can be set. The
        /// cast throws InvalidCastException if the page's master is of another type.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterSingleCard) base.Master;
            }
        }
    }
}
