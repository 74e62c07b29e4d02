/*
 * Read-only two-tab page listing price rows for one quote. Tab 0 binds grdCLHQ to
 * MaterialPriceEntity and tab 1 binds grdWLHQ to BidMaterialPriceQuery, each through a ListSet
 * keyed by its tab panel ID. Date, price table, quote and category values come from page
 * parameters and are copied into the entities before a query. The tab-1 entity is filled only
 * while tab 1 is active, in Master_OnQuery and in ActiveTabChanged. Grid_RowDataBound marks zero
 * prices and cells above a threshold; InitGridView sets price decimals and chooses which price
 * columns show.
 */
using System;
using BraraRia.N_MISPRO.Data;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using System.Drawing;

namespace BraraRia.CableSalesQuote
{
	public class XLBJD_CLHQList : OperationBase
	{
		public MasterOperation Master
		{
			get { return (MasterOperation)base.Master; }
		}
		private MaterialPriceEntity entity = new MaterialPriceEntity();
		private BidMaterialPriceQuery entity_mx = new BidMaterialPriceQuery();
		protected HiddenField txtBJRQ;
		protected HiddenField txtJGBID;
		protected gtPageControl Tab;
		protected gtPagePanel pagCLHQ;
		protected UpdatePanel UPCLHQ;
		protected gtAjaxGridView grdCLHQ;
		protected gtPagePanel pagWLHQ;
		protected UpdatePanel updWLHQ;
		protected gtAjaxGridView grdWLHQ;

		protected void Page_Load(object sender, EventArgs e)
		{
			UMID = 100860024;
			UMName = "线缆销售报价单料价";
			this.CurMaster = Master;
			this.Tabs = Tab;
			PageHeight = 500;
			PageWidth = 700;

			// The tab panel ID ties each grid, entity and update panel to its tab.
			this.AddListSetMap(new ListSet(pagCLHQ.ID, null, grdCLHQ, entity, UPCLHQ));

			this.AddListSetMap(new ListSet(pagWLHQ.ID, null, grdWLHQ, entity_mx, updWLHQ));

			// Hides the query and bill panels and the query, OK and cancel buttons, leaving only
			// the two lists.
			Master.PnlQuery.Visible = false;
			Master.PnlBill.Visible = false;
			Master.BtnQueryVisible = false;
			Master.BtnQuery.Visible = false;
			Master.BtnOK.Visible = false;
			Master.BtnCancel.Visible = false;

			this.InitPage();

			if (!Page.IsPostBack)
			{
				// Only the first request queries and binds here.
				Master_OnQuery();
				GridDataBind();
			}
			// Runs on every request after InitPage, so column decimals and visibility are applied
			// again each time.
			InitGridView();
		}
		
		protected override void Master_OnQuery()
		{
			string BJRQ = PageParam.GetRTrimString("BJRQ");
			string JGBID = PageParam.GetRTrimString("JGBID");
			string BJDID = PageParam.GetRTrimString("BJDID");
			string BJFLID = PageParam.GetRTrimString("BJFLID");
			string BJDHQLY = PageParam.GetRTrimString("BJDHQLY");
			entity.sBJRQ = BJRQ;
			entity.sJGBID = JGBID;
			entity.sBJDID = BJDID;
			entity.sBJFLID = BJFLID;
			entity.sBJDHQLY = BJDHQLY;
			// entity_mx gets its parameters only while tab 1 is active; ActiveTabChanged sets the
			// same values when the user switches to that tab.
			if (Tab.ActiveTabIndex == 1)
			{

				entity_mx.sBJDID = BJDID;
				entity_mx.BidDate = BJRQ;
				entity_mx.sJGBID = JGBID;
			}
			base.Master_OnQuery();
		}

		protected override bool ActiveTabChanging()
		{
			return base.ActiveTabChanging();
		}

		protected override void ActiveTabChanged()
		{
			base.ActiveTabChanged();
            // Both branches call MenuAreaUpdate; switching to tab 1 also loads entity_mx with the
            // same BJDID, BJRQ and JGBID values that Master_OnQuery gives it.
            if (Tab.ActiveTabIndex == 1)
            {
                string BJDID = PageParam.GetRTrimString("BJDID");
                string BJRQ = PageParam.GetRTrimString("BJRQ");
                string JGBID = PageParam.GetRTrimString("JGBID");

                base.MenuAreaUpdate();
                entity_mx.sBJDID = BJDID;
                entity_mx.BidDate = BJRQ;
                entity_mx.sJGBID = JGBID;
            }
            else
            {
                base.MenuAreaUpdate();
            }
           
		}

		protected override void GridDataBind()
		{
			base.GridDataBind();
		}

		protected override bool Master_OnBeforeOK(object sender, EventArgs e)
		{
			return base.Master_OnBeforeOK(sender, e);
		}

