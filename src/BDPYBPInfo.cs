/*
 * Shows one quote detail row in a small dialog and lets the user retype a single figure, then
 * recomputes the related amounts and rates and writes them back to the database. Page_Load reads
 * the page parameters and reloads the row into ds on every request, while InitControl fills txtTZ
 * from that row only on the first request. Depending on flag, txtTZ_OnTextChanged treats txtTZ as
 * the price, the dCLCBLRL rate or the dLRL rate. It derives the other figures from that value and
 * the row, then parks the results in hidden fields with a mode value in txtBDBZ. btnQR_Click
 * recomputes once more, saves those hidden values in one transaction, then refreshes the opener
 * and closes.
 */
using System;
using System.Web;
using System.Web.UI;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using System.Data;
using BraraRia.N_PUBLIC.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Dialog page built on SingleCardBase; the state it keeps between requests lives in the hidden
    /// fields, while ds, flag and the other parameters are rebuilt by Page_Load each time.
    /// </summary>
    public class BDPYBPInfo : BraraRia.N_MODEL.Page.SingleCardBase 
    {
        protected Table tbl1;
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        protected gtLabel lblTZ;
        /// <summary>
        /// The one editable input; its meaning, label and decimal places depend on flag, and its
        /// change event drives every recomputation.
        /// </summary>
        protected gtNumTextBox txtTZ;
        /// <summary>
        /// The hidden fields from here down carry the figures computed in txtTZ_OnTextChanged to
        /// the later btnQR_Click postback, which binds their text to the update statement.
        /// </summary>
        protected HiddenField txtTZJG;
        protected HiddenField txtTZQBJJE;
        protected HiddenField txtBJJE;
        protected HiddenField txtLRL;
        protected HiddenField txtLRE;
        protected HiddenField txtCLCBLRL;
        /// <summary>
        /// Holds the adjusted unit price: copied straight from txtTZ in GLTZBJ mode, otherwise set
        /// from dTZCPBJ = dTZQBJJE / dBJSL.
        /// </summary>
        protected HiddenField txtCPBJ;
        /// <summary>
        /// Mode marker checked by btnQR_Click, where empty means nothing is written; the change
        /// handler does not set it when flag matches no mode, the row is missing or, in the two
        /// rate modes, dBJSL is 0.
        /// </summary>
        protected HiddenField txtBDBZ;

        //存放当前记录
        private QuoteLinePriceEntity entity = new QuoteLinePriceEntity();

        /// <summary>
        /// Hides the base Master with a typed view so the Enable*Btn switches can be set; the cast
        /// throws InvalidCastException if the page runs under a master of another type.
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        /// <summary>
        /// Runs before the control events in the ASP.NET page lifecycle, so ds, flag, sBJDID,
        /// sBJDXH, sJCLLX and sLJJCLLX are filled again by the time txtTZ_OnTextChanged or
        /// btnQR_Click executes.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            this.UMName = "比对报价";
            this.CurMaster = Master;
            this.CurEntity = this.entity;
            this.PageHeight = 180;
            this.PageWidth = 420;
            // All nine Enable*Btn switches of the master are turned off before InitPage is called.
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            this.InitPage();
            // flag picks which figure txtTZ edits: GLTZBJ, GLTZCLCBLRL or GLTZLRL; any other value
            // leaves txtTZ unset and makes the change handler do nothing.
            flag = PageParam.GetRTrimString("FLAG");
            sBJDID = PageParam.GetRTrimString("BJDID"); ;
            sBJDXH=  PageParam.GetRTrimString("BJDXH"); ;
            // sJCLLX ("1" to "4") picks the formula linking dBJJE, dLRE and dLRL; sLJJCLLX ("1" to
            // "4") picks the one linking dBJJE and dCLCBLRL.
            sJCLLX = PageParam.GetRTrimString("JCLLX");
            sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");
            // Reloaded on each request, postbacks included, so the handlers compute from the row
            // for sBJDID and sBJDXH as currently stored.
            ds = entity.GetQuoteDetailDataSet(sBJDID, sBJDXH);
            // Filling txtTZ only on the first request keeps a value the user typed from being
            // overwritten by the stored one on postback.
            if (!IsPostBack)
            {
                InitControl();
            }        
        }
        //初始化控件值
        private void InitControl()
        {
             // Every branch reads only the first row of the first table; with no row, or an
             // unknown flag, txtTZ and the hidden fields are left as they are.
             if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
             {
                //管理调整报价
                if (flag.Equals("GLTZBJ"))
                {
                    this.lblTZ.Text = "报价：";
                    // Decimal places for the price come from the iXSWS page parameter, while the
                    // two rate modes fix them at 2.
                    this.txtTZ.DecimalPlaces = CMISproConvert.StrToInt(PageParam.GetRTrimString("iXSWS"));
                    this.txtTZ.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_CPBJ"].ToString().Trim(),0);
                    this.txtCPBJ.Value = ds.Tables[0].Rows[0]["XLXSBJDMX_CPBJ"].ToString().Trim(); //初始化调整后产品报价
                }
                //管理调整材料成本利润率
                else if (flag.Equals("GLTZCLCBLRL"))
                {
                    this.lblTZ.Text = "材料料价价差率：";
                    this.txtTZ.DecimalPlaces = 2;
                    this.txtTZ.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_CLCBJCL"].ToString().Trim(),0);
                    this.txtCLCBLRL.Value = ds.Tables[0].Rows[0]["XLXSBJDMX_CLCBJCL"].ToString().Trim(); //初始化材料成本利润率
                }
                //管理调整利润率
                else if (flag.Equals("GLTZLRL"))
                {
                    this.lblTZ.Text = "表价价差率：";
                    this.txtTZ.DecimalPlaces = 2;
                    this.txtTZ.Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_JGBBJJCL"].ToString().Trim(),0);
                    this.txtLRL.Value = ds.Tables[0].Rows[0]["XLXSBJDMX_JGBBJJCL"].ToString().Trim(); //初始化利润率
                }
             }
        }
        //调整值数改变事件
        protected void txtTZ_OnTextChanged(object sender, EventArgs e)
        {
            // Each branch takes txtTZ as one input figure and reads the other inputs from the
            // first row of ds. It derives the remaining figures with the formulas chosen by sJCLLX
            // and sLJJCLLX and stores them in the hidden fields. btnQR_Click also calls this
            // method directly to recompute before saving.
            if (flag.Equals("GLTZBJ"))
            {
                //1.重新计算调整价格相关数值
                this.txtCPBJ.Value = this.txtTZ.Value.ToString().Trim();
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    double dTZQCPBJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_TZQCPBJ"].ToString().Trim(),0);
                    double dTZCPBJ = CMISproConvert.StrToFloat(this.txtCPBJ.Value.Trim());
                    // dBJSL multiplies every unit figure read here (dTZCPBJ, dJGBBJ, dCLCB,
                    // dBJDHQCLCB) into an amount.
                    double dBJSL = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_BJSL"].ToString().Trim(), 0);
                    double dJGBBJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_JGBBJ"].ToString().Trim(), 0);
                    double dCLCB = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_CLCB"].ToString().Trim(), 0);
                    double dBJDHQCLCB = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0);

                    double dTZJG = 0;
                    // dTZJG is the percentage change against dTZQCPBJ and stays 0 when dTZQCPBJ is
                    // 0; for example 40 to 50 gives 100 * 10 / 40 = 25.
                    if (dTZQCPBJ != 0) dTZJG = (100 * (dTZCPBJ - dTZQCPBJ)) / dTZQCPBJ;
                    // Worked case: dBJSL 10 and a new price of 50 give dTZQBJJE 500; with dTZBJJE
                    // 0, dBJJE is also 500.
                    double dTZQBJJE = NumberUtils.RoundX(dBJSL * dTZCPBJ, 2);
                    double dTZBJJE = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_TZBJJE"].ToString().Trim(),0);
                    double dBJJE = dTZQBJJE+dTZBJJE;
                    double dLRE = 0;
                    // Modes 1 and 4 give dBJJE minus the rounded dJGBBJ * dBJSL, and mode 2 gives
                    // the reverse; for mode 3 or any other value dLRE stays 0. With dJGBBJ 40 and
                    // dBJSL 10, mode 1 gives 500 - 400 = 100.
                    if (sJCLLX.Trim().Equals("1")) dLRE = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL,2);
                    else if (sJCLLX.Trim().Equals("2")) dLRE = NumberUtils.RoundX(dJGBBJ * dBJSL,2) - dBJJE;
                    else if (sJCLLX.Trim().Equals("4")) dLRE = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL,2);

                    double dJGBJE = NumberUtils.RoundX(dJGBBJ * dBJSL, 2);
                    // Each dLRL case tests its divisor against 0 first, so a zero base leaves dLRL
                    // at 0 instead of producing Infinity or NaN; mode 1 in the example gives 100 *
                    // 100 / 500 = 20.
                    double dLRL = 0;
                    if (sJCLLX.Trim().Equals("1"))
                    {
                        if (dBJJE != 0) dLRL = NumberUtils.RoundX((dLRE * 100)/dBJJE,2);
                    }
                    else if (sJCLLX.Trim().Equals("2"))
                    {
                        if (dJGBJE != 0) dLRL = NumberUtils.RoundX((dLRE * 100)/dJGBJE,2);
                    }
                    else if (sJCLLX.Trim().Equals("3"))
                    {
                        if (dBJJE != 0) dLRL = NumberUtils.RoundX((dJGBJE*100)/dBJJE, 2);
                    }
                    else if (sJCLLX.Trim().Equals("4"))
                    {
                        if (dJGBJE != 0) dLRL = NumberUtils.RoundX((dLRE*100)/dJGBJE, 2);
                    }

                    // dCLCBLRL compares dBJJE with a cost base of dCLCB * dBJSL (mode 1) or
                    // dBJDHQCLCB * dBJSL (modes 2 to 4): as a share of dBJJE for 1 and 2, as a
                    // markup over the base for 3, and as the base over dBJJE for 4.
                    double dCLCBLRL = 0;
                    if (sLJJCLLX.Trim().Equals("1"))
                    {
                        double dTemp = dBJJE - NumberUtils.RoundX(dCLCB * dBJSL, 2);
                        if (dBJJE != 0) dCLCBLRL = NumberUtils.RoundX((dTemp*100)/dBJJE, 2);
                    }
                    else if (sLJJCLLX.Trim().Equals("2"))
                    {
                        double dTemp = dBJJE - NumberUtils.RoundX(dBJDHQCLCB * dBJSL, 2);
                        if (dBJJE != 0) dCLCBLRL = NumberUtils.RoundX((dTemp*100)/dBJJE, 2);
                    }
                    else if (sLJJCLLX.Trim().Equals("3"))
                    {
                        double dTemp = dBJJE - NumberUtils.RoundX(dBJDHQCLCB * dBJSL, 2);
                        if (dBJDHQCLCB*dBJSL != 0) dCLCBLRL = NumberUtils.RoundX((dTemp*100)/(dBJDHQCLCB * dBJSL), 2);
                    }
                    else if (sLJJCLLX.Trim().Equals("4"))
                    {
                        double dTemp = NumberUtils.RoundX(dBJDHQCLCB * dBJSL, 2);
                        if (dBJJE != 0) dCLCBLRL = NumberUtils.RoundX((dTemp*100)/dBJJE, 2);
                    }

                    //2.重新生成隐藏域中数值 
                    this.txtLRL.Value = dLRL.ToString().Trim();
                    // double.ToString uses the server's current culture, so that culture decides
                    // the text stored in these fields.
                    this.txtCLCBLRL.Value = dCLCBLRL.ToString().Trim();
                    this.txtTZJG.Value = dTZJG.ToString().Trim();
                    this.txtTZQBJJE.Value = dTZQBJJE.ToString().Trim();
                    this.txtBJJE.Value = dBJJE.ToString().Trim();
                    this.txtLRE.Value = dLRE.ToString().Trim();
                    //比对报价状态：1管理调整报价，2管理调整材料成本利润率，3管理调整利润率
                    this.txtBDBZ.Value = "1";
                }
            }                          
            else  if (flag.Equals("GLTZCLCBLRL"))
            {
                // In this mode txtTZ is dCLCBLRL, and the handler works back to dBJJE with the
                // inverse of the matching forward formula used in the price mode.
                this.txtCLCBLRL.Value = this.txtTZ.Value.ToString().Trim();
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    double dCLCBLRL =CMISproConvert.StrToFloat(this.txtCLCBLRL.Value.Trim());
                    double dTZBJJE = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0);

                    double dBJSL = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_BJSL"].ToString().Trim(), 0);
                    double dTZQCPBJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_TZQCPBJ"].ToString().Trim(), 0);
                    double dJGBBJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_JGBBJ"].ToString().Trim(), 0);
                    double dCLCB = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_CLCB"].ToString().Trim(), 0);
                    double dBJDHQCLCB = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0);

                    // dBJSL is the divisor for dTZCPBJ; when it is 0 nothing is recomputed and
                    // txtBDBZ is not set.
                    if (dBJSL != 0)
                    {
                        double dBJJE = 0;
                        if (sLJJCLLX.Trim().Equals("1"))
                        {
                            // Mode 1 solves (dBJJE - base) * 100 / dBJJE for dBJJE: dBJSL 10,
                            // dCLCB 40 and a rate of 20 give 400 / 0.8 = 500, while a rate of
                            // exactly 100 leaves dBJJE at 0.
                            if (dCLCBLRL != 100) dBJJE = NumberUtils.RoundX((dBJSL * dCLCB) / (1 - dCLCBLRL / 100), 2);
                        }
                        else if (sLJJCLLX.Trim().Equals("2"))
                        {
                            if (dCLCBLRL != 100) dBJJE = NumberUtils.RoundX((dBJSL * dBJDHQCLCB) / (1 - dCLCBLRL / 100), 2);
                        }
                        else if (sLJJCLLX.Trim().Equals("3"))
                        {
                            // Mode 3 is a markup and needs no divisor guard; mode 4 divides by the
                            // rate and skips a rate of 0.
                            dBJJE = NumberUtils.RoundX((dBJSL * dBJDHQCLCB) * (1 + dCLCBLRL/100), 2);
                        }
                        else if (sLJJCLLX.Trim().Equals("4"))
                        {
                            if (dCLCBLRL != 0) dBJJE = NumberUtils.RoundX((dBJSL * dBJDHQCLCB) / (dCLCBLRL/100), 2);
                        }

                        // dTZBJJE is kept apart, and only the remainder is divided by dBJSL to
                        // give the new unit price: 500 - 0 = 500 and 500 / 10 = 50.
                        double dTZQBJJE = dBJJE - dTZBJJE;
                        double dTZCPBJ = dTZQBJJE / dBJSL;
                        double dTZJG = 0;
                        if (dTZQCPBJ != 0) dTZJG = (100 * (dTZCPBJ - dTZQCPBJ)) / dTZQCPBJ;
                        double dLRE = 0;
                        // From here dLRE and dLRL follow the same forward rules as the price mode,
                        // now applied to the derived dBJJE.
                        if (sJCLLX.Trim().Equals("1")) dLRE = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL,2);
                        else if (sJCLLX.Trim().Equals("2")) dLRE = NumberUtils.RoundX(dJGBBJ * dBJSL,2) - dBJJE;
                        else if (sJCLLX.Trim().Equals("4")) dLRE = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL,2);

                        double dJGBJE = NumberUtils.RoundX(dJGBBJ * dBJSL, 2);

                        double dLRL = 0;
                        if (sJCLLX.Trim().Equals("1"))
                        {
                            if (dBJJE != 0) dLRL = NumberUtils.RoundX((dLRE * 100 )/dBJJE, 2);
                        }
                        else if (sJCLLX.Trim().Equals("2"))
                        {
                            if (dJGBJE != 0) dLRL = NumberUtils.RoundX((dLRE * 100)/dJGBJE, 2);
                        }
                        else if (sJCLLX.Trim().Equals("3"))
                        {
                            if (dBJJE != 0) dLRL = NumberUtils.RoundX((dJGBJE * 100)/dBJJE, 2);
                        }
                        else if (sJCLLX.Trim().Equals("4"))
                        {
                            if (dJGBJE != 0) dLRL = NumberUtils.RoundX((dLRE * 100)/dJGBJE, 2);
                        }

                        //初始化价格
                        this.txtCPBJ.Value = dTZCPBJ.ToString().Trim();
                        this.txtLRL.Value = dLRL.ToString().Trim();
                        this.txtTZJG.Value = dTZJG.ToString().Trim();
                        this.txtTZQBJJE.Value = dTZQBJJE.ToString().Trim();
                        this.txtBJJE.Value = dBJJE.ToString().Trim();
                        this.txtLRE.Value = dLRE.ToString().Trim();
                        //比对报价状态：1管理调整报价，2管理调整材料成本利润率，3管理调整利润率
                        this.txtBDBZ.Value = "2";
                    }

                }
            }
            else if (flag.Equals("GLTZLRL"))
            {
                // In this mode txtTZ is dLRL, and dBJJE and dLRE are solved from it with the
                // inverses of the sJCLLX rules used in the other two modes.
                this.txtLRL.Value = this.txtTZ.Value.ToString().Trim();
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    double dLRL = CMISproConvert.StrToFloat(this.txtLRL.Value.Trim());
                    double dTZBJJE = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0);

                    double dBJSL = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_BJSL"].ToString().Trim(), 0);
                    double dTZQCPBJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_TZQCPBJ"].ToString().Trim(), 0);
                    double dJGBBJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_JGBBJ"].ToString().Trim(), 0);
                    double dCLCB = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_CLCB"].ToString().Trim(), 0);
                    double dBJDHQCLCB = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0);

                    if (dBJSL != 0)
                    {
                        double dBJJE = 0,dLRE = 0;
                        if (sJCLLX.Trim().Equals("1"))
                        {
                            // Mode 1: dBJSL 10, dJGBBJ 40 and dLRL 20 give dBJJE = 400 / 0.8 = 500
                            // and dLRE = 20 * 500 / 100 = 100, the price-mode example in reverse.
                            if (dLRL != 100) dBJJE = NumberUtils.RoundX((dBJSL * dJGBBJ) / (1 - dLRL / 100), 2);
                            dLRE = NumberUtils.RoundX((dLRL * dBJJE)/100,2);
                        }
                        else if (sJCLLX.Trim().Equals("2"))
                        {
                            // Mode 2 scales down instead: dLRL 20 gives 400 * 0.8 = 320 and dLRE =
                            // 80.
                            if (dLRL != 100) dBJJE = NumberUtils.RoundX((dBJSL * dJGBBJ) * (1 - dLRL / 100), 2);
                            dLRE = NumberUtils.RoundX((dLRL * dBJSL * dJGBBJ)/100, 2);
                            
                        }
                        else if (sJCLLX.Trim().Equals("3"))
                        {
                            // Mode 3 treats dLRL as dJGBJE over dBJJE in percent, so 80 gives 400
                            // / 0.8 = 500; dLRE stays 0, as it does in the forward rule.
                            if (dLRL != 0) dBJJE = NumberUtils.RoundX((dBJSL * dJGBBJ) / (dLRL/100), 2);
                            dLRE = 0;
                        }
                        else if (sJCLLX.Trim().Equals("4"))
                        {
                            // Mode 4 is a markup on dJGBBJ * dBJSL: dLRL 10 gives 440 and dLRE 40.
                            dBJJE = NumberUtils.RoundX((dBJSL * dJGBBJ) * (1+dLRL/100), 2);
                            dLRE = NumberUtils.RoundX((dLRL * dBJSL * dJGBBJ)/100, 2);
                        }
                        double dTZQBJJE = dBJJE - dTZBJJE;
                        double dTZCPBJ = dTZQBJJE / dBJSL;
                        double dTZJG = 0;
                        if (dTZQCPBJ != 0) dTZJG = (100 * (dTZCPBJ - dTZQCPBJ)) / dTZQCPBJ;
                       
                        // dCLCBLRL is recomputed from the new dBJJE with the same four forward
                        // rules used in the price mode.
                        double dCLCBLRL = 0;
                        if (sLJJCLLX.Trim().Equals("1"))
                        {
                            double dTemp = dBJJE - NumberUtils.RoundX(dCLCB * dBJSL, 2);
                            if (dBJJE != 0) dCLCBLRL = NumberUtils.RoundX((dTemp * 100) / dBJJE, 2);
                        }
                        else if (sLJJCLLX.Trim().Equals("2"))
                        {
                            double dTemp = dBJJE - NumberUtils.RoundX(dBJDHQCLCB * dBJSL, 2);
                            if (dBJJE != 0) dCLCBLRL = NumberUtils.RoundX((dTemp * 100) / dBJJE, 2);
                        }
                        else if (sLJJCLLX.Trim().Equals("3"))
                        {
                            double dTemp = dBJJE - NumberUtils.RoundX(dBJDHQCLCB * dBJSL, 2);
                            if (dBJDHQCLCB*dBJSL != 0) dCLCBLRL = NumberUtils.RoundX((dTemp * 100) / (dBJDHQCLCB * dBJSL), 2);
                        }
                        else if (sLJJCLLX.Trim().Equals("4"))
                        {
                            double dTemp = NumberUtils.RoundX(dBJDHQCLCB * dBJSL, 2);
                            if (dBJJE != 0) dCLCBLRL = NumberUtils.RoundX((dTemp * 100) / dBJJE, 2);
                        }

                        //初始化价格
                        this.txtCPBJ.Value = dTZCPBJ.ToString().Trim();
                        this.txtCLCBLRL.Value = dCLCBLRL.ToString().Trim();
                        this.txtTZJG.Value = dTZJG.ToString().Trim();
                        this.txtTZQBJJE.Value = dTZQBJJE.ToString().Trim();
                        this.txtBJJE.Value = dBJJE.ToString().Trim();
                        this.txtLRE.Value = dLRE.ToString().Trim();
                        //比对报价状态：1管理调整报价，2管理调整材料成本利润率，3管理调整利润率
                        this.txtBDBZ.Value = "3";
                    }
                }
            }
        }
        //确认切换按钮事件
        protected void btnQR_Click(object sender, EventArgs e)
        {
            // When txtBDBZ shows that a change was computed, the marker is cleared and
            // txtTZ_OnTextChanged runs again. The saved figures then follow from the current txtTZ
            // value and the freshly loaded row, not from hidden-field text posted by the browser.
            // A failed recomputation leaves the marker empty and skips the save.
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            if (!this.txtBDBZ.Value.Trim().Equals(""))
            {
                //依据调整值和数据库中的明细重新计算各项数值
                this.txtBDBZ.Value = "";
                txtTZ_OnTextChanged(this.txtTZ, EventArgs.Empty);
            }
            // The dialog ends the same way whether or not anything was saved: the opener's control
            // named by RefreshCtrlID is clicked and the dialog closes; only a database error keeps
            // it open.
            if (!this.txtBDBZ.Value.Trim().Equals(""))
            {
                try
                {
                    // Both updates run in one transaction, so a failure in the second also undoes
                    // the change to XLXSBJDBDMX.
                    database.BeginTrans();
                    //1.选择状态
                    sql.Clear();
                    // Marks the comparison row for this line with the mode from txtBDBZ and resets
                    // XLXSBJDBDMX_BDBJDID to a single space and XLXSBJDBDMX_BDXH to 0.
                    sql.Add(" update XLXSBJDBDMX set ");
                    sql.Add(" XLXSBJDBDMX_BDBZ=:XLXSBJDBDMX_BDBZ, ");
                    sql.Add(" XLXSBJDBDMX_BDBJDID=' ', ");
                    sql.Add(" XLXSBJDBDMX_BDXH=0 ");
                    sql.Add(" where XLXSBJDBDMX_BJDID=:XLXSBJDMX_BJDID ");
                    sql.Add(" and XLXSBJDBDMX_XH=:XLXSBJDMX_XH ");
                    sql.ParamByName("XLXSBJDBDMX_BDBZ").Value = this.txtBDBZ.Value.Trim();
                    sql.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                    sql.ParamByName("XLXSBJDMX_XH").Value = sBJDXH;
                    database.ExecSQL(sql);

                    //2.调整价格
                    sql.Clear();
                    // All values bound below come from the hidden fields that the recomputation
                    // just above filled.
                    sql.Add("   update XLXSBJDMX set XLXSBJDMX_TZCPBJ=:XLXSBJDMX_TZCPBJ, XLXSBJDMX_TZQBJJE =:XLXSBJDMX_TZQBJJE, ");
                    sql.Add("               XLXSBJDMX_BJJE=:XLXSBJDMX_BJJE, XLXSBJDMX_JGBBJJCL =:XLXSBJDMX_JGBBJJCL, ");
                    sql.Add("               XLXSBJDMX_JGBBJJCE=:XLXSBJDMX_JGBBJJCE, XLXSBJDMX_CLCBJCL =:XLXSBJDMX_CLCBJCL,XLXSBJDMX_CPBJ=:XLXSBJDMX_CPBJ ");
                    sql.Add("   where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_XH=:XLXSBJDMX_XH ");
                    sql.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                    sql.ParamByName("XLXSBJDMX_XH").Value = sBJDXH;
                    sql.ParamByName("XLXSBJDMX_TZCPBJ").Value = this.txtTZJG.Value;
                    sql.ParamByName("XLXSBJDMX_TZQBJJE").Value = this.txtTZQBJJE.Value;
                    sql.ParamByName("XLXSBJDMX_BJJE").Value = this.txtBJJE.Value;
                    sql.ParamByName("XLXSBJDMX_JGBBJJCL").Value = this.txtLRL.Value;
                    sql.ParamByName("XLXSBJDMX_JGBBJJCE").Value = this.txtLRE.Value;
                    sql.ParamByName("XLXSBJDMX_CLCBJCL").Value = this.txtCLCBLRL.Value;
                    sql.ParamByName("XLXSBJDMX_CPBJ").Value = this.txtCPBJ.Value;
                    database.ExecSQL(sql);
                    database.CommitTrans();
                }
                catch (Exception exp)
                {
                    // The message carries the whole exception text; after the rollback the method
                    // returns before the refresh-and-close steps, leaving the dialog open.
                    this.ShowMessage("设置价格出错，请联系系统管理员！错误原因：" + exp);
                    database.RollbackTrans();
                    return;
                }
                DialogOperationScript dialogOperationScript = new DialogOperationScript(this);
                dialogOperationScript.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
                dialogOperationScript.CloseSelf();
                dialogOperationScript.Execute();
            }
            else
            {
                // Reached when nothing was recomputed: the stored row is left unchanged, but the
                // opener is still refreshed and the dialog closed.
                DialogOperationScript dialogOperationScript = new DialogOperationScript(this);
                dialogOperationScript.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
                dialogOperationScript.CloseSelf();
                dialogOperationScript.Execute();
            }
        }
        //取消按钮单击事件
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without touching the database, whatever txtBDBZ holds.
            CloseWindow();
        }
        /// <summary>
        /// ds and the parameter strings below are plain fields, not view state, so they do not
        /// survive between requests and Page_Load rebuilds them every time.
        /// </summary>
        private DataSet ds;
        private String sBJDID;
        private String sBJDXH;
        private String sJCLLX;
        private String sLJJCLLX;
        private String flag;
    }
}
