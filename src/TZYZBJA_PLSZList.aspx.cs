/*
 * A dialog listing adjustment factors in SpecPriceGrid, which the user ticks and edits, then
 * returns to the page that opened it. Page_Load registers the grid with AddListSetMap, hides the
 * query and report buttons, and on the first load hides the master's panels, runs the query and
 * binds the grid. The query reads JGBID, TJYS and YZID from page parameters. Master_OnOK requires
 * ticked rows and asks a yes/no confirmation across postbacks. It then packs the ticked rows into
 * one string, writes it into an opener control, clicks an opener button and closes itself.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPROAS.Logging;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJA_PLSZList : OperationBase
    {
        /// <summary>
        /// Filter holder passed to the ListSet; its three filter values are set in Master_OnQuery
        /// from page parameters.
        /// </summary>
        private PriceRuleEntity entity = new PriceRuleEntity();

        protected void Page_Load(object sender, EventArgs e)
        {

            UMID = 100860041;
            UMName = "按型号规格电压等级标准调报价";

            CurMaster = Master;
            Tabs = Tab;

            PageHeight = 400;
            PageWidth = 500;

            AddListSetMap(new ListSet(SpecPricePanel.ID, null, SpecPriceGrid, entity, UPSHD));

            Master.BtnQueryVisible = false;
            Master.BtnReportVisible = false;

            InitPage();

            // Assigned after InitPage, so this is the last value set on each request.
            SpecPriceGrid.EnabledToolBar = false;

            if (!IsPostBack)
            {
                InitControl();
                // Master_OnQuery must run before GridDataBind, because it fills the entity filters
                // the binding uses.
                Master_OnQuery();
                GridDataBind();
            }
        }

        protected override void Master_OnQuery()
        {
            entity.sJGBID = PageParam.GetRTrimString("JGBID");
            entity.AdjustBasisCode = PageParam.GetRTrimString("TJYS");
            entity.RuleId = PageParam.GetRTrimString("YZID");

            base.Master_OnQuery();
            // Clears any selection left over from before the requery.
            SpecPriceGrid.SelectedIndex = -1;
        }

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        protected override bool DataLogicValid()
        {
            if (SpecPriceGrid.CheckedRows.Trim().Equals(""))
            {
                ShowMessage("请勾选需要设置的因子！");
                return false;
            }

            return base.DataLogicValid();
        }

        /// <summary>
        /// Always returns false, even on success; the result goes to the opener through script
        /// instead. The confirmation takes two rounds. On the first call IsQD is blank, so the
        /// question is asked and the method stops. On the later postback, N clears the answer and
        /// stops, while Y clears it and continues.
        /// </summary>
        protected override bool Master_OnOK()
        {
            bool  bResult = base.Master_OnOK();
            if (!bResult) return false;

            String vInformation = "";

            // Only the prompt text depends on SelIndexs; the packing below always uses the grid's
            // CheckedRows.
            if (PageParam.GetRTrimString("SelIndexs").Equals(""))
            {
                vInformation = "将批量更新所查记录的因子值，是否继续？";
            }
            else
            {
                vInformation = "将批量更新勾选记录的因子值，是否继续？";
            }

            Confirm.Register("IsQD", vInformation);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return false;
            }
            if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return false;
            }
            if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }

            DialogOperationScript S = new DialogOperationScript(this);

            string sGridSelNewRows = SpecPriceGrid.CheckedRows.Trim();

            String[] sRows;

            String sRowResult = "";

            // CheckedRows holds comma-separated indexes into NewRows. For example, "0,2" with row
            // 0 = A1, 1.05, Y and row 2 = B2, 0.9, N produces "A1|1.05|Y,B2|0.9|N" after the
            // trailing comma is trimmed.
            sRows = sGridSelNewRows.Split(new char[] { ',' });
            foreach (String vIndex in sRows)
            {
                String vYZID = SpecPriceGrid.GetValueByFieldName("XLXSTZYZ_YZID", SpecPriceGrid.NewRows[CMISproConvert.StrToInt(vIndex)]).Trim();
                String vValue = SpecPriceGrid.GetValueByFieldName("YZZ", SpecPriceGrid.NewRows[CMISproConvert.StrToInt(vIndex)]).Trim();
                String vCheckedXD = SpecPriceGrid.GetValueByFieldName("XDZ", SpecPriceGrid.NewRows[CMISproConvert.StrToInt(vIndex)]).Trim();
                if (!vYZID.Equals(""))
                {
                    sRowResult = sRowResult + vYZID + "|" + vValue + "|" + vCheckedXD + ",";
                }
                // Logged for each ticked row, including rows skipped above for a blank YZID.
                Mac.MacLog.TraceFormat(String.Format("{0}于{1}批量设置了{2}的因子值为{3}，相对值勾选状态为{4}",
                    CurSession.UserName, DateTime.Now.ToString(), vYZID, vValue, vCheckedXD), new Object[] { });
            }
            sRowResult = sRowResult.TrimEnd(new char[] { ',' });
            // Target control and button client IDs come from the page parameters. These steps are
            // queued on S in order and run by Execute.
            S.SetOwnerControlValue(PageParam.GetRTrimString("TJYZValueCID"), sRowResult);
            S.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));

            S.CloseSelf();
            S.Execute();
            return false;
        }

        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.Grid_RowDataBound(sender, e);
        }

        /// <summary>
        /// Leaves only the grid visible in this dialog.
        /// </summary>
        private void InitControl()
        {
            Master.PnlQuery.Visible = false;
            Master.PnlBill.Visible = false;
        }

        #region Web Form Designer generated code


        /// <summary>
        /// Direct cast; a page under a different master type throws InvalidCastException.
        /// </summary>
        public MasterOperation Master
        {
            get { return (MasterOperation)((Page)this).Master; }
        }

        #endregion

    }
}
