/*
 * Code-behind for a grid page that shows the detail rows of one quote record and builds dropdown
 * choices for two of its grid fields. Page_Load registers the grid and the shared entity with the
 * base page. On the first request it resolves the quote id, either from workflow parameters or
 * from a direct page parameter, then runs the query and binds the grid. On postbacks the id is
 * read back from txtBJDID, so that text box carries the id between requests and is also the key
 * the dropdown handler uses to load the quote header. Row binding highlights cells whose flag
 * columns are "Y".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.ControlUtils;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Print;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using Newtonsoft.Json;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Page class built on OperationBase, which supplies the query, bind and row-bound hooks
    /// overridden here; the overrides fill entity first and then defer to the base implementation.
    /// </summary>
    public class ZDFXInfo : OperationBase
    {
        protected gtTextBox txtBJDID;
        protected gtPageControl Tab;
        protected gtPagePanel pagSHD;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView grdXLBJDMX;

        /// <summary>
        /// Query condition object shared by Page_Load, which registers it with the grid in
        /// AddListSetMap, and Master_OnQuery, which fills BJDID and the filters before the base
        /// query runs.
        /// </summary>
        private ZDFXEntity entity = new ZDFXEntity();

        /// <summary>
        /// 取得Master的引用
        /// </summary>
        public MasterOperation Master
        {
            get
            {
                // Casts the page's master; an InvalidCastException is thrown if the page is hosted
                // in a master that is not a MasterOperation.
                return (MasterOperation)base.Master;
            }
        }

        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

            // UMID must be assigned before InitPage further down, since InitPage looks up the
            // module's settings by this number.
            this.UMID = 100860068;              // 该页对应的模块号
            this.UMName = "撞单分析";           // 模块名称

            this.CurMaster = Master;
            this.Tabs = this.Tab;
            this.PageHeight = 600;
            this.PageWidth = 750;

            // Runs on every request, postbacks included, so the base page can always find the
            // grid, entity and update panel as one list set.
            this.AddListSetMap(new ListSet(pagSHD.ID, null, grdXLBJDMX, entity, UPSHD));

            // First-load only: labels the master's panels and hides the query area, because the
            // record is chosen by page parameters rather than by a query form.
            if (!this.IsPostBack)
            {
                Master.PnlQuery.GroupingText = "撞单分析信息";
                Master.PnlBill.GroupingText = "撞单分析信息";
                Master.PnlQuery.Visible = false;    // 条件查询区域隐藏
                Master.BtnQueryVisible = false;     // 执行查询按钮隐藏
            }

            if (!this.IsPostBack)
            {
                InitControls();                     // 初始化一些控件
            }

            // Set before InitPage so the base paging uses 1000 rows per page.
            this.CustomPageSize = 1000;             // 自定义每页显示记录数量
            this.InitPage();                        // 基类页面通过UMID从数据库取得项目自定义的信息。运行本通用方法

            // Applied on every request and after InitPage, so the query, OK and Cancel buttons
            // stay hidden on postbacks as well as on the first load.
            Master.BtnQueryVisible = false;     // 执行查询按钮隐藏
            this.Master.BtnOK.Visible = false;
            this.Master.BtnCancel.Visible = false;
            if (!this.IsPostBack)
            {
                // The query must run before GridDataBind, because it fills entity.BJDID and the
                // filters that the bound data depends on.
                Master_OnQuery();                   // 按条件查询记录
                this.GridDataBind();                // 明细的数据和分页绑定

                // The catalogue-name column is shown only when the XSCPML parameter is exactly
                // "Y"; any other value hides it.
                if (this.PageParam.GetRTrimString("XSCPML").Equals("Y"))
                {
                    this.grdXLBJDMX.FindColumnByFieldName("XLXSBJDMX_CPMLMC").Visible = true;             //显示数据
                }
                else
                {
                    this.grdXLBJDMX.FindColumnByFieldName("XLXSBJDMX_CPMLMC").Visible = false;
                }

                FormAreaUpdate();
            }

        }

        /// <summary>
        /// 查询
        /// </summary>
        protected override void Master_OnQuery()
        {
            // On the first request the quote id comes from page parameters; on postbacks it comes
            // from txtBJDID, which is why the first-load branches copy the id into that text box.
            if (!this.IsPostBack)
            {
                // Both WFID and WFINST must be non-empty to look the quote up by workflow
                // instance; if only one is given, the code falls through to the XLXSBJD_BJDID
                // parameter instead.
                if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("WFID")) && !string.IsNullOrEmpty(this.PageParam.GetRTrimString("WFINST")))
                {
                    TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder mSql = new SqlBuilder(tDatabase);
                    mSql.Add("select XLXSBJD_BJDID from XLXSBJD where XLXSBJD_WFID=:XLXSBJD_WFID and XLXSBJD_WFINST=:XLXSBJD_WFINST");
                    mSql.ParamByName("XLXSBJD_WFID").Value = this.PageParam.GetRTrimString("WFID");
                    mSql.ParamByName("XLXSBJD_WFINST").Value = this.PageParam.GetRTrimString("WFINST");
                    DataSet ds = tDatabase.OpenDataSet(mSql);
                    // Only the first matching row is used. When no row matches, neither
                    // entity.BJDID nor the text box is assigned here.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        entity.BJDID = ds.Tables[0].Rows[0][0].ToString().Trim();
                        txtBJDID.Text = ds.Tables[0].Rows[0][0].ToString().Trim();
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(this.PageParam.GetRTrimString("XLXSBJD_BJDID")))
                    {
                        // With no id parameter the entity gets an empty id and the text box is
                        // left untouched.
                        entity.BJDID = "";
                    }
                    else
                    {
                        entity.BJDID = this.PageParam.GetRTrimString("XLXSBJD_BJDID");
                        txtBJDID.Text = this.PageParam.GetRTrimString("XLXSBJD_BJDID");
                    }
                }

            }
            else
            {
                // Postbacks trust the text box, so anything that clears txtBJDID also clears the
                // queried id.
                entity.BJDID = txtBJDID.Text.Trim();
            }

            // These two filters are taken from page parameters on every query, first load or
            // postback.
            entity.sBZBJDIDFilter = this.PageParam.GetRTrimString("BZBJDID");
            entity.FeedbackCategoryCodes = this.PageParam.GetRTrimString("CPCFXLBZ");


            // The base query runs last, after every entity field it relies on has been set.
            base.Master_OnQuery();
        }

        /// <summary>
        /// 查询返回记录后，绑定
        /// </summary>
        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        /// <summary>
        /// 检查查询条件是否合理
        /// </summary>
        /// <returns></returns>
        protected override bool QueryValid()
        {
            return base.QueryValid();
        }

        /// <summary>
        /// Fills the dropdown for two grid fields. For XLXSBJDMX_XLBZID the choices depend on the
        /// row's model and spec ids and on the quote's price tables; otherwise the full XLBZ list
        /// is used. The XLXSBJDMX_XLYSID field always gets the full XLYSB list. Choices that
        /// matched the model and spec in the source table are marked "(*)". When the row also has a
        /// DYDJID, matched choices paired with it are listed first and marked "(**)".
        /// </summary>
        protected void grdXLBJDMX_GetDropDownColumnItems(object sender, GetDropDownColumnItemsEventArgs e)
        {
            // The category record comes from the master form's cbxBJFLID value; its
            // XLXSBJFL_BJCPFZJS flag decides which source table is queried first.
            ComponentCategoryInfo curBJFLXX = XLBJDUtils.GetBJFLXX(e.MasterDataSet["cbxBJFLID"].Trim());
            string sXLHXID = e.RowData["XLXSBJDMX_XLXHID"].ToString().Trim();
            string sXLGGID = e.RowData["XLXSBJDMX_XLGGID"].ToString().Trim();
            string sXLBZID = e.RowData["XLXSBJDMX_XLBZID"].ToString().Trim();
            // Row values may be stored as "id|name"; only the part before the first '|' is kept,
            // so "10|abc" becomes "10", and a value without '|' is used whole.
            string sOldXLBZID = sXLBZID.Split('|')[0].Trim();
            string sDYDJID = e.RowData["XLXSBJDMX_DYDJID"].ToString().Trim();
            string sOldDYDJID = sDYDJID.Split('|')[0].Trim();
            // These stay empty when the quote header is not found, which later leaves only JGFID,
            // if any, in the price-table list.
            string sBJRQ = "";
            string sJGBID = "";
            string sJGCIDS = "";

            DataSet ds = new DataSet();
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mySql = new SqlBuilder(tDatabase);
            mySql.Clear();
            mySql.Add(" select XLXSBJD_BJRQ,XLXSBJD_JGBID,XLXSJGB_JGCIDS from XLXSBJD left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID where XLXSBJD_BJDID=:pBJDID ");
            // The quote header is read by the id kept in the text box, which holds the id resolved
            // on the first load, from either the page parameter or the workflow instance.
            mySql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            ds = tDatabase.OpenDataSet(mySql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sBJRQ = ds.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                sJGBID = ds.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
                sJGCIDS = ds.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
            }



            // JGFID is derived from the quote date sBJRQ, which is an empty string when the header
            // was not found.
            string JGFID = XLBJDUtils.GetJGFID(sBJRQ);
            // iQuery records which source filled ds: 1 for XLXSCLQD, 2 for XLXSJGBMX. It is later
            // reset to 0 and reused as the value 3 to flag a case in the labelling.
            int iQuery = 0;
            List<string> liBJCPValue = new List<string>();
            liBJCPValue.Clear();

            if (e.EventFieldName == "XLXSBJDMX_XLBZID")
            {
                mySql.Clear();
                // Both the model and the spec id are needed for a filtered list; if either is
                // empty, the else branch lists every XLBZ row with plain labels.
                if (!sXLHXID.Equals("") && !sXLGGID.Equals(""))
                {
                    string sCZJGBID = "";
                    // Builds a comma-joined price-table list. For example, sJGBID "J1" and sJGCIDS
                    // "" give "J1," and then "J1" after TrimEnd; a JGFID of "F1" then yields
                    // "J1,F1". With both empty the result is "", so JGFID alone is used.
                    sCZJGBID = sJGBID + "," + sJGCIDS;
                    sCZJGBID = sCZJGBID.TrimEnd(',');
                    if (!JGFID.Equals(""))
                    {
                        if (!sCZJGBID.Equals(""))
                        {
                            sCZJGBID = sCZJGBID + "," + JGFID;
                        }
                        else
                        {
                            sCZJGBID = JGFID;
                        }
                    }


                    // A flag value of "1" makes XLXSCLQD the first source; any other value starts
                    // with XLXSJGBMX, and each path falls back to the other source.
                    if (curBJFLXX.XLXSBJFL_BJCPFZJS.Equals("1"))
                    {
                        iQuery = 1;

                        mySql.Clear();
                        // Union of the XLBZ ids found in XLXSCLQD for this model and spec (PX 0)
                        // with every other XLBZ id (PX 1). Rows with XLBZ_DZSC = 'Y' sort by the
                        // largest PX among such rows. The order by PX puts all matched ids first.
                        mySql.Add(" select  a.XLXSCLQD_XLBZID,a.XLBZ_XLBZLXMC,a.PX from ");
                        mySql.Add("   ( ");
                        mySql.Add("       SELECT DISTINCT XLXSCLQD_XLBZID,XLBZ_XLBZLXMC, ");
                        mySql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        mySql.Add("       0 as PX FROM XLXSCLQD");
                        mySql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
                        mySql.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID  ");
                        mySql.Add("       WHERE 1=1 and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                        mySql.Add("   UNION ALL ");
                        mySql.Add("       SELECT XLBZ_XLBZID,XLBZ_XLBZLXMC, ");
                        mySql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        mySql.Add("       1 as PX FROM XLBZ");
                        mySql.Add("       WHERE 1=1 and not exists(select 1 from XLXSCLQD left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID where XLXSCLQD_XLBZID= XLBZ_XLBZID ");
                        mySql.Add("        and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                        mySql.Add("   ) ");
                        mySql.Add("   ) a ");
                        mySql.Add("   order by PX,len(a.XLXSCLQD_XLBZID),a.XLBZ_PX,a.XLXSCLQD_XLBZID ");
                        mySql.ParamByName("pXLXHID").Value = sXLHXID;
                        // '*' in the spec id is replaced with '×' before comparing against
                        // XLXSBJXLGGTHB_XLGGIDCH, so "3*2.5" is looked up as "3×2.5".
                        mySql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                        ds = tDatabase.OpenDataSet(mySql);

                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Column 2 is PX. Because results sort by PX first, a first row with
                            // PX 1 means no id matched in this source, so the query is rerun
                            // against XLXSJGBMX. The fallback result is kept even if it also has
                            // no matches.
                            if (ds.Tables[0].Rows[0][2].ToString().Trim().Equals("1"))
                            {
                                iQuery = 2;
                                mySql.Clear();
                                mySql.Add(" select  a.XLXSJGBMX_XLBZID,a.XLBZ_XLBZLXMC,a.PX from   ");
                                mySql.Add("   ( ");
                                mySql.Add("       SELECT DISTINCT XLXSJGBMX_XLBZID,XLBZ_XLBZLXMC, ");
                                mySql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                mySql.Add("       0 as PX FROM XLXSJGBMX ");
                                mySql.Add("       LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX1 on XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                                mySql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
                                mySql.Add("       WHERE 1=1 and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                                // Restricts price-table rows to the condition GetWhereEqual builds
                                // from the combined list sCZJGBID; the same condition is repeated
                                // inside the not-exists part so both halves of the union agree.
                                mySql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sCZJGBID));
                                mySql.Add("   UNION ALL ");
                                mySql.Add("       SELECT XLBZ_XLBZID,XLBZ_XLBZLXMC, ");
                                mySql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                mySql.Add("       1 as PX FROM XLBZ ");
                                mySql.Add("       WHERE 1=1 and not exists(select 1 from XLXSJGBMX left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX1N on XLXSBJXLGGTHB_MX1N.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID where XLXSJGBMX_XLBZID= XLBZ_XLBZID   ");
                                mySql.Add("        and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX1N.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                                mySql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sCZJGBID));
                                mySql.Add("   ) ");
                                mySql.Add("   ) a ");
                                mySql.Add("   order by PX,len(a.XLXSJGBMX_XLBZID),a.XLBZ_PX,a.XLXSJGBMX_XLBZID ");
                                mySql.ParamByName("pXLXHID").Value = sXLHXID;
                                mySql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                                ds = tDatabase.OpenDataSet(mySql);
                            }
                        }
                    }
                    else
                    {
                        // Opposite order: XLXSJGBMX is queried first, and XLXSCLQD is tried only
                        // when nothing matched here.
                        iQuery = 2;

                        mySql.Clear();
                        mySql.Add(" select  a.XLXSJGBMX_XLBZID,a.XLBZ_XLBZLXMC,a.PX from   ");
                        mySql.Add("   ( ");
                        mySql.Add("       SELECT DISTINCT XLXSJGBMX_XLBZID,XLBZ_XLBZLXMC, ");
                        mySql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        mySql.Add("       0 as PX FROM XLXSJGBMX ");
                        mySql.Add("       LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX2 on XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        mySql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
                        mySql.Add("       WHERE 1=1 and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        mySql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sCZJGBID));
                        mySql.Add("   UNION ALL ");
                        mySql.Add("       SELECT XLBZ_XLBZID,XLBZ_XLBZLXMC,");
                        mySql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        mySql.Add("       1 as PX FROM XLBZ ");
                        mySql.Add("       WHERE 1=1 and not exists(select 1 from XLXSJGBMX left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX2N on XLXSBJXLGGTHB_MX2N.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID where XLXSJGBMX_XLBZID= XLBZ_XLBZID   ");
                        mySql.Add("        and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX2N.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        mySql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sCZJGBID));
                        mySql.Add("   ) ");
                        mySql.Add("   ) a ");
                        mySql.Add("   order by PX,len(a.XLXSJGBMX_XLBZID),a.XLBZ_PX,a.XLXSJGBMX_XLBZID ");
                        mySql.ParamByName("pXLXHID").Value = sXLHXID;
                        mySql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                        ds = tDatabase.OpenDataSet(mySql);

                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            if (ds.Tables[0].Rows[0][2].ToString().Trim().Equals("1"))
                            {
                                iQuery = 1;
                                mySql.Clear();
                                mySql.Add(" select  a.XLXSCLQD_XLBZID,a.XLBZ_XLBZLXMC,a.PX from ");
                                mySql.Add("   ( ");
                                mySql.Add("       SELECT DISTINCT XLXSCLQD_XLBZID,XLBZ_XLBZLXMC, ");
                                mySql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                mySql.Add("       0 as PX FROM XLXSCLQD");
                                mySql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
                                mySql.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID  ");
                                mySql.Add("       WHERE 1=1 and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                                mySql.Add("   UNION ALL ");
                                mySql.Add("       SELECT XLBZ_XLBZID,XLBZ_XLBZLXMC, ");
                                mySql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                mySql.Add("       1 as PX FROM XLBZ");
                                mySql.Add("       WHERE 1=1 and not exists(select 1 from XLXSCLQD left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID where XLXSCLQD_XLBZID= XLBZ_XLBZID ");
                                mySql.Add("        and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                                mySql.Add("   ) ");
                                mySql.Add("   ) a ");
                                mySql.Add("   order by PX,len(a.XLXSCLQD_XLBZID),a.XLBZ_PX,a.XLXSCLQD_XLBZID ");
                                mySql.ParamByName("pXLXHID").Value = sXLHXID;
                                mySql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                                ds = tDatabase.OpenDataSet(mySql);
                            }
                        }
                    }

                    // The list is cleared before refilling; if the query returned no rows, the
                    // dropdown stays empty, without even the blank entry.
                    e.DropDownItems.Clear();
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // A leading blank choice is added only when CheckModule passes for this
                        // module number.
                        if (CheckModule("102579008"))
                        {
                            //增加一个空白行
                            e.DropDownItems.Add(new ListItem("", ""));
                        }
                        // When the row already has a DYDJID, the XLBZ ids paired with it are
                        // fetched from the same source that filled ds, chosen by iQuery.
                        if (!sOldDYDJID.Equals(""))
                        {
                            if (iQuery == 1)
                            {
                                liBJCPValue = GetBJCPValue_XLXSCLQDorXLXSJGBMX(sXLHXID, sXLGGID, sOldDYDJID, sCZJGBID, "XLXSCLQD_DYDJID");
                            }
                            else if (iQuery == 2)
                            {
                                liBJCPValue = GetBJCPValue_XLXSCLQDorXLXSJGBMX(sXLHXID, sXLGGID, sOldDYDJID, sCZJGBID, "XLXSJGBMX_DYDJID");
                            }
                        }

                        // From here iQuery only signals 3, meaning at least one matched id (PX 0)
                        // is missing from the paired list.
                        iQuery = 0;
                        // No DYDJID, or no pairs found: matched ids are labelled "id|name(*)" and
                        // the others "id|name".
                        if (liBJCPValue.Count == 0)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                if (ds.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                {
                                    e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i][0].ToString().Trim() + "|" + ds.Tables[0].Rows[i][1].ToString().Trim() + "(*)", ds.Tables[0].Rows[i][0].ToString().Trim()));
                                }
                                else
                                {
                                    e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i][0].ToString().Trim() + "|" + ds.Tables[0].Rows[i][1].ToString().Trim(), ds.Tables[0].Rows[i][0].ToString().Trim()));
                                }
                            }
                        }
                        else
                        {
                            // Stops at the first matched id that is not in the paired list.
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                if (ds.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                {
                                    if (!liBJCPValue.Contains(ds.Tables[0].Rows[i][0].ToString().Trim()))
                                    {
                                        iQuery = 3;
                                        break;
                                    }
                                }
                            }

                            // For example, with matched ids A and B and a paired list {B}, the
                            // items come out as B(**), then A(*), then the unmatched ids with
                            // plain labels. Paired ids are thus moved ahead of the other matched
                            // ones.
                            if (iQuery == 3)
                            {
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    if (ds.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                    {
                                        if (liBJCPValue.Contains(ds.Tables[0].Rows[i][0].ToString().Trim()))
                                        {
                                            e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i][0].ToString().Trim() + "|" + ds.Tables[0].Rows[i][1].ToString().Trim() + "(**)", ds.Tables[0].Rows[i][0].ToString().Trim()));
                                        }
                                    }
                                }

                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    if (ds.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                    {
                                        if (!liBJCPValue.Contains(ds.Tables[0].Rows[i][0].ToString().Trim()))
                                        {
                                            e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i][0].ToString().Trim() + "|" + ds.Tables[0].Rows[i][1].ToString().Trim() + "(*)", ds.Tables[0].Rows[i][0].ToString().Trim()));
                                        }
                                    }
                                    else
                                    {
                                        e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i][0].ToString().Trim() + "|" + ds.Tables[0].Rows[i][1].ToString().Trim(), ds.Tables[0].Rows[i][0].ToString().Trim()));
                                    }
                                }
                            }
                            else
                            {
                                // Every matched id is paired, so no "(**)" marking is used and the
                                // list keeps the query order, labelled as in the unpaired case.
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    if (ds.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                    {
                                        e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i][0].ToString().Trim() + "|" + ds.Tables[0].Rows[i][1].ToString().Trim() + "(*)", ds.Tables[0].Rows[i][0].ToString().Trim()));
                                    }
                                    else
                                    {
                                        e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i][0].ToString().Trim() + "|" + ds.Tables[0].Rows[i][1].ToString().Trim(), ds.Tables[0].Rows[i][0].ToString().Trim()));
                                    }
                                }
                            }


                        }





                    }

                }
                else
                {
                    // Unfiltered list sorted by XLBZ_DZSC, then PX, then id, with plain "id|name"
                    // labels and no matching marks.
                    mySql.Clear();
                    mySql.Add(" select XLBZ_XLBZID,XLBZ_XLBZLXMC, ");
                    mySql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX ");
                    mySql.Add("   from XLBZ ");
                    mySql.Add(" where 1=1 order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID");
                    ds = tDatabase.OpenDataSet(mySql);
                    e.DropDownItems.Clear();
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (CheckModule("102579008"))
                        {
                            //增加一个空白行
                            e.DropDownItems.Add(new ListItem("", ""));
                        }

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim()));
                        }
                    }
                }
            }





            // A separate check, not an else: the color-style field always gets a blank first
            // choice, with no module check, and shows only the name while storing the id.
            if (e.EventFieldName.Equals("XLXSBJDMX_XLYSID"))
            {
                mySql.Clear();
                mySql.Add(" select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB ");
                mySql.Add(" where 1=1 order by XLYSB_XSXH,XLYSB_XLYSID");
                ds = tDatabase.OpenDataSet(mySql);
                e.DropDownItems.Clear();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //增加一个空白行
                    e.DropDownItems.Add(new ListItem("", ""));
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        e.DropDownItems.Add(new ListItem(ds.Tables[0].Rows[i]["XLYSB_XLYSMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLYSB_XLYSID"].ToString().Trim()));
                    }
                }
            }


        }

        /// <summary>
        /// Highlights key cells when the CPCF, CPSLCF or GGSLCF cell text, trimmed, equals "Y". The
        /// flags add up: CPSLCF also marks BJSL, and GGSLCF marks the spec and BJSL cells. The base
        /// handler runs afterwards.
        /// </summary>
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if ((grdXLBJDMX.GetCellByFieldName("CPCF", e.Row).Text.Trim()).Equals("Y"))
                {
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_XLXHID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_XLGGID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_XLBZID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_DYDJID", e.Row).Attributes["BackColor"] = "#87CEFA";

                }

                if ((grdXLBJDMX.GetCellByFieldName("CPSLCF", e.Row).Text.Trim()).Equals("Y"))
                {
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_XLXHID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_XLGGID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_XLBZID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_DYDJID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_BJSL", e.Row).Attributes["BackColor"] = "#87CEFA";
                }

                if ((grdXLBJDMX.GetCellByFieldName("GGSLCF", e.Row).Text.Trim()).Equals("Y"))
                {
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_XLGGID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdXLBJDMX.GetCellByFieldName("XLXSBJDMX_BJSL", e.Row).Attributes["BackColor"] = "#87CEFA";
                }

            }

            base.Grid_RowDataBound(sender, e);
        }

        private void InitControls()
        {
        }

        /// <summary>
        /// True only when the module number, converted from the string, is active and the current
        /// user's right on it has Open set.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            int iUMID;
            iUMID = CMISproConvert.StrToInt(sUMID);

            UserRight CurUserRight;
            CurUserRight = OpRightUtils.GetUserRight(CurSession.UserId, iUMID);

            return (DSActiveModule.IsActiveModule(iUMID) && CurUserRight.Open);
        }

        //按来源表查询与指定值匹配的另一属性取值,根据来源不同按两种情况查询
        private List<string> GetBJCPValue_XLXSCLQDorXLXSJGBMX(string sXLXHID, string sXLGGID, string sValue, string sJGBID, string sLY)
        {
            // The sLY argument names the source table and the column whose value is given, and the
            // query returns the other column. For example, "XLXSCLQD_DYDJID" selects
            // XLXSCLQD_XLBZID where the DYDJID equals sValue. An unrecognised column adds "1<>1",
            // which returns no rows. A table name that matches neither source skips querying, so
            // the list is empty.
            List<string> li_BJCPValue = new List<string>();
            li_BJCPValue.Clear();
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(tDatabase);
            tSql.Clear();
            DataSet dsBJCPValue = new DataSet();

            if (sLY.Contains("XLXSCLQD"))
            {
                tSql.Clear();
                if (sLY.Contains("XLXSCLQD_DYDJID"))
                {
                    tSql.Add("       SELECT  XLXSCLQD_XLBZID FROM XLXSCLQD");
                }
                else if (sLY.Contains("XLXSCLQD_XLBZID"))
                {
                    tSql.Add("       SELECT  XLXSCLQD_DYDJID FROM XLXSCLQD");
                }
                else
                {
                    tSql.Add("       SELECT  XLXSCLQD_DYDJID FROM XLXSCLQD");
                }
                tSql.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID");
                tSql.Add("           WHERE 1=1 and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");

                if (sLY.Contains("XLXSCLQD_DYDJID"))
                {
                    tSql.Add("     and  XLXSCLQD_DYDJID=:pDYDJID ");
                    // An empty sValue is sent as a single space instead of an empty string.
                    tSql.ParamByName("pDYDJID").Value = sValue.Equals("") ? " " : sValue;
                }
                else if (sLY.Contains("XLXSCLQD_XLBZID"))
                {
                    tSql.Add("     and  XLXSCLQD_XLBZID=:pXLBZID ");
                    tSql.ParamByName("pXLBZID").Value = sValue;
                }
                else
                {
                    tSql.Add("    and  1<> 1 ");
                }
                tSql.ParamByName("pXLXHID").Value = sXLXHID;
                tSql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                dsBJCPValue = tDatabase.OpenDataSet(tSql);
            }
            else if (sLY.Contains("XLXSJGBMX"))
            {
                tSql.Clear();
                if (sLY.Contains("XLXSJGBMX_DYDJID"))
                {
                    tSql.Add("       SELECT  XLXSJGBMX_XLBZID FROM XLXSJGBMX ");
                }
                else if (sLY.Contains("XLXSJGBMX_XLBZID"))
                {
                    tSql.Add("       SELECT  XLXSJGBMX_DYDJID FROM XLXSJGBMX ");
                }
                else
                {
                    tSql.Add("       SELECT  XLXSJGBMX_DYDJID FROM XLXSJGBMX ");
                }
                tSql.Add("       LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX3 ON XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                tSql.Add("       WHERE 1=1 and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                // The price-table restriction applies only to the XLXSJGBMX source; the XLXSCLQD
                // branch ignores sJGBID and filters on XLXSCLQD_WPID instead.
                tSql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));

                if (sLY.Contains("XLXSJGBMX_DYDJID"))
                {
                    tSql.Add("     and  XLXSJGBMX_DYDJID=:pDYDJID ");
                    tSql.ParamByName("pDYDJID").Value = sValue.Equals("") ? " " : sValue;
                }
                else if (sLY.Contains("XLXSJGBMX_XLBZID"))
                {
                    tSql.Add("      and  XLXSJGBMX_XLBZID=:pXLBZID ");
                    tSql.ParamByName("pXLBZID").Value = sValue;
                }
                else
                {
                    tSql.Add("    and  1<> 1 ");
                }
                tSql.ParamByName("pXLXHID").Value = sXLXHID;
                tSql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                dsBJCPValue = tDatabase.OpenDataSet(tSql);


            }

            // Keeps each value once, in the order first seen; returns an empty list when there are
            // no rows.
            if (dsBJCPValue != null && dsBJCPValue.Tables.Count > 0 && dsBJCPValue.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsBJCPValue.Tables[0].Rows.Count; i++)
                {
                    if (!li_BJCPValue.Contains(dsBJCPValue.Tables[0].Rows[i][0].ToString().Trim()))
                    {
                        li_BJCPValue.Add(dsBJCPValue.Tables[0].Rows[i][0].ToString().Trim());
                    }
                }
            }
            return li_BJCPValue;
        }


    }
}
