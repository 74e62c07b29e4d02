/*
 * A dialog page that rounds the unit price on the unlocked detail rows of one quote to a chosen
 * number of decimal places, then recomputes the dependent amounts and ratios in a single SQL
 * update. Page_Load reads option BJU002 into DecimalPlaces, clamped to 0–8, and on the first
 * request InitControl uses it as the spin editor's maximum. After confirmation, btnQR_Click builds
 * the update, choosing its ratio formulas from the page parameters JCLLX, LJJCLLX and BJLJJCLLX.
 * It runs the update in a transaction, then refreshes the parent window and closes itself.
 */
using System;
using System.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.View;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_BJSSWRInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        private QuoteEntity entity = new QuoteEntity();

        protected System.Web.UI.WebControls.Table ItemTable;
        protected gtToolButton RoundButton;
        protected gtToolButton CloseButton;
        protected gtLabel DecimalPlacesLabel;
        protected gtSpinEdit DecimalPlacesSpin;
        /// <summary>
        /// Static, so one value is shared by every request to this page, and each Page_Load
        /// overwrites it.
        /// </summary>
        public static int DecimalPlaces = 5;
        public MasterSingleCard Master
        {
            get
            {
                return ((MasterSingleCard)(Page.Master));
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = this.Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;
            // Every standard card toolbar button is turned off, so only this page's own buttons
            // act.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            // An empty option gives 5. Out-of-range values are clamped below, so 12 becomes 8 and
            // -1 becomes 0.
            DecimalPlaces = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (DecimalPlaces < 0)
            { DecimalPlaces = 0; }
            else if (DecimalPlaces > 8)
            { DecimalPlaces = 8; }
            InitPage();
            // Runs only on the first request, so a value the user typed into the spin editor
            // survives postbacks.
            if (!Page.IsPostBack)
            {
                InitControl();
            }
        }

        private void InitControl()
        {
            string sMRRoundSpace = PageParam.GetRTrimString("CPBJMRXSWS");
            DecimalPlacesSpin.Max = DecimalPlaces;
            // The default from CPBJMRXSWS is applied only when it does not exceed the maximum.
            // Otherwise the editor keeps its own value.
            if (DecimalPlaces >= CMISproConvert.StrToInt(sMRRoundSpace))
            {
                DecimalPlacesSpin.Text = sMRRoundSpace;
            }
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sBJLX = PageParam.GetRTrimString("JCLLX");
            string sLJBJLX = PageParam.GetRTrimString("LJJCLLX");
            string sBJLJBJLX = PageParam.GetRTrimString("BJLJJCLLX");
            string sXSWS = DecimalPlacesSpin.Text;
            string strConfirm = "";
            // Asks for confirmation that the detail quotes will be rounded to the entered number
            // of places.
            strConfirm = "即将把明细报价四舍五入为" + sXSWS + "位小数,是否继续?";
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            Confirm.Register("IsQD", strConfirm);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // An empty answer means the question has not been answered yet, so Ask shows it. "N"
            // clears it and changes nothing. Any other value goes on to the update.
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");//调用警告消息框
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();//清除此警告消息框,主要是不再使用本信息框
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))//选择'是'
                {
                    Confirm.Clear();//清除此警告消息框,主要是不再使用本信息框
                }
                TDatabase DbERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqlPfsj = new SqlBuilder(DbERP);
                try
                {
                    DbERP.BeginTrans();
                    sqlPfsj.Clear();
                    // Builds the step 10^-n with nine decimals. For n = 2 this is "0.010000000": a
                    // price of 12.3456 divides to 1234.56, RoundFix(…,0) makes that a whole
                    // number, and multiplying by the step brings it back to two places.
                    string strRoundSpace = Math.Pow(10, -1 * CMISproConvert.StrToFloat(sXSWS)).ToString("F9");
                    // The new line amount is the rounded unit price × BJSL plus TZBJJE, at two
                    // places. It is reused in every ratio below so that they use the new amount.
                    string strSmsBJ = "RoundFix(RoundFix(XLXSBJDMX_CPBJ/" + strRoundSpace + ",0)*" + strRoundSpace + "*XLXSBJDMX_BJSL+XLXSBJDMX_TZBJJE,2)";

                    sqlPfsj.Clear();
                    sqlPfsj.Add(" update XLXSBJDMX set ");
                    // The SET expressions read each row's values from before the update. That is
                    // why every column repeats the rounding expression instead of reading the new
                    // XLXSBJDMX_CPBJ.
                    sqlPfsj.Add(" XLXSBJDMX_CPBJ=RoundFix(XLXSBJDMX_CPBJ/" + strRoundSpace + ",0)*" + strRoundSpace + ", ");
                    // Percent change of the new price against TZQCPBJ: a base of 10 and a new
                    // price of 10.5 give 5. A zero base yields 0 instead of dividing by zero.
                    sqlPfsj.Add(" XLXSBJDMX_TZCPBJ=RoundFix(case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*(RoundFix(XLXSBJDMX_CPBJ/" + strRoundSpace + ",0)*" + strRoundSpace + "-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,15),");
                    sqlPfsj.Add(" XLXSBJDMX_TZQBJJE=RoundFix(RoundFix(XLXSBJDMX_CPBJ/" + strRoundSpace + ",0)*" + strRoundSpace + "*XLXSBJDMX_BJSL,2),");
                    sqlPfsj.Add(" XLXSBJDMX_BJJE=" + strSmsBJ + ",");
                    // JCLLX picks one of four pairs of formulas comparing the new amount with
                    // JGBBJ × BJSL; any other value zeroes both columns. Each division is guarded
                    // against a zero denominator.
                    if (sBJLX.Equals("1"))
                    {
                        // For example, an amount of 200 against 150 gives 100 × 50 / 200 = 25.
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCL =case when " + strSmsBJ + "=0.0 then 0.0 else RoundFix(100*(" + strSmsBJ + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + strSmsBJ + "),2) end,");
                        // The difference is rounded to DecimalPlaces from the option, not to the
                        // places chosen in the dialog.
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + strSmsBJ + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + DecimalPlaces + "), ");
                    }
                    else if (sBJLX.Equals("2"))
                    {
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + strSmsBJ + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + strSmsBJ + "," + DecimalPlaces + "), ");
                    }
                    else if (sBJLX.Equals("3"))
                    {
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCL =case when " + strSmsBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + strSmsBJ + "),2) end,");
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCE =0, ");
                    }
                    else if (sBJLX.Equals("4"))
                    {
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + strSmsBJ + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + strSmsBJ + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + DecimalPlaces + "), ");
                    }
                    else
                    {
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCL=0,");
                        sqlPfsj.Add("XLXSBJDMX_JGBBJJCE=0,");
                    }
                    // Type 1 compares against CLCB and types 2–4 against BJDHQCLCB. This clause
                    // ends without a comma, so the clauses after it begin with one.
                    if (sLJBJLX.Equals("1"))
                    {
                        sqlPfsj.Add("XLXSBJDMX_CLCBJCL =case when " + strSmsBJ + "=0.0 then 0.0 else RoundFix(100*(" + strSmsBJ + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + strSmsBJ + "),2) end");
                    }
                    else if (sLJBJLX.Equals("2"))
                    {
                        sqlPfsj.Add("XLXSBJDMX_CLCBJCL =case when " + strSmsBJ + "=0.0 then 0.0 else RoundFix(100*(" + strSmsBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + strSmsBJ + "),2) end");
                    }
                    else if (sLJBJLX.Equals("3"))
                    {
                        sqlPfsj.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + strSmsBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                    }
                    else if (sLJBJLX.Equals("4"))
                    {
                        sqlPfsj.Add("XLXSBJDMX_CLCBJCL =case when " + strSmsBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + strSmsBJ + "),2) end");
                    }
                    else
                    {
                        sqlPfsj.Add("XLXSBJDMX_CLCBJCL=0");
                    }
                    if (sBJLJBJLX.Equals("1"))
                    {
                        // (JGBBJ − BJDHQCLCB) / JGBBJ × 100, with both sides scaled by BJSL. For
                        // example, 10 against 8 gives 20. The simple CASE returns 0 when the
                        // denominator is 0.
                        sqlPfsj.Add(",XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end ");
                    }
                    else
                    {
                        sqlPfsj.Add(",XLXSBJDMX_JGBBJLJJCL=0");
                    }
                    sqlPfsj.Add(" ,XLXSBJDMX_BJTJCZ = 'BJSSWRJS'");
                    sqlPfsj.Add(" from XLXSBJDMX ");
                    sqlPfsj.Add(" where XLXSBJDMX_BJDID=:pBJDID  ");
                    // Rows whose BJSDBZ is 'Y' are left untouched.
                    sqlPfsj.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                    // Only the quote id is bound as a parameter; the decimal step is concatenated
                    // into the SQL text.
                    sqlPfsj.ParamByName("pBJDID").Value = sBJDID;
                    DbERP.ExecSQL(sqlPfsj);
                    DbERP.CommitTrans();
                    DialogOperationScript MyClient = new DialogOperationScript(Page);
                    // The parent's button id comes from the btnRefresh1 parameter; clicking it
                    // refreshes the parent window before this dialog closes.
                    MyClient.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1"));//刷新父窗口
                    MyClient.CloseSelf();
                    MyClient.Execute();

                }
                catch (Exception err)
                {
                    // The message includes the exception text, and the rollback follows it.
                    ShowMessage("报价四舍五入到" + sXSWS + "位小数出现错误，请联系系统管理员！" + err);
                    DbERP.RollbackTrans();
                }
            }
        }

        /// <summary>
        /// Closes the dialog without changing any data.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}
