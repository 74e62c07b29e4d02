/*
 * Lists XLWBBJDANXX rows in a grid, optionally narrowed to one XLWBBJDANXX_ANLX passed in as the
 * ANLX page parameter. Page_Load records that value in sANLX and forwards it as FromANLX to new
 * records. GetQuerySelSQL, with AddCondition filling entity.Param, builds the query that the first
 * load, paging and the post-delete refresh all rerun. Each bound row swaps its XLWBBJDANXX_ANXX
 * text for a mapped one where GetAnxxReplaceRules has an entry, and pushes its key values into
 * LinkPageParam. The btnZDYGZ button is shown only for ANLX "01" and opens another list as a
 * dialog.
 */
using System;
using System.Collections.Generic;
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
    /// 类名：XLBJD_WBBJDANXXList
    /// </summary>
    public class XLBJD_WBBJDANXXList : SingleGridBase
    {
        protected Table tbl1;
        protected gtToolButton btnZDYGZ;
        protected gtGridView grdContentGrid = null;

        //定义页面主表控件
        public MasterSingleGrid Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleGrid)this.Page.Master; }
        }

        private XLBJD_WBBJDANXX entity = new XLBJD_WBBJDANXX();
        /// <summary>
        /// Empty unless the ANLX page parameter is present; Page_Load sets it on each request
        /// before any query uses it.
        /// </summary>
        private string sANLX = "";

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

            //链接页面
            sURLTarget = "XLBJD_WBBJDANXXInfo.aspx";

            //单据页面的宽度和高度
            PageWidth = 750;
            PageHeight = 600;

            //定义页面表格主键
            DataKeyNames = new string[] { "XLWBBJDANXX_ANLX", "XLWBBJDANXX_ANXX" };

            //通过设置成 False 来隐藏不希望被看到的按钮
            Master.EnablePrintBtn = false;
            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;

            // ANLX is stored and passed as FromANLX to new-record pages only when it is given;
            // without it the list shows every ANLX.
            if (PageParam.ContainsKey("ANLX"))
            {
                sANLX = PageParam.GetRTrimString("ANLX");
                TPageParams NewParam = new TPageParams();
                NewParam.AddString("FromANLX", sANLX);
                SetNewFormParam(NewParam);
            }

            if (!IsPostBack)
            {
                // Visibility is decided on the first request only; for example, ANLX "01" shows
                // btnZDYGZ, while a missing ANLX leaves sANLX empty and hides it.
                if (sANLX.Equals("01"))
                {
                    btnZDYGZ.Visible = true;
                }
                else
                {
                    btnZDYGZ.Visible = false;
                }

            }

            // 继承窗体必须调用本方法
            InitPage();

            // The list is loaded here only on the first request; later requests rebind through the
            // query, paging and delete handlers.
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
            // The SQL text is rebuilt before the base query so the ANLX filter and its parameter
            // are current; the entity is then bound to the grid.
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
                // The ANXX column is found by field name, so reordering the grid columns does not
                // break the lookup.
                int XLWBBJDANXX_ANXXIndex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("XLWBBJDANXX_ANXX"));

                // This local sANLX comes from the row's data key, not the page field, so each row
                // uses the rules of its own ANLX.
                string sANLX = grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDANXX_ANLX"].ToString().Trim();
                Dictionary<string, string> dicDZ = new Dictionary<string, string>();
                dicDZ.Clear();
                // The returned dictionary replaces the empty one; when the trimmed cell text is a
                // key, the cell shows the mapped value instead.
                dicDZ = XLBJD_WBBJDANXX.GetAnxxReplaceRules(sANLX);
                if (dicDZ.ContainsKey(e.Row.Cells[XLWBBJDANXX_ANXXIndex].Text.Trim()))
                {
                    e.Row.Cells[XLWBBJDANXX_ANXXIndex].Text = dicDZ[e.Row.Cells[XLWBBJDANXX_ANXXIndex].Text.Trim()];
                }

                //带出附加条件，来源于WHERE中的字段，
                LinkPageParam.AddString("XLWBBJDANXX_ANLX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDANXX_ANLX"].ToString().Trim());
                LinkPageParam.AddString("XLWBBJDANXX_ANXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDANXX_ANXX"].ToString().Trim());
                // FromANLX repeats the row's ANLX for the linked page, alongside the two key
                // fields.
                LinkPageParam.AddString("FromANLX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDANXX_ANLX"].ToString().Trim());
            }
            // The base handler runs last, once LinkPageParam holds this row's values.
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
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // The selection is cleared when the page changes, so no row on the new page appears
            // selected.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        #region 删除前处理
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The selected row's two key values are added to entity.Param before the base delete
            // runs.
            entity.Param.Add("XLWBBJDANXX_ANLX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLWBBJDANXX_ANLX"].ToString().Trim());
            entity.Param.Add("XLWBBJDANXX_ANXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLWBBJDANXX_ANXX"].ToString().Trim());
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

            // After a successful base delete the list is queried again and the selection cleared;
            // if the base returns false, nothing is refreshed.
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

        #region SQLCondition
        private string AddCondition()
        {
            // Param is cleared first so parameters from an earlier query are not carried over.
            entity.Param.Clear();

            StringBuilder SBWhere = new StringBuilder();
            if (PageParam.ContainsKey("ANLX"))
            {
                // The condition starts with "and" because GetQuerySelSQL places it after "where
                // 1=1"; with no ANLX the string is empty and no filter applies.
                SBWhere.AppendLine(" and XLWBBJDANXX_ANLX = :pANLX");
                entity.Param.Add("pANLX", sANLX);
            }

            return SBWhere.ToString();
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
            MySQL.AppendLine("     select XLWBBJDANXX_ANLX, XLWBBJDANXX_ANXX, XLWBBJDANXX_XSSX,  ");
            MySQL.AppendLine("            XLWBBJDANXX_WHR, XLWBBJDANXX_WHRID,XLWBBJDANXX_WHSJ from XLWBBJDANXX  ");
            MySQL.AppendLine("where 1=1 ");
            MySQL.AppendLine(AddCondition());
            // Rows come out grouped by ANLX and then in XLWBBJDANXX_XSSX order.
            MySQL.AppendLine(" order by XLWBBJDANXX_ANLX, XLWBBJDANXX_XSSX ");

            return MySQL;
        }
        #endregion

        protected void btnZDYGZ_Click(object sender, EventArgs e)
        {
            TPageParams xlbjd_wbbjdmx_xhgzplist = new TPageParams();
            // Opens XLBJD_WBBJDMX_XHGZList.aspx as a dialog without passing any parameters.
            xlbjd_wbbjdmx_xhgzplist.UrlPath = "XLBJD_WBBJDMX_XHGZList.aspx";
            OpenDialog(xlbjd_wbbjdmx_xhgzplist);
        }
    }
}
