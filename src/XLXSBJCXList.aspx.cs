/*
 * Lists cable sales quotes in a grid, either one row per quote header or one row per quote line,
 * chosen by the CXDX query field: "BJD" gives headers and any other value gives lines. Page_Load
 * hands the master page, grid and two entities to SingleGridBase, seeds default query values and
 * three role flags on first load, and builds the grid columns. The standard query and paging
 * handlers then rebuild the columns and the SELECT through GetQuerySQL, which stitches in WHERE
 * fragments from the AddCondition helpers and collects their named parameters in entity.Param. The
 * GetBXS helpers list the quote categories whose settings hide a column, so that mixed-category
 * queries print zero for those rows. When the page is opened with FromBJDINFO set to HBBJ or CFBJ,
 * checked rows can be merged into, or split off as, a new quote in one database transaction that
 * copies header, lines, factor values and attachments, reruns the recalculation helpers and starts
 * a workflow instance.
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
using System.Text;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPROAS.MISproAS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// SingleGridBase supplies InitPage, InitEntityByCondition, the query and paging handlers and
    /// ShowMessage. This class supplies the SQL, the dynamic columns and the merge and split
    /// actions, and keeps its per-request settings in the fields below.
    /// </summary>
    public class CableQuoteList : SingleGridBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        /// <summary>
        /// InitToolBtn sets this visible when FromBJDINFO is HBBJ; its click runs DoBJDHB_CF with
        /// the merge action (合并).
        /// </summary>
        protected gtToolButton btnHBBJ;
        /// <summary>
        /// InitToolBtn sets this visible when FromBJDINFO is CFBJ; its click runs DoBJDHB_CF with
        /// the split action (拆分).
        /// </summary>
        protected gtToolButton btnCFBJ;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Holds "Y" when the user has the configured subordinate role, otherwise "N". IsSJY and
        /// IsHJY do the same for the superior and peer roles. The three values are set on first
        /// load only and come back with the form on later postbacks. They are passed to
        /// XLBJDUtils.GetHidJSLMList, which returns the calculated columns hidden for this user.
        /// </summary>
        protected HiddenField IsXJY;
        protected HiddenField IsSJY;
        protected HiddenField IsHJY;

        /// <summary>
        /// Row entity behind the grid: GetQuerySQL writes its QuerySelSql, the condition helpers
        /// fill its Param collection, and GridDataBind binds it to grdContentGrid.
        /// </summary>
        private XLXSBJCX entity = new XLXSBJCX();
        /// <summary>
        /// Search form entity. Every filter, the CXDX query mode, the BJFLID category selection and
        /// the PXFS sort code are read from it through FieldByName.
        /// </summary>
        private BidInquiryQuery queryentity = new BidInquiryQuery();

        /// <summary>
        /// Filled from the BJFLID page parameter by InitToolBtn. It presets the category query
        /// field and, in merge or split, numbers the new quote, picks its price table and drives
        /// the recalculation helpers.
        /// </summary>
        private string sBJFLID = ""; //传入报价分类ID
        private string sTXY = ""; //传入销售员
        private string sKH = ""; //传入客户
        private string sKHLXR = "";//传入客户联系人

        private string sBJDLX = ""; //报价单类型（HBBJ：报价单合并    CFBJ：报价单拆分）
        private string sBJDID = ""; //传入报价ID（HBBJ合并报价查询时可为空，CFBJ拆分报价查询时不能为空）

        /// <summary>
        /// These fields belong to the page instance, so each request has its own. Each
        /// InitGridView call overwrites them.
        /// </summary>
        private string sCXDX = "";
        private string sCurBJFLID = "";

        private string sXSQYID = "";
        /// <summary>
        /// Filled from the SYDWID page parameter by InitToolBtn and passed to XLBJDUtils.GetBJDID
        /// when a merged or split quote is numbered.
        /// </summary>
        private string sSYDWID = "";
        /// <summary>
        /// Decimal places used only by DoBJDHB_CF. It is re-read there from option BJU002 with the
        /// same default of 5 and the same 0 to 8 clamp as iXSWS, then passed to the line pricing
        /// and UpdateBJDMX calls.
        /// </summary>
        private int tmpXSWS = 0;

        /// <summary>
        /// Price decimal places for the line grid, taken from option BJU002 of module 100860000. An
        /// empty option gives 5, values below 0 become 0 and values above 8 become 8, so "12"
        /// yields 8 and "-2" yields 0.
        /// </summary>
        private int iXSWS = 0;
        /// <summary>
        /// True only when module 100860008 is active and the user may open it. In header mode the
        /// three ratio columns need this flag as well as their category flag.
        /// </summary>
        private bool JcModule = false;
        /// <summary>
        /// Comma lists of material ids from configuration 100860063, rebuilt on each InitGridView.
        /// In line mode a model whose XLXHB_DTCLID is in sTcpList is labelled 铜产品 and one in
        /// sLcpList is labelled 铝产品.
        /// </summary>
        private string sTcpList = "";
        private string sLcpList = "";
        /// <summary>
        /// Both lists joined by a comma with the outer commas trimmed, so an empty half leaves no
        /// stray comma: "C1" and "" give "C1", and "" and "A1" give "A1".
        /// </summary>
        private string sTLcpList = "";

        /// <summary>
        /// These visibility flags are reset to false at the start of each InitGridView. Each one
        /// turns on when any category in the selection enables its column. For the quote market
        /// price, floor price and settlement price, a category does not turn the flag on if the
        /// role-based hidden list names the column.
        /// </summary>
        private bool bXSBJDHQLJ = false;   //报价单行情料价
        private bool bXSLJ = false;        //价格表行情料价
        private bool bXSJCL = false;       //表价价差率
        private bool bXSLJJCL = false;     //料价价差率
        private bool bXSJGBBJJCE = false;  //列名称：表价表格价差额 （列名称动态）
        private bool bXSZDXJ = false;      //最底限价
        private bool bXSJSJG = false;      //结算价(报表项目)
        private bool bXSTZJG = false;      //调整价格
        private bool bXSTZJE = false;      //调整金额

        private string sCPBJMRXSWS = "";
        /// <summary>
        /// Model code of the quote category. Each category in the InitGridView loop overwrites it,
        /// so with several categories the last one wins. "JGE" makes the SQL read the stored copper
        /// and aluminium prices from the header; any other value makes it look them up by material
        /// id.
        /// </summary>
        private string sMXBH = "";
        /// <summary>
        /// Material ids for the copper and aluminium price columns. They are cleared and refilled
        /// through JGBMLInfo.GetTLBJCLID for each category whose model code is not JGE. An empty id
        /// makes the SQL return 0 for that price.
        /// </summary>
        private string sTBJCLID = "";
        private string sLBJCLID = "";

        /// <summary>
        /// Decimal places for the pre-adjustment price column: the larger of the highest category
        /// default and iXSWS. For example, a category default of 6 with BJU002 set to 5 gives 6.
        /// </summary>
        private int iNumberDecimalPlace = 0;//报价单小数点
        /// <summary>
        /// Customer source from configuration 100860000. "KH" joins customer classes through the KH
        /// table by customer id, "KHXX" joins through KHXX by customer name, and an empty value
        /// gives a blank KHFL column.
        /// </summary>
        private string sKHLY = "";//获取客户分类顺序设定

        //报价要素
        //报价要素名称（key：要素ID，value：要素名称 及计价方式）
        private Dictionary<string, string> dicBJDYZMC = new Dictionary<string, string>();

        //报价要素计价方式（key：要素ID，value：要素计价方式）
        private Dictionary<string, string> dicBJDYZJJFS = new Dictionary<string, string>();

        //报价要素条件影响
        private List<string> lstTJYS = new List<string>();

        /// <summary>
        /// 就否启用地区
        /// </summary>
        private bool QYXZQH = false;

        /// <summary>
        /// Typed view of Page.Master. The cast throws if the page runs under a master page of
        /// another type.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id and title are set on every request, ahead of every base call below.
            UMID = 100860069;
            UMName = "线缆销售报价查询";

            // 以下4行代码放在父类InitPage方法之前，否则无法获取到父页面对象
            this.CurMaster = this.Master;
            this.ModuleGV = this.grdContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = queryentity;
            // Query window page and dialog size, from the Chinese notes: the query window opens
            // XLXSBJCXQuery.aspx, 750 wide and 600 high, and no business window URL is set.
            sQueryURLTarget = "XLXSBJCXQuery.aspx";        //完整的检索窗口URL打开地址
            sURLTarget = ""; //完整的打开业务窗口URL地址
            PageHeight = 600;   //对话框打开的高度
            PageWidth = 750;    //对话框打开的宽度
            if (!IsPostBack)
            {
                // FromBJDINFO is read here only to choose the default date range; InitToolBtn
                // reads it again on every request.
                sBJDLX = PageParam.GetRTrimString("FromBJDINFO");

                // The split page opens without a date range, so every line of the quote is shown
                // whatever its date. Every other entry defaults to the first of the current month
                // through today. The start is written as year-month-day joined by '-'. For
                // example, on 2024-05-17 the start is "2024-05-01".
                if (!sBJDLX.Equals("CFBJ"))
                {
                    // BJRQZ gets today's short date in the server's current culture format, while
                    // BJRQS is built with the invariant culture.
                    string tmpYM = DateTime.Now.ToShortDateString().Trim();
                    string tmpFrom = DateTime.Now.ToString("yyyy-MM", System.Globalization.CultureInfo.InvariantCulture) + "-01";

                    CurQueryEntity.FieldByName("BJRQS").Value = tmpFrom;
                    CurQueryEntity.FieldByName("BJRQZ").Value = tmpYM;
                }
                // Default sort "C": newest quote date first, then quote id descending. GetQuerySQL
                // maps A, B, C and D to its ORDER BY clauses.
                CurQueryEntity.FieldByName("PXFS").Value = "C";
            }
            // The page is query-only. Copy, delete, new, edit and view on the master page are
            // switched off on every request.
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableNewBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableViewBtn = false;

            // Every row has two data keys. Header rows return a constant 0.0 as XLXSBJDMX_XH so
            // the second key still exists. Merge reads the quote id key of each checked row; split
            // reads the line number key.
            this.DataKeyNames = new string[] { "XLXSBJD_BJDID", "XLXSBJDMX_XH" };
            // InitToolBtn runs on every request. When FromBJDINFO is present it rewrites CXDX,
            // BJFLID and the other preset query fields each time, before InitPage and before
            // InitGridView reads CXDX and BJFLID.
            InitToolBtn();
            base.InitPage();

            //一些状态的初始化
            if (!IsPostBack)
            {
                // Role flags start as "N" and are recomputed only on first load; later requests
                // reuse the values posted back in the hidden fields.
                IsXJY.Value = ("N");
                IsSJY.Value = ("N");
                IsHJY.Value = ("N");

                // The person record is found by the session user id; its RYID is the user key
                // checked in USERROLE.
                UserInfo tmpRyxx = StaffDirectory.GetRYXXByGH(tSession.UserId);
                string tmpXJY_RoleID = string.Empty;
                string tmpSJY_RoleID = string.Empty;
                string tmpHJY_RoleID = string.Empty;

                // Role ids come from configuration 100860000. An unset id leaves the local as an
                // empty string, which is passed to GetWhereEqual as it is.
                BidFormConfig tmpxlxsbjpz = XLBJDUtils.GetQuotationConfig(100860000);

                if (!string.IsNullOrEmpty(tmpxlxsbjpz.SubordinateRoleId))
                    tmpXJY_RoleID = tmpxlxsbjpz.SubordinateRoleId;
                if (!string.IsNullOrEmpty(tmpxlxsbjpz.SuperiorRoleId))
                    tmpSJY_RoleID = tmpxlxsbjpz.SuperiorRoleId;
                if (!string.IsNullOrEmpty(tmpxlxsbjpz.PeerRoleId))
                    tmpHJY_RoleID = tmpxlxsbjpz.PeerRoleId;

                // Each of the three checks asks DBERP whether a USERROLE row links this person to
                // the configured role. The person id is formatted into the SQL text, and the role
                // condition is built by GetWhereEqual.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and " + CMISproDataBase.GetWhereEqual("URROLEID", tmpXJY_RoleID), tmpRyxx.RYID)))
                {
                    IsXJY.Value = ("Y");
                }

                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and " + CMISproDataBase.GetWhereEqual("URROLEID", tmpSJY_RoleID), tmpRyxx.RYID)))
                {
                    IsSJY.Value = ("Y");
                }

                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and " + CMISproDataBase.GetWhereEqual("URROLEID", tmpHJY_RoleID), tmpRyxx.RYID)))
                {
                    IsHJY.Value = ("Y");
                }
            }

            // Columns are cleared and rebuilt here on every request from the CXDX and BJFLID query
            // fields, so a postback gets the column set of the current query mode.
            InitGridView();

            // On first load, a page opened with FromBJDINFO always runs the query at once, so the
            // merge or split candidates are listed. Otherwise the query runs only when the base
            // IsDefaultExecute flag is set.
            if (!IsPostBack)
            {
                //这里需要判断是否有报价分类，若有则需要执行查询操作显示报价单
                if (!PageParam.GetRTrimString("FromBJDINFO").Trim().Equals(""))
                {
                    Master_OnStandardQuery(null, null);
                }
                else
                {
                    if (this.IsDefaultExecute)
                    {
                        Master_OnStandardQuery(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// The order matters. InitEntityByCondition runs first. Then GetQuerySQL, which rebuilds
        /// the columns and clears and refills entity.Param, sets QuerySelSql. Then the base handler
        /// runs, and last the rows are bound to the grid with the session.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = this.GetQuerySQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            this.entity.GridDataBind(this.grdContentGrid, this.tSession);
        }

        /// <summary>
        /// Paging rebuilds the SQL from the current query entity before the base handler moves to
        /// the new page. It also clears the selected row, so a selection does not carry over to a
        /// different record on the next page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            base.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = this.GetQuerySQL().ToString();
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }


        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // This local sBJDID hides the field of the same name; it holds the quote id of the
                // row being bound.
                string sBJDID = this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_BJDID"].ToString().Trim();

                // LinkPageParam is overwritten for each data row before the base handler runs, so
                // that handler sees this row's quote id, module 100860000 and target
                // XLBJDInfo.aspx. Header, footer and pager rows leave it as it was.
                this.LinkPageParam.UMID = 100860000;
                this.LinkPageParam.UrlPath = "XLBJDInfo.aspx";
                this.LinkPageParam.AddString("XLXSBJD_BJDID", sBJDID);
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        private string AddCondition_A(string sFrom)
        {
            // Builds the base WHERE fragment used by both query modes and inside the header-mode
            // totals subquery: quote date range, category, workflow state, the HJU006 department
            // option and a blank business type.
            StringBuilder tmpSB = new StringBuilder();

            #region "基础查询条件"
            // Quote date range from BJRQS to BJRQZ; both strings are handled as year-month-day
            // values by GetTimeConditionSQL.
            tmpSB.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(), CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim(), DateTimeType.dyyMMdd, DateTimeType.dyyMMdd));

            if (!CurQueryEntity.FieldByName("BJFLID").Value.Trim().Equals(""))
            {
                // The category field goes to GetWhereEqual as it stands, so a comma selection such
                // as "A,B" is handed over whole, the same way InitGridView passes sCurBJFLID.
                tmpSB.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", CurQueryEntity.FieldByName("BJFLID").Value.Trim()));
            }
            if (!CurQueryEntity.FieldByName("STATE").Value.Trim().Equals(""))
            {
                // The STATE query field is compared with the workflow column XLXSBJD_WPID.
                tmpSB.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_WPID", CurQueryEntity.FieldByName("STATE").Value.Trim()));
            }
            // When option HJU006 is set, a quote passes if its department equals the option or its
            // department is blank. A null department is turned into a single space by isnull, so
            // it passes too.
            if (!string.IsNullOrEmpty(this.GetOption("HJU006").Trim()))
            {
                tmpSB.AppendLine(" and (" + CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", this.GetOption("HJU006").Trim()));
                tmpSB.AppendLine(" or isnull(XLXSBJD_XSBMID, ' ') = ' ')");
            }
            // Only quotes whose XLXSBJD_YWLX is null or blank pass, in every mode.
            tmpSB.AppendLine(" and isnull(XLXSBJD_YWLX,' ') = ' ' ");
            return tmpSB.ToString();
            #endregion
        }
        //报价单主表条件
        private string AddCondition(string sFrom)
        {
            // Header filters from the search form. Each filter that uses a placeholder adds its
            // value to entity.Param under that name, and the ContainsKey checks stop a repeat call
            // within one build from adding the same key twice.
            StringBuilder strSB = new StringBuilder();

            // Unless DCBJCXSY is "TRUE" in any letter case, only quotes with XLXSBJD_TJBZ = 'Y'
            // are listed; a null flag counts as 'N' and is left out.
            if (!CurQueryEntity.FieldByName("DCBJCXSY").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                strSB.AppendLine(" and ISNULL(XLXSBJD_TJBZ,'N') = 'Y' ");

            // FKZT 未反馈 keeps quotes with no feedback id, either because no TBBJFK row joins or
            // because its id is blank. 已反馈 keeps quotes that have one. Any other text adds no
            // condition.
            if (!CurQueryEntity.FieldByName("FKZT").Value.Trim().Equals(""))
            {
                if (CurQueryEntity.FieldByName("FKZT").Value.Trim().Equals("未反馈"))
                {
                    strSB.AppendLine(" and isnull(TBBJFK_TBID, ' ') = ' ' ");
                }
                else if (CurQueryEntity.FieldByName("FKZT").Value.Trim().Equals("已反馈"))
                {
                    strSB.AppendLine(" and isnull(TBBJFK_TBID, ' ') <> ' ' ");
                }
            }

            // Feedback date range on TBBJFK_FKRQ, from FKRQS to FKRQZ.
            strSB.AppendLine(CMISproDataBase.GetTimeConditionSQL("TBBJFK_FKRQ", CurQueryEntity.FieldByName("FKRQS").Value.ToString().Trim(), CurQueryEntity.FieldByName("FKRQZ").Value.ToString().Trim()));
            if (!CurQueryEntity.FieldByName("BJDID").Value.Trim().Equals(""))
            {
                // When BJDIDJQPP is "TRUE" the quote id must match exactly; the split page sets
                // this. Otherwise the id is a contains search, so "0815" is bound as "%0815%".
                if (CurQueryEntity.FieldByName("BJDIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                {
                    strSB.AppendLine(" and XLXSBJD_BJDID = :pBJDIDJQ ");
                    if (!this.entity.Param.ContainsKey("pBJDIDJQ"))
                    {
                        this.entity.Param.Add("pBJDIDJQ", CurQueryEntity.FieldByName("BJDID").Value.Trim());
                    }
                }
                else
                {
                    strSB.AppendLine(" and XLXSBJD_BJDID like :pBJDID ");
                    if (!this.entity.Param.ContainsKey("pBJDID"))
                    {
                        this.entity.Param.Add("pBJDID", "%" + CurQueryEntity.FieldByName("BJDID").Value.Trim() + "%");
                    }
                }
            }
            if (!CurQueryEntity.FieldByName("XSDW").Value.Trim().Equals(""))
            {
                // Sales unit, region and department are exact matches through placeholders, bound
                // to the trimmed form values.
                strSB.AppendLine(" and XLXSBJD_SYDWID = :pXSDWID ");
                this.entity.Param.Add("pXSDWID", CurQueryEntity.FieldByName("XSDW").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("XSQY").Value.Trim().Equals(""))
            {
                strSB.AppendLine(" and XLXSBJD_XSQYID = :pXSQYID ");
                this.entity.Param.Add("pXSQYID", CurQueryEntity.FieldByName("XSQY").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("XSBM").Value.Trim().Equals(""))
            {
                strSB.AppendLine(" and XLXSBJD_XSBMID = :pXSBMID ");
                this.entity.Param.Add("pXSBMID", CurQueryEntity.FieldByName("XSBM").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("SQRGH").Value.Trim().Equals(""))
            {
                // The applicant work number goes through GetWhereEqual instead of a placeholder.
                strSB.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_SQRGH", CurQueryEntity.FieldByName("SQRGH").Value.Trim()));
            }
            if (!CurQueryEntity.FieldByName("TXY").Value.Trim().Equals(""))
            {
                // Salesperson is an exact match. Customer, contact, project name and payment-term
                // text below are contains searches with % added on both sides.
                strSB.AppendLine(" and XLXSBJD_TXY = :pTXY ");
                if (!this.entity.Param.ContainsKey("pTXY"))
                {
                    this.entity.Param.Add("pTXY", CurQueryEntity.FieldByName("TXY").Value.Trim());
                }
            }
            if (!CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
            {
                strSB.AppendLine(" and XLXSBJD_KH like :pKH ");
                if (!this.entity.Param.ContainsKey("pKH"))
                {
                    this.entity.Param.Add("pKH", "%" + CurQueryEntity.FieldByName("KH").Value.Trim() + "%");
                }
            }
            if (!CurQueryEntity.FieldByName("KHLXR").Value.Trim().Equals(""))
            {
                strSB.AppendLine(" and XLXSBJD_KHLXR like :pKHLXR ");
                if (!this.entity.Param.ContainsKey("pKHLXR"))
                {
                    this.entity.Param.Add("pKHLXR", "%" + CurQueryEntity.FieldByName("KHLXR").Value.Trim() + "%");
                }
            }
            if (!CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
            {
                strSB.AppendLine(" and XLXSBJD_XMMC like :pXM ");
                if (!this.entity.Param.ContainsKey("pXM"))
                {
                    this.entity.Param.Add("pXM", "%" + CurQueryEntity.FieldByName("XM").Value.Trim() + "%");
                }
            }
            if (!CurQueryEntity.FieldByName("FKQX").Value.Trim().Equals(""))
            {
                strSB.AppendLine(" and XLXSBJD_FKQXNR like :pFKQX ");
                if (!this.entity.Param.ContainsKey("pFKQX"))
                {
                    this.entity.Param.Add("pFKQX", "%" + CurQueryEntity.FieldByName("FKQX").Value.Trim() + "%");
                }
            }
            return strSB.ToString();
        }

        //报价单BJD条件
        private string AddConditionBJD(string sFrom)
        {
            // Header-mode filters that need more than header columns: bid status, the total-amount
            // range, the twenty averaged factor ranges, and a line subquery whenever a line-level
            // field is filled in.
            StringBuilder tmpSB = new StringBuilder();

            #region ***中标状态***
            //中标状态
            if (!CurQueryEntity.FieldByName("ZB").Value.Trim().Equals(""))
            {
                // The status group opens with an always-false term so that one "or" branch can be
                // appended and the group closed afterwards.
                tmpSB.AppendLine(" and (1<>1 ");
                // The digits are tested in the order 1, 0, 2, 3 and only the first hit is used, so
                // a ZB value of "0,1" becomes the status-1 condition.
                if (CurQueryEntity.FieldByName("ZB").Value.Trim().Contains("1"))
                {
                    // Status 1: the header flag XLXSBJD_ZB is 'Y'; null counts as 'N'.
                    tmpSB.AppendLine(" or isnull(XLXSBJD_ZB,'N') = 'Y' ");
                }
                else if (CurQueryEntity.FieldByName("ZB").Value.Trim().Contains("0"))
                {
                    // Status 0: the header is not 'Y' and at least one line has XLXSBJDMX_ZB =
                    // 'N'.
                    tmpSB.AppendLine(" or (isnull(XLXSBJD_ZB,'N') = 'N' AND EXISTS(SELECT 1 FROM XLXSBJDMX WHERE XLXSBJDMX_BJDID=XLXSBJD_BJDID AND XLXSBJDMX_ZB = 'N')) ");
                }
                else if (CurQueryEntity.FieldByName("ZB").Value.Trim().Contains("2"))
                {
                    // Status 2: the header is not 'Y' and no line has 'N' or 'Q'. Status 3 below
                    // is the same test with 'N' or 'F'. A header with no lines at all passes both.
                    tmpSB.AppendLine(" or (isnull(XLXSBJD_ZB,'N') = 'N' AND NOT EXISTS(SELECT 1 FROM XLXSBJDMX WHERE XLXSBJDMX_BJDID=XLXSBJD_BJDID AND XLXSBJDMX_ZB IN ('N','Q'))) ");
                }
                else if (CurQueryEntity.FieldByName("ZB").Value.Trim().Contains("3"))
                {
                    tmpSB.AppendLine(" or (isnull(XLXSBJD_ZB,'N') = 'N' AND NOT EXISTS(SELECT 1 FROM XLXSBJDMX WHERE XLXSBJDMX_BJDID=XLXSBJD_BJDID AND XLXSBJDMX_ZB IN ('N','F')))");
                }
                // If ZB is non-empty but holds none of 1, 0, 2 or 3, the group closes as "(1<>1 )"
                // and no quote matches.
                tmpSB.AppendLine(" ) ");
            }

            //中标总金额
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJZJES").Value.Trim()) && !CurQueryEntity.FieldByName("BJZJES").Value.Trim().Equals("0"))
            {
                // Total-amount bounds on XLXSBJD_ZJE. An empty or "0" bound is skipped, so zero
                // cannot be used as a bound here.
                tmpSB.AppendLine(" and XLXSBJD_ZJE >= :pBJZJES ");
                if (!this.entity.Param.ContainsKey("pBJZJES"))
                {
                    this.entity.Param.Add("pBJZJES", CurQueryEntity.FieldByName("BJZJES").Value.Trim());
                }
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJZJEZ").Value.Trim()) && !CurQueryEntity.FieldByName("BJZJEZ").Value.Trim().Equals("0"))
            {
                tmpSB.AppendLine(" and XLXSBJD_ZJE <= :pBJZJEZ ");
                if (!this.entity.Param.ContainsKey("pBJZJEZ"))
                {
                    this.entity.Param.Add("pBJZJEZ", CurQueryEntity.FieldByName("BJZJEZ").Value.Trim());
                }
            }
            #endregion

            //报价要素01  - 20
            for (int i = 1; i <= 20; i++)
            {
                // Factor slot number with two digits: i = 7 gives "07", so query fields TJYZ07S
                // and TJYZ07Z are compared with TZYZ_BJ07, the per-quote average from the YZZ0
                // subquery in GetQuerySQL.
                string sTmpYZSXXH = i.ToString("00");

                string sTmpQuerySYZFieldName = "TJYZ" + sTmpYZSXXH + "S";
                string sTmpQueryEYZFieldName = "TJYZ" + sTmpYZSXXH + "Z";

                string sQuerySYZValue = CurQueryEntity.FieldByName(sTmpQuerySYZFieldName).Value.Trim();
                string sQueryEYZValue = CurQueryEntity.FieldByName(sTmpQueryEYZFieldName).Value.Trim();

                string sTmpMXYZFieldName = "TZYZ_BJ" + sTmpYZSXXH;

                if (!string.IsNullOrEmpty(sQuerySYZValue) && !sQuerySYZValue.Equals("0"))
                {
                    // Parameter names here carry a "pBJD" prefix, which keeps them apart from the
                    // "p" names that AddConditionBJDMX uses for the line-level factor columns.
                    string sTmpPYZSName = "pBJD" + sTmpQuerySYZFieldName;

                    // The lower bound counts a missing average as 0; the upper bound compares the
                    // column as it is.
                    tmpSB.AppendLine(" and isnull(" + sTmpMXYZFieldName + ",0) >= :" + sTmpPYZSName + " ");
                    if (!entity.Param.ContainsKey(sTmpPYZSName))
                    {
                        this.entity.Param.Add(sTmpPYZSName, sQuerySYZValue);
                    }
                }

                if (!string.IsNullOrEmpty(sQueryEYZValue) && !sQueryEYZValue.Equals("0"))
                {
                    string sTmpPYZEName = "pBJD" + sTmpQueryEYZFieldName;

                    tmpSB.AppendLine(" and " + sTmpMXYZFieldName + " <= :" + sTmpPYZEName + " ");
                    if (!this.entity.Param.ContainsKey(sTmpPYZEName))
                    {
                        this.entity.Param.Add(sTmpPYZEName, sQueryEYZValue);
                    }
                }
            }

            // Any model, spec, standard, voltage, product text, use or catalog filter limits the
            // list to quotes with at least one matching line. Status, quantity and DZSC alone do
            // not start this subquery.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()) ||
                        !string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()) ||
                        !string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLBZID").Value.Trim()) ||
                        !string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()) ||
                        !string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJCP").Value.Trim()) ||
                        !CurQueryEntity.FieldByName("CPYT").Value.Trim().Equals("") ||
                        !CurQueryEntity.FieldByName("CPML").Value.Trim().Equals(""))
            {

                tmpSB.AppendLine(" and  XLXSBJD_BJDID in ( ");
                tmpSB.AppendLine("           select distinct XLXSBJDMX_BJDID from XLXSBJDMX ");
                // The inner query repeats the joins of the line query, so the column names used by
                // AddConditionBJDMX resolve here as well.
                tmpSB.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
                tmpSB.AppendLine(" left join XLXSBJFL on XLXSBJFL_BJFLID = XLXSBJD_BJFLID  ");
                tmpSB.AppendLine(" left join TBBJFK on TBBJFK_BJDID=XLXSBJDMX_BJDID  ");
                tmpSB.AppendLine(" left join XLXHB on XLXHB_XLXHID = XLXSBJDMX_XLXHID ");
                tmpSB.AppendLine(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                tmpSB.AppendLine(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
                tmpSB.AppendLine(" left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                tmpSB.AppendLine(" left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' '   ");
                tmpSB.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end  ");
                tmpSB.AppendLine("                   where 1=1");
                // Ties the subquery to the outer quote row.
                tmpSB.AppendLine("                   and XLXSBJDMX_BJDID = XLXSBJD_BJDID ");
                // "BJD" tells AddConditionBJDMX to skip its per-line factor ranges, because the
                // averaged ranges above already apply in this mode.
                tmpSB.AppendLine(AddConditionBJDMX("BJD"));
                tmpSB.AppendLine("       )");
            }

            return tmpSB.ToString();
        }

        //报价单明细 XLXSBJDMX 和 XLXHB条件
        private string AddConditionBJDMX(string sFrom)
        {
            // BJU003 names the length unit that quantities are compared in, and decides the
            // conversion below. dicLenJLDWTD maps further length unit names to a factor.
            string strBJU003 = GetOption(100860000, "BJU003").Trim();

            Dictionary<string, double> dicLenJLDWTD = XLBJDUtils.GetLenJLDWTD();

            StringBuilder tmpSB = new StringBuilder();

            #region ***中标状态***
            //中标状态
            if (!CurQueryEntity.FieldByName("ZB").Value.Trim().Equals(""))
            {
                // Line-level status: 1 matches 'Y' or 'P', 0 matches 'N', 2 matches 'F' and 3
                // matches 'Q'. The first-hit order and the empty result for an unknown digit are
                // the same as in the header version.
                tmpSB.AppendLine(" and (1<>1  ");
                if (CurQueryEntity.FieldByName("ZB").Value.Trim().Contains("1"))
                {
                    tmpSB.AppendLine("                   or isnull(XLXSBJDMX_ZB,' ') in ('Y','P')");
                }
                else if (CurQueryEntity.FieldByName("ZB").Value.Trim().Contains("0"))
                {
                    tmpSB.AppendLine("                   or isnull(XLXSBJDMX_ZB,' ') = 'N'");
                }
                else if (CurQueryEntity.FieldByName("ZB").Value.Trim().Contains("2"))
                {
                    tmpSB.AppendLine("                   or isnull(XLXSBJDMX_ZB,' ') = 'F'");
                }
                else if (CurQueryEntity.FieldByName("ZB").Value.Trim().Contains("3"))
                {
                    tmpSB.AppendLine("                   or isnull(XLXSBJDMX_ZB,' ') = 'Q' ");
                }

                tmpSB.AppendLine(" ) ");
            }
            #endregion

            //型号 -- 模糊查询 拆分查询
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                // Without exact match the model is a contains search, so "YJV" binds "%YJV%".
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    tmpSB.AppendLine(" \r\n and XLXSBJDMX_XLXHID like :pXLXHID ");
                    if (!this.entity.Param.ContainsKey("pXLXHID"))
                    {
                        this.entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                    }
                }
            }
            else
            {
                string strTmpXLXH = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(strTmpXLXH))
                {
                    // Exact match accepts a list split on ASCII or full-width commas, with empty
                    // pieces dropped. Two or more pieces hand the whole raw string to
                    // GetWhereEqual; one piece uses a single placeholder.
                    string[] strTmpXLXHArr = strTmpXLXH.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);

                    if (strTmpXLXHArr.Length >= 2)
                    {
                        // For "YJV,VV" the split yields two pieces, so the condition is built by
                        // GetWhereEqual from "YJV,VV".
                        tmpSB.AppendLine(" \r\n  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XLXHID", strTmpXLXH));
                    }
                    else
                    {
                        tmpSB.AppendLine("  \r\n and XLXSBJDMX_XLXHID = :pXLXHID ");
                        if (!this.entity.Param.ContainsKey("pXLXHID"))
                        {
                            this.entity.Param.Add("pXLXHID", strTmpXLXH);
                        }
                    }
                }
            }

            //规格 -- 模糊查询 拆分查询
            if (!CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    // Spec filters compare with XLXSBJXLGGTHB_XLGGIDCH after each "*" is turned
                    // into "×", so typing "3*95" searches for "%3×95%".
                    tmpSB.AppendLine("  and XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ");
                    if (!this.entity.Param.ContainsKey("pXLGGID"))
                    {
                        this.entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%");
                    }
                }
            }
            else
            {
                string strTmpXLGG = CurQueryEntity.FieldByName("XLGGID").Value.Trim();

                if (!string.IsNullOrEmpty(strTmpXLGG))
                {
                    string[] strTmpXLGGArr = strTmpXLGG.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);

                    if (strTmpXLGGArr.Length >= 2)
                    {
                        // The multi-value spec case uses XLBJDUtils.GetWhereEqual, not the
                        // CMISproDataBase helper used for models.
                        tmpSB.AppendLine("  and " + XLBJDUtils.GetWhereEqual(" XLXSBJXLGGTHB_XLGGIDCH", strTmpXLGG.Replace('*', '×')));
                    }
                    else
                    {
                        tmpSB.AppendLine("  and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        if (!this.entity.Param.ContainsKey("pXLGGID"))
                        {
                            this.entity.Param.Add("pXLGGID", (CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×")));
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLBZID").Value.Trim()))
            {
                tmpSB.AppendLine(" and XLXSBJDMX_XLBZID = :pXLBZID ");
                if (!this.entity.Param.ContainsKey("pXLBZID"))
                {
                    this.entity.Param.Add("pXLBZID", (CurQueryEntity.FieldByName("XLBZID").Value.Trim()));
                }
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                tmpSB.AppendLine(" and XLXSBJDMX_DYDJID = :pDYDJID ");
                if (!this.entity.Param.ContainsKey("pDYDJID"))
                {
                    this.entity.Param.Add("pDYDJID", (CurQueryEntity.FieldByName("DYDJID").Value.Trim()));
                }
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJCP").Value.Trim()))
            {
                tmpSB.AppendLine(" \r\n and XLXSBJDMX_BJCP like :pBJCP ");
                if (!this.entity.Param.ContainsKey("pBJCP"))
                {
                    this.entity.Param.Add("pBJCP", "%" + CurQueryEntity.FieldByName("BJCP").Value.Trim() + "%");
                }
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DZSC").Value.Trim()))
            {
                // DZSC "Y" keeps lines flagged 'Y'; any other non-empty value keeps lines that are
                // 'N' or null.
                if (CurQueryEntity.FieldByName("DZSC").Value.Trim().Equals("Y"))
                    tmpSB.AppendLine(" and isnull(XLXSBJDMX_DZSC,'N')='Y' ");
                else
                    tmpSB.AppendLine(" and isnull(XLXSBJDMX_DZSC,'N')='N' ");
            }
            if (!CurQueryEntity.FieldByName("CPYT").Value.Trim().Equals(""))
            {
                // CPYT is compared with XLXHB_CPYT and CPML with the resolved catalog id, so both
                // need the XLXHB and XLXSCPML joins, which the line query and the header subquery
                // both supply.
                tmpSB.AppendLine(" and XLXHB_CPYT = :pCPYT ");
                if (!this.entity.Param.ContainsKey("pCPYT"))
                {
                    this.entity.Param.Add("pCPYT", (CurQueryEntity.FieldByName("CPYT").Value.Trim()));
                }
            }
            if (!CurQueryEntity.FieldByName("CPML").Value.Trim().Equals(""))
            {
                tmpSB.AppendLine(" and XLXSCPML_CPMLID = :pCPMLID ");
                if (!this.entity.Param.ContainsKey("pCPMLID"))
                {
                    this.entity.Param.Add("pCPMLID", (CurQueryEntity.FieldByName("CPML").Value.Trim()));
                }
            }

            #region *****报价数量范围*****
            // The quantity range compares each line's quantity after converting it into the base
            // unit: a factor chosen by XLXSBJDMX_JLDW is multiplied by XLXSBJDMX_BJSL. An empty or
            // "0" bound adds nothing.
            if (!CurQueryEntity.FieldByName("BJSLS").Value.Trim().Equals("") && !CurQueryEntity.FieldByName("BJSLS").Value.Trim().Equals("0"))
            {
                tmpSB.AppendLine(" and (case  ");
                // Weight units use the line's material weight XLXSCLQD_CLZL rounded to 6 places. A
                // 100 Kg line with CLZL 0.5 counts as 100 × (1 / 0.5) = 200; tonnes multiply that
                // by 1000. A missing or zero weight makes the factor, and so the converted
                // quantity, 0.
                tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when isnull(XLXSCLQD_CLZL,0.0)=0 then 0 else 1.0/RoundFix(isnull(XLXSCLQD_CLZL,0.0),6) end)");
                tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('T', '吨') then (case when isnull(XLXSCLQD_CLZL,0.0)=0 then 0 else 1.0/RoundFix(isnull(XLXSCLQD_CLZL,0.0),6)*1000 end)");
                // Length factors depend on BJU003. With KM or 千米, metres count 0.001 and
                // kilometres 1; with M or 米, metres count 1 and kilometres 1000. Any other BJU003
                // sends length units to the else branch with factor 1.
                if (strBJU003.ToUpper().Equals("KM") || strBJU003.ToUpper().Equals("千米"))
                {
                    tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('M', '米') then 0.001");
                    tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('Km', '千米') then 1.0");
                    foreach (var dicItem in dicLenJLDWTD.Keys)
                    {
                        string sTmpKey = dicItem;
                        // Extra length units from dicLenJLDWTD: the key is written into the SQL as
                        // a literal and its factor as a number. With a kilometre base the factor
                        // is scaled by 0.001, so 100 becomes 0.1.
                        tmpSB.AppendLine(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1} ", sTmpKey, dicLenJLDWTD[sTmpKey]));
                    }
                }
                else if (strBJU003.ToUpper().Equals("米") || strBJU003.ToUpper().Equals("M"))
                {
                    tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('M', '米') then 1.0");
                    tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0");
                    foreach (var dicItem in dicLenJLDWTD.Keys)
                    {
                        string sTmpKey = dicItem;
                        tmpSB.AppendLine(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sTmpKey, dicLenJLDWTD[sTmpKey]));
                    }
                }
                // Units that match no branch use 1.0. With base M, for example, 2.5 Km becomes 2.5
                // × 1000 = 2500 and is compared with the lower bound.
                tmpSB.AppendLine(" else 1.0 end ) * XLXSBJDMX_BJSL >= :pBJSLS ");
                if (!this.entity.Param.ContainsKey("pBJSLS"))
                {
                    this.entity.Param.Add("pBJSLS", (CurQueryEntity.FieldByName("BJSLS").Value.Trim()));
                }
            }

            if (!CurQueryEntity.FieldByName("BJSLZ").Value.Trim().Equals("") && !CurQueryEntity.FieldByName("BJSLZ").Value.Trim().Equals("0"))
            {
                tmpSB.AppendLine(" and (case  ");
                tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when isnull(XLXSCLQD_CLZL,0.0)=0 then 0 else 1.0/RoundFix(isnull(XLXSCLQD_CLZL,0.0),6) end)");
                tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('T', '吨') then (case when isnull(XLXSCLQD_CLZL,0.0)=0 then 0 else 1.0/RoundFix(isnull(XLXSCLQD_CLZL,0.0),6)*1000 end)");
                if (strBJU003.ToUpper().Equals("KM") || strBJU003.ToUpper().Equals("千米"))
                {
                    tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('M', '米') then 0.001");
                    tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('Km', '千米') then 1.0");
                    foreach (var dicItem in dicLenJLDWTD.Keys)
                    {
                        string sTmpKey = dicItem;
                        tmpSB.AppendLine(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1} ", sTmpKey, dicLenJLDWTD[sTmpKey]));
                    }
                }
                else if (strBJU003.ToUpper().Equals("米") || strBJU003.ToUpper().Equals("M"))
                {
                    tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('M', '米') then 1.0");
                    tmpSB.AppendLine("         when XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0");
                    foreach (var dicItem in dicLenJLDWTD.Keys)
                    {
                        string sTmpKey = dicItem;
                        tmpSB.AppendLine(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sTmpKey, dicLenJLDWTD[sTmpKey]));
                    }
                }
                // The upper bound repeats the same conversion and compares with pBJSLZ.
                tmpSB.AppendLine(" else 1.0 end ) * XLXSBJDMX_BJSL <= :pBJSLZ ");

                if (!this.entity.Param.ContainsKey("pBJSLZ"))
                {
                    this.entity.Param.Add("pBJSLZ", (CurQueryEntity.FieldByName("BJSLZ").Value.Trim()));
                }

            }
            #endregion

            //报价要素01  - 20
            if (!sFrom.Equals("BJD"))
            {
                // Line-level factor ranges, skipped when the caller passes "BJD". They compare
                // each line's own XLXSBJDYZZ0 value, so for i = 12 the field TJYZ12S binds as
                // pTJYZ12S against XLXSBJDYZZ0_YZZ12.
                for (int i = 1; i <= 20; i++)
                {
                    string sTmpYZSXXH = i.ToString("00");

                    string sTmpQuerySYZFieldName = "TJYZ" + sTmpYZSXXH + "S";
                    string sTmpQueryEYZFieldName = "TJYZ" + sTmpYZSXXH + "Z";

                    string sQuerySYZValue = CurQueryEntity.FieldByName(sTmpQuerySYZFieldName).Value.Trim();
                    string sQueryEYZValue = CurQueryEntity.FieldByName(sTmpQueryEYZFieldName).Value.Trim();

                    string sTmpMXYZFieldName = "XLXSBJDYZZ0_YZZ" + sTmpYZSXXH;

                    if (!string.IsNullOrEmpty(sQuerySYZValue) && !sQuerySYZValue.Equals("0"))
                    {
                        string sTmpPYZSName = "p" + sTmpQuerySYZFieldName;

                        tmpSB.AppendLine(" and isnull(" + sTmpMXYZFieldName + ",0) >= :" + sTmpPYZSName + " ");
                        if (!entity.Param.ContainsKey(sTmpPYZSName))
                        {
                            this.entity.Param.Add(sTmpPYZSName, sQuerySYZValue);
                        }
                    }

                    if (!string.IsNullOrEmpty(sQueryEYZValue) && !sQueryEYZValue.Equals("0"))
                    {
                        string sTmpPYZEName = "p" + sTmpQueryEYZFieldName;

                        tmpSB.AppendLine(" and " + sTmpMXYZFieldName + " <= :" + sTmpPYZEName + " ");
                        if (!this.entity.Param.ContainsKey(sTmpPYZEName))
                        {
                            this.entity.Param.Add(sTmpPYZEName, sQueryEYZValue);
                        }
                    }
                }
            }
            return tmpSB.ToString();
        }

        //获得主 SQL 语句
        private StringBuilder GetQuerySQL()
        {
            // Builds the full SELECT for the current mode. Its aliases must supply every DataField
            // that InitGridView registers, since each BoundField looks its value up by name when
            // the rows are bound.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Remove(0, sbSql.Length);
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            // InitGridView runs first because it refreshes the fields this SQL reads:
            // sCXDX, sCurBJFLID, sMXBH, sTBJCLID, sLBJCLID, sKHLY, QYXZQH and the list strings. It
            // fills them from the current query entity, so the columns and the SELECT list match.
            InitGridView();

            // BidEntryFormula from configuration 100860063 decides the won-profit values: "1"
            // computes them, and any other value selects 0.
            BidFormConfig tmpxlxsbjpz = XLBJDUtils.GetQuotationConfig(100860063);
            string sZBLRGS = tmpxlxsbjpz.BidEntryFormula; //中标利润公示

            // Param is emptied before any helper runs, so each build starts clean. The ContainsKey
            // checks in the helpers then only guard against repeats within one build.
            entity.Param.Clear();

            // "BJD" selects header rows; any other value, including empty, selects line rows.
            if (sCXDX.Equals("BJD"))
            {
                // Header rows return a constant 0.0 in the XLXSBJDMX_XH slot so the grid's second
                // data key exists in this mode too.
                sbSql.AppendLine(" select XLXSBJD_BJDID,0.0 as XLXSBJDMX_XH,TBBJFK_FKRQ, ");
                // The price-table cell is blank when the quote has no CLHQJGBID. The value
                // 'ZZZZZZZZ' appends ",ZZZZZZZZ|基础材料行情" to the header's price table pair; any
                // other value appends ",YYYYYYYY|报价单材料行情" to the joined table's pair.
                sbSql.AppendLine(" case isnull(XLXSBJD_CLHQJGBID, ' ') when ' ' then ' ' ");
                sbSql.AppendLine("         when 'ZZZZZZZZ' then rtrim(XLXSBJD_JGBID)||'|'||rtrim(XLXSJGB_JGBMC)||',ZZZZZZZZ|基础材料行情' ");
                sbSql.AppendLine("         else rtrim(XLXSJGB_JGBID)||'|'||rtrim(XLXSJGB_JGBMC)||',YYYYYYYY|报价单材料行情' ");
                sbSql.AppendLine("         end as JGBID,XLXSBJD_JGBID, ");
                sbSql.AppendLine(" XLXSBJD_CLHQJGBID, ");
                // Model code JGE reads the copper and aluminium prices stored on the header;
                // otherwise each price comes from a per-row subquery.
                if (sMXBH.Equals("JGE"))
                {
                    sbSql.AppendLine(" XLXSBJD_TJ as TJJG, XLXSBJD_LJ as LJJG, ");
                }
                else
                {
                    if (!sTBJCLID.Equals(""))
                    {
                        // For each quote, the quote's own material price row in XLXSBJDCLHQ wins
                        // when it exists; otherwise the price table's XLXSCLHQ row is used. No row
                        // at all gives 0. The material id is written into the SQL as a literal.
                        sbSql.AppendLine(" isnull((  ");
                        sbSql.AppendLine(" select  case when isnull(XLXSBJDCLHQ_BJCLID, ' ') <> ' 'then XLXSBJDCLHQ_HSJG else XLXSCLHQ_HSJG end as XLXSCLHQ_HSJG ");
                        sbSql.AppendLine(" from XLXSCLHQ ");
                        sbSql.AppendLine(" left join XLXSBJDCLHQ on ");
                        sbSql.AppendLine(" XLXSBJDCLHQ_BJCLID=XLXSCLHQ_BJCLID ");
                        sbSql.AppendLine(" and XLXSBJDCLHQ_BJDID = XLXSBJD_BJDID ");
                        sbSql.AppendLine(" where XLXSCLHQ_JGBID=XLXSBJD_JGBID and XLXSCLHQ_BJCLID='" + sTBJCLID + "'");
                        sbSql.AppendLine(" ),0) as TJJG,  ");
                    }
                    else
                    {
                        sbSql.AppendLine(" 0 as TJJG,  ");
                    }

                    if (!sLBJCLID.Equals(""))
                    {
                        sbSql.AppendLine(" isnull((  ");
                        sbSql.AppendLine(" select  case when isnull(XLXSBJDCLHQ_BJCLID, ' ') <> ' ' then XLXSBJDCLHQ_HSJG else XLXSCLHQ_HSJG end as XLXSCLHQ_HSJG ");
                        sbSql.AppendLine(" from XLXSCLHQ ");
                        sbSql.AppendLine(" left join XLXSBJDCLHQ on  ");
                        sbSql.AppendLine(" XLXSBJDCLHQ_BJCLID=XLXSCLHQ_BJCLID ");
                        sbSql.AppendLine(" and XLXSBJDCLHQ_BJDID = XLXSBJD_BJDID ");
                        sbSql.AppendLine(" where XLXSCLHQ_JGBID=XLXSBJD_JGBID and XLXSCLHQ_BJCLID='" + sLBJCLID + "'");
                        sbSql.AppendLine(" ),0) as LJJG,  ");
                    }
                    else
                    {
                        sbSql.AppendLine(" 0 as LJJG, ");
                    }
                }

                // Display pairs are built as "id|name" after rtrim, with a single space when the
                // id is blank; category "A01" named "Cable" shows "A01|Cable".
                sbSql.AppendLine(" case isnull(XLXSBJD_BJFLID, ' ') when ' ' then ' ' else rtrim(XLXSBJD_BJFLID)||'|'||rtrim(XLXSBJFL_BJFLMC) end as BJFLID, XLXSBJD_BJFLID, ");
                sbSql.AppendLine(" XLXSBJD_KHID, XLXSBJD_XSQYID, ");
                sbSql.AppendLine(" case isnull(XLXSBJD_SYDWID, ' ') when ' ' then ' ' else rtrim(XLXSBJD_SYDWID)||'|'||rtrim(GS_GSMC) end as SYDWID, XLXSBJD_SYDWID, ");//销售单位
                sbSql.AppendLine(" case isnull(XLXSBJD_XSQYID, ' ') when ' ' then ' ' else rtrim(XLXSBJD_XSQYID)||'|'||rtrim(XSQY_XSQYMC) end as XSQY, XLXSBJD_XSQYID, ");
                sbSql.AppendLine(" case isnull(XLXSBJD_XSBMID, ' ') when ' ' then ' ' else rtrim(XLXSBJD_XSBMID)||'|'||rtrim(BM_MC) end as XSBM, XLXSBJD_XSBMID, ");
                sbSql.AppendLine(" XLXSBJD_BJRQ, XLXSBJD_XSJLMC, ");
                sbSql.AppendLine("        XLXSBJD_SQR, XLXSBJD_TXY, XLXSBJD_XSBMID, XLXSBJD_KH, XLXSBJD_KHLXR,XLXSBJD_LXDH,XLXSBJD_CZ, ");
                // KHFL is a joined "id|name" pair when a customer source is configured and a blank
                // column otherwise; the matching join is chosen further down from sKHLY.
                if (!sKHLY.Equals(""))
                    sbSql.AppendLine("        case when ISNULL(KHFL_FLID,' ') = ' ' then ' ' else rtrim(KHFL_FLID) || '|' || rtrim(KHFL_FLMC) end as KHFL, ");
                else
                    sbSql.AppendLine("        ' ' as KHFL, ");
                sbSql.AppendLine(" case isnull(XLXSBJD_PJLX, ' ') when ' ' then ' ' else rtrim(XLXSBJD_PJLX)||'|'||rtrim(SFPJ_PJMC) end as PJLX, XLXSBJD_PJLX, ");
                sbSql.AppendLine(" XLXSBJD_JZBJHS, XLXSBJD_XMMC, XLXSBJD_XXDZ, XLXSBJD_FKSM, XLXSBJD_BZ,");
                if (QYXZQH)
                {
                    // C is the quote's region and D its parent. When the parent id is '86', the
                    // province comes from C and the city is blank; otherwise the province comes
                    // from D and the city from C.
                    sbSql.AppendLine(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then C.XZQH_PROVINCE else D.XZQH_PROVINCE end as XMSZDPRO,");
                    sbSql.AppendLine(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then ' ' else  C.XZQH_CITY end as XMSZDCITY,");
                }
                sbSql.AppendLine("  XLXSBJD_ZJE,XLXSBJD_ZZL,");
                // With several categories selected, a column is shown when any one of them enables
                // it, so the CASE expressions below put 0 in that column for rows whose own
                // category hides it.
                if (sCurBJFLID.Contains(","))
                {
                    // One list is reused for every column group; each GetBXS helper clears it
                    // before filling it.
                    List<string> ListBXS = new List<string>();
                    // Categories that hide the material-cost ratio get 0 there. For selection
                    // "A,B" where only B hides it, the SQL reads "case when XLXSBJD_BJFLID = 'B'
                    // then 0 else XLXSBJD_CLCBJCL end".
                    GetBXSLJJCL(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJD_CLCBJCL end as XLXSBJD_CLCBJCL, ");
                    }
                    else
                    {
                        sbSql.AppendLine("  XLXSBJD_CLCBJCL, ");
                    }
                    // Categories that hide the price-list ratio also get 0 in the profit ratio and
                    // in the list total CPJJJE.
                    GetBXSJCL(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJD_LRL end as XLXSBJD_LRL, ");

                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else MXXX.BJZJE end as CPJJJE, ");
                    }
                    else
                    {
                        sbSql.AppendLine("       XLXSBJD_LRL,MXXX.BJZJE as CPJJJE ,");
                    }
                    // Categories that hide the floor price, by setting or by role, get 0 in the
                    // floor ratio and the floor total.
                    GetBXSZDXJ(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJD_ZDXJJCL end as XLXSBJD_ZDXJJCL, ");
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else MXXX.ZDXJZJE end as ZDXJZJE, ");
                    }
                    else
                    {
                        sbSql.AppendLine("      XLXSBJD_ZDXJJCL,MXXX.ZDXJZJE as ZDXJZJE , ");
                    }
                }
                else
                {
                    // A single category needs no masking, because its own settings already decide
                    // which columns are visible.
                    sbSql.AppendLine("  XLXSBJD_CLCBJCL, ");
                    sbSql.AppendLine("       XLXSBJD_LRL,MXXX.BJZJE as CPJJJE ,");
                    sbSql.AppendLine("      XLXSBJD_ZDXJJCL,MXXX.ZDXJZJE as ZDXJZJE , ");
                }
                sbSql.AppendLine("      XLXSBJD_ZBJE as ZBZJE , ");

                // With formula "1", total profit is the won amount minus the floor total ZDXJZJE;
                // any other formula gives 0.
                if (sZBLRGS.Equals("1"))
                    sbSql.AppendLine("      XLXSBJD_ZBJE - ZDXJZJE as ZBZLR , ");
                else
                    sbSql.AppendLine("      0 as ZBZLR , ");

                sbSql.AppendLine("        MXJLS,XLXSBJD_FKQXNR,convert(varchar(250), XLXSBJD_BJSM) as XLXSBJD_BJSM,XLXSBJD_TJ,XLXSBJD_LJ,XLXSBJD_CZJSXY,XLXSBJD_KHDH,");
                sbSql.AppendLine("        XLXSBJD_XZQHID,XLXSBJD_XMID,");
                sbSql.AppendLine("        XLXSBJD_YSJDID,XLXSBJD_GYSID,XLXSBJD_YSFY,");
                // Averaged factor values from the YZZ0 subquery; AddConditionBJD filters on these
                // same aliases.
                sbSql.AppendLine("        TZYZ_BJ01,TZYZ_BJ02,TZYZ_BJ03,TZYZ_BJ04,TZYZ_BJ05,");
                sbSql.AppendLine("        TZYZ_BJ06,TZYZ_BJ07,TZYZ_BJ08,TZYZ_BJ09,TZYZ_BJ10,");
                sbSql.AppendLine("        TZYZ_BJ11,TZYZ_BJ12,TZYZ_BJ13,TZYZ_BJ14,TZYZ_BJ15,");
                sbSql.AppendLine("        TZYZ_BJ16,TZYZ_BJ17,TZYZ_BJ18,TZYZ_BJ19,TZYZ_BJ20,");
                sbSql.AppendLine("        XLXSBJD_WHR, XLXSBJD_WHRID, XLXSBJD_WHSJ, XLXSBJD_DOCGRPID, XLXSBJD_FJS, XLXSBJD_WFID, XLXSBJD_WFINST, XLXSBJD_WPID, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER, XLXSBJD_ACTNAME");
                sbSql.AppendLine("     from XLXSBJD ");
                // YZZ0 averages each of the twenty factor values over the lines of a quote,
                // ignoring nulls, so a quote whose slot-01 line values are 2 and 4 gets TZYZ_BJ01
                // = 3.
                sbSql.AppendLine(" left join ( ");
                sbSql.AppendLine("             select XLXSBJDYZZ0_BJDID as BJDID,");
                sbSql.AppendLine("                     AVG(XLXSBJDYZZ0_YZZ01) as TZYZ_BJ01,AVG(XLXSBJDYZZ0_YZZ02) as TZYZ_BJ02,AVG(XLXSBJDYZZ0_YZZ03) as TZYZ_BJ03,AVG(XLXSBJDYZZ0_YZZ04) as TZYZ_BJ04,AVG(XLXSBJDYZZ0_YZZ05) as TZYZ_BJ05, ");
                sbSql.AppendLine("                     AVG(XLXSBJDYZZ0_YZZ06) as TZYZ_BJ06,AVG(XLXSBJDYZZ0_YZZ07) as TZYZ_BJ07,AVG(XLXSBJDYZZ0_YZZ08) as TZYZ_BJ08,AVG(XLXSBJDYZZ0_YZZ09) as TZYZ_BJ09,AVG(XLXSBJDYZZ0_YZZ10) as TZYZ_BJ10, ");
                sbSql.AppendLine("                     AVG(XLXSBJDYZZ0_YZZ11) as TZYZ_BJ11,AVG(XLXSBJDYZZ0_YZZ12) as TZYZ_BJ12,AVG(XLXSBJDYZZ0_YZZ13) as TZYZ_BJ13,AVG(XLXSBJDYZZ0_YZZ14) as TZYZ_BJ14,AVG(XLXSBJDYZZ0_YZZ15) as TZYZ_BJ15, ");
                sbSql.AppendLine("                     AVG(XLXSBJDYZZ0_YZZ16) as TZYZ_BJ16,AVG(XLXSBJDYZZ0_YZZ17) as TZYZ_BJ17,AVG(XLXSBJDYZZ0_YZZ18) as TZYZ_BJ18,AVG(XLXSBJDYZZ0_YZZ19) as TZYZ_BJ19,AVG(XLXSBJDYZZ0_YZZ20) as TZYZ_BJ20 ");
                sbSql.AppendLine("             from XLXSBJDYZZ0 ");
                sbSql.AppendLine("            group by XLXSBJDYZZ0_BJDID ");
                sbSql.AppendLine("           ) YZZ0 on YZZ0.BJDID = XLXSBJD_BJDID ");
                sbSql.AppendLine("  left join XLXSBJFL on XLXSBJFL_BJFLID = XLXSBJD_BJFLID  ");
                sbSql.AppendLine("  left join GS on GS_SYDWID=XLXSBJD_SYDWID  ");
                sbSql.AppendLine("  left join XSQY on XSQY_XSQYID=XLXSBJD_XSQYID  ");
                sbSql.AppendLine("  left join BM on BM_BMID=XLXSBJD_XSBMID  ");
                // Price tables are joined only when their model code is JGB or JGE.
                sbSql.AppendLine("  left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID and XLXSJGB_MXBH in ('JGB','JGE')  ");
                sbSql.AppendLine("  left join SFPJ on SFPJ_PJLX=XLXSBJD_PJLX  ");
                sbSql.AppendLine("  left join TBBJFK on TBBJFK_BJDID=XLXSBJD_BJDID  ");
                // Per-quote line totals: BJZJE sums quantity × price-list material cost and is
                // shown as CPJJJE, ZDXJZJE sums quantity × floor price, and MXJLS counts lines.
                // AddCondition_A applies inside as well, so totals exist only for quotes that pass
                // the base filters.
                sbSql.AppendLine(" left join ( ");
                sbSql.AppendLine(" select XLXSBJDMX_BJDID,sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as BJZJE,sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as ZDXJZJE,COUNT(1) as MXJLS  ");
                sbSql.AppendLine("  from XLXSBJDMX ");
                sbSql.AppendLine("  left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
                sbSql.AppendLine("  where 1=1  ");
                sbSql.AppendLine(AddCondition_A("Qry"));
                sbSql.AppendLine("   group by XLXSBJDMX_BJDID ");
                sbSql.AppendLine("  ) MXXX on MXXX.XLXSBJDMX_BJDID = XLXSBJD_BJDID  ");
                // The customer class join follows sKHLY: KH is matched by customer id and KHXX by
                // customer name, each with nulls treated as a single space.
                if (sKHLY.Equals("KH"))
                {
                    sbSql.AppendLine("  left join KH on isnull(KH_KHID,' ')=isnull(XLXSBJD_KHID,' ')  ");//客户资料
                    sbSql.AppendLine("  left join KHFL on KHFL_FLID = KH_FL  ");
                }
                else if (sKHLY.Equals("KHXX"))
                {
                    sbSql.AppendLine("  left join KHXX on isnull(KHXX_MC,' ')=isnull(XLXSBJD_KH,' ')   ");//客户信息
                    sbSql.AppendLine("  left join KHFL on KHFL_FLID = KHXX_FLID  ");
                }
                if (QYXZQH)
                {
                    sbSql.AppendLine("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   "); //item 区域县镇及区号ID
                    sbSql.AppendLine("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   "); //item 区域地市级省区ID
                }
                // The header WHERE is built from three fragments in this order; AddCondition_A
                // appears here and also inside MXXX.
                sbSql.AppendLine("where 1=1 ");
                sbSql.AppendLine(AddCondition("Qry"));
                sbSql.AppendLine(AddCondition_A("Qry"));
                sbSql.AppendLine(AddConditionBJD("Qry"));
                // Sort codes: A is id descending, B id ascending, C date then id descending, D
                // date then id ascending; any other code sorts like C.
                if (this.CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("A"))
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJDID desc ");
                }
                else if (this.CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("B"))
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJDID ");
                }
                else if (this.CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("C"))
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJRQ desc, XLXSBJD_BJDID desc ");
                }
                else if (this.CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("D"))
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJRQ, XLXSBJD_BJDID ");
                }
                else
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJRQ desc, XLXSBJD_BJDID desc ");
                }
            }
            else
            {
                // Line mode returns every matching line with its header fields; OLD_XLXSBJDMX_XH
                // is a second copy of the line number under another name.
                sbSql.AppendLine(" select XLXSBJD_BJDID,XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XH as OLD_XLXSBJDMX_XH,XLXSBJDMX_XSSX, ");
                sbSql.AppendLine(" XLXSBJD_BJRQ, case isnull(XLXSBJD_BJFLID, ' ') when ' ' then ' ' else rtrim(XLXSBJD_BJFLID)||'|'||rtrim(XLXSBJFL_BJFLMC) end as BJFLID, XLXSBJD_BJFLID, ");
                sbSql.AppendLine(" case isnull(XLXSBJD_CLHQJGBID, ' ') when ' ' then ' ' ");
                sbSql.AppendLine("         when 'ZZZZZZZZ' then rtrim(XLXSBJD_JGBID)||'|'||rtrim(XLXSJGB_JGBMC)||',ZZZZZZZZ|基础材料行情' ");
                sbSql.AppendLine("         else rtrim(XLXSJGB_JGBID)||'|'||rtrim(XLXSJGB_JGBMC)||',YYYYYYYY|报价单材料行情' ");
                sbSql.AppendLine("         end as JGBID,XLXSBJD_JGBID, ");
                sbSql.AppendLine("  TBBJFK_FKRQ,XLXSBJD_SQR,XLXSBJD_TXY,XLXSBJD_KH,XLXSBJD_XMMC, ");
                if (!sKHLY.Equals(""))
                    sbSql.AppendLine("        case when ISNULL(KHFL_FLID,' ') = ' ' then ' ' else rtrim(KHFL_FLID) || '|' || rtrim(KHFL_FLMC) end as KHFL, ");
                else
                    sbSql.AppendLine("        ' ' as KHFL, ");
                if (QYXZQH)
                {
                    sbSql.AppendLine(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then C.XZQH_PROVINCE else D.XZQH_PROVINCE end as XMSZDPRO,");
                    sbSql.AppendLine(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then ' ' else  C.XZQH_CITY end as XMSZDCITY,");
                }
                if (sMXBH.Equals("JGE"))
                {
                    sbSql.AppendLine(" XLXSBJD_TJ as TJJG, XLXSBJD_LJ as LJJG, ");
                }
                else
                {
                    if (!sTBJCLID.Equals(""))
                    {
                        sbSql.AppendLine(" isnull((  ");
                        sbSql.AppendLine(" select  case when isnull(XLXSBJDCLHQ_BJCLID, ' ') <> ' 'then XLXSBJDCLHQ_HSJG else XLXSCLHQ_HSJG end as XLXSCLHQ_HSJG ");
                        sbSql.AppendLine(" from XLXSCLHQ ");
                        sbSql.AppendLine(" left join XLXSBJDCLHQ on ");
                        sbSql.AppendLine(" XLXSBJDCLHQ_BJCLID=XLXSCLHQ_BJCLID ");
                        sbSql.AppendLine(" and XLXSBJDCLHQ_BJDID = XLXSBJD_BJDID ");
                        sbSql.AppendLine(" where XLXSCLHQ_JGBID=XLXSBJD_JGBID and XLXSCLHQ_BJCLID='" + sTBJCLID + "'");
                        sbSql.AppendLine(" ),0) as TJJG,  ");
                    }
                    else
                    {
                        sbSql.AppendLine(" 0 as TJJG,  ");
                    }

                    if (!sLBJCLID.Equals(""))
                    {
                        sbSql.AppendLine(" isnull((  ");
                        sbSql.AppendLine(" select  case when isnull(XLXSBJDCLHQ_BJCLID, ' ') <> ' ' then XLXSBJDCLHQ_HSJG else XLXSCLHQ_HSJG end as XLXSCLHQ_HSJG ");
                        sbSql.AppendLine(" from XLXSCLHQ ");
                        sbSql.AppendLine(" left join XLXSBJDCLHQ on  ");
                        sbSql.AppendLine(" XLXSBJDCLHQ_BJCLID=XLXSCLHQ_BJCLID ");
                        sbSql.AppendLine(" and XLXSBJDCLHQ_BJDID = XLXSBJD_BJDID ");
                        sbSql.AppendLine(" where XLXSCLHQ_JGBID=XLXSBJD_JGBID and XLXSCLHQ_BJCLID='" + sLBJCLID + "'");
                        sbSql.AppendLine(" ),0) as LJJG,  ");
                    }
                    else
                    {
                        sbSql.AppendLine(" 0 as LJJG, ");
                    }
                }

                sbSql.AppendLine(" XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_DZSC, ");
                sbSql.AppendLine(" case isnull(XLXSBJDMX_XLBZID, ' ') when ' ' then ' ' else rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) end as XLBZID, XLXSBJDMX_XLBZID, ");
                sbSql.AppendLine(" XLXSBJDMX_DYDJID,");
                sbSql.AppendLine(" case isnull(XLXSBJDMX_XLYSID, ' ') when ' ' then ' ' else rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC) end as XLYSID, XLXSBJDMX_XLYSID, ");
                // The product catalog comes from the XLXSBJXHML row for the line's model and
                // voltage (alias A), falling back to the row with a blank voltage (alias B). The
                // same CASE chooses the XLXSCPML join below.
                sbSql.AppendLine(" case ");
                sbSql.AppendLine("       (case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end)  ");
                sbSql.AppendLine("       when ' ' then ' ' else  ");
                sbSql.AppendLine("   rtrim(case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end)  || '|'|| rtrim(XLXSCPML_CPMLMC) end as CPML, ");
                sbSql.AppendLine(" case isnull(XLXHB_CPYT, ' ') when ' ' then ' ' else rtrim(XLXHB_CPYT)||'|'||rtrim(XLCPYT_CPYTMC) end as CPYT, ");
                // Lines are labelled 铜产品 when the model's material id is in sTcpList, 铝产品 when it
                // is in sLcpList, and 其他产品 otherwise. The copper test comes first, so an id in
                // both lists counts as copper.
                sbSql.AppendLine(" case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", sTcpList) + " then '铜产品' ");
                sbSql.AppendLine("      when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", sLcpList) + " then '铝产品' else '其他产品' end as TLCP, ");
                // Main-core section comes from XLDTJMZHB and total section from XLGGB, both
                // reached through the spec join below.
                sbSql.AppendLine(" XLDTJMZHB_DTJM1 as ZXJM, XLGGB_GGZJM as GGZJM, ");
                // XLWLXX is always returned as a single space.
                sbSql.AppendLine(" XLXSBJDMX_BJCP,' ' as XLWLXX,");
                sbSql.AppendLine(" XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_CLCB,XLXSBJDMX_JGBJJ,");
                // Ten direct-pricing factor values per line, from XLXSBJDJJYZ.
                sbSql.AppendLine(" XLXSBJDJJYZ_YZZ01 as TZYZ_JZ01,XLXSBJDJJYZ_YZZ02 as TZYZ_JZ02,XLXSBJDJJYZ_YZZ03 as TZYZ_JZ03,XLXSBJDJJYZ_YZZ04 as TZYZ_JZ04,XLXSBJDJJYZ_YZZ05 as TZYZ_JZ05,");
                sbSql.AppendLine(" XLXSBJDJJYZ_YZZ06 as TZYZ_JZ06,XLXSBJDJJYZ_YZZ07 as TZYZ_JZ07,XLXSBJDJJYZ_YZZ08 as TZYZ_JZ08,XLXSBJDJJYZ_YZZ09 as TZYZ_JZ09,XLXSBJDJJYZ_YZZ10 as TZYZ_JZ10,");
                sbSql.AppendLine(" XLXSBJDMX_JGBBJ,");
                // Twenty factor values per line, from XLXSBJDYZZ0, under the same TZYZ_BJ aliases
                // that header mode uses for the averages.
                sbSql.AppendLine(" XLXSBJDYZZ0_YZZ01 as TZYZ_BJ01,XLXSBJDYZZ0_YZZ02 as TZYZ_BJ02,XLXSBJDYZZ0_YZZ03 as TZYZ_BJ03,XLXSBJDYZZ0_YZZ04 as TZYZ_BJ04,XLXSBJDYZZ0_YZZ05 as TZYZ_BJ05,");
                sbSql.AppendLine(" XLXSBJDYZZ0_YZZ06 as TZYZ_BJ06,XLXSBJDYZZ0_YZZ07 as TZYZ_BJ07,XLXSBJDYZZ0_YZZ08 as TZYZ_BJ08,XLXSBJDYZZ0_YZZ09 as TZYZ_BJ09,XLXSBJDYZZ0_YZZ10 as TZYZ_BJ10,");
                sbSql.AppendLine(" XLXSBJDYZZ0_YZZ11 as TZYZ_BJ11,XLXSBJDYZZ0_YZZ12 as TZYZ_BJ12,XLXSBJDYZZ0_YZZ13 as TZYZ_BJ13,XLXSBJDYZZ0_YZZ14 as TZYZ_BJ14,XLXSBJDYZZ0_YZZ15 as TZYZ_BJ15,");
                sbSql.AppendLine(" XLXSBJDYZZ0_YZZ16 as TZYZ_BJ16,XLXSBJDYZZ0_YZZ17 as TZYZ_BJ17,XLXSBJDYZZ0_YZZ18 as TZYZ_BJ18,XLXSBJDYZZ0_YZZ19 as TZYZ_BJ19,XLXSBJDYZZ0_YZZ20 as TZYZ_BJ20,");
                sbSql.AppendLine(" XLXSBJDMX_TZQCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,");
                sbSql.AppendLine(" XLXSBJDMX_CLZL,");
                // Line-mode masking follows the same rule as header mode: each column group puts 0
                // for categories that do not show it.
                if (sCurBJFLID.Contains(","))
                {
                    List<string> ListBXS = new List<string>();
                    // Categories that hide the quote market material cost, by setting or by role,
                    // get 0 in that cost and its amount, and 'N' in the flag for pricing by the
                    // material ratio.
                    GetBXSBJDHQLJ(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_BJDHQCLCB end as XLXSBJDMX_BJDHQCLCB, ");
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 'N' ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_CLCBJCLSDBZ end as XLXSBJDMX_CLCBJCLSDBZ, ");
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB end as BJDHQCLCBJE, ");
                    }
                    else
                    {
                        sbSql.AppendLine(" XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB as BJDHQCLCBJE, ");
                    }
                    // Categories without the adjusted-price column get 0 in XLXSBJDMX_TZCPBJ.
                    GetBXSTZJG(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_TZCPBJ end as XLXSBJDMX_TZCPBJ, ");
                    }
                    else
                    {
                        sbSql.AppendLine(" XLXSBJDMX_TZCPBJ, ");
                    }

                    // Categories without adjustment amounts get 0 in the pre-adjustment amount,
                    // the adjustment amount and TZHDJ.
                    GetBXSTZJE(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_TZQBJJE end as XLXSBJDMX_TZQBJJE, ");

                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_TZBJJE end as XLXSBJDMX_TZBJJE, ");

                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        // TZHDJ is the amount per unit after adjustment, rounded to 14 places, and
                        // 0 when the quantity is 0; an amount of 1000 over 8 units gives 125.
                        sbSql.AppendLine(" else case when XLXSBJDMX_BJSL=0 then 0 else RoundFix(XLXSBJDMX_BJJE/XLXSBJDMX_BJSL,14) end end as TZHDJ, ");
                    }
                    else
                    {
                        sbSql.AppendLine(" XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,case when XLXSBJDMX_BJSL=0 then 0 else RoundFix(XLXSBJDMX_BJJE/XLXSBJDMX_BJSL,14) end as TZHDJ, ");
                    }
                    // The remaining groups follow the same pattern for material ratio, list ratio,
                    // list difference, floor price with its ratio, and settlement price; floor and
                    // settlement also honour the role-based hidden list.
                    GetBXSLJJCL(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_CLCBJCL end as XLXSBJDMX_CLCBJCL, ");
                    }
                    else
                    {
                        sbSql.AppendLine(" XLXSBJDMX_CLCBJCL, ");
                    }
                    GetBXSJCL(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_JGBBJJCL end as XLXSBJDMX_JGBBJJCL, ");
                    }
                    else
                    {
                        sbSql.AppendLine(" XLXSBJDMX_JGBBJJCL, ");
                    }
                    GetBXSJGBBJJCE(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_JGBBJJCE end as XLXSBJDMX_JGBBJJCE, ");
                    }
                    else
                    {
                        sbSql.AppendLine(" XLXSBJDMX_JGBBJJCE, ");
                    }
                    GetBXSZDXJ(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_ZDXJ end as XLXSBJDMX_ZDXJ, ");
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_ZDXJJCL end as XLXSBJDMX_ZDXJJCL, ");
                    }
                    else
                    {
                        sbSql.AppendLine(" XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,");
                    }
                    GetBXSJSJG(sCurBJFLID, ref ListBXS);
                    if (ListBXS.Count > 0)
                    {
                        sbSql.AppendLine(" case ");
                        for (int i = 0; i < ListBXS.Count; i++)
                        {
                            sbSql.AppendLine(" when XLXSBJD_BJFLID = '" + ListBXS[i] + "' then 0 ");
                        }
                        sbSql.AppendLine(" else XLXSBJDMX_JSJG end as XLXSBJDMX_JSJG, ");
                    }
                    else
                    {
                        sbSql.AppendLine(" XLXSBJDMX_JSJG, ");
                    }
                }
                else
                {
                    // A single category gets every line column unmasked.
                    sbSql.AppendLine(" XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB as BJDHQCLCBJE, ");
                    sbSql.AppendLine(" XLXSBJDMX_TZCPBJ, ");
                    sbSql.AppendLine(" XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,case when XLXSBJDMX_BJSL=0 then 0 else RoundFix(XLXSBJDMX_BJJE/XLXSBJDMX_BJSL,14) end as TZHDJ, ");
                    sbSql.AppendLine(" XLXSBJDMX_CLCBJCL, ");
                    sbSql.AppendLine(" XLXSBJDMX_JGBBJJCL, ");
                    sbSql.AppendLine(" XLXSBJDMX_JGBBJJCE, ");
                    sbSql.AppendLine(" XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,");
                    sbSql.AppendLine(" XLXSBJDMX_JSJG, ");
                }
                // Status codes become "code|label" pairs: Y 全部中标, P 部分中标, N 未中标, F 废标, Q 弃标. Blank
                // or unknown codes show a space.
                sbSql.AppendLine(" case when isnull(XLXSBJDMX_ZB,' ') = ' ' then ' '");
                sbSql.AppendLine("      when isnull(XLXSBJDMX_ZB,' ') = 'Y' then 'Y|全部中标'");
                sbSql.AppendLine("      when isnull(XLXSBJDMX_ZB,' ') = 'P' then 'P|部分中标'");
                sbSql.AppendLine("      when isnull(XLXSBJDMX_ZB,' ') = 'N' then 'N|未中标'");
                sbSql.AppendLine("      when isnull(XLXSBJDMX_ZB,' ') = 'F' then 'F|废标'");
                sbSql.AppendLine("      when isnull(XLXSBJDMX_ZB,' ') = 'Q' then 'Q|弃标'");
                sbSql.AppendLine("      else ' ' end as XLXSBJDMX_ZB, ");
                sbSql.AppendLine(" XLXSBJDMX_ZBSL,XLXSBJDMX_ZBJE,");
                // With formula "1", line profit is won amount minus quantity × floor price rounded
                // to 2 places: 5000 − round(100 × 45.678, 2) = 5000 − 4567.8 = 432.2.
                if (sZBLRGS.Equals("1"))
                    sbSql.AppendLine(" XLXSBJDMX_ZBJE - RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ,2) as XLXSBJDMX_ZBLR,");
                else
                    sbSql.AppendLine(" 0 as XLXSBJDMX_ZBLR,");
                // WLID is the material code itself, and WLXX its description.
                sbSql.AppendLine("     XLXSBJDMX_WLID as WLID, ");
                // The description joins four WL fields with two spaces, trimming trailing spaces
                // after each join; with no material id the cell is a space.
                sbSql.AppendLine("     case when isnull(XLXSBJDMX_WLID,' ') = ' ' then ' '  ");
                sbSql.AppendLine("         else rtrim(rtrim(rtrim(rtrim(isnull(WL_MC,' '))||'  '||rtrim(isnull(WL_GG,' ')))||'  '||rtrim(isnull(WL_TZ,' ')))||'  '||rtrim(isnull(WL_CL,' ')))  ");
                sbSql.AppendLine("         end as WLXX,  ");
                sbSql.AppendLine(" XLXSBJDMX_BZ,XLXSBJDMX_BJCPSD,XLXSBJDMX_BJSDBZ,XLXSBJDMX_WHRID,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ, ");
                // HasCLQD is 'Y' only when a material list row matches on model, spec, standard
                // and voltage and its WPID is 'ZZZZ'.
                sbSql.AppendLine(" case when isnull(XLXSCLQD_WPID,' ')='ZZZZ' then 'Y' else 'N' end as HasCLQD, ");
                // HasYLDZSQ is 'N' when a usage request names this line, its state is '0060' or
                // 'ZZZZ' and XLXSBJYLZDMX_BZDBZ is 'Y'. It is 'Y' for any other non-blank state
                // that names the line. It is 'N' when no request names the line.
                sbSql.AppendLine("   case when ((ISNULL(XLXSBJYLZD_WPID,' ')= '0060' or ISNULL(XLXSBJYLZD_WPID,' ')= 'ZZZZ') and isnull(XLXSBJYLZDMX_BZDBZ,'N') ='Y' and isnull(XLXSBJYLZDMX_BJDXH,0) <> 0) then 'N' ");
                sbSql.AppendLine("        when (ISNULL(XLXSBJYLZD_WPID,' ')<> ' ' and isnull(XLXSBJYLZDMX_BJDXH,0) <> 0) then 'Y' ");
                sbSql.AppendLine("               else 'N' end as HasYLDZSQ ");
                // The line query is driven by XLXSBJDMX, so every line is listed once for each
                // matching row of the one-to-many joins below.
                sbSql.AppendLine(" from XLXSBJDMX ");
                sbSql.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
                sbSql.AppendLine(" left join XLXSBJFL on XLXSBJFL_BJFLID = XLXSBJD_BJFLID  ");
                sbSql.AppendLine(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID and XLXSJGB_MXBH in ('JGB','JGE')  ");
                sbSql.AppendLine(" left join TBBJFK on TBBJFK_BJDID=XLXSBJDMX_BJDID  ");
                if (sKHLY.Equals("KH"))
                {
                    sbSql.AppendLine("  left join KH on isnull(KH_KHID,' ')=isnull(XLXSBJD_KHID,' ')  ");//客户资料
                    sbSql.AppendLine("  left join KHFL on KHFL_FLID = KH_FL  ");
                }
                else if (sKHLY.Equals("KHXX"))
                {
                    sbSql.AppendLine("  left join KHXX on isnull(KHXX_MC,' ')=isnull(XLXSBJD_KH,' ')   ");//客户信息
                    sbSql.AppendLine("  left join KHFL on KHFL_FLID = KHXX_FLID  ");
                }
                if (QYXZQH)
                {
                    sbSql.AppendLine("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   "); //item 区域县镇及区号ID
                    sbSql.AppendLine("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   "); //item 区域地市级省区ID
                }
                sbSql.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");
                sbSql.AppendLine(" left join WL on WL_WLID = isnull(XLXSBJDMX_WLID, ' ')  ");
                sbSql.AppendLine(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  ");
                sbSql.AppendLine(" left join XLXHB on XLXHB_XLXHID = XLXSBJDMX_XLXHID ");
                sbSql.AppendLine(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_A on XLXSBJXLGGTHB_A.XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
                // The spec row is joined only under the model's spec rule, using '0' when the
                // model has none.
                sbSql.AppendLine(" left join XLGGB on XLGGB_XLGGID=XLXSBJXLGGTHB_A.XLXSBJXLGGTHB_XLGGID and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                sbSql.AppendLine(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                sbSql.AppendLine(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                // Factor values and direct factor values are joined per line by quote id and line
                // number.
                sbSql.AppendLine(" left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH ");
                sbSql.AppendLine(" left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID=XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH=XLXSBJDMX_XH ");
                // The material list row must match on model, spec, standard and voltage; a null
                // line voltage is compared as a single space.
                sbSql.AppendLine(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ')");
                // Usage request lines are joined to their request header inside the subquery, so
                // each quote line can see the request state and flags for its own line number.
                sbSql.AppendLine(" left join ( select XLXSBJYLZD_BJDID,XLXSBJYLZD_SQDH,XLXSBJYLZD_WPID,XLXSBJYLZDMX_BJDXH,XLXSBJYLZDMX_BZDBZ ");
                sbSql.AppendLine(" from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH where 1=1 ) YLZDMX on XLXSBJYLZD_BJDID = XLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH ");
                sbSql.AppendLine(" left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                sbSql.AppendLine(" left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' '   ");
                sbSql.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end  ");
                sbSql.AppendLine(" where 1=1 ");
                // Line WHERE: header filters, base filters, then the line filters including the
                // per-line factor ranges.
                sbSql.AppendLine(AddCondition("Qry"));
                sbSql.AppendLine(AddCondition_A("Qry"));
                sbSql.AppendLine(AddConditionBJDMX("Qry"));
                // The sort codes mean the same as in header mode, with display order XSSX and then
                // line number added inside each quote.
                if (this.CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("A"))
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJDID desc,XLXSBJDMX_XSSX,XLXSBJDMX_XH ");
                }
                else if (this.CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("B"))
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJDID,XLXSBJDMX_XSSX,XLXSBJDMX_XH ");
                }
                else if (this.CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("C"))
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJRQ desc, XLXSBJD_BJDID desc,XLXSBJDMX_XSSX,XLXSBJDMX_XH ");
                }
                else if (this.CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("D"))
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJRQ, XLXSBJD_BJDID,XLXSBJDMX_XSSX,XLXSBJDMX_XH ");
                }
                else
                {
                    sbSql.AppendLine(" order by XLXSBJD_BJRQ desc, XLXSBJD_BJDID desc, XLXSBJDMX_XSSX,XLXSBJDMX_XH");
                }
            }
            return sbSql;
        }

        /// <summary>
        /// 检查是否打开 查询打开模块新增过滤条件
        /// </summary>
        /// <param name="sUMID"></param>
        /// <returns></returns>
        private bool CheckModule(string sUMID)
        {
            // The module id string is converted with StrToInt; the result is true only when the
            // module is active and the user holds the Open right on it.
            int UMID = CMISproConvert.StrToInt(sUMID);
            UserRight uRight = OpRightUtils.GetUserRight(tSession.UserId, UMID);
            return DSActiveModule.IsActiveModule(UMID) && uRight.Open;
        }

        //初始化 Toolbtn
        private void InitToolBtn()
        {
            // Only pages opened with FromBJDINFO change anything here; the page parameters are
            // copied into the fields used by the merge and split actions.
            if (!PageParam.GetRTrimString("FromBJDINFO").Trim().Equals(""))
            {
                this.sBJDLX = PageParam.GetRTrimString("FromBJDINFO");
                this.sBJDID = PageParam.GetRTrimString("BJDID");
                this.sBJFLID = PageParam.GetRTrimString("BJFLID");
                this.sTXY = PageParam.GetRTrimString("TXY");
                this.sKH = PageParam.GetRTrimString("KH");
                this.sKHLXR = PageParam.GetRTrimString("KHLXR");
                this.sSYDWID = PageParam.GetRTrimString("SYDWID");

                // Row check boxes supply CheckedRowIndexs, which DoBJDHB_CF reads to find the rows
                // to merge or split.
                this.grdContentGrid.CheckBox = true;   //检索"取消"返回报价单  为了取消不重复查询更改为 True

                // HBBJ (merge) lists headers of the same category, salesperson, customer and
                // contact that have no feedback yet.
                if (this.sBJDLX.Equals("HBBJ"))
                {
                    this.btnHBBJ.Visible = true;
                    this.CurQueryEntity.FieldByName("CXDX").Value = "BJD";
                    this.CurQueryEntity.FieldByName("BJFLID").Value = this.sBJFLID;
                    // These presets match the checks DoBJDHB_CF repeats before writing: same
                    // customer, salesperson and contact, and no feedback.
                    this.CurQueryEntity.FieldByName("FKZT").Value = "未反馈";
                    this.CurQueryEntity.FieldByName("TXY").Value = this.sTXY;
                    this.CurQueryEntity.FieldByName("KH").Value = this.sKH;
                    this.CurQueryEntity.FieldByName("KHLXR").Value = this.sKHLXR;
                }
                else if (this.sBJDLX.Equals("CFBJ"))
                {
                    // CFBJ (split) lists the lines of the single source quote.
                    this.btnCFBJ.Visible = true;
                    this.CurQueryEntity.FieldByName("CXDX").Value = "BJDMX";
                    this.CurQueryEntity.FieldByName("BJFLID").Value = this.sBJFLID;
                    this.CurQueryEntity.FieldByName("BJDID").Value = this.sBJDID;
                    // Exact id match, so the split page shows only this quote's lines and not
                    // those of ids that merely contain it.
                    this.CurQueryEntity.FieldByName("BJDIDJQPP").Value = "True";
                }

                // The query window receives the source quote id and the merge/split kind through
                // QueryPageParam.
                TPageParams tPp = new TPageParams();
                tPp.AddString("BJDID", this.sBJDID);
                tPp.AddString("BJDLX", this.sBJDLX);
                this.QueryPageParam = tPp;
            }
        }

        //初始化 grid
        private void InitGridView()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            // Only the BoundField collection is cleared here before the columns are added again.
            this.grdContentGrid.Columns.Clear();
            // CXDX and BJFLID are copied into fields that GetQuerySQL reads after this method
            // returns.
            sCXDX = this.CurQueryEntity.FieldByName("CXDX").Value.Trim();
            sCurBJFLID = this.CurQueryEntity.FieldByName("BJFLID").Value.Trim();

            iXSWS = string.IsNullOrEmpty(GetOption(100860000, "BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption(100860000, "BJU002"));
            if (iXSWS < 0)
            {
                iXSWS = 0;
            }
            else if (iXSWS > 8)
            {
                iXSWS = 8;
            }

            // Module 100860008 must be active and openable before the header ratio columns can
            // appear.
            JcModule = CheckModule("100860008");

            string sTmpYZMC = "";//报价要素名称

            #region ***材料行情设置***
            sTcpList = "";
            sLcpList = "";
            sTLcpList = "";
            // Copper and aluminium material lists and the won-profit formula come from
            // configuration 100860063.
            BidFormConfig tmpxlxsbjpz = XLBJDUtils.GetQuotationConfig(100860063);
            if (!string.IsNullOrEmpty(tmpxlxsbjpz.DirectSupplyMaterialId))
                sTcpList = tmpxlxsbjpz.DirectSupplyMaterialId;
            if (!string.IsNullOrEmpty(tmpxlxsbjpz.IndirectSupplyMaterialId))
                sLcpList = tmpxlxsbjpz.IndirectSupplyMaterialId;
            sTLcpList = sTcpList + "," + sLcpList;
            sTLcpList = sTLcpList.TrimStart(',').TrimEnd(',');
            #endregion

            #region ***报价分类相关字段的显示判断***
            // A non-empty formula adds the won-profit column; the SQL fills it only when the
            // formula is "1".
            string sZBLRGS = tmpxlxsbjpz.BidEntryFormula; //中标利润公示

            // Highest category default for price decimal places, raised by the loop below.
            int iCPBJMRXSWS = 0;//初始化
            string sJGBBJBM = "";
            string sBJDHQLJBM = "";
            string sBJBM = "";
            // Every flag is reset before the loop, so a category dropped from the selection no
            // longer switches its columns on.
            bXSBJDHQLJ = false;
            bXSLJ = false;
            bXSJCL = false;
            bXSLJJCL = false;
            bXSJGBBJJCE = false;
            bXSZDXJ = false;
            bXSJSJG = false;
            bXSTZJG = false;
            bXSTZJE = false;

            foreach (string sBJFLID in sCurBJFLID.Split(','))
            {
                // Splitting an empty selection yields one empty id, so a category lookup still
                // runs with "".
                ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(sBJFLID);
                //“行情料价”、“料价价差率”、“表价价差率”和“最低限价”列会随公式计算而消失
                string strHJSLM = XLBJDUtils.GetHidJSLMList(sCurBJFLID, IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));
                // Columns named in the hidden list override the category setting. The list is
                // requested for the whole selection and the user's three role flags.
                bool bBHD_XSBJDHQCLCB = false;
                bool bBHD_XSZDXJ = false;
                bool bBHD_XSJSJG = false;
                if (!strHJSLM.Trim().Equals(""))
                {
                    foreach (string strl in strHJSLM.Split(','))
                    {
                        switch (strl.Trim())
                        {
                            case "XLXSBJDMX_BJDHQCLCB":
                                bBHD_XSBJDHQCLCB = true;
                                break;

                            case "XLXSBJDMX_ZDXJ":
                                bBHD_XSZDXJ = true;
                                break;

                            case "XLXSBJDMX_JSJG":
                                bBHD_XSJSJG = true;
                                break;
                        }
                    }
                }

                // Flags are combined with OR across categories: one category that shows a column
                // is enough.
                if (tBJFLXX.XSBJDHQLJ() && !bBHD_XSBJDHQCLCB)
                    bXSBJDHQLJ = true;
                if (tBJFLXX.XSJSJ() && !bBHD_XSJSJG)
                    bXSJSJG = true;
                if (tBJFLXX.XSLJ())
                    bXSLJ = true;
                if (tBJFLXX.XSJCL())
                    bXSJCL = true;
                if (tBJFLXX.XSLJJCL())
                    bXSLJJCL = true;
                if (tBJFLXX.XSJGBBJJCEChecked())
                    bXSJGBBJJCE = true;
                if (tBJFLXX.XSZDXJ() && !bBHD_XSZDXJ)
                    bXSZDXJ = true;
                if (tBJFLXX.XSTZCPBJChecked())
                    bXSTZJG = true;
                if (tBJFLXX.XSTZBJJEChecked())
                    bXSTZJE = true;

                // Keeps the highest default decimal count among the categories; a category with
                // "6" beats one with "4".
                if (CMISproConvert.StrToInt(tBJFLXX.XLXSBJFL_CPBJMRXSWS) > iCPBJMRXSWS)
                    iCPBJMRXSWS = CMISproConvert.StrToInt(tBJFLXX.XLXSBJFL_CPBJMRXSWS);

                // The model code is taken from the last category, while the three column labels
                // keep the first non-empty value.
                sMXBH = tBJFLXX.XLXSBJFL_MXBH;
                if (sJGBBJBM.Equals(""))
                    sJGBBJBM = tBJFLXX.XLXSBJFL_JGBBJBM;
                if (sBJDHQLJBM.Equals(""))
                    sBJDHQLJBM = tBJFLXX.XLXSBJFL_BJDHQLJBM;
                if (sBJBM.Equals(""))
                    sBJBM = tBJFLXX.XLXSBJFL_BJBM;
                // The material ids are cleared on every pass, so their final values come from the
                // last category.
                sTBJCLID = "";
                sLBJCLID = "";
                if (!sMXBH.Equals("JGE"))
                    JGBMLInfo.GetTLBJCLID(dberp, SQL, ref sTBJCLID, ref sLBJCLID);
            }
            #endregion

            iNumberDecimalPlace = iCPBJMRXSWS > iXSWS ? iCPBJMRXSWS : iXSWS;

            // Customer source from configuration 100860000; empty leaves KHFL blank in the SQL.
            sKHLY = "";

            tmpxlxsbjpz = XLBJDUtils.GetQuotationConfig(100860000);
            if (!string.IsNullOrEmpty(tmpxlxsbjpz.CustomerSource))
                sKHLY = tmpxlxsbjpz.CustomerSource;

            // Module 100956005 turns on the province and city columns and their region joins.
            QYXZQH = DSActiveModule.IsActiveModule(100956005);

            #region ***添加 Gridview 自定义列***
            //根据查询范围不同打开不同列头
            if (sCXDX.Equals("BJD"))
            {
                #region ***报价要素所有序号位置获取***
                // The factor maps are rebuilt for the current selection; GetWhereEqual receives
                // the whole comma list of categories.
                dicBJDYZMC.Clear();
                dicBJDYZJJFS.Clear();
                lstTJYS.Clear();

                SQL.Clear();
                SQL.Add(" SELECT XLXSBJFLYZ_YZID,XLXSTZYZ_TJYS,XLXSTZYZ_YZMC,XLXSTZYZ_JJFS FROM XLXSBJFLYZ ");
                SQL.Add("  LEFT JOIN XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID and XLXSTZYZ_MXBH = 'BJD' ");
                SQL.Add(" where 1=1  ");
                SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJFLYZ_BJFLID", sCurBJFLID));
                // Header mode keeps only factors whose TJYS is 1, 8 or B, or blank; line mode
                // below keeps all.
                SQL.Add("   and (XLXSTZYZ_TJYS in('1','8','B') or isnull(XLXSTZYZ_TJYS,' ') = ' ' ) ");
                SQL.Add("   order by XLXSTZYZ_XSXH,XLXSBJFLYZ_YZID ");
                DataSet dsTmp = dberp.OpenDataSet(SQL);

                for (int i = 0; i < dsTmp.Tables[0].Rows.Count; i++)
                {
                    // Each factor id is added once; later rows with the same id are skipped, so
                    // the first row in XSXH order wins.
                    if (!dicBJDYZMC.ContainsKey(dsTmp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim()))
                    {
                        // The unit suffix comes from the pricing method: JD, KD, SX, MD and DD add
                        // "(%)", JJ adds "(元)", and XX adds "(不参与调价)".
                        if (dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD") || dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("SX") || dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MD") || dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DD"))
                        {
                            sTmpYZMC = "(%)";
                        }
                        else if (dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                        {
                            sTmpYZMC = "(元)";
                        }
                        else if (dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("XX"))
                        {
                            sTmpYZMC = "(不参与调价)";
                        }
                        dicBJDYZMC.Add(dsTmp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim(), dsTmp.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sTmpYZMC);
                        dicBJDYZJJFS.Add(dsTmp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim(), dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim());

                        // One TJYS entry per factor added; a "1" anywhere switches the payment
                        // column below.
                        lstTJYS.Add(dsTmp.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim());
                    }
                }
                #endregion

                //根据报价范围添加报价单显示列
                AddColumn("XLXSBJD_BJDID", "报价单号", 80, true);
                // Header-mode columns are added in display order. The four-argument form is a text
                // column with field, header, width and visibility.
                AddColumn("BJFLID", "报价分类", 150, true);
                AddColumn("XLXSBJD_BJRQ", "报价日期", 72, TDateTimeEditKinds.Date, true);
                AddColumn("XLXSBJD_SQR", "申请人", 72, true);
                AddColumn("JGBID", "价格表", 160, true);
                // Copper and aluminium prices are numeric columns with 2 decimal places.
                AddColumn("TJJG", "铜价", 2, 72, true);
                AddColumn("LJJG", "铝价", 2, 72, true);

                AddColumn("SYDWID", "销售单位", 160, true);

                AddColumn("XSQY", "销售区域", 160, true);
                AddColumn("XSBM", "销售部门", 160, true);

                AddColumn("XLXSBJD_TXY", "销售员", 72, true);
                AddColumn("XLXSBJD_KH", "客户", 150, true);
                AddColumn("XLXSBJD_XMMC", "项目", 150, true);//XMXX
                AddColumn("KHFL", "客户分类", 120, true);
                #region "是否显示项目所在地"
                // Province and city columns exist only when the region module is active, matching
                // the columns GetQuerySQL adds.
                if (QYXZQH)
                {
                    AddColumn("XMSZDPRO", "项目所在地(省/直辖市/自治区)", 180, true);  //item 省
                    AddColumn("XMSZDCITY", "项目所在地(市/区/盟/州)", 180, true);
                }
                #endregion

                // The numeric form takes field, header, decimal places, width and visibility;
                // MXJLS shows whole numbers.
                AddColumn("MXJLS", "明细记录数", 0, 80, true);
                AddColumn("XLXSBJD_ZJE", "报价总金额", 2, 120, true);
                // List and floor totals appear only when some category shows the price-list ratio
                // or the floor price.
                AddColumn("CPJJJE", "表价总金额", 2, 120, bXSJCL);
                AddColumn("ZDXJZJE", "最低限价总金额", 2, 120, bXSZDXJ);
                AddColumn("TBBJFK_FKRQ", "反馈日期", 72, TDateTimeEditKinds.Date, true);
                AddColumn("ZBZJE", "中标总金额", 2, 120, true);
                if (!sZBLRGS.Equals("")) AddColumn("ZBZLR", "中标总利润", 2, 120, true);
                AddColumn("XLXSBJD_BJSM", "报价说明", 120, true);
                AddColumn("XLXSBJD_FKQXNR", "付款期限", 120, true);
                // If any factor has TJYS "1", the payment type pair PJLX is shown; otherwise the
                // free-text payment note is shown.
                if (lstTJYS.Contains("1"))
                {
                    AddColumn("PJLX", "付款方式", 120, true);
                }
                else
                {
                    AddColumn("XLXSBJD_FKSM", "付款说明", 120, true);
                }

                #region ***添加表价体系要素列***
                //要素名称
                foreach (KeyValuePair<string, string> dicItem in dicBJDYZMC)
                {
                    // One column per factor, bound to "TZYZ_" plus the factor id. Methods MX and
                    // DX show 4 decimals, all others 2.
                    if (dicBJDYZJJFS.ContainsKey(dicItem.Key))
                    {
                        if (dicBJDYZJJFS[dicItem.Key].Equals("MX") || dicBJDYZJJFS[dicItem.Key].Equals("DX"))
                        {
                            AddColumn("TZYZ_" + dicItem.Key, dicItem.Value, 4, 100, true);
                        }
                        else
                        {
                            AddColumn("TZYZ_" + dicItem.Key, dicItem.Value, 2, 100, true);
                        }
                    }
                }
                #endregion

                // Header ratio columns need both the module check and the category flag.
                AddColumn("XLXSBJD_LRL", "表价价差率(%)", 2, 120, (JcModule && bXSJCL));
                AddColumn("XLXSBJD_CLCBJCL", "料价价差率(%)", 2, 120, (JcModule && bXSLJJCL));
                AddColumn("XLXSBJD_ZDXJJCL", "最低限价价差率(%)", 2, 120, (JcModule && bXSZDXJ));
                AddColumn("XLXSBJD_BZ", "报价备注", 200, true);

                // The maintainer work number is bound but hidden, in both modes.
                AddColumn("XLXSBJD_WHRID", "维护人工号", 70, false);
                AddColumn("XLXSBJD_WHR", "维护人", 72, true);
                AddColumn("XLXSBJD_WHSJ", "维护时间", 125, TDateTimeEditKinds.DateTime, true);


            }
            else
            {
                #region ***报价要素所有序号位置获取***
                // Line mode reloads the factor maps without the TJYS filter.
                dicBJDYZMC.Clear();
                dicBJDYZJJFS.Clear();
                lstTJYS.Clear();

                SQL.Clear();
                SQL.Add(" SELECT XLXSBJFLYZ_YZID,XLXSTZYZ_TJYS,XLXSTZYZ_YZMC,XLXSTZYZ_JJFS FROM XLXSBJFLYZ ");
                SQL.Add("  LEFT JOIN XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID and XLXSTZYZ_MXBH = 'BJD' ");
                SQL.Add(" where 1=1  ");
                SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJFLYZ_BJFLID", sCurBJFLID));
                SQL.Add("   order by XLXSTZYZ_XSXH,XLXSBJFLYZ_YZID ");
                DataSet dsTmp = dberp.OpenDataSet(SQL);

                for (int i = 0; i < dsTmp.Tables[0].Rows.Count; i++)
                {
                    if (!dicBJDYZMC.ContainsKey(dsTmp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim()))
                    {
                        if (dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD") || dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("SX") || dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MD") || dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DD"))
                        {
                            sTmpYZMC = "(%)";
                        }
                        else if (dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                        {
                            sTmpYZMC = "(元)";
                        }
                        else if (dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("XX"))
                        {
                            sTmpYZMC = "(不参与调价)";
                        }
                        dicBJDYZMC.Add(dsTmp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim(), dsTmp.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sTmpYZMC);
                        dicBJDYZJJFS.Add(dsTmp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim(), dsTmp.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim());

                        lstTJYS.Add(dsTmp.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim());
                    }
                }
                #endregion

                //根据报价范围添加报价单明细显示列

                string sJGBBJBMNAME = sJGBBJBM.Equals("") ? "表价" : sJGBBJBM;
                // Price and list labels fall back to 报价 and 表价 when the category defines none.
                string sBJDAJBMNAME = sBJBM.Equals("") ? "报价" : sBJBM;


                AddColumn("XLXSBJDMX_BJDID", "报价单号", 80, true);
                AddColumn("XLXSBJD_BJRQ", "报价日期", 72, TDateTimeEditKinds.Date, true);
                AddColumn("XLXSBJD_SQR", "申请人", 72, true);
                AddColumn("BJFLID", "报价分类", 150, true);
                AddColumn("JGBID", "价格表", 160, true);
                AddColumn("TBBJFK_FKRQ", "反馈日期", 72, TDateTimeEditKinds.Date, true);
                AddColumn("TJJG", "铜价", 2, 72, true);
                AddColumn("LJJG", "铝价", 2, 72, true);

                AddColumn("XLXSBJD_TXY", "销售员", 72, true);
                AddColumn("XLXSBJD_KH", "客户", 150, true);
                AddColumn("KHFL", "客户分类", 120, true);
                AddColumn("XLXSBJD_XMMC", "项目", 150, true);//XMXX

                #region "是否显示项目所在地"
                if (QYXZQH)
                {
                    AddColumn("XMSZDPRO", "项目所在地(省/直辖市/自治区)", 180, true);  //item 省
                    AddColumn("XMSZDCITY", "项目所在地(市/区/盟/州)", 180, true);
                }
                #endregion

                // The line number is hidden but still bound; it is the grid's second data key.
                AddColumn("XLXSBJDMX_XH", "序号", 0, 60, false);
                AddColumn("XLXSBJDMX_XSSX", "显示序号", 0, 100, true);
                AddColumn("XLXSBJDMX_XLXHID", "型号", 100, true);
                AddColumn("XLXSBJDMX_XLGGID", "规格", 100, true);
                AddColumn("XLBZID", "标准", 100, true);
                AddColumn("XLXSBJDMX_DYDJID", "电压等级", 100, true);
                AddColumn("XLYSID", "颜色", 100, true);
                AddColumn("XLXSBJDMX_BJCP", "报价产品", 150, true);
                // Copper, aluminium or other, as labelled by the TLCP expression.
                AddColumn("TLCP", "铜铝产品", 100, true);
                AddColumn("CPML", "产品目录", 100, true);
                AddColumn("CPYT", "产品用途", 150, true);
                // The check-box form takes an edit type instead of decimals.
                AddColumn("XLXSBJDMX_DZSC", "定制生产", 72, TEditType.CheckBox, true);
                AddColumn("ZXJM", "主芯截面", 72, true);
                AddColumn("GGZJM", "规格总截面", 2, 72, true);
                AddColumn("XLXSBJDMX_JLDW", "计量单位", 100, true);
                // The quantity form marks the column as a quantity, with 3 decimals.
                AddColumn("XLXSBJDMX_BJSL", "报价数量", true, 3, 100, true);
                // Price columns use the BJU002 decimal places held in iXSWS.
                AddColumn("XLXSBJDMX_CPBJ", sBJDAJBMNAME, iXSWS, 80, true);
                AddColumn("XLXSBJDMX_BJDHQCLCB", sBJDHQLJBM.Equals("") ? "报价单行情料价" : sBJDHQLJBM, iXSWS, 90, bXSBJDHQLJ);
                AddColumn("BJDHQCLCBJE", sBJDHQLJBM.Equals("") ? "报价单行情料价金额" : (sBJDHQLJBM + "金额"), iXSWS, 120, bXSBJDHQLJ);
                AddColumn("XLXSBJDMX_CLCB", "价格表行情料价", iXSWS, 80, bXSLJ);
                // The base price is bound but hidden.
                AddColumn("XLXSBJDMX_JGBJJ", "基价", iXSWS, 80, false);

                #region "是否直接参与计算"
                // When module 100860010 is open to the user, one column is added per
                // direct-calculation factor from GetJzjNodeDictionary.
                if (CheckModule("100860010"))
                {
                    Dictionary<string, string> tmpgxjsJZJYZID = XLBJDUtils.GetJzjNodeDictionary();
                    foreach (KeyValuePair<string, string> dicItem in tmpgxjsJZJYZID)
                    {
                        string tmpJJFS = XLBJDUtils.GetYZXXByYZID(dicItem.Key).XLXSTZYZ_JJFS.Trim();
                        string tmpJJDW = dicItem.Value;
                        // Methods JD, KD and SX label the column "(%)"; every other method labels
                        // it "(元)".
                        if (tmpJJFS.Equals("JD") || tmpJJFS.Equals("KD") || tmpJJFS.Equals("SX")) tmpJJDW += "(%)"; else tmpJJDW += "(元)";

                        AddColumn("TZYZ_" + dicItem.Key, tmpJJDW, 2, 100, true);
                    }
                }
                #endregion

                AddColumn("XLXSBJDMX_JGBBJ", sJGBBJBMNAME, iXSWS, 80, true);

                #region ***添加表价体系要素列***
                //要素名称
                foreach (KeyValuePair<string, string> dicItem in dicBJDYZMC)
                {
                    if (dicBJDYZJJFS.ContainsKey(dicItem.Key))
                    {
                        if (dicBJDYZJJFS[dicItem.Key].Equals("MX") || dicBJDYZJJFS[dicItem.Key].Equals("DX"))
                        {
                            AddColumn("TZYZ_" + dicItem.Key, dicItem.Value, 4, 100, true);
                        }
                        else
                        {
                            AddColumn("TZYZ_" + dicItem.Key, dicItem.Value, 2, 100, true);
                        }
                    }
                }
                #endregion

                // The pre-adjustment price is hidden and uses the wider of the category and option
                // decimal places.
                AddColumn("XLXSBJDMX_TZQCPBJ", ("调整前" + sBJDAJBMNAME), iNumberDecimalPlace, 80, false);
                // The adjusted price percentage shows 6 decimals.
                AddColumn("XLXSBJDMX_TZCPBJ", ("调整" + sBJDAJBMNAME + "(%)"), 6, 80, bXSTZJG);
                AddColumn("XLXSBJDMX_TZQBJJE", (sBJDAJBMNAME + "金额"), 2, 80, bXSTZJE);
                AddColumn("XLXSBJDMX_TZBJJE", "调整金额(元)", 2, 80, bXSTZJE);
                // When adjustment amounts are shown, the amount header reads 调整后…金额; otherwise it
                // is the plain amount label.
                if (bXSTZJE)
                {
                    AddColumn("XLXSBJDMX_BJJE", string.Format("调整后{0}金额", sBJDAJBMNAME), 2, 90, true);
                }
                else
                {
                    AddColumn("XLXSBJDMX_BJJE", (sBJDAJBMNAME + "金额"), 2, 90, true);
                }
                AddColumn("XLXSBJDMX_ZB", "中标", 72, true);
                AddColumn("XLXSBJDMX_ZBSL", "中标数量", 3, 72, true);
                AddColumn("XLXSBJDMX_ZBJE", "中标金额", 2, 72, true);

                // The six-argument form also sets ShowZero; won profit is the only column that
                // passes true.
                if (!sZBLRGS.Equals("")) AddColumn("XLXSBJDMX_ZBLR", "中标利润", 2, 72, true, true);

                AddColumn("WLID", "物料编码", 72, true);
                AddColumn("WLXX", "物料信息", 150, true);
                // The adjusted unit price follows the adjustment-amount flag, like the two amount
                // columns above.
                AddColumn("TZHDJ", "调整后单价", iXSWS, 90, bXSTZJE);
                AddColumn("XLXSBJDMX_CLZL", "材料重量(Kg)", 3, 80, true);
                AddColumn("XLXSBJDMX_CLCBJCL", "料价价差率(%)", 2, 120, bXSLJJCL);
                AddColumn("XLXSBJDMX_JGBBJJCL", sJGBBJBMNAME + "价差率(%)", 2, 120, bXSJCL);
                AddColumn("XLXSBJDMX_JGBBJJCE", sJGBBJBMNAME + "价差额", 2, 80, bXSJGBBJJCE);
                AddColumn("XLXSBJDMX_ZDXJ", "最低限价", iXSWS, 80, bXSZDXJ);
                AddColumn("XLXSBJDMX_ZDXJJCL", "最低限价价差率(%)", 2, 120, bXSZDXJ);
                AddColumn("XLXSBJDMX_JSJG", "结算价", iXSWS, 80, bXSJSJG);
                AddColumn("XLXSBJDMX_BZ", "备注", 200, true);
                // The product-lock flag is bound but hidden.
                AddColumn("XLXSBJDMX_BJCPSD", "报价产品锁定", 60, TEditType.CheckBox, false);
                AddColumn("XLXSBJDMX_BJSDBZ", sBJDAJBMNAME + "锁定", 60, TEditType.CheckBox, true);
                // The flag for pricing by the material ratio follows the quote market material
                // cost flag.
                AddColumn("XLXSBJDMX_CLCBJCLSDBZ", "按料价价差率算报价", 60, TEditType.CheckBox, bXSBJDHQLJ);
                AddColumn("XLXSBJDMX_WHRID", "维护人工号", 70, false);
                AddColumn("XLXSBJDMX_WHR", "维护人", 72, true);
                AddColumn("XLXSBJDMX_WHSJ", "维护时间", 125, TDateTimeEditKinds.DateTime, true);

                // Material-list and usage-request flags are bound but hidden.
                AddColumn("HasCLQD", "有无清单", 72, false);
                AddColumn("HasYLDZSQ", "有无用量制定申请", 72, false);
            }
            #endregion
        }
        #region ***复制报价单***
        /// <summary>
        /// 获得附件文档ID组
        /// </summary>
        /// <param name="sBJDIDList"></param>
        /// <param name="dFJS"></param>
        /// <returns></returns>
        private double[] GetFileIDArray(string sBJDIDList, out double dFJS)
        {
            // Sums the attachment counts of the listed quotes and collects each quote's document
            // group id, in quote id order. For two quotes with 2 and 3 files, dFJS is 5 and the
            // array has two group ids.
            dFJS = 0;
            List<double> doclist = new List<double>();

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            SQL.Clear();
            SQL.Add("select XLXSBJD_FJS, XLXSBJD_DOCGRPID from XLXSBJD ");
            SQL.Add("where 1 = 1");
            // The comma list of quote ids goes to GetWhereEqual, giving one row per matching
            // quote.
            SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJDID", sBJDIDList));
            SQL.Add("order by XLXSBJD_BJDID");
            DataSet dsTmp = dberp.OpenDataSet(SQL);

            for (int i = 0; i < dsTmp.Tables[0].Rows.Count; i++)
            {
                dFJS = dFJS + CMISproConvert.StrToFloat(dsTmp.Tables[0].Rows[i]["XLXSBJD_FJS"].ToString());
                doclist.Add(CMISproConvert.StrToFloat(dsTmp.Tables[0].Rows[i]["XLXSBJD_DOCGRPID"].ToString()));
            }
            return doclist.ToArray();
        }

        /// <summary>
        /// 拷贝附件
        /// </summary>
        /// <param name="dGroupIdArray"></param>
        /// <param name="dNewFjs"></param>
        /// <returns></returns>
        private double CopyAttach(double[] dGroupIdArray, out double dNewFjs)
        {
            // Gathers every file id from every source group and copies them together. Returns the
            // new group id and reports the number of copied files through dNewFjs.
            List<double> dTmpIdList = new List<double>();
            for (int i = 0; i < dGroupIdArray.Length; i++)
            {
                DocFileInfo[] tmpfis = FileService.GetFilesInfo(dGroupIdArray[i]); //GroupId-fileID
                for (int j = 0; j < tmpfis.Length; j++)
                    dTmpIdList.Add(tmpfis[j].FileId); //fileID本身集成DocFileInfo类型
            }
            // All gathered files go into one CopyFiles call with 0 as the second argument; the
            // result's group and file count become the new quote's attachments.
            DocFileResult result = FileService.CopyFiles(dTmpIdList.ToArray(), 0);
            dNewFjs = result.FileCount;

            return result.GroupId;
        }

        /// <summary>
        /// 更新报价单主表附件
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sBJDID"></param>
        /// <param name="dFJS"></param>
        /// <param name="dDOCGRPID"></param>
        private void UpdateDocOfBJD(TDatabase dberp, SqlBuilder SQL, string sBJDID, double dFJS, double dDOCGRPID)
        {
            // Writes the attachment count and group id onto one quote through placeholders. It
            // runs on the caller's dberp connection.
            SQL.Clear();
            SQL.Add(" update XLXSBJD ");
            SQL.Add("    set XLXSBJD_FJS= :pFJS, ");
            SQL.Add("        XLXSBJD_DOCGRPID=:pDOCGRPID ");
            SQL.Add("  where XLXSBJD_BJDID=:pBJDID ");
            SQL.ParamByName("pFJS").Value = dFJS;
            SQL.ParamByName("pDOCGRPID").Value = dDOCGRPID;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
        }
        #endregion

        #region ***获得修改单位报价及报价金额需按报价分类组件是否有显示判断***
        private void GetBXSJCL(string sBJFL, ref List<string> ListBXS)
        {
            // Fills the list with categories that do not show the price-list ratio. The list is
            // cleared first, so the caller's earlier content is lost.
            ListBXS.Clear();
            // Each id in the comma list is checked on its own, so "A,B" gives two lookups.
            string[] TmpBJFLIDArr = sBJFL.Split(',');
            foreach (string TmpBJFLID in TmpBJFLIDArr)
            {
                ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(TmpBJFLID);
                // Single quotes are doubled before an id is stored, because GetQuerySQL writes
                // each id into a SQL string literal.
                if (!tBJFLXX.XSJCL())
                {
                    if (!ListBXS.Contains(TmpBJFLID))
                        ListBXS.Add(TmpBJFLID.Replace("'", "''"));
                }

            }
        }
        /// <summary>
        /// Categories land here when the floor price is off in their settings or when the
        /// role-based hidden list for that one category names XLXSBJDMX_ZDXJ.
        /// </summary>
        private void GetBXSZDXJ(string sBJFL, ref List<string> ListBXS)
        {
            ListBXS.Clear();
            string[] TmpBJFLIDArr = sBJFL.Split(',');
            foreach (string TmpBJFLID in TmpBJFLIDArr)
            {
                ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(TmpBJFLID);
                string strHJSLM = XLBJDUtils.GetHidJSLMList(TmpBJFLID, IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));
                bool bBHD_XSZDXJ = false;
                if (!strHJSLM.Trim().Equals(""))
                {
                    foreach (string strl in strHJSLM.Split(','))
                    {
                        switch (strl.Trim())
                        {
                            case "XLXSBJDMX_ZDXJ":
                                bBHD_XSZDXJ = true;
                                break;
                        }
                    }
                }
                if (!tBJFLXX.XSZDXJ() || bBHD_XSZDXJ)
                {
                    if (!ListBXS.Contains(TmpBJFLID))
                        ListBXS.Add(TmpBJFLID.Replace("'", "''"));
                }

            }
        }

        /// <summary>
        /// Categories that do not show the material-cost ratio.
        /// </summary>
        private void GetBXSLJJCL(string sBJFL, ref List<string> ListBXS)
        {
            ListBXS.Clear();
            string[] TmpBJFLIDArr = sBJFL.Split(',');
            foreach (string TmpBJFLID in TmpBJFLIDArr)
            {
                ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(TmpBJFLID);
                if (!tBJFLXX.XSLJJCL())
                {
                    if (!ListBXS.Contains(TmpBJFLID))
                        ListBXS.Add(TmpBJFLID.Replace("'", "''"));
                }

            }
        }

        /// <summary>
        /// Categories whose quote market material cost is off in their settings or hidden for the
        /// user's roles.
        /// </summary>
        private void GetBXSBJDHQLJ(string sBJFL, ref List<string> ListBXS)
        {
            ListBXS.Clear();
            string[] TmpBJFLIDArr = sBJFL.Split(',');
            foreach (string TmpBJFLID in TmpBJFLIDArr)
            {
                ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(TmpBJFLID);
                string strHJSLM = XLBJDUtils.GetHidJSLMList(TmpBJFLID, IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));
                bool bBHD_XSBJDHQCLCB = false;
                if (!strHJSLM.Trim().Equals(""))
                {
                    foreach (string strl in strHJSLM.Split(','))
                    {
                        switch (strl.Trim())
                        {
                            case "XLXSBJDMX_BJDHQCLCB":
                                bBHD_XSBJDHQCLCB = true;
                                break;
                        }
                    }
                }
                if (!tBJFLXX.XSBJDHQLJ() || bBHD_XSBJDHQCLCB)
                {
                    if (!ListBXS.Contains(TmpBJFLID))
                        ListBXS.Add(TmpBJFLID.Replace("'", "''"));
                }
            }
        }

        /// <summary>
        /// Categories that do not show the adjusted price.
        /// </summary>
        private void GetBXSTZJG(string sBJFL, ref List<string> ListBXS)
        {
            ListBXS.Clear();
            string[] TmpBJFLIDArr = sBJFL.Split(',');
            foreach (string TmpBJFLID in TmpBJFLIDArr)
            {
                ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(TmpBJFLID);

                if (!tBJFLXX.XSTZCPBJChecked())
                {
                    if (!ListBXS.Contains(TmpBJFLID))
                        ListBXS.Add(TmpBJFLID.Replace("'", "''"));
                }
            }
        }

        /// <summary>
        /// Categories that do not show the adjustment amounts.
        /// </summary>
        private void GetBXSTZJE(string sBJFL, ref List<string> ListBXS)
        {
            ListBXS.Clear();
            string[] TmpBJFLIDArr = sBJFL.Split(',');
            foreach (string TmpBJFLID in TmpBJFLIDArr)
            {
                ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(TmpBJFLID);

                if (!tBJFLXX.XSTZBJJEChecked())
                {
                    if (!ListBXS.Contains(TmpBJFLID))
                        ListBXS.Add(TmpBJFLID.Replace("'", "''"));
                }
            }
        }

        /// <summary>
        /// Categories that do not show the price-list difference.
        /// </summary>
        private void GetBXSJGBBJJCE(string sBJFL, ref List<string> ListBXS)
        {
            ListBXS.Clear();
            string[] TmpBJFLIDArr = sBJFL.Split(',');
            foreach (string TmpBJFLID in TmpBJFLIDArr)
            {
                ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(TmpBJFLID);

                if (!tBJFLXX.XSJGBBJJCEChecked())
                {
                    if (!ListBXS.Contains(TmpBJFLID))
                        ListBXS.Add(TmpBJFLID.Replace("'", "''"));
                }
            }
        }
        /// <summary>
        /// Categories whose settlement price is off in their settings or hidden for the user's
        /// roles.
        /// </summary>
        private void GetBXSJSJG(string sBJFL, ref List<string> ListBXS)
        {
            ListBXS.Clear();
            string[] TmpBJFLIDArr = sBJFL.Split(',');
            foreach (string TmpBJFLID in TmpBJFLIDArr)
            {
                ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(TmpBJFLID);
                string strHJSLM = XLBJDUtils.GetHidJSLMList(TmpBJFLID, IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));
                bool bBHD_XSJSJG = false;
                if (!strHJSLM.Trim().Equals(""))
                {
                    foreach (string strl in strHJSLM.Split(','))
                    {
                        switch (strl.Trim())
                        {
                            case "XLXSBJDMX_JSJG":
                                bBHD_XSJSJG = true;
                                break;
                        }
                    }
                }
                if (!tBJFLXX.XSJSJ() || bBHD_XSJSJG)
                {
                    if (!ListBXS.Contains(TmpBJFLID))
                        ListBXS.Add(TmpBJFLID.Replace("'", "''"));
                }
            }
        }
        #endregion

        #region ***报价单合并与拆分功能***
        /// <summary>
        /// Merge: the checked quotes become one new quote.
        /// </summary>
        protected void btnHBBJ_Click(object sender, EventArgs e)
        {
            DoBJDHB_CF("合并");
        }

        /// <summary>
        /// Split: the checked lines of one quote become a new quote.
        /// </summary>
        protected void btnCFBJ_Click(object sender, EventArgs e)
        {
            DoBJDHB_CF("拆分");
        }

        /// <summary>
        /// Validates the checked rows, then in one transaction creates a new quote number, copies
        /// the header, starts a workflow, copies attachments, reprices and inserts each source line
        /// with its factors, and runs the recalculation helpers. After commit it opens the new
        /// quote in its editor.
        /// </summary>
        private void DoBJDHB_CF(string sAct)
        {
            // With no checked rows nothing is read or written; the user is asked to tick rows.
            if (string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs))
            {
                base.ShowMessage("请勾选需要" + sAct + "报价的记录！");
                return;
            }
            // The transaction, the inserts and the updates below all run on this one dberp
            // connection.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            DataSet dsTmp = new DataSet();

            SQL.Clear();
            string sNewBJDID = "";
            string sErrInfo = "";

            string sBJDIDS = "";
            string sYBJMXDHS = "";

            string sCHSBZ = PageParam.GetRTrimString("KHSZDPRO");
            string sKHSZDCITY = PageParam.GetRTrimString("KHSZDCITY");
            // Region id from the page parameters; it is passed to GetBJDID for numbering.
            string sXZQHID = PageParam.GetRTrimString("XZQHID");
            if (this.grdContentGrid.CheckBox && !string.IsNullOrEmpty(this.grdContentGrid.CheckedRowIndexs))
            {
                string[] strCheckIndexes = this.grdContentGrid.CheckedRowIndexs.Split(',');
                // Merge takes the quote ids of the checked rows and needs at least two; split
                // takes the line numbers and keeps the single source quote id.
                if (sAct == "合并")
                {
                    if (strCheckIndexes.Length < 2)
                    {
                        base.ShowMessage("请勾选至少两条记录！");
                        return;
                    }
                    foreach (string sTmpCheckIndex in strCheckIndexes)
                    {
                        int iCurRow = CMISproConvert.StrToInt(sTmpCheckIndex.Trim());
                        // Checked indexes select grid rows through DataKeys, so they refer to rows
                        // of the page currently shown.
                        sBJDIDS = sBJDIDS + "," + this.grdContentGrid.DataKeys[iCurRow]["XLXSBJD_BJDID"].ToString().Trim();
                    }
                    // The leading comma from the first append is trimmed: rows holding Q1 and Q3
                    // give "Q1,Q3".
                    sBJDIDS = sBJDIDS.TrimStart(',').TrimEnd(',');
                    sYBJMXDHS = "";
                }
                else
                {
                    foreach (string sTmpCheckIndex in strCheckIndexes)
                    {
                        int iCurRow = CMISproConvert.StrToInt(sTmpCheckIndex.Trim());
                        sYBJMXDHS = sYBJMXDHS + "," + this.grdContentGrid.DataKeys[iCurRow]["XLXSBJDMX_XH"].ToString().Trim();
                    }
                    sYBJMXDHS = sYBJMXDHS.TrimStart(',').TrimEnd(',');
                    // Split always reads lines from the quote id passed in by the page parameter.
                    sBJDIDS = this.sBJDID;
                }

                // Today's date in the current culture's short format; it becomes both the
                // application date and the quote date of the new quote.
                string sSQRDATE = DateTime.Now.ToShortDateString();
                string sJGBID = "";
                Dictionary<string, string> dicJGBID = new Dictionary<string, string>();

                // Grouping on customer, salesperson and contact gives one row only when every
                // source quote shares all three; a difference in the contact alone gives two rows
                // and a refusal.
                SQL.Clear();
                SQL.Add(" select XLXSBJD_KH,XLXSBJD_TXY,XLXSBJD_KHLXR ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" where 1=1  ");
                SQL.Add("   and  " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJDID", sBJDIDS));
                SQL.Add(" group by XLXSBJD_KH,XLXSBJD_TXY,XLXSBJD_KHLXR ");

                dsTmp = dberp.OpenDataSet(SQL);
                if (dsTmp.Tables[0].Rows.Count > 1)
                {
                    base.ShowMessage("仅能" + sAct + "“客户”、“销售员”、“客户联系人”相同的记录！");
                    return;
                }

                // Any source quote with a feedback id blocks the action; the message names the
                // first such quote in id order.
                SQL.Clear();
                SQL.Add(" select XLXSBJD_BJDID ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" left join TBBJFK on TBBJFK_BJDID = XLXSBJD_BJDID   ");
                SQL.Add(" where isnull(TBBJFK_TBID, ' ')<>' ' ");
                SQL.Add("   and  " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJDID", sBJDIDS));
                SQL.Add(" order by XLXSBJD_BJDID ");

                dsTmp = dberp.OpenDataSet(SQL);
                if (dsTmp.Tables[0].Rows.Count > 0)
                {
                    base.ShowMessage(string.Format("报价单【{0}】已经反馈，不允许{1}！", dsTmp.Tables[0].Rows[0]["XLXSBJD_BJDID"].ToString().Trim(), sAct));
                    return;
                }

                try
                {
                    // The transaction starts before numbering, so every later failure rolls back
                    // everything written so far.
                    dberp.BeginTrans();

                    // GetBJDID returns the new quote number, or an error text, by ref; either an
                    // error or an empty number aborts.
                    XLBJDUtils.GetBJDID(sXZQHID, this.sBJFLID, this.sSYDWID, ref sNewBJDID, ref sErrInfo);
                    if (!sErrInfo.Equals(""))
                    {
                        throw new Exception(sErrInfo);
                    }
                    if (sNewBJDID.Equals(""))
                    {
                        throw new Exception("报价单号为空！");
                    }

                    //获取新价格表ID，XLXSBJD_JGBID:价格表ID
                    dicJGBID = XLBJDUtils.GetJGBIDByXSQYID("", this.sBJFLID, sSQRDATE, this.sXSQYID);
                    // Only the first key of the returned price tables is used; an empty result
                    // aborts.
                    foreach (KeyValuePair<string, string> dicItem in dicJGBID)
                    {
                        if (sJGBID.Equals(""))
                        {
                            sJGBID = dicItem.Key;
                        }
                    }

                    if (sJGBID.Equals(""))
                    {
                        throw new Exception("价格表为空！");
                    }


                    #region ***SQL主表插入***
                    // Header fields are copied from the quote in sBJDID, or from the first source
                    // quote when none was passed in. Applicant, dates, price table, state, source
                    // list and maintainer are replaced with current values.
                    SQL.Clear();
                    // The header is created with INSERT … SELECT from one source quote, so every
                    // copied column keeps that quote's value.
                    SQL.Add("insert into XLXSBJD ");
                    SQL.Add("       ( ");
                    SQL.Add("           XLXSBJD_BJDID,XLXSBJD_CLHQJGBID,");
                    SQL.Add("           XLXSBJD_BJFLID,XLXSBJD_KHID,XLXSBJD_XSQYID,");
                    SQL.Add("           XLXSBJD_SYDWID,XLXSBJD_XSJLMC,XLXSBJD_TXY,XLXSBJD_XSBMID, ");
                    SQL.Add("           XLXSBJD_KH,XLXSBJD_KHLXR,XLXSBJD_LXDH,XLXSBJD_CZ,XLXSBJD_PJLX,XLXSBJD_JZBJHS,");
                    SQL.Add("           XLXSBJD_XMMC,XLXSBJD_XXDZ,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_ZJE,XLXSBJD_ZZL,");
                    SQL.Add("           XLXSBJD_LRL,XLXSBJD_FKQXNR,XLXSBJD_YSJDID,XLXSBJD_GYSID,XLXSBJD_YSFY,");
                    SQL.Add("           XLXSBJD_TJ,XLXSBJD_LJ,XLXSBJD_CZJSXY,XLXSBJD_KHDH,XLXSBJD_XZQHID,XLXSBJD_XMID,");
                    SQL.Add("           XLXSBJD_SQR,XLXSBJD_SQRGH,XLXSBJD_SQRID,XLXSBJD_SQRQ,");
                    SQL.Add("           XLXSBJD_BJRQ, XLXSBJD_JGBID,XLXSBJD_ZT,XLXSBJD_YBJDIDS, ");
                    SQL.Add("           XLXSBJD_WHRID,XLXSBJD_WHR,XLXSBJD_WHSJ ");
                    SQL.Add("       ) ");
                    SQL.Add("     select  ");
                    SQL.Add("           :pNewBJDID,XLXSBJD_CLHQJGBID,");
                    SQL.Add("           XLXSBJD_BJFLID,XLXSBJD_KHID,XLXSBJD_XSQYID,");
                    SQL.Add("           XLXSBJD_SYDWID,XLXSBJD_XSJLMC,XLXSBJD_TXY,XLXSBJD_XSBMID, ");
                    SQL.Add("           XLXSBJD_KH,XLXSBJD_KHLXR,XLXSBJD_LXDH,XLXSBJD_CZ,XLXSBJD_PJLX,XLXSBJD_JZBJHS,");
                    SQL.Add("           XLXSBJD_XMMC,XLXSBJD_XXDZ,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_ZJE,XLXSBJD_ZZL,");
                    SQL.Add("           XLXSBJD_LRL,XLXSBJD_FKQXNR,XLXSBJD_YSJDID,XLXSBJD_GYSID,XLXSBJD_YSFY,");
                    SQL.Add("           XLXSBJD_TJ,XLXSBJD_LJ,XLXSBJD_CZJSXY,XLXSBJD_KHDH,XLXSBJD_XZQHID,XLXSBJD_XMID,");
                    SQL.Add("           :XLXSBJD_SQR,:XLXSBJD_SQRGH,:XLXSBJD_SQRID,:XLXSBJD_SQRQ,");
                    SQL.Add("           :XLXSBJD_BJRQ,:XLXSBJD_JGBID,:XLXSBJD_ZT,:XLXSBJD_YBJDIDS, ");
                    SQL.Add("           :XLXSBJD_WHRID,:XLXSBJD_WHR,:XLXSBJD_WHSJ ");
                    SQL.Add("      from XLXSBJD ");
                    SQL.Add("    where 1=1   ");
                    SQL.Add("   and XLXSBJD_BJDID=:pBJDID  ");

                    SQL.ParamByName("pNewBJDID").Value = sNewBJDID;
                    // For a merge with no source id and the list "Q1,Q3", the header is copied
                    // from Q1.
                    SQL.ParamByName("pBJDID").Value = string.IsNullOrEmpty(sBJDID) ? sBJDIDS.Split(',')[0] : sBJDID;

                    // Applicant, work number and person id come from the session user, not from
                    // the source quote.
                    SQL.ParamByName("XLXSBJD_SQR").Value = tSession.UserName;
                    SQL.ParamByName("XLXSBJD_SQRGH").Value = tSession.UserId;
                    SQL.ParamByName("XLXSBJD_SQRID").Value = StaffDirectory.GetRYXXByGH(tSession.UserId).RYID;
                    SQL.ParamByName("XLXSBJD_SQRQ").Value = sSQRDATE;
                    SQL.ParamByName("XLXSBJD_BJRQ").Value = sSQRDATE;
                    SQL.ParamByName("XLXSBJD_JGBID").Value = sJGBID;
                    // ZT marks how the quote was created: H for merge, C for split.
                    if (sAct == "合并")
                        SQL.ParamByName("XLXSBJD_ZT").Value = "H";
                    else if (sAct == "拆分")
                        SQL.ParamByName("XLXSBJD_ZT").Value = "C";
                    // The source quote ids are stored on the new header as the comma list.
                    SQL.ParamByName("XLXSBJD_YBJDIDS").Value = sBJDIDS;
                    SQL.ParamByName("XLXSBJD_WHRID").Value = tSession.UserId;
                    SQL.ParamByName("XLXSBJD_WHR").Value = tSession.UserName;
                    SQL.ParamByName("XLXSBJD_WHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(SQL);
                    #endregion

                    #region ***SQL主表流程插入***
                    // A new workflow instance is started under module 100860008 for the workflow
                    // id found by "XLXSBJ_BJD".
                    TWorkflow KZP = new BraraRia.N_WORKFLOW.TWorkflow(tSession, this.Cache);
                    KZP.Enabled = true;
                    KZP.UMID = 100860008;
                    KZP.WFNewInst(KZP.GetWFID("XLXSBJ_BJD"), tSession.UserId);

                    // The instance's workflow id, state, start action name, awaiter, handler and
                    // instance number are formatted into one UPDATE of the new header and run
                    // through KZP.dbe.
                    string strSQLTmp = "update XLXSBJD set XLXSBJD_WFID='{0}', XLXSBJD_WPID='{1}', XLXSBJD_ACTNAME = '{2}', XLXSBJD_WFAWAITER='{3}', XLXSBJD_WFHANDLER='{4}', XLXSBJD_WFINST={5} where XLXSBJD_BJDID='{6}' ";
                    KZP.dbe.ExecSQL(string.Format(strSQLTmp, KZP.WFID, KZP.WPID, KZP.GetWFActionName(TWFAction.Start), KZP.Awaiter, KZP.Handler, KZP.WFInst, sNewBJDID));
                    #endregion

                    double dFJS = 0;
                    double[] fileIDs = GetFileIDArray(sBJDIDS, out dFJS);
                    // Attachments are copied only when the source quotes have at least one file
                    // between them.
                    if (dFJS != 0)
                    {
                        double dNewFjs = 0;
                        double dDocGrpID = CopyAttach(fileIDs, out dNewFjs);
                        UpdateDocOfBJD(dberp, SQL, sNewBJDID, dNewFjs, dDocGrpID);
                    }

                    #region "报价小数位数"

                    // Same decimal rule as iXSWS: empty BJU002 gives 5, and the result is clamped
                    // to 0 to 8.
                    tmpXSWS = string.IsNullOrEmpty(GetOption(100860000, "BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption(100860000, "BJU002"));
                    if (tmpXSWS < 0)
                    {
                        tmpXSWS = 0;
                    }
                    else if (tmpXSWS > 8)
                    {
                        tmpXSWS = 8;
                    }

                    #endregion

                    #region ***SQL明细表插入***
                    string sXH = "";
                    string sXSSX = "";
                    string sXLXHID = "";
                    string sXLGGID = "";
                    string sXLBZID = "";
                    string sDYDJID = "";
                    string sJLDW = "";
                    string fBJSL = "";
                    double fBJJE = 0;
                    double dJGBBJJ = 0;
                    double dJGBJJ = 0;
                    double dCLCB = 0;
                    double dBJDHQCLCB = 0;

                    // BJU003 (length unit) and BJU018 (whether 0 prices are hidden on the price
                    // table) are passed to the pricing helpers.
                    string sBJU003 = GetOption(100860000, "BJU003");//长度单位   
                    string sBJU018 = GetOption(100860000, "BJU018");//价格表显示价格0不显示 

                    string sCPBJ = "";
                    string sBZ = "";

                    // Reads the source lines with their factor values. row_number renumbers them
                    // in the order quote id, display order, line number.
                    SQL.Clear();
                    SQL.Add("select ");
                    SQL.Add("  :pNewBJDID, ");
                    SQL.Add("   row_number()over(order by XLXSBJDMX_BJDID,XLXSBJDMX_XSSX,XLXSBJDMX_XH) as XH, ");
                    SQL.Add("   row_number()over(order by XLXSBJDMX_BJDID,XLXSBJDMX_XSSX,XLXSBJDMX_XH) as XSSX, ");
                    SQL.Add("           XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,");
                    SQL.Add("           XLXSBJDMX_XLYSID,XLXSBJDMX_CPMLMC,XLXSBJDMX_BJCP,");
                    SQL.Add("           XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,");
                    SQL.Add("           XLXSBJDMX_JGBBJ,XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,");
                    SQL.Add("           XLXSBJDMX_CPBJ,XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE,XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,");
                    SQL.Add("           XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,");
                    SQL.Add("           XLXSBJDMX_BJCPSD,XLXSBJDMX_BJSDBZ,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,");
                    SQL.Add("           XLXSBJDMX_BJDID,XLXSBJDMX_XH, ");
                    SQL.Add("           XLXSBJDMX_WGCPBZ, ");
                    SQL.Add("           XLXSBJDMX_BZ,XLXSBJDMX_WHRID,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ, ");
                    SQL.Add("    XLXSBJDYZZ0_YZZ01, XLXSBJDYZZ0_YZZ02, XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04, XLXSBJDYZZ0_YZZ05,  ");
                    SQL.Add("    XLXSBJDYZZ0_YZZ06, XLXSBJDYZZ0_YZZ07, XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09, XLXSBJDYZZ0_YZZ10,");
                    SQL.Add("    XLXSBJDYZZ0_YZZ11, XLXSBJDYZZ0_YZZ12, XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14, XLXSBJDYZZ0_YZZ15,  ");
                    SQL.Add("    XLXSBJDYZZ0_YZZ16, XLXSBJDYZZ0_YZZ17, XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19, XLXSBJDYZZ0_YZZ20,XLXSBJDMX_ZDXJBJDID,XLXSBJDMX_ZDXJBJDXH  ");
                    SQL.Add("      from XLXSBJDMX ");
                    SQL.Add("     left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH");
                    SQL.Add("    where 1=1   ");
                    SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_BJDID", sBJDIDS));
                    // Split adds the checked line numbers; merge leaves this out and copies every
                    // line.
                    if (!sYBJMXDHS.Trim().Equals(""))
                        SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sYBJMXDHS));
                    SQL.Add("  order by XLXSBJDMX_BJDID,XLXSBJDMX_XSSX,XLXSBJDMX_XH ");

                    SQL.ParamByName("pNewBJDID").Value = sNewBJDID;
                    DataSet dsBJDMX = dberp.OpenDataSet(SQL);
                    // One new line per source row, each inserted separately inside the
                    // transaction.
                    for (int i = 0; i < dsBJDMX.Tables[0].Rows.Count; i++)
                    {
                        SQL.Clear();


                        sXH = dsBJDMX.Tables[0].Rows[i]["XH"].ToString().Trim();
                        sXSSX = dsBJDMX.Tables[0].Rows[i]["XSSX"].ToString().Trim();
                        sXLXHID = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim();
                        sXLGGID = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim();
                        sXLBZID = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_XLBZID"].ToString().Trim();
                        // A blank voltage is replaced by a single space, the form the material
                        // list join also uses.
                        sDYDJID = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim().Equals("") ? " " : dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim();
                        sJLDW = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim();
                        sCPBJ = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_BJCP"].ToString().Trim();
                        fBJSL = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim();
                        sBZ = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_BZ"].ToString().Trim();
                        // The price values are reset for each line before the pricing call fills
                        // them.
                        fBJJE = 0;
                        dJGBBJJ = 0;
                        dJGBJJ = 0;
                        dCLCB = 0;
                        dBJDHQCLCB = 0;

                        #region ***更新报价单明细***

                        // Most pricing inputs come from page parameters passed by the quote that
                        // opened this page, plus the new price table and today's date.
                        Dictionary<string, string> dicParam = new Dictionary<string, string>();

                        dicParam.Clear();
                        dicParam.Add("sXH", sXH);
                        dicParam.Add("fBJSL", fBJSL);
                        dicParam.Add("sJLDW", sJLDW);
                        dicParam.Add("iXSWS", tmpXSWS.ToString().Trim());
                        dicParam.Add("sXSQYID", this.sXSQYID);//销售区域
                        dicParam.Add("sBJFLID", this.sBJFLID);
                        dicParam.Add("sJGBID", sJGBID);
                        dicParam.Add("sBJDHQLY", PageParam.GetRTrimString("BJDHQLY"));
                        dicParam.Add("sBJRQ", sSQRDATE);
                        dicParam.Add("sJGBIDS", PageParam.GetRTrimString("JGBIDS"));
                        dicParam.Add("fJZBJHS", PageParam.GetRTrimString("HSBZ"));
                        dicParam.Add("sLJJCLLX", PageParam.GetRTrimString("LJJCLLX"));
                        dicParam.Add("sJCLLX", PageParam.GetRTrimString("JCLLX"));
                        dicParam.Add("sBJLY", PageParam.GetRTrimString("BJLY"));
                        dicParam.Add("sJSBLFS", PageParam.GetRTrimString("JSBLFS"));
                        dicParam.Add("sTZCLHQ", PageParam.GetRTrimString("NeedUpdBJDHQCLCB"));
                        dicParam.Add("sJGCIDS", PageParam.GetRTrimString("JGCIDS"));
                        dicParam.Add("sJGBTJYS", PageParam.GetRTrimString("JGBTJYS"));
                        dicParam.Add("sTBJCLID", PageParam.GetRTrimString("TBJCLID"));
                        dicParam.Add("sLBJCLID", PageParam.GetRTrimString("LBJCLID"));
                        dicParam.Add("sTJ", PageParam.GetRTrimString("TJ"));
                        dicParam.Add("sLJ", PageParam.GetRTrimString("LJ"));

                        dicParam.Add("sBJU003", sBJU003); //长度单位
                        dicParam.Add("sBJU018", sBJU018); //价格表显示价格0不显示  

                        string strSQTmp01 = "N";//报价单行情料价是否有变化
                        string strSQTmp02 = "N";//价格是否发生变化

                        Dictionary<string, double> dicJJYZTemp = new Dictionary<string, double>();

                        // UpdateBjdDetailCosts fills by ref the list price, base price,
                        // price-table material cost, quote market material cost and amount, the
                        // direct factor values and two change flags. The values inserted below
                        // come from these results, not from the source line.
                        XLBJDUtils.UpdateBjdDetailCosts(dberp, SQL, sBJDID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, dicParam, ref dJGBBJJ, ref dJGBJJ, ref dCLCB, ref dBJDHQCLCB, ref fBJJE, ref dicJJYZTemp, ref strSQTmp01, ref strSQTmp02);

                        #region ***保存从专区获取的报价要素调价值列***
                        //报价要素保存
                        if (dicJJYZTemp.Count > 0)
                        {
                            // A direct-factor row is written only when the helper returned values.
                            // Keys JZ01 to JZ10 are read by indexer, so a missing key throws
                            // KeyNotFoundException and the catch rolls everything back.
                            SQL.Clear();
                            SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID,XLXSBJDJJYZ_XH,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,");
                            SQL.Add("                        XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10)");
                            SQL.Add(" values(:pBJDID,:pBJDXH,:pYZZ01,:pYZZ02,:pYZZ03,:pYZZ04,:pYZZ05,:pYZZ06,:pYZZ07,:pYZZ08,:pYZZ09,:pYZZ10)");
                            SQL.ParamByName("pBJDID").Value = sNewBJDID;
                            SQL.ParamByName("pBJDXH").Value = sXH;
                            SQL.ParamByName("pYZZ01").Value = dicJJYZTemp["JZ01"];
                            SQL.ParamByName("pYZZ02").Value = dicJJYZTemp["JZ02"];
                            SQL.ParamByName("pYZZ03").Value = dicJJYZTemp["JZ03"];
                            SQL.ParamByName("pYZZ04").Value = dicJJYZTemp["JZ04"];
                            SQL.ParamByName("pYZZ05").Value = dicJJYZTemp["JZ05"];
                            SQL.ParamByName("pYZZ06").Value = dicJJYZTemp["JZ06"];
                            SQL.ParamByName("pYZZ07").Value = dicJJYZTemp["JZ07"];
                            SQL.ParamByName("pYZZ08").Value = dicJJYZTemp["JZ08"];
                            SQL.ParamByName("pYZZ09").Value = dicJJYZTemp["JZ09"];
                            SQL.ParamByName("pYZZ10").Value = dicJJYZTemp["JZ10"];
                            dberp.ExecSQL(SQL);
                        }

                        #endregion

                        // Inserts the new line under the new quote number and line number.
                        SQL.Clear();
                        SQL.Add(" insert into XLXSBJDMX( ");
                        SQL.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, ");
                        SQL.Add("    XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP, XLXSBJDMX_CPMLMC, ");
                        SQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID,  ");
                        SQL.Add("    XLXSBJDMX_JGBBJ,XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLZL, ");
                        SQL.Add("    XLXSBJDMX_BJSDBZ,XLXSBJDMX_CPBJ, ");
                        SQL.Add("    XLXSBJDMX_WGCPBZ,XLXSBJDMX_JGFBZ, ");
                        SQL.Add("    XLXSBJDMX_BZ, XLXSBJDMX_DZSC, XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ,XLXSBJDMX_ZDXJBJDID,XLXSBJDMX_ZDXJBJDXH )");
                        SQL.Add(" values(");
                        SQL.Add("    :pNewBJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID, ");
                        SQL.Add("    :XLXSBJDMX_XLBZID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP, :XLXSBJDMX_CPMLMC, ");
                        SQL.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL,:XLXSBJDMX_XDXLXHID,:XLXSBJDMX_XDXLBZID, ");
                        SQL.Add("    :XLXSBJDMX_JGBBJ, :XLXSBJDMX_JGBJJ, :XLXSBJDMX_CLCB, :XLXSBJDMX_BJDHQCLCB, :XLXSBJDMX_CLZL, ");
                        SQL.Add("    :XLXSBJDMX_BJSDBZ,:XLXSBJDMX_CPBJ, ");
                        SQL.Add("    :XLXSBJDMX_WGCPBZ,:XLXSBJDMX_JGFBZ, ");
                        SQL.Add("    :XLXSBJDMX_BZ, :XLXSBJDMX_DZSC, :XLXSBJDMX_WHRID, :XLXSBJDMX_WHR, :XLXSBJDMX_WHSJ,:XLXSBJDMX_ZDXJBJDID,:XLXSBJDMX_ZDXJBJDXH )");

                        SQL.ParamByName("pNewBJDID").Value = sNewBJDID;
                        SQL.ParamByName("XLXSBJDMX_XH").Value = sXH;
                        SQL.ParamByName("XLXSBJDMX_XSSX").Value = sXSSX;
                        SQL.ParamByName("XLXSBJDMX_XLXHID").Value = sXLXHID;
                        // The XD model and standard columns get the same values as the model and
                        // standard.
                        SQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = sXLXHID;
                        SQL.ParamByName("XLXSBJDMX_XLGGID").Value = sXLGGID;
                        SQL.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZID;
                        SQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = sXLBZID;
                        SQL.ParamByName("XLXSBJDMX_DYDJID").Value = sDYDJID;
                        // The color is set from the default color for the model and spec, not
                        // copied from the source line.
                        SQL.ParamByName("XLXSBJDMX_XLYSID").Value = XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID);
                        SQL.ParamByName("XLXSBJDMX_BJCP").Value = sCPBJ;
                        SQL.ParamByName("XLXSBJDMX_CPMLMC").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_CPMLMC"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                        SQL.ParamByName("XLXSBJDMX_BJSL").Value = fBJSL;
                        SQL.ParamByName("XLXSBJDMX_JGBBJ").Value = dJGBBJJ;
                        SQL.ParamByName("XLXSBJDMX_JGBJJ").Value = dJGBJJ;
                        SQL.ParamByName("XLXSBJDMX_CLCB").Value = dCLCB;
                        SQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = dBJDHQCLCB;
                        SQL.ParamByName("XLXSBJDMX_CLZL").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_CLZL"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDMX_BZ").Value = sBZ;
                        // The price lock flag is always 'Y' on copied lines, while the product
                        // price value itself is copied from the source.
                        SQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "Y";
                        SQL.ParamByName("XLXSBJDMX_CPBJ").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_CPBJ"].ToString().Trim();
                        // The two change flags from the pricing call are stored in WGCPBZ and
                        // JGFBZ.
                        SQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = strSQTmp01;//原XLXSBJDMX_CLCB 参数
                        SQL.ParamByName("XLXSBJDMX_JGFBZ").Value = strSQTmp02;//原XLXSBJDMX_CLCB 参数
                        // DZSC is 'Y' when XLBJDUtils.IsAutoDiscounted returns true for the line's
                        // standard, otherwise 'N'.
                        if (XLBJDUtils.IsAutoDiscounted(sXLBZID))
                        {
                            SQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                        }
                        // Maintainer fields and the floor-price source references are copied from
                        // the source line.
                        SQL.ParamByName("XLXSBJDMX_WHR").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_WHR"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDMX_WHRID").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_WHRID"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDMX_WHSJ").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_WHSJ"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDMX_ZDXJBJDID").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_ZDXJBJDID"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDMX_ZDXJBJDXH").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDMX_ZDXJBJDXH"].ToString().Trim();
                        dberp.ExecSQL(SQL);

                        #endregion

                        #region ***保存报价单明细价格要素***
                        // The twenty factor values are copied as read, keyed by the new line
                        // number.
                        SQL.Clear();
                        SQL.Add(" insert into XLXSBJDYZZ0 ");
                        SQL.Add(" (");
                        SQL.Add("    XLXSBJDYZZ0_BJDID, XLXSBJDYZZ0_XH, ");
                        SQL.Add("    XLXSBJDYZZ0_YZZ01, XLXSBJDYZZ0_YZZ02, XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04, XLXSBJDYZZ0_YZZ05,  ");
                        SQL.Add("    XLXSBJDYZZ0_YZZ06, XLXSBJDYZZ0_YZZ07, XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09, XLXSBJDYZZ0_YZZ10,  ");
                        SQL.Add("    XLXSBJDYZZ0_YZZ11, XLXSBJDYZZ0_YZZ12, XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14, XLXSBJDYZZ0_YZZ15,  ");
                        SQL.Add("    XLXSBJDYZZ0_YZZ16, XLXSBJDYZZ0_YZZ17, XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19, XLXSBJDYZZ0_YZZ20  ");
                        SQL.Add(" )");
                        SQL.Add(" values ");
                        SQL.Add(" (");
                        SQL.Add("    :pNewBJDID, :XLXSBJDYZZ0_XH, ");
                        SQL.Add("    :XLXSBJDYZZ0_YZZ01, :XLXSBJDYZZ0_YZZ02, :XLXSBJDYZZ0_YZZ03,:XLXSBJDYZZ0_YZZ04, :XLXSBJDYZZ0_YZZ05,  ");
                        SQL.Add("    :XLXSBJDYZZ0_YZZ06, :XLXSBJDYZZ0_YZZ07, :XLXSBJDYZZ0_YZZ08,:XLXSBJDYZZ0_YZZ09, :XLXSBJDYZZ0_YZZ10,  ");
                        SQL.Add("    :XLXSBJDYZZ0_YZZ11, :XLXSBJDYZZ0_YZZ12, :XLXSBJDYZZ0_YZZ13,:XLXSBJDYZZ0_YZZ14, :XLXSBJDYZZ0_YZZ15,  ");
                        SQL.Add("    :XLXSBJDYZZ0_YZZ16, :XLXSBJDYZZ0_YZZ17, :XLXSBJDYZZ0_YZZ18,:XLXSBJDYZZ0_YZZ19, :XLXSBJDYZZ0_YZZ20  ");
                        SQL.Add(" )");

                        SQL.ParamByName("pNewBJDID").Value = sNewBJDID;
                        SQL.ParamByName("XLXSBJDYZZ0_XH").Value = dsBJDMX.Tables[0].Rows[i]["XH"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ01").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ01"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ02").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ02"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ03").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ03"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ04").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ04"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ05").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ05"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ06").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ06"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ07").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ07"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ08").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ08"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ09").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ09"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ10").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ10"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ11").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ11"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ12").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ12"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ13").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ13"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ14").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ14"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ15").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ15"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ16").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ16"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ17").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ17"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ18").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ18"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ19").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ19"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDYZZ0_YZZ20").Value = dsBJDMX.Tables[0].Rows[i]["XLXSBJDYZZ0_YZZ20"].ToString().Trim();
                        dberp.ExecSQL(SQL);

                        #endregion
                    }
                    #endregion

                    //临时调价材料插入，更新材料成本
                    XLBJDInfo.InsertCLQDorJGBMX(sNewBJDID, sJGBID, PageParam.GetRTrimString("JGCIDS"), tSession);
                    // After all lines exist, the material list or price table rows and the
                    // material costs with direct factors are inserted for the new quote. HSBZ "Y"
                    // is passed as true.
                    XLBJDInfo.InsertCLCBandJJYZ(TControlState.None, sNewBJDID, sJGBID, tSession.UserId, tSession.UserName, sBJU003, PageParam.GetRTrimString("HSBZ").Equals("Y"));

                    #region ***更新序列操作***
                    // Recalculation runs in a fixed order: XD standards, line prices, floor price
                    // formula, settlement formula, quantity factors, then the header totals. Each
                    // step reads the values the step before it wrote.
                    string sBJDMX_XH = string.Empty;
                    XLBJDUtils.UpdateXDXLBZID(dberp, SQL, sNewBJDID, "", 0, ref sBJDMX_XH);
                    XLBJDUtils.UpdateBJDMX(dberp, SQL, this.sBJFLID, sNewBJDID, tmpXSWS, PageParam.GetRTrimString("JCLLX"), PageParam.GetRTrimString("LJJCLLX"), PageParam.GetRTrimString("CPBJMRXSWS"), "", 0);
                    XLBJDUtils.UpdateZDXJGS(sNewBJDID, this.sBJFLID, GetOption(100860000, "BJU002"), "", 0);//更新最低限价公式
                    XLBJDUtils.UpdateJSJGS(sNewBJDID, this.sBJFLID, GetOption(100860000, "BJU002"), "", 0);

                    XLBJDCalcUtils.Check_UpdBJSLYZZ(dberp, SQL, sNewBJDID, this.sBJFLID, GetOption(100860000, "BJU002"), sBJU003);//显示报价数量要素

                    XLBJDUtils.UpdateXLXSBJD(dberp, SQL, sNewBJDID, PageParam.GetRTrimString("JCLLX"), PageParam.GetRTrimString("LJJCLLX"), PageParam.GetRTrimString("ZDXJJCLLX"), PageParam.GetRTrimString("JYF"), PageParam.GetRTrimString("YSJDID"), PageParam.GetRTrimString("GYSID"), PageParam.GetRTrimString("YFWLID"), PageParam.GetRTrimString("BJHYF"));
                    #endregion

                    // Commit happens before the dialog opens, so the editor loads a saved quote.
                    dberp.CommitTrans();
                    #region "取流程参数 更新对话框链路"
                    // The workflow id and instance are read from KZP after commit and passed to
                    // the editor.
                    string sWFID = KZP.WFID;
                    string sWFINST = KZP.WFInst.ToString().Trim();

                    #endregion

                    #region "调用报价单录入界面程序"
                    // Opens XLBJDInfo.aspx under module 100860000 in edit mode for the new quote.
                    TPageParams tPp = new TPageParams();
                    tPp.UrlPath = "XLBJDInfo.aspx";
                    tPp.AddString("XLXSBJD_BJDID", sNewBJDID);
                    tPp.AddString("WFID", sWFID);
                    tPp.AddString("WFINST", sWFINST);
                    tPp.CallAction = TPageCallAction.Edit;
                    this.OpenModuleDialog(100860000, tPp);
                    #endregion
                }
                catch (Exception exp)
                {
                    // Any failure, including the thrown texts for a missing quote number or price
                    // table, rolls back and shows the full exception text with its stack trace.
                    dberp.RollbackTrans();
                    base.ShowMessage(exp.ToString().Trim());
                }
            }
        }
        #endregion

        /// <summary>
        /// Each AddColumn overload registers a column twice: as a BoundField for display and as a
        /// gtGridView_Column describing its edit type and number format.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType TEditType, bool bVisible)
        {
            //添加 GridView 列
            BoundField bfTmp = new BoundField();
            bfTmp.DataField = sDataField;
            bfTmp.HeaderText = HeadText;
            bfTmp.ItemStyle.Width = Unit.Pixel(Width);
            bfTmp.HeaderStyle.Width = Unit.Pixel(Width);
            bfTmp.Visible = bVisible;

            // BoundFields are appended, so Columns follows the order of the AddColumn calls.
            this.grdContentGrid.Columns.Add(bfTmp);

            //添加 gtgridview 列
            gtGridView_Column gvcTmp = new gtGridView_Column();
            gvcTmp.DataField = sDataField;
            gvcTmp.EditType = TEditType;
            // Extra column descriptions are inserted at index 0, so ColumnsEx ends up in the
            // reverse order of Columns.
            this.grdContentGrid.ColumnsEx.Insert(0, gvcTmp);
        }

        /// <summary>
        /// Plain text column with hints enabled.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, bool bVisible)
        {
            //添加 GridView 列
            BoundField bfTmp = new BoundField();
            bfTmp.DataField = sDataField;
            bfTmp.HeaderText = HeadText;
            bfTmp.ItemStyle.Width = Unit.Pixel(Width);
            bfTmp.HeaderStyle.Width = Unit.Pixel(Width);
            bfTmp.Visible = bVisible;

            this.grdContentGrid.Columns.Add(bfTmp);

            //添加 gtgridview 列
            gtGridView_Column gvcTmp = new gtGridView_Column();
            gvcTmp.DataField = sDataField;
            gvcTmp.EditType = TEditType.Text;
            gvcTmp.ShowHint = true;

            this.grdContentGrid.ColumnsEx.Insert(0, gvcTmp);
        }

        /// <summary>
        /// Right-aligned numeric column with set decimals and an explicit ShowZero flag.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width, bool bVisible, bool bShowZero)
        {
            //添加 GridView 列
            BoundField bfTmp = new BoundField();
            bfTmp.DataField = sDataField;
            bfTmp.HeaderText = HeadText;
            bfTmp.ItemStyle.Width = Unit.Pixel(Width);
            bfTmp.HeaderStyle.Width = Unit.Pixel(Width);
            bfTmp.Visible = bVisible;

            bfTmp.ItemStyle.HorizontalAlign = HorizontalAlign.Right;

            this.grdContentGrid.Columns.Add(bfTmp);

            //添加 gtgridview 列
            gtGridView_Column gvcTmp = new gtGridView_Column();
            gvcTmp.DataField = sDataField;
            gvcTmp.EditType = TEditType.Number;
            gvcTmp.ShowHint = true;
            gvcTmp.NumberDecimalPlace = NumberDecimalPlace;
            gvcTmp.ShowZero = bShowZero;

            this.grdContentGrid.ColumnsEx.Insert(0, gvcTmp);
        }

        /// <summary>
        /// Right-aligned numeric column with set decimals; ShowZero keeps the column's own default.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width, bool bVisible)
        {
            //添加 GridView 列
            BoundField bfTmp = new BoundField();
            bfTmp.DataField = sDataField;
            bfTmp.HeaderText = HeadText;
            bfTmp.ItemStyle.Width = Unit.Pixel(Width);
            bfTmp.HeaderStyle.Width = Unit.Pixel(Width);
            bfTmp.Visible = bVisible;

            bfTmp.ItemStyle.HorizontalAlign = HorizontalAlign.Right;

            this.grdContentGrid.Columns.Add(bfTmp);

            //添加 gtgridview 列
            gtGridView_Column gvcTmp = new gtGridView_Column();
            gvcTmp.DataField = sDataField;
            gvcTmp.EditType = TEditType.Number;
            gvcTmp.ShowHint = true;
            gvcTmp.NumberDecimalPlace = NumberDecimalPlace;

            this.grdContentGrid.ColumnsEx.Insert(0, gvcTmp);
        }

        /// <summary>
        /// Numeric column with the quantity flag set, used for the quote quantity.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, bool NumberIsQuantity, int NumberDecimalPlace, int Width, bool bVisible)
        {
            //添加 GridView 列
            BoundField bfTmp = new BoundField();
            bfTmp.DataField = sDataField;
            bfTmp.HeaderText = HeadText;
            bfTmp.ItemStyle.Width = Unit.Pixel(Width);
            bfTmp.HeaderStyle.Width = Unit.Pixel(Width);
            bfTmp.Visible = bVisible;

            bfTmp.ItemStyle.HorizontalAlign = HorizontalAlign.Right;

            this.grdContentGrid.Columns.Add(bfTmp);

            //添加 gtgridview 列
            gtGridView_Column gvcTmp = new gtGridView_Column();
            gvcTmp.DataField = sDataField;
            gvcTmp.EditType = TEditType.Number;
            gvcTmp.ShowHint = true;
            gvcTmp.NumberIsQuantity = NumberIsQuantity;
            gvcTmp.NumberDecimalPlace = NumberDecimalPlace;

            this.grdContentGrid.ColumnsEx.Insert(0, gvcTmp);
        }

        /// <summary>
        /// Date or date-time column whose width follows the kind: 125 px for DateTime and 72 px
        /// otherwise.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TDateTimeEditKinds DateTimeKind, bool bVisible)
        {
            //添加 GridView 列
            BoundField bfTmp = new BoundField();
            bfTmp.DataField = sDataField;
            bfTmp.HeaderText = HeadText;
            bfTmp.Visible = bVisible;
            bfTmp.ItemStyle.Width = Unit.Pixel(DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            bfTmp.HeaderStyle.Width = Unit.Pixel(DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            this.grdContentGrid.Columns.Add(bfTmp);

            gtGridView_Column gvcTmp = new gtGridView_Column();
            gvcTmp.DataField = sDataField;
            // The edit type is always DateTime; DateTimeEditKins chooses between date and
            // date-time editing.
            gvcTmp.EditType = TEditType.DateTime;
            gvcTmp.DateTimeEditKins = DateTimeKind;

            this.grdContentGrid.ColumnsEx.Insert(0, gvcTmp);
        }
    }
}
