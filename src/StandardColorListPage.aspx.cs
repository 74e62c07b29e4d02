/*
 * Grid list page over table XLXSBJBZTXS, keyed by XLXSBJBZTXS_XLBZID, whose rows link to
 * XLXSBJYWPZ_BZYSInfo.aspx. Each rebind resets the entity's query text from GetQuerySql before
 * binding: the first load, a standard query, a page change, and a successful delete. A delete
 * passes the selected row's key to the entity through BeforeDelete.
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
using BraraRia.N_MODEL.Holder ;
using BraraRia.N_MISPRO.RefClass;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;
using utility = BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
	public class  StandardColorListPage: SingleGridBase
	{
		protected Table ButtonTable;
		protected gtGridView ContentGrid;

		private WireStandardAlertEntity entity = new WireStandardAlertEntity();

		// 页面加载事件
		protected void Page_Load(object sender, EventArgs e)
		{
			UMID = 100860062;
			this.UMName = "标准提醒色";
			this.CurMaster = this.Master;
			this.ModuleGV = this.ContentGrid;
			this.CurEntity = (EntityManager)entity;
			this.sURLTarget = "XSBJYWPZ_BZYSInfo.aspx";
			this.PageHeight = 500;
			this.PageWidth = 700;
			this.Master.EnableQueryBtn = false;
			this.Master.EnableAttachBtn = false;
			// The key name must match the column read through DataKeys in RowDataBound and through
			// SelectedDataKey in BeforeDelete.
			this.DataKeyNames = new string[] { "XLXSBJBZTXS_XLBZID" };

			this.InitPage();
			// 绑定网格列
			utility.TGtGridView.SetGrdColItems (
				"DBERP", 
				this.ContentGrid.FindColumnExByFieldName("XLXSBJBZTXS_XLBZID"), 
				"select XLBZ_XLBZID, XLBZ_XLBZLXMC from XLBZ"
			);

			if (!this.IsPostBack)
			{
				// Only the first request runs the query here. Postbacks rebind through the
				// overrides below.
				this.Master_OnStandardQuery(null,null);
			}
		}

		// 标准查询的业务数据获取
		protected override void Master_OnStandardQuery(object sender, EventArgs e)
		{
			this.entity.EntityTable.QuerySelSql = GetQuerySql();
			base.Master_OnStandardQuery (sender, e);
			// 绑定网格
			entity.GridDataBind(this.ContentGrid, tSession);
		}

		// 列表网格列的数据绑定
		protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
		{
		    if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// 向链接页面传递参数
				this.LinkPageParam.AddString("XLXSBJBZTXS_XLBZID", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJBZTXS_XLBZID"].ToString().Trim());
			}
			base.moduleGV_RowDataBound (sender, e);
		}

		// 分页导航事件
		protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			this.entity.EntityTable.QuerySelSql = GetQuerySql();
			base.moduleGV_PageIndexChanging(sender, e);
			// Clears the selection after paging, because a selected index would point at a row on
			// the new page.
			this.ContentGrid.SelectedIndex = -1;
		}

		// 删除一条记录的动作
		protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
		{
			// 删除后一定要刷新数据绑定
			if (!base.Master_AfterDeleteAction(sender, e))
				return false;
			else
			{
				// After a successful delete the grid is rebound and the selection cleared. A
				// failed base delete returns false without rebinding.
				this.entity.EntityTable.QuerySelSql = GetQuerySql();
				entity.GridDataBind(this.ContentGrid, tSession);
				this.ContentGrid.SelectedIndex = -1 ;
				return true;
			}
		}

		// 在数据删除之前用以收集删除的条件
		protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
		{
			// 设置删除参数
			entity.Param.Add("XLXSBJBZTXS_XLBZID", this.ContentGrid.SelectedDataKey["XLXSBJBZTXS_XLBZID"].ToString());
			base.BeforeDelete(db, ref ActionIsDone);
		}

		// 删除前的动作
		protected override bool Master_BeforeDeleteAction(object sender, System.EventArgs e)
		{
			return base.Master_BeforeDeleteAction(sender, e);
		}

		// 获得当前数据库查询语句
		private string GetQuerySql()
		{
			// The query takes every row, with the condition fixed at 1=1, ordered by
			// XLXSBJBZTXS_XLBZID.
			String SQL = "select XLXSBJBZTXS_XLBZID,XLXSBJBZTXS_TXS,"+
					"   XLXSBJBZTXS_WHR, XLXSBJBZTXS_WHRID, XLXSBJBZTXS_WHSJ"+
					" from XLXSBJBZTXS " +
					" where 1=1 ";
			SQL += "  order by  XLXSBJBZTXS_XLBZID";
			return SQL;
		}
    	/// <summary>
		/// This property is used to access MasterPage '/main_m.master'
		/// </summary>
		public new MasterSingleGrid Master
		{
			get 
			{
				return (MasterSingleGrid) base.Master; 
			}
		}
	}
}
