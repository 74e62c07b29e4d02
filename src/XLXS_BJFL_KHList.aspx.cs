/*
 * Lists the customers attached to one quote category in a grid and handles deleting them, on top
 * of SingleGridBase. Page_Load stores the BJFLID page parameter, passes it to new forms as
 * FromBJFLID, and runs the query on the first request. The standard query, page change and
 * after-delete paths each rebuild QuerySelSql through GetQuerySelSQL. Its AddCondition clears the
 * entity's parameters and re-adds the category filter, so sBJFLID must be set before those paths
 * run.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_PUBLIC2;
using BraraRia.N_COMPRESS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 处理控件界面逻辑
    /// </summary>
    public class BJFL_KHList : SingleGridBase
    {
        protected gtGridView grdContentGrid;

        new public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// Query, binding and delete all share this entity. Its Param collection holds both the
        /// filter parameter and the delete keys.
        /// </summary>
        private QuoteCategoryCustomer entity = new QuoteCategoryCustomer();
        //报价分类ID
        private string sBJFLID = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860023;
            UMName = "适用客户";
            CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;
            this.sURLTarget = "BJFL_KHInfo.aspx";

            this.PageWidth = 750;
            this.PageHeight = 600;

            // These names must match QuoteCategoryCustomer's two key columns, because row binding
            // and delete read both from grdContentGrid.DataKeys.
            this.DataKeyNames = new string[] { "XLXSBJFLKH_BJFLID", "XLXSBJFLKH_KHID" };
            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;

            //传过来 报价分类主表ID
            if (PageParam.ContainsKey("BJFLID"))
            {
                // This is kept in a field because AddCondition reads it on every later rebuild of
                // the query.
                sBJFLID = PageParam.GetRTrimString("BJFLID");
                //明细自己的参数
                TPageParams self = new TPageParams();
                self.AddString("FromBJFLID", sBJFLID);
                SetNewFormParam(self);
            }
            InitPage();

            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, System.EventArgs e)
        {
            // The query is rebuilt before the base call, so the base handler and GridDataBind see
            // the current filter.
            this.entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's two keys and its category are added before the base handler runs
                // for that row.
                LinkPageParam.AddString("XLXSBJFLKH_BJFLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJFLKH_BJFLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJFLKH_KHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJFLKH_KHID"].ToString().Trim());

                LinkPageParam.AddString("FromBJFLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJFLKH_BJFLID"].ToString().Trim());



            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // This clears the selection, so a row index from the old page does not pick a row on
            // the new one.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #region 删除

        protected override void BeforeDelete(N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            // A row must be selected, since the keys come from DataKeys at SelectedIndex, which
            // page change and after-delete reset to -1.
            entity.Param.Add("XLXSBJFLKH_BJFLID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJFLKH_BJFLID"].ToString().Trim());
            entity.Param.Add("XLXSBJFLKH_KHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJFLKH_KHID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // When the base step reports failure, the grid is left unchanged.
            if (!base.Master_AfterDeleteAction(sender, e)) { return false; }

            this.entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            // The deleted row is gone, so the old index no longer applies.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        protected override void AfterDelete(N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }
        #endregion


        private string AddCondition()
        {
            // Clearing here also drops earlier parameters, such as delete keys, so only the filter
            // parameter remains.
            entity.Param.Clear();
            StringBuilder strSQL = new StringBuilder();

            //报价分类主表
            if (PageParam.ContainsKey("BJFLID"))
            {
                //主表的头个主键为外键
                strSQL.AppendLine(" and XLXSBJFLKH_BJFLID = :pBJFLID");

                // The check above tests the raw page parameter, not sBJFLID. Without BJFLID no
                // filter is added, and rows of every category are listed.
                entity.Param.Add("pBJFLID", sBJFLID);
            }

            return strSQL.ToString();
        }

        private StringBuilder GetQuerySelSQL()
        {
            // where 1=1 lets each condition start with " and". The LEFT JOIN keeps rows with no
            // matching KH row, leaving KH_MC null.
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendLine("     select XLXSBJFLKH_BJFLID, XLXSBJFLKH_KHID, XLXSBJFLKH_BZ,KH_MC,  ");
            strSQL.AppendLine("            XLXSBJFLKH_WHR, XLXSBJFLKH_WHRID,XLXSBJFLKH_WHSJ from XLXSBJFLKH  ");
            strSQL.AppendLine("          LEFT JOIN KH ON KH_KHID = XLXSBJFLKH_KHID ");
            strSQL.AppendLine("where 1=1 ");
            strSQL.AppendLine(AddCondition());

            // desc applies only to the customer ID; category IDs stay ascending.
            strSQL.AppendLine(" order by XLXSBJFLKH_BJFLID, XLXSBJFLKH_KHID desc ");
            return strSQL;
        }
    }
}
