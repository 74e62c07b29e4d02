/*
 * Guards and finishes the deletion of a quotation bill, colours the rows of its item grid, and
 * points attachments at the bill's record. Before a delete, two lookups in the DBERP database can
 * veto it with a message. Otherwise the related price-check details are marked deleted, and the
 * base class makes the final decision. Row binding loads colour settings and rounding places for
 * the selected category into page fields that all rows share. It then compares each row's prices
 * and flags to set cell and row colours.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using System.Data.SqlClient;
using System.Drawing;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            //检查是否做了材料用量制定
            string sCheckSql = string.Format("select top 1 XLXSBJYLZD_BJDID from XLXSBJYLZD where XLXSBJYLZD_BJDID='{0}'", txtBJDID.Text.Trim().Replace("'", "''"));
            // The bill ID is trimmed, and its single quotes are doubled, before it goes into the
            // query. Any matching usage-planning row blocks the delete.
            if (CMISproDataBase.ExistsRecord("DBERP", sCheckSql))
            {
                ShowMessage("已申请材料用量制定，不允许删除！");
                return false;
            }
            //检查是否已反馈生成报价单
            sCheckSql = string.Format("select 1 from BJD where BJD_BJDID='{0}'", txtBJDID.Text.Trim().Replace("'", "''"));
            // This second check runs only when the first found nothing. A row in BJD with the same
            // ID also blocks the delete.
            if (CMISproDataBase.ExistsRecord("DBERP", sCheckSql))
            {
                ShowMessage("报价单已反馈，不允许删除！");
                return false;
            }
            //更新对应小类价格校验明细为删除
            XLBJDUtils.UpdateTJBZ(txtBJDID.Text.Trim(), "Delete");

            // This is reached only when neither check found a record. The base result decides
            // whether the delete goes ahead.
            return base.Master_BeforeDeleteAction(sender, e);
        }
        protected override void AfterDelete(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            // Base cleanup runs first. The quotation-specific cleanup then uses the same database
            // object and a builder bound to it.
            base.AfterDelete(db, ref ActionIsDone);
            XLBJDUtils.AfterDeleteBJD(db, new BraraRia.N_MISPRO.Data.SqlBuilder(db), txtBJDID.Text.Trim());
        }
        /// <summary>
        /// 报价单红黑线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows get the price and flag colours. Every other row type goes straight to
            // the adjustment loop and the base handler.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The category settings load only while one of the three colour fields is empty.
                // If the category leaves one blank, the lookup repeats on every row.
                if (LowerQuoteColorText.Trim().Equals("") || HigherQuoteColorText.Trim().Equals("") || ZeroQuoteColorText.Trim().Equals(""))
                {
                    ComponentCategoryInfo oBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
                    LowerQuoteColorText = oBJFLXX.XLXSBJFL_XJDYBJTXS;
                    HigherQuoteColorText = oBJFLXX.XLXSBJFL_BJDYBJTXS;
                    ZeroQuoteColorText = oBJFLXX.XLXSBJFL_BJQSTXS;
                    MinPriceColorText = oBJFLXX.XLXSBJFL_ZDXJJCLTXS;
                    MinPriceLimit = CMISproConvert.StrToFloat(oBJFLXX.XLXSBJFL_ZDXJJCLXX, 0);
                    // If the category value does not parse, DecimalPlaces is used. A larger value
                    // is capped: a category of 4 with DecimalPlaces 2 gives 2.
                    QuoteDecimalPlaces = CMISproConvert.StrToInt(oBJFLXX.XLXSBJFL_CPBJMRXSWS, DecimalPlaces);
                    if (QuoteDecimalPlaces > DecimalPlaces) QuoteDecimalPlaces = DecimalPlaces;
                }

                double iJGBBJ = CMISproConvert.StrToFloat(grdQuotationItems.GetCellByFieldName("XLXSBJDMX_JGBBJ", e.Row).Text.Trim());
                double iCPBJ = CMISproConvert.StrToFloat(grdQuotationItems.GetCellByFieldName("XLXSBJDMX_CPBJ", e.Row).Text.Trim());
                double iZDXJJCL = CMISproConvert.StrToFloat(grdQuotationItems.GetCellByFieldName("XLXSBJDMX_ZDXJJCL", e.Row).Text.Trim());
                double iCPBJXJ = CMISproConvert.StrToFloat(grdQuotationItems.GetCellByFieldName("XLXSBJDMX_CPBJXJ", e.Row).Text.Trim());

                //产品底价对应颜色
                if ((RoundX(iCPBJXJ, QuoteDecimalPlaces) < RoundX(iCPBJ, QuoteDecimalPlaces)) && (!LowerQuoteColorText.Equals("")))
                {
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_CPBJXJ", e.Row).Attributes["BackColor"] = LowerQuoteColorText;
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_CPBJ", e.Row).Attributes["BackColor"] = LowerQuoteColorText;
                }
                // This runs after the line above. When both conditions hold, the CPBJ cell ends up
                // with the higher-quote colour.
                if ((RoundX(iCPBJ, QuoteDecimalPlaces) < RoundX(iJGBBJ, QuoteDecimalPlaces)) && (!HigherQuoteColorText.Equals("")))
                {
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_CPBJ", e.Row).Attributes["BackColor"] = HigherQuoteColorText;
                }
                //颜色设置价格为0的行
                if (iJGBBJ == 0)
                {
                    // The zero-price colour goes on the whole row, not on one cell, and only if
                    // the category sets it.
                    if (!ZeroQuoteColorText.Equals(""))
                    {
                        e.Row.BackColor = ColorTranslator.FromHtml(ZeroQuoteColorText);
                    }
                }
                //颜色设置价格为负的行
                if (iJGBBJ < 0)
                {
                    // This fixed colour applies even when the category defines no colours.
                    e.Row.BackColor = ColorTranslator.FromHtml("#FF6E69");
                }
                //最低限接材料
                if (iZDXJJCL < MinPriceLimit)
                {
                    // A row is flagged when its value falls below the category limit. An
                    // unparseable limit becomes 0, so only negative values are flagged.
                    if (!MinPriceColorText.Equals(""))
                    {
                        grdQuotationItems.GetCellByFieldName("XLXSBJDMX_ZDXJJCL", e.Row).Attributes["BackColor"] = MinPriceColorText;
                    }
                }
                //系统改价的用浅黄色突出显示
                if ((grdQuotationItems.GetCellByFieldName("XLXSBJDMX_JGBBJTZ", e.Row).Text.Trim().Equals("Y")) || (grdQuotationItems.GetCellByFieldName("XLXSBJDMX_JGBBJTZ", e.Row).Text.Trim().Equals("C")))
                {
                    // Both the Y flag and the C flag highlight the JGBBJ cell.
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_JGBBJ", e.Row).Attributes["BackColor"] = "#FFFF00";
                }
                //书面报价用浅黄色突出显示
                if ((grdQuotationItems.GetCellByFieldName("XLXSBJDMX_BJTJCZ", e.Row).Text.Trim().Equals("SSBJ")))
                {
                    // This runs after the lower and higher comparisons, so it replaces their
                    // colour on the CPBJ cell.
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_CPBJ", e.Row).Attributes["BackColor"] = "#FFFF00";
                }
                //毛利率突出显示
                if (CMISproConvert.StrToFloat(grdQuotationItems.GetCellByFieldName("XLXSBJDMX_BJDHQCLCB", e.Row).Text.Trim()) < 0)
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_BJDHQCLCB", e.Row).Attributes["ForeColor"] = "#ff0000";
                // The negative check sets the text colour, and this flag sets the background, so
                // both can apply to the same cell.
                if ((grdQuotationItems.GetCellByFieldName("XLXSBJDMX_BJDHQCLCBTZ", e.Row).Text.Trim().Equals("Y")))
                {
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_BJDHQCLCB", e.Row).Attributes["BackColor"] = "#FFFF00";
                }
                //替自样
                if (!((TextBox)txtPFYZID).Text.Trim().Equals(""))
                {
                    // The column name comes from the text box. A value X targets the column TZYZ_X
                    // in rows whose HasFDJL is Y.
                    if ((grdQuotationItems.GetCellByFieldName("HasFDJL", e.Row).Text.Trim().Equals("Y")))
                    {
                        grdQuotationItems.GetCellByFieldName("TZYZ_" + ((TextBox)txtPFYZID).Text.Trim(), e.Row).Attributes["BackColor"] = "#8784F0";
                    }
                }
                //废单价风险
                BidFormConfig oXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860000);

                // The configuration is fetched again for each data row. Only a WholesaleBidPrice
                // of Y enables this highlight.
                if (oXLXSBJPZXX.WholesaleBidPrice == "Y")
                {
                    if ((grdQuotationItems.GetCellByFieldName("HasFDJL", e.Row).Text.Trim().Equals("Y")))
                    {
                        grdQuotationItems.GetCellByFieldName("XLXSBJDMX_PJJE", e.Row).Attributes["BackColor"] = "#8784F0";
                    }
                }
                //产品创建
                if ((grdQuotationItems.GetCellByFieldName("CPCF", e.Row).Text.Trim().Equals("Y")))
                {
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_XLXHID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_XLGGID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_XLBZID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdQuotationItems.GetCellByFieldName("XLBZ_XLBZMS", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_DYDJID", e.Row).Attributes["BackColor"] = "#87CEFA";
                }
                //产品数量创建
                if ((grdQuotationItems.GetCellByFieldName("CPSLCF", e.Row).Text.Trim().Equals("Y")))
                {
                    // This is the same set of cells as the block above, plus the quantity cell.
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_XLXHID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_XLGGID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_XLBZID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdQuotationItems.GetCellByFieldName("XLBZ_XLBZMS", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_DYDJID", e.Row).Attributes["BackColor"] = "#87CEFA";
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_BJSL", e.Row).Attributes["BackColor"] = "#87CEFA";
                }
                //取字段的数值
                string sCellColor = grdQuotationItems.GetCellByFieldName("BZTXYS", e.Row).Text.Trim();
                // The row's own BZTXYS value is used as a colour string. It runs after the
                // creation highlights, so it replaces them on these two cells.
                if (!sCellColor.Equals(""))
                {
                    grdQuotationItems.GetCellByFieldName("XLXSBJDMX_XLBZID", e.Row).Attributes["BackColor"] = sCellColor;
                    grdQuotationItems.GetCellByFieldName("XLBZ_XLBZMS", e.Row).Attributes["BackColor"] = sCellColor;
                }
            }
            double iTZYZ = 0;
            // This covers suffixes 01 to 20. For example, i=5 checks the cell TZYZ_BJ05 against
            // the rule keyed BJ05. Columns without a rule are skipped.
            for (int i = 1; i <= 20; i++)
            {
                string sTZYZ = "TZYZ_BJ" + i.ToString("00");
                string sBJ = "BJ" + i.ToString("00");
                iTZYZ = CMISproConvert.StrToFloat(grdQuotationItems.GetCellByFieldName(sTZYZ, e.Row).Text.Trim());
                if (conditionRules.ContainsKey(sBJ))
                {
                    TJYZEntity tJYZEntity = conditionRules[sBJ];
                    bool bTZ = false;
                    double dTJBZDYZZ = tJYZEntity.TJBZDYZZ;//调价比例最大值
                    double dTJBZXYZZ = tJYZEntity.TJBZXYZZ;//调价比例最小值
                    // A bound of 0 turns off that side of the range. With a minimum of 0.9 and a
                    // maximum of 1.1, a value of 1.2 is flagged. With a minimum of 0, only the
                    // maximum applies.
                    if (dTJBZXYZZ != 0 && iTZYZ < dTJBZXYZZ) bTZ = true;
                    if (dTJBZDYZZ != 0 && iTZYZ > dTJBZDYZZ) bTZ = true;
                    if (bTZ)
                    {
                        grdQuotationItems.GetCellByFieldName(sTZYZ, e.Row).Attributes["BackColor"] = "#FF4D4D";
                    }
                }
            }
            // The base handler is called last, so it sees every colour set above.
            base.Grid_RowDataBound(sender, e);
        }

        protected override void BeforeAttach()
        {
            _AttDoc.WorkTableName = "XLXSBJD";
            // The update condition selects the bill's record by its trimmed ID, with single quotes
            // doubled.
            _AttDoc.UpdCondition = string.Format(" XLXSBJD_BJDID='{0}'", ((TextBox)txtBJDID).Text.Trim().Replace("'", "''"));
            _AttDoc.FJSFieldName = "XLXSBJD_FJS";
            // The client ID is passed, not the control itself, so the count is identified as it
            // appears on the client. The base setup runs only after all four values are set.
            _AttDoc.FJSComponentName = txtFJS.ClientID;
            base.BeforeAttach();
        }
    }
}
