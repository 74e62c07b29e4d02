/*
 * Drives a grid page that lists quote detail lines joined to their quote headers, lets a workflow
 * awaiter change order model, order standard, production type, color, material and splits, and
 * writes or removes the confirmed feedback records. Page_Load sets defaults and column and button
 * states. Master_OnStandardQuery and moduleGV_PageIndexChanging rebuild the query text with
 * GetSQL, whose named parameters go into entity.Param, and moduleGV_RowDataBound turns cells into
 * client-side links. With a BJDID page parameter the page shows a single quote and allows editing;
 * without one it filters many quotes by the query criteria. The hidden field txtAppendFeedback
 * switches append mode, which GetSQL, the link rules, the confirm button and ZJFK all read, and
 * dialogs receive the ClientIDs of hidden fields and refresh buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using System.Data;
using System.Text;

namespace BraraRia.CableSalesQuote
{
    public partial class CXBJDList : SingleGridBase
    {
        /// <summary>
        /// Entity bound to the grid. GetSQL stores its query text in EntityTable.QuerySelSql and
        /// adds every named parameter it uses to entity.Param, so the text and its parameters must
        /// come from the same GetSQL call.
        /// </summary>
        private CXBJD entity = new CXBJD();
        /// <summary>
        /// Query criteria exposed through CurQueryEntity. Page_Load seeds its fields (BJRQFW, CXFW,
        /// PXFS, XLXHIDJQPP and others) on first load, and GetSQL and btnXDXLXHSZ_Click read them.
        /// </summary>
        private QuoteQueryCriteria qryEntity = new QuoteQueryCriteria();

        /// <summary>
        /// 让工具栏自动加载MasterSingleGrid页母模板中的控件
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                // Explicit cast of the base master page. It throws InvalidCastException if the
                // page is placed in a master of another type, and Page_Load needs this property to
                // switch off the standard toolbar buttons.
                return (MasterSingleGrid)base.Master;
            }
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string SqlQuote(string sValue)
        {
            // Doubles each single quote so the value can sit inside a '...' literal, and maps null
            // to an empty string; for example a'b becomes a''b. Used wherever this class builds
            // SQL with string.Format instead of named parameters.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 将逗号分隔的报价单序号列表规范为整数列表，含非数字项时返回null
        /// </summary>
        private static string NormalizeXHList(string sList)
        {
            // Collects the normalized items. Splitting drops empty entries, so ' 3, 07,,' yields
            // the items 3 and 7 and the result '3,7'.
            List<string> items = new List<string>();
            foreach (string sItem in sList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int iXH;
                // Trim plus int.TryParse rejects the whole list at the first item that is not an
                // integer or lies outside the int range; for example '3,x' returns null. A leading
                // sign is accepted, so '-2' passes.
                if (!int.TryParse(sItem.Trim(), out iXH))
                    return null;
                items.Add(iXH.ToString());
            }
            // Rebuilds the list from the parsed values, which drops leading zeros and spaces. A
            // list that holds only commas yields an empty string, and btnXDXLXHSZ_Click treats
            // that like null and stops.
            return string.Join(",", items.ToArray());
        }

        /// <summary>
        /// Order matters here. Module identity, entity and toolbar settings are assigned before
        /// base.InitPage, column and button states are decided from page parameters and options,
        /// and only then does the first query run on first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {            
            //=================================================
            //定义Master子控件并传给父类指针，用于加载工具 
            //=================================================
            this.UMID = 100860046;

            this.UMName = "线缆销售报价反馈";
            this.CurMaster = this.Master;
            // Hands the grid to the base class. Its row-bound and paging handlers are overridden
            // below and called from there.
            ModuleGV = grdContentGrid;

            // CurEntity and CurQueryEntity point at the two fields above, so base code and GetSQL
            // work on the same objects.
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            sURLTarget = "XLBJDInfo.aspx";
            sQueryURLTarget = "CXBJDQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;

            // The standard new, edit, copy, delete and view buttons are turned off. Lines change
            // only through the cell links and the custom buttons of this page.
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            // Every key this class reads from DataKeys must be listed here and selected by GetSQL.
            // For example, XLXSBJFKCFMX_CFXH is always selected, either as the real split value or
            // as the constant 0, so the lookup never fails on a missing key.
            DataKeyNames = new string[] { "ColorXH", "XLXSBJDMX_BJDID", "XLXSBJDMX_XH", "ZBSL","XLXSBJDMX_XLXHID", "XLXSBJDMX_XDXLXHID"
                                        , "XLXSBJDMX_XDXLBZID", "XLXSBJDMX_XLGGID", "XLXSBJDMX_XLBZID","XLXSBJDMX_DYDJID"
                                        , "XLXSBJDMX_BJSL", "XLXSBJD_WFID","XLXSBJD_WFINST","XLXSBJD_WFAWAITER","WLID"
                                        ,"XLXSBJFKCFMX_CFXH","XLXSBJD_XSBMID", "XLXSBJD_XSQYID"};
            // Defaults are written only on first load, so criteria the user sets on the query page
            // survive postbacks.
            if (!IsPostBack)
            {
                //默认本周
                CurQueryEntity.FieldByName("BJRQFW").Value = "1";
                //默认未确认
                CurQueryEntity.FieldByName("CXFW").Value = "WQR";
                // The PXFS text must equal one of the literals that GetSQL compares against. This
                // one selects ordering by quote date, ascending.
                CurQueryEntity.FieldByName("PXFS").Value = "报价日期正序↑";
                // 'True' sends the model and specification filters in GetSQL and btnXDXLXHSZ_Click
                // down their exact-match branches instead of the substring LIKE branches.
                CurQueryEntity.FieldByName("XLXHIDJQPP").Value = "True";
                CurQueryEntity.FieldByName("XLGGIDJQPP").Value = "True";

                // A BJDID page parameter puts the page into single-quote mode, and SFBDY records
                // that mode in the criteria.
                if (!PageParam.GetRTrimString("BJDID").Equals(""))
                    CurQueryEntity.FieldByName("SFBDY").Value = "Y";
                else
                {
                    // Without a quote id, the default list is limited to winning lines that have
                    // no resolvable material and to lines that nobody else is responsible for.
                    // These are the CXZBDWPPWL and BXSTRFZCP clauses of GetSQL.
                    CurQueryEntity.FieldByName("SFBDY").Value = "N";
                    //默认查询找不到对应物料的中标产品及非他人负责的产品
                    CurQueryEntity.FieldByName("CXZBDWPPWL").Value = "True";
                    CurQueryEntity.FieldByName("BXSTRFZCP").Value = "True";
                }

                //物料缺失修改时同样限定
                if (PageParam.GetRTrimString("WLQS")=="Y")
                {
                    // WLQS=Y comes from the missing-material message link built in btnBJDQR_Click.
                    // It applies the two filters even when a quote id is also given.
                    CurQueryEntity.FieldByName("CXZBDWPPWL").Value = "True";
                    CurQueryEntity.FieldByName("BXSTRFZCP").Value = "True";
                }

                //修改销售报价表显示列
                if (!PageParam.GetRTrimString("BJBM").Equals(""))
                {
                    // A BJBM parameter renames the price column. The amount column gets the same
                    // text followed by the amount suffix.
                    grdContentGrid.FindColumnByFieldName("XLXSBJDMX_CPBJ").HeaderText = PageParam.GetRTrimString("BJBM");
                    grdContentGrid.FindColumnByFieldName("XLXSBJDMX_BJJE").HeaderText = PageParam.GetRTrimString("BJBM") + "金额";
                }
            }

            //==============================================================================
            //设置XLXSBJDMX_CPBJ的显示小数位
            //==============================================================================
            string sDecimalPlace = GetOption(100860000,"BJU002");
            // Option BJU002 sets the price decimals. An empty value gives 5, and any value is
            // clamped to 0 through 8, so '12' shows 8 places and '-1' shows 0.
            int iDecimalPlace = String.IsNullOrEmpty(sDecimalPlace) ? 5 : CMISproConvert.StrToInt(sDecimalPlace);
            if (iDecimalPlace < 0)
                iDecimalPlace = 0;
            else if (iDecimalPlace > 8)
                iDecimalPlace = 8;
            (grdContentGrid.FindColumnExByFieldName("XLXSBJDMX_CPBJ")).NumberDecimalPlace = iDecimalPlace;


            //XMD当前模块不存在则隐藏字段
            if (TableCache.DSActiveModule.IsActiveModule(100956005))
            {
                // This module check runs before the single-quote block below, which hides XMD
                // again whatever the result. The module therefore decides visibility only in list
                // mode.
                grdContentGrid.FindColumnByFieldName("XMD").Visible = true; 
            }
            else
            {
                grdContentGrid.FindColumnByFieldName("XMD").Visible = false;
            }

            //根据报价单反馈基础配置表确定是否显示报价倍数列
            BidFormConfig xlxsbjpz = XLBJDUtils.GetQuotationConfig(100860046);
            // The BJWS column is hidden when the quotation config has ThreeVersionPaymentFlag set
            // to 'Y'. That same flag makes ZJFK and the cancel-feedback path also write to DBERP3.
            if (xlxsbjpz.ThreeVersionPaymentFlag == "Y")
            {
                grdContentGrid.FindColumnByFieldName("XLXSBJDMX_BJWS").Visible = false;
            }
            else
            {
                grdContentGrid.FindColumnByFieldName("XLXSBJDMX_BJWS").Visible = true;
            }

            //==============================================================================
            //销售部门及销售区域
            //==============================================================================
            lblSalesDept.Visible = false;
            // The sales department and area boxes start hidden on every request. They are shown
            // only in single-quote mode, where GetSQL fills them from the header.
            txtSalesDept.Visible = false;
            lblSalesArea.Visible = false;
            txtSalesArea.Visible = false;

            if (!PageParam.GetRTrimString("BJDID").Equals(""))
            {
                // In single-quote mode every row shares one header, so the header columns are
                // hidden. The department and area are shown once above the grid instead.
                grdContentGrid.FindColumnByFieldName("XLXSBJDMX_BJDID").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_BJRQ").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_WPID").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_TXY").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_KH").Visible = false;
                grdContentGrid.FindColumnByFieldName("XMD").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_XMMC").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_XSBMID").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_XSQYID").Visible = false;



                lblSalesDept.Visible = true;
                txtSalesDept.Visible = true;
                lblSalesArea.Visible = true;
                txtSalesArea.Visible = true;

                //当前用户可反馈
                string sDCLR;
                // The awaiter test matches only a comma-wrapped list. For user 34, the text
                // ',12,34,' contains ',34,', while '12,34' would not.
                sDCLR = GetBJDDCLR(PageParam.GetRTrimString("BJDID"));

                if (sDCLR.Contains("," + tSession.UserId + ","))
                {
                    // Checkboxes and batch setting are offered only while the quote has no BJD row
                    // yet or append mode is on. btnRefreshZT_Click applies the same rule and can
                    // also switch them back off.
                    if (!CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from BJD where BJD_BJDID='{0}'", SqlQuote(PageParam.GetRTrimString("BJDID")))) || txtAppendFeedback.Value == "Y")   //报价单没反馈时可以设置 //追加反馈时可以设置
                    {
                        grdContentGrid.CheckBox = true;
                        btnBatchSet.Visible = true;
                    }
                }
                else
                {
                    // Users who are not awaiters of the quote cannot confirm feedback from this
                    // page.
                    btnQuoteConfirm.Enabled = false;
                }

                //报价单反馈状态
                bool bBJDFKZT = GetBJDFKZT(PageParam.GetRTrimString("BJDID"));
                // Even for an awaiter, batch setting and confirming stay disabled unless
                // GetBJDFKZT finds the header's workflow step to be '0030'.
                if (!bBJDFKZT)
                {
                    btnBatchSet.Enabled = false;
                    btnQuoteConfirm.Enabled = false;
                }
            }
            btnCF.Visible = false;
            btnCancelSplit.Visible = false;
            // The split and cancel-split buttons need both single-quote mode and PolicySurcharge
            // set to 'Y'. That is the same flag under which GetSQL joins the split table
            // XLXSBJFKCFMX.
            if (!PageParam.GetRTrimString("BJDID").Equals("") && xlxsbjpz.PolicySurcharge =="Y")
            {
                btnCF.Visible = true;
                btnCancelSplit.Visible = true;
            }
            // Once a BJD row exists, the split buttons stay visible but are disabled unless append
            // mode is on.
            if (CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from BJD where BJD_BJDID='{0}'", SqlQuote(PageParam.GetRTrimString("BJDID")))) && txtAppendFeedback.Value != "Y")
            {
                btnCF.Enabled = false;
                btnCancelSplit.Enabled = false;
            }


            //判断是否启用能效等级
            if (TableCache.DSActiveModule.IsActiveModule(102577006))
            {
                grdContentGrid.FindColumnByFieldName("XDXLBZ").Visible = true;
            }
            else
            {
                grdContentGrid.FindColumnByFieldName("XDXLBZ").Visible = false;
            }
            // Runs after the toolbar, column and DataKeyNames settings above and before the first
            // query below.
            base.InitPage();


            if (!PageParam.GetRTrimString("BJDID").Equals(""))
            {
                // Double-clicking a row does nothing in single-quote mode; editing goes through
                // the cell links instead.
                ModuleGV.OnClientDblClick = "return false;";
            }

            if (!IsPostBack)
            {
                // In single-quote mode the list is loaded immediately. In list mode it loads only
                // when IsDefaultExecute is set.
                if (!PageParam.GetRTrimString("BJDID").Equals(""))
                {
                    //根据传入的报价单号查询 物料非确认状态修改用
                    this.Master_OnStandardQuery(null, null);
                }
                else
                { 
                    if (this.IsDefaultExecute)
                    { 
                        Master_OnStandardQuery(null, null);
                    } 
                }
                // txtNeedConfirm starts as 'N'. btnPLSZ_Click hands its ClientID to the batch
                // feedback dialog, and btnRefreshAndQR_Click calls btnBJDQR_Click only when the
                // field holds 'Y'.
                txtNeedConfirm.Value = "N";
            }
            // Supplies the department lookup items for the XLXSBJD_XSBMID column from BM, on every
            // request.
            TGtGridView.SetGrdColItems("DBERP", grdContentGrid.FindColumnExByFieldName("XLXSBJD_XSBMID"), "select BM_BMID,BM_MC as Name from BM ");

        }

        /// <summary>
        /// The query text is rebuilt on every search because it depends on the criteria, the page
        /// parameters, the quotation config and append mode. Binding happens after the base handler
        /// has run.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TWorkflow workflow = new TWorkflow(tSession, null);
                // Cell indexes count the checkbox column when it is shown, so one is added while
                // CheckBox is true.
                int iWPIDIndex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSBJD_WPID")) + (grdContentGrid.CheckBox ? 1 : 0);
                // GetWPName receives the workflow id from DataKeys and the cell's current position
                // text; its result replaces the text.
                e.Row.Cells[iWPIDIndex].Text = workflow.GetWPName(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WFID"].ToString().Trim(), e.Row.Cells[iWPIDIndex].Text);

                // ColorXH is the row_number over quote headers in GetSQL, so all lines of one
                // quote share a value. Lines of even-numbered quotes turn light blue; for quotes
                // 1, 2 and 3, the bands are white, blue, white.
                if (CMISproConvert.StrToFloat(grdContentGrid.DataKeys[e.Row.RowIndex]["ColorXH"].ToString()) % 2 == 0)
                {
                    e.Row.BackColor = System.Drawing.Color.LightBlue;
                }

                // These indexes are taken without the checkbox offset. The offset is added further
                // down, only on the path that writes links.
                int xlxhidindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSBJDMX_XDXLXHID"));
                int xlbzidindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XDXLBZ"));
                int zbindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSBJDMX_ZB"));
                int zbslindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("ZBSL"));
                int zbjeindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("ZBJE"));
                int ysindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("YS"));
                int wlidindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("WLID"));

                int dzscindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSBJDMX_DZSC"));

                bool bCanClcikLink = false;
                // In single-quote mode, unless WLQS is 'Y', permission comes from the row's own
                // awaiter list. Otherwise CanClcikLink checks the workflow step and the product's
                // responsible person, which means database queries for every row.
                if (!PageParam.GetRTrimString("BJDID").Equals("") && PageParam.GetRTrimString("WLQS")!="Y")   //按报价单打开时按待处理人判断
                    bCanClcikLink = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WFAWAITER"].ToString().Trim().Contains("," + tSession.UserId + ",");
                else
                    bCanClcikLink = CanClcikLink(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim());
                if (bCanClcikLink)
                {
                    // In single-quote mode, the awaiter test above and the BJD check below match
                    // the conditions under which Page_Load and btnRefreshZT_Click turn on the
                    // checkbox column. Adding one therefore keeps each index on its cell.
                    if (!PageParam.GetRTrimString("BJDID").Equals(""))
                    {
                        xlxhidindex = xlxhidindex + 1;
                        xlbzidindex = xlbzidindex + 1;
                        zbindex = zbindex + 1;
                        zbslindex = zbslindex + 1;
                        zbjeindex = zbjeindex + 1;
                        ysindex = ysindex + 1;
                        wlidindex = wlidindex + 1;

                        dzscindex = dzscindex + 1;
                    }
                    // sCFXH is the row's XLXSBJFKCFMX_CFXH value, which is 0 when PolicySurcharge
                    // is off. It is passed on to the win-status and material links.
                    string sBJDID = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim();
                    string sCFXH = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJFKCFMX_CFXH"].ToString().Trim();
                    // Links are written only while the quote has no BJD row or append mode is on.
                    // Otherwise these cells keep their bound text.
                    if (!CMISproDataBase.ExistsRecord("DBERP", String.Format("select 1 from BJD where BJD_BJDID='{0}'", SqlQuote(sBJDID))) || txtAppendFeedback.Value == "Y")  //报价单没反馈时可以编辑 //追加反馈操作可以编辑
                    {
                        string sXSLXValue = e.Row.Cells[xlxhidindex].Text.Trim();
                        if (sXSLXValue.Equals(""))
                        {
                            // Three non-breaking spaces give an empty cell visible text that can
                            // be clicked.
                            sXSLXValue = "&nbsp;&nbsp;&nbsp;";
                        }
                        string sXSBZValue = e.Row.Cells[xlbzidindex].Text.Trim();
                        if (sXSBZValue.Equals(""))
                        {
                            sXSBZValue = "&nbsp;&nbsp;&nbsp;";
                        }
                        //线型、下单标准加链接修改
                        e.Row.Cells[xlxhidindex].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClick('XDXH','{0}','{1}') \"><U>" + sXSLXValue + "</U></A>", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim());
                        e.Row.Cells[xlbzidindex].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClick('XDBZ','{0}','{1}') \"><U>" + sXSBZValue + "</U></A>", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim());

                        //生产类型链接修改
                        e.Row.Cells[dzscindex].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClick('DZSC','{0}','{1}') \"><U>" + e.Row.Cells[dzscindex].Text.Trim() + "</U></A>", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim());
                        //中标状态链接修改
                        e.Row.Cells[zbindex].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClickZB('ZB','{0}','{1}','{2}') \"><U>" + e.Row.Cells[zbindex].Text.Trim() + "</U></A>", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim(), sCFXH);
                        // Quantity and amount pass through XLBJDUtils.strPadRight with 3 and 2
                        // before being wrapped. These are the same calls used below for rows
                        // without links.
                        e.Row.Cells[zbslindex].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClickZB('ZBSL','{0}','{1}','{2}') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[zbslindex].Text.Trim(), 3) + "</U></A>", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim(), sCFXH);
                        e.Row.Cells[zbjeindex].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClickZB('ZBJE','{0}','{1}','{2}') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[zbjeindex].Text.Trim(), 2) + "</U></A>", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim(), sCFXH);
                        //线材颜色链接修改
                        if (sCFXH.Equals("") || sCFXH.Equals("0"))
                        {
                            e.Row.Cells[ysindex].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"CellClick('YS','{0}','{1}') \"><U>" + e.Row.Cells[ysindex].Text.Trim() + "</U></A>", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim());
                        }
                        //物料链接修改
                        string sWLValue = e.Row.Cells[wlidindex].Text.Trim();
                        if (sWLValue.Equals(""))
                        {
                            sWLValue = "&nbsp;&nbsp;&nbsp;";
                        }
                        // WLTZClick receives four values: the quote id, the line number, the
                        // resolved WLID from DataKeys and the split value.
                        e.Row.Cells[wlidindex].Text = string.Format("<A href='#' style=\"color:blue;\" onclick=\"WLTZClick('WLID','{0}','{1}','{2}','{3}') \"><U>" + sWLValue + "</U></A>", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim(), grdContentGrid.DataKeys[e.Row.RowIndex]["WLID"].ToString().Trim(), sCFXH);
                    }
                }
                else
                {
                    //不可编辑时格式化中标数量和中标金额的显示
                    e.Row.Cells[zbslindex].Text = XLBJDUtils.strPadRight(e.Row.Cells[zbslindex].Text.Trim(), 3);
                    // Rows without link permission get the same padding as linked rows, so the
                    // displayed numbers look alike.
                    e.Row.Cells[zbjeindex].Text = XLBJDUtils.strPadRight(e.Row.Cells[zbjeindex].Text.Trim(), 2);
                }

                //格式化销售区域
                try
                {
                    // The sales area cell shows the name of every level of the area code, joined
                    // with '-'. Level lengths come from option XSKHS001. Any exception in this
                    // block is caught and ignored, so the row still binds.
                    TDatabase database = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder tSql = new SqlBuilder(database);

                    string sMBZH = "";     //编码模板组合
                    string YZHID = "";     //名称组合
                    int xsqyindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSBJD_XSQYID"));
                    string XSQYID = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_XSQYID"].ToString().Trim();
                    int iZjz = 0;   //区域级数
                    int len = XSQYID.Length;    //原值长度
                    if (XSQYID.Equals(""))
                    {
                        e.Row.Cells[xsqyindex].Text = "";
                    }
                    else
                    {
                        // An empty option falls back to the template 2-2-2-2-2, which has five
                        // levels of two characters each.
                        if (GetOption("XSKHS001").Equals(""))
                        {
                            sMBZH = "2-2-2-2-2";
                        }
                        else
                        {
                            sMBZH = GetOption("XSKHS001").Trim();
                        }
                        List<string> sMBList = new List<string>(sMBZH.Split('-'));

                        //计算销售区域有几级
                        for (int i = 0; i < sMBList.Count; i++)
                        {
                            // Finds the level whose cumulative length equals the code length. With
                            // 2-2-2-2-2 and a six-character code, the remaining length goes 6,
                            // then 4, then 2, matching at i=2, so iZjz is 3.
                            if (CMISproConvert.StrToInt(sMBList[i]) == len)
                            {
                                iZjz = i + 1;
                                break;
                            }
                            else
                            {
                                // Unmatched lengths keep shrinking. A five-character code goes 5,
                                // 3, 1, -1 and never equals 2, so iZjz stays 0 and the cell is
                                // left blank.
                                len = len - CMISproConvert.StrToInt(sMBList[i]);
                            }
                        }

                        //销售区域为空，或者长度异常的不显示了。
                        if (iZjz == 0) { e.Row.Cells[xsqyindex].Text = ""; }
                        else
                        {
                            int len2 = XSQYID.Length;    //原值长度  
                            string sQYMC = "";       //当前级别的区域代码
                            // Walks from the full code down to the shortest prefix. For the
                            // six-character example it looks up the first 6, 4 and 2 characters,
                            // one query each, and prepends each name found, giving
                            // level1-level2-level3.
                            for (int i = iZjz; i > 0; i--)
                            {
                                sQYMC = XSQYID.Substring(0, len2);
                                tSql.Clear();
                                tSql.Add("select XSQY_XSQYMC from XSQY where XSQY_XSQYID =:pXSQYID ");
                                tSql.ParamByName("pXSQYID").Value = sQYMC;
                                DataSet ds = database.OpenDataSet(tSql);
                                // A prefix with no XSQY row adds nothing, so missing levels are
                                // left out of the joined text.
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    if (YZHID == "")
                                    {
                                        YZHID = ds.Tables[0].Rows[0]["XSQY_XSQYMC"].ToString().Trim();
                                    }
                                    else
                                    {
                                        YZHID = ds.Tables[0].Rows[0]["XSQY_XSQYMC"].ToString().Trim() + "-" + YZHID;
                                    }
                                }
                                // Shortens the prefix by the length of the level just handled,
                                // which is template entry i-1.
                                len2 = len2 - CMISproConvert.StrToInt(sMBList[i - 1]);
                            }
                            e.Row.Cells[xsqyindex].Text = YZHID;
                        }
                    }
                }
                catch { }

                //设置功能链接值
                LinkPageParam.UMID = 100860000;
                // These per-row link parameters are set before the base handler runs for the same
                // row.
                LinkPageParam.AddString("WFID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WFID"].ToString().Trim());
                LinkPageParam.AddString("WFINST", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WFINST"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJD_BJDID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Rebuilds the query text, as the standard query does, and clears the selection before the
        /// base paging logic. The refresh handlers call this with null arguments to rebind after a
        /// change.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Builds the grid query as text: an inner header set BJD and an inner detail set tmpMX,
        /// tied on quote id, plus material, contract, order and return joins. Besides returning the
        /// SQL, it sets btnQuoteConfirm visibility, adds named parameters to entity.Param and fills
        /// the sales department and area boxes.
        /// </summary>
        private string GetSQL()
        {
            // EffectiveWithdrawalCap picks the material lookup. 'Y' and 'X' prefer c over a, and
            // other values prefer a over c. 'Z' and 'X' join without the standard and color keys;
            // other values join with the standard key, and also with color when bSfYCG is true.
            string sWLQSSX = XLBJDUtils.GetQuotationConfig(100860046).EffectiveWithdrawalCap.Trim();

            //查询条件中包含型号、规格、电压等级或标准类型时隐藏报价单确认按钮
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()) || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim())
                || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()) || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("ST").Value.Trim()))
            {
                // Confirm is hidden when any model, specification, voltage or standard filter is
                // set. This must run before the workflow clause further down, which tests this
                // visibility.
                btnQuoteConfirm.Visible = false;
            }
            else
                btnQuoteConfirm.Visible = true;



            bool bSfYCG = false;

            // Any row in XLXSBJCPYS adds the color key to both material lookups in the branch that
            // is neither Z nor X.
            if (CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJCPYS_CPYT from XLXSBJCPYS where 1=1"))
            {
                bSfYCG = true;
            }

            StringBuilder strB = new StringBuilder();
            // The output columns include every DataKeyNames entry plus display-only columns such
            // as WLXX and the contract, order and return ids.
            strB.AppendLine("select ColorXH,XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,YS,");
            strB.AppendLine("       XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLJGCZBML_FZR,XLXSBJDMX_WLZDR,XLXSBJDMX_WLZDSJ,XLXSBJDMX_BZ,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ,");
            strB.AppendLine("       case when isnull(XLXSBJDMX_DZSC,'N') = 'Y' then '定制生产' else '非定制生产' end as XLXSBJDMX_DZSC,XLXSBJDMX_BJWS,XLXSBJDMX_ZB,ZBSL,ZBJE,");
            strB.AppendLine("       XLXSBJD_BJRQ,XLXSBJD_TXY,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_WFID,XLXSBJD_WPID,XLXSBJD_WFINST,XLXSBJD_WFAWAITER,XMD,");
            if (sWLQSSX == "Y" || sWLQSSX == "X")
            {
                // WLID takes the line's own XLXSBJDMX_WLID, then c.minWLID, then a.minWLID;
                // isnull(x,' ') <> ' ' treats both null and blank as missing. WLXX joins name,
                // spec, TZ and CL from the same source, separated by two spaces.
                strB.AppendLine("       case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(c.minWLID,' ') <> ' ' then c.minWLID else a.minWLID end as WLID,");
                strB.AppendLine("       case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then ");
                strB.AppendLine("       rtrim(rtrim(rtrim(rtrim(isnull(wlb.WL_MC,' '))||'  '||rtrim(isnull(wlb.WL_GG,' ')))||'  '||rtrim(isnull(wlb.WL_TZ,' ')))||'  '||rtrim(isnull(wlb.WL_CL,' '))) ");
                strB.AppendLine("       when isnull(c.minWLID,' ') <> ' ' then ");
                strB.AppendLine("       rtrim(rtrim(rtrim(rtrim(isnull(wlc.WL_MC,' '))||'  '||rtrim(isnull(wlc.WL_GG,' ')))||'  '||rtrim(isnull(wlc.WL_TZ,' ')))||'  '||rtrim(isnull(wlc.WL_CL,' '))) ");
                strB.AppendLine("       else ");
                strB.AppendLine("       rtrim(rtrim(rtrim(rtrim(isnull(wla.WL_MC,' '))||'  '||rtrim(isnull(wla.WL_GG,' ')))||'  '||rtrim(isnull(wla.WL_TZ,' ')))||'  '||rtrim(isnull(wla.WL_CL,' '))) ");
                strB.AppendLine("       end as WLXX, ");                
            }
            else
            {
                // Same chain, but a is checked before c, matching the lookup priority chosen
                // above.
                strB.AppendLine("       case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(a.minWLID,' ') <> ' ' then a.minWLID else c.minWLID end as WLID,");
                strB.AppendLine("       case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then ");
                strB.AppendLine("       rtrim(rtrim(rtrim(rtrim(isnull(wlb.WL_MC,' '))||'  '||rtrim(isnull(wlb.WL_GG,' ')))||'  '||rtrim(isnull(wlb.WL_TZ,' ')))||'  '||rtrim(isnull(wlb.WL_CL,' '))) ");
                strB.AppendLine("       when isnull(a.minWLID,' ') <> ' ' then ");
                strB.AppendLine("       rtrim(rtrim(rtrim(rtrim(isnull(wla.WL_MC,' '))||'  '||rtrim(isnull(wla.WL_GG,' ')))||'  '||rtrim(isnull(wla.WL_TZ,' ')))||'  '||rtrim(isnull(wla.WL_CL,' '))) ");
                strB.AppendLine("       else ");
                strB.AppendLine("       rtrim(rtrim(rtrim(rtrim(isnull(wlc.WL_MC,' '))||'  '||rtrim(isnull(wlc.WL_GG,' ')))||'  '||rtrim(isnull(wlc.WL_TZ,' ')))||'  '||rtrim(isnull(wlc.WL_CL,' '))) ");
                strB.AppendLine("       end as WLXX, ");                
            }

            strB.AppendLine("       XLBZ,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID,XDXLBZ, ");
            // Contract, order and return ids are shown only when their own WPID equals 'ZZZZ';
            // otherwise the column shows a blank.
            strB.AppendLine("       case when isnull(HT_HTBH,' ') = ' ' or isnull(HT_WPID,' ') <> 'ZZZZ' then ' ' else HT_HTBH end as HT_HTBH, ");
            strB.AppendLine("       case when isnull(SO_SOID,' ') = ' ' or isnull(SO_WPID,' ') <> 'ZZZZ' then ' ' else SO_SOID end as SO_SOID, ");
            strB.AppendLine("       case when isnull(SOTH_THDID,' ') = ' ' or isnull(SOTH_WPID,' ') <> 'ZZZZ' then ' ' else SOTH_THDID end as SOTH_THDID, ");
            strB.AppendLine("       XLXSBJD_XSBMID,XLXSBJD_XSQYID ");
            // Without PolicySurcharge, the constant 0 keeps XLXSBJFKCFMX_CFXH available as a data
            // key.
            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
            {
                strB.AppendLine("       ,isnull(XLXSBJFKCFMX_CFXH,0) as XLXSBJFKCFMX_CFXH ");
            }
            else
            {
                strB.AppendLine("       ,0 as XLXSBJFKCFMX_CFXH ");
            }

            strB.AppendLine("from ");
            strB.AppendLine("(");
            strB.AppendLine(" select ");
            // ColorXH numbering uses the same ordering option as the final ORDER BY, so the color
            // bands follow the display order. An unknown PXFS falls back to date ascending in both
            // places.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价单号"))
            {
                strB.AppendLine(" row_number() over(order by XLXSBJD_BJDID) as ColorXH, ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价日期倒序↓"))
            {
                strB.AppendLine(" row_number() over(order by XLXSBJD_BJRQ DESC,XLXSBJD_BJDID) as ColorXH, ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价日期正序↑"))
            {
                strB.AppendLine(" row_number() over(order by XLXSBJD_BJRQ,XLXSBJD_BJDID) as ColorXH, ");
            }
            else
            {
                strB.AppendLine(" row_number() over(order by XLXSBJD_BJRQ,XLXSBJD_BJDID) as ColorXH, ");
            }
            strB.AppendLine("        XLXSBJD_BJDID,XLXSBJD_BJRQ,XLXSBJD_TXY,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_WFID,XLXSBJD_WPID,XLXSBJD_WFINST,XLXSBJD_WFAWAITER, ");
            // XMD is the province alone when the region's XZQH_FID is '86'. Otherwise it is the
            // parent region's province followed by the region's city.
            strB.AppendLine(" case when isnull(xmd1.XZQH_FID,' ')='86' then isnull(xmd1.XZQH_PROVINCE,' ') else rtrim(isnull(xmd2.XZQH_PROVINCE,' '))||rtrim(isnull(xmd1.XZQH_CITY,' ')) end as XMD,XLXSBJD_XSBMID,XLXSBJD_XSQYID ");
            strB.AppendLine(" from XLXSBJD ");
            strB.AppendLine(" left join XZQH xmd1 on xmd1.XZQH_XZQHID=XLXSBJD_XZQHID");
            strB.AppendLine(" left join XZQH xmd2 on xmd2.XZQH_XZQHID=xmd1.XZQH_FID");
            strB.AppendLine(" where 1=1 ");
            // Only headers with a blank XLXSBJD_YWLX are listed.
            strB.AppendLine(" and isnull(XLXSBJD_YWLX,' ') = ' ' ");

            // In single-quote mode with confirm visible, the header must be at WPID 'ZZZZ' or at
            // the position that WFGetYHSWID returns for step '0030' of workflow XLXSBJ_BJD.
            // Otherwise no rows come back.
            if (btnQuoteConfirm.Visible && !PageParam.GetRTrimString("BJDID").Equals("") )
            {
                TWorkflow workflow = new TWorkflow(tSession, null);
                workflow.UMID = 100860000;
                workflow.CurUserID = tSession.UserId;
                string sWFID = workflow.GetWFID("XLXSBJ_BJD");
                string sWPID = TWorkflow.Utils.WFGetYHSWID(sWFID, "0030");
                strB.AppendLine("   and (isnull(XLXSBJD_WPID,' ')='ZZZZ' ");
                strB.AppendLine("   or " + CMISproDataBase.GetWhereEqual("XLXSBJD_WPID", sWPID));
                strB.AppendLine(" ) ");
            }

            if (!PageParam.GetRTrimString("BJDID").Equals(""))
            {
                // Single-quote mode matches the quote id exactly and skips every list filter in
                // the else branch. The detail filters after tmpMX still apply.
                strB.AppendLine(" and XLXSBJD_BJDID = :pBJDID "); 
                entity.Param.Add("pBJDID", PageParam.GetRTrimString("BJDID"));
            }
            else
            {
                // List mode shows only headers that have at least one detail line.
                strB.AppendLine("   and exists(select 1 from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID)");
                //报价日期范围设置
                if (CurQueryEntity.FieldByName("BJRQFW").Value.Trim().Equals("1"))
                {
                    DateTime beginday = DateTime.Now;
                    // DayOfWeek formatted with 'd' gives 0 for Sunday through 6 for Saturday, and
                    // (d+6)%7 is the number of days since Monday. Wednesday (3) goes back 2 days,
                    // Sunday (0) goes back 6, and lastday is the following Sunday.
                    DateTime firstday = beginday.AddDays(-((Convert.ToInt32(beginday.DayOfWeek.ToString("d")) + 6) % 7));
                    DateTime lastday=firstday.AddDays(6);
                    strB.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", firstday.ToShortDateString(),lastday.ToShortDateString(), DateTimeType.dyyMMddhhmm, DateTimeType.dyyMMddhhmm));
                }
                else if (CurQueryEntity.FieldByName("BJRQFW").Value.Trim().Equals("2"))
                {
                    DateTime now = DateTime.Now;
                    // First and last day of the current month. On day 17, AddDays(-16) reaches day
                    // 1, and one month later minus one day is the month's last day.
                    DateTime firstday = now.AddDays(1 - now.Day);
                    DateTime lastday = firstday.AddMonths(1).AddDays(-1);
                    strB.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", firstday.ToShortDateString(), lastday.ToShortDateString(), DateTimeType.dyyMMddhhmm, DateTimeType.dyyMMddhhmm));
                }
                else if (CurQueryEntity.FieldByName("BJRQFW").Value.Trim().Equals("3"))
                {
                    DateTime now = DateTime.Now;
                    DateTime firstday = now.AddDays(1 - now.Day);
                    DateTime lastday = firstday.AddMonths(1).AddDays(-1);
                    // '3' moves the start two months back, covering three calendar months. '4'
                    // below moves it five back, covering six.
                    strB.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", firstday.AddMonths(-2).ToShortDateString(), lastday.ToShortDateString(), DateTimeType.dyyMMddhhmm, DateTimeType.dyyMMddhhmm));
                }
                else if (CurQueryEntity.FieldByName("BJRQFW").Value.Trim().Equals("4"))
                {
                    DateTime now = DateTime.Now;
                    DateTime firstday = now.AddDays(1 - now.Day);
                    DateTime lastday = firstday.AddMonths(1).AddDays(-1);
                    strB.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", firstday.AddMonths(-5).ToShortDateString(), lastday.ToShortDateString(), DateTimeType.dyyMMddhhmm, DateTimeType.dyyMMddhhmm));
                }
                else if (CurQueryEntity.FieldByName("BJRQFW").Value.Trim().Equals("ALL"))
                {
                    strB.AppendLine(" and 1=1");
                }
                else
                {
                    // Any other BJRQFW value, including an empty one, yields no rows.
                    strB.AppendLine(" and 1<>1");
                }

                //查询范围
                if (CurQueryEntity.FieldByName("CXFW").Value.Trim().Equals("WQR"))
                {
                    // CXFW 'WQR' keeps quotes without a BJD row and 'YQR' keeps those with one.
                    // 'ALL' and any other value add no condition.
                    strB.AppendLine(" and not exists(select 1 from BJD where BJD_BJDID=XLXSBJD_BJDID) ");
                }
                else if (CurQueryEntity.FieldByName("CXFW").Value.Trim().Equals("YQR"))
                {
                    strB.AppendLine(" and exists(select 1 from BJD where BJD_BJDID=XLXSBJD_BJDID) ");
                }
                else if (CurQueryEntity.FieldByName("CXFW").Value.Trim().Equals("ALL"))
                {
                    strB.AppendLine(" and 1=1 ");
                }

                if (!CurQueryEntity.FieldByName("BJDID").Value.Trim().Equals(""))
                {
                    strB.AppendLine(" and XLXSBJD_BJDID like :pBJDID ");
                    // Substring match on the id. The same parameter name pBJDID serves the exact
                    // match in single-quote mode, but only one of the two branches runs.
                    entity.Param.Add("pBJDID", "%" + CurQueryEntity.FieldByName("BJDID").Value.Trim() + "%");
                }
                // The explicit range BJRQS to BJRQZ is added on top of the BJRQFW range, so a
                // quote must satisfy both.
                strB.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(), CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim(), DateTimeType.dyyMMddhhmm, DateTimeType.dyyMMddhhmm));

                if (!CurQueryEntity.FieldByName("TXY").Value.Trim().Equals(""))
                {
                    strB.AppendLine(" and XLXSBJD_TXY=:pTXY ");
                    entity.Param.Add("pTXY", CurQueryEntity.FieldByName("TXY").Value.Trim());
                }

                if (!CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
                {
                    strB.AppendLine(" and XLXSBJD_KH like :pKH ");
                    entity.Param.Add("pKH", "%" + CurQueryEntity.FieldByName("KH").Value.Trim() + "%");
                }

                if (!CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
                {
                    strB.AppendLine(" and XLXSBJD_XMMC like :pXM ");
                    entity.Param.Add("pXM", "%" + CurQueryEntity.FieldByName("XM").Value.Trim() + "%");
                }
                if (!CurQueryEntity.FieldByName("BMID").Value.Trim().Equals(""))
                {
                    strB.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", CurQueryEntity.FieldByName("BMID").Value.Trim()));
                }
                if (!CurQueryEntity.FieldByName("XSQY").Value.Trim().Equals(""))
                {
                    strB.AppendLine(" and " + CMISproDataBase.GetWhereLead("XLXSBJD_XSQYID", CurQueryEntity.FieldByName("XSQY").Value.Trim()));
                }
            }
            // The header and detail derived tables are comma-joined. The WHERE clause at the end
            // ties them on quote id.
            strB.AppendLine(") BJD,");
            strB.AppendLine(" ( ");
            strB.AppendLine("select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_DZSC,");
            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
            {
                // With PolicySurcharge 'Y', each split row becomes its own output row, and each
                // split value replaces the line value when present. A null split quantity, for
                // instance, falls through isnull(...,-1)=-1 to the line's ZBSL.
                strB.AppendLine(" XLXSBJFKCFMX_CFXH,CASE WHEN ISNULL(XLXSBJFKCFMX_XLYSID,' ')=' ' THEN XLXSBJDMX_XLYSID ELSE XLXSBJFKCFMX_XLYSID END AS XLXSBJDMX_XLYSID, ");
                strB.AppendLine(" CASE WHEN ISNULL(XLXSBJFKCFMX_WLID,' ')=' ' THEN XLXSBJDMX_WLID ELSE XLXSBJFKCFMX_WLID END AS XLXSBJDMX_WLID, ");
                strB.AppendLine(" case when isnull(CASE WHEN ISNULL(XLXSBJFKCFMX_XLYSID,' ')=' ' THEN XLXSBJDMX_XLYSID ELSE XLXSBJFKCFMX_XLYSID END,' ') = ' ' then ' ' else XLYSB_XLYSMC end as YS, ");
                strB.AppendLine(" CASE WHEN ISNULL(XLXSBJFKCFMX_ZBSL,-1)=-1 THEN XLXSBJDMX_ZBSL ELSE XLXSBJFKCFMX_ZBSL END as ZBSL,");
                strB.AppendLine(" CASE WHEN ISNULL(XLXSBJFKCFMX_ZBJE,-1)=-1 THEN XLXSBJDMX_ZBJE ELSE XLXSBJFKCFMX_ZBJE END as ZBJE, ");
                strB.AppendLine(" CASE WHEN ISNULL(XLXSBJFKCFMX_CFSL,-1)=-1 THEN XLXSBJDMX_BJSL ELSE XLXSBJFKCFMX_CFSL END AS XLXSBJDMX_BJSL,");
            }
            else
            {
                strB.AppendLine(" XLXSBJDMX_XLYSID,XLXSBJDMX_WLID,case when isnull(XLXSBJDMX_XLYSID,' ') = ' ' then ' ' else XLYSB_XLYSMC end as YS,XLXSBJDMX_ZBSL as ZBSL,XLXSBJDMX_ZBJE as ZBJE,XLXSBJDMX_BJSL,");
            }                           
            strB.AppendLine("       XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,isnull(XLJGCZBML_FZR,' ') as XLJGCZBML_FZR,XLXSBJDMX_WLZDR,XLXSBJDMX_WLZDSJ,XLXSBJDMX_BZ,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ,");
            // Win codes Y, P, N, F and Q are turned into labels here. The outer filters on
            // XLXSBJDMX_ZB further down therefore compare against the labels, not the codes.
            strB.AppendLine("       XLXSBJDMX_BJWS,case isnull(XLXSBJDMX_ZB,' ') when 'Y' then '全部中标' when 'P' then '部分中标' when 'N' then '未中标' when 'F' then '废标' when 'Q' then '弃标' else ' ' end as XLXSBJDMX_ZB,");
            // The standard is shown as id|type name, or as a blank when the line has no standard.
            strB.AppendLine("       case isnull(XLXSBJDMX_XLBZID,' ') when ' ' then ' ' else rtrim(XLXSBJDMX_XLBZID)||'|'||A.XLBZ_XLBZLXMC end as XLBZ,  ");
            strB.AppendLine("       XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID,case isnull(XLXSBJDMX_XDXLBZID,' ') when ' ' then ' ' else rtrim(XLXSBJDMX_XDXLBZID)||'|'||B.XLBZ_XLBZLXMC end as XDXLBZ ");
            strB.AppendLine(" from XLXSBJDMX ");

            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                strB.AppendLine("left join XLXSBJFKCFMX on XLXSBJFKCFMX_BJDID= XLXSBJDMX_BJDID AND XLXSBJFKCFMX_BJDXH= XLXSBJDMX_XH ");

            strB.AppendLine("left join XLBZ A on A.XLBZ_XLBZID= XLXSBJDMX_XLBZID ");
            strB.AppendLine("left join XLBZ B on B.XLBZ_XLBZID= XLXSBJDMX_XDXLBZID ");
            if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                strB.AppendLine("left join XLYSB on XLYSB_XLYSID=CASE WHEN ISNULL(XLXSBJFKCFMX_XLYSID,' ')=' ' THEN XLXSBJDMX_XLYSID ELSE XLXSBJFKCFMX_XLYSID END ");
            else
                strB.AppendLine("left join XLYSB on XLYSB_XLYSID=XLXSBJDMX_XLYSID ");


            // The XLXSCLQD row matched on model, spec, standard and voltage with WPID 'ZZZZ' leads
            // to XLJGCZBML. Its FZR is the responsible person used by the BXSTRFZCP filter and by
            // CanClcikLink.
            strB.AppendLine("left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID and XLXSCLQD_WPID='ZZZZ' ");
            strB.AppendLine("left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID ");
            strB.AppendLine(" ) tmpMX");
            // XLXSBJXLGGTHB maps the line's XLGGID to XLXSBJXLGGTHB_XLGGIDCH, which both material
            // lookups and the specification filter compare against.
            strB.AppendLine("left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");

            if (sWLQSSX == "Z" || sWLQSSX == "X")
            {
                // c is the smallest WLID in XLXSBJXDWL per order model, mapped spec and voltage,
                // counting only WL rows whose WL_TYBZ is not 'Y'.
                strB.AppendLine("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID ");
                strB.AppendLine("            from XLXSBJXDWL");
                strB.AppendLine("           where 1=1");
                strB.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')"); 
                strB.AppendLine("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_DYDJID");
                strB.AppendLine("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH  and c.DYDJID=XLXSBJDMX_DYDJID ");
                // a is the smallest active WLID in XLXLB per model, spec and voltage. Models that
                // have XSBJXHTH rows appear under XSBJXHTH_BJXLXHID and the others under their own
                // id; union all merges the two sets.
                strB.AppendLine("left join (select XSBJXHTH_BJXLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_DYDJID as DYDJID, minWLID ");
                strB.AppendLine("            from ( ");
                strB.AppendLine("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID,min(XLXLB_WLID)as minWLID ");
                strB.AppendLine("            from XLXLB ");
                strB.AppendLine("            where 1=1 ");
                strB.AppendLine("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                strB.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')"); 
                strB.AppendLine("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )");
                strB.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID ");
                strB.AppendLine("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                strB.AppendLine("            union all ");
                strB.AppendLine("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID)as minWLID  ");
                strB.AppendLine("            from XLXLB  ");
                strB.AppendLine("            where isnull(XLXLB_TYBZ,' ')<>'Y'   ");
                strB.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')   ");
                strB.AppendLine("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )   ");
                strB.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID   ");
                strB.AppendLine("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.DYDJID=XLXSBJDMX_DYDJID ");

            }
            else
            {
                if (bSfYCG)
                {
                    // The same two lookups, keyed additionally by order standard and, when bSfYCG
                    // is true, by color.
                    strB.AppendLine("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,XLXSBJXDWL_XLYSID as XLYSID,min(XLXSBJXDWL_WLID) as minWLID ");
                    strB.AppendLine("            from XLXSBJXDWL");
                    strB.AppendLine("           where 1=1");
                    strB.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    strB.AppendLine("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID,XLXSBJXDWL_XLYSID");
                    strB.AppendLine("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID and c.XLYSID=XLXSBJDMX_XLYSID ");
                    strB.AppendLine("left join (select XSBJXHTH_BJXLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,minWLID ");
                    strB.AppendLine("            from ( ");
                    strB.AppendLine("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID,min(XLXLB_WLID)as minWLID ");
                    strB.AppendLine("            from XLXLB ");
                    strB.AppendLine("            where 1=1 ");
                    strB.AppendLine("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    strB.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')"); 
                    strB.AppendLine("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID)");
                    strB.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID");
                    strB.AppendLine("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    strB.AppendLine("            union all");
                    strB.AppendLine("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,min(XLXLB_WLID)as minWLID ");
                    strB.AppendLine("            from XLXLB ");
                    strB.AppendLine("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                    strB.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                    strB.AppendLine("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                    strB.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID  ");
                    strB.AppendLine("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID and a.XLYSID=XLXSBJDMX_XLYSID ");
                }
                else 
                {
                    strB.AppendLine("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID ");
                    strB.AppendLine("            from XLXSBJXDWL");
                    strB.AppendLine("           where 1=1");
                    strB.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')"); 
                    strB.AppendLine("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID");
                    strB.AppendLine("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID ");
                    strB.AppendLine("left join (select XSBJXHTH_BJXLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID, minWLID ");
                    strB.AppendLine("            from ( ");
                    strB.AppendLine("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID)as minWLID ");
                    strB.AppendLine("            from XLXLB ");
                    strB.AppendLine("            where 1=1 ");
                    strB.AppendLine("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    strB.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')"); 
                    strB.AppendLine("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )");
                    strB.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID ");
                    strB.AppendLine("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    strB.AppendLine("            union all ");
                    strB.AppendLine("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID)as minWLID  ");
                    strB.AppendLine("            from XLXLB  ");
                    strB.AppendLine("            where isnull(XLXLB_TYBZ,' ')<>'Y'   ");
                    strB.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')   ");
                    strB.AppendLine("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )   ");
                    strB.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID   ");
                    strB.AppendLine("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID ");

                }   
            }
            // wla, wlb and wlc supply the WLXX text for a, for the line's own material and for c.
            strB.AppendLine("left join WL wla on wla.WL_WLID=a.minWLID ");
            strB.AppendLine("left join WL wlb on wlb.WL_WLID=XLXSBJDMX_WLID ");
            strB.AppendLine("left join WL wlc on wlc.WL_WLID=c.minWLID ");
            // Contract, order and return rows are joined by quote id and contract number. They
            // feed the display columns and the SFQDHT, SFXDD and SFFH filters.
            strB.AppendLine("left join HT on HT_BJDID = XLXSBJDMX_BJDID ");
            strB.AppendLine("left join SO on SO_HTBH = HT_HTBH ");
            strB.AppendLine("left join SOTH on SOTH_HTBH = HT_HTBH ");

            strB.AppendLine("where XLXSBJD_BJDID=XLXSBJDMX_BJDID ");

            // Append mode hides lines that already have a BJDMX row with a nonzero BJDMX_ZBSL.
            // ZJFK and GetQuoteItemsWithMaterial apply the same rule.
            if (txtAppendFeedback.Value == "Y")
            {
                strB.AppendLine(" and not exists(select 1 from BJDMX where BJDMX_BJDID=XLXSBJDMX_BJDID and BJDMX_BJDXH=XLXSBJDMX_XH and BJDMX_ZBSL<>0 ) ");
            }

            // Model filter. Without exact match it is a substring LIKE. With exact match, 'A,B'
            // goes through GetWhereEqual as the raw list, and 'A' becomes = :pXLXHID.
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    strB.AppendLine(" \r\n and XLXSBJDMX_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                string xlxhidvalue = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if(!string.IsNullOrEmpty(xlxhidvalue))
                {
                    string[] valus = xlxhidvalue.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);                
                    if(valus.Length >1)
                    {
                        strB.AppendLine(" \r\n  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XLXHID", xlxhidvalue));
                    }
                    else
                    {
                        strB.AppendLine("  \r\n and XLXSBJDMX_XLXHID = :pXLXHID ");
                        entity.Param.Add("pXLXHID", xlxhidvalue);
                    }
                }
            }

            if (!CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    strB.AppendLine("  and XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ");
                    // A '*' typed by the user is replaced with '×' before matching
                    // XLXSBJXLGGTHB_XLGGIDCH; the exact-match branch does the same.
                    entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%");
                }
            }
            else
            {
                string xlggidvalue = CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                if (!string.IsNullOrEmpty(xlggidvalue))
                {
                    string[] valus = xlggidvalue.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
                    if (valus.Length > 1)
                    {
                        strB.AppendLine("  and " + CMISproDataBase.GetWhereEqual(" XLXSBJXLGGTHB_XLGGIDCH", xlggidvalue.Replace('*', '×')));
                    }
                    else
                    {
                        strB.AppendLine("  and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        entity.Param.Add("pXLGGID", CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×"));
                    }
                }
            }

            //按照标准类型查询
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ST").Value.Trim()))
            {
                strB.AppendLine("\r\n and XLXSBJDMX_XLBZID = :pST ");
                entity.Param.Add("pST", CurQueryEntity.FieldByName("ST").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                strB.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_DYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim()));
            }
            if (CurQueryEntity.FieldByName("CXXHYBJCPBYZ").Value.Trim().Equals("True"))
            {
                // Keeps lines whose BJCP text does not contain the order model id.
                strB.AppendLine("  AND XLXSBJDMX_BJCP not like '%'||ltrim(rtrim(tmpMX.XLXSBJDMX_XDXLXHID))||'%' ");
            }
            if (CurQueryEntity.FieldByName("BXSTRFZCP").Value.Trim().ToUpper().Equals("TRUE"))
            {
                // Keeps lines with no responsible person, or whose responsible person equals the
                // session's user name.
                strB.AppendLine("  AND (isnull(XLJGCZBML_FZR,' ')=' ' or  XLJGCZBML_FZR=:pFZR ) ");
                entity.Param.Add("pFZR", tSession.UserName);
            }
            //查询找不到对应物料的中标产品
            if (CurQueryEntity.FieldByName("CXZBDWPPWL").Value.Trim().Equals("True"))
            {
                // Winning lines whose WLID chain resolves to blank. The chain uses the same
                // priority order as the select list, so the filter and the displayed WLID agree.
                if (sWLQSSX == "Y" || sWLQSSX == "X")
                    strB.AppendLine("  AND (case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(c.minWLID,' ') <> ' ' then c.minWLID  else isnull(a.minWLID,' ') end )= ' ' AND  XLXSBJDMX_ZB in ('全部中标','部分中标')   ");
                else
                    strB.AppendLine("  AND (case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(a.minWLID,' ') <> ' ' then a.minWLID  else isnull(c.minWLID,' ') end )= ' ' AND  XLXSBJDMX_ZB in ('全部中标','部分中标')   ");//未进行物料缺失修改，并且已经正常中标
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJCP").Value.Trim()))
            {
                strB.AppendLine("  AND XLXSBJDMX_BJCP like :pBJCP ");
                entity.Param.Add("pBJCP", "%" + CurQueryEntity.FieldByName("BJCP").Value.Trim() + "%");
            }
            if (CurQueryEntity.FieldByName("SFZB").Value.Trim().ToUpper().Equals("TRUE"))
            {
                strB.AppendLine("  AND XLXSBJDMX_ZB in ('全部中标','部分中标') ");
            }
            if (CurQueryEntity.FieldByName("SFQDHT").Value.Trim().ToUpper().Equals("TRUE"))
            {
                strB.AppendLine("  AND isnull(HT_HTBH,' ') <> ' ' and isnull(HT_WPID,' ') = 'ZZZZ' and isnull(HT_GD,' ') = 'Y' ");
            }
            if (CurQueryEntity.FieldByName("SFXDD").Value.Trim().ToUpper().Equals("TRUE"))
            {
                strB.AppendLine("  AND isnull(SO_SOID,' ') <> ' ' and  isnull(SO_WPID,' ') = 'ZZZZ' ");
            }
            if (CurQueryEntity.FieldByName("SFFH").Value.Trim().ToUpper().Equals("TRUE"))
            {
                strB.AppendLine("  AND isnull(SOTH_THDID,' ') <> ' ' and  isnull(SOTH_WPID,' ') = 'ZZZZ' ");
            }
            // The ORDER BY mirrors the ColorXH ordering. Only the fallback branch adds the split
            // value to the sort, and only when PolicySurcharge is 'Y'.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价单号"))
            {
                strB.AppendLine(" order by XLXSBJDMX_BJDID,XLXSBJDMX_XSSX ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价日期倒序↓"))
            {
                strB.AppendLine(" order by XLXSBJD_BJRQ DESC, XLXSBJDMX_BJDID,XLXSBJDMX_XSSX  ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价日期正序↑"))
            {
                strB.AppendLine(" order by XLXSBJD_BJRQ, XLXSBJDMX_BJDID,XLXSBJDMX_XSSX ");
            }
            else
            {
                if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                {
                    strB.AppendLine(" order by XLXSBJD_BJRQ, XLXSBJDMX_BJDID,XLXSBJDMX_XSSX,XLXSBJFKCFMX_CFXH ");
                }
                else
                {
                    strB.AppendLine(" order by XLXSBJD_BJRQ, XLXSBJDMX_BJDID,XLXSBJDMX_XSSX ");
                }
            }

            // The department and area boxes are cleared on every build and refilled only in
            // single-quote mode.
            txtSalesDept.Text = "";
            txtSalesArea.Text = "";

            if (!PageParam.GetRTrimString("BJDID").Equals(""))
            {
                TDatabase database = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSql = new SqlBuilder(database);
                tSql.Clear();
                tSql.Add(" select ");
                // Both are shown as id|name, or as a blank when the header field is empty.
                tSql.Add(" case when isnull(XLXSBJD_XSBMID,' ') = ' ' then ' ' else rtrim(isnull(XLXSBJD_XSBMID,' ')) || '|' || rtrim(isnull(BM_MC,' ')) end as XSBM, ");
                tSql.Add(" case when isnull(XLXSBJD_XSQYID,' ') = ' ' then ' ' else rtrim(isnull(XLXSBJD_XSQYID,' ')) || '|' || rtrim(isnull(XSQY_XSQYMC,' ')) end as XSQY ");
                tSql.Add(" from XLXSBJD ");
                tSql.Add(" left join BM on BM_BMID = XLXSBJD_XSBMID ");
                tSql.Add(" left join XSQY on XSQY_XSQYID = XLXSBJD_XSQYID ");
                tSql.Add(" where XLXSBJD_BJDID =:XLXSBJD_BJDID ");
                tSql.ParamByName("XLXSBJD_BJDID").Value =PageParam.GetRTrimString("BJDID").Trim();
                DataSet ds = database.OpenDataSet(tSql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txtSalesDept.Text = ds.Tables[0].Rows[0]["XSBM"].ToString().Trim();
                    txtSalesArea.Text = ds.Tables[0].Rows[0]["XSQY"].ToString().Trim();
                }
            }

            return strB.ToString();
        }

        /// <summary>
        /// 报价单待处理人
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        private string GetBJDDCLR(string sBJDID)
        {
            // Returns the header's awaiter text, trimmed, or an empty string for an empty id or a
            // missing header. Callers test the result with Contains(',' + user + ',').
            if (sBJDID.Equals("")) return "";

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(database);
            tSql.Add(" select XLXSBJD_WFAWAITER from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            tSql.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = database.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["XLXSBJD_WFAWAITER"].ToString().Trim();
            }
            else
                return "";
        }

        public static DataSet GetQuoteItemsWithMaterial(string sBJDID)
        {
            // Default overload with append mode off.
            return GetQuoteItemsWithMaterial(sBJDID, "N");
        }

        /// <summary>
        /// Returns one row per line of the quote with the raw win code ZBZT, the resolved WLID and
        /// the responsible person. It uses the same EffectiveWithdrawalCap and bSfYCG rules as
        /// GetSQL but without split rows. With sZJFK 'Y', lines already fed back with a nonzero
        /// BJDMX_ZBSL are left out. The method is static and uses no page state.
        /// </summary>
        public static DataSet GetQuoteItemsWithMaterial(string sBJDID, string sZJFK)
        {
            bool bSfYCG = false;

            if (CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJCPYS_CPYT from XLXSBJCPYS where 1=1"))
            {
                bSfYCG = true;
            }

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(database);
            string sWLQSSX = XLBJDUtils.GetQuotationConfig(100860046).EffectiveWithdrawalCap.Trim();
            tSql.Clear();
            if (sWLQSSX == "Y" || sWLQSSX == "X")
                tSql.Add("select XLXSBJDMX_XH,XLXSBJDMX_XSSX,ISNULL(XLXSBJDMX_ZB,' ') as ZBZT,case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(c.minWLID,' ') <> ' ' then c.minWLID else a.minWLID end as WLID,isnull(XLJGCZBML_FZR,' ') as XLJGCZBML_FZR ");
            else
                tSql.Add("select XLXSBJDMX_XH,XLXSBJDMX_XSSX,ISNULL(XLXSBJDMX_ZB,' ') as ZBZT,case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(a.minWLID,' ') <> ' ' then a.minWLID else c.minWLID end as WLID,isnull(XLJGCZBML_FZR,' ') as XLJGCZBML_FZR ");
            tSql.Add(" from XLXSBJDMX");
            tSql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID and XLXSCLQD_WPID='ZZZZ' ");
            tSql.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID  = XLXSCLQD_JGCZBID  ");
            tSql.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
            
            if (sWLQSSX == "Z" || sWLQSSX == "X")
            {
                tSql.Add("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID ");
                tSql.Add("            from XLXSBJXDWL");
                tSql.Add("           where 1=1");
                tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                tSql.Add("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_DYDJID");
                tSql.Add("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH  and c.DYDJID=XLXSBJDMX_DYDJID ");
                tSql.Add(" left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_DYDJID as DYDJID, minWLID ");
                tSql.Add("            from ( ");
                tSql.Add("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID,min(XLXLB_WLID)as minWLID ");
                tSql.Add("            from XLXLB ");
                tSql.Add("            where 1=1 ");
                tSql.Add("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')"); 
                tSql.Add("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID");
                tSql.Add("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                tSql.Add("            union all");
                tSql.Add("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID)as minWLID ");
                tSql.Add("            from XLXLB ");
                tSql.Add("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                tSql.Add("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID  ");
                tSql.Add("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH  and a.DYDJID=XLXSBJDMX_DYDJID ");
            }
            else
            {
                if (bSfYCG)
                {
                    tSql.Add("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,XLXSBJXDWL_XLYSID as XLYSID,min(XLXSBJXDWL_WLID) as minWLID ");
                    tSql.Add("            from XLXSBJXDWL");
                    tSql.Add("           where 1=1");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    tSql.Add("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID,XLXSBJXDWL_XLYSID");
                    tSql.Add("           ) c on c.XLXHID= XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID and c.XLYSID=XLXSBJDMX_XLYSID ");
                    tSql.Add(" left join (select XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID, minWLID ");
                    tSql.Add("            from ( ");
                    tSql.Add("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID,min(XLXLB_WLID)as minWLID ");
                    tSql.Add("            from XLXLB ");
                    tSql.Add("            where 1=1 ");
                    tSql.Add("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')"); 
                    tSql.Add("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                    tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID");
                    tSql.Add("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    tSql.Add("            union all");
                    tSql.Add("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,min(XLXLB_WLID)as minWLID ");
                    tSql.Add("            from XLXLB ");
                    tSql.Add("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                    tSql.Add("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                    tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID  ");
                    tSql.Add("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID and a.XLYSID=XLXSBJDMX_XLYSID ");
                }
                else
                {
                    tSql.Add("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID ");
                    tSql.Add("            from XLXSBJXDWL");
                    tSql.Add("           where 1=1");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')"); 
                    tSql.Add("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID");
                    tSql.Add("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID ");
                    tSql.Add(" left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID, minWLID ");
                    tSql.Add("            from ( ");
                    tSql.Add("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID)as minWLID ");
                    tSql.Add("            from XLXLB ");
                    tSql.Add("            where 1=1 ");
                    tSql.Add("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    tSql.Add("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                    tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID");
                    tSql.Add("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    tSql.Add("            union all");
                    tSql.Add("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID)as minWLID ");
                    tSql.Add("            from XLXLB ");
                    tSql.Add("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                    tSql.Add("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                    tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID  ");
                    tSql.Add("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID= XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID ");
                }
            }
            tSql.Add(" where XLXSBJDMX_BJDID=:pBJDID");
            if (sZJFK == "Y")
            {
                tSql.Add(" and not exists(select 1 from BJDMX where BJDMX_BJDID=XLXSBJDMX_BJDID and BJDMX_BJDXH=XLXSBJDMX_XH and BJDMX_ZBSL<>0 ) ");
            }
            // Ordered by display order, then by line number.
            tSql.Add(" order by XLXSBJDMX_XSSX,XLXSBJDMX_XH");
            tSql.ParamByName("pBJDID").Value = sBJDID;
            return database.OpenDataSet(tSql);
        }

        /// <summary>
        /// 获取报价单反馈状态
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        private bool GetBJDFKZT(string sBJDID)
        {
            // True only when the header exists and WFGetBZSWID maps its workflow and position to
            // step '0030'. An empty id or a missing header gives false.
            if (sBJDID.Equals("")) return false;

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(database);
            tSql.Add(" select XLXSBJD_WFID,XLXSBJD_WPID from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            tSql.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = database.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sWFID = ds.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
                string sWPID = ds.Tables[0].Rows[0]["XLXSBJD_WPID"].ToString().Trim();
                TWorkflow mWorkflow = new TWorkflow(tSession, null);
                mWorkflow.UMID = 100860000;
                mWorkflow.CurUserID =tSession.UserId;
                string sWPZT = TWorkflow.Utils.WFGetBZSWID(sWFID, sWPID);
                if (sWPZT.Equals("0030")) return true;
                else return false;

            }
            else
                return false;
        }

        /// <summary>
        /// 获取报价单关联文档群组ID
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        private double GetBJD_DOCGRPID(string sBJDID)
        {
            // Returns the BJD row's document group id, or 0 when there is no BJD row. The cancel
            // path reads it before deleting BJD and deletes the group only when the id is above 0.
            double dDocGrpID = 0;
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(database);
            tSql.Add(" select BJD_DOCGRPID from BJD where BJD_BJDID = :pBJDID ");
            tSql.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = database.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                dDocGrpID = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["BJD_DOCGRPID"].ToString().Trim());
            }
            return dDocGrpID;
        }


        /// <summary>
        /// 当前行是否允许点击修改链接
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <param name="sBJDXH"></param>
        /// <returns></returns>
        private bool CanClcikLink(string sBJDID, string sBJDXH)
        {
            // A line is editable only when GetBJDFKZT passes and its responsible person is empty
            // or equals the session user name. A line that is not found returns true.
            // moduleGV_RowDataBound calls this for every row in list mode.
            if (!GetBJDFKZT(sBJDID)) return false;

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(database);

            tSql.Clear();
            tSql.Add(@"select XLJGCZBML_FZR from XLXSBJDMX 
                       left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID 
                                                and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID and XLXSCLQD_WPID='ZZZZ'
                       left join XLJGCZBML on XLJGCZBML_JGCZBID  = XLXSCLQD_JGCZBID 
                       where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH  ");
            tSql.ParamByName("pBJDID").Value = sBJDID;
            tSql.ParamByName("pXH").Value = CMISproConvert.StrToInt(sBJDXH);
            DataSet ds = database.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sFMYWZBJCPCZBFZR = ds.Tables[0].Rows[0][0].ToString().Trim();

                if (string.IsNullOrEmpty(sFMYWZBJCPCZBFZR)) return true;
                else if (sFMYWZBJCPCZBFZR.Equals(tSession.UserName)) return true;
                else return false;
            }
            else
                return true;
        }

        #region 执行报价反馈


        /// <summary>
        /// 追加反馈
        /// </summary>
        private void ZJFK(string sBJDID)
        {
            // Append feedback for a quote that already has a BJD row. It first validates all lines
            // not yet fed back, then in one DBERP transaction inserts or updates BJDMX, copies
            // materials back, records price-table notices and merges TBBJFKMX. When
            // ThreeVersionPaymentFlag is 'Y', it repeats the line writes in DBERP3 in a second
            // transaction; a DBERP failure rolls back and returns before DBERP3 is touched.
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(database);
            //报价单反馈基础配置
            BidFormConfig xlxsbjpz = XLBJDUtils.GetQuotationConfig(100860046);

            //检查是否设置本位币
            string sBWB = "";     //本位币
            double dBWBBL = 0;    //本位币比率
            tSql.Clear();
            // Stops with a message when no HB row has HB_BWB set to 'Y'.
            tSql.Add("select HB_HBID,HB_HL from HB where HB_BWB='Y'");
            DataSet dsBWB = database.OpenDataSet(tSql);
            if (dsBWB.Tables[0].Rows.Count > 0)
            {
                sBWB = dsBWB.Tables[0].Rows[0]["HB_HBID"].ToString().Trim();
                dBWBBL = CMISproConvert.StrToFloat(dsBWB.Tables[0].Rows[0]["HB_HL"].ToString());
            }
            else
            {
                ShowMessage("未设置本位币，请至【100734003|货币维护】功能维护！");
                return;
            }


            bool bSfYCG = false;

            if (CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJCPYS_CPYT from XLXSBJCPYS where 1=1"))
            {
                bSfYCG = true;
            }


            string sWLQSSX = XLBJDUtils.GetQuotationConfig(100860046).EffectiveWithdrawalCap.Trim();
            tSql.Clear();
            // Selects the lines without a nonzero BJDMX_ZBSL entry, together with their resolved
            // WLID and the WL name, spec and unit, using the same lookup rules as GetSQL.
            tSql.Add("select XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLXSBJDMX_BZ,XLXSBJDMX_ZDXJ, ");
            tSql.Add("       XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID,case isnull(XLXSBJDMX_XLBZID,' ') when ' ' then ' ' else rtrim(XLXSBJDMX_XLBZID)||'|'||XLBZ_XLBZLXMC end as XLBZ,XLXSBJDMX_DZSC,XLXSBJDMX_BJWS,XLXSBJDMX_ZB,XLXSBJDMX_ZBSL,XLXSBJDMX_ZBJE,");
            if (sWLQSSX == "Y" || sWLQSSX == "X")
                tSql.Add("       case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(c.minWLID,' ') <> ' ' then c.minWLID else a.minWLID end as WLID,WL_MC,WL_GG,WL_JLDW ");
            else
                tSql.Add("       case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(a.minWLID,' ') <> ' ' then a.minWLID else c.minWLID end as WLID,WL_MC,WL_GG,WL_JLDW ");
            tSql.Add(" from XLXSBJDMX ");
            tSql.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
            tSql.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
            if (sWLQSSX == "Z" || sWLQSSX == "X")
            {
                tSql.Add("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID ");
                tSql.Add("            from XLXSBJXDWL");
                tSql.Add("           where 1=1");
                tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                tSql.Add("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_DYDJID");
                tSql.Add("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH  and c.DYDJID=XLXSBJDMX_DYDJID ");
                tSql.Add(" left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_DYDJID as DYDJID, minWLID ");
                tSql.Add("            from ( ");
                tSql.Add("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID,min(XLXLB_WLID)as minWLID ");
                tSql.Add("            from XLXLB ");
                tSql.Add("            where 1=1 ");
                tSql.Add("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                tSql.Add("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID");
                tSql.Add("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                tSql.Add("            union all");
                tSql.Add("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID)as minWLID ");
                tSql.Add("            from XLXLB ");
                tSql.Add("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                tSql.Add("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_DYDJID ");
                tSql.Add("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.DYDJID=XLXSBJDMX_DYDJID ");
            }
            else
            {
                if (bSfYCG)
                {
                    tSql.Add("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,XLXSBJXDWL_XLYSID as XLYSID,min(XLXSBJXDWL_WLID) as minWLID ");
                    tSql.Add("            from XLXSBJXDWL");
                    tSql.Add("           where 1=1");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    tSql.Add("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID,XLXSBJXDWL_XLYSID");
                    tSql.Add("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID and c.XLYSID=XLXSBJDMX_XLYSID ");
                    tSql.Add(" left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,minWLID ");
                    tSql.Add("            from ( ");
                    tSql.Add("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID,min(XLXLB_WLID)as minWLID ");
                    tSql.Add("            from XLXLB ");
                    tSql.Add("            where 1=1 ");
                    tSql.Add("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    tSql.Add("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                    tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID");
                    tSql.Add("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    tSql.Add("            union all");
                    tSql.Add("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,min(XLXLB_WLID)as minWLID ");
                    tSql.Add("            from XLXLB ");
                    tSql.Add("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                    tSql.Add("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                    tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID  ");
                    tSql.Add("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID and a.XLYSID=XLXSBJDMX_XLYSID ");
                }
                else
                {
                    tSql.Add("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID ");
                    tSql.Add("            from XLXSBJXDWL");
                    tSql.Add("           where 1=1");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    tSql.Add("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID");
                    tSql.Add("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID ");
                    tSql.Add(" left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID, minWLID ");
                    tSql.Add("            from ( ");
                    tSql.Add("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID)as minWLID ");
                    tSql.Add("            from XLXLB ");
                    tSql.Add("            where 1=1 ");
                    tSql.Add("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    tSql.Add("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID ) ");
                    tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID");
                    tSql.Add("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    tSql.Add("            union all");
                    tSql.Add("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID)as minWLID ");
                    tSql.Add("            from XLXLB ");
                    tSql.Add("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                    tSql.Add("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                    tSql.Add("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                    tSql.Add("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID ");
                    tSql.Add("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID ");
                }
            }
            if (sWLQSSX == "Y" || sWLQSSX == "X")
                tSql.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(c.minWLID,' ') <> ' ' then c.minWLID else a.minWLID end)");
            else
                tSql.Add(" left join WL on WL_WLID=(case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(a.minWLID,' ') <> ' ' then a.minWLID else c.minWLID end)");
            tSql.Add(" where XLXSBJDMX_BJDID=:pBJDID");
            tSql.Add(" and not exists(select 1 from BJDMX where BJDMX_BJDID=XLXSBJDMX_BJDID and BJDMX_BJDXH=XLXSBJDMX_XH and BJDMX_ZBSL<>0 ) ");
            tSql.Add(" order by XLXSBJDMX_XSSX");
            tSql.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsBJD = database.OpenDataSet(tSql);

            //检查报价单中是否存在重复明细及计量单位替换关系
            Dictionary<string, double> hsxsDic = new Dictionary<string, double>();
            Dictionary<string, string> scfDic = new Dictionary<string, string>();
            // Both checks run over all lines before any write, so an abort leaves the database
            // unchanged.
            for (int i = 0; i < dsBJD.Tables[0].Rows.Count; i++)
            {
                //是否存在重复明细
                string sFMYWLProSFYCGCY = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim(); 
                // A repeated line number means the material joins returned more than one row for
                // that line, and the whole append is aborted.
                if (scfDic.ContainsKey(sFMYWLProSFYCGCY))
                {
                    string strmin = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim() + " " + dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim()
                                    + " " + dsBJD.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim() + " " + dsBJD.Tables[0].Rows[i]["XLBZ"].ToString().Trim(); 
                    ShowMessage(string.Format("将导入重复明细【{0}】【{1}】，请检查是否存在相同产品对应多个物料！", sFMYWLProSFYCGCY, strmin));
                    return;
                }
                else
                    scfDic.Add(sFMYWLProSFYCGCY, "1");

                //获取单位替换关系
                string sWLID = dsBJD.Tables[0].Rows[i]["WLID"].ToString().Trim();
                // Lines without material get no factor. The write loops skip the same lines, so
                // every hsxsDic lookup there finds its key.
                if (sWLID.Equals(""))
                {
                    continue;
                }
                string sBJDJLDW = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim();
                string sWLJLDW = dsBJD.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim();
                // The factor is 1 when the material has no unit or when the units match, ignoring
                // case.
                if (sWLJLDW.Equals("") || sBJDJLDW.ToUpper().Equals(sWLJLDW.ToUpper()))
                {
                    hsxsDic.Add(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim(), 1);
                    continue;
                }
                else
                {
                    Dictionary<string, double> mJLDWDic = new Dictionary<string, double>();
                    // GetJLDWList fills a unit-to-factor map for the material. A quote unit
                    // missing from that map aborts the append.
                    CXBJD_QRInfo.GetJLDWList(mJLDWDic, sWLID, sWLJLDW);
                    if (!mJLDWDic.ContainsKey(sBJDJLDW))
                    {
                        ShowMessage(string.Format("报价计量单位【{0}】与物料计量单位【{1}】未维护替代关系，请至【100812012|替代计量单位维护】模块维护！", sBJDJLDW, sWLJLDW));
                        return;
                    }
                    else
                    {
                        hsxsDic.Add(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim(), mJLDWDic[sBJDJLDW]);
                    }
                }

            }

            try
            {
                // All DBERP writes of the append share this transaction.
                database.BeginTrans();
                for (int i = 0; i < dsBJD.Tables[0].Rows.Count; i++)
                {
                    if (dsBJD.Tables[0].Rows[i]["WLID"].ToString().Trim().Equals(""))   //没有对应的物料时不要做反馈
                    {
                        continue;
                    }

                    // Updates when a BJDMX row already exists for the line and inserts otherwise.
                    // The existence check is a separate query built with string.Format and
                    // SqlQuote.
                    if (CMISproDataBase.ExistsRecord("DBERP", String.Format("select top 1 BJDMX_BJDID from BJDMX where BJDMX_BJDID='{0}' and BJDMX_BJDXH={1} ", SqlQuote(sBJDID), dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim())))
                    {
                        tSql.Clear();
                        tSql.Add("update BJDMX set BJDMX_WLID=:WLID, ");
                        tSql.Add("                 BJDMX_JG=:XLXSBJDMX_CPBJ, ");
                        tSql.Add("                 BJDMX_CB=:XLXSBJDMX_BJDHQCLCB, ");
                        tSql.Add("                 BJDMX_JLDW=:XLXSBJDMX_JLDW, ");
                        tSql.Add("                 BJDMX_HSXS=:HSXS, ");
                        tSql.Add("                 BJDMX_BJSL=:XLXSBJDMX_BJSL, ");
                        tSql.Add("                 BJDMX_ZBJSL=:ZBJSL, ");
                        tSql.Add("                 BJDMX_BZ=:XLXSBJDMX_BZ, ");
                        tSql.Add("                 BJDMX_JE=:XLXSBJDMX_BJJE, ");
                        tSql.Add("                 BJDMX_KHWLMC=:XLXSBJDMX_BJCP, ");
                        tSql.Add("                 BJDMX_WLMCGG=:WLMCGG, ");
                        tSql.Add("                 BJDMX_KHJG=:KHJG, ");
                        tSql.Add("                 BJDMX_KHJE=:KHJE, ");
                        tSql.Add("                 BJDMX_DZSC=:DZSC, ");
                        tSql.Add("                 BJDMX_BJWS=:BJWS ");
                        tSql.Add(" where BJDMX_BJDID=:XLXSBJDMX_BJDID and BJDMX_BJDXH=:XLXSBJDMX_XH and BJDMX_XLXSBJXSSX=:XLXSBJDMX_XSSX ");
                    }
                    else
                    {
                        tSql.Clear();
                        tSql.Add("insert into BJDMX(BJDMX_BJDID,BJDMX_BJDXH,BJDMX_XLXSBJXSSX,BJDMX_WLID,BJDMX_JG,BJDMX_CB,BJDMX_JLDW,BJDMX_HSXS,");
                        tSql.Add("                  BJDMX_BJSL,BJDMX_ZBJSL,BJDMX_PZ,BJDMX_BZ,BJDMX_CBCG,BJDMX_JE,BJDMX_KHWLMC,BJDMX_WLMCGG, ");
                        tSql.Add("                  BJDMX_KHJG,BJDMX_KHJE,BJDMX_DZSC,BJDMX_BJWS) ");
                        tSql.Add(" values(:XLXSBJDMX_BJDID,:XLXSBJDMX_XH,:XLXSBJDMX_XSSX,:WLID,:XLXSBJDMX_CPBJ,:XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_JLDW,:HSXS,");
                        tSql.Add("        :XLXSBJDMX_BJSL,:ZBJSL,'N',:XLXSBJDMX_BZ,'N',:XLXSBJDMX_BJJE,:XLXSBJDMX_BJCP,:WLMCGG, ");
                        tSql.Add("                  :KHJG,:KHJE,:DZSC,:BJWS) ");
                    }
                    tSql.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                    tSql.ParamByName("XLXSBJDMX_XH").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                    tSql.ParamByName("XLXSBJDMX_XSSX").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XSSX"].ToString().Trim();
                    tSql.ParamByName("WLID").Value = dsBJD.Tables[0].Rows[i]["WLID"].ToString().Trim();
                    tSql.ParamByName("XLXSBJDMX_CPBJ").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_CPBJ"].ToString().Trim();
                    tSql.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim();
                    // When the units match ignoring case, the material's own spelling is stored.
                    if (dsBJD.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim().ToUpper() == dsBJD.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim().ToUpper())
                        tSql.ParamByName("XLXSBJDMX_JLDW").Value = dsBJD.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim();
                    else
                        tSql.ParamByName("XLXSBJDMX_JLDW").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim();
                    tSql.ParamByName("HSXS").Value = hsxsDic[dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim()];
                    tSql.ParamByName("XLXSBJDMX_BJSL").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim();
                    // ZBJSL is the quote quantity times the unit factor; for example, 500 with a
                    // factor of 0.001 gives 0.5.
                    tSql.ParamByName("ZBJSL").Value = CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim()) * hsxsDic[dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim()];
                    tSql.ParamByName("XLXSBJDMX_BZ").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BZ"].ToString().Trim();
                    tSql.ParamByName("XLXSBJDMX_BJJE").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJJE"].ToString().Trim();
                    tSql.ParamByName("XLXSBJDMX_BJCP").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJCP"].ToString().Trim();
                    // WLMCGG is the material name, followed by two spaces and the spec when a spec
                    // exists.
                    if (dsBJD.Tables[0].Rows[i]["WL_GG"].ToString().Trim().Equals(""))
                        tSql.ParamByName("WLMCGG").Value = dsBJD.Tables[0].Rows[i]["WL_MC"].ToString().Trim();
                    else
                        tSql.ParamByName("WLMCGG").Value = dsBJD.Tables[0].Rows[i]["WL_MC"].ToString().Trim() + "  " + dsBJD.Tables[0].Rows[i]["WL_GG"].ToString().Trim();
                    // KHJG is ZDXJ rounded to 4 places. KHJE multiplies that rounded price by BJSL
                    // and rounds to 2: 12.34567 becomes 12.3457 and, with 100 units, 1234.57.
                    tSql.ParamByName("KHJG").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_ZDXJ"].ToString().Trim()), 4);
                    tSql.ParamByName("KHJE").Value = NumberUtils.RoundX(NumberUtils.RoundX(CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_ZDXJ"].ToString().Trim()), 4) * CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim()), 2);
                    tSql.ParamByName("DZSC").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_DZSC"].ToString().Trim();
                    tSql.ParamByName("BJWS").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJWS"].ToString().Trim();
                    database.ExecSQL(tSql);
                }

                // Copies each BJDMX material back into the matching quote line, so XLXSBJDMX_WLID
                // holds the material that was fed back.
                tSql.Clear();
                tSql.Add(" merge into XLXSBJDMX tar ");
                tSql.Add(" using ( ");
                tSql.Add(" select BJDMX_BJDID,BJDMX_BJDXH,BJDMX_WLID from BJDMX ");
                tSql.Add(" where BJDMX_BJDID = :pBJDID ");
                tSql.Add(" ) sor ");
                tSql.Add(" on ( ");
                tSql.Add(" sor.BJDMX_BJDID = XLXSBJDMX_BJDID   ");
                tSql.Add(" and sor.BJDMX_BJDXH = XLXSBJDMX_XH   ");
                tSql.Add(" and XLXSBJDMX_BJDID = :pBJDID   ");
                tSql.Add(" ) ");
                tSql.Add(" when matched then update set  ");
                tSql.Add("  XLXSBJDMX_WLID = sor.BJDMX_WLID   ");
                tSql.ParamByName("pBJDID").Value = sBJDID;
                database.ExecSQL(tSql);

                // Runs only when PriceTableAdjustFormula is set. That value is also the default
                // receiver list for the notices below.
                if (!string.IsNullOrEmpty(XLBJDUtils.GetQuotationConfig(100860046).PriceTableAdjustFormula))
                {
                    tSql.Clear();
                    // Selects winning lines (Y or P) whose price table type is C or G, whose
                    // XLXSCLQD_WHSJ is later than the earliest XLGYBOM_PSSJ for their material or
                    // has no such time, and which are not fed back yet. Rows are grouped per
                    // table, version, model, voltage and standard, keeping the highest line
                    // number.
                    tSql.Add(@"select XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID,isnull(XLJGCZBML_FZR,' ') as XLJGCZBML_FZR,
                                        XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSBJDMX_BJDID,max(XLXSBJDMX_XH) as XLXSBJDMX_XH 
                                        from  XLXSBJDMX
                                        left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID
                                        left join XLXHJGCZBML on XLXHJGCZBML_JGCZBID = XLXSCLQD_JGCZBID and XLXHJGCZBML_JGCZBXH = XLXSCLQD_JGCZBXH
                                        left join XLJGCZBML on XLJGCZBML_JGCZBID  = XLXSCLQD_JGCZBID
                                        left join 
                                        (select min(XLGYBOM_PSSJ) as PSSJ,XLGYBOM_WLID,XLGYBOM_GYFLBM from XLGYBOM 
                                                where exists(select 1 from XLXSBJDMX where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_WLID = XLGYBOM_WLID)
                                              group by XLGYBOM_WLID,XLGYBOM_GYFLBM) GYBOM
                                        on GYBOM.XLGYBOM_WLID = XLXSBJDMX_WLID and GYBOM.XLGYBOM_GYFLBM = XLJGCZBML_GYFLBM
                                        where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_ZB in('P','Y') and (XLJGCZBML_CZBLX = 'C' or XLJGCZBML_CZBLX = 'G')
                                        and (isnull(PSSJ,' ') = ' ' or XLXSCLQD_WHSJ > PSSJ)
                                        and not exists(select 1 from BJDMX where BJDMX_BJDID=XLXSBJDMX_BJDID and BJDMX_BJDXH=XLXSBJDMX_XH and BJDMX_ZBSL<>0 )
                                        group by XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSBJDMX_BJDID,isnull(XLJGCZBML_FZR,' ')
                                        order by XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID  ");
                    tSql.ParamByName("pBJDID").Value = sBJDID;
                    DataSet dsjgcz = database.OpenDataSet(tSql);
                    if (dsjgcz.Tables[0].Rows.Count > 0)
                    {
                        // One id, the current maximum plus one, is shared by every V_BJCPJGPS row
                        // of this call and named in each notice's MsgYWID.
                        int id = CMISproDataBase.GetMaxXH("DBERP", "V_BJCPJGPS", "V_BJCPJGPS_ID", "") + 1;
                        tSql.Clear();
                        tSql.Add(@"insert into V_BJCPJGPS
                                                    (V_BJCPJGPS_ID,V_BJCPJGPS_JGCZBID,V_BJCPJGPS_JGCZBBBID,V_BJCPJGPS_JGCZBXH,V_BJCPJGPS_DRHH,V_BJCPJGPS_TIMESTAMP,V_BJCPJGPS_BJDID,V_BJCPJGPS_BJDXH,V_BJCPJGPS_WHR,V_BJCPJGPS_WHRID,V_BJCPJGPS_WHSJ)
                                                    values(:ID,:JGCZBID,:JGCZBBBID,:JGCZBXH,:DRHH,:TIMESTAMP,:BJDID,:BJDXH,:WHR,:WHRID,:WHSJ)");
                        // The group key starts at the first row, so row 0 never differs; that is
                        // why rows[i-1] below always exists.
                        string jgczbid = dsjgcz.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                        string jgczbbbid = dsjgcz.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                        string xlxhid = dsjgcz.Tables[0].Rows[0]["XLXHJGCZBML_XLXHID"].ToString().Trim();
                        string dyid = dsjgcz.Tables[0].Rows[0]["XLXHJGCZBML_DYDJID"].ToString().Trim();
                        string bzid = dsjgcz.Tables[0].Rows[0]["XLXHJGCZBML_XLBZID"].ToString().Trim();
                        for (int i = 0; i < dsjgcz.Tables[0].Rows.Count; i++)
                        {
                            string jgczbid_tmp = dsjgcz.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim();
                            string jgczbbbid_tmp = dsjgcz.Tables[0].Rows[i]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                            string xlxhid_tmp = dsjgcz.Tables[0].Rows[i]["XLXHJGCZBML_XLXHID"].ToString().Trim();
                            string dyid_tmp = dsjgcz.Tables[0].Rows[i]["XLXHJGCZBML_DYDJID"].ToString().Trim();
                            string bzid_tmp = dsjgcz.Tables[0].Rows[i]["XLXHJGCZBML_XLBZID"].ToString().Trim();



                            // Rows are ordered by the group fields, so a key change means the
                            // previous group is complete. A notice for that group is sent, and
                            // then the key moves on.
                            if (!jgczbid.Equals(jgczbid_tmp) || !jgczbbbid.Equals(jgczbbbid_tmp)
                                || !xlxhid.Equals(xlxhid_tmp) || !dyid.Equals(dyid_tmp)
                                || !bzid.Equals(bzid_tmp)
                                )
                            {
                                string yjfzr = xlxsbjpz.PriceTableAdjustFormula;
                                // With EffectiveAdjustResponsible 'Y', the notice goes only to the
                                // previous group's responsible person when that person's GH
                                // appears in the comma list. Otherwise it goes to the whole list.
                                if (XLBJDUtils.GetQuotationConfig(100860046).EffectiveAdjustResponsible == "Y")
                                {
                                    string sjgczbfzr = dsjgcz.Tables[0].Rows[i - 1]["XLJGCZBML_FZR"].ToString().Trim();
                                    string jcbfzrgh = StaffDirectory.GetRYByRYMC(sjgczbfzr).GH;
                                    string jg = "," + xlxsbjpz.PriceTableAdjustFormula + ",";
                                    if (!jgczbid.Equals("") && jg.Contains("," + jcbfzrgh + ","))
                                    {
                                        yjfzr = jcbfzrgh;
                                    }
                                }

                                TMsg tMsg = new TMsg();
                                tMsg.MsgClass = "BJFK_JGPS";
                                tMsg.UMID = "100860046";
                                tMsg.MsgContent = string.Format("{0}|{1}尺重表下{2}型号{3}电压{4}标准类型存在部分规格正在进行报价反馈，请检查结构工艺是否需要重新派生！", jgczbid,jgczbbbid,xlxhid,dyid,bzid);
                                tMsg.MsgUmid = 101202010;
                                tMsg.ReceiveUsers = yjfzr;
                                tMsg.MsgYWID = "[BJCPJGPS_ID=" + id.ToString().Trim() + "]";
                                tMsg.SendMsg(tSession, tSession.UserName);
                                jgczbid = jgczbid_tmp;
                                jgczbbbid = jgczbbbid_tmp;
                                xlxhid = xlxhid_tmp;
                                dyid = dyid_tmp;
                                bzid = bzid_tmp;
                            }

                            // Table sequence and import line numbers are converted with a default
                            // of 0.
                            int xlxsclqd_jgczbxh = CMISproConvert.StrToInt(dsjgcz.Tables[0].Rows[i]["XLXSCLQD_JGCZBXH"].ToString().Trim(), 0);
                            int xlxsclqd_drhh = CMISproConvert.StrToInt(dsjgcz.Tables[0].Rows[i]["XLXSCLQD_DRHH"].ToString().Trim(), 0);
                            int xlxsbjdmx_xh = CMISproConvert.StrToInt(dsjgcz.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim());

                            tSql.ParamByName("ID").Value = id;
                            tSql.ParamByName("JGCZBID").Value = jgczbid_tmp;
                            tSql.ParamByName("JGCZBBBID").Value = jgczbbbid_tmp;
                            tSql.ParamByName("JGCZBXH").Value = xlxsclqd_jgczbxh;
                            tSql.ParamByName("DRHH").Value = xlxsclqd_drhh;
                            tSql.ParamByName("TIMESTAMP").Value = MISproUtils.GetServerTime();
                            tSql.ParamByName("BJDID").Value = sBJDID;
                            tSql.ParamByName("BJDXH").Value = xlxsbjdmx_xh;
                            tSql.ParamByName("WHR").Value = tSession.UserName;
                            tSql.ParamByName("WHRID").Value = tSession.UserId;
                            tSql.ParamByName("WHSJ").Value = DateTime.Now;
                            database.ExecSQL(tSql);
                        }


                        // The last group never meets a key change inside the loop, so its notice
                        // is sent here, always to the whole PriceTableAdjustFormula list.
                        TMsg tMsg1 = new TMsg();
                        tMsg1.MsgClass = "BJFK_JGPS";
                        tMsg1.UMID = "100860046";
                        tMsg1.MsgContent = string.Format("{0}|{1}尺重表下{2}型号{3}电压{4}标准类型存在部分规格正在进行报价反馈，请检查结构工艺是否需要重新派生！", jgczbid, jgczbbbid,xlxhid, dyid, bzid);
                        tMsg1.MsgUmid = 101202010;
                        tMsg1.MsgYWID = "[BJCPJGPS_ID=" + id.ToString().Trim() + "]";
                        tMsg1.ReceiveUsers = xlxsbjpz.PriceTableAdjustFormula;
                        tMsg1.SendMsg(tSession, tSession.UserName);
                    }

                }
                           

                // Highest TBBJFKMX_XH among this quote's rows with a blank TBBJFKMX_TBSID. New
                // rows are numbered after it.
                int iMaxXH = CMISproDataBase.GetMaxXH("DBERP", "TBBJFKMX", "TBBJFKMX_XH", "TBBJFKMX_TBSID=' ' and TBBJFKMX_BJDID='"+ SqlQuote(sBJDID) +"'");
              

                tSql.Clear();
                // Lines are numbered by BJDMX_BJDXH, starting after pMaxXH. Matched rows get their
                // win fields updated and unmatched ones are inserted with that number; with a
                // maximum of 4 and two new lines, the new rows get 5 and 6.
                tSql.Add(@"merge into TBBJFKMX
                            using (
	                            select BJDMX_BJDID,row_number() over(order by BJDMX_BJDXH)+:pMaxXH as XH,BJDMX_BJDXH,XLXSBJDMX_ZB,XLXSBJDMX_ZBSL,XLXSBJDMX_ZBJE
	                             from BJDMX,XLXSBJDMX
	                             where BJDMX_BJDID=:pBJDID and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=BJDMX_BJDXH
			                            and not exists(select 1 from BJDMX where BJDMX_BJDID=XLXSBJDMX_BJDID and BJDMX_BJDXH=XLXSBJDMX_XH and BJDMX_ZBSL<>0 )
                            )sor
                            on( 
	                            TBBJFKMX_TBSID=' '
	                            and TBBJFKMX_BJDID=BJDMX_BJDID
	                            and TBBJFKMX_BJDXH=BJDMX_BJDXH
                              )when matched then update set TBBJFKMX_ZB=XLXSBJDMX_ZB,TBBJFKMX_ZBSL=XLXSBJDMX_ZBSL,TBBJFKMX_ZBJE=XLXSBJDMX_ZBJE
                              when not matched then insert (TBBJFKMX_TBSID, TBBJFKMX_BJDID, TBBJFKMX_XH, TBBJFKMX_BJDXH, TBBJFKMX_ZB,TBBJFKMX_ZBSL, TBBJFKMX_ZBJE)
								                            values(' ',BJDMX_BJDID,XH,BJDMX_BJDXH,XLXSBJDMX_ZB,XLXSBJDMX_ZBSL,XLXSBJDMX_ZBJE)  ");
                tSql.ParamByName("pBJDID").Value = sBJDID;
                tSql.ParamByName("pMaxXH").Value = iMaxXH;
                database.ExecSQL(tSql);



                database.CommitTrans();
            }
            catch (Exception ex)
            {
                // Any failure shows the exception and rolls back every DBERP write of this append.
                ShowMessage("反馈操作出错，错误原因：" + ex);
                database.RollbackTrans();
                return;
            }

            if (xlxsbjpz.ThreeVersionPaymentFlag == "Y")
            {
                // DBERP3 is written in its own transaction after the DBERP commit, so a failure
                // here rolls back only the DBERP3 writes.
                TDatabase mgtTrg = TContextDatabases.GetDatabase("DBERP3");
                SqlBuilder trgTSQL = new SqlBuilder(mgtTrg);
                try
                {
                    mgtTrg.BeginTrans();
                    for (int i = 0; i < dsBJD.Tables[0].Rows.Count; i++)
                    {
                        if (dsBJD.Tables[0].Rows[i]["WLID"].ToString().Trim().Equals(""))   //没有对应的物料时不要做反馈
                        {
                            continue;
                        }

                        trgTSQL.Clear();
                        // The same insert-or-update per line as above, with ZBDJ set to the quote
                        // price and without the DZSC, BJWS or WLMCGG columns.
                        trgTSQL.Add("select top 1 BJDMX_BJDID from BJDMX where BJDMX_BJDID=:pBJDID and BJDMX_BJDXH=:pXH ");
                        trgTSQL.ParamByName("pBJDID").Value = sBJDID;
                        trgTSQL.ParamByName("pXH").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                        if (mgtTrg.OpenDataSet(trgTSQL).Tables[0].Rows.Count > 0)
                        {
                            trgTSQL.Clear();
                            trgTSQL.Add("update BJDMX set BJDMX_WLID=:WLID, ");
                            trgTSQL.Add("                 BJDMX_JG=:XLXSBJDMX_CPBJ, ");
                            trgTSQL.Add("                 BJDMX_CB=:XLXSBJDMX_BJDHQCLCB, ");
                            trgTSQL.Add("                 BJDMX_JLDW=:XLXSBJDMX_JLDW, ");
                            trgTSQL.Add("                 BJDMX_HSXS=:HSXS, ");
                            trgTSQL.Add("                 BJDMX_BJSL=:XLXSBJDMX_BJSL, ");
                            trgTSQL.Add("                 BJDMX_ZBJSL=:ZBJSL, ");
                            trgTSQL.Add("                 BJDMX_BZ=:XLXSBJDMX_BZ, ");
                            trgTSQL.Add("                 BJDMX_JE=:XLXSBJDMX_BJJE, ");
                            trgTSQL.Add("                 BJDMX_KHWLMC=:XLXSBJDMX_BJCP, ");
                            trgTSQL.Add("                 BJDMX_KHJG=:KHJG, ");
                            trgTSQL.Add("                 BJDMX_KHJE=:KHJE, ");
                            trgTSQL.Add("                 BJDMX_ZBDJ=:XLXSBJDMX_CPBJ ");
                            trgTSQL.Add(" where BJDMX_BJDID=:XLXSBJDMX_BJDID and BJDMX_BJDXH=:XLXSBJDMX_XH and BJDMX_XLXSBJXSSX=:XLXSBJDMX_XSSX ");
                        }
                        else
                        {
                            trgTSQL.Clear();
                            trgTSQL.Add("insert into BJDMX(BJDMX_BJDID,BJDMX_BJDXH,BJDMX_WLID,BJDMX_JG,BJDMX_CB,BJDMX_JLDW,BJDMX_HSXS,");
                            trgTSQL.Add("                  BJDMX_BJSL,BJDMX_ZBJSL,BJDMX_PZ,BJDMX_BZ,BJDMX_CBCG,BJDMX_JE,BJDMX_KHWLMC, ");
                            trgTSQL.Add("                  BJDMX_KHJG,BJDMX_KHJE,BJDMX_ZBDJ) ");
                            trgTSQL.Add(" values(:XLXSBJDMX_BJDID,:XLXSBJDMX_XH,:WLID,:XLXSBJDMX_CPBJ,:XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_JLDW,:HSXS,");
                            trgTSQL.Add("        :XLXSBJDMX_BJSL,:ZBJSL,'N',:XLXSBJDMX_BZ,'N',:XLXSBJDMX_BJJE,:XLXSBJDMX_BJCP, ");
                            trgTSQL.Add("                  :KHJG,:KHJE,:XLXSBJDMX_CPBJ) ");
                        }
                        trgTSQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                        trgTSQL.ParamByName("XLXSBJDMX_XH").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                        trgTSQL.ParamByName("WLID").Value = dsBJD.Tables[0].Rows[i]["WLID"].ToString().Trim();
                        trgTSQL.ParamByName("XLXSBJDMX_CPBJ").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_CPBJ"].ToString().Trim();
                        trgTSQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJDHQCLCB"].ToString().Trim();
                        if (dsBJD.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim().ToUpper() == dsBJD.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim().ToUpper())
                            trgTSQL.ParamByName("XLXSBJDMX_JLDW").Value = dsBJD.Tables[0].Rows[i]["WL_JLDW"].ToString().Trim();
                        else
                            trgTSQL.ParamByName("XLXSBJDMX_JLDW").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim();
                        trgTSQL.ParamByName("HSXS").Value = hsxsDic[dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim()];
                        trgTSQL.ParamByName("XLXSBJDMX_BJSL").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim();
                        trgTSQL.ParamByName("ZBJSL").Value = CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim()) * hsxsDic[dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim()];
                        trgTSQL.ParamByName("XLXSBJDMX_BZ").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BZ"].ToString().Trim();
                        trgTSQL.ParamByName("XLXSBJDMX_BJJE").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJJE"].ToString().Trim();
                        trgTSQL.ParamByName("XLXSBJDMX_BJCP").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJCP"].ToString().Trim();


                        trgTSQL.ParamByName("KHJG").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_ZDXJ"].ToString().Trim()), 4);
                        trgTSQL.ParamByName("KHJE").Value = NumberUtils.RoundX(NumberUtils.RoundX(CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_ZDXJ"].ToString().Trim()), 4) * CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim()), 2);

                        mgtTrg.ExecSQL(trgTSQL);
                    }

                    for (int i = 0; i < dsBJD.Tables[0].Rows.Count; i++)
                    {
                        if (dsBJD.Tables[0].Rows[i]["WLID"].ToString().Trim().Equals(""))   //没有对应的物料时不要做反馈
                        {
                            continue;
                        }

                        trgTSQL.Clear();
                        // In DBERP3, TBBJFKMX is keyed by TBBJFKMX_BJDH, and the quote line number
                        // serves as both TBBJFKMX_XH and TBBJFKMX_BJDXH.
                        trgTSQL.Add("select top 1 TBBJFKMX_TBSID from TBBJFKMX where TBBJFKMX_BJDH=:pBJDID and TBBJFKMX_BJDXH=:pXH ");
                        trgTSQL.ParamByName("pBJDID").Value = sBJDID;
                        trgTSQL.ParamByName("pXH").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                        if (mgtTrg.OpenDataSet(trgTSQL).Tables[0].Rows.Count > 0)
                        {
                            trgTSQL.Clear();
                            trgTSQL.Add("update TBBJFKMX set TBBJFKMX_ZB=:XLXSBJDMX_ZB, ");
                            trgTSQL.Add("                 TBBJFKMX_ZBSL=:XLXSBJDMX_ZBSL, ");
                            trgTSQL.Add("                 TBBJFKMX_ZBJE=:XLXSBJDMX_ZBJE, ");
                            trgTSQL.Add("                 TBBJFKMX_ZBDJ=:TBBJFKMX_ZBDJ ");
                            trgTSQL.Add(" where TBBJFKMX_BJDH=:pBJDID and TBBJFKMX_BJDXH=:BJDMX_BJDXH and TBBJFKMX_XH=:pXH ");
                        }
                        else
                        {
                            trgTSQL.Clear();
                            trgTSQL.Add("insert into TBBJFKMX(TBBJFKMX_TBSID, TBBJFKMX_BJDH, TBBJFKMX_XH, TBBJFKMX_BJDXH, TBBJFKMX_ZB,TBBJFKMX_ZBSL, TBBJFKMX_ZBJE,TBBJFKMX_ZBDJ) ");
                            trgTSQL.Add("values ( ' ',:pBJDID,:pXH,:BJDMX_BJDXH,:XLXSBJDMX_ZB,:XLXSBJDMX_ZBSL,:XLXSBJDMX_ZBJE,:TBBJFKMX_ZBDJ ) ");
                        }
                        trgTSQL.ParamByName("pBJDID").Value = sBJDID;
                        trgTSQL.ParamByName("pXH").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                        trgTSQL.ParamByName("BJDMX_BJDXH").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                        trgTSQL.ParamByName("XLXSBJDMX_ZB").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_ZB"].ToString().Trim();
                        trgTSQL.ParamByName("XLXSBJDMX_ZBSL").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_ZBSL"].ToString().Trim();
                        trgTSQL.ParamByName("XLXSBJDMX_ZBJE").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_ZBJE"].ToString().Trim();
                        trgTSQL.ParamByName("TBBJFKMX_ZBDJ").Value = dsBJD.Tables[0].Rows[i]["XLXSBJDMX_CPBJ"].ToString().Trim();

                        mgtTrg.ExecSQL(trgTSQL);
                    }
                    mgtTrg.CommitTrans();
                }
                catch (Exception ex)
                {
                    ShowMessage("反馈操作出错，错误原因：" + ex);
                    mgtTrg.RollbackTrans();
                }
            }

            ShowMessage("追加反馈完成！");

            // Rebinds the grid and keeps the selected position.
            btnRefresh_Click(null, null);
        }
        #endregion

        /// <summary>
        /// 批量报价反馈
        /// </summary>
        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            // The quote id comes from the page parameter, or else from the hidden txtSelBJDID.
            string sBJDID = PageParam.GetRTrimString("BJDID").Trim();
            if (sBJDID.Equals(""))
                sBJDID = txtSelBJDID.Value.Trim();

            string sBJDXHList = "";
            if (!string.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
            {
                // Each checked row contributes its line number. With PolicySurcharge 'Y', the item
                // becomes line|split, for example '3|0,5|2'.
                foreach (string sRowIndex in grdContentGrid.CheckedRowIndexs.Split(','))
                {
                    int iRowIndex = CMISproConvert.StrToInt(sRowIndex);
                    string sBJDXH = grdContentGrid.DataKeys[iRowIndex]["XLXSBJDMX_XH"].ToString().Trim();
                    if (XLBJDUtils.GetQuotationConfig(100860046).PolicySurcharge.Trim().Equals("Y"))
                    {
                        string sCFXH = grdContentGrid.DataKeys[iRowIndex]["XLXSBJFKCFMX_CFXH"].ToString().Trim();
                        sBJDXH = sBJDXH.Trim() + "|" + sCFXH.Trim();
                    }
                    if (!sBJDXHList.Equals(""))
                        sBJDXHList += ",";
                    sBJDXHList += sBJDXH;
                }
            }

            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CXBJD_PLBJFKInfo.aspx";
            pageParams.AddString("BJDID", sBJDID);
            pageParams.AddString("BJDXHList", sBJDXHList);
            // Without checked rows, the dialog also receives txtNeedConfirm and clicks
            // btnRefreshAndQR, which may go on to btnBJDQR_Click. With checked rows, it only
            // refreshes.
            if (sBJDXHList.Equals(""))
            {
                pageParams.AddString("NeedQRCID", txtNeedConfirm.ClientID);
                OpenDialogClickBtn(pageParams, btnRefreshAndQR.ClientID);
            }
            else
            {
                pageParams.AddString("RefreshCtrlID", btnRefresh.ClientID);
                OpenDialog(pageParams);
            }
        }

        /// <summary>
        /// 批量设置下单型号、下单标准、生产类型
        /// </summary>
        protected void btnPLSZXDXH_Click(string value)
        {
            // SZFW is 'C' for checked rows and 'A' for all rows. The menu value picks the title
            // and which hidden field the dialog is told about: txtModelId, txtStandardId or
            // txtProductionType. btnXDXLXHSZ_Click reads these fields.
            string sBJDID = PageParam.GetRTrimString("BJDID").Trim();
            if (sBJDID.Equals(""))
                sBJDID = txtSelBJDID.Value.Trim();

            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CXBJD_PLSZXDXHInfo.aspx";
            pageParams.AddString("BJDID", sBJDID);
            if (!string.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
                pageParams.AddString("SZFW", "C");
            else
                pageParams.AddString("SZFW", "A");

            // btnPLSZ_MenuItemClick calls this only with '0', '2' or '3'.
            if (value.Equals("0"))
            {
                pageParams.Title = "批量设置下单型号";
                pageParams.AddString("txtXLXHID", txtModelId.ClientID);
            }
            else if (value.Equals("2"))
            {
                pageParams.Title = "批量设置下单标准";
                pageParams.AddString("txtXLBZID", txtStandardId.ClientID);
            }
            else if (value.Equals("3"))
            {
                pageParams.Title = "批量设置生产类型";
                pageParams.AddString("txtDZSC", txtProductionType.ClientID);
            }
            OpenDialogClickBtn(pageParams, btnSetOrderModelBatch.ClientID);
        }

        /// <summary>
        /// 批量设置颜色
        /// </summary>
        protected void btnPLSZYS_Click()
        {
            // Works like btnPLSZ_Click but with plain line numbers and an SZFW scope, and it opens
            // the color dialog.
            string sBJDID = PageParam.GetRTrimString("BJDID").Trim();
            if (sBJDID.Equals(""))
                sBJDID = txtSelBJDID.Value.Trim();

            string sBJDXHList = "";
            if (!string.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
            {
                foreach (string sRowIndex in grdContentGrid.CheckedRowIndexs.Split(','))
                {
                    string sBJDXH = grdContentGrid.DataKeys[CMISproConvert.StrToInt(sRowIndex)]["XLXSBJDMX_XH"].ToString().Trim();
                    if (!sBJDXHList.Equals(""))
                        sBJDXHList += ",";
                    sBJDXHList += sBJDXH;
                }
            }

            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CXBJD_YSTZInfo.aspx";
            pageParams.AddString("BJDID", sBJDID);
            if (!string.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
                pageParams.AddString("SZFW", "C");
            else
                pageParams.AddString("SZFW", "A");
            pageParams.AddString("BJDXHList", sBJDXHList);
            pageParams.AddString("RefreshCtrlID", btnRefresh.ClientID);
            OpenDialog(pageParams);
        }

        /// <summary>
        /// 报价单反馈确认
        /// </summary>
        protected void btnBJDQR_Click(object sender, EventArgs e)
        {
            // The checks run in order, and each failure shows a message and returns: a quote is
            // chosen, it has lines, it has winning lines, the user is an awaiter, option XSU100 is
            // 'N', and it is not already fed back unless append mode is on. Lines lacking material
            // then block feedback. Finally, either the confirm dialog opens or, in append mode,
            // ZJFK runs.
            string sBJDID = "";
            if (!PageParam.GetRTrimString("BJDID").Equals(""))
            {
                sBJDID = PageParam.GetRTrimString("BJDID");
            }
            else
            {
                // List mode uses the quote of the selected row.
                if (grdContentGrid.SelectedIndex < 0)
                {
                    ShowMessage("请选择处理记录！");
                    return;
                }
                sBJDID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDMX_BJDID"].ToString().Trim();
            }

            if (!CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJDMX_BJDID from XLXSBJDMX where XLXSBJDMX_BJDID='" + SqlQuote(sBJDID) + "'"))
            {
                ShowMessage("当前报价单无明细记录，不允许反馈！");
                return;
            }

            if (txtAppendFeedback.Value != "Y")
            {
                if (!CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJDMX_BJDID from XLXSBJDMX where (XLXSBJDMX_ZB='Y' or  XLXSBJDMX_ZB='P') and XLXSBJDMX_BJDID='" + SqlQuote(sBJDID) + "'"))
                {
                    ShowMessage("当前报价单的明细产品全部未中标，请手动提交报价单至结束！");
                    return;
                }
            }
            else
            {
                // In append mode, only winning lines not yet fed back with a nonzero BJDMX_ZBSL
                // count.
                string sSQL = "select top 1 XLXSBJDMX_BJDID from XLXSBJDMX where (XLXSBJDMX_ZB='Y' or  XLXSBJDMX_ZB='P') and XLXSBJDMX_BJDID='" + SqlQuote(sBJDID) + "'  and not exists(select 1 from BJDMX where BJDMX_BJDID=XLXSBJDMX_BJDID and BJDMX_BJDXH=XLXSBJDMX_XH and BJDMX_ZBSL<>0 ) ";
                if (!CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("当前报价单的明细产品全部未中标，不允许反馈！");
                    return;
                }
            }

            string sDCLR = GetBJDDCLR(sBJDID);
            // The same comma-wrapped awaiter test as in Page_Load.
            if (!sDCLR.Contains("," + tSession.UserId + ","))
            {
                ShowMessage("当前用户不属于报价单待处理人，不允许反馈！");
                return;
            }
            // Feedback requires option XSU100 of module 100384006 to be exactly 'N'; any other
            // value, including an empty one, stops here.
            if (!GetOption(100384006, "XSU100").Equals("N"))
            {
                ShowMessage("【100384006|销售报价单维护】模块参数“XSU100|按什么物料进行销售报价”的值必须设置为“N|按正式物料进行销售报价”！");
                return;
            }
            // Outside append mode, an existing BJD row means the quote was already fed back.
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from BJD where BJD_BJDID='{0}'", SqlQuote(sBJDID))) && txtAppendFeedback.Value != "Y")
            {
                ShowMessage("所选报价单已反馈，不允许重复反馈！");
                return;
            }

            BidFormConfig xlxsbjpz = XLBJDUtils.GetQuotationConfig(100860046);
            // GetQuoteItemsWithMaterial returns raw win codes, so Y and P are compared as codes
            // here, unlike the labels in GetSQL.
            DataSet dsCP = GetQuoteItemsWithMaterial(sBJDID, txtAppendFeedback.Value);
            string sQSWLXSSX = "";    //缺少物料的中标产品显示顺序
            string sTZRGH = "";       //需通知的负责人工号
            string sZBXSSX = "";      //已设置中标状态的产品显示顺序
            List<string> tzrList = new List<string>();
            for (int i = 0; i < dsCP.Tables[0].Rows.Count; i++)
            {
                DataRow row = dsCP.Tables[0].Rows[i];
                if (row["WLID"].ToString().Trim().Equals(""))
                {
                    // Winning lines without material are collected by display order. Each
                    // responsible person's GH is added once, and only if it appears in
                    // NetStockAdjustFormula.
                    if (row["ZBZT"].ToString().Trim().Equals("Y") || row["ZBZT"].ToString().Trim().Equals("P"))
                    {
                        sQSWLXSSX = sQSWLXSSX + row["XLXSBJDMX_XSSX"].ToString().Trim() + ",";
                        if (xlxsbjpz.EffectiveAdjustResponsible == "Y")
                        {
                            string sFZRGH = StaffDirectory.GetRYByRYMC(row["XLJGCZBML_FZR"].ToString().Trim()).GH;
                            string sTZRList = "," + xlxsbjpz.NetStockAdjustFormula + ",";
                            if (!string.IsNullOrEmpty(xlxsbjpz.NetStockAdjustFormula) && sTZRList.Contains("," + sFZRGH + ",") && !tzrList.Contains(sFZRGH))
                            {
                                sTZRGH = sTZRGH + sFZRGH + ",";
                                tzrList.Add(sFZRGH);
                            }
                        }
                    }
                }
                // Any non-blank code, including N, F or Q, counts as a set win status.
                if (!row["ZBZT"].ToString().Trim().Equals(""))
                {
                    sZBXSSX = sZBXSSX + row["XLXSBJDMX_XSSX"].ToString().Trim() + ",";
                }
            }
            sQSWLXSSX = sQSWLXSSX.TrimEnd(',');
            sTZRGH = sTZRGH.TrimEnd(',');

            if (!sQSWLXSSX.Equals(""))
            {
                // With no receiver list configured, feedback simply stops.
                if (string.IsNullOrEmpty(xlxsbjpz.NetStockAdjustFormula))
                {
                    ShowMessage("当前报价单的明细中标产品部分没有设置对应的物料，不能执行报价单反馈操作！");
                    return;
                }

                Confirm.Register("IsQD", "当前报价单的明细中标产品部分没有设置对应的物料，不能执行报价单反馈操作！是否通知相关人员增补物料？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                // Confirm holds the answer under 'IsQD'. An empty value means the user has not
                // been asked yet, so Ask shows the prompt; 'N' clears it, and 'Y' clears it and
                // sends the notice.
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    // Notices go to the collected GHs if there are any, and otherwise to the whole
                    // NetStockAdjustFormula list.
                    string sReceiveUsers = xlxsbjpz.NetStockAdjustFormula;
                    if (!sTZRGH.Equals(""))
                        sReceiveUsers = sTZRGH;
                    Confirm.Clear();

                    TMsg tMsg = new TMsg();
                    tMsg.MsgClass = "BJFK_WLQS";
                    tMsg.UMID = "100860046";
                    tMsg.MsgNumid = 100860046;
                    tMsg.MsgYWID = "[BJDID=" + sBJDID + "][WLQS=Y]";
                    TPageParams linkParams = new TPageParams();
                    linkParams.CallAction = TPageCallAction.View;
                    // The link reopens this page for the quote with WLQS=Y, which Page_Load uses
                    // to apply the missing-material filters.
                    linkParams.UrlPath = "../components/N_XLXSBJ/CXBJDList.aspx";
                    linkParams.AddString("BJDID", sBJDID);
                    linkParams.AddString("WLQS", "Y");
                    tMsg.MsgContent = sBJDID + "报价单中标产品缺少对应物料，无法完成反馈！";
                    tMsg.MsgURL = BraraRia.N_MODEL.Page.Utils.GetEncodedUrl(100860046, linkParams);
                    tMsg.ReceiveUsers = sReceiveUsers;
                    tMsg.SendMsg(tSession, tSession.UserName);
                    ShowMessage("消息通知成功!");
                }
                // Every path with missing material ends here, so no feedback dialog opens in that
                // case.
                return;
            }

            if (sZBXSSX.Equals(""))
            {
                ShowMessage("当前报价单的明细产品均没有设置中标状态，不能执行报价单反馈操作！");
            }
            else if (txtAppendFeedback.Value != "Y")
            {
                // Normal mode opens the CXBJD_QRInfo dialog. From single-quote mode it passes
                // FromXLXSBJD and btnRefreshZT as RefreshCtrlID; otherwise the dialog clicks
                // btnRefreshZT.
                TPageParams qrParams = new TPageParams();
                qrParams.UrlPath = "CXBJD_QRInfo.aspx";
                qrParams.AddString("BJDID", sBJDID);
                if (!PageParam.GetRTrimString("BJDID").Equals(""))
                {
                    qrParams.AddString("FromXLXSBJD", "Y");
                    qrParams.AddString("RefreshCtrlID", btnRefreshZT.ClientID);
                    OpenDialog(qrParams);
                }
                else
                    OpenDialogClickBtn(qrParams, btnRefreshZT.ClientID);
            }
            else
            {
                // Append mode asks once more and calls ZJFK only on 'Y'.
                Confirm.Register("IsQD", "将在已反馈的报价单明细追加中标明细，是否确认？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                    ZJFK(sBJDID);
                }
            }
        }

        protected void btnBJDQR_OnDropDown(object sender, EventArgs e)
        {
            // btnBJDQR_MenuItemClick handles the menu values '1' and '0'.
            btnQuoteConfirm.Nodes.Clear();
            btnQuoteConfirm.Nodes.Add(new gtTreeNode("1", "追加反馈"));
            btnQuoteConfirm.Nodes.Add(new gtTreeNode("0", "取消反馈"));
            MenuAreaUpdate();
        }

        protected void btnPLSZ_OnDropDown(object sender, EventArgs e)
        {
            btnBatchSet.Nodes.Clear();
            btnBatchSet.Nodes.Add(new gtTreeNode("0", "批量设置下单型号"));
            // The order-standard item appears only while module 102577006 is active, the same
            // check that shows the XDXLBZ column.
            if (DSActiveModule.IsActiveModule(102577006))
            {
                btnBatchSet.Nodes.Add(new gtTreeNode("2", "批量设置下单标准"));
            }
            btnBatchSet.Nodes.Add(new gtTreeNode("3", "批量设置生产类型"));
            btnBatchSet.Nodes.Add(new gtTreeNode("1", "批量设置颜色"));
            MenuAreaUpdate();
        }

        protected void btnBJDQR_MenuItemClick(object sender, string value)
        {
            string sBJDID;
            string sSQL;
            string sDCLR;
            // Cancel feedback requires an awaiter, no HT row, an existing BJD row and no BJD_XDRQ,
            // plus the same order check in DBERP3 when ThreeVersionPaymentFlag is 'Y', before it
            // asks for confirmation.
            if (value.Equals("0"))
            {
                //取消反馈
                sBJDID = "";
                if (!PageParam.GetRTrimString("BJDID").Equals(""))
                {
                    sBJDID = PageParam.GetRTrimString("BJDID");
                }
                else
                {
                    if (grdContentGrid.SelectedIndex < 0)
                    {
                        ShowMessage("请选择处理记录！");
                        return;
                    }
                    sBJDID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDMX_BJDID"].ToString().Trim();
                }

                sDCLR = GetBJDDCLR(sBJDID);
                if (!sDCLR.Contains("," + tSession.UserId + ","))
                {
                    ShowMessage("当前用户不属于报价单待处理人，不允许取消反馈！");
                    return;
                }

                sSQL = string.Format("select 1 from HT where HT_BJDID = '{0}'", SqlQuote(sBJDID));
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("当前报价单已生成合同，不允许取消反馈！");
                    return;
                }

                sSQL = string.Format("select 1 from BJD where BJD_BJDID='{0}'", SqlQuote(sBJDID));
                if (!CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("所选报价单未反馈，不允许取消反馈！");
                    return;
                }

                sSQL = string.Format("select 1 from BJD where BJD_BJDID='{0}' and BJD_XDRQ is not null ", SqlQuote(sBJDID));
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                {
                    ShowMessage("当前报价单已下达销售订单，不允许取消反馈！");
                    return;
                }

                bool bTBFK = false;
                BidFormConfig xlxsbjpz = XLBJDUtils.GetQuotationConfig(100860046);
                if (xlxsbjpz.ThreeVersionPaymentFlag == "Y")
                    bTBFK = true;

                TDatabase mgtTrg;
                SqlBuilder trgTSQL;
                if (bTBFK)
                {
                    mgtTrg = TContextDatabases.GetDatabase("DBERP3");
                    trgTSQL = new SqlBuilder(mgtTrg);
                    trgTSQL.Clear();
                    trgTSQL.Add("select 1 from BJD where BJD_BJDID=:pBJDID and BJD_XDRQ is not null ");
                    trgTSQL.ParamByName("pBJDID").Value = sBJDID;
                    DataSet dsTrg = mgtTrg.OpenDataSet(trgTSQL);
                    if (dsTrg.Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("当前3版本报价单已下达销售订单，不允许取消反馈！");
                        return;
                    }
                }

                string sMsg;
                // The prompt warns about deleting pushed records when a TBBJFK row exists for the
                // quote.
                sSQL = string.Format("select 1 from TBBJFK where TBBJFK_BJDID='{0}' ", SqlQuote(sBJDID));
                if (CMISproDataBase.ExistsRecord("DBERP", sSQL))
                    sMsg = "取消反馈的同时将同步删除反馈过去的记录，是否继续？";
                else
                    sMsg = "将取消反馈，是否继续？";
                Confirm.Register("IsQD", sMsg);
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                // Deletes children before parents: TBBJFKMX, TBBJFK, BJDMX, then BJD. The document
                // group id is read before BJD is deleted because it comes from that row.
                TDatabase database = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSql = new SqlBuilder(database);
                try
                {
                    database.BeginTrans();
                    tSql.Clear();
                    tSql.Add("delete from TBBJFKMX where TBBJFKMX_BJDID = :pBJDID");
                    tSql.ParamByName("pBJDID").Value = sBJDID;
                    database.ExecSQL(tSql);
                    tSql.Clear();
                    tSql.Add("delete from TBBJFK where TBBJFK_BJDID = :pBJDID");
                    tSql.ParamByName("pBJDID").Value = sBJDID;
                    database.ExecSQL(tSql);
                    tSql.Clear();
                    tSql.Add("delete from BJDMX where BJDMX_BJDID = :pBJDID");
                    tSql.ParamByName("pBJDID").Value = sBJDID;
                    database.ExecSQL(tSql);
                    double dDocGrpID = GetBJD_DOCGRPID(sBJDID);
                    tSql.Clear();
                    tSql.Add("delete from BJD where BJD_BJDID = :pBJDID");
                    tSql.ParamByName("pBJDID").Value = sBJDID;
                    database.ExecSQL(tSql);
                    // The document group is deleted inside the try block, so an exception from it
                    // also rolls back the database deletes.
                    if (dDocGrpID > 0)
                        FileService.DeleteGroup(dDocGrpID);
                    database.CommitTrans();
                    ShowMessage("取消反馈完成！");
                }
                catch (Exception ex)
                {
                    database.RollbackTrans();
                    ShowMessage("取消反馈失败：" + ex.ToString().Trim());
                    return;
                }

                if (bTBFK)
                {
                    // DBERP3 rows keyed by BJDH are deleted in a separate transaction after the
                    // DBERP commit.
                    mgtTrg = TContextDatabases.GetDatabase("DBERP3");
                    trgTSQL = new SqlBuilder(mgtTrg);
                    try
                    {
                        mgtTrg.BeginTrans();
                        trgTSQL.Clear();
                        trgTSQL.Add("delete from TBBJFKMX where TBBJFKMX_BJDH = :pBJDID");
                        trgTSQL.ParamByName("pBJDID").Value = sBJDID;
                        mgtTrg.ExecSQL(trgTSQL);
                        trgTSQL.Clear();
                        trgTSQL.Add("delete from TBBJFK where TBBJFK_BJDH = :pBJDID");
                        trgTSQL.ParamByName("pBJDID").Value = sBJDID;
                        mgtTrg.ExecSQL(trgTSQL);
                        trgTSQL.Clear();
                        trgTSQL.Add("delete from BJDMX where BJDMX_BJDID = :pBJDID");
                        trgTSQL.ParamByName("pBJDID").Value = sBJDID;
                        mgtTrg.ExecSQL(trgTSQL);
                        trgTSQL.Clear();
                        trgTSQL.Add("delete from BJD where BJD_BJDID = :pBJDID");
                        trgTSQL.ParamByName("pBJDID").Value = sBJDID;
                        mgtTrg.ExecSQL(trgTSQL);
                        mgtTrg.CommitTrans();
                    }
                    catch (Exception ex)
                    {
                        ShowMessage("3版本反馈操作出错，错误原因：" + ex);
                        mgtTrg.RollbackTrans();
                        return;
                    }
                }
                // Re-evaluates the checkboxes and batch button, because the quote no longer has a
                // BJD row.
                btnRefreshZT_Click(null, null);
            }
            else if (value.Equals("1"))
            {
                //追加反馈
                if (txtAppendFeedback.Value != "Y")
                {
                    // Turning append mode on requires an awaiter and an existing BJD row. Turning
                    // it off skips these checks.
                    sBJDID = "";
                    if (!PageParam.GetRTrimString("BJDID").Equals(""))
                    {
                        sBJDID = PageParam.GetRTrimString("BJDID");
                    }
                    else
                    {
                        if (grdContentGrid.SelectedIndex < 0)
                        {
                            ShowMessage("请选择处理记录！");
                            return;
                        }
                        sBJDID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDMX_BJDID"].ToString().Trim();
                    }

                    sDCLR = GetBJDDCLR(sBJDID);
                    if (!sDCLR.Contains("," + tSession.UserId + ","))
                    {
                        ShowMessage("当前用户不属于报价单待处理人，不允许追加反馈！");
                        return;
                    }

                    sSQL = string.Format("select 1 from BJD where BJD_BJDID='{0}'", SqlQuote(sBJDID));
                    if (!CMISproDataBase.ExistsRecord("DBERP", sSQL))
                    {
                        ShowMessage("所选报价单未反馈，不允许追加反馈！");
                        return;
                    }
                }
                // Toggles the hidden flag: any value other than 'Y' becomes 'Y', and 'Y' becomes
                // 'N'. btnRefreshZT_Click then redraws the grid and buttons for the new mode.
                txtAppendFeedback.Value = txtAppendFeedback.Value == "Y" ? "N" : "Y";
                btnRefreshZT_Click(null, null);
            }
        }

        protected void btnPLSZ_MenuItemClick(object sender, string value)
        {
            // '0', '2' and '3' open the order model, order standard or production type dialog; '1'
            // opens the color dialog.
            if (value.Equals("0") || value.Equals("2") || value.Equals("3"))
            {
                btnPLSZXDXH_Click(value);
            }
            else if (value.Equals("1"))
            {
                btnPLSZYS_Click();
            }
        }

        protected void btnXDXH_Click(object sender, EventArgs e)
        {
            // Single-line dialogs need both the quote id and the line number in the hidden fields.
            // SZFW 'S' and txtOrderModelLineNo let btnXDXLXHSZ_Click limit the update to that
            // line.
            if (!txtSelBJDID.Value.Trim().Equals("") && !txtSelBJDXH.Value.Trim().Equals(""))
            {
                TPageParams pageParams = new TPageParams();
                pageParams.Title = "设置下单型号";
                pageParams.UrlPath = "CXBJD_PLSZXDXHInfo.aspx";
                pageParams.AddString("BJDID", txtSelBJDID.Value);
                pageParams.AddString("BJDXH", txtSelBJDXH.Value);
                pageParams.AddString("SZFW", "S");
                pageParams.AddString("txtXLXHID", txtModelId.ClientID);
                pageParams.AddString("txtXDXHXH", txtOrderModelLineNo.ClientID);
                OpenDialogClickBtn(pageParams, btnSetOrderModelBatch.ClientID);
            }
        }

        protected void btnXDBZ_Click(object sender, EventArgs e)
        {
            if (!txtSelBJDID.Value.Trim().Equals("") && !txtSelBJDXH.Value.Trim().Equals(""))
            {
                TPageParams pageParams = new TPageParams();
                pageParams.Title = "设置下单标准";
                pageParams.UrlPath = "CXBJD_PLSZXDXHInfo.aspx";
                pageParams.AddString("BJDID", txtSelBJDID.Value);
                pageParams.AddString("BJDXH", txtSelBJDXH.Value);
                pageParams.AddString("SZFW", "S");
                pageParams.AddString("txtXLBZID", txtStandardId.ClientID);
                pageParams.AddString("txtXDXHXH", txtOrderModelLineNo.ClientID);
                OpenDialogClickBtn(pageParams, btnSetOrderModelBatch.ClientID);
            }
        }

        protected void btnDZSC_Click(object sender, EventArgs e)
        {
            if (!txtSelBJDID.Value.Trim().Equals("") && !txtSelBJDXH.Value.Trim().Equals(""))
            {
                TPageParams pageParams = new TPageParams();
                pageParams.Title = "设置生产类型";
                pageParams.UrlPath = "CXBJD_PLSZXDXHInfo.aspx";
                pageParams.AddString("BJDID", txtSelBJDID.Value);
                pageParams.AddString("BJDXH", txtSelBJDXH.Value);
                pageParams.AddString("SZFW", "S");
                pageParams.AddString("txtDZSC", txtProductionType.ClientID);
                pageParams.AddString("txtXDXHXH", txtOrderModelLineNo.ClientID);
                OpenDialogClickBtn(pageParams, btnSetOrderModelBatch.ClientID);
            }
        }

        protected void btnBJFK_Click(object sender, EventArgs e)
        {
            if (!txtSelBJDID.Value.Trim().Equals("") && !txtSelBJDXH.Value.Trim().Equals(""))
            {
                TPageParams pageParams = new TPageParams();
                pageParams.UrlPath = "CXBJD_BJFKInfo.aspx";
                pageParams.AddString("BJDID", txtSelBJDID.Value);
                pageParams.AddString("BJDXH", txtSelBJDXH.Value);
                // Also passes the split value of the clicked row.
                pageParams.AddString("CFXH", txtSelSplitNo.Value);
                pageParams.AddString("RefreshCtrlID", btnRefresh.ClientID);
                OpenDialog(pageParams);
            }
        }

        /// <summary>
        /// 拆分
        /// </summary>
        protected void btnCF_Click(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            DataKey dataKey = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex];
            string sZBSL = dataKey["ZBSL"].ToString().Trim();
            // A blank or '0' won quantity blocks splitting.
            if (sZBSL.Equals("") || sZBSL.Equals("0"))
            {
                ShowMessage("中标数量为0，不允许拆分！");
                return;
            }

            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CXBJD_CFList.aspx";
            pageParams.AddString("BJDID", dataKey["XLXSBJDMX_BJDID"].ToString().Trim());
            pageParams.AddString("BJDXH", dataKey["XLXSBJDMX_XH"].ToString().Trim());
            // The dialog receives the order model and order standard rather than the quoted ones,
            // and the won quantity as BJSL.
            pageParams.AddString("XLXHID", dataKey["XLXSBJDMX_XDXLXHID"].ToString().Trim());
            pageParams.AddString("XLGGID", dataKey["XLXSBJDMX_XLGGID"].ToString().Trim());
            pageParams.AddString("XLBZID", dataKey["XLXSBJDMX_XDXLBZID"].ToString().Trim());
            pageParams.AddString("DYDJID", dataKey["XLXSBJDMX_DYDJID"].ToString().Trim());
            pageParams.AddString("BJSL", dataKey["ZBSL"].ToString().Trim());
            pageParams.AddString("RefreshCtrlID", btnRefresh.ClientID);
            OpenDialog(pageParams);
        }

        /// <summary>
        /// 取消拆分
        /// </summary>
        protected void btnQXCF_Click(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(database);
            tSql.Clear();
            // Deletes every split row of the selected line, then rebinds through
            // moduleGV_PageIndexChanging.
            tSql.Add(" DELETE FROM XLXSBJFKCFMX WHERE XLXSBJFKCFMX_BJDID=:pBJDID AND XLXSBJFKCFMX_BJDXH=:pBJDXH ");
            tSql.ParamByName("pBJDID").Value = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDMX_BJDID"].ToString().Trim();
            tSql.ParamByName("pBJDXH").Value = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDMX_XH"].ToString().Trim();
            database.ExecSQL(tSql);
            ShowMessage("取消拆分成功！");
            moduleGV_PageIndexChanging(null, null);
        }

        protected void btnYSTZ_Click(object sender, EventArgs e)
        {
            if (!txtSelBJDID.Value.Trim().Equals("") && !txtSelBJDXH.Value.Trim().Equals(""))
            {
                TPageParams pageParams = new TPageParams();
                pageParams.UrlPath = "CXBJD_YSTZInfo.aspx";
                pageParams.AddString("BJDID", txtSelBJDID.Value);
                pageParams.AddString("BJDXH", txtSelBJDXH.Value);
                pageParams.AddString("RefreshCtrlID", btnRefresh.ClientID);
                OpenDialog(pageParams);
            }
        }

        protected void btnWLTZ_Click(object sender, EventArgs e)
        {
            if (!txtSelBJDID.Value.Trim().Equals("") && !txtSelBJDXH.Value.Trim().Equals(""))
            {
                TPageParams pageParams = new TPageParams();
                pageParams.UrlPath = "CXBJD_WLTZInfo.aspx";
                pageParams.AddString("BJDID", txtSelBJDID.Value);
                pageParams.AddString("BJDXH", txtSelBJDXH.Value);
                pageParams.AddString("WLID", txtSelWLID.Value);
                pageParams.AddString("RefreshCtrlID", btnRefresh.ClientID);
                OpenDialog(pageParams);
            }
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // moduleGV_PageIndexChanging resets SelectedIndex to -1, so the index is saved and
            // restored. It restores the same position, which is not necessarily the same line if
            // the rows changed.
            int iSelectedIndex = grdContentGrid.SelectedIndex;
            moduleGV_PageIndexChanging(null, null);
            grdContentGrid.SelectedIndex = iSelectedIndex;
        }

        protected void btnRefreshZT_Click(object sender, EventArgs e)
        {
            // Repeats Page_Load's single-quote layout, but also switches checkboxes and batch
            // setting off when the rules no longer allow them, for example after cancelling
            // feedback or leaving append mode.
            if (!PageParam.GetRTrimString("BJDID").Equals(""))
            {
                grdContentGrid.FindColumnByFieldName("XLXSBJDMX_BJDID").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_BJRQ").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_WPID").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_TXY").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_KH").Visible = false;
                grdContentGrid.FindColumnByFieldName("XMD").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_XMMC").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_XSBMID").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJD_XSQYID").Visible = false;

                lblSalesDept.Visible = true;
                txtSalesDept.Visible = true;
                lblSalesArea.Visible = true;
                txtSalesArea.Visible = true;

                string sDCLR = GetBJDDCLR(PageParam.GetRTrimString("BJDID"));
                if (sDCLR.Contains("," + tSession.UserId + ","))
                {
                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from BJD where BJD_BJDID='{0}'", SqlQuote(PageParam.GetRTrimString("BJDID")))) || txtAppendFeedback.Value == "Y")
                    {
                        grdContentGrid.CheckBox = true;
                        btnBatchSet.Visible = true;
                    }
                    else
                    {
                        grdContentGrid.CheckBox = false;
                        btnBatchSet.Visible = false;
                    }
                }
                else
                {
                    grdContentGrid.CheckBox = false;
                    btnBatchSet.Visible = false;
                }
            }
            MenuAreaUpdate();
            btnRefresh_Click(null, null);
        }

        protected void btnRefreshAndQR_Click(object sender, EventArgs e)
        {
            btnRefresh_Click(null, null);
            // Refreshes first, so btnBJDQR_Click reads the current rows and selection.
            if (txtNeedConfirm.Value.Equals("Y"))
            {
                btnBJDQR_Click(null, null);
            }
        }

        /// <summary>
        /// 保存下单型号、下单标准、生产类型的设置
        /// </summary>
        protected void btnXDXLXHSZ_Click(object sender, EventArgs e)
        {
            // Applies one hidden field value to quote lines. txtModelId takes priority over
            // txtStandardId, which takes priority over txtProductionType. Lines come from the
            // single-line number, else from the checked rows, else from the current criteria; a
            // list that is not numeric aborts without a message.
            string sBJDID = PageParam.GetRTrimString("BJDID").Trim();
            if (sBJDID.Equals(""))
                sBJDID = txtSelBJDID.Value.Trim();
            // Runs before the criteria are read in the branch that has no line list.
            InitEntityByCondition();
            if (txtModelId.Value.Trim().Equals("") && txtStandardId.Value.Trim().Equals("") && txtProductionType.Value.Trim().Equals(""))
                return;

            string sBJDXHList = "";
            if (!string.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
            {
                foreach (string sRowIndex in grdContentGrid.CheckedRowIndexs.Split(','))
                {
                    string sBJDXH = grdContentGrid.DataKeys[CMISproConvert.StrToInt(sRowIndex)]["XLXSBJDMX_XH"].ToString().Trim();
                    if (!sBJDXHList.Equals(""))
                        sBJDXHList += ",";
                    sBJDXHList += sBJDXH;
                }
            }
            // A single-line dialog's line number overrides the checked rows and is cleared, so it
            // is used only once.
            if (!txtOrderModelLineNo.Value.Trim().Equals(""))
            {
                sBJDXHList = txtOrderModelLineNo.Value;
                txtOrderModelLineNo.Value = "";
            }
            if (!sBJDXHList.Trim().Equals(""))
            {
                // The list is reduced to integers before it reaches GetWhereEqual; for example, '
                // 3,07' becomes '3,7'. A null or empty result ends the method.
                string sXHList = NormalizeXHList(sBJDXHList);
                if (string.IsNullOrEmpty(sXHList))
                    return;
                sBJDXHList = sXHList;
            }

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(database);
            try
            {
                database.BeginTrans();
                tSql.Clear();
                tSql.Add(" update XLXSBJDMX set  ");
                if (!txtModelId.Value.Trim().Equals(""))
                {
                    tSql.Add(" XLXSBJDMX_XDXLXHID=:pXHID ");
                }
                else if (!txtStandardId.Value.Trim().Equals(""))
                {
                    tSql.Add(" XLXSBJDMX_XDXLBZID=:pBZID ");
                }
                else if (!txtProductionType.Value.Trim().Equals(""))
                {
                    tSql.Add(" XLXSBJDMX_DZSC=:pDZSC ");
                }
                tSql.Add(" WHERE XLXSBJDMX_BJDID = :pBJDID ");
                if (!sBJDXHList.Trim().Equals(""))
                {
                    tSql.Add(" AND " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                }
                else
                {
                    // Without a line list, the update targets every line of the quote that matches
                    // the current model, CXXHYBJCPBYZ, CXZBDWPPWL and BJCP criteria. The other
                    // criteria used by GetSQL are not applied here.
                    if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                    {
                        if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                        {
                            tSql.Add("  and XLXSBJDMX_XLXHID like :pXLXHID ");
                            tSql.ParamByName("pXLXHID").Value = "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%";
                        }
                    }
                    else
                    {
                        string xlxhidvalue = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                        if (!string.IsNullOrEmpty(xlxhidvalue))
                        {
                            string[] valus = xlxhidvalue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (valus.Length > 1)
                            {
                                tSql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XLXHID", xlxhidvalue));
                            }
                            else
                            {
                                tSql.Add(" and XLXSBJDMX_XLXHID = :pXLXHID ");
                                tSql.ParamByName("pXLXHID").Value = xlxhidvalue;
                            }
                        }
                    }
                    if (CurQueryEntity.FieldByName("CXXHYBJCPBYZ").Value.Trim().Equals("True"))
                    {
                        tSql.Add("  AND XLXSBJDMX_BJCP not like '%'||ltrim(rtrim(XLXSBJDMX_XDXLXHID))||'%' ");
                    }
                    //只更新找不到对应物料的中标产品
                    if (CurQueryEntity.FieldByName("CXZBDWPPWL").Value.Trim().Equals("True"))
                    {
                        // Unlike GetSQL, this compares the raw codes Y and P and matches specs
                        // through replace(XLXSBJDMX_XLGGID,'*','×') instead of the mapping table.
                        // It always keys by standard, and by color in the a lookup, and it
                        // requires the line's own WLID to be blank.
                        tSql.Add(@"  and not exists(select 1 from 
                                        (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID 
                                                from XLXSBJXDWL
                                                where 1=1
                                                and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')
                                                 group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID) c
                                         where  c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID=replace(XLXSBJDMX_XLGGID,'*','×') and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID
                                        )

                                        and not exists (select 1 from  
                                        (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,minWLID
                                                         from ( 
                                                         select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID,min(XLXLB_WLID)as minWLID 
                                                        from XLXLB 
                                                         where 1=1
                                                         and isnull(XLXLB_TYBZ,' ')<> 'Y'
                                                        and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')
                                                        and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID)
                                                         group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID
                                                         ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID 
                                                         union all
                                                         select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,min(XLXLB_WLID)as minWLID 
                                                                from XLXLB 
                                                       where isnull(XLXLB_TYBZ,' ')<>'Y' 
                                                        and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  
                                                         and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  
                                                          group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID 
                                                          ) a  where  a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID=replace(XLXSBJDMX_XLGGID,'*','×') and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID and a.XLYSID=XLXSBJDMX_XLYSID
                                        )

                                        and  isnull(XLXSBJDMX_WLID,' ')  =  ' ' and XLXSBJDMX_ZB in ('Y','P')  ");
                    }
                    if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJCP").Value.Trim()))
                    {
                        tSql.Add("  AND XLXSBJDMX_BJCP like :pBJCP ");
                        tSql.ParamByName("pBJCP").Value = "%" + CurQueryEntity.FieldByName("BJCP").Value.Trim() + "%";
                    }
                }
                // Parameter values are set after the text is complete, following the same priority
                // as the SET clause.
                tSql.ParamByName("pBJDID").Value = sBJDID;
                if (!txtModelId.Value.Trim().Equals(""))
                {
                    tSql.ParamByName("pXHID").Value = txtModelId.Value.Trim();
                }
                else if (!txtStandardId.Value.Trim().Equals(""))
                {
                    tSql.ParamByName("pBZID").Value = txtStandardId.Value.Trim();
                }
                else if (!txtProductionType.Value.Trim().Equals(""))
                {
                    tSql.ParamByName("pDZSC").Value = txtProductionType.Value.Trim();
                }
                database.ExecSQL(tSql);
                database.CommitTrans();
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                database.RollbackTrans();
                return;
            }
            // The hidden fields are cleared only after a successful update. On failure the method
            // returns early, and they keep their values.
            btnRefresh_Click(null, null);
            txtModelId.Value = "";
            txtStandardId.Value = "";
            txtProductionType.Value = "";
        }

    }
}
