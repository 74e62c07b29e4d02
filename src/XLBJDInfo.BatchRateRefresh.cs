/*
 * Batch price adjustment for the detail lines of one quotation bill, driven by buttons on the bill
 * page. Each handler reads a '|'-separated instruction from the hidden field txtTZZ and settings
 * from the category chosen in CategoryCombo. It then works out which lines to touch: every line of
 * the bill in txtBJDID, or only the XLXSBJDMX_XH values of the grid rows checked in
 * grdQuotationItems. The list-price-rate handler builds and runs two SQL updates itself inside one
 * DBERP transaction, then reloads the grid. The other handlers pass the same inputs to
 * BatchUpdateCostRatio, BatchUpdateQuotePrice or UpdateBJCPByXLBZID, and btnKHWL_Click opens a
 * selection dialog for checked rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Class;
using BraraRia.N_MODEL.Print;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.DataSource;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.Pub;
using BraraRia.N_WORKFLOW.UseModel;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
    {
        #region
        /// <summary>
        /// 批量刷新表价，价差率，利润率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefreshBJJCL_Click(object sender, EventArgs e)
        {
            // The category record picks the formula types used below (BJJCLLX for the amount,
            // LJJCLLX for the cost rate) and the product price decimal count CPBJMRXSWS.
            ComponentCategoryInfo xlxsbjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());//取销零销售报价分类信息
            string sBJDID = txtBJDID.Text.Trim();
            string sBJJCLLX = xlxsbjflxx.XLXSBJFL_BJJCLLX;
            string sLJJCLLX = xlxsbjflxx.XLXSBJFL_LJJCLLX;
            string cpbjmrxsws = xlxsbjflxx.XLXSBJFL_CPBJMRXSWS;
            // Rounding step for the unit price, as a fixed nine-decimal string so it can be
            // spliced into SQL; for example CPBJMRXSWS "2" gives 10^-2 = "0.010000000".
            string sljjzxz = System.Math.Pow(10, -1 * CMISproConvert.StrToFloat(cpbjmrxsws)).ToString("F9");

            string txtvalue = txtTZZ.Value;
            string[] values = txtvalue.Split('|');
            // txtTZZ is expected as "target|value|flag"; any other part count ends the handler
            // without touching data or refreshing the grid.
            if (values.Length != 3) return;

            string sPLSZ = values[0];
            // A flag of "Y" limits both updates to lines whose XLXSBJDMX_WGCPBZ is 'Y', with NULL
            // treated as 'N'.
            string sDEBUG = values[2];

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);

            // Option BJU002 sets the decimals used for differences and is clamped to 0..8: empty
            // gives 5, "12" gives 8, "-1" gives 0.
            int ldata = !string.IsNullOrEmpty(GetOption("BJU002")) ? CMISproConvert.StrToInt(GetOption("BJU002")) : 5;
            if (ldata < 0) ldata = 0;
            else if (ldata > 8) ldata = 8;

            string rows = "";
            // "N" means checked rows only; any other value leaves rows empty, and the updates then
            // cover every line of the bill.
            if (txtPLSZAll.Value.Trim().Equals("N"))
            {
                if ((!grdQuotationItems.CheckBox) || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                {
                    return;
                }

                // CheckedRows holds grid row indexes, each mapped to its XLXSBJDMX_XH; blanks and
                // "0" are dropped. For example indexes "0,2,5" with XH "1","0","7" give rows
                // "1,7". If nothing remains, the handler returns.
                string[] grdrows = grdQuotationItems.CheckedRows.Split(',');
                string irow, str;
                int iirow;
                for (int i = 0; i < grdrows.Length; ++i)
                {
                    irow = grdrows[i];
                    iirow = CMISproConvert.StrToInt(irow.Trim());
                    str = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iirow);
                    if (!str.Equals("") && !str.Equals("0"))
                    {
                        rows += str + ",";
                    }
                }
                rows = rows.TrimEnd(',');
                if (rows.Equals(""))
                    return;
            }

            // The target must be "BJ" or, once "BJ" is removed, one or two digits: "BJ05" and "05"
            // pass, "BJ123" and "X1" return silently.
            if (!sPLSZ.Trim().Equals("BJ") && !System.Text.RegularExpressions.Regex.IsMatch(sPLSZ.Trim().Replace("BJ", ""), "^[0-9]{1,2}$")) return;

            try
            {
                // Both UPDATE statements run in one transaction, so the second (rounding) pass is
                // committed or rolled back together with the first.
                db.BeginTrans();
                string expr1 = "0", cplistbasenumf = "";
                bool iwgcp = sDEBUG.Trim().Equals("Y");

                if (!sPLSZ.Trim().Equals("BJ"))
                {
                    // The digits are appended verbatim, so they must match a column of the derived
                    // table a (YZZ01..YZZ20). The input value is then added to that extension
                    // column.
                    cplistbasenumf = String.Format("a.XLXSBJDYZZ0_YZZ{0}", sPLSZ.Trim().Replace("BJ", ""));

                }
                else
                {
                    // With "BJ", the input value is added to the line's current list-price rate.
                    cplistbasenumf = "XLXSBJDMX_JGBBJJCL";
                }

                // expr1 is the new line amount from list price JGBBJ, quantity BJSL and rate r =
                // input + base, chosen by BJJCLLX. For JGBBJ 100, BJSL 2, r 20: type 1 gives
                // 200/0.8 = 250, type 2 gives 160, type 4 gives 240.
                if (sBJJCLLX.Equals("1"))
                {
                    // r = 100 would divide by zero, and a zero quantity is also forced to amount
                    // 0.
                    expr1 = "RoundFix(case when (:pUpdJGBBJJCL + " + cplistbasenumf + ") = 100  or XLXSBJDMX_BJSL=0 then 0 else XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL/(1- (:pUpdJGBBJJCL + " + cplistbasenumf + ")/100.0) end, 2)";
                }
                else if (sBJJCLLX.Equals("2"))
                {
                    expr1 = "RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL*(1- (:pUpdJGBBJJCL + " + cplistbasenumf + ")/100.0), 2)";
                }
                else if (sBJJCLLX.Equals("3"))
                {
                    // Type 3 ignores quantity: 100/(20/100) = 500; a zero rate gives 0.
                    expr1 = "RoundFix(case when (:pUpdJGBBJJCL + " + cplistbasenumf + ") = 0 then 0 else XLXSBJDMX_JGBBJ/((:pUpdJGBBJJCL + " + cplistbasenumf + ")/100.0) end, 2)";
                }
                else if (sBJJCLLX.Equals("4"))
                {
                    expr1 = "RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL*(1+ (:pUpdJGBBJJCL + " + cplistbasenumf + ")/100.0), 2)";
                }
                else
                {
                    // An unknown type sets every amount to 0.
                    expr1 = "0";
                }

                tsql.Add(" update XLXSBJDMX set ");
                tsql.Add(" XLXSBJDMX_JGBBJJCL = :pUpdJGBBJJCL + " + cplistbasenumf + ",");//表价价差率
                // The amount left after subtracting XLXSBJDMX_TZBJJE is the basis for the unit
                // price and its change below.
                tsql.Add(" XLXSBJDMX_TZQBJJE=RoundFix(" + expr1 + " - XLXSBJDMX_TZBJJE,2),");
                //cpbjmrxsws 产品报价取小数位数，与最低位数比较大的作小数位数。
                tsql.Add(" XLXSBJDMX_CPBJ=case when XLXSBJDMX_BJSL = 0 then 0 else RoundFix((" + expr1 + " - XLXSBJDMX_TZBJJE)/XLXSBJDMX_BJSL," + (CMISproConvert.StrToInt(cpbjmrxsws) > ldata ? CMISproConvert.StrToInt(cpbjmrxsws) : ldata) + " ) end, ");
                // Percent change of the new unit price against XLXSBJDMX_TZQCPBJ; a zero base or
                // zero quantity yields 0 instead of dividing by zero.
                tsql.Add(" XLXSBJDMX_TZCPBJ=RoundFix(case when XLXSBJDMX_TZQCPBJ=0 or XLXSBJDMX_BJSL = 0 then 0 else 100*((" + expr1 + " - XLXSBJDMX_TZBJJE)/XLXSBJDMX_BJSL-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,15),");
                tsql.Add(" XLXSBJDMX_BJJE=" + expr1 + ",");
                if (sBJJCLLX.Equals("1"))
                {
                    // The difference from the rounded list amount has a sign that follows the
                    // type: amount minus list for types 1 and 4, list minus amount for type 2, and
                    // 0 for type 3 or an unknown type.
                    tsql.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + expr1 + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + ldata + "),  ");
                }
                else if (sBJJCLLX.Equals("2"))
                {
                    tsql.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + expr1 + "," + ldata + "), ");
                }
                else if (sBJJCLLX.Equals("3"))
                {
                    tsql.Add("XLXSBJDMX_JGBBJJCE=0,");
                }
                else if (sBJJCLLX.Equals("4"))
                {
                    tsql.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + expr1 + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + ldata + "), ");
                }
                else
                {
                    tsql.Add("XLXSBJDMX_JGBBJJCE=0,");
                }
                // Both statements stamp this marker on every line they change.
                tsql.Add("XLXSBJDMX_BJTJCZ = 'BJJCLTZ',");

                // Cost rate per LJJCLLX. For type 1 with amount 250, CLCB 80 and BJSL 2:
                // 100*(250-160)/250 = 36. Each branch returns 0 where its divisor would be 0.
                if (sLJJCLLX.Equals("1"))
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL =case when (" + expr1 + ")=0.0 then 0.0 else RoundFix(100*((" + expr1 + ")-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + expr1 + "),2) end");
                }
                else if (sLJJCLLX.Equals("2"))
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL =case when (" + expr1 + ")=0.0 then 0.0 else RoundFix(100*((" + expr1 + ")-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + expr1 + "),2) end");
                }
                else if (sLJJCLLX.Equals("3"))
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL =case when (XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)=0.0 then 0.0 else RoundFix(100*((" + expr1 + ")-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                }
                else if (sLJJCLLX.Equals("4"))
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL =case when (" + expr1 + ")=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + expr1 + "),2) end");
                }
                else
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL=0");
                }
                // Derived table a pairs extension rows of XLXSBJDYZZ0 with detail lines of the
                // same bill. The join conditions repeated in WHERE make the LEFT JOIN act as an
                // inner join, so lines without an extension row are not changed by this statement.
                tsql.Add(" from ");
                tsql.Add(" ( ");
                tsql.Add(" SELECT XLXSBJDYZZ0_BJDID,XLXSBJDYZZ0_XH as XH,");
                tsql.Add("   XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04,XLXSBJDYZZ0_YZZ05, ");
                tsql.Add(" \tXLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10, ");
                tsql.Add("   XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14,XLXSBJDYZZ0_YZZ15, ");
                tsql.Add(" \tXLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20 ");
                tsql.Add("   FROM XLXSBJDYZZ0 ");
                tsql.Add("   LEFT JOIN XLXSBJDMX ON XLXSBJDMX_BJDID = XLXSBJDYZZ0_BJDID AND XLXSBJDMX_XH = XLXSBJDYZZ0_XH ");
                tsql.Add("\tWHERE 1 = 1   ");
                tsql.Add("   and XLXSBJDMX_BJDID=XLXSBJDYZZ0_BJDID ");
                tsql.Add("   and XLXSBJDMX_XH=XLXSBJDYZZ0_XH ");
                tsql.Add("   and XLXSBJDYZZ0_BJDID=:pBJDID ");
                // Lines with XLXSBJDMX_BJSDBZ = 'Y' are skipped; a NULL there also fails <> and is
                // skipped.
                tsql.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                if (iwgcp) {
                    tsql.Add("   and isnull(XLXSBJDMX_WGCPBZ, 'N') = 'Y' ");
                }
                tsql.Add(" ) a ");
                // The outer filter ties each updated line to its row in a by XH and repeats the
                // bill, row-list and flag filters.
                tsql.Add(" where XLXSBJDMX_BJDID=:pBJDID  ");
                tsql.Add(" and a.XH=XLXSBJDMX_XH ");
                if (!rows.Trim().Equals("")) tsql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", rows));
                tsql.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                if (iwgcp) {
                    tsql.Add("   and isnull(XLXSBJDMX_WGCPBZ, 'N') = 'Y' ");
                }
                
                // values[1] is the rate increment bound to :pUpdJGBBJJCL and used in every expr1
                // variant.
                tsql.ParamByName("pUpdJGBBJJCL").Value = CMISproConvert.StrToFloat(values[1]);
                tsql.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(tsql);


                // cpbj is the final amount after snapping the unit price to the step. With step
                // 0.01, CPBJ 12.3456 and BJSL 2: 12.35*2 = 24.70, plus XLXSBJDMX_TZBJJE.
                string cpbj = String.Format("(RoundFix(RoundFix(XLXSBJDMX_CPBJ/{0},0)*{0}*XLXSBJDMX_BJSL,2)+XLXSBJDMX_TZBJJE)", sljjzxz);

                tsql.Clear();
                tsql.Add(" update XLXSBJDMX set ");
                // Snaps the unit price to a multiple of the step. The other expressions repeat
                // this rounding of CPBJ rather than reading the new value.
                tsql.Add(String.Format(" XLXSBJDMX_CPBJ=RoundFix(XLXSBJDMX_CPBJ/{0},0)*{0},", sljjzxz));
                tsql.Add(String.Format(" XLXSBJDMX_TZCPBJ=case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*RoundFix((RoundFix(XLXSBJDMX_CPBJ/{0},0)*{0}-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ,15) end,", sljjzxz));
                tsql.Add(String.Format(" XLXSBJDMX_TZQBJJE=RoundFix(RoundFix(XLXSBJDMX_CPBJ/{0},0)*{0}*XLXSBJDMX_BJSL,2),", sljjzxz));
                // The two XJ fields are reset to 0 on every line this pass touches.
                tsql.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                tsql.Add(" XLXSBJDMX_BJJE=" + cpbj + ",");
                // The stored rate is recomputed from the snapped amount by the same type, so it
                // matches the final price. For example type 1 with list 200 and amount 250.02
                // gives 100*50.02/250.02 ≈ 20.01.
                if (sBJJCLLX.Equals("1"))
                {
                    tsql.Add("XLXSBJDMX_JGBBJJCL =case when " + cpbj + "=0.0 then 0.0 else RoundFix(100*(" + cpbj + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + cpbj + "),2) end,");
                    tsql.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + cpbj + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + ldata + "), ");
                }
                else if (sBJJCLLX.Equals("2"))
                {
                    tsql.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + cpbj + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    tsql.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + cpbj + "," + ldata + "), ");
                }
                else if (sBJJCLLX.Equals("3"))
                {
                    // Type 3 stores the inverse ratio, list amount over final amount times 100,
                    // and no difference.
                    tsql.Add("XLXSBJDMX_JGBBJJCL =case when " + cpbj + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + cpbj + "),2) end,");
                    tsql.Add("XLXSBJDMX_JGBBJJCE =0, ");
                }
                else if (sBJJCLLX.Equals("4"))
                {
                    tsql.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + cpbj + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    tsql.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + cpbj + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + ldata + "), ");
                }
                else
                {
                    tsql.Add("XLXSBJDMX_JGBBJJCL=0,");
                    tsql.Add("XLXSBJDMX_JGBBJJCE=0,");
                }
                tsql.Add("XLXSBJDMX_BJTJCZ = 'BJJCLTZ',");

                // The cost rate is recomputed from the snapped amount with the same LJJCLLX
                // formulas as in the first statement.
                if (sLJJCLLX.Equals("1"))
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL =case when " + cpbj + "=0.0 then 0.0 else RoundFix(100*(" + cpbj + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + cpbj + "),2) end");
                }
                else if (sLJJCLLX.Equals("2"))
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL =case when " + cpbj + "=0.0 then 0.0 else RoundFix(100*(" + cpbj + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + cpbj + "),2) end");
                }
                else if (sLJJCLLX.Equals("3"))
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + cpbj + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                }
                else if (sLJJCLLX.Equals("4"))
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL =case when " + cpbj + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + cpbj + "),2) end");
                }
                else
                {
                    tsql.Add("XLXSBJDMX_CLCBJCL=0");
                }



                // This pass reads XLXSBJDMX alone, so it also reaches lines that match the filters
                // but have no XLXSBJDYZZ0 row.
                tsql.Add(" from XLXSBJDMX");
                tsql.Add(" where XLXSBJDMX_BJDID=:pBJDID  ");
                if (!rows.Trim().Equals("")) tsql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", rows));
                tsql.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                if (iwgcp) {
                    tsql.Add("   and isnull(XLXSBJDMX_WGCPBZ, 'N') = 'Y' ");
                }
               
                tsql.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(tsql);

                // Changes are committed only after both statements succeed.
                db.CommitTrans();
            }
            
            catch (Exception e2)
            {
                // Any failure shows the exception text and undoes both statements.
                ShowMessage("批量调价-表价价差率出现错误，请联系系统管理员！" + e2);
                db.RollbackTrans();
            }
            // The grid reload runs after either commit or rollback; the early returns above skip
            // it.
            btnRefreshDRBJDMX_Click(null, null);
        }

        /// <summary>
        /// 批量刷新零价价差率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefreshLJJCL_Click(object sender, EventArgs e)
        {
            // The same category record also supplies the ZDXJJCLLX type, the JYF, YFWLID and BJHYF
            // settings and the decimal count, all passed on to BatchUpdateCostRatio.
            ComponentCategoryInfo xlxsbjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());//取销零销售报价分类信息

            string sBJDID = txtBJDID.Text.Trim();
            string sBJJCLLX = xlxsbjflxx.XLXSBJFL_BJJCLLX;
            string sLJJCLLX = xlxsbjflxx.XLXSBJFL_LJJCLLX;

            string sZDXJJCLLX = xlxsbjflxx.XLXSBJFL_ZDXJJCLLX;
            string sBJJYF = xlxsbjflxx.XLXSBJFL_JYF;
            string sBJYFWLID = xlxsbjflxx.XLXSBJFL_YFWLID;
            string sBJHYF = xlxsbjflxx.XLXSBJFL_BJHYF;
            string sPRODGROUPID = CategoryCombo.SelectedValue.Trim();
            string sCPBJMRXSWS = xlxsbjflxx.XLXSBJFL_CPBJMRXSWS;

            string txtvalue = txtTZZ.Value;
            string[] values = txtvalue.Split('|');
            // This handler needs exactly five parts: scope flag, adjust mode, rate, and two
            // reference settings.
            if (values.Length != 5) return;

            // Here the first part itself is the scope flag ("N" = checked rows), instead of
            // txtPLSZAll as in the list-price handler.
            string sPLSZ = values[0].Trim();
            string sTZFS = values[1].Trim();

            double dJGBBJJCL = CMISproConvert.StrToFloat(values[2]);

            string sREFTOXLDY = values[3].Trim();
            string sWLREFTOXLDY = values[4].Trim();

            // values[4] must contain at least one comma; its first and second items each become a
            // Y/N switch.
            bool yyjqsl = sWLREFTOXLDY.Split(',')[0].Equals("Y");
            bool csync = sWLREFTOXLDY.Split(',')[1].Equals("Y");

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);

            string rows = "";
            if (sPLSZ.Equals("N"))
            {
                if ((!grdQuotationItems.CheckBox) || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                {
                    return;
                }

                string[] grdrows = grdQuotationItems.CheckedRows.Split(',');
                string irow, str;
                int iirow;
                for (int i = 0; i < grdrows.Length; ++i)
                {
                    irow = grdrows[i];
                    iirow = CMISproConvert.StrToInt(irow.Trim());
                    str = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iirow);
                    if (!str.Equals("") && !str.Equals("0"))
                    {
                        rows += str + ",";
                    }
                }
                rows = rows.TrimEnd(',');
                if (rows.Equals(""))
                    return;
            }

            // Same clamp of BJU002 to 0..8 (default 5). Both the clamped value and the raw option
            // string are passed on.
            int ldata = !string.IsNullOrEmpty(GetOption("BJU002")) ? CMISproConvert.StrToInt(GetOption("BJU002")) : 5;
            if (ldata < 0) ldata = 0;
            else if (ldata > 8) ldata = 8;

            string debug = "";
            // All rate logic runs in BatchUpdateCostRatio. Any text it returns through debug is
            // shown to the user before the grid reloads.
            BatchUpdateCostRatio(rows, 0, sBJDID, sPRODGROUPID, dJGBBJJCL, sREFTOXLDY, sTZFS, sBJJCLLX, sLJJCLLX, sZDXJJCLLX, sBJJYF, sBJYFWLID, sBJHYF, sCPBJMRXSWS, ldata, GetOption("BJU002"), yyjqsl,csync, ref debug);
            if (!debug.Equals(""))
            {
                this.ShowMessage(debug);
            }
            btnOnlyRefresh_Click(null, null);

        }
        /// <summary>
        /// 批量重设销价价差率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefreshBJXJ_Click(object sender, EventArgs e)
        {
            ComponentCategoryInfo xlxsbjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());//取销零销售报价分类信息

            string sBJDID = txtBJDID.Text.Trim();
            string sBJJCLLX = xlxsbjflxx.XLXSBJFL_BJJCLLX;
            string sLJJCLLX = xlxsbjflxx.XLXSBJFL_LJJCLLX;
            string sBJXJ = xlxsbjflxx.XLXSBJFL_ZDXJJCLLX;
            string sBJJYF = xlxsbjflxx.XLXSBJFL_JYF;
            string sBJYFWLID = xlxsbjflxx.XLXSBJFL_YFWLID;
            string sBJHYF = xlxsbjflxx.XLXSBJFL_BJHYF;
            string sCPBJMRXSWS = xlxsbjflxx.XLXSBJFL_CPBJMRXSWS;

            string txtvalue = txtTZZ.Value;
            string[] values = txtvalue.Split('|');
            // This handler needs exactly four parts: scope flag, two numbers and a reference
            // setting.
            if (values.Length != 4) return;

            string sPLSZ = values[0].Trim();

            // Unparseable numbers fall back to 0 through the second argument.
            double dXJ = CMISproConvert.StrToFloat(values[1].Trim(), 0);
            double dXJ2 = CMISproConvert.StrToFloat(values[2].Trim(), 0);
            string sREFTOXLDY = values[3].Trim();




            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);

            string rows = "";
            if (sPLSZ.Equals("N"))
            {
                if ((!grdQuotationItems.CheckBox) || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                {
                    return;
                }

                string[] grdrows = grdQuotationItems.CheckedRows.Split(',');
                string irow, str;
                int iirow;
                for (int i = 0; i < grdrows.Length; ++i)
                {
                    irow = grdrows[i];
                    iirow = CMISproConvert.StrToInt(irow.Trim());
                    str = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iirow);
                    if (!str.Equals("") && !str.Equals("0"))
                    {
                        rows += str + ",";
                    }
                }
                rows = rows.TrimEnd(',');
                if (rows.Equals(""))
                    return;
            }

            string debugstr = "";

            // BatchUpdateQuotePrice gets the raw BJU002 option rather than a clamped decimal
            // count, and reports messages through debugstr.
            BatchUpdateQuotePrice(rows, 0, sBJDID, CategoryCombo.SelectedValue.Trim(), sBJJCLLX, sLJJCLLX, sBJXJ, sBJJYF, sBJYFWLID, sBJHYF, sCPBJMRXSWS, GetOption("BJU002"), sREFTOXLDY, dXJ, dXJ2, ref debugstr);

            if (!debugstr.Equals(""))
            {
                this.ShowMessage(debugstr);
            }
            btnOnlyRefresh_Click(null, null);

        }

        /// <summary>
        /// 批量刷新标准报价按钮功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefreshPLTZBZ_Click(object sender, EventArgs e)
        {

            string rows = "";
            // The scope rule is the same as in the list-price handler. Empty rows means the whole
            // bill, and the last argument is "Y" when XLBJDUtils.IsAutoDiscounted accepts the ID
            // in txtPLSZBZID.
            if (txtPLSZAll.Value.Trim().Equals("N"))
            {
                if ((!grdQuotationItems.CheckBox) || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                {
                    return;
                }

                string[] grdrows = grdQuotationItems.CheckedRows.Split(',');
                string irow, str;
                int iirow;
                for (int i = 0; i < grdrows.Length; ++i)
                {
                    irow = grdrows[i];
                    iirow = CMISproConvert.StrToInt(irow.Trim());
                    str = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iirow);
                    if (!str.Equals("") && !str.Equals("0"))
                    {
                        rows += str + ",";
                    }
                }
                rows = rows.TrimEnd(',');
                if (rows.Equals(""))
                    return;
            }

            //批量刷新报价标准
            UpdateBJCPByXLBZID(txtBJDID.Text.Trim(), rows, XLBJDUtils.IsAutoDiscounted(txtPLSZBZID.Value.Trim()) ? "Y" : "N");
        }
        #endregion
        
        /// <summary>
        /// Needs at least one checked row, and otherwise only shows a prompt. It forces checked-row
        /// scope, then opens XLBJD_MX_BJCPInfo.aspx in a dialog with the bill ID, the scope value
        /// and the client IDs of txtPLSZKHWLID, txtPLSZAll and btnRefreshKHWL.
        /// </summary>
        protected void btnKHWL_Click(object sender, EventArgs e)
        {
            if (!grdQuotationItems.CheckBox || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
            {
                ShowMessage("请勾选记录！");
            }
            else
            {
                // Setting "N" before the dialog opens means handlers that read txtPLSZAll later
                // act only on the checked rows.
                txtPLSZAll.Value = "N";
                TPageParams page = new TPageParams();
                page.UrlPath = "XLBJD_MX_BJCPInfo.aspx";
                page.AddString("PLSZAll", txtPLSZAll.Value);
                page.AddString("txtPLSZKHWLID", txtPLSZKHWLID.ClientID);
                page.AddString("BJDID", txtBJDID.Text.Trim());
                page.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                page.AddString("btnRefreshKHWL", btnRefreshKHWL.ClientID);
                OpenDialog(page);
            }
        }

    }
}
