/*
 * Serves a popup list of XLXSBJD quotes from which the user picks one or more and returns their
 * IDs to the page that opened it. Page_Load sets up the SingleGridBase module and, on first load,
 * may prefill the query entity from page parameters and run the default query.
 * Master_OnStandardQuery and moduleGV_PageIndexChanging both rebuild the SQL through QuerySql
 * before the base handler runs, so the filters survive paging. btnQD_Click collects the chosen
 * keys, applies a count limit that depends on the BJDLX parameter, and writes them into owner-page
 * controls. A double-click opens the row's detail dialog instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Graph;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Control;
using BraraRia.N_PUBLIC2.PdfConvert;
using BraraRia.N_PUBLIC2.ExcelConvert;

namespace BraraRia.CableSalesQuote
{
    /// <summary>线缆销售报价单选择列表。</summary>
    public class XLBJD_BDBJSelList : SingleGridBase
    {
        #region 字段声明
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtGridView grdContentGrid;
        #endregion

        /// <summary>
        /// Shared by the query, paging and binding handlers: QuerySql writes its SQL text and bind
        /// parameters into this instance before the base class runs the query.
        /// </summary>
        CableQuoteEntity entity = new CableQuoteEntity();
        /// <summary>
        /// Holds the BJFLID, KH and XM filter values that QuerySql reads; Page_Load may prefill
        /// them from page parameters.
        /// </summary>
        QuoteComparisonQuery queryentity = new QuoteComparisonQuery();

        /// <summary>
        /// Hides the base Master with the page's master cast to MasterSingleGrid, so the Enable*Btn
        /// switches below can be reached; the cast throws if the page uses a different master type.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)this.Page.Master; }
        }

        //========================================
        // 系统生成的事件
        //========================================
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 设置标识和说明
            UMID = 100860000;
            UMName = "线缆销售报价单";
            // The master, grid and both entities are handed to the base class here, before
            // InitPage and the default query run.
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;

            sQueryURLTarget = "XLBJD_BDBJSelQuery.aspx";
            //窗口大小
            PageHeight = 600; // 设置窗口的高度
            PageWidth = 750; // 设置窗口的宽度
            //主键
            DataKeyNames = new string[] { "XLXSBJD_BJDID" };
            // The new, delete, view, attach, copy and edit buttons of the master are switched off;
            // records are returned through btnQD_Click instead.
            Master.EnableNewBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            // In ZBJD mode the checkbox column is turned off, so btnQD_Click takes a single ID
            // from SelectedIndex rather than from CheckedRowIndexs.
            if (PageParam.GetRTrimString("BJDLX").Equals("ZBJD"))
            {
                grdContentGrid.CheckBox = false;
            }

            //第一次加载页面时执行
            if (!IsPostBack)
            {
                //页面加载时,带入对比报价单的查询条件
                if (PageParam.GetRTrimString("BJDLX").Equals("DBBJD") && !IsPostBack)
                {
                    // Only non-empty DBBJD parameters overwrite the query fields, and this happens
                    // before InitPage, so the first query already filters by them.
                    if (!PageParam.GetRTrimString("txtBJFLID").Equals("")) CurQueryEntity.FieldByName("BJFLID").Value = PageParam.GetRTrimString("txtBJFLID");
                    if (!PageParam.GetRTrimString("txtKH").Equals("")) CurQueryEntity.FieldByName("KH").Value = PageParam.GetRTrimString("txtKH");
                    if (!PageParam.GetRTrimString("txtXM").Equals("")) CurQueryEntity.FieldByName("XM").Value = PageParam.GetRTrimString("txtXM");
                }
            }

            //调用基类
            InitPage();

            //第一次加载页面时执行查询
            if (!IsPostBack)
            {
                //是否执行缺省查询
                if (IsDefaultExecute)
                {
                    // Passing nulls works here because the override only forwards sender and e to
                    // the base handler.
                    Master_OnStandardQuery(null, null);
                }
            }
        }

        // 显示窗口数据
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            //初始化条件
            InitEntityByCondition();
            // The SQL is rebuilt on every query, after InitEntityByCondition, so it uses the
            // current filter values; GridDataBind then fills the grid once the base query has run.
            entity.EntityTable.QuerySelSql = QuerySql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //初始化条件
            InitEntityByCondition();
            // Paging runs the query again, so the SQL and its parameters are rebuilt first, the
            // same way as in Master_OnStandardQuery.
            entity.EntityTable.QuerySelSql = QuerySql();
            // Clearing the selection stops a selected index from pointing at a different record on
            // the new page.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 查询记录方法
        /// </summary>
        private string QuerySql()
        {
            // The quote named by the BJDID parameter is bound to pBJDID and excluded by the where
            // clause, so the current quote never appears in the list.
            entity.Param.Add("pBJDID", PageParam.GetRTrimString("BJDID"));
            string qrySql = "";
            // Each display column joins a code and a name with '|' after rtrim; a null ID, turned
            // into ' ' by isnull, yields a single space, and XHDW falls back to the SYDWID and
            // GS_GSMC pair when XLXSBJD_KHID is null. The price-list join also requires
            // XLXSJGB_MXBH='JGB'.
            qrySql = qrySql + " select XLXSBJD_BJDID, rtrim(XLXSBJD_BJFLID)||'|'||XLXSBJFL_BJFLMC as XLXSBJD_BJFLID,  case isnull(XLXSBJD_JGBID,' ') when ' ' then ' ' else rtrim(XLXSBJD_JGBID)||'|'||XLXSJGB_JGBMC end as XSJGB,XLXSBJD_CLHQJGBID, case isnull(XLXSBJD_KHID,' ') when ' ' then rtrim(XLXSBJD_SYDWID)||'|'||GS_GSMC else rtrim(XLXSBJD_KHID)||'|'||KH_MC end as XHDW, XLXSBJD_BJRQ, XLXSBJD_XSJLMC, case isnull(XLXSBJD_XSQYID,' ') when ' ' then ' ' else rtrim(XLXSBJD_XSQYID)||'|'||XSQY_XSQYMC end as XSQY,  XLXSBJD_TXY, XLXSBJD_KH, XLXSBJD_KHLXR, XLXSBJD_LXDH, XLXSBJD_CZ, XLXSBJD_XMMC, XLXSBJD_XXDZ, XLXSBJD_BZ,XLXSBJD_ZJE,XLXSBJD_LRL, XLXSBJD_DOCGRPID,XLXSBJD_FJS,XLXSBJD_WHR, XLXSBJD_WHRID, XLXSBJD_WHSJ, XLXSBJD_WFID, XLXSBJD_WFINST, XLXSBJD_WPID, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER, XLXSBJD_ACTNAME  from XLXSBJD  left join GS on GS_SYDWID=XLXSBJD_SYDWID left join XLXSBJFL on XLXSBJD_BJFLID=XLXSBJFL_BJFLID left join XSQY on XSQY_XSQYID=XLXSBJD_XSQYID left join KH on KH_KHID=XLXSBJD_KHID left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID and XLXSJGB_MXBH='JGB' where  1=1  and  XLXSBJD_BJDID <> :pBJDID ";

            // A filter is appended only when its trimmed value is non-empty, and its parameter is
            // added in the same step, so every clause has its matching parameter.
            if (!CurQueryEntity.FieldByName("BJFLID").Value.Trim().Equals(""))
            {
                qrySql += "\r\n and (XLXSBJD_BJFLID = :pBJFLID) ";
                entity.Param.Add("pBJFLID", CurQueryEntity.FieldByName("BJFLID").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
            {
                qrySql += "\r\n and (XLXSBJD_KH like :pKH) ";
                // KH and XM match anywhere in the column: a value of abc is bound as %abc%.
                entity.Param.Add("pKH", "%" + CurQueryEntity.FieldByName("KH").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
            {
                qrySql += "\r\n and (XLXSBJD_XMMC like :pXM) ";
                entity.Param.Add("pXM", "%" + CurQueryEntity.FieldByName("XM").Value.Trim() + "%");
            }
            // Newest quote date comes first, and ties are broken by descending ID.
            qrySql += " order by XLXSBJD_BJRQ desc,XLXSBJD_BJDID desc  ";
            return qrySql;
        }


        protected void btnQD_Click(object sender, System.EventArgs e)
        {
            string sSelBJDID = "";

            // CheckedRowIndexs is a comma-separated list of grid row indexes; each index is mapped
            // through DataKeys to its XLXSBJD_BJDID.
            if (grdContentGrid.CheckBox && !string.IsNullOrEmpty(grdContentGrid.CheckedRowIndexs))
            {
                string[] chkindex = grdContentGrid.CheckedRowIndexs.Split(',');
                try
                {
                    foreach (string sindex in chkindex)
                    {
                        int GridRowIndex = CMISproConvert.StrToInt(sindex.Trim());
                        sSelBJDID = sSelBJDID + "," + grdContentGrid.DataKeys[GridRowIndex]["XLXSBJD_BJDID"].ToString().Trim();
                    }
                    // For example, checked rows 0,2 with keys A and B build ,A,B, which the trims
                    // turn into A,B.
                    sSelBJDID = sSelBJDID.TrimStart(',').TrimEnd(',');
                }
                catch (Exception ex)
                {
                    ShowMessage("操作出现异常，请关闭后重试。原因：" + ex.Message);
                }
            }
            else if (!grdContentGrid.CheckBox && grdContentGrid.SelectedIndex != -1)
            {
                // This single-select path is used when the checkbox column is off, as it is in
                // ZBJD mode.
                int GridRowIndex = grdContentGrid.SelectedIndex;
                if (GridRowIndex >= 0)
                {
                    try
                    {
                        sSelBJDID = grdContentGrid.DataKeys[GridRowIndex]["XLXSBJD_BJDID"].ToString().Trim();
                    }
                    catch (Exception ex)
                    {
                        ShowMessage("操作出现异常，请关闭后重试。原因：" + ex.Message);
                    }
                }
            }
            else
            {
                // Reached when nothing is checked or selected; the method returns without touching
                // the owner page.
                ShowMessage("请先选择记录！");
                return;
            }

            // BJDLX picks the return mode: ZBJD allows one ID, DBBJD allows up to four, and any
            // other value sends the IDs to the control given by txtZBBJDIDCID without a limit.
            if (PageParam.GetRTrimString("BJDLX").Equals("ZBJD"))
            {
                // The count is the number of comma-separated parts: A,B gives 2, so anything above
                // one is refused.
                int iBJDCount = sSelBJDID.Split(',').Length;
                if (iBJDCount > 1)
                {
                    ShowMessage("主报价单最多选择1份，请重新勾选！");
                    return;
                }
                else
                {
                    // InitEntityByCondition is called before the query fields are read, so the
                    // filter values sent back below match the current condition.
                    InitEntityByCondition();
                    DialogOperationScript DOS = new DialogOperationScript(this);
                    // The values of these page parameters are passed as the owner control
                    // identifiers, each paired with the value to write.
                    DOS.SetOwnerControlValue(PageParam.GetRTrimString("txtZBJDIDJL"), sSelBJDID);
                    //查询值
                    DOS.SetOwnerControlValue(PageParam.GetRTrimString("txtBJFLID"), CurQueryEntity.FieldByName("BJFLID").Value.Trim());
                    DOS.SetOwnerControlValue(PageParam.GetRTrimString("txtKH"), CurQueryEntity.FieldByName("KH").Value.Trim());
                    DOS.SetOwnerControlValue(PageParam.GetRTrimString("txtXM"), CurQueryEntity.FieldByName("XM").Value.Trim());

                    // txtOPEN is set to run in the ZBJD and DBBJD branches but not in the fallback
                    // branch.
                    DOS.SetOwnerControlValue(PageParam.GetRTrimString("txtOPEN"), "run");
                    DOS.CloseSelf();
                    // Execute is called last, after the owner values and CloseSelf have been set
                    // on DOS.
                    DOS.Execute();
                }
            }
            else if (PageParam.GetRTrimString("BJDLX").Equals("DBBJD"))
            {
                int iBJDCount = sSelBJDID.Split(',').Length;
                // Up to four IDs are accepted; five checked rows give a count of 5 and are
                // refused.
                if (iBJDCount > 4)
                {
                    ShowMessage("对比报价单最多选择4份，请重新勾选！");
                    return;
                }
                else
                {
                    DialogOperationScript DOS = new DialogOperationScript(this);
                    DOS.SetOwnerControlValue(PageParam.GetRTrimString("txtDBBJDIDJL"), sSelBJDID);
                    DOS.SetOwnerControlValue(PageParam.GetRTrimString("txtOPEN"), "run");
                    DOS.CloseSelf();
                    DOS.Execute();
                }
            }
            else
            {
                DialogOperationScript DOS = new DialogOperationScript(this);
                DOS.SetOwnerControlValue(PageParam.GetRTrimString("txtZBBJDIDCID"), sSelBJDID);
                DOS.CloseSelf();
                DOS.Execute();
            }
        }

        protected void btnQX_Click(object sender, System.EventArgs e)
        {
            CloseWindow();
        }

        protected void grdContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // The key is read through SelectedIndex, so the double-clicked row must already be the
            // selected one.
            string BJDID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
            //=========流程判断-start=============
            string sWFID = "";
            string sWFINST = "";
            // The workflow ID and instance are read again from DBERP by key instead of being taken
            // from the grid; if no row comes back, both stay empty strings.
            TDatabase MyDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MyTSQL = new SqlBuilder(MyDatabase);
            MyTSQL.Clear();
            MyTSQL.Add(" SELECT XLXSBJD_BJDID,XLXSBJD_WFID,XLXSBJD_WFINST FROM XLXSBJD WHERE XLXSBJD_BJDID = :pBJDID ");
            MyTSQL.ParamByName("pBJDID").Value = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();
            System.Data.DataSet MyRs = MyDatabase.OpenDataSet(MyTSQL);
            if (MyRs != null && MyRs.Tables.Count > 0 && MyRs.Tables[0].Rows.Count > 0)
            {
                sWFID = MyRs.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
                sWFINST = MyRs.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim();
            }
            //=========流程判断-end=============
            TPageParams MyParams = new TPageParams();
            // The detail dialog receives the quote key together with the workflow values looked up
            // above.
            MyParams.UrlPath = "XLBJDInfo.aspx";
            MyParams.AddString("XLXSBJD_BJDID", BJDID);
            MyParams.AddString("WFID", sWFID);
            MyParams.AddString("WFINST", sWFINST);
            // Edit opens the quote on XLBJDInfo.aspx together with its workflow ID and instance.
            MyParams.CallAction = TPageCallAction.Edit;
            OpenDialog(MyParams);
        }
    }
}
