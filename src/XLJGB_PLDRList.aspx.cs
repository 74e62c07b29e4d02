/*
 * Lists XLXSCLQD rows that match the query conditions and are not yet in the XLXSJGBMX detail of
 * the price table named by the page parameter JGBID, and imports either the checked rows or every
 * matching row into that detail. GetQuerySql turns the query entity's fields into SQL text plus
 * entity parameters, and the standard query and page change handlers install that SQL before the
 * base class runs. btnQR_Click inserts the checked rows. btnALL_Click, after a yes/no confirm
 * round trip, either queues an asynchronous job or runs the same insert with the filters rebuilt
 * inline. Each synchronous import numbers new rows after the table's current maximum XH and runs
 * the insert and its follow-up calls in one DBERP transaction.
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
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW.AreaPub.Entity;
using BraraRia.N_WORKFLOW.AreaPub.Condition;
using BraraRia.N_WORKFLOW.AreaPub.Data;
using BraraRia.N_WORKFLOW.AreaPub.Dialog;
using BraraRia.N_WORKFLOW.AreaPub.Service;
using BraraRia.N_MISPROAS.Services;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Page_Load sets UMID, the grid, both entities, the query target and DataKeyNames on every
    /// request before it calls InitPage, so these are in place whenever the handlers below run.
    /// </summary>
    public class XLJGB_PLDRList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        protected System.Web.UI.WebControls.Table ButtonTable;
        protected BraraRia.N_CONTROL.gtToolButton ImportCheckedButton;
        protected BraraRia.N_CONTROL.gtToolButton btnALL;
        protected BraraRia.N_CONTROL.gtGridView ContentGrid;

        /// <summary>
        /// Entity behind ContentGrid; GetQuerySql adds its SQL parameters to entity.Param, and the
        /// handlers set entity.EntityTable.QuerySelSql before the base class runs the query.
        /// </summary>
        StructureWeightEntity entity = new StructureWeightEntity();
        /// <summary>
        /// Holds the query conditions read through FieldByName: JGCZBID, CPMLID, XLXHID, XLGGID,
        /// ST, BZMC and DYDJ, plus the flags XLXHIDJQPP, XLGGIDJQPP, FJDDZB and JCXFDZBZ, which
        /// count as set only when their text is TRUE in any letter case.
        /// </summary>
        StructureWeightQuery queryEntity = new StructureWeightQuery();

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 页面初始化
            this.UMID = 100860001;
            UMName = "线缆销售报价价格表";
            this.CurMaster = this.Master;
            this.ModuleGV = ContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = queryEntity;
            sQueryURLTarget = "XLJGB_PLDRQuery.aspx";
            PageHeight = 400;
            PageWidth = 500;
            // The four key columns together identify an XLXSCLQD row; btnQR_Click reads exactly
            // these names from ContentGrid.DataKeys, so they must stay in the SELECT list of
            // GetQuerySql.
            this.DataKeyNames = new string[] {
                "XLXSCLQD_XLXHID",
                "XLXSCLQD_XLGGID",
                "XLXSCLQD_XLBZID",
                "XLXSCLQD_DYDJID"};
            // Only querying and the two import buttons remain; the standard new, copy, edit,
            // delete and view buttons are switched off for this list.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            // FJDDZB is defaulted to "True" only on the first request, so the XLXSJGBXHDZB
            // exclusion in GetQuerySql starts switched on; on postbacks this line does not
            // overwrite it.
            if (!IsPostBack)
            {
                queryEntity.FieldByName("FJDDZB").Value = "True";
            }
            InitPage();
            // Cancels the grid's client-side double-click action.
            ModuleGV.OnClientDblClick = "return false;";
            #endregion
        }

        /// <summary>
        /// InitEntityByCondition must come first because GetQuerySql reads CurQueryEntity; the SQL
        /// is then set on the entity before the base query runs, and ContentGrid is bound
        /// afterwards.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetQuerySql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
        }


        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Paging rebuilds the same SQL as the query handler. btnQR_Click also calls this with null
        /// arguments to refresh the list after an import.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetQuerySql();
            // Clears the selection so that a row index from the old page does not stay selected on
            // the new one.
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        /// <summary>
        /// Imports only the rows checked in ContentGrid. CheckedRowIndexs is a comma-separated list
        /// of row indexes on the current grid page, for example "0,3", and each index is resolved
        /// through DataKeys into its four key values. When JGBID is empty, nothing is written and
        /// the grid is only refreshed.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            // Stops with a message when no row is checked.
            if (string.IsNullOrEmpty(ContentGrid.CheckedRowIndexs))
            {
                this.ShowMessage("请勾选要导入的记录！"); return;
            }

            // Option BJU002 is read as an integer, defaults to 5 when it is empty, and is clamped
            // to 0..8: "12" becomes 8 and "-1" becomes 0. The result goes to every
            // MaterialMarketPriceList call below.
            int CPRK_LLDS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (CPRK_LLDS < 0) CPRK_LLDS = 0;
            if (CPRK_LLDS > 8) CPRK_LLDS = 8;

            // The module-qualified option value goes to UpdateCLCB and SaveOrderDetail, while the
            // inserted XLXSJGBMX_JLDW column takes the unqualified GetOption("BJU003").
            string JLDW = GetOption(100860000, "BJU003");
            string checkedRowIndexs = ContentGrid.CheckedRowIndexs;
            string[] CheckArr = checkedRowIndexs.Split(',');
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
            {
                TDatabase DB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sSql = new SqlBuilder(DB);
                sSql.Clear();

                // Reads the highest XH already in this price table, or 0 when it has no rows, so
                // that new rows are numbered after it. This read happens before the transaction
                // starts.
                sSql.Add("select isnull(max(XLXSJGBMX_XH),0.0) from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID");
                sSql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                DataSet dspos = DB.OpenDataSet(sSql);
                double fMaxXH = 0;
                if (dspos.Tables[0].Rows.Count > 0)
                {
                    fMaxXH = CMISproConvert.StrToFloat(dspos.Tables[0].Rows[0][0].ToString(), 0);
                }

                // Everything from BeginTrans to CommitTrans is one unit. Any exception, including
                // a bad row index in the loop below, shows its message, rolls everything back and
                // returns, which skips both the completion message and the grid refresh.
                try
                {
                    DB.BeginTrans();
                    sSql.Clear();

                    sSql.Add("insert into XLXSJGBMX( ");
                    sSql.Add("XLXSJGBMX_JGBID,XLXSJGBMX_XH, ");
                    sSql.Add("XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_JLDW, ");
                    sSql.Add("XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ, ");
                    sSql.Add("XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSJJM,XLXSJGBMX_HSJJM,XLXSJGBMX_WSBJM,XLXSJGBMX_HSBJM, ");
                    sSql.Add("XLXSJGBMX_BZ,XLXSJGBMX_WHRID,XLXSJGBMX_WHR,XLXSJGBMX_WHSJ) ");
                    // Each inserted row gets XH = max XH + its row_number in XLXHID, XH order;
                    // with a max of 12 and three selected rows the new values are 13, 14 and 15.
                    // All eight price columns start at 0.0, and BZ starts as a single space.
                    sSql.Add("select :pJGBID as JGBID,:pMaxXH+row_number() over(order by XLXHID,XH) as XH, ");
                    sSql.Add("XLXHID,XLGGID,XLBZID,DYDJID,:pJLDW, ");
                    sSql.Add(":pYXQS as YXQS,:pYXQZ as YXQZ, ");
                    sSql.Add(" 0.0 as WSCLCB,0.0 as CLCB, ");
                    sSql.Add(" 0.0 as WSCPJJ,0.0 as CPJJ, ");
                    sSql.Add(" 0.0 as WSCLCBM,0.0 as CLCBM, ");
                    sSql.Add(" 0.0 as WSCPJJM,0.0 as CPJJM, ");
                    sSql.Add("' ' as BZ,:pWHRID,:pWHR,:pWHSJ ");
                    sSql.Add(" from");
                    sSql.Add(" (");
                    sSql.Add("  select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID,XLXSCLQD_XH as XH");
                    sSql.Add("  from XLXSCLQD");
                    sSql.Add("  where not exists");
                    // Skips tuples that are already in this price table, so importing a row twice
                    // adds nothing; a NULL DYDJID in the detail is compared as a single space.
                    sSql.Add("      (select 1 from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID=XLXSCLQD_XLXHID and XLXSJGBMX_XLGGID=XLXSCLQD_XLGGID and XLXSJGBMX_XLBZID=XLXSCLQD_XLBZID and isnull(XLXSJGBMX_DYDJID,' ')=XLXSCLQD_DYDJID) ");
                    sSql.Add("   and (");
                    // Builds one parenthesised four-key condition per checked row and joins them
                    // with or. The parameter suffix is the loop index i, not the grid row index,
                    // so "0,3" yields the parameter sets 0 and 1.
                    for (int i = 0; i < CheckArr.Length; i++)
                    {
                        if (i == CheckArr.Length - 1)
                        {
                            sSql.Add(string.Format(
                                " (XLXSCLQD_XLXHID=:pXLXHID{0} and XLXSCLQD_XLGGID=:pXLGGID{0} and XLXSCLQD_XLBZID=:pXLBZID{0} and XLXSCLQD_DYDJID=:pDYDJID{0}) ",
                                i));
                        }
                        else
                        {
                            sSql.Add(string.Format(
                                " (XLXSCLQD_XLXHID=:pXLXHID{0} and XLXSCLQD_XLGGID=:pXLGGID{0} and XLXSCLQD_XLBZID=:pXLBZID{0} and XLXSCLQD_DYDJID=:pDYDJID{0}) or ",
                                i));
                        }
                        sSql.ParamByName("pXLXHID" + i).Value = ContentGrid.DataKeys[int.Parse(CheckArr[i])]["XLXSCLQD_XLXHID"].ToString().Trim();
                        sSql.ParamByName("pXLGGID" + i).Value = ContentGrid.DataKeys[int.Parse(CheckArr[i])]["XLXSCLQD_XLGGID"].ToString().Trim();
                        sSql.ParamByName("pXLBZID" + i).Value = ContentGrid.DataKeys[int.Parse(CheckArr[i])]["XLXSCLQD_XLBZID"].ToString().Trim();
                        // An empty DYDJID key is sent as a single space, the same value the
                        // not-exists check uses for a NULL detail DYDJID.
                        sSql.ParamByName("pDYDJID" + i).Value = ContentGrid.DataKeys[int.Parse(CheckArr[i])]["XLXSCLQD_DYDJID"].ToString().Trim().Equals("") ? " " : ContentGrid.DataKeys[int.Parse(CheckArr[i])]["XLXSCLQD_DYDJID"].ToString().Trim();
                    }
                    sSql.Add(") ");

                    sSql.Add(" ) c");

                    sSql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                    sSql.ParamByName("pMaxXH").Value = fMaxXH;
                    sSql.ParamByName("pYXQS").Value = PageParam.GetRTrimString("YXQS");
                    // An empty end date is stored as NULL rather than as an empty string.
                    if (PageParam.GetRTrimString("YXQZ").Equals("")) sSql.ParamByName("pYXQZ").Value = null;
                    else sSql.ParamByName("pYXQZ").Value = PageParam.GetRTrimString("YXQZ");
                    sSql.ParamByName("pWHRID").Value = tSession.UserId;
                    sSql.ParamByName("pWHR").Value = tSession.UserName;
                    sSql.ParamByName("pWHSJ").Value = DateTime.Now;
                    sSql.ParamByName("pJLDW").Value = GetOption("BJU003");
                    DB.ExecSQL(sSql);

                    // The follow-up steps run on the same DB object inside the transaction and
                    // receive fMaxXH, the numbering base of the rows just inserted. btnALL_Click
                    // repeats the same order: spec history sync, UpdateCLCB, SaveOrderDetail,
                    // ReCalcWSJG, then sort order.
                    XLBJDUtils.SyncSpecHistoryByPriceGroup(DB, tSession, PageParam.GetRTrimString("JGBID"));

                    MaterialMarketPriceList.UpdateCLCB(DB, sSql, PageParam.GetRTrimString("JGBID"), CPRK_LLDS,
                            PageParam.GetRTrimString("JSBLFS"),
                            tSession.UserId, tSession.UserName, fMaxXH, JLDW);
                    MaterialMarketPriceList.SaveOrderDetail(DB, PageParam.GetRTrimString("MXBH"), PageParam.GetRTrimString("JGBID"), true, CPRK_LLDS,
                            PageParam.GetRTrimString("JSBLFS"),
                            tSession.UserId, tSession.UserName, fMaxXH, JLDW);

                    MaterialMarketPriceList.ReCalcWSJG(DB, sSql, PageParam.GetRTrimString("JGBID"), PageParam.GetRTrimString("MXBH"), CPRK_LLDS, fMaxXH);

                    JGBMLInfo.UpdateDetailSortOrderByMode(DB, PageParam.GetRTrimString("JGBID"), PageParam.GetRTrimString("MXBH"));

                    DB.CommitTrans();
                }
                catch (Exception ex)
                {
                    this.ShowMessage(ex.Message);
                    DB.RollbackTrans();
                    return;
                }
                this.ShowMessage("导入完成！");

            }
            // Re-runs the list query. The not-exists clause of GetQuerySql now hides the imported
            // rows, so they drop out of the grid; this also runs when JGBID was empty.
            moduleGV_PageIndexChanging(null, null);

        }

        /// <summary>
        /// Imports every row that matches the current query, not just the checked ones. The confirm
        /// needs a round trip: the first click asks, and the answer returns on a later postback
        /// through GetValue("IsQD"). "N" ends the action, and any other non-empty answer continues.
        /// </summary>
        protected void btnALL_Click(object sender, EventArgs e)
        {
            Confirm.Register("IsQD", "当前查询记录即将进行全部导入，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    // The stored answer is cleared so that the next click prompts again.
                    Confirm.Clear();
                }

                // Same BJU002 handling as btnQR_Click: an empty option gives 5, and the result is
                // kept within 0..8.
                int CPRK_LLDS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
                if (CPRK_LLDS < 0) CPRK_LLDS = 0;
                if (CPRK_LLDS > 8) CPRK_LLDS = 8;

                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    // Reloads the submitted conditions into CurQueryEntity, since both branches
                    // below read the filters from it.
                    this.InitEntityByCondition();
                    string sAutoQD = GetOption("BJU029");//自动启动参数
                    int iAutoQD = CMISproConvert.StrToInt(sAutoQD);
                    // The asynchronous branch is taken only when BJU029 converts to a positive
                    // number and module 102373011 is active; otherwise the import runs
                    // synchronously within this request.
                    if (iAutoQD > 0 && BraraRia.N_MISPRO.TableCache.DSActiveModule.IsActiveModule(102373011))
                    {
                        TDatabase DB = TContextDatabases.GetDatabase("DBERP");
                        SqlBuilder sSql = new SqlBuilder(DB);
                        sSql.Clear();

                        // A price table whose XLXSJGB_DRZT is 'W' or 'J' is not queued again. The
                        // status is set to 'W' right after queuing, so repeated clicks enqueue at
                        // most once while that status stays.
                        sSql.Add("select 1 from XLXSJGB  ");
                        sSql.Add(" where XLXSJGB_DRZT in ('W','J') ");
                        sSql.Add(" and XLXSJGB_MXBH=:pMXBH");
                        sSql.Add("   and XLXSJGB_JGBID=:pJGBID");
                        sSql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                        sSql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");

                        DataSet dschk = DB.OpenDataSet(sSql);

                        if (dschk.Tables[0].Rows.Count==0)
                        {
                            // Copies the page parameters and query conditions into the job object.
                            // Each TRUE/FALSE flag becomes "Y" or "N", DecimalPlaces takes the
                            // clamped BJU002 value, and Quantity takes the positive BJU029 value.
                            PriceTableRow JGB = new PriceTableRow();
                            JGB.JGBID = PageParam.GetRTrimString("JGBID");
                            JGB.DetailCode = PageParam.GetRTrimString("MXBH");
                            JGB.CalcMethod = PageParam.GetRTrimString("JSBLFS");
                            JGB.DecimalPlaces = CPRK_LLDS;
                            JGB.AdjustTableId = base.CurQueryEntity.FieldByName("JGCZBID").Value.Trim();
                            JGB.CPMLID = base.CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                            JGB.ModelExactMatch = base.CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE") ? "Y" : "N";
                            JGB.SpecExactMatch = base.CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE") ? "Y" : "N";
                            JGB.ModelId = base.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                            JGB.SpecId = base.CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                            JGB.ConstructionType = base.CurQueryEntity.FieldByName("ST").Value.Trim();
                            JGB.VoltageGrade = base.CurQueryEntity.FieldByName("DYDJ").Value.Trim();
                            JGB.AddonDeliveryCode = base.CurQueryEntity.FieldByName("FJDDZB").Value.ToString().Trim().ToUpper().Equals("TRUE") ? "Y" : "N";
                            JGB.BaseFactorValue = base.CurQueryEntity.FieldByName("JCXFDZBZ").Value.ToString().Trim().ToUpper().Equals("TRUE") ? "Y" : "N";
                            JGB.ValidFrom = PageParam.GetRTrimString("YXQS");
                            JGB.ValidTo = PageParam.GetRTrimString("YXQZ");
                            JGB.ExtraOption = GetOption(100860000, "BJU003");
                            JGB.Quantity = iAutoQD;
                            // When BZMC is set, each XLBZ id shorter than 10 characters whose
                            // XLBZ_XLBZLXMC contains it is appended to ConstructionType in id
                            // order as a comma list. With ST "A" and matches "B" and "C" the
                            // result is "A,B,C"; with ST empty it is "B,C".
                            string BZMC = base.CurQueryEntity.FieldByName("BZMC").Value.Trim();
                            if (!string.IsNullOrEmpty(BZMC))
                            {
                                sSql.Clear();
                                sSql.Add("select XLBZ_XLBZID from XLBZ ");
                                sSql.Add(" where 1=1 and len(XLBZ_XLBZID) < 10 ");
                                sSql.Add(" and XLBZ_XLBZLXMC like :pBZMC ");
                                sSql.Add(" order by XLBZ_XLBZID ");
                                sSql.ParamByName("pBZMC").Value = "%" + BZMC + "%";
                                DataSet dsod = DB.OpenDataSet(sSql);
                                for (int i = 0; i < dsod.Tables[0].Rows.Count; i++ )
                                {
                                    if (!string.IsNullOrEmpty(JGB.ConstructionType))
                                    {
                                        JGB.ConstructionType += ",";
                                    }
                                    JGB.ConstructionType += dsod.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim();
                                }
                            }

                            ServiceParams prms = new ServiceParams();
                            prms.Add("objJGB", JGB);
                            // Queues AsyncDoJGBDR of service S_XLXSBJ under module 102373011, with
                            // the job object as its "objJGB" parameter.
                            ServiceProgress sp = AsyncService.Enqueue("S_XLXSBJ", 102373011, "AsyncDoJGBDR", prms);

                            // Marks the price table 'W' in this same request so that the check
                            // above blocks a second queue.
                            sSql.Clear();
                            sSql.Add("update XLXSJGB set ");
                            sSql.Add(" XLXSJGB_DRZT='W'");
                            sSql.Add(" where XLXSJGB_MXBH=:pMXBH");
                            sSql.Add("   and XLXSJGB_JGBID=:pJGBID");
                            sSql.ParamByName("pMXBH").Value = JGB.DetailCode;
                            sSql.ParamByName("pJGBID").Value = JGB.JGBID;
                            DB.ExecSQL(sSql);
                        }

                        // Shown both when a job was queued here and when the status check found
                        // one already pending.
                        this.ShowMessage("已开始导入，请稍后查看！");

                    }
                    else
                    {
                        TDatabase DB = TContextDatabases.GetDatabase("DBERP");
                        SqlBuilder sSql = new SqlBuilder(DB);
                        sSql.Clear();

                        // Synchronous branch: it uses the same numbering base and the same
                        // transaction steps as btnQR_Click, but the rows come from the query
                        // filters instead of from checked keys.
                        sSql.Add("select isnull(max(XLXSJGBMX_XH),0.0) from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID");
                        sSql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                        DataSet dspos = DB.OpenDataSet(sSql);
                        double fMaxXH = 0;
                        if (dspos.Tables[0].Rows.Count > 0)
                        {
                            fMaxXH = CMISproConvert.StrToFloat(dspos.Tables[0].Rows[0][0].ToString(), 0);
                        }

                        try
                        {
                            DB.BeginTrans();
                            sSql.Clear();

                            sSql.Add("insert into XLXSJGBMX( ");
                            sSql.Add("XLXSJGBMX_JGBID,XLXSJGBMX_XH, ");
                            sSql.Add("XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_JLDW, ");
                            sSql.Add("XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ, ");
                            sSql.Add("XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSJJM,XLXSJGBMX_HSJJM,XLXSJGBMX_WSBJM,XLXSJGBMX_HSBJM,  ");
                            sSql.Add("XLXSJGBMX_BZ,XLXSJGBMX_WHRID,XLXSJGBMX_WHR,XLXSJGBMX_WHSJ) ");
                            sSql.Add("select :pJGBID as JGBID,:pMaxXH+row_number() over(order by XLXHID,XH) as XH, ");
                            sSql.Add("XLXHID,XLGGID,XLBZID,DYDJID,:pJLDW, ");
                            sSql.Add(":pYXQS as YXQS,:pYXQZ as YXQZ, ");
                            sSql.Add(" 0.0 as WSCLCB,0.0 as CLCB, ");
                            sSql.Add(" 0.0 as WSCPJJ,0.0 as CPJJ, ");
                            sSql.Add(" 0.0 as WSCLCBM,0.0 as CLCBM, ");
                            sSql.Add(" 0.0 as WSCPJJM,0.0 as CPJJM, ");
                            sSql.Add("' ' as BZ,:pWHRID,:pWHR,:pWHSJ ");
                            sSql.Add(" from");
                            sSql.Add(" (");
                            sSql.Add("  select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID,XLXSCLQD_XH as XH");
                            sSql.Add("  from XLXSCLQD");
                            // The joins and filters from here on repeat those of GetQuerySql, here
                            // bound on sSql instead of entity.Param; a change to one filter needs
                            // the same change in both places.
                            sSql.Add("  left join XLBZ on XLBZ_XLBZID=XLXSCLQD_XLBZID");
                            sSql.Add("  left join XLXHB on XLXHB_XLXHID = XLXSCLQD_XLXHID");
                            sSql.Add("  left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID");
                            sSql.Add("  where XLXSCLQD_WPID ='ZZZZ' and isnull(XLXHB_TYBZ,'N') <> 'Y' and not exists ");
                            sSql.Add("      (select 1 from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID=XLXSCLQD_XLXHID and XLXSJGBMX_XLGGID=XLXSCLQD_XLGGID and XLXSJGBMX_XLBZID=XLXSCLQD_XLBZID and isnull(XLXSJGBMX_DYDJID,' ')=XLXSCLQD_DYDJID) ");
                            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
                            {
                                string JGCZBIDs = base.CurQueryEntity.FieldByName("JGCZBID").Value.Trim();
                                // Each comma entry is either id|version or id alone: "A|2,B" gives
                                // (JGCZBID=A and JGCZBBBID=2) or (JGCZBID=B). The 1<>1 seed lets
                                // every entry begin with or. An entry with two or more '|' adds
                                // nothing, and if no entry qualifies the group stays false and no
                                // row matches.
                                string[] JGCZBID = JGCZBIDs.Split(',');
                                sSql.Add(" and ( 1<>1 ");
                                for (int i = 0; i < JGCZBID.Length; i++)
                                {
                                    string[] bbh = JGCZBID[i].Split('|');
                                    if (bbh.Length == 2)
                                    {

                                        sSql.Add(string.Format(" or (XLXSCLQD_JGCZBID=:pJGCZBID{0} and XLXSCLQD_JGCZBBBID=:pJGCZBBBID{0} ) ", i));
                                        sSql.ParamByName("pJGCZBID" + i).Value = bbh[0];
                                        sSql.ParamByName("pJGCZBBBID" + i).Value = bbh[1];

                                    }
                                    else if (bbh.Length == 1)
                                    {
                                        sSql.Add(string.Format(" or (XLXSCLQD_JGCZBID=:pJGCZBID{0} ) ", i));
                                        sSql.ParamByName("pJGCZBID" + i).Value = bbh[0];
                                    }
                                }

                                sSql.Add(" ) ");
                            }
                            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("CPMLID").Value.Trim()))
                            {
                                sSql.Add(" and XLXSCLQD_CPMLID = :pCPMLID ");
                                sSql.ParamByName("pCPMLID").Value = base.CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                            }

                            // When XLXHIDJQPP is TRUE, the model filter is an exact match;
                            // otherwise it is a contains match with the pattern %value%.
                            if (!base.CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                            {
                                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    sSql.Add(" and XLXSCLQD_XLXHID like :pXLXHID ");
                                    sSql.ParamByName("pXLXHID").Value = string.Format("%{0}%", base.CurQueryEntity.FieldByName("XLXHID").Value.Trim());
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    sSql.Add(" and XLXSCLQD_XLXHID = :pXLXHID ");
                                    sSql.ParamByName("pXLXHID").Value = base.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                            }
                            // XLGGID is matched against XLXSBJXLGGTHB_XLGGIDCH after each '*' in
                            // the input is replaced by the multiplication sign (\xd7); when
                            // XLGGIDJQPP is not TRUE, a contains match is used.
                            if (!base.CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                            {
                                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                                {
                                    sSql.Add("  and XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ");
                                    sSql.ParamByName("pXLGGID").Value = string.Format("%{0}%", base.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "\xd7"));
                                }
                            }
                            else
                            {
                                string sXLGGID = base.CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                                if (!string.IsNullOrEmpty(sXLGGID))
                                {
                                    // In exact mode, two or more comma-separated values go as a
                                    // whole to CMISproDataBase.GetWhereEqual, and its returned
                                    // text is appended with no parameter added; a single value is
                                    // bound as :pXLGGID.
                                    string[] aXLGGID = sXLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    if (aXLGGID.Length >= 2)
                                    {
                                        sSql.Add("  and " + CMISproDataBase.GetWhereEqual(" XLXSBJXLGGTHB_XLGGIDCH",sXLGGID.Replace('*', '\xd7'))+" ");
                                    }
                                    else
                                    {
                                        sSql.Add("  and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                                        sSql.ParamByName("pXLGGID").Value = base.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "\xd7");
                                    }
                                }
                                
                            }
                            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("ST").Value.Trim()))
                            {
                                sSql.Add(" and XLXSCLQD_XLBZID = :pST ");
                                sSql.ParamByName("pST").Value = base.CurQueryEntity.FieldByName("ST").Value.Trim();
                            }
                            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("BZMC").Value.Trim()))
                            {
                                sSql.Add(" and XLBZ_XLBZLXMC like :pBZMC ");
                                sSql.ParamByName("pBZMC").Value = "%" + base.CurQueryEntity.FieldByName("BZMC").Value.Trim() + "%";
                            }
                            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
                            {
                                sSql.Add(" and XLXSCLQD_DYDJID = :pDYDJ ");
                                sSql.ParamByName("pDYDJ").Value = base.CurQueryEntity.FieldByName("DYDJ").Value.Trim();
                            }
                            // With FJDDZB TRUE, rows whose model has an XLXSJGBXHDZB entry with a
                            // matching DYDJID are left out. The compared value is DZHDYDJID when
                            // it is not a space, else XLXSJGBXHDZB_DYDJID when it is not a space,
                            // else the row's own DYDJID, so an entry with both blank excludes that
                            // model at every DYDJID.
                            if (base.CurQueryEntity.FieldByName("FJDDZB").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                            {
                                sSql.Add(" and  not exists (select 1 from XLXSJGBXHDZB " +
                                                     "                                                    where XLXSJGBXHDZB_BJDXLXHID=XLXSCLQD_XLXHID " +
                                                     "\t\t\t\t\t                                                      and XLXSCLQD_DYDJID =case when  XLXSJGBXHDZB_DZHDYDJID <>' ' then XLXSJGBXHDZB_DZHDYDJID " +
                                     "                                              when XLXSJGBXHDZB_DYDJID <>' 'then XLXSJGBXHDZB_DYDJID else XLXSCLQD_DYDJID  end ) ");
                            }
                            // With JCXFDZBZ TRUE, only rows whose XLBZ_DZSC is not 'Y' are kept,
                            // and a NULL XLBZ_DZSC counts as 'N'.
                            if (base.CurQueryEntity.FieldByName("JCXFDZBZ").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                            {
                                sSql.Add(" and isnull(XLBZ_DZSC,'N')<>'Y' ");
                            }
                            sSql.Add(" ) c");
                            sSql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                            sSql.ParamByName("pMaxXH").Value = fMaxXH;
                            sSql.ParamByName("pYXQS").Value = PageParam.GetRTrimString("YXQS");
                            if (PageParam.GetRTrimString("YXQZ").Equals("")) sSql.ParamByName("pYXQZ").Value = null;
                            else sSql.ParamByName("pYXQZ").Value = PageParam.GetRTrimString("YXQZ");
                            sSql.ParamByName("pWHRID").Value = tSession.UserId;
                            sSql.ParamByName("pWHR").Value = tSession.UserName;
                            sSql.ParamByName("pWHSJ").Value = DateTime.Now;
                            sSql.ParamByName("pJLDW").Value = GetOption("BJU003");
                            DB.ExecSQL(sSql);

                            XLBJDUtils.SyncSpecHistoryByPriceGroup(DB, tSession, PageParam.GetRTrimString("JGBID"));

                            // As in btnQR_Click, the follow-up calls get the module-qualified
                            // BJU003 value, while the insert above used the unqualified one.
                            string JLDW = GetOption(100860000, "BJU003");
                            MaterialMarketPriceList.UpdateCLCB(DB, sSql, PageParam.GetRTrimString("JGBID"), CPRK_LLDS,
                                    PageParam.GetRTrimString("JSBLFS"),
                                    tSession.UserId, tSession.UserName, fMaxXH, JLDW);
                            MaterialMarketPriceList.SaveOrderDetail(DB, PageParam.GetRTrimString("MXBH"), PageParam.GetRTrimString("JGBID"), true, CPRK_LLDS,
                                    PageParam.GetRTrimString("JSBLFS"),
                                    tSession.UserId, tSession.UserName, fMaxXH, JLDW);

                            MaterialMarketPriceList.ReCalcWSJG(DB, sSql, PageParam.GetRTrimString("JGBID"), PageParam.GetRTrimString("MXBH"), CPRK_LLDS, fMaxXH);

                            JGBMLInfo.UpdateDetailSortOrderByMode(DB, PageParam.GetRTrimString("JGBID"), PageParam.GetRTrimString("MXBH"));


                            DB.CommitTrans();
                        }
                        catch (Exception ex)
                        {
                            this.ShowMessage(ex.Message);
                            DB.RollbackTrans();
                            return;
                        }
                        this.ShowMessage("全部导入完成！");
                    }
                    // Closes this dialog after a queued or completed import; a failed synchronous
                    // import has already returned and leaves the dialog open.
                    DialogOperationScript DOS = new DialogOperationScript(this);
                    DOS.CloseSelf();
                    DOS.Execute();
                }
            }
        }

        /// <summary>
        /// Builds the grid SQL from CurQueryEntity and registers the matching parameters in
        /// entity.Param, so it must run after InitEntityByCondition and before the base handler
        /// executes QuerySelSql. The XLBZ display column joins the trimmed XLBZID and XLBZ_XLBZLXMC
        /// with '|', for example "A|name".
        /// </summary>
        private string GetQuerySql()
        {
            string sSql = "select XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID,RTRIM(XLXSCLQD_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZ from XLXSCLQD ";
            sSql += " left join XLBZ on XLBZ_XLBZID=XLXSCLQD_XLBZID ";
            sSql += " left join XLXHB on XLXHB_XLXHID = XLXSCLQD_XLXHID ";
            sSql += " left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ";
            sSql += " where 1=1 and XLXSCLQD_WPID ='ZZZZ' and isnull(XLXHB_TYBZ,'N') <> 'Y'";

            // Same id|version parsing as in btnALL_Click, with the parameters stored in
            // entity.Param instead of on a SqlBuilder.
            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                string JGCZBIDs = base.CurQueryEntity.FieldByName("JGCZBID").Value.Trim();
                string[] JGCZBID = JGCZBIDs.Split(',');
                sSql += " and ( 1<>1 ";
                for (int i = 0; i < JGCZBID.Length; i++)
                {
                    string[] bbh = JGCZBID[i].Split('|');
                    if (bbh.Length == 2)
                    {
                        sSql += string.Format(" or (XLXSCLQD_JGCZBID=:pJGCZBID{0} and XLXSCLQD_JGCZBBBID=:pJGCZBBBID{0} ) ", i);
                        entity.Param.Add("pJGCZBID" + i, bbh[0]);
                        entity.Param.Add("pJGCZBBBID" + i, bbh[1]);
                    }
                    else if (bbh.Length == 1)
                    {
                        sSql += string.Format(" or (XLXSCLQD_JGCZBID=:pJGCZBID{0} ) ", i);
                        entity.Param.Add("pJGCZBID" + i, bbh[0]);
                    }
                }
                sSql += " ) ";
            }
            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("CPMLID").Value.Trim()))
            {
                sSql += "\r\n and XLXSCLQD_CPMLID = :pCPMLID ";
                entity.Param.Add("pCPMLID", base.CurQueryEntity.FieldByName("CPMLID").Value.Trim());

            }

            // Same exact-or-contains switch as the synchronous import, with the contains pattern
            // built as %value%.
            if (!base.CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sSql += "\r\n and XLXSCLQD_XLXHID like :pXLXHID ";
                    entity.Param.Add("pXLXHID", "%" + base.CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sSql += "\r\n and XLXSCLQD_XLXHID = :pXLXHID ";
                    entity.Param.Add("pXLXHID", base.CurQueryEntity.FieldByName("XLXHID").Value.Trim());
                }
            }
            if (!base.CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    sSql += "  and XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ";
                    entity.Param.Add("pXLGGID", "%" + base.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "\xd7") + "%");
                }
            }
            else
            {
                string sXLGGID = base.CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                if (!string.IsNullOrEmpty(sXLGGID))
                {
                    string[] aXLGGID = sXLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (aXLGGID.Length >= 2)
                    {
                        sSql += "  and " + CMISproDataBase.GetWhereEqual(" XLXSBJXLGGTHB_XLGGIDCH ", sXLGGID.Replace('*', '\xd7')) + " ";
                    }
                    else
                    {
                        sSql += "  and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ";
                        entity.Param.Add("pXLGGID", base.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "\xd7"));
                    }
                }
            }
            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("ST").Value.Trim()))
            {
                sSql += "\r\n and XLXSCLQD_XLBZID = :pST ";
                entity.Param.Add("pST", base.CurQueryEntity.FieldByName("ST").Value.Trim());
            }
            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("BZMC").Value.Trim()))
            {
                sSql += "\r\n and XLBZ_XLBZLXMC like :pBZMC ";
                entity.Param.Add("pBZMC", "%" + base.CurQueryEntity.FieldByName("BZMC").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
            {
                sSql += "\r\n and XLXSCLQD_DYDJID = :pDYDJ ";
                entity.Param.Add("pDYDJ", base.CurQueryEntity.FieldByName("DYDJ").Value.Trim());
            }
            // Same XLXSJGBXHDZB exclusion as in btnALL_Click, choosing the compared DYDJID in the
            // same order.
            if (base.CurQueryEntity.FieldByName("FJDDZB").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                sSql += "\r\n and  not exists ( select 1 from XLXSJGBXHDZB  where XLXSJGBXHDZB_BJDXLXHID=XLXSCLQD_XLXHID ";
                sSql += "                                      and XLXSCLQD_DYDJID =case when  XLXSJGBXHDZB_DZHDYDJID <>' ' then XLXSJGBXHDZB_DZHDYDJID ";
                sSql += "                                      when XLXSJGBXHDZB_DYDJID <>' 'then XLXSJGBXHDZB_DYDJID else XLXSCLQD_DYDJID  end )";
            }
            if (base.CurQueryEntity.FieldByName("JCXFDZBZ").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                sSql += " and isnull(XLBZ_DZSC,'N')<>'Y' ";
            }
            // Hides rows already in this price table, so each import shrinks the list. The price
            // table id is bound as :JGBID, without the p prefix used elsewhere.
            sSql += " and not exists (select 1 from XLXSJGBMX where XLXSJGBMX_JGBID=:JGBID and XLXSJGBMX_XLXHID=XLXSCLQD_XLXHID and  XLXSJGBMX_XLGGID=XLXSCLQD_XLGGID and XLXSJGBMX_XLBZID=XLXSCLQD_XLBZID and XLXSJGBMX_DYDJID=XLXSCLQD_DYDJID)";
            entity.Param.Add("JGBID", PageParam.GetRTrimString("JGBID"));

            // Lists rows in the same order row_number uses during import, so the listed order
            // matches the XH order new rows receive.
            sSql += "  order by XLXSCLQD_XLXHID,XLXSCLQD_XH ";
            return sSql;
        }
        /// <summary>
        /// Hides the base Master with the MasterSingleGrid type so that Page_Load can set its
        /// Enable*Btn flags; the cast throws InvalidCastException if the page's master is of
        /// another type.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)this.Page.Master;
            }
        }

    }
}
