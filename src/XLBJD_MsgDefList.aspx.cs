/*
 * Lists the XLXSBJSM message definitions that belong to one ZDM value, which the opener passes as
 * the XLXSBJSM_ZDM page parameter. GetSql builds the filtered query and registers that ZDM value
 * as the query parameter. The initial query, paging and the rebind after a delete all reassign it
 * before the grid is bound. RowDataBound gives each row the keys its detail link needs. The row
 * double-click handler returns the selected SMID and the ZDM to controls on the opener, clicks the
 * opener's button, and closes the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
  using BraraRia.N_MISPRO.Data;
  using BraraRia.N_MISPRO.Utility;
  using System.Text;


namespace BraraRia.CableSalesQuote
{
    public class XLBJD_MsgDefList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        protected Table tblToolButton;
        protected gtGridView MsgDefGrid;

        MessageDefinition entity = new MessageDefinition();

        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)this.Page.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = WFCS.Data.ModuleCode.XLBJD_MsgDef;
            this.UMName = "线缆销售报价单";
            base.CurMaster = Master;
            base.ModuleGV = MsgDefGrid;
            CurEntity = (EntityManager)this.entity;

            sURLTarget = "XLBJD_MsgDefInfo.aspx";
            PageHeight = 600;
            PageWidth = 750;
            // Grid rows expose these columns through DataKeys, which RowDataBound, BeforeDelete
            // and the double-click handler read by name.
            base.DataKeyNames = new string[] { "XLXSBJSM_SMID", "XLXSBJSM_SMNR", "XLXSBJSM_ZDM" };
            Master.EnableQueryBtn = false;//允许查询按钮
            base.InitPage();

            if (!IsPostBack)
            {

                // Called directly with null arguments so the grid is filled on the first request
                // without a user query.
                Master_OnStandardQuery(null, null);
            }

            // Runs on every request, so the new-record form always receives the list's ZDM as
            // ZDMFromList.
            TPageParams pageParams = new TPageParams();
            pageParams.AddString("ZDMFromList", PageParam.GetRTrimString("XLXSBJSM_ZDM"));
            base.SetNewFormParam(pageParams);


            base.ModuleGV.OnClientDblClick = "return false;";

           
        }


        protected override void Master_OnStandardQuery(object sender, System.EventArgs e)
        {

            // GetSql must run before the base query, because it sets the SQL and also adds the ZDM
            // parameter that the SQL needs.
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(MsgDefGrid, tSession);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSql();            
            base.moduleGV_PageIndexChanging(sender, e);
            // The selected index refers to a row on the previous page, so it is cleared after a
            // page change.
            MsgDefGrid.SelectedIndex = -1;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Added once for each data row, so every row's link carries its own SMID and ZDM.
                LinkPageParam.AddString("XLXSBJSM_SMID", MsgDefGrid.DataKeys[e.Row.RowIndex]["XLXSBJSM_SMID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJSM_ZDM", MsgDefGrid.DataKeys[e.Row.RowIndex]["XLXSBJSM_ZDM"].ToString().Trim());
                LinkPageParam.AddString("ZDMFromList", PageParam.GetRTrimString("XLXSBJSM_ZDM"));
            }
            base.moduleGV_RowDataBound(sender, e);            
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Reads the key from the selected row, so a delete needs a row to be selected
            // (SelectedIndex not -1).
            entity.Param.Add("XLXSBJSM_SMID", MsgDefGrid.DataKeys[MsgDefGrid.SelectedIndex]["XLXSBJSM_SMID"].ToString().Trim());
            entity.Param.Add("XLXSBJSM_ZDM", PageParam.GetRTrimString("XLXSBJSM_ZDM"));
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {            
            if (!base.Master_BeforeDeleteAction(sender, e))
                return false;
            return true;
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            // Rebinds with the same filter, then clears the selection because the deleted row's
            // index no longer points at a valid row.
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(MsgDefGrid, tSession);
            MsgDefGrid.SelectedIndex = -1;
            return true;
        }
        /// <summary>
        /// Builds the query for one ZDM, with the highest SMID listed first.
        /// </summary>
        private string GetSql()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" select XLXSBJSM_ZDM,XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR,");
            sb.AppendLine("         XLXSBJSM_WHR,XLXSBJSM_WHRID,XLXSBJSM_WHSJ");
            sb.AppendLine(" from XLXSBJSM where 1=1  ");
            sb.AppendLine(" and XLXSBJSM_ZDM = :XLXSBJSM_ZDM ");
            // Adding the parameter here means that any caller that takes the SQL also gets its
            // parameter.
            entity.Param.Add("XLXSBJSM_ZDM", PageParam.GetRTrimString("XLXSBJSM_ZDM"));
            sb.AppendLine("  order by XLXSBJSM_SMID desc ");
            return sb.ToString();

        }
        protected void grdXLXSBJSM_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // The SMID comes from the selected row, and the ZDM comes from the page parameter, not
            // from the grid.
            string SMID = MsgDefGrid.DataKeys[MsgDefGrid.SelectedIndex]["XLXSBJSM_SMID"].ToString().Trim();
            DialogOperationScript dos = new DialogOperationScript(this.Page);
            // The page parameters txtZDM, txtSMID and btnCODECLASS carry the IDs of the opener's
            // controls that receive these values and the button that gets clicked.
            dos.SetOwnerControlValue(PageParam.GetRTrimString("txtZDM"), PageParam.GetRTrimString("XLXSBJSM_ZDM"));
            dos.SetOwnerControlValue(PageParam.GetRTrimString("txtSMID"), SMID);
            dos.ClickOwnerButton(PageParam.GetRTrimString("btnCODECLASS"));
            dos.CloseSelf();
            dos.Execute();

        }



    }

}
