/*
 * Lists the XLXSBJDXTHDZQD rows whose XLXSBJDXTHDZQD_THLX is 'GGZZTH', each holding a before and
 * an after spec string. Searching goes through a separate query page bound to SpecReplaceQuery,
 * and GetQuerySelSQL turns its THQGG and THHGG fields into substring filters. The first load,
 * paging and the post-delete refresh each rebuild the SQL text and rebind the grid. Every bound
 * row puts its XH and THLX keys into LinkPageParam for the detail page.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Draw;
using BraraRia.N_MODEL.Page;

using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 类名：XLBJD_WBBJDMX_GGZZTHList
    /// </summary>
    public class XLBJD_WBBJDMX_GGZZTHList : SingleGridBase
    {
        protected gtGridView grdContentGrid = null;

        //定义页面主表控件
        public MasterSingleGrid Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleGrid)this.Page.Master; }
        }

        private SpecReplacementEntity entity = new SpecReplacementEntity();
        /// <summary>
        /// Set as CurQueryEntity; GetQuerySelSQL reads its THQGG and THHGG fields.
        /// </summary>
        private SpecReplaceQuery queryentity = new SpecReplaceQuery();

        #region 初始化页面
        /// <summary>
        /// System.EventArgs e
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;

            //页面网格和实体类
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;

            //链接页面
            sURLTarget = "XLBJD_WBBJDMX_GGZZTHInfo.aspx";
            sQueryURLTarget = "XLBJD_WBBJDMX_GGZZTHQuery.aspx";

            //单据页面的宽度和高度
            PageWidth = 850;
            PageHeight = 600;

            //定义页面表格主键
            DataKeyNames = new string[] { "XLXSBJDXTHDZQD_XH", "XLXSBJDXTHDZQD_THLX" };

            //通过设置成 False 来隐藏不希望被看到的按钮
            Master.EnablePrintBtn = false;
            Master.EnableAttachBtn = false;

            // 继承窗体必须调用本方法
            InitPage();

            if (!IsPostBack)
            {
                // 初始化列表
                this.Master_OnStandardQuery(null, null);

            }
        }
        #endregion

        #region 调用列表查询
        /// <summary>
        /// 调用列表查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // InitEntityByCondition runs before the SQL is built, both here and when paging.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();

            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }
        #endregion

        #region 调用列表RowDataBind事件，动态绑定
        /// <summary>
        /// 调用列表RowDataBind事件，动态绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //带出附加条件，来源于WHERE中的字段，
                LinkPageParam.AddString("XLXSBJDXTHDZQD_XH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDXTHDZQD_XH"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDXTHDZQD_THLX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDXTHDZQD_THLX"].ToString().Trim());
            }
            // The base handler runs after this row's keys are in LinkPageParam.
            base.moduleGV_RowDataBound(sender, e);
        }
        #endregion

        #region 调用列表GridView 分页方案
        /// <summary>
        /// 调用列表GridView 分页方案
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // The selection is reset so no row on the new page appears selected.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        #region 删除前处理
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The selected row's XH and THLX are passed to the base delete through entity.Param.
            entity.Param.Add("XLXSBJDXTHDZQD_XH", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDXTHDZQD_XH"].ToString().Trim());
            entity.Param.Add("XLXSBJDXTHDZQD_THLX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDXTHDZQD_THLX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        #endregion

        #region 删除后重整界面
        /// <summary>
        /// 删除后重整界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }

            // After a successful delete the grid is rebound with the current query fields; a false
            // from the base skips the refresh.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;

            return true;
        }
        #endregion 

        #region 删除后处理
        /// <summary>
        /// 删除后处理
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone"></param>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);

        }
        #endregion

        #region 查询SQL语句
        /// <summary>
        /// 查询	SQL语句
        /// </summary>
        /// <returns></returns>
        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder MySQL = new StringBuilder();
            MySQL.AppendLine("     select XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF,   ");
            MySQL.AppendLine("            XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID,XLXSBJDXTHDZQD_WHSJ from XLXSBJDXTHDZQD  ");
            // The THLX filter is fixed, so this list never shows other replacement types.
            MySQL.AppendLine("where XLXSBJDXTHDZQD_THLX = 'GGZZTH' ");
            // An empty or blank THQGG adds no filter; otherwise it matches anywhere in the string,
            // so "2.5" becomes the parameter "%2.5%".
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THQGG").Value.Trim()))
            {
                MySQL.AppendLine(" and XLXSBJDXTHDZQD_THQGGZF like :pTHQGG ");
                entity.Param.Add("pTHQGG", "%" + CurQueryEntity.FieldByName("THQGG").Value.Trim() + "%");
            }

            // THHGG works the same way against XLXSBJDXTHDZQD_THHGGZF, and both filters can apply
            // together.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THHGG").Value.Trim()))
            {
                MySQL.AppendLine(" and XLXSBJDXTHDZQD_THHGGZF like :pTHHGG ");
                entity.Param.Add("pTHHGG", "%" + CurQueryEntity.FieldByName("THHGG").Value.Trim() + "%");
            }
            MySQL.AppendLine(" order by XLXSBJDXTHDZQD_XH ");

            return MySQL;
        }
        #endregion
    }
}
