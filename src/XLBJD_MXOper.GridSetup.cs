/*
 * Builds the editable quote-detail grid for the item named by the WPID page parameter. The
 * drop-down handler fills the unit-of-measure (JLDW) choices from the configured unit list plus
 * any units the current price table (JGBID) already uses. InitGrid appends the adjustment-factor
 * columns, then the fixed price, amount, limit-price, settlement, material and hidden bookkeeping
 * columns, after the columns the grid already holds. Visibility, editability, decimals and
 * captions come from PageParam flags, so those parameters must be set before InitGrid runs.
 * InitGrid also looks up several existing columns by field name, and it skips all of its work once
 * the grid holds more than sConColumnsCount columns.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using BraraRia.N_MODEL.SysMana;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC2.FunctionControl;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_MXOper : OperationBase
    {
        /// <summary>
        /// 下拉时的选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdXLBJDMX_GetDropDownColumnItems(object sender, GetDropDownColumnItemsEventArgs e)
        {
            // The list is only used inside the JLDW branch, where it is reset and rebuilt, so this
            // first instance never holds anything.
            List<string> jldwList = new List<string>();
            #region 计量单位
            // Only the JLDW column gets items; for any other field the handler returns without
            // touching e.DropDownItems.
            if (e.EventFieldName.Equals("JLDW"))
            {
                jldwList.Clear();
                // Clearing first makes each request rebuild the list from scratch instead of
                // appending to items left from an earlier call.
                e.DropDownItems.Clear();
                #region 计量单位下拉项
                //前4个
                string sJLDWList = XLBJDUtils.GetJLDWS();
                // GetJLDWS returns a comma-separated unit list; RemoveEmptyEntries drops blanks
                // from doubled or trailing commas, so "M,,米," yields the two units M and 米.
                string[] jldws = sJLDWList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                jldwList = new List<string>();
                for (int i = 0; i < jldws.Length; i++)
                {
                    jldwList.Add(jldws[i]);
                }
                // The four length units go first in a fixed order, each only if it is configured;
                // for a configured list "kg,米,M" the items come out as M, 米, kg.
                if (jldwList.Contains("M")) { e.DropDownItems.Add(new System.Web.UI.WebControls.ListItem("M")); }
                if (jldwList.Contains("Km")) { e.DropDownItems.Add(new System.Web.UI.WebControls.ListItem("Km")); }
                if (jldwList.Contains("米")) { e.DropDownItems.Add(new System.Web.UI.WebControls.ListItem("米")); }
                if (jldwList.Contains("千米")) { e.DropDownItems.Add(new System.Web.UI.WebControls.ListItem("千米")); }
                //剩下的
                foreach (string sjldw in jldwList)
                {
                    // These four were already placed at the top, so the loop skips them and adds
                    // every other configured unit in its configured order.
                    if (sjldw.Equals("M") || sjldw.Equals("Km") || sjldw.Equals("米") || sjldw.Equals("千米")) continue;
                    e.DropDownItems.Add(new System.Web.UI.WebControls.ListItem(sjldw));
                }
                //价格表中应用的还没设定下拉项的
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                // Collects the units that rows of the current price table already use, so a unit
                // used there but missing from the configured list can still be chosen.
                sql.Add(" select distinct XLXSJGBMX_JLDW from XLXSJGBMX ");
                sql.Add(" where 1=1  and XLXSJGBMX_JGBID = :pJGBID");
                // The price-table id is bound as a named parameter, taking the JGBID page
                // parameter with trailing spaces removed.
                sql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                DataSet dsJLDW = db.OpenDataSet(sql);
                if (dsJLDW.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsJLDW.Tables[0].Rows.Count; i++)
                    {
                        // Trimmed so that a padded column value compares equal to the configured
                        // unit of the same text.
                        string sJLDW = dsJLDW.Tables[0].Rows[i]["XLXSJGBMX_JLDW"].ToString().Trim();
                        // Units already offered from the configured list are skipped. The
                        // remaining price-table units are appended after all configured ones, in
                        // the order the query returns them.
                        if (jldwList.Contains(sJLDW))
                        { continue; }
                        e.DropDownItems.Add(new System.Web.UI.WebControls.ListItem(sJLDW));
                    }
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// iXSWS is the price-system decimal count, and sCPBJMRXSWS is a decimal count given as
        /// text. sBJDYZText lists factors as "ID|Name(suffix)" separated by commas, and sReadOnlyYZ
        /// lists per-factor read-only flags in the same order. sYZWPIDList holds "ID|item,item"
        /// groups separated by semicolons, and sBJFLID picks the category used for the settlement
        /// column.
        /// </summary>
        private void InitGrid(int iXSWS, string sCPBJMRXSWS, string sBJDYZText, string sYZWPIDList, string sReadOnlyYZ, string sBJFLID)
        {
            // With no factor text the method returns before any column is added, including the
            // fixed columns further down.
            if (sBJDYZText.Equals("")) return;
            // Once the grid already has more than sConColumnsCount columns, the dynamic columns
            // count as added, so a repeated call does not append a second set.
            if (QueryGrid.Columns.Count > this.sConColumnsCount) return;

            // Pager and toolbar are switched off, so the grid shows the detail rows without paging
            // controls.
            QueryGrid.ShowPager = false;
            QueryGrid.EnabledToolBar = false;
            //权限控制设定
            //报价单最低修订版次的汇总料价
            if (PageParam.GetRTrimString("XSBJDHQLJ").Equals("Y")) QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = true;
            else QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = false;
            //料价
            if (PageParam.GetRTrimString("XSLJ").Equals("Y")) QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = true;
            else QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = false;
            //加价
            if (PageParam.GetRTrimString("XSJJ").Equals("Y")) QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = true;
            else QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = false;
            //调整因子
            string[] YZs = sBJDYZText.Split(new char[] { ',' });
            // The read-only list is read by the same index i as the factor list. Each factor that
            // is not hidden needs an entry at that position with a second '|' part.
            string[] readOnlyYZs = sReadOnlyYZ.Split(new char[] { ',' });
            for (int i = 0; i < YZs.Length; i++)
            {
                gtAjaxGridViewColumn yz = new gtAjaxGridViewColumn();
                // The first '|' part is the factor id. Factors whose TJLX is "1" get the fuller
                // suffix-to-unit mapping below, and the rest get a shorter one.
                if (XLBJDUtils.GetYZXXByYZID(YZs[i].Split(new char[] { '|' })[0].Trim()).XLXSTZYZ_TJLX == "1")
                {
                    // For example, "A01|铜价(JJ)" becomes the header "铜价(元)", and a "(MX)" suffix is
                    // dropped entirely. "(XX)" turns into a note that the factor takes no part in
                    // price adjustment.
                    yz.HeaderText = YZs[i].Split(new char[] { '|' })[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(MD)", "(%)").Replace("(DD)", "(%)").Replace("(XX)", "(不参与调价)").Replace("(MX)", "").Replace("(DX)", "").Replace("(SX)", "(%)").Replace("(MP)", "(%)");
                }
                else
                {
                    // For other factor types, "(JJ)" is simply removed, while "(XX)", "(MX)",
                    // "(DX)", "(SX)" and "(DD)" stay in the header as written.
                    yz.HeaderText = YZs[i].Split(new char[] { '|' })[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(JJ)", "").Replace("(KD)", "(%)").Replace("(MP)", "(%)"); ;
                }
                // The column binds to "TZYZ_" plus the factor id; the per-item filter below finds
                // the column by this same name.
                yz.DataField = "TZYZ_" + YZs[i].Split(new char[] { '|' })[0].Trim();
                //根据调价列表的名字调整列宽
                if (yz.HeaderText.Length < 8)
                {
                    // Headers shorter than 8 characters get 80px. Longer ones get 10px per
                    // character plus 20, so a 10-character header is 120px wide.
                    yz.Width = Unit.Pixel(80);
                }
                else { yz.Width = Unit.Pixel(yz.HeaderText.Length * 10 + 20); }

                yz.EditType = TEditType.Number;
                //调整因子表达式中有MX或DX的列
                if (YZs[i].Trim().EndsWith("(MX)") || YZs[i].Trim().EndsWith("(DX)"))
                {
                    // Decimals follow the raw suffix, not the rewritten header: (MX) or (DX) gets
                    // 4 places, (JJ) gets 6, and every other suffix gets 2.
                    yz.NumberDecimalPlace = 4;
                }
                else if (YZs[i].Trim().EndsWith("(JJ)"))
                {
                    yz.NumberDecimalPlace = 6;
                }
                else
                {
                    yz.NumberDecimalPlace = 2;
                }
                // A factor written with an empty "()" suffix still gets a bound column but stays
                // hidden, and its read-only flag is never read.
                if (!YZs[i].Trim().EndsWith("()"))
                {
                    yz.Visible = true;
                    yz.CalculateField = true;
                    // (XX) factors are shown but not marked as calculation fields, matching their
                    // "not used in price adjustment" caption.
                    if (YZs[i].Trim().EndsWith("(XX)")) yz.CalculateField = false;
                    //查看调整因子是否可以编辑
                    if (readOnlyYZs[i].Trim().Split(new char[] { '|' })[1].Trim().Equals("Y")) yz.ReadOnly = true;
                }
                else
                {
                    yz.Visible = false;
                }
                // Factor columns are appended in list order, directly after the grid's existing
                // columns.
                QueryGrid.Columns.Add(yz);
            }
            //物品是否有该调整列权限控制
            string[] yzwps = sYZWPIDList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < yzwps.Length; i++)
            {
                string yzID = yzwps[i].Split(new char[] { '|' })[0].Trim();
                // Wrapping the item list in commas makes the test an exact id match. With
                // "1001,1002" and WPID "100", ",1001,1002," does not contain ",100,", so the
                // column is hidden.
                string tempWPIDList = "," + yzwps[i].Split(new char[] { '|' })[1].Trim() + ",";
                string wpID = PageParam.GetRTrimString("WPID");
                // A factor column is hidden for the current item unless the item is listed for
                // that factor; factors without a group in sYZWPIDList are left as set above.
                if (!tempWPIDList.Contains("," + wpID + ","))
                { QueryGrid.FindColumnByFieldName("TZYZ_" + yzID).Visible = false; }
            }
            //调整前操作报价
            gtAjaxGridViewColumn bjdmxColq = new gtAjaxGridViewColumn();
            bjdmxColq.HeaderText = "调整前报价";
            bjdmxColq.DataField = "XLXSBJDMX_TZQCPBJ";
            bjdmxColq.Width = Unit.Pixel(80);
            bjdmxColq.EditType = TEditType.Number;
            //保留报价参数与价格体系参数的最大值
            bjdmxColq.NumberDecimalPlace = CMISproConvert.StrToInt(sCPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : iXSWS; //小数位控制
            bjdmxColq.ReadOnly = true;
            // The pre-adjustment price is bound but always hidden and read-only.
            bjdmxColq.Visible = false;
            QueryGrid.Columns.Add(bjdmxColq);
            //调整因子影响操作报价(%)
            gtAjaxGridViewColumn bjdmxCols = new gtAjaxGridViewColumn();
            bjdmxCols.HeaderText = "调整报价(%)";
            bjdmxCols.DataField = "XLXSBJDMX_TZCPBJ";
            bjdmxCols.Width = Unit.Pixel(80);
            bjdmxCols.EditType = TEditType.Number;
            bjdmxCols.NumberDecimalPlace = 6;
            bjdmxCols.CalculateField = true;
            // The adjustment-percentage column is shown only when XSTZJG is "Y", and it is always
            // a calculation field.
            if (PageParam.GetRawString("XSTZJG").Equals("Y")) bjdmxCols.Visible = true;
            else bjdmxCols.Visible = false;
            QueryGrid.Columns.Add(bjdmxCols);
            //报价
            gtAjaxGridViewColumn bjdmxCol = new gtAjaxGridViewColumn();
            bjdmxCol.HeaderText = "报价";
            bjdmxCol.DataField = "XLXSBJDMX_CPBJ";
            bjdmxCol.Width = Unit.Pixel(80);
            bjdmxCol.EditType = TEditType.Number;
            //保留报价参数与价格体系参数的最大值
            bjdmxCol.NumberDecimalPlace = CMISproConvert.StrToInt(sCPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : iXSWS; //小数位控制
            bjdmxCol.CalculateField = true;
            QueryGrid.Columns.Add(bjdmxCol);
            //调整前报价金额
            gtAjaxGridViewColumn bjdmxColr = new gtAjaxGridViewColumn();
            bjdmxColr.HeaderText = "报价金额";
            bjdmxColr.DataField = "XLXSBJDMX_TZQBJJE";
            bjdmxColr.Width = Unit.Pixel(80);
            bjdmxColr.EditType = TEditType.Number;
            bjdmxColr.NumberDecimalPlace = 2;
            bjdmxColr.ReadOnly = true;
            // The pre-adjustment amount, the adjustment amount and the adjusted unit price all
            // depend on the same XSTZJE flag.
            if (PageParam.GetRawString("XSTZJE").Equals("Y")) bjdmxColr.Visible = true;
            else bjdmxColr.Visible = false;
            QueryGrid.Columns.Add(bjdmxColr);
            //调整因子影响调整金额(元)
            gtAjaxGridViewColumn bjdmxColt = new gtAjaxGridViewColumn();
            bjdmxColt.HeaderText = "调整金额(元)";
            bjdmxColt.DataField = "XLXSBJDMX_TZBJJE";
            bjdmxColt.Width = Unit.Pixel(80);
            bjdmxColt.EditType = TEditType.Number;
            bjdmxColt.NumberDecimalPlace = 2;
            bjdmxColt.CalculateField = true;
            if (PageParam.GetRawString("XSTZJE").Equals("Y")) bjdmxColt.Visible = true;
            else bjdmxColt.Visible = false;
            QueryGrid.Columns.Add(bjdmxColt);
            //调整后报价金额=报价金额+调整金额
            gtAjaxGridViewColumn bjdmxColu = new gtAjaxGridViewColumn();
            // When XSTZJE hides the pre-adjustment amount, this column is the only amount left on
            // view, so it takes the plain "报价金额" caption. Two columns with that caption are
            // therefore never both visible.
            if (PageParam.GetRawString("XSTZJE").Equals("Y")) bjdmxColu.HeaderText = "调整后报价金额"; else bjdmxColu.HeaderText = "报价金额";
            bjdmxColu.DataField = "XLXSBJDMX_BJJE";
            bjdmxColu.Width = Unit.Pixel(90);
            bjdmxColu.EditType = TEditType.Number;
            bjdmxColu.NumberDecimalPlace = 2;
            bjdmxColu.ReadOnly = true;
            QueryGrid.Columns.Add(bjdmxColu);
            //调整后单价
            gtAjaxGridViewColumn bjdmxColv = new gtAjaxGridViewColumn();
            bjdmxColv.HeaderText = "调整后单价";
            bjdmxColv.DataField = "TZHDJ";
            bjdmxColv.Width = Unit.Pixel(90);
            bjdmxColv.EditType = TEditType.Number;
            // Unlike the price columns, the adjusted unit price uses iXSWS only.
            bjdmxColv.NumberDecimalPlace = iXSWS;
            bjdmxColv.ReadOnly = true;
            if (PageParam.GetRawString("XSTZJE").Equals("Y")) bjdmxColv.Visible = true;
            else bjdmxColv.Visible = false;
            QueryGrid.Columns.Add(bjdmxColv);
            //材料重量
            gtAjaxGridViewColumn bjdmxColw = new gtAjaxGridViewColumn();
            bjdmxColw.HeaderText = "材料重量";
            bjdmxColw.DataField = "XLXSBJDMX_CLZL";
            bjdmxColw.Width = Unit.Pixel(80);
            bjdmxColw.EditType = TEditType.Number;
            bjdmxColw.NumberDecimalPlace = 3;
            bjdmxColw.ReadOnly = true;
            QueryGrid.Columns.Add(bjdmxColw);
            //价格表报价料价价差率
            gtAjaxGridViewColumn bjdmxColx = new gtAjaxGridViewColumn();
            bjdmxColx.HeaderText = "表价料价价差率(%)";
            bjdmxColx.DataField = "XLXSBJDMX_JGBBJLJJCL";
            bjdmxColx.Width = Unit.Pixel(100);
            bjdmxColx.EditType = TEditType.Number;
            bjdmxColx.NumberDecimalPlace = 2;
            bjdmxColx.ReadOnly = true;
            if (PageParam.GetRTrimString("XSBJLJJCL").Equals("Y")) bjdmxColx.Visible = true;
            else bjdmxColx.Visible = false;
            QueryGrid.Columns.Add(bjdmxColx);
            //操作报价料价价差率
            gtAjaxGridViewColumn bjdmxColy = new gtAjaxGridViewColumn();
            bjdmxColy.HeaderText = "料价价差率(%)";
            bjdmxColy.DataField = "XLXSBJDMX_CLCBJCL";
            bjdmxColy.Width = Unit.Pixel(90);
            bjdmxColy.EditType = TEditType.Number;
            bjdmxColy.NumberDecimalPlace = 2;
            // The material-price difference rate is editable as a calculation field only under
            // XSTZJG; otherwise it is read-only. Its visibility depends on a separate flag,
            // XSLJJCL.
            if (PageParam.GetRTrimString("XSTZJG").Equals("Y")) bjdmxColy.CalculateField = true;
            else bjdmxColy.ReadOnly = true;
            if (PageParam.GetRTrimString("XSLJJCL").Equals("Y")) bjdmxColy.Visible = true;
            else bjdmxColy.Visible = false;
            QueryGrid.Columns.Add(bjdmxColy);
            //操作报价价格表价差率
            gtAjaxGridViewColumn bjdmxColz = new gtAjaxGridViewColumn();
            bjdmxColz.HeaderText = "表价价差率(%)";
            bjdmxColz.DataField = "XLXSBJDMX_JGBBJJCL";
            bjdmxColz.Width = Unit.Pixel(90);
            bjdmxColz.EditType = TEditType.Number;
            bjdmxColz.NumberDecimalPlace = 2;
            bjdmxColz.CalculateField = true;
            // The table-price difference rate is always a calculation field, but it can be edited
            // only when XSTZJG is "Y".
            if (PageParam.GetRTrimString("XSTZJG").Trim().Equals("Y")) bjdmxColz.ReadOnly = false;
            else bjdmxColz.ReadOnly = true;
            if (PageParam.GetRTrimString("XSJCL").Equals("Y")) bjdmxColz.Visible = true;
            else bjdmxColz.Visible = false;
            QueryGrid.Columns.Add(bjdmxColz);
            //操作报价价格表报价加价比例
            gtAjaxGridViewColumn bjdmxCola = new gtAjaxGridViewColumn();
            bjdmxCola.HeaderText = "表价价差额";
            bjdmxCola.DataField = "XLXSBJDMX_JGBBJJCE";
            bjdmxCola.Width = Unit.Pixel(80);
            bjdmxCola.EditType = TEditType.Number;
            bjdmxCola.NumberDecimalPlace = 2;
            bjdmxCola.ReadOnly = true;
            // The table-price difference amount is always read-only, and XSJGBBJJCE only controls
            // whether it is shown.
            if (PageParam.GetRawString("XSJGBBJJCE").Equals("Y"))
            {
                bjdmxCola.Visible = true;
            }
            else
            {
                bjdmxCola.Visible = false;
            }
            QueryGrid.Columns.Add(bjdmxCola);
            //调整因子影响操作最低限价
            gtAjaxGridViewColumn bjdmxColb = new gtAjaxGridViewColumn();
            bjdmxColb.HeaderText = "调整前最低限价";
            bjdmxColb.DataField = "XLXSBJDMX_TZQZDXJ";
            bjdmxColb.Width = Unit.Pixel(80);
            bjdmxColb.EditType = TEditType.Number;
            bjdmxColb.NumberDecimalPlace = 8;
            bjdmxColb.ReadOnly = true;
            // The pre-adjustment minimum price is always hidden and read-only, and it is kept out
            // of filtering.
            bjdmxColb.Visible = false;
            bjdmxColb.FilterColumn = false;
            QueryGrid.Columns.Add(bjdmxColb);
            //调整比例
            gtAjaxGridViewColumn bjdmxColc = new gtAjaxGridViewColumn();
            bjdmxColc.HeaderText = "调整最低限价(%)";
            bjdmxColc.DataField = "XLXSBJDMX_TZZDXJ";
            bjdmxColc.Width = Unit.Pixel(80);
            bjdmxColc.EditType = TEditType.Number;
            bjdmxColc.NumberDecimalPlace = 6;
            bjdmxColc.CalculateField = true;
            // Shown only when XSTZZDXJ is "Y", the same flag that makes the minimum-price column
            // below editable.
            if (PageParam.GetRTrimString("XSTZZDXJ").Trim().Equals("Y")) bjdmxColc.Visible = true;
            else bjdmxColc.Visible = false;
            bjdmxColc.FilterColumn = false;
            QueryGrid.Columns.Add(bjdmxColc);
            //操作最低限价
            gtAjaxGridViewColumn bjdmxCold = new gtAjaxGridViewColumn();
            bjdmxCold.HeaderText = "最低限价";
            bjdmxCold.DataField = "XLXSBJDMX_ZDXJ";
            bjdmxCold.Width = Unit.Pixel(80);
            bjdmxCold.EditType = TEditType.Number;
            bjdmxCold.NumberDecimalPlace = iXSWS;
            // The minimum price is shown under XSZDXJ, but it is editable only under XSTZZDXJ, so
            // it can be visible yet read-only.
            if (PageParam.GetRTrimString("XSZDXJ").Trim().Equals("Y"))
            {
                bjdmxCold.Visible = true;
            }
            else
            {
                bjdmxCold.Visible = false;
            }
            if (PageParam.GetRTrimString("XSTZZDXJ").Trim().Equals("Y"))
            {
                bjdmxCold.CalculateField = true;
            }
            else
            {
                bjdmxCold.ReadOnly = true;
            }
            QueryGrid.Columns.Add(bjdmxCold);
            //料价最低限价加价比例
            gtAjaxGridViewColumn bjdmxCole = new gtAjaxGridViewColumn();
            bjdmxCole.HeaderText = "最低限价价差率(%)";
            bjdmxCole.DataField = "XLXSBJDMX_ZDXJJCL";
            bjdmxCole.Width = Unit.Pixel(120);
            bjdmxCole.EditType = TEditType.Number;
            // Decimal places come from option BJU054, converted from text to a number.
            bjdmxCole.NumberDecimalPlace = CMISproConvert.StrToInt(GetOption("BJU054"));
            bjdmxCole.CalculateField = true;
            // Shown only when minimum prices are shown and ZDXJJCLLX has a value; the column is
            // read-only in every case.
            if (PageParam.GetRTrimString("XSZDXJ").Trim().Equals("Y") && !(PageParam.GetRTrimString("ZDXJJCLLX").Equals("")))
                bjdmxCole.Visible = true;
            else bjdmxCole.Visible = false;
            bjdmxCole.ReadOnly = true;
            QueryGrid.Columns.Add(bjdmxCole);
            //结算价
            //结算价格分类
            ComponentCategoryInfo bjflModel = XLBJDUtils.GetBJFLXX(sBJFLID);
            gtAjaxGridViewColumn bjdmxColx9 = new gtAjaxGridViewColumn();
            // The category's own caption is used when it is not blank; otherwise the default "结算价"
            // is used.
            if (!string.IsNullOrEmpty(bjflModel.XLXSBJFL_JSJBM.Trim()))
            {
                bjdmxColx9.HeaderText = bjflModel.XLXSBJFL_JSJBM;
            }
            else
                bjdmxColx9.HeaderText = "结算价";
            bjdmxColx9.DataField = "XLXSBJDMX_JSJG";
            bjdmxColx9.Width = Unit.Pixel(80);
            bjdmxColx9.EditType = TEditType.Number;
            // For example, a category value of "3" gives 3 places, while "0" or an empty value
            // falls back to iXSWS.
            if (!bjflModel.XLXSBJFL_JSJXSWS.Equals("0") && !bjflModel.XLXSBJFL_JSJXSWS.Equals(""))
            {
                int jsjxsws = CMISproConvert.StrToInt(bjflModel.XLXSBJFL_JSJXSWS);
                bjdmxColx9.NumberDecimalPlace = jsjxsws;
            }
            else
                bjdmxColx9.NumberDecimalPlace = iXSWS;//换成价格体系基价的小数位数
            if (PageParam.GetRTrimString("XSJSJ").Trim().Equals("Y"))
            {
                bjdmxColx9.Visible = true;
            }
            else
            {
                bjdmxColx9.Visible = false;
            }
            // The settlement price is read-only, and XSJSJ only decides whether it is shown.
            bjdmxColx9.ReadOnly = true;
            QueryGrid.Columns.Add(bjdmxColx9);
            //备注
            gtAjaxGridViewColumn bjdmxColf = new gtAjaxGridViewColumn();
            bjdmxColf.HeaderText = "备注";
            bjdmxColf.DataField = "XLXSBJDMX_BZ";
            bjdmxColf.Width = Unit.Pixel(200);
            bjdmxColf.EditType = TEditType.Text;
            // The remark column is editable text and is flagged as a calculation field like the
            // price columns.
            bjdmxColf.CalculateField = true;
            QueryGrid.Columns.Add(bjdmxColf);
            //维护人工号
            gtAjaxGridViewColumn bjdmxColg = new gtAjaxGridViewColumn();
            bjdmxColg.HeaderText = "维护人工号";
            bjdmxColg.DataField = "XLXSBJDMX_WHRID";
            bjdmxColg.Width = Unit.Pixel(70);
            bjdmxColg.EditType = TEditType.Text;
            // The maintainer id, maintainer name, maintenance time and sequence columns are bound
            // but always hidden.
            bjdmxColg.Visible = false;
            QueryGrid.Columns.Add(bjdmxColg);
            //维护人
            gtAjaxGridViewColumn bjdmxColh = new gtAjaxGridViewColumn();
            bjdmxColh.HeaderText = "维护人";
            bjdmxColh.DataField = "XLXSBJDMX_WHR";
            bjdmxColh.Width = Unit.Pixel(72);
            bjdmxColh.EditType = TEditType.Text;
            bjdmxColh.Visible = false;
            QueryGrid.Columns.Add(bjdmxColh);
            //维护时间
            gtAjaxGridViewColumn bjdmxColi = new gtAjaxGridViewColumn();
            bjdmxColi.HeaderText = "维护时间";
            bjdmxColi.DataField = "XLXSBJDMX_WHSJ";
            bjdmxColi.Width = Unit.Pixel(125);
            bjdmxColi.EditType = TEditType.DateTime;
            bjdmxColi.DateTimeEditKind = TDateTimeEditKinds.Time;
            bjdmxColi.Visible = false;
            QueryGrid.Columns.Add(bjdmxColi);
            //序号
            gtAjaxGridViewColumn bjdmxColj = new gtAjaxGridViewColumn();
            bjdmxColj.HeaderText = "序号";
            bjdmxColj.DataField = "XLXSBJDMX_XH";
            bjdmxColj.Width = Unit.Pixel(80);
            bjdmxColj.EditType = TEditType.Number;
            bjdmxColj.NumberDecimalPlace = 0;
            bjdmxColj.Visible = false;
            QueryGrid.Columns.Add(bjdmxColj);
            //物品编码
            gtAjaxGridViewColumn bjdmxColk = new gtAjaxGridViewColumn();
            bjdmxColk.HeaderText = "物料编码";
            // Material code, material name and the two stock quantities are always visible and
            // read-only.
            bjdmxColk.DataField = "WLID";
            bjdmxColk.Width = Unit.Pixel(80);
            bjdmxColk.EditType = TEditType.Text;
            bjdmxColk.ReadOnly = true;
            QueryGrid.Columns.Add(bjdmxColk);
            //物品名称
            gtAjaxGridViewColumn bjdmxColl = new gtAjaxGridViewColumn();
            bjdmxColl.HeaderText = "物料名称";
            bjdmxColl.DataField = "WL_MC";
            bjdmxColl.Width = Unit.Pixel(200);
            bjdmxColl.EditType = TEditType.Text;
            bjdmxColl.ReadOnly = true;
            QueryGrid.Columns.Add(bjdmxColl);
            //最大可用库存
            gtAjaxGridViewColumn bjdmxColm = new gtAjaxGridViewColumn();
            bjdmxColm.HeaderText = "最大可用库存";
            bjdmxColm.DataField = "MAXKYSL";
            bjdmxColm.Width = Unit.Pixel(90);
            bjdmxColm.EditType = TEditType.Number;
            bjdmxColm.NumberDecimalPlace = 3;
            bjdmxColm.ReadOnly = true;
            QueryGrid.Columns.Add(bjdmxColm);
            //总可用库存
            gtAjaxGridViewColumn bjdmxColn = new gtAjaxGridViewColumn();
            bjdmxColn.HeaderText = "总可用库存";
            bjdmxColn.DataField = "KYSL";
            bjdmxColn.Width = Unit.Pixel(90);
            bjdmxColn.EditType = TEditType.Number;
            bjdmxColn.NumberDecimalPlace = 3;
            bjdmxColn.ReadOnly = true;
            QueryGrid.Columns.Add(bjdmxColn);
            //价格表明细序号
            gtAjaxGridViewColumn bjdmxColo = new gtAjaxGridViewColumn();
            bjdmxColo.HeaderText = "价格表明细序号";
            bjdmxColo.DataField = "XLXSJGBMX_XH";
            // The remaining columns (price-table detail number, PX0, bill-of-materials marker,
            // minimum-price quote id and JGFBZ) are bound but always hidden.
            bjdmxColo.Width = Unit.Pixel(10);
            bjdmxColo.EditType = TEditType.Number;
            bjdmxColo.NumberDecimalPlace = 3;
            bjdmxColo.Visible = false;
            QueryGrid.Columns.Add(bjdmxColo);
            //PX0 价格体系序号为0的表价料价
            gtAjaxGridViewColumn bjdmxColp = new gtAjaxGridViewColumn();
            bjdmxColp.HeaderText = "PX0";
            bjdmxColp.DataField = "PX0";
            bjdmxColp.Width = Unit.Pixel(10);
            bjdmxColp.EditType = TEditType.Number;
            bjdmxColp.NumberDecimalPlace = 0;
            bjdmxColp.Visible = false;
            QueryGrid.Columns.Add(bjdmxColp);
            //是否有材料清单
            gtAjaxGridViewColumn bjdmxColq9 = new gtAjaxGridViewColumn();
            bjdmxColq9.HeaderText = "有无清单";
            bjdmxColq9.DataField = "HasCLQD";
            bjdmxColq9.Width = Unit.Pixel(72);
            bjdmxColq9.EditType = TEditType.Text;
            bjdmxColq9.ReadOnly = true;
            bjdmxColq9.Visible = false;
            QueryGrid.Columns.Add(bjdmxColq9);
            //低限报价ID
            gtAjaxGridViewColumn bjdmxColr9 = new gtAjaxGridViewColumn();
            bjdmxColr9.HeaderText = "最低限价报价单ID";
            bjdmxColr9.DataField = "XLXSBJDMX_ZDXJBJDID";
            bjdmxColr9.Width = Unit.Pixel(72);
            bjdmxColr9.EditType = TEditType.Text;
            bjdmxColr9.ReadOnly = true;
            bjdmxColr9.Visible = false;
            bjdmxColr9.FilterColumn = false;
            QueryGrid.Columns.Add(bjdmxColr9);
            gtAjaxGridViewColumn bjdmxColu9 = new gtAjaxGridViewColumn();
            bjdmxColu9.HeaderText = "JGFBZ";
            bjdmxColu9.DataField = "XLXSBJDMX_JGFBZ";
            bjdmxColu9.Width = Unit.Pixel(72);
            bjdmxColu9.EditType = TEditType.Text;
            bjdmxColu9.ReadOnly = true;
            bjdmxColu9.Visible = false;
            QueryGrid.Columns.Add(bjdmxColu9);
            //修改列名
            string sJGBBJBM = PageParam.GetRTrimString("JGBBJBM");
            string sBJDHQLJBM = PageParam.GetRTrimString("BJDHQLJBM");
            string sBJBM = PageParam.GetRTrimString("BJBM");
            if (!string.IsNullOrEmpty(sJGBBJBM.Trim()))
            {
                // XLXSBJDMX_JGBBJ is not added in this method, so it is looked up among the
                // columns the grid already has.
                QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJ").HeaderText = sJGBBJBM.Trim();
                QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").HeaderText = sJGBBJBM.Trim() + "料价价差率(%)";
                QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").HeaderText = sJGBBJBM.Trim() + "价差率(%)";
                QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").HeaderText = sJGBBJBM.Trim() + "价差额";
            }
            if (!string.IsNullOrEmpty(sBJDHQLJBM.Trim()))
            {
                QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").HeaderText = sBJDHQLJBM.Trim();
            }
            if (!string.IsNullOrEmpty(sBJBM.Trim()))
            {
                QueryGrid.FindColumnByFieldName("XLXSBJDMX_CPBJ").HeaderText = sBJBM.Trim();
                QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJJE").HeaderText = sBJBM.Trim() + "金额";
            }
            // TZBJDHQLJ "1" locks the summary material-price column, and any other value makes it
            // editable.
            if (PageParam.GetRTrimString("TZBJDHQLJ").Equals("1"))
                QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").ReadOnly = true;
            else QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").ReadOnly = false;
            // TZBJ "1" locks the quoted price for every item. Otherwise it is locked only for
            // items listed in CPBJZDWPID.
            if (PageParam.GetRTrimString("TZBJ").Equals("1"))
                QueryGrid.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = true;
            else
            {
                if (!PageParam.GetRTrimString("CPBJZDWPID").Equals(""))
                {
                    // For example, with CPBJZDWPID "W1,W2" and WPID "W2", the text ",W1,W2,"
                    // contains ",W2,", so the price column becomes read-only.
                    string sCPBJZDWPID = "," + PageParam.GetRTrimString("CPBJZDWPID") + ",";
                    string wpID = PageParam.GetRTrimString("WPID");
                    if (sCPBJZDWPID.Contains("," + wpID + ","))
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = true;
                    else QueryGrid.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = false;
                }
                else QueryGrid.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = false;
            }
            // The same TZBJDHQLJ flag that controls the summary-price column is also stored in
            // QuoteRefPath.Value.
            QuoteRefPath.Value = PageParam.GetRTrimString("TZBJDHQLJ");
            // Runs last, after every column above has been added and configured, and receives the
            // JLRBJCP, WPID and HidJSLMList page parameters.
            SetJLRBJCPCol(PageParam.GetRTrimString("JLRBJCP"), PageParam.GetRTrimString("WPID"), PageParam.GetRTrimString("HidJSLMList"));

        }
    }
}
