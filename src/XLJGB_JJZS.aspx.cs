/*
 * Shows a material price breakdown in a child window for the price table and cable identifiers
 * passed as page parameters, with a total material cost box. Master_OnQuery copies those
 * parameters into the entity's filter fields before the base query runs. On the first request the
 * grid's CLCB values are summed into TextMaterialCost. Company options BJU002 and BJU003 set the
 * cost decimal places and the unit shown in the headers.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class CableQuotePricePage : OperationBase
    {
        private XLJGB_JJZSEntity entity = new XLJGB_JJZSEntity();

        protected void Page_Load(object sender, EventArgs e)
        {

            //通过ummc 100860001 取UMID值

            UMID =100860001 ;

            UMName = "线缆销售报价价格表";
            CurMaster = this.Master;
            this.Tabs = Tab;

            PageHeight = 500;
            PageWidth = 700;

            //隐藏按钮
            CurMaster.BtnQueryVisible = false;
            CurMaster.BtnReportVisible = false;

            // Registers the panel, grid, entity and update panel as one list set before InitPage
            // runs.
            AddListSetMap(new ListSet(ShdPanel.ID, null, ShdGrid, entity, UPSHD));

            InitPage();

            //禁止表体插入
            ShdGrid.EnabledToolBar = false;
            //隐藏表头
            CurMaster.PnlBill.Visible = false;
            CurMaster.PnlQuery.Visible = false;
            CurMaster.BtnOK.Visible = false;
            CurMaster.BtnCancel.Visible = false;
            if (GetOption("BJU002") != null)
            {
                // BJU002, parsed as an integer, sets the decimal places of both the CLCB column
                // and the total box.
                ShdGrid.FindColumnByFieldName("CLCB").NumberDecimalPlace = CMISproConvert.StrToInt(GetOption("BJU002"),2);
                TextMaterialCost.DecimalPlaces = CMISproConvert.StrToInt(GetOption("BJU002"), 2);
            }
            if (GetOption("BJU003") != null)
            {
                // BJU003 is the length unit appended to the quantity, cost and total headers, as
                // in Kg/ or 元/ followed by that unit.
                ShdGrid.FindColumnByFieldName("CLSL").HeaderText = "材料数量(Kg/" + GetOption("BJU003") + ")";
                ShdGrid.FindColumnByFieldName("CLCB").HeaderText = "材料成本(元/" + GetOption("BJU003") + ")";
                LabelUnit.Text = "元/" + GetOption("BJU003");
            }

            if (!IsPostBack)
            {
                Master_OnQuery();
                GridDataBind();
                // Only the rows rendered in the grid are added, so the total covers the CLCB
                // values of the current page.
                double sum = 0;
                foreach (GridViewRow row in ShdGrid.Rows)
                {
                    sum = sum +CMISproConvert.StrToFloat(ShdGrid.GetValueByFieldName("CLCB",row));
                }
                TextMaterialCost.Value = sum;
            }

            // The price columns use XLBJDUtils.BJCLPriceDecimal on every request, whatever the
            // options above say.
            ShdGrid.FindColumnByFieldName("CLJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            ShdGrid.FindColumnByFieldName("WLJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            
        }

        public MasterOperation Master
        {
            get { return ((MasterOperation)((Page)this).Master); }
        }

        protected override void Master_OnQuery()
        {
            // These entity fields are set before the base query so that it runs with the current
            // parameters; HSBZ is true only for the exact value Y.
            entity.sJGBID = PageParam.GetRTrimString("JGBID");//静态参数
            entity.bHSBZ = PageParam.GetRTrimString("HSBZ").Equals("Y");
            entity.sXLXHID = PageParam.GetRTrimString("XLXHID");
            entity.sXLGGID = PageParam.GetRTrimString("XLGGID");
            entity.sXLBZID = PageParam.GetRTrimString("XLBZID");
            entity.sDYDJID = PageParam.GetRTrimString("DYDJID");

            base.Master_OnQuery();
            ShdGrid.SelectedIndex = -1;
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
            // Returns false in every case; after a successful base OK the child window is closed
            // first.
            bool bResult = base.Master_OnOK();
            if (!bResult)
                return false;

            //成功后关闭子窗口
            CloseWindow();
            return false;
        }

       
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (Tab.ActiveTabIndex == 1)
                {
                 
                }
            }

            base.Grid_RowDataBound(sender, e); 
        }
    }
}
