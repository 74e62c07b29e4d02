/*
 * Lists the materials used by one cable quote line and lets the user pick one for an owner window.
 * Page_Load hands the grid and entity to SingleGridBase, turns off each master toolbar button it
 * names and runs the query on the first request only. Paging builds the same SQL again.
 * GetQuerySQL filters XLXLB rows by four page parameters and joins material details from WL.
 * Confirming, by button or double-click, copies the chosen row's six data-key values into owner
 * controls whose ids come from page parameters, then closes the dialog.
 */
using System;
using System.Text;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace BraraRia.CableSalesQuote
{
    public class CLYL_XZWLList : SingleGridBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtGridView grdGrid;

        CLYL_XZWL entity = new CLYL_XZWL();

        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        #region 初始化
        protected  void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860014;
            UMName = "线缆销售报价材料用量";

            CurMaster = Master;
            ModuleGV = grdGrid;
            CurEntity = entity;
            
            PageHeight = 400;
            PageWidth = 500;

			// These names match the six selected columns, and btnQD_Click reads each one by name
			// from DataKeys, so renaming a column means changing both places.
			DataKeyNames = new string[] { "XLXLB_WLID","WL_MC","WL_GG","WL_TZ","WL_CL","WL_JLDW" };
			Master.EnableAttachBtn = false;

			Master.EnableNewBtn = false;
			Master.EnableCopyBtn = false;
			Master.EnableViewBtn = false;
			Master.EnableEditBtn = false;
			Master.EnableDeleteBtn = false;
            Master.EnableQueryBtn = false;
            Master.EnablePrintBtn = false;

            InitPage();

            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }
        #endregion

        #region MasterPage Events Handling
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL and its parameters must be on the entity before the base query and
            // GridDataBind run, since both work from that entity.
            entity.EntityTable.QuerySelSql = GetQuerySQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdGrid, tSession);
        }
        #endregion

        #region ModuleGrid Event Handling
         protected  override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
			// A new page instance and entity exist on every request, so the SQL and parameters are
			// set again before the base paging handler rebinds.
			entity.EntityTable.QuerySelSql = GetQuerySQL();
            // Clearing the selection keeps a row index from the old page from being confirmed
            // against the new page's data.
            grdGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender,e);
        }
        #endregion

        #region Private Methods
        private string GetQuerySQL()
        {
            StringBuilder sql = new StringBuilder();
          
            sql.AppendLine("select XLXLB_WLID,WL_MC,WL_GG,WL_TZ,WL_CL,WL_JLDW ");
            sql.AppendLine("from XLXLB left join WL on WL_WLID=XLXLB_WLID ");
            sql.AppendLine(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
            // A missing DYDJ on the row becomes a single space, which matches the single space
            // sent when the DYDJID parameter is empty. An empty parameter therefore selects the
            // rows whose DYDJ is null.
            sql.AppendLine("where isnull(XLXLB_DYDJID,' ')=:pDYDJID ");
            // With no XSBJXHTH match, or an empty mapped id, the row's own XLXHID is compared;
            // otherwise the mapped BJXLXHID is. Example: a row with XLXHID "X1" mapped to "Y9" is
            // found by pXLXHID "Y9", not by "X1".
            sql.AppendLine("  and case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end=:pXLXHID ");
            sql.AppendLine("  and XLXLB_XLGGID=:pXLGGID ");
            sql.AppendLine("  and XLXLB_XLBZID=:pXLBZID ");
            sql.AppendLine("order by XLXLB_WLID");

            entity.Param.Add("pDYDJID", (PageParam.GetRTrimString("DYDJID").Equals("")) ? " " : PageParam.GetRTrimString("DYDJID"));
            entity.Param.Add("pXLXHID", PageParam.GetRTrimString("XLXHID"));
            entity.Param.Add("pXLGGID", PageParam.GetRTrimString("XLGGID"));
            entity.Param.Add("pXLBZID", PageParam.GetRTrimString("XLBZID"));

            return sql.ToString();
        }

        protected void grdGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Double-clicking a row acts the same as the confirm button, using the current
            // selection.
            btnQD_Click(null,null);
        }
        #endregion

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no row is chosen, so the dialog stays open and shows a
            // message.
            if (grdGrid.SelectedIndex< 0)
            {
                ShowMessage("请选择物料！");
                return;
            }
            else
            {
                DialogOperationScript doScript = new DialogOperationScript(this);
                // Each ...CtrlID page parameter names the owner-window control that receives the
                // matching trimmed key value.
                doScript.SetOwnerControlValue(PageParam.GetRTrimString("WLIDCtrlID"), grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXLB_WLID"].ToString().Trim());
                doScript.SetOwnerControlValue(PageParam.GetRTrimString("WLMCCtrlID"), grdGrid.DataKeys[grdGrid.SelectedIndex]["WL_MC"].ToString().Trim());
                doScript.SetOwnerControlValue(PageParam.GetRTrimString("WLGGCtrlID"), grdGrid.DataKeys[grdGrid.SelectedIndex]["WL_GG"].ToString().Trim());
                doScript.SetOwnerControlValue(PageParam.GetRTrimString("WLTZCtrlID"), grdGrid.DataKeys[grdGrid.SelectedIndex]["WL_TZ"].ToString().Trim());
                doScript.SetOwnerControlValue(PageParam.GetRTrimString("WLCLCtrlID"), grdGrid.DataKeys[grdGrid.SelectedIndex]["WL_CL"].ToString().Trim());
                doScript.SetOwnerControlValue(PageParam.GetRTrimString("JLDWCtrlID"), grdGrid.DataKeys[grdGrid.SelectedIndex]["WL_JLDW"].ToString().Trim());
                doScript.CloseSelf();
                doScript.Execute();
            }

        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Cancel closes the window without sending any value back.
            CloseWindow();
        }
    }
}
