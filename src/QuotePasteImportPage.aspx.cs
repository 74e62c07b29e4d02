/*
 * Imports rows pasted into a grid as new detail lines of a cable sales quote, then fills in
 * standard and voltage values that were left blank. On every load the page publishes the grid's
 * header text and column count through txtTitle and txtCols. These depend on the same
 * optional-column flags that btnQD_Click reads to find each cell, so the two must stay in step. On
 * submit, the JSON posted in txttabledata becomes a DataTable, and each kept row is normalized and
 * inserted into XLXSBJDMX inside one database transaction. Helper routines and PPBZDY then adjust
 * only rows numbered from the first new XH upward. Any exception inside that transaction undoes
 * the whole import and shows its message; success closes the dialog.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MODEL.Page;
    using BraraRia.N_PUBLIC;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class QuotePasteImportPage : BraraRia.N_MODEL.Page.SingleCardBase
    {
        /// <summary>
        /// Entity instance handed to the base page as CurEntity in Page_Load; this page reads and
        /// writes no member of it.
        /// </summary>
        private BraraRia.CableSalesQuote.QuoteContentEntity entity = new BraraRia.CableSalesQuote.QuoteContentEntity();
        protected Table ItemTable;
        protected gtToolButton SubmitButton;
        protected gtToolButton CancelButton;
        /// <summary>
        /// Receives the grid content as a JSON array, which ConvertJsonToDataTable expects to start
        /// with a header element.
        /// </summary>
        protected HiddenField txttabledata;
        /// <summary>
        /// txtCols carries the number of header entries and txtTitle the comma-separated header
        /// text, both filled in Page_Load on every request.
        /// </summary>
        protected HiddenField txtCols;
        protected HiddenField txtTitle;
        protected HtmlTable myTable;

        /// <summary>
        /// Hides Page.Master with a typed view so the toolbar flags below can be set; the explicit
        /// cast throws InvalidCastException if the page runs under a master of another type.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
        /// <summary>
        /// There is no IsPostBack check, so this runs before btnQD_Click on every postback and
        /// rebuilds the header from the current PageParam flags each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // 设置基本属性
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = this.Master;
            CurEntity = entity;

            // 设置母板页面属性
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;

            this.Server.ScriptTimeout = 3600; //导入耗时较长，超时时间设置一小时
            //绘制客户报价单列
            string gYON_YXJG = PageParam.GetRTrimString("XSYXJ");//允许维护意向价
            // Only the exact value "Y" turns on an optional column; any other value, including an
            // empty one, leaves it out.
            string gYON_YZ = PageParam.GetRTrimString("XSYZ");//允许维护印字
            string gYON_YSCP = PageParam.GetRTrimString("XSYSCP");//允许维护原始产品
            string gYON_FBH = PageParam.GetRTrimString("XSBH");//允许维护包号
            string gYON_CPBJXJ = PageParam.GetRTrimString("XSCPBJXJ");//允许维护产品报价限价和报价金额限价

            // Each header entry is appended with a trailing comma, so txtTitle always ends in a
            // comma, and gcolxh counts the entries. Ten entries are fixed and up to six are
            // optional, so gcolxh ranges from 10 to 16. For example, with only XSYZ set to "Y" the
            // count is 11.
            int gcolxh = 0;
            string ghtml = "";

            ghtml += "序号,";
            gcolxh++;
            ghtml += "型号,";
            gcolxh++;
            ghtml += "规格,";
            gcolxh++;
            ghtml += "标准,";
            gcolxh++;
            ghtml += "电压等级,";
            gcolxh++;
            ghtml += "计量单位,";
            gcolxh++;
            ghtml += "报价数量,";
            gcolxh++;
            ghtml += "报价,";
            gcolxh++;

            // The optional entries are inserted at fixed places: two before the two fixed entries
            // that follow, the rest after them. btnQD_Click assigns its column indexes in exactly
            // this order, so reordering one side without the other shifts every later cell.
            if (gYON_YXJG == "Y")
            {
                ghtml += "意向价,";
                gcolxh++;
            }

            if (gYON_YZ == "Y")
            {
                ghtml += "印字,";
                gcolxh++;
            }

            ghtml += "备注,";
            gcolxh++;

            ghtml += "报价产品,";
            gcolxh++;

            if (gYON_YSCP == "Y")
            {
                ghtml += "原始产品,";
                gcolxh++;
            }
            if (gYON_FBH == "Y")
            {
                ghtml += "包号,";
                gcolxh++;
            }
            if (gYON_CPBJXJ == "Y")
            {
                ghtml += "产品报价限价,";
                gcolxh++;
                ghtml += "报价金额限价,";
                gcolxh++;
            }

            // Written every time, so a postback always carries the column layout that matches the
            // flags btnQD_Click reads again.
            this.txtCols.Value = gcolxh.ToString();
            this.txtTitle.Value = ghtml;

            InitPage();
        }

        /// <summary>
        /// Runs the whole import. Parse the posted grid, find the last non-blank row, and load the
        /// standard lookup. Reserve the next XH and XSSX numbers, then insert each row inside a
        /// transaction. Finally call the post-insert helpers on the same connection before
        /// committing.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // The converter drops the first JSON element and the first property of every element,
            // so column 0 of dt is the header entry that follows the sequence column, and fixed
            // columns 0 to 6 line up with the fields read below.
            DataTable dt = ConvertJsonToDataTable(txttabledata.Value);
            string BJDID = PageParam.GetRTrimString("BJDID");
            string BJFLID = PageParam.GetRTrimString("BJFLID");
            string JGBID = PageParam.GetRTrimString("JGBID");
            string BJU003 = PageParam.GetRTrimString("BJU003");
            string sDefaultXLBZID = PageParam.GetRTrimString("sDefaultXLBZID");
            // Only "A" and "B" change the spec text below; any other value leaves the
            // multiplication signs as typed.
            string gNumberStyle = PageParam.GetRTrimString("XLJGU007");//规格乘号风格 A:× B:*

            string gYON_YXJG = PageParam.GetRTrimString("XSYXJ");//允许维护意向价
            string gYON_YZ = PageParam.GetRTrimString("XSYZ");//允许维护印字
            string gYON_YSCP = PageParam.GetRTrimString("XSYSCP");//允许维护原始产品
            string gYON_FBH = PageParam.GetRTrimString("XSBH");//允许维护包号
            string gYON_CPBJXJ = PageParam.GetRTrimString("XSCPBJXJ");//允许维护产品报价限价和报价金额限价
            string sBJDZQ = PageParam.GetRTrimString("BJU002");//报价有效期
            string g_BJU018 = PageParam.GetRTrimString("BJU018");//报价增加选项
            string XLBJU018 = PageParam.GetRTrimString("BJU038");//销售报价单特性表报价增加选项
            string g_txtMRBZID = PageParam.GetRTrimString("txtMRBZID");//品牌报价独有 通信报价单主表的批量报价的默认标准
            // An empty quote id becomes a single space before it is used in the lookups, the
            // insert parameter and every later helper call.
            if (BJDID.Equals(""))
            {
                BJDID = " ";
            }
            // Fixed data columns occupy indexes 0 to 6, and each enabled optional column takes the
            // next index by pre-increment; a disabled one stays -1. For example, with only XSYXJ
            // set to "Y": colXDYXJ = 7, colWLXH = 8, colWLGG = 9, and the rest stay -1, matching
            // the ten data columns left after the sequence column is dropped.
            int imaxcol = 6;
            int colXDYXJ = -1, colXDYZ = -1, colWLXH = -1, colWLGG = -1, colXDDYDJ = -1, colFBH = -1;//意向价，印字，备注，报价产品，原始产品，包号
            int colBJCPBJXJ = -1, colCPBJJEXJ = -1;//报价产品报价限价,金额限价
            if (gYON_YXJG == "Y") colXDYXJ = ++imaxcol;
            if (gYON_YZ == "Y") colXDYZ = ++imaxcol;

            colWLXH = ++imaxcol;
            colWLGG = ++imaxcol;
            if (gYON_YSCP == "Y") colXDDYDJ = ++imaxcol;
            if (gYON_FBH == "Y") colFBH = ++imaxcol;
            if (gYON_CPBJXJ == "Y")
            {
                colBJCPBJXJ = ++imaxcol;
                colCPBJJEXJ = ++imaxcol;
            }

            // The inner loop stops at the first non-blank cell of a row, but the outer loop keeps
            // going, so iRowCount ends as one past the last row with any content. Rows 0, 1 and 3
            // filled with rows 2 and 4 blank gives 4: trailing blanks are cut, while the inner
            // blank row 2 is still visited and skipped later.
            int iRowCount = 0;
            for (int ii = 0; ii < dt.Rows.Count; ii++)
            {
                for (int jj = 0; jj < dt.Columns.Count; jj++)
                {
                    if (!dt.Rows[ii][jj].ToString().Trim().Equals(""))
                    {
                        iRowCount = ii + 1;
                        break;
                    }
                }
            }
            if (iRowCount == 0)
            {
                ShowMessage("没有可导入的数据！");
                return;
            }
            // Maps each XLBZ_XLBZID to XLBZ_XLBZLXMC, both trimmed, for XLBJDUtils.GetBZXLZBZID.
            // Dictionary.Add throws ArgumentException if two ids are equal after trimming. This
            // lookup lies before the try block, so a failure here leaves the handler without going
            // through ShowMessage.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet bhds = dberp.OpenDataSet(SQL);
            if (bhds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < bhds.Tables[0].Rows.Count; i++)
                {
                    dic.Add(bhds.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), bhds.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }

            // The value returned by GetMaxXH plus one becomes the first XH given to new rows, and
            // the same is done for XSSX. Single quotes in BJDID are doubled because the id is
            // spliced into the where text as a literal.
            int maxBJDXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + BJDID.Replace("'", "''") + "'");
            maxBJDXH = maxBJDXH + 1;
            int maxXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + BJDID.Replace("'", "''") + "'");
            maxXSSX = maxXSSX + 1;
            // Remembers the first new XH. PPBZDY and CalcBJDMXAfterIns receive this value, while
            // the sync helper and UpdateXDXLBZID receive it minus one.
            int startBJDXH = maxBJDXH;
            string error = "";
            try
            {
                // Everything from here to CommitTrans runs on dberp in one transaction, so an
                // exception in any row or helper discards every row inserted by this click.
                dberp.BeginTrans();//开始事务
                SQL.Clear();
                // The insert text is built once and reused for every row; only parameter values
                // change per iteration. isnull substitutes a single space for a null voltage and 0
                // for null limit values.
                SQL.Add(" insert into XLXSBJDMX( ");
                SQL.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, ");
                SQL.Add("    XLXSBJDMX_XLBZID,XLXSBJDMX_XDXLBZID,XLXSBJDMX_XDXLXHID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                SQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ, XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJSDBZ,XLXSBJDMX_TZQBJJE, XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                SQL.Add("    XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_YXJG,XLXSBJDMX_YZ,XLXSBJDMX_YSCP,XLXSBJDMX_FBH,XLXSBJDMX_CPBJXJ,XLXSBJDMX_BJJEXJ,XLXSBJDMX_BZ, XLXSBJDMX_DZSC,XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ)");
                SQL.Add(" values(");
                SQL.Add("    :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID, ");
                SQL.Add("    :XLXSBJDMX_XLBZID,:XLXSBJDMX_XDXLBZID,:XLXSBJDMX_XDXLXHID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP,:XLXSBJDMX_BJCPSD,:XLXSBJDMX_WGCPBZ, ");
                SQL.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL, :XLXSBJDMX_JGBBJ, :XLXSBJDMX_TZQCPBJ,:XLXSBJDMX_TZCPBJ,:XLXSBJDMX_CPBJ,:XLXSBJDMX_BJSDBZ,:XLXSBJDMX_TZQBJJE, :XLXSBJDMX_BJJE, :XLXSBJDMX_JGBJJ,:XLXSBJDMX_CLCB,:XLXSBJDMX_JGBBJJCL,:XLXSBJDMX_JGBBJJCE,:XLXSBJDMX_CLZL, ");
                SQL.Add("    :XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_CLCBJCL,:XLXSBJDMX_JGBBJLJJCL,:XLXSBJDMX_YXJG,:XLXSBJDMX_YZ,:XLXSBJDMX_YSCP,:XLXSBJDMX_FBH,isnull(:XLXSBJDMX_CPBJXJ,0),isnull(:XLXSBJDMX_BJJEXJ,0),:XLXSBJDMX_BZ, :XLXSBJDMX_DZSC,:XLXSBJDMX_WHRID, :XLXSBJDMX_WHR, :XLXSBJDMX_WHSJ)");

                // Set once before the loop because it is the same for every row and SQL is not
                // cleared until after the loop.
                SQL.ParamByName("XLXSBJDMX_BJDID").Value = BJDID;
                for (int i = 0; i < iRowCount; i++)
                {
                    //封装数据
                    string XLXH = dt.Rows[i][0].ToString().Trim();
                    // Columns 0 to 6 are read without a bounds check, so dt must have at least
                    // seven columns; fewer makes the DataRow indexer throw inside the try, which
                    // rolls back.
                    string XLGG = dt.Rows[i][1].ToString().Trim();
                    string BZ = dt.Rows[i][2].ToString().Trim();
                    string DYDJID = dt.Rows[i][3].ToString().Trim();
                    string DW = dt.Rows[i][4].ToString().Trim();
                    string SL = dt.Rows[i][5].ToString().Trim();
                    string JXS_JG = dt.Rows[i][6].ToString().Trim();
                    // Defaults used when an optional column is disabled or missing from dt: the
                    // value behind XDXJJ becomes 0 after conversion, and the text fields stay
                    // empty.
                    string XDXJJ = "0";
                    string YZ = "";
                    string MXBZ = "";//备注
                    string BJCP = "";//报价产品
                    string YSCP = "";
                    string FBH = "";
                    string CPBJXJ = "";//报价产品报价限价
                    string CPBJJEXJ = "";//报价产品金额限价
                    // Each optional read checks both that the column is enabled (index not -1) and
                    // that the posted table really has that many columns, so a shorter grid keeps
                    // the defaults instead of throwing.
                    if (colXDYXJ >= 0 && colXDYXJ < dt.Columns.Count) XDXJJ = dt.Rows[i][colXDYXJ].ToString().Trim();
                    if (colXDYZ >= 0 && colXDYZ < dt.Columns.Count) YZ = dt.Rows[i][colXDYZ].ToString().Trim();
                    if (colWLXH >= 0 && colWLXH < dt.Columns.Count) MXBZ = dt.Rows[i][colWLXH].ToString().Trim();
                    if (colWLGG >= 0 && colWLGG < dt.Columns.Count) BJCP = dt.Rows[i][colWLGG].ToString().Trim();
                    if (colXDDYDJ >= 0 && colXDDYDJ < dt.Columns.Count) YSCP = dt.Rows[i][colXDDYDJ].ToString().Trim();
                    if (colFBH >= 0 && colFBH < dt.Columns.Count) FBH = dt.Rows[i][colFBH].ToString().Trim();
                    if (colBJCPBJXJ >= 0 && colBJCPBJXJ < dt.Columns.Count) CPBJXJ = dt.Rows[i][colBJCPBJXJ].ToString().Trim();
                    if (colCPBJJEXJ >= 0 && colCPBJJEXJ < dt.Columns.Count) CPBJJEXJ = dt.Rows[i][colCPBJJEXJ].ToString().Trim();
                    // A row with both model and spec blank is skipped before any number is used,
                    // so maxBJDXH and maxXSSX stay contiguous over the inserted rows.
                    if (XLXH.Equals("") && XLGG.Equals("")) continue;//型号和规格单元格都为空 略过 

                    //处理规格乘号风格
                    if (gNumberStyle.Equals("A"))
                    {
                        // The chain maps x to X, then X to *, then * to ×, so every x, X or * ends
                        // as ×: "3x2.5" and "3*2.5" both become "3×2.5".
                        XLGG = XLGG.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                    }
                    else if (gNumberStyle.Equals("B"))
                    {
                        // The same chain ending in × to * leaves every multiplication sign as *:
                        // "3×2.5" and "3X2.5" both become "3*2.5".
                        XLGG = XLGG.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                    }

                    // Derives the standard id from the row's standard text, the default standard
                    // id and the XLBZ lookup built above.
                    string XLBZID = XLBJDUtils.GetBZXLZBZID(BZ, sDefaultXLBZID, dic);
                    // Only uppercase K and lowercase v are touched, so "1Kv" becomes "1kV" while
                    // "1KV" becomes "1kV" and "1kv" becomes "1kV".
                    DYDJID = DYDJID.Replace('K', 'k').Replace('v', 'V');

                    //处理产品前缀
                    string xingBiao = XLXH;
                    // Copies are passed by ref so that XLBJDUtils.ExistCLQD can rewrite all four
                    // values together; they are copied back only when it returns true, so any
                    // change made on a false return is discarded.
                    string xingHao = XLGG;
                    string xLBZID = XLBZID;
                    string dianYa = DYDJID;
                    bool existCHANPQZ = XLBJDUtils.ExistCLQD(ref xingBiao, ref xingHao, ref xLBZID, ref dianYa);
                    if (existCHANPQZ)
                    {
                        XLXH = xingBiao;
                        XLGG = xingHao;
                        XLBZID = xLBZID;
                        DYDJID = dianYa;
                    }

                    // The same model goes into both XLXHID and XDXLXHID, and the same standard
                    // into both XLBZID and XDXLBZID.
                    SQL.ParamByName("XLXSBJDMX_XLXHID").Value = XLXH;
                    SQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = XLXH;
                    SQL.ParamByName("XLXSBJDMX_XLGGID").Value = XLGG;
                    SQL.ParamByName("XLXSBJDMX_XLBZID").Value = XLBZID;
                    SQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = XLBZID;
                    SQL.ParamByName("XLXSBJDMX_DYDJID").Value = DYDJID;

                    // Each inserted row takes the current XH and XSSX; both are incremented only
                    // after a successful ExecSQL.
                    SQL.ParamByName("XLXSBJDMX_XH").Value = maxBJDXH;
                    SQL.ParamByName("XLXSBJDMX_XSSX").Value = maxXSSX;
                    SQL.ParamByName("XLXSBJDMX_XLYSID").Value = XLBJDInfo.GetDefaultYSID(XLXH, XLGG);
                    // A product text typed in the grid is kept and flagged BJCPSD "Y". Otherwise
                    // it is composed and flagged "N": model "AB", voltage "1kV" and spec "3*2.5"
                    // give "AB-1kV 3*2.5", and an empty voltage gives "AB 3*2.5".
                    if (!BJCP.Equals(""))
                    {
                        SQL.ParamByName("XLXSBJDMX_BJCP").Value = BJCP;
                        SQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "Y";
                    }
                    else
                    {
                        //报价产品列生成
                        if (!DYDJID.Equals(""))
                        {
                            SQL.ParamByName("XLXSBJDMX_BJCP").Value = XLXH + "-" + DYDJID + " " + XLGG;
                        }
                        else
                            SQL.ParamByName("XLXSBJDMX_BJCP").Value = XLXH + " " + XLGG;
                        SQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                    }
                    // A blank unit falls back to XLBJDInfo.GetMRJLDWByJBXH for the model, and then
                    // to the BJU003 page parameter if that returns an empty string.
                    if (DW.Trim().Equals(""))//没有设置单位的话使用默认单位
                    {
                        string MRDW = XLBJDInfo.GetMRJLDWByJBXH(XLXH);
                        if (MRDW.Equals("")) SQL.ParamByName("XLXSBJDMX_JLDW").Value = BJU003;
                        else SQL.ParamByName("XLXSBJDMX_JLDW").Value = MRDW;
                    }
                    else
                    {
                        // Four units are matched case-insensitively and stored in one spelling:
                        // "km" becomes "Km", "m" becomes "M", "kg" becomes "Kg", and "t" becomes
                        // "T". Any other unit is stored as typed, trimmed.
                        if (DW.Trim().ToUpper().Equals("KM")) SQL.ParamByName("XLXSBJDMX_JLDW").Value = "Km";
                        else if (DW.Trim().ToUpper().Equals("M")) SQL.ParamByName("XLXSBJDMX_JLDW").Value = "M";
                        else if (DW.Trim().ToUpper().Equals("KG")) SQL.ParamByName("XLXSBJDMX_JLDW").Value = "Kg";
                        else if (DW.Trim().ToUpper().Equals("T")) SQL.ParamByName("XLXSBJDMX_JLDW").Value = "T";
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_JLDW").Value = DW.Trim();
                        }
                    }
                    // Quantity and price texts are converted with CMISproConvert.StrToFloat, using
                    // 0 as the second argument.
                    SQL.ParamByName("XLXSBJDMX_BJSL").Value = CMISproConvert.StrToFloat(SL, 0);
                    SQL.ParamByName("XLXSBJDMX_CPBJ").Value = CMISproConvert.StrToFloat(JXS_JG, 0);
                    SQL.ParamByName("XLXSBJDMX_JGBBJ").Value = 0d;
                    SQL.ParamByName("XLXSBJDMX_TZQCPBJ").Value = 0d;
                    SQL.ParamByName("XLXSBJDMX_TZCPBJ").Value = 0;
                    SQL.ParamByName("XLXSBJDMX_YXJG").Value = CMISproConvert.StrToFloat(XDXJJ, 0);
                    SQL.ParamByName("XLXSBJDMX_YZ").Value = YZ;
                    SQL.ParamByName("XLXSBJDMX_YSCP").Value = YSCP;
                    SQL.ParamByName("XLXSBJDMX_FBH").Value = FBH;
                    SQL.ParamByName("XLXSBJDMX_CPBJXJ").Value = CMISproConvert.StrToFloat(CPBJXJ, 0);
                    SQL.ParamByName("XLXSBJDMX_BJJEXJ").Value = CMISproConvert.StrToFloat(CPBJJEXJ, 0);
                    SQL.ParamByName("XLXSBJDMX_BZ").Value = MXBZ;
                    // The BJSDBZ flag is "Y" exactly when the converted price is non-zero; an
                    // empty or zero price gives "N".
                    if (CMISproConvert.StrToFloat(JXS_JG, 0) != 0) SQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "Y";
                    else SQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "N";

                    //以下无用置空
                    SQL.ParamByName("XLXSBJDMX_JGBJJ").Value = 0d;
                    SQL.ParamByName("XLXSBJDMX_CLCB").Value = 0d;
                    SQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = 0d;
                    SQL.ParamByName("XLXSBJDMX_CLZL").Value = 0d;
                    // The amount is quantity times price, rounded to 2 places by
                    // NumberUtils.RoundX. For example, 2.5 × 4.2 gives 10.5, and the same value is
                    // copied into TZQBJJE on the next line.
                    SQL.ParamByName("XLXSBJDMX_BJJE").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(SL, 0) * CMISproConvert.StrToFloat(JXS_JG, 0), 2);
                    SQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = SQL.ParamByName("XLXSBJDMX_BJJE").Value; //报价金额字段赋值给调整前报价金额
                    SQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = 0;
                    SQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = 0;
                    SQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = 0;
                    SQL.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = 0;
                    SQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";
                    // The DZSC flag follows XLBJDUtils.IsAutoDiscounted for the final standard id,
                    // which may have been changed by ExistCLQD above.
                    if (XLBJDUtils.IsAutoDiscounted(XLBZID))
                    {
                        SQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                    }
                    else
                    {
                        SQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                    }

                    //公共列赋值
                    SQL.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                    SQL.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                    // Maintainer name and id come from tSession, and the time is the server's
                    // current local time passed through CMISproConvert.ConvertTime.
                    SQL.ParamByName("XLXSBJDMX_WHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);

                    dberp.ExecSQL(SQL);
                    maxBJDXH++;
                    maxXSSX++;
                }
                //报价通信缆规格同步
                XLBJDUtils.SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(dberp, tSession, BJDID, "", (startBJDXH - 1));

                //报价清单批量调用
                if (!string.IsNullOrEmpty(XLBJU018) && XLBJU018.Contains(BJFLID))
                {
                    //批量调用
                    PPBZDY(dberp, SQL, BJDID, (startBJDXH), JGBID, g_txtMRBZID);//批量报价
                }
                //整体调用
                XLBJDUtils.UpdateXDXLBZID(dberp, SQL, BJDID, "", (startBJDXH - 1), ref error);
                // Runs once all rows are inserted and before commit. The sync helper runs first,
                // then PPBZDY, which runs only when BJU038 is non-empty and contains BJFLID as a
                // substring; an empty BJFLID also passes, since Contains returns true for an empty
                // string. UpdateXDXLBZID follows, and CalcBJDMXAfterIns runs last. All share dberp
                // and SQL, and PPBZDY clears SQL, so the insert text above is gone after it runs.
                XLBJDCalcUtils.CalcBJDMXAfterIns(dberp, SQL, BJDID, startBJDXH, sBJDZQ, BJU003, g_BJU018, tSession.UserId, tSession.UserName,
                    ref error);
                // Reached only if no step threw; the error strings filled by the helpers are not
                // read here.
                dberp.CommitTrans();//提交事务

                // The dialog closes itself only after the commit, so a failed import leaves it
                // open with the grid content still posted.
                BraraRia.N_MODEL.Page.DialogOperationScript sc = new DialogOperationScript(this);
                sc.CloseSelf();
                sc.Execute();
            }
            catch (Exception exp)
            {
                // Rolls back every row and helper update from this click, then shows the exception
                // text; the return leaves the page open for another try.
                dberp.RollbackTrans();//回滚事务
                //显示错误信息
                this.ShowMessage(exp.Message);
                return;
            }
        }

        /// <summary>
        /// Closes the window without touching the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
        #region 转换json后面转DT及辅助类
        /// <summary>
        /// Turns a JSON array of objects into a table of string columns. Column names come from the
        /// values of the first element, after skipping its first property. Each later element fills
        /// one row, again skipping its first property and placing values by property name. The
        /// property names in data elements must therefore equal the header element's values. For
        /// example, [{"n":"No","m":"m","s":"s"},{"n":"1","m":"A","s":"3*2.5"}] yields columns m and
        /// s and one row with A and 3*2.5.
        /// </summary>
        public DataTable ConvertJsonToDataTable(string jsonData)
        {
            DataTable dt = new DataTable();
            // JArray.Parse throws on malformed JSON or when the text is not an array. This is
            // called at the start of btnQD_Click, outside its try block, so such an error is not
            // reported through ShowMessage.
            var jsonArrays = JArray.Parse(jsonData); // 把json字符串 parse为一个 JArray
            int index = 0;
            //取表头添加到DataTable
            if (jsonArrays.Count > 0)
            {
                // Enumerating a JObject yields its JProperty entries. A property's only child is
                // its value, so the inner loop with break takes that value's text as the column
                // name.
                foreach (JToken jt in jsonArrays[0]) //jsonArray[0]表示 取第一条记录
                {
                    if (index > 0)
                    {
                        foreach (JToken item in jt.Children()) //取第一个表头
                        {
                            // A repeated header value makes Columns.Add throw
                            // DuplicateNameException.
                            dt.Columns.Add(item.ToString(), typeof(string));
                            break;
                        }
                    }
                    index++;
                }
            }
            int pagerow = 0;
            //添加数据
            foreach (JObject jobject in jsonArrays)
            {
                // Element 0 is the header and is skipped here. Each element is cast to JObject by
                // the foreach, so an array holding a non-object element throws
                // InvalidCastException.
                if (pagerow > 0)
                {
                    int col = 0;
                    DataRow dr = dt.NewRow();
                    foreach (JProperty jproperty in jobject.Properties())
                    {
                        if (col > 0)
                        {
                            // A property name with no matching column makes the indexer throw
                            // ArgumentException. A column with no property in this element stays
                            // DBNull, whose ToString is empty, so btnQD_Click treats it as a blank
                            // cell.
                            dr[jproperty.Name] = jproperty.Value.ToString();
                        }
                        col++;
                    }
                    dt.Rows.Add(dr);
                }
                pagerow++;
            }
            return dt;
        }
        #endregion
        //报价清单批量调用
        private void PPBZDY(TDatabase dberp, SqlBuilder SQL, string sBJDID, int startBJDXH, string sJGBID, string sMRBZID)
        {
            // Fills blank standard and voltage values on this import's rows through a series of
            // MERGE statements against the price table XLXSJGBMX, filtered by JGBID, and the
            // XLXSCLQD rows with WPID 'ZZZZ'. Each statement updates only rows whose target field
            // is still a single space, so earlier statements win and later ones only fill what is
            // left. The first four run only with a default standard and restrict the source to it;
            // the last six use any standard.
            if (!string.IsNullOrEmpty(sMRBZID))
            {
                //匹配型号规格及标准及电压等级
                SQL.Clear();
                // First match against the price table, restricted to the default standard: a quote
                // row with both standard and voltage blank takes both values from a price row with
                // the same model and spec.
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
                SQL.Add("           from XLXSJGBMX b ");
                SQL.Add("      where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                SQL.Add("        and XLXSJGBMX_XLBZID=:pXLBZID ");
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
                SQL.Add("        )");
                SQL.Add("       and exists (  ");
                SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
                SQL.Add("                                       (  ");
                SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID ");
                SQL.Add("                                               from XLXSJGBMX");
                SQL.Add("                                           where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                SQL.Add("        and XLXSJGBMX_XLBZID=:pXLBZID ");
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
                SQL.Add("        )");
                SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID   ");
                // Counts of non-null values summing to 2 means exactly one price row has that
                // model and spec under the default standard. For example, two rows for model A
                // spec 3*2.5 with voltages 1kV and 3kV give 4, so that pair is dropped and each
                // target meets at most one source row, as MERGE requires for an update.
                SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID)) = 2  ");
                SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID  ");
                SQL.Add("                   )  ");
                SQL.Add(" ) sor ");
                SQL.Add(" on( ");
                SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
                SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
                // A single space marks an unset value in these conditions, which is why the insert
                // stores a single space for a null voltage. The XH bound limits updates to rows
                // numbered from the first new XH.
                SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
                SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set  ");
                SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID  ");
                SQL.Add(", tar.XLXSBJDMX_DYDJID=sor.DYDJID  ");
                // SQL.Clear was called above, so every parameter is assigned again for this
                // statement.
                SQL.ParamByName("pXLBZID").Value = sMRBZID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pSTARTXH").Value = startBJDXH;
                dberp.ExecSQL(SQL);


                SQL.Clear();
                // Same fill of both standard and voltage, but the source is XLXSCLQD rows with
                // WPID 'ZZZZ' under the default standard that are the only such row for their
                // model and spec. It reaches only rows still blank after the price-table pass.
                SQL.Add(" merge into XLXSBJDMX tag");
                SQL.Add(" using    ");
                SQL.Add(" (   ");
                SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
                SQL.Add("       where XLXSCLQD_WPID = 'ZZZZ'  ");
                SQL.Add("       and  XLXSCLQD_XLBZID = :pXLBZID  ");
                SQL.Add("       and exists (   ");
                SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID FROM XLXSCLQD b ");
                SQL.Add("                   WHERE a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
                SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and b.XLXSCLQD_XLBZID = :pXLBZID  and exists(   ");
                // This existence test looks at any row of the quote, not only the new ones; the XH
                // limit is applied only in the ON clause.
                SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
                SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
                SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("                                   )   ");
                SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID   ");
                SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID)) = 2   ");
                SQL.Add("                   )   ");
                SQL.Add(" ) c   ");
                SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
                SQL.Add(" and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
                SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID )  ");
                SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID ");
                SQL.Add(" , XLXSBJDMX_DYDJID=c.XLXSCLQD_DYDJID ");
                SQL.ParamByName("pXLBZID").Value = sMRBZID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pSTARTXH").Value = startBJDXH;
                dberp.ExecSQL(SQL);


                //匹配型号规格及标准及电压等级
                SQL.Clear();
                // For rows that already have a voltage but no standard, takes the standard from
                // the single default-standard price row matching model, spec and voltage. The
                // voltage itself is left as it is.
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
                SQL.Add("           from XLXSJGBMX b ");
                SQL.Add("      where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                SQL.Add("        and XLXSJGBMX_XLBZID=:pXLBZID ");
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
                SQL.Add("        and XLXSBJDMX_DYDJID=b.XLXSJGBMX_DYDJID");
                SQL.Add("        )");
                SQL.Add("       and exists (  ");
                SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
                SQL.Add("                                       (  ");
                SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_DYDJID as DYDJID ");
                SQL.Add("                                               from XLXSJGBMX");
                SQL.Add("                                           where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                SQL.Add("        and XLXSJGBMX_XLBZID=:pXLBZID ");
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where  XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
                SQL.Add("        and XLXSBJDMX_DYDJID=XLXSJGBMX_DYDJID");
                SQL.Add("        )");
                SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, XLXSJGBMX_DYDJID   ");
                SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID) + count(XLXSJGBMX_DYDJID)) = 3\t   ");
                SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID and a.DYDJID = b.XLXSJGBMX_DYDJID  ");
                SQL.Add("                   )  ");
                SQL.Add(" ) sor ");
                SQL.Add(" on( ");
                SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
                SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
                SQL.Add(" and tar.XLXSBJDMX_DYDJID=sor.DYDJID ");
                SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
                // Requires a non-blank voltage, unlike the earlier passes, so it handles rows
                // whose voltage came from the grid, from ExistCLQD or from the passes above.
                SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' '  and tar.XLXSBJDMX_DYDJID <> ' ' ");
                SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set  ");
                SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pSTARTXH").Value = startBJDXH;
                SQL.ParamByName("pXLBZID").Value = sMRBZID;
                dberp.ExecSQL(SQL);


                SQL.Clear();
                // Same standard-only fill as the previous pass, sourced from XLXSCLQD rows with
                // WPID 'ZZZZ' under the default standard that are unique by model, spec and
                // voltage.
                SQL.Add(" merge into XLXSBJDMX tag ");
                SQL.Add(" using    ");
                SQL.Add(" (   ");
                SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
                SQL.Add("       where 1 = 1 and XLXSCLQD_WPID = 'ZZZZ'   ");
                SQL.Add("       and  XLXSCLQD_XLBZID = :pXLBZID  ");
                SQL.Add("       and exists (   ");
                SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID  FROM XLXSCLQD b ");
                SQL.Add("                   WHERE 1 = 1 and a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
                SQL.Add("                               and a.XLXSCLQD_DYDJID = b.XLXSCLQD_DYDJID ");
                SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ'and b.XLXSCLQD_XLBZID = :pXLBZID  and exists(   ");
                SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSCLQD_DYDJID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID   ");
                SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID");
                SQL.Add("                                       and XLXSBJDMX_DYDJID=XLXSCLQD_DYDJID");
                SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("                                   )   ");
                SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID   ");
                SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID) + count(XLXSCLQD_DYDJID)) = 3   ");
                SQL.Add("                   )   ");
                SQL.Add(" ) c   ");
                SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
                SQL.Add(" and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID <> ' ' ");
                SQL.Add("       and  XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
                SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and c.XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ) ");
                SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pSTARTXH").Value = startBJDXH;
                SQL.ParamByName("pXLBZID").Value = sMRBZID;
                dberp.ExecSQL(SQL);

            }
            // From here on the passes run with or without a default standard, and the sources have
            // no standard filter. This one fills both fields for still-blank rows from a price row
            // that is the only one for its model and spec across all standards.
            SQL.Clear();
            SQL.Add("merge into XLXSBJDMX tar ");
            SQL.Add(" using (  ");
            SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
            SQL.Add("           from XLXSJGBMX b ");
            SQL.Add("      where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
            SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
            SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
            SQL.Add("        )");
            SQL.Add("       and exists (  ");
            SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
            SQL.Add("                                       (  ");
            SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID ");
            SQL.Add("                                               from XLXSJGBMX");
            SQL.Add("                                           where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
            SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
            SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
            SQL.Add("        )");
            SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID   ");
            SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID)) = 2  ");
            SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID  ");
            SQL.Add("                   )  ");
            SQL.Add(" ) sor ");
            SQL.Add(" on( ");
            SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
            SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
            SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
            SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
            SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
            SQL.Add(" ) ");
            SQL.Add(" when matched then update set  ");
            SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID  ");
            SQL.Add(", tar.XLXSBJDMX_DYDJID=sor.DYDJID  ");
            // No pXLBZID is set because this statement and the ones after it do not reference it.
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pSTARTXH").Value = startBJDXH;
            dberp.ExecSQL(SQL);


            SQL.Clear();
            // For rows that have a standard but no voltage, takes the voltage from the single
            // price row matching model, spec and standard.
            SQL.Add("merge into XLXSBJDMX tar ");
            SQL.Add(" using (  ");
            SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
            SQL.Add("           from XLXSJGBMX b ");
            SQL.Add("      where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
            SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where  XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
            SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
            SQL.Add("        and XLXSBJDMX_XLBZID=b.XLXSJGBMX_XLBZID");
            SQL.Add("        )");
            SQL.Add("       and exists (  ");
            SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
            SQL.Add("                                       (  ");
            SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID ");
            SQL.Add("                                               from XLXSJGBMX");
            SQL.Add("                                           where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
            SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
            SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
            SQL.Add("        and XLXSBJDMX_XLBZID=XLXSJGBMX_XLBZID");
            SQL.Add("        )");
            SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, XLXSJGBMX_XLBZID   ");
            SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID) + count(XLXSJGBMX_XLBZID)) = 3\t   ");
            SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID and a.XLBZID = b.XLXSJGBMX_XLBZID  ");
            SQL.Add("                   )  ");
            SQL.Add(" ) sor ");
            SQL.Add(" on( ");
            SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
            SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
            SQL.Add(" and tar.XLXSBJDMX_XLBZID = sor.XLBZID ");
            SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
            // Requires a set standard and a blank voltage, so it completes rows whose standard
            // came from the grid text, ExistCLQD or an earlier pass.
            SQL.Add(" and tar.XLXSBJDMX_XLBZID <> ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
            SQL.Add(" and  tar.XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
            SQL.Add(" ) ");
            SQL.Add(" when matched then update set  ");
            SQL.Add(" tar.XLXSBJDMX_DYDJID=sor.DYDJID  ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pSTARTXH").Value = startBJDXH;
            dberp.ExecSQL(SQL);

            //匹配型号规格及标准及电压等级
            SQL.Clear();
            // Fills a missing standard from the single price row matching model, spec and voltage,
            // for rows that already have a voltage.
            SQL.Add("merge into XLXSBJDMX tar ");
            SQL.Add(" using (  ");
            SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
            SQL.Add("           from XLXSJGBMX b ");
            SQL.Add("      where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
            SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
            SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
            SQL.Add("        and XLXSBJDMX_DYDJID=b.XLXSJGBMX_DYDJID");
            SQL.Add("        )");
            SQL.Add("       and exists (  ");
            SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
            SQL.Add("                                       (  ");
            SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_DYDJID as DYDJID ");
            SQL.Add("                                               from XLXSJGBMX");
            SQL.Add("                                           where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
            SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where  XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
            SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
            SQL.Add("        and XLXSBJDMX_DYDJID=XLXSJGBMX_DYDJID");
            SQL.Add("        )");
            SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, XLXSJGBMX_DYDJID   ");
            SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID) + count(XLXSJGBMX_DYDJID)) = 3\t   ");
            SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID and a.DYDJID = b.XLXSJGBMX_DYDJID  ");
            SQL.Add("                   )  ");
            SQL.Add(" ) sor ");
            SQL.Add(" on( ");
            SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
            SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
            SQL.Add(" and tar.XLXSBJDMX_DYDJID=sor.DYDJID ");
            SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
            SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' '  and tar.XLXSBJDMX_DYDJID <> ' ' ");
            SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
            SQL.Add(" ) ");
            SQL.Add(" when matched then update set  ");
            SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pSTARTXH").Value = startBJDXH;
            dberp.ExecSQL(SQL);


            SQL.Clear();
            // Falls back to XLXSCLQD rows with WPID 'ZZZZ' that are unique by model and spec
            // across all standards, filling both fields on rows that every price-table pass left
            // blank.
            SQL.Add(" merge into XLXSBJDMX tag");
            SQL.Add(" using    ");
            SQL.Add(" (   ");
            SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
            SQL.Add("       where XLXSCLQD_WPID = 'ZZZZ'  ");
            SQL.Add("       and exists (   ");
            SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID FROM XLXSCLQD b ");
            SQL.Add("                   WHERE a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
            SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and exists(   ");
            SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
            SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
            SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("                                   )   ");
            SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID   ");
            SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID)) = 2   ");
            SQL.Add("                   )   ");
            SQL.Add(" ) c   ");
            SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
            SQL.Add(" and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID = ' ' ");
            SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
            SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID )  ");
            SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID ");
            SQL.Add(" , XLXSBJDMX_DYDJID=c.XLXSCLQD_DYDJID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pSTARTXH").Value = startBJDXH;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            // Fills a missing voltage from the XLXSCLQD row with WPID 'ZZZZ' that is unique by
            // model, spec and standard, for rows whose standard is already set.
            SQL.Add(" merge into XLXSBJDMX tag ");
            SQL.Add(" using    ");
            SQL.Add(" (   ");
            SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
            SQL.Add("       where 1 = 1  and XLXSCLQD_WPID = 'ZZZZ'  ");
            SQL.Add("       and exists (   ");
            SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID FROM XLXSCLQD b ");
            SQL.Add("                   WHERE 1 = 1 and a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
            SQL.Add("                               and a.XLXSCLQD_XLBZID = b.XLXSCLQD_XLBZID");
            SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and exists(   ");
            SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
            SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
            SQL.Add("                                       and XLXSBJDMX_XLBZID=XLXSCLQD_XLBZID");
            SQL.Add("                                        and XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("                                   )   ");
            SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID   ");
            SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID) + count(XLXSCLQD_XLBZID)) = 3   ");
            SQL.Add("                   )   ");
            SQL.Add(" ) c   ");
            SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
            SQL.Add("  and XLXSBJDMX_XLBZID <> ' ' and XLXSBJDMX_DYDJID = ' ' ");
            SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
            SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and c.XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID )  ");
            SQL.Add(" when matched then update set XLXSBJDMX_DYDJID =c.XLXSCLQD_DYDJID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pSTARTXH").Value = startBJDXH;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            // Last pass: fills a missing standard from the XLXSCLQD row with WPID 'ZZZZ' that is
            // unique by model, spec and voltage. Rows still blank after it keep a single space in
            // those fields for UpdateXDXLBZID and CalcBJDMXAfterIns.
            SQL.Add(" merge into XLXSBJDMX tag ");
            SQL.Add(" using    ");
            SQL.Add(" (   ");
            SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
            SQL.Add("       where 1 = 1 and XLXSCLQD_WPID = 'ZZZZ'   ");
            SQL.Add("       and exists (   ");
            SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID  FROM XLXSCLQD b ");
            SQL.Add("                   WHERE 1 = 1 and a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
            SQL.Add("                               and a.XLXSCLQD_DYDJID = b.XLXSCLQD_DYDJID ");
            SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and exists(   ");
            SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSCLQD_DYDJID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID   ");
            SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID");
            SQL.Add("                                       and XLXSBJDMX_DYDJID=XLXSCLQD_DYDJID");
            SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("                                   )   ");
            SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID   ");
            SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID) + count(XLXSCLQD_DYDJID)) = 3   ");
            SQL.Add("                   )   ");
            SQL.Add(" ) c   ");
            SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
            SQL.Add("  and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID <> ' '  ");
            SQL.Add("       and  XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
            SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and c.XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ) ");
            SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pSTARTXH").Value = startBJDXH;
            dberp.ExecSQL(SQL);
        }
    }
}
