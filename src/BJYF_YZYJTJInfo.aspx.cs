/*
 * Builds a freight dialog for a cable sales quotation: it reads the quote's region, distance,
 * weight and total amount, then computes a freight amount and a freight percentage of the total.
 * The BJU026 option picks one of two layouts. When it is 1, a single freight block is filled from
 * one grouped query. Otherwise two separate blocks are filled, each from its own query filtered by
 * a configured material ID. Each block looks up a rate and a formula by region and weight band,
 * evaluates the formula, and stores it in ViewState so later distance edits can reuse it. Confirm
 * writes the result back to the opener window.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Newtonsoft.Json;

using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC.exDbField;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-card dialog page: the controls below are declared for the markup, and the
    /// TCP/LCP-prefixed groups form the second block shown only in the two-block layout.
    /// </summary>
    public class BJYF_YZYJTJInfo : SingleCardBase
    {
        protected Table LayoutTable;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected HtmlTableRow trXDYF;
        protected gtLabel lblZDYF;
        protected gtNumTextBox txtZDYF;
        protected gtLabel lblZDYFDW;
        protected HtmlTableRow trDQTL;
        protected gtLabel lblDQTL;
        protected gtTextBox txtXZQHTL;
        protected gtLabel lblYSJLTL;
        protected HtmlTableRow RowFreightBase;
        protected HtmlTableRow trTCP;
        protected gtLabel GtLabel1;
        protected HtmlTableRow trYF;
        protected gtLabel lblDQ;
        protected gtTextBox txtXZQH;
        protected gtLabel lblYSJL;
        protected gtLabel lblYF;
        protected gtNumTextBox txtYF;
        protected gtLabel lblYF_DW;
        protected HtmlTableRow trYFTCP;
        protected gtLabel lblTCPYF;
        protected gtNumTextBox txtTCPYF;
        protected gtLabel GtLabel2;
        protected gtLabel lblYFTCP;
        protected gtNumTextBox txtYFTCP;
        protected gtLabel lblYFTCP_DW;
        protected gtLabel lblYL;
        protected gtNumTextBox txtYL;
        protected gtLabel lblYL_DW;
        protected gtLabel lblYZ;
        protected gtNumTextBox txtYZ;
        protected gtLabel lblYZ_DW;
        protected gtLabel lblCLZZL;
        protected gtNumTextBox txtCLZZL;
        protected gtLabel lblCZZL_DW;
        protected gtLabel lblPJZZL;
        protected gtNumTextBox txtPJZZL;
        protected gtLabel lblPJZL_DW;
        protected gtLabel lblYJ;
        protected gtNumTextBox txtYJ;
        protected gtLabel lblYJ_DW;
        protected gtLabel lblYFJE;
        protected gtNumTextBox txtYFJE;
        protected gtLabel lblBJZJE;
        protected gtNumTextBox txtBJZJE;
        protected HtmlTableRow RowTotalPrice;
        protected HtmlTableRow trLCP;
        protected gtLabel GtLabel3;
        protected HtmlTableRow RowLcpFreightHeader;
        protected HtmlTableRow trYFLCP;
        protected gtLabel lblLCPYF;
        protected gtNumTextBox txtLCPYF;
        protected gtLabel GtLabel5;
        protected gtLabel lblYFLCP;
        protected gtNumTextBox txtYFLCP;
        protected gtLabel GtLabel7;
        protected gtLabel GtLabel12;
        protected gtNumTextBox txtLCPYL;
        protected gtLabel GtLabel13;
        protected HtmlTableRow RowLcpWeight;
        protected HtmlTableRow trYZLCP;
        protected gtLabel GtLabel8;
        protected gtNumTextBox txtLCPYZ;
        protected gtLabel GtLabel9;
        protected gtLabel GtLabel14;
        protected gtNumTextBox txtLCPCLZZL;
        protected gtLabel GtLabel15;
        protected gtLabel lblLCPPJZL;
        protected gtNumTextBox txtLCPPJZL;
        protected gtLabel lblLCPPJZL_DW;
        protected HtmlTableRow RowLcpDistance;
        protected HtmlTableRow trYJLCP;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtLCPYJ;
        protected gtLabel GtLabel11;
        protected gtLabel GtLabel16;
        protected gtNumTextBox txtLCPYFJE;
        protected gtLabel lblLBJZJE;
        protected gtNumTextBox txtLCPBJZJE;
        protected HiddenField txtXZQHID;
        protected HiddenField txtYFJSGS;
        protected HiddenField txtYFJSGSLCP;

        #region 成员变量

        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; this page never reads or writes it
        /// directly.
        /// </summary>
        private MaterialAllocationManager entity = new MaterialAllocationManager();

        //运费计算公式（保存在视图状态中）
        private string FreightFormula
        {
            // Falls back to an empty string when nothing is stored, so callers can call Trim and
            // Equals without a null check.
            get { return (ViewState["YFJSGS"] as string) ?? ""; }
            // Writes to ViewState so the formula survives postbacks, and copies it into the hidden
            // field so the rendered page carries it too.
            set { ViewState["YFJSGS"] = value; txtYFJSGS.Value = value; }
        }

        //连城盘运费计算公式（保存在视图状态中）
        private string FreightFormulaLCP
        {
            // Same pattern as FreightFormula, kept apart so the two blocks can use formulas from
            // different weight bands.
            get { return (ViewState["YFJSGSLCP"] as string) ?? ""; }
            set { ViewState["YFJSGSLCP"] = value; txtYFJSGSLCP.Value = value; }
        }

        #endregion

        #region 页面属性

        /// <summary>
        /// 主控件
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                // Casts the framework master page to the concrete layout type so its toolbar flags
                // can be set.
                return (MasterSingleCard)base.Master;
            }
        }
        #endregion

        #region 页面特性和控件状态处理

        /// <summary>
        ///页面加载处理
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Identity, master and entity are assigned before base.InitPage further down, which is
            // the order the base initialisation reads them in.
            UMID = 100860000;//功能ID
            UMName = "线缆销售报价单运费";     //功能名称
            //获取主控
            CurMaster = Master;
            //设置当前页面绑定的实体模型
            CurEntity = entity;
            // Default size fits the single-block layout; the two-block layout below needs the
            // taller 500.
            PageHeight = 300;
            PageWidth = 750;

            // Read again on every request, including postbacks, because it is not cached between
            // requests.
            double bju026 = CMISproConvert.StrToFloat(GetOption(100860071, "BJU026"));
            if (bju026 != 1) PageHeight = 500;

            // The standard card toolbar is switched off entirely, so the dialog's own confirm and
            // cancel buttons are the only way out.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            base.InitPage();

            // Data is loaded only on the first request; on later postbacks the control values and
            // the ViewState formulas carry the state forward.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        protected override void SetControlState()
        {
            // Only delegates to the base; this is the place for page-specific enabling rules.
            base.SetControlState();
        }
        #endregion

        #region 函数
        //初始化
        private void InitControl()
        {
            string sBJDID;
            // Quotation ID from the page parameters; every query below filters on it through a
            // bound parameter.
            sBJDID = PageParam.GetRTrimString("BJDID");

            double bju026 = CMISproConvert.StrToFloat(GetOption(100860071, "BJU026"));
            Dictionary<string, double> did;
            did = XLBJDUtils.GetLenJLDWTD();

            BidFormConfig xlxsbjpzxx = XLBJDUtils.GetQuotationConfig(100860071);
            // Formula code that decides which line-item price goes into the total amount and which
            // caption the total labels get at the end of InitControl.
            string sBJDMXJSGS = xlxsbjpzxx.PrepaidCalcFormula;

            // Average-weight controls start hidden and are shown only when the configuration flag
            // is "Y", so the default covers any other flag value.
            lblPJZZL.Visible = false;
            txtPJZZL.Visible=false;
            lblPJZL_DW.Visible = false;
            lblLCPPJZL.Visible = false;
            txtLCPPJZL.Visible = false;
            lblLCPPJZL_DW.Visible = false;

            if (xlxsbjpzxx.AverageQualityPriceFlag == "Y")
            {
                lblPJZZL.Visible = true;
                txtPJZZL.Visible=true;
                lblPJZL_DW.Visible = true;
                lblLCPPJZL.Visible = true;
                txtLCPPJZL.Visible = true;
                lblLCPPJZL_DW.Visible = true;
            }
            TDatabase database;
            database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlh;
            sqlh = new SqlBuilder(database);
            // Single-block layout: every row of the second block, and the rows shared only with
            // it, are hidden before loading.
            if(bju026==1)
            {
                trDQTL.Visible = false;
                trTCP.Visible = false;
                trYFTCP.Visible = false;
                trLCP.Visible = false;
                trYFLCP.Visible = false;
                trYZLCP.Visible = false;
                trYJLCP.Visible = false;
                RowFreightBase.Visible = false;
                RowTotalPrice.Visible = false;
                RowLcpFreightHeader.Visible = false;
                RowLcpWeight.Visible = false;
                RowLcpDistance.Visible = false;
                lblLCPPJZL.Visible = false;
                txtLCPPJZL.Visible=false;
                lblLCPPJZL_DW.Visible = false;
                sqlh.Clear();
                sqlh.Add(" select XLXSBJD_XZQHID, ");
                // Total amount per code: "2" sums quantity times XLXSBJDMX_CPBJ, "3" sums quantity
                // times XLXSBJDMX_JGBBJ scaled by DealCoefficient, and any other code sums
                // quantity times XLXSBJDMX_JGBBJ unscaled.
                if (sBJDMXJSGS.Equals("2"))
                    sqlh.Add(" sum(XLXSBJDMX_BJSL*XLXSBJDMX_CPBJ) as JGBBJZJE,");
                else if (sBJDMXJSGS.Equals("3"))
                    sqlh.Add(" sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * "+XLBJDUtils.DealCoefficient+" as JGBBJZJE,");
                else
                    sqlh.Add(" sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as JGBBJZJE,");
                // MAX is used only because the query groups by region; a null distance becomes
                // 0.0.
                sqlh.Add(" MAX(isnull(XLXSBJDQYFZB_YSJL,0.0)) as XLXSBJDQYFZB_YSJL, ");
                // PJZLL multiplies unit weight by quantity, with 0.001 applied for 'M'/'米' units.
                // For example, unit weight 2, quantity 500, unit 'M' gives 2*500*0.001 = 1. A
                // missing unit-weight row counts as 0.
                sqlh.Add(" sum(XLXSBJDMX_CLZL) as XLXSBJD_ZZL,sum(isnull(XLBJPJDWZL_PJDWZL,0)*XLXSBJDMX_BJSL*(case when XLXSBJDMX_JLDW in ('M','米') then 0.001 else 1 end)) as PJZLL ");
                sqlh.Add(" from XLXSBJD ");
                sqlh.Add(" left join XLXSBJDMX on XLXSBJDMX_BJDID=XLXSBJD_BJDID ");
                sqlh.Add(" left join XLBJPJDWZL on XLBJPJDWZL_XLXHID = XLXSBJDMX_XLXHID and XLBJPJDWZL_DYDJID = XLXSBJDMX_DYDJID and XLBJPJDWZL_XLGGID = XLXSBJDMX_XLGGID and XLBJPJDWZL_XLBZID = XLXSBJDMX_XLBZID  ");
                sqlh.Add(" left join XLXSBJDQYFZB on XLXSBJDQYFZB_XZQHID = XLXSBJD_XZQHID ");
                sqlh.Add(" where XLXSBJD_BJDID=:pBJDID ");
                sqlh.Add(" group by XLXSBJD_XZQHID");
                sqlh.ParamByName("pBJDID").Value = sBJDID;
                DataSet dshj;
                dshj = database.OpenDataSet(sqlh);
                // With no matching quote row, all fields keep their markup defaults and no freight
                // is computed.
                if(dshj.Tables[0].Rows.Count>0)
                {
                    double fZZL, fPJZL;
                    fZZL = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["XLXSBJD_ZZL"].ToString());
                    fPJZL = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["PJZLL"].ToString());
                    // Summed weight is divided by 1000, so 2500 becomes 2.5; the freight weight
                    // starts at this value.
                    txtCLZZL.Value = fZZL / 1000;
                    txtYZ.Value = txtCLZZL.Value;
                    // When the average-weight flag is "Y", the average weight is added, so 2.5 +
                    // 0.3 gives a freight weight of 2.8.
                    if (xlxsbjpzxx.AverageQualityPriceFlag == "Y")
                    {
                        txtPJZZL.Value = fPJZL / 1000;
                        txtYZ.Value+=txtPJZZL.Value;
                    }

                    txtXZQHID.Value = dshj.Tables[0].Rows[0]["XLXSBJD_XZQHID"].ToString().Trim();
                    // Region ID goes into the hidden field, which the weight handler reads for the
                    // rate lookup; a readable name goes into the text box.
                    txtXZQH.Text = this.GetXZQHMC(dshj.Tables[0].Rows[0]["XLXSBJD_XZQHID"].ToString().Trim());
                    txtBJZJE.Value = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["JGBBJZJE"].ToString().Trim());
                    txtYJ.Value = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["XLXSBJDQYFZB_YSJL"].ToString().Trim());
                    // Distance is shown with a "Km" suffix, so 120 is displayed as "120Km".
                    lblYSJL.Text = txtYJ.Value.ToString().Trim() + "Km";

                    // Called directly with null arguments to run the rate lookup and freight
                    // calculation. Region, weight, distance and total must all be set before this
                    // call, because the handler reads them from the controls.
                    txtYZ_TextChanged(null, null);
                }
            }
            else
            {
                // Two-block layout: the single-block freight rows are hidden and each block is
                // filled from its own material-filtered query.
                trXDYF.Visible = false;
                trYF.Visible = false;
                string sTDTGSCLID, sLDTGSCLID;
                sTDTGSCLID = "";
                sLDTGSCLID = "";
                BidFormConfig xlxsbjpzxxZDY;
                xlxsbjpzxxZDY = XLBJDUtils.GetQuotationConfig(100860063);
                // Material IDs come from a different configuration than the one above. An empty ID
                // stays "" and later disables that block.
                if(!string.IsNullOrEmpty(xlxsbjpzxxZDY.DirectSupplyMaterialId))sTDTGSCLID = xlxsbjpzxxZDY.DirectSupplyMaterialId;
                if(!string.IsNullOrEmpty(xlxsbjpzxxZDY.IndirectSupplyMaterialId))sLDTGSCLID = xlxsbjpzxxZDY.IndirectSupplyMaterialId;

                sqlh.Clear();
                // Header-only query: the region and distance come from here, because the block
                // queries below return only sums.
                sqlh.Add(" select XLXSBJD_XZQHID,XLXSBJDQYFZB_YSJL,XZQH_PROVINCE,XZQH_CITY,XZQH_COUNTY  ");
                sqlh.Add(" from XLXSBJD ");
                sqlh.Add(" left join XLXSBJDQYFZB on XLXSBJDQYFZB_XZQHID = XLXSBJD_XZQHID ");
                sqlh.Add(" left join XZQH on XZQH_XZQHID = XLXSBJD_XZQHID ");
                sqlh.Add(" where XLXSBJD_BJDID=:pBJDID ");
                sqlh.ParamByName("pBJDID").Value = sBJDID;
                DataSet dshj;
                dshj = database.OpenDataSet(sqlh);
                if(dshj.Tables[0].Rows.Count>0)
                {
                    txtXZQHID.Value = dshj.Tables[0].Rows[0]["XLXSBJD_XZQHID"].ToString().Trim();
                    // Region name built by joining province, city and county, as GetXZQHMC does.
                    txtXZQHTL.Text = dshj.Tables[0].Rows[0]["XZQH_PROVINCE"].ToString().Trim() + dshj.Tables[0].Rows[0]["XZQH_CITY"].ToString().Trim() + dshj.Tables[0].Rows[0]["XZQH_COUNTY"].ToString().Trim();
                    txtYJ.Value = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["XLXSBJDQYFZB_YSJL"].ToString().Trim());
                    // Both blocks share one distance, and it must be set here, before either
                    // weight handler runs, because those handlers substitute the distance into the
                    // formula.
                    txtLCPYJ.Value = txtYJ.Value;
                    lblYSJLTL.Text = txtYJ.Value.ToString().Trim() + "Km";
                }

                // First block: line items whose resolved model's XLXHB_DTCLID equals the first
                // configured material ID.
                if(!sTDTGSCLID.Equals(""))
                {
                    sqlh.Clear();
                    sqlh.Add(" select XLXSBJDMX_BJDID, ");
                    if (sBJDMXJSGS.Equals("2"))
                        sqlh.Add(" sum(XLXSBJDMX_BJSL*XLXSBJDMX_CPBJ) as JGBBJZJE,");
                    else if (sBJDMXJSGS.Equals("3"))
                        sqlh.Add(" sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * " + XLBJDUtils.DealCoefficient + " as JGBBJZJE,");
                    else
                        sqlh.Add(" sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as JGBBJZJE,");
                    sqlh.Add(" sum(XLXSBJDMX_CLZL) as XLXSBJD_ZZL,sum(isnull(XLBJPJDWZL_PJDWZL,0)*XLXSBJDMX_BJSL*(case when XLXSBJDMX_JLDW in ('M','米') then 0.001 else 1 end)) as PJZLL ");
                    sqlh.Add(" from XLXSBJDMX ");
                    sqlh.Add(" left join XLBJPJDWZL on XLBJPJDWZL_XLXHID = XLXSBJDMX_XLXHID and XLBJPJDWZL_DYDJID = XLXSBJDMX_DYDJID and XLBJPJDWZL_XLGGID = XLXSBJDMX_XLGGID and XLBJPJDWZL_XLBZID = XLXSBJDMX_XLBZID  ");
                    sqlh.Add(" left join XLXSBJDGYJD on XLXSBJDGYJD_BJDID = XLXSBJDMX_BJDID and XLXSBJDGYJD_BJDXH = XLXSBJDMX_XH ");
                    // The model ID is taken from XLXSBJDGYJD_CKXLXHID when that value is present
                    // and not blank, otherwise from the line item's own model, and is upper-cased
                    // before joining to XLXHB.
                    sqlh.Add(" left join XLXHB on XLXHB_XLXHID=UPPER(case when isnull(XLXSBJDGYJD_CKXLXHID,' ') = ' ' then XLXSBJDMX_XLXHID else XLXSBJDGYJD_CKXLXHID end) ");
                    sqlh.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                    // Material filter condition built by the framework helper rather than as a
                    // bound parameter.
                    sqlh.Add(" and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTDTGSCLID));
                    sqlh.Add(" group by XLXSBJDMX_BJDID");
                    sqlh.ParamByName("pBJDID").Value = sBJDID;
                    dshj = database.OpenDataSet(sqlh);
                    if(dshj.Tables[0].Rows.Count>0)
                    {
                        double fZZL, fPJZL;
                        fZZL = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["XLXSBJD_ZZL"].ToString());
                        txtCLZZL.Value = fZZL / 1000;
                        txtYZ.Value = txtCLZZL.Value;
                        fPJZL = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["PJZLL"].ToString());
                        if (xlxsbjpzxx.AverageQualityPriceFlag == "Y")
                        {
                            txtPJZZL.Value = fPJZL / 1000;
                            txtYZ.Value+=txtPJZZL.Value;
                        }
                        txtBJZJE.Value = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["JGBBJZJE"].ToString().Trim());
                        // Uses the distance already set from the header query; the total is set
                        // just above, so the percentage uses this block's amount only.
                        txtYZ_TextChanged(null, null);
                    }
                }
                else
                {
                    // With no first material configured, distance is zeroed and the block's
                    // freight, weight and distance inputs are disabled, so this block produces no
                    // freight.
                    txtYJ.Value = 0;
                    txtTCPYF.Enabled = false;
                    txtYZ.Enabled = false;
                    txtYJ.Enabled = false;    
                }

                // Second block: same query shape as the first, filtered by the second material ID
                // and writing into the LCP-prefixed controls.
                if(!sLDTGSCLID.Equals(""))
                {
                    sqlh.Clear();
                    sqlh.Add(" select XLXSBJDMX_BJDID, ");
                    if (sBJDMXJSGS.Equals("2"))
                        sqlh.Add(" sum(XLXSBJDMX_BJSL*XLXSBJDMX_CPBJ) as JGBBJZJE,");
                    else if (sBJDMXJSGS.Equals("3"))
                        sqlh.Add(" sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * " + XLBJDUtils.DealCoefficient + " as JGBBJZJE,");
                    else
                        sqlh.Add(" sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as JGBBJZJE,");
                    sqlh.Add(" sum(XLXSBJDMX_CLZL) as XLXSBJD_ZZL,sum(isnull(XLBJPJDWZL_PJDWZL,0)*XLXSBJDMX_BJSL*(case when XLXSBJDMX_JLDW in ('M','米') then 0.001 else 1 end)) as PJZLL ");
                    sqlh.Add(" from XLXSBJDMX ");
                    sqlh.Add(" left join XLBJPJDWZL on XLBJPJDWZL_XLXHID = XLXSBJDMX_XLXHID and XLBJPJDWZL_DYDJID = XLXSBJDMX_DYDJID and XLBJPJDWZL_XLGGID = XLXSBJDMX_XLGGID and XLBJPJDWZL_XLBZID = XLXSBJDMX_XLBZID  ");
                    sqlh.Add(" left join XLXSBJDGYJD on XLXSBJDGYJD_BJDID = XLXSBJDMX_BJDID and XLXSBJDGYJD_BJDXH = XLXSBJDMX_XH ");
                    sqlh.Add(" left join XLXHB on XLXHB_XLXHID=UPPER(case when isnull(XLXSBJDGYJD_CKXLXHID,' ') = ' ' then XLXSBJDMX_XLXHID else XLXSBJDGYJD_CKXLXHID end) ");
                    sqlh.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                    sqlh.Add(" and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sLDTGSCLID));
                    sqlh.Add(" group by XLXSBJDMX_BJDID");
                    sqlh.ParamByName("pBJDID").Value = sBJDID;
                    dshj = database.OpenDataSet(sqlh);
                    if(dshj.Tables[0].Rows.Count>0)
                    {
                        double fZZL, fPJZL;
                        fZZL = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["XLXSBJD_ZZL"].ToString());
                        txtLCPCLZZL.Value = fZZL / 1000;
                        txtLCPYZ.Value = txtLCPCLZZL.Value;
                        fPJZL = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["PJZLL"].ToString());
                        if (xlxsbjpzxx.AverageQualityPriceFlag == "Y")
                        {
                            txtLCPPJZL.Value = fPJZL / 1000;
                            txtLCPYZ.Value+=txtLCPPJZL.Value;
                        }
                        txtLCPBJZJE.Value = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["JGBBJZJE"].ToString().Trim());

                        // Triggers the second block's lookup and calculation, which keeps its own
                        // formula in FreightFormulaLCP.
                        txtLCPYZ_TextChanged(null, null);
                    }
                }
                else
                {
                    // Without a second material, that block's distance is zeroed and its inputs
                    // are disabled, so its freight stays at the markup default.
                    txtLCPYJ.Value = 0;
                    txtLCPYF.Enabled = false;
                    txtLCPYZ.Enabled = false;
                    txtLCPYJ.Enabled = false;    
                }
            }
            // Captions follow the same formula code that chose the total expression; other codes
            // keep the markup caption.
            if (sBJDMXJSGS.Equals("2"))
            {
                lblBJZJE.Text = "报价总金额：";
                lblLBJZJE.Text = "报价总金额：";
            }
            else if (sBJDMXJSGS.Equals("3"))
            {
                lblBJZJE.Text = "厂价总金额：";
                lblLBJZJE.Text = "厂价总金额：";
            }
        }
        //获取行政区划名称
        private string GetXZQHMC(string sXZQHID)
        {
            // Returns an empty string when the region ID matches no XZQH row.
            string sXZQHMC;
            sXZQHMC = "";
            TDatabase database;
            database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlh;
            sqlh = new SqlBuilder(database);

            sqlh.Clear();
            sqlh.Add(" select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY,XZQH_COUNTY from XZQH where XZQH_XZQHID = :pXZQHID ");
            sqlh.ParamByName("pXZQHID").Value = sXZQHID;
            DataSet dshj;
            dshj = database.OpenDataSet(sqlh);
            if (dshj.Tables[0].Rows.Count > 0)
            {
                sXZQHMC = dshj.Tables[0].Rows[0]["XZQH_PROVINCE"].ToString().Trim() + dshj.Tables[0].Rows[0]["XZQH_CITY"].ToString().Trim() + dshj.Tables[0].Rows[0]["XZQH_COUNTY"].ToString().Trim();
            }
            return sXZQHMC;
        }

        //获取运费运率
        public static Dictionary<string, string> GetYJYLXX(string sXZQHID, double fZZL, string sBJU025, string sBJU026)
        {
            // Both keys are always present, defaulting to "", because callers index them without
            // checking that they exist.
            Dictionary<string, string> dssjlx = new Dictionary<string, string>();
            dssjlx.Add("YFYL", "");
            dssjlx.Add("YFJSGS", "");

            TDatabase database;
            database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlh;
            sqlh = new SqlBuilder(database);

            // Joins the region rate table to the weight-band table on band number, so each row
            // pairs a rate with that band's formula.
            sqlh.Add("select XLXSBJDQYFB_YSFL,XLXSBJYFJZQJ_YFJSGS3 ");
            sqlh.Add(" from XLXSBJDQYFB,XLXSBJYFJZQJ ");
            sqlh.Add("where XLXSBJYFJZQJ_YFJZQH=XLXSBJDQYFB_YFJZQH ");
            sqlh.Add("  and XLXSBJDQYFB_XZQHID=:pXZQHID ");
            // BJU025 "2" makes bands lower-exclusive and upper-inclusive; other values make them
            // lower-inclusive and upper-exclusive. An upper bound of 0 means no limit. With bands
            // 0–5 and 5–10, a weight of 5 falls in 0–5 under "2" and in 5–10 otherwise.
            if (sBJU025.Equals("2"))
            {
                sqlh.Add("  and XLXSBJYFJZQJ_YFJZXX<:pZZL ");
                sqlh.Add("  and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>=:pZZL) ");
            }
            else
            {
                sqlh.Add("  and XLXSBJYFJZQJ_YFJZXX<=:pZZL ");
                sqlh.Add("  and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>:pZZL) ");
            }
            // If bands overlap, only the first row in band-number order is used.
            sqlh.Add("order by XLXSBJDQYFB_YFJZQH");
            sqlh.ParamByName("pXZQHID").Value = sXZQHID;
            sqlh.ParamByName("pZZL").Value = fZZL;
            DataSet dshj;
            dshj = database.OpenDataSet(sqlh);
            if (dshj.Tables[0].Rows.Count > 0)
            {
                double fBJU026;
                fBJU026 = CMISproConvert.StrToFloat(sBJU026);
                double fYL;
                // The rate is scaled by the sBJU026 argument. For example, a rate of 0.8 with
                // "1.1" gives 0.88; a caller passing "1" leaves it unchanged.
                fYL = CMISproConvert.StrToFloat(dshj.Tables[0].Rows[0]["XLXSBJDQYFB_YSFL"].ToString().Trim()) * fBJU026;
                dssjlx["YFYL"] = fYL.ToString().Trim();
                dssjlx["YFJSGS"] = dshj.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJSGS3"].ToString().Trim();
            }
            return dssjlx;
        }
        #endregion
        //确认
        protected void btnQR_Click(object sender, System.EventArgs e)
        {
            string sYZID;
            // Identifier of the entry in the opener that the result belongs to; it is echoed back
            // as the first segment of the value.
            sYZID = PageParam.GetRTrimString("YZID");
            string mValue="";

            double bju026 = CMISproConvert.StrToFloat(GetOption(100860071, "BJU026"));
            // Single-block layout sends one percentage; two-block layout sends both percentages
            // joined by ";". For example, "ID|2.5;1.8|N,N,N".
            if (bju026 != 1)
            {   //给选择页面赋值
                mValue = sYZID + "|" + txtTCPYF.Value.ToString().Trim()+";"+ txtLCPYF.Value.ToString().Trim() + "|N,N,N";
            }
            else
                mValue = sYZID + "|" + txtZDYF.Value.ToString() + "|N,N,N";

            DialogOperationScript ds = new DialogOperationScript(this);
            // Target control and refresh button IDs both come from page parameters, so the opener
            // decides where the value lands.
            ds.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), mValue);
            ds.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            ds.CloseSelf();
            // Queued actions run in order: set the value, click the opener's refresh button, then
            // close this dialog.
            ds.Execute();

        }
        //取消 
        protected void btnQX_Click(object sender, System.EventArgs e)
        {
            // Closes without writing anything back to the opener.
            base.CloseWindow();
        }
        //计算运费
        protected void txtYJ_TextChanged(object sender, EventArgs e)
        {
            // Reuses the formula stored by the last weight change without looking up the rate
            // again, so a distance edit keeps the current band.
            if(!FreightFormula.Trim().Equals(""))
            {
                string sExpress;
                // Placeholder words are replaced textually: the rate uses default formatting,
                // distance uses F3 and weight uses F6. For example, rate 0.8, distance 120 and
                // weight 2.5 become "0.8", "120.000" and "2.500000".
                sExpress = FreightFormula.Replace("运率", txtYL.Value.ToString()).Replace("运距", txtYJ.Value.ToString("F3")).Replace("运重", txtYZ.Value.ToString("F6"));
                double fValue;
                fValue = 0 ;
                gtExpression exp = new gtExpression();
                // Result is rounded to 15 digits before it is stored as the freight amount.
                fValue = NumberUtils.RoundX(exp.Evaluate(sExpress),15);
                txtYFJE.Value = fValue;

                // Percentage of the total, rounded to 2 places: 120 / 6000 * 100 = 2.00. A zero
                // total gives 0 instead of dividing.
                if (txtBJZJE.Value != 0)
                {
                    txtYF.Value = NumberUtils.RoundX((txtYFJE.Value/txtBJZJE.Value)*100,2);
                }
                else
                {
                    txtYF.Value = 0;
                }
            }
            // Runs even when no formula is stored, so the display and confirm fields always mirror
            // the current percentage.
            txtZDYF.Value = txtYF.Value;
            txtYFTCP.Value = txtYF.Value;
            txtTCPYF.Value = txtZDYF.Value;
        }
        //重量改变时计算运费运率等
        protected void txtYZ_TextChanged(object sender, EventArgs e)
        {
            // The rate multiplier is fixed at "1" here, unlike the second block, which passes the
            // BJU026 option.
            Dictionary<string, string> YJYLXX = GetYJYLXX(txtXZQHID.Value, txtYZ.Value,GetOption(100860071, "BJU025"),"1");
            txtYL.Value = CMISproConvert.StrToFloat(YJYLXX["YFYL"]);
            // The formula of the band the weight falls in replaces the stored one, so the rate
            // and the formula evaluated always come from the same band.
            if(!YJYLXX["YFJSGS"].Trim().Equals(""))
            {
                FreightFormula = YJYLXX["YFJSGS"];
            }
            // Same evaluation as txtYJ_TextChanged, now run with the rate just looked up for the
            // new weight.
            if(!FreightFormula.Trim().Equals(""))
            {
                string sExpress;
                sExpress = FreightFormula.Replace("运率",txtYL.Value.ToString()).Replace("运距",txtYJ.Value.ToString("F3")).Replace("运重",txtYZ.Value.ToString("F6"));
                double fValue;
                fValue = 0 ;
                gtExpression exp = new gtExpression();
                fValue = NumberUtils.RoundX(exp.Evaluate(sExpress),15);
                txtYFJE.Value = fValue;

                if (txtBJZJE.Value != 0)
                {
                    txtYF.Value = NumberUtils.RoundX((txtYFJE.Value/txtBJZJE.Value)*100,2);
                }
                else
                {
                    txtYF.Value = 0;
                }
            }
            txtZDYF.Value = txtYF.Value;
            txtYFTCP.Value = txtYF.Value;
            txtTCPYF.Value = txtZDYF.Value;
        }
        //连城盘计算运费
        protected void txtLCPYJ_TextChanged(object sender, EventArgs e)
        {
            // Second-block counterpart of txtYJ_TextChanged, reading only LCP-prefixed controls
            // and FreightFormulaLCP.
            if(!FreightFormulaLCP.Trim().Equals(""))
            {
                string sExpress;
                sExpress = FreightFormulaLCP.Replace("运率", txtLCPYL.Value.ToString()).Replace("运距", txtLCPYJ.Value.ToString("F3")).Replace("运重", txtLCPYZ.Value.ToString("F6"));
                double fValue;
                fValue = 0 ;
                gtExpression exp = new gtExpression();
                fValue = NumberUtils.RoundX(exp.Evaluate(sExpress),15);
                txtLCPYFJE.Value = fValue;

                if (txtLCPBJZJE.Value != 0)
                {
                    txtYFLCP.Value = NumberUtils.RoundX((txtLCPYFJE.Value/txtLCPBJZJE.Value)*100,2);
                }
                else
                {
                    txtYFLCP.Value = 0;
                }
            }
            // txtLCPYF is the field btnQR_Click sends after the ";" in the two-block layout.
            txtLCPYF.Value = txtYFLCP.Value;
        }
        //连城盘重量改变重新计算运费运率等
        protected void txtLCPYZ_TextChanged(object sender, EventArgs e)
        {
            // Passes the BJU026 option as the rate multiplier; in this layout it is never 1, so
            // the looked-up rate is scaled.
            Dictionary<string, string> YJYLXX = GetYJYLXX(txtXZQHID.Value, txtLCPYZ.Value,GetOption(100860071, "BJU025"),GetOption(100860071, "BJU026"));
            txtLCPYL.Value = CMISproConvert.StrToFloat(YJYLXX["YFYL"]);
            if(!YJYLXX["YFJSGS"].Trim().Equals(""))
            {
                // A blank formula from the lookup leaves the previously stored second-block
                // formula in place.
                FreightFormulaLCP = YJYLXX["YFJSGS"];
            }
            if(!FreightFormulaLCP.Trim().Equals(""))
            {
                string sExpress;
                sExpress = FreightFormulaLCP.Replace("运率",txtLCPYL.Value.ToString()).Replace("运距",txtLCPYJ.Value.ToString("F3")).Replace("运重",txtLCPYZ.Value.ToString("F6"));
                double fValue;
                fValue = 0 ;
                gtExpression exp = new gtExpression();
                fValue = NumberUtils.RoundX(exp.Evaluate(sExpress),15);
                txtLCPYFJE.Value = fValue;

                if (txtLCPBJZJE.Value != 0)
                {
                    txtYFLCP.Value = NumberUtils.RoundX((txtLCPYFJE.Value/txtLCPBJZJE.Value)*100,2);
                }
                else
                {
                    txtYFLCP.Value = 0;
                }
            }
            // Copied whether or not a formula exists, matching the first block's handling.
            txtLCPYF.Value = txtYFLCP.Value;
        }
    }
}
