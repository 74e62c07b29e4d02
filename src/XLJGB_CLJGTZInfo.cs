/*
 * Pop-up page that shows the material cost rows of one record, read from the XLJGB_CLCB entity, in
 * a single grid. On load it sets up the page, hides the master page's query, bill and confirm
 * controls, and applies two options: BJU002 sets the decimal places and BJU003 sets the unit shown
 * in headers. On the first request it queries, binds the grid and totals the CLCB column into the
 * cost box. Master_OnQuery copies the page parameters into the entity before each query, because
 * the entity's SQL reads them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPROAS;
using BraraRia.N_PUBLIC2;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW.Engine;
using BraraRia.N_MODEL.Decorate;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class XLJGB_CLJGTZInfo : OperationBase
    {
        protected Table CustomButton;
        protected gtLabel lblCLCB;
        protected gtNumTextBox txtCLCB;
        protected gtLabel lblDW;
        protected gtPageControl Tab;
        protected gtPagePanel pagSHD;
        protected UpdatePanel UPSHD;
        protected gtAjaxGridView grdSHD;

        private XLJGB_CLCB entity = new XLJGB_CLCB();
        #region 属性事件

        public MasterOperation Master
        {
            get { return (MasterOperation)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 系统信息设置
            UMID = 100860001;
            UMName = "线缆销售报价价格表";
            CurMaster = Master as MasterOperation;
            Tabs = Tab;
            PageHeight = 500;
            PageWidth = 700;

            CurMaster.BtnQueryVisible = false;
            CurMaster.BtnReportVisible = false;

            // Links the panel, grid, entity and update panel, so the base class's query and bind
            // calls fill grdSHD from entity.
            AddListSetMap(new ListSet(pagSHD.ID, null, grdSHD, entity, UPSHD));
            InitPage();
            #endregion
            grdSHD.EnabledToolBar = false;
            CurMaster.PnlBill.Visible = false;
            CurMaster.PnlQuery.Visible = false;
            CurMaster.BtnOK.Visible = false;
            CurMaster.BtnCancel.Visible = false;
            if (GetOption("BJU002") != null)
            {
                // If BJU002 does not convert, StrToInt falls back to 2 decimal places for both the
                // CLCB column and the total box.
                grdSHD.FindColumnByFieldName("CLCB").NumberDecimalPlace = CMISproConvert.StrToInt(GetOption("BJU002"), 2);
                txtCLCB.DecimalPlaces = CMISproConvert.StrToInt(GetOption("BJU002"), 2);
            }
            if (GetOption("BJU003") != null)
            {
                grdSHD.FindColumnByFieldName("CLZL").HeaderText = "材料重量(Kg/" + GetOption("BJU003") + ")";
                grdSHD.FindColumnByFieldName("CLCB").HeaderText = "材料成本(元/" + GetOption("BJU003") + ")";
                lblDW.Text = "元/" + GetOption("BJU003");
            }
            // Runs only on the first request. On postbacks the grid and total box keep their
            // values without another query.
            if (!IsPostBack)
            {
                Master_OnQuery();
                GridDataBind();


                // Adds CLCB over the rows bound to the grid. For example, rows of 25 and 10.5 give
                // 35.5.
                double d材料成本 = 0;
                foreach (GridViewRow row in grdSHD.Rows)
                {
                    d材料成本 = d材料成本 + CMISproConvert.StrToFloat(grdSHD.GetValueByFieldName("CLCB", row));
                }
                txtCLCB.Value = d材料成本;
            }
            grdSHD.FindColumnByFieldName("CLJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdSHD.FindColumnByFieldName("WLJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
        }

        protected override void Master_OnQuery()
        {
            entity.sJGBID = PageParam.GetRTrimString("JGBID");
            entity.sXH = PageParam.GetRTrimString("XH");
            // The entity uses HSJG prices only when HSBZ is exactly "Y". Any other value,
            // including a missing one, selects WSJG.
            entity.bHSBZ = PageParam.GetRTrimString("HSBZ").Equals("Y");

            base.Master_OnQuery();

            // Clears the selection, so no row stays selected after a fresh query.
            grdSHD.SelectedIndex = -1;
        }

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        protected override bool DataLogicValid()
        {
            return base.DataLogicValid();
        }

        protected override bool Master_OnOK()
        {
            // Returns false in both cases. On success the window is closed instead of continuing
            // the normal confirm flow.
            bool bResult = base.Master_OnOK();
            if (!bResult)
                return false;
            else
            {
                CloseWindow();
                return false;
            }
        }

        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
		{
            if (e.Row.RowType == DataControlRowType.DataRow && this.Tab.ActiveTabIndex == 1)
            {
                
            }
			base.Grid_RowDataBound(sender, e);
		}
        #endregion
    }
}
