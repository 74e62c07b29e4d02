/*
 * Lists the XLXSJGBCLHQFD rows that belong to one MXBH and JGBID pair passed as page parameters,
 * with each row's material name taken from XLXSBJCL. Every query and page change rebuilds the SQL
 * through GetSql, which also adds both parameters to the entity. The toolbar actions set in
 * Page_Load are off and grid double-click is cancelled, so the page only displays data. The first
 * request runs the query itself.
 */
using System;
using System.Web.UI.WebControls;
using System.Text;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class JGBML_CLHQFDList : SingleGridBase
    {
        protected gtGridView grdCLHQFD;

        private PriceListMaterialSegment entity = new PriceListMaterialSegment();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860018;
            UMName = "线缆销售报价价格目录";
            CurMaster = Master;
            ModuleGV = this.grdCLHQFD;
            CurEntity = entity;

            PageHeight = 600;
            PageWidth = 750;

            //设置主键
            this.DataKeyNames = new string[] { "XLXSJGBCLHQFD_BJCLID" };

            //选择有效的按钮
            Master.EnableQueryBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableDeleteBtn = false;

            // The four price columns show XLBJDUtils.BJCLPriceDecimal places; they are set before
            // InitPage.
            grdCLHQFD.FindColumnExByFieldName("XLXSJGBCLHQFD_HSJGS").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQFD.FindColumnExByFieldName("XLXSJGBCLHQFD_HSJGZ").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQFD.FindColumnExByFieldName("XLXSJGBCLHQFD_CLJGS").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQFD.FindColumnExByFieldName("XLXSJGBCLHQFD_CLJGZ").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            
            //页面初始化
            InitPage();

            // Returning false from the client double-click handler cancels the grid's double-click
            // action.
            ModuleGV.OnClientDblClick = "return false;";

            if (!IsPostBack)
            {
                // The first request queries at once, with null sender and arguments.
                Master_OnStandardQuery(null, null);
            }
        }

        #region …… 窗口事件处理：数据的显示 ……

        //查询
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // QuerySelSql must be set before the base query runs so that the base query uses this
            // SQL; the grid is then bound from the entity.
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(grdCLHQFD, tSession);
        }

        //换页
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // A page change must set the SQL again. The selection is cleared afterwards so a row
            // index from the old page is not kept on the new one.
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);

            grdCLHQFD.SelectedIndex = -1;
        }
        #endregion …… 窗口事件处理：数据的显示 ……

        #region …… 自定义过程和函数 ……

        private string GetSql()
        {
            StringBuilder SQL = new StringBuilder();

            SQL.AppendLine(" select XLXSJGBCLHQFD_BJCLID,XLXSBJCL_BJCLMC,XLXSJGBCLHQFD_HSJGS,XLXSJGBCLHQFD_HSJGZ,XLXSJGBCLHQFD_CLJGS,XLXSJGBCLHQFD_CLJGZ,");
            SQL.AppendLine(" XLXSJGBCLHQFD_WHR,XLXSJGBCLHQFD_WHRID,XLXSJGBCLHQFD_WHSJ ");
            SQL.AppendLine(" from XLXSJGBCLHQFD");
            // The left join keeps price rows even when no material name matches; the name column
            // is then null.
            SQL.AppendLine(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSJGBCLHQFD_BJCLID");
            SQL.AppendLine(" where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
            SQL.AppendLine(" order by XLXSJGBCLHQFD_BJCLID");

            // Both parameters are read from the page parameters on every call and added to the
            // entity, which binds them to :pMXBH and :pJGBID.
            entity.Param.Add("pMXBH", PageParam.GetRTrimString("MXBH"));
            entity.Param.Add("pJGBID", PageParam.GetRTrimString("JGBID"));

            return SQL.ToString();
        }

        #endregion …… 自定义过程和函数 ……

        #region …… 对母板页的引用 ……

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        #endregion …… 对母板页的引用 ……
    }
}
