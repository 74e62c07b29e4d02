/*
 * Lists every XLXSBJYFJZQJ row in band number order in one grid, with add, edit and delete going
 * through the base page and BJYFJZQJInfo.aspx, while the toolbar query is switched off. The YFJSFS
 * page parameter decides which of the two formula columns is visible and is passed on to the new
 * form and to each row's link parameters. A band cannot be deleted while any XLXSBJDQYFB row
 * refers to it, and after a delete the grid is rebound with no row selected.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public class WeightBandFreightList : SingleGridBase
    {
        protected gtGridView grdContentGrid;

        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)(base.Master); }
        } 

        private WeightZone entity = new WeightZone();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860071;
            UMName = "线缆销售报价单运费";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            sURLTarget = "BJYFJZQJInfo.aspx";
            PageHeight = 400;
            PageWidth = 500;
            Master.EnableQueryBtn = false;
            DataKeyNames = new String[] { "XLXSBJYFJZQJ_YFJZQH" }; //中间Grid主键
            // 绑定数据
            InitPage();

            if (!IsPostBack)
            {
                // When option BJU025 is 2, the columns at positions 2 and 3, the lower and upper
                // bounds, are headed in tons; this relies on those positions in the grid's column
                // list.
                if (base.GetOption("BJU025").Equals("2"))
                {
                    this.grdContentGrid.Columns[2].HeaderText = ">(吨)";
                    this.grdContentGrid.Columns[3].HeaderText = "<=(吨)";
                }
                Master_OnStandardQuery(null, null);
            }
            //设置新增和修改的参数
            TPageParams params2 = new TPageParams();
            // New records also receive YFJSFS, which is set again on every request.
            params2.AddString("YFJSFS", this.PageParam.GetRTrimString("YFJSFS"));
            this.SetNewFormParam(params2);
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // Column visibility and query text are set before the base query so that the bind
            // below uses them.
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Puts the selected band number into the entity's parameters before the base delete
            // runs.
            entity.Param.Add("XLXSBJYFJZQJ_YFJZQH", this.grdContentGrid.SelectedDataKey["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The reference check below runs only when the base check has passed.
            bool result = base.Master_BeforeDeleteAction(sender, e);
            if (result == false) return false;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add("select 1 from XLXSBJDQYFB where XLXSBJDQYFB_YFJZQH=:pYFJZQH");
            sql.ParamByName("pYFJZQH").Value = this.grdContentGrid.SelectedDataKey["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim();
            // Any freight row in XLXSBJDQYFB using this band number blocks the delete.
            if (dberp.OpenDataSet(sql).Tables[0].Rows.Count > 0)
            {
                this.ShowMessage("计重区间已维护运费，不允许删除！");
                return false;
            }

            return result;
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            // Rebinds with the same query and clears the selection so that no deleted row stays
            // selected.
            this.InitGridView();
            entity.EntityTable.QuerySelSql = GetSQL();

            entity.GridDataBind(grdContentGrid, tSession);
            this.grdContentGrid.SelectedIndex = -1;
            return true;
        }

        //页面参数设置
        protected override void moduleGV_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row carries its own band number and the page's YFJSFS in
                // LinkPageParam.
                LinkPageParam.AddString("XLXSBJYFJZQJ_YFJZQH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim());
                LinkPageParam.AddString("YFJSFS", PageParam.GetRTrimString("YFJSFS"));
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // Paging resets column visibility, query text and selection before the base handler
            // runs.
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSQL();
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        private string GetSQL()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("select XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX,");
            sql.AppendLine("       XLXSBJYFJZQJ_YFJSGS,XLXSBJYFJZQJ_YFJSGS3,XLXSBJYFJZQJ_WHR,XLXSBJYFJZQJ_WHRID,XLXSBJYFJZQJ_WHSJ ");
            sql.AppendLine("from XLXSBJYFJZQJ ");
            sql.AppendLine("where 1=1 ");
            sql.AppendLine("order by XLXSBJYFJZQJ_YFJZQH");
            return sql.ToString();
        }

        //初始化列表相应列的显隐
        private void InitGridView()
        {
            // YFJSFS 1 shows YFJSGS and 3 shows YFJSGS3, each hiding the other; any other value
            // leaves both columns as they were.
            if (this.PageParam.GetRTrimString("YFJSFS").Equals("1"))
            {
                this.grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS").Visible = true;
                this.grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS3").Visible = false;
            }
            else if (this.PageParam.GetRTrimString("YFJSFS").Equals("3"))
            {
                this.grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS").Visible = false;
                this.grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS3").Visible = true;
            }
        }
    }
}
