/*
 * Lets a user review and edit material market prices for one price list, identified by the
 * XLXSJGBMX_JGBID page parameter, and then apply them to the stored rows and to the prices that
 * depend on them. Page_Load registers the grid with the base page and, on first load, calls
 * InsertVHQB and runs the query. It also locks the price columns and both buttons when the list is
 * used by a quote, is already syncing, or is referenced by other lists. Each cell edit runs
 * grdSHD_CalculateField, which derives the paired price and upserts a per-user row in V_XLXSCLHQ.
 * Master_OnOK replaces the XLXSCLHQ rows inside one transaction and then, depending on BJLY and
 * TJYS, recalculates in process or queues an async service, tracking progress in XLXSJGB_TJZT.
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
using BraraRia.N_MODEL.Entity;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Design.MasterList;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.Data.Query;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.Events;
using BraraRia.N_WORKFLOW.Objects;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Configs;
using BraraRia.N_MISPROAS.Services;
using Newtonsoft.Json;
using BraraRia.N_MISPROAS;
using System.Linq;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 价格表材料行情调整 列表
    /// </summary>
    public partial class MaterialMarketPriceList : BraraRia.N_MODEL.Page.OperationBase
    {
        protected global::System.Web.UI.WebControls.Table CustomButton;
        protected global::BraraRia.N_CONTROL.gtToolButton SetMarketButton;
        protected global::BraraRia.N_CONTROL.gtToolButton UpdateMarketButton;
        protected global::BraraRia.N_CONTROL.gtButton btnCallBack;




        protected global::BraraRia.N_CONTROL.gtPageControl Tab;
        protected global::BraraRia.N_CONTROL.gtPagePanel DetailPanel;
        protected global::System.Web.UI.UpdatePanel UPSHD;
        protected global::BraraRia.N_CONTROL.gtAjaxGridView DetailGrid;
        /// <summary>
        /// Its value is passed as sVID to the query filter in Master_OnQuery and to InsertHQB in
        /// Master_OnOK. The cell-edit handler gets its id from GetVID instead.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField MarketQuoteIdField;

        /// <summary>
        /// Query object for the grid. AddListSetMap hands it to the base page, and Master_OnQuery
        /// fills its filters before each query.
        /// </summary>
        MaterialPriceQuery entity = new MaterialPriceQuery();

        public MasterOperation Master
        {
            // This is a direct cast, so it throws InvalidCastException if the page's master is not
            // a MasterOperation.
            get { return (MasterOperation)Page.Master; }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlQuote(string value)
        {
            // Doubles each single quote so the value can sit inside the '{0}' literals built with
            // string.Format below. For example, a'b becomes a''b. Null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // These base-page settings, and CustomPageSize below, are assigned before InitPage
            // runs.
            UMID = 100860001;
            UMName = "线缆销售报价价格表";
            CurMaster = Master;
            Tabs = Tab;
            PageHeight = 500;
            PageWidth = 700;

            CurMaster.BtnQueryVisible = false;//frmSearch是否显示
            CurMaster.BtnReportVisible = false;
            //添加 列表映射
            AddListSetMap(new ListSet(DetailPanel.ID, null, DetailGrid, entity, this.UPSHD));


            CustomPageSize = 1000;
            //初始化页面
            InitPage();

           

            if (!IsPostBack)
            {
                // Runs only on the first request, before Master_OnQuery and GridDataBind at the
                // end of this method bind the grid.
                InsertVHQB(PageParam.GetRTrimString("XLXSJGBMX_JGBID"));
            }
            DetailGrid.EnabledToolBar = false;
            CurMaster.PnlBill.Visible = false;
            CurMaster.PnlQuery.Visible = false;
            //如果报价单中区域价已提交、待批复、已批复，则不能保存并同步,那么报价价格表材料价格也不允许修改了
            if (!PageParam.GetRTrimString("XLXSJGBMX_JGBID").Equals(""))
            {
                // The three checks below are independent, and any one of them applies the same
                // lock: the WSJG, HSJG and BZ columns become read-only and both buttons are
                // disabled.
                string sJGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
                string sMXBH = PageParam.GetRTrimString("MXBH");
                // Skipped when BJLY is D or C. Otherwise the lock applies when any XLXSBJD row for
                // this price list has a non-blank WFID. A null WFID counts as blank through
                // isnull(...,' ').
                if (!PageParam.GetRTrimString("BJLY").Equals("D") && !PageParam.GetRTrimString("BJLY").Equals("C"))
               
                {
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJD where isnull(XLXSBJD_WFID,' ')<>' ' and XLXSBJD_JGBID='{0}'", SqlQuote(sJGBID))))
                    {
                        DetailGrid.FindColumnByFieldName("XLXSCLHQ_WSJG").ReadOnly = true;
                        DetailGrid.FindColumnByFieldName("XLXSCLHQ_HSJG").ReadOnly = true;
                        DetailGrid.FindColumnByFieldName("XLXSCLHQ_BZ").ReadOnly = true;
                        UpdateMarketButton.Enabled = false;
                        SetMarketButton.Enabled = false;
                    }
                }


                // Applies the lock when this price list's row for the MXBH has TJZT W or J. These
                // are the same two states for which Master_OnOK refuses to start another sync.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where XLXSJGB_JGBID = '{0}' and XLXSJGB_MXBH ='{1}' and (isnull(XLXSJGB_TJZT,' ') = 'W' or isnull(XLXSJGB_TJZT,' ') = 'J') ", SqlQuote(sJGBID), SqlQuote(sMXBH))))
                {
                    DetailGrid.FindColumnByFieldName("XLXSCLHQ_WSJG").ReadOnly = true;
                    DetailGrid.FindColumnByFieldName("XLXSCLHQ_HSJG").ReadOnly = true;
                    DetailGrid.FindColumnByFieldName("XLXSCLHQ_BZ").ReadOnly = true;
                    UpdateMarketButton.Enabled = false;
                    SetMarketButton.Enabled = false;
                }
                if (NeedBasePriceAllocation() && PageParam.GetRTrimString("TJYS").Equals("1"))
                {
                    // The stored JGBIDS is wrapped in commas and matched against %,id,%. For
                    // example, id 12 matches "5,12,30" but not "5,112". This is done only when
                    // NeedBasePriceAllocation() is true and TJYS is 1.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSJGB_JGBID from XLXSJGB where ','||rtrim(isnull(XLXSJGB_JGBIDS,' '))||',' like '{0}'", "%," + SqlQuote(sJGBID) + ",%")))
                    {
                        DetailGrid.FindColumnByFieldName("XLXSCLHQ_WSJG").ReadOnly = true;
                        DetailGrid.FindColumnByFieldName("XLXSCLHQ_HSJG").ReadOnly = true;
                        DetailGrid.FindColumnByFieldName("XLXSCLHQ_BZ").ReadOnly = true;
                        UpdateMarketButton.Enabled = false;
                        SetMarketButton.Enabled = false;
                    }
                }
            }
            if (PageParam.GetRTrimString("XLXSJGBMX_JGBIDS").Equals(""))
            {
                // Without a JGBIDS parameter there is no referenced list, so the SYJGB_HSJG column
                // is hidden.
                DetailGrid.FindColumnByFieldName("SYJGB_HSJG").Visible = false;
            }
            if (PageParam.ContainsKey("FromJGBML"))
            {
                // FromJGBML also sets entity.FromJGBML in Master_OnQuery. It also makes
                // Master_OnOK skip clicking the parent page's refresh button.
                this.UpdateMarketButton.Visible = false;
            }

            if (!IsPostBack)
            {
                Master_OnQuery();
                GridDataBind();
            }

            // Decimal places are set on every request, postbacks included, all from the same
            // XLBJDUtils.BJCLPriceDecimal setting.
            DetailGrid.FindColumnByFieldName("XLXSCLHQ_WSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            DetailGrid.FindColumnByFieldName("XLXSCLHQ_HSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            DetailGrid.FindColumnByFieldName("XLXSCLHQ_WSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            DetailGrid.FindColumnByFieldName("XLXSCLHQ_HSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            DetailGrid.FindColumnByFieldName("SYJGB_HSJG").NumberDecimalPlace= XLBJDUtils.BJCLPriceDecimal;
        }

        /// <summary>
        /// 查询 之前操作
        /// </summary>
        protected override void Master_OnQuery()
        {
            // Filters are copied from the page parameters, the hidden field and the session before
            // base.Master_OnQuery runs the query. The selection is cleared afterwards.
            entity.sJGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
            entity.sVID = MarketQuoteIdField.Value;
            entity.sRYID = CurSession.RYID;
			entity.sJGBIDS = PageParam.GetRTrimString("XLXSJGBMX_JGBIDS");
            if (PageParam.ContainsKey("FromJGBML"))
            {
                entity.FromJGBML = true;
            }
            base.Master_OnQuery();
            DetailGrid.SelectedIndex = -1;
        }

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        protected override bool DataLogicValid()
        {
            // Repeats the first and third lock checks of Page_Load. Here they show a message and
            // block the save instead of making columns read-only. The W/J status check is made in
            // Master_OnOK.
            if (!PageParam.GetRTrimString("XLXSJGBMX_JGBID").Equals("")) {
                //如果报价单中区域价已被引用，则不能保存并同步,那么报价价格表也不允许修改了
                if (!PageParam.GetRTrimString("BJLY").Equals("D") && !PageParam.GetRTrimString("BJLY").Equals("C"))
                {
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJD where isnull(XLXSBJD_WFID,' ')<>' ' and XLXSBJD_JGBID='{0}'", SqlQuote(PageParam.GetRTrimString("XLXSJGBMX_JGBID")))))
                    {
                        ShowMessage("已被报价单使用，不允许调整价格表材料行情！");
                        return false;
                    }
                }

                //如果设置了统价规则【启用结价分配功能】，那么需要校验当前区域价是否已被其它区域价引用
                if (NeedBasePriceAllocation() && PageParam.GetRTrimString("TJYS").Equals("1"))
                {
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSJGB_JGBID from XLXSJGB where ','||rtrim(isnull(XLXSJGB_JGBIDS,' '))||',' like '{0}'", "%," + SqlQuote(PageParam.GetRTrimString("XLXSJGBMX_JGBID")) + ",%")))
                    {
                        ShowMessage("已被其他价格表作为所依出厂价，不允许调整价格表材料行情！");
                        return false;
                    }
                }
            }
            return base.DataLogicValid();
        }

        protected override bool Master_OnOK()
        {
            //如果行情调整后区域价已提交、待批复、已批复，则不能保存
            //这里不能加事务和外部加事务冲突
            bool rtn = base.Master_OnOK();
            // When the base save fails, no rows are replaced and no status changes are made.
            if (!rtn)
                return false;
            #region 提交材料行情
            //同步同级前台报价额价格表--成本结价 start
            //这里用数据库连接是为了和保存事物匹配，如果与T_Current与T_Application的会话不自动关闭的话连接数无限增加
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            string sJGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
            string sJGBIDS = PageParam.GetRTrimString("XLXSJGBMX_JGBIDS");
            string sMXBH = PageParam.GetRTrimString("MXBH");
            string sTJYS = PageParam.GetRTrimString("TJYS");
            // Decimal places come from option BJU002. The value defaults to 5 when empty and is
            // clamped to 0 through 8. For example, "12" becomes 8 and "-3" becomes 0.
            int iXSWS = string.IsNullOrEmpty(base.GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(base.GetOption("BJU002"));//小数位数
            if (iXSWS < 0)
                iXSWS = 0;
            else if (iXSWS > 8)
                iXSWS = 8;

            string sBJU003 = base.GetOption(100860000, "BJU003");

            // Refuses to run while TJZT is W or J. The async branch below writes W and the
            // in-process branch writes J, and both are set before their work is finished.
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where XLXSJGB_JGBID = '{0}' and XLXSJGB_MXBH ='{1}' and (isnull(XLXSJGB_TJZT,' ') = 'W' or isnull(XLXSJGB_TJZT,' ') = 'J') ", SqlQuote(sJGBID), SqlQuote(sMXBH))))
            {
                ShowMessage("正在同步，无需重复执行！");
                return false;
            }
            SqlBuilder tsql = new SqlBuilder(dberp);
            try
            {
                //SQL1:查出对应的区域价ID
                DataSet ds = null;
                bool bNeedTB = false;
                // Looks for lists with the same MXBH and TJYS '2' whose comma-wrapped JGBIDS
                // contain the current id. Those lists are offered for a follow-along sync. This
                // step is skipped for BJLY D and C, so ds stays null in those cases.
                if (!PageParam.GetRTrimString("BJLY").Equals("D") && !PageParam.GetRTrimString("BJLY").Equals("C"))
                {
                    tsql.Clear();
                    tsql.Add("select XLXSJGB_JGBID,XLXSJGB_JGBMC,XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_TJYS='2'");
                    tsql.Add("  and isnull(XLXSJGB_JGBIDS,' ')<>' ' and ','||rtrim(isnull(XLXSJGB_JGBIDS,' '))||',' like :pJGBID");
                    tsql.Add(" order by XLXSJGB_JGBID");
                    tsql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                    tsql.ParamByName("pJGBID").Value = "%," + sJGBID + ",%";
                    ds = dberp.OpenDataSet(tsql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string sMsg = "是否一并执行如下区域价的同步操作？\r\n";
                        for (int i1 = 0; i1 < ds.Tables[0].Rows.Count; i1++)
                        {
                            sMsg = sMsg + ds.Tables[0].Rows[i1]["XLXSJGB_JGBID"].ToString().Trim()
                                + "|" + ds.Tables[0].Rows[i1]["XLXSJGB_JGBMC"].ToString().Trim() + "\r\n";
                        }
                        //不显示保存
                        Confirm.Register("IsQD", sMsg);//是|否
                        Confirm.ShowBtnText = BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo;//是(Y)|否(N)|取消查询(C)

                        // An empty answer means the question has not been answered yet. The
                        // question is asked and the save stops here, before any transaction is
                        // opened. Y sets bNeedTB, and both Y and N clear the stored answer. Any
                        // other value leaves bNeedTB false and the answer in place.
                        if (Confirm.GetValue("IsQD").Trim().Equals(""))
                        {
                            Confirm.Ask("IsQD");
                            return false;
                        }
                        else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                        {
                            //还原确定框
                            Confirm.Clear();
                        }
                        else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                        {
                            bNeedTB = true;
                            //还原确定框
                            Confirm.Clear();
                        }
                    }
                }

                // The delete and InsertHQB run in the same transaction, so a failure in either
                // one, or in the recalculation that follows, rolls back the replacement.
                dberp.BeginTrans();
                dberp.ExecSQL(string.Format("delete from XLXSCLHQ where XLXSCLHQ_JGBID='{0}'", SqlQuote(sJGBID)));
                InsertHQB(dberp, sJGBID, CurSession.RYID, MarketQuoteIdField.Value);
                // BJLY D commits immediately after the rows are replaced. It skips every
                // recalculation and every XLXSJGB status write, then closes the window.
                if (PageParam.GetRTrimString("BJLY").Equals("D")){
                    dberp.CommitTrans();
                    ShowMessage("已完成材料行情调整！");
                    CloseWindow();
                    return false;
                }
                 
                string sMsg1 = "";
                // BJLY C also skips recalculation but still commits, refreshes the cache and
                // closes, through the else branch after the commit.
                if (!PageParam.GetRTrimString("BJLY").Equals("C"))
                 {
                     //1：抵扣系数+规格号折算上浮比例法 3：成本结价法  0：结构件折算上浮比例法
                     if (sTJYS.Equals("3"))
                     {
                         //成本结价法
                         XLBJDCalcUtils.UpdateJGBTJYS_3(dberp, tsql, sJGBID, iXSWS, PageParam.GetRTrimString("JSBLFS"), CurSession.UserId, CurSession.UserName, sJGBIDS, "",0);
                        //重新计算产品基价
                         DoCPJJ(dberp, PageParam.GetRTrimString("MXBH"), sJGBID, false, "", "", iXSWS, PageParam.GetRTrimString("JSBLFS"), CurSession.UserId, CurSession.UserName, 0, sBJU003);
                     }
                     else if (sTJYS.Equals("0") || sTJYS.Equals("1"))
                     {
                     //抵扣系数+规格号折算上浮比例法
                    tsql.Clear();
                    // The status is reset to blank, the start and finish times are cleared, and
                    // the user is recorded before either sync path runs.
                    tsql.Add("update XLXSJGB set ");
                    tsql.Add(" XLXSJGB_TJRGH=:pTJRGH,XLXSJGB_TJKSSJ=null,XLXSJGB_TJWCSJ=null,");
                     //同步中
                     tsql.Add(" XLXSJGB_TJZT=' '");
                     tsql.Add(" where XLXSJGB_MXBH=:pMXBH");
                     tsql.Add("   and XLXSJGB_JGBID=:pJGBID");
                    tsql.ParamByName("pMXBH").Value = sMXBH;
                    tsql.ParamByName("pJGBID").Value = sJGBID;
                     tsql.ParamByName("pTJRGH").Value = CurSession.UserId;
                     dberp.ExecSQL(tsql);

                   // When the sync service is available, the work is queued as AsyncDoJGBTJ and
                   // TJZT is set to W. Both steps happen before the commit, so a later exception
                   // rolls back the W status and the TJZT reset.
                   if (XLBJDUtils.CheckJGBTJServ())
                    {
                        ServiceParams serviceParams = new ServiceParams();
                        PriceListSubmitArgs sGJB = new PriceListSubmitArgs();
                        sGJB.JGBID = sJGBID;
                        sGJB.DetailNo = sMXBH;
                        sGJB.AdjustSource = "A";
                        sGJB.DecimalPlaces = iXSWS;
                        sGJB.CalcTableId = "";
                        sGJB.CalcTableVersionId = "";
                        sGJB.SettlementRatioMode = PageParam.GetRTrimString("JSBLFS");
                        Dictionary<string, string> dics = new Dictionary<string, string>();
                        // ds is not null here, because BJLY D has already returned, C cannot reach
                        // this point, and every other BJLY ran the lookup above. A JGBID returned
                        // twice would make dics.Add throw, and that exception is handled by the
                        // catch block below.
                        for (int i1 = 0; i1 < ds.Tables[0].Rows.Count; i1++)
                        {
                            dics.Add(ds.Tables[0].Rows[i1]["XLXSJGB_JGBID"].ToString().Trim(),
                                ds.Tables[0].Rows[i1]["XLXSJGB_JGBIDS"].ToString().Trim());
                        }
                        sGJB.RelatedPriceLists = dics;
                        sGJB.UpdateByCalcTable = false;
                        sGJB.bNeedTB = bNeedTB;
                        sGJB.ReferenceCode = base.GetOption(102579000, "XLJGU007");
                        sGJB.BatchNo = sBJU003;
                        serviceParams.Add("objJGB", sGJB);
                        ServiceProgress service = AsyncService.Enqueue("N_XLXSBJ", 100860077, "AsyncDoJGBTJ", serviceParams);
                        tsql.Clear();
                        tsql.Add("update XLXSJGB set ");
                        tsql.Add(" XLXSJGB_TJZT='W'");
                        tsql.Add(" where XLXSJGB_MXBH=:pMXBH");
                        tsql.Add("   and XLXSJGB_JGBID=:pJGBID");
                        tsql.ParamByName("pMXBH").Value = sMXBH;
                        tsql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(tsql);
                    }
                    else
                    {
                        // In-process path. TJZT is set to J with a start time, and then the cost
                        // list is recalculated through DoCLCB.
                        tsql.Clear();
                        tsql.Add("update XLXSJGB set XLXSJGB_TJZT='J',");
                        tsql.Add("       XLXSJGB_TJKSSJ=:pTJKSSJ");
                        tsql.Add(" where XLXSJGB_MXBH=:pMXBH");
                        tsql.Add("   and XLXSJGB_JGBID=:pJGBID");
                        tsql.ParamByName("pMXBH").Value = sMXBH;
                        tsql.ParamByName("pJGBID").Value = sJGBID;
                        tsql.ParamByName("pTJKSSJ").Value = MISproUtils.GetServerTime();
                        dberp.ExecSQL(tsql);

                        //重新进行材料次表行计算
                    
                            //针对当前区域价成本清单进行计算
                            DoCLCB(dberp, PageParam.GetRTrimString("MXBH"), sJGBID,
                           CurSession.UserId, CurSession.UserName, iXSWS, PageParam.GetRTrimString("JSBLFS"), sBJU003);

                            // For TJYS 1, ExpandModelPoints is called only when some detail row of
                            // this list has SYXH greater than 0.
                            if (sTJYS.Equals("1") )
                            {
                                //先锁定线号
                                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("SELECT 1 from XLXSJGBMX where XLXSJGBMX_JGBID = '{0}' and XLXSJGBMX_SYXH>0 ", SqlQuote(sJGBID)))) {
                                    string sHM = string.Empty;
                                    string sMsg4 = string.Empty;
                                    PriceDetailList.ExpandModelPoints(dberp, tsql, sJGBID, PageParam.GetRTrimString("JSBLFS"), iXSWS.ToString(), CurSession.UserName, CurSession.UserId,
                                        ref sHM, ref sMsg4, base.GetOption(102579000, "XLJGU007"));
                            }
                                
                            }
                      
                        // bNeedTB is true only when the user answered Y. Only lists for which
                        // TryUpdateCostPrices returns true are added to sMsg1, one "id|name" line
                        // each.
                        if (bNeedTB && ds != null)
                        {
                            //如果需要同步其它区域价
                            for (int i1 = 0; i1 < ds.Tables[0].Rows.Count; i1++)
                            {
                                if (TryUpdateCostPrices(dberp, PageParam.GetRTrimString("MXBH"), ds.Tables[0].Rows[i1]["XLXSJGB_JGBID"].ToString().Trim(),
                               ds.Tables[0].Rows[i1]["XLXSJGB_JGBIDS"].ToString().Trim(), iXSWS, PageParam.GetRTrimString("JSBLFS"),
                                CurSession.UserId, CurSession.UserName, sBJU003))
                                {
                                    sMsg1 = sMsg1 + ds.Tables[0].Rows[i1]["XLXSJGB_JGBID"].ToString().Trim()
                                    + "|" + ds.Tables[0].Rows[i1]["XLXSJGB_JGBMC"].ToString().Trim() + "\r\n";
                                }
                            }
                        }
                    }
                }
                
                }
                //提交事务
                dberp.CommitTrans();

                // This block runs after the commit, so the S status write for the in-process path
                // is not part of the rolled-back work.
                if (!PageParam.GetRTrimString("BJLY").Equals("C")) {
                    if (sTJYS.Equals("3"))
                    {
                        ShowMessage("已完成材料行情调整，并同步了基价、表价！");
                    }
                    else if (sTJYS.Equals("0") || sTJYS.Equals("1"))
                    {
                        // The async path only reports that syncing has started, leaving TJZT at W.
                        // The in-process path writes S with a finish time.
                        if (XLBJDUtils.CheckJGBTJServ())
                        {
                            ShowMessage("正在同步，请稍后查看！");
                        }
                        else
                        {
                            tsql.Clear();
                            tsql.Add("update XLXSJGB set XLXSJGB_TJZT='S',");
                            tsql.Add("       XLXSJGB_TJWCSJ=:pTJWCSJ");
                            tsql.Add(" where XLXSJGB_MXBH=:pMXBH");
                            tsql.Add("   and XLXSJGB_JGBID=:pJGBID");
                            tsql.ParamByName("pMXBH").Value = sMXBH;
                            tsql.ParamByName("pJGBID").Value = sJGBID;
                            tsql.ParamByName("pTJWCSJ").Value = MISproUtils.GetServerTime();
                            dberp.ExecSQL(tsql);

                            // The message also lists the follow-along lists from sMsg1 when any of
                            // them were updated.
                            if (sMsg1.Trim().Equals(""))
                                ShowMessage("已完成材料行情调整，并同步了基价、表价！");
                            else
                                ShowMessage("已完成材料行情调整，并同步了基价、表价，以及如下区域价的基价、表价！\r\n" + sMsg1.Trim());
                        }
                    }

                    //刷新表单上的修正工艺缓存
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
            //调用对话框脚本
                    DialogOperationScript ds1 = new DialogOperationScript(this);
                    //刷新父页面的按钮
                    if (!PageParam.ContainsKey("FromJGBML"))
                        ds1.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                    //关闭本页
                    ds1.CloseSelf();
                    // The queued script clicks the parent page's button named by btnRefreshCID
                    // (unless FromJGBML is set) and then closes this dialog.
                    ds1.Execute();
                } else {
                    // BJLY C refreshes the cache and closes without clicking the parent's refresh
                    // button.
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                    ShowMessage("已完成材料行情调整！");
                    CloseWindow();
                    return false;
                }
                #endregion
            }
            catch (Exception e1)
            {
                // The rollback undoes the row replacement and the blank/J status writes. Only the
                // in-process 0/1 path then writes F, with a cache refresh. The async path and TJYS
                // 3 leave TJZT at its pre-save value.
                ShowMessage(e1.Message);
                dberp.RollbackTrans();

                if (!PageParam.GetRTrimString("BJLY").Equals("C")) {
                    if (sTJYS.Equals("0") || sTJYS.Equals("1"))
                    {
                        if (!XLBJDUtils.CheckJGBTJServ())
                        {
                            tsql.Clear();
                            tsql.Add("update XLXSJGB set XLXSJGB_TJZT='F'");
                            tsql.Add(" where XLXSJGB_MXBH=:pMXBH");
                            tsql.Add("   and XLXSJGB_JGBID=:pJGBID");
                            tsql.ParamByName("pMXBH").Value = sMXBH;
                            tsql.ParamByName("pJGBID").Value = sJGBID;
                            dberp.ExecSQL(tsql);
                            //刷新表单上的修正工艺缓存
                            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                        }
                    }
                }
                return false;
            }
            // Every path through this method returns false, whether it succeeds, stops for a
            // confirmation, or fails.
            return false;
            //同步同级前台报价额价格表--成本结价  end
        }

        protected override void Grid_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            //必须在Page_Load里面先调用，后面的影响不得变动
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (Tab.ActiveTabIndex == 1)
                {

                }

            }

            base.Grid_RowDataBound(sender, e);
        }

        /// <summary>
        /// 计算字段
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdSHD_CalculateField(object sender, CalculateFieldEventArgs e)
        {
            // Runs for each edited cell. It returns derived values through e.ResultPairs and
            // immediately persists the row's current values to V_XLXSCLHQ, outside any
            // transaction.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);
            string sJGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
            // The VID comes from GetVID for this list and user, not from MarketQuoteIdField.
            string sVID = GetVID(sJGBID, CurSession.RYID);
            string sRYID = CurSession.RYID;
            string sBJCLID = e.RowData["XLXSCLHQ_BJCLID"].ToString().Trim();
            string sWSJG = e.RowData["XLXSCLHQ_WSJG"].ToString().Trim();
            string sHSJG = e.RowData["XLXSCLHQ_HSJG"].ToString().Trim();
            string sWSJGF = e.RowData["XLXSCLHQ_WSJGF"].ToString().Trim();
            string sHSJGF = e.RowData["XLXSCLHQ_HSJGF"].ToString().Trim();
            string sBZ = e.RowData["XLXSCLHQ_BZ"].ToString().Trim();
            if (e.EventFieldName.Equals("XLXSCLHQ_WSJG"))
            {
                // The other price is derived from the ZZSL percentage, which is 0 when blank, and
                // rounded to BJCLPriceDecimal. For example, WSJG 100 with ZZSL 13 gives HSJG 113,
                // and editing HSJG to 113 gives WSJG 100 back.
                double fhsjg = NumberUtils.RoundX(CMISproConvert.StrToFloat(e.EventFieldValue) * ((1 + CMISproConvert.StrToFloat(e.RowData["XLXSBJCL_ZZSL"].ToString().Trim(), 0) / 100)), XLBJDUtils.BJCLPriceDecimal);
                sWSJG = e.EventFieldValue;
                sHSJG = fhsjg + "";
                e.ResultPairs.Add("XLXSCLHQ_HSJG", fhsjg + "");
                e.ResultPairs.Add("XLXSCLHQ_WHR", CurSession.UserName);
                e.ResultPairs.Add("XLXSCLHQ_WHRID", CurSession.UserId);
                // The grid receives the time as DateTime.Now.ToString(), while the database
                // receives the DateTime value itself.
                e.ResultPairs.Add("XLXSCLHQ_WHSJ", System.DateTime.Now.ToString().Trim());
            }
            else if (e.EventFieldName.Equals("XLXSCLHQ_HSJG"))
            {
                double fwsjg =NumberUtils.RoundX(CMISproConvert.StrToFloat(e.EventFieldValue) / ((1 + CMISproConvert.StrToFloat(e.RowData["XLXSBJCL_ZZSL"].ToString().Trim(), 0) / 100)), XLBJDUtils.BJCLPriceDecimal);
                sHSJG = e.EventFieldValue;
                sWSJG = fwsjg + "";
                e.ResultPairs.Add("XLXSCLHQ_WSJG", fwsjg + "");
                e.ResultPairs.Add("XLXSCLHQ_WHR", CurSession.UserName);
                e.ResultPairs.Add("XLXSCLHQ_WHRID", CurSession.UserId);
                e.ResultPairs.Add("XLXSCLHQ_WHSJ", System.DateTime.Now.ToString().Trim());
            }
            else if (e.EventFieldName.Equals("XLXSCLHQ_BZ"))
            {
                // Editing BZ changes no prices. It only stamps the maintainer fields.
                e.ResultPairs.Add("XLXSCLHQ_WHR", CurSession.UserName);
                e.ResultPairs.Add("XLXSCLHQ_WHRID", CurSession.UserId);
                e.ResultPairs.Add("XLXSCLHQ_WHSJ", System.DateTime.Now.ToString().Trim());
            }

            // The row is keyed by list, material, VID and staff id. Its YXQS value is read so the
            // update can also match on it.
            tsql.Clear();
            tsql.Add("select V_XLXSCLHQ_YXQS from V_XLXSCLHQ where V_XLXSCLHQ_JGBID =:pJGBID and V_XLXSCLHQ_BJCLID = :pBJCLID and V_XLXSCLHQ_ID = :pVID and V_XLXSCLHQ_TZRYID = :pRYID ");
            tsql.ParamByName("pJGBID").Value = sJGBID;
            tsql.ParamByName("pBJCLID").Value = sBJCLID;
            tsql.ParamByName("pVID").Value = sVID;
            tsql.ParamByName("pRYID").Value = sRYID;
            DataSet ds = dberp.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
            {//modify
                tsql.Clear();
                tsql.Add(" update V_XLXSCLHQ ");
                // The update leaves WSJGF and HSJGF untouched. Only the insert copies them from
                // the grid row.
                tsql.Add(" set V_XLXSCLHQ_WSJG = :XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG=:XLXSCLHQ_HSJG, ");
                tsql.Add(" V_XLXSCLHQ_WHRID = :XLXSCLHQ_WHRID, V_XLXSCLHQ_WHR = :XLXSCLHQ_WHR, V_XLXSCLHQ_WHSJ = :XLXSCLHQ_WHSJ,V_XLXSCLHQ_BZ=:XLXSCLHQ_BZ ");
                tsql.Add("  where V_XLXSCLHQ_JGBID =:pJGBID and V_XLXSCLHQ_YXQS= :pRQ and V_XLXSCLHQ_BJCLID = :pBJCLID and V_XLXSCLHQ_ID = :pVID and V_XLXSCLHQ_TZRYID = :pRYID ");

                tsql.ParamByName("XLXSCLHQ_WSJG").Value = sWSJG;
                tsql.ParamByName("XLXSCLHQ_HSJG").Value = sHSJG;
                tsql.ParamByName("pRQ").Value = ds.Tables[0].Rows[0][0].ToString().Trim(); 
                tsql.ParamByName("XLXSCLHQ_BZ").Value = sBZ;
                tsql.ParamByName("XLXSCLHQ_WHR").Value = CurSession.UserName;
                tsql.ParamByName("XLXSCLHQ_WHRID").Value = CurSession.UserId;
                tsql.ParamByName("XLXSCLHQ_WHSJ").Value = System.DateTime.Now;
                tsql.ParamByName("pBJCLID").Value = sBJCLID;
                tsql.ParamByName("pJGBID").Value = sJGBID;
                tsql.ParamByName("pVID").Value = sVID;
                tsql.ParamByName("pRYID").Value = sRYID;
                dberp.ExecSQL(tsql);
            }
            else
            {//insert
                tsql.Clear();
                tsql.Add(" insert into V_XLXSCLHQ(  ");
                tsql.Add("  V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_JGBID, V_XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG, V_XLXSCLHQ_WSJGF,V_XLXSCLHQ_HSJGF, V_XLXSCLHQ_YXQS, V_XLXSCLHQ_YXQZ,V_XLXSCLHQ_BZ,");
                tsql.Add("  V_XLXSCLHQ_ID,V_XLXSCLHQ_TZRYID,V_XLXSCLHQ_TZRYGH,V_XLXSCLHQ_TZRYMC,V_XLXSCLHQ_WHRID, V_XLXSCLHQ_WHR, V_XLXSCLHQ_WHSJ  )");
                tsql.Add(" values(");
                tsql.Add("  :XLXSCLHQ_BJCLID,:XLXSCLHQ_JGBID, :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG, :XLXSCLHQ_WSJGF, :XLXSCLHQ_HSJGF,:XLXSCLHQ_YXQS, :XLXSCLHQ_YXQZ,");
                tsql.Add("  :XLXSCLHQ_BZ,:V_XLXSCLHQ_ID,:V_XLXSCLHQ_TZRYID,:V_XLXSCLHQ_TZRYGH,:V_XLXSCLHQ_TZRYMC,:XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ )");
                tsql.ParamByName("XLXSCLHQ_BJCLID").Value = sBJCLID;
                tsql.ParamByName("XLXSCLHQ_JGBID").Value = sJGBID;
                tsql.ParamByName("V_XLXSCLHQ_ID").Value = sVID;
                tsql.ParamByName("V_XLXSCLHQ_TZRYID").Value = CurSession.RYID;
                tsql.ParamByName("V_XLXSCLHQ_TZRYGH").Value = CurSession.UserId;
                tsql.ParamByName("V_XLXSCLHQ_TZRYMC").Value = CurSession.UserName;
                tsql.ParamByName("XLXSCLHQ_WSJG").Value = sWSJG;
                tsql.ParamByName("XLXSCLHQ_HSJG").Value = sHSJG;
                tsql.ParamByName("XLXSCLHQ_WSJGF").Value = sWSJGF;
                tsql.ParamByName("XLXSCLHQ_HSJGF").Value = sHSJGF;
                // A new row gets YXQS and YXQZ fixed at 1900-01-01 00:00:00.000. Later edits find
                // that row through the lookup above.
                tsql.ParamByName("XLXSCLHQ_YXQS").Value = "1900-01-01 00:00:00.000";
                tsql.ParamByName("XLXSCLHQ_YXQZ").Value = "1900-01-01 00:00:00.000";
                tsql.ParamByName("XLXSCLHQ_BZ").Value = sBZ;
                tsql.ParamByName("XLXSCLHQ_WHR").Value = CurSession.UserName;
                tsql.ParamByName("XLXSCLHQ_WHRID").Value = CurSession.UserId;
                tsql.ParamByName("XLXSCLHQ_WHSJ").Value = System.DateTime.Now;
                dberp.ExecSQL(tsql);
            }
          
          
        }


        /// <summary>
        /// 获取结价比例系数启动时是否需要维护结价分配数据（从系数定义取）
        /// </summary>
        /// <returns></returns>
        public static bool NeedBasePriceAllocation()
        {
            // Reads the quotation config for the given module id. Page_Load and DataLogicValid use
            // the result together with TJYS 1 to decide whether the referenced-list check applies.
            return XLBJDUtils.GetQuotationConfig(100860018).RequiresInvoiceSplit();
        }

        /// <summary>
        /// 对报价单中区域价格表项进行计算(当前登陆人)
        /// </summary>
        /// <param name="dberp">数据库连接</param>
        /// <param name="sMXBH">明细表号</param>
        /// <param name="sJGBID">价格表ID</param> 
        /// <param name="iXSWS">产品价小数位数(产品价)</param>
        /// <param name="sJSBLFS">结算比率法</param>
        public static void DoCLCB(TDatabase dberp, string sMXBH, string sJGBID, string sWHRID, string sWHR, int iXSWS, string sJSBLFS, string sBJU003)
        {
            // Passes empty strings for JGCZBID and JGCZBBBID. Master_OnOK calls this overload
            // after setting TJZT to J.
            DoCLCB(dberp, sMXBH, sJGBID, sWHRID, sWHR, "", "", iXSWS, sJSBLFS, sBJU003);
        }

        public static void DoCLCB(TDatabase dberp, string sMXBH, string sJGBID, string sWHRID, string sWHR, string sJGCZBID, string sJGCZBBBID, int iXSWS, string sJSBLFS, string sBJU003)
        {
            // Adds one more empty string before sBJU003 and forwards to the fuller overload.
            DoCLCB(dberp, sMXBH, sJGBID, sWHRID, sWHR, sJGCZBID, sJGCZBBBID, iXSWS, sJSBLFS, "",sBJU003);
        }
    }
}
