/*
 * Lists price-adjustment factors from XLXSTZYZ in a grid whose new, copy, delete and query buttons
 * are disabled, and opens a child dialog for the selected factor. GetSQL is the single source of
 * the list query. Because entity is created fresh with each page object, every handler that
 * requeries (first load, sorting, paging, after delete) puts that SQL on entity first and then
 * calls the base. The grid's data keys MXBH and YZID identify a row for links, deletion and the
 * dialog.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
	public class PriceFactorExtensionList : SingleGridBase
	{
		protected Table CustomButton;
		protected gtToolButton btnTJYZJDKCB;
		protected gtGridView grdContentGrid;

        private PriceFactorMarkupEntity entity = new PriceFactorMarkupEntity();

		public new MasterSingleGrid Master
		{
			get { return (MasterSingleGrid)base.Master; }
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			UMID = 100860130;
			UMName = "调价因子加点扩充表";
			CurMaster = this.Master;
			ModuleGV = grdContentGrid;
            CurEntity = entity;
            sURLTarget = "TJYZJDKCYZInfo.aspx";
			PageHeight = 600;
			PageWidth = 750;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;

            // Both columns together identify a row; the handlers below read them back from
            // DataKeys.
            this.DataKeyNames = new string[] { "XLXSTZYZ_MXBH", "XLXSTZYZ_YZID" };

            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableQueryBtn = false;

			InitPage();
			if (!IsPostBack)
			{
				// Fills the grid on first load only; on postbacks, only the handlers below
				// requery.
				Master_OnStandardQuery(null, null);
			}
		}

		protected override void Master_OnStandardQuery(object sender, EventArgs e)
		{
			this.entity.EntityTable.QuerySelSql = this.GetSQL();
			base.Master_OnStandardQuery(sender, e);           
			entity.GridDataBind((GridView)grdContentGrid, tSession);
		}

		protected override void moduleGV_RowDataBound(Object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
                // Stores this row's trimmed keys before the base handler runs, so the base
                // handler, called afterwards, has this row's values.
                this.LinkPageParam.AddString("XLXSTZYZ_MXBH", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_MXBH"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSTZYZ_YZID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSTZYZ_YZID"].ToString().Trim()); 				
			}
			base.moduleGV_RowDataBound(sender, e);
		}

		protected override void BeforeDelete(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
		{
            entity.Param.Add("XLXSTZYZ_MXBH", grdContentGrid.SelectedDataKey["XLXSTZYZ_MXBH"].ToString());
            entity.Param.Add("XLXSTZYZ_YZID", grdContentGrid.SelectedDataKey["XLXSTZYZ_YZID"].ToString());
			base.BeforeDelete(db, ref ActionIsDone);
		}

		protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
		{	
			if (!base.Master_AfterDeleteAction(sender, e)) return false;
            entity.EntityTable.QuerySelSql = this.GetSQL();
			entity.GridDataBind((GridView)grdContentGrid, tSession);
			// Clears the selection, since after rebinding the old index no longer points at the
			// deleted row.
			grdContentGrid.SelectedIndex = -1;
			return true;
		}

		protected override void moduleGV_Sorting(object sender, GridViewSortEventArgs e)
		{
            string strSqlTemp = this.GetSQL();            
            entity.EntityTable.QuerySelSql = strSqlTemp;
            base.moduleGV_Sorting(sender, e);
		}

		protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
		{
			this.entity.EntityTable.QuerySelSql = this.GetSQL();            
			this.grdContentGrid.SelectedIndex = -1;
			base.moduleGV_PageIndexChanging(sender, e);
		}

		/// <summary>
		/// Builds the JJFS column from the right-trimmed TJYZID, a bar, and then a label for the
		/// pricing-method code. For example, TJYZID 'A1  ' with code 'JJ' gives 'A1|加价(元)', and
		/// codes other than JD, JJ, KD and SX pass through unchanged. Only JZJ factors with TJYS
		/// '1' and BJD factors with TJYS 'A' are listed, ordered by MXBH, YZID and XSXH.
		/// </summary>
		private string GetSQL()
		{
			String SQLString = "";
            SQLString = " select XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_XSXH,XLXSTZYZ_YZMC,XLXSTZYZ_YZZJDKCJSFS,XLXSTZYZ_WHRID, XLXSTZYZ_WHR, XLXSTZYZ_WHSJ, \r\n" +
                " rtrim(XLXSTZYZ_TJYZID)||'|'||(case XLXSTZYZ_JJFS when 'JD' then '乘以(1+加点(%))' when 'JJ' then '加价(元)' when 'KD' then '除以(1-扣点(%))' when 'SX' then '上点除、下点乘' else XLXSTZYZ_JJFS end) as JJFS \r\n" +
                " from XLXSTZYZ  \r\n" +
				" where ((XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='1') OR (XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='A'))    order by XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_XSXH  \r\n";
			return SQLString;
		}

		protected void btnTJYZJDKCB_Click(Object sender, EventArgs e)
		{
			// Requires a selected row; otherwise it shows a message and opens nothing.
			if (grdContentGrid.SelectedIndex < 0)
			{
				ShowMessage("请选择处理记录！");
				return;
			}
            TPageParams curPageParams = new TPageParams();
            // Passes the selected row's trimmed MXBH and YZID to the dialog page.
            curPageParams.UrlPath = "TJYZJDKCBList.aspx";            
            curPageParams.AddString("MXBH", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSTZYZ_MXBH"].ToString().Trim());
            curPageParams.AddString("YZID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSTZYZ_YZID"].ToString().Trim());            
            OpenDialog(curPageParams);
		}	
	}
}
