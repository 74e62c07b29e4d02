/*
 * Shows, read-only, the materials linked to the product given by the BJCLID page parameter, each
 * with the untaxed and taxed price valid on the quote date BJRQ. Page_Load configures the grid and
 * runs the query on first load. Both the query and page-change handlers rebuild the SQL and its
 * parameters through GetQuerySql before the grid binds. When a BJDID is passed, prices already
 * stored for that quote take precedence over the general price table.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Text;

using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WLHQList : SingleGridBase
    {
        protected gtGridView ContentGrid;

        /// <summary>
        /// Its EntityTable.QuerySelSql and Param are filled by GetQuerySql before each bind.
        /// </summary>
        BidMaterialFetchEntity entity = new BidMaterialFetchEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";

            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 600;
            PageWidth = 750;

            // All record actions are switched off, leaving a view-only list.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;

            // Both price columns use the decimal places configured in XLBJDUtils.BJCLPriceDecimal.
            ContentGrid.FindColumnExByFieldName("BJDWSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            ContentGrid.FindColumnExByFieldName("BJDHSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            InitPage();
            // With FROM=CLHQ the captions of the columns at indexes 3 and 4 are replaced with
            // reference-date price headings.
            if (PageParam.GetRTrimString("FROM").Equals("CLHQ"))
            {
                ContentGrid.Columns[3].HeaderText = "参考日期无税价格(元/Kg)";
                ContentGrid.Columns[4].HeaderText = "参考日期含税价格(元/Kg)";
            }
            // Returning false from the client double-click handler stops a double-click from
            // opening a record.
            ModuleGV.OnClientDblClick = "return false;";
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }


        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.Master_OnStandardQuery(sender, e);

            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL is reassigned before the base class pages the grid, and the selection is
            // cleared so no row stays selected from the previous page.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        private String GetQuerySql()
        {
            String BJRQ = PageParam.GetRTrimString("BJRQ");
            String JGBID = PageParam.GetRTrimString("JGBID");
            String BJCLID = PageParam.GetRTrimString("BJCLID");
            String BJDID = PageParam.GetRTrimString("BJDID");
            //查线缆销售报价单：当前品种关联的物料在报价日期有效的最新价格
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("select XLXSBJCLWL_WLID as BJCLID,WL_MC || ' ' || WL_GG || ' ' || WL_CL as BJCLMC,'元/Kg' as BJJLDW, ");
            if (!BJDID.Equals(""))
            {
                // A price already saved for this quote and material wins; without one, the
                // price-table value is used.
                strSql.AppendLine("case when XLXSBJDWLHQ_WLID is null then bjrwlhq.CLJG else XLXSBJDWLHQ_WSJG end as BJDWSJG, ");
                strSql.AppendLine("case when XLXSBJDWLHQ_WLID is null then bjrwlhq.HSJG else XLXSBJDWLHQ_HSJG end as BJDHSJG ");
            }
            else
                strSql.AppendLine("bjrwlhq.CLJG as BJDWSJG,bjrwlhq.HSJG as BJDHSJG ");
            strSql.AppendLine("from XLXSBJCLWL ");
            if (!BJDID.Equals(""))
                strSql.AppendLine("left join XLXSBJDWLHQ on XLXSBJDWLHQ_BJDID=:pBJDID and XLXSBJDWLHQ_WLID=XLXSBJCLWL_WLID ");
            strSql.AppendLine("left join ");
            strSql.AppendLine("( ");
            strSql.AppendLine("select WLID,XLXSWLHQ_WSJG as CLJG,XLXSWLHQ_HSJG as HSJG ");
            strSql.AppendLine("from XLXSWLHQ, ");
            strSql.AppendLine("( ");
            // Per material, this takes the latest start date among records valid on pBJRQ, meaning
            // started on or before it and ending on or after it or open-ended. Of an open-ended
            // record and a later-starting one still running, the later start wins. Only rows whose
            // JGBID is a single space count.
            strSql.AppendLine("select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS ");
            strSql.AppendLine("from XLXSWLHQ ");
            strSql.AppendLine("where XLXSWLHQ_JGBID=' ' ");
            strSql.AppendLine("and XLXSWLHQ_YXQS<=:pBJRQ and(XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null) ");
            strSql.AppendLine("group by XLXSWLHQ_WLID ");
            strSql.AppendLine(") a ");
            strSql.AppendLine("where XLXSWLHQ_JGBID=' ' ");
            strSql.AppendLine("and XLXSWLHQ_WLID=WLID ");
            // Joining back on that start date fetches its prices; two records sharing the same
            // start date would both match and list the material twice.
            strSql.AppendLine("and XLXSWLHQ_YXQS=maxYXQS ");
            strSql.AppendLine(") bjrwlhq on bjrwlhq.WLID=XLXSBJCLWL_WLID ");
            strSql.AppendLine("left join WL on WL_WLID=XLXSBJCLWL_WLID ");
            strSql.AppendLine("where XLXSBJCLWL_BJCLID=:pBJCLID  ");
            strSql.AppendLine("order by XLXSBJCLWL_WLID ");

            // pBJDID is added only when the SQL references it.
            if (!BJDID.Equals(""))
                entity.Param.Add("pBJDID", BJDID);

            entity.Param.Add("pBJRQ", BJRQ);
            entity.Param.Add("pJGBID", JGBID);
            entity.Param.Add("pBJCLID", BJCLID);

            return strSql.ToString();
        }

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

    }
}
