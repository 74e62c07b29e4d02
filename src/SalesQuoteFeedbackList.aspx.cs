/*
 * Lists cable sales quotes with the contract, order, shipment and payment amounts linked to each
 * quote, in a read-only grid whose new, edit, copy, delete and view buttons are turned off.
 * Page_Load sets up the module and default filters, then either runs the query or leaves that to
 * the master page. Master_OnStandardQuery and moduleGV_PageIndexChanging both rebuild the SQL
 * through GetSQL and set it on the shared entity before the base handler runs. GetSQL turns the
 * query entity's fields into one SQL string and its parameters. RowDataBound and the double-click
 * handler read each row's data keys to show workflow step names and open the quote detail dialog.
 */
using System;
using System.Text;
using BraraRia.N_MODEL.Page;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using System.Data;
using System.Drawing;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid statistics page for quote feedback; all filter state lives in CurQueryEntity and
    /// all SQL parameters in entity.Param.
    /// </summary>
    public class SalesQuoteFeedbackList : SingleGridBase
    {
        protected gtGridView grdContentGrid;

        /// <summary>
        /// Hides the base Master with a typed cast so the Enable*Btn switches on MasterSingleGrid
        /// can be set directly.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)base.Master;
            }
        }
        #region --事件句柄--
        protected void Page_Load(Object sender, EventArgs e)
        {
            UMID = 100860134;
            UMName = "线缆销售报价反馈统计";
            CurMaster = this.Master; //当前的主控页面
            ModuleGV = this.grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;

            sURLTarget = "XLBJDInfo.aspx";
            sQueryURLTarget = "XLXSBJFKTJQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;

            // These four keys are read per row by moduleGV_RowDataBound and
            // grdContentGrid_RowDoubleClick, so each must be a column returned by GetSQL.
            DataKeyNames = new string[] { "XLXSBJD_BJDID", "XLXSBJD_WFID", "XLXSBJD_WFINST", "XLXSBJD_WPID" };
            if (!IsPostBack)
            {
                // Defaults apply only on first load so that postbacks keep the user's own filter
                // values; "YQR" selects the branch in GetSQL that requires a matching BJD row, and
                // the sort text must equal one of the PXFS strings compared there.
                CurQueryEntity.FieldByName("CXFW").Value = "YQR";
                CurQueryEntity.FieldByName("PXFS").Value = "报价日期正序↑";
                // Start date defaults to one month before the current time, as the string produced
                // by DateTime.ToString.
                CurQueryEntity.FieldByName("BJRQS").Value = DateTime.Now.AddMonths(-1).ToString().Trim();
            }
            InitPage();
            if (!IsPostBack)
            {
                if (IsDefaultExecute)
                {
                    // Runs the standard query on first load only when IsDefaultExecute is set,
                    // passing null sender and arguments.
                    Master_OnStandardQuery(null, null);
                }
            }

            // Binds each ID column to an ID-and-name lookup query against DBERP so the grid can
            // show names instead of codes; this runs on every load, postbacks included.
            TGtGridView.SetGrdColItems("DBERP", grdContentGrid.FindColumnExByFieldName("XLXSBJD_BJFLID"), "select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL ");
            TGtGridView.SetGrdColItems("DBERP", grdContentGrid.FindColumnExByFieldName("XLXSBJD_XSBMID"), "select BM_BMID,BM_MC from BM ");
            TGtGridView.SetGrdColItems("DBERP", grdContentGrid.FindColumnExByFieldName("XLXSBJD_XSQYID"), "select XSQY_XSQYID,XSQY_XSQYMC from XSQY ");
        }
        /// <summary>
        /// The SQL must be set on the entity before the base query runs, and the grid is bound to
        /// the entity afterwards.
        /// </summary>
        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(grdContentGrid, tSession);
        }
        #endregion

        #region --方法--
        /// <summary>
        /// Result entity that receives the SQL and the LIKE parameters built in GetSQL.
        /// </summary>
        private QuotePaymentStats entity = new QuotePaymentStats();
        private SalesQuoteFeedbackQueryEntity qryEntity = new SalesQuoteFeedbackQueryEntity();

        #region 重写方法
        /// <summary>
        /// Replaces the WPID cell text with the step name that TWorkflow.GetWPName returns for the
        /// row's WFID and current cell text. Rows whose WPID key is blank after trimming are
        /// painted light blue; the subtotal rows from GetSQL carry WPID ' ', which trims to "", so
        /// they are coloured too.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TWorkflow workflow = new TWorkflow(tSession, null);
                // Finds the WPID column's position by field name, so reordering grid columns does
                // not break the cell lookup.
                int colIndex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLXSBJD_WPID"));
                e.Row.Cells[colIndex].Text = workflow.GetWPName(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WFID"].ToString().Trim(), e.Row.Cells[colIndex].Text);
                if (grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_WPID"].ToString().Trim().Equals(""))
                {
                    e.Row.BackColor = Color.LightBlue;
                }
            }

            // The base handler runs after this page's changes to the row.
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// Paging needs the same SQL as the query that produced the current pages, so it is rebuilt
        /// before the base handler changes the page index; the selection is cleared so no row index
        /// from the old page stays selected.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        #endregion

        #region 自定义方法
        /// <summary>
        /// Builds the list query: one row per quote (PX = 1) with four amounts joined by quote ID
        /// through HTGD, which maps contract numbers to quote IDs. HTJE sums XSHTBD, DDJE sums SO,
        /// FHJE sums SOTH and HKJE sums SOSKTJ, each grouped by HTGD_BJDID; isnull makes a quote
        /// without a match show 0 rather than null. When HZFS is "KH", a second SELECT with the
        /// same joins and filters is appended by UNION ALL, giving one subtotal row per customer.
        /// </summary>
        private String GetSQL()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" select XLXSBJD_BJDID,XLXSBJD_BJRQ,XLXSBJD_WFID,XLXSBJD_WFINST,XLXSBJD_WPID,XLXSBJD_BJFLID,XLXSBJD_TXY,XLXSBJD_XSBMID,XLXSBJD_XSQYID, ");
            sb.AppendLine(" XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_ZJE,XLXSBJD_ZBJE,isnull(HTJE,0) as HTJE,isnull(DDJE,0) as DDJE,isnull(FHJE,0) as FHJE,isnull(HKJE,0) as HKJE,XLXSBJD_WHR,XLXSBJD_WHSJ,1 as PX ");
            sb.AppendLine(" from XLXSBJD ");
            sb.AppendLine(" left join ");
            sb.AppendLine(" (select HTGD_BJDID as BJDID,sum(XSHTBD_HSJE) as HTJE ");
            sb.AppendLine(" from XSHTBD ");
            sb.AppendLine(" left join HTGD ON HTGD_HTBH = XSHTBD_HTBH ");
            // The isnull wrapper makes null quote IDs compare as ' ', so contracts without a
            // linked quote are dropped before grouping.
            sb.AppendLine(" where isnull(HTGD_BJDID,' ') <> ' ' ");
            sb.AppendLine(" group by HTGD_BJDID) a on a.BJDID = XLXSBJD_BJDID ");
            sb.AppendLine(" left join ");
            sb.AppendLine(" (select HTGD_BJDID as BJDID,sum(SO_ZJE) as DDJE ");
            sb.AppendLine(" from SO ");
            sb.AppendLine(" left join HTGD ON HTGD_HTBH = SO_HTBH ");
            sb.AppendLine(" where isnull(HTGD_BJDID,' ') <> ' ' and isnull(SO_WPID,' ') = 'ZZZZ' ");
            sb.AppendLine(" group by HTGD_BJDID) b on b.BJDID = XLXSBJD_BJDID ");
            sb.AppendLine(" left join ");
            sb.AppendLine(" (select HTGD_BJDID as BJDID,sum(SOTH_ZJE) as FHJE  ");
            sb.AppendLine(" from SOTH ");
            sb.AppendLine(" left join HTGD ON HTGD_HTBH = SOTH_HTBH ");
            sb.AppendLine(" where isnull(HTGD_BJDID,' ') <> ' ' and isnull(SOTH_WPID,' ') = 'ZZZZ' ");
            sb.AppendLine(" group by HTGD_BJDID) c on c.BJDID = XLXSBJD_BJDID ");
            sb.AppendLine(" left join ");
            sb.AppendLine(" (select HTGD_BJDID as BJDID,sum(SOSKTJ_HKJE) as HKJE  ");
            sb.AppendLine(" from SOSKTJ ");
            sb.AppendLine(" left join HTGD ON HTGD_HTBH = SOSKTJ_HTBH ");
            sb.AppendLine(" where isnull(HTGD_BJDID,' ') <> ' ' ");
            sb.AppendLine(" group by HTGD_BJDID) d on d.BJDID = XLXSBJD_BJDID ");
            // "1=1" lets every later condition be appended with a leading "and", whichever of them
            // are present.
            sb.AppendLine(" where 1=1 ");
            // Only quotes with an empty YWLX and at least one row in XLXSBJDMX are listed.
            sb.AppendLine(" and isnull(XLXSBJD_YWLX,' ') = ' ' ");
            sb.AppendLine(" and exists(select 1 from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID) ");
            // CXFW "WQR" keeps quotes with no BJD row and "YQR" keeps quotes that have one; any
            // other value adds no condition.
            if (CurQueryEntity.FieldByName("CXFW").Value.Trim().Equals("WQR"))
            {
                sb.AppendLine(" and not exists(select 1 from BJD where BJD_BJDID=XLXSBJD_BJDID) ");
            }
            else if (CurQueryEntity.FieldByName("CXFW").Value.Trim().Equals("YQR"))
            {
                sb.AppendLine(" and exists(select 1 from BJD where BJD_BJDID=XLXSBJD_BJDID) ");
            }
            if (!CurQueryEntity.FieldByName("BJFL").Value.Trim().Equals(""))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", CurQueryEntity.FieldByName("BJFL").Value.Trim()));
            }
            // The BJU012 option adds a second equality on BJFLID; if the user's BJFL and this
            // option both hold values and they differ, no rows can match.
            if (!GetOption("BJU012").Equals(""))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", GetOption("BJU012")));
            }
            if (!CurQueryEntity.FieldByName("BJDID").Value.Trim().Equals(""))
            {
                // Matches the ID anywhere in the column: input "123" binds :pBJDID to "%123%".
                sb.AppendLine(" and XLXSBJD_BJDID like :pBJDID ");
                entity.Param.Add("pBJDID", "%"+CurQueryEntity.FieldByName("BJDID").Value.Trim()+"%");
            }
            // Quote date range from BJRQS to BJRQZ, both given in the dyyMMdd format; the fragment
            // is appended as returned, without an added "and".
            sb.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(), CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim(), DateTimeType.dyyMMdd, DateTimeType.dyyMMdd));
            if (!CurQueryEntity.FieldByName("TXY").Value.Trim().Equals(""))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_TXY", CurQueryEntity.FieldByName("TXY").Value.Trim()));
            }
            if (!CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
            {
                sb.AppendLine(" and XLXSBJD_KH like :pKH ");
                entity.Param.Add("pKH", "%" + CurQueryEntity.FieldByName("KH").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
            {
                sb.AppendLine(" and XLXSBJD_XMMC like :pXM ");
                entity.Param.Add("pXM", "%" + CurQueryEntity.FieldByName("XM").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("BMID").Value.Trim().Equals(""))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", CurQueryEntity.FieldByName("BMID").Value.Trim()));
            }
            if (!CurQueryEntity.FieldByName("XSQY").Value.Trim().Equals(""))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereLead("XLXSBJD_XSQYID", CurQueryEntity.FieldByName("XSQY").Value.Trim()));
            }
            // Checkbox fields are compared to "TRUE" after ToUpper, so "True" and "true" both turn
            // the filter on.
            if (CurQueryEntity.FieldByName("SFZB").Value.Trim().ToUpper().Equals("TRUE"))
            {
                sb.AppendLine(" and isnull(XLXSBJD_ZB,'N') = 'Y' ");
            }
            if (CurQueryEntity.FieldByName("SFFH").Value.Trim().ToUpper().Equals("TRUE"))
            {
                // Each flag keeps only quotes that matched the aggregate join: c shipments, a
                // contracts, b orders, d payments.
                sb.AppendLine(" and isnull(c.BJDID, ' ') <> ' ' ");
            }
            if (CurQueryEntity.FieldByName("SFQDHT").Value.Trim().ToUpper().Equals("TRUE"))
            {
                sb.AppendLine(" and isnull(a.BJDID, ' ') <> ' ' ");
            }
            if (CurQueryEntity.FieldByName("SFXDD").Value.Trim().ToUpper().Equals("TRUE"))
            {
                sb.AppendLine(" and isnull(b.BJDID, ' ') <> ' ' ");
            }
            if (CurQueryEntity.FieldByName("SFHK").Value.Trim().ToUpper().Equals("TRUE"))
            {
                sb.AppendLine(" and isnull(d.BJDID, ' ') <> ' ' ");
            }
            // With HZFS "KH", customer subtotal rows are added. Their filters must match the
            // detail half exactly, or a subtotal would not equal the sum of the rows listed above
            // it.
            if(CurQueryEntity.FieldByName("HZFS").Value.Trim().Equals("KH"))
            {
                sb.AppendLine(" union all ");
                // Subtotal rows use the fixed text '小计' as quote ID, blank keys and null dates,
                // and PX 2 so they sort after their customer's detail rows.
                sb.AppendLine(" select '小计' as XLXSBJD_BJDID, null as XLXSBJD_BJRQ,' ' as XLXSBJD_WFID, 0 as XLXSBJD_WFINST,' ' as XLXSBJD_WPID,' ' as XLXSBJD_BJFLID,' ' as XLXSBJD_TXY, ");
                sb.AppendLine(" ' ' as XLXSBJD_XSBMID,' ' as XLXSBJD_XSQYID, ");
                sb.AppendLine(" XLXSBJD_KH,' ' as XLXSBJD_XMMC,sum(XLXSBJD_ZJE) as XLXSBJD_ZJE ,sum(XLXSBJD_ZBJE) as XLXSBJD_ZBJE, ");
                sb.AppendLine(" sum(isnull(HTJE,0)) as HTJE,sum(isnull(DDJE,0)) as DDJE,sum(isnull(FHJE,0)) as FHJE,sum(isnull(HKJE,0)) as HKJE,' ' as XLXSBJD_WHR,null as XLXSBJD_WHSJ, 2 as PX ");
                sb.AppendLine(" from XLXSBJD ");
                sb.AppendLine(" left join ");
                sb.AppendLine(" (select HTGD_BJDID as BJDID,sum(XSHTBD_HSJE) as HTJE ");
                sb.AppendLine(" from XSHTBD ");
                sb.AppendLine(" left join HTGD ON HTGD_HTBH = XSHTBD_HTBH ");
                sb.AppendLine(" where isnull(HTGD_BJDID,' ') <> ' ' ");
                sb.AppendLine(" group by HTGD_BJDID) a on a.BJDID = XLXSBJD_BJDID ");
                sb.AppendLine(" left join ");
                sb.AppendLine(" (select HTGD_BJDID as BJDID,sum(SO_ZJE) as DDJE ");
                sb.AppendLine(" from SO ");
                sb.AppendLine(" left join HTGD ON HTGD_HTBH = SO_HTBH ");
                sb.AppendLine(" where isnull(HTGD_BJDID,' ') <> ' ' and isnull(SO_WPID,' ') = 'ZZZZ' ");
                sb.AppendLine(" group by HTGD_BJDID) b on b.BJDID = XLXSBJD_BJDID ");
                sb.AppendLine(" left join ");
                sb.AppendLine(" (select HTGD_BJDID as BJDID,sum(SOTH_ZJE) as FHJE  ");
                sb.AppendLine(" from SOTH ");
                sb.AppendLine(" left join HTGD ON HTGD_HTBH = SOTH_HTBH ");
                sb.AppendLine(" where isnull(HTGD_BJDID,' ') <> ' ' and isnull(SOTH_WPID,' ') = 'ZZZZ' ");
                sb.AppendLine(" group by HTGD_BJDID) c on c.BJDID = XLXSBJD_BJDID ");
                sb.AppendLine(" left join ");
                sb.AppendLine(" (select HTGD_BJDID as BJDID,sum(SOSKTJ_HKJE) as HKJE  ");
                sb.AppendLine(" from SOSKTJ ");
                sb.AppendLine(" left join HTGD ON HTGD_HTBH = SOSKTJ_HTBH ");
                sb.AppendLine(" where isnull(HTGD_BJDID,' ') <> ' ' ");
                sb.AppendLine(" group by HTGD_BJDID) d on d.BJDID = XLXSBJD_BJDID ");
                sb.AppendLine(" where 1=1 ");
                sb.AppendLine(" and isnull(XLXSBJD_YWLX,' ') = ' ' ");
                sb.AppendLine(" and exists(select 1 from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID) ");
                if (CurQueryEntity.FieldByName("CXFW").Value.Trim().Equals("WQR"))
                {
                    sb.AppendLine(" and not exists(select 1 from BJD where BJD_BJDID=XLXSBJD_BJDID) ");
                }
                else if (CurQueryEntity.FieldByName("CXFW").Value.Trim().Equals("YQR"))
                {
                    sb.AppendLine(" and exists(select 1 from BJD where BJD_BJDID=XLXSBJD_BJDID) ");
                }
                if (!CurQueryEntity.FieldByName("BJFL").Value.Trim().Equals(""))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", CurQueryEntity.FieldByName("BJFL").Value.Trim()));
                }
                if (!GetOption("BJU012").Equals(""))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", GetOption("BJU012")));
                }
                if (!CurQueryEntity.FieldByName("BJDID").Value.Trim().Equals(""))
                {
                    // This reuses the :pBJDID value the first half already added to entity.Param,
                    // so no second Add is made; the same holds for :pKH and :pXM below.
                    sb.AppendLine(" and XLXSBJD_BJDID like :pBJDID ");
                }
                sb.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(), CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim(), DateTimeType.dyyMMdd, DateTimeType.dyyMMdd));
                if (!CurQueryEntity.FieldByName("TXY").Value.Trim().Equals(""))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_TXY", CurQueryEntity.FieldByName("TXY").Value.Trim()));
                }
                if (!CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
                {
                    sb.AppendLine(" and XLXSBJD_KH like :pKH ");
                }
                if (!CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
                {
                    sb.AppendLine(" and XLXSBJD_XMMC like :pXM ");
                }
                if (!CurQueryEntity.FieldByName("BMID").Value.Trim().Equals(""))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", CurQueryEntity.FieldByName("BMID").Value.Trim()));
                }
                if (!CurQueryEntity.FieldByName("XSQY").Value.Trim().Equals(""))
                {
                    sb.AppendLine(" and " + CMISproDataBase.GetWhereLead("XLXSBJD_XSQYID", CurQueryEntity.FieldByName("XSQY").Value.Trim()));
                }
                if (CurQueryEntity.FieldByName("SFZB").Value.Trim().ToUpper().Equals("TRUE"))
                {
                    sb.AppendLine(" and isnull(XLXSBJD_ZB,'N') = 'Y' ");
                }
                if (CurQueryEntity.FieldByName("SFFH").Value.Trim().ToUpper().Equals("TRUE"))
                {
                    sb.AppendLine(" and isnull(c.BJDID, ' ') <> ' ' ");
                }
                if (CurQueryEntity.FieldByName("SFQDHT").Value.Trim().ToUpper().Equals("TRUE"))
                {
                    sb.AppendLine(" and isnull(a.BJDID, ' ') <> ' ' ");
                }
                if (CurQueryEntity.FieldByName("SFXDD").Value.Trim().ToUpper().Equals("TRUE"))
                {
                    sb.AppendLine(" and isnull(b.BJDID, ' ') <> ' ' ");
                }
                if (CurQueryEntity.FieldByName("SFHK").Value.Trim().ToUpper().Equals("TRUE"))
                {
                    sb.AppendLine(" and isnull(d.BJDID, ' ') <> ' ' ");
                }
                // Aggregates the filtered quotes per customer, summing the quote amounts and the
                // four joined amounts.
                sb.AppendLine(" group by XLXSBJD_KH ");
            }
            // The ORDER BY applies to the whole combined result, so it uses the column names from
            // the first SELECT.
            sb.AppendLine(" order by ");
            // Sorting by customer, then PX, puts each customer's subtotal (PX 2) directly after
            // its detail rows (PX 1) before the chosen sort order applies.
            if (CurQueryEntity.FieldByName("HZFS").Value.Trim().Equals("KH"))
            {
                sb.AppendLine(" XLXSBJD_KH,PX, ");
            }
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价单号倒序↓"))
            {
                sb.AppendLine(" XLXSBJD_BJDID desc ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价单号正序↑"))
            {
                sb.AppendLine(" XLXSBJD_BJDID ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价日期倒序↓"))
            {
                sb.AppendLine(" XLXSBJD_BJRQ desc,XLXSBJD_BJDID ");
            }
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价日期正序↑"))
            {
                sb.AppendLine(" XLXSBJD_BJRQ,XLXSBJD_BJDID ");
            }
            else
            {
                // Any unknown or empty PXFS value falls back to date ascending, the same as the
                // default set in Page_Load.
                sb.AppendLine(" XLXSBJD_BJRQ,XLXSBJD_BJDID ");
            }

            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Opens the quote detail page in view mode for the selected row. A row with a workflow ID
        /// is opened by WFID and WFINST; otherwise, if it has a quote ID, it is opened by
        /// XLXSBJD_BJDID; a row with neither opens nothing. The row comes from
        /// grdContentGrid.SelectedIndex rather than from the event arguments.
        /// </summary>
        protected void grdContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            TPageParams p;
            if (!grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJD_WFID"].ToString().Trim().Equals(""))
            {
                p = new TPageParams();
                p.UrlPath = "XLBJDInfo.aspx";
                p.AddString("WFID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJD_WFID"].ToString().Trim());
                p.AddString("WFINST", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJD_WFINST"].ToString().Trim());
                p.CallAction = TPageCallAction.View;
                OpenModuleDialog(100860000, p);
            }
            else if (!grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim().Equals(""))
            {
                p = new TPageParams();
                p.UrlPath = "XLBJDInfo.aspx";
                p.AddString("XLXSBJD_BJDID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim());
                p.CallAction = TPageCallAction.View;
                OpenModuleDialog(100860000, p);
            }
        }
        #endregion
    }
    /// <summary>
    /// Entity for table XLXSJGBMX in DBERP under module 100860001, without workflow; all its
    /// behaviour comes from EntityManager and the TableMap attribute.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBMX", Umid = 100860001, IsWorkFlow = false)]
    public class XLJGB_SYSDREntity : EntityManager
    {
        public XLJGB_SYSDREntity()
            : base()
        {
        }
    }
}
