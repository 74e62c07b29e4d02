/*
 * Lists the lines of one quote next to matching lines from other quotes, and lets the user copy
 * CPBJ, CLCBJCL or JGBBJJCL from a chosen comparison line, edit one value by hand, or restore
 * stored prices. Page_Load fills the query entity, finds candidate comparison quotes in InitQuery,
 * and on first load runs Master_OnStandardQuery, which takes its SQL from GetSQL and binds the
 * grid. moduleGV_RowDataBound then turns three value cells into script links that carry the row
 * keys. Each write handler first records the comparison source in XLXSBJDBDMX, then recomputes the
 * dependent money and rate fields of XLXSBJDMX according to the JCLLX and LJJCLLX modes read from
 * page parameters. After a write, a delayed client script call is queued, and btnRefresh_Click
 * rebinds the grid while keeping the selected row.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using System.Text;
using BraraRia.N_WORKFLOW;
using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Page class built on SingleGridBase. It overrides the query, paging and row-binding hooks and
    /// calls inherited helpers such as OpenDialog, AjaxRunScript, ShowMessage and
    /// InitEntityByCondition.
    /// </summary>
    public class XLBJD_BDBJList : SingleGridBase
    {
        /// <summary>
        /// Digit count used for CPBJ. It is passed to strPadRight when a CPBJ cell is drawn, and to
        /// RoundFix for CPBJ in GetSQL and in the SQL writes, which also use it for JGBBJJCE.
        /// Page_Load sets it on every request from option BJU002: 5 when that option is empty,
        /// otherwise clamped to 0..8.
        /// </summary>
        int iXSWS = 0;
        /// <summary>
        /// These four fields hold the page parameters JCLLX, LJJCLLX, BJLJJCLLX and BJDID for the
        /// current request. Page_Load fills them on every request, outside the IsPostBack check, so
        /// btnCPBJ_Click, btnCLCBLRL_Click and btnLRL_Click can read them. Other handlers read the
        /// same parameters into locals of the same names, which hide these fields inside those
        /// methods.
        /// </summary>
        string sJCLLX = "";
        string sLJJCLLX = "";
        string sBJLJJCLLX = "";
        string sBJDID = "";

        protected System.Web.UI.WebControls.Table AddTable;
        protected gtToolButton CostPriceButton;
        protected gtToolButton MaterialRateButton;
        protected gtToolButton TableRateButton;
        protected gtToolButton BatchRecoveryButton;
        protected gtToolButton CompareButton;
        protected gtButton AdjustPriceButton;
        protected gtButton btnRecovery;
        protected gtButton btnRefresh;
        protected HtmlInputText txtScrollTop;
        protected gtGridView grdGrid;
        /// <summary>
        /// Hidden fields read on postback. txtFLAG and txtVALUE choose the branch and supply the
        /// entered number in btnTZJG_Click. txtBJDID and quoteSeqField name the edited line of the
        /// current quote there and in btnRecovery_Click, while txtBDBJDID and refQuoteSeqField name
        /// the comparison line. columnSpecField keeps the column spec loaded on first load, so
        /// initGrid can read it on later postbacks.
        /// </summary>
        protected HiddenField txtFLAG;
        protected HiddenField txtVALUE;
        protected HiddenField txtBJDID;
        protected HiddenField quoteSeqField;
        protected HiddenField txtBDBJDID;
        protected HiddenField refQuoteSeqField;
        protected HiddenField columnSpecField;

        /// <summary>
        /// Entity behind the grid. The query and paging handlers set its QuerySelSql from GetSQL,
        /// and GetSQL adds pBJDID and pBJRQ to its Param list. btnTZJG_Click reads one quote line
        /// through it, and it binds the result to grdGrid.
        /// </summary>
        private QuoteLinePriceEntity entity = new QuoteLinePriceEntity();
        /// <summary>
        /// Query entity carrying the filter fields XM, KH, BJRQS, BJDHS and ZBBJDID. Its BJDHS
        /// field holds the comma list of comparison quote ids that GetSQL, btnDBFX_Click and the
        /// three copy handlers read.
        /// </summary>
        private CompetitorQuotationQuery queryentity = new CompetitorQuotationQuery();

        /// <summary>
        /// Typed view of the master page, so Page_Load can switch off the master's New, Copy, Edit,
        /// View and Delete buttons.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)base.Master;
            }
        }

        /// <summary>
        /// Runs on every request. The base-class settings (module id, grid, entities, query page,
        /// dialog size, data keys) must be in place before InitQuery and the first query, because
        /// both reach the grid and the query entity through these properties. DataKeyNames must
        /// list every key that moduleGV_RowDataBound and grdGrid_OnRowDoubleClick read by name,
        /// including BJDZFLX and YZZ01..YZZ20.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单";

            this.CurMaster = this.Master;
            // 1,表格控件
            this.ModuleGV = this.grdGrid;

            // 2,业务实体
            this.CurEntity = this.entity;
            // CurQueryEntity must be assigned before InitQuery below runs, because InitQuery
            // writes XM, KH, BJRQS and BJDHS into it.
            this.CurQueryEntity = this.queryentity;

            // 3,简单查询
            this.sQueryURLTarget = "XLBJD_BDBJQuery.aspx";

            // 4,对话框大小
            this.PageHeight = 600;
            this.PageWidth = 750;

            // 5,表格主键字段
            this.DataKeyNames = new string[] { "BJDID", "BJDXH", "CPBJ", "CLCBLRL", "LRL", "BDBJDID", "BDBJDXH", "BDBZ", "XLXHID", "XLGGID", "XLBZID", "DYDJID", "YZZ01", "YZZ02", "YZZ03", "YZZ04", "YZZ05", "YZZ06", "YZZ07", "YZZ08", "YZZ09", "YZZ10", "YZZ11", "YZZ12", "YZZ13", "YZZ14", "YZZ15", "YZZ16", "YZZ17", "YZZ18", "YZZ19", "YZZ20", "BJDZFLX" };
            // 6,主功能菜单
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableDeleteBtn = false;

            // First load only. InitQuery fills BJDHS, which GetSQL needs, before the automatic
            // query further down runs.
            if (!Page.IsPostBack)
            {
                // 1,简单查询重置
                InitQuery();

                // The column spec for the extra YZZ columns is looked up by page parameter BJFLID.
                // It is kept in columnSpecField so that initGrid can relabel headers on later
                // postbacks from the hidden field alone.
                Dictionary<string, string> dicXXX = XLBJDUtils.GetBJDYZ(PageParam.GetRTrimString("BJFLID"));
                this.columnSpecField.Value = dicXXX["BJDYZ"];
            }

            // These are refilled on every request, postbacks included, because the handlers that
            // write prices read these fields.
            sJCLLX = PageParam.GetRTrimString("JCLLX");
            sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");
            sBJLJJCLLX = PageParam.GetRTrimString("BJLJJCLLX");
            sBJDID = PageParam.GetRTrimString("BJDID");
            // Decimal places come from option BJU002. Empty gives 5; otherwise the parsed value is
            // clamped to 0..8, so "10" becomes 8 and "-1" becomes 0. The value is later spliced
            // into SQL text as a RoundFix digit count.
            iXSWS = string.IsNullOrEmpty(this.GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(this.GetOption("BJU002"));
            if (iXSWS < 0)
                iXSWS = 0;
            else if (iXSWS > 8)
                iXSWS = 8;

            // When page parameter CanEdit is "N", the four tool buttons are hidden. btnTZJG_Click
            // and btnRecovery_Click also return early on the same test.
            if (PageParam.GetRTrimString("CanEdit").Equals("N"))
            {
                CostPriceButton.Visible = false;
                MaterialRateButton.Visible = false;
                TableRateButton.Visible = false;
                BatchRecoveryButton.Visible = false;
            }

            // 8,把交互控件的属性设置为主记录的字段（新建、修改使用）
            this.InitPage();


            this.ModuleGV.OnClientDblClick = "return false;";

            // 9,自动查询
            if (!Page.IsPostBack)
            {
                // Calls the query override directly with null arguments, so the grid is filled on
                // first load without user action.
                Master_OnStandardQuery(null, null);
            }

            // 12,设置查询后返回视角,相关单据编号和业务查询依赖这个字段
            TPageParams pParams = new TPageParams();
            // Parameters handed to the base query page. BJRQS is 180 days before BJRQ, the same
            // window InitQuery uses, and BJRQZ is BJRQ itself.
            pParams.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
            pParams.AddString("BJFLID", PageParam.GetRTrimString("BJFLID"));
            pParams.AddString("XM", PageParam.GetRTrimString("XM"));
            pParams.AddString("KH", PageParam.GetRTrimString("KH"));
            pParams.AddString("BJRQS", CMISproConvert.StrToDateTime(PageParam.GetRTrimString("BJRQ")).AddDays(-180).ToString().Trim());
            pParams.AddString("BJRQZ", PageParam.GetRTrimString("BJRQ"));
            this.QueryPageParam = pParams;
        }

        /// <summary>
        /// For each data row, rewrites the CPBJ, CLCBLRL and LRL cells as script links and fills
        /// the two display columns BJCPXX and BJDYZ from data keys, then calls the base handler.
        /// Column positions are looked up by field name on every row, not fixed by position.
        /// </summary>
        protected override void moduleGV_RowDataBound(Object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                // The BDBZ cell text drives the colour branch below. XLXHID, XLGGID, XLBZID and
                // DYDJID feed the BJCPXX column.
                int iBZCell = this.grdGrid.Columns.IndexOf(this.grdGrid.FindColumnByFieldName("BDBZ"));
                string sBJDHZXX = "";
                int iBJCPXXCell = this.grdGrid.Columns.IndexOf(this.grdGrid.FindColumnByFieldName("BJCPXX"));
                string sXLXHID = this.grdGrid.DataKeys[e.Row.RowIndex]["XLXHID"].ToString().Trim(); //规格型号
                string sXLGGID = this.grdGrid.DataKeys[e.Row.RowIndex]["XLGGID"].ToString().Trim();
                string sXLBZID = this.grdGrid.DataKeys[e.Row.RowIndex]["XLBZID"].ToString().Trim();
                string sDYDJID = this.grdGrid.DataKeys[e.Row.RowIndex]["DYDJID"].ToString().Trim(); //电压等级

                int iBJDYZCell = this.grdGrid.Columns.IndexOf(this.grdGrid.FindColumnByFieldName("BJDYZ"));
                // The twenty YZZ values are read from data keys, not from cells, which is why
                // YZZ01..YZZ20 appear in DataKeyNames in Page_Load.
                string sYZZ01 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ01"].ToString().Trim();
                string sYZZ02 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ02"].ToString().Trim();
                string sYZZ03 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ03"].ToString().Trim();
                string sYZZ04 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ04"].ToString().Trim();
                string sYZZ05 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ05"].ToString().Trim();
                string sYZZ06 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ06"].ToString().Trim();
                string sYZZ07 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ07"].ToString().Trim();
                string sYZZ08 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ08"].ToString().Trim();
                string sYZZ09 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ09"].ToString().Trim();
                string sYZZ10 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ10"].ToString().Trim();
                string sYZZ11 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ11"].ToString().Trim();
                string sYZZ12 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ12"].ToString().Trim();
                string sYZZ13 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ13"].ToString().Trim();
                string sYZZ14 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ14"].ToString().Trim();
                string sYZZ15 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ15"].ToString().Trim();
                string sYZZ16 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ16"].ToString().Trim();
                string sYZZ17 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ17"].ToString().Trim();
                string sYZZ18 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ18"].ToString().Trim();
                string sYZZ19 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ19"].ToString().Trim();
                string sYZZ20 = this.grdGrid.DataKeys[e.Row.RowIndex]["YZZ20"].ToString().Trim();

                int iCPBJCell = this.grdGrid.Columns.IndexOf(this.grdGrid.FindColumnByFieldName("CPBJ"));
                int iCLCBLRLCell = this.grdGrid.Columns.IndexOf(this.grdGrid.FindColumnByFieldName("CLCBLRL"));
                int iLRLCell = this.grdGrid.Columns.IndexOf(this.grdGrid.FindColumnByFieldName("LRL"));

                // Red branch: taken when the BDBZ text contains "改" or "原值", or equals "异常". In
                // GetSQL only rows of the current quote (BJDZFLX '1') get "原值" or a text starting
                // with "改"; comparison rows get "√" or a blank and fall to the blue branch. Red
                // links pass GLTZBJ, GLTZCLCBLRL or GLTZLRL to CellClick, and btnTZJG_Click
                // answers these flags by opening XLBJD_BDBJInfo.aspx.
                if (e.Row.Cells[iBZCell].Text.Trim().Contains("改") || e.Row.Cells[iBZCell].Text.Trim().Contains("原值") ||  e.Row.Cells[iBZCell].Text.Trim().Equals("异常"))
                {
                    // Only rows marked "改" get a restore link in the BDBZ cell. It passes BJDID,
                    // BJDXH, BDBJDID and BDBJDXH to RecoveryClick. btnRecovery_Click acts on the
                    // line named by txtBJDID and quoteSeqField.
                    if (e.Row.Cells[iBZCell].Text.Trim().Contains("改"))
                    {
                        e.Row.Cells[iBZCell].Text = string.Format("<A href='#' style=\"color:red;\" onclick=\"RecoveryClick('Recovery','{0}','{1}','{2}','{3}') \"><U>" + e.Row.Cells[iBZCell].Text.Trim() + "</U></A>",
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDXH"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDXH"].ToString().Trim()
                        );
                    }

                    // Each link shows the cell text passed through strPadRight (iXSWS for CPBJ, 2
                    // for the two rates). It carries the raw data-key value followed by the four
                    // row keys, so the script receives the number as bound, not as displayed.
                    e.Row.Cells[iCPBJCell].Text = string.Format("<A href='#' style=\"color:red;\" onclick=\"CellClick('GLTZBJ','{0}','{1}','{2}','{3}','{4}') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[iCPBJCell].Text.Trim(), iXSWS) + "</U></A>",
                        grdGrid.DataKeys[e.Row.RowIndex]["CPBJ"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDXH"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDXH"].ToString().Trim()
                        );

                    e.Row.Cells[iCLCBLRLCell].Text = string.Format("<A href='#' style=\"color:red;\" onclick=\"CellClick('GLTZCLCBLRL','{0}','{1}','{2}','{3}','{4}') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[iCLCBLRLCell].Text.Trim(), 2) + "</U></A>",
                        grdGrid.DataKeys[e.Row.RowIndex]["CLCBLRL"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDXH"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDXH"].ToString().Trim()
                        );

                    e.Row.Cells[iLRLCell].Text = string.Format("<A href='#' style=\"color:red;\" onclick=\"CellClick('GLTZLRL','{0}','{1}','{2}','{3}','{4}') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[iLRLCell].Text.Trim(), 2) + "</U></A>",
                        grdGrid.DataKeys[e.Row.RowIndex]["LRL"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDXH"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDXH"].ToString().Trim()
                        );
                }
                else
                {
                    // Blue branch: CPBJ, CLCBLRL and LRL are the three flags btnTZJG_Click handles
                    // as direct edits. Each one writes BDBZ code 1, 2 or 3 and recomputes the
                    // line.
                    e.Row.Cells[iCPBJCell].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClick('CPBJ','{0}','{1}','{2}','{3}','{4}') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[iCPBJCell].Text.Trim(), iXSWS) + "</U></A>",
                        grdGrid.DataKeys[e.Row.RowIndex]["CPBJ"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDXH"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDXH"].ToString().Trim()
                        );

                    e.Row.Cells[iCLCBLRLCell].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClick('CLCBLRL','{0}','{1}','{2}','{3}','{4}') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[iCLCBLRLCell].Text.Trim(), 2) + "</U></A>",
                        grdGrid.DataKeys[e.Row.RowIndex]["CLCBLRL"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDXH"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDXH"].ToString().Trim()
                        );

                    e.Row.Cells[iLRLCell].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClick('LRL','{0}','{1}','{2}','{3}','{4}') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[iLRLCell].Text.Trim(), 2) + "</U></A>",
                        grdGrid.DataKeys[e.Row.RowIndex]["LRL"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BJDXH"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDID"].ToString().Trim(),
                        grdGrid.DataKeys[e.Row.RowIndex]["BDBJDXH"].ToString().Trim()
                        );
                }

                try
                {
                    // BJCPXX joins XLXHID, XLGGID, XLBZID and DYDJID with '|'. XLBZID from GetSQL
                    // already holds id|name, so it brings its own separator. Empty ids leave
                    // doubled separators that are handled on the next line.
                    sBJDHZXX = sXLXHID + "|" + sXLGGID + "|" + sXLBZID + "|" + sDYDJID;

                    // One Replace pass collapses doubled separators, then trailing ones are
                    // dropped. "A|B||D" becomes "A|B|D" and "A||C|" becomes "A|C". With three
                    // separators in a row, one pass leaves two, so "A|||D" becomes "A||D".
                    e.Row.Cells[iBJCPXXCell].Text = sBJDHZXX.Replace(@"||", @"|").TrimEnd(@"|".ToCharArray());
                }
                catch
                {
                    e.Row.Cells[iBJCPXXCell].Text = "";
                }

                try
                {
                    // BJDYZ shows all twenty YZZ values joined by '|', empty ones included, so
                    // each value keeps its position. A row with only YZZ01 = 5 shows "5" followed
                    // by nineteen '|'.
                    e.Row.Cells[iBJDYZCell].Text = sYZZ01 + "|" + sYZZ02 + "|" + sYZZ03 + "|" + sYZZ04 + "|" + sYZZ05 + "|" +
                                                   sYZZ06 + "|" + sYZZ07 + "|" + sYZZ08 + "|" + sYZZ09 + "|" + sYZZ10 + "|" +
                                                   sYZZ11 + "|" + sYZZ12 + "|" + sYZZ13 + "|" + sYZZ14 + "|" + sYZZ15 + "|" +
                                                   sYZZ16 + "|" + sYZZ17 + "|" + sYZZ18 + "|" + sYZZ19 + "|" + sYZZ20;
                }
                catch
                {
                    e.Row.Cells[iBJDYZCell].Text = "";
                }
            }

            // The base handler runs after the cell texts are set, so it sees the rewritten cells.
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Standard query. InitEntityByCondition loads the filter fields before GetSQL reads BJDHS
        /// and ZBBJDID from them. The SQL is set on the entity before the base call, and initGrid
        /// relabels the YZZ headers before the entity binds grdGrid.
        /// </summary>
        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            this.InitEntityByCondition();

            // 取sql
            this.entity.EntityTable.QuerySelSql = this.GetSQL();

            // 调用基类的Master_OnStandardQuery
            base.Master_OnStandardQuery(sender, e);

            // GridView绑定数据
            initGrid();
            this.entity.GridDataBind(this.grdGrid, this.tSession);
        }

        /// <summary>
        /// Paging rebuilds the same SQL as the query and clears the selection, so an old row index
        /// is not carried to the new page. It then relabels headers and lets the base class change
        /// the page. btnRefresh_Click calls this with null arguments to rebind in place.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.InitEntityByCondition();

            this.entity.EntityTable.QuerySelSql = this.GetSQL();

            this.grdGrid.SelectedIndex = -1;
            // GridView绑定数据
            initGrid();
            // 调用基类翻页
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Handles one value edit or opens the detail dialog, depending on txtFLAG. For CPBJ,
        /// CLCBLRL and LRL it loads the line named by txtBJDID and quoteSeqField, marks its
        /// XLXSBJDBDMX row, recomputes the dependent fields in C# and writes them back. For the
        /// three GLTZ flags it only opens XLBJD_BDBJInfo.aspx. Nothing happens when CanEdit is "N"
        /// or the flag has any other value.
        /// </summary>
        protected void btnTZJG_Click(object sender, EventArgs e)
        {
            if (PageParam.GetRTrimString("CanEdit").Equals("N"))
                return;

            DataSet myDataset = null;
            string sFLAG = this.txtFLAG.Value.Trim();
            // These locals re-read the mode parameters and hide the fields of the same name for
            // the rest of this method.
            string sJCLLX = PageParam.GetRTrimString("JCLLX");
            string sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");

            N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder sbSQL = new N_MISPRO.Data.SqlBuilder(db);

            sbSQL.Clear();
            if (sFLAG == "CPBJ" || sFLAG == "CLCBLRL" || sFLAG == "LRL")
            {
                myDataset = entity.GetQuoteDetailDataSet(this.txtBJDID.Value.Trim(), this.quoteSeqField.Value.Trim());
                // An empty or missing result skips all writes and the refresh script.
                if (myDataset != null && myDataset.Tables.Count > 0 && myDataset.Tables[0].Rows.Count > 0)
                {
                    string sVALUE = this.txtVALUE.Value.Trim();
                    // The line keys come from the loaded row. BDBJDID and BDBJDXH come from the
                    // hidden fields and are stored as the comparison source.
                    string sBJDID = myDataset.Tables[0].Rows[0]["XLXSBJDMX_BJDID"].ToString().Trim();
                    string sBJDXH = myDataset.Tables[0].Rows[0]["XLXSBJDMX_XH"].ToString().Trim();
                    string sBDBJDID = this.txtBDBJDID.Value.Trim(); //被对比的表单
                    string sBDBJDXH = this.refQuoteSeqField.Value.Trim();

                    sbSQL.Clear();
                    sbSQL.Add(" update XLXSBJDBDMX set ");
                    sbSQL.Add(" XLXSBJDBDMX_BDBZ=:XLXSBJDBDMX_BDBZ, ");
                    sbSQL.Add(" XLXSBJDBDMX_BDBJDID=:XLXSBJDBDMX_BDBJDID, ");
                    sbSQL.Add(" XLXSBJDBDMX_BDXH=:XLXSBJDBDMX_BDXH ");
                    sbSQL.Add(" where XLXSBJDBDMX_BJDID=:XLXSBJDMX_BJDID ");
                    sbSQL.Add(" and XLXSBJDBDMX_XH=:XLXSBJDMX_XH ");
                    // BDBZ records which value was edited: CPBJ gives '1', CLCBLRL '2' and LRL
                    // '3'. GetSQL reads these codes back to build the BDBZ text, and the three
                    // copy handlers write the same codes. This mark is stored before the
                    // recompute, so it stays even when a recompute below is skipped because BJSL
                    // is 0.
                    sbSQL.ParamByName("XLXSBJDBDMX_BDBZ").Value = sFLAG.Equals("CPBJ") ? "1" :
                                                                   (sFLAG.Equals("CLCBLRL") ? "2" :
                                                                     (sFLAG.Equals("LRL") ? "3" : ""));
                    sbSQL.ParamByName("XLXSBJDBDMX_BDBJDID").Value = sBDBJDID;
                    sbSQL.ParamByName("XLXSBJDBDMX_BDXH").Value = sBDBJDXH;
                    sbSQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                    sbSQL.ParamByName("XLXSBJDMX_XH").Value = sBJDXH;
                    db.ExecSQL(sbSQL);

                    double dTZQCPBJ, dCPBJ, dBJSL, dJGBBJ, dCLCB, dBJDHQCLCB, dTZCPBJ, dBJJE, dTZBJJE, dTZQBJJE, dJGBBJJCL, dJGBBJJCE, dCLCBJCL, dLRL;
                    // CPBJ edit: the entered unit price is the input and every other field follows
                    // from it. Example with TZQCPBJ 10, entered 11, BJSL 100 and TZBJJE 50: TZCPBJ
                    // = 100*(11-10)/10 = 10, TZQBJJE = 1100, BJJE = 1150.
                    if (sFLAG == "CPBJ")
                    {
                        dTZQCPBJ = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_TZQCPBJ"].ToString().Trim(), 0);
                        dCPBJ = CMISproConvert.StrToFloat(sVALUE, 0);
                        dBJSL = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_BJSL"].ToString().Trim(), 0);
                        dJGBBJ = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_JGBBJ"].ToString().Trim(), 0);
                        dCLCB = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_CLCB"].ToString().Trim(), 0);
                        dBJDHQCLCB = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0);

                        dTZCPBJ = 0;
                        // TZCPBJ stays 0 when TZQCPBJ is 0, so there is no division by zero.
                        if (dTZQCPBJ != 0)
                            dTZCPBJ = 100 * (dCPBJ - dTZQCPBJ) / dTZQCPBJ;
                        dTZQBJJE = NumberUtils.RoundX(dBJSL * dCPBJ, 2);
                        dTZBJJE = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0);
                        dBJJE = dTZQBJJE + dTZBJJE;

                        // JGBBJJCE by JCLLX, from BJJE and the rounded product JGBBJ*BJSL. With
                        // JGBBJ 12 and the numbers above, the product is 1200. Mode 1 gives
                        // 1150-1200 = -50, mode 2 gives 50 and mode 4 gives -50. Mode 3 and any
                        // other value leave 0.
                        dJGBBJJCE = 0;
                        if (sJCLLX.Trim().Equals("1"))
                            dJGBBJJCE = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL, 2);
                        else if (sJCLLX.Trim().Equals("2"))
                            dJGBBJJCE = NumberUtils.RoundX(dJGBBJ * dBJSL, 2) - dBJJE;
                        else if (sJCLLX.Trim().Equals("4"))
                            dJGBBJJCE = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL, 2);

                        // Unrounded version of the same difference, used only by the rate below.
                        double JGBBJJCEtemp = 0;
                        if (sJCLLX.Trim().Equals("1"))
                            JGBBJJCEtemp = dBJJE - dJGBBJ * dBJSL;
                        else if (sJCLLX.Trim().Equals("2"))
                            JGBBJJCEtemp = dJGBBJ * dBJSL - dBJJE;
                        else if (sJCLLX.Trim().Equals("4"))
                            JGBBJJCEtemp = dBJJE - dJGBBJ * dBJSL;
                        double LRishengji = dJGBBJ * dBJSL;

                        double LRishengjitemp = NumberUtils.RoundX(dJGBBJ * dBJSL, 2);
                        // JGBBJJCL by JCLLX, rounded to 2 places. Continuing the example: mode 1
                        // gives -50*100/1150 = -4.35, mode 2 gives 50*100/1200 = 4.17, mode 3
                        // gives 1200*100/1150 = 104.35 and mode 4 gives -50*100/1200 = -4.17. A
                        // zero divisor or an unknown mode leaves 0.
                        dJGBBJJCL = 0;
                        if (sJCLLX.Trim().Equals("1"))
                        {
                            if (dBJJE != 0)
                                dJGBBJJCL = NumberUtils.RoundX(JGBBJJCEtemp * 100 / dBJJE, 2);
                        }
                        else if (sJCLLX.Trim().Equals("2"))
                        {
                            if (LRishengji != 0)
                                dJGBBJJCL = NumberUtils.RoundX(JGBBJJCEtemp * 100 / LRishengji, 2);
                        }
                        else if (sJCLLX.Trim().Equals("3"))
                        {
                            if (dBJJE != 0)
                                dJGBBJJCL = NumberUtils.RoundX(LRishengji * 100/dBJJE,2);
                        }
                        else if (sJCLLX.Trim().Equals("4"))
                        {
                            if (LRishengji != 0)
                                dJGBBJJCL = NumberUtils.RoundX(JGBBJJCEtemp * 100 / LRishengji, 2);
                        }
                        #region 材料成本价差率
                        //材料成本价差率
                        dCLCBJCL = 0;
                        // CLCBJCL by LJJCLLX, rounded to 2 places. With BJJE 1150, BJSL 100, CLCB
                        // 9 and BJDHQCLCB 8: mode 1 gives (1150-900)*100/1150 = 21.74 and mode 2
                        // gives (1150-800)*100/1150 = 30.43. Mode 3 divides by the cost instead,
                        // (1150-800)*100/800 = 43.75, and mode 4 gives 800*100/1150 = 69.57. A
                        // zero divisor or an unknown mode leaves 0.
                        if (sLJJCLLX.Trim().Equals("1"))
                        {
                            double dLJJJE;
                            dLJJJE = dBJJE - dCLCB * dBJSL;
                            if (dBJJE != 0)
                                dCLCBJCL = NumberUtils.RoundX(dLJJJE * 100 / dBJJE, 2);
                        }
                        else if (sLJJCLLX.Trim().Equals("2"))
                        {
                            double dLJJJE;
                            dLJJJE = dBJJE - dBJDHQCLCB * dBJSL;
                            if (dBJJE != 0)
                                dCLCBJCL = NumberUtils.RoundX(dLJJJE * 100 / dBJJE, 2);
                        }
                        else if (sLJJCLLX.Trim().Equals("3"))
                        {
                            double dLJJJE;
                            dLJJJE = dBJJE - dBJDHQCLCB * dBJSL;
                            if (dBJDHQCLCB * dBJSL != 0)
                                dCLCBJCL = NumberUtils.RoundX(dLJJJE * 100 / (dBJDHQCLCB * dBJSL), 2);
                        }
                        else if (sLJJCLLX.Trim().Equals("4"))
                        {
                            double dLJJJE;
                            dLJJJE = dBJDHQCLCB * dBJSL;
                            if (dBJJE != 0)
                                dCLCBJCL = NumberUtils.RoundX(dLJJJE * 100 / dBJJE, 2);
                        }
                        #endregion

                        //费率联动修改
                        sbSQL.Clear();
                        // Writes the recomputed fields back to the same line. CPBJ is stored as
                        // entered, and all numbers are passed as text from ToString.
                        sbSQL.Add("   update XLXSBJDMX set XLXSBJDMX_TZCPBJ=:XLXSBJDMX_TZCPBJ, XLXSBJDMX_TZQBJJE =:XLXSBJDMX_TZQBJJE, ");
                        sbSQL.Add("               XLXSBJDMX_BJJE=:XLXSBJDMX_BJJE, XLXSBJDMX_JGBBJJCL =:XLXSBJDMX_JGBBJJCL, ");
                        sbSQL.Add("               XLXSBJDMX_JGBBJJCE=:XLXSBJDMX_JGBBJJCE, XLXSBJDMX_CLCBJCL =:XLXSBJDMX_CLCBJCL,XLXSBJDMX_CPBJ=:XLXSBJDMX_CPBJ ");
                        sbSQL.Add("   where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_XH=:XLXSBJDMX_XH ");

                        sbSQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                        sbSQL.ParamByName("XLXSBJDMX_XH").Value = sBJDXH;
                        sbSQL.ParamByName("XLXSBJDMX_TZCPBJ").Value = dTZCPBJ.ToString();
                        sbSQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = dTZQBJJE.ToString();
                        sbSQL.ParamByName("XLXSBJDMX_BJJE").Value = dBJJE.ToString();
                        sbSQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = dJGBBJJCL.ToString().Trim();
                        sbSQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = dJGBBJJCE.ToString().Trim();
                        sbSQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = dCLCBJCL.ToString().Trim();
                        sbSQL.ParamByName("XLXSBJDMX_CPBJ").Value = dCPBJ.ToString().Trim();

                        db.ExecSQL(sbSQL);
                    }
                    else if (sFLAG == "CLCBLRL")
                    {
                        // CLCBLRL edit: the entered rate is the input, and BJJE is solved back
                        // from it, the inverse of the rate formulas in the CPBJ branch.
                        dCLCBJCL = CMISproConvert.StrToFloat(sVALUE, 0);
                        dTZBJJE = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0);
                        dBJSL = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_BJSL"].ToString().Trim(), 0);
                        dTZQCPBJ = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_TZQCPBJ"].ToString().Trim(), 0);
                        dJGBBJ = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_JGBBJ"].ToString().Trim(), 0);
                        dCLCB = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_CLCB"].ToString().Trim(), 0);
                        dBJDHQCLCB = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0);

                        // When BJSL is 0, no price field is written, because CPBJ would need a
                        // division by BJSL. The BDBZ mark above has already been stored.
                        if (dBJSL != 0)
                        {
                            dBJJE = 0;
                            // BJJE by LJJCLLX, with rate 25, BJSL 100, CLCB 9 and BJDHQCLCB 8:
                            // mode 1 gives 900/(1-0.25) = 1200, mode 2 gives 800/0.75 = 1066.67,
                            // mode 3 gives 800*1.25 = 1000 and mode 4 gives 800/0.25 = 3200. Rate
                            // 100 in modes 1 and 2, rate 0 in mode 4, or an unknown mode leaves
                            // BJJE 0.
                            if (sLJJCLLX.Trim().Equals("1"))
                            {
                                if (dCLCBJCL != 100)
                                    dBJJE = NumberUtils.RoundX(dBJSL * dCLCB / (1 - dCLCBJCL / 100), 2);
                            }
                            else if (sLJJCLLX.Trim().Equals("2"))
                            {
                                if (dCLCBJCL != 100)
                                    dBJJE = NumberUtils.RoundX(dBJSL * dBJDHQCLCB / (1 - dCLCBJCL / 100), 2);
                            }
                            else if (sLJJCLLX.Trim().Equals("3"))
                            {
                                dBJJE = NumberUtils.RoundX(dBJSL * dBJDHQCLCB * (1 + dCLCBJCL / 100), 2);
                            }
                            else if (sLJJCLLX.Trim().Equals("4"))
                            {
                                if (dCLCBJCL != 0)
                                    dBJJE = NumberUtils.RoundX(dBJSL * dBJDHQCLCB / (dCLCBJCL / 100), 2);
                            }

                            // TZQBJJE and CPBJ follow from BJJE by subtracting TZBJJE and dividing
                            // by BJSL. Mode 1 above with TZBJJE 50 gives TZQBJJE 1150 and CPBJ
                            // 11.5; CPBJ is not rounded here.
                            dTZQBJJE = dBJJE - dTZBJJE;
                            dCPBJ = dTZQBJJE / dBJSL;

                            dTZCPBJ = 0;
                            if (dTZQCPBJ != 0)
                                dTZCPBJ = 100 * (dCPBJ - dTZQCPBJ) / dTZQCPBJ;

                            // JGBBJJCE and JGBBJJCL use the same mode rules as the CPBJ branch,
                            // now starting from the solved BJJE.
                            dJGBBJJCE = 0;
                            if (sJCLLX.Trim().Equals("1"))
                                dJGBBJJCE = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL, 2);
                            else if (sJCLLX.Trim().Equals("2"))
                                dJGBBJJCE = NumberUtils.RoundX(dJGBBJ * dBJSL, 2) - dBJJE;
                            else if (sJCLLX.Trim().Equals("4"))
                                dJGBBJJCE = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL, 2);

                            double JGBBJJCEtemp = 0;
                            if (sJCLLX.Trim().Equals("1"))
                                JGBBJJCEtemp = dBJJE - dJGBBJ * dBJSL;
                            else if (sJCLLX.Trim().Equals("2"))
                                JGBBJJCEtemp = dJGBBJ * dBJSL - dBJJE;
                            else if (sJCLLX.Trim().Equals("4"))
                                JGBBJJCEtemp = dBJJE - dJGBBJ * dBJSL;
                            double LRishengji = dJGBBJ * dBJSL;

                            double LRishengjitemp = NumberUtils.RoundX(dJGBBJ * dBJSL, 2);
                            dJGBBJJCL = 0;
                            if (sJCLLX.Trim().Equals("1"))
                            {
                                if (dBJJE != 0)
                                    dJGBBJJCL = NumberUtils.RoundX(JGBBJJCEtemp * 100 / dBJJE, 2);
                            }
                            else if (sJCLLX.Trim().Equals("2"))
                            {
                                if (LRishengji != 0)
                                    dJGBBJJCL = NumberUtils.RoundX(JGBBJJCEtemp * 100 / LRishengji, 2);
                            }
                            else if (sJCLLX.Trim().Equals("3"))
                            {
                                if (dBJJE != 0)
                                    dJGBBJJCL = NumberUtils.RoundX(LRishengji * 100 / dBJJE, 2);
                            }
                            else if (sJCLLX.Trim().Equals("4"))
                            {
                                if (LRishengji != 0)
                                    dJGBBJJCL = NumberUtils.RoundX(JGBBJJCEtemp * 100 / LRishengji, 2);
                            }

                            //费率联动修改
                            sbSQL.Clear();
                            sbSQL.Add("   update XLXSBJDMX set XLXSBJDMX_BJJE=:XLXSBJDMX_BJJE, XLXSBJDMX_TZQBJJE =:XLXSBJDMX_TZQBJJE, ");
                            sbSQL.Add("               XLXSBJDMX_CPBJ=:XLXSBJDMX_CPBJ, XLXSBJDMX_TZCPBJ =:XLXSBJDMX_TZCPBJ, ");
                            sbSQL.Add("               XLXSBJDMX_JGBBJJCL=:XLXSBJDMX_JGBBJJCL, XLXSBJDMX_JGBBJJCE =:XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLCBJCL=:XLXSBJDMX_CLCBJCL ");
                            sbSQL.Add("   where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_XH=:XLXSBJDMX_XH ");

                            sbSQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                            sbSQL.ParamByName("XLXSBJDMX_XH").Value = sBJDXH;
                            sbSQL.ParamByName("XLXSBJDMX_BJJE").Value = dBJJE.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = dTZQBJJE.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_CPBJ").Value = dCPBJ.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_TZCPBJ").Value = dTZCPBJ.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = dJGBBJJCL.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = dJGBBJJCE.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = dCLCBJCL.ToString();
                            db.ExecSQL(sbSQL);
                        }
                    }
                    else if (sFLAG == "LRL")
                    {
                        // LRL edit: the entered value becomes JGBBJJCL, and BJJE is solved from
                        // the product JGBBJ*BJSL by JCLLX. Each mode inverts the matching rate
                        // formula of the CPBJ branch.
                        dLRL = CMISproConvert.StrToFloat(sVALUE, 0);
                        dTZBJJE = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0);
                        dBJSL = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_BJSL"].ToString().Trim(), 0);
                        dTZQCPBJ = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_TZQCPBJ"].ToString().Trim(), 0);
                        dJGBBJ = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_JGBBJ"].ToString().Trim(), 0);
                        dCLCB = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_CLCB"].ToString().Trim(), 0);
                        dBJDHQCLCB = CMISproConvert.StrToFloat(myDataset.Tables[0].Rows[0]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0);

                        if (dBJSL != 0)
                        {
                            dBJJE = 0;
                            dJGBBJJCE = 0;
                            // With rate 20, BJSL 100 and JGBBJ 12 (product 1200): mode 1 gives
                            // BJJE 1200/0.8 = 1500 and JGBBJJCE 20*1500/100 = 300. Mode 2 gives
                            // 1200*0.8 = 960 and 240, mode 3 gives 1200/0.2 = 6000 and 0, and mode
                            // 4 gives 1200*1.2 = 1440 and 240. Rate 100 in modes 1 and 2, or rate
                            // 0 in mode 3, leaves BJJE 0.
                            if (sJCLLX.Trim().Equals("1"))
                            {
                                if (dLRL != 100)
                                    dBJJE = NumberUtils.RoundX(dBJSL * dJGBBJ / (1 - dLRL / 100), 2);
                                dJGBBJJCE = NumberUtils.RoundX(dLRL * dBJJE / 100, 2);
                            }
                            else if (sJCLLX.Trim().Equals("2"))
                            {
                                if (dLRL != 100)
                                    dBJJE = NumberUtils.RoundX(dBJSL * dJGBBJ * (1 - dLRL / 100), 2);
                                dJGBBJJCE = NumberUtils.RoundX(dLRL * dBJSL * dJGBBJ / 100, 2);
                            }
                            else if (sJCLLX.Trim().Equals("3"))
                            {
                                if (dLRL != 0)
                                    dBJJE = NumberUtils.RoundX(dBJSL * dJGBBJ / (dLRL / 100), 2);
                                dJGBBJJCE = 0;
                            }
                            else if (sJCLLX.Trim().Equals("4"))
                            {
                                dBJJE = NumberUtils.RoundX(dBJSL * dJGBBJ * (1 + dLRL / 100), 2);
                                dJGBBJJCE = NumberUtils.RoundX(dLRL * dBJSL * dJGBBJ / 100, 2);
                            }

                            // The price fields follow from BJJE as in the CLCBLRL branch. Mode 1
                            // above with TZBJJE 50 gives TZQBJJE 1450 and CPBJ 14.5.
                            dTZQBJJE = dBJJE - dTZBJJE;
                            dCPBJ = dTZQBJJE / dBJSL;

                            dTZCPBJ = 0;
                            if (dTZQCPBJ != 0)
                                dTZCPBJ = 100 * (dCPBJ - dTZQCPBJ) / dTZQCPBJ;

                            //材料成本价差率
                            dCLCBJCL = 0;
                            // CLCBJCL is recomputed from the new BJJE with the same LJJCLLX rules
                            // as the CPBJ branch.
                            if (sLJJCLLX.Trim().Equals("1"))
                            {
                                double dLJJJE;
                                dLJJJE = dBJJE - dCLCB * dBJSL;
                                if (dBJJE != 0)
                                    dCLCBJCL = NumberUtils.RoundX(dLJJJE * 100 / dBJJE, 2);
                            }
                            else if (sLJJCLLX.Trim().Equals("2"))
                            {
                                double dLJJJE;
                                dLJJJE = dBJJE - dBJDHQCLCB * dBJSL;
                                if (dBJJE != 0)
                                    dCLCBJCL = NumberUtils.RoundX(dLJJJE * 100 / dBJJE, 2);
                            }
                            else if (sLJJCLLX.Trim().Equals("3"))
                            {
                                double dLJJJE;
                                dLJJJE = dBJJE - dBJDHQCLCB * dBJSL;
                                if (dBJDHQCLCB * dBJSL != 0)
                                    dCLCBJCL = NumberUtils.RoundX(dLJJJE * 100 / (dBJDHQCLCB * dBJSL), 2);
                            }
                            else if (sLJJCLLX.Trim().Equals("4"))
                            {
                                double dLJJJE;
                                dLJJJE = dBJDHQCLCB * dBJSL;
                                if (dBJJE != 0)
                                    dCLCBJCL = NumberUtils.RoundX(dLJJJE * 100 / dBJJE, 2);
                            }

                            //费率联动修改
                            sbSQL.Clear();
                            sbSQL.Add("   update XLXSBJDMX set XLXSBJDMX_BJJE=:XLXSBJDMX_BJJE, XLXSBJDMX_TZQBJJE =:XLXSBJDMX_TZQBJJE, ");
                            sbSQL.Add("               XLXSBJDMX_CPBJ=:XLXSBJDMX_CPBJ, XLXSBJDMX_TZCPBJ =:XLXSBJDMX_TZCPBJ, ");
                            sbSQL.Add("               XLXSBJDMX_JGBBJJCE=:XLXSBJDMX_JGBBJJCE, XLXSBJDMX_CLCBJCL =:XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJJCL=:XLXSBJDMX_JGBBJJCL ");
                            sbSQL.Add("   where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_XH=:XLXSBJDMX_XH ");

                            sbSQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                            sbSQL.ParamByName("XLXSBJDMX_XH").Value = sBJDXH;
                            sbSQL.ParamByName("XLXSBJDMX_BJJE").Value = dBJJE.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = dTZQBJJE.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_CPBJ").Value = dCPBJ.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_TZCPBJ").Value = dTZCPBJ.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = dJGBBJJCE.ToString();
                            sbSQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = dCLCBJCL.ToString();
                            // JGBBJJCL is stored exactly as entered, not recomputed from the
                            // rounded BJJE.
                            sbSQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = dLRL.ToString();
                            db.ExecSQL(sbSQL);
                        }
                    }

                    // After an edit, queues the page script functions GetScrollTop and
                    // btnRefreshclick to run after 100 ms. This is the same call the other write
                    // handlers queue.
                    AjaxRunScript(this, "setValue", "window.setTimeout('GetScrollTop();btnRefreshclick();', 100);");
                }
            }
            else if (sFLAG == "GLTZBJ" || sFLAG == "GLTZCLCBLRL" || sFLAG == "GLTZLRL")
            {
                // GLTZ flags come from red links on rows that already carry a mark. Instead of
                // writing, this branch passes the flag, the line keys, both mode values and iXSWS
                // to the dialog. RefreshCtrlID carries the client id of btnRefresh, whose server
                // handler rebinds this grid.
                TPageParams pPageParams = new TPageParams();
                pPageParams.UrlPath = "XLBJD_BDBJInfo.aspx";
                pPageParams.AddString("FLAG", sFLAG);
                pPageParams.AddString("BJDID", txtBJDID.Value);
                pPageParams.AddString("BJDXH", quoteSeqField.Value);
                pPageParams.AddString("JCLLX", sJCLLX);
                pPageParams.AddString("LJJCLLX", sLJJCLLX);
                pPageParams.AddString("iXSWS", iXSWS.ToString().Trim());
                pPageParams.AddString("RefreshCtrlID", this.btnRefresh.ClientID.Trim()); //刷新控件 
                this.OpenDialog(pPageParams);
            }
        }

        /// <summary>
        /// Restores every line of the quote named by page parameter BJDID in one transaction. First
        /// every XLXSBJDBDMX row of the quote is reset to code '0' with a blank source. Then each
        /// XLXSBJDMX line takes CPBJ back from XLXSBJDBDMX_CPBJ of its own row, and the dependent
        /// fields are recomputed in SQL. Any exception rolls back both statements and shows the
        /// exception text.
        /// </summary>
        protected void btnPLHF_Click(object sender, EventArgs e)
        {
            N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder sbSQL = new N_MISPRO.Data.SqlBuilder(db);
            string sJCLLX = PageParam.GetRTrimString("JCLLX");
            string sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");
            string sBJLJJCLLX = PageParam.GetRTrimString("BJLJJCLLX");
            string sBJDID = PageParam.GetRTrimString("BJDID");

            try
            {

                db.BeginTrans();
                #region 恢复报价
                sbSQL.Clear();
                sbSQL.Add(" update XLXSBJDBDMX set ");
                sbSQL.Add(" XLXSBJDBDMX_BDBZ='0', ");
                sbSQL.Add(" XLXSBJDBDMX_BDBJDID=' ', ");
                sbSQL.Add(" XLXSBJDBDMX_BDXH=0 ");
                sbSQL.Add(" where XLXSBJDBDMX_BJDID=:XLXSBJDBDMX_BJDID ");
                sbSQL.ParamByName("XLXSBJDBDMX_BJDID").Value = sBJDID;
                db.ExecSQL(sbSQL);


                //公用的一段语句
                sbSQL.Clear();
                // SQL expression for the restored BJJE: CPBJ*BJSL+TZBJJE rounded to 2 places. It
                // is spliced into several assignments so each one sees the same value; CPBJ 11,
                // BJSL 100 and TZBJJE 50 give 1150.
                string sCommon = "RoundFix(a.CPBJ*XLXSBJDMX_BJSL+XLXSBJDMX_TZBJJE,2)";

                //更新路径2
                sbSQL.Clear();
                sbSQL.Add(" update XLXSBJDMX set ");

                sbSQL.Add(" XLXSBJDMX_CPBJ=a.CPBJ, ");
                // TZCPBJ falls back to 0 when TZQCPBJ is 0, as the C# paths do, and it is not
                // rounded.
                sbSQL.Add(" XLXSBJDMX_TZCPBJ=case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*(a.CPBJ-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,");
                sbSQL.Add(" XLXSBJDMX_TZQBJJE=RoundFix(a.CPBJ*XLXSBJDMX_BJSL,2),");
                sbSQL.Add(" XLXSBJDMX_BJJE=" + sCommon + ",");
                // JGBBJJCL and JGBBJJCE by JCLLX mirror the C# formulas in btnTZJG_Click, with
                // every zero divisor giving 0.0. JGBBJJCE is rounded here to iXSWS places, not 2,
                // and any mode other than 1..4 writes 0 to both. Each branch ends with a comma
                // because CLCBJCL follows.
                if (sJCLLX.Equals("1"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCommon + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + "), ");
                }
                else if (sJCLLX.Equals("2"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sCommon + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sCommon + "," + iXSWS + "), ");
                }
                else if (sJCLLX.Equals("3"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                }
                else if (sJCLLX.Equals("4"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCommon + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCommon + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + "), ");
                }
                else
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                }
                // CLCBJCL by LJJCLLX uses the same four formulas as the C# path. This assignment
                // has no trailing comma, so the JGBBJLJJCL part below begins with one.
                if (sLJJCLLX.Equals("1"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end");
                else if (sLJJCLLX.Equals("2"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end");
                else if (sLJJCLLX.Equals("3"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                else if (sLJJCLLX.Equals("4"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end");
                else
                    sbSQL.Add("XLXSBJDMX_CLCBJCL=0");

                // JGBBJLJJCL is written on this page only by the two restore handlers and
                // btnCPBJ_Click. With BJLJJCLLX '1' it is (JGBBJ-BJDHQCLCB)/JGBBJ*100 scaled by
                // BJSL, so JGBBJ 12 and BJDHQCLCB 8 give 33.33. A zero product gives 0, and any
                // other mode writes 0.
                if (sBJLJJCLLX.Equals("1"))
                    sbSQL.Add(",XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end");
                else
                    sbSQL.Add(",XLXSBJDMX_JGBBJLJJCL=0");

                // The derived table a supplies the stored CPBJ for each line number from
                // XLXSBJDBDMX. The where clause pairs each XLXSBJDMX line of the quote with the
                // row of the same number, so lines without an XLXSBJDBDMX row are left unchanged.
                sbSQL.Add(" from ");
                sbSQL.Add(" ( ");
                sbSQL.Add(" select XLXSBJDBDMX_XH as XH,XLXSBJDBDMX_BJDID as BDBJDID,XLXSBJDBDMX_CPBJ as CPBJ ");
                sbSQL.Add(" from XLXSBJDBDMX where XLXSBJDBDMX_BJDID=:pBJDID ");
                sbSQL.Add(" ) a ");
                sbSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID  and XLXSBJDMX_BJDID = a.BDBJDID ");
                sbSQL.Add(" and XLXSBJDMX_XH=a.XH ");

                sbSQL.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(sbSQL);
                #endregion
                ShowMessage("恢复完成！");

                // Both statements commit together, and an exception before this point also rolls
                // back the reset.
                db.CommitTrans();

                AjaxRunScript(this, "setValue", "window.setTimeout('GetScrollTop();btnRefreshclick();', 100);");
            }
            catch (Exception ex)
            {
                ShowMessage("恢复出现异常，详细信息：" + ex);
                db.RollbackTrans();
            }
        }
        /// <summary>
        /// Restores one line, named by txtBJDID and quoteSeqField, with the same two statements as
        /// btnPLHF_Click narrowed by line number. Returns early when CanEdit is "N". The mode
        /// values are re-read from page parameters into locals.
        /// </summary>
        protected void btnRecovery_Click(object sender, EventArgs e)
        {
            if (PageParam.GetRTrimString("CanEdit").Equals("N"))
                return;

            string sBJDID = txtBJDID.Value.Trim();
            string sBJDXH = quoteSeqField.Value.Trim();
            string sJCLLX = PageParam.GetRTrimString("JCLLX");
            string sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");
            string sBJLJJCLLX = PageParam.GetRTrimString("BJLJJCLLX");

            N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder sbSQL = new N_MISPRO.Data.SqlBuilder(db);

            try
            {
                db.BeginTrans();

                #region 恢复报价
                sbSQL.Clear();
                sbSQL.Add(" update XLXSBJDBDMX set ");
                sbSQL.Add(" XLXSBJDBDMX_BDBZ='0', ");
                sbSQL.Add(" XLXSBJDBDMX_BDBJDID=' ', ");
                sbSQL.Add(" XLXSBJDBDMX_BDXH=0 ");
                sbSQL.Add(" where XLXSBJDBDMX_BJDID=:XLXSBJDBDMX_BJDID ");
                // The reset touches only this line's XLXSBJDBDMX row, and :pXH below narrows the
                // price source to the same line.
                sbSQL.Add(" and XLXSBJDBDMX_XH=:XLXSBJDBDMX_XH ");
                sbSQL.ParamByName("XLXSBJDBDMX_BJDID").Value = sBJDID;
                sbSQL.ParamByName("XLXSBJDBDMX_XH").Value = sBJDXH;
                db.ExecSQL(sbSQL);


                //公用的一段语句
                sbSQL.Clear();
                string sCommon = "RoundFix(a.CPBJ*XLXSBJDMX_BJSL+XLXSBJDMX_TZBJJE,2)";

                //更新路径2
                sbSQL.Clear();
                sbSQL.Add(" update XLXSBJDMX set ");

                sbSQL.Add(" XLXSBJDMX_CPBJ=a.CPBJ, ");
                sbSQL.Add(" XLXSBJDMX_TZCPBJ=case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*(a.CPBJ-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,");
                sbSQL.Add(" XLXSBJDMX_TZQBJJE=RoundFix(a.CPBJ*XLXSBJDMX_BJSL,2),");
                sbSQL.Add(" XLXSBJDMX_BJJE=" + sCommon + ",");
                if (sJCLLX.Equals("1"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCommon + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + "), ");
                }
                else if (sJCLLX.Equals("2"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sCommon + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sCommon + "," + iXSWS + "), ");
                }
                else if (sJCLLX.Equals("3"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                }
                else if (sJCLLX.Equals("4"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCommon + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCommon + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + "), ");
                }
                else
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                }
                if (sLJJCLLX.Equals("1"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end");
                else if (sLJJCLLX.Equals("2"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end");
                else if (sLJJCLLX.Equals("3"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                else if (sLJJCLLX.Equals("4"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end");
                else
                    sbSQL.Add("XLXSBJDMX_CLCBJCL=0");

                if (sBJLJJCLLX.Equals("1"))
                    sbSQL.Add(",XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end");
                else
                    sbSQL.Add(",XLXSBJDMX_JGBBJLJJCL=0");

                sbSQL.Add(" from ");
                sbSQL.Add(" ( ");
                sbSQL.Add(" select XLXSBJDBDMX_XH as XH,XLXSBJDBDMX_BJDID as BDBJDID,XLXSBJDBDMX_CPBJ as CPBJ ");
                sbSQL.Add(" from XLXSBJDBDMX where XLXSBJDBDMX_BJDID=:pBJDID ");
                sbSQL.Add(" and XLXSBJDBDMX_XH=:pXH ");
                sbSQL.Add(" ) a ");
                sbSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID  and XLXSBJDMX_BJDID = a.BDBJDID ");
                sbSQL.Add(" and XLXSBJDMX_XH=a.XH ");

                sbSQL.ParamByName("pBJDID").Value = sBJDID;
                sbSQL.ParamByName("pXH").Value = sBJDXH;
                db.ExecSQL(sbSQL);
                #endregion

                db.CommitTrans();

                AjaxRunScript(this, "setValue", "window.setTimeout('GetScrollTop();btnRefreshclick();', 100);");
            }
            catch (Exception ex)
            {
                ShowMessage("恢复出现异常，详细信息：" + ex);
                db.RollbackTrans();
            }
        }

        /// <summary>
        /// Rebinds the current page while keeping the selected row. moduleGV_PageIndexChanging
        /// resets SelectedIndex to -1, so the index is saved first and restored afterwards; then
        /// SetScrollTop is queued to run after 100 ms.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            //部分刷新
            int iRowCount = this.grdGrid.SelectedIndex;
            this.moduleGV_PageIndexChanging(null, null);
            this.grdGrid.SelectedIndex = iRowCount;
            AjaxRunScript(this, "setValue", "window.setTimeout('SetScrollTop();', 100);");
        }

        /// <summary>
        /// 获取取SQL
        /// </summary>
        /// <returns></returns>
        private string GetSQL()
        {
            // Builds the grid query as two parts joined by union all. The first part gives each
            // line of the current quote (px 1, BJDZFLX '1'), with the BDBZ text from its
            // XLXSBJDBDMX row and the source line's XSSX through the b join. The second part gives
            // lines of the listed quotes that match a current line (px 0, BJDZFLX '0'), with the
            // comparison line in BDBJDID and BDBJDXH.
            StringBuilder sbSQL = new StringBuilder();

            // Comparison id list: BJDHS from InitQuery plus ZBBJDID, joined by a comma, so "Q1,Q2"
            // and "Q3" give "Q1,Q2,Q3". CMISproDataBase.GetWhereEqual turns the list into the
            // condition on XLXSBJD_BJDID.
            string BJDHZ = this.CurQueryEntity.FieldByName("BJDHS").Value.Trim() + "," + this.CurQueryEntity.FieldByName("ZBBJDID").Value.Trim();
            #region 组装sql
            sbSQL.AppendLine("	select a.XLXSBJDMX_BJDID as BJDID,a.XLXSBJDMX_XH as BJDXH, RTRIM(a.XLXSBJDMX_BJDID) ||'|'|| rtrim(convert(char,a.XLXSBJDMX_XSSX)) as BJDHZXX, a.XLXSBJDMX_XSSX AS XSSX, ");
            sbSQL.AppendLine("	       convert(char(20),null) as BDBJDID,convert(float,null) as BDBJDXH, :pBJRQ as BDBJDBJRQ,  1 as px, '1' as BJDZFLX,");
            sbSQL.AppendLine("	       ' ' AS BJCPXX, a.XLXSBJDMX_XLXHID as XLXHID,a.XLXSBJDMX_XLGGID as XLGGID,rtrim(a.XLXSBJDMX_XLBZID)|| '|' ||rtrim(XLBZ_XLBZLXMC) as XLBZID,a.XLXSBJDMX_DYDJID as DYDJID,rtrim(a.XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC) as XLYSID, ");
            sbSQL.AppendLine("           a.XLXSBJDMX_JLDW as JLDW,a.XLXSBJDMX_BJSL as BJSL,  ");
            // BDBZ text by code. '0' gives "原值". '1', '2' and '3' give a text starting with "改",
            // followed, when a source is set, by the source id and its XSSX in brackets. Any other
            // code gives "异常信息". moduleGV_RowDataBound chooses link colours from these texts.
            sbSQL.AppendLine("           case when XLXSBJDBDMX_BDBZ = '0' then '原值'  ");
            sbSQL.AppendLine("           when XLXSBJDBDMX_BDBZ = '1' and isnull(XLXSBJDBDMX_BDBJDID,' ') <>' ' then '改报价(' || RTRIM(XLXSBJDBDMX_BDBJDID)||'|'||rtrim(convert(char,b.XLXSBJDMX_XSSX))||')'   ");
            sbSQL.AppendLine("           when XLXSBJDBDMX_BDBZ = '1' and isnull(XLXSBJDBDMX_BDBJDID,' ') = ' ' then '改报价'  ");
            sbSQL.AppendLine("           when XLXSBJDBDMX_BDBZ = '2' and isnull(XLXSBJDBDMX_BDBJDID,' ') <>' ' then '改材料料价价差率(' || RTRIM(XLXSBJDBDMX_BDBJDID)||'|'||rtrim(convert(char,b.XLXSBJDMX_XSSX))||')'   ");
            sbSQL.AppendLine("           when XLXSBJDBDMX_BDBZ = '2' and isnull(XLXSBJDBDMX_BDBJDID,' ') = ' ' then '改材料料价价差率'   ");
            sbSQL.AppendLine("           when XLXSBJDBDMX_BDBZ = '3' and isnull(XLXSBJDBDMX_BDBJDID,' ') <>' ' then '改表价价差率(' || RTRIM(XLXSBJDBDMX_BDBJDID)||'|'||rtrim(convert(char,b.XLXSBJDMX_XSSX))||')'  ");
            sbSQL.AppendLine("           when XLXSBJDBDMX_BDBZ = '3' and isnull(XLXSBJDBDMX_BDBJDID,' ') = ' ' then '改表价价差率'  ");
            sbSQL.AppendLine("           else '异常信息' end as BDBZ,  ");
            // CPBJ is rounded in SQL to iXSWS places and the two rates to 2. These rounded values
            // become the data keys that the links carry.
            sbSQL.AppendLine("		   RoundFix(a.XLXSBJDMX_CPBJ," + iXSWS + ") as CPBJ, ");
            sbSQL.AppendLine("		   RoundFix(a.XLXSBJDMX_CLCBJCL,2) as CLCBLRL, ");
            sbSQL.AppendLine("		   RoundFix(a.XLXSBJDMX_JGBBJJCL,2) as LRL, ");
            sbSQL.AppendLine("		   a.XLXSBJDMX_JGBBJ as CPJJ, a.XLXSBJDMX_BJDHQCLCB as BJDHQCLCB, a.XLXSBJDMX_TZCPBJ as TZJG, a.XLXSBJDMX_BJJE as BJJE, ");
            sbSQL.AppendLine("		   ' ' as BJDYZ, XLXSBJDYZZ0_YZZ01 as YZZ01,XLXSBJDYZZ0_YZZ02 as YZZ02,XLXSBJDYZZ0_YZZ03 as YZZ03,XLXSBJDYZZ0_YZZ04 as YZZ04,XLXSBJDYZZ0_YZZ05 as YZZ05, ");
            sbSQL.AppendLine("		   XLXSBJDYZZ0_YZZ06 as YZZ06,XLXSBJDYZZ0_YZZ07 as YZZ07,XLXSBJDYZZ0_YZZ08 as YZZ08,XLXSBJDYZZ0_YZZ09 as YZZ09,XLXSBJDYZZ0_YZZ10 as YZZ10, ");
            sbSQL.AppendLine("		   XLXSBJDYZZ0_YZZ11 as YZZ11,XLXSBJDYZZ0_YZZ12 as YZZ12,XLXSBJDYZZ0_YZZ13 as YZZ13,XLXSBJDYZZ0_YZZ14 as YZZ14,XLXSBJDYZZ0_YZZ15 as YZZ15, ");
            sbSQL.AppendLine("		   XLXSBJDYZZ0_YZZ16 as YZZ16,XLXSBJDYZZ0_YZZ17 as YZZ17,XLXSBJDYZZ0_YZZ18 as YZZ18,XLXSBJDYZZ0_YZZ19 as YZZ19,XLXSBJDYZZ0_YZZ20 as YZZ20 ");
            sbSQL.AppendLine("	from XLXSBJDMX a ");
            sbSQL.AppendLine("	left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
            sbSQL.AppendLine("	left join XLXSBJDBDMX on XLXSBJDBDMX_BJDID = XLXSBJDMX_BJDID and XLXSBJDBDMX_XH = XLXSBJDMX_XH ");
            sbSQL.AppendLine("	left join XLXSBJDMX b on b.XLXSBJDMX_BJDID = XLXSBJDBDMX_BDBJDID and b.XLXSBJDMX_XH = XLXSBJDBDMX_BDXH ");
            sbSQL.AppendLine("    left join XLBZ on XLBZ_XLBZID = a.XLXSBJDMX_XLBZID  ");
            sbSQL.AppendLine("    left join XLYSB on XLYSB_XLYSID = a.XLXSBJDMX_XLYSID  ");
            sbSQL.AppendLine("	where a.XLXSBJDMX_BJDID=:pBJDID  ");
            sbSQL.AppendLine("	union all ");
            sbSQL.AppendLine("	 ");
            // BJDID and BJDXH here are taken from the current line (b), not from the comparison
            // line, so the order by puts each comparison line directly under the current line it
            // matches. BJDHZXX adds the comparison quote's date as year-month-day, with month and
            // day padded to two digits.
            sbSQL.AppendLine("	select distinct b.XLXSBJDMX_BJDID as BJDID,b.XLXSBJDMX_XH as BJDXH, RTRIM(a.XLXSBJDMX_BJDID) ||'|'|| rtrim(convert(char,a.XLXSBJDMX_XSSX)) ||'|'|| convert(char(4),DATEPART(year,XLXSBJD_BJRQ))||'-'||lpad(rtrim(convert(char(2),DATEPART(month,XLXSBJD_BJRQ))),2,'0')||'-'|| lpad(rtrim(convert(char(2),DATEPART(day,XLXSBJD_BJRQ))),2,'0')  as BJDHZXX,a.XLXSBJDMX_XSSX AS XSSX, ");
            sbSQL.AppendLine("	       a.XLXSBJDMX_BJDID as BDBJDID,a.XLXSBJDMX_XH as BDBJDXH,XLXSBJD_BJRQ as BDBJDBJRQ, 0 as px, '0' as BJDZFLX,");
            sbSQL.AppendLine("	       ' ' AS BJCPXX, a.XLXSBJDMX_XLXHID as XLXHID,a.XLXSBJDMX_XLGGID as XLGGID,rtrim(a.XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZID,a.XLXSBJDMX_DYDJID as DYDJID,rtrim(a.XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC) as XLYSID, ");
            // "√" marks the comparison line that the current quote's XLXSBJDBDMX row names as its
            // source. The left join below matches on BDBJDID, BDXH and :pBJDID.
            sbSQL.AppendLine("		   a.XLXSBJDMX_JLDW as JLDW,a.XLXSBJDMX_BJSL as BJSL, case when isnull(XLXSBJDBDMX_BDBJDID,' ') <>' ' then '√' else ' ' end as BDBZ, ");
            sbSQL.AppendLine("		   RoundFix(a.XLXSBJDMX_CPBJ, " + iXSWS + ") as CPBJ, ");
            sbSQL.AppendLine("		   RoundFix(a.XLXSBJDMX_CLCBJCL,2) as CLCBLRL, ");
            sbSQL.AppendLine("		   RoundFix(a.XLXSBJDMX_JGBBJJCL,2) as LRL, ");
            sbSQL.AppendLine("           a.XLXSBJDMX_JGBBJ as CPJJ, a.XLXSBJDMX_BJDHQCLCB as BJDHQCLCB, a.XLXSBJDMX_TZCPBJ as TZJG, a.XLXSBJDMX_BJJE as BJJE, ");
            sbSQL.AppendLine("		   ' ' as BJDYZ, XLXSBJDYZZ0_YZZ01 as YZZ01,XLXSBJDYZZ0_YZZ02 as YZZ02,XLXSBJDYZZ0_YZZ03 as YZZ03,XLXSBJDYZZ0_YZZ04 as YZZ04,XLXSBJDYZZ0_YZZ05 as YZZ05, ");
            sbSQL.AppendLine("		   XLXSBJDYZZ0_YZZ06 as YZZ06,XLXSBJDYZZ0_YZZ07 as YZZ07,XLXSBJDYZZ0_YZZ08 as YZZ08,XLXSBJDYZZ0_YZZ09 as YZZ09,XLXSBJDYZZ0_YZZ10 as YZZ10, ");
            sbSQL.AppendLine("		   XLXSBJDYZZ0_YZZ11 as YZZ11,XLXSBJDYZZ0_YZZ12 as YZZ12,XLXSBJDYZZ0_YZZ13 as YZZ13,XLXSBJDYZZ0_YZZ14 as YZZ14,XLXSBJDYZZ0_YZZ15 as YZZ15, ");
            sbSQL.AppendLine("		   XLXSBJDYZZ0_YZZ16 as YZZ16,XLXSBJDYZZ0_YZZ17 as YZZ17,XLXSBJDYZZ0_YZZ18 as YZZ18,XLXSBJDYZZ0_YZZ19 as YZZ19,XLXSBJDYZZ0_YZZ20 as YZZ20 ");
            sbSQL.AppendLine("	from XLXSBJD,XLXSBJDMX b,XLXSBJDMX a ");
            sbSQL.AppendLine("	left join XLXSBJDBDMX on XLXSBJDBDMX_BDBJDID=a.XLXSBJDMX_BJDID and XLXSBJDBDMX_BDXH=a.XLXSBJDMX_XH and XLXSBJDBDMX_BJDID = :pBJDID  ");
            sbSQL.AppendLine("	left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=a.XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=a.XLXSBJDMX_XH ");
            sbSQL.AppendLine("    left join XLBZ on XLBZ_XLBZID = a.XLXSBJDMX_XLBZID  ");
            sbSQL.AppendLine("    left join XLYSB on XLYSB_XLYSID = a.XLXSBJDMX_XLYSID  ");
            sbSQL.AppendLine("	where 1=1   ");
            sbSQL.AppendLine("   and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJDID", BJDHZ));
            sbSQL.AppendLine("	  and a.XLXSBJDMX_BJDID=XLXSBJD_BJDID ");
            sbSQL.AppendLine("	  and b.XLXSBJDMX_BJDID=:pBJDID  ");
            // Matching here uses four keys. The merge statements in the copy handlers also require
            // equal DYDJID, so a line listed here may still not be picked by a copy.
            sbSQL.AppendLine("	  and a.XLXSBJDMX_XLXHID=b.XLXSBJDMX_XLXHID ");
            sbSQL.AppendLine("	  and a.XLXSBJDMX_XLGGID=b.XLXSBJDMX_XLGGID ");
            sbSQL.AppendLine("	  and a.XLXSBJDMX_XLBZID=b.XLXSBJDMX_XLBZID ");
            sbSQL.AppendLine("	  and a.XLXSBJDMX_XLYSID=b.XLXSBJDMX_XLYSID ");
            // Within one current line, px desc puts the line itself first, followed by comparison
            // lines ordered by quote date, source id and XSSX, newest first.
            sbSQL.AppendLine("	order by BJDID,BJDXH ,PX desc,BDBJDBJRQ desc,BDBJDID desc,XSSX desc ");
            #endregion

            //参数赋值
            entity.Param.Add("pBJDID", PageParam.GetRTrimString("BJDID"));
            // The values go to the entity's Param list, not into the SQL text. pBJRQ fills
            // BDBJDBJRQ for the current quote's own rows.
            entity.Param.Add("pBJRQ", PageParam.GetRTrimString("BJRQ"));
            return sbSQL.ToString();
        }

        /// <summary>
        /// 简单查询重置
        /// </summary>
        private void InitQuery()
        {
            //更改默认取值
            this.CurQueryEntity.FieldByName("XM").Value = PageParam.GetRTrimString("XM");
            // Sets the default filter on first load: XM and KH from page parameters and BJRQS 180
            // days before BJRQ. It then fills BJDHS with the comparison quotes found below;
            // GetSQL, btnDBFX_Click and the copy handlers depend on BJDHS.
            this.CurQueryEntity.FieldByName("KH").Value = PageParam.GetRTrimString("KH");
            this.CurQueryEntity.FieldByName("BJRQS").Value = CMISproConvert.StrToDateTime(PageParam.GetRTrimString("BJRQ")).AddDays(-180).ToString().Trim();

            //后台加载默认取值
            string sBJDHS = "";
            N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder sbSQL = new N_MISPRO.Data.SqlBuilder(db);

            sbSQL.Clear();
            #region 更新逻辑
            // First part: quotes already recorded as a source by any XLXSBJDBDMX row of the
            // current quote, meaning a code other than '0' and a non-blank source id. distinct
            // keeps each such quote once.
            sbSQL.Add(" select distinct XLXSBJDBDMX_BDBJDID as BJDID,XLXSBJD_BJRQ as BJRQ ");
            sbSQL.Add(" from XLXSBJDBDMX,XLXSBJD  ");
            sbSQL.Add(" where XLXSBJDBDMX_BJDID=:pBJDID  ");
            sbSQL.Add("   and XLXSBJDBDMX_BDBZ<>'0'  ");
            sbSQL.Add("   and isnull(XLXSBJDBDMX_BDBJDID,' ') <> ' '  ");
            sbSQL.Add("   and XLXSBJD_BJDID=XLXSBJDBDMX_BDBJDID  ");
            sbSQL.Add(" union all ");
            // Second part, at most 10 rows: other quotes with the same KH and XMMC as the page
            // parameters, dated on or after BJRQS. They must share at least one line with the
            // current quote on all five keys and must not already be in the first part.
            sbSQL.Add(" select top 10 a.XLXSBJD_BJDID as BJDID,a.XLXSBJD_BJRQ as BJRQ ");
            sbSQL.Add(" from XLXSBJD a,XLXSBJD b  ");
            sbSQL.Add(" where b.XLXSBJD_BJDID=:pBJDID  ");
            sbSQL.Add("   and a.XLXSBJD_KH=:pKH  ");
            sbSQL.Add("   and a.XLXSBJD_XMMC=:pXM  ");
            sbSQL.Add("   and a.XLXSBJD_BJDID<>:pBJDID ");
            sbSQL.Add("   and a.XLXSBJD_BJRQ>=:pBJRQS  ");
            sbSQL.Add("   and exists  ");
            sbSQL.Add(" ( ");
            sbSQL.Add(" select 1 ");
            sbSQL.Add(" from XLXSBJDMX c,XLXSBJDMX d ");
            sbSQL.Add(" where c.XLXSBJDMX_BJDID=a.XLXSBJD_BJDID ");
            sbSQL.Add("   and c.XLXSBJDMX_XLXHID=d.XLXSBJDMX_XLXHID ");
            sbSQL.Add("   and c.XLXSBJDMX_XLGGID=d.XLXSBJDMX_XLGGID ");
            sbSQL.Add("   and c.XLXSBJDMX_XLBZID=d.XLXSBJDMX_XLBZID ");
            sbSQL.Add("   and c.XLXSBJDMX_DYDJID=d.XLXSBJDMX_DYDJID ");
            sbSQL.Add("   and c.XLXSBJDMX_XLYSID=d.XLXSBJDMX_XLYSID ");
            sbSQL.Add("   and d.XLXSBJDMX_BJDID=:pBJDID  ");
            sbSQL.Add(" ) ");
            sbSQL.Add("   and not exists  ");
            sbSQL.Add(" ( ");
            sbSQL.Add(" select 1 ");
            sbSQL.Add(" from XLXSBJDBDMX ");
            sbSQL.Add(" where XLXSBJDBDMX_BJDID=:pBJDID ");
            sbSQL.Add("   and XLXSBJDBDMX_BDBZ<>'0' ");
            sbSQL.Add("   and isnull(XLXSBJDBDMX_BDBJDID,' ' ) <> ' ' ");
            sbSQL.Add("   and XLXSBJDBDMX_BDBJDID=a.XLXSBJD_BJDID ");
            sbSQL.Add(" ) ");
            // Newest quote date first, then id descending. BJDHS keeps this order.
            sbSQL.Add(" order by BJRQ desc, BJDID desc ");

            sbSQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
            // pBJRQS is bound as a DateTime, while the query entity's BJRQS above holds the same
            // date as text.
            sbSQL.ParamByName("pBJRQS").Value = CMISproConvert.StrToDateTime(PageParam.GetRTrimString("BJRQ")).AddDays(-180);
            sbSQL.ParamByName("pKH").Value = PageParam.GetRTrimString("KH");
            sbSQL.ParamByName("pXM").Value = PageParam.GetRTrimString("XM");
            #endregion
            #region 业务处理
            DataSet ds = db.OpenDataSet(sbSQL);
            string abc = sbSQL.Text;
            // Ids are joined with commas and the last comma is trimmed: rows Q1 and Q2 give
            // "Q1,Q2", and no rows give an empty BJDHS.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    sBJDHS = sBJDHS + ds.Tables[0].Rows[i]["BJDID"].ToString().Trim() + ",";
                }
                sBJDHS = sBJDHS.TrimEnd(','); ;
            }
            #endregion
            // BJDHS is written even when empty, which replaces any earlier value.
            this.CurQueryEntity.FieldByName("BJDHS").Value = sBJDHS;
        }

        /// <summary>
        /// GridView表头说明
        /// </summary>
        private void initGrid()
        {
            // Relabels the YZZ columns from columnSpecField, a comma list of entries shaped
            // key|label. The key with "BJ" removed names the column, so "BJ05|X(JD)" sets the
            // header of YZZ05 to "X(%)". (JD), (KD), (DD), (MD) and (SX) become (%), (JJ) becomes
            // (元), (MP) becomes a bare %, and (MX), (DX) and () are removed.
            string[] saBJDYZ;

            string sBJDYZ = this.columnSpecField.Value;
            saBJDYZ = sBJDYZ.Split(',');


            for (int i = 0; i < saBJDYZ.Length; i++)
            {
                // Entries that do not end in "()" also turn (XX) into (不参与调价), so "BJ07|Y(XX)"
                // gives "Y(不参与调价)". An entry ending in "()", such as "BJ03|Z()", only loses the
                // brackets and becomes "Z". Every entry must contain a '|', or the [1] index
                // throws.
                if (!saBJDYZ[i].Trim().EndsWith("()")) //非空
                    this.grdGrid.Columns[this.grdGrid.Columns.IndexOf(this.grdGrid.FindColumnByFieldName("YZZ" + saBJDYZ[i].Split('|')[0].Replace("BJ", "").Trim()))].HeaderText = saBJDYZ[i].Split('|')[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(DD)", "(%)").Replace("(MD)", "(%)").Replace("(XX)", "(不参与调价)").Replace("(MX)", "").Replace("(DX)", "").Replace("(SX)", "(%)").Replace("(MP)", "%");
                else
                    this.grdGrid.Columns[this.grdGrid.Columns.IndexOf(this.grdGrid.FindColumnByFieldName("YZZ" + saBJDYZ[i].Split('|')[0].Replace("BJ", "").Trim()))].HeaderText = saBJDYZ[i].Split('|')[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(DD)", "(%)").Replace("(MD)", "(%)").Replace("(MX)", "").Replace("(DX)", "").Replace("(SX)", "(%)").Replace("(MP)", "%");
            }
        }

        /// <summary>
        /// Menu item "0" runs the copy; other items do nothing.
        /// </summary>
        protected void btnCPBJ_MenuItemClick(object sender, string ItemIndex)
        {
            switch (ItemIndex)
            {
                case "0":
                    btnCPBJ_Click(null,null);
                    break;
            }
        }

        /// <summary>
        /// Copies CPBJ from the most recent matching comparison line into each line of the current
        /// quote, in one transaction. A merge first marks each matched XLXSBJDBDMX row with code
        /// '1' and the source line. An update then takes CPBJ from every source marked '1' and
        /// recomputes the dependent fields as the restore handlers do. It reads the mode and id
        /// fields filled in Page_Load, not locals.
        /// </summary>
        protected void btnCPBJ_Click(object sender, EventArgs e)
        {
            #region 后台自动取得默认值
            // Loads the current filter values so BJDHS and ZBBJDID below match the user's query.
            this.InitEntityByCondition();
            #endregion

            N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder sbSQL = new N_MISPRO.Data.SqlBuilder(db);

            string BJDHZ = this.CurQueryEntity.FieldByName("BJDHS").Value.Trim() + "," + this.CurQueryEntity.FieldByName("ZBBJDID").Value.Trim();

            #region 取最近报价日期
            try
            {
                db.BeginTrans();
                #region 更新逻辑
                sbSQL.Clear();
                sbSQL.Add(" merge into XLXSBJDBDMX tar ");
                sbSQL.Add(" using (");
                sbSQL.Add("       SELECT BJDID,BJDXH,bBJDID,bBJDXH,XLXHID,XLGGID,XLBZID,XLYSID FROM ( ");
                sbSQL.Add("               select ");
                sbSQL.Add("                       a.XLXSBJDMX_BJDID as BJDID, ");
                sbSQL.Add("                       a.XLXSBJDMX_XH as BJDXH, ");
                sbSQL.Add("                       b.XLXSBJDMX_BJDID as bBJDID, ");
                sbSQL.Add("                       b.XLXSBJDMX_XH as bBJDXH, ");
                sbSQL.Add("                       b.XLXSBJDMX_XLXHID as XLXHID, ");
                sbSQL.Add("                       b.XLXSBJDMX_XLGGID as XLGGID,");
                sbSQL.Add("                       b.XLXSBJDMX_XLBZID as XLBZID,");
                sbSQL.Add("                       b.XLXSBJDMX_XLYSID as XLYSID,");
                // Candidate pairs join each current line b with lines a of the listed quotes on
                // five keys. row_number partitions by b's key values and orders by WFWORK_JSSJ
                // descending. pXH = 1 keeps one pair per partition: the one whose quote's WFWORK
                // row has the latest JSSJ.
                sbSQL.Add("                       row_number() over(partition by b.XLXSBJDMX_XLXHID,b.XLXSBJDMX_XLGGID,b.XLXSBJDMX_XLBZID, b.XLXSBJDMX_DYDJID, b.XLXSBJDMX_XLYSID order by WFWORK_JSSJ desc) as pXH ");
                sbSQL.Add("                       from XLXSBJDMX b,XLXSBJDMX a,XLXSBJD ");
                sbSQL.Add("                       left join WFWORK on WFWORK_WFID=XLXSBJD_WFID and WFWORK_WFINST=XLXSBJD_WFINST and WFWORK_WPID=XLXSBJD_WPID  ");
                sbSQL.Add("                 where 1=1 ");
                sbSQL.Add("                   and ( " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJDID", BJDHZ) + " )");
                sbSQL.Add("                   and a.XLXSBJDMX_BJDID=XLXSBJD_BJDID ");
                sbSQL.Add("                   and b.XLXSBJDMX_BJDID=:pBJDID  ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLXHID=b.XLXSBJDMX_XLXHID ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLGGID=b.XLXSBJDMX_XLGGID ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLBZID=b.XLXSBJDMX_XLBZID ");
                sbSQL.Add("                   and a.XLXSBJDMX_DYDJID=b.XLXSBJDMX_DYDJID ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLYSID=b.XLXSBJDMX_XLYSID ");
                sbSQL.Add("          ) tmp ");
                sbSQL.Add("       where tmp.pXH = 1 ");
                sbSQL.Add(") sor ");
                sbSQL.Add(" on( ");
                // The merge matches on the current line's own id and number and has only a matched
                // branch. Lines without an XLXSBJDBDMX row get no mark and no new row.
                sbSQL.Add("     sor.bBJDID = tar.XLXSBJDBDMX_BJDID       ");
                sbSQL.Add("     and sor.bBJDXH = tar.XLXSBJDBDMX_XH      ");
                sbSQL.Add("     and tar.XLXSBJDBDMX_BJDID = :pBJDID       ");
                sbSQL.Add(" ) ");
                // Code '1' is the same mark btnTZJG_Click writes for a CPBJ edit, and the update
                // below selects on it.
                sbSQL.Add("  when matched then update set  XLXSBJDBDMX_BDBZ = '1', ");
                sbSQL.Add("  XLXSBJDBDMX_BDBJDID = sor.BJDID,");
                sbSQL.Add("  XLXSBJDBDMX_BDXH = sor.BJDXH ");

                // sBJDID is the field Page_Load set from page parameter BJDID, and it binds every
                // :pBJDID in the statement.
                sbSQL.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(sbSQL);
                #endregion
                //公用的一段语句
                sbSQL.Clear();
                string sCommon = "RoundFix(a.CPBJ*XLXSBJDMX_BJSL+XLXSBJDMX_TZBJJE,2)";

                //更新路径2
                sbSQL.Clear();
                sbSQL.Add(" update XLXSBJDMX set ");

                sbSQL.Add(" XLXSBJDMX_CPBJ=a.CPBJ, ");
                sbSQL.Add(" XLXSBJDMX_TZCPBJ=case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*(a.CPBJ-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,");
                sbSQL.Add(" XLXSBJDMX_TZQBJJE=RoundFix(a.CPBJ*XLXSBJDMX_BJSL,2),");
                sbSQL.Add(" XLXSBJDMX_BJJE=" + sCommon + ",");
                if (sJCLLX.Equals("1"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCommon + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + "), ");
                }
                else if (sJCLLX.Equals("2"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sCommon + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sCommon + "," + iXSWS + "), ");
                }
                else if (sJCLLX.Equals("3"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                }
                else if (sJCLLX.Equals("4"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCommon + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCommon + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + "), ");
                }
                else
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                }
                if (sLJJCLLX.Equals("1"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end");
                else if (sLJJCLLX.Equals("2"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end");
                else if (sLJJCLLX.Equals("3"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                else if (sLJJCLLX.Equals("4"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end");
                else
                    sbSQL.Add("XLXSBJDMX_CLCBJCL=0");

                if (sBJLJJCLLX.Equals("1"))
                    sbSQL.Add(",XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end");
                else
                    sbSQL.Add(",XLXSBJDMX_JGBBJLJJCL=0");

                sbSQL.Add(" from ");
                sbSQL.Add(" ( ");
                // Source of CPBJ: for each row of the current quote marked '1', the CPBJ of the
                // line it names, including marks left by earlier manual CPBJ edits. The inner
                // conditions repeat the join, so rows whose source line no longer exists drop out.
                sbSQL.Add(" select XLXSBJDBDMX_XH as XH,XLXSBJDMX_CPBJ as CPBJ ");
                sbSQL.Add(" 	from XLXSBJDBDMX ");
                sbSQL.Add("   LEFT JOIN XLXSBJDMX ON XLXSBJDMX_BJDID = XLXSBJDBDMX_BDBJDID AND XLXSBJDMX_XH = XLXSBJDBDMX_BDXH ");
                sbSQL.Add("	WHERE 1 = 1   ");
                sbSQL.Add("   and XLXSBJDBDMX_BDBZ = '1'  ");
                sbSQL.Add("   and XLXSBJDMX_BJDID=XLXSBJDBDMX_BDBJDID ");
                sbSQL.Add("   and XLXSBJDMX_XH=XLXSBJDBDMX_BDXH ");
                sbSQL.Add("   and XLXSBJDBDMX_BJDID=:pBJDID ");
                sbSQL.Add(" ) a ");
                sbSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID  ");
                sbSQL.Add(" and a.XH=XLXSBJDMX_XH ");

                sbSQL.ParamByName("pBJDID").Value = sBJDID;
                string sql = sbSQL.Text;
                db.ExecSQL(sbSQL);

                db.CommitTrans();

                AjaxRunScript(this, "setValue", "window.setTimeout('GetScrollTop();btnRefreshclick();', 100);");

            }
            catch (Exception ex)
            {
                // Rollback happens before the message, so both statements are undone.
                db.RollbackTrans();
                ShowMessage("取最近报价日期出现错误（报价），请联系系统管理员！" + ex);
            }
            #endregion

        }

        /// <summary>
        /// Menu item "0" runs the copy; other items do nothing.
        /// </summary>
        protected void btnCLCBLRL_MenuItemClick(object sender, string ItemIndex)
        {
            switch (ItemIndex)
            {
                case "0":
                    btnCLCBLRL_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Same two-step flow as btnCPBJ_Click, with code '2'. The merge marks the source line;
        /// then each marked line takes CLCBJCL from its source, and BJJE is solved from that rate
        /// by LJJCLLX, as in the CLCBLRL branch of btnTZJG_Click. JGBBJLJJCL is not written here.
        /// </summary>
        protected void btnCLCBLRL_Click(object sender, EventArgs e)
        {
            #region 后台自动取得默认值
            this.InitEntityByCondition();
            #endregion

            N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder sbSQL = new N_MISPRO.Data.SqlBuilder(db);

            string BJDHZ = this.CurQueryEntity.FieldByName("BJDHS").Value.Trim() + "," + this.CurQueryEntity.FieldByName("ZBBJDID").Value.Trim();

            #region 取最近报价日期
            try
            {
                db.BeginTrans();

                #region 更新逻辑
                sbSQL.Add(" merge into XLXSBJDBDMX tar ");
                sbSQL.Add(" using (");
                sbSQL.Add("       SELECT BJDID,BJDXH,bBJDID,bBJDXH,XLXHID,XLGGID,XLBZID,XLYSID FROM ( ");
                sbSQL.Add("               select ");
                sbSQL.Add("                       a.XLXSBJDMX_BJDID as BJDID, ");
                sbSQL.Add("                       a.XLXSBJDMX_XH as BJDXH, ");
                sbSQL.Add("                       b.XLXSBJDMX_BJDID as bBJDID, ");
                sbSQL.Add("                       b.XLXSBJDMX_XH as bBJDXH, ");
                sbSQL.Add("                       b.XLXSBJDMX_XLXHID as XLXHID, ");
                sbSQL.Add("                       b.XLXSBJDMX_XLGGID as XLGGID,");
                sbSQL.Add("                       b.XLXSBJDMX_XLBZID as XLBZID,");
                sbSQL.Add("                       b.XLXSBJDMX_XLYSID as XLYSID,");
                sbSQL.Add("                       row_number() over(partition by b.XLXSBJDMX_XLXHID,b.XLXSBJDMX_XLGGID,b.XLXSBJDMX_XLBZID, b.XLXSBJDMX_DYDJID, b.XLXSBJDMX_XLYSID order by WFWORK_JSSJ desc) as pXH ");
                sbSQL.Add("                       from XLXSBJDMX b,XLXSBJDMX a,XLXSBJD ");
                sbSQL.Add("                       left join WFWORK on WFWORK_WFID=XLXSBJD_WFID and WFWORK_WFINST=XLXSBJD_WFINST and WFWORK_WPID=XLXSBJD_WPID  ");
                sbSQL.Add("                 where 1=1 ");
                sbSQL.Add("                   and ( " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJDID", BJDHZ) + " )");
                sbSQL.Add("                   and a.XLXSBJDMX_BJDID=XLXSBJD_BJDID ");
                sbSQL.Add("                   and b.XLXSBJDMX_BJDID=:pBJDID  ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLXHID=b.XLXSBJDMX_XLXHID ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLGGID=b.XLXSBJDMX_XLGGID ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLBZID=b.XLXSBJDMX_XLBZID ");
                sbSQL.Add("                   and a.XLXSBJDMX_DYDJID=b.XLXSBJDMX_DYDJID ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLYSID=b.XLXSBJDMX_XLYSID ");
                sbSQL.Add("          ) tmp ");
                sbSQL.Add("       where tmp.pXH = 1 ");
                sbSQL.Add(") sor ");
                sbSQL.Add(" on( ");
                sbSQL.Add("     sor.bBJDID = tar.XLXSBJDBDMX_BJDID       ");
                sbSQL.Add("     and sor.bBJDXH = tar.XLXSBJDBDMX_XH      ");
                sbSQL.Add("     and tar.XLXSBJDBDMX_BJDID = :pBJDID       ");
                sbSQL.Add(" ) ");
                sbSQL.Add("  when matched then update set  XLXSBJDBDMX_BDBZ = '2', ");
                sbSQL.Add("  XLXSBJDBDMX_BDBJDID = sor.BJDID,");
                sbSQL.Add("  XLXSBJDBDMX_BDXH = sor.BJDXH ");

                sbSQL.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(sbSQL);
                #endregion
                sbSQL.Clear();
                //公用的一段语句
                string sCommon = "0";
                // sCommon is the solved BJJE as SQL, rounded to 2. BJSL 0, rate 100 in modes 1 and
                // 2, rate 0 in mode 4, or an unknown mode gives 0. With rate 25, BJSL 100 and CLCB
                // 9, mode 1 gives 1200.
                if (sLJJCLLX.Equals("1"))
                {
                    sCommon = "RoundFix(case WHEN a.CLCBLRL = 100  OR XLXSBJDMX_BJSL=0 THEN 0 else XLXSBJDMX_CLCB*XLXSBJDMX_BJSL/(1-a.CLCBLRL/100) END,2)";
                }
                else if (sLJJCLLX.Equals("2"))
                {
                    sCommon = "RoundFix(case WHEN a.CLCBLRL = 100  OR XLXSBJDMX_BJSL=0 THEN 0 else XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL/(1-a.CLCBLRL/100) END,2)";
                }
                else if (sLJJCLLX.Equals("3"))
                {
                    sCommon = "RoundFix(case WHEN XLXSBJDMX_BJSL=0 THEN 0 else XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL*(1+a.CLCBLRL/100) END,2)";
                }
                else if (sLJJCLLX.Equals("4"))
                {
                    sCommon = "RoundFix(case WHEN a.CLCBLRL = 0 THEN 0 else XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL/(a.CLCBLRL/100) END,2)";
                }
                else
                {
                    sCommon = "0";
                }

                //更新路径2
                sbSQL.Clear();
                sbSQL.Add(" update XLXSBJDMX set ");

                // CLCBJCL is copied from the source, and TZQBJJE, CPBJ and TZCPBJ all follow from
                // sCommon minus TZBJJE. CPBJ is rounded to iXSWS places, so (1200-50)/100 = 11.5;
                // TZCPBJ uses the unrounded quotient.
                sbSQL.Add(" XLXSBJDMX_CLCBJCL = a.CLCBLRL,");
                sbSQL.Add(" XLXSBJDMX_TZQBJJE=RoundFix(" + sCommon + " - XLXSBJDMX_TZBJJE,2),");
                sbSQL.Add(" XLXSBJDMX_CPBJ=case when XLXSBJDMX_BJSL = 0 then 0 else RoundFix((" + sCommon + " - XLXSBJDMX_TZBJJE)/XLXSBJDMX_BJSL," + iXSWS + ") end, ");
                sbSQL.Add(" XLXSBJDMX_TZCPBJ=case when XLXSBJDMX_TZQCPBJ=0 or XLXSBJDMX_BJSL = 0 then 0 else 100*((" + sCommon + " - XLXSBJDMX_TZBJJE)/XLXSBJDMX_BJSL-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,");
                sbSQL.Add(" XLXSBJDMX_BJJE=" + sCommon + ",");
                // JGBBJJCL and JGBBJJCE use the restore handlers' JCLLX formulas, with sCommon in
                // place of the restored BJJE. JGBBJJCE is the last assignment, so these branches
                // end without a comma.
                if (sJCLLX.Equals("1"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCommon + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + ")  ");
                }
                else if (sJCLLX.Equals("2"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sCommon + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sCommon + "," + iXSWS + ") ");
                }
                else if (sJCLLX.Equals("3"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCommon + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCommon + "),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =0  ");
                }
                else if (sJCLLX.Equals("4"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCommon + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCommon + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSWS + ") ");
                }
                else
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE=0 ");
                }

                sbSQL.Add(" from ");
                sbSQL.Add(" ( ");
                // Source rate: CLCBJCL of the line named by each row marked '2'.
                sbSQL.Add(" select XLXSBJDBDMX_XH as XH,XLXSBJDMX_CLCBJCL as CLCBLRL ");
                sbSQL.Add(" 	from XLXSBJDBDMX ");
                sbSQL.Add("   LEFT JOIN XLXSBJDMX ON XLXSBJDMX_BJDID = XLXSBJDBDMX_BDBJDID AND XLXSBJDMX_XH = XLXSBJDBDMX_BDXH ");
                sbSQL.Add("	WHERE 1 = 1   ");
                sbSQL.Add("   and XLXSBJDBDMX_BDBZ = '2'  ");
                sbSQL.Add("   and XLXSBJDMX_BJDID=XLXSBJDBDMX_BDBJDID ");
                sbSQL.Add("   and XLXSBJDMX_XH=XLXSBJDBDMX_BDXH ");
                sbSQL.Add("   and XLXSBJDBDMX_BJDID=:pBJDID ");
                sbSQL.Add(" ) a ");
                sbSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID  ");
                sbSQL.Add(" and a.XH=XLXSBJDMX_XH ");

                sbSQL.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(sbSQL);

                db.CommitTrans();

                AjaxRunScript(this, "setValue", "window.setTimeout('GetScrollTop();btnRefreshclick();', 100);");
            }
            catch (Exception ex)
            {
                db.RollbackTrans();
                ShowMessage("取最近报价日期出现错误（材料料价价差率），请联系系统管理员！" + ex);
            }
            #endregion
        }

        /// <summary>
        /// Menu item "0" runs the copy; other items do nothing.
        /// </summary>
        protected void btnLRL_MenuItemClick(object sender, string ItemIndex)
        {
            switch (ItemIndex)
            {
                case "0":
                    btnLRL_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Same two-step flow, with code '3'. Each marked line takes JGBBJJCL from its source, BJJE
        /// is solved from it by JCLLX, and CLCBJCL is recomputed by LJJCLLX, as in the LRL branch
        /// of btnTZJG_Click.
        /// </summary>
        protected void btnLRL_Click(object sender, EventArgs e)
        {
            #region 后台自动取得默认值
            this.InitEntityByCondition();
            #endregion

            N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder sbSQL = new N_MISPRO.Data.SqlBuilder(db);

            string BJDHZ = this.CurQueryEntity.FieldByName("BJDHS").Value.Trim() + "," + this.CurQueryEntity.FieldByName("ZBBJDID").Value.Trim();

            #region 取最近报价日期
            try
            {
                db.BeginTrans();
                #region 更新逻辑
                sbSQL.Clear();
                sbSQL.Add(" merge into XLXSBJDBDMX tar ");
                sbSQL.Add(" using (");
                sbSQL.Add("       SELECT BJDID,BJDXH,bBJDID,bBJDXH,XLXHID,XLGGID,XLBZID,XLYSID FROM ( ");
                sbSQL.Add("               select ");
                sbSQL.Add("                       a.XLXSBJDMX_BJDID as BJDID, ");
                sbSQL.Add("                       a.XLXSBJDMX_XH as BJDXH, ");
                sbSQL.Add("                       b.XLXSBJDMX_BJDID as bBJDID, ");
                sbSQL.Add("                       b.XLXSBJDMX_XH as bBJDXH, ");
                sbSQL.Add("                       b.XLXSBJDMX_XLXHID as XLXHID, ");
                sbSQL.Add("                       b.XLXSBJDMX_XLGGID as XLGGID,");
                sbSQL.Add("                       b.XLXSBJDMX_XLBZID as XLBZID,");
                sbSQL.Add("                       b.XLXSBJDMX_XLYSID as XLYSID,");
                sbSQL.Add("                       row_number() over(partition by b.XLXSBJDMX_XLXHID,b.XLXSBJDMX_XLGGID,b.XLXSBJDMX_XLBZID, b.XLXSBJDMX_DYDJID, b.XLXSBJDMX_XLYSID order by WFWORK_JSSJ desc) as pXH ");
                sbSQL.Add("                       from XLXSBJDMX b,XLXSBJDMX a,XLXSBJD ");
                sbSQL.Add("                       left join WFWORK on WFWORK_WFID=XLXSBJD_WFID and WFWORK_WFINST=XLXSBJD_WFINST and WFWORK_WPID=XLXSBJD_WPID  ");
                sbSQL.Add("                 where 1=1 ");
                sbSQL.Add("                   and ( " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJDID", BJDHZ) + " )");
                sbSQL.Add("                   and a.XLXSBJDMX_BJDID=XLXSBJD_BJDID ");
                sbSQL.Add("                   and b.XLXSBJDMX_BJDID=:pBJDID  ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLXHID=b.XLXSBJDMX_XLXHID ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLGGID=b.XLXSBJDMX_XLGGID ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLBZID=b.XLXSBJDMX_XLBZID ");
                sbSQL.Add("                   and a.XLXSBJDMX_DYDJID=b.XLXSBJDMX_DYDJID ");
                sbSQL.Add("                   and a.XLXSBJDMX_XLYSID=b.XLXSBJDMX_XLYSID ");
                sbSQL.Add("          ) tmp ");
                sbSQL.Add("       where tmp.pXH = 1 ");
                sbSQL.Add(") sor ");
                sbSQL.Add(" on( ");
                sbSQL.Add("     sor.bBJDID = tar.XLXSBJDBDMX_BJDID       ");
                sbSQL.Add("     and sor.bBJDXH = tar.XLXSBJDBDMX_XH      ");
                sbSQL.Add("     and tar.XLXSBJDBDMX_BJDID = :pBJDID       ");
                sbSQL.Add(" ) ");
                sbSQL.Add("  when matched then update set  XLXSBJDBDMX_BDBZ = '3', ");
                sbSQL.Add("  XLXSBJDBDMX_BDBJDID = sor.BJDID,");
                sbSQL.Add("  XLXSBJDBDMX_BDXH = sor.BJDXH ");

                sbSQL.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(sbSQL);
                #endregion
                sbSQL.Clear();
                //公用的一段语句
                string sCommon = "0";
                // sCommon is the solved BJJE, rounded to 2. With rate 20 and JGBBJ*BJSL 1200: mode
                // 1 gives 1500, mode 2 gives 960, mode 3 gives 6000 and mode 4 gives 1440. BJSL 0
                // or rate 100 in modes 1 and 2, rate 0 in mode 3, BJSL 0 or rate -100 in mode 4,
                // or an unknown mode gives 0.
                if (sJCLLX.Equals("1"))
                {
                    sCommon = "RoundFix(case WHEN XLXSBJDMX_BJSL=0 or a.LRL = 100 THEN 0 else XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL/(1-a.LRL/100) END,2)";
                }
                else if (sJCLLX.Equals("2"))
                {
                    sCommon = "RoundFix(case WHEN XLXSBJDMX_BJSL=0 or a.LRL = 100 THEN 0 else XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL*(1-a.LRL/100) END,2)";
                }
                else if (sJCLLX.Equals("3"))
                {
                    sCommon = "RoundFix(case WHEN a.LRL = 0 THEN 0 else XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL/(a.LRL/100) END,2)";
                }
                else if (sJCLLX.Equals("4"))
                {
                    sCommon = "RoundFix(case WHEN XLXSBJDMX_BJSL=0 or a.LRL = -100 THEN 0 else XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL*(1+a.LRL/100) END,2)";
                }
                else
                {
                    sCommon = "0";
                }

                //更新路径2
                sbSQL.Clear();
                sbSQL.Add(" update XLXSBJDMX set ");

                // JGBBJJCL is copied from the source. TZQBJJE is sCommon minus TZBJJE with no
                // further rounding, and CPBJ rounds the quotient to iXSWS places; mode 1 above
                // with TZBJJE 50 gives 1450 and 14.5.
                sbSQL.Add(" XLXSBJDMX_JGBBJJCL = a.LRL,");
                sbSQL.Add(" XLXSBJDMX_TZQBJJE=" + sCommon + " - XLXSBJDMX_TZBJJE,");
                sbSQL.Add(" XLXSBJDMX_CPBJ=RoundFix(case when XLXSBJDMX_BJSL = 0 then 0 else (" + sCommon + " - XLXSBJDMX_TZBJJE)/XLXSBJDMX_BJSL end," + iXSWS + "), ");
                sbSQL.Add(" XLXSBJDMX_TZCPBJ=case when XLXSBJDMX_TZQCPBJ=0 or XLXSBJDMX_BJSL = 0 then 0 else 100*((" + sCommon + " - XLXSBJDMX_TZBJJE)/XLXSBJDMX_BJSL-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,");
                sbSQL.Add(" XLXSBJDMX_BJJE=" + sCommon + ",");
                // JGBBJJCE rounded to iXSWS places. Mode 1 takes the rate of the solved BJJE (20%
                // of 1500 = 300), modes 2 and 4 take it of JGBBJ*BJSL (240), and mode 3 or an
                // unknown mode gives 0.
                if (sJCLLX.Equals("1"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(a.LRL* " + sCommon + "/100.0," + iXSWS + "), ");
                }
                else if (sJCLLX.Equals("2"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(a.LRL* XLXSBJDMX_BJSL *XLXSBJDMX_JGBBJ/100.0," + iXSWS + "), ");
                }
                else if (sJCLLX.Equals("3"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                }
                else if (sJCLLX.Equals("4"))
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(a.LRL* XLXSBJDMX_BJSL *XLXSBJDMX_JGBBJ/100.0," + iXSWS + "), ");
                }
                else
                {
                    sbSQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                }

                // CLCBJCL by LJJCLLX. The cost products are rounded to 2 before the subtraction,
                // unlike in the restore handlers. This is the last assignment, so it has no
                // trailing comma.
                if (sLJJCLLX.Equals("1"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when (" + sCommon + ")=0.0 then 0.0 else RoundFix(100*((" + sCommon + ")-RoundFix(XLXSBJDMX_CLCB*XLXSBJDMX_BJSL,2))/(" + sCommon + "),2) end");
                else if (sLJJCLLX.Equals("2"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when (" + sCommon + ")=0.0 then 0.0 else RoundFix(100*((" + sCommon + ")-RoundFix(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL,2))/(" + sCommon + "),2) end");
                else if (sLJJCLLX.Equals("3"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCommon + "-RoundFix(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL,2))/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                else if (sLJJCLLX.Equals("4"))
                    sbSQL.Add("XLXSBJDMX_CLCBJCL =case when (" + sCommon + ")=0.0 then 0.0 else RoundFix(100*(RoundFix(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL,2))/(" + sCommon + "),2) end");
                else
                    sbSQL.Add("XLXSBJDMX_CLCBJCL=0");

                sbSQL.Add(" from ");
                sbSQL.Add(" ( ");
                // Source rate: JGBBJJCL of the line named by each row marked '3'.
                sbSQL.Add(" select XLXSBJDBDMX_XH as XH,XLXSBJDMX_JGBBJJCL as LRL ");
                sbSQL.Add(" 	from XLXSBJDBDMX ");
                sbSQL.Add("   LEFT JOIN XLXSBJDMX ON XLXSBJDMX_BJDID = XLXSBJDBDMX_BDBJDID AND XLXSBJDMX_XH = XLXSBJDBDMX_BDXH ");
                sbSQL.Add("	WHERE 1 = 1   ");
                sbSQL.Add("   and XLXSBJDBDMX_BDBZ = '3'  ");
                sbSQL.Add("   and XLXSBJDMX_BJDID=XLXSBJDBDMX_BDBJDID ");
                sbSQL.Add("   and XLXSBJDMX_XH=XLXSBJDBDMX_BDXH ");
                sbSQL.Add("   and XLXSBJDBDMX_BJDID=:pBJDID ");
                sbSQL.Add(" ) a ");
                sbSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID  ");
                sbSQL.Add(" and a.XH=XLXSBJDMX_XH ");

                sbSQL.ParamByName("pBJDID").Value = sBJDID;
                db.ExecSQL(sbSQL);

                db.CommitTrans();

                AjaxRunScript(this, "setValue", "window.setTimeout('GetScrollTop();btnRefreshclick();', 100);");

            }
            catch (Exception ex)
            {
                db.RollbackTrans();
                ShowMessage("取最近报价日期出现错误（表价价差率），请联系系统管理员！" + ex);
            }
            #endregion
        }

        /// <summary>
        /// Opens the quote behind the selected row in view mode. Rows of the current quote (BJDZFLX
        /// '1') open BJDID, and comparison rows open BDBJDID. The quote's workflow ids are looked
        /// up in XLXSBJD and passed along; when no quote is found, empty strings are passed.
        /// </summary>
        protected void grdGrid_OnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            #region 报价的编号，数据库编号，日期
            N_MISPRO.Data.TDatabase db = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder sbSQL = new N_MISPRO.Data.SqlBuilder(db);
            sbSQL.Clear();
            string BJDID = "";
            string WFID = "";
            string WFINST = "";

            sbSQL.Add(" SELECT XLXSBJD_BJDID,XLXSBJD_WFID,XLXSBJD_WFINST FROM XLXSBJD WHERE XLXSBJD_BJDID = :pBJDID ");
            // Reads the row at grdGrid.SelectedIndex, so a row must be selected when this runs.
            if (this.grdGrid.DataKeys[grdGrid.SelectedIndex]["BJDZFLX"].ToString().Trim().Equals("1"))//本报价单中所选择的项
                sbSQL.ParamByName("pBJDID").Value = this.grdGrid.DataKeys[grdGrid.SelectedIndex]["BJDID"].ToString().Trim();
            else
                sbSQL.ParamByName("pBJDID").Value = this.grdGrid.DataKeys[grdGrid.SelectedIndex]["BDBJDID"].ToString().Trim();  //被对比的表单     
            DataSet ds = db.OpenDataSet(sbSQL);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                BJDID = ds.Tables[0].Rows[0]["XLXSBJD_BJDID"].ToString().Trim();
                WFID = ds.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
                WFINST = ds.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim();
            }
            #endregion

            TPageParams pPageParams = new TPageParams();
            pPageParams.UrlPath = "XLBJDInfo.aspx";
            pPageParams.AddString("XLXSBJD_BJDID", BJDID);
            pPageParams.AddString("WFID", WFID); //业务流程模型
            pPageParams.AddString("WFINST", WFINST);
            pPageParams.CallAction = TPageCallAction.View; //报价单-打开查看
            this.OpenDialog(pPageParams);
        }


        /// <summary>
        /// Opens the comparison analysis module for the current quote and the listed comparison
        /// quotes. The ids are split on commas, empty entries are dropped, and duplicates are
        /// removed through the dictionary keys: "Q0", "Q1,Q2" and "Q2" give "Q0,Q1,Q2".
        /// </summary>
        protected void btnDBFX_Click(object sender, EventArgs e)
        {
            // Loads current filter values so BJDHS and ZBBJDID match the query.
            this.InitEntityByCondition();
            string sBJDLS="";

            //比较项最多支持4个，用字段识别
            string sBJDLST = PageParam.GetRTrimString("BJDID") + "," + this.CurQueryEntity.FieldByName("BJDHS").Value.Trim() + "," + this.CurQueryEntity.FieldByName("ZBBJDID").Value.Trim();

            string[] sabc = sBJDLST.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            Dictionary<string, string> dic = new Dictionary<string, string>();

            for (int i = 0; i < sabc.Length; i++)
            {
                if (!sabc[i].Trim().Equals(""))
                {
                    if (!dic.ContainsKey(sabc[i].Trim()))
                    {
                        dic.Add(sabc[i].Trim(), "");
                    }
                }
            }

            foreach (string k in dic.Keys)
            {
                sBJDLS = sBJDLS + k + ",";
            }
            sBJDLS = sBJDLS.TrimEnd(',');

            // Five or fewer distinct ids open module 100860042 with page XLBJDDBList.aspx, passing
            // the list as CXBJDID. Six or more show the message instead.
            if (sBJDLS.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length < 6)
            {
                TPageParams pPageParams = new TPageParams();
                pPageParams.UrlPath = "XLBJDDBList.aspx";
                pPageParams.AddString("CXBJDID", sBJDLS);
                OpenFuncModuleDialog(100860042, pPageParams);
            }
            else
                ShowMessage("查询条件中参与对比分析的报价单最多支持4份！");
        }
    }
}
