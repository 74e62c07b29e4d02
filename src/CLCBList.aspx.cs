/*
 * Shows and exports per-cable material cost rows from XLXSCLQD, with up to 80 numbered material
 * columns whose names and unit prices come from the structure-weight table chosen in the query. On
 * every request, three header dictionaries keyed by "第nn列" are rebuilt first, by IfExistMC_Get or
 * by the export handler. GetQuerySql then reads them to decide which of the 80 columns get a fixed
 * price, a per-material price or zero, and it sums the priced columns into CLCB. initGrid and
 * SetColumnsVisible use the same dictionaries to label, show and hide grid columns, so the
 * dictionaries must be filled before the SQL is built or the grid is shaped. The export handler
 * runs the same SQL directly, reorders and renames the result columns, and sends an .xlsx file to
 * the browser through a hidden iframe.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_WORKFLOW.WEBERP;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using System.Data.Common;
using BraraRia.N_MISPRO.Utility;
using System.Data.SqlClient;
using BraraRia.N_MISPRO.MISPROAS;

using System.Text;
using Newtonsoft.Json.Linq;
using BraraRia.N_PUBLIC2;
using BraraRia.N_PUBLIC.XMLUtility;
using BraraRia.N_PUBLIC.Helper;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Paging, row binding and the standard query come from SingleGridBase. This class overrides
    /// those hooks so that the dynamic SQL and column layout are rebuilt each time one of them
    /// runs.
    /// </summary>
    public class CLCBList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnSJDC;
        protected gtGridView ContentGrid;

        /// <summary>
        /// Holds the SQL text in EntityTable.QuerySelSql and the named parameters in Param, both
        /// filled through GetQuerySql; GridDataBind runs them against ContentGrid.
        /// </summary>
        CLCB entity = new CLCB();
        WireCostQuery queryentity = new WireCostQuery();

        /// <summary>
        /// Maps a label of the form "第nn列" (two-digit nn, 01 to 80) to the material name used as
        /// the SLnn header; a missing or blank entry hides that column group. Like all page fields
        /// it starts empty on each request, so it must be refilled before use.
        /// </summary>
        Dictionary<string, string> dicHeaderTextCLMC = new Dictionary<string, string>();
        /// <summary>
        /// Same keys; each value is the price text passed through XLBJDUtils.strPadRight with
        /// "元/Kg" appended. GetQuerySql strips the suffix and parses the number back out of this
        /// text.
        /// </summary>
        Dictionary<string, string> dicHeaderTextCLJG = new Dictionary<string, string>();
        /// <summary>
        /// Same keys, but holds only materials whose XLXSBJCL_BJHQ is "2"; for these columns the
        /// price is looked up per material in XLXSWLHQ instead of being taken from
        /// dicHeaderTextCLJG.
        /// </summary>
        Dictionary<string, string> dicHeaderTextCLWL = new Dictionary<string, string>();

        /// <summary>
        /// Replaces the base Master with the page's master cast to MasterSingleGrid; the cast
        /// throws InvalidCastException if the page runs under a different master type.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)this.Page.Master;
            }
        }



        /// <summary>
        /// Sets up the base grid page on every request, then on first load only either runs the
        /// default query or just prepares the column headers. The HSJGBZ and PXFS defaults are
        /// written before InitEntityByCondition, so its adjustments and all later reads see them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860034;
            UMName = "线缆销售报价材料成本";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            PageHeight = 500;
            PageWidth = 700;
            sURLTarget = "CLCBInfo.aspx";
            sQueryURLTarget = "CLCBQuery.aspx";
            // These five fields identify a row; moduleGV_RowDataBound reads each of them by name
            // from DataKeys, so the two lists must stay in step.
            DataKeyNames = new string[5] { "XLXSCLQD_XLXHID", "XLXSCLQD_XLGGID", "XLXSCLQD_XLBZID", "XLXSCLQD_DYDJID", "HSJGBZ" };

            #region 更改材料成本数据库小数位数
            // When option BJU003 resolves to "M", CLCB and CLJG01 to CLJG80 show five decimals
            // instead of the column default.
            if (XLBJDUtils.GetDefaultBJU003(GetOption("BJU003")).Equals("M"))
            {
                ContentGrid.FindColumnExByFieldName("CLCB").NumberDecimalPlace = 5;
                for (int i = 1; i <= 80; i++)
                {
                    ContentGrid.FindColumnExByFieldName("CLJG" + i.ToString().PadLeft(2, '0')).NumberDecimalPlace = 5;
                }
            }
            #endregion

            #region 去掉相应按钮
            // New, copy, view, edit, delete and attachment are all turned off, leaving the page as
            // a query and export view.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableAttachBtn = false;
            #endregion

            #region 设置默认查询条件
            // Defaults apply only on the first GET; on postback the query entity keeps what the
            // user chose.
            if (!IsPostBack)
            {
                CurQueryEntity.FieldByName("HSJGBZ").Value = "True";
                CurQueryEntity.FieldByName("PXFS").Value = "型号+序号";
            }
            #endregion

            // Runs on every request after the defaults, so the XSWLCB check below reads the
            // adjusted query values.
            InitEntityByCondition();

            #region 设置网格列的可视性
            // GetQuerySql fills WLID and WLXX only when XSWLCB is "TRUE", compared
            // case-insensitively; otherwise the SQL returns a blank for both, so the columns are
            // hidden.
            if (CurQueryEntity.FieldByName("XSWLCB").Value.Trim().ToUpper().Equals("TRUE") == false)
            {
                ContentGrid.FindColumnByFieldName("WLID").Visible = false;
                ContentGrid.FindColumnByFieldName("WLXX").Visible = false;
            }
            else
            {
                ContentGrid.FindColumnByFieldName("WLID").Visible = true;
                ContentGrid.FindColumnByFieldName("WLXX").Visible = true;
            }
            #endregion

            InitPage();

            #region 查询数据
            if (!IsPostBack)
            {
                // With IsDefaultExecute the full query runs at once; otherwise only headers and
                // visibility are prepared and the grid stays unbound until the user queries.
                if (IsDefaultExecute)
                    Master_OnStandardQuery(null, null);
                else
                {
                    IfExistMC_Get();
                    initGrid();
                }
            }
            #endregion
        }

        #region 标准事件处理
        /// <summary>
        /// Order matters: the base handler runs first, then the dictionaries are rebuilt and the
        /// headers set, and only then is the SQL generated. GetQuerySql reads dicHeaderTextCLJG and
        /// dicHeaderTextCLWL; with empty dictionaries every CLJGnn is 0 and CLCB reduces to (0).
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();//调整客户传入的参数

            base.Master_OnStandardQuery(sender, e);
            IfExistMC_Get();
            initGrid();

            // The SQL text is regenerated on each query because it depends on the current query
            // fields and dictionaries. GetQuerySql also fills entity.Param, which GridDataBind
            // uses together with the text.
            entity.EntityTable.QuerySelSql = GetQuerySql().ToString();
            entity.GridDataBind(ContentGrid, tSession);
        }

       
        /// <summary>
        /// A new page object serves each request and its fields are not kept, so paging must
        /// rebuild the dictionaries and the SQL before the base handler rebinds the next page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();//调整客户传入的参数
            IfExistMC_Get();
            initGrid();
            entity.EntityTable.QuerySelSql = GetQuerySql().ToString();
            
            // Clears the selection so that a row index from the old page does not carry over to
            // the new one.
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// For each data row, the five trimmed key values are added to LinkPageParam before
        /// base.moduleGV_RowDataBound is called. Header, footer and other row types skip this step.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSCLQD_XLXHID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSCLQD_XLGGID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_XLGGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSCLQD_XLBZID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_XLBZID"].ToString().Trim());
                LinkPageParam.AddString("XLXSCLQD_DYDJID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("HSJGBZ", ContentGrid.DataKeys[e.Row.RowIndex]["HSJGBZ"].ToString().Trim());               
               
            }

            base.moduleGV_RowDataBound(sender, e);
        }
        #endregion

        #region 处理通用性内容
        /// <summary>
        /// Builds the select used by both the grid and the export. It returns the fixed key
        /// columns, optional material info, SL01 to SL80, then four columns for each of the 80
        /// numbered columns: CLJG, XLXSCLWL, XLXSCLWLJG and XLXSCLWLCB. After those come the CLCB
        /// total, the maintenance fields and HSJGBZ. It adds every parameter it uses to
        /// entity.Param, so callers must pass entity.Param along with the text.
        /// </summary>
        private StringBuilder GetQuerySql()
        {
            // isJG picks tax-inclusive prices (HSJG) when HSJGBZ is "TRUE" and tax-exclusive
            // prices (WSJG) otherwise; it also sets the returned HSJGBZ to 'Y' or 'N'.
            bool isJG = CurQueryEntity.FieldByName("HSJGBZ").Value.Trim().ToUpper().Equals("TRUE");

            string priceSetting = "";
            #region 读取结构尺重表材料设置
            // priceSetting is the XLJGCZBML_CZBLX of the chosen table and matters only when
            // sorting by "尺重表内容导入行号"; it stays empty when no JGCZBID is set or no row matches.
            if (CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Equals("") == false)
            {
                TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqlERP = new SqlBuilder(dbERP);
                sqlERP.Clear();
                sqlERP.Add(" SELECT XLJGCZBML_CZBLX from XLJGCZBML ");
                sqlERP.Add(" where XLJGCZBML_JGCZBID=:pJGCZBID ");
                // JGCZBID may carry extra text after a '|'; only the part before the first '|' is
                // used as the id, so "T01|name" is sent as "T01".
                sqlERP.ParamByName("pJGCZBID").Value = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];

                DataSet dsJGCZB = dbERP.OpenDataSet(sqlERP);
                if (dsJGCZB.Tables[0].Rows.Count > 0)
                {
                    priceSetting = dsJGCZB.Tables[0].Rows[0][0].ToString().Trim();
                }
            }
            #endregion
            StringBuilder builder = new StringBuilder();

            #region select查询字段
            builder.AppendLine(" select XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID,RTRIM(XLXSCLQD_XLBZID)||'|'|| XLBZ_XLBZLXMC as XLBZ,XLXSCLQD_DYDJID,");
            if (CurQueryEntity.FieldByName("XSWLCB").Value.Trim().ToUpper().Equals("TRUE"))
                builder.AppendLine("ISNULL(tmpWL.WL_WLID,' ') as WLID, rtrim(ISNULL(tmpWL.WL_MC,' ')) || ' ' || rtrim(ISNULL(tmpWL.WL_GG,' ')) || ' ' || rtrim(ISNULL(tmpWL.WL_TZ,' ')) || ' ' || rtrim(ISNULL(tmpWL.WL_CL,' ')) as WLXX,");
            else
                builder.AppendLine(" ' ' as WLID,' ' as WLXX,");
            // The BJU003 option value is written into the SQL as a literal, which becomes the JLDW
            // unit column.
            builder.AppendLine(" '" + GetOption("BJU003") + "' as JLDW, XLXSCLQD_CLZL,");
            builder.AppendLine("XLXSCLQD_SL01, XLXSCLQD_SL02, XLXSCLQD_SL03, XLXSCLQD_SL04, XLXSCLQD_SL05, XLXSCLQD_SL06, XLXSCLQD_SL07, XLXSCLQD_SL08, XLXSCLQD_SL09, XLXSCLQD_SL10,");
            builder.AppendLine("XLXSCLQD_SL11, XLXSCLQD_SL12, XLXSCLQD_SL13, XLXSCLQD_SL14, XLXSCLQD_SL15, XLXSCLQD_SL16, XLXSCLQD_SL17, XLXSCLQD_SL18, XLXSCLQD_SL19, XLXSCLQD_SL20,");
            builder.AppendLine("XLXSCLQD_SL21, XLXSCLQD_SL22, XLXSCLQD_SL23, XLXSCLQD_SL24, XLXSCLQD_SL25, XLXSCLQD_SL26, XLXSCLQD_SL27, XLXSCLQD_SL28, XLXSCLQD_SL29, XLXSCLQD_SL30,");
            builder.AppendLine("XLXSCLQD_SL31, XLXSCLQD_SL32, XLXSCLQD_SL33, XLXSCLQD_SL34, XLXSCLQD_SL35, XLXSCLQD_SL36, XLXSCLQD_SL37, XLXSCLQD_SL38, XLXSCLQD_SL39, XLXSCLQD_SL40,");
            builder.AppendLine("XLXSCLQD_SL41, XLXSCLQD_SL42, XLXSCLQD_SL43, XLXSCLQD_SL44, XLXSCLQD_SL45, XLXSCLQD_SL46, XLXSCLQD_SL47, XLXSCLQD_SL48, XLXSCLQD_SL49, XLXSCLQD_SL50,");
            builder.AppendLine("XLXSCLQD_SL51, XLXSCLQD_SL52, XLXSCLQD_SL53, XLXSCLQD_SL54, XLXSCLQD_SL55, XLXSCLQD_SL56, XLXSCLQD_SL57, XLXSCLQD_SL58, XLXSCLQD_SL59, XLXSCLQD_SL60,");
            builder.AppendLine("XLXSCLQD_SL61, XLXSCLQD_SL62, XLXSCLQD_SL63, XLXSCLQD_SL64, XLXSCLQD_SL65, XLXSCLQD_SL66, XLXSCLQD_SL67, XLXSCLQD_SL68, XLXSCLQD_SL69, XLXSCLQD_SL70,");
            builder.AppendLine("XLXSCLQD_SL71, XLXSCLQD_SL72, XLXSCLQD_SL73, XLXSCLQD_SL74, XLXSCLQD_SL75, XLXSCLQD_SL76, XLXSCLQD_SL77, XLXSCLQD_SL78, XLXSCLQD_SL79, XLXSCLQD_SL80,");
            // allJGCB collects the sum that becomes CLCB. Starting from "(0" keeps the expression
            // valid when no column contributes, giving "(0)".
            string allJGCB = "(0";
            for (int i = 1; i <= 80; i++)
            {
                // The label "第nn列" with two-digit nn must match the keys stored by IfExistMC_Get
                // and btnSJDC_Click exactly, because all lookups here are exact.
                string headtext = "第" + i.ToString().PadLeft(2, '0') + "列";
                // A fixed-price column uses one price for every row. Example: SL 2.5, a header of
                // 60 followed by 元/Kg, CLJGBL 1 and SHL 2 give 2.5 × 60 × 1 × 1.02 = 153 for
                // CLJGnn, and the same term is added to CLCB. Columns with no entry, and
                // per-material columns, return 0 here.
                if (dicHeaderTextCLJG.ContainsKey(headtext) && (dicHeaderTextCLWL.ContainsKey(headtext) == false))
                {
                    // The price is taken from the header text rather than from the database, so it
                    // is the value as formatted by IfExistMC_Get; 0d is passed as the default
                    // value.
                    double jg = CMISproConvert.StrToFloat(dicHeaderTextCLJG[headtext].Replace("元/Kg", ""), 0d);
                    builder.AppendLine(string.Format("RoundFix(XLXSCLQD_SL{0},6)*{1}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100) as CLJG{0},", i.ToString().PadLeft(2, '0'), jg));
                    allJGCB += string.Format("+RoundFix(XLXSCLQD_SL{0},6)*{1}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)", i.ToString().PadLeft(2, '0'), jg);
                }
                else
                {
                    builder.AppendLine(string.Format("0 as CLJG{0},", i.ToString().PadLeft(2, '0')));
                }
                // Per-material columns (BJHQ "2") show the material id, name and spec from the
                // WLnn join; all other columns return a blank.
                if (dicHeaderTextCLWL.ContainsKey(headtext))
                {
                    builder.AppendLine(string.Format("rtrim(XLXSCLQDWL_WLID{0}) || '|' ||  rtrim(ISNULL(WL{0}.WL_MC,' ')) || ' ' || rtrim(ISNULL(WL{0}.WL_GG,' ')) as XLXSCLWL{0},\r\n", i.ToString().PadLeft(2, '0')));
                }
                else
                {
                    builder.AppendLine(string.Format("' ' as XLXSCLWL{0},", i.ToString().PadLeft(2, '0')));
                }
                if (dicHeaderTextCLWL.ContainsKey(headtext))
                {
                    // The price here differs per row and comes from that row's material in
                    // XLXSWLHQnn, with a missing price counting as 0. The quantity is rounded to 6
                    // places, multiplied by the ratio, by (1 + loss/100) and by the price, and the
                    // result is rounded to 5 places and also added into CLCB.
                    if (isJG)
                    {
                        builder.AppendLine(string.Format(" isnull(XLXSWLHQ{0}.XLXSWLHQ_HSJG,0) as XLXSCLWLJG{0}, ", i.ToString().PadLeft(2, '0')));
                        builder.AppendLine(string.Format(" RoundFix(RoundFix(XLXSCLQD_SL{0},6)*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)*isnull(XLXSWLHQ{0}.XLXSWLHQ_HSJG,0), 5) as XLXSCLWLCB{0}, ", i.ToString().PadLeft(2, '0')));
                        allJGCB += string.Format(" +RoundFix(RoundFix(XLXSCLQD_SL{0},6)*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)*isnull(XLXSWLHQ{0}.XLXSWLHQ_HSJG,0), 5)  ", i.ToString().PadLeft(2, '0'));
                    }
                    else
                    {
                        builder.AppendLine(string.Format(" isnull(XLXSWLHQ{0}.XLXSWLHQ_WSJG,0) as XLXSCLWLJG{0}, ", i.ToString().PadLeft(2, '0')));
                        builder.AppendLine(string.Format(" RoundFix(RoundFix(XLXSCLQD_SL{0},6)*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)*isnull(XLXSWLHQ{0}.XLXSWLHQ_WSJG,0), 5) as XLXSCLWLCB{0}, ", i.ToString().PadLeft(2, '0')));
                        allJGCB += string.Format(" +RoundFix(RoundFix(XLXSCLQD_SL{0},6)*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100)*isnull(XLXSWLHQ{0}.XLXSWLHQ_WSJG,0), 5)  ", i.ToString().PadLeft(2, '0'));
                    }
                }
                else
                {
                    builder.AppendLine(string.Format(" 0 as XLXSCLWLJG{0}, ", i.ToString().PadLeft(2, '0')));
                    builder.AppendLine(string.Format(" 0 as XLXSCLWLCB{0}, ", i.ToString().PadLeft(2, '0')));
                }
            }
            allJGCB += ")";
            // CLCB is thus the sum of the fixed-price and per-material column costs; columns with
            // neither contribute nothing.
            builder.AppendLine(allJGCB + " as CLCB,");
            builder.AppendLine(" XLXSCLQD_BZ, XLXSCLQD_WHR, XLXSCLQD_WHRID, XLXSCLQD_WHSJ, ");
            if (isJG)
            {
                builder.AppendLine("'Y' as HSJGBZ ");
            }
            else
            {
                builder.AppendLine("'N' as HSJGBZ ");
            }
            #endregion

            #region from 表表达式
            builder.AppendLine(" from XLXSCLQD ");
            // With XSWLCB on, each row is matched to a product material: active XLXLB rows whose
            // material is also active. Models listed in XSBJXHTH are matched under
            // XSBJXHTH_BJXLXHID and all others under their own model id. Specs are compared after
            // turning '*' in XLXSCLQD_XLGGID into '×'. When several XLXLB rows match, the grid row
            // repeats once per match.
            if (CurQueryEntity.FieldByName("XSWLCB").Value.Trim().ToUpper().Equals("TRUE"))
                builder.AppendLine(@"left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_WLID 
                                                    from ( 
                                                    select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_WLID
                                                    from XLXLB 
                                                    where 1=1 
                                                    and isnull(XLXLB_TYBZ,' ')<> 'Y' 
                                                    and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')
                                                    and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID)
                                                    ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID 
                                                    union all
                                                    select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_WLID
                                                    from XLXLB 
                                                    where isnull(XLXLB_TYBZ,' ')<>'Y' 
                                                    and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  
                                                    and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  
                                                    ) a on a.XLXHID=XLXSCLQD_XLXHID and a.XLGGID=replace(XLXSCLQD_XLGGID,'*','×') and a.XLBZID=XLXSCLQD_XLBZID and a.DYDJID=XLXSCLQD_DYDJID 
                                        left join WL tmpWL on WL_WLID =XLXLB_WLID ");

            // Supplies XLBZ_XLBZLXMC for the XLBZ column; as a left join it keeps rows whose
            // standard has no XLBZ entry.
            builder.AppendLine("left join XLBZ on XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
            // The matching XLXSCLQDWL row holds the material ids XLXSCLQDWL_WLIDnn that the
            // per-column joins below use.
            builder.AppendLine(" left join XLXSCLQDWL ON XLXSCLQDWL_JGCZBID = XLXSCLQD_JGCZBID AND XLXSCLQDWL_JGCZBBBID = XLXSCLQD_JGCZBBBID and XLXSCLQD_JGCZBXH = XLXSCLQDWL_JGCZBXH AND XLXSCLQDWL_DRHH = XLXSCLQD_DRHH ");

            // For each per-material column, this joins the material (WLnn) and its current price
            // (XLXSWLHQnn). The price row is the one with XLXSWLHQ_JGBID equal to a single space,
            // a validity window that covers pCKRQ, and the latest XLXSWLHQ_YXQS. If two rows share
            // that latest start date, both match and the grid row repeats.
            for (int i = 1; i <= 80; i++)
            {
                if (dicHeaderTextCLWL.ContainsKey("第" + i.ToString().PadLeft(2, '0') + "列"))
                {
                    builder.AppendLine(string.Format("left join WL WL{0} ON WL{0}.WL_WLID =XLXSCLQDWL_WLID{0}  ", i.ToString().PadLeft(2, '0')));
                    builder.AppendLine("   left join ");
                    builder.AppendLine("    ( ");
                    builder.AppendLine("        select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG,XLXSWLHQ_YXQS,XLXSWLHQ_YXQZ,XLXSWLHQ_BZ,XLXSWLHQ_WHRID,XLXSWLHQ_WHR,XLXSWLHQ_WHSJ ");
                    builder.AppendLine("        from XLXSWLHQ, ");
                    builder.AppendLine("        ( ");
                    builder.AppendLine("            select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS ");
                    builder.AppendLine("            from XLXSWLHQ ");
                    builder.AppendLine("            where XLXSWLHQ_JGBID=' ' ");
                    builder.AppendLine("            and XLXSWLHQ_YXQS<=:pCKRQ and (XLXSWLHQ_YXQZ is null or XLXSWLHQ_YXQZ>=:pCKRQ) ");
                    builder.AppendLine("            group by XLXSWLHQ_WLID ");
                    builder.AppendLine("        ) b ");
                    builder.AppendLine("    where XLXSWLHQ_JGBID=' ' ");
                    builder.AppendLine("    and XLXSWLHQ_WLID=WLID ");
                    builder.AppendLine("    and XLXSWLHQ_YXQS=maxYXQS ");
                    builder.AppendLine(string.Format("   ) XLXSWLHQ{0} on XLXSWLHQ{0}.XLXSWLHQ_WLID=WL{0}.WL_WLID ", i.ToString().PadLeft(2, '0')));
                }
            }
            // pCKRQ is added only when the price joins above were emitted, since nothing else
            // references it; its value is today's date as a short date string.
            if (dicHeaderTextCLWL.Count > 0)
                entity.Param.Add("pCKRQ", DateTime.Now.ToShortDateString());


            // The content-table join is added only for this sort order, because only the matching
            // order by below uses its columns; B and the Z, A, C, G group each join a different
            // table.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("尺重表内容导入行号"))
            {
                #region priceSetting
                if (priceSetting.Equals("B"))
                {
                    builder.AppendLine("   left join XLJGCZBNR on XLJGCZBNR_JGCZBID = XLXSCLQD_JGCZBID and XLJGCZBNR_JGCZBBBID = XLXSCLQD_JGCZBBBID and XLJGCZBNR_DRHH =  XLXSCLQD_DRHH ");
                }
                else if (priceSetting.Equals("Z") || priceSetting.Equals("A") || priceSetting.Equals("C") || priceSetting.Equals("G"))
                {
                    builder.AppendLine("  left join XLXHJGCZBNR on XLXHJGCZBNR_JGCZBID = XLXSCLQD_JGCZBID and XLXHJGCZBNR_JGCZBBBID = XLXSCLQD_JGCZBBBID ");
                    builder.AppendLine("  and XLXHJGCZBNR_JGCZBXH = XLXSCLQD_JGCZBXH  and XLXHJGCZBNR_DRHH = XLXSCLQD_DRHH  ");
                }
                #endregion
            }
            #endregion

            #region 查询条件
            // Only rows whose XLXSCLQD_WPID equals the fixed value are listed; every other filter
            // applies only when its query field is non-blank.
            builder.AppendLine(" where 1=1  and XLXSCLQD_WPID ='ZZZZ' ");
            if (CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Equals("") == false)
            {
                builder.AppendLine(" and XLXSCLQD_JGCZBID = :pJGCZBID ");
                entity.Param.Add("pJGCZBID", CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0]);
            }
            if (CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim().Equals("") == false)
            {
                builder.AppendLine(" and XLXSCLQD_JGCZBBBID = :pJGCZBBBID ");
                entity.Param.Add("pJGCZBBBID", CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("XLXHID").Value.Trim().Equals("") == false)
            {
                builder.AppendLine(" and XLXSCLQD_XLXHID = :pXLXHID ");
                entity.Param.Add("pXLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("XLGGID").Value.Trim().Equals("") == false)
            {
                // A spec containing '*' is searched both as typed and with '*' turned into '×', so
                // either stored form matches, and both searches match substrings. Example: "3*2.5"
                // searches "%3*2.5%" or "%3×2.5%".
                if (CurQueryEntity.FieldByName("XLGGID").Value.Trim().Contains("*"))
                {
                    builder.AppendLine("  and (XLXSCLQD_XLGGID like :pXLGG or XLXSCLQD_XLGGID like :pXLGG2)");
                    entity.Param.Add("pXLGG", "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim() + "%");
                    entity.Param.Add("pXLGG2", "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%");
                }
                else
                {
                    builder.AppendLine("  and XLXSCLQD_XLGGID like :pXLGGID ");
                    entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim() + "%");
                }
            }
            if (CurQueryEntity.FieldByName("ST").Value.Trim().Equals("") == false)
            {
                builder.AppendLine(" and XLXSCLQD_XLBZID = :pST ");
                entity.Param.Add("pST", CurQueryEntity.FieldByName("ST").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("DYDJ").Value.Trim().Equals("") == false)
            {
                builder.AppendLine(" and XLXSCLQD_DYDJID = :pDYDJ ");
                entity.Param.Add("pDYDJ", CurQueryEntity.FieldByName("DYDJ").Value.Trim());
            }
            // Sorting falls back to the model and then XLXSCLQD_XH, unless "尺重表内容导入行号" is chosen
            // and priceSetting is B, or one of Z, A, C and G; those sort by the joined table's
            // import row.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("型号+序号"))
            {
                builder.AppendLine("order by XLXSCLQD_XLXHID,XLXSCLQD_XH ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("尺重表内容导入行号"))
            {
                #region PriceSetting
                if (priceSetting.Equals("B"))
                {
                    builder.AppendLine(" order by XLJGCZBNR_DRHH ");
                }
                else if (priceSetting.Equals("Z") || priceSetting.Equals("A") || priceSetting.Equals("C") || priceSetting.Equals("G"))
                {
                    builder.AppendLine(" order by XLXHJGCZBNR_JGCZBXH,XLXHJGCZBNR_DRHH  ");
                }
                else
                {
                    builder.AppendLine(" order by XLXSCLQD_XLXHID,XLXSCLQD_XH ");
                }
                #endregion
            }
            else
            {
                builder.AppendLine(" order by XLXSCLQD_XLXHID,XLXSCLQD_XH ");
            }
            #endregion

            return builder;
        }


        /// <summary>
        /// Rebuilds the three header dictionaries for the current JGCZBID and JGCZBBBID and shapes
        /// the grid from them. Clearing first removes anything left by an earlier call in the same
        /// request; otherwise Dictionary.Add throws on a repeated key, as it also does when the
        /// query returns the same XLJGCZBLM_CLQDL twice.
        /// </summary>
        public void IfExistMC_Get()
        {
            dicHeaderTextCLMC.Clear();
            dicHeaderTextCLJG.Clear();
            dicHeaderTextCLWL.Clear();

            // With no table chosen, every dynamic column group is hidden by position: for i from 1
            // to 80, the columns at 5i+4, 5i+5 and 5i+6, which is 9 to 11 for i = 1 and 404 to 406
            // for i = 80. This depends on the grid's fixed column layout, and the dictionaries
            // stay empty.
            if (CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Equals("") == true)
            {
                for (int i = 1; i <= 80; i++)
                {
                    ((GridView)ContentGrid).Columns[(5 * i) + 4].Visible = false;
                    ((GridView)ContentGrid).Columns[(5 * i) + 5].Visible = false;
                    ((GridView)ContentGrid).Columns[(5 * i) + 6].Visible = false;
                }
            }
            else
            {
                int BJCLPriceDecimal = XLBJDUtils.BJCLPriceDecimal;
                bool isJG = CurQueryEntity.FieldByName("HSJGBZ").Value.Trim().ToUpper().Equals("TRUE");
                TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqlERP = new SqlBuilder(dbERP);
                // Lists the table's material columns (non-blank XLJGCZBLM_CLQDL) with a name and a
                // price. An unlinked column uses its own XLJGCZBLM_CZBLMMC and price 0. A column
                // linked to XLXSBJCL uses that name and the newest XLXSCLHQ price valid on pRQ, or
                // 0 when there is none.
                sqlERP.Add(" select XLJGCZBLM_CLQDL,XLXSBJCL_BJHQ, ");
                sqlERP.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then XLJGCZBLM_CZBLMMC else XLXSBJCL_BJCLMC end as CLMC,");
                if (isJG)
                {
                    sqlERP.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then 0 else isnull(XLXSCLHQ_HSJG,0.0) end as CLJG ");
                }
                else
                {
                    sqlERP.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then 0 else isnull(XLXSCLHQ_WSJG,0.0) end as CLJG ");
                }
                sqlERP.Add(" from XLJGCZBLM ");
                sqlERP.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                sqlERP.Add(" left join");
                sqlERP.Add(" ( ");
                sqlERP.Add(" select XLXSCLHQ_BJCLID, ");
                if (isJG)
                {
                    sqlERP.Add(" XLXSCLHQ_HSJG  ");
                }
                else
                {
                    sqlERP.Add(" XLXSCLHQ_WSJG  ");
                }
                sqlERP.Add(" from XLXSCLHQ, ");
                sqlERP.Add(" ( ");
                sqlERP.Add(" select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
                sqlERP.Add(" from XLXSCLHQ ");
                sqlERP.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                sqlERP.Add(" and XLXSCLHQ_YXQS<=:pRQ ");
                sqlERP.Add(" and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
                sqlERP.Add(" group by XLXSCLHQ_BJCLID ");
                sqlERP.Add(" ) a ");
                sqlERP.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                sqlERP.Add(" and XLXSCLHQ_BJCLID=BJCLID ");
                sqlERP.Add(" and XLXSCLHQ_YXQS=maxYXQS ");
                sqlERP.Add(" ) b on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID ");
                sqlERP.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                sqlERP.Add(" order by XLJGCZBLM_CLQDL ");
                sqlERP.ParamByName("pJGCZBID").Value = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
                sqlERP.ParamByName("pJGCZBBBID").Value = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
                // Prices are looked up as of today, passed as a short date string in the server's
                // culture.
                sqlERP.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
                DataSet dsERP = dbERP.OpenDataSet(sqlERP);
                for (int i = 0; i < dsERP.Tables[0].Rows.Count; i++)
                {
                    dicHeaderTextCLMC.Add(dsERP.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsERP.Tables[0].Rows[i]["CLMC"].ToString().Trim());
                    // The price is stored as display text for the CLJGnn header; GetQuerySql later
                    // parses the number back out of this text.
                    dicHeaderTextCLJG.Add(dsERP.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(),
                         XLBJDUtils.strPadRight(dsERP.Tables[0].Rows[i]["CLJG"].ToString().Trim(), BJCLPriceDecimal) + "元/Kg");

                    // BJHQ "2" marks a column priced per individual material; such columns also go
                    // into dicHeaderTextCLWL.
                    if (dsERP.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                    {
                        dicHeaderTextCLWL.Add(dsERP.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsERP.Tables[0].Rows[i]["CLMC"].ToString().Trim());
                    }
                }
                // Only visibility is reshaped here; callers call initGrid separately to set the
                // headers.
                SetColumnsVisible();
            }
        }

        /// <summary>
        /// For each of the 80 columns, sets the SLnn header to the material name and the CLJGnn
        /// header to the price label; columns without a non-blank entry keep whatever header they
        /// already had.
        /// </summary>
        private void initGrid()
        {
            for (int i = 1; i <= 80; i++)
            {
                string headertext = "第" + i.ToString().PadLeft(2, '0') + "列";
                string headertext_clmc = "";
                if (dicHeaderTextCLMC.ContainsKey(headertext))
                {
                    headertext_clmc = dicHeaderTextCLMC[headertext].Trim();
                }
                if (headertext_clmc.Equals("") == false)
                {
                    ContentGrid.FindColumnByFieldName("XLXSCLQD_SL" + i.ToString().PadLeft(2, '0')).HeaderText = headertext_clmc;
                }

                string headertext_clmc_jg = "";
                if (dicHeaderTextCLJG.ContainsKey(headertext))
                {
                    headertext_clmc_jg = dicHeaderTextCLJG[headertext].Trim();
                }
                if (headertext_clmc_jg.Equals("") == false)
                {
                    ContentGrid.FindColumnByFieldName("CLJG" + i.ToString().PadLeft(2, '0')).HeaderText = headertext_clmc_jg;
                }

            }
        }

        /// <summary>
        /// Does nothing when no material columns were found. Otherwise each of the 80 groups is
        /// first shown, then hidden if it has no name. For groups that are not per-material, the
        /// three material columns are hidden; per-material groups hide CLJGnn instead, since
        /// GetQuerySql returns it as 0 for them.
        /// </summary>
        private void SetColumnsVisible()
        {
            if (dicHeaderTextCLMC.Count > 0)
            {
                for (int i = 1; i <= 80; i++)
                {
                    string headtext = "第" + i.ToString().PadLeft(2, '0') + "列";
                    ContentGrid.FindColumnByFieldName("XLXSCLQD_SL" + i.ToString().PadLeft(2, '0')).Visible = true;
                    ContentGrid.FindColumnByFieldName("CLJG" + i.ToString().PadLeft(2, '0')).Visible = true;
                    ContentGrid.FindColumnByFieldName("XLXSCLWL" + i.ToString().PadLeft(2, '0')).Visible = true;
                    ContentGrid.FindColumnByFieldName("XLXSCLWLJG" + i.ToString().PadLeft(2, '0')).Visible = true;
                    ContentGrid.FindColumnByFieldName("XLXSCLWLCB" + i.ToString().PadLeft(2, '0')).Visible = true;
                    string headertext_clmc = "";
                    if (dicHeaderTextCLMC.ContainsKey(headtext))
                    {
                        headertext_clmc = dicHeaderTextCLMC[headtext].Trim();
                    }
                    if (headertext_clmc.Equals(""))
                    {
                        ContentGrid.FindColumnByFieldName("XLXSCLQD_SL" + i.ToString().PadLeft(2, '0')).Visible = false;
                        ContentGrid.FindColumnByFieldName("CLJG" + i.ToString().PadLeft(2, '0')).Visible = false;
                        ContentGrid.FindColumnByFieldName("XLXSCLWL" + i.ToString().PadLeft(2, '0')).Visible = false;
                        ContentGrid.FindColumnByFieldName("XLXSCLWLJG" + i.ToString().PadLeft(2, '0')).Visible = false;
                        ContentGrid.FindColumnByFieldName("XLXSCLWLCB" + i.ToString().PadLeft(2, '0')).Visible = false;
                    }

                    if (dicHeaderTextCLWL.ContainsKey(headtext) == false)
                    {
                        ContentGrid.FindColumnByFieldName("XLXSCLWL" + i.ToString().PadLeft(2, '0')).Visible = false;
                        ContentGrid.FindColumnByFieldName("XLXSCLWLJG" + i.ToString().PadLeft(2, '0')).Visible = false;
                        ContentGrid.FindColumnByFieldName("XLXSCLWLCB" + i.ToString().PadLeft(2, '0')).Visible = false;
                    }
                    else
                    {
                        ContentGrid.FindColumnByFieldName("CLJG" + i.ToString().PadLeft(2, '0')).Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a 1-based number into spreadsheet-style letters: A for 1 through Z for 26, then
        /// AA, AB and so on. Example: 28 gives k = 1, 'B', index (28 − 1)/26 = 1, then k = 0, 'A',
        /// result "AB"; 26 gives 'Z' and index 0. Zero or a negative number returns an empty
        /// string.
        /// </summary>
        public string GetNumTolet(int Index)
        {
            int index = Index;
            string returnStr = string.Empty;
            while (index > 0)
            {
                int k = (index - 1) % 26;
                returnStr = Convert.ToChar(65 + k) + returnStr;
                // Because k = (index − 1) mod 26, index − k is one more than a multiple of 26, so
                // the integer division leaves exactly the remaining higher digits.
                index = (index - k) / 26;
            }
            return returnStr;
        }


        /// <summary>
        /// Exports the current query to an .xlsx file. It rebuilds the dictionaries with the same
        /// material query as IfExistMC_Get, without touching the grid, and runs GetQuerySql
        /// directly. It then keeps and orders only the wanted columns under readable captions,
        /// marks numeric columns, writes the file to the temp path and starts a download.
        /// </summary>
        protected void btnSJDC_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            int BJCLPriceDecimal = XLBJDUtils.BJCLPriceDecimal;
            bool isJG = CurQueryEntity.FieldByName("HSJGBZ").Value.Trim().ToUpper().Equals("TRUE");
            // The check runs after InitEntityByCondition, so it tests the adjusted query values;
            // nothing is exported until a table is chosen.
            if (CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Equals(""))
            {
                ShowMessage("请先查询数据！");
                return;
            }

            dicHeaderTextCLMC.Clear();
            dicHeaderTextCLJG.Clear();
            dicHeaderTextCLWL.Clear();
            string savePath = "";
            // The name is the server clock's year, month, day, hour and minute, each at least two
            // digits, followed by "材料成本"; savePath is empty, so only the name is built.
            string zipName = savePath + DateTime.Now.Year.ToString().Trim().PadLeft(2, '0') + DateTime.Now.Month.ToString().Trim().PadLeft(2, '0')
                        + DateTime.Now.Day.ToString().Trim().PadLeft(2, '0') + DateTime.Now.Hour.ToString().Trim().PadLeft(2, '0')
                        + DateTime.Now.Minute.ToString().Trim().PadLeft(2, '0') + "材料成本";
            string pathName_des = FileService.CombineTempPath(zipName + ".xlsx");
            #region 获取列说明
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlERP = new SqlBuilder(dbERP);
            sqlERP.Clear();
            sqlERP.Add(" select XLJGCZBLM_CLQDL,XLXSBJCL_BJHQ, ");
            sqlERP.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then XLJGCZBLM_CZBLMMC else XLXSBJCL_BJCLMC end as CLMC,");
            if (isJG)
            {
                sqlERP.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then 0 else isnull(XLXSCLHQ_HSJG,0.0) end as CLJG ");
            }
            else
            {
                sqlERP.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then 0 else isnull(XLXSCLHQ_WSJG,0.0) end as CLJG ");
            }
            sqlERP.Add(" from XLJGCZBLM ");
            sqlERP.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            sqlERP.Add(" left join");
            sqlERP.Add(" ( ");
            sqlERP.Add(" select XLXSCLHQ_BJCLID, ");
            if (isJG)
            {
                sqlERP.Add(" XLXSCLHQ_HSJG  ");
            }
            else
            {
                sqlERP.Add(" XLXSCLHQ_WSJG  ");
            }
            sqlERP.Add(" from XLXSCLHQ, ");
            sqlERP.Add(" ( ");
            sqlERP.Add(" select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
            sqlERP.Add(" from XLXSCLHQ ");
            sqlERP.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            sqlERP.Add(" and XLXSCLHQ_YXQS<=:pRQ ");
            sqlERP.Add(" and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
            sqlERP.Add(" group by XLXSCLHQ_BJCLID ");
            sqlERP.Add(" ) a ");
            sqlERP.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            sqlERP.Add(" and XLXSCLHQ_BJCLID=BJCLID ");
            sqlERP.Add(" and XLXSCLHQ_YXQS=maxYXQS ");
            sqlERP.Add(" ) b on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID ");
            sqlERP.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
            sqlERP.Add(" order by XLJGCZBLM_CLQDL ");
            sqlERP.ParamByName("pJGCZBID").Value = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
            sqlERP.ParamByName("pJGCZBBBID").Value = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
            sqlERP.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
            DataSet dsERP = dbERP.OpenDataSet(sqlERP);
            for (int i = 0; i < dsERP.Tables[0].Rows.Count; i++)
            {
                dicHeaderTextCLMC.Add(dsERP.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsERP.Tables[0].Rows[i]["CLMC"].ToString().Trim());
                dicHeaderTextCLJG.Add(dsERP.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(),
                      XLBJDUtils.strPadRight(dsERP.Tables[0].Rows[i]["CLJG"].ToString().Trim(), BJCLPriceDecimal) + "元/Kg");

                if (dsERP.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                {
                    dicHeaderTextCLWL.Add(dsERP.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsERP.Tables[0].Rows[i]["CLMC"].ToString().Trim());
                }
            }
            #endregion

            #region 导出数据
            // Fixed columns to keep, with their captions; WLID and WLXX are kept only when XSWLCB
            // is on, matching the SQL.
            Dictionary<string, string> dicFieldColumnNames = new Dictionary<string, string>();

            dicFieldColumnNames.Clear();
            dicFieldColumnNames.Add("XLXSCLQD_XLXHID", "型号");
            dicFieldColumnNames.Add("XLXSCLQD_XLGGID", "规格");
            dicFieldColumnNames.Add("XLBZ", "标准");
            dicFieldColumnNames.Add("XLXSCLQD_DYDJID", "电压等级");
            if (CurQueryEntity.FieldByName("XSWLCB").Value.Trim().ToUpper().Equals("TRUE"))
            {
                dicFieldColumnNames.Add("WLID", "物料编码");
                dicFieldColumnNames.Add("WLXX", "物料信息");
            }
            dicFieldColumnNames.Add("JLDW", "计量单位");
            dicFieldColumnNames.Add("XLXSCLQD_CLZL", "材料重量");
            dicFieldColumnNames.Add("CLCB", "材料成本");
            // GetQuerySql fills entity.Param while building the text; each entry is then copied to
            // the sqlERP parameter of the same name.
            string querySql = GetQuerySql().ToString();
            sqlERP.Clear();
            sqlERP.Add(querySql);
            foreach (string key in entity.Param.Keys)
            {
                sqlERP.ParamByName(key).Value = entity.Param[key];
            }
            DataSet dsPJFK = dbERP.OpenDataSet(sqlERP);

            string columnName = "";
            int index = 0;
            int indexCLMC = -1;
            int indexCLMC_bz = -1;
            string headerText = "";
            string column_SL = "XLXSCLQD_SL";
            string column_CLJG = "CLJG";
            string column_WL = "XLXSCLWL";
            string column_WLJG = "XLXSCLWLJG";
            string column_WLCB = "XLXSCLWLCB";
            // First pass: fixed columns move to the front in query order. SetOrdinal(index) moves
            // the column at i to position index ≤ i and shifts the columns in between right by
            // one, so no unvisited column is skipped. The "待处理列&_" caption prefix marks a column
            // to keep.
            for (int i = 0; i < dsPJFK.Tables[0].Columns.Count; i++)
            {
                if (dicFieldColumnNames.ContainsKey(dsPJFK.Tables[0].Columns[i].ColumnName))
                {
                    columnName = dsPJFK.Tables[0].Columns[i].ColumnName;
                    dsPJFK.Tables[0].Columns[i].SetOrdinal(index);
                    dsPJFK.Tables[0].Columns[index].Caption = "待处理列&_" + dicFieldColumnNames[columnName];
                    columnName = dsPJFK.Tables[0].Columns[i].ColumnName;
                    index++;
                }
            }
            // Second pass: for each material label, in the dictionary's order, SLnn moves next,
            // then CLJGnn, then XLXSCLWLnn, XLXSCLWLJGnn and XLXSCLWLCBnn for per-material labels.
            // nn is taken from the label by removing 第 and 列 and padding to two digits, so "第1列"
            // and "第01列" both map to 01.
            foreach (KeyValuePair<string, string> kv in dicHeaderTextCLMC)
            {
                for (int i = 0; i < dsPJFK.Tables[0].Columns.Count; i++)
                {
                    headerText = "";
                    column_SL = "XLXSCLQD_SL";
                    column_CLJG = "CLJG";
                    column_WL = "XLXSCLWL";
                    column_WLJG = "XLXSCLWLJG";
                    column_WLCB = "XLXSCLWLCB";

                    headerText = kv.Key.Replace("第", "").Replace("列", "").Trim().PadLeft(2, '0');
                    column_SL += headerText;
                    column_CLJG += headerText;
                    column_WL += headerText;
                    column_WLJG += headerText;
                    column_WLCB += headerText;
                    if (dsPJFK.Tables[0].Columns[i].ColumnName.Equals(column_SL))
                    {
                        if (indexCLMC == -1)
                        {
                            // indexCLMC records where the first material column landed; it is used
                            // below to find the numeric range.
                            indexCLMC = index;
                        }
                        dsPJFK.Tables[0].Columns[i].SetOrdinal(index);
                        dsPJFK.Tables[0].Columns[index].Caption = "待处理列&_" + kv.Value;
                        index++;

                        dsPJFK.Tables[0].Columns[column_CLJG].SetOrdinal(index);
                        dsPJFK.Tables[0].Columns[index].Caption = "待处理列&_" + dicHeaderTextCLJG[kv.Key];
                        index++;

                        if (dicHeaderTextCLWL.ContainsKey(kv.Key))
                        {
                            dsPJFK.Tables[0].Columns[column_WL].SetOrdinal(index);
                            dsPJFK.Tables[0].Columns[index].Caption = "待处理列&_" + dsPJFK.Tables[0].Columns[index].ColumnName;
                            index++;

                            dsPJFK.Tables[0].Columns[column_WLJG].SetOrdinal(index);
                            dsPJFK.Tables[0].Columns[index].Caption = "待处理列&_" + dsPJFK.Tables[0].Columns[index].ColumnName;
                            index++;

                            dsPJFK.Tables[0].Columns[column_WLCB].SetOrdinal(index);
                            dsPJFK.Tables[0].Columns[index].Caption = "待处理列&_" + dsPJFK.Tables[0].Columns[index].ColumnName;
                            index++;
                        }

                        break;
                    }
                }
            }

            // Third pass: remark, maintainer and maintenance time follow the material columns, and
            // indexCLMC_bz records where they begin.
            dicFieldColumnNames.Clear();
            dicFieldColumnNames.Add("XLXSCLQD_BZ", "备注");
            dicFieldColumnNames.Add("XLXSCLQD_WHR", "维护人");
            dicFieldColumnNames.Add("XLXSCLQD_WHSJ", "维护时间");
            for (int i = 0; i < dsPJFK.Tables[0].Columns.Count; i++)
            {
                if (dicFieldColumnNames.ContainsKey(dsPJFK.Tables[0].Columns[i].ColumnName))
                {
                    if (indexCLMC_bz == -1)
                    {
                        indexCLMC_bz = index;
                    }
                    columnName = dsPJFK.Tables[0].Columns[i].ColumnName;
                    dsPJFK.Tables[0].Columns[i].SetOrdinal(index);
                    dsPJFK.Tables[0].Columns[index].Caption = "待处理列&_" + dicFieldColumnNames[columnName];
                    columnName = dsPJFK.Tables[0].Columns[i].ColumnName;
                    index++;
                }
            }


            //处理列名
            for (int i = dsPJFK.Tables[0].Columns.Count - 1; i >= 0; i--)
            {
                // The loop walks backwards so that RemoveAt drops unmarked columns without
                // shifting columns still to be checked; kept columns lose the prefix. All kept
                // columns sit at the front, so their positions stay as set above.
                if (dsPJFK.Tables[0].Columns[i].Caption.StartsWith("待处理列&_"))
                {
                    dsPJFK.Tables[0].Columns[i].Caption = dsPJFK.Tables[0].Columns[i].Caption.Replace("待处理列&_", "");
                }
                else
                {
                    dsPJFK.Tables[0].Columns.RemoveAt(i);
                }
            }

            if (dsPJFK.Tables[0].Rows.Count > 0)
            {
                string reFileExcel = "";
                string key = "";
                NpoiSheetData sheetData = new NpoiSheetData();
                sheetData.ColumnStyle = new Dictionary<string, NpoiColumnStyle>();
                NpoiColumnStyle clWL = new NpoiColumnStyle();
                clWL.DataFormat = "@";
                // Column "B" is given text format; with the fixed order, that is the second kept
                // column, XLXSCLQD_XLGGID.
                sheetData.ColumnStyle.Add("B", clWL);

                #region 自动识别文本列
                sheetData.ColumnType = new Dictionary<string, NpoiColumnType>();
                // Worked example with XSWLCB off: the kept fixed columns are XLXHID, XLGGID, XLBZ,
                // DYDJID, JLDW, CLZL and CLCB at 0 to 6. The first material column is then at 7,
                // and 7 − 2 = 5 points at XLXSCLQD_CLZL. The range therefore covers CLZL, CLCB and
                // every material column up to the one before the remarks.
                indexCLMC -= 2;
                indexCLMC_bz--;
                // If no SLnn column matched, indexCLMC is −3 here and no column types are set.
                if (indexCLMC >= 0 && indexCLMC_bz >= 0)
                {
                    for (int i = indexCLMC; i <= indexCLMC_bz; i++)
                    {
                        // In that range every column is numeric except the XLXSCLWLnn text
                        // columns. The first two checks are needed because XLXSCLWLJG and
                        // XLXSCLWLCB also start with "XLXSCLWL".
                        if (dsPJFK.Tables[0].Columns[i].ColumnName.StartsWith("XLXSCLWLJG"))
                        {
                            key = TExcelData.ColIndexToReference(i);
                            sheetData.ColumnType.Add(key, NpoiColumnType.Number);
                        }
                        else if (dsPJFK.Tables[0].Columns[i].ColumnName.StartsWith("XLXSCLWLCB"))
                        {
                            key = TExcelData.ColIndexToReference(i);
                            sheetData.ColumnType.Add(key, NpoiColumnType.Number);
                        }
                        else if (!dsPJFK.Tables[0].Columns[i].ColumnName.StartsWith("XLXSCLWL"))
                        {
                            key = TExcelData.ColIndexToReference(i);
                            sheetData.ColumnType.Add(key, NpoiColumnType.Number);
                        }
                    }
                }
                #endregion

                // reFileExcel comes back empty on success; any other text is shown to the user as
                // the error.
                TExcelData.CreateExcel_XLSX_NPOI(pathName_des, dsPJFK, true, (NpoiCellData)null, sheetData, ref reFileExcel);
                if (reFileExcel.Equals(""))
                {
                    FileInfo downloadFile = new FileInfo(pathName_des);
                    // The download goes through TempFileDownload.ashx, using the temp file's own
                    // name and a display name of zipName plus the extension.
                    string url = Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" +
                        downloadFile.Name + "&FileName=" + zipName + downloadFile.Extension;


                    // A zero-size div holding a hidden iframe that points at the download URL is
                    // added to the page, so the browser fetches the file without leaving the page;
                    // the script is sent through AJAXRunScript under the key "OPENJLDC".
                    string strExpr = "var JLDCDiv = document.createElement('div');JLDCDiv.style.width=0;"
                        + "JLDCDiv.style.height=0;JLDCDiv.id = 'DivifrDownLoad'; "
                        + "var ele=document.documentElement||document.body;ele.appendChild(JLDCDiv);"
                        + "var iJLDCfrm = document.createElement('iframe');iJLDCfrm.id = 'iJLDCfrmDownLoad';"
                        + "iJLDCfrm.src = '" + url + "';iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; "
                        + "JLDCDiv.appendChild(iJLDCfrm);";
                    AJAXRunScript(this, "OPENJLDC", strExpr);
                }
                else
                {
                    ShowMessage(reFileExcel);
                }
            }
            else
                ShowMessage("无记录可以导出！");
            #endregion
        }
        #endregion



    }
}
