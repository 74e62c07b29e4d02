/*
 * Lists the length-based lines of one cable sales quote with their reel matching and reel fees,
 * and runs two batch actions on those lines. Page_Load configures the grid base class and, on
 * first load only, binds the grid through Master_OnStandardQuery. That handler and the page-change
 * handler both rebuild the SQL in GetQuerySql from the page's BJDID and the query entity's
 * filters. QCYFYZCP decides whether that query and the max-length action join each line to its
 * product category and drop categories listed in XLXSBJDQYFB4SY1. The max-length and recycle-all
 * handlers confirm through a two-pass Confirm exchange, then process every qualifying line in one
 * transaction through static BJPF_ZPList methods, rolling back on the first reported error.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.Core;
using BraraRia.N_PUBLIC.FormCreator;
using BraraRia.N_PUBLIC.Helper;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    public partial class BJPF_FDList : SingleGridBase
    {
        /// <summary>
        /// Data entity whose EntityTable.QuerySelSql and Param collection GetQuerySql fills; it
        /// also performs the grid binding and is handed to the base as CurEntity.
        /// </summary>
        private ReelQuoteManager entity = new ReelQuoteManager();
        /// <summary>
        /// Holds the filter fields GetQuerySql reads (XLXHID, XLGGID, XLBZID, DYDJID and the two
        /// exact-match flags); handed to the base as CurQueryEntity.
        /// </summary>
        private CableReelFeeQuery queryentity = new CableReelFeeQuery();

        /// <summary>
        /// Typed view of the page's master, used as CurMaster and to switch off toolbar buttons;
        /// the master page must be a MasterSingleGrid or the cast throws.
        /// </summary>
        public MasterSingleGrid Master { get { return (MasterSingleGrid)((Page)this).Master; } }
        /// <summary>
        /// Runs on every request, setting the base properties before InitPage and disabling the
        /// attach, new, copy, edit, delete, workflow and view buttons. Data is bound here only on
        /// the first GET; postbacks rely on the query, page-change and button handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860080;
            this.UMName = "线缆销售报价单盘费";
            this.CurMaster = this.Master;     //如果需要用到弹出查询，必须要从Master中把下面的实体都传进去
            this.ModuleGV = ContentGrid;

            this.CurEntity = this.entity;
            this.CurQueryEntity = this.queryentity;
            this.PageHeight = 500;
            this.PageWidth = 700;
            // Target pages for row navigation and for the query popup.
            this.sURLTarget = "BJPF_ZPList.aspx";
            this.sQueryURLTarget = "BJPF_FDQuery.aspx";
            this.DataKeyNames = new string[]{"XLXSBJDMX_BJDID","XLXSBJDMX_XH"};    //设定GridView的主键ID
            this.Master.EnableAttachBtn = false;
            this.CurMaster.EnableNewBtn = false;
            this.CurMaster.EnableCopyBtn = false;
            this.CurMaster.EnableEditBtn = false;
            this.CurMaster.EnableDeleteBtn = false;
            this.CurMaster.EnableWorkflowBtn = false;
            this.CurMaster.EnableViewBtn = false;

            this.InitPage();     //初始化页面

            if (!this.IsPostBack)
            {
                // Null sender and args are passed on, and this page's override forwards them to
                // the base handler unchanged.
                Master_OnStandardQuery(null, null);    //数据绑定
            }
        }

        //查询数据
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The condition entity is initialised before GetQuerySql reads its fields. The SQL is
            // assigned after the base call and right before GridDataBind, so the bind runs this
            // page's query with the parameters GetQuerySql adds to entity.Param.
            InitEntityByCondition();
            base.Master_OnStandardQuery(sender, e);
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, this.tSession);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //该事件在切换页面时触发，重新赋值QuerySelSql以支持页面切换
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            // Clears the selection so a row index from the old page does not stay selected on the
            // new one.
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row reads its key values from ContentGrid.DataKeys by row index, which
                // works only because Page_Load set DataKeyNames to these two columns.
                this.LinkPageParam.AddString("XLXSBJDMX_BJDID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJDID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDMX_XH", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_XH"].ToString().Trim());
                // These four values come from this page's own parameters, so every row carries the
                // same ones, while CPQYYF is always sent as N.
                this.LinkPageParam.AddString("YZID", PageParam.GetRTrimString("YZID"));
                this.LinkPageParam.AddString("YZMC", PageParam.GetRTrimString("YZMC"));
                this.LinkPageParam.AddString("BJFLID", PageParam.GetRTrimString("BJFLID"));
                this.LinkPageParam.AddString("XTCPBJYZ", PageParam.GetRTrimString("XTCPBJYZ"));
                this.LinkPageParam.AddString("CPQYYF", "N");
            }
            base.moduleGV_RowDataBound(sender, e);
        }


        //获得查询的SQL
        private string GetQuerySql()
        {
            // The quote ID filters the lines and, together with the classification ID, feeds
            // QCYFYZCP.
            string sBJDID = PageParam.GetRTrimString("BJDID");
            //报价方案类别中是否存在 预置"超盘"，超盘是否启用区域费用
            bool bQYYF = QCYFYZCP(sBJDID, PageParam.GetRTrimString("BJFLID"));

            //英制单位，针对要换算为单位米的SQL
            Dictionary<string, double> LenJLDWTD = XLBJDUtils.GetLenJLDWTD();

            // BJMS converts the quoted quantity to metres: Km/千米 multiplies by 1000, M/米 by 1, and
            // each key from GetLenJLDWTD by its factor, e.g. 2.5 Km gives 2500. XLBZ joins the
            // trimmed note ID and type name with '|', or is a single space when no note row
            // matched.
            string sSQL = " select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,"
                        + " case when isnull(XLBZ_XLBZID,' ') = ' ' then ' ' else rtrim(XLBZ_XLBZID) || '|' || rtrim(XLBZ_XLBZLXMC) end as XLBZ"
                        + ",XLXSBJDMX_DYDJID,"
                        + " (case when XLXSBJDMX_JLDW in ('Km', '千米') then 1000 when XLXSBJDMX_JLDW in ('M', '米') then 1 ";
            // Each extra unit key and its factor are written into the CASE as literals, one WHEN
            // branch per key.
            foreach (string sKey in LenJLDWTD.Keys)
            {
                sSQL += string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sKey, LenJLDWTD[sKey]);
            }
            // Reel-match columns come from XLXSBJDMXFD by quote ID and line number, and the
            // numeric ones default to 0 through isnull when a line has no match row yet.
            // XLXSBJXLGGTHB is joined so the specification filter below can use XLGGIDCH.
            sSQL += "  else 0 end ) * XLXSBJDMX_BJSL as BJMS,"
                    + "XLXSBJDMXFD_PJPPQK, XLXSBJDMXFD_XLFDYQ,isnull(XLXSBJDMXFD_XLWJ,0) as XLXSBJDMXFD_XLWJ,"
                    + "isnull(XLXSBJDMXFD_ZXWQBS,0) as XLXSBJDMXFD_ZXWQBS,isnull(XLXSBJDMXFD_PJZJE,0) as XLXSBJDMXFD_PJZJE,"
                    + "isnull(XLXSBJDMXFD_PJZPZ,0) as XLXSBJDMXFD_PJZPZ,XLXSBJDMXFD_WHR,XLXSBJDMXFD_WHSJ "
                    + " from XLXSBJDMX "
                    + " left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID "
                    + " left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH "
                    + " left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ";
            if (bQYYF)
            {//启用超盘区域费用时，不能有超盘类目排除名单
                // Category lookup: A matches the model and the line's voltage level (a null level
                // compares as a single space), B the model with a blank level. The category ID is
                // A's when non-blank, otherwise B's.
                sSQL += " left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ') ";
                sSQL += " left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' ' ";
                sSQL += " left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end ";
            }
            // Only lines with a positive quantity and a known length unit are listed, so the ELSE
            // 0 branch of BJMS is not reached for returned rows. The quote ID goes in as a bind
            // parameter.
            sSQL += " where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_BJSL>0 and (XLXSBJDMX_JLDW in ('Km', '千米','M','米') ";
            // The WHERE text and entity.Param must stay in step, one named parameter per
            // placeholder added below.
            entity.Param.Add("pBJDID", sBJDID);
            foreach (string sKey in LenJLDWTD.Keys)
            {
                sSQL += string.Format(" or XLXSBJDMX_JLDW='{0}'", sKey);
            }
            sSQL += " ) ";
            if (bQYYF)
            {//启用超盘区域费用时，不能有超盘类目排除名单
                // Needs the XLXSCPML join above, which is why both blocks test bQYYF. Lines whose
                // category appears in XLXSBJDQYFB4SY1 are left out, and lines with no category
                // stay in.
                sSQL += " and not exists(select 1 from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID = XLXSCPML_CPMLID )";
            }
            //查询条件
            if (this.CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                // Exact match: a single ID is compared with =, while a list with two or more
                // non-empty comma entries goes to GetWhereEqual as the whole string. For example,
                // 'A' binds pXLXHID, and 'A,B' builds the condition there. Without the TRUE flag,
                // the ID is matched as a substring with LIKE.
                string sXLXHID = this.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(sXLXHID))
                {
                    string[] arr = sXLXHID.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length < 2)
                    {
                        sSQL += " \r\n and XLXSBJDMX_XLXHID = :pXLXHID ";
                        entity.Param.Add("pXLXHID", sXLXHID);
                    }
                    else
                    {
                        sSQL += "\r\n  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XLXHID", sXLXHID);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sSQL += " \r\n and XLXSBJDMX_XLXHID like :pXLXHID ";
                    entity.Param.Add("pXLXHID", "%" + this.CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }

            // Same scheme for the specification, compared against XLGGIDCH, with every '*' in the
            // input replaced by '×' first, e.g. 3*2.5 becomes 3×2.5.
            if (this.CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                string sGGID = this.CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                if (!string.IsNullOrEmpty(sGGID))
                {
                    string[] arr = sGGID.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length < 2)
                    {
                        sSQL += "  and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ";
                        entity.Param.Add("pXLGGID", this.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×"));
                    }
                    else
                    {
                        sSQL += "  and " + CMISproDataBase.GetWhereEqual(" XLXSBJXLGGTHB_XLGGIDCH ", sGGID.Replace('*', '×'));
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    sSQL += "  and XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ";
                    entity.Param.Add("pXLGGID", "%" + this.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%");
                }
            }

            // The note ID is matched exactly. Empty fields add no condition, so with all filters
            // blank every qualifying line of the quote is listed.
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLBZID").Value.Trim()))
            {//XLXSBJDMX_XLBZID
                sSQL += " \r\n and XLXSBJDMX_XLBZID = :pXLBZID ";
                entity.Param.Add("pXLBZID", this.CurQueryEntity.FieldByName("XLBZID").Value.Trim());
            }
            //电压等级
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sSQL += " and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_DYDJID", this.CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }
            // Sorted by display order, then by line number.
            sSQL += " order by XLXSBJDMX_XSSX,XLXSBJDMX_XH ";

            return sSQL;
        }

        //报价方案类别中是否存在 预置"超盘"，超盘是否启用区域费用
        private bool QCYFYZCP(string sBJDID, string sBJFLID)
        {
            // Returns true only when both lookups find rows. First, the classification must have a
            // preset of detail type BJD with the listed TJMDID. Then the quote's region
            // (XLXSBJD_XZQHID) must have a region fee row whose YFJSFS contains 3 or 4. An empty
            // first result skips the second query and gives false.
            TDatabase database = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder SQL = new SqlBuilder(database);

            SQL.Clear();
            SQL.Add(" select XLXSBJFLYZ_BJFLID,XLXSTZYZ_TJMDID from XLXSBJFLYZ  ");
            SQL.Add(" left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID and XLXSTZYZ_MXBH = 'BJD' ");
            // The WHERE on XLXSTZYZ_TJMDID discards rows where the left join found nothing, so
            // only classifications with such a preset qualify.
            SQL.Add(" where XLXSTZYZ_TJMDID = 100860071 and XLXSBJFLYZ_BJFLID = :pBJFLID ");
            SQL.ParamByName("pBJFLID").Value = sBJFLID;

            DataSet ds = database.OpenDataSet(SQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                SQL.Clear();
                SQL.Add(" select 1 from XLXSBJD");
                SQL.Add(" left join XLXSBJDQYFZB on XLXSBJDQYFZB_XZQHID = XLXSBJD_XZQHID ");
                SQL.Add(" where XLXSBJD_BJDID = :pBJDID ");
                // YFJSFS is tested by substring, so any value containing the character 3 or 4
                // counts.
                SQL.Add(" and (XLXSBJDQYFZB_YFJSFS like '%3%' or XLXSBJDQYFZB_YFJSFS like '%4%')");
                SQL.ParamByName("pBJDID").Value = sBJDID;

                ds = database.OpenDataSet(SQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }


        //刷新区域
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reuses the page-change handler with null arguments to rebuild the SQL and clear the
            // selection before the form area is refreshed. The max-length action also calls this
            // after committing.
            moduleGV_PageIndexChanging(null, null); 
            this.FormAreaUpdate();
        }

        //最大长度匹配
        protected void btnCalcByMaxLength_Click(object sender, EventArgs e)
        {
            // Existing match rows for the quote trigger a warning that they will be cleared; with
            // none, the calculation starts directly.
            string sBJDID = PageParam.GetRTrimString("BJDID");
            //判断是否存在
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDMXFD where XLXSBJDMXFD_BJDID = '{0}'", sBJDID.Replace("'", "''"))))
            {
                // Two-pass confirmation: with no stored answer the question is asked and the
                // handler returns. On the pass that carries the answer, N clears it and stops, and
                // Y clears it and continues.
                Confirm.Register("IsQD", "已有匹盘数据将清空，是否继续？");
                Confirm.ShowBtnText = BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo;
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
            }
            //开启事务
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(database);
            Dictionary<string, double> LenJLDWTD = XLBJDUtils.GetLenJLDWTD();
            try
            {
                // Everything up to CommitTrans runs in one transaction, so any exception,
                // including an error string from PJPPJS, rolls back all lines processed so far.
                database.BeginTrans();

                //报价方案类别中是否存在 预置"超盘"，超盘是否启用区域费用
                bool bQYYF = QCYFYZCP(sBJDID, PageParam.GetRTrimString("BJFLID"));

                //取得报价单中的信息
                SQL.Clear();
                // Same line selection as the grid query, but it returns the unit normalised (Km, M
                // or the matching key, else a space) together with its metre factor DWXS instead
                // of the converted length.
                SQL.Add(" select XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID, ");
                //单位
                SQL.Add(" case when XLXSBJDMX_JLDW in ('Km', '千米') then 'Km' when XLXSBJDMX_JLDW in ('M', '米') then 'M' ");
                foreach (string sKey in LenJLDWTD.Keys)
                {
                    SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then '{0}' ", sKey));
                }
                SQL.Add(" else ' ' end as XLXSBJDMX_JLDW, ");
                //单位系数换算
                SQL.Add(" (case when XLXSBJDMX_JLDW in ('Km', '千米') then 1000 when XLXSBJDMX_JLDW in ('M', '米') then 1 ");
                foreach (string sKey in LenJLDWTD.Keys)
                {
                    SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sKey, LenJLDWTD[sKey]));
                }
                SQL.Add(" else 0 end ) as DWXS, XLXSBJDMX_BJSL ");
                SQL.Add(" from XLXSBJDMX ");
                // Category exclusion applies exactly as in GetQuerySql, so with no grid filters
                // both cover the same lines.
                if (bQYYF)
                {//启用超盘区域费用时，不能有超盘类目排除名单
                    SQL.Add(" left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ') ");
                    SQL.Add(" left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' ' ");
                    SQL.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end ");
                }
                SQL.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_BJSL>0 and (XLXSBJDMX_JLDW in ('Km', '千米','M','米') ");
                foreach (string sKey in LenJLDWTD.Keys)
                {
                    SQL.Add(string.Format(" or XLXSBJDMX_JLDW='{0}'", sKey));
                }
                SQL.Add(" )");
                if (bQYYF)
                {//启用超盘区域费用时，不能有超盘类目排除名单
                    SQL.Add(" and not exists(select 1 from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID = XLXSCPML_CPMLID )");
                }
                SQL.ParamByName("pBJDID").Value = sBJDID;
                // dsBJDMX is fully loaded before the loop, so reusing the same SqlBuilder for
                // PJPPJS inside the loop does not disturb the rows being iterated.
                DataSet dsBJDMX = database.OpenDataSet(SQL);
                foreach (DataRow dr in dsBJDMX.Tables[0].Rows)
                {
                    string sXH = dr["XLXSBJDMX_XH"].ToString().Trim();                  //序号
                    string sXLXHID = dr["XLXSBJDMX_XLXHID"].ToString().Trim();          //规格型号ID
                    string sXLGGID = dr["XLXSBJDMX_XLGGID"].ToString().Trim();          //规格ID
                    string sXLBZID = dr["XLXSBJDMX_XLBZID"].ToString().Trim();          //线缆备注ID
                    string sDYDJID = dr["XLXSBJDMX_DYDJID"].ToString().Trim();          //电压等级ID
                    string sJLDW = dr["XLXSBJDMX_JLDW"].ToString().Trim();              //计量单位
                    // Per line, metres = quantity × DWXS, e.g. 3 Km gives 3000. Outer diameter and
                    // minimum bend radius then select the candidate reels.
                    double dCLZL = XLBJDUtils.GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                    double dOther = CMISproConvert.StrToFloat(dr["DWXS"].ToString().Trim());
                    double dBJSL = CMISproConvert.StrToFloat(dr["XLXSBJDMX_BJSL"].ToString().Trim());
                    double dBJMS = dBJSL * dOther;

                    Dictionary<string, double> Dic = BJPF_ZPList.GetXLWJ_ZXWQBS(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    double dXLWJ = Dic["XLWJ"];                    //线缆外径
                    double dZXWQBS = Dic["ZXWQBS"];                 //最小弯曲半径

                    //最小和最大匹配长度
                    double dZDPPCD = 0;
                    double dZXPPCD = 0;

                    List<XLZPPJBLModel> lstmodel = XLUtils.getXLZPPJBLList(dXLWJ.ToString(), "", "", "", "", "", dZXWQBS.ToString());
                    // Finds the smallest minimum length (seeded from the first entry) and the
                    // largest maximum length (starting from 0). For example, reels (200, 500) and
                    // (150, 800) give 150 and 800. With no candidates, both stay 0.
                    for (int count = 0; count < lstmodel.Count; count++)
                    {
                        if (count == 0) dZXPPCD = CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZXZPCD);
                        if (dZXPPCD > CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZXZPCD)) dZXPPCD = CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZXZPCD);
                        if (dZDPPCD < CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZDZPCD)) dZDPPCD = CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZDZPCD);
                    }

                    Dictionary<double, string> dicPC_OUT = new Dictionary<double,string>();
                    // ZDPCPP fills dicPC_OUT with the chosen reel split, and its values are joined
                    // with '+' into PPQK, e.g. 500 and 300 give 500+300.
                    BJPF_ZPList.ZDPCPP(dBJMS, dZDPPCD, dZXPPCD, lstmodel, ref dicPC_OUT);

                    string PPQK = "";
                    foreach (double key in dicPC_OUT.Keys)
                    {
                        if (!PPQK.Equals("")) PPQK += "+";
                        PPQK += dicPC_OUT[key];
                    }

                    string sErr = "";
                    double dPJJE = 0;
                    double dPJZJE = 0;
                    double dFPZJE = 0;
                    string sBJDYZJJFS = BJPF_ZPList.GetBJDYZJJFS(PageParam.GetRTrimString("YZID"));

                    // Receives the transaction's database and SqlBuilder, the line data, the
                    // split, the length limits, two options of module 100860000 and the session.
                    // Failure comes back through sErr. The three amounts are returned by ref but
                    // not used further here.
                    BJPF_ZPList.PJPPJS(database,
                                        SQL,
                                        sBJDID,
                                        sXH,
                                        PPQK,
                                        dicPC_OUT,
                                        dZDPPCD,
                                        dZXPPCD,
                                        PageParam.GetRTrimString("YZID"),
                                        sXLXHID,
                                        sXLGGID,
                                        sXLBZID,
                                        sDYDJID,
                                        sJLDW,
                                        PageParam.GetRTrimString("XTCPBJYZ"),
                                        dOther.ToString().Trim(),
                                        dXLWJ,
                                        dZXWQBS,
                                        dBJMS,
                                        dCLZL.ToString().Trim(),
                                        GetOption(100860000,"BJU002"),
                                        GetOption(100860000,"BJU003"),
                                        sBJDYZJJFS,
                                        this.tSession,
                                        "N",
                                        ref sErr,
                                        ref dPJJE,
                                        ref dPJZJE,
                                        ref dFPZJE);

                    // A non-empty error aborts the whole batch here.
                    if (!sErr.Equals("")) throw new Exception(sErr);
                }
                database.CommitTrans();
                // After committing, the grid is rebuilt through btnRefresh_Click before the
                // success message.
                btnRefresh_Click(null, null);
                this.ShowMessage("已按最大装盘长度计算盘费！");
            }
            catch (Exception e1)
            {
                // The message is shown before the rollback, and the grid is not refreshed on
                // failure.
                this.ShowMessage(e1.Message);
                database.RollbackTrans();
            }
        }

        //回收所有盘具
        protected void btnHSSYPJ_Click(object sender, EventArgs e)
        {
            // Unlike the max-length action, this one always asks, using the same two-pass
            // exchange.
            string sBJDID = PageParam.GetRTrimString("BJDID");
            Confirm.Register("IsQD", "回收所有盘具将不再产生盘费，是否继续？");
            Confirm.ShowBtnText = BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo;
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


            //开启事务
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(database);
            Dictionary<string, double> LenJLDWTD = XLBJDUtils.GetLenJLDWTD();
            try
            {
                // Marks every reel row of the quote as recycled, then recalculates each line, all
                // in one transaction.
                database.BeginTrans();

                //回收所有盘具
                SQL.Clear();
                SQL.Add(" update XLXSBJDMXZP SET XLXSBJDMXZP_PJHS = 'Y' WHERE XLXSBJDMXZP_BJDID = :pBJDID ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet ds1 = database.OpenDataSet(SQL);
                database.ExecSQL(SQL);

                //取得报价单中的信息
                SQL.Clear();
                // Same line selection as the max-length action but without the category join and
                // exclusion, so every length-based line with a positive quantity is processed
                // regardless of QCYFYZCP.
                SQL.Add(" select XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID, ");
                //单位
                SQL.Add(" case when XLXSBJDMX_JLDW in ('Km', '千米') then 'Km' when XLXSBJDMX_JLDW in ('M', '米') then 'M' ");
                foreach (string sKey in LenJLDWTD.Keys)
                {
                    SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then '{0}' ", sKey));
                }
                SQL.Add(" else ' ' end as XLXSBJDMX_JLDW, ");
                //单位系数换算
                SQL.Add(" (case when XLXSBJDMX_JLDW in ('Km', '千米') then 1000 when XLXSBJDMX_JLDW in ('M', '米') then 1 ");
                foreach (string sKey in LenJLDWTD.Keys)
                {
                    SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sKey, LenJLDWTD[sKey]));
                }
                SQL.Add(" else 0 end ) as DWXS, XLXSBJDMX_BJSL ");
                SQL.Add(" from XLXSBJDMX where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_BJSL>0 and (XLXSBJDMX_JLDW in ('Km', '千米','M','米') ");
                foreach (string sKey in LenJLDWTD.Keys)
                {
                    SQL.Add(string.Format(" or XLXSBJDMX_JLDW='{0}'", sKey));
                }
                SQL.Add(" )");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet dsBJDMX = database.OpenDataSet(SQL);
                foreach (DataRow dr in dsBJDMX.Tables[0].Rows)
                {
                    string sXH = dr["XLXSBJDMX_XH"].ToString().Trim();                  //序号
                    string sXLXHID = dr["XLXSBJDMX_XLXHID"].ToString().Trim();          //规格型号ID
                    string sXLGGID = dr["XLXSBJDMX_XLGGID"].ToString().Trim();          //规格ID
                    string sXLBZID = dr["XLXSBJDMX_XLBZID"].ToString().Trim();          //线缆备注ID
                    string sDYDJID = dr["XLXSBJDMX_DYDJID"].ToString().Trim();          //电压等级ID
                    string sJLDW = dr["XLXSBJDMX_JLDW"].ToString().Trim();              //计量单位
                    // Length, diameter, bend radius, candidate reels and split are derived exactly
                    // as in btnCalcByMaxLength_Click.
                    double dCLZL = XLBJDUtils.GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                    double dOther = CMISproConvert.StrToFloat(dr["DWXS"].ToString().Trim());
                    double dBJSL = CMISproConvert.StrToFloat(dr["XLXSBJDMX_BJSL"].ToString().Trim());
                    double dBJMS = dBJSL * dOther;

                    Dictionary<string, double> Dic = BJPF_ZPList.GetXLWJ_ZXWQBS(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    double dXLWJ = Dic["XLWJ"];                    //线缆外径
                    double dZXWQBS = Dic["ZXWQBS"];                 //最小弯曲半径

                    //最小和最大匹配长度
                    double dZDPPCD = 0;
                    double dZXPPCD = 0;

                    List<XLZPPJBLModel> lstmodel = XLUtils.getXLZPPJBLList(dXLWJ.ToString(), "", "", "", "", "", dZXWQBS.ToString());
                    for (int count = 0; count < lstmodel.Count; count++)
                    {
                        if (count == 0) dZXPPCD = CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZXZPCD);
                        if (dZXPPCD > CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZXZPCD)) dZXPPCD = CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZXZPCD);
                        if (dZDPPCD < CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZDZPCD)) dZDPPCD = CMISproConvert.StrToFloat(lstmodel[count].XLZPCD_ZDZPCD);
                    }

                    Dictionary<double, string> dicPC_OUT = new Dictionary<double, string>();
                    BJPF_ZPList.ZDPCPP(dBJMS, dZDPPCD, dZXPPCD, lstmodel, ref dicPC_OUT);

                    string PPQK = "";
                    foreach (double key in dicPC_OUT.Keys)
                    {
                        if (!PPQK.Equals("")) PPQK += "+";
                        PPQK += dicPC_OUT[key];
                    }

                    string sErr = "";

                    double dPJJE = 0;
                    double dPJZJE = 0;
                    double dFPZJE = 0;
                    string sBJDYZJJFS = BJPF_ZPList.GetBJDYZJJFS(PageParam.GetRTrimString("YZID"));

                    //先回收盘具，按原价：计算盘费
                    var XLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860000);
                    // When the quotation config's WholesaleBidPrice is Y, only UpdatePJJE runs,
                    // with 0, and sErr stays empty. Otherwise PJFD rematches the reels with the
                    // recycle flag set and PFJS recomputes the line's fee.
                    if (XLXSBJPZXX.WholesaleBidPrice == "Y")
                    {
                        BJPF_ZPList.UpdatePJJE(database,
                                            SQL,
                                            sBJDID,
                                            sXH,
                                            0);
                    }
                    else
                    {
                        // PJFD and PFJS write sErr only when they fail and never clear it, so an
                        // error from either reaches the check below (PFJS's when both fail).
                        BJPF_ZPList.PJFD(database,
                                        SQL,
                                        sBJDID,
                                        sXH,
                                        PPQK,
                                        dXLWJ,
                                        dZXWQBS,
                                        this.tSession,
                                        ref sErr,
                                        ref dPJJE,
                                        ref dPJZJE);

                        //所有盘费都重新计算
                        BJPF_ZPList.PFJS(database,
                                        SQL,
                                        sBJDID,
                                        sXH,
                                        PageParam.GetRTrimString("YZID"),
                                        sXLXHID,
                                        sXLGGID,
                                        sXLBZID,
                                        sDYDJID,
                                        sJLDW,
                                        PageParam.GetRTrimString("XTCPBJYZ"),
                                        dOther.ToString().Trim(),
                                        dBJMS,
                                        GetOption(100860000, "BJU002"),
                                        GetOption(100860000, "BJU003"),
                                        sBJDYZJJFS,
                                        this.tSession,
                                        ref sErr,
                                        ref dFPZJE);
                    }
                    // A non-empty error rolls back the recycle update together with every line
                    // processed so far.
                    if (!sErr.Equals("")) throw new Exception(sErr);

                }
                database.CommitTrans();
                // On success the window closes instead of refreshing the grid.
                this.CloseWindow();
            }
            catch (Exception e1)
            {
                this.ShowMessage(e1.Message);
                database.RollbackTrans();
            }
        }
    }
}
