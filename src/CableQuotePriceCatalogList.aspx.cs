/*
 * Lists the XLXSCLHQFD rows of the BJCLID passed as page parameter SelBJCLID. A row double-click
 * moves JGBID assignments of configuration JGBPZDH onto or off the selected CLHQDH, all inside one
 * DBERP transaction. Page_Load wires the grid and entities into the SingleGridBase base and loads
 * data on the first request. Master_OnStandardQuery and moduleGV_PageIndexChanging both empty the
 * entity query and bind the grid to GetSQL_ds, which adds a JGBXX column listing the JGBIDs tied
 * to each CLHQDH. grdHQFD_RowDoubleClick uses GetdsGrid to decide whether to act, compares the
 * selected CLHQDH's JGBIDs with its neighbours', and updates XLXSJGBPZJGB, XLXSJGB and
 * XLXSJGBCLHQFD. It then reloads the grid, commits, and notifies the cache for XLXSJGB.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.DAL;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.Client;
using BraraRia.N_MODEL;

using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Builds on SingleGridBase: overrides its standard query and page-change handlers and calls
    /// its InitPage, InitEntityByCondition and ShowMessage.
    /// </summary>
    public class CableQuotePriceCatalogList : SingleGridBase
    {
        /// <summary>
        /// Grid bound to the GetSQL_ds result; its DataKeys column XLXSCLHQFD_CLHQDH is how the
        /// double-click handler finds the selected row.
        /// </summary>
        protected gtGridView QuoteGrid;
        /// <summary>
        /// Entity handed to the base as CurEntity; its QuerySelSql is replaced with an empty select
        /// before each standard query or page change, and it performs the grid binding.
        /// </summary>
        private PriceCatalogEntity entity = new PriceCatalogEntity();
        /// <summary>
        /// Query entity handed to the base as CurQueryEntity; its trimmed JGBID field is the
        /// optional filter used by GetSQL_ds and the double-click handler, and an empty value means
        /// no filter.
        /// </summary>
        private PriceTableQuery queryentity = new PriceTableQuery();

        /// <summary>
        /// Hides the inherited Master with a typed cast so the button switches in Page_Load can be
        /// set; the cast throws InvalidCastException if the master is not a MasterSingleGrid.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// Runs on every request, so the base settings are in place on postbacks too; only the
        /// initial data load is limited to the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860036;
            UMName = "线缆销售报价价格目录配置";
            this.CurMaster = this.Master;
            this.ModuleGV = this.QuoteGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = queryentity;
            PageHeight = 600;
            PageWidth = 750;
            this.sQueryURLTarget = "JGBPZ_CLHQTZQuery.aspx";
            // Must match the first column selected in GetSQL_ds; grdHQFD_RowDoubleClick reads the
            // selected row's value through DataKeys by this name.
            this.DataKeyNames = new string[] { "XLXSCLHQFD_CLHQDH" };

            // The master's new, copy, edit, view, delete and print buttons are all disabled, so
            // the only data change this page makes is through the row double-click.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnablePrintBtn = false;

            // The four price columns share the decimal places of XLBJDUtils.BJCLPriceDecimal; the
            // field names must match the columns selected in GetSQL_ds.
            this.QuoteGrid.FindColumnExByFieldName("XLXSCLHQFD_HSJGS").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            this.QuoteGrid.FindColumnExByFieldName("XLXSCLHQFD_HSJGZ").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            this.QuoteGrid.FindColumnExByFieldName("XLXSCLHQFD_CLJGS").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            this.QuoteGrid.FindColumnExByFieldName("XLXSCLHQFD_CLJGZ").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            this.InitPage();
            // Assigned after InitPage, so any client double-click script InitPage gave the grid is
            // replaced by one that returns false.
            base.ModuleGV.OnClientDblClick = "return false;";

            if (!IsPostBack)
            {
                // Loads the grid once on the first request; in this class later reloads come from
                // a query, a page change or the double-click handler.
                Master_OnStandardQuery(null, null);
            }


            //页面定位参数
            TPageParams ps = new TPageParams();
            // Both values are copied, right-trimmed, from the incoming page parameters into
            // QueryPageParam for the base page.
            ps.AddString("MXBH", PageParam.GetRTrimString("MXBH"));
            ps.AddString("JGBPZDH", PageParam.GetRTrimString("JGBPZDH"));
            this.QueryPageParam = ps;
        }

        /// <summary>
        /// Runs the base standard query against a select that never returns rows, so the entity
        /// itself loads nothing, then binds the grid to the GetSQL_ds dataset instead.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // Runs before GetSQL_ds, which reads JGBID from the query entity.
            base.InitEntityByCondition();
            // '1<>1' is never true, so the base query yields no rows and the grid's data comes
            // only from GetSQL_ds below.
            entity.EntityTable.QuerySelSql = "select 1 from XLXSCLHQFD where 1<>1";
            base.Master_OnStandardQuery(sender, e);

            DataSet ds = GetSQL_ds();
            // Two GridDataBind calls: the first with the session, the second with the table and
            // its row count; GetSQL_ds returns every row at once, so that count is the full row
            // count.
            entity.GridDataBind(QuoteGrid, tSession);
            entity.GridDataBind(QuoteGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            this.QuoteGrid.DataSource = ds;
        }

        /// <summary>
        /// Same flow as Master_OnStandardQuery for a page change; grdHQFD_RowDoubleClick also calls
        /// it with null arguments to reload after its updates, so the base method receives a null
        /// GridViewPageEventArgs there.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            base.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = "select 1 from XLXSCLHQFD where 1<>1";
            base.moduleGV_PageIndexChanging(sender, e);

            // Clears the selection so an old SelectedIndex does not point at a different row after
            // paging or after the double-click reload.
            this.QuoteGrid.SelectedIndex = -1;

            DataSet ds = GetSQL_ds();
            entity.GridDataBind(QuoteGrid, tSession);
            entity.GridDataBind(QuoteGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            this.QuoteGrid.DataSource = ds;
        }


        /// <summary>
        /// Returns every XLXSCLHQFD row of SelBJCLID ordered by XLXSCLHQFD_HSJGS, plus a JGBXX
        /// column with the JGBIDs and XLXSJGB_JGBMC names that configuration JGBPZDH ties to each
        /// CLHQDH. A second query fetches those ties, which are folded into a dictionary keyed by
        /// trimmed CLHQDH and copied onto matching rows.
        /// </summary>
        private DataSet GetSQL_ds()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // The key column comes first, then the four price columns formatted in Page_Load.
            SQL.Add("select XLXSCLHQFD_CLHQDH,XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ,XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ");
            SQL.Add(" from XLXSCLHQFD");
            SQL.Add(" where XLXSCLHQFD_BJCLID=:pBJCLID");
            SQL.Add(" order by XLXSCLHQFD_HSJGS ");

            SQL.ParamByName("pBJCLID").Value = PageParam.GetRTrimString("SelBJCLID");

            DataSet ds_CLHQ = dberp.OpenDataSet(SQL);
            // The added column is a string column and stays DBNull for rows whose CLHQDH has no
            // tied JGBID.
            ds_CLHQ.Tables[0].Columns.Add("JGBXX");

            //获取条件中的价格表ID
            string sCondJGBID = this.queryentity.FieldByName("JGBID").Value.Trim();

            // The same SqlBuilder is reused, so Clear drops the first statement; parameters are
            // set by name after the whole text is built.
            SQL.Clear();
            SQL.Add("select distinct XLXSJGBPZCLHQFD_CLHQDH,XLXSJGBPZJGB_JGBID,XLXSJGB_JGBMC");
            SQL.Add(" from XLXSJGBPZCLHQFD,XLXSJGBPZJGB");
            // The left join keeps ties whose JGBID has no XLXSJGB row under MXBH; their name is
            // then empty, giving entries like 'A|'.
            SQL.Add(" left join XLXSJGB on XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=XLXSJGBPZJGB_JGBID");
            SQL.Add(" where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
            SQL.Add("   and XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
            SQL.Add("   and XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH");
            SQL.Add("   and XLXSJGBPZCLHQFD_BJCLID=:pBJCLID");
            // Null or blank JGBIDs are excluded, so JGBXX lists only assigned JGBIDs.
            SQL.Add("   and isnull(XLXSJGBPZJGB_JGBID,' ')<>' '");
            //当有查询条件时，价格表ID有赋值，按传进价格表ID过滤
            if (!sCondJGBID.Trim().Equals(""))
            {
                SQL.Add("   and isnull(XLXSJGBPZJGB_JGBID,' ') = :pJGBID ");
                SQL.ParamByName("pJGBID").Value = sCondJGBID;
            }

            SQL.Add(" order by XLXSJGBPZCLHQFD_CLHQDH,XLXSJGBPZJGB_JGBID");

            SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
            SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
            SQL.ParamByName("pBJCLID").Value = PageParam.GetRTrimString("SelBJCLID");

            DataSet ds_jgb = dberp.OpenDataSet(SQL);

            // Maps trimmed CLHQDH to 'JGBID|name' pairs joined by commas; e.g. rows (01,A,X) and
            // (01,B,Y) give '01' -> 'A|X,B|Y', in the query's JGBID order.
            Dictionary<string, string> dic_jgbxx = new Dictionary<string, string>();

            for (int ii = 0; ii < ds_jgb.Tables[0].Rows.Count; ii++)
            {
                string sclhqdh = ds_jgb.Tables[0].Rows[ii]["XLXSJGBPZCLHQFD_CLHQDH"].ToString().Trim();
                string sjgbid = ds_jgb.Tables[0].Rows[ii]["XLXSJGBPZJGB_JGBID"].ToString().Trim();
                string sjgbmc = ds_jgb.Tables[0].Rows[ii]["XLXSJGB_JGBMC"].ToString().Trim();

                if (dic_jgbxx.ContainsKey(sclhqdh))
                {
                    dic_jgbxx[sclhqdh] = dic_jgbxx[sclhqdh].Trim() + "," + sjgbid + "|" + sjgbmc;
                }
                else
                {
                    dic_jgbxx.Add(sclhqdh, sjgbid + "|" + sjgbmc);
                }
            }

            for (int ii = 0; ii < ds_CLHQ.Tables[0].Rows.Count; ii++)
            {
                DataRow DR = ds_CLHQ.Tables[0].Rows[ii];

                // Both sides are trimmed, so padded CLHQDH values still match the dictionary keys.
                if (dic_jgbxx.ContainsKey(DR["XLXSCLHQFD_CLHQDH"].ToString().Trim()))
                {
                    DR["JGBXX"] = dic_jgbxx[DR["XLXSCLHQFD_CLHQDH"].ToString().Trim()];
                }
            }

            return ds_CLHQ;
        }

        /// <summary>
        /// Returns the trimmed XLXSJGB_JGBMC for the MXBH and JGBID, or an empty string when no row
        /// exists; the double-click handler uses it to fill XLXSJGBPZJGB_JGBMC. It gets its
        /// database through TContextDatabases.GetDatabase itself rather than taking the caller's.
        /// </summary>
        private string GetJGBMC(string sMXBH, string sJGBID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Add("select XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
            SQL.ParamByName("pMXBH").Value = sMXBH;
            SQL.ParamByName("pJGBID").Value = sJGBID;

            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0]["XLXSJGB_JGBMC"].ToString().Trim();
            else
                return "";
        }

        /// <summary>
        /// 获取价格表配置单中已配置的价格表ID
        /// </summary>
        /// <param name="dsGrid">查询结果ds</param>
        /// <param name="dberp">数据库操作对象</param>
        /// <param name="SQL">数据库操作对象</param>
        /// <param name="sJGBID">价格表ID</param>
        /// <param name="sJGBPZDH">价格表配置单号</param>
        private void GetdsGrid(ref DataSet dsGrid, TDatabase dberp, SqlBuilder SQL, string sMXBH, string sJGBID, string sJGBPZDH)
        {
            // Fills dsGrid with the distinct non-blank JGBIDs of configuration sJGBPZDH, limited
            // to sJGBID when that is not empty; the caller only counts the rows. sJGBID must not
            // be null, since Equals is called on it.
            SQL.Clear();
            if(sJGBID.Equals(""))
            {
                SQL.Add("SELECT XLXSJGBPZJGB_JGBID FROM XLXSJGBPZJGB  ");
                // After the group by, the left join on XLXSJGB neither filters nor multiplies
                // rows, so the row count equals the number of distinct JGBIDs.
                SQL.Add("    left join XLXSJGB on XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=XLXSJGBPZJGB_JGBID ");
                SQL.Add("   where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and isnull(XLXSJGBPZJGB_JGBID,' ')<>' ' ");
                SQL.Add("   group by XLXSJGBPZJGB_JGBID ");
                SQL.Add("   order by XLXSJGBPZJGB_JGBID ");

                SQL.ParamByName("pJGBPZDH").Value = sJGBPZDH;
                SQL.ParamByName("pMXBH").Value = sMXBH;
            }
            else
            {
                SQL.Add("SELECT XLXSJGBPZJGB_JGBID FROM XLXSJGBPZJGB  ");
                SQL.Add("    left join XLXSJGB on XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=XLXSJGBPZJGB_JGBID ");
                SQL.Add("   where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and isnull(XLXSJGBPZJGB_JGBID,' ')<>' ' ");
                SQL.Add("   and XLXSJGBPZJGB_JGBID = :pJGBID ");
                SQL.Add("   group by XLXSJGBPZJGB_JGBID ");
                SQL.Add("   order by XLXSJGBPZJGB_JGBID ");

                SQL.ParamByName("pMXBH").Value = sMXBH;
                SQL.ParamByName("pJGBPZDH").Value = sJGBPZDH;
                SQL.ParamByName("pJGBID").Value = sJGBID;

            }
            // dsGrid is replaced by the new result, so the DataSet passed in by the caller is
            // discarded.
            dsGrid = dberp.OpenDataSet(SQL);
        }


        /// <summary>
        /// Moves JGBID assignments between the selected CLHQDH of SelBJCLID and its neighbours in
        /// configuration JGBPZDH. If the selected CLHQDH has no JGBID, it takes the previous
        /// CLHQDH's JGBIDs (or the next one's) and assigns them to every matching CLHQZH. If it has
        /// JGBIDs and at most one neighbour does, they are removed from its CLHQZH rows. Either way
        /// the XLXSJGBCLHQFD rows of each affected JGBID are rebuilt.
        /// </summary>
        protected void grdHQFD_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            #region
            // Runs before the JGBID condition is read from the query entity.
            base.InitEntityByCondition();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            string sSql = "";
            DataSet dsDD = new DataSet();

            string sJGBIDCond = this.queryentity.FieldByName("JGBID").Value.Trim();

            DataSet dsGrid = new DataSet();
            GetdsGrid(ref dsGrid, dberp,SQL,PageParam.GetRTrimString("MXBH"), sJGBIDCond, PageParam.GetRTrimString("JGBPZDH"));
            // With no JGBID condition this is the number of distinct JGBIDs in the configuration;
            // with one it is 0 or 1.
            double n1 = dsGrid.Tables[0].Rows.Count;
            // With no JGBID condition the handler acts only when the configuration has zero or one
            // JGBID; with two or more it returns before any transaction starts.
            if (sJGBIDCond.Equals("") && n1 > 1)
                //当查询条件下价格表ID为空 只有一个配置单时 直接处理一个 若配置单有多个直接返回
            {
                return;
            }

            // Requires a selected row: a SelectedIndex of -1, as set after paging, makes the
            // DataKeys indexer throw, and this line is outside the try block.
            string sHQDH = this.QuoteGrid.DataKeys[this.QuoteGrid.SelectedIndex]["XLXSCLHQFD_CLHQDH"].ToString().Trim();
            string s_sHQDH = "";//选择行号的上一级行号
            string x_sHQDH = "";//选择行号的下一级行号

            // '00' and 'ZZ' are treated as the two ends: the neighbour below '00' is set to 'ZZ'
            // and the one above 'ZZ' to '00' without calling MaterialQuoteRangeEntity.Transform.
            if (!sHQDH.Equals("00"))
            {
                s_sHQDH = MaterialQuoteRangeEntity.Transform(sHQDH, -1);
            }
            else
                s_sHQDH = "ZZ";

            if (!sHQDH.Equals("ZZ"))
            {
                x_sHQDH = MaterialQuoteRangeEntity.Transform(sHQDH, 1);
            }
            else
                x_sHQDH = "00";

            // Every write below runs in this transaction. Each early return commits or rolls back
            // before leaving, and any exception, including the one thrown for a JGBID in use,
            // rolls everything back in the catch.
            try
            {
                dberp.BeginTrans();

                string s_jgbid = "";
                SQL.Clear();//先查出该行情组 配置的价格表ids
                SQL.Add("select distinct XLXSJGBPZCLHQFD_CLHQDH,XLXSJGBPZJGB_JGBID");
                SQL.Add(" from XLXSJGBPZCLHQFD,XLXSJGBPZJGB");
                SQL.Add(" where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
                SQL.Add("   and XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                SQL.Add("   and XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH");
                SQL.Add("   and XLXSJGBPZCLHQFD_BJCLID=:pBJCLID");
                SQL.Add("   and isnull(XLXSJGBPZJGB_JGBID,' ')<>' '");
                SQL.Add("   and XLXSJGBPZCLHQFD_CLHQDH=:pCLHQDH");
                //当有查询条件时，价格表ID有赋值，按传进价格表ID过滤
                if (!sJGBIDCond.Trim().Equals(""))
                {
                    SQL.Add("   and isnull(XLXSJGBPZJGB_JGBID,' ') = :pJGBID ");
                    SQL.ParamByName("pJGBID").Value = sJGBIDCond;
                }

                SQL.Add(" order by XLXSJGBPZCLHQFD_CLHQDH,XLXSJGBPZJGB_JGBID");

                SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                SQL.ParamByName("pBJCLID").Value = PageParam.GetRTrimString("SelBJCLID");
                SQL.ParamByName("pCLHQDH").Value = sHQDH;

                DataSet DStmp1 = dberp.OpenDataSet(SQL);
                for (int ii = 0; ii < DStmp1.Tables[0].Rows.Count; ii++)
                {
                    // Builds a comma list of the JGBIDs tied to the selected CLHQDH; e.g. A and B
                    // give 'A,B', and none gives an empty string.
                    s_jgbid = s_jgbid + DStmp1.Tables[0].Rows[ii]["XLXSJGBPZJGB_JGBID"].ToString().Trim() + ",";
                }
                s_jgbid = s_jgbid.TrimEnd(',');

                string s_jgbid_y = "";//上一级行情组使用的价格表
                // Skipped when Transform returned an empty string, leaving s_jgbid_y empty;
                // otherwise it is the same query for the previous CLHQDH.
                if (!s_sHQDH.Trim().Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("select distinct XLXSJGBPZCLHQFD_CLHQDH,XLXSJGBPZJGB_JGBID");
                    SQL.Add(" from XLXSJGBPZCLHQFD,XLXSJGBPZJGB");
                    SQL.Add(" where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
                    SQL.Add("   and XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                    SQL.Add("   and XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH");
                    SQL.Add("   and XLXSJGBPZCLHQFD_BJCLID=:pBJCLID");
                    SQL.Add("   and isnull(XLXSJGBPZJGB_JGBID,' ')<>' '");
                    //当有查询条件时，价格表ID有赋值，按传进价格表ID过滤
                    if (!sJGBIDCond.Trim().Equals(""))
                    {
                        SQL.Add("   and isnull(XLXSJGBPZJGB_JGBID,' ') = :pJGBID ");
                        SQL.ParamByName("pJGBID").Value = sJGBIDCond;
                    }
                    SQL.Add("   and XLXSJGBPZCLHQFD_CLHQDH=:pCLHQDH");
                    SQL.Add(" order by XLXSJGBPZCLHQFD_CLHQDH,XLXSJGBPZJGB_JGBID");

                    SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                    SQL.ParamByName("pBJCLID").Value = PageParam.GetRTrimString("SelBJCLID");
                    SQL.ParamByName("pCLHQDH").Value = s_sHQDH;

                    DStmp1 = dberp.OpenDataSet(SQL);
                    for (int ii = 0; ii < DStmp1.Tables[0].Rows.Count; ii++)
                    {
                        s_jgbid_y = s_jgbid_y + DStmp1.Tables[0].Rows[ii]["XLXSJGBPZJGB_JGBID"].ToString().Trim() + ",";
                    }
                    s_jgbid_y = s_jgbid_y.TrimEnd(',');
                }

                string s_jgbid_x = "";//下一级行情组使用的价格表
                // Same query for the next CLHQDH, giving s_jgbid_x.
                if (!x_sHQDH.Trim().Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("select distinct XLXSJGBPZCLHQFD_CLHQDH,XLXSJGBPZJGB_JGBID");
                    SQL.Add(" from XLXSJGBPZCLHQFD,XLXSJGBPZJGB");
                    SQL.Add(" where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
                    SQL.Add("   and XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                    SQL.Add("   and XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH");
                    SQL.Add("   and XLXSJGBPZCLHQFD_BJCLID=:pBJCLID");
                    SQL.Add("   and isnull(XLXSJGBPZJGB_JGBID,' ')<>' '");
                    //当有查询条件时，价格表ID有赋值，按传进价格表ID过滤
                    if (!sJGBIDCond.Trim().Equals(""))
                    {
                        SQL.Add("   and isnull(XLXSJGBPZJGB_JGBID,' ') = :pJGBID ");
                        SQL.ParamByName("pJGBID").Value = sJGBIDCond;
                    }
                    SQL.Add("   and XLXSJGBPZCLHQFD_CLHQDH=:pCLHQDH");
                    SQL.Add(" order by XLXSJGBPZCLHQFD_CLHQDH,XLXSJGBPZJGB_JGBID");

                    SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                    SQL.ParamByName("pBJCLID").Value = PageParam.GetRTrimString("SelBJCLID");
                    SQL.ParamByName("pCLHQDH").Value = x_sHQDH;

                    DStmp1 = dberp.OpenDataSet(SQL);
                    for (int ii = 0; ii < DStmp1.Tables[0].Rows.Count; ii++)
                    {
                        s_jgbid_x = s_jgbid_x + DStmp1.Tables[0].Rows[ii]["XLXSJGBPZJGB_JGBID"].ToString().Trim() + ",";
                    }
                    s_jgbid_x = s_jgbid_x.TrimEnd(',');
                }

                // An empty s_jgbid means the selected CLHQDH has no JGBID yet, so JGBIDs are added
                // to it; otherwise they are removed from it.
                if (s_jgbid.Equals(""))
                {
                    string ss = s_jgbid_y;
                    // With no JGBID on either side there is nothing to take over; the transaction
                    // commits with no writes and the grid is not reloaded.
                    if (s_jgbid_y.Equals("") && s_jgbid_x.Equals(""))
                    {
                        dberp.CommitTrans();
                        return;
                    }

                    // The previous CLHQDH wins when both neighbours have JGBIDs; e.g. previous 'A'
                    // and next 'B' give ss = 'A'.
                    if (s_jgbid_y.Equals(""))
                    {
                        ss = s_jgbid_x;
                    }
                    #region 当前选中行情组 不存在配置价格表ID 选中行情组 空行情组
                    string[] SS = ss.Split(',');
                    for (int ii = 0; ii < SS.Length; ii++ )
                    {
                        #region 选中类型后 需同步其他价格配置单
                        // Finds every (BJCLID, CLHQDH) pair of this configuration whose CLHQZH is
                        // already assigned the current JGBID.
                        SQL.Clear();
                        SQL.Add("select distinct XLXSJGBPZCLHQFD_BJCLID,XLXSJGBPZCLHQFD_CLHQDH");
                        SQL.Add(" from XLXSJGBPZCLHQFD");
                        SQL.Add(" where XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                        SQL.Add("   and XLXSJGBPZCLHQFD_CLHQZH in (select XLXSJGBPZJGB_CLHQZH from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and XLXSJGBPZJGB_JGBID=:pJGBID)");
                        SQL.Add(" order by XLXSJGBPZCLHQFD_BJCLID");

                        SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                        SQL.ParamByName("pJGBID").Value = SS[ii].Trim();

                        DataSet dsBD = dberp.OpenDataSet(SQL);
                        if (dsBD.Tables[0].Rows.Count > 0)
                        {
                            // Maps each BJCLID to the comma list of its CLHQDH values; e.g. rows
                            // (M1,03), (M1,04), (M2,07) give M1 -> '03,04' and M2 -> '07'.
                            Dictionary<string, string> dic_bj = new Dictionary<string, string>();
                            for (int jj = 0; jj < dsBD.Tables[0].Rows.Count; jj++)
                            {
                                string sbjclid = dsBD.Tables[0].Rows[jj]["XLXSJGBPZCLHQFD_BJCLID"].ToString().Trim();
                                string sclhqdh = dsBD.Tables[0].Rows[jj]["XLXSJGBPZCLHQFD_CLHQDH"].ToString().Trim();

                                if (dic_bj.ContainsKey(sbjclid))
                                {
                                    dic_bj[sbjclid] = dic_bj[sbjclid] + "," + sclhqdh;
                                }
                                else
                                {
                                    dic_bj.Add(sbjclid, sclhqdh);
                                }
                            }
                            // SelBJCLID is then pinned to just the selected CLHQDH, replacing or
                            // adding its entry. The search below thus looks for CLHQZH values that
                            // hold sHQDH for SelBJCLID and one of the listed CLHQDH for every
                            // other BJCLID.
                            dic_bj[PageParam.GetRTrimString("SelBJCLID")] = sHQDH;
                            SQL.Clear();
                            // Builds a self-join of XLXSJGBPZCLHQFD with one alias (a0, a1, ...)
                            // per dictionary key. Each alias is tied to the configuration, its
                            // BJCLID (pBJCLID0, pBJCLID1, ...) and a CMISproDataBase.GetWhereEqual
                            // condition on its CLHQDH list. Every alias after a0 must share a0's
                            // CLHQZH. Alias count and kk both follow dic_bj.Keys, so they stay
                            // aligned.
                            SQL.Add("select " + "a0" + ".XLXSJGBPZCLHQFD_CLHQZH as UpdZH");
                            SQL.Add(" from ");
                            for (int jj = 0; jj < dic_bj.Keys.Count; jj++)
                            {
                                if (jj == 0)
                                    SQL.Add("XLXSJGBPZCLHQFD " + "a" + jj.ToString());
                                else
                                    SQL.Add(",XLXSJGBPZCLHQFD " + "a" + jj.ToString());
                            }
                            SQL.Add(" where 1=1 ");
                            int kk = 0;
                            foreach (string key in dic_bj.Keys)
                            {
                                SQL.Add(" and " + "a" + kk.ToString() + ".XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                                SQL.Add(" and " + "a" + kk.ToString() + ".XLXSJGBPZCLHQFD_BJCLID=:pBJCLID" + kk.ToString() + " and " + CMISproDataBase.GetWhereEqual("a" + kk.ToString() + ".XLXSJGBPZCLHQFD_CLHQDH", dic_bj[key]));
                                SQL.ParamByName("pBJCLID" + kk.ToString()).Value = key;
                                if (kk > 0)
                                {
                                    SQL.Add(" and " + "a0" + ".XLXSJGBPZCLHQFD_CLHQZH=" + "a" + kk.ToString() + ".XLXSJGBPZCLHQFD_CLHQZH ");
                                }
                                kk++;
                            }
                            SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                            DataSet dsBTc = dberp.OpenDataSet(SQL);

                            for (int jj = 0; jj < dsBTc.Tables[0].Rows.Count; jj++)
                            {
                                string sUpdZH = dsBTc.Tables[0].Rows[jj]["UpdZH"].ToString().Trim();

                                // With CPMLLX 'Y' the CLHQZH is updated only after
                                // PriceTableConfig.GetJGCIDS leaves sMsg1 empty; a non-empty
                                // message ends the whole handler.
                                if (PageParam.GetRTrimString("CPMLLX").Equals("Y"))
                                {
                                    //检查 这个价格表 的产品目录结构是否有变动
                                    string sMsg1 = "";
                                    // ss1 is a comma list of JGCIDS for CLHQZH sUpdZH, and sMsg1
                                    // is filled through ref.
                                    string ss1 = PriceTableConfig.GetJGCIDS(dberp, SQL, PageParam.GetRTrimString("JGBPZDH"), sUpdZH, PageParam.GetRTrimString("CPMLIDS"), PageParam.GetRTrimString("BJCLIDS"), ref sMsg1);

                                    if (sMsg1.Equals(""))
                                    {
                                        //判断价格表中是否已有该产品目录
                                        #region 添加入产品目录表
                                        //需要对价格表中的产品目录结构进行判断 是否需要进行修改
                                        SQL.Clear();
                                        SQL.Add("select XLXSJGB_JGCIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                                        SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                                        SQL.ParamByName("pJGBID").Value = SS[ii].Trim();
                                        DataSet dsJGB = dberp.OpenDataSet(SQL);
                                        if (dsJGB.Tables[0].Rows.Count > 0)
                                        {
                                            string s_JGCIDS = dsJGB.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                                            string s1_JGCIDS = s_JGCIDS;

                                            string[] sJGCIDS = ss1.Split(',');
                                            for (int k = 0; k < sJGCIDS.Length; k++)
                                            {
                                                // Wrapping both sides in commas makes the check
                                                // match whole items only; e.g. existing 'A,B' and
                                                // ss1 'B,C' give 'A,B,C', and an empty existing
                                                // value takes the first new item without a leading
                                                // comma.
                                                string ssJGCIDS = "," + s1_JGCIDS + ",";
                                                if (!ssJGCIDS.Contains("," + sJGCIDS[k].Trim() + ","))
                                                {
                                                    if (s1_JGCIDS.Equals(""))
                                                        s1_JGCIDS = sJGCIDS[k].Trim();
                                                    else
                                                        s1_JGCIDS = s1_JGCIDS + "," + sJGCIDS[k].Trim();
                                                }
                                            }

                                            // XLXSJGB is written only when at least one new item
                                            // was appended.
                                            if (!s1_JGCIDS.Equals(s_JGCIDS))
                                            {
                                                SQL.Clear();
                                                SQL.Add("update XLXSJGB set XLXSJGB_JGCIDS=:pJGCIDS where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                                                SQL.ParamByName("pJGCIDS").Value = s1_JGCIDS;
                                                SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                                                SQL.ParamByName("pJGBID").Value = SS[ii].Trim();
                                                dberp.ExecSQL(SQL);
                                            }
                                        }
                                        #endregion 添加入产品目录表

                                        SQL.Clear();
                                        // Assigns the JGBID and its name from GetJGBMC to every
                                        // XLXSJGBPZJGB row of this CLHQZH in the configuration.
                                        SQL.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=:pJGBID,XLXSJGBPZJGB_JGBMC=:pJGBMC where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and XLXSJGBPZJGB_CLHQZH=:pCLHQZH ");
                                        SQL.ParamByName("pJGBID").Value = SS[ii].Trim();
                                        SQL.ParamByName("pJGBMC").Value = GetJGBMC(PageParam.GetRTrimString("MXBH"), SS[ii].Trim());
                                        SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                                        SQL.ParamByName("pCLHQZH").Value = sUpdZH;
                                        dberp.ExecSQL(SQL);
                                    }
                                    else
                                    {
                                        // The message is shown, and the work done so far in this
                                        // transaction is rolled back before returning.
                                        ShowMessage(sMsg1);
                                        dberp.RollbackTrans();
                                        return;
                                    }
                                }
                                else
                                {
                                    // Without CPMLLX 'Y' the CLHQZH gets the JGBID and name
                                    // directly, with no JGCIDS check.
                                    SQL.Clear();
                                    SQL.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=:pJGBID,XLXSJGBPZJGB_JGBMC=:pJGBMC");
                                    SQL.Add(" where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
                                    SQL.Add("   and XLXSJGBPZJGB_CLHQZH=:pCLHQZH");
                                    SQL.ParamByName("pJGBID").Value = SS[ii].Trim();
                                    SQL.ParamByName("pJGBMC").Value = GetJGBMC(PageParam.GetRTrimString("MXBH"), SS[ii].Trim());
                                    SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                                    SQL.ParamByName("pCLHQZH").Value = sUpdZH;
                                    dberp.ExecSQL(SQL);
                                }
                            }
                        }
                        #endregion
                        #region 改价格表ID 对应行号  选中价格表的 行情档次
                        // Runs for each JGBID even when no CLHQZH was found above; XLXSJGB_CPMLID
                        // is set only where it is null or blank, so an existing value is kept.
                        SQL.Clear();
                        SQL.Add("update XLXSJGB set XLXSJGB_CPMLID=:pCPMLID where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID and isnull(XLXSJGB_CPMLID,' ')=' '");
                        SQL.ParamByName("pCPMLID").Value = PageParam.GetRTrimString("CPMLID");
                        SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        SQL.ParamByName("pJGBID").Value = SS[ii].Trim();
                        dberp.ExecSQL(SQL);

                        // Delete then insert rebuilds this JGBID's XLXSJGBCLHQFD rows from the
                        // current assignments, so it must follow the CLHQZH updates above in the
                        // same transaction.
                        SQL.Clear();
                        SQL.Add("delete from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
                        SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        SQL.ParamByName("pJGBID").Value = SS[ii].Trim();
                        dberp.ExecSQL(SQL);

                        SQL.Clear();
                        // For each BJCLID under the JGBID, the lowest CLHQDH supplies HSJGS and
                        // CLJGS and the highest supplies HSJGZ and CLJGZ. E.g. a BJCLID spanning
                        // 03 to 05 takes its start values from XLXSCLHQFD row 03 and its end
                        // values from row 05. The left joins leave a value null when no row
                        // matches.
                        SQL.Add("insert into XLXSJGBCLHQFD(XLXSJGBCLHQFD_MXBH,XLXSJGBCLHQFD_JGBID,XLXSJGBCLHQFD_BJCLID,XLXSJGBCLHQFD_HSJGS,XLXSJGBCLHQFD_HSJGZ,XLXSJGBCLHQFD_CLJGS,XLXSJGBCLHQFD_CLJGZ,");
                        SQL.Add("                          XLXSJGBCLHQFD_WHR,XLXSJGBCLHQFD_WHRID,XLXSJGBCLHQFD_WHSJ) ");
                        SQL.Add("select :pMXBH,:pJGBID,BJCLID,a1.XLXSCLHQFD_HSJGS as HSJGS,a2.XLXSCLHQFD_HSJGZ as HSJGZ,a1.XLXSCLHQFD_CLJGS as CLJGS,a2.XLXSCLHQFD_CLJGZ as CLJGZ,");
                        SQL.Add("       :pWHR,:pWHRID,:pWHSJ ");
                        SQL.Add(" from");
                        SQL.Add(" (");
                        SQL.Add("  select XLXSJGBPZCLHQFD_BJCLID as BJCLID,");
                        SQL.Add("     min(XLXSJGBPZCLHQFD_CLHQDH) as CLHQDH1,max(XLXSJGBPZCLHQFD_CLHQDH) as CLHQDH2");
                        SQL.Add("    from XLXSJGBPZJGB,XLXSJGBPZCLHQFD");
                        SQL.Add("  where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
                        SQL.Add("    and XLXSJGBPZJGB_JGBID=:pJGBID");
                        SQL.Add("    and XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                        SQL.Add("    and XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH");
                        SQL.Add("  group by XLXSJGBPZCLHQFD_BJCLID");
                        SQL.Add(" ) a ");

                        SQL.Add(" left join XLXSCLHQFD a1 on a1.XLXSCLHQFD_BJCLID=a.BJCLID and a1.XLXSCLHQFD_CLHQDH=a.CLHQDH1");
                        SQL.Add(" left join XLXSCLHQFD a2 on a2.XLXSCLHQFD_BJCLID=a.BJCLID and a2.XLXSCLHQFD_CLHQDH=a.CLHQDH2");

                        SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        SQL.ParamByName("pJGBID").Value = SS[ii].Trim();
                        // Maintainer name and id come from tSession, and the time from the server
                        // clock.
                        SQL.ParamByName("pWHR").Value = tSession.UserName;
                        SQL.ParamByName("pWHRID").Value = tSession.UserId;
                        SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                        dberp.ExecSQL(SQL);
                        #endregion 改价格表ID 对应行号  选中价格表的 行情档次
                    }
                    #endregion 当选中行号没有价格ID时 
                }
                else
                {
                    // When both neighbours have JGBIDs, the selected CLHQDH sits between assigned
                    // ones; the handler commits without changes and returns.
                    if (!s_jgbid_y.Equals("") && !s_jgbid_x.Equals(""))
                    {
                        dberp.CommitTrans();
                        return;
                    }
                    #region 当前选中行情组 原先价格表ID不是空行情组
                    // Each JGBID of the selected CLHQDH is removed from the CLHQZH rows that hold
                    // that CLHQDH for SelBJCLID.
                    string[] ss = s_jgbid.Split(',');
                    for (int ii = 0; ii < ss.Length; ii++)
                    {
                        #region 修改 价格表后 对应的其他价格配置单也要做处理
                        SQL.Clear();
                        // Finds the CLHQZH values of this configuration that hold sHQDH for
                        // SelBJCLID and carry the current JGBID.
                        SQL.Add("select XLXSJGBPZJGB_CLHQZH as UpdZH");
                        SQL.Add(" from XLXSJGBPZJGB,XLXSJGBPZCLHQFD");
                        SQL.Add(" where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
                        SQL.Add("   and XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                        SQL.Add("   and XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH");
                        SQL.Add("   and XLXSJGBPZCLHQFD_BJCLID=:pBJCLID");
                        SQL.Add("   and XLXSJGBPZCLHQFD_CLHQDH=:pCLHQDH");
                        SQL.Add("   and XLXSJGBPZJGB_JGBID=:pJGBID");

                        SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                        SQL.ParamByName("pBJCLID").Value = PageParam.GetRTrimString("SelBJCLID");
                        SQL.ParamByName("pCLHQDH").Value = sHQDH;
                        SQL.ParamByName("pJGBID").Value = ss[ii].Trim();

                        DataSet dsBD = dberp.OpenDataSet(SQL);
                        for (int jj = 0; jj < dsBD.Tables[0].Rows.Count; jj++)
                        {
                            string sUpdZH = dsBD.Tables[0].Rows[jj]["UpdZH"].ToString().Trim();

                            // With CPMLLX 'Y' the CLHQZH is cleared first, then the JGBID's
                            // XLXSJGB_JGCIDS list is trimmed.
                            if (PageParam.GetRTrimString("CPMLLX").Equals("Y"))
                            {
                                SQL.Clear();
                                SQL.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=null,XLXSJGBPZJGB_JGBMC=null where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH and XLXSJGBPZJGB_CLHQZH=:pCLHQZH ");
                                SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                                SQL.ParamByName("pCLHQZH").Value = sUpdZH;
                                dberp.ExecSQL(SQL);
                                SQL.Clear();
                                SQL.Add("select XLXSJGB_JGCIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                                SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                                SQL.ParamByName("pJGBID").Value = ss[ii].Trim();
                                DataSet dsJGCIDS = dberp.OpenDataSet(SQL);
                                if (dsJGCIDS.Tables[0].Rows.Count > 0)
                                {
                                    string sJGCIDS = dsJGCIDS.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                                    // Padding with commas lets Replace cut whole items; e.g.
                                    // ',A,B,C,' with B found becomes ',A,C,', then 'A,C' after the
                                    // trims.
                                    string ss1_JGCIDS = "," + sJGCIDS + ",";
                                    SQL.Clear();
                                    // Finds JGBIDs from the JGCIDS list still assigned to a CLHQZH
                                    // holding sHQDH for SelBJCLID. The join is not limited to
                                    // JGBPZDH, and it runs after the clear above, so the cleared
                                    // CLHQZH no longer counts.
                                    SQL.Add("select XLXSJGBPZJGB_JGBID ");
                                    SQL.Add(" from XLXSJGBPZJGB,XLXSJGBPZCLHQFD");
                                    SQL.Add(" where XLXSJGBPZJGB_JGBPZDH=XLXSJGBPZCLHQFD_JGBPZDH");
                                    SQL.Add(" and XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH");
                                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBPZJGB_JGBID", sJGCIDS));
                                    SQL.Add(" and XLXSJGBPZCLHQFD_CLHQDH=:pCLHQDH");
                                    SQL.Add(" and XLXSJGBPZCLHQFD_BJCLID=:pBJCLID");
                                    SQL.ParamByName("pCLHQDH").Value = sHQDH;
                                    SQL.ParamByName("pBJCLID").Value = PageParam.GetRTrimString("SelBJCLID");
                                    DataSet dsaa = dberp.OpenDataSet(SQL);
                                    for (int kk = 0; kk < dsaa.Tables[0].Rows.Count; kk++)
                                    {
                                        // Each JGBID found this way is cut from the padded list.
                                        if (ss1_JGCIDS.Contains("," + dsaa.Tables[0].Rows[kk]["XLXSJGBPZJGB_JGBID"].ToString().Trim() + ","))
                                        {
                                            ss1_JGCIDS = ss1_JGCIDS.Replace("," + dsaa.Tables[0].Rows[kk]["XLXSJGBPZJGB_JGBID"].ToString().Trim() + ",", ",");
                                        }
                                    }
                                    ss1_JGCIDS = ss1_JGCIDS.TrimStart(',').TrimEnd(',');
                                    // XLXSJGB is written only when an item was removed.
                                    if (!ss1_JGCIDS.Equals(sJGCIDS))
                                    {
                                        SQL.Clear();
                                        SQL.Add("update XLXSJGB set XLXSJGB_JGCIDS=:pJGCIDS where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                                        SQL.ParamByName("pJGCIDS").Value = ss1_JGCIDS;
                                        SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                                        SQL.ParamByName("pJGBID").Value = ss[ii].Trim();
                                        dberp.ExecSQL(SQL);
                                    }
                                }
                            }
                            #region 16-8-24
                            else {

                                // Without CPMLLX 'Y', removal is refused when any XLXSJGBPZJGB row
                                // carries a JGBID whose XLXSJGB row under MXBH 'JGB' has JGCIDS
                                // containing this JGBID. The message names that row's
                                // configuration and CLHQZH.
                                SQL.Clear();
                                SQL.Add(@" SELECT XLXSJGBPZJGB_JGBPZDH,XLXSJGBPZJGB_CLHQZH FROM XLXSJGBPZJGB");
                                SQL.Add(" LEFT JOIN XLXSJGBPZ ON XLXSJGBPZ_JGBPZDH = XLXSJGBPZJGB_JGBPZDH");
                                SQL.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSJGBPZ_CPMLID");
                                SQL.Add("  where 1 = 1");
                                SQL.Add("  and  exists (");
                                SQL.Add("  select 1 from XLXSJGB where 1=1 and XLXSJGB_MXBH='JGB' and  XLXSJGB_JGCIDS like :pJGBID ");
                                SQL.Add("   and isnull(XLXSJGBPZJGB_JGBID,' ') = XLXSJGB_JGBID  ) ");
                                SQL.ParamByName("pJGBID").Value = "%" + ss[ii].Trim() + "%";


                                dsDD = dberp.OpenDataSet(SQL);
                                if (dsDD.Tables[0].Rows.Count > 0)
                                {
                                    sSql = "配置单号为【" + dsDD.Tables[0].Rows[0][0].ToString().Trim() + "】的记录中材料行情组号【" + dsDD.Tables[0].Rows[0][1].ToString().Trim() + "】" + "已经使用了该价格表，不允许去除！";
                                    // Thrown inside the try, so the catch shows this message and
                                    // rolls back every earlier write of this double-click.
                                    throw new Exception(sSql);
                                }
                                // Reached only when no such use exists; this CLHQZH's JGBID and
                                // name are cleared.
                                SQL.Clear();
                                SQL.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=null,XLXSJGBPZJGB_JGBMC=null");
                                SQL.Add(" where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
                                SQL.Add("   and XLXSJGBPZJGB_CLHQZH=:pCLHQZH");
                                SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                                SQL.ParamByName("pCLHQZH").Value = sUpdZH;
                                dberp.ExecSQL(SQL);
                            }

                            #endregion 16-8-24
                        }
                        #endregion
                        #region 改价格表ID 对应行号  选中价格表的 行情档次
                        // XLXSJGB_CPMLID is cleared only when no XLXSJGBPZJGB row in any
                        // configuration still uses this JGBID; the JGBID is put into the query
                        // text with its quotes doubled.
                        if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 {0} from {1} where {2}='{3}'", "XLXSJGBPZJGB_JGBPZDH", "XLXSJGBPZJGB", "XLXSJGBPZJGB_JGBID", ss[ii].Trim().Replace("'", "''"))))
                        {
                            SQL.Clear();
                            SQL.Add("update XLXSJGB set XLXSJGB_CPMLID=null where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                            SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                            SQL.ParamByName("pJGBID").Value = ss[ii].Trim();
                            dberp.ExecSQL(SQL);
                        }

                        // Same delete and rebuild as in the add branch, now reflecting the cleared
                        // CLHQZH rows; a JGBID with none left gets no XLXSJGBCLHQFD rows from the
                        // insert.
                        SQL.Clear();
                        SQL.Add("delete from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
                        SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        SQL.ParamByName("pJGBID").Value = ss[ii].Trim();
                        dberp.ExecSQL(SQL);

                        SQL.Clear();
                        SQL.Add("insert into XLXSJGBCLHQFD(XLXSJGBCLHQFD_MXBH,XLXSJGBCLHQFD_JGBID,XLXSJGBCLHQFD_BJCLID,XLXSJGBCLHQFD_HSJGS,XLXSJGBCLHQFD_HSJGZ,XLXSJGBCLHQFD_CLJGS,XLXSJGBCLHQFD_CLJGZ,");
                        SQL.Add("                          XLXSJGBCLHQFD_WHR,XLXSJGBCLHQFD_WHRID,XLXSJGBCLHQFD_WHSJ) ");
                        SQL.Add("select :pMXBH,:pJGBID,BJCLID,a1.XLXSCLHQFD_HSJGS as HSJGS,a2.XLXSCLHQFD_HSJGZ as HSJGZ,a1.XLXSCLHQFD_CLJGS as CLJGS,a2.XLXSCLHQFD_CLJGZ as CLJGZ,");
                        SQL.Add("       :pWHR,:pWHRID,:pWHSJ ");
                        SQL.Add(" from");
                        SQL.Add(" (");
                        SQL.Add("  select XLXSJGBPZCLHQFD_BJCLID as BJCLID,");
                        SQL.Add("     min(XLXSJGBPZCLHQFD_CLHQDH) as CLHQDH1,max(XLXSJGBPZCLHQFD_CLHQDH) as CLHQDH2");
                        SQL.Add("    from XLXSJGBPZJGB,XLXSJGBPZCLHQFD");
                        SQL.Add("  where XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH");
                        SQL.Add("    and XLXSJGBPZJGB_JGBID=:pJGBID");
                        SQL.Add("    and XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH");
                        SQL.Add("    and XLXSJGBPZCLHQFD_CLHQZH=XLXSJGBPZJGB_CLHQZH");
                        SQL.Add("  group by XLXSJGBPZCLHQFD_BJCLID");
                        SQL.Add(" ) a ");

                        SQL.Add(" left join XLXSCLHQFD a1 on a1.XLXSCLHQFD_BJCLID=a.BJCLID and a1.XLXSCLHQFD_CLHQDH=a.CLHQDH1");
                        SQL.Add(" left join XLXSCLHQFD a2 on a2.XLXSCLHQFD_BJCLID=a.BJCLID and a2.XLXSCLHQFD_CLHQDH=a.CLHQDH2");

                        SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        SQL.ParamByName("pJGBID").Value = ss[ii].Trim();
                        SQL.ParamByName("pWHR").Value = tSession.UserName;
                        SQL.ParamByName("pWHRID").Value = tSession.UserId;
                        SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        SQL.ParamByName("pJGBPZDH").Value = PageParam.GetRTrimString("JGBPZDH");
                        dberp.ExecSQL(SQL);
                        #endregion 改价格表ID 对应行号  选中价格表的 行情档次
                    }
                    #endregion  当前选中行情组 原先价格表ID不是空行情组
                }

                // Reloads the grid and clears the selection before committing; the early returns
                // above skip this reload.
                moduleGV_PageIndexChanging(null, null);
                dberp.CommitTrans();
                // Tells the cache layer that XLXSJGB changed; reached only after a successful
                // commit.
                CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
            }
            catch (Exception exp)
            {
                // The message is shown before the rollback; a failure in the grid reload above
                // also lands here.
                base.ShowMessage(exp.Message);
                dberp.RollbackTrans();
            }
            #endregion
        }
    }
}