		protected override bool DataLogicValid()
		{
			return base.DataLogicValid();
		}
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Threshold read from BJDRQHQJCLSX; 0 turns off the cell check on both tabs. It is
            // read again for each row, header and footer rows included.
            double Lrfjczl = CMISproConvert.StrToFloat(PageParam.GetRTrimString("BJDRQHQJCLSX"));
            if (e.Row.RowType==DataControlRowType.DataRow)
            {
                double lrail;
                double ldeValue;
                // Tab 0 reads grdCLHQ cells 3, 5 and 8, and tab 1 reads grdWLHQ cells 4 and 7;
                // reordering either grid's columns means changing these indexes too.
                if (Tab.ActiveTabIndex == 0)
               {
                   // A blank source is rendered as "&nbsp;", and that is treated as empty.
                   if(e.Row.Cells[3].Text.Trim()!="" && e.Row.Cells[3].Text.Trim() != "&nbsp;")
                   {
                        // A flag of 1 checks cell 5, where zero colours the whole row, and appends
                        // |材料行情. Any other non-blank flag gets |物料行情 with no zero check, so 2
                        // shows as 2|物料行情.
                        if (e.Row.Cells[3].Text.Trim() == "1")
                        {
                            lrail = CMISproConvert.StrToFloat(e.Row.Cells[5].Text.Trim());
                            if (lrail == 0)
                            {
                                e.Row.BackColor = ColorTranslator.FromHtml("#FF6E69");
                            }
                            e.Row.Cells[3].Text = e.Row.Cells[3].Text.Trim() + "|材料行情";
                        }
                       else
                        {
                            e.Row.Cells[3].Text = e.Row.Cells[3].Text.Trim() + "|物料行情";
                        }
                    }
                   if (Lrfjczl != 0)
                    {
                        ldeValue = CMISproConvert.StrToFloat(e.Row.Cells[8].Text.Trim());
                        // The test is strictly greater: with a threshold of 5, a cell holding 7.2
                        // turns red and one holding 5 does not; only that cell is coloured.
                        if (ldeValue > Lrfjczl)
                            e.Row.Cells[8].BackColor = ColorTranslator.FromHtml("#FF6E69");
                    }
               }
               else
               {
                    // Every data row on tab 1 is checked for a zero price in cell 4, with no flag
                    // test.
                    lrail = CMISproConvert.StrToFloat(e.Row.Cells[4].Text.Trim());
                    if (lrail == 0)
                    {
                        e.Row.BackColor = ColorTranslator.FromHtml("#FF6E69");
                    }
                    if (Lrfjczl != 0)
                    {
                        ldeValue = CMISproConvert.StrToFloat(e.Row.Cells[7].Text.Trim());
                        if (ldeValue > Lrfjczl)
                            e.Row.Cells[7].BackColor = ColorTranslator.FromHtml("#FF6E69");
                    }
               }
           }
           // Called after the colouring and for every row type, so the base class sees the changed
           // cells.
           base.Grid_RowDataBound(sender, e);
        }

        /// <summary>
        /// 自动判断显示金融价列;设置价格保留小数位数
        /// </summary>
        private void InitGridView()
        {
            // This result decides which of the two price column sets shows in both grids.
            bool blnJGEJGB = XLBJDUtils.IsJGEJGB(PageParam.GetRTrimString("JGBID"));

            // The same eight price columns in each grid get BJCLPriceDecimal decimal places.
            grdCLHQ.FindColumnByFieldName("BJDWSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQ.FindColumnByFieldName("BJDHSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQ.FindColumnByFieldName("BJRQWSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQ.FindColumnByFieldName("BJRQHSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQ.FindColumnByFieldName("JGBWSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQ.FindColumnByFieldName("JGBHSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQ.FindColumnByFieldName("JRJWSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdCLHQ.FindColumnByFieldName("JRJHSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            grdWLHQ.FindColumnByFieldName("BJDWSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdWLHQ.FindColumnByFieldName("BJDHSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdWLHQ.FindColumnByFieldName("BJRQWSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdWLHQ.FindColumnByFieldName("BJRQHSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdWLHQ.FindColumnByFieldName("JGBWSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdWLHQ.FindColumnByFieldName("JGBHSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdWLHQ.FindColumnByFieldName("JRJWSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdWLHQ.FindColumnByFieldName("JRJHSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            // True hides the two JGB price columns and shows the four JRJ columns; false does the
            // reverse, in both grids.
            if (blnJGEJGB)//价格二级工部
            {
                grdCLHQ.FindColumnByFieldName("JGBWSJG").Visible = false;
                grdCLHQ.FindColumnByFieldName("JGBHSJG").Visible = false;

                grdCLHQ.FindColumnByFieldName("JRJWSJG").Visible = true;
                grdCLHQ.FindColumnByFieldName("JRJHSJG").Visible = true;
                grdCLHQ.FindColumnByFieldName("JRJWHR").Visible = true;
                grdCLHQ.FindColumnByFieldName("JRJWHSJ").Visible = true;

                grdWLHQ.FindColumnByFieldName("JGBWSJG").Visible = false;
                grdWLHQ.FindColumnByFieldName("JGBHSJG").Visible = false;

                grdWLHQ.FindColumnByFieldName("JRJWSJG").Visible = true;
                grdWLHQ.FindColumnByFieldName("JRJHSJG").Visible = true;
                grdWLHQ.FindColumnByFieldName("JRJWHR").Visible = true;
                grdWLHQ.FindColumnByFieldName("JRJWHSJ").Visible = true;
            }
            else
            {
                grdCLHQ.FindColumnByFieldName("JGBWSJG").Visible = true;
                grdCLHQ.FindColumnByFieldName("JGBHSJG").Visible = true;

                grdCLHQ.FindColumnByFieldName("JRJWSJG").Visible = false;
                grdCLHQ.FindColumnByFieldName("JRJHSJG").Visible = false;
                grdCLHQ.FindColumnByFieldName("JRJWHR").Visible = false;
                grdCLHQ.FindColumnByFieldName("JRJWHSJ").Visible = false;

                grdWLHQ.FindColumnByFieldName("JGBWSJG").Visible = true;
                grdWLHQ.FindColumnByFieldName("JGBHSJG").Visible = true;

                grdWLHQ.FindColumnByFieldName("JRJWSJG").Visible = false;
                grdWLHQ.FindColumnByFieldName("JRJHSJG").Visible = false;
                grdWLHQ.FindColumnByFieldName("JRJWHR").Visible = false;
                grdWLHQ.FindColumnByFieldName("JRJWHSJ").Visible = false;
            }
        }
	}

}
