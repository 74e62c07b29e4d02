/*
 * Two page handlers apply a percentage change to the unit prices of quote detail rows in table
 * XLXSBJDMX: one raises prices and one lowers them. Each reads the quote id, the percentage and
 * the quote category settings. It then builds a list of row numbers from the grid according to the
 * selection mode in txtPLSZAll. Next it composes one UPDATE whose SQL expressions compute the
 * snapped new price, the change against the earlier price, the line amount and two rates chosen by
 * the category's rate types. The update runs in a transaction on the DBERP database and is rolled
 * back with a message on any exception, and btnRefreshDRBJDMX_Click runs afterwards in both
 * outcomes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS.Zip;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using BraraRia.N_MODEL.Utility;
using BraraRia.N_MODEL.Configuration;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL.VALUE;
using BraraRia.N_CONTROL.STYLE;
using BraraRia.N_CONTROL.GROUP;
using BraraRia.N_CONTROL;

using BraraRia.N_MISPRO.CModel;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Exception;
using BraraRia.N_MISPRO.Message;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        #region 上浮调价
        /// <summary>
        /// This raises unit prices by the percentage in txtBJSF. It rounds each price to the
        /// category unit and recalculates the line amount and both rates in one UPDATE inside a
        /// transaction.
        /// </summary>
        protected void btnRefreshBJSF_Click(object sender, EventArgs e)
        {
            //加载报价分类信息
            ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
            string tBJDID = this.txtBJDID.Text.Trim();
            string tBJSF = txtBJSF.Value;
            String tBJJCLLX = tBJFLXX.XLXSBJFL_BJJCLLX;
            String tLJJCLLX = tBJFLXX.XLXSBJFL_LJJCLLX;
            TDatabase vDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(vDB);
            String ItemID = "";
            // In mode "N" only the checked grid rows are changed. Their XLXSBJDMX_XH values are
            // joined into a comma list such as "3,5,8". The handler returns without touching the
            // database when no box is checked.
            if (txtPLSZAll.Value.Trim().Equals("N"))
            {
                if (!grdQuotationItems.CheckBox || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                {

                    return;
                }
                string[] arStr = grdQuotationItems.CheckedRows.Split(',');
                foreach (string MultiID in arStr)
                {
                    int MultiRowIndex = CMISproConvert.StrToInt(MultiID.Trim());
                    string stargetItem = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", MultiRowIndex);
                    // Rows whose number is empty or "0" are left out. If every checked row is left
                    // out, nothing is updated.
                    if (!stargetItem.Equals("") && !stargetItem.Equals("0"))
                    {
                        ItemID = ItemID + stargetItem + ",";
                    }
                }
                ItemID = ItemID.TrimEnd(',');
                if (ItemID.Equals(""))
                    return;
            }
            else if (txtPLSZAll.Value.Trim().Equals("D"))
            {
                // In mode "D" only the selected row's number is used. In any other mode ItemID
                // stays empty, and an empty ItemID at this point leaves the WHERE clause without a
                // row filter, so the whole quote is updated.
                ItemID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", grdQuotationItems.SelectedIndex);
            }

            //更新最小单位
            String tCPBJMRXSWS = tBJFLXX.XLXSBJFL_CPBJMRXSWS;
            // The price unit is ten to the minus number of decimals in the category setting: "2"
            // gives 0.01, formatted as "0.010000000". The SQL divides by it, rounds with zero
            // decimals and multiplies back, so each price lands on a multiple of the unit.
            String tUnit = Math.Pow(10, -1 * CMISproConvert.StrToFloat(tCPBJMRXSWS)).ToString("F9");

            try
            {
                // The transaction opens before the mode lookup, so anything that throws from here
                // on reaches the catch and is rolled back.
                vDB.BeginTrans();

                String xBJSFTJFS = XLBJDUtils.GetQuoteSummaryMode();
                String x500_XLBJBJ = "";
                String strBJMJEFormula = "";

                // "UM" treats the percentage as a markup on the current price and any other mode
                // as a share of the new price. Raising 100 by 20 gives 100*1.2 = 120 in "UM" mode
                // and 100/0.8 = 125 otherwise.
                if (xBJSFTJFS.Equals("UM"))
                {
                    strBJMJEFormula = "XLXSBJDMX_CPBJ*(1+:pUpdCPBJ/100.0)";
                    // x500_XLBJBJ is the new line amount: quantity times the snapped new price
                    // plus XLXSBJDMX_TZBJJE, rounded to two decimals. It is SQL text, not a value,
                    // so each rate term below repeats the whole expression inline rather than
                    // reading the XLXSBJDMX_BJJE column it sets.
                    x500_XLBJBJ = string.Format(@"RoundFix(XLXSBJDMX_BJSL*RoundFix((XLXSBJDMX_CPBJ*(1+:pUpdCPBJ/100.0))/{0},0)*{0}+XLXSBJDMX_TZBJJE,2)", tUnit);
                }
                else
                {
                    strBJMJEFormula = "XLXSBJDMX_CPBJ/(1-:pUpdCPBJ/100.0)";
                    x500_XLBJBJ = string.Format(@"RoundFix(XLXSBJDMX_BJSL*RoundFix((XLXSBJDMX_CPBJ/(1-:pUpdCPBJ/100.0))/{0},0)*{0}+XLXSBJDMX_TZBJJE,2)", tUnit);
                }

                vSQL.Clear();
                vSQL.Add("update XLXSBJDMX set ");
                // The new price is the formula result snapped to the unit. With unit 0.01, 10.00
                // raised by 10% in "UM" mode is 1100 units, stored as 11.00.
                vSQL.Add(string.Format(@"XLXSBJDMX_CPBJ=RoundFix(" + strBJMJEFormula + "/{0},0)*{0},", tUnit));
                // XLXSBJDMX_TZCPBJ is the percentage change of the new price against
                // XLXSBJDMX_TZQCPBJ, kept at 15 decimals, and it is 0 when that earlier price is 0
                // so nothing divides by zero. An earlier price of 10 and a new price of 11 give
                // 10.
                vSQL.Add(string.Format(@"XLXSBJDMX_TZCPBJ=RoundFix(case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*(RoundFix(" + strBJMJEFormula + "/{0},0)*{0}-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,15),", tUnit));
                // XLXSBJDMX_TZQBJJE is quantity times the new price at two decimals, without the
                // XLXSBJDMX_TZBJJE addition that the line amount carries.
                vSQL.Add(string.Format(@"XLXSBJDMX_TZQBJJE=RoundFix(XLXSBJDMX_BJSL*(RoundFix(" + strBJMJEFormula + "/{0},0)*{0}),2),", tUnit));
                vSQL.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                vSQL.Add("XLXSBJDMX_BJJE=" + x500_XLBJBJ + ",");

                // XLXSBJFL_BJJCLLX picks how XLXSBJDMX_JGBBJJCL compares the line amount A with
                // XLXSBJDMX_JGBBJ times quantity B. Type "1" is (A-B)/A, "2" is (B-A)/B, "3" is
                // B/A and "4" is (A-B)/B, each times 100 at two decimals and 0 when its divisor is
                // 0. With A=120 and B=100, type "1" gives 16.67 and type "4" gives 20.
                if (tBJJCLLX.Equals("1"))
                {
                    vSQL.Add(@"XLXSBJDMX_JGBBJJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                    // XLXSBJDMX_JGBBJJCE is the difference in the same direction as the rate, with
                    // B first rounded to two decimals and the result snapped to the price unit.
                    vSQL.Add(string.Format(@"XLXSBJDMX_JGBBJJCE =RoundFix((" + x500_XLBJBJ + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2))/{0},0)*{0}, ", tUnit));
                }
                else if (tBJJCLLX.Equals("2"))
                {
                    vSQL.Add(@"XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + x500_XLBJBJ + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    vSQL.Add(string.Format(@"XLXSBJDMX_JGBBJJCE =RoundFix((RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + x500_XLBJBJ + ")/{0},0)*{0}, ", tUnit));
                }
                else if (tBJJCLLX.Equals("3"))
                {
                    vSQL.Add(@"XLXSBJDMX_JGBBJJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                    // Type "3" is a plain ratio with no difference amount, so XLXSBJDMX_JGBBJJCE
                    // is set to 0.
                    vSQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                }
                else if (tBJJCLLX.Equals("4"))
                {
                    vSQL.Add(@"XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    vSQL.Add(string.Format(@"XLXSBJDMX_JGBBJJCE =RoundFix((" + x500_XLBJBJ + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2))/{0},0)*{0}, ", tUnit));
                }
                else
                {
                    // Any other type, including an empty setting, clears both columns.
                    vSQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                    vSQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                }

                // XLXSBJFL_LJJCLLX picks XLXSBJDMX_CLCBJCL. Type "1" compares the amount with
                // XLXSBJDMX_CLCB times quantity, relative to the amount, and "2" does the same
                // with XLXSBJDMX_BJDHQCLCB. Type "3" divides by that cost instead, "4" is cost
                // over amount, and other values give 0. This rate has no difference column.
                if (tLJJCLLX.Equals("1"))
                    vSQL.Add(@"XLXSBJDMX_CLCBJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                else if (tLJJCLLX.Equals("2"))
                    vSQL.Add(@"XLXSBJDMX_CLCBJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                else if (tLJJCLLX.Equals("3"))
                    vSQL.Add(@"XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
                else if (tLJJCLLX.Equals("4"))
                    vSQL.Add(@"XLXSBJDMX_CLCBJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                else vSQL.Add("XLXSBJDMX_CLCBJCL=0,");

                // Every SET term above ends with a comma, so the term written directly before
                // WHERE must be the one without it. XLXSBJDMX_BJTJCZ records 'BJSFJS' as the
                // operation that last priced the row, and XLXSBJDMX_CLCBJCLSDBZ is reset to 'N'.
                vSQL.Add("XLXSBJDMX_BJTJCZ = 'BJSFJS',");
                vSQL.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");
                vSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                // GetWhereEqual receives the comma list of XLXSBJDMX_XH values built above; this
                // filter is skipped when the list is empty.
                if (!ItemID.Trim().Equals(""))
                    vSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", ItemID));
                // Rows whose XLXSBJDMX_BJSDBZ is 'Y' are not changed even when checked or
                // selected. Under SQL comparison rules, rows where it is NULL do not match either.
                vSQL.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                // The single :pUpdCPBJ parameter serves every copy of the formula in the
                // statement, so the percentage text is converted once.
                vSQL.ParamByName("pUpdCPBJ").Value = CMISproConvert.StrToFloat(tBJSF);
                vSQL.ParamByName("pBJDID").Value = tBJDID;
                vDB.ExecSQL(vSQL);


                // The commit follows ExecSQL directly. An update that matches no rows is not
                // treated as an error.
                vDB.CommitTrans();

            }
            catch (Exception ex)
            {
                // The message carries only the exception's Message text. The rollback undoes the
                // update, so no row is left half priced.
                this.ShowMessage("批量调价-上浮出现错误，请联系系统管理员！" + ex.Message);
                vDB.RollbackTrans();
            }
            // This runs after both commit and rollback, but not after the early returns above.
            this.btnRefreshDRBJDMX_Click(null, null);
        }
        #endregion

        /// <summary>
        /// This mirrors the raise handler but lowers prices by txtBJXF, using the detail-mode
        /// setting.
        /// </summary>
        protected void btnRefreshBJXF_Click(object sender, EventArgs e)
        {
            //加载报价分类信息
            ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
            string tBJDID = this.txtBJDID.Text.Trim();
            string tBJXF = txtBJXF.Value;
            String tBJJCLLX = tBJFLXX.XLXSBJFL_BJJCLLX;
            String tLJJCLLX = tBJFLXX.XLXSBJFL_LJJCLLX;
            TDatabase vDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(vDB);
            String ItemID = "";
            // Row selection follows the same "N" and "D" rules as the raise handler, including the
            // early returns and the whole-quote case.
            if (txtPLSZAll.Value.Trim().Equals("N"))
            {
                if (!grdQuotationItems.CheckBox || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                {

                    return;
                }
                string[] arStr = grdQuotationItems.CheckedRows.Split(',');
                foreach (string MultiID in arStr)
                {
                    int MultiRowIndex = CMISproConvert.StrToInt(MultiID.Trim());
                    string stargetItem = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", MultiRowIndex);
                    if (!stargetItem.Equals("") && !stargetItem.Equals("0"))
                    {
                        ItemID = ItemID + stargetItem + ",";
                    }
                }
                ItemID = ItemID.TrimEnd(',');
                if (ItemID.Equals(""))
                    return;
            }
            else if (txtPLSZAll.Value.Trim().Equals("D"))
            {
                ItemID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", grdQuotationItems.SelectedIndex);
            }

            //更新最小单位
            String tCPBJMRXSWS = tBJFLXX.XLXSBJFL_CPBJMRXSWS;
            // Same unit derivation as the raise handler: the decimal count from the category sets
            // the multiple each price is snapped to.
            String tUnit = Math.Pow(10, -1 * CMISproConvert.StrToFloat(tCPBJMRXSWS)).ToString("F9");

            try
            {
                vDB.BeginTrans();

                // The lowering direction reads GetQuoteDetailMode, not the summary mode that the
                // raise handler reads.
                String xBJSFTJFS = XLBJDUtils.GetQuoteDetailMode();
                String x500_XLBJBJ = "";
                String strBJMJEFormula = "";
                // "DD" divides the price by (1+p/100) and any other mode multiplies it by
                // (1-p/100). Lowering 100 by 25 gives 80 in "DD" mode and 75 otherwise.
                if (xBJSFTJFS.Equals("DD"))
                {
                    strBJMJEFormula = "XLXSBJDMX_CPBJ/(1+:pUpdCPBJ/100.0)";
                    // The line amount expression is built the same way as for raising, only with
                    // the lowering formula inside it.
                    x500_XLBJBJ = string.Format(@"RoundFix(XLXSBJDMX_BJSL*RoundFix((XLXSBJDMX_CPBJ/(1+:pUpdCPBJ/100.0))/{0},0)*{0}+XLXSBJDMX_TZBJJE,2)", tUnit);
                }
                else
                {
                    strBJMJEFormula = "XLXSBJDMX_CPBJ*(1-:pUpdCPBJ/100.0)";
                    x500_XLBJBJ = string.Format(@"RoundFix(XLXSBJDMX_BJSL*RoundFix((XLXSBJDMX_CPBJ*(1-:pUpdCPBJ/100.0))/{0},0)*{0}+XLXSBJDMX_TZBJJE,2)", tUnit);
                }
                vSQL.Clear();
                vSQL.Add("update XLXSBJDMX set ");
                vSQL.Add(string.Format(@"XLXSBJDMX_CPBJ=RoundFix(" + strBJMJEFormula + "/{0},0)*{0},", tUnit));
                vSQL.Add(string.Format(@"XLXSBJDMX_TZCPBJ=RoundFix(case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*(RoundFix(" + strBJMJEFormula + "/{0},0)*{0}-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,15),", tUnit));
                vSQL.Add(string.Format(@"XLXSBJDMX_TZQBJJE=RoundFix(XLXSBJDMX_BJSL*(RoundFix(" + strBJMJEFormula + "/{0},0)*{0}),2),", tUnit));
                vSQL.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                vSQL.Add("XLXSBJDMX_BJJE=" + x500_XLBJBJ + ",");

                // The rate types and their formulas match the raise handler, with A now computed
                // from the lowered price.
                if (tBJJCLLX.Equals("1"))
                {
                    vSQL.Add(@"XLXSBJDMX_JGBBJJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                    vSQL.Add(string.Format(@"XLXSBJDMX_JGBBJJCE =RoundFix((" + x500_XLBJBJ + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2))/{0},0)*{0}, ", tUnit));
                }
                else if (tBJJCLLX.Equals("2"))
                {
                    vSQL.Add(@"XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + x500_XLBJBJ + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    vSQL.Add(string.Format(@"XLXSBJDMX_JGBBJJCE =RoundFix((RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + x500_XLBJBJ + ")/{0},0)*{0}, ", tUnit));
                }
                else if (tBJJCLLX.Equals("3"))
                {
                    vSQL.Add(@"XLXSBJDMX_JGBBJJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                    vSQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                }
                else if (tBJJCLLX.Equals("4"))
                {
                    vSQL.Add(@"XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    vSQL.Add(string.Format(@"XLXSBJDMX_JGBBJJCE =RoundFix((" + x500_XLBJBJ + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2))/{0},0)*{0}, ", tUnit));
                }
                else
                {
                    vSQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                    vSQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                }

                if (tLJJCLLX.Equals("1"))
                    vSQL.Add(@"XLXSBJDMX_CLCBJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                else if (tLJJCLLX.Equals("2"))
                    vSQL.Add(@"XLXSBJDMX_CLCBJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                else if (tLJJCLLX.Equals("3"))
                    vSQL.Add(@"XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + x500_XLBJBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
                else if (tLJJCLLX.Equals("4"))
                    vSQL.Add(@"XLXSBJDMX_CLCBJCL =case when " + x500_XLBJBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + x500_XLBJBJ + "),2) end,");
                else vSQL.Add("XLXSBJDMX_CLCBJCL=0,");

                // 'BJXFJS' marks the row as last priced by a lowering rather than a raise.
                vSQL.Add("XLXSBJDMX_BJTJCZ = 'BJXFJS',");
                vSQL.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");
                vSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                if (!ItemID.Trim().Equals(""))
                    vSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", ItemID));
                vSQL.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                // The percentage comes from txtBJXF and is bound once for all copies of the
                // formula.
                vSQL.ParamByName("pUpdCPBJ").Value = CMISproConvert.StrToFloat(tBJXF);
                vSQL.ParamByName("pBJDID").Value = tBJDID;
                vDB.ExecSQL(vSQL);


                vDB.CommitTrans();

            }
            catch (Exception ex)
            {
                // Unlike the raise handler, the message appends the whole exception text rather
                // than only its Message.
                this.ShowMessage("批量调价-下浮出现错误，请联系系统管理员！" + ex);
                vDB.RollbackTrans();
            }
            // As in the raise handler, the refresh runs whether the update committed or was rolled
            // back.
            this.btnRefreshDRBJDMX_Click(null, null);
        }
    }
}
