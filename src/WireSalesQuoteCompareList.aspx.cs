/*
 * Compares one price column between two sets of rows of table XLXSJGBMX: alias B holds the
 * original price table's rows and alias A the compared one's, paired on model, spec, standard,
 * voltage grade and unit. It shows either A/B as a ratio or (B−A)/A as a percentage, in a
 * read-only grid or in an xlsx download. Page_Load seeds the query defaults on the first request,
 * lets the base page initialise, then adds the price and result columns that BDJGLX and BDGS
 * select. The standard query and paging both get their SQL from GetQuerySql, while the export
 * button builds the same statement again with SqlBuilder. GetSQLByGSLX and GetBDJGLXName serve
 * both paths, so a change to the select list or filters must be made in both places to keep grid
 * and file alike.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.MODEL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using System.Collections.Generic;
using System.IO;
using BraraRia.N_MISPRO.MISPROAS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆报价比对
    /// </summary>
    public class WireSalesQuoteCompareList : SingleGridBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton ExportButton;
        /// <summary>
        /// ContentGrid is the grid handed to the base page as ModuleGV, and AddColumn also extends
        /// it at run time.
        /// </summary>
        protected gtGridView ContentGrid;

        /// <summary>
        /// Holds the grid query: GetQuerySql writes the statement into EntityTable.QuerySelSql and
        /// adds each bound value to Param as it appends the matching filter.
        /// </summary>
        private PriceCompareEntity entity = new PriceCompareEntity();
        /// <summary>
        /// Filter and option fields (BDJGLX, BDGS, YSJGB, BDJGB, MXBH, XLXHID, XLGGID, ST, DYDJ,
        /// PXFS and the two exact-match flags) that the column setup and both SQL builders read.
        /// </summary>
        private PriceCompareQuery queryEntity = new PriceCompareQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860091;
            UMName = "线缆销售报价比对";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryEntity;
            sQueryURLTarget = "PriceComparisonQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            // Rows are keyed by the compared row's price table id and sequence, and the select
            // list returns both under these exact names.
            DataKeyNames = new string[] { "XLXSJGBMX_JGBID", "XLXSJGBMX_XH" };
            // The page only views and exports, so the master's new, copy, edit, delete and view
            // buttons are turned off, and grid double-click is cancelled further down.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            // Defaults are seeded only on the first request and before InitPage, so a postback
            // keeps what the user picked on the query page. MXBH and JGBID come from the page
            // parameters when present, and JGBID fills YSJGB, the original price table filter.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("MXBH")))
                    CurQueryEntity.FieldByName("MXBH").Value = PageParam.GetRTrimString("MXBH");
                // First-load defaults: sort by sequence, compare the HSBJ column, and use
                // comparison mode "1", which GetSQLByGSLX treats as a ratio.
                CurQueryEntity.FieldByName("PXFS").Value = "序号";
                CurQueryEntity.FieldByName("BDJGLX").Value = "HSBJ";
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                    CurQueryEntity.FieldByName("YSJGB").Value = PageParam.GetRTrimString("JGBID");
                CurQueryEntity.FieldByName("BDGS").Value = "1";
            }
            base.InitPage();
            // Cancels row double-click on the client, since there is no detail page to open.
            ModuleGV.OnClientDblClick = "return false;";
            // Runs on every request, after InitPage, and reads the query fields to decide which
            // price and result columns the grid gets.
            InitGridView();
            if (!IsPostBack)
            {
                // With IsDefaultExecute set, the first load runs the query at once with a null
                // sender and event args, as if the query button had been pressed.
                if (IsDefaultExecute)
                    Master_OnStandardQuery(null, null);
            }
        }

        /// <summary>
        /// The SQL must be rebuilt and stored before the base query runs, so that the base call and
        /// the bind after it use the current filters, not those of an earlier request.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.moduleGV_RowDataBound(sender, e);
        }


        /// <summary>
        /// Paging re-runs the query, so the SQL is rebuilt from the current filters first. Clearing
        /// SelectedIndex keeps a selection from pointing at a row on another page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Adds two price columns, original and compared, for the column BDJGLX names, plus the
        /// result column. When BDJGLX is empty it adds nothing at all.
        /// </summary>
        private void InitGridView()
        {
            InitEntityByCondition();
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("BDJGLX").Value.ToString().Trim()))
            {
                return;
            }
            // Decimals for price columns come from option BJU002, default 5, clamped to 0..8. For
            // example "12" gives 8, "-3" gives 0, and an empty option gives 5.
            int numberdecimalplace = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            numberdecimalplace = numberdecimalplace<0?0:numberdecimalplace>8?8:numberdecimalplace;
            string sBDJGLX = CurQueryEntity.FieldByName("BDJGLX").Value.ToString().Trim();
            // The original column's data field is the bare code (e.g. "HSBJ") because GetSQLByGSLX
            // aliases B's price under that code. The compared column keeps A's own column name. A
            // code outside these four adds no price columns, but the result column below is still
            // added.
            switch (sBDJGLX)
            {
                case "HSJJ":
                    AddColumn("HSJJ", "含税基价（原始）", numberdecimalplace, 120);
                    AddColumn("XLXSJGBMX_HSJJ", "含税基价（比对）", numberdecimalplace, 120);
                    break;
                case "WSJJ":
                    AddColumn("WSJJ", "无税基价（原始）", numberdecimalplace, 120);
                    AddColumn("XLXSJGBMX_WSJJ", "无税基价（比对）", numberdecimalplace, 120);
                    break;
                case "HSBJ":
                    AddColumn("HSBJ", "含税表价（原始）", numberdecimalplace, 120);
                    AddColumn("XLXSJGBMX_HSBJ", "含税表价（比对）", numberdecimalplace, 120);
                    break;
                case "WSBJ":
                    AddColumn("WSBJ", "无税表价（原始）", numberdecimalplace, 120);
                    AddColumn("XLXSJGBMX_WSBJ", "无税表价（比对）", numberdecimalplace, 120);
                    break;

            }
            // Ratio mode shows 6 decimals, matching ROUND(...,6) in the SQL. Any other mode is
            // labelled as a percentage with 2 decimals, matching ROUND(...,2).
            if (CurQueryEntity.FieldByName("BDGS").Value.Trim() == "1")
                AddColumn("BDJG", "比对结果", 6, 80);
            else AddColumn("BDJG", "比对结果(%)", 2, 80);
        }

        /// <summary>
        /// Builds the grid's select statement as text and registers each filter value in
        /// entity.Param under the same name it uses in the text. Filters whose query field is empty
        /// add neither text nor parameter.
        /// </summary>
        private string GetQuerySql()
        {
            string sBDJGLX = CurQueryEntity.FieldByName("BDJGLX").Value.Trim();
            string sBDGS = CurQueryEntity.FieldByName("BDGS").Value.Trim();
            // B supplies the original price table's id and sequence (JGBID, JGBXH) and A the
            // compared ones. Each table id is right-trimmed and joined to its name with '|',
            // giving values like "id|name".
            string sqlOption = "select  rtrim(B.XLXSJGBMX_JGBID)||'|'|| C.XLXSJGB_JGBMC as JGBID,B.XLXSJGBMX_XH as JGBXH,rtrim(A.XLXSJGBMX_JGBID)||'|'||D.XLXSJGB_JGBMC as XLXSJGBMX_JGBID,A.XLXSJGBMX_XH,";
            sqlOption += " A.XLXSJGBMX_XLXHID, A.XLXSJGBMX_XLGGID,rtrim(A.XLXSJGBMX_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZ,A.XLXSJGBMX_DYDJID,A.XLXSJGBMX_JLDW,";

            // Appends the two price columns and the computed BDJG for the chosen mode and column.
            sqlOption += GetSQLByGSLX(sBDGS, sBDJGLX);
            sqlOption += " from XLXSJGBMX A";
            // A row of A pairs with every B row that has the same model, spec, standard, voltage
            // grade and unit. Because the filters below test B's and C's columns, A rows without a
            // partner in the chosen original table yield nulls there and drop out.
            sqlOption += " left join XLXSJGBMX B ";//线缆规格序号名称，序列对比时用勾选项名称，结果用编码+名称
            sqlOption += "           on A.XLXSJGBMX_XLXHID=B.XLXSJGBMX_XLXHID and A.XLXSJGBMX_XLGGID=B.XLXSJGBMX_XLGGID and A.XLXSJGBMX_XLBZID=B.XLXSJGBMX_XLBZID ";
            sqlOption += "               and A.XLXSJGBMX_DYDJID=B.XLXSJGBMX_DYDJID and A.XLXSJGBMX_JLDW=B.XLXSJGBMX_JLDW ";
            sqlOption += " left join XLXSJGB C on C.XLXSJGB_JGBID = B.XLXSJGBMX_JGBID";
            sqlOption += " left join XLXSJGB D on D.XLXSJGB_JGBID = A.XLXSJGBMX_JGBID";
            sqlOption += " left join XLBZ on XLBZ_XLBZID=A.XLXSJGBMX_XLBZID";
            // For each spec id, takes its smallest sequence from XLGGB as minXH. A's spec has '*'
            // replaced by '×' before the join, so both spellings find the same entry. minXH is
            // used only by one sort order.
            sqlOption += " left join (select XLGGB_XLGGID as XLGGID,MIN(XLGGB_XH) as minXH from XLGGB GROUP BY XLGGB_XLGGID ) tmpXLGGB on XLGGID = REPLACE(A.XLXSJGBMX_XLGGID,'*','×')";
            // The always-true condition lets every optional filter below begin with " and",
            // whether or not any filter came before it.
            sqlOption += " where 1=1 ";

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("YSJGB").Value.Trim()))
            {
                // The original table filter tests B and the compared table filter below tests A.
                // This is what makes B.{0} the "original" price and A.{0} the "compared" one in
                // GetSQLByGSLX.
                sqlOption += " and B.XLXSJGBMX_JGBID=:pYSJGB";
                entity.Param.Add("pYSJGB", CurQueryEntity.FieldByName("YSJGB").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BDJGB").Value.Trim()))
            {
                sqlOption += " and A.XLXSJGBMX_JGBID =:pBDJGB";
                entity.Param.Add("pBDJGB", CurQueryEntity.FieldByName("BDJGB").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("MXBH").Value.Trim()))
            {
                // Both price tables must carry the same MXBH. The one parameter pMXBH is written
                // twice in the text and bound once.
                sqlOption += "  and C.XLXSJGB_MXBH=:pMXBH";
                sqlOption += "  and D.XLXSJGB_MXBH=:pMXBH";
                entity.Param.Add("pMXBH", CurQueryEntity.FieldByName("MXBH").Value.Trim());
            }
            string sValue;
            string[] strArrayTemp;
            // Exact match is on only when the flag's trimmed text equals "TRUE" in any case, e.g.
            // "true" or "True". Any other value, including empty, gives a contains match.
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sqlOption += "  \r\n and A.XLXSJGBMX_XLXHID like :pXLXHID  ";
                    // Wraps the value in '%' on both sides, so "YJ" finds "YJV" and "NH-YJV".
                    entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                sValue = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(sValue))
                {
                    // Empty pieces are dropped. "YJV,VV" yields two entries and goes to
                    // GetWhereEqual with the whole string, while "YJV" yields one and is bound as
                    // a plain equality parameter.
                    strArrayTemp = sValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (strArrayTemp.Length >= 2)
                        sqlOption += " \r\n  and " + CMISproDataBase.GetWhereEqual("A.XLXSJGBMX_XLXHID", sValue);/////////////序号匹配
                    else
                    {
                        sqlOption += "  \r\n and A.XLXSJGBMX_XLXHID = :pXLXHID ";
                        entity.Param.Add("pXLXHID", sValue);
                    }

                }
            }
            //////规格模糊查询
            if (!CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    // Both the column and the typed value have '*' replaced by '×', so a spec
                    // typed as "3*4" matches stored "3×4" and "3*4" alike.
                    sqlOption += "  and replace(A.XLXSJGBMX_XLGGID,'*','×') like :pXLGGID ";
                    entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%");
                }
            }
            else
            {
                sValue = CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                if (!string.IsNullOrEmpty(sValue))
                {
                    strArrayTemp = sValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (strArrayTemp.Length >= 2)
                        sqlOption += "  and " + CMISproDataBase.GetWhereEqual(" replace(A.XLXSJGBMX_XLGGID,'*','×')", sValue.Replace('*', '×'));
                    else
                    {
                        sqlOption += "  and replace(A.XLXSJGBMX_XLGGID,'*','×') = :pXLGGID ";
                        entity.Param.Add("pXLGGID", CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×"));
                    }

                }
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ST").Value.Trim()))
            {
                // Standard and voltage grade are always exact matches on A's columns.
                sqlOption += " and A.XLXSJGBMX_XLBZID = :pST ";
                entity.Param.Add("pST", CurQueryEntity.FieldByName("ST").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
            {
                sqlOption += " and A.XLXSJGBMX_DYDJID = :pDYDJ ";
                entity.Param.Add("pDYDJ", CurQueryEntity.FieldByName("DYDJ").Value.Trim());
            }
            // Only this exact PXFS text sorts by model, standard, spec sequence (minXH) and
            // voltage grade. Every other value, including the default "序号", sorts by the original
            // table and its row sequence.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("型号+标准+规格序号+电压等级"))
            {
                sqlOption += " order by B.XLXSJGBMX_JGBID,A.XLXSJGBMX_XLXHID,A.XLXSJGBMX_XLBZID,minXH,A.XLXSJGBMX_DYDJID ";
            }
            else sqlOption += " order by B.XLXSJGBMX_JGBID,b.XLXSJGBMX_XH";
            return sqlOption;
        }

        /// <summary>
        /// Returns the select-list tail for mode sBDGS. B's price is aliased as the code itself
        /// (e.g. HSBJ), A's keeps its column name, and BDJG is computed from them. For example,
        /// with A=105 and B=100, mode "1" gives ROUND(105/100,6)=1.05, and mode "2" with B=100 and
        /// A=80 gives ROUND((100−80)/80*100,2)=25.
        /// </summary>
        private string GetSQLByGSLX(string sBDGS, string sBDJGLX)
        {
            string Option = "";
            string BDJG = GetBDJGLXName(sBDJGLX);
            // The ratio divides by B and the difference divides by A. Each guards its own divisor
            // and returns 0 instead of dividing by zero.
            if (sBDGS == "1")//比价系数
                Option += string.Format("   B.{0} as {1},A.{0} ," +///比价字段
                        "case when B.{0} <> 0 then ROUND(A.{0}/B.{0},6) else 0 end as BDJG", BDJG, sBDJGLX); //比较结果
            else if (sBDGS == "2")//比价差额
                Option += string.Format("   B.{0} as {1},A.{0} ," +
               "case when A.{0} <> 0 then ROUND((B.{0}-A.{0})/A.{0}*100,2) else 0 end as BDJG", BDJG, sBDJGLX);
            return Option;
        }

        /// <summary>
        /// Maps the four price codes to their XLXSJGBMX column names and returns an empty string
        /// for any other code.
        /// </summary>
        private string GetBDJGLXName(string sBDJGLX)
        {
            switch (sBDJGLX)
            {
                case "HSJJ":
                    return "XLXSJGBMX_HSJJ";
                case "WSJJ":
                    return "XLXSJGBMX_WSJJ";
                case "HSBJ":
                    return "XLXSJGBMX_HSBJ";
                case "WSBJ":
                    return "XLXSJGBMX_WSBJ";
            }
            return "";
        }

        /// <summary>
        /// Builds the same comparison as GetQuerySql with SqlBuilder, keeps only the columns named
        /// in dicHeadLine, captions them with the grid's header texts, writes an xlsx temp file and
        /// starts a download in the browser.
        /// </summary>
        protected void btnSJDC_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            int iBJCLPriceDecimal = XLBJDUtils.BJCLPriceDecimal;
            // With no compared price table there is nothing to export, and the user is told to
            // query first.
            if (CurQueryEntity.FieldByName("BDJGB").Value.Trim().Equals(""))
            {
                ShowMessage("请先查询数据！");
            }
            else
            {
                string sExportFileName = "";
                sExportFileName = CurQueryEntity.FieldByName("BDJGB").Value.Trim() + "价格表比对明细";
                // Characters that are invalid in file names are replaced by '_'. For example,
                // "A/B价格表比对明细.xlsx" becomes "A_B价格表比对明细.xlsx" before it is placed in the temp
                // path.
                string sFileName = FileService.CombineTempPath(string.Join("_", (sExportFileName + ".xlsx").Split(Path.GetInvalidFileNameChars())));
                TDatabase database = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(database);
                // Maps result column names to sheet captions and doubles as the list of columns to
                // keep. Its price and result entries follow the same BDJGLX and BDGS choices as
                // InitGridView.
                Dictionary<string, string> dicHeadLine = new Dictionary<string, string>();
                dicHeadLine.Clear();
                dicHeadLine.Add("JGBID", "价格表（原始）");
                dicHeadLine.Add("JGBXH", "序号（原始）");
                dicHeadLine.Add("XLXSJGBMX_JGBID", "价格表（比对）");
                dicHeadLine.Add("XLXSJGBMX_XH", "序号（比对）");
                dicHeadLine.Add("XLXSJGBMX_XLXHID", "型号");
                dicHeadLine.Add("XLXSJGBMX_XLGGID", "规格");
                dicHeadLine.Add("XLBZ", "标准");
                dicHeadLine.Add("XLXSJGBMX_DYDJID", "电压等级");
                dicHeadLine.Add("XLXSJGBMX_JLDW", "计量单位");
                string sBDJGLX = CurQueryEntity.FieldByName("BDJGLX").Value.Trim();
                switch (sBDJGLX)
                {
                    case "HSJJ":
                        dicHeadLine.Add("HSJJ", "含税基价（原始）");
                        dicHeadLine.Add("XLXSJGBMX_HSJJ", "含税基价（比对）");
                        break;
                    case "WSJJ":
                        dicHeadLine.Add("WSJJ", "无税基价（原始）");
                        dicHeadLine.Add("XLXSJGBMX_WSJJ", "无税基价（比对）");
                        break;
                    case "HSBJ":
                        dicHeadLine.Add("HSBJ", "含税表价（原始）");
                        dicHeadLine.Add("XLXSJGBMX_HSBJ", "含税表价（比对）");
                        break;
                    case "WSBJ":
                        dicHeadLine.Add("WSBJ", "无税表价（原始）");
                        dicHeadLine.Add("XLXSJGBMX_WSBJ", "无税表价（比对）");
                        break;

                }
                if (CurQueryEntity.FieldByName("BDGS").Value.Trim() == "1")
                    dicHeadLine.Add("BDJG", "比对结果");
                else dicHeadLine.Add("BDJG", "比对结果(%)");

                string sBDGS = CurQueryEntity.FieldByName("BDGS").Value.Trim();

                sql.Clear();
                // Same select list, joins, filters and sort as GetQuerySql, but values are set
                // through ParamByName on the builder instead of entity.Param.
                sql.Add("select  rtrim(B.XLXSJGBMX_JGBID)||'|'|| C.XLXSJGB_JGBMC as JGBID,B.XLXSJGBMX_XH as JGBXH,rtrim(A.XLXSJGBMX_JGBID)||'|'||D.XLXSJGB_JGBMC as XLXSJGBMX_JGBID,A.XLXSJGBMX_XH,");
                sql.Add(" A.XLXSJGBMX_XLXHID, A.XLXSJGBMX_XLGGID,rtrim(A.XLXSJGBMX_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZ,A.XLXSJGBMX_DYDJID,A.XLXSJGBMX_JLDW,");
                sql.Add(GetSQLByGSLX(sBDGS, sBDJGLX));
                sql.Add(" from XLXSJGBMX A ");
                sql.Add(" left join XLXSJGBMX B ");//线缆规格序号名称，序列对比时用勾选项名称，结果用编码+名称
                sql.Add("           on A.XLXSJGBMX_XLXHID=B.XLXSJGBMX_XLXHID and A.XLXSJGBMX_XLGGID=B.XLXSJGBMX_XLGGID and A.XLXSJGBMX_XLBZID=B.XLXSJGBMX_XLBZID ");
                sql.Add("               and A.XLXSJGBMX_DYDJID=B.XLXSJGBMX_DYDJID and A.XLXSJGBMX_JLDW=B.XLXSJGBMX_JLDW ");
                sql.Add(" left join XLXSJGB C on C.XLXSJGB_JGBID = B.XLXSJGBMX_JGBID");
                sql.Add(" left join XLXSJGB D on D.XLXSJGB_JGBID = A.XLXSJGBMX_JGBID");
                sql.Add(" left join XLBZ on XLBZ_XLBZID=A.XLXSJGBMX_XLBZID");
                sql.Add(" left join (select XLGGB_XLGGID as XLGGID,MIN(XLGGB_XH) as minXH from XLGGB GROUP BY XLGGB_XLGGID ) tmpXLGGB on XLGGID = REPLACE(A.XLXSJGBMX_XLGGID,'*','×')");
                sql.Add(" where 1=1 ");

                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("YSJGB").Value.Trim()))
                {
                    sql.Add(" and B.XLXSJGBMX_JGBID=:pYSJGB");
                    sql.ParamByName("pYSJGB").Value = CurQueryEntity.FieldByName("YSJGB").Value.Trim();
                }
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BDJGB").Value.Trim()))
                {
                    sql.Add(" and A.XLXSJGBMX_JGBID =:pBDJGB");
                    sql.ParamByName("pBDJGB").Value = CurQueryEntity.FieldByName("BDJGB").Value.Trim();
                }
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("MXBH").Value.Trim()))
                {
                    sql.Add("  and C.XLXSJGB_MXBH=:pMXBH");
                    sql.Add("  and D.XLXSJGB_MXBH=:pMXBH");
                    sql.ParamByName("pMXBH").Value = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                }
                string sValue;
                string[] strArrayTemp;
                if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                {
                    if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                    {
                        sql.Add("  \r\n and A.XLXSJGBMX_XLXHID like :pXLXHID  ");
                        sql.ParamByName("pXLXHID").Value = "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%";
                    }
                }
                else
                {
                    sValue = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                    if (!string.IsNullOrEmpty(sValue))
                    {
                        strArrayTemp = sValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (strArrayTemp.Length >= 2)
                            sql.Add(" \r\n  and " + CMISproDataBase.GetWhereEqual("A.XLXSJGBMX_XLXHID", sValue));/////////////序号匹配
                        else
                        {
                            sql.Add("  \r\n and A.XLXSJGBMX_XLXHID = :pXLXHID ");
                            sql.ParamByName("pXLXHID").Value = sValue;
                        }

                    }
                }
                //////规格模糊查询
                if (!CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                {
                    if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                    {
                        sql.Add("  and replace(A.XLXSJGBMX_XLGGID,'*','×') like :pXLGGID ");
                        sql.ParamByName("pXLGGID").Value = "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%";
                    }
                }
                else
                {
                    sValue = CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                    if (!string.IsNullOrEmpty(sValue))
                    {
                        strArrayTemp = sValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (strArrayTemp.Length >= 2)
                            sql.Add("  and " + CMISproDataBase.GetWhereEqual(" replace(A.XLXSJGBMX_XLGGID,'*','×')", sValue.Replace('*', '×')));
                        else
                        {
                            sql.Add("  and replace(A.XLXSJGBMX_XLGGID,'*','×') = :pXLGGID ");
                            sql.ParamByName("pXLGGID").Value = CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×");
                        }

                    }
                }
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ST").Value.Trim()))
                {
                    sql.Add(" and A.XLXSJGBMX_XLBZID = :pST ");
                    sql.ParamByName("pST").Value = CurQueryEntity.FieldByName("ST").Value.Trim();
                }
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
                {
                    sql.Add(" and A.XLXSJGBMX_DYDJID = :pDYDJ ");
                    sql.ParamByName("pDYDJ").Value = CurQueryEntity.FieldByName("DYDJ").Value.Trim();
                }
                if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("型号+标准+规格序号+电压等级"))
                {
                    sql.Add(" order by B.XLXSJGBMX_JGBID,A.XLXSJGBMX_XLXHID,A.XLXSJGBMX_XLBZID,minXH,A.XLXSJGBMX_DYDJID ");
                }
                else sql.Add(" order by B.XLXSJGBMX_JGBID,b.XLXSJGBMX_XH");
                // The whole result is loaded at once. Paging does not apply to the export.
                DataSet DS = database.OpenDataSet(sql);
                string sName = "";
                int iIndex = 0;
                // First pass: each column found in dicHeadLine gets its caption prefixed with a
                // marker, so the second pass can tell kept columns from others whatever their
                // caption was before.
                for (iIndex = 0; iIndex < DS.Tables[0].Columns.Count; iIndex++)
                {
                    if (dicHeadLine.ContainsKey(DS.Tables[0].Columns[iIndex].ColumnName))
                    {
                        sName =DS.Tables[0].Columns[iIndex].ColumnName;
                        DS.Tables[0].Columns[iIndex].Caption = "待处理列&_"+dicHeadLine[sName];
                    }
                }
                // Second pass runs from the last column down, so RemoveAt never shifts a column
                // that has not been visited yet. Marked columns lose the marker and keep the
                // dictionary caption, and all others are dropped.
                iIndex = DS.Tables[0].Columns.Count - 1;
                while (iIndex >= 0)
                {
                    if (DS.Tables[0].Columns[iIndex].Caption.StartsWith("待处理列&_"))
                    {
                        DS.Tables[0].Columns[iIndex].Caption = DS.Tables[0].Columns[iIndex].Caption.Replace("待处理列&_", "");
                    }
                    else
                    {
                        DS.Tables[0].Columns.RemoveAt(iIndex);
                    }
                    iIndex--;
                }
                // An empty result gives a message instead of an empty file.
                if (DS.Tables[0].Rows.Count > 0)
                {
                    string sErrMessage = "";
                    string sExcelColIndex = "";

                    NpoiSheetData sheetData = new NpoiSheetData();
                    sheetData.ColumnStyle = new Dictionary<string, NpoiColumnStyle>();

                    NpoiColumnStyle colStyle = new NpoiColumnStyle();
                    // "@" is the Excel text format, applied here to sheet column B.
                    colStyle.DataFormat = "@";
                    sheetData.ColumnStyle.Add("B", colStyle);
                    sheetData.ColumnType = new Dictionary<string, NpoiColumnType>();

                    // Sequence, price and result columns are written as string cells. The original
                    // codes (e.g. "HSJJ") and the A columns (e.g. "XLXSJGBMX_HSJJ") begin
                    // differently, so each StartsWith test matches only one of them.
                    for (int i = 0; i < dicHeadLine.Count; i++)
                    {
                        if (DS.Tables[0].Columns[i].ColumnName.StartsWith("JGBXH"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_XH"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("WSJJ"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("HSJJ"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("WSBJ"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("HSBJ"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_WSJJ"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_HSJJ"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_WSBJ"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_HSBJ"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                        else if (DS.Tables[0].Columns[i].ColumnName.StartsWith("BDJG"))
                        {
                            sExcelColIndex = TExcelData.ColIndexToReference(i);///以便判断excel列号和数据集列的顺序一致
                            sheetData.ColumnType.Add(sExcelColIndex, NpoiColumnType.String);
                        }
                    }
                    // The writer reports failure through sErrMessage, and an empty message is read
                    // as success.
                    TExcelData.CreateExcel_XLSX_NPOI(sFileName, DS, true, (NpoiCellData)null, sheetData, ref sErrMessage);
                    if (sErrMessage.Equals(""))
                    {
                        FileInfo file = new FileInfo(sFileName);
                        // The handler URL carries the temp file's name and, separately, the name
                        // the user will see, both URL-encoded.
                        string url = Page.ResolveClientUrl("~") +
                            "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + HttpUtility.UrlEncode(file.Name) + "&FileName=" +
                            HttpUtility.UrlEncode(sExportFileName + file.Extension);
                        // Adds a zero-size div holding a zero-size iframe whose src is the handler
                        // URL, so the browser starts the download without leaving the page.
                        string script = "var JLDCDiv = document.createElement('div');" +
                        "JLDCDiv.style.width=0;" +
                        "JLDCDiv.style.height=0;" +
                        "JLDCDiv.id = 'DivifrDownLoad'; " +
                        "var ele=document.documentElement||document.body;" +
                        "ele.appendChild(JLDCDiv);" +
                        "var iJLDCfrm = document.createElement('iframe');" +
                        "iJLDCfrm.id = 'iJLDCfrmDownLoad';" +
                        "iJLDCfrm.src = '" + url + "';" +
                        "iJLDCfrm.style.width = 0;" +
                        "iJLDCfrm.style.height = 0;" +
                        " JLDCDiv.appendChild(iJLDCfrm);";
                        AJAXRunScript(this, "OPENJLDC", script);
                    }
                    else
                    {
                        ShowMessage(sErrMessage);
                    }
                }
                else
                {
                    ShowMessage("无记录可以导出！");
                }
            }
        }

        /// <summary>
        /// Adds a right-aligned bound column of the given width, and a matching numeric column
        /// entry that sets the decimals and turns on hints for the same data field.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField Col;
            gtGridView_Column NewColEx;
            Col = new BoundField();
            Col.DataField = sDataField;
            Col.HeaderText = HeadText;
            Col.ItemStyle.Width = Width;
            Col.HeaderStyle.Width = Width;
            Col.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(Col);
            NewColEx = new gtGridView_Column();
            NewColEx.DataField = sDataField;
            NewColEx.EditType = TEditType.Number;
            NewColEx.ShowHint = true;
            NewColEx.NumberDecimalPlace = NumberDecimalPlace; 
            // Inserted at index 0, so the extended column entries run in the reverse order of the
            // AddColumn calls.
            ContentGrid.ColumnsEx.Insert(0, NewColEx);
        }

        /// <summary>
        /// Hides the base Master with a cast to MasterSingleGrid so that its button switches can be
        /// used. The cast throws InvalidCastException if the page runs under any other master type.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)base.Master;
            }
        }
    }
}
