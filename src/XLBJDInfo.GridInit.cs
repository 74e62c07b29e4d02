/*
 * Builds the column layout of the quotation line grid, grdQuotationItems, from a quote category
 * record, two quotation config records, option values and several delimited strings. After two
 * early returns, it first sets visibility and edit rights on columns the grid already has. It then
 * appends one numeric column per price factor in sBJDYZText, plus an amount column for each factor
 * named in txtXSJEYZ, followed by a long fixed run of price, amount, flag and audit columns.
 * Header renames, the quote-price lock, row-entry rights and a label dictionary come last, because
 * they find columns by field name and need every column to exist.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;

using BraraRia.N_MISPROAS;
using BraraRia.N_MISPROAS.RunPlatform;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Bas.ICore;
using BraraRia.N_MISPRO.Bas.Model;
using BraraRia.N_MISPRO.DataAccess;
using BraraRia.N_MISPRO.DataAccess.Bas;
using BraraRia.N_MISPRO.DataAccess.Util;
using BraraRia.N_MISPRO.Exceptions;
using BraraRia.N_MISPRO.MetaData;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Item;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Grid;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.BDOItem;
using BraraRia.N_MODEL.Dialog;
///////////////////////////////////////////////
using System.Data.OleDb;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Cache;
using Newtonsoft.Json;
using BraraRia.N_COMPRESS;
using BraraRia.N_MISPROAS.WebSvrData;
using BraraRia.N_PUBLIC.DataModel;
using BraraRia.N_COMPRESS.Client;
using BraraRia.N_PUBLIC.Client;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {

        #region  动态创建表格数据列信息
        /// <summary>
        /// Entries in sBJDYZText are comma-separated "factorId|label" pairs, and sReadOnlyYZ holds
        /// matching "id|flag" pairs. sYZWPIDList and sZDWPIDList are ';'-separated
        /// "factorId|pos1,pos2" entries. iXSWS is the lowest decimal count for several price
        /// columns; the category default can only raise it.
        /// </summary>
        private void InitGrid(string sBJFLID, int iXSWS, string sBJDYZText, string sYZWPIDList, string sTZJGBBJ, string sTZBJDHQLJ, string sReadOnlyYZ, string sZDWPIDList, string sPFYZID, string sHidJSLMList)
        {
            // bjflObj and pzObj are loaded before the early returns, so both lookups run even when
            // the method then builds nothing. bjflObj is read on almost every path below.
            ComponentCategoryInfo bjflObj = XLBJDUtils.GetBJFLXX(sBJFLID);
            // pzObj drives the catalog, position-list, reel amount, customer material code and
            // standard-info columns. A second record, pzobj, differs only in case and is loaded
            // later for the material ratio columns. Keep the two apart when editing.
            BidFormConfig pzObj = XLBJDUtils.GetQuotationConfig(100860000);

            // With no factor text there is nothing to build. The method returns before touching
            // the grid, so all column settings stay as they were.
            if (sBJDYZText.Equals("")) return;

            //如果在家DemisionForm中已经添加了固定的产品信息，不再添加下拉产品信息
            if (grdQuotationItems.Columns.Count > sConColumnsCount) return;

            // Every call that gets past the column-count check appends columns and so raises the
            // count above sConColumnsCount. A repeat call therefore returns at that check instead
            // of adding the dynamic and fixed columns twice.
            grdQuotationItems.ShowPager = false;

            // The combined catalog column is hidden first, so it can only be shown when a product
            // catalog exists and the sales product category is "Z".
            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZHCPMLMC").Visible = false;
            // 需要显示产品目录
            if (XLBJDUtils.ExistXSCPML())
            {
                // The plain catalog column depends on ExistXSCPML alone. The combined column also
                // needs SalesProductCategory to be exactly "Z".
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPMLMC").Visible = true;
                if (pzObj.SalesProductCategory == "Z")
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZHCPMLMC").Visible = true;
            }
            else
            {
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPMLMC").Visible = false;
            }
            // 需要显示供应客户编码
            if (XLBJDUtils.ExistSupplyCustomer())
            {
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_GYKH").Visible = true;
            }
            else
            {
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_GYKH").Visible = false;
            }

            // 需要显示报价匹位清单
            if (pzObj.SalesPositionList == "Y")
            {
                // The three position-list columns always share one visibility. Only the exact
                // value "Y" shows them; any other value, including empty, hides all three.
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_PWQDID").Visible = true;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_PWQDWLMC").Visible = true;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_PWQDMS").Visible = true;
            }
            else
            {
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_PWQDID").Visible = false;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_PWQDWLMC").Visible = false;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_PWQDMS").Visible = false;
            }

            // 需要显示型号名称
            if (bjflObj.XSXLBZMS())
            {
                // When XSXLBZMS() is false, neither column is touched here, so the ID and
                // description columns keep whatever visibility they had before this call.
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLBZID").Visible = false;
                grdQuotationItems.FindColumnByFieldName("XLBZ_XLBZMS").Visible = true;
            }

            // XLXSBJDMX_BJDHQCLCB gets its visibility here. Its ReadOnly comes from sTZBJDHQLJ
            // below, and XLXSBJFL_BJDHQLJBM may rename its header near the end. The 按料价价差率算报价 flag
            // column uses this same check.
            if (bjflObj.XSBJDHQLJ())
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = true;
            else
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = false;

            // Only visibility is decided for the material cost column. Its edit rights are not set
            // anywhere in this method.
            if (bjflObj.XSLJ())
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = true;
            else
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = false;

            // As with the material cost column, only visibility is set for XLXSBJDMX_JGBJJ. It
            // follows XSJGBJJChecked() alone.
            if (bjflObj.XSJGBJJChecked())
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = true;
            else
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = false;

            //需要显示整包精度元
            if (!bjflObj.XLXSBJFL_JMBGSYZID.Equals(""))
            {
                // A non-empty JMBGSYZID shows this column. Its header may later be replaced by the
                // trimmed XLXSBJFL_JMBGSBM.
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JMBGS").Visible = true;
            }
            else
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JMBGS").Visible = false;

            //需要显示临时价格表表价
            if (bjflObj.XLXSBJFL_XSLSBJ == "Y")
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_LSJGBBJ").Visible = true;
            else
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_LSJGBBJ").Visible = false;

            #region 价格表表价
            // 判断当前人员是否为销售员或经销商，如果为销售员或经销商
            // 设置列表价不可编辑
            if (XLBJDUtils.IsSalesperson(CurSession.UserId.Trim()) || XLBJDUtils.IsDealer(CurSession.UserId.Trim()))
            {
                // Salespeople and dealers lose edit rights on the list price only when option
                // BJU049 is "N". Otherwise the column's ReadOnly is left as it was before this
                // method.
                if (GetOption("BJU049") == "N")
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = true;

            }
            else
            {
                // For everyone else, a sTZJGBBJ value of "1" locks the list price outright. Only
                // without it does the position list below decide.
                if (sTZJGBBJ.Trim().Equals("1"))
                {
                    // Nothing below sets XLXSBJDMX_JGBBJ's ReadOnly again, so the lock set in this
                    // region holds for the rest of the call. Only the column's header is changed
                    // later, to the custom list-price name.
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = true;
                }
                else
                {
                    // With no lock position list configured, the list price becomes editable for
                    // everyone outside the salesperson and dealer branch.
                    if (!bjflObj.XLXSBJFL_JGBBJZDWPID.Equals(""))
                    {
                        // The list of positions that lock the list price is wrapped in commas, but
                        // the current position is searched for without them.
                        string wpid = "," + bjflObj.XLXSBJFL_JGBBJZDWPID + ",";
                        // An empty workflow position falls back to the literal "0010" here, not to
                        // spid as in the factor loop.
                        string curPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();
                        if (wpid.Contains(curPID))
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = true;
                        else
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = false;
                    }
                    else
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = false;
                }
            }
            #endregion

            #region 报价单行情材料成本
            // This sets edit rights only. Visibility was already decided above by XSBJDHQLJ(), so
            // a locked column can still be visible and an editable one can be hidden.
            if (sTZBJDHQLJ.Trim().Equals("1")) // 调整报价单行情材料成本
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").ReadOnly = true;
            else
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").ReadOnly = false;
            #endregion

            // spid is the first workflow step of the quote flow. It is used as the current
            // position when txtWPID is empty, and stays "" when the category is empty or the flow
            // has no steps.
            string spid = "";

            // spid is looked up only for a non-empty category. The position checks that use it
            // also run only in that case.
            if (!sBJFLID.Equals(""))
            {
                ListItemCollection ls = new ListItemCollection();

                // The list is filled for "XLXSBJ_BJD". Only its first entry is read below.
                WorkFlowUtils.SetListItemCollection_WFYWSW("XLXSBJ_BJD", ls, false);

                if (ls.Count > 0)
                {
                    // The value is trimmed. For example, a first item valued " 0020 " gives spid
                    // "0020".
                    spid = ls[0].Value.Trim();
                }
            }

            // RemoveEmptyEntries drops blanks from the ';'-separated lists. The comma lists of
            // factors and read-only flags are split without it, so their positions keep lining up.
            string[] FZPID = sYZWPIDList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            //得到报价单要显示的印字
            string[] xslist = sBJDYZText.Split(',');
            // Readlist is indexed with the same i as xslist, so sReadOnlyYZ must have at least as
            // many comma-separated entries as sBJDYZText, in the same order, and each entry must
            // hold an "id|flag" pair. A shorter list or an entry without '|' throws inside the
            // loop.
            string[] Readlist = sReadOnlyYZ.Split(',');
            // PIDlist has the same "factorId|pos1,pos2" shape as FZPID, but it drives edit rights
            // instead of visibility. An entry without '|' throws at its [1] lookup inside the
            // loop.
            string[] PIDlist = sZDWPIDList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            #region 动态创建报价单动态列
            // Columns are appended in the order of sBJDYZText. Each factor column is followed at
            // once by its amount column when one is made, so this order is the on-screen order of
            // the dynamic part.
            for (int i = 0; i < xslist.Length; i++)
            {
                // A new column object is created for every entry. No column is reused between
                // iterations.
                gtAjaxGridViewColumn gvc = new gtAjaxGridViewColumn();
                
                // The factor's TJLX value picks the label rules. For "1", each suffix code is
                // mapped to a unit: "(JJ)" becomes "(元)" and "(XX)" becomes "不参与调价". Otherwise
                // only "()", "(JD)", "(JJ)", "(KD)" and "(MP)" are rewritten, and other codes stay
                // in the header as written. For example, "A1|Tension(JD)" becomes "Tension(%)"
                // under either rule.
                if (XLBJDUtils.GetYZXXByYZID(xslist[i].Split('|')[0].Trim()).XLXSTZYZ_TJLX == "1")
                {
                    // An entry with no '|' throws at the [1] index here, before any column is
                    // added for it. Under this rule, for example, "Tension(XX)" becomes
                    // "Tension不参与调价" and "Tension(MX)" becomes "Tension".
                    gvc.HeaderText = xslist[i].Split('|')[1].Trim()
                                    .Replace("()", "")
                                    .Replace("(JD)", "(%)").Replace("(JJ)", "(元)")
                                    .Replace("(KD)", "(%)")
                                    .Replace("(DD)", "(%)")
                                    .Replace("(MD)", "(%)")
                                    .Replace("(XX)", "不参与调价")
                                    .Replace("(MX)", "")
                                    .Replace("(DX)", "")
                                    .Replace("(SX)", "(%)")
                                    .Replace("(MP)", "(%)");
                }
                else
                {
                    // Under this rule "(JJ)" is dropped rather than turned into "(元)", and codes
                    // such as "(XX)", "(MX)" or "(SX)" stay as written. For example, "Tension(MX)"
                    // keeps "(MX)" here but loses it under rule "1".
                    gvc.HeaderText = xslist[i].Split('|')[1].Trim()
                                    .Replace("()", "")
                                    .Replace("(JD)", "(%)")
                                    .Replace("(JJ)", "")
                                    .Replace("(KD)", "(%)")
                                    .Replace("(MP)", "(%)");
                }
                // Each entry of sBJDYZText is "factorId|label". The data field is built from the
                // ID only, so the row data must carry a "TZYZ_<id>" field per factor.
                gvc.DataField = "TZYZ_" + xslist[i].Split('|')[0].Trim();
                // Headers shorter than 8 characters get a fixed 80px. Longer ones get 10px per
                // character plus 20. A 10-character header is therefore 120px, and an 8-character
                // one is 100px.
                if (gvc.HeaderText.Length < 8)
                {
                    gvc.Width = Unit.Pixel(80);
                }
                else
                {
                    gvc.Width = Unit.Pixel(gvc.HeaderText.Length * 10 + 20);
                }
                // Every factor column is numeric, whether it ends up shown or hidden.
                gvc.EditType = TEditType.Number;

                // The decimal places follow the suffix of the whole raw entry, not the rewritten
                // header. "(MX)" and "(DX)" give 4 places, "(JJ)" gives 6, and anything else gives
                // 2.
                if (xslist[i].Trim().EndsWith("(MX)") || xslist[i].Trim().EndsWith("(DX)"))
                {
                    gvc.NumberDecimalPlace = 4;
                }
                else if (xslist[i].Trim().EndsWith("(JJ)"))
                {
                    gvc.NumberDecimalPlace = 6;
                }
                else
                {
                    gvc.NumberDecimalPlace = 2;
                }

                // An entry ending in "()" has no suffix code. Its column is still added, so the
                // field exists for calculation, but it stays hidden and none of the read-only
                // rules are applied to it.
                if (!xslist[i].Trim().EndsWith("()"))
                {
                    // CalculateField is set only in this branch. The hidden "()" columns keep the
                    // default of a new column.
                    gvc.Visible = true;
                    gvc.CalculateField = true;

                    // With no quote category, the position lists are not consulted. The flag alone
                    // locks the column.
                    if (!sBJFLID.Equals(""))
                    {
                        // isReadOnlyAll starts true. A "Y" factor with no matching entry in
                        // PIDlist therefore ends up read-only.
                        bool isReadOnlyAll = true;

                        //所有印字，默认只读
                        if (Readlist[i].Trim().Split('|')[1].Trim().Equals("Y"))
                        {
                            //遍历匹位，能调整的印字可以修改
                            for (int j = 0; j < PIDlist.Length; j++)  //针对每一个匹位
                            {
                                // The factor ID from PIDlist is compared with the ID half of
                                // Readlist[i], not with xslist[i]. Both lists must therefore use
                                // the same IDs as sBJDYZText for the rule to apply.
                                string strPID_YZID = PIDlist[j].Split('|')[0].Trim();

                                //当前匹位多选
                                if (strPID_YZID.Equals(Readlist[i].Trim().Split('|')[0].Trim()))
                                {
                                    //当前登录人所在匹位
                                    string curWPID = "," + PIDlist[j].Split('|')[1].Trim() + ",";

                                    // An empty workflow position falls back to spid, the first
                                    // workflow item. When the quote category is empty, spid stays
                                    // "" and the test below looks for ",,".
                                    string pid = txtWPID.Value.Trim().Equals("") ? spid : txtWPID.Value.Trim();

                                    //如果再可调整匹位上
                                    if (curWPID.Contains("," + pid + ","))
                                    {
                                        // If the current position is in the matching entry's list,
                                        // the column is read-only; if not, it is editable. Each
                                        // matching entry overwrites the result, so when a factor
                                        // appears twice in sZDWPIDList the last entry decides. For
                                        // example, entry "A1|0010,0030" with position "0030" gives
                                        // true, and with "0020" it gives false.
                                        isReadOnlyAll = true;
                                    }
                                    else
                                        isReadOnlyAll = false;
                                }

                            }

                            // When the flag is not "Y", ReadOnly is never assigned on this path,
                            // so the factor column keeps the default of a new column.
                            gvc.ReadOnly = isReadOnlyAll;


                        }

                    }
                    else
                    {
                        // Without a category, a "Y" flag alone locks the column. Readlist must
                        // still line up with xslist by index here too.
                        if (Readlist[i].Trim().Split('|')[1].Trim().Equals("Y"))
                            gvc.ReadOnly = true;
                    }
                }
                else
                {
                    gvc.Visible = false;//隐藏不带后缀的列
                }
                gvc.FilterColumn = false;
                this.grdQuotationItems.Columns.Add(gvc);

                //调整价格

                if (((TextBox)txtXSJEYZ).Text.Trim().Contains(xslist[i].Split('|')[0].Trim()))
                {
                    // This is a substring search in the trimmed text of txtXSJEYZ. A factor ID
                    // found inside any longer ID in that text also gets an amount column. For
                    // example, the text "A10" matches factor "A1".
                    gtAjaxGridViewColumn gvc_tzjg = new gtAjaxGridViewColumn();
                    // All suffix codes and "%" are stripped before "金额(元)" is appended. For
                    // example, "Tension(JD)" becomes "Tension金额(元)", which is 15 characters,
                    // giving a width of 170px below.
                    gvc_tzjg.HeaderText = xslist[i].Split('|')[1].Trim()
                                    .Replace("%", "")
                                    .Replace("(JJ)", "")
                                    .Replace("()", "")
                                    .Replace("(XX)", "")
                                    .Replace("(JD)", "")
                                    .Replace("(KD)", "")
                                    .Replace("(DD)", "")
                                    .Replace("(MD)", "")
                                    .Replace("(MX)", "")
                                    .Replace("(DX)", "")
                                    .Replace("(SX)", "")
                                    .Replace("(MP)", "") + "金额(元)"; ;
                    // Amount columns read "TZYZJE_<id>", so row data needs that field next to
                    // "TZYZ_<id>" for every factor that gets an amount column.
                    gvc_tzjg.DataField = "TZYZJE_" + xslist[i].Split('|')[0].Trim();
                    if (gvc_tzjg.HeaderText.Length < 8)
                    {
                        gvc_tzjg.Width = Unit.Pixel(80);
                    }
                    else
                    {
                        gvc_tzjg.Width = Unit.Pixel(gvc_tzjg.HeaderText.Length * 10 + 20);
                    }
                    gvc_tzjg.EditType = TEditType.Number;
                    // Amount columns are always read-only with 2 decimals, whatever the factor's
                    // own decimals and read-only flags are.
                    gvc_tzjg.ReadOnly = true;
                    gvc_tzjg.NumberDecimalPlace = 2;

                    gvc_tzjg.FilterColumn = false;

                    // A "()" factor still gets an amount column when it matches txtXSJEYZ. That
                    // column is hidden in the same way as the factor column.
                    if (!xslist[i].Trim().EndsWith("()"))
                    {
                        gvc_tzjg.Visible = true;
                    }
                    else
                    {
                        gvc_tzjg.Visible = false;//隐藏不带后缀的列
                    }
                    this.grdQuotationItems.Columns.Add(gvc_tzjg);
                }
            }

            //根据当前匹位隐藏列
            if (!sBJFLID.Equals(""))
            {

                // This must run after the dynamic loop. FindColumnByFieldName looks up "TZYZ_" +
                // id, so every factor ID in sYZWPIDList has to be one of the IDs in sBJDYZText for
                // the column to exist. Entries are "factorId|pos1,pos2". A factor column is hidden
                // whenever the current position is not in its list.
                for (int i = 0; i < FZPID.Length; i++)
                {

                    string strPID_YZID = FZPID[i].Split('|')[0].Trim();
                    // Wrapping the list in commas makes the test match whole positions only. For
                    // example, list "0010,0030" becomes ",0010,0030,", which contains ",0030," but
                    // not ",003,".
                    string curWPID = "," + FZPID[i].Split('|')[1].Trim() + ",";
                    // The position falls back to spid, as in the read-only loop. With an empty
                    // txtWPID, only the first workflow step's lists count.
                    string pid = txtWPID.Value.Trim().Equals("") ? spid : txtWPID.Value.Trim();

                    if (!curWPID.Contains("," + pid + ","))
                    {
                        // This loop only hides columns and never shows one. A factor missing from
                        // sYZWPIDList keeps the visibility set in the loop above. An entry without
                        // '|' throws at the [1] index above.
                        grdQuotationItems.FindColumnByFieldName("TZYZ_" + strPID_YZID).Visible = false;
                    }
                }
            }
            #endregion

            // 价格表表价名称
            string sJGBBJCaption = bjflObj.XLXSBJFL_JGBBJBM.Equals("") ? "表价" : bjflObj.XLXSBJFL_JGBBJBM;
            ((WebControl)btnCostCalc).Width = (Unit)XLBJDUtils.GetBtnLength(ref sJGBBJCaption, true);
            // The caption is passed by ref, so the button and the list-price header both use
            // whatever text GetBtnLength leaves in sJGBBJCaption. An empty XLXSBJFL_JGBBJBM starts
            // that text as "表价".
            btnCostCalc.Caption = sJGBBJCaption;
            // The same custom name is used again near the end to rename the three list-price
            // spread columns.
            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").HeaderText = sJGBBJCaption;

            // 型号规格检索方式
            if (bjflObj.XLXSBJFL_XHGGYMHJS.Equals("Y"))
            {
                // Model and specification always get the same search mode. Only XHGGYMHJS equal to
                // exactly "Y" turns on Like matching; any other value sets TSearchModle.Null on
                // both.
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLXHID").SearchModle = TSearchModle.Like;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLGGID").SearchModle = TSearchModle.Like;
            }
            else
            {
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLXHID").SearchModle = TSearchModle.Null;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLGGID").SearchModle = TSearchModle.Null;
            }

            #region 报价单固定列
            // 铜用量比例
            BidFormConfig pzobj = XLBJDUtils.GetQuotationConfig(100860014);

            // The three ratio columns read pzobj, loaded just above, not pzObj. Each one is
            // read-only and is shown only when its own material ID field in pzobj is non-empty.
            gtAjaxGridViewColumn gvtly = new gtAjaxGridViewColumn();
            gvtly.HeaderText = "铜用量比例";
            gvtly.DataField = "TCLYLBL";
            gvtly.Width = Unit.Pixel(80);
            gvtly.EditType = TEditType.Number;
            gvtly.NumberDecimalPlace = 2;
            gvtly.ReadOnly = true;
            // The three ratio switches are independent. For example, an empty
            // DirectSupplyMaterialId hides the copper ratio while a set ListMaterialId still shows
            // the aluminium one.
            if (!pzobj.DirectSupplyMaterialId.Equals("")) gvtly.Visible = true; else gvtly.Visible = false;
            gvtly.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvtly);

            // 铝用量比例
            gtAjaxGridViewColumn gvlly = new gtAjaxGridViewColumn();
            gvlly.HeaderText = "铝用量比例";
            gvlly.DataField = "LCLYLBL";
            gvlly.Width = Unit.Pixel(80);
            gvlly.EditType = TEditType.Number;
            gvlly.NumberDecimalPlace = 2;
            gvlly.ReadOnly = true;
            if (!pzobj.ListMaterialId.Equals("")) gvlly.Visible = true; else gvlly.Visible = false;
            gvlly.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvlly);

            // 铝合金用量比例
            gtAjaxGridViewColumn gvlhjly = new gtAjaxGridViewColumn();
            gvlhjly.HeaderText = "铝合金用量比例";
            gvlhjly.DataField = "LHJCLYLBL";
            gvlhjly.Width = Unit.Pixel(100);
            gvlhjly.EditType = TEditType.Number;
            gvlhjly.NumberDecimalPlace = 2;
            gvlhjly.ReadOnly = true;
            if (!pzobj.CombinedMaterialId.Equals("")) gvlhjly.Visible = true; else gvlhjly.Visible = false;
            gvlhjly.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvlhjly);

            // 调整前报价
            gtAjaxGridViewColumn gvcltzqcpbj = new gtAjaxGridViewColumn();
            gvcltzqcpbj.HeaderText = "调整前报价";
            gvcltzqcpbj.DataField = "XLXSBJDMX_TZQCPBJ";
            gvcltzqcpbj.Width = Unit.Pixel(80);
            gvcltzqcpbj.EditType = TEditType.Number;
            // The decimal places are the larger of the category default and iXSWS. For example, a
            // category value of "3" with iXSWS 4 gives 4. A value that StrToInt cannot read falls
            // to whatever that call returns, and iXSWS then wins if it is larger.
            gvcltzqcpbj.NumberDecimalPlace = CMISproConvert.StrToInt(bjflObj.XLXSBJFL_CPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(bjflObj.XLXSBJFL_CPBJMRXSWS) : iXSWS;
            // The pre-adjustment quote is read-only and always hidden, so it travels in the row
            // data without being shown or edited.
            gvcltzqcpbj.ReadOnly = true;
            gvcltzqcpbj.Visible = false;
            gvcltzqcpbj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcltzqcpbj);

            // 调整后报价百分比
            gtAjaxGridViewColumn gvcltz = new gtAjaxGridViewColumn();
            gvcltz.HeaderText = "调整报价(%)";
            gvcltz.DataField = "XLXSBJDMX_TZCPBJ";
            gvcltz.Width = Unit.Pixel(80);
            gvcltz.EditType = TEditType.Number;
            gvcltz.NumberDecimalPlace = 6;
            // ReadOnly is never set on the adjustment percent column, so it stays editable. It
            // uses 6 decimals and is shown only when XSTZCPBJChecked() holds.
            gvcltz.CalculateField = true;
            if (bjflObj.XSTZCPBJChecked())
                gvcltz.Visible = true;
            else
                gvcltz.Visible = false;
            gvcltz.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcltz);

            // 报价
            gtAjaxGridViewColumn gvcj = new gtAjaxGridViewColumn();
            gvcj.HeaderText = "报价";
            gvcj.DataField = "XLXSBJDMX_CPBJ";
            gvcj.Width = Unit.Pixel(80);
            gvcj.EditType = TEditType.Number;
            // The quote uses the same rule as the pre-adjustment quote: the larger of the category
            // default and iXSWS. For example, category "2" with iXSWS 4 gives 4. Its ReadOnly is
            // decided near the end of the method, not here.
            gvcj.NumberDecimalPlace = CMISproConvert.StrToInt(bjflObj.XLXSBJFL_CPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(bjflObj.XLXSBJFL_CPBJMRXSWS) : iXSWS;
            gvcj.CalculateField = true;
            gvcj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcj);

            // 调整前报价金额
            gtAjaxGridViewColumn gvltzqbjje = new gtAjaxGridViewColumn();
            gvltzqbjje.HeaderText = "报价金额";
            gvltzqbjje.DataField = "XLXSBJDMX_TZQBJJE";
            gvltzqbjje.Width = Unit.Pixel(80);
            gvltzqbjje.EditType = TEditType.Number;
            gvltzqbjje.NumberDecimalPlace = 2;
            gvltzqbjje.ReadOnly = true;
            // The pre-adjustment amount, the adjustment amount and the post-adjustment unit price
            // all follow XSTZBJJEChecked(), so they appear and disappear together.
            if (bjflObj.XSTZBJJEChecked())
                gvltzqbjje.Visible = true;
            else
                gvltzqbjje.Visible = false;
            gvltzqbjje.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvltzqbjje);

            // 调整报价金额
            gtAjaxGridViewColumn gvclbjje = new gtAjaxGridViewColumn();
            gvclbjje.HeaderText = "调整金额(元)";
            gvclbjje.DataField = "XLXSBJDMX_TZBJJE";
            gvclbjje.Width = Unit.Pixel(80);
            gvclbjje.EditType = TEditType.Number;
            gvclbjje.NumberDecimalPlace = 2;
            // Unlike the pre-adjustment amount, the adjustment amount is an editable calculation
            // field.
            gvclbjje.CalculateField = true;
            if (bjflObj.XSTZBJJEChecked())
                gvclbjje.Visible = true;
            else
                gvclbjje.Visible = false;
            gvclbjje.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvclbjje);

            // 报价金额
            gtAjaxGridViewColumn gvcbjje = new gtAjaxGridViewColumn();
            // When the adjustment amounts are shown, the pre-adjustment amount column takes the
            // plain label "报价金额" and this column is relabelled as the post-adjustment amount. A
            // custom quote name set further down overrides this label.
            if (bjflObj.XSTZBJJEChecked())
                gvcbjje.HeaderText = "调整后报价金额";
            else
                gvcbjje.HeaderText = "报价金额";
            // The quote amount has no visibility switch, so it is always shown and read-only. A
            // custom quote name can still replace its header later.
            gvcbjje.DataField = "XLXSBJDMX_BJJE";
            gvcbjje.Width = Unit.Pixel(90);
            gvcbjje.EditType = TEditType.Number;
            gvcbjje.NumberDecimalPlace = 2;
            gvcbjje.ReadOnly = true;
            gvcbjje.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcbjje);

            //盘具金额
            gtAjaxGridViewColumn gvPJE = new gtAjaxGridViewColumn();
            gvPJE.HeaderText = "盘具金额";
            gvPJE.DataField = "XLXSBJDMX_PJJE";
            gvPJE.Width = Unit.Pixel(80);
            gvPJE.EditType = TEditType.Number;
            gvPJE.CalculateField = false;
            gvPJE.ReadOnly = true;
            gvPJE.FilterColumn = false;
            // Visibility is set after Add. It still takes effect because the grid holds this same
            // object; the property writes through FindColumnByFieldName elsewhere rely on that.
            this.grdQuotationItems.Columns.Add(gvPJE);
            // The reel amount appears only when wholesale bid pricing is "Y".
            if (pzObj.WholesaleBidPrice == "Y")
                gvPJE.Visible = true;
            else
                gvPJE.Visible = false;

            // 调整后单价
            gtAjaxGridViewColumn gvltzhdj = new gtAjaxGridViewColumn();
            gvltzhdj.HeaderText = "调整后单价";
            gvltzhdj.DataField = "TZHDJ";
            gvltzhdj.Width = Unit.Pixel(90);
            gvltzhdj.EditType = TEditType.Number;
            // The post-adjustment unit price uses iXSWS alone. The quote itself uses the larger of
            // iXSWS and the category default.
            gvltzhdj.NumberDecimalPlace = iXSWS;
            gvltzhdj.ReadOnly = true;
            if (bjflObj.XSTZBJJEChecked())
                gvltzhdj.Visible = true;
            else
                gvltzhdj.Visible = false;
            gvltzhdj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvltzhdj);

            // 意向价
            gtAjaxGridViewColumn gvcyxj = new gtAjaxGridViewColumn();
            gvcyxj.HeaderText = "意向价";
            gvcyxj.DataField = "XLXSBJDMX_YXJG";
            gvcyxj.Width = Unit.Pixel(80);
            gvcyxj.EditType = TEditType.Number;
            // Unlike the other price columns, the intended price uses the category default alone,
            // without taking iXSWS into account.
            gvcyxj.NumberDecimalPlace = CMISproConvert.StrToInt(bjflObj.XLXSBJFL_CPBJMRXSWS);
            // The intended price is an editable calculation field. It is shown only when
            // XSYXJChecked() holds.
            if (bjflObj.XSYXJChecked())
                gvcyxj.Visible = true;
            else
                gvcyxj.Visible = false;
            gvcyxj.CalculateField = true;
            gvcyxj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcyxj);

            // 材料重量
            gtAjaxGridViewColumn gvclzl = new gtAjaxGridViewColumn();
            gvclzl.HeaderText = "材料重量(Kg)";
            gvclzl.DataField = "XLXSBJDMX_CLZL";
            gvclzl.Width = Unit.Pixel(80);
            gvclzl.EditType = TEditType.Number;
            // Material weight is always shown, is read-only and uses 3 decimals.
            gvclzl.NumberDecimalPlace = 3;
            gvclzl.ReadOnly = true;
            gvclzl.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvclzl);

            // 意向价价差率
            gtAjaxGridViewColumn gvcyxjjcl = new gtAjaxGridViewColumn();
            gvcyxjjcl.HeaderText = "意向价价差率(%)";
            gvcyxjjcl.DataField = "XLXSBJDMX_YXJJCL";
            gvcyxjjcl.Width = Unit.Pixel(120);
            gvcyxjjcl.EditType = TEditType.Number;
            gvcyxjjcl.NumberDecimalPlace = 2;
            gvcyxjjcl.CalculateField = true;
            gvcyxjjcl.ReadOnly = true;
            // Visibility comes from the spread type field being non-empty, not from a checked
            // setting.
            if (!bjflObj.XLXSBJFL_YXJJCLLX.Equals("")) gvcyxjjcl.Visible = true; else gvcyxjjcl.Visible = false;
            gvcyxjjcl.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcyxjjcl);

            // 表价料价价差率
            gtAjaxGridViewColumn gvcjgbbjljjcl = new gtAjaxGridViewColumn();
            gvcjgbbjljjcl.HeaderText = "表价料价价差率(%)";
            gvcjgbbjljjcl.DataField = "XLXSBJDMX_JGBBJLJJCL";
            gvcjgbbjljjcl.Width = Unit.Pixel(120);
            gvcjgbbjljjcl.EditType = TEditType.Number;
            gvcjgbbjljjcl.NumberDecimalPlace = 2;
            gvcjgbbjljjcl.CalculateField = true;
            gvcjgbbjljjcl.ReadOnly = true;
            // This header is renamed near the end when the category sets a custom list-price name.
            if (bjflObj.XSBJLJJCL())
                gvcjgbbjljjcl.Visible = true;
            else
                gvcjgbbjljjcl.Visible = false;
            gvcjgbbjljjcl.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcjgbbjljjcl);

            // 料价价差率
            gtAjaxGridViewColumn gvcljjcl = new gtAjaxGridViewColumn();
            gvcljjcl.HeaderText = "料价价差率(%)";
            gvcljjcl.DataField = "XLXSBJDMX_CLCBJCL";
            gvcljjcl.Width = Unit.Pixel(120);
            gvcljjcl.EditType = TEditType.Number;
            gvcljjcl.NumberDecimalPlace = 2;
            gvcljjcl.CalculateField = true;
            // The material-price spread rate is editable only when the category shows the adjusted
            // quote. The list-price spread rate below follows the same rule.
            if (bjflObj.XSTZCPBJChecked())
            { gvcljjcl.ReadOnly = false; }
            else
                gvcljjcl.ReadOnly = true;

            // Visibility (XSLJJCL) and edit rights (XSTZCPBJChecked) come from different settings,
            // so this column can be editable yet hidden.
            if (bjflObj.XSLJJCL())
                gvcljjcl.Visible = true;
            else
                gvcljjcl.Visible = false;
            gvcljjcl.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcljjcl);

            // 表价价差率
            gtAjaxGridViewColumn gvcjgbbj = new gtAjaxGridViewColumn();
            gvcjgbbj.HeaderText = "表价价差率(%)";
            gvcjgbbj.DataField = "XLXSBJDMX_JGBBJJCL";
            gvcjgbbj.Width = Unit.Pixel(90);
            gvcjgbbj.EditType = TEditType.Number;
            gvcjgbbj.NumberDecimalPlace = 2;
            gvcjgbbj.CalculateField = true;
            if (bjflObj.XSTZCPBJChecked())
            { gvcjgbbj.ReadOnly = false; }
            else
                gvcjgbbj.ReadOnly = true;
            // Shown by XSJCL(). With a custom list-price name, the header becomes that name plus
            // "价差率(%)".
            if (bjflObj.XSJCL())
                gvcjgbbj.Visible = true;
            else
                gvcjgbbj.Visible = false;
            gvcjgbbj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcjgbbj);

            // 表价价差额
            gtAjaxGridViewColumn gvcbjjcl = new gtAjaxGridViewColumn();
            gvcbjjcl.HeaderText = "表价价差额";
            gvcbjjcl.DataField = "XLXSBJDMX_JGBBJJCE";
            gvcbjjcl.Width = Unit.Pixel(80);
            gvcbjjcl.EditType = TEditType.Number;
            gvcbjjcl.NumberDecimalPlace = 2;
            // The list-price spread amount is always read-only. Only its visibility depends on the
            // category.
            if (bjflObj.XSJGBBJJCEChecked())
            {
                gvcbjjcl.Visible = true;
            }
            else
            {
                gvcbjjcl.Visible = false;
            }
            gvcbjjcl.ReadOnly = true;
            gvcbjjcl.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcbjjcl);

            // 调整前最低限价
            gtAjaxGridViewColumn gvcqzdxj = new gtAjaxGridViewColumn();
            gvcqzdxj.HeaderText = "调整前最低限价";
            gvcqzdxj.DataField = "XLXSBJDMX_TZQZDXJ";
            gvcqzdxj.Width = Unit.Pixel(80);
            gvcqzdxj.EditType = TEditType.Number;
            // This column is hidden, read-only and uses 8 decimals. It is kept only for the row
            // data.
            gvcqzdxj.NumberDecimalPlace = 8;
            gvcqzdxj.ReadOnly = true;
            gvcqzdxj.Visible = false;
            gvcqzdxj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcqzdxj);

            // 调整最低限价
            gtAjaxGridViewColumn gvtzzdxj = new gtAjaxGridViewColumn();
            gvtzzdxj.HeaderText = "调整最低限价(%)";
            gvtzzdxj.DataField = "XLXSBJDMX_TZZDXJ";
            gvtzzdxj.Width = Unit.Pixel(80);
            gvtzzdxj.EditType = TEditType.Number;
            gvtzzdxj.NumberDecimalPlace = 6;
            gvtzzdxj.CalculateField = true;
            // The same XSTZZDXJ() check also decides below whether the current floor price is a
            // calculation field or locked.
            if (bjflObj.XSTZZDXJ())
                gvtzzdxj.Visible = true;
            else
                gvtzzdxj.Visible = false;
            gvtzzdxj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvtzzdxj);

            // 最低限价(当前)
            gtAjaxGridViewColumn gvcdqzdxj = new gtAjaxGridViewColumn();
            gvcdqzdxj.HeaderText = "最低限价";
            gvcdqzdxj.DataField = "XLXSBJDMX_ZDXJ";
            gvcdqzdxj.Width = Unit.Pixel(80);
            gvcdqzdxj.EditType = TEditType.Number;
            gvcdqzdxj.NumberDecimalPlace = iXSWS;
            // Visibility comes from XSZDXJ(), while edit rights come from XSTZZDXJ(). The two can
            // differ for the same category.
            if (bjflObj.XSZDXJ())
            {
                gvcdqzdxj.Visible = true;
            }
            else
            {
                gvcdqzdxj.Visible = false;
            }
            // When the floor price is adjustable the column is marked as a calculation field and
            // ReadOnly is not set. Otherwise it is locked.
            if (bjflObj.XSTZZDXJ())
            {
                gvcdqzdxj.CalculateField = true;
            }
            else
            {
                gvcdqzdxj.ReadOnly = true;
            }
            gvcdqzdxj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcdqzdxj);

            // 最低限价金额
            gtAjaxGridViewColumn gvcdqzdxjje = new gtAjaxGridViewColumn();
            gvcdqzdxjje.HeaderText = "最低限价金额";
            gvcdqzdxjje.DataField = "XLXSBJDMX_ZDXJJE";
            gvcdqzdxjje.Width = Unit.Pixel(80);
            gvcdqzdxjje.EditType = TEditType.Number;
            gvcdqzdxjje.NumberDecimalPlace = 2;
            // The floor amount shares XSZDXJ() with the floor price. The floor spread rate below
            // also needs a spread type.
            if (bjflObj.XSZDXJ())
            {
                gvcdqzdxjje.Visible = true;
            }
            else
            {
                gvcdqzdxjje.Visible = false;
            }
            gvcdqzdxjje.ReadOnly = true;
            gvcdqzdxjje.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcdqzdxjje);

            // 最低限价价差率
            gtAjaxGridViewColumn gvcdqzdxjcl = new gtAjaxGridViewColumn();
            gvcdqzdxjcl.HeaderText = "最低限价价差率(%)";
            gvcdqzdxjcl.DataField = "XLXSBJDMX_ZDXJJCL";
            gvcdqzdxjcl.Width = Unit.Pixel(120);
            gvcdqzdxjcl.EditType = TEditType.Number;
            // The decimal places come straight from option BJU054, not from the category.
            gvcdqzdxjcl.NumberDecimalPlace = CMISproConvert.StrToInt(GetOption("BJU054"));
            gvcdqzdxjcl.CalculateField = true;
            // The floor spread rate needs both XSZDXJ() and a non-empty ZDXJJCLLX; if either is
            // missing, it is hidden. It is read-only whether shown or not.
            if (bjflObj.XSZDXJ() && (!bjflObj.XLXSBJFL_ZDXJJCLLX.Equals("")))
                gvcdqzdxjcl.Visible = true;
            else
                gvcdqzdxjcl.Visible = false;
            gvcdqzdxjcl.ReadOnly = true;
            // This is one of only two columns added here that stay filterable; the other is the
            // remarks column.
            gvcdqzdxjcl.FilterColumn = true;
            this.grdQuotationItems.Columns.Add(gvcdqzdxjcl);

            // 结算价
            gtAjaxGridViewColumn gvcjsj = new gtAjaxGridViewColumn();
            gvcjsj.HeaderText = "结算价";
            gvcjsj.DataField = "XLXSBJDMX_JSJG";
            gvcjsj.Width = Unit.Pixel(80);
            gvcjsj.EditType = TEditType.Number;
            // The settlement price uses the category's own decimal places unless that setting is
            // "0" or empty. In that case it falls back to iXSWS, so a category can never force 0
            // decimals here.
            if ((!bjflObj.XLXSBJFL_JSJXSWS.Equals("0")) && (!bjflObj.XLXSBJFL_JSJXSWS.Equals(""))) { int ws = CMISproConvert.StrToInt(bjflObj.XLXSBJFL_JSJXSWS); gvcjsj.NumberDecimalPlace = ws; } else gvcjsj.NumberDecimalPlace = iXSWS;

            // The settlement price is read-only in every case. A non-empty XLXSBJFL_JSJBM renames
            // its header near the end.
            if (bjflObj.XSJSJ())
            {
                gvcjsj.Visible = true;
            }
            else
            {
                gvcjsj.Visible = false;
            }
            gvcjsj.ReadOnly = true;
            gvcjsj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcjsj);

            // 结算价金额
            gtAjaxGridViewColumn gvcjsjje = new gtAjaxGridViewColumn();
            gvcjsjje.HeaderText = "结算价金额";
            gvcjsjje.DataField = "XLXSBJDMX_JSJJE";
            gvcjsjje.Width = Unit.Pixel(80);
            gvcjsjje.EditType = TEditType.Number;
            gvcjsjje.NumberDecimalPlace = 2;
            // The settlement amount and its spread rate need XSJSJ() and a non-empty JSJJCLLX,
            // while the settlement price needs XSJSJ() only. For example, XSJSJ() true with an
            // empty spread type shows the price but hides both of these columns.
            if (bjflObj.XSJSJ() && (!bjflObj.XLXSBJFL_JSJJCLLX.Equals("")))
            {
                gvcjsjje.Visible = true;
            }
            else
            {
                gvcjsjje.Visible = false;
            }
            gvcjsjje.ReadOnly = true;
            gvcjsjje.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcjsjje);

            // 结算价价差率
            gtAjaxGridViewColumn gvcjsjjcl = new gtAjaxGridViewColumn();
            gvcjsjjcl.HeaderText = "结算价价差率(%)";
            gvcjsjjcl.DataField = "XLXSBJDMX_JSJJCL";
            gvcjsjjcl.Width = Unit.Pixel(80);
            gvcjsjjcl.EditType = TEditType.Number;
            gvcjsjjcl.NumberDecimalPlace = 2;
            if (bjflObj.XSJSJ() && (!bjflObj.XLXSBJFL_JSJJCLLX.Equals("")))
            {
                gvcjsjjcl.Visible = true;
            }
            else
            {
                gvcjsjjcl.Visible = false;
            }
            gvcjsjjcl.ReadOnly = true;
            gvcjsjjcl.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcjsjjcl);

            // 原始产品
            gtAjaxGridViewColumn gvcysprid = new gtAjaxGridViewColumn();
            gvcysprid.HeaderText = "原始产品";
            gvcysprid.DataField = "XLXSBJDMX_YSCP";
            // ReadOnly is not set on the 200px text columns for original product, customer
            // material code, 印字 and 包号, so they stay editable wherever they are shown.
            gvcysprid.Width = Unit.Pixel(200);
            gvcysprid.EditType = TEditType.Text;
            if (bjflObj.XSYSCPChecked()) gvcysprid.Visible = true; else gvcysprid.Visible = false;
            gvcysprid.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcysprid);

            // 客户物料编码
            gtAjaxGridViewColumn gvgckhwl = new gtAjaxGridViewColumn();
            gvgckhwl.HeaderText = "客户物料编码";
            gvgckhwl.DataField = "XLXSBJDMX_KHWLID";
            gvgckhwl.Width = Unit.Pixel(200);
            gvgckhwl.EditType = TEditType.Text;
            // The customer material code appears only when the detail selection info contains
            // "KHWLDR", a substring test.
            if (pzObj.DetailSelectionInfo.Contains("KHWLDR")) gvgckhwl.Visible = true; else gvgckhwl.Visible = false;
            gvgckhwl.FilterColumn = false;

            this.grdQuotationItems.Columns.Add(gvgckhwl);

            // CalculateField is set after Add and still applies, because the grid holds this same
            // column object.
            gvgckhwl.CalculateField = true;

            // 印字
            gtAjaxGridViewColumn gvyz = new gtAjaxGridViewColumn();
            gvyz.HeaderText = "印字";
            gvyz.DataField = "XLXSBJDMX_YZ";
            gvyz.Width = Unit.Pixel(200);
            gvyz.EditType = TEditType.Text;
            if (bjflObj.XSYZChecked()) gvyz.Visible = true; else gvyz.Visible = false;
            gvyz.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvyz);

            // 包号
            gtAjaxGridViewColumn gvbh = new gtAjaxGridViewColumn();
            gvbh.HeaderText = "包号";
            gvbh.DataField = "XLXSBJDMX_FBH";
            gvbh.Width = Unit.Pixel(200);
            gvbh.EditType = TEditType.Text;
            if (bjflObj.XSBHChecked()) gvbh.Visible = true; else gvbh.Visible = false;
            gvbh.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvbh);

            // 产品报价限价
            gtAjaxGridViewColumn gvcpbjxj = new gtAjaxGridViewColumn();
            gvcpbjxj.HeaderText = "产品报价限价";
            gvcpbjxj.DataField = "XLXSBJDMX_CPBJXJ";
            gvcpbjxj.Width = Unit.Pixel(80);
            gvcpbjxj.EditType = TEditType.Number;
            gvcpbjxj.CalculateField = true;
            gvcpbjxj.NumberDecimalPlace = CMISproConvert.StrToInt(bjflObj.XLXSBJFL_CPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(bjflObj.XLXSBJFL_CPBJMRXSWS) : iXSWS;
            // Five limit columns share XSCPBJXJChecked(). Of these, the deduction, markup and
            // difference columns are read-only, while the limit price and the amount limit stay
            // editable.
            if (bjflObj.XSCPBJXJChecked()) gvcpbjxj.Visible = true; else gvcpbjxj.Visible = false;
            gvcpbjxj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcpbjxj);
            // 报价限价扣点
            gtAjaxGridViewColumn gvbjxjkd = new gtAjaxGridViewColumn();
            gvbjxjkd.HeaderText = "报价限价扣点";
            gvbjxjkd.DataField = "XLXSBJDMX_BJXJKD";
            gvbjxjkd.Width = Unit.Pixel(80);
            gvbjxjkd.EditType = TEditType.Number;
            gvbjxjkd.NumberDecimalPlace = 2;
            if (bjflObj.XSCPBJXJChecked()) gvbjxjkd.Visible = true; else gvbjxjkd.Visible = false;
            gvbjxjkd.FilterColumn = false; gvbjxjkd.ReadOnly = true;
            this.grdQuotationItems.Columns.Add(gvbjxjkd);
            // 报价限价加价
            gtAjaxGridViewColumn gvbjxjjj = new gtAjaxGridViewColumn();
            gvbjxjjj.HeaderText = "报价限价加价";
            gvbjxjjj.DataField = "XLXSBJDMX_BJXJJJ";
            gvbjxjjj.Width = Unit.Pixel(80);
            gvbjxjjj.EditType = TEditType.Number;
            gvbjxjjj.NumberDecimalPlace = 6;
            if (bjflObj.XSCPBJXJChecked()) gvbjxjjj.Visible = true; else gvbjxjjj.Visible = false;
            gvbjxjjj.FilterColumn = false; gvbjxjjj.ReadOnly = true;
            this.grdQuotationItems.Columns.Add(gvbjxjjj);
            // 限价与报价差额
            gtAjaxGridViewColumn gvcxjbjce = new gtAjaxGridViewColumn();
            gvcxjbjce.HeaderText = "限价与报价差额";
            gvcxjbjce.DataField = "XJBJCE";
            gvcxjbjce.Width = Unit.Pixel(104);
            gvcxjbjce.EditType = TEditType.Number;
            gvcxjbjce.NumberDecimalPlace = CMISproConvert.StrToInt(bjflObj.XLXSBJFL_CPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(bjflObj.XLXSBJFL_CPBJMRXSWS) : iXSWS;
            if (bjflObj.XSCPBJXJChecked()) gvcxjbjce.Visible = true; else gvcxjbjce.Visible = false;
            gvcxjbjce.FilterColumn = false; gvcxjbjce.ReadOnly = true;
            this.grdQuotationItems.Columns.Add(gvcxjbjce);
            // 报价金额限价
            gtAjaxGridViewColumn gvcbjjexj = new gtAjaxGridViewColumn();
            gvcbjjexj.HeaderText = "报价金额限价";
            gvcbjjexj.DataField = "XLXSBJDMX_BJJEXJ";
            gvcbjjexj.Width = Unit.Pixel(80);
            gvcbjjexj.EditType = TEditType.Number;
            gvcbjjexj.NumberDecimalPlace = 2;
            if (bjflObj.XSCPBJXJChecked()) gvcbjjexj.Visible = true; else gvcbjjexj.Visible = false;
            gvcbjjexj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcbjjexj);


            // 备注
            gtAjaxGridViewColumn gvcxjbz = new gtAjaxGridViewColumn();
            gvcxjbz.HeaderText = "备注";
            gvcxjbz.DataField = "XLXSBJDMX_BZ";
            gvcxjbz.Width = Unit.Pixel(200);
            gvcxjbz.EditType = TEditType.Text;
            // The remarks column has no visibility or read-only setting, so it is always shown and
            // editable.
            gvcxjbz.FilterColumn = true;
            this.grdQuotationItems.Columns.Add(gvcxjbz);

            // 报价产品锁定
            gtAjaxGridViewColumn gvccpbj = new gtAjaxGridViewColumn();
            gvccpbj.HeaderText = "报价产品锁定";
            gvccpbj.DataField = "XLXSBJDMX_BJCPSD";
            gvccpbj.Width = Unit.Pixel(60);
            gvccpbj.EditType = TEditType.CheckBox;
            gvccpbj.CalculateField = true;
            gvccpbj.ReadOnly = true;
            // The product lock checkbox is hidden and read-only. It is still marked as a
            // calculation field.
            gvccpbj.Visible = false;
            gvccpbj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvccpbj);

            // 报价锁定
            gtAjaxGridViewColumn gvcbjsd = new gtAjaxGridViewColumn();
            gvcbjsd.HeaderText = "报价锁定";
            gvcbjsd.DataField = "XLXSBJDMX_BJSDBZ";
            gvcbjsd.Width = Unit.Pixel(60);
            gvcbjsd.EditType = TEditType.CheckBox;
            gvcbjsd.CalculateField = true;
            gvcbjsd.FilterColumn = false;
            // Unlike the product lock, the quote lock checkbox is shown and editable. A custom
            // quote name renames it to that name plus "锁定".
            this.grdQuotationItems.Columns.Add(gvcbjsd);

            // 按料价价差率算报价
            gtAjaxGridViewColumn gbylj = new gtAjaxGridViewColumn();
            gbylj.HeaderText = "按料价价差率算报价";
            gbylj.DataField = "XLXSBJDMX_CLCBJCLSDBZ";
            gbylj.Width = Unit.Pixel(90);
            gbylj.EditType = TEditType.CheckBox;
            gbylj.CalculateField = true;
            // This flag column is tied to the same setting as the quote-sheet market material cost
            // column, so the two appear together.
            if (bjflObj.XSBJDHQLJ()) gbylj.Visible = true; else gbylj.Visible = false;
            gbylj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gbylj);

            // 物料信息
            gtAjaxGridViewColumn gvcwlxx = new gtAjaxGridViewColumn();
            gvcwlxx.HeaderText = "物料信息";
            gvcwlxx.DataField = "WLXX";
            gvcwlxx.Width = Unit.Pixel(100);
            gvcwlxx.EditType = TEditType.Text;
            gvcwlxx.FilterColumn = false;
            gvcwlxx.ReadOnly = true;
            // Visibility for this column and the three tender columns is decided after Add. It
            // takes effect for the same reason as the reel amount column.
            this.grdQuotationItems.Columns.Add(gvcwlxx);
            // The material info and all three tender columns share the SalesStandardInfo switch.
            if (pzObj.SalesStandardInfo == "Y")
            {
                gvcwlxx.Visible = true;
            }
            else
            {
                gvcwlxx.Visible = false;
            }

            //中标
            gtAjaxGridViewColumn gvzb = new gtAjaxGridViewColumn();
            gvzb.HeaderText = "中标";
            gvzb.DataField = "XLXSBJDMX_ZB";
            gvzb.Width = Unit.Pixel(60);
            gvzb.EditType = TEditType.CheckBox;
            gvzb.CalculateField = false;
            gvzb.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvzb);
            // ReadOnly is set after Add and applies to the column already in the grid.
            gvzb.ReadOnly = true;
            if (pzObj.SalesStandardInfo == "Y")
            {
                gvzb.Visible = true;
            }
            else
            {
                gvzb.Visible = false;
            }

            //中标数量
            gtAjaxGridViewColumn gvzbsl = new gtAjaxGridViewColumn();
            gvzbsl.HeaderText = "中标数量";
            gvzbsl.DataField = "XLXSBJDMX_ZBSL";
            gvzbsl.Width = Unit.Pixel(80);
            gvzbsl.EditType = TEditType.Number;
            gvzbsl.NumberDecimalPlace = 2;
            gvzbsl.ReadOnly = true;
            // The tender quantity and amount are read-only with 2 decimals. They use the same
            // SalesStandardInfo switch as the tender checkbox.
            if (pzObj.SalesStandardInfo == "Y") gvzbsl.Visible = true; else gvzbsl.Visible = false;
            gvzbsl.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvzbsl);

            //中标金额
            gtAjaxGridViewColumn gvzbje = new gtAjaxGridViewColumn();
            gvzbje.HeaderText = "中标金额";
            gvzbje.DataField = "XLXSBJDMX_ZBJE";
            gvzbje.Width = Unit.Pixel(80);
            gvzbje.EditType = TEditType.Number;
            gvzbje.ReadOnly = true;
            gvzbje.NumberDecimalPlace = 2;
            if (pzObj.SalesStandardInfo == "Y") gvzbje.Visible = true; else gvzbje.Visible = false;
            gvzbje.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvzbje);

            //维护人工号
            gtAjaxGridViewColumn gwhrid = new gtAjaxGridViewColumn();
            gwhrid.HeaderText = "维护人工号";
            gwhrid.DataField = "XLXSBJDMX_WHRID";
            gwhrid.Width = Unit.Pixel(70);
            gwhrid.EditType = TEditType.Text;
            // The maintainer ID column is hidden but not read-only. The maintainer name and time
            // next to it are shown and read-only.
            gwhrid.Visible = false;
            gwhrid.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gwhrid);

            //维护人
            gtAjaxGridViewColumn gwhr = new gtAjaxGridViewColumn();
            gwhr.HeaderText = "维护人";
            gwhr.DataField = "XLXSBJDMX_WHR";
            gwhr.Width = Unit.Pixel(72);
            gwhr.EditType = TEditType.Text;
            gwhr.ReadOnly = true;
            gwhr.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gwhr);

            //维护时间
            gtAjaxGridViewColumn gwhsj = new gtAjaxGridViewColumn();
            gwhsj.HeaderText = "维护时间";
            gwhsj.DataField = "XLXSBJDMX_WHSJ";
            gwhsj.Width = Unit.Pixel(125);
            gwhsj.EditType = TEditType.DateTime;
            // The maintenance time column shows both date and time, and it is read-only.
            gwhsj.DateTimeEditKind = TDateTimeEditKinds.DateTime;
            gwhsj.ReadOnly = true;
            gwhsj.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gwhsj);

            #region 盘费数量依据贡献点&产品结构清空
            //有无清单
            gtAjaxGridViewColumn gvHasCLQD = new gtAjaxGridViewColumn();
            // Every column in this region is hidden read-only text. These columns carry per-row
            // flags in the grid data without showing them.
            gvHasCLQD.HeaderText = "有无清单";
            gvHasCLQD.DataField = "HasCLQD";
            gvHasCLQD.Width = Unit.Pixel(72);
            gvHasCLQD.EditType = TEditType.Text;
            gvHasCLQD.ReadOnly = true;
            gvHasCLQD.Visible = false;
            gvHasCLQD.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvHasCLQD);


            //有无用量制定申请
            gtAjaxGridViewColumn gvHasYLZDSQ = new gtAjaxGridViewColumn();
            gvHasYLZDSQ.HeaderText = "有无用量制定申请";
            gvHasYLZDSQ.DataField = "HasYLDZSQ";
            gvHasYLZDSQ.Width = Unit.Pixel(72);
            gvHasYLZDSQ.EditType = TEditType.Text;
            gvHasYLZDSQ.ReadOnly = true;
            gvHasYLZDSQ.Visible = false;
            gvHasYLZDSQ.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvHasYLZDSQ);

            //有无基价因子更新
            gtAjaxGridViewColumn gvHasJJYZCX = new gtAjaxGridViewColumn();
            gvHasJJYZCX.HeaderText = "更新基价因子值";
            gvHasJJYZCX.DataField = "UpdJJYZList";
            gvHasJJYZCX.Width = Unit.Pixel(72);
            gvHasJJYZCX.EditType = TEditType.Text;
            gvHasJJYZCX.ReadOnly = true;
            gvHasJJYZCX.Visible = false;
            gvHasJJYZCX.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvHasJJYZCX);
            //有无产品目录

            gtAjaxGridViewColumn gvHasFDJL = new gtAjaxGridViewColumn();
            gvHasFDJL.HeaderText = "有无产品目录";
            // Header and field do not match by name here: "有无产品目录" maps to HasCPMLID, while the
            // next column's field is HasFDJL.
            gvHasFDJL.DataField = "HasCPMLID";
            gvHasFDJL.Width = Unit.Pixel(72);
            gvHasFDJL.EditType = TEditType.Text;
            gvHasFDJL.ReadOnly = true;
            gvHasFDJL.Visible = false;
            gvHasFDJL.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvHasFDJL);

            //报价来源
            gtAjaxGridViewColumn gvcBJLY = new gtAjaxGridViewColumn();
            gvcBJLY.HeaderText = "报价来源";
            gvcBJLY.DataField = "XLXSBJDMX_BJLY";
            gvcBJLY.Width = Unit.Pixel(72);
            gvcBJLY.EditType = TEditType.Text;
            gvcBJLY.ReadOnly = true;
            gvcBJLY.Visible = false;
            gvcBJLY.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcBJLY);

            //报价调价操作
            gtAjaxGridViewColumn gvcBJTJCZ = new gtAjaxGridViewColumn();
            gvcBJTJCZ.HeaderText = "报价调价操作";
            gvcBJTJCZ.DataField = "XLXSBJDMX_BJTJCZ";
            gvcBJTJCZ.Width = Unit.Pixel(72);
            gvcBJTJCZ.EditType = TEditType.Text;
            gvcBJTJCZ.ReadOnly = true;
            gvcBJTJCZ.Visible = false;
            gvcBJTJCZ.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcBJTJCZ);

            //盘费要素清空标志
            gtAjaxGridViewColumn gvPFYSQKBZ = new gtAjaxGridViewColumn();
            gvPFYSQKBZ.HeaderText = "盘费要素清空标志";
            gvPFYSQKBZ.DataField = "PFYSQKBZ";
            gvPFYSQKBZ.Width = Unit.Pixel(72);
            gvPFYSQKBZ.EditType = TEditType.Text;
            gvPFYSQKBZ.ReadOnly = true;
            gvPFYSQKBZ.Visible = false;
            gvPFYSQKBZ.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvPFYSQKBZ);

            //盘费要素清空标志
            gtAjaxGridViewColumn gvHasPFYSQK = new gtAjaxGridViewColumn();
            // This column reuses the previous header but reads HasFDJL. Lookups in this method go
            // by field name, so the repeated header causes no clash.
            gvHasPFYSQK.HeaderText = "盘费要素清空标志";
            gvHasPFYSQK.DataField = "HasFDJL";
            gvHasPFYSQK.Width = Unit.Pixel(72);
            gvHasPFYSQK.EditType = TEditType.Text;
            gvHasPFYSQK.ReadOnly = true;
            gvHasPFYSQK.Visible = false;
            gvHasPFYSQK.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvHasPFYSQK);

            #endregion

            //定制生产
            gtAjaxGridViewColumn gvDZSC = new gtAjaxGridViewColumn();
            gvDZSC.HeaderText = "定制生产";
            gvDZSC.DataField = "XLXSBJDMX_DZSC";
            gvDZSC.Width = Unit.Pixel(72);
            gvDZSC.EditType = TEditType.Text;
            gvDZSC.ReadOnly = true;
            gvDZSC.Visible = false;
            gvDZSC.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvDZSC);

            //报价单行情材料成本调整
            gtAjaxGridViewColumn gvBJDHQCLCBTZ = new gtAjaxGridViewColumn();
            gvBJDHQCLCBTZ.HeaderText = "报价单行情材料成本调整";
            gvBJDHQCLCBTZ.DataField = "XLXSBJDMX_BJDHQCLCBTZ";
            gvBJDHQCLCBTZ.Width = Unit.Pixel(72);
            gvBJDHQCLCBTZ.EditType = TEditType.Text;
            gvBJDHQCLCBTZ.ReadOnly = true;
            gvBJDHQCLCBTZ.Visible = false;
            gvBJDHQCLCBTZ.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvBJDHQCLCBTZ);

            // 最低限价报价单ID
            gtAjaxGridViewColumn gvZDXJBJDID = new gtAjaxGridViewColumn();
            // The floor-price quote ID and its number next to it are hidden and read-only. The
            // number column uses 0 decimals.
            gvZDXJBJDID.HeaderText = "最低限价报价单ID";
            gvZDXJBJDID.DataField = "XLXSBJDMX_ZDXJBJDID";
            gvZDXJBJDID.Width = Unit.Pixel(72);
            gvZDXJBJDID.EditType = TEditType.Text;
            gvZDXJBJDID.ReadOnly = true;
            gvZDXJBJDID.Visible = false;
            gvZDXJBJDID.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvZDXJBJDID);

            // 最低限价报价单序号
            gtAjaxGridViewColumn gvZDXJBJDXH = new gtAjaxGridViewColumn();
            gvZDXJBJDXH.HeaderText = "最低限价报价单序号";
            gvZDXJBJDXH.DataField = "XLXSBJDMX_ZDXJBJDXH";
            gvZDXJBJDXH.Width = Unit.Pixel(80);
            gvZDXJBJDXH.EditType = TEditType.Number;
            gvZDXJBJDXH.NumberDecimalPlace = 0;
            gvZDXJBJDXH.ReadOnly = true;
            gvZDXJBJDXH.Visible = false;
            gvZDXJBJDXH.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvZDXJBJDXH);


            //下单标准
            gtAjaxGridViewColumn gvXDBZ = new gtAjaxGridViewColumn();
            gvXDBZ.HeaderText = "下单标准";
            gvXDBZ.DataField = "XLXSBJDMX_XDXLBZID";
            gvXDBZ.Width = Unit.Pixel(70);
            gvXDBZ.EditType = TEditType.Text;
            // The order standard and order model columns are hidden, but ReadOnly is not set on
            // them.
            gvXDBZ.Visible = false;
            gvXDBZ.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvXDBZ);

            //下单型号
            gtAjaxGridViewColumn gvXDXLXH = new gtAjaxGridViewColumn();
            gvXDXLXH.HeaderText = "下单型号";
            gvXDXLXH.DataField = "XLXSBJDMX_XDXLXHID";
            gvXDXLXH.Width = Unit.Pixel(70);
            gvXDXLXH.EditType = TEditType.Text;
            gvXDXLXH.Visible = false;
            gvXDXLXH.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvXDXLXH);

            //产品重复
            gtAjaxGridViewColumn gvcpcf = new gtAjaxGridViewColumn();
            gvcpcf.HeaderText = "产品重复";
            gvcpcf.DataField = "CPCF";
            gvcpcf.Width = Unit.Pixel(72);
            gvcpcf.EditType = TEditType.Text;
            gvcpcf.ReadOnly = true;
            gvcpcf.Visible = false;
            gvcpcf.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcpcf);

            //产品数量重复
            gtAjaxGridViewColumn gvcpslcf = new gtAjaxGridViewColumn();
            gvcpslcf.HeaderText = "产品数量重复";
            gvcpslcf.DataField = "CPSLCF";
            gvcpslcf.Width = Unit.Pixel(72);
            gvcpslcf.EditType = TEditType.Text;
            gvcpslcf.ReadOnly = true;
            gvcpslcf.Visible = false;
            gvcpslcf.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvcpslcf);

            //价格表表价调整
            gtAjaxGridViewColumn gvJGBBJTZ = new gtAjaxGridViewColumn();
            gvJGBBJTZ.HeaderText = "价格表表价调整";
            gvJGBBJTZ.DataField = "XLXSBJDMX_JGBBJTZ";
            gvJGBBJTZ.Width = Unit.Pixel(72);
            gvJGBBJTZ.EditType = TEditType.Text;
            gvJGBBJTZ.ReadOnly = true;
            gvJGBBJTZ.Visible = false;
            gvJGBBJTZ.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvJGBBJTZ);

            // This column is always hidden and read-only, like the flag columns above.
            gtAjaxGridViewColumn gvBZTXYS = new gtAjaxGridViewColumn();
            gvBZTXYS.HeaderText = "标准";
            gvBZTXYS.DataField = "BZTXYS";
            gvBZTXYS.Width = Unit.Pixel(72);
            gvBZTXYS.EditType = TEditType.Text;
            gvBZTXYS.ReadOnly = true;
            gvBZTXYS.Visible = false;
            gvBZTXYS.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvBZTXYS);

            //JGF标志
            gtAjaxGridViewColumn gvJGFBZ = new gtAjaxGridViewColumn();
            gvJGFBZ.HeaderText = "JGF标志";
            gvJGFBZ.DataField = "XLXSBJDMX_JGFBZ";
            gvJGFBZ.Width = Unit.Pixel(72);
            gvJGFBZ.EditType = TEditType.Text;
            gvJGFBZ.ReadOnly = true;
            gvJGFBZ.Visible = false;
            gvJGFBZ.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvJGFBZ);

            //用量制定明细调整
            gtAjaxGridViewColumn gvYLZDMXTZ = new gtAjaxGridViewColumn();
            gvYLZDMXTZ.HeaderText = "用量制定明细调整";
            gvYLZDMXTZ.DataField = "YLZDYXTZ";
            gvYLZDMXTZ.Width = Unit.Pixel(72);
            gvYLZDMXTZ.EditType = TEditType.Text;
            gvYLZDMXTZ.ReadOnly = true;
            gvYLZDMXTZ.Visible = false;
            gvYLZDMXTZ.FilterColumn = false;
            this.grdQuotationItems.Columns.Add(gvYLZDMXTZ);

            // Custom names are applied only after every column exists, because
            // FindColumnByFieldName must find each field. Moving this block above the fixed
            // columns would break that lookup.
            if (!string.IsNullOrEmpty(bjflObj.XLXSBJFL_JGBBJBM))
            {
                // The check here does not trim, but the headers use the trimmed name. For example,
                // the name "A" gives "A料价价差率(%)", "A价差率(%)" and "A价差额". A name made only of spaces
                // passes the check and leaves the bare suffixes.
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").HeaderText = bjflObj.XLXSBJFL_JGBBJBM.Trim() + "料价价差率(%)";
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").HeaderText = bjflObj.XLXSBJFL_JGBBJBM.Trim() + "价差率(%)";
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").HeaderText = bjflObj.XLXSBJFL_JGBBJBM.Trim() + "价差额";
            }

            // Each custom label replaces its default header only when the trimmed name is
            // non-empty.
            if (!string.IsNullOrEmpty(bjflObj.XLXSBJFL_BJDHQLJBM.Trim()))
            {
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").HeaderText = bjflObj.XLXSBJFL_BJDHQLJBM.Trim();
            }

            if (!string.IsNullOrEmpty(bjflObj.XLXSBJFL_BJBM.Trim()))
            {
                // Only the "报价" part of "按料价价差率算报价" is swapped for the custom name. The header is
                // then written again through the grid lookup.
                gbylj.HeaderText = gbylj.HeaderText.Replace("报价", bjflObj.XLXSBJFL_BJBM);
                // The replacement uses the untrimmed name, while the three headers below use the
                // trimmed one.
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCLSDBZ").HeaderText = gbylj.HeaderText;
                // This replaces the default labels set above for the price, amount and lock
                // columns.
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").HeaderText = bjflObj.XLXSBJFL_BJBM.Trim();
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJJE").HeaderText = bjflObj.XLXSBJFL_BJBM.Trim() + "金额";
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJSDBZ").HeaderText = bjflObj.XLXSBJFL_BJBM.Trim() + "锁定";
            }

            if (!string.IsNullOrEmpty(bjflObj.XLXSBJFL_JSJBM.Trim()))
            {
                // The settlement headers use the name untrimmed, although the check above trimmed
                // it.
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJG").HeaderText = bjflObj.XLXSBJFL_JSJBM;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJJE").HeaderText = bjflObj.XLXSBJFL_JSJBM + "金额";
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJJCL").HeaderText = bjflObj.XLXSBJFL_JSJBM + "价差率(%)";
            }

            if (!string.IsNullOrEmpty(bjflObj.XLXSBJFL_JMBGSBM.Trim()))
            {
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JMBGS").HeaderText = bjflObj.XLXSBJFL_JMBGSBM.Trim();
            }

                                                                   
            // The quote price is locked outright when the category's TZBJ flag is "1". Otherwise
            // it is locked only for positions named in CPBJZDWPID, using the same comma-wrapped
            // substring test and "0010" fallback as the list price.
            if (bjflObj.XLXSBJFL_TZBJ.Trim().Equals("1")) //调整报价
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = true;
            else
            {
                // Only the quote's edit rights are decided here. Its visibility is never changed
                // in this method.
                if (!bjflObj.XLXSBJFL_CPBJZDWPID.Equals(""))
                {
                    string wpid = "," + bjflObj.XLXSBJFL_CPBJZDWPID + ",";
                    // For example, a CPBJZDWPID of "0010,0030" becomes ",0010,0030,". An empty
                    // txtWPID gives "0010", which is found, so the quote is locked.
                    string curPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();
                    if (wpid.Contains(curPID))
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = true;
                    else
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = false;
                }
                else
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = false;
            }
            #endregion

            // Row-entry rights are checked only for a known quote category. When entering quote
            // products is not allowed for the current position, adding rows is blocked and the
            // product identity columns are locked.
            if (!sBJFLID.Equals(""))
            {
                // SetJLRBJCPCol gets the trimmed position with no spid or "0010" fallback, so an
                // empty txtWPID is passed as empty. This call is the only use of sHidJSLMList in
                // the method.
                SetJLRBJCPCol(bjflObj.XLXSBJFL_JLRBJCP, txtWPID.Value.Trim(), sHidJSLMList);
                if (!YXLRBJCP(bjflObj.XLXSBJFL_LRBJCPWPID, txtWPID.Value.Trim()))
                {
                    // Blocking inserts and locking the five identity columns always happen
                    // together. When YXLRBJCP returns true, none of them is changed here.
                    grdQuotationItems.CanInsert = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLXHID").ReadOnly = true;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLGGID").ReadOnly = true;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLBZID").ReadOnly = true;
                    grdQuotationItems.FindColumnByFieldName("XLBZ_XLBZMS").ReadOnly = true;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_DYDJID").ReadOnly = true;

                }
            }

            // The label-set ID depends on the runtime version string. Version "8" uses its own
            // set.
            string XSBHRow_WLID = "N_XLXSBJA";
            // This is an exact string comparison. Any other version value keeps "N_XLXSBJA".
            if (AppRuntime.GtipsVerStr == "8")
            {
                XSBHRow_WLID = "N_XLXSBJ8";
            }

            Dictionary<string, string> XSBHRow_BQBMDt = BQBMUtils.GetBQBMDic(XSBHRow_WLID);
            // An empty label dictionary leaves all headers as set above. Otherwise the same labels
            // are applied to every grid in CurListSetMap, not just the quotation grid.
            if (XSBHRow_BQBMDt.Count > 0)
            {
                // Every ListSet in CurListSetMap gets the dictionary through SetGridBQBM. If
                // grdQuotationItems is among them, these labels can override the headers set and
                // renamed above.
                foreach (KeyValuePair<int, ListSet> kvp in CurListSetMap)
                {
                    base.SetGridBQBM(kvp.Value.Grid, XSBHRow_BQBMDt);
                }

            }

        }
        #endregion
    }
}
