/*
 * Lists XLXSBJKZXXSZ records in a grid and guards their deletion. Page_Load sets the base page
 * settings on every request and queries only on the first one. Every bind takes its SQL from
 * GetQuerySelSQL. Before a delete, XSYBJSQFJXX.bUsed is checked for the selected key, and the
 * delete stops with a message if it returns true. After a successful delete the grid is rebound
 * and the selection cleared, while each bound row passes its XLXSBJKZXXSZ_BH key through
 * LinkPageParam.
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
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XSYBJSQFJXXList : SingleGridBase
    {
        protected gtGridView grdContentGrid;

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }
        XSYBJSQFJXX entity = new XSYBJSQFJXX();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860082;
            UMName = "线缆销售报价附加信息";
            CurMaster = this.Master;
            ModuleGV = this.grdContentGrid;
            CurEntity = entity;
            sURLTarget = "XSYBJSQFJXXInfo.aspx";
            PageHeight = 400;
            PageWidth = 500;
            Master.EnableQueryBtn = false;
            // The attach button is turned on here, and the query button is turned off.
            Master.EnableAttachBtn = true;
            DataKeyNames = new string[] { "XLXSBJKZXXSZ_BH" };
            InitPage();
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }
        /// <summary>
        /// 查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySelSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }
        /// <summary>
        /// 翻页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySelSQL();
            // Here selection is cleared before the base paging runs.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        /// <summary>
        /// 删除记录之前事件
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone"></param>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Needs a selected row, because the key is read at SelectedIndex.
            entity.Param.Add("XLXSBJKZXXSZ_BH", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJKZXXSZ_BH"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e)) return false;
            entity.EntityTable.QuerySelSql = GetQuerySelSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }
        /// <summary>
        /// 超链接事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJKZXXSZ_BH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJKZXXSZ_BH"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The usage check runs before the base check. A true result shows the message and
            // returns false, which stops the delete.
            if (XSYBJSQFJXX.bUsed(grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJKZXXSZ_BH"].ToString().Trim()))
            {
                base.ShowMessage("该项附加信息已被使用，不允许删除！");
                return false;
            }
            return base.Master_BeforeDeleteAction(sender, e);
        }
        /// <summary>
        /// 取查询语句
        /// </summary>
        /// <returns></returns>
        private string GetQuerySelSQL()
        {
            // BT and LBXS default to 'N' when null, and rows are ordered by BJSX, then BH, then
            // MC.
            string StrSql = @"select XLXSBJKZXXSZ_BH, XLXSBJKZXXSZ_MC, XLXSBJKZXXSZ_SJLX, XLXSBJKZXXSZ_DYZD, isnull(XLXSBJKZXXSZ_BT,'N') as XLXSBJKZXXSZ_BT, isnull(XLXSBJKZXXSZ_LBXS,'N') as XLXSBJKZXXSZ_LBXS,XLXSBJKZXXSZ_ZWCXTJ, XLXSBJKZXXSZ_SRFS,XLXSBJKZXXSZ_QSZ,XLXSBJKZXXSZ_WIDTH, XLXSBJKZXXSZ_ROWS, XLXSBJKZXXSZ_JLDW, XLXSBJKZXXSZ_BJSX,XLXSBJKZXXSZ_WHRID, XLXSBJKZXXSZ_WHR, XLXSBJKZXXSZ_WHSJ from XLXSBJKZXXSZ order by XLXSBJKZXXSZ_BJSX, XLXSBJKZXXSZ_BH, XLXSBJKZXXSZ_MC ";
            return StrSql;
        }
    }
}
