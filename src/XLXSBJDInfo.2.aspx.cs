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


            if (ds.Tables[0].Rows.Count > 0)
            {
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
            ComponentCategoryInfo entityBJFLXX = XLBJDUtils.GetBJFLXX((String)e.MasterDataSet["cbxBJFLID"].Trim());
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

            if (!bBJSDBZ)//[目标利润录入]
            {
                e.ResultPairs.Add("XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());

                dTZBL = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZCPBJ"].ToString().Trim(), 0);
                // The adjustment ratio is a percentage, so 5 raises the price by 5%: 100 × (1 +
                // 5/100) = 105 before rounding to the configured number of decimals. A missing or
                // unparsable ratio counts as 0 and leaves the price unchanged.
                dCPBJ = XLBJDUtils.RoundSZ(dCPBJ * (1 + dTZBL / (100)), CMISproConvert.StrToInt(sCPBJMRXSWS));
                dTZQBJJE = NumberUtils.RoundX(
                    (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0) * dCPBJ)
                    , 2);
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

                dCPCBZF = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CPBJXJ"].ToString().Trim(), 0);
                // The difference is the line subtotal minus the adjusted unit price. It is
                // returned only in this mode, together with zeroed subtotal fields.
                double dCPBJKD = dCPCBZF - dCPBJ;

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
                e.ResultPairs.Add("XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());

                double dCPBJ1 = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CPBJ"].ToString().Trim(), 0);
                // In manual-price mode the ratio runs the other way: it is derived from the price
                // the user typed against the calculated price. For example, a calculated price of
                // 100 and a typed price of 105 give (105 − 100) × 100 / 100 = 5. A zero calculated
                // price yields 0 rather than a division by zero.
                dTZBL = dCPBJ == 0 ? 0 : (((dCPBJ1 - dCPBJ) * 100) / dCPBJ);
                dTZQBJJE = NumberUtils.RoundX(
                    (CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0) * dCPBJ1)
                    , 2);
                dCPBJZF = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0); //-产品报价总和
                dBJJE = dTZQBJJE + dCPBJZF; //报价金额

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
            System.Text.StringBuilder strKH = new System.Text.StringBuilder();
            try
            {

                SqlBuilder sql = new SqlBuilder(db);
                //读取数据库，得到默认值
                DataSet ds;
                String KHJSLY = "";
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
                    if (KHJSLY.Equals("KH") || KHJSLY.Equals("KHXX"))
                    {
                        txtCustomer.AutoPostBack = true;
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
                if (XMJSLY.Equals(""))
                {
                    sql.Clear();
                    //取客户对象
                    sql.Add(" select distinct XLXSBJD_KH,XLXSBJD_XMMC from XLXSBJD ");
                    sql.Add(" where XLXSBJD_WHRID=:pWHRID");
                    sql.Add(" order by XLXSBJD_KH,XLXSBJD_XMMC");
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
                hidAddressList.Text = strYZ.ToString().Trim();
            }
        }
        #endregion//――――――加载
        protected void btnRefreshDRBJDMX_Click(object sender, EventArgs e)
        {
            ComponentCategoryInfo entityBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            String JSLMList =
                       XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(), (IsXJY.Value.Equals("Y")),
                      (IsSJY.Value.Equals("Y")), (IsHJY.Value.Equals("Y")));
            //先统一设置配件组成的状态
            XLBJDUtils.UpdateZDXJGS(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), GetOption("BJU002"));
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
            entity.XLXSBJDMX.sBZBJDIDFilter = PageParam.GetRTrimString("BZBJDID");
            entity.XLXSBJDMX.sCPCFXLBZ = PageParam.GetRTrimString("CPCFXLBZ");

            entity.XLXSBJDMX.BJDID = txtBJDID.Text.Trim();
            entity.XLXSBJDMX.sXSYZJEFilter = txtXSJEYZ.Text.Trim();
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
                && (this.ControlState == TControlState.Update))
            {
                LoadTotalsInfo(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), JSLMList);
            }

            XLBJDUtils.UpdateXLXSBJDJCXJ4(db, tSql, txtBJDID.Text.Trim());

            //强制画菜单实体区
            MenuAreaUpdate();
            //强制画表单实体区
            FormAreaUpdate();
        }
    }
}
