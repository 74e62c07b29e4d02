/*
 * Computes the drum charge for one line of a cable sales quotation. The line's quoted length is
 * split into segments written as length × count, each segment is matched to a drum from the drum
 * loading table, and the drum prices and weights are written back to the quote. InitControl loads
 * the line and its saved segment data into the form; when no segment requirement exists it splits
 * the length and calculates at once. Every calculation runs PJPPJS in one transaction: PJPP
 * replaces the drum rows, PJFD totals them, then UpdatePJJE or PFJS pushes the total into the
 * quote. Hidden fields carry the line's keys and unit data between postbacks, and each action ends
 * by rebinding the grid of drum rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.PageParameter;
using BraraRia.N_CONTROL.Helper;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC2;
using System.Drawing;

namespace BraraRia.CableSalesQuote
{
    public partial class BJPF_ZPList : SingleGridBase
    {
        /// <summary>
        /// Gives typed access to the MasterSingleGrid master, so InitControl can switch its
        /// standard toolbar buttons off.
        /// </summary>
        public new MasterSingleGrid Master { get { return (MasterSingleGrid)base.Master; } }
        /// <summary>
        /// Grid entity whose query SQL is set again before every bind and page change. A new
        /// instance exists for each request, so the SQL from an earlier request is never kept.
        /// </summary>
        private QuotePhoto entity = new QuotePhoto();
        /// <summary>
        /// Drum candidates for the current cable diameter and bend multiple, used to find the
        /// smallest and largest loading lengths. A new page instance serves each request, so on a
        /// postback this list is empty until a handler reloads it.
        /// </summary>
        private List<XLZPPJBLModel> XLPJList = new List<XLZPPJBLModel>();

        /// <summary>
        /// Registers the module id, master, grid and entity with the base class on every request,
        /// because InitPage and the query overrides rely on them. The form is filled and the grid
        /// first bound only on the initial request, not on postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860080;
            this.UMName = "线缆销售报价单盘费";

            this.CurMaster = Master;
            this.ModuleGV = grdGrid;
            this.CurEntity = this.entity;

            this.PageHeight = 600;
            this.PageWidth = 750;

            if (!IsPostBack)
            {
                // Runs before InitPage, so the form values and any automatic calculation already
                // exist when the base page initialises. On postbacks the controls keep their
                // posted values instead.
                InitControl();
            }
            
            this.InitPage();

            // Cancels double-click on grid rows in the browser, so no row opens a detail view from
            // this list.
            this.ModuleGV.OnClientDblClick = "return false;";

            if (!IsPostBack)
            {
                // Binds the grid once on first load; later rebinds go through btnRefresh_Click.
                Master_OnStandardQuery(null, null);
            }
        }

        /// <summary>
        /// 查找
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The base handler runs first. The entity's SQL is then set to this line's drum rows,
            // so the bind that follows shows only them.
            base.Master_OnStandardQuery(sender, e);

            this.entity.EntityTable.QuerySelSql = GetQuerySql();
            this.entity.GridDataBind(this.grdGrid, tSession);
        }

        /// <summary>
        /// 翻页
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The entity is rebuilt on every request, so its query must be set again before the
            // base class loads the new page.
            this.entity.EntityTable.QuerySelSql = GetQuerySql();

            // Clears the selection, so a highlighted index from the previous page is not carried
            // onto a different row.
            grdGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Fills the form from the page parameters and the stored quote line. When the line has no
        /// segment requirement yet, it also splits the length by the largest loading length and
        /// writes a first drum calculation to the database.
        /// </summary>
        private void InitControl()
        {
            // Turns off the master's standard toolbar actions; the page offers only its own
            // calculate, clear and link actions.
            Master.EnableQueryBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableWorkflowBtn = false;
            Master.EnableViewBtn = false;
            //【修改明细】等于【N】,改为不能文字可以点击
            string enabled = PageParam.GetRTrimString("ENABLED");
            // Only the exact value "N" locks the page. It disables the calculate and clear buttons
            // and the editable inputs, and disables and greys the two link labels. Any other
            // value, including an empty parameter, leaves everything editable.
            if (enabled.Equals("N"))
            {
                btnJSPF.Enabled = false;
                btnQKPF.Enabled = false;
                txtXLWJ.Enabled = false;
                txtFDYQ.Enabled = false;
                txtZXWQBS.Enabled = false;
                lblBJMS.Enabled = false;
                lblBJMS.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6f6f6f");
                lblZDZPCD.Enabled = false;
                lblZDZPCD.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6f6f6f");
                // The links that offer the newer diameter and bend multiple are hidden as well,
                // because clicking them would start a recalculation.
                newXLWJ.Visible = false;
                newZXWQBS.Visible = false;
            }
            else
            {
                btnJSPF.Enabled = true;
                btnQKPF.Enabled = true;
                txtXLWJ.Enabled = true;
                txtFDYQ.Enabled = true;
                txtZXWQBS.Enabled = true;
                lblBJMS.Enabled = true;
                lblBJMS.ForeColor = System.Drawing.ColorTranslator.FromHtml("#0000ff");
                lblZDZPCD.Enabled = true;
                lblZDZPCD.ForeColor = System.Drawing.ColorTranslator.FromHtml("#0000ff");
                newXLWJ.Visible = true;
                newZXWQBS.Visible = true;
            }
            //********************获取页面传递过来的参数********************
            string sBJDID = PageParam.GetRTrimString("XLXSBJDMX_BJDID");
            // The line number is kept as a double and bound as a numeric parameter in every query
            // below.
            double dXH = CMISproConvert.StrToFloat(PageParam.GetRTrimString("XLXSBJDMX_XH"));
            string sYZID = PageParam.GetRTrimString("YZID");

            // The drum-fee factor label is the passed factor name followed by a full-width colon.
            lblPFYZ.Text = PageParam.GetRTrimString("YZMC").Trim() + "：";
            // When drum prices go straight into the quote price, PJPPJS calls UpdatePJJE instead
            // of PFJS and no factor value is produced. The factor label, value box and unit label
            // are therefore hidden.
            if (XLBJDUtils.GetQuotationConfig(100860000).WholesaleBidPrice == "Y") //盘费报价入报价
            {
                lblPFYZ.Visible = false;
                txtPFYZZ.Visible = false;
                lblDW_PFYZ.Visible = false;
            }

            // These three parameters are only copied into hidden fields. CPQYYF becomes the flag
            // that PJPP writes into each drum row's PJHS column.
            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sXTCPBJYZ = PageParam.GetRTrimString("XTCPBJYZ");
            string sPJHS = PageParam.GetRTrimString("CPQYYF");

            //********************获取分段要求********************
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            // Maps extra length-unit names to their size in metres. The keys extend the unit
            // normalisation in the query below, and the values extend the unit coefficient.
            Dictionary<string, double> DicLenJLDWTD = XLBJDUtils.GetLenJLDWTD();

            SQL.Clear();
            // Reads the quote line together with its segment summary row, its packaging and the
            // twenty factor-value columns aliased BJ01–BJ20, so a factor id passed as YZID can be
            // read by alias.
            SQL.Add(" select XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMXFD_XLFDYQ,XLXSBJDMXFD_XLWJ,XLXSBJDMXFD_ZXWQBS,XLXSBJDMXFD_PJZJE,XLXSBJDMXFD_PJZPZ,");
            // Normalises the unit: Km/千米 become Km, M/米 become M, each dictionary unit maps to
            // itself and anything else becomes a single space. PFJS groups lines with the same
            // CASE, so the value saved in txtBJDJLDW matches its grouping.
            SQL.Add(" case when XLXSBJDMX_JLDW in ('Km', '千米') then 'Km' when XLXSBJDMX_JLDW in ('M', '米') then 'M' ");

            foreach (string sJLDW in DicLenJLDWTD.Keys)
            {
                SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then '{0}' ", sJLDW));
            }
            SQL.Add(" else ' ' end as XLXSBJDMX_JLDW , ");
            // DWXS turns one quote unit into metres: 1000 for Km, 1 for M, the dictionary value
            // for other units, and 0 for an unknown unit.
            SQL.Add(" (case when XLXSBJDMX_JLDW in ('Km', '千米') then 1000 when XLXSBJDMX_JLDW in ('M', '米') then 1 ");
            foreach (string sJLDW in DicLenJLDWTD.Keys)
            {
                SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sJLDW,DicLenJLDWTD[sJLDW]));
            }
            SQL.Add(" else 0 end ) as DWXS, XLXSBJDMX_BJSL, ");

            // Packaging text is "id|type name" with both parts trimmed, or a single space when the
            // line has no packaging. It is shown after the product key in txtBJCP.
            SQL.Add(" case when isnull(XLBZ_XLBZID,' ') = ' ' then ' ' else rtrim(XLBZ_XLBZID) || '|' || rtrim(XLBZ_XLBZLXMC) end as XLBZ, ");

            SQL.Add(" XLXSBJDYZZ0_YZZ01 as BJ01,XLXSBJDYZZ0_YZZ02 as BJ02,XLXSBJDYZZ0_YZZ03 as BJ03,XLXSBJDYZZ0_YZZ04 as BJ04,XLXSBJDYZZ0_YZZ05 as BJ05,");
            SQL.Add(" XLXSBJDYZZ0_YZZ06 as BJ06,XLXSBJDYZZ0_YZZ07 as BJ07,XLXSBJDYZZ0_YZZ08 as BJ08,XLXSBJDYZZ0_YZZ09 as BJ09,XLXSBJDYZZ0_YZZ10 as BJ10,");
            SQL.Add(" XLXSBJDYZZ0_YZZ11 as BJ11,XLXSBJDYZZ0_YZZ12 as BJ12,XLXSBJDYZZ0_YZZ13 as BJ13,XLXSBJDYZZ0_YZZ14 as BJ14,XLXSBJDYZZ0_YZZ15 as BJ15,");
            SQL.Add(" XLXSBJDYZZ0_YZZ16 as BJ16,XLXSBJDYZZ0_YZZ17 as BJ17,XLXSBJDYZZ0_YZZ18 as BJ18,XLXSBJDYZZ0_YZZ19 as BJ19,XLXSBJDYZZ0_YZZ20 as BJ20");
            SQL.Add(" from XLXSBJDMX ");
            SQL.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
            SQL.Add(" left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH ");
            SQL.Add(" left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
            // A quote line is identified by quote id plus line number, and both are bound as
            // parameters.
            SQL.Add(" where XLXSBJDMX_BJDID =:pBJDID and XLXSBJDMX_XH = :pXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = dXH;
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            // With no matching line the form stays empty and nothing is calculated.
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                string sXLXHID = dsTemp.Tables[0].Rows[0]["XLXSBJDMX_XLXHID"].ToString().Trim();
                string sXLGGID = dsTemp.Tables[0].Rows[0]["XLXSBJDMX_XLGGID"].ToString().Trim();
                string sXLBZID = dsTemp.Tables[0].Rows[0]["XLXSBJDMX_XLBZID"].ToString().Trim();
                string sDYDJID = dsTemp.Tables[0].Rows[0]["XLXSBJDMX_DYDJID"].ToString().Trim();
                string sBJDJLDW = dsTemp.Tables[0].Rows[0]["XLXSBJDMX_JLDW"].ToString().Trim();
                // Unit weight from the line's model, spec, packaging and voltage. It is passed on
                // to the drum search for every segment.
                double dDWZL = XLBJDUtils.GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                string sBJCPXX = XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGID, sDYDJID);
                string sXSSX = dsTemp.Tables[0].Rows[0]["XLXSBJDMX_XSSX"].ToString().Trim();
                string sXLBZ = dsTemp.Tables[0].Rows[0]["XLBZ"].ToString().Trim();

                lblXSSX.Text = "【" + sXSSX + "】";
                txtBJCP.Text = sBJCPXX + " " + sXLBZ;

                // Quoted metres equal quantity times the unit coefficient. For example, 2.5 Km ×
                // 1000 = 2500 m, while an unknown unit gives 0 m.
                double dDWXS = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["DWXS"].ToString().Trim());
                double dBJSL = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["XLXSBJDMX_BJSL"].ToString().Trim());
                double dBJMS = dBJSL * dDWXS;
                double dFDPJZZ = 0;
                // YZID must be one of the BJ01–BJ20 aliases selected above, or the column lookup
                // throws. When it is empty, the original factor value stays 0.
                if (!sYZID.Equals("")) dFDPJZZ = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0][sYZID].ToString().Trim());
                //分段/盘的原值
                dFDPJZZ = NumberUtils.RoundX(dFDPJZZ / dDWXS, 6);

                // The columns from the left-joined segment row are empty when no segment
                // requirement has been saved, and the check below tests exactly that.
                string sXLFDYQ = dsTemp.Tables[0].Rows[0]["XLXSBJDMXFD_XLFDYQ"].ToString().Trim();
                double dXLWJ = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["XLXSBJDMXFD_XLWJ"].ToString().Trim());
                double dZXWQBS = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["XLXSBJDMXFD_ZXWQBS"].ToString().Trim());
                double dPJZJE = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["XLXSBJDMXFD_PJZJE"].ToString().Trim());
                double dPJZPZ = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["XLXSBJDMXFD_PJZPZ"].ToString().Trim());

                //去盘具对照表取线缆外径/最小弯曲倍数
                Dictionary<string, double> dicTempValue = GetXLWJ_ZXWQBS(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                // Current diameter and bend multiple from the product master. They are padded to 3
                // and 2 decimals in hidden fields and on the link buttons that let the user adopt
                // them.
                double dNewXLWJ = dicTempValue["XLWJ"];
                double dNewZXWQBS = dicTempValue["ZXWQBS"];
                txtNewXLWJ.Value = doublePadRight(dNewXLWJ.ToString(), 3);
                txtNewZXWQBS.Value = doublePadRight(dNewZXWQBS.ToString(), 2);
                newXLWJ.Text = txtNewXLWJ.Value;
                newZXWQBS.Text = txtNewZXWQBS.Value;

                //未做分段要求
                bool bIs1 = false;
                // No saved requirement: the line is one segment of the whole length, for example
                // "2500*1", using the product master values. The "new value" links would change
                // nothing, so they are hidden, and bIs1 triggers the automatic split below.
                if (sXLFDYQ.Equals(""))
                {
                    dXLWJ = dNewXLWJ;
                    dZXWQBS = dNewZXWQBS;
                    string sTemp = dBJMS.ToString().Trim();
                    sXLFDYQ = sTemp + "*1";
                    bIs1 = true;
                    newXLWJ.Visible = false;
                    newZXWQBS.Visible = false;
                }
                else
                {
                    // With a saved requirement, each link is shown only when the master value now
                    // differs from the stored one.
                    if (dXLWJ == dNewXLWJ) newXLWJ.Visible = false;
                    if (dZXWQBS == dNewZXWQBS) newZXWQBS.Visible = false;
                }
                txtFDYQ.Text = sXLFDYQ;
                txtXLWJ.Value = dXLWJ;
                txtZXWQBS.Value = dZXWQBS;
                txtBJMS.Value = dBJMS;
                txtDWZL.Value = dDWZL.ToString().Trim();
                txtPFYZZ.Value = dFDPJZZ;
                txtPJZJE.Value = dPJZJE;
                txtPJZPZ.Value = dPJZPZ;

                //********************记录隐藏值********************
                txtBJDID.Value = sBJDID;
                // Hidden fields keep the line's keys, unit coefficient and unit weight across
                // postbacks. Every click handler builds its calculation arguments from them.
                txtXH.Value = dXH.ToString().Trim();
                txtYZID.Value = sYZID;
                txtBJFLID.Value = sBJFLID;
                txtXTCPBJYZ.Value = sXTCPBJYZ;
                txtXLXHID.Value = sXLXHID;
                txtXLGGID.Value = sXLGGID;
                txtXLBZID.Value = sXLBZID;
                txtDYDJID.Value = sDYDJID;
                txtBJDJLDW.Value = sBJDJLDW;
                txtDWZL.Value = dDWZL.ToString().Trim();
                txtDWXS.Value = dDWXS.ToString().Trim();
                txtPJHS.Value = sPJHS;

                //********************取最大装盘长度/最小装盘长度********************
                double dZXZPCD = 0;
                double dZDZPCD = 0;

                // Lists every drum usable for this diameter and bend multiple, with no length,
                // weight or serial filter, so the range below covers all of them.
                XLPJList.Clear();
                XLPJList = XLUtils.getXLZPPJBLList(dXLWJ.ToString(), "", "", "", "", "",dZXWQBS.ToString());
                // Takes the smallest minimum and the largest maximum loading length across the
                // list. For example, drums rated 200–800 and 500–1500 give 200 and 1500. An empty
                // list leaves both at 0.
                for (int i = 0; i < XLPJList.Count; i++)
                {
                    if (i == 0) dZXZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD);
                    if (dZXZPCD > CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD)) dZXZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD);
                    if (dZDZPCD < CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZDZPCD)) dZDZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZDZPCD);
                }
                txtZDZPCD.Value = dZDZPCD;
                txtZXZPCD.Value = dZXZPCD;

                //********************根据最大装盘长度做适配并计算********************
                //未做分段要求时根据最大装盘长度算盘
                if (bIs1)
                {
                    Dictionary<double, string> dicFDYQ = new Dictionary<double, string>();
                    // If the whole length fits on one drum, the single segment is kept; for
                    // example, 700 ≤ 800 stays "700*1".
                    if (txtBJMS.Value <= txtZDZPCD.Value) //报价米数不超最大装盘长度
                    {
                        dicFDYQ.Add(1, sXLFDYQ);
                    }
                    else
                    {
                        // Longer lengths are split by ZDPCPP into full maximum-length segments
                        // plus one remainder segment.
                        ZDPCPP(txtBJMS.Value, txtZDZPCD.Value, txtZXZPCD.Value, XLPJList, ref dicFDYQ);
                    }
                    sXLFDYQ = "";
                    // Segments are joined with "+" into the requirement text, for example
                    // {1:"1000*2", 2:"500*1"} becomes "1000*2+500*1".
                    foreach (double dOrder in dicFDYQ.Keys)
                    {
                        if (!sXLFDYQ.Equals("")) sXLFDYQ += "+";
                        sXLFDYQ += dicFDYQ[dOrder];
                    }
                    txtFDYQ.Text = sXLFDYQ;

                    // BJU003 filters the drum search in PJPP, and both options go to the quote
                    // recalculation after a factor change.
                    string sBJU002 = GetOption(100860000, "BJU002");
                    string sBJU003 = GetOption(100860000, "BJU003");
                    string sErrorMessage = "";

                    double sBJPFZJE = 0;
                    double sBJPFZPZ = 0;
                    // Reset so the factor box shows only this calculation's result. It stays 0
                    // when the factor's pricing method is not "JJ" or when drum prices go into the
                    // quote price.
                    dFDPJZZ = 0;

                    // The factor's pricing method decides, inside PFJS, whether a factor value is
                    // written at all.
                    string sBJDYZJJFS = GetBJDYZJJFS(sYZID);
                    try
                    {
                        // All writes of PJPPJS share this transaction, so the drum rows, the
                        // segment summary and the quote updates are committed or rolled back
                        // together.
                        dberp.BeginTrans();

                        // This runs on the first request for the page, so opening a line without a
                        // requirement already writes drum rows and fee values.
                        PJPPJS(dberp, SQL, sBJDID, dXH.ToString().Trim(), sXLFDYQ, dicFDYQ, dZDZPCD, dZXZPCD, sYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDJLDW, sXTCPBJYZ, dDWXS.ToString().Trim(), dXLWJ, dZXWQBS, dBJMS, dDWZL.ToString().Trim(), sBJU002, sBJU003, sBJDYZJJFS, tSession, sPJHS, ref sErrorMessage, ref sBJPFZJE, ref sBJPFZPZ, ref dFDPJZZ);
                        if (!sErrorMessage.Equals("")) throw new Exception(sErrorMessage);

                        dberp.CommitTrans();

                        txtPJZJE.Value = sBJPFZJE;
                        txtPJZPZ.Value = sBJPFZPZ;
                        txtPFYZZ.Value = dFDPJZZ;
                    }
                    catch (Exception ex)
                    {
                        // On failure the message is shown and the writes are undone. The form
                        // keeps the split requirement text but still shows the totals loaded
                        // earlier.
                        base.ShowMessage(ex.Message);
                        dberp.RollbackTrans();
                    }
                }
            }
        }
        /// <summary>
        /// 盘盘匹配去计算盘费，报价
        /// </summary>
        /// <param name="dberp">事务</param>
        /// <param name="SQL">sql对象</param>
        /// <param name="sBJDID">报价单ID</param>
        /// <param name="sXH">序号</param>
        /// <param name="sXLFDYQ">分段要求</param>
        /// <param name="dicFDYQ">分段要求集合</param>
        /// <param name="dZDZPCD">最大装盘长度</param>
        /// <param name="dZXZPCD">最小装盘长度</param>
        /// <param name="sPFYZ">盘费因子</param>
        /// <param name="sXLXHID">线缆型号ID</param>
        /// <param name="sXLGGID">规格ID</param>
        /// <param name="sXLBZID">包装ID</param>
        /// <param name="sDYDJID">电压等级ID</param>
        /// <param name="sBJDJLDW">报价单计量单位</param>
        /// <param name="sXTCPBJYZ">系统匹配报价因子</param>
        /// <param name="sDWXS">单位系数</param>
        /// <param name="dXLWJ">线缆外径</param>
        /// <param name="dZXWQBS">最小弯曲倍数</param>
        /// <param name="dBJMS">报价米数（报价数量*单位系数）</param>
        /// <param name="sDWZL">单位重量</param>
        /// <param name="sBJU002">胶盘价格的处理</param>
        /// <param name="sBJU003">出货序列号</param>
        /// <param name="sYZJJFS">因子计价方式</param>
        /// <param name="tSession">登陆人信息</param>
        /// <param name="sPJHS">匹配含税</param>
        /// <param name="sErrorMessage">错误信息</param>
        /// <param name="dFDPJZJE">盘费盘价总金额</param>
        /// <param name="dFDPJZPZ">盘费盘价总盘重</param>
        /// <param name="dPFYZZ">盘费因子值</param>
        public static void PJPPJS(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sXH, string sXLFDYQ, Dictionary<double, string> dicFDYQ, double dZDZPCD, double dZXZPCD, string sPFYZ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sXTCPBJYZ, string sDWXS, double dXLWJ, double dZXWQBS, double dBJMS, string sDWZL, string sBJU002, string sBJU003, string sYZJJFS, CMISproSession tSession, string sPJHS, ref string sErrorMessage, ref double dFDPJZJE, ref double dFDPJZPZ, ref double dPFYZZ)
        {
            //盘盘匹配去计算盘费、报价
            PJPP(dberp, SQL, sBJDID, sXH, dicFDYQ, dZDZPCD, dZXZPCD, dXLWJ, dZXWQBS,dBJMS, sDWZL, sBJU003, tSession, sPJHS, ref sErrorMessage);

            //分段计算盘费盘价及写入分段要求
            PJFD(dberp, SQL, sBJDID, sXH,sXLFDYQ, dXLWJ, dZXWQBS, tSession, ref sErrorMessage, ref dFDPJZJE, ref dFDPJZPZ);

            //计算盘费因子的值
            if (XLBJDUtils.GetQuotationConfig(100860000).WholesaleBidPrice == "Y") //盘费报价入报价
            {
                //将盘费的盘价入当前序号的盘价
                UpdatePJJE(dberp, SQL, sBJDID, sXH, dFDPJZJE);
            }
            else
            {
                // PFJS reads back the total that PJFD has just written in the same transaction, so
                // PJFD must run before it.
                PFJS(dberp, SQL, sBJDID, sXH, sPFYZ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDJLDW, sXTCPBJYZ, sDWXS, dBJMS, sBJU002, sBJU003, sYZJJFS, tSession, ref sErrorMessage, ref dPFYZZ);
            }
            
            // Each step catches its own exception and stores the text in sErrorMessage, and the
            // text is tested only here, after all steps have run. Throwing lets the caller roll
            // the shared transaction back.
            if (!sErrorMessage.Equals("")) throw new Exception(sErrorMessage);
        }
        /// <summary>
        /// 盘盘匹配去计算盘费、报价
        /// </summary>
        /// <param name="dberp">事物</param>
        /// <param name="SQL">sql对象</param>
        /// <param name="sBJDID">报价单ID</param>
        /// <param name="sXH">序号</param>
        /// <param name="dicFDYQ">分段要求</param>
        /// <param name="dZDZPCD">最大装盘长度</param>
        /// <param name="dZXZPCD">最小装盘长度</param>
        /// <param name="dXLWJ">线缆外径</param>
        /// <param name="dZXWQBS">最小弯曲倍数</param>
        /// <param name="dBJMS">报价米数</param>
        /// <param name="sDWZL">单位重量</param>
        /// <param name="sBJU003">出货序列号</param>
        /// <param name="tSession">登陆人信息</param>
        /// <param name="sPJHS">匹配含税</param>
        /// <param name="sErrorMessage">错误信息</param>
        public static void PJPP(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sXH, Dictionary<double, string> dicFDYQ, double dZDZPCD,double dZXZPCD, double dXLWJ, double dZXWQBS, double dBJMS, string sDWZL, string sBJU003, CMISproSession tSession, string sPJHS, ref string sErrorMessage)
        {
            // The line number and unit weight arrive as text and are converted once, both for
            // binding and for the drum search.
            double dXH = CMISproConvert.StrToFloat(sXH);
            double dWZL = CMISproConvert.StrToFloat(sDWZL);
            //********************算法分析********************
            /* 1、按照分段要求一段段匹配盘具，匹配后记录XLXSBJDMXZP
             * 2、匹配过程中，需要先根据线缆外径、最小弯曲倍数、段长、单位重量、出货序列号找到匹配盘具
             * 3、可能有多个匹配的盘具，只取外轮径最小的盘具，如果外轮径相等，取最大装盘长度较小的盘具
             * 4、段长须在最小装盘长度与最大装盘长度之间，否则设置盘价、盘重为0
             */

            try
            {
                //清空之前的盘盘匹配结果
                SQL.Clear();
                // The line's previous drum rows are deleted first, so each run replaces them
                // instead of adding more. The new rows are numbered by the order keys of dicFDYQ.
                SQL.Add(" delete from XLXSBJDMXZP where XLXSBJDMXZP_BJDID = :pBJDID and XLXSBJDMXZP_BJDXH = :pXH ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pXH").Value = dXH;
                dberp.ExecSQL(SQL);

                //********************盘盘匹配********************
                foreach (double dFDPZ in dicFDYQ.Keys)
                {
                    // Each entry is "length*count", and its key becomes the drum row's order
                    // number ZPXH.
                    double dFDPZ_Order = (double)dFDPZ;
                    string sTextFDPZ = dicFDYQ[dFDPZ_Order];

                    // A part without '*' makes index [1] throw, and the exception ends up in
                    // sErrorMessage. The click handlers that parse user text reject such parts
                    // before calling.
                    double dDC = CMISproConvert.StrToFloat(sTextFDPZ.Split('*')[0]); //段长
                    double dDS = CMISproConvert.StrToFloat(dicFDYQ[dFDPZ_Order].Split('*')[1]); //段数

                    string sPJCZ = "";
                    double dPJWJ = 0;
                    double dPJNJ = 0;
                    double dPJKD = 0;
                    double dZPPJ = 0;
                    double dPJPZ = 0;

                    // A segment outside the overall loading range gets no drum: the material stays
                    // empty and price, weight and dimensions stay 0. A row is still written, so
                    // the grid shows the unmatched segment.
                    if (dDC <= dZDZPCD && dDC >= dZXZPCD) //段长>=最小装盘长度
                    {
                        // Candidates are filtered by this segment's length in metres, the unit
                        // weight and the BJU003 option, as well as by diameter and bend multiple.
                        List<XLZPPJBLModel> XLPJList = XLUtils.getXLZPPJBLList(dXLWJ.ToString().Trim(), dDC.ToString().Trim(), "M", dWZL.ToString().Trim(), sBJU003, "",dZXWQBS.ToString());
                        //选择外径最小的，如果外径相等，则取最大装盘长度较小的
                        if (XLPJList.Count > 0)
                        {
                            int bzhid = 0;
                            double max_dczpd = 0;
                            double dPJWJ_min = 0;

                            // Picks the smallest outer diameter and breaks ties by the smaller
                            // maximum loading length. For candidates (1600,800), (1400,1200),
                            // (1400,1000): 1400 replaces 1600, then 1000 beats 1200 on the tie, so
                            // the third is chosen.
                            for (int j = 0; j < XLPJList.Count; j++)
                            {
                                if (dPJWJ_min == 0) dPJWJ_min = CMISproConvert.StrToFloat(XLPJList[j].XLZPCD_PJWJ);
                                if (max_dczpd == 0) max_dczpd = CMISproConvert.StrToFloat(XLPJList[j].XLZPCD_ZDZPCD);

                                if (dPJWJ_min > CMISproConvert.StrToFloat(XLPJList[j].XLZPCD_PJWJ))
                                {
                                    bzhid = j;
                                    dPJWJ_min = CMISproConvert.StrToFloat(XLPJList[j].XLZPCD_PJWJ);
                                    max_dczpd = CMISproConvert.StrToFloat(XLPJList[j].XLZPCD_ZDZPCD);
                                }
                                else if (dPJWJ_min == CMISproConvert.StrToFloat(XLPJList[j].XLZPCD_PJWJ))
                                {
                                    if (max_dczpd > CMISproConvert.StrToFloat(XLPJList[j].XLZPCD_ZDZPCD))
                                    {
                                        bzhid = j;
                                        max_dczpd = CMISproConvert.StrToFloat(XLPJList[j].XLZPCD_ZDZPCD);
                                    }
                                }
                            }
                            // Material and the three dimensions of the chosen drum are the key for
                            // the price lookup. That lookup passes only the date part of today, so
                            // a price that starts today already counts.
                            sPJCZ = XLPJList[bzhid].XLZPCD_PJCZ;
                            dPJWJ = CMISproConvert.StrToFloat(XLPJList[bzhid].XLZPCD_PJWJ);
                            dPJNJ = CMISproConvert.StrToFloat(XLPJList[bzhid].XLZPCD_PJNJ);
                            dPJKD = CMISproConvert.StrToFloat(XLPJList[bzhid].XLZPCD_PJKD);
                            //根据盘参计算盘具价格
                            dZPPJ = GetPJJG(sPJCZ, dPJWJ, dPJNJ, dPJKD, CMISproConvert.StrToDateTime(DateTime.Now.ToShortDateString()));
                            dPJPZ = CMISproConvert.StrToFloat(XLPJList[bzhid].XLZPPJ_PJPZ);
                        }
                    }

                    // Amount and weight per row scale with the segment count; for example, a price
                    // of 350 × 3 drums = 1050.
                    double dPJJE = dZPPJ * dDS;

                    double dPJZPZ = dPJPZ * dDS;

                    SQL.Clear();
                    SQL.Add(" insert into XLXSBJDMXZP ");
                    SQL.Add(" (XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,");
                    SQL.Add(" XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJHS,XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ,XLXSBJDMXZP_WHR,XLXSBJDMXZP_WHRID,XLXSBJDMXZP_WHSJ) ");
                    SQL.Add(" values(:XLXSBJDMXZP_BJDID,:XLXSBJDMXZP_BJDXH,:XLXSBJDMXZP_ZPXH,:XLXSBJDMXZP_DC,:XLXSBJDMXZP_DS,:XLXSBJDMXZP_PJCZ,:XLXSBJDMXZP_PJWJ,:XLXSBJDMXZP_PJNJ,");
                    SQL.Add(" :XLXSBJDMXZP_PJKD,:XLXSBJDMXZP_PJHS,:XLXSBJDMXZP_PJJG,:XLXSBJDMXZP_PJJE,:XLXSBJDMXZP_PJPZ,:XLXSBJDMXZP_PJZPZ,:XLXSBJDMXZP_WHR,:XLXSBJDMXZP_WHRID,:XLXSBJDMXZP_WHSJ)");
                    SQL.ParamByName("XLXSBJDMXZP_BJDID").Value = sBJDID;
                    SQL.ParamByName("XLXSBJDMXZP_BJDXH").Value = dXH;
                    SQL.ParamByName("XLXSBJDMXZP_ZPXH").Value = dFDPZ_Order;
                    SQL.ParamByName("XLXSBJDMXZP_DC").Value = dDC;
                    SQL.ParamByName("XLXSBJDMXZP_DS").Value = dDS;
                    SQL.ParamByName("XLXSBJDMXZP_PJCZ").Value = sPJCZ;
                    SQL.ParamByName("XLXSBJDMXZP_PJWJ").Value = dPJWJ;
                    SQL.ParamByName("XLXSBJDMXZP_PJNJ").Value = dPJNJ;
                    SQL.ParamByName("XLXSBJDMXZP_PJKD").Value = dPJKD;
                    // PJHS is the flag passed in from CPQYYF; PJFD later adds only rows whose flag
                    // is "N" to the amount total.
                    SQL.ParamByName("XLXSBJDMXZP_PJHS").Value = sPJHS;
                    SQL.ParamByName("XLXSBJDMXZP_PJJG").Value = dZPPJ;
                    SQL.ParamByName("XLXSBJDMXZP_PJJE").Value = dPJJE;
                    SQL.ParamByName("XLXSBJDMXZP_PJPZ").Value = dPJPZ;
                    SQL.ParamByName("XLXSBJDMXZP_PJZPZ").Value = dPJZPZ;
                    // Every drum row is stamped with the maintainer's name, id and the current
                    // time.
                    SQL.ParamByName("XLXSBJDMXZP_WHR").Value = tSession.UserName;
                    SQL.ParamByName("XLXSBJDMXZP_WHRID").Value = tSession.UserId;
                    SQL.ParamByName("XLXSBJDMXZP_WHSJ").Value = System.DateTime.Now;
                    dberp.ExecSQL(SQL);
                }
            }
            catch (Exception ex)
            {
                // Errors go back through sErrorMessage. Rows written before the failure stay until
                // the caller rolls back.
                sErrorMessage = ex.Message;
            }
        }
        /// <summary>
        /// 统计盘盘匹配的盘费、盘价并记录XLXSBJDMXFD，计算所有段长后的盘价、盘重进行统计
        /// </summary>
        /// <param name="dberp">事物</param>
        /// <param name="SQL">sql对象</param>
        /// <param name="sBJDID">报价单ID</param>
        /// <param name="sXH">序号</param>
        /// <param name="sXLFDYQ">分段要求</param>
        /// <param name="dXLWJ">线缆外径</param>
        /// <param name="dZXWQBS">最小弯曲倍数</param>
        /// <param name="tSession">登陆人信息</param>
        /// <param name="sErrorMessage">错误信息</param>
        /// <param name="dFDPJZJE">盘费盘价总金额</param>
        /// <param name="dFDPJZPZ">盘费盘价总盘重</param>
        public static void PJFD(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sXH, string sXLFDYQ, double dXLWJ, double dZXWQBS, CMISproSession tSession, ref string sErrorMessage, ref double dFDPJZJE, ref double dFDPJZPZ)
        {
            // Rebuilds the line's single summary row from the drum rows PJPP has just written, so
            // it must run after PJPP in the same transaction.
            double dXH = CMISproConvert.StrToFloat(sXH);
            try
            {
                //清空之前的分段统计
                SQL.Clear();
                // The old summary row is deleted first. Exactly one new row is inserted below,
                // even when no drum rows exist.
                SQL.Add(" delete from XLXSBJDMXFD where XLXSBJDMXFD_BJDID = :pBJDID and XLXSBJDMXFD_BJDXH = :pXH ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pXH").Value = dXH;
                dberp.ExecSQL(SQL);

                string sPJPPQK = "";
                // The totals are reset here because they are ref values the caller may pass in
                // non-zero.
                dFDPJZJE = 0;
                dFDPJZPZ = 0;

                SQL.Clear();
                SQL.Add(" SELECT ");
                SQL.Add(" XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,");
                SQL.Add(" XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJHS,XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ ");
                SQL.Add(" FROM XLXSBJDMXZP ");
                SQL.Add(" WHERE XLXSBJDMXZP_BJDID = :pBJDID AND XLXSBJDMXZP_BJDXH = :pXH ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pXH").Value = dXH;
                DataSet dsTemp = dberp.OpenDataSet(SQL);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    string sPJCZ;
                    string sPJWJ;
                    string sPJNJ;
                    string sPJKD;
                    string sDS;
                    string sPJHS;
                    double dPJJE;
                    double dPJPZ;
                    // Each drum row adds one "+"-separated part: material name, then
                    // [outer*inner*width], then *count, for example 铁木盘[1600*800*900]*3. An
                    // unmatched segment adds []*1, and a code without a name gives an empty
                    // prefix.
                    foreach (DataRow dr in dsTemp.Tables[0].Rows)
                    {
                        sPJCZ = dr["XLXSBJDMXZP_PJCZ"].ToString().Trim();
                        sPJWJ = dr["XLXSBJDMXZP_PJWJ"].ToString().Trim();
                        sPJNJ = dr["XLXSBJDMXZP_PJNJ"].ToString().Trim();
                        sPJKD = dr["XLXSBJDMXZP_PJKD"].ToString().Trim();
                        sDS = dr["XLXSBJDMXZP_DS"].ToString().Trim();
                        sPJHS = dr["XLXSBJDMXZP_PJHS"].ToString().Trim();
                        dPJJE = CMISproConvert.StrToFloat(dr["XLXSBJDMXZP_PJJE"].ToString().Trim());
                        dPJPZ = CMISproConvert.StrToFloat(dr["XLXSBJDMXZP_PJZPZ"].ToString().Trim());

                        if (!sPJPPQK.Equals("")) sPJPPQK += "+";
                        if (!sPJCZ.Equals(""))
                        {
                            sPJPPQK += getPJCZ(sPJCZ) + "[" + sPJWJ.Trim() + "*" + sPJNJ.Trim() + "*" + sPJKD.Trim() + "]*" + sDS.Trim();
                        }
                        else
                            sPJPPQK += "[]*" + sDS.Trim();

                        // Only rows flagged "N" add to the amount total, while every row adds its
                        // weight. For example, rows of 1050 (N) and 400 (Y) give an amount total
                        // of 1050, and both weights count.
                        if (sPJHS.Equals("N"))
                        {
                            dFDPJZJE += dPJJE; ;
                        }
                        dFDPJZPZ += dPJPZ;
                    }
                }

                SQL.Clear();
                SQL.Add(" insert into XLXSBJDMXFD ");
                SQL.Add(" (XLXSBJDMXFD_BJDID,XLXSBJDMXFD_BJDXH,XLXSBJDMXFD_XLFDYQ,XLXSBJDMXFD_XLWJ,XLXSBJDMXFD_ZXWQBS,XLXSBJDMXFD_PJPPQK,XLXSBJDMXFD_PJZJE,XLXSBJDMXFD_PJZPZ,XLXSBJDMXFD_WHR,XLXSBJDMXFD_WHRID,XLXSBJDMXFD_WHSJ) ");
                SQL.Add(" values(:XLXSBJDMXFD_BJDID,:XLXSBJDMXFD_BJDXH,:XLXSBJDMXFD_XLFDYQ,:XLXSBJDMXFD_XLWJ,:XLXSBJDMXFD_ZXWQBS,:XLXSBJDMXFD_PJPPQK,:XLXSBJDMXFD_PJZJE,:XLXSBJDMXFD_PJZPZ,:XLXSBJDMXFD_WHR,:XLXSBJDMXFD_WHRID,:XLXSBJDMXFD_WHSJ)");
                SQL.ParamByName("XLXSBJDMXFD_BJDID").Value = sBJDID;
                SQL.ParamByName("XLXSBJDMXFD_BJDXH").Value = dXH;
                // The requirement text is stored as given. InitControl reads it back to decide
                // whether the line already has a split.
                SQL.ParamByName("XLXSBJDMXFD_XLFDYQ").Value = sXLFDYQ;
                SQL.ParamByName("XLXSBJDMXFD_XLWJ").Value = dXLWJ;
                SQL.ParamByName("XLXSBJDMXFD_ZXWQBS").Value = dZXWQBS;
                SQL.ParamByName("XLXSBJDMXFD_PJPPQK").Value = sPJPPQK;
                SQL.ParamByName("XLXSBJDMXFD_PJZJE").Value = dFDPJZJE;
                SQL.ParamByName("XLXSBJDMXFD_PJZPZ").Value = dFDPJZPZ;
                SQL.ParamByName("XLXSBJDMXFD_WHR").Value = tSession.UserName;
                SQL.ParamByName("XLXSBJDMXFD_WHRID").Value = tSession.UserId;
                SQL.ParamByName("XLXSBJDMXFD_WHSJ").Value = System.DateTime.Now;
                dberp.ExecSQL(SQL);
            }
            catch (Exception ex)
            {
                sErrorMessage = ex.Message;
            }
        }
        /// <summary>
        /// 计算盘费因子的值（XLXSBJDYZZ0）
        /// </summary>
        /// <param name="dberp">事务</param>
        /// <param name="SQL">sql对象</param>
        /// <param name="sBJDID">报价单ID</param>
        /// <param name="sXH">序号</param>
        /// <param name="sPFYZ">盘费因子</param>
        /// <param name="sXLXHID">线缆型号</param>
        /// <param name="sXLGGID">线缆规格</param>
        /// <param name="sXLBZID">线缆包装</param>
        /// <param name="sDYDJID">电压等级</param>
        /// <param name="sBJDJLDW">报价单计量单位</param>
        /// <param name="sXTCPBJYZ">系统匹配报价因子</param>
        /// <param name="sDWXS">单位系数</param>
        /// <param name="dBJMS">报价米数</param>
        /// <param name="sYZJJFS">因子计价方式</param>
        /// <param name="tSession">登陆人信息</param>
        /// <param name="sErrorMessage">错误信息</param>
        /// <param name="dPFYZZ">盘费因子值</param>
        public static void PFJS(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sXH, string sPFYZ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sXTCPBJYZ, string sDWXS, double dBJMS, string sBJU002, string sBJU003, string sYZJJFS, CMISproSession tSession, ref string sErrorMessage, ref double dPFYZZ)
        {
            // Turns the line's drum total into a factor value, writes it into the factor column of
            // one or several quote lines, and then triggers the quote recalculation.
            double dXH = CMISproConvert.StrToFloat(sXH);
            double dDWXS = CMISproConvert.StrToFloat(sDWXS);

            // Stays 0 when no summary row exists for the line.
            double dFDPJZJE = 0;
            Dictionary<string, double> DicLenJLDWTD = XLBJDUtils.GetLenJLDWTD();
            try
            {
                // The total is read back from the summary row that PJFD wrote earlier in the same
                // transaction.
                SQL.Clear();
                SQL.Add(" SELECT ");
                SQL.Add(" XLXSBJDMXFD_PJZJE FROM XLXSBJDMXFD ");
                SQL.Add(" WHERE XLXSBJDMXFD_BJDID = :pBJDID AND XLXSBJDMXFD_BJDXH = :pXH ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pXH").Value = dXH;
                DataSet dsTemp = dberp.OpenDataSet(SQL);
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    dFDPJZJE = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["XLXSBJDMXFD_PJZJE"].ToString().Trim());
                }

                //计算且区分逐盘匹盘、整体匹盘、常规
                //整体计算
                double dPFYZZZ = 0;
                string dPFYZsXH = "";
                // Only factors with pricing method "JJ" are updated. For any other method nothing
                // is written, and dPFYZZ keeps the value the caller passed.
                if (sYZJJFS.Equals("JJ"))
                {
                    //匹配报价因子
                    if (sXTCPBJYZ.Equals("Y") || sXTCPBJYZ.Equals("Z"))
                    {
                        //按线缆型号、线缆规格、线缆包装、电压等级、计量单位的产品作为一个整体，匹配报价因子去计算
                        double dBJSLz = 0;
                        double dPJJEz = 0;
                        // Grouped mode ("Y" or "Z"): every line of the quote with the same model,
                        // spec, packaging, voltage and normalised unit shares one factor value.
                        SQL.Clear();
                        SQL.Add(" select XLXSBJDMX_XH,XLXSBJDMX_BJSL,XLXSBJDMXFD_PJZJE ");
                        SQL.Add(" from XLXSBJDMX ");
                        SQL.Add(" left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH ");
                        SQL.Add(" where XLXSBJDMX_BJDID =:pBJDID and XLXSBJDMX_XLXHID = :pXLXHID and XLXSBJDMX_XLGGID = :pXLGGID and XLXSBJDMX_XLBZID = :pXLBZID and XLXSBJDMX_DYDJID = :pDYDJID ");
                        SQL.Add(" and (case when XLXSBJDMX_JLDW in ('Km', '千米') then 'Km' when XLXSBJDMX_JLDW in ('M', '米') then 'M' ");
                        foreach (string sJLDW in DicLenJLDWTD.Keys)
                        {
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then '{0}' ", sJLDW));
                        }
                        SQL.Add(" else ' ' end)  = :pJLDW ");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        SQL.ParamByName("pXLXHID").Value = sXLXHID;
                        SQL.ParamByName("pXLGGID").Value = sXLGGID;
                        SQL.ParamByName("pXLBZID").Value = sXLBZID;
                        SQL.ParamByName("pDYDJID").Value = sDYDJID;
                        SQL.ParamByName("pJLDW").Value = sBJDJLDW;
                        dsTemp = dberp.OpenDataSet(SQL);
                        // Collects the group's line numbers as a comma list for the update, and
                        // sums their quantities and drum totals; for example, 2 Km and 3 Km with
                        // totals 1200 and 1800.
                        if (dsTemp.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsTemp.Tables[0].Rows)
                            {
                                if (!dPFYZsXH.Equals("")) dPFYZsXH += ",";
                                dPFYZsXH += dr["XLXSBJDMX_XH"].ToString().Trim();
                                dBJSLz += CMISproConvert.StrToFloat(dr["XLXSBJDMX_BJSL"].ToString().Trim());
                                dPJJEz += CMISproConvert.StrToFloat(dr["XLXSBJDMXFD_PJZJE"].ToString().Trim());
                            }
                        }
                        // Converts the quantity to metres and divides: (1200+1800) / 5000 m = 0.6
                        // per metre, rounded to 6 places. The stored value is per quote unit: 0.6
                        // × 1000 = 600 per Km.
                        dBJSLz *= dDWXS;
                        dPFYZZ = NumberUtils.RoundX(dPJJEz / dBJSLz, 6);
                        dPFYZZZ = dPFYZZ * dDWXS;
                    }
                    else //逐盘匹配
                    {
                        //使用当前行的盘价及报价米数计算盘费因子
                        dPFYZsXH = dXH.ToString().Trim();
                        // Per-line mode uses the current line's total over its own metres. For
                        // example, 1050 / 2500 = 0.42 per metre, stored as 420 per Km when DWXS is
                        // 1000.
                        dPFYZZ = NumberUtils.RoundX(dFDPJZJE / dBJMS, 6);
                        dPFYZZZ = dPFYZZ * dDWXS;
                    }

                    // The factor id without "BJ" picks the column, for example "BJ05" →
                    // XLXSBJDYZZ0_YZZ05. The digits-only check keeps any other text out of the
                    // column name, which is joined into the SQL.
                    string sYZZXH = sPFYZ.Replace("BJ", "");
                    if (!System.Text.RegularExpressions.Regex.IsMatch(sYZZXH, "^[0-9]+$")) throw new Exception("盘费因子不正确！");
                    SQL.Clear();
                    SQL.Add(" update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ" + sYZZXH + " = :pYZZ ");
                    SQL.Add(" where XLXSBJDYZZ0_BJDID = :pBJDID ");
                    // The line condition is built by GetWhereEqual from dPFYZsXH, which is the
                    // comma list in grouped mode and the single line number otherwise.
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ0_XH", dPFYZsXH));
                    SQL.ParamByName("pYZZ").Value = dPFYZZZ;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);

                    string sErrorMessage1 = "";
                    // After the factor changes, CalcAfterBJDYZZChange recalculates the affected
                    // lines inside the same transaction. Its error is rethrown so it ends up in
                    // sErrorMessage.
                    XLBJDCalcUtils.CalcAfterBJDYZZChange(dberp, SQL, sBJDID, 1, dPFYZsXH, false, false, false, "", DateTime.MinValue, sBJU002, sBJU003, tSession.UserId, tSession.UserName, ref sErrorMessage1);
                    if (!sErrorMessage1.Equals("")) throw new Exception(sErrorMessage1);
                }
            }
            catch (Exception ex)
            {
                sErrorMessage = ex.Message;
            }
        }
        /// <summary>
        /// 将盘费的盘价写入当前序号的盘价，并更新报价单的盘价总金额及总金额
        /// </summary>
        /// <param name="dberp">事务</param>
        /// <param name="SQL">sql对象</param>
        /// <param name="sBJDID">报价单ID</param>
        /// <param name="sXH">序号</param>
        /// <param name="dPFZJE">盘费总盘价金额</param>
        public static void UpdatePJJE(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sXH, double dPFZJE)
        {
            // Replaces the line's drum amount and moves the quote header totals by the difference.
            // Calling it again with the same amount therefore leaves the header unchanged.
            double dPJZJE = 0;
            //取得原有的盘费盘价值
            SQL.Clear();
            SQL.Add("select XLXSBJDMX_PJJE from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = CMISproConvert.StrToFloat(sXH);
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                // The old amount falls back to 0 when the line or its value is missing.
                dPJZJE = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0][0].ToString(),0);
            }

            SQL.Clear();
            SQL.Add("update XLXSBJDMX set XLXSBJDMX_PJJE=:pPJJE where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH");
            SQL.ParamByName("pPJJE").Value = dPFZJE;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = CMISproConvert.StrToFloat(sXH);
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("update XLXSBJD set XLXSBJD_PJZJE=(XLXSBJD_PJZJE+:pPJZJE),XLXSBJD_ZJE=(XLXSBJD_ZJE+:pZJE) where XLXSBJD_BJDID=:pBJDID ");
            // Example: with an old amount of 300 and a new one of 500, both the drum total and the
            // grand total grow by 200. Passing 0, as the clear button does, subtracts the old 300.
            SQL.ParamByName("pPJZJE").Value = dPFZJE - dPJZJE;
            SQL.ParamByName("pZJE").Value = dPFZJE - dPJZJE;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
        }
        /// <summary>
        /// Builds the grid query for the current line's drum rows, ordered by ZPXH. The material
        /// code is turned into the same names that getPJCZ returns.
        /// </summary>
        private string GetQuerySql()
        {
            string sBJDID = PageParam.GetRTrimString("XLXSBJDMX_BJDID");
            string sXH = PageParam.GetRTrimString("XLXSBJDMX_XH");

            string sSql;
            sSql = " select XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ, case XLXSBJDMXZP_PJCZ  when 'TMP' then '铁木盘'  when 'QTP' then '全铁盘' when 'QMP' then '全木盘'  when 'CKTMP' then '出口铁木盘'  when 'JGTMP' then '加固铁木盘' when 'JGCKTMP' then '加固出口铁木盘' else '' end as  PJCZMC,  XLXSBJDMXZP_PJKD,XLXSBJDMXZP_PJHS, XLXSBJDMXZP_PJJG,XLXSBJDMXZP_PJJE,XLXSBJDMXZP_PJPZ,XLXSBJDMXZP_PJZPZ,XLXSBJDMXZP_WHR,XLXSBJDMXZP_WHSJ  from XLXSBJDMXZP  where XLXSBJDMXZP_BJDID ='";
            // The quote id is embedded with its single quotes doubled. The line number is
            // formatted with the invariant culture, so a decimal part keeps a dot.
            sSql += sBJDID.Replace("'", "''") + "' and XLXSBJDMXZP_BJDXH = " + CMISproConvert.StrToFloat(sXH).ToString(System.Globalization.CultureInfo.InvariantCulture) + " order by XLXSBJDMXZP_ZPXH";

            return sSql;
        }
        /// <summary>
        /// 根据线缆型号ID、线缆规格ID、线缆包装ID、电压等级ID获取外径和弯曲倍数
        /// </summary>
        /// <param name="sXLXHID">线缆型号ID</param>
        /// <param name="sXLGGID">线缆规格ID</param>
        /// <param name="sXLBZID">线缆包装ID</param>
        /// <param name="sDYDJID">电压等级ID</param>
        /// <returns>外径、弯曲倍数</returns>
        public static Dictionary<string, double> GetXLWJ_ZXWQBS(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Both keys start at 0, so callers can read them even when no product row matches.
            Dictionary<string, double> dicTemp = new Dictionary<string, double>();
            dicTemp.Add("XLWJ", 0);
            dicTemp.Add("ZXWQBS", 0);

            TDatabase dberp;
            SqlBuilder SQL;
            dberp = TContextDatabases.GetDatabase("DBERP");
            SQL = new SqlBuilder(dberp);

            SQL.Clear();
            SQL.Add(" select max(BJCPXX_WJ) as XLWJ,max(BJCPXX_ZXWQBS) as ZXWQBS ");
            SQL.Add(" from BJCPXX ");
            SQL.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=BJCPXX_XLXHID ");
            // A model with a substitute entry in XSBJXHTH is matched through that substitute id,
            // and otherwise through its own id. max() merges several matching product rows into
            // one value each.
            SQL.Add(" where case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then BJCPXX_XLXHID else XSBJXHTH_BJXLXHID end = :pXLXHID and BJCPXX_XLGGID = :pXLGGID and BJCPXX_XLBZID = :pXLBZID and BJCPXX_DYDJID = :pDYDJID ");
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            // Spec ids are compared with '*' replaced by '×'.
            SQL.ParamByName("pXLGGID").Value = sXLGGID.Replace("*", "×");
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            SQL.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                dicTemp["XLWJ"] = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["XLWJ"].ToString().Trim());
                dicTemp["ZXWQBS"] = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["ZXWQBS"].ToString().Trim());
            }
            return dicTemp;
        }
        /// <summary>
        /// 根据盘参获取盘具价格
        /// </summary>
        /// <param name="sPJCZ">盘具材质</param>
        /// <param name="dPJWJ">盘具外径</param>
        /// <param name="dPJNJ">盘具内径</param>
        /// <param name="dPJKD">盘具宽度</param>
        /// <param name="dtNow">当前时间</param>
        /// <returns>盘具价格</returns>
        public static double GetPJJG(string sPJCZ, double dPJWJ, double dPJNJ, double dPJKD, DateTime dtNow)
        {
            //读取有效期内的盘具价格
            double dPJJG = 0;
            TDatabase dberp;
            SqlBuilder SQL;
            dberp = TContextDatabases.GetDatabase("DBERP");
            SQL = new SqlBuilder(dberp);

            SQL.Clear();
            // A price counts on dtNow when its start is on or before that date and its end is on
            // or after it, or has no end. The first row wins if several match, and 0 is returned
            // when none does.
            SQL.Add(" select XLZPPJJG_PJJG from XLZPPJJG  ");
            SQL.Add(" where XLZPPJJG_PJCZ = :pPJCZ and XLZPPJJG_PJWJ = :pPJWJ and XLZPPJJG_PJNJ = :pPJNJ and XLZPPJJG_PJKD = :pPJKD ");
            SQL.Add(" and XLZPPJJG_YXQS <= :pDtNow and (XLZPPJJG_YXQZ>=:pDtNow or XLZPPJJG_YXQZ is null) ");
            SQL.ParamByName("pPJCZ").Value = sPJCZ;
            SQL.ParamByName("pPJWJ").Value = dPJWJ;
            SQL.ParamByName("pPJNJ").Value = dPJNJ;
            SQL.ParamByName("pPJKD").Value = dPJKD;
            SQL.ParamByName("pDtNow").Value = dtNow;
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                dPJJG = CMISproConvert.StrToFloat(dsTemp.Tables[0].Rows[0]["XLZPPJJG_PJJG"].ToString().Trim());
            }
            return dPJJG;
        }
        /// <summary>
        /// 获取报价单因子的计价方式（根据mxbh=BJD,yzid）
        /// </summary>
        /// <param name="sBJDYZID">报价单因子ID</param>
        /// <returns>因子的计价方式</returns>
        public static string GetBJDYZJJFS(string sBJDYZID)
        {
            // Returns an empty string when the factor id has no BJD entry. Callers then skip the
            // factor update, because the method is not "JJ".
            string sYZJJFS="";
            TDatabase dberp;
            SqlBuilder SQL;
            dberp = TContextDatabases.GetDatabase("DBERP");
            SQL = new SqlBuilder(dberp);

            SQL.Clear();
            SQL.Add(" select XLXSTZYZ_JJFS from XLXSTZYZ where XLXSTZYZ_MXBH ='BJD' and XLXSTZYZ_YZID = :pYZID  ");
            SQL.ParamByName("pYZID").Value = sBJDYZID;
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                sYZJJFS = dsTemp.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
            }
            return sYZJJFS;
        }
        private string doublePadRight(string sValue, int WS)
        {
            // Pads the digits after the point with zeros up to WS places and never cuts any:
            // ("12.5",3) → "12.500", ("12",3) → "12.000", ("12.3456",3) stays "12.3456".
            string sReValue="";
            string sTemsZ;
            string sTemsS;

            if (sValue.Contains("."))
            {
                sTemsZ = sValue.Split('.')[0];
                sTemsS = sValue.Split('.')[1];
                sReValue = sTemsZ + '.' + sTemsS.PadRight(WS, '0');
            }
            else
            {
                sTemsS = "";
                sReValue = sValue + '.' + sTemsS.PadRight(WS, '0');
            }
            return sReValue;
        }
        /// <summary>
        /// 最大装盘长度匹配算法
        /// </summary>
        /// <param name="dBJMS">报价米数</param>
        /// <param name="dZDZPCD">最大装盘长度</param>
        /// <param name="dZXZPCD">最小装盘长度</param>
        /// <param name="XLPJList">算盘列表</param>
        /// <param name="dicFDYQ">分段要求</param>
        public static void ZDPCPP(double dBJMS, double dZDZPCD, double dZXZPCD, List<XLZPPJBLModel> XLPJList, ref Dictionary<double, string> dicFDYQ)
        {
            //判断原始需求量是否小于最大装盘长度，则直接退出
            if (dZDZPCD >= dBJMS || dZDZPCD==0)
            {
                // A length that fits on one drum, or a zero maximum when no drums were found,
                // becomes one segment of the whole length, for example "700*1".
                dicFDYQ.Add(1, dBJMS.ToString().Trim() + "*1");
                return;
            }
            else
            {
                // The number of full drums is the integer part of length / maximum, taken from the
                // quotient's text: 2500 / 1000 = 2.5 gives 2.
                double dRValue = dBJMS / dZDZPCD;
                int iX;
                if (dRValue.ToString().Trim().Contains("."))
                {
                    iX = CMISproConvert.StrToInt(dRValue.ToString().Trim().Split('.')[0]);
                }
                else iX = Convert.ToInt32(dRValue);

                // The remainder after the full drums is 2500 − 1000 × 2 = 500.
                double dY = dBJMS - dZDZPCD * iX;

                // The first segment is the maximum length times the full count, for example
                // "1000*2". With no remainder, as in 3000 / 1000 → "1000*3", nothing else is
                // added.
                dicFDYQ.Add(1, dZDZPCD.ToString().Trim() + "*" + iX.ToString().Trim());
                //判断是否已经适配
                if (dY == 0)
                {
                    return;
                }

                // The remainder becomes a second, single segment, "500*1", so the segments add up
                // to the quoted metres.
                dicFDYQ.Add(2, dY.ToString().Trim() + "*1");
            }
        }
        /// <summary>
        /// 根据盘具材质代码获取盘具名称
        /// </summary>
        /// <param name="sPJCZ">盘具材质</param>
        /// <returns>盘具名称</returns>
        public static string getPJCZ(string sPJCZ)
        {
            // Unknown codes, including an empty one, return an empty name.
            string sPJMC = "";
            switch (sPJCZ)
            {
                case "TMP":
                    sPJMC = "铁木盘";
                    break;
                case "QTP":
                    sPJMC = "全铁盘";
                    break;
                case "QMP":
                    sPJMC = "全木盘";
                    break;
                case "CKTMP":
                    sPJMC = "出口铁木盘";
                    break;
                case "JGTMP":
                    sPJMC = "加固铁木盘";
                    break;
                case "JGCKTMP":
                    sPJMC = "加固出口铁木盘";
                    break;
                default:
                    break;
            }
            return sPJMC;
        }
        protected void lblBJMS_Click(object sender, EventArgs e)
        {
            // Confirmation round trip: the first click only asks and returns. The answer arrives
            // on a later postback that runs this handler again, where "N" clears and stops and "Y"
            // clears and carries on.
            Confirm.Register("IsQD", "将按照报价米数匹配盘具，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }
            // Prices the whole quoted length as one segment, for example 2500 → "2500*1". It gets
            // a drum only if 2500 lies within the stored loading range; otherwise an empty drum
            // row is written.
            txtFDYQ.Text = txtBJMS.Value.ToString().Trim() + "*1";
            //按报价米数作为一段算盘
            Dictionary<double, string> dicFDYQ = new Dictionary<double, string>();
            dicFDYQ.Add(1, txtFDYQ.Text.Trim());

            string sErrorMessage = "";
            double sBJPFZJE = 0;
            double sBJPFZPZ = 0;
            double dPFYZZ = 0;
            // The factor's pricing method, which PFJS needs to decide whether a factor value is
            // written.
            string sBJDYZJJFS = GetBJDYZJJFS(txtYZID.Value.Trim());
            
            TDatabase dberp;
            SqlBuilder SQL;
            dberp = TContextDatabases.GetDatabase("DBERP");
            SQL = new SqlBuilder(dberp);
            try
            {
                // Same transaction sequence as in InitControl: it commits only when PJPPJS returns
                // without throwing.
                dberp.BeginTrans();

                PJPPJS(dberp, SQL, txtBJDID.Value.Trim(), txtXH.Value.Trim(), txtFDYQ.Text.Trim(), dicFDYQ, txtZDZPCD.Value, txtZXZPCD.Value, txtYZID.Value.Trim(), txtXLXHID.Value.Trim(), txtXLGGID.Value.Trim(), txtXLBZID.Value.Trim(), txtDYDJID.Value.Trim(), txtBJDJLDW.Value.Trim(), txtXTCPBJYZ.Value.Trim(), txtDWXS.Value.Trim(), txtXLWJ.Value, txtZXWQBS.Value, txtBJMS.Value, txtDWZL.Value.Trim(), GetOption(100860000, "BJU002"), GetOption(100860000, "BJU003"), sBJDYZJJFS, tSession, txtPJHS.Value.Trim(), ref sErrorMessage, ref sBJPFZJE, ref sBJPFZPZ, ref dPFYZZ);
                if (!sErrorMessage.Equals("")) throw new Exception(sErrorMessage);

                dberp.CommitTrans();

                txtPJZJE.Value = sBJPFZJE;
                txtPJZPZ.Value = sBJPFZPZ;
                txtPFYZZ.Value = dPFYZZ;

                ShowMessage("盘费计算完成！");
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                dberp.RollbackTrans();
            }
            
            // Rebinds the grid and refreshes the form even after a failure, so the page shows what
            // the database holds.
            btnRefresh_Click(null, null);
        }
        protected void lblZDZP_Click(object sender, EventArgs e)
        {
            // Same confirmation round trip as lblBJMS_Click.
            Confirm.Register("IsQD", "将按照最大装盘长度匹配盘具，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }
            //********************根据最大装盘长度做适配并计算********************
            Dictionary<double, string> dicFDYQ = new Dictionary<double, string>();

            string sErrorMessage = "";

            double sBJPFZJE = 0;
            double sBJPFZPZ = 0;
            double dPFYZZ = 0;

            // Splits by the loading range stored in the number boxes, for example 2500 with a
            // maximum of 1000 → "1000*2+500*1", and shows the text before pricing.
            ZDPCPP(txtBJMS.Value, txtZDZPCD.Value, txtZXZPCD.Value, XLPJList, ref dicFDYQ);
            string sXLFDYQ = "";
            foreach (double dOrder in dicFDYQ.Keys)
            {
                if (!sXLFDYQ.Equals("")) sXLFDYQ += "+";
                sXLFDYQ += dicFDYQ[dOrder];
            }
            txtFDYQ.Text = sXLFDYQ;
            string sBJDYZJJFS = GetBJDYZJJFS(txtYZID.Value.Trim());

            TDatabase dberp;
            SqlBuilder SQL;
            dberp = TContextDatabases.GetDatabase("DBERP");
            SQL = new SqlBuilder(dberp);

            try
            {
                dberp.BeginTrans();

                // All arguments come from the hidden fields and number boxes filled by InitControl
                // or by earlier actions, not from the page parameters.
                PJPPJS(dberp, SQL, txtBJDID.Value.Trim(), txtXH.Value.Trim(), txtFDYQ.Text.Trim(), dicFDYQ, txtZDZPCD.Value, txtZXZPCD.Value, txtYZID.Value.Trim(), txtXLXHID.Value.Trim(), txtXLGGID.Value.Trim(), txtXLBZID.Value.Trim(), txtDYDJID.Value.Trim(), txtBJDJLDW.Value.Trim(), txtXTCPBJYZ.Value.Trim(), txtDWXS.Value.Trim(), txtXLWJ.Value, txtZXWQBS.Value, txtBJMS.Value, txtDWZL.Value.Trim(), GetOption(100860000, "BJU002"), GetOption(100860000, "BJU003"), sBJDYZJJFS, tSession, txtPJHS.Value.Trim(), ref sErrorMessage, ref sBJPFZJE, ref sBJPFZPZ, ref dPFYZZ);

                if (!sErrorMessage.Equals("")) throw new Exception(sErrorMessage);

                dberp.CommitTrans();

                txtPJZJE.Value = sBJPFZJE;
                txtPJZPZ.Value = sBJPFZPZ;
                txtPFYZZ.Value = dPFYZZ;

                ShowMessage("盘费计算完成！");
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                dberp.RollbackTrans();
            }

            btnRefresh_Click(null, null);
        }

        protected void newXLWJ_Click(object sender, EventArgs e)
        {
            //去盘具对照表取线缆外径/最小弯曲倍数
            //对分段要求的数值进行检查：不符合格式的退出；所有段长*段数的总和须等于报价米数
            Dictionary<double, string> dicFDYQ = new Dictionary<double, string>();
            
            // Order number for each parsed segment; it becomes the dictionary key and later ZPXH.
            double sIdex = 1;
            double dFDZS = 0;

            // Parsing rule: parts are separated by '+', and each part is "length*count". A part
            // without '*', or whose length or count parses to 0, rejects the whole text.
            if (txtFDYQ.Text.Trim().Contains("+"))
            {
                 string[] sFDYQ = txtFDYQ.Text.Trim().Split('+');
                foreach (string sFL in sFDYQ)
                {
                    if(!sFL.Contains("*"))
                    {
                        ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                        return;
                    }
                    string[] sNum = sFL.Split('*');
                    double dDC = CMISproConvert.StrToFloat(sNum[0], 0);
                    // Only the first two pieces are read, so any text after a second '*' is
                    // ignored; for example, "100*2*3" counts as 100*2.
                    double dDS = CMISproConvert.StrToFloat(sNum[1], 0);
                    if (dDC == 0 || dDS == 0)
                    {
                        ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                        return;
                    }
                    if (dicFDYQ.ContainsKey(dDC))
                    {
                        ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                        return;
                    }
                    dicFDYQ.Add(sIdex, sFL);
                    sIdex++;
                    // Running total of metres; for example, "1000*2+500*1" gives 2500.
                    dFDZS += dDC * dDS;
                }
            }
            else
            {
                if (!txtFDYQ.Text.Trim().Contains("*"))
                {
                    ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                    return;
                }
                string[] sNum = txtFDYQ.Text.Trim().Split('*');
                double dDC = CMISproConvert.StrToFloat(sNum[0], 0);
                double dDS = CMISproConvert.StrToFloat(sNum[1], 0);
                if (dDC == 0 || dDS == 0)
                {
                    ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                    return;
                }
                if (dicFDYQ.ContainsKey(dDC))
                {
                    ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                    return;
                }
                dicFDYQ.Add(sIdex, txtFDYQ.Text.Trim());
                sIdex++;
                dFDZS += dDC * dDS;
            }

            //校验所有段长*段数统计等于报价米数
            if (dFDZS != txtBJMS.Value)
            {
                // The segment total must equal the quoted metres exactly: 2500 against 2500
                // passes, while 2400 stops here, before any question is asked.
                ShowMessage("分段要求表达式数值必须与报价米数相同！");
                return;
            }
            else
            {
                // Validation runs before the question and again on the postback that carries the
                // answer, because the handler starts again from the top.
                Confirm.Register("IsQD", "将按照最新线缆外径、最小弯曲倍数匹配盘具，是否继续？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                // Adopts the product-master diameter and bend multiple kept in the hidden fields,
                // replacing the values currently in the inputs before matching.
                txtXLWJ.Value = CMISproConvert.StrToFloat(txtNewXLWJ.Value);
                txtZXWQBS.Value = CMISproConvert.StrToFloat(txtNewZXWQBS.Value);

                //********************取最大装盘长度/最小装盘长度********************
                double dZXZPCD = 0;
                double dZDZPCD = 0;

                XLPJList.Clear();
                // Recomputes the loading range for the adopted values, as in InitControl, and
                // stores it so later actions use it.
                XLPJList = XLUtils.getXLZPPJBLList(txtXLWJ.Value.ToString(), "", "", "", "", "", txtZXWQBS.Value.ToString());
                for (int i = 0; i < XLPJList.Count; i++)
                {
                    if (i == 0) dZXZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD);
                    if (dZXZPCD > CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD)) dZXZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD);
                    if (dZDZPCD < CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZDZPCD)) dZDZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZDZPCD);
                }
                txtZDZPCD.Value = dZDZPCD;
                txtZXZPCD.Value = dZXZPCD;

                string sErrorMessage = "";

                double sBJPFZJE = 0;
                double sBJPFZPZ = 0;
                double dPFYZZ = 0;

                string sBJDYZJJFS = GetBJDYZJJFS(txtYZID.Value.Trim());

                TDatabase dberp;
                SqlBuilder SQL;
                dberp = TContextDatabases.GetDatabase("DBERP");
                SQL = new SqlBuilder(dberp);
                try
                {
                    dberp.BeginTrans();

                    // Prices the user's requirement with the adopted values in one transaction.
                    PJPPJS(dberp, SQL, txtBJDID.Value.Trim(), txtXH.Value.Trim(), txtFDYQ.Text.Trim(), dicFDYQ, txtZDZPCD.Value, txtZXZPCD.Value, txtYZID.Value.Trim(), txtXLXHID.Value.Trim(), txtXLGGID.Value.Trim(), txtXLBZID.Value.Trim(), txtDYDJID.Value.Trim(), txtBJDJLDW.Value.Trim(), txtXTCPBJYZ.Value.Trim(), txtDWXS.Value.Trim(), txtXLWJ.Value, txtZXWQBS.Value, txtBJMS.Value, txtDWZL.Value.Trim(), GetOption(100860000, "BJU002"), GetOption(100860000, "BJU003"), sBJDYZJJFS, tSession, txtPJHS.Value.Trim(), ref sErrorMessage, ref sBJPFZJE, ref sBJPFZPZ, ref dPFYZZ);

                    if (!sErrorMessage.Equals("")) throw new Exception(sErrorMessage);

                    dberp.CommitTrans();

                    txtPJZJE.Value = sBJPFZJE;
                    txtPJZPZ.Value = sBJPFZPZ;
                    txtPFYZZ.Value = dPFYZZ;

                    ShowMessage("盘费计算完成！");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    dberp.RollbackTrans();
                }

                btnRefresh_Click(null, null);
            }
        }

        protected void btnJSPF_Click(object sender, EventArgs e)
        {
            // Prices the requirement typed in txtFDYQ with the current diameter and bend multiple.
            // Parsing and the metre check are the same as in newXLWJ_Click, but there is no
            // confirmation step.
            Dictionary<double, string> dicFDYQ = new Dictionary<double, string>();

            double sIdex = 1;
            double dFDZS = 0;
            if (txtFDYQ.Text.Trim().Contains("+"))
            {
                string[] sFDYQ = txtFDYQ.Text.Trim().Split('+');
                foreach (string sFL in sFDYQ)
                {
                    if (!sFL.Contains("*"))
                    {
                        ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                        return;
                    }
                    string[] sNum = sFL.Split('*');
                    double dDC = CMISproConvert.StrToFloat(sNum[0], 0);
                    double dDS = CMISproConvert.StrToFloat(sNum[1], 0);
                    if (dDC == 0 || dDS == 0)
                    {
                        ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                        return;
                    }
                    if (dicFDYQ.ContainsKey(dDC))
                    {
                        ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                        return;
                    }
                    dicFDYQ.Add(sIdex, sFL);
                    sIdex++;
                    dFDZS += dDC * dDS;
                }
            }
            else
            {
                if (!txtFDYQ.Text.Trim().Contains("*"))
                {
                    ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                    return;
                }
                string[] sNum = txtFDYQ.Text.Trim().Split('*');
                double dDC = CMISproConvert.StrToFloat(sNum[0], 0);
                double dDS = CMISproConvert.StrToFloat(sNum[1], 0);
                if (dDC == 0 || dDS == 0)
                {
                    ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                    return;
                }
                if (dicFDYQ.ContainsKey(dDC))
                {
                    ShowMessage("分段要求不符合【段长1*段数1+段长2*段数2+…】的格式！");
                    return;
                }
                dicFDYQ.Add(sIdex, txtFDYQ.Text.Trim());
                sIdex++;
                dFDZS += dDC * dDS;
            }

            //校验所有段长*段数统计等于报价米数
            if (dFDZS != txtBJMS.Value)
            {
                ShowMessage("分段要求表达式数值必须与报价米数相同！");
                return;
            }
            else
            {
                //按分段要求算盘
                string sErrorMessage = "";

                double sBJPFZJE = 0;
                double sBJPFZPZ = 0;
                double dPFYZZ = 0;

                string sBJDYZJJFS = GetBJDYZJJFS(txtYZID.Value.Trim());

                TDatabase dberp;
                SqlBuilder SQL;
                dberp = TContextDatabases.GetDatabase("DBERP");
                SQL = new SqlBuilder(dberp);
                try
                {
                    dberp.BeginTrans();
                    // Same PJPPJS sequence, using the stored loading range and hidden-field values
                    // unchanged.
                    PJPPJS(dberp, SQL, txtBJDID.Value.Trim(), txtXH.Value.Trim(), txtFDYQ.Text.Trim(), dicFDYQ, txtZDZPCD.Value, txtZXZPCD.Value, txtYZID.Value.Trim(), txtXLXHID.Value.Trim(), txtXLGGID.Value.Trim(), txtXLBZID.Value.Trim(), txtDYDJID.Value.Trim(), txtBJDJLDW.Value.Trim(), txtXTCPBJYZ.Value.Trim(), txtDWXS.Value.Trim(), txtXLWJ.Value, txtZXWQBS.Value, txtBJMS.Value, txtDWZL.Value.Trim(), GetOption(100860000, "BJU002"), GetOption(100860000, "BJU003"), sBJDYZJJFS, tSession, txtPJHS.Value.Trim(), ref sErrorMessage, ref sBJPFZJE, ref sBJPFZPZ, ref dPFYZZ);

                    if (!sErrorMessage.Equals("")) throw new Exception(sErrorMessage);

                    dberp.CommitTrans();

                    txtPJZJE.Value = sBJPFZJE;
                    txtPJZPZ.Value = sBJPFZPZ;
                    txtPFYZZ.Value = dPFYZZ;

                    ShowMessage("盘费计算完成！");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    dberp.RollbackTrans();
                }

                btnRefresh_Click(null, null);
            }
           
        }
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Calls the paging override with null arguments so the entity SQL is set and the
            // selection cleared before the base paging logic runs; FormAreaUpdate then refreshes
            // the form fields.
            moduleGV_PageIndexChanging(null, null);
            FormAreaUpdate();
        }

        protected void btnQKPF_Click(object sender, EventArgs e)
        {
            // Same confirmation round trip. On "Y" the line's drum rows and segment summary are
            // removed, and the factor is worked out without them.
            Confirm.Register("IsQD", "将清空当前序号的分段要求和匹盘记录，并重新计算产品的盘费、报价，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }

            TDatabase dberp;
            SqlBuilder SQL;
            dberp = TContextDatabases.GetDatabase("DBERP");
            SQL = new SqlBuilder(dberp);
            Dictionary<string, double> DicLenJLDWTD = XLBJDUtils.GetLenJLDWTD();
            try
            {
                dberp.BeginTrans();

                string sBJDID = txtBJDID.Value.Trim();
                double dXH = CMISproConvert.StrToFloat(txtXH.Value.Trim());
                string sPFYZ = txtYZID.Value.Trim();
                string sXLXHID = txtXLXHID.Value.Trim();
                double dDWXS = CMISproConvert.StrToFloat(txtDWXS.Value.Trim());

                //清空之前的盘盘匹配结果
                SQL.Clear();
                // Both deletes and all updates below share one transaction, so a failed
                // recalculation also brings the deleted rows back.
                SQL.Add(" delete from XLXSBJDMXZP where XLXSBJDMXZP_BJDID = :pBJDID and XLXSBJDMXZP_BJDXH = :pXH ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pXH").Value = dXH;
                dberp.ExecSQL(SQL);

                //清空之前的分段统计
                SQL.Clear();
                SQL.Add(" delete from XLXSBJDMXFD where XLXSBJDMXFD_BJDID = :pBJDID and XLXSBJDMXFD_BJDXH = :pXH ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pXH").Value = dXH;
                dberp.ExecSQL(SQL);

                string sBJDYZJJFS = GetBJDYZJJFS(sPFYZ);

                double dPFYZZZ = 0;

                string sXTCPBJYZ = txtXTCPBJYZ.Value.Trim();
                string dPFYZsXH="";
                double dPFYZZ =0;

                // When drum prices go into the quote price, the line's drum amount is set to 0 and
                // the header totals lose the old amount.
                if (XLBJDUtils.GetQuotationConfig(100860000).WholesaleBidPrice == "Y") //盘费报价入报价
                {
                    //将盘费的盘价入当前序号的盘价
                    UpdatePJJE(dberp, SQL, sBJDID, dXH.ToString(), 0);
                }

                //计算且区分逐盘匹盘、整体匹盘、常规
                //整体计算
                if (sBJDYZJJFS.Equals("JJ"))
                {
                    //匹配报价因子
                    if (sXTCPBJYZ.Equals("Y"))
                    {
                        //按线缆型号、线缆规格、线缆包装、电压等级、计量单位的产品作为一个整体，匹配报价因子去计算
                        double dBJSLz = 0;
                        // Grouped mode here only for "Y". The current line's segment row was just
                        // deleted, so the left join finds no drum total for it. For example, lines
                        // of 2 Km (cleared) and 3 Km (1800) give 1800 / 5000 m = 0.36, stored as
                        // 360 per Km.
                        double dPJJEz = 0;
                        SQL.Clear();
                        SQL.Add(" select XLXSBJDMX_XH,XLXSBJDMX_BJSL,XLXSBJDMXFD_PJZJE ");
                        SQL.Add(" from XLXSBJDMX ");
                        SQL.Add(" left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH ");
                        SQL.Add(" where XLXSBJDMX_BJDID =:pBJDID and XLXSBJDMX_XLXHID = :pXLXHID and XLXSBJDMX_XLGGID = :pXLGGID and XLXSBJDMX_XLBZID = :pXLBZID and XLXSBJDMX_DYDJID = :pDYDJID ");
                        SQL.Add(" and (case when XLXSBJDMX_JLDW in ('Km', '千米') then 'Km' when XLXSBJDMX_JLDW in ('M', '米') then 'M' ");
                        foreach (string sJLDW in DicLenJLDWTD.Keys)
                        {
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then '{0}' ", sJLDW));
                        }
                        SQL.Add(" else ' ' end)  = :pJLDW ");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        SQL.ParamByName("pXLXHID").Value = sXLXHID;
                        SQL.ParamByName("pXLGGID").Value = txtXLGGID.Value.Trim();
                        SQL.ParamByName("pXLBZID").Value = txtXLBZID.Value.Trim();
                        SQL.ParamByName("pDYDJID").Value = txtDYDJID.Value.Trim();
                        SQL.ParamByName("pJLDW").Value = txtBJDJLDW.Value.Trim();
                        DataSet dsTemp = dberp.OpenDataSet(SQL);
                        if (dsTemp.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsTemp.Tables[0].Rows)
                            {
                                if (!dPFYZsXH.Equals("")) dPFYZsXH += ",";
                                dPFYZsXH += dr["XLXSBJDMX_XH"].ToString().Trim();
                                dBJSLz += CMISproConvert.StrToFloat(dr["XLXSBJDMX_BJSL"].ToString().Trim());
                                dPJJEz += CMISproConvert.StrToFloat(dr["XLXSBJDMXFD_PJZJE"].ToString().Trim());
                            }
                        }
                        dBJSLz *= dDWXS;
                        dPFYZZ = NumberUtils.RoundX(dPJJEz / dBJSLz, 6);
                        dPFYZZZ = dPFYZZ * dDWXS;
                    }
                    else //其他：清空当前序号的盘费因子
                    {
                        // Any other setting, including "Z", only zeroes the factor of the current
                        // line.
                        dPFYZsXH = dXH.ToString().Trim();
                        dPFYZZ = 0;
                        dPFYZZZ = 0;
                    }
                    
                    string sYZZXH = sPFYZ.Replace("BJ", "");
                    if (!System.Text.RegularExpressions.Regex.IsMatch(sYZZXH, "^[0-9]+$")) throw new Exception("盘费因子不正确！");
                    SQL.Clear();
                    SQL.Add(" update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ" + sYZZXH + " = :pYZZ ");
                    SQL.Add(" where XLXSBJDYZZ0_BJDID = :pBJDID ");
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ0_XH", dPFYZsXH));
                    SQL.ParamByName("pYZZ").Value = dPFYZZZ;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pXH").Value = dXH;
                    dberp.ExecSQL(SQL);

                    string sErrorMessage1 = "";
                    // Recalculates the affected lines after the factor change; its error is
                    // rethrown so the transaction rolls back.
                    XLBJDCalcUtils.CalcAfterBJDYZZChange(dberp, SQL, sBJDID, 1, dPFYZsXH, false, false, false, "", DateTime.MinValue, GetOption(100860000, "BJU002"), GetOption(100860000, "BJU003"), tSession.UserId, tSession.UserName, ref sErrorMessage1);
                    if (!sErrorMessage1.Equals("")) throw new Exception(sErrorMessage1);
                }

                dberp.CommitTrans();

                // After a successful clear the form shows zero drum totals and an empty
                // requirement. The factor box shows the recomputed group value, or 0.
                txtPJZJE.Value = 0;
                txtPJZPZ.Value = 0;
                txtPFYZZ.Value = dPFYZZ;
                txtFDYQ.Text = "";

                ShowMessage("盘费计算完成！");
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                dberp.RollbackTrans();
            }

            btnRefresh_Click(null, null);
        }

        /// <summary>
        /// 线缆外径改变算盘计算
        /// </summary>
        protected void OntxtXLWJ_Changed(object sender, EventArgs e)
        {
            //********************取最大装盘长度/最小装盘长度********************
            double dZXZPCD = 0;
            double dZDZPCD = 0;

            // Editing the diameter only recomputes the loading range from the edited diameter and
            // bend multiple. No drum or fee is recalculated until a calculate action runs.
            XLPJList.Clear();
            XLPJList = XLUtils.getXLZPPJBLList(txtXLWJ.Value.ToString(), "", "", "", "", "", txtZXWQBS.Value.ToString());
            for (int i = 0; i < XLPJList.Count; i++)
            {
                if (i == 0) dZXZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD);
                if (dZXZPCD > CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD)) dZXZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD);
                if (dZDZPCD < CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZDZPCD)) dZDZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZDZPCD);
            }
            txtZDZPCD.Value = dZDZPCD;
            txtZXZPCD.Value = dZXZPCD;
            btnRefresh_Click(null, null);
        }
        /// <summary>
        /// 最小弯曲倍数改变算盘计算
        /// </summary>
        protected void OntxtZXWQBS_Changed(object sender, EventArgs e)
        {
            //********************取最大装盘长度/最小装盘长度********************
            double dZXZPCD = 0;
            double dZDZPCD = 0;

            // Same range refresh as OntxtXLWJ_Changed, triggered by an edit of the bend multiple.
            XLPJList.Clear();
            XLPJList = XLUtils.getXLZPPJBLList(txtXLWJ.Value.ToString(), "", "", "", "", "", txtZXWQBS.Value.ToString());
            for (int i = 0; i < XLPJList.Count; i++)
            {
                if (i == 0) dZXZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD);
                if (dZXZPCD > CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD)) dZXZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZXZPCD);
                if (dZDZPCD < CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZDZPCD)) dZDZPCD = CMISproConvert.StrToFloat(XLPJList[i].XLZPCD_ZDZPCD);
            }
            txtZDZPCD.Value = dZDZPCD;
            txtZXZPCD.Value = dZXZPCD;
            btnRefresh_Click(null, null);
        }

    }
}
