/*
 * Recalculates cable quotation lines and keeps the quotation page's grid, totals and suggestion
 * lists in step with the database. The grid's CalculateField handler and the copper-price change
 * handler first fetch base prices through XLBJDUtils.GetBJDMXBaseJG. They then call the CalcRow
 * overloads, which differ only in how a field is read: from a grid row, a DataRow or a dictionary.
 * CalcRow turns the list price into the product price through the factors listed in txtBJDYZ, then
 * derives amounts, overrun figures, the minimum price and the settlement price, with type codes
 * taken from the category chosen in CategoryCombo. GetBJDMX adds the result and TZYZ_ columns so
 * the grid can hold these values, and AfterSave writes the TZYZ_ values of new and edited rows
 * into XLXSBJDYZZ0. DoAfterCalcCPBJ holds an older form of the same ratio rules, applied to
 * CalculateFieldEventArgs, with a changed-field record for every result.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PdfSharp.Pdf;
using System.Collections.Generic;
using System.Text;

using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.N_ORGMANAGE;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.Data;
using BraraRia.N_PUBLIC.N_BCBillConfig;
using System.Data.SqlClient;
using BraraRia.N_COMPRESS;

using Number = System.Double;
using DataTable = System.Data.DataTable;




namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 页面类
    /// </summary>
    public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
    {
        #region//自定义事件

        /// <summary>
        /// 根据线缆型号和规格查询XLGGB_XLGGDW
        /// </summary>
        /// <param name="sXLXHID">线缆型号</param>
        /// <param name="sXLGGID">线缆规格</param>
        /// <returns>返回XLGGB_XLGGDW，无记录时返回空串</returns>
        private string GetXLGGDW(string sXLXHID, string sXLGGID)
        {
            // Each query in this file opens the DBERP database through TContextDatabases and
            // builds its text with SqlBuilder, binding every :p name through ParamByName after the
            // text that contains it has been added.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Clear();
            // The subquery picks the precision rule of the cable model. If it matches no model, no
            // row is returned and the method gives an empty string.
            tSql.Add("select XLGGB_XLGGDW from XLGGB where XLGGB_XLGGID=:pXLGGID and XLGGB_XLGGJDGZ=(select XLXHB_XLGGJDGZ  from XLXHB where XLXHB_XLXHID=:pXLXHID)");
            tSql.ParamByName("pXLXHID").Value = sXLXHID;
            // Specifications are stored with the multiplication sign, so an asterisk typed by the
            // user is converted before the lookup.
            tSql.ParamByName("pXLGGID").Value = sXLGGID.Replace("*", "×");

            DataSet ds = db.OpenDataSet(tSql);


            // The query has no order by, so if several specification rows matched, the one
            // returned would be whichever the database lists first.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The first column of the first row is trimmed before it is returned, so a padded
                // database value and an empty string both come back without trailing spaces.
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";

        }

        /// <summary>
        /// 计算后生产的的动作
        /// </summary>
        /// <param name="e">计算后返回的结果集</param>
        /// <param name="bBJSDBZ">报价手动标志</param>
        /// <param name="dCLCB">材料成本</param>
        /// <param name="dBJDHQCLCB">报价单获取到的成本</param>
        /// <param name="dCPJJ">产品进价</param>
        /// <param name="dCPBJ">产品报价</param>
        /// <param name="dBJSL">报价数量</param>
        /// <param name="sCPBJMRXSWS">产品报价明细小数位数</param>
        private void DoAfterCalcCPBJ(CalculateFieldEventArgs e, bool bBJSDBZ, double dCLCB, double dBJDHQCLCB,
            double dCPJJ, double dCPBJ, double dBJSL, string sCPBJMRXSWS, ref Dictionary<string, string> dicChangedField)
        {
            // The category comes from the master record's cbxBJFLID field, while CalcRow reads
            // CategoryCombo. Its three type codes (BJJCLLX, LJJCLLX, BJLJJCLLX) select every
            // formula below, and each is compared after Trim as an exact string.
            ComponentCategoryInfo entityBJFLXX = XLBJDUtils.GetBJFLXX(e.MasterDataSet["cbxBJFLID"].Trim());
            // All results start at 0. A type code that matches no branch therefore leaves its
            // amount or ratio at 0 in the result pairs, and no error is raised.
            double dTZBL = 0; //填制比例

            double dTZQBJJE = 0;//填制前报价金额
            double dBJJE = 0; //报价金额
            double dJGBBJJCE = 0;//结构禁超金额
            double dJGBBJJCL = 0;//结构禁超比例
            double dJGBSTHJJE = 0;//结余投入禁超金额
            double dCPJJJE = 0;//进价金额
            double dCPJJJEQZ = 0;//进价金额（取整）
            double dCLCBJCL = 0; //材料成本禁超比例
            double dBJLJJCL = 0;//结余累计禁超比例 
            double dSJBJ = 0;//实际报价
            double dCPCBZF = 0;//产品材料成本总和
            double dCPBJZF = 0;//产品报价总和

            // With bBJSDBZ false, the price comes from the row's stored adjustment ratio. With it
            // true, the price typed in the row is kept and the ratio is derived from it. Both
            // branches write the same amount, overrun and ratio fields. Only this branch writes
            // the subtotal difference fields and the source markers, and only the other branch
            // writes TZCPBJ.
            if (!bBJSDBZ)//[目标利润录入]
            {
                // dCPBJ still holds the price before adjustment at this point. That is why it is
                // stored as TZQCPBJ here, before the next statements overwrite it with the
                // adjusted price.
                e.ResultPairs.Add("XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());

                dTZBL = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZCPBJ"].ToString().Trim(), 0);
                // The adjustment ratio is a percentage, so 5 raises the price by 5%: 100 × (1 +
                // 5/100) = 105 before rounding to the configured number of decimals. A missing or
                // unparsable ratio counts as 0 and leaves the price unchanged.
                dCPBJ = XLBJDUtils.RoundSZ(dCPBJ * (1 + dTZBL / (100)), CMISproConvert.StrToInt(sCPBJMRXSWS));
                // Example: a quantity of 10 at an adjusted price of 10.505 gives 105.05 after the
                // two-decimal rounding. An empty quantity field reads as 0 and gives an amount of
                // 0.
                dTZQBJJE = NumberUtils.RoundX(
                    (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0) * dCPBJ)
                    , 2);
                // TZBJJE is read as a plain number, so an empty field adds nothing to the line
                // amount.
                dCPBJZF = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0); //-产品报价总和
                // The line amount is quantity × adjusted price, rounded to two decimals, plus the
                // separately stored adjustment amount. Every overrun ratio below is based on this
                // amount, so any change here moves all of them.
                dBJJE = dTZQBJJE + dCPBJZF; //报价金额

                dJGBBJJCE = 0;
                // The sign depends on the category's overrun type. Types 1 and 4 give amount minus
                // cost, type 2 gives cost minus amount, and type 3 or any other value leaves 0.
                // Here the cost side is rounded to two decimals. The unrounded variant below feeds
                // the ratio.
                if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("1"))//[销售成本累计超]
                    dJGBBJJCE = dBJJE - NumberUtils.RoundX(dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0))
                    , 2); //- 禁超
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("2"))//[累计禁超]
                    dJGBBJJCE = NumberUtils.RoundX(dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0))
                    , 2) - dBJJE; //- 禁超
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("4"))//[进价累计禁超]
                    dJGBBJJCE = dBJJE - NumberUtils.RoundX(dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0))
                    , 2); //- 禁超

                // This repeats the sign rules of the overrun amount without rounding the cost
                // side. Example: a purchase price of 3.333 and a quantity of 3 give a cost of
                // 9.999. The overrun amount above uses 10.00, while this numerator uses 9.999.
                dJGBSTHJJE = 0;
                if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("1"))//[销售成本累计超]
                    dJGBSTHJJE = dBJJE - dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0));
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("2"))//[累计禁超]
                    dJGBSTHJJE = dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0)) - dBJJE;
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("4"))//[进价累计禁超]
                    dJGBSTHJJE = dBJJE - dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0));


                // dCPJJJE is the unit purchase price times the quantity, unrounded, and dCPJJJEQZ
                // is the same value rounded to two decimals. Types 2 and 4 of the overrun ratio
                // divide by the first, and the accumulated ratio further down divides by the
                // second.
                dCPJJJE = dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0));
                dCPJJJEQZ = NumberUtils.RoundX(dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0)), 2);

                //存入禁超比例
                dJGBBJJCL = 0;
                // Each type has its own divisor. Types 1 and 3 divide by the line amount, and
                // types 2 and 4 divide by the unrounded purchase amount. A zero divisor leaves the
                // ratio at 0. For example, with an amount of 120 and a cost of 100, type 1 gives
                // 20 × 100 / 120 = 16.67.
                if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("1"))//[销售成本累计超]
                {
                    if (dBJJE != 0)
                        dJGBBJJCL = NumberUtils.RoundX((dJGBSTHJJE * 100) / dBJJE, 2);
                }
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("2"))//[累计禁超]
                {
                    if (dCPJJJE != 0)
                    {
                        dJGBBJJCL = NumberUtils.RoundX((dJGBSTHJJE * 100) / dCPJJJE, 2);
                    }
                }
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("3"))//[实收成本累计超]
                {
                    // Type 3 reports the purchase amount as a percentage of the line amount rather
                    // than a margin. A purchase amount of 80 against a line amount of 100 gives
                    // 80.
                    if (dBJJE != 0)
                        dJGBBJJCL = NumberUtils.RoundX((dCPJJJE * 100) / dBJJE, 2);
                }
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("4"))//[进价累计禁超]
                {
                    if (dCPJJJE != 0)
                    {
                        dJGBBJJCL = NumberUtils.RoundX((dJGBSTHJJE * 100) / dCPJJJE, 2);
                    }
                }


                dCLCBJCL = 0;
                // The material-cost ratio is driven by a second category setting, not by the one
                // above. Type 1 uses the material cost passed in, while types 2 to 4 use the cost
                // taken from the quotation. Type 3 divides by that cost total instead of by the
                // amount. Type 4 reports cost as a share of the amount, not the margin.
                if (entityBJFLXX.XLXSBJFL_LJJCLLX.Trim().Equals("1"))//[销售成本累计超]
                {
                    // Example for type 1: a line amount of 100, a material cost of 6 and a
                    // quantity of 10 give 100 − 60 = 40 and a ratio of 40 × 100 / 100 = 40.
                    dSJBJ = dBJJE - dCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0);

                    if (dBJJE != 0)
                    {
                        dCLCBJCL = NumberUtils.RoundX((dSJBJ * 100) / dBJJE, 2);
                    }
                }
                else if (entityBJFLXX.XLXSBJFL_LJJCLLX.Trim().Equals("2"))//[累计禁超]
                {
                    dSJBJ = dBJJE - dBJDHQCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0);

                    if (dBJJE != 0)
                    {
                        dCLCBJCL = NumberUtils.RoundX((dSJBJ * 100) / dBJJE, 2);
                    }
                }
                else if (entityBJFLXX.XLXSBJFL_LJJCLLX.Trim().Equals("3"))//[实收成本累计超]
                {
                    dSJBJ = dBJJE - dBJDHQCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0);

                    // The divisor is the quotation cost times the quantity, and it is checked for
                    // zero. A row with no quantity or no quotation cost therefore keeps a ratio of
                    // 0 instead of dividing by zero.
                    if ((dBJDHQCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0))
                        != 0)
                    {
                        dCLCBJCL = NumberUtils.RoundX((dSJBJ * 100) / (dBJDHQCLCB
                    * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0)), 2);
                    }
                }
                else if (entityBJFLXX.XLXSBJFL_LJJCLLX.Trim().Equals("4"))//[进价累计禁超]
                {
                    // Example for type 4: a quotation cost of 6 and a quantity of 10 give 60,
                    // which against a line amount of 100 gives 60.
                    dSJBJ = dBJDHQCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0);
                    if (dBJJE != 0)
                    {
                        dCLCBJCL = NumberUtils.RoundX((dSJBJ * 100) / dBJJE, 2);
                    }
                }


                dBJLJJCL = 0;
                // This ratio uses the rounded purchase amount as its base, so it matches the
                // two-decimal figure shown to the user. For example, with a purchase amount of 200
                // and a quotation cost of 150, the result is (200 − 150) / 200 × 100 = 25.
                if (entityBJFLXX.XLXSBJFL_BJLJJCLLX.Trim().Equals("1"))
                {
                    if (dCPJJJEQZ != 0)
                    {
                        dBJLJJCL = NumberUtils.RoundX(((dCPJJJEQZ - (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0)
                                * dBJDHQCLCB)) / dCPJJJEQZ * 100), 2);
                    }

                }

                // CPBJXJ is read from the row, and an empty subtotal reads as 0. In that case the
                // difference below is simply the adjusted price made negative, for example −104
                // for a price of 104.
                dCPCBZF = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CPBJXJ"].ToString().Trim(), 0);
                // The difference is the line subtotal minus the adjusted unit price. It is
                // returned only in this mode, together with zeroed subtotal fields.
                double dCPBJKD = dCPCBZF - dCPBJ;

                // Both subtotal difference fields are reset to the string 0 on every recalculation
                // in this mode, whatever the row held before.
                e.ResultPairs.Add("XLXSBJDMX_BJXJKD", "0");
                e.ResultPairs.Add("XLXSBJDMX_BJXJJJ", "0");
                e.ResultPairs.Add("XJBJCE", dCPBJKD.ToString());

                e.ResultPairs.Add("XLXSBJDMX_CPBJ", dCPBJ.ToString().Trim());
                // These two keys carry a trailing space in the result pairs but not in the
                // changed-field list. Both spellings are matched by whatever reads them, so they
                // must be kept as they are.
                e.ResultPairs.Add("XLXSBJDMX_BJLY ", "JGBBJ");
                e.ResultPairs.Add("XLXSBJDMX_BJTJCZ ", "TJYZJS");
                e.ResultPairs.Add("XLXSBJDMX_TZQBJJE", dTZQBJJE.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_BJJE", dBJJE.ToString().Trim());
                // The unit price after adjustment is the amount divided by the quantity. A zero
                // quantity gives 0 instead of infinity.
                e.ResultPairs.Add("TZHDJ", (dBJSL == 0 ? 0 : dBJJE / dBJSL).ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", dJGBBJJCL.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", dJGBBJJCE.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", dCLCBJCL.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_JGBBJLJJCL", dBJLJJCL.ToString().Trim());
                // Every recalculation resets the manual flag for material-cost overrun to N, so a
                // ratio entered by hand is overridden here.
                e.ResultPairs.Add("XLXSBJDMX_CLCBJCLSDBZ", "N");//材料成本禁超手动标志


                // Each result is also recorded in dicChangedField with the same formatted string
                // as its result pair. Changing the formatting of one without the other would make
                // the two disagree.
                AddChangedField(dicChangedField, "XLXSBJDMX_CPBJ", dCPBJ.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_TZQBJJE", dTZQBJJE.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_BJJE", dBJJE.ToString().Trim());
                AddChangedField(dicChangedField, "TZHDJ", (dBJSL == 0 ? 0 : dBJJE / dBJSL).ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCL", dJGBBJJCL.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCE", dJGBBJJCE.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_CLCBJCL", dCLCBJCL.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJLJJCL", dBJLJJCL.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_CLCBJCLSDBZ", "N");
                AddChangedField(dicChangedField, "XLXSBJDMX_BJLY", "JGBBJ");
                AddChangedField(dicChangedField, "XLXSBJDMX_BJTJCZ", "TJYZJS");
            }
            else
            {
                // In manual mode the calculated price dCPBJ is stored as the price before
                // adjustment. The row's typed CPBJ, read next as dCPBJ1, becomes the price used
                // for every amount.
                e.ResultPairs.Add("XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());

                double dCPBJ1 = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CPBJ"].ToString().Trim(), 0);
                // In manual-price mode the ratio runs the other way: it is derived from the price
                // the user typed against the calculated price. For example, a calculated price of
                // 100 and a typed price of 105 give (105 − 100) × 100 / 100 = 5. A zero calculated
                // price yields 0 rather than a division by zero.
                dTZBL = dCPBJ == 0 ? 0 : (((dCPBJ1 - dCPBJ) * 100) / dCPBJ);
                // Amounts in this branch use the typed price. Example: a quantity of 4 at a typed
                // price of 105 gives 420.00 before the adjustment amount is added.
                dTZQBJJE = NumberUtils.RoundX(
                    (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0) * dCPBJ1)
                    , 2);
                dCPBJZF = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0); //-产品报价总和
                dBJJE = dTZQBJJE + dCPBJZF; //报价金额

                // From here to the accumulated ratio the formulas repeat the automatic branch
                // exactly; only the line amount differs, because it was built from the typed
                // price. A change to the overrun rules in one branch needs the same change in the
                // other, or the two modes give different ratios for the same amounts.
                dJGBBJJCE = 0;
                if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("1"))//[销售成本累计超]
                    dJGBBJJCE = dBJJE - NumberUtils.RoundX(dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0))
                    , 2); //- 禁超
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("2"))//[累计禁超]
                    dJGBBJJCE = NumberUtils.RoundX(dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0))
                    , 2) - dBJJE; //- 禁超
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("4"))//[进价累计禁超]
                    dJGBBJJCE = dBJJE - NumberUtils.RoundX(dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0))
                    , 2); //- 禁超

                dJGBSTHJJE = 0;
                if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("1"))//[销售成本累计超]
                    dJGBSTHJJE = dBJJE - dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0));
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("2"))//[累计禁超]
                    dJGBSTHJJE = dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0)) - dBJJE;
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("4"))//[进价累计禁超]
                    dJGBSTHJJE = dBJJE - dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0));


                dCPJJJE = dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0));
                dCPJJJEQZ = NumberUtils.RoundX(dCPJJ * (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0)), 2);

                //存入禁超比例
                dJGBBJJCL = 0;
                if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("1"))//[销售成本累计超]
                {
                    if (dBJJE != 0)
                        dJGBBJJCL = NumberUtils.RoundX((dJGBSTHJJE * 100) / dBJJE, 2);
                }
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("2"))//[累计禁超]
                {
                    if (dCPJJJE != 0)
                    {
                        dJGBBJJCL = NumberUtils.RoundX((dJGBSTHJJE * 100) / dCPJJJE, 2);
                    }
                }
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("3"))//[实收成本累计超]
                {
                    if (dBJJE != 0)
                        dJGBBJJCL = NumberUtils.RoundX((dCPJJJE * 100) / dBJJE, 2);
                }
                else if (entityBJFLXX.XLXSBJFL_BJJCLLX.Trim().Equals("4"))//[进价累计禁超]
                {
                    if (dCPJJJE != 0)
                    {
                        dJGBBJJCL = NumberUtils.RoundX((dJGBSTHJJE * 100) / dCPJJJE, 2);
                    }
                }


                dCLCBJCL = 0;
                if (entityBJFLXX.XLXSBJFL_LJJCLLX.Trim().Equals("1"))//[销售成本累计超]
                {
                    dSJBJ = dBJJE - dCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0);

                    if (dBJJE != 0)
                    {
                        dCLCBJCL = NumberUtils.RoundX((dSJBJ * 100) / dBJJE, 2);
                    }
                }
                else if (entityBJFLXX.XLXSBJFL_LJJCLLX.Trim().Equals("2"))//[累计禁超]
                {
                    dSJBJ = dBJJE - dBJDHQCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0);

                    if (dBJJE != 0)
                    {
                        dCLCBJCL = NumberUtils.RoundX((dSJBJ * 100) / dBJJE, 2);
                    }
                }
                else if (entityBJFLXX.XLXSBJFL_LJJCLLX.Trim().Equals("3"))//[实收成本累计超]
                {
                    dSJBJ = dBJJE - dBJDHQCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0);

                    if ((dBJDHQCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0))
                        != 0)
                    {
                        dCLCBJCL = NumberUtils.RoundX((dSJBJ * 100) / (dBJDHQCLCB
                    * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0)), 2);
                    }
                }
                else if (entityBJFLXX.XLXSBJFL_LJJCLLX.Trim().Equals("4"))//[进价累计禁超]
                {
                    dSJBJ = dBJDHQCLCB * CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0);
                    if (dBJJE != 0)
                    {
                        dCLCBJCL = NumberUtils.RoundX((dSJBJ * 100) / dBJJE, 2);
                    }
                }


                dBJLJJCL = 0;
                if (entityBJFLXX.XLXSBJFL_BJLJJCLLX.Trim().Equals("1"))
                {
                    if (dCPJJJEQZ != 0)
                    {
                        dBJLJJCL = NumberUtils.RoundX(((dCPJJJEQZ - (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0)
                                * dBJDHQCLCB)) / dCPJJJEQZ * 100), 2);
                    }

                }

                // The ratio is rounded before it is formatted with six decimals, so a value such
                // as 4.9999999999 is written as 5.000000. The same string goes into both the
                // result pairs and the changed-field list.
                dTZBL = NumberUtils.RoundX(dTZBL, 15);
                // F6 always writes six decimals, so a ratio of 4.5 is stored as 4.500000, and the
                // same text goes into the changed-field list.
                e.ResultPairs.Add("XLXSBJDMX_TZCPBJ", dTZBL.ToString("F6").Trim());
                e.ResultPairs.Add("XLXSBJDMX_CPBJ", dCPBJ1.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_TZQBJJE", dTZQBJJE.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_BJJE", dBJJE.ToString().Trim());
                e.ResultPairs.Add("TZHDJ", (dBJSL == 0 ? 0 : dBJJE / dBJSL).ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", dJGBBJJCL.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", dJGBBJJCE.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", dCLCBJCL.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_JGBBJLJJCL", dBJLJJCL.ToString().Trim());
                e.ResultPairs.Add("XLXSBJDMX_CLCBJCLSDBZ", "N");//材料成本禁超手动标志


                AddChangedField(dicChangedField, "XLXSBJDMX_TZCPBJ", dTZBL.ToString("F6").Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_CPBJ", dCPBJ1.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_TZQBJJE", dTZQBJJE.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_BJJE", dBJJE.ToString().Trim());
                AddChangedField(dicChangedField, "TZHDJ", (dBJSL == 0 ? 0 : dBJJE / dBJSL).ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCL", dJGBBJJCL.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCE", dJGBBJJCE.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_CLCBJCL", dCLCBJCL.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJLJJCL", dBJLJJCL.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_CLCBJCLSDBZ", "N");//材料成本禁超手动标志
            }
        }
        #endregion//――――――自定义事件

        #region//――――――加载
        /// <summary>
        /// 读取用户和组的数据信息
        /// </summary>
        private void LoadUserandGroup()//读取用户和组的数据信息
        {
            //定义数据库及SQL
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            // The builder is declared outside the try block so that the finally block can publish
            // whatever was appended, including when an exception interrupts the loop.
            System.Text.StringBuilder strKH = new System.Text.StringBuilder();
            try
            {

                SqlBuilder sql = new SqlBuilder(db);
                //读取数据库，得到默认值
                DataSet ds;
                String KHJSLY = "";
                // The configuration record is read again on each call, and LoadXMGroup makes its
                // own separate lookup. An empty or null CustomerSource leaves KHJSLY as an empty
                // string.
                BidFormConfig entityPZXX = XLBJDUtils.GetQuotationConfig(100860000);

                if (!String.IsNullOrEmpty(entityPZXX.CustomerSource))
                    KHJSLY = entityPZXX.CustomerSource;

                // Past customers are listed only when no customer source is configured. With a
                // source of KH or KHXX the list stays empty, and the customer box posts back
                // instead.
                if (KHJSLY.Equals(""))
                {
                    sql.Clear();
                    //取客户对象
                    sql.Add(" select distinct XLXSBJD_KH from XLXSBJD ");
                    sql.Add(" where XLXSBJD_WHRID=:pWHRID");
                    sql.Add(" order by XLXSBJD_KH");
                    // Only quotations maintained by the current session user are listed. distinct
                    // removes repeated customer names, and the order by fixes the order of the
                    // suggestion list.
                    sql.ParamByName("pWHRID").Value = CurSession.UserId;
                    ds = db.OpenDataSet(sql);
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!ds.Tables[0].Rows[i]["XLXSBJD_KH"].ToString().Trim().Equals(""))
                        {
                            // Each entry has the form name↑UPPERCASE mnemonic$$, and entries are
                            // comma-terminated. The client-side suggestion list depends on this
                            // exact format. Blank customer names are skipped.
                            strKH.Append(ds.Tables[0].Rows[i]["XLXSBJD_KH"].ToString().Trim() + "↑" + CMISproConvert.ConvertZJM(ds.Tables[0].Rows[i]["XLXSBJD_KH"].ToString().Trim()).ToUpper() + "$$,");
                        }
                    }
                }
                else
                {
                    // Any other non-empty source leaves the list empty and does not change the
                    // customer box's postback setting.
                    if (KHJSLY.Equals("KH") || KHJSLY.Equals("KHXX"))
                    {
                        txtCustomer.AutoPostBack = true;
                    }
                }
            }
            catch
            {
                // Any failure, whether in reading the configuration or in the query, shows the
                // same generic message. The return still runs the finally block, so the hidden
                // list holds the entries appended before the failure.
                ShowMessage("打开数据集出错，请和系统管理员联系！");
                return;
            }
            finally
            {
                // This runs in finally, so the hidden field is always reset, even after an error.
                // It then holds whatever was collected, possibly an empty string.
                hidCustomerList.Text = strKH.ToString().Trim();
            }
        }
        /// <summary>
        /// 读取仅项目组的数据信息
        /// </summary>
        private void LoadXMGroup()
        {
            //定义数据库及SQL
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            System.Text.StringBuilder strXM = new System.Text.StringBuilder();
            try
            {

                SqlBuilder sql = new SqlBuilder(db);
                //读取数据库，得到默认值
                DataSet ds;
                String XMJSLY = "";
                BidFormConfig entityPZXX = XLBJDUtils.GetQuotationConfig(100860000);
                if (!String.IsNullOrEmpty(entityPZXX.ProjectSource))
                    XMJSLY = entityPZXX.ProjectSource;
                // Any configured project source skips the query and leaves the project list empty.
                // Unlike the customer loader, no control is switched to postback here.
                if (XMJSLY.Equals(""))
                {
                    sql.Clear();
                    //取客户对象
                    sql.Add(" select distinct XLXSBJD_KH,XLXSBJD_XMMC from XLXSBJD ");
                    sql.Add(" where XLXSBJD_WHRID=:pWHRID");
                    sql.Add(" order by XLXSBJD_KH,XLXSBJD_XMMC");
                    // The distinct pairs are customer and project, so a project name quoted for
                    // two customers appears twice, once tagged with each customer.
                    sql.ParamByName("pWHRID").Value = CurSession.UserId;

                    ds = db.OpenDataSet(sql);
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The project entry adds ##customer so the client can filter projects by
                        // the chosen customer. Unlike the customer list, blank project names are
                        // not skipped.
                        strXM.Append(ds.Tables[0].Rows[i]["XLXSBJD_XMMC"].ToString().Trim() +
                            "↑" + CMISproConvert.ConvertZJM(ds.Tables[0].Rows[i]["XLXSBJD_XMMC"].ToString().Trim()).ToUpper()
                            + "##" + ds.Tables[0].Rows[i]["XLXSBJD_KH"].ToString().Trim() + "$$,");

                    }
                }
            }
            catch
            {
                ShowMessage("打开数据集出错，请和系统管理员联系！");
                return;
            }
            finally
            {
                // Set in finally, as in the customer loader, so the hidden project list is
                // replaced on every call, even after an error.
                hidProjectList.Text = strXM.ToString().Trim();
            }
        }
        /// <summary>
        /// 读取项目和组的数据信息
        /// </summary>
        private void LoadYZGroup()//读取项目点和组的数据信息
        {
            //定义数据库及SQL
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            System.Text.StringBuilder strYZ = new System.Text.StringBuilder();
            try
            {
                // Unlike the two loaders above, this one has no configuration check and always
                // queries the current user's distinct project and address pairs.
                SqlBuilder sql = new SqlBuilder(db);
                //读取数据库，得到默认值
                DataSet ds;
                sql.Add(" select distinct XLXSBJD_XMMC,XLXSBJD_XXDZ from XLXSBJD ");
                sql.Add(" where XLXSBJD_WHRID=:pWHRID");
                sql.Add(" order by XLXSBJD_XMMC,XLXSBJD_XXDZ");
                sql.ParamByName("pWHRID").Value = CurSession.UserId;

                ds = db.OpenDataSet(sql);
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Address entries are keyed the same way, with the project after ##, so
                    // addresses can be filtered by project.
                    strYZ.Append(ds.Tables[0].Rows[i]["XLXSBJD_XXDZ"].ToString().Trim() + "↑" +
                        CMISproConvert.ConvertZJM(ds.Tables[0].Rows[i]["XLXSBJD_XXDZ"].ToString().Trim()).ToUpper()
                        + "##" + ds.Tables[0].Rows[i]["XLXSBJD_XMMC"].ToString().Trim() + "$$,");
                }
            }
            catch
            {
                ShowMessage("打开数据集出错，请和系统管理员联系！");
                return;
            }
            finally
            {
                // Blank addresses are not skipped, so such a row still adds an entry to the list.
                // The field is replaced in finally, even when the query fails.
                hidAddressList.Text = strYZ.ToString().Trim();
            }
        }
        #endregion//――――――加载
        /// <summary>
        /// Rebuilds the line grid for the current quotation and is also called with null arguments
        /// after the line products are revised. The two XLBJDUtils updates run before the query,
        /// the quotation update and totals follow the bind, and the menu and form areas are redrawn
        /// last so the page shows the refreshed state.
        /// </summary>
        protected void btnRefreshDRBJDMX_Click(object sender, EventArgs e)
        {
            ComponentCategoryInfo entityBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // The list of hidden totals items depends on the category and on three hidden Y/N
            // flags. It is passed to LoadTotalsInfo, where every id in it suppresses one totals
            // item.
            String JSLMList =
                       XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(), (IsXJY.Value.Equals("Y")),
                      (IsSJY.Value.Equals("Y")), (IsHJY.Value.Equals("Y")));
            //先统一设置配件组成的状态
            XLBJDUtils.UpdateZDXJGS(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), GetOption("BJU002"));
            // Both updates run before Query, so any change they make to the stored lines is
            // visible in the grid bound below. They receive the same quotation id, category and
            // BJU002 option.
            XLBJDUtils.UpdateJSJGS(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), GetOption("BJU002"));
            //进行查询
            entity.BJDID = txtBJDID.Text.Trim();
            //报价单明细
            entity.XLXSBJDMX.curPageIndex = pgBar.CurrentPageIndex;
            entity.XLXSBJDMX.curPageSize = pgBar.PageSize;
            entity.XLXSBJDMX.sXSSXFilter = txtXSSXFilter.Value;
            entity.XLXSBJDMX.sXLXHIDFilter = txtXLXHIDFilter.Value;
            entity.XLXSBJDMX.sXLGGIDFilter = txtXLGGIDFilter.Value;
            entity.XLXSBJDMX.sXLBZIDFilter = txtXLBZIDFilter.Value;
            entity.XLXSBJDMX.sDYDJIDFilter = txtDYDJIDFilter.Value;
            entity.XLXSBJDMX.sXLYSIDFilter = txtXLYSIDFilter.Value;
            entity.XLXSBJDMX.sBJCPFilter = txtBJCPFilter.Value;
            entity.XLXSBJDMX.sCPMLFilter = txtCPMLFilter.Value;
            entity.XLXSBJDMX.sZHCPMLFilter = txtZHCPMLFilter.Value;
            entity.XLXSBJDMX.sJGBBJFilter = txtJGBBJFilter.Value;
            entity.XLXSBJDMX.sZDXJJCLFilter = txtZDXJJCLFilter.Value;
            entity.XLXSBJDMX.sBZFilter = txtBZFilter.Value;
            // The filter boxes are copied as the user typed them. BZBJDID and CPCFXLBZ come from
            // page parameters instead, so they cannot be changed through the filter boxes.
            entity.XLXSBJDMX.sBZBJDIDFilter = PageParam.GetRTrimString("BZBJDID");
            entity.XLXSBJDMX.sCPCFXLBZ = PageParam.GetRTrimString("CPCFXLBZ");

            entity.XLXSBJDMX.BJDID = txtBJDID.Text.Trim();
            entity.XLXSBJDMX.sXSYZJEFilter = txtXSJEYZ.Text.Trim();
            // Query uses the paging position and every filter set above, so the grid shows only
            // the current page of matching lines.
            entity.XLXSBJDMX.Query();
            //绑定数据
            grdQuotationItems.DataSource = entity.XLXSBJDMX.Entites;
            grdQuotationItems.DataBind();
            grdQuotationItems.SaveDataInfo.SaveDataFlag = DSaveDataFlag.DataOld;
            // Price entry and bulk material-cost editing need at least one visible line. The
            // summary button follows the price-entry button's state.
            if (grdQuotationItems.RowCount > 0)
            {
                btnBJLR.Enabled = true;//报价录入
                btnCLCB.Enabled = true;//批量修改材料成本
            }
            else
            {
                btnBJLR.Enabled = false;
                btnCLCB.Enabled = false;
            }
            btnAGXJLUHZ.Enabled = btnBJLR.Enabled;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);

            //修改报价单的状态
            this.UpdateXLXSBJD(db, tSql, entityBJFLXX, false);
            //创建报价单生成明细小计
            if ((!String.IsNullOrEmpty(txtBJDID.Text.Trim()))
                && (CheckModule("100860008"))//增加[报价单页面显示合计信息]
                && (this.ControlState == TControlState.Edit))
            {
                // Totals are rebuilt only for a saved quotation in edit state, and only when the
                // module check succeeds. Otherwise txtHJXX keeps its previous text.
                LoadTotalsInfo(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), JSLMList);
            }

            // This runs on every refresh through the same database and builder, including when the
            // quotation id is empty.
            XLBJDUtils.UpdateXLXSBJDJCXJ4(db, tSql, txtBJDID.Text.Trim());

            //强制画菜单实体区
            MenuAreaUpdate();
            //强制画表单实体区
            FormAreaUpdate();
        }

        #region//――――――明细行计算
        /// <summary>
        /// 明细行计算列改动（报价数量、调整比例、产品报价……）：没有表价的行先取价格表报价，再按 CalcRow 重算该行，
        /// 手输产品报价的行记为报价手动；总金额按各行报价金额重算
        /// </summary>
        protected void grdXLBJDMX_CalculateField(object sender, CalculateFieldEventArgs e)
        {
            // The row is copied into a case-insensitive dictionary. Field names then match
            // whatever their case, and the later writes (the manual flag, base prices, TZYZ_
            // values) change only this copy, which CalcRow reads through Val.
            Dictionary<string, string> dicRow = new Dictionary<string, string>(e.RowData, StringComparer.OrdinalIgnoreCase);
            // A field missing from the row reads as an empty string, which Num in CalcRow turns
            // into 0.
            Func<string, string> Val = f => dicRow.ContainsKey(f) ? dicRow[f].Trim() : "";
            // Editing the price itself switches the row to manual mode before it is recalculated,
            // so CalcRow keeps the typed price and derives the ratio. Editing any other field
            // keeps the flag the row already has.
            if (e.EventFieldName.Equals("XLXSBJDMX_CPBJ"))
                dicRow["XLXSBJDMX_BJSDBZ"] = "Y";
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // Base prices are fetched only when the list price is 0 and a cable model is set. A
            // row that already has a list price keeps its JGBBJ, JGBJJ, CLCB and BJDHQCLCB, so
            // changing the quantity does not reprice it.
            if (CMISproConvert.StrToFloat(Val("XLXSBJDMX_JGBBJ"), 0) == 0 && !Val("XLXSBJDMX_XLXHID").Equals(""))
            {
                // Standard and voltage values in the grid have the form ID|..., so only the part
                // before the first pipe is passed. The row's current four price values are passed
                // as well.
                Dictionary<string, double> dicBase = XLBJDUtils.GetBJDMXBaseJG("", datQuotationDate.Text.Trim(), TaxInclusiveCheck.Checked, DecimalPlaces,
                    txtTJ.Value.ToString().Trim(), txtLJ.Value.ToString().Trim(), GetOption("BJU003"), GetOption("BJU018"),
                    cbxJGBID.SelectedValue.Trim(), txtBJLY.Text.Trim(), txtJGCIDS.Text.Trim(), CategoryCombo.SelectedValue.Trim(),
                    bjflxx.XLXSBJFL_BJDHQLY, bjflxx.XLXSBJFL_TZCLHQ, bjflxx.XLXSBJFL_TBJCLID, bjflxx.XLXSBJFL_LBJCLID,
                    Val("XLXSBJDMX_XLXHID"), Val("XLXSBJDMX_XLGGID"), Val("XLXSBJDMX_XLBZID").Split('|')[0].Trim(), Val("XLXSBJDMX_DYDJID").Split('|')[0].Trim(),
                    Val("XLXSBJDMX_JLDW"), Val("XLXSBJDMX_BJLY"), Val("XLXSBJDMX_WGCPBZ"), Val("XLXSBJDMX_JGBBJ"), Val("XLXSBJDMX_JGBJJ"),
                    Val("XLXSBJDMX_CLCB"), Val("XLXSBJDMX_BJDHQCLCB"));
                // Each of the four base values is written both to the working copy, so CalcRow
                // uses it, and to the result pairs, so the grid shows it.
                foreach (string sField in new[] { "XLXSBJDMX_JGBBJ", "XLXSBJDMX_JGBJJ", "XLXSBJDMX_CLCB", "XLXSBJDMX_BJDHQCLCB" })
                {
                    dicRow[sField] = dicBase[sField].ToString();
                    e.ResultPairs[sField] = dicBase[sField].ToString();
                }
                // 新取表价的行取报价分类各调价条件的因子值（同明细对话框经 AddXLXSBJDYZZ0 所取），报价单上的选择取表头
                TDatabase dbYZ = TContextDatabases.GetDatabase("DBERP");
                // The dictionary is filled by reference with the category's condition lists, and
                // only its sTJYSList-prefixed keys are used below.
                Dictionary<string, string> dicTJYZList = new Dictionary<string, string>();
                XLBJDUtils.GetDicTJYZList(dbYZ, new SqlBuilder(dbYZ), CategoryCombo.SelectedValue.Trim(), ref dicTJYZList);
                DataTable dtMX = new DataTable();
                foreach (string sField in new[] { "XLXSBJDMX_XLXHID", "XLXSBJDMX_XLGGID", "XLXSBJDMX_XLBZID", "XLXSBJDMX_DYDJID", "XLXSBJDMX_JLDW", "XLXSBJDMX_XLYSID", "XLXSBJDMX_BJSL", "XLXSBJDMX_WGCPBZ",
                    "XLXSBJD_PJLX", "XLXSBJD_FKQXNR", "XLXSBJD_SYDWID", "XLXSBJD_XSQYID" })
                    dtMX.Columns.Add(sField);
                DataRow drMX = dtMX.NewRow();
                foreach (DataColumn col in dtMX.Columns)
                    drMX[col] = Val(col.ColumnName).Split('|')[0].Trim();
                drMX["XLXSBJD_PJLX"] = cbxPJLX.SelectedValue.Trim();
                drMX["XLXSBJD_FKQXNR"] = cbxFKQXNR.SelectedValue.Trim();
                drMX["XLXSBJD_SYDWID"] = cbxSYDWID.SelectedValue.Trim();
                drMX["XLXSBJD_XSQYID"] = cbxXSQYID.SelectedValue.Trim();
                foreach (string sKey in dicTJYZList.Keys)
                {
                    // The text after the sTJYSList prefix is passed as the first argument, with
                    // the key's value, the category, the quotation id and the BJU003 option.
                    if (!sKey.StartsWith("sTJYSList")) continue;
                    Dictionary<string, double> dicTJ = XLBJDUtils.GetBJDYZZByTJYS(sKey.Substring("sTJYSList".Length), dicTJYZList[sKey],
                        CategoryCombo.SelectedValue.Trim(), txtBJDID.Text.Trim(), GetOption("BJU003"), drMX);
                    foreach (string sYZID in dicTJ.Keys)
                    {
                        // Each returned factor becomes a TZYZ_ column in both the working copy and
                        // the results. CalcRow reads it under that name in the same call.
                        dicRow["TZYZ_" + sYZID] = dicTJ[sYZID].ToString();
                        e.ResultPairs["TZYZ_" + sYZID] = dicTJ[sYZID].ToString();
                    }
                }
            }
            // The factor target and transfer tables are read for BJD on every edit, and the
            // category's default price decimals set the rounding.
            Dictionary<string, double> dic = CalcRow(Val, XLBJDUtils.GetTJYZIDXX("BJD"), XLBJDUtils.GetTYZZYZIDXX("BJD"), bjflxx.XLXSBJFL_CPBJMRXSWS);
            foreach (KeyValuePair<string, double> kv in dic)
                e.ResultPairs[kv.Key] = kv.Key.Equals("XLXSBJDMX_TZCPBJ") ? kv.Value.ToString("F6") : kv.Value.ToString();
            e.ResultPairs["XLXSBJDMX_BJSDBZ"] = Val("XLXSBJDMX_BJSDBZ");
            e.ResultPairs["XLXSBJDMX_BJTJCZ"] = "TJYZJS";
            e.ResultPairs["XLXSBJDMX_CLCBJCLSDBZ"] = "N";

            // The total starts from this row's new amount and adds the stored amounts of the other
            // grid rows not marked D. Skipping this row by index avoids counting its old amount.
            // Example: a new amount of 120 and two other rows of 50 and 30 give 200.
            double dZJE = dic["XLXSBJDMX_BJJE"];
            foreach (GridViewRow row in grdQuotationItems.NewRows)
            {
                if (row.RowIndex != e.RowIndex && row.Attributes["EditAction"] != "D")
                    dZJE += CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJJE", row).Trim(), 0);
            }
            txtZJE.Value = NumberUtils.RoundX(dZJE, 2);
        }

        /// <summary>
        /// 明细保存后（复制除外）：表格中新增、修改行的报价单因子值（txtBJDYZ 中的因子，取行的 TZYZ_ 列）
        /// 写入 XLXSBJDYZZ0，没有因子行的先插入；重新打开时因子列即为报价所用的值
        /// </summary>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            // The flag is set before the copy check, so the copy case also returns with the action
            // marked as done.
            ActionIsDone = true;
            if (ctrlState.Value.Equals("C"))
                return;
            SqlBuilder SQL = new SqlBuilder(db);
            foreach (GridViewRow row in grdQuotationItems.NewRows)
            {
                // Only rows added (A) or edited (E) are written. Deleted and unchanged rows keep
                // the factor values already stored.
                if (!row.Attributes["EditAction"].Equals("A") && !row.Attributes["EditAction"].Equals("E"))
                    continue;
                double dXH = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", row).Trim(), 0);
                SQL.Clear();
                // Inserting only when the key is absent guarantees that the update below finds a
                // row, and a repeated save adds no duplicate.
                SQL.Add("insert into XLXSBJDYZZ0(XLXSBJDYZZ0_BJDID,XLXSBJDYZZ0_XH) select :pBJDID,:pXH ");
                SQL.Add(" where not exists(select 1 from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH)");
                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                SQL.ParamByName("pXH").Value = dXH;
                db.ExecSQL(SQL);
                SQL.Clear();
                // The update starts by assigning XH its own value, so every factor column can be
                // appended with a leading comma, and the statement stays valid when no factor
                // qualifies.
                SQL.Add("update XLXSBJDYZZ0 set XLXSBJDYZZ0_XH=:pXH");
                foreach (string sItem in txtBJDYZ.Text.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // 因子 "BJ05" 写 XLXSBJDYZZ0_YZZ05
                    string sYZID = sItem.Split('|')[0].Trim();
                    // Replace removes every occurrence of BJ, not only a prefix. The digit check
                    // then skips any id whose remainder is not all digits, so only BJ-numbered
                    // factors get a column.
                    string sCol = sYZID.Replace("BJ", "");
                    if (!System.Text.RegularExpressions.Regex.IsMatch(sCol, "^[0-9]+$"))
                        continue;
                    SQL.Add(",XLXSBJDYZZ0_YZZ" + sCol + "=:pYZZ" + sCol);
                    // The value is read from the row's TZYZ_ cell, and an empty cell stores 0.
                    SQL.ParamByName("pYZZ" + sCol).Value = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("TZYZ_" + sYZID, row).Trim(), 0);
                }
                SQL.Add(" where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH");
                SQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                SQL.ParamByName("pXH").Value = dXH;
                db.ExecSQL(SQL);
            }
        }

        /// <summary>
        /// 按报价单调整因子重算一行明细（表格中的行），见 CalcRow(Func, ...)
        /// </summary>
        private Dictionary<string, double> CalcRow(GridViewRow row, Dictionary<string, string> dicTJYZIDXX,
            Dictionary<string, string> dicTYZZYZIDXX, string sCPBJMRXSWS)
        {
            // Values come from the grid row's current cells through GetValueByFieldName, including
            // cells edited but not yet saved.
            return CalcRow(f => grdQuotationItems.GetValueByFieldName(f, row), dicTJYZIDXX, dicTYZZYZIDXX, sCPBJMRXSWS);
        }

        /// <summary>
        /// 按报价单调整因子重算一行明细（GetBJDMX 读出的行），见 CalcRow(Func, ...)
        /// </summary>
        private Dictionary<string, double> CalcRow(DataRow row, Dictionary<string, string> dicTJYZIDXX,
            Dictionary<string, string> dicTYZZYZIDXX, string sCPBJMRXSWS)
        {
            // A column missing from the DataRow reads as empty, which Num turns into 0. A row
            // without TZYZ_ columns therefore treats every factor as 0.
            return CalcRow(f => row.Table.Columns.Contains(f) ? row[f].ToString() : "", dicTJYZIDXX, dicTYZZYZIDXX, sCPBJMRXSWS);
        }

        /// <summary>
        /// 按报价单调整因子重算一行明细：价格表报价（JGBBJ）经报价单调整因子（txtBJDYZ 中的因子，值取行的
        /// TZYZ_列）得到调整前产品报价，再按调整比例（报价手动时由手输报价反算）得到产品报价、金额、禁超
        /// 额与禁超比例（类型取自报价分类），以及最低限价、结算价和它们的金额、价差率。
        /// </summary>
        /// <param name="GetValue">取行中字段的值</param>
        /// <param name="dicTJYZIDXX">调整因子ID -> 调价目标（BJ01..BJ20 或其他因子）</param>
        /// <param name="dicTYZZYZIDXX">调整因子ID -> 同值转移因子ID（逗号分隔）</param>
        /// <param name="sCPBJMRXSWS">产品报价默认小数位数</param>
        private Dictionary<string, double> CalcRow(Func<string, string> GetValue, Dictionary<string, string> dicTJYZIDXX,
            Dictionary<string, string> dicTYZZYZIDXX, string sCPBJMRXSWS)
        {
            // Every numeric field is read through Num, so an empty or unparsable cell counts as 0
            // throughout the calculation.
            Func<string, double> Num = f => CMISproConvert.StrToFloat(GetValue(f).Trim(), 0);
            string sBJFLID = CategoryCombo.SelectedValue.Trim();
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(sBJFLID);
            int iCPBJXSWS = CMISproConvert.StrToInt(sCPBJMRXSWS);
            // iXSWS is the larger of the category's price decimals and the page's DecimalPlaces.
            // For example, 4 and 2 give 4. The price before adjustment is rounded to iXSWS, while
            // the adjusted price uses the category's own decimals.
            int iXSWS = iCPBJXSWS > DecimalPlaces ? iCPBJXSWS : DecimalPlaces;

            double dJGBBJ = Num("XLXSBJDMX_JGBBJ");
            double dJGBJJ = Num("XLXSBJDMX_JGBJJ");
            double dCLCB = Num("XLXSBJDMX_CLCB");
            double dBJDHQCLCB = Num("XLXSBJDMX_BJDHQCLCB");
            double dBJSL = Num("XLXSBJDMX_BJSL");

            #region 调整因子：同值转移因子的值先取出，再按调价目标合计
            string sBJDYZ = txtBJDYZ.Text.Trim();
            // txtBJDYZ lists the factors as comma-separated ID|name(mode) items, and empty entries
            // are dropped. The list order is the order in which percentage modes are applied
            // below.
            string[] arrBJDYZ = sBJDYZ.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, double> dicYZDZMXX = new Dictionary<string, double>();
            foreach (string sItem in arrBJDYZ)
            {
                string sYZID = sItem.Split('|')[0].Trim();
                // First pass: store the raw TZYZ_ value of each factor for which dicValueContained
                // reports a match in the transfer table. A repeated id keeps its first value.
                if (dicValueContained(dicTYZZYZIDXX, sYZID) && !dicYZDZMXX.ContainsKey(sYZID))
                    dicYZDZMXX.Add(sYZID, Num("TZYZ_" + sYZID));
            }
            Dictionary<string, double> dicTJYZ = new Dictionary<string, double>();
            foreach (string sItem in arrBJDYZ)
            {
                string sYZID = sItem.Split('|')[0].Trim();
                // Factors with no target in dicTJYZIDXX are skipped entirely and do not affect the
                // price.
                if (!dicTJYZIDXX.ContainsKey(sYZID))
                    continue;
                string sYZJG = dicTJYZIDXX[sYZID];
                double dTZYZ = Num("TZYZ_" + sYZID);
                string sTYZZ = dicTYZZYZIDXX.ContainsKey(sYZID) ? dicTYZZYZIDXX[sYZID] : "";
                if (!sTYZZ.Equals(""))
                    dTZYZ = GetTYZZ(sTYZZ, dTZYZ, dicYZDZMXX);
                // A target that is itself a transferred factor only feeds other factors.
                if (!dicValueContained(dicTYZZYZIDXX, sYZJG))
                {
                    // Factors with the same target are added together. Example: two factors
                    // targeting BJ03 with values 2 and 3 give BJ03 = 5.
                    if (dicTJYZ.ContainsKey(sYZJG))
                        dicTJYZ[sYZJG] = dicTJYZ[sYZJG] + dTZYZ;
                    else
                        dicTJYZ.Add(sYZJG, dTZYZ);
                }
            }
            #endregion

            #region 调整前产品报价
            // The price starts at the list price. Without a formula and with a list price of 0, no
            // factor changes it.
            double dBJ = dJGBBJ;
            string sTZQCPBJGS = XLBJDUtils.GetTzqcpBjgsByCategory(sBJFLID);
            if (!sTZQCPBJGS.Equals(""))
            {
                // The category's formula replaces the factor arithmetic: JGBBJ is the list price,
                // BJ01..BJ20 the summed targets (missing ones 0).
                sTZQCPBJGS = sTZQCPBJGS.Replace("JGBBJ", dJGBBJ.ToString()).Replace(" ", "").Replace("×", "*");
                // Each id has exactly two digits (BJ01 to BJ20), so BJ1 never matches inside BJ10.
                // Ids that have no summed value are replaced by 0.
                for (int i = 1; i <= 20; i++)
                {
                    string sKeyID = "BJ" + i.ToString().PadLeft(2, '0');
                    sTZQCPBJGS = sTZQCPBJGS.Replace(sKeyID, dicTJYZ.ContainsKey(sKeyID) ? dicTJYZ[sKeyID].ToString() : "0");
                }
                sTZQCPBJGS = sTZQCPBJGS.Replace("TZZDXJ", Num("XLXSBJDMX_TZZDXJ").ToString());
                try
                {
                    // The result is rounded to 15 decimals, and any exception during evaluation
                    // sets the price to 0 instead of stopping the calculation.
                    dBJ = NumberUtils.RoundX(new gtExpression().Evaluate(sTZQCPBJGS), 15);
                }
                catch
                {
                    dBJ = 0;
                }
            }
            else if (dBJ != 0)
            {
                // JJ-mode factors are added as absolute amounts, and all other modes are applied
                // as percentages in list order. JJFirst_BJDYZ decides whether the JJ sum is added
                // before or after them.
                bool bJJFirst = XLBJDUtils.JJFirst_BJDYZ(sBJFLID);
                double dJJ = 0;
                foreach (string sItem in arrBJDYZ)
                {
                    string sYZID = sItem.Split('|')[0].Trim();
                    if (GetFactorMode(sItem) == "JJ" && dicTJYZ.ContainsKey(sYZID))
                        dJJ = dJJ + dicTJYZ[sYZID];
                }
                if (bJJFirst)
                    dBJ = dBJ + dJJ;
                // Example: a list price of 100 with JD 10 and then MD 5 gives 110, then 104.5.
                // With JJ 10 added first, JD 10 alone gives (100 + 10) × 1.1 = 121. Added last, it
                // gives 110 + 10 = 120.
                foreach (string sItem in arrBJDYZ)
                {
                    string sYZID = sItem.Split('|')[0].Trim();
                    if (!dicTJYZ.ContainsKey(sYZID))
                        continue;
                    double v = dicTJYZ[sYZID];
                    switch (GetFactorMode(sItem))
                    {
                        case "JD": dBJ = dBJ * (1 + v / 100); break;
                        case "KD": dBJ = dBJ / (1 - v / 100); break;
                        case "DD": dBJ = dBJ / (1 + v / 100); break;
                        case "MD": dBJ = dBJ * (1 - v / 100); break;
                        case "MP": dBJ = dBJ * (v / 100); break;
                        case "MX": dBJ = dBJ * v; break;
                        // DX with a value of 0 sets the price to 0 instead of dividing. A mode
                        // matching no case, including an empty one, leaves the price unchanged.
                        case "DX": dBJ = v != 0 ? dBJ / v : 0; break;
                        // SX divides for non-negative values and multiplies for negative ones. 20
                        // gives 100 / 0.8 = 125, and −20 gives 100 × 0.8 = 80.
                        case "SX": dBJ = v >= 0 ? dBJ / (1 - v / 100) : dBJ * (1 + v / 100); break;
                    }
                }
                if (!bJJFirst)
                    dBJ = dBJ + dJJ;
            }
            // A factor listed in txtBTYZ whose value is 0 makes the price 0.
            foreach (string sYZID in txtBTYZ.Text.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The check uses the summed target value when the id is a target, and otherwise
                // the row's own TZYZ_ value. An empty value reads as 0 and also zeroes the price.
                double v = dicTJYZ.ContainsKey(sYZID.Trim()) ? dicTJYZ[sYZID.Trim()] : Num("TZYZ_" + sYZID.Trim());
                if (v == 0)
                {
                    dBJ = 0;
                    break;
                }
            }
            double dTZQCPBJ = NumberUtils.RoundX(dBJ, iXSWS);
            #endregion

            #region 产品报价、金额、禁超
            double dTZCPBJ;
            double dCPBJ;
            if (GetValue("XLXSBJDMX_BJSDBZ").Trim().Equals("Y"))
            {
                // A typed price stays; the adjustment ratio is derived from it.
                dCPBJ = Num("XLXSBJDMX_CPBJ");
                // Example: a price before adjustment of 100 and a typed price of 104 give 4, kept
                // to 15 decimals. A price before adjustment of 0 gives a ratio of 0.
                dTZCPBJ = dTZQCPBJ == 0 ? 0 : NumberUtils.RoundX((dCPBJ - dTZQCPBJ) * 100 / dTZQCPBJ, 15);
            }
            else
            {
                dTZCPBJ = Num("XLXSBJDMX_TZCPBJ");
                // Example: 100 with a ratio of 4 gives 104, rounded by RoundSZ to the category's
                // own price decimals.
                dCPBJ = XLBJDUtils.RoundSZ(dTZQCPBJ * (1 + dTZCPBJ / 100), iCPBJXSWS);
            }
            double dTZQBJJE = NumberUtils.RoundX(dBJSL * dCPBJ, 2);
            double dBJJE = dTZQBJJE + Num("XLXSBJDMX_TZBJJE");
            double dCPJJJE = dJGBJJ * dBJSL;
            // The purchase amount is kept both unrounded and rounded to two decimals. The overrun
            // amount uses the rounded value, and the ratio numerator the unrounded one.
            double dCPJJJEQZ = NumberUtils.RoundX(dCPJJJE, 2);

            string sBJJCLLX = bjflxx.XLXSBJFL_BJJCLLX.Trim();
            double dJGBBJJCE = 0;
            double dJGBSTHJJE = 0;
            // Types 1 and 4 share the margin formula and type 2 reverses its sign. Type 3 and
            // unknown types leave both values at 0.
            if (sBJJCLLX.Equals("1") || sBJJCLLX.Equals("4"))
            {
                dJGBBJJCE = dBJJE - dCPJJJEQZ;
                dJGBSTHJJE = dBJJE - dCPJJJE;
            }
            else if (sBJJCLLX.Equals("2"))
            {
                dJGBBJJCE = dCPJJJEQZ - dBJJE;
                dJGBSTHJJE = dCPJJJE - dBJJE;
            }
            double dJGBBJJCL = 0;
            // Example under type 2: a line amount of 120 and a purchase amount of 100 give (100 −
            // 120) × 100 / 100 = −20. A zero divisor leaves the ratio at 0.
            if (sBJJCLLX.Equals("1") && dBJJE != 0)
                dJGBBJJCL = NumberUtils.RoundX(dJGBSTHJJE * 100 / dBJJE, 2);
            else if ((sBJJCLLX.Equals("2") || sBJJCLLX.Equals("4")) && dCPJJJE != 0)
                dJGBBJJCL = NumberUtils.RoundX(dJGBSTHJJE * 100 / dCPJJJE, 2);
            else if (sBJJCLLX.Equals("3") && dBJJE != 0)
                dJGBBJJCL = NumberUtils.RoundX(dCPJJJE * 100 / dBJJE, 2);

            string sLJJCLLX = bjflxx.XLXSBJFL_LJJCLLX.Trim();
            double dCLCBJCL = 0;
            // Example under type 3: a line amount of 150 and a quotation cost of 10 for a quantity
            // of 10 give (150 − 100) × 100 / 100 = 50.
            if (sLJJCLLX.Equals("1") && dBJJE != 0)
                dCLCBJCL = NumberUtils.RoundX((dBJJE - dCLCB * dBJSL) * 100 / dBJJE, 2);
            else if (sLJJCLLX.Equals("2") && dBJJE != 0)
                dCLCBJCL = NumberUtils.RoundX((dBJJE - dBJDHQCLCB * dBJSL) * 100 / dBJJE, 2);
            else if (sLJJCLLX.Equals("3") && dBJDHQCLCB * dBJSL != 0)
                dCLCBJCL = NumberUtils.RoundX((dBJJE - dBJDHQCLCB * dBJSL) * 100 / (dBJDHQCLCB * dBJSL), 2);
            else if (sLJJCLLX.Equals("4") && dBJJE != 0)
                dCLCBJCL = NumberUtils.RoundX(dBJDHQCLCB * dBJSL * 100 / dBJJE, 2);

            double dBJLJJCL = 0;
            // Example: a rounded purchase amount of 200 and a quotation cost of 15 for a quantity
            // of 10 give (200 − 150) / 200 × 100 = 25.
            if (bjflxx.XLXSBJFL_BJLJJCLLX.Trim().Equals("1") && dCPJJJEQZ != 0)
                dBJLJJCL = NumberUtils.RoundX((dCPJJJEQZ - dBJSL * dBJDHQCLCB) / dCPJJJEQZ * 100, 2);
            #endregion

            #region 最低限价、结算价
            // dicChanged passes the list price, the product price and later the minimum price to
            // both XLBJDUtils calls below.
            Dictionary<string, string> dicChanged = new Dictionary<string, string>();
            dicChanged.Add("XLXSBJDMX_JGBBJ", dJGBBJ.ToString());
            dicChanged.Add("XLXSBJDMX_CPBJ", dCPBJ.ToString());
            // arrYZZ holds the row's BJ01 to BJ20 factor values as raw strings, with index 0 for
            // BJ01. They are passed by position to GetZDXJ and ComputeSettlementPrice.
            string[] arrYZZ = new string[20];
            for (int i = 0; i < 20; i++)
                arrYZZ[i] = GetValue("TZYZ_BJ" + (i + 1).ToString("00")).Trim();
            // txtTJ_TextChanged writes this pipe-separated list before recalculating. On other
            // paths it is whatever the row holds.
            string sUpdJJYZList = GetValue("UpdJJYZList").Trim();
            // The row's previous TZQZDXJ and ZDXJBJDID are passed along, and the returned text is
            // parsed with a default of 0.
            string sTZQZDXJ = XLBJDUtils.GetZDXJ(dCLCB.ToString(), dBJDHQCLCB.ToString(), dJGBJJ.ToString(), dJGBBJ.ToString(), dCPBJ.ToString(),
                arrYZZ[0], arrYZZ[1], arrYZZ[2], arrYZZ[3], arrYZZ[4], arrYZZ[5], arrYZZ[6], arrYZZ[7], arrYZZ[8], arrYZZ[9],
                arrYZZ[10], arrYZZ[11], arrYZZ[12], arrYZZ[13], arrYZZ[14], arrYZZ[15], arrYZZ[16], arrYZZ[17], arrYZZ[18], arrYZZ[19],
                dicChanged, GetValue("XLXSBJDMX_TZQZDXJ").Trim(), sBJFLID, 8, GetValue("XLXSBJDMX_ZDXJBJDID").Trim(), sUpdJJYZList);
            double dTZQZDXJ = CMISproConvert.StrToFloat(sTZQZDXJ, 0);
            double dTZZDXJ = Num("XLXSBJDMX_TZZDXJ");
            // Example: a minimum price of 50 before adjustment with TZZDXJ 10 gives 55, rounded to
            // DecimalPlaces rather than the category's price decimals.
            double dZDXJ = NumberUtils.RoundX(dTZQZDXJ * (1 + dTZZDXJ / 100), DecimalPlaces);
            // The minimum price is added to dicChanged before the settlement price is computed,
            // and is also passed to that call as an argument.
            dicChanged.Add("XLXSBJDMX_ZDXJ", dZDXJ.ToString());
            double dJSJG = CMISproConvert.StrToFloat(XLBJDUtils.ComputeSettlementPrice(dCLCB.ToString(), dBJDHQCLCB.ToString(), dJGBJJ.ToString(), dJGBBJ.ToString(),
                dCPBJ.ToString(), dZDXJ.ToString(),
                arrYZZ[0], arrYZZ[1], arrYZZ[2], arrYZZ[3], arrYZZ[4], arrYZZ[5], arrYZZ[6], arrYZZ[7], arrYZZ[8], arrYZZ[9],
                arrYZZ[10], arrYZZ[11], arrYZZ[12], arrYZZ[13], arrYZZ[14], arrYZZ[15], arrYZZ[16], arrYZZ[17], arrYZZ[18], arrYZZ[19],
                dicChanged, GetValue("XLXSBJDMX_JSJG").Trim(), sBJFLID, 8, sUpdJJYZList), 0);
            string sZDXJJCLLX = bjflxx.XLXSBJFL_ZDXJJCLLX.Trim();
            // Both rates use the same category type and arguments, differing only in the first
            // price, which is the minimum price here and the settlement price next.
            double dZDXJJCL = CMISproConvert.StrToFloat(XLBJDUtils.GetZDXJJCL(sZDXJJCLLX, dZDXJ.ToString(), dBJSL.ToString(), dBJJE.ToString(), dBJDHQCLCB.ToString(), dJGBBJ.ToString()), 0);
            double dJSJJCL = CMISproConvert.StrToFloat(XLBJDUtils.GetZDXJJCL(sZDXJJCLLX, dJSJG.ToString(), dBJSL.ToString(), dBJJE.ToString(), dBJDHQCLCB.ToString(), dJGBBJ.ToString()), 0);
            #endregion

            // The keys are grid field names, so callers copy the dictionary directly into result
            // pairs or grid cells without mapping.
            Dictionary<string, double> dic = new Dictionary<string, double>();
            dic.Add("XLXSBJDMX_BJXJKD", 0);
            dic.Add("XLXSBJDMX_BJXJJJ", 0);
            // The subtotal difference is the line subtotal price minus the product price.
            dic.Add("XJBJCE", Num("XLXSBJDMX_CPBJXJ") - dCPBJ);
            dic.Add("XLXSBJDMX_TZQCPBJ", dTZQCPBJ);
            dic.Add("XLXSBJDMX_TZCPBJ", dTZCPBJ);
            dic.Add("XLXSBJDMX_CPBJ", dCPBJ);
            dic.Add("XLXSBJDMX_TZQBJJE", dTZQBJJE);
            dic.Add("XLXSBJDMX_BJJE", dBJJE);
            dic.Add("TZHDJ", dBJSL == 0 ? 0 : dBJJE / dBJSL);
            dic.Add("XLXSBJDMX_JGBBJJCL", dJGBBJJCL);
            dic.Add("XLXSBJDMX_JGBBJJCE", dJGBBJJCE);
            dic.Add("XLXSBJDMX_CLCBJCL", dCLCBJCL);
            dic.Add("XLXSBJDMX_JGBBJLJJCL", dBJLJJCL);
            dic.Add("XLXSBJDMX_TZQZDXJ", dTZQZDXJ);
            dic.Add("XLXSBJDMX_TZZDXJ", dTZZDXJ);
            dic.Add("XLXSBJDMX_ZDXJ", dZDXJ);
            dic.Add("XLXSBJDMX_ZDXJJCL", dZDXJJCL);
            // Both price amounts are the price times the quantity, rounded to two decimals.
            // Example: 55 × 3 = 165.
            dic.Add("XLXSBJDMX_ZDXJJE", NumberUtils.RoundX(dZDXJ * dBJSL, 2));
            dic.Add("XLXSBJDMX_JSJG", dJSJG);
            dic.Add("XLXSBJDMX_JSJJCL", dJSJJCL);
            dic.Add("XLXSBJDMX_JSJJE", NumberUtils.RoundX(dJSJG * dBJSL, 2));
            return dic;
        }

        /// <summary>
        /// 因子的调价方式：txtBJDYZ 中 "ID|名称(方式)" 的方式（JJ、JD、KD、DD、MD、MP、MX、DX、SX），没有时为空
        /// </summary>
        private static string GetFactorMode(string sItem)
        {
            // Example: for "BJ03|name(JD)", i points at the last '(' and the substring drops it
            // and the closing ')', giving JD.
            string[] parts = sItem.Split('|');
            if (parts.Length < 2)
                return "";
            string sName = parts[1].Trim();
            int i = sName.LastIndexOf('(');
            // An item without a name part, or a name that does not end in ')', gives an empty
            // mode, which the price calculation ignores.
            if (i < 0 || !sName.EndsWith(")"))
                return "";
            return sName.Substring(i + 1, sName.Length - i - 2).Trim();
        }
        #endregion

        #region//――――――明细与合计
        /// <summary>
        /// 报价单明细（表格的数据）：GetQuoteItemsDataSet 的行，补上重算时写入而查询中没有的列
        /// （计算结果、价格表报价标志、报价单调整因子的 TZYZ_ 列）
        /// </summary>
        private DataSet GetBJDMX(string sBJDID)
        {
            // The result keeps the rows of GetQuoteItemsDataSet. The columns added below are
            // untyped string columns, so values copied in from the database are stored as text.
            DataSet ds = GetQuoteItemsDataSet(sBJDID);
            DataTable dt = ds.Tables[0];
            string[] arrColumns = { "XLXSBJDMX_BJXJKD", "XLXSBJDMX_BJXJJJ", "XJBJCE", "XLXSBJDMX_TZQZDXJ", "XLXSBJDMX_TZZDXJ",
                "XLXSBJDMX_JSJG", "XLXSBJDMX_JSJJE", "XLXSBJDMX_JSJJCL", "XLXSBJDMX_ZDXJJE", "XLXSBJDMX_JGBBJTZ",
                "XLXSBJDMX_JGBBJGXSJ", "XLXSBJDMX_BJDHQCLCBTZ", "XLXSBJDMX_CPBJXJ", "XLXSBJDMX_ZDXJBJDID" };
            foreach (string sColumn in arrColumns)
            {
                // A column that the query already returns is kept as it is. Only missing columns
                // are added.
                if (!dt.Columns.Contains(sColumn))
                    dt.Columns.Add(sColumn);
            }
            // The stored values of these columns are read back from the lines.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSBJDMX_XH,XLXSBJDMX_TZQZDXJ,XLXSBJDMX_TZZDXJ,XLXSBJDMX_JSJG,XLXSBJDMX_ZDXJBJDID,XLXSBJDMX_CPBJXJ,XLXSBJDMX_JGBBJTZ ");
            SQL.Add("  from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsMX = db.OpenDataSet(SQL);
            // Stored lines are keyed by trimmed XH, and a duplicate XH keeps the row read last.
            Dictionary<string, DataRow> dicMX = new Dictionary<string, DataRow>();
            foreach (DataRow dr in dsMX.Tables[0].Rows)
                dicMX[dr["XLXSBJDMX_XH"].ToString().Trim()] = dr;
            foreach (DataRow dr in dt.Rows)
            {
                DataRow drMX;
                // A grid row with no stored line, for example one not yet saved, keeps empty
                // values in the added columns.
                if (!dicMX.TryGetValue(dr["XLXSBJDMX_XH"].ToString().Trim(), out drMX))
                    continue;
                foreach (DataColumn col in dsMX.Tables[0].Columns)
                {
                    // Every selected column except the key is copied, including columns that
                    // GetQuoteItemsDataSet may already have filled.
                    if (!col.ColumnName.Equals("XLXSBJDMX_XH"))
                        dr[col.ColumnName] = drMX[col];
                }
            }
            // Every factor column of the category's factors (TZYZ_ + factor id) is present.
            foreach (string sItem in txtBJDYZ.Text.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string sColumn = "TZYZ_" + sItem.Split('|')[0].Trim();
                if (!dt.Columns.Contains(sColumn))
                    dt.Columns.Add(sColumn);
            }
            return ds;
        }

        /// <summary>
        /// 合计信息：报价总金额、最低限价总金额与价差率、进价总金额、报价禁超率等写入 txtHJXX；
        /// sHidJSLMList 中列出的栏位（lblBJZJE 等）不显示
        /// </summary>
        private void LoadTotalsInfo(string sBJDID, string sBJFLID, string sHidJSLMList)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSBJD_ZJE,XLXSBJD_ZDXJJCL,XLXSBJD_LRL,XLXSBJD_CLCBJCL,XLXSBJD_JGBBJLJJCL, ");
            // Each total is a correlated sum over the quotation's lines. A quotation without lines
            // gives null sums, which Num reads with a default of 0.
            SQL.Add("  (select sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID) as ZDXJZJE, ");
            SQL.Add("  (select sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID) as JJZJE, ");
            SQL.Add("  (select sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID) as LJZJE, ");
            SQL.Add("  (select sum(XLXSBJDMX_BJSL*XLXSBJDMX_JSJG) from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID) as JSJZJE ");
            SQL.Add(" from XLXSBJD where XLXSBJD_BJDID=:pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(SQL);
            // An unknown quotation id clears the totals text instead of leaving the previous
            // quotation's figures.
            if (ds.Tables[0].Rows.Count == 0)
            {
                txtHJXX.Text = "";
                return;
            }
            DataRow dr = ds.Tables[0].Rows[0];
            Func<string, double> Num = f => CMISproConvert.StrToFloat(dr[f].ToString().Trim(), 0);
            double dZJE = Num("XLXSBJD_ZJE");
            double dJSJZJE = Num("JSJZJE");
            // Wrapping the list in commas before splitting makes Contains compare whole ids.
            // Example: "lblJJZJE,lblLJZJE" hides just those two items.
            string[] arrHid = ("," + sHidJSLMList + ",").Split(',');
            List<string> lstHid = new List<string>(arrHid);
            StringBuilder sb = new StringBuilder();
            Action<string, string, double, bool> AddItem = (sLMID, sTitle, dValue, bRate) =>
            {
                if (lstHid.Contains(sLMID))
                    return;
                // Items are separated by two non-breaking spaces, and the first item gets no
                // leading separator, even if earlier items were hidden.
                sb.Append(sb.Length == 0 ? "" : "&nbsp;&nbsp;");
                // Each value is rounded to two decimals and passed to strPadRight with 2. Rate
                // items get a percent sign after the number.
                sb.Append(sTitle + "：" + XLBJDUtils.strPadRight(NumberUtils.RoundX(dValue, 2).ToString(), 2) + (bRate ? "%" : ""));
            };
            AddItem("lblBJZJE", "报价总金额", dZJE, false);
            AddItem("lblBJJCL", "报价禁超率", Num("XLXSBJD_LRL"), true);
            AddItem("lblBJLJJCL", "报价累计禁超率", Num("XLXSBJD_JGBBJLJJCL"), true);
            AddItem("lblJJZJE", "进价总金额", Num("JJZJE"), false);
            AddItem("lblLJZJE", "料价总金额", Num("LJZJE"), false);
            AddItem("lblLJJCL", "料价禁超率", Num("XLXSBJD_CLCBJCL"), true);
            AddItem("lblZDXJZJE", "最低限价总金额", Num("ZDXJZJE"), false);
            AddItem("lblZDXJJCL", "最低限价价差率", Num("XLXSBJD_ZDXJJCL"), true);
            AddItem("lblJSJZJE", "结算价总金额", dJSJZJE, false);
            // The settlement-price rate is the share of the quotation total above the settlement
            // total: 120 against 100 gives 16.67.
            AddItem("lblJSJJCL", "结算价价差率", dZJE == 0 ? 0 : (dZJE - dJSJZJE) * 100 / dZJE, true);
            txtHJXX.Text = sb.ToString();
        }

        /// <summary>
        /// 铜价改动：新增和修改状态下，表格各行按新的铜价、铝价重取价格表报价、进价和成本，再按调整因子重算
        /// </summary>
        protected void txtTJ_TextChanged(object sender, EventArgs e)
        {
            // Price changes are applied only while adding or editing. In any other state the grid
            // is left untouched.
            if (ControlState != TControlState.Add && ControlState != TControlState.Edit)
                return;
            // The factor tables and the category are read once, before the loop, and shared by all
            // rows.
            Dictionary<string, string> TJYZIDXX = XLBJDUtils.GetTJYZIDXX("BJD");
            Dictionary<string, string> TYZZYZIDXX = XLBJDUtils.GetTYZZYZIDXX("BJD");
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            foreach (GridViewRow row in grdQuotationItems.NewRows)
            {
                // Rows marked D are neither repriced nor recalculated.
                if (row.Attributes["EditAction"] == "D")
                    continue;
                Func<string, string> Val = f => grdQuotationItems.GetValueByFieldName(f, row).Trim();
                // Unlike the CalculateField handler, base prices are fetched again for every row,
                // whether or not it already has a list price.
                Dictionary<string, double> dicBase = XLBJDUtils.GetBJDMXBaseJG("", datQuotationDate.Text.Trim(), TaxInclusiveCheck.Checked, DecimalPlaces,
                    txtTJ.Value.ToString().Trim(), txtLJ.Value.ToString().Trim(), GetOption("BJU003"), GetOption("BJU018"),
                    cbxJGBID.SelectedValue.Trim(), txtBJLY.Text.Trim(), txtJGCIDS.Text.Trim(), CategoryCombo.SelectedValue.Trim(),
                    bjflxx.XLXSBJFL_BJDHQLY, bjflxx.XLXSBJFL_TZCLHQ, bjflxx.XLXSBJFL_TBJCLID, bjflxx.XLXSBJFL_LBJCLID,
                    Val("XLXSBJDMX_XLXHID"), Val("XLXSBJDMX_XLGGID"), Val("XLXSBJDMX_XLBZID").Split('|')[0].Trim(), Val("XLXSBJDMX_DYDJID").Split('|')[0].Trim(),
                    Val("XLXSBJDMX_JLDW"), Val("XLXSBJDMX_BJLY"), Val("XLXSBJDMX_WGCPBZ"), Val("XLXSBJDMX_JGBBJ"), Val("XLXSBJDMX_JGBJJ"),
                    Val("XLXSBJDMX_CLCB"), Val("XLXSBJDMX_BJDHQCLCB"));
                grdQuotationItems.EditNewRow(row.RowIndex, "XLXSBJDMX_JGBBJ", dicBase["XLXSBJDMX_JGBBJ"].ToString());
                grdQuotationItems.EditNewRow(row.RowIndex, "XLXSBJDMX_JGBJJ", dicBase["XLXSBJDMX_JGBJJ"].ToString());
                grdQuotationItems.EditNewRow(row.RowIndex, "XLXSBJDMX_CLCB", dicBase["XLXSBJDMX_CLCB"].ToString());
                grdQuotationItems.EditNewRow(row.RowIndex, "XLXSBJDMX_BJDHQCLCB", dicBase["XLXSBJDMX_BJDHQCLCB"].ToString());
                // Each refreshed row is marked with BJDHQCLCBTZ N and the current server time.
                grdQuotationItems.EditNewRow(row.RowIndex, "XLXSBJDMX_BJDHQCLCBTZ", "N");
                grdQuotationItems.EditNewRow(row.RowIndex, "XLXSBJDMX_JGBBJGXSJ", MISproUtils.GetServerTime().ToString().Trim());
                string sJJYZ = "";
                // When the base result contains JZ01, values JZ01 to JZ10 are joined with pipes
                // and a trailing 0 is added. Without JZ01 the list is cleared to an empty string.
                if (dicBase.ContainsKey("JZ01"))
                {
                    for (int i = 1; i <= 10; i++)
                        sJJYZ += dicBase["JZ" + i.ToString("00")].ToString().Trim() + "|";
                    sJJYZ += "0";
                }
                grdQuotationItems.EditNewRow(row.RowIndex, "UpdJJYZList", sJJYZ);

                // CalcRow is called after the edits above and reads the row through
                // GetValueByFieldName. TZCPBJ is written with six decimals, as in the
                // CalculateField handler.
                Dictionary<string, double> dic = CalcRow(row, TJYZIDXX, TYZZYZIDXX, bjflxx.XLXSBJFL_CPBJMRXSWS);
                foreach (KeyValuePair<string, double> kv in dic)
                    grdQuotationItems.EditNewRow(row.RowIndex, kv.Key, kv.Key.Equals("XLXSBJDMX_TZCPBJ") ? kv.Value.ToString("F6") : kv.Value.ToString());
                grdQuotationItems.EditNewRow(row.RowIndex, "XLXSBJDMX_BJTJCZ", "TJYZJS");
                grdQuotationItems.EditNewRow(row.RowIndex, "XLXSBJDMX_CLCBJCLSDBZ", "N");
            }
            // Edits are committed once, after every row has been processed, and then the form area
            // is redrawn.
            grdQuotationItems.CommitEdit();
            FormAreaUpdate();
        }

        /// <summary>
        /// 修订报价产品：按报价单已完成的材料用量指定申请明细，把明细行的型号、规格、标准、电压等级改为指定的值
        /// </summary>
        private void UpdateBJCPByCLCYZD(string sBJDID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSBJYLZDMX_BJDXH,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSBJYLZDMX_XDXLBZID ");
            SQL.Add("  from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH ");
            SQL.Add(" where XLXSBJYLZD_BJDID=:pBJDID and isnull(XLXSBJYLZDMX_XLXHID,' ')<>' ' and isnull(XLXSBJYLZDMX_XLGGID,' ')<>' ' ");
            // The where clause on the header column keeps only request lines belonging to this
            // quotation, and lines with a blank model or specification are excluded.
            SQL.Add(" order by XLXSBJYLZDMX_BJDXH,XLXSBJYLZD_SQDH,XLXSBJYLZDMX_XH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count == 0)
            {
                ShowMessage("没有可修订的报价产品！");
                return;
            }
            try
            {
                // All line updates run in one transaction, so a failure on any line leaves every
                // line unchanged.
                db.BeginTrans();
                // Requests are read in order, so the latest request of a line is the one kept.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    SQL.Clear();
                    SQL.Add("update XLXSBJDMX set XLXSBJDMX_XLXHID=:pXLXHID,XLXSBJDMX_XLGGID=:pXLGGID, ");
                    // A blank standard, voltage or XDXLBZID keeps the line's current value, while
                    // the model and specification are always overwritten.
                    SQL.Add("   XLXSBJDMX_XLBZID=case when isnull(:pXLBZID,' ')=' ' then XLXSBJDMX_XLBZID else :pXLBZID end, ");
                    SQL.Add("   XLXSBJDMX_DYDJID=case when isnull(:pDYDJID,' ')=' ' then XLXSBJDMX_DYDJID else :pDYDJID end, ");
                    SQL.Add("   XLXSBJDMX_XDXLBZID=case when isnull(:pXDXLBZID,' ')=' ' then XLXSBJDMX_XDXLBZID else :pXDXLBZID end, ");
                    SQL.Add("   XLXSBJDMX_WHR=:pWHR,XLXSBJDMX_WHRID=:pWHRID,XLXSBJDMX_WHSJ=:pWHSJ ");
                    SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH ");
                    SQL.ParamByName("pXLXHID").Value = dr["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                    SQL.ParamByName("pXLGGID").Value = dr["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                    SQL.ParamByName("pXLBZID").Value = dr["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                    SQL.ParamByName("pDYDJID").Value = dr["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                    SQL.ParamByName("pXDXLBZID").Value = dr["XLXSBJYLZDMX_XDXLBZID"].ToString().Trim();
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    // The quotation line number is converted with StrToInt, so the request's BJDXH
                    // must hold a whole number to match a line.
                    SQL.ParamByName("pXH").Value = CMISproConvert.StrToInt(dr["XLXSBJYLZDMX_BJDXH"].ToString().Trim());
                    db.ExecSQL(SQL);
                }
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                // After a rollback only the error text is shown, and the grid is not refreshed.
                db.RollbackTrans();
                ShowMessage(ex.Message);
                return;
            }
            ShowMessage("报价产品已修订！");
            // The grid is refreshed only after a successful commit, so it shows the revised models
            // and specifications.
            btnRefreshDRBJDMX_Click(null, null);
        }

        /// <summary>报价单的报价分类</summary>
        private static object GetBJFLID(string sBJDID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSBJD_BJFLID from XLXSBJD where XLXSBJD_BJDID=:pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(SQL);
            // An unknown quotation gives an empty string.
            return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString().Trim() : "";
        }

        /// <summary>报价材料的增值税率（%），没有时为 0</summary>
        private static double GetZZSLByBJCLID(string sBJCLID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSBJCL_ZZSL from XLXSBJCL where XLXSBJCL_BJCLID=:pBJCLID ");
            SQL.ParamByName("pBJCLID").Value = sBJCLID;
            DataSet ds = db.OpenDataSet(SQL);
            // A missing material or an empty rate gives 0.
            return ds.Tables[0].Rows.Count > 0 ? CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][0].ToString().Trim(), 0) : 0;
        }

        /// <summary>线缆标准在表格中的值："ID|ID|类型名称"（同 GetQuoteItemsDataSet）；标准不存在时为 ID</summary>
        private static string GetXLBZXX(string sXLBZID)
        {
            DataRow dr = GetXLBZRow(sXLBZID);
            // Example: standard A1 with type name T gives A1|A1|T. An unknown standard returns the
            // id exactly as passed, without trimming.
            return dr == null ? sXLBZID : sXLBZID.Trim() + "|" + sXLBZID.Trim() + "|" + dr["XLBZ_XLBZLXMC"].ToString().Trim();
        }

        /// <summary>线缆标准的描述</summary>
        private static string GetXLBZMS(string sXLBZID)
        {
            DataRow dr = GetXLBZRow(sXLBZID);
            return dr == null ? "" : dr["XLBZ_XLBZMS"].ToString().Trim();
        }

        /// <summary>
        /// Shared lookup for GetXLBZXX and GetXLBZMS. The id is trimmed before binding, and null is
        /// returned when no standard matches.
        /// </summary>
        private static DataRow GetXLBZRow(string sXLBZID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLBZ_XLBZLXMC,XLBZ_XLBZMS from XLBZ where XLBZ_XLBZID=:pXLBZID ");
            SQL.ParamByName("pXLBZID").Value = sXLBZID.Trim();
            DataSet ds = db.OpenDataSet(SQL);
            return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0] : null;
        }

        /// <summary>颜色在表格中的值："ID|名称"（同 GetQuoteItemsDataSet）；颜色不存在时为空</summary>
        private static string GetYSIDXX(string sXLYSID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where XLYSB_XLYSID=:pXLYSID ");
            SQL.ParamByName("pXLYSID").Value = sXLYSID.Trim();
            DataSet ds = db.OpenDataSet(SQL);
            // Returns ID|name taken from the table. An unknown colour gives an empty string.
            return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString().Trim() + "|" + ds.Tables[0].Rows[0][1].ToString().Trim() : "";
        }

        /// <summary>价格表的必填因子（因子值不可为 0）：因子ID -> 名称</summary>
        public static Dictionary<string, string> GetJGBBTYZ(string sJGBID)
        {
            // Factors flagged in the YZZBT column are returned as id to name, in display order.
            return GetJGBYZByFlag(sJGBID, "XLXSTZYZ_YZZBT");
        }

        /// <summary>价格表的覆盖前产品因子（因子值 -9999 表示产品不在覆盖范围内）：因子ID -> 名称</summary>
        public static Dictionary<string, string> GetJGBFGQCPYZ(string sJGBID)
        {
            // Factors flagged in the FGQCP column are returned as id to name, in display order.
            return GetJGBYZByFlag(sJGBID, "XLXSTZYZ_FGQCP");
        }

        /// <summary>
        /// Lists the price table's factors whose given flag column is Y. The flag column name is
        /// inserted into the query text, and the price table id is bound as a parameter.
        /// </summary>
        private static Dictionary<string, string> GetJGBYZByFlag(string sJGBID, string sFlagField)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSTZYZ_YZID,XLXSTZYZ_YZMC from XLXSTZYZ ");
            // Only factors with XLXSTZYZ_MXBH equal to JZJ and the flag set to Y are listed. A
            // null flag counts as N.
            SQL.Add(" where XLXSTZYZ_MXBH='JZJ' and isnull(" + sFlagField + ",'N')='Y' ");
            SQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=XLXSTZYZ_YZID) ");
            SQL.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(SQL);
            foreach (DataRow dr in ds.Tables[0].Rows)
                dic[dr[0].ToString().Trim()] = dr[1].ToString().Trim();
            return dic;
        }
        #endregion
    }
}
