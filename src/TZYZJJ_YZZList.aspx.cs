/*
 * Shows in a grid the XLXSJGBYZZ factor rows of one price table, joined to XLXSTZYZ for factor
 * name and pricing mode. Page_Load registers the grid, entity, query entity and child page URLs
 * with SingleGridBase, takes the price table key from the page parameters, and on first load runs
 * the standard query. Every path that reloads the grid (query, after delete, paging) resets the
 * entity from the query condition, then assigns the SQL from GetSQL.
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
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class PriceAdjustmentFactorList : SingleGridBase
    {
        protected gtGridView grdContentGrid;

        private PriceAdjustmentEntity entity = new PriceAdjustmentEntity();                    //定义要显示的实体名称
        private PriceListFactorQuery queryentity = new PriceListFactorQuery();

        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)((Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860004;
            UMName = "线缆销售报价价格表调价因子";

            this.CurMaster = Master;                                            //页面框架
            this.ModuleGV = grdContentGrid;                                     //单表单框表格
            this.CurEntity = (EntityManager)entity;                             //实体
            this.CurQueryEntity = (TBaseNamedQuery)queryentity;                 //实体对应的查询

            this.sURLTarget = "TZYZJJ_YZZInfo.aspx";                            //子页面：编辑窗口页面；新增时使用
            this.sQueryURLTarget = "TZYZJJ_YZZQuery.aspx";                      //子页面：查询窗口页面

            this.PageHeight = 600;                                              //设置页面高度
            this.PageWidth = 750;                                               //设置页面宽度

            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;

            // Both columns form the row key, and the same pair is read back in BeforeDelete and
            // RowDataBound, so renaming one means changing all three places.
            string[] sKeys = { "XLXSJGBYZZ_JGBID", "XLXSJGBYZZ_YZID" };       //定义要传到表单的关键字
            this.DataKeyNames = sKeys;

            grdContentGrid.FindColumnByFieldName("XLXSJGBYZZ_JGBID").Visible = false;

            // The price table key is copied from the page parameters only on the first request; on
            // postbacks this code does not reassign the query field.
            if (!IsPostBack)
            {
                CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
            }

            InitPage();

            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // Keep this order: GetSQL registers the pJGBID parameter on this same entity, and the
            // same reset-then-SQL order is repeated after delete and on paging.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(grdContentGrid, tSession);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The delete key comes from the selected row's data key, so a row must be selected
            // when delete runs.
            entity.Param.Add("XLXSJGBYZZ_JGBID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ_JGBID"].ToString());
            entity.Param.Add("XLXSJGBYZZ_YZID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ_YZID"].ToString());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // Selection is cleared after rebinding because the old index may now point at a
            // different row or past the end.
            grdContentGrid.SelectedIndex = -1;

            return true;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Trimmed keys are added for each data row before the base handler runs; header,
                // footer and pager rows are skipped.
                LinkPageParam.AddString("XLXSJGBYZZ_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ_YZID"].ToString().Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }

        private string GetSQL()
        {
            string asql = "";

            asql = "select XLXSJGBYZZ_JGBID, XLXSJGBYZZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS, XLXSJGBYZZ_YZZ,\r\n    XLXSJGBYZZ_WHRID, XLXSJGBYZZ_WHR, XLXSJGBYZZ_WHSJ\r\n from XLXSJGBYZZ left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSJGBYZZ_YZID and XLXSTZYZ_MXBH='JZJ' \r\n where XLXSTZYZ_TJYS=' ' ";

            // A non-blank key is bound as pJGBID; a blank key appends the always-false 1<>1, so
            // for example a JGBID of "" gives an empty grid instead of the factors of every price
            // table.
            if (!CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                asql += " and XLXSJGBYZZ_JGBID=:pJGBID ";
                entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            }
            else asql += " and 1<>1 ";

            asql += " order by XLXSJGBYZZ_JGBID,XLXSJGBYZZ_YZID,XLXSTZYZ_XSXH ";

            return asql;
        }
    }
}
