/*
 * Fills the header drop-downs of the quote form from the DBERP database and then sets the
 * category-dependent columns, rows and labels. The work splits on ControlState. Change narrows
 * each list to the value already on the quote. Add takes the customer or unit from the current
 * user's JXSXX record. Every other state rebuilds the lists from the customer already on the form.
 * In the default branch the category chosen first drives the payment-type, payment-term, region
 * and price-table lists. After the switch, the category and the customer/unit visibility decide
 * the factor and price columns, the trial-quote row, the totals and the caption texts, and the
 * base implementation runs last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Adapter;
using BraraRia.N_MODEL.Interface;
using BraraRia.N_MODEL.Common;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using CMISproUtility = BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        #region 下拉框设值
        /// <summary>
        /// Fills every drop-down on the quote form. In Change state each list is narrowed to the
        /// value already stored on the quote. Every other state loads the full selectable lists
        /// and, for New/Add, picks defaults. The code after the switch depends on the final
        /// CategoryCombo value and the customer/unit visibility, so it must stay after both
        /// branches.
        /// </summary>
        protected override void SetComboxItems()
        {
            // sSql is reused: in the Add branch it holds the default unit ID returned by
            // GetSWDWID, and later it holds the department query text.
            string sSql;
            string sValue;
            string sNAME;
            // sState is reused for option values (BJU050, BJU012) and, while sales-line labels are
            // built, for the XSY_SJ column that forms their third segment.
            string sState;

            // These four strings hold one price-table row's ID-related dates and name only while
            // its list label is being built.
            string sJGBID_YXQS;
            string sJGBID_YXQZ;
            string sJGBID_JGBMC;
            // sSelectCPML is appended to every dated label in the Change branch, so it must be set
            // before the price-table loop.
            string sSelectCPML;
            // Only Change has its own section. New, Add and any other state all fall to default,
            // and Add is handled by a sub-branch inside it.
            switch (ControlState)
            {
                // Every list in this section is queried by the control's current SelectedValue, so
                // that value must already hold the saved quote's data when this runs. Each list
                // then holds only rows whose key equals that value.
                case TControlState.Change:
                    // In Change state the list holds only the saved payment type, so the stored
                    // value still shows even if that type has since been disabled. Disabled rows
                    // get the "(停用)" suffix instead of being filtered out.
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxPJLX, string.Format("select SFPJ_PJLX,case isnull(SFPJ_TYBZ,' ') when 'Y' then rtrim(SFPJ_PJMC)||'(停用)' else SFPJ_PJMC end as Name from SFPJ where SFPJ_PJLX='{0}'", cbxPJLX.SelectedValue.Trim().Replace("'", "''")), true);
                    // CategoryCombo keeps only the saved category, so the code after the switch
                    // reads that same ID for factor columns, hidden totals and the trial-quote
                    // flag.
                    CMISproUtility.TComboBox.SetComboBox("DBERP", CategoryCombo, string.Format("select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL where XLXSBJFL_BJFLID = '{0}' order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID", CategoryCombo.SelectedValue.Trim().Replace("'", "''")), false);
                    // An empty selection is looked up as a single space rather than an empty
                    // string. Single quotes are doubled because the value is placed inside a SQL
                    // literal.
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxFKQXNR, string.Format(" SELECT XLXSBJDYZZ8_FKQXNR as ID,XLXSBJDYZZ8_FKQXNR as NAME FROM XLXSBJDYZZ8 where XLXSBJDYZZ8_FKQXNR='{0}' ", cbxFKQXNR.SelectedValue.Trim().Equals("") ? " " : cbxFKQXNR.SelectedValue.Trim().Replace("'", "''")), true);
                    // The label joins the trimmed short code and name with "|": short code "AB"
                    // and name "X" show as "AB|X".
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxYSJDID, string.Format(" select YSJD_YSJDID,rtrim(YSJD_ZJM) || '|'|| rtrim(YSJD_YSJDMC) from YSJD WHERE YSJD_YSJDID='{0}' ", cbxYSJDID.SelectedValue.Trim().Replace("'", "''")), true);
                    // The supplier name comes through a left join, so a YSDW row with no matching
                    // GYS row still appears, with an empty name.
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxGYSID, string.Format(" select YSDW_GYSID,GYS_MC from YSDW left join GYS on GYS_GYSID = YSDW_GYSID WHERE YSDW_GYSID='{0}' ", cbxGYSID.SelectedValue.Trim().Replace("'", "''")), true);
                    // Row '86' is excluded here. The default branch lists provinces as the rows
                    // whose parent is '86', so that row acts as the parent of all provinces.
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxKHSZDPRO,
                        string.Format("select XZQH_XZQHID,XZQH_PROVINCE from XZQH where XZQH_XZQHID = '{0}' and XZQH_XZQHID <> '86' ORDER BY XZQH_XZQHID ", cbxKHSZDPRO.SelectedValue.Trim().Replace("'", "''")), true);
                    // The city list is keyed on the province as parent, so it lists every city
                    // under the saved province. The province and county lists hold only the saved
                    // row.
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxKHSZDCITY,
                        string.Format("select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = '{0}' and XZQH_XZQHID <> '86'  ORDER BY XZQH_XZQHID ", cbxKHSZDPRO.SelectedValue.Trim().Replace("'", "''")), true);
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxKHSZDCOUNTY,
                        string.Format("select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_XZQHID = '{0}' and XZQH_XZQHID <> '86'  ORDER BY XZQH_XZQHID ", cbxKHSZDCOUNTY.SelectedValue.Trim().Replace("'", "''")), true);

                    // Variables declared in one switch section share the whole switch block's
                    // scope, so the default section assigns dbERP and sql1 without redeclaring
                    // them.
                    TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sql1 = new SqlBuilder(dbERP);

                    //结构表设值
                    sSelectCPML = "";
                    // This suffix is added only to dated, non-JGE price table entries below. Any
                    // other price-table ID leaves it empty.
                    if (txtCLHQJGBID.Value.Trim().Equals("ZZZZZZZZ"))
                    {
                        // Only the two exact IDs "ZZZZZZZZ" and "YYYYYYYY" add a suffix, and the
                        // suffix starts with a comma so that it follows the date range directly.
                        sSelectCPML = ",ZZZZZZZZ|基础材料行情";
                    }
                    else if (txtCLHQJGBID.Value.Trim().Equals("YYYYYYYY"))
                    {
                        sSelectCPML = ",YYYYYYYY|报价单材料行情";
                    }
                    // The query can return only rows whose ID equals the saved price table,
                    // restricted to the JGB and JGE model numbers.
                    sql1.Clear();
                    sql1.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH in ('JGB','JGE') and XLXSJGB_JGBID=:pJGBID ");
                    //只从产品目录ID加载，不管生效时间
                    if (!GetOption(100860018, "BJU016").Equals(""))
                    {
                        // When option BJU016 is set, tables tied to other catalogues are dropped.
                        // Tables with no catalogue ID are always kept.
                        sql1.Add(" and (isnull(XLXSJGB_CPMLID,' ')=' ' or " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", GetOption(100860018, "BJU016")) + ") ");
                    }
                    // The newest start date comes first. A missing end date sorts as 9999-12-31,
                    // so an open-ended table comes before a bounded one with the same start date.
                    sql1.Add(" order by XLXSJGB_YXQS desc,ISNULL(XLXSJGB_YXQZ,'9999-12-31') desc, XLXSJGB_JGBID ");
                    // The saved ID is bound as a parameter rather than formatted into the SQL
                    // text.
                    sql1.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
                    DataSet dataSet = dbERP.OpenDataSet(sql1);
                    // The list is cleared before it is refilled. No blank item is added, so when
                    // no row matches, the list ends up empty.
                    cbxJGBID.ClearItems();
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        // Example: for ID "J01", converted start and end dates "A" and "B", name
                        // "N" and a "ZZZZZZZZ" market suffix, the label becomes
                        // "J01|A至B|N,ZZZZZZZZ|基础材料行情" and the value stays "J01".
                        sValue = dataSet.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                        sJGBID_YXQS = dataSet.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                        sJGBID_YXQZ = dataSet.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                        sJGBID_JGBMC = dataSet.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                        // Blank dates show as "--". A table with no dates and no name therefore
                        // shows as "ID|--至--".
                        if (sJGBID_YXQS.Equals("")) sJGBID_YXQS = "--"; else sJGBID_YXQS = CMISproConvert.ConvertDate(sJGBID_YXQS);
                        if (sJGBID_YXQZ.Equals("")) sJGBID_YXQZ = "--"; else sJGBID_YXQZ = CMISproConvert.ConvertDate(sJGBID_YXQZ);
                        // JGE-type tables are labelled by ID and name only. Their dates are not
                        // shown.
                        if (XLBJDUtils.IsJGEJGB(sValue))
                        {
                            // A JGE table with an empty name is labelled just "ID|".
                            cbxJGBID.Items.Add(new ListItem(sValue + "|" + sJGBID_JGBMC, sValue));
                        }
                        else
                        {
                            if (sJGBID_JGBMC.Equals(""))
                            {
                                // With no name, the "|name" segment is left out, so the suffix
                                // follows the end date directly.
                                cbxJGBID.Items.Add(new ListItem(sValue + "|" + sJGBID_YXQS + "至" + sJGBID_YXQZ + sSelectCPML, sValue));
                            }
                            else
                            {
                                cbxJGBID.Items.Add(new ListItem(sValue + "|" + sJGBID_YXQS + "至" + sJGBID_YXQZ + "|" + sJGBID_JGBMC + sSelectCPML, sValue));
                            }
                        }
                    }

                    //销售交流目录
                    sql1.Clear();
                    // The sales-communication list is narrowed to the entry already saved on the
                    // quote.
                    sql1.Add("select XSY_TXY,XSY_ZJM from XSY where XSY_TXY=:pTXY");
                    sql1.ParamByName("pTXY").Value = cbxXSJLMC.SelectedValue.Trim();
                    dataSet = dbERP.OpenDataSet(sql1);
                    cbxXSJLMC.ClearItems();
                    // The leading blank item lets the user clear the field. It is added even when
                    // no matching row is found.
                    cbxXSJLMC.Items.Add(new ListItem("", ""));
                    // Only the first matching row is used, so a duplicated XSY_TXY still adds just
                    // one item.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        sValue = dataSet.Tables[0].Rows[0][0].ToString().Trim();
                        sNAME = dataSet.Tables[0].Rows[0][1].ToString().Trim();
                        // When no short code is stored, the label is derived from the ID itself.
                        if (sNAME.Equals("")) sNAME = CMISproConvert.ConvertZJM(sValue).Trim();
                        // The label puts the short code first and then the ID: code "ZS" and ID
                        // "X" give "ZS|X", with "X" as the value.
                        cbxXSJLMC.Items.Add(new ListItem(sNAME + "|" + sValue, sValue));
                    }
                    // With BJU070 = "Y" the sales-line list is not reloaded here.
                    if (GetOption("BJU070").Trim() != "Y")
                    {
                        sql1.Clear();
                        sql1.Add("select XSY_TXY,XSY_ZJM,XSY_SJ from XSY where XSY_TXY=:pTXY");
                        // The key comes from GetTXYValue() rather than from cbxTXY's selection,
                        // and the list gets the same leading blank item as the one above.
                        sql1.ParamByName("pTXY").Value = GetTXYValue();
                        dataSet = dbERP.OpenDataSet(sql1);
                        cbxTXY.ClearItems();
                        cbxTXY.Items.Add(new ListItem("", ""));
                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            sValue = dataSet.Tables[0].Rows[0][0].ToString().Trim();
                            sNAME = dataSet.Tables[0].Rows[0][1].ToString().Trim();
                            sState = dataSet.Tables[0].Rows[0][2].ToString().Trim();
                            if (sNAME.Equals("")) sNAME = CMISproConvert.ConvertZJM(sValue).Trim();
                            // Sales-line labels have three segments, short code, ID and the XSY_SJ
                            // column: for example "ZS|X|S".
                            cbxTXY.Items.Add(new ListItem(sNAME + "|" + sValue + "|" + sState, sValue));
                        }
                    }

                    //销售区域名称
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxXSQYID, string.Format("select XSQY_XSQYID,XSQY_XSQYMC from XSQY where XSQY_XSQYID='{0}' order by XSQY_XSQYID", cbxXSQYID.SelectedValue.Trim().Replace("'", "''")), true);
                    //客户
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxKHID, string.Format("select KH_KHID,KH_MC from KH where KH_KHID='{0}' order by KH_KHID", cbxKHID.SelectedValue.Trim().Replace("'", "''")), false);
                    //所有单位
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxSYDWID, string.Format("select GS_SYDWID,GS_GSMC from GS where GS_SYDWID='{0}' order by GS_SYDWID", cbxSYDWID.SelectedValue.Trim().Replace("'", "''")), false);
                    //销售部门
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxXSBMID, string.Format(" SELECT BM_BMID,BM_MC FROM BM where BM_BMID='{0}' order by BM_BMID", cbxXSBMID.SelectedValue.Trim().Replace("'", "''")), true);
                    //客户和单位赋值
                    if (!cbxKHID.SelectedValue.Trim().Equals(""))
                    {
                        // XSCBXKHID() is consulted only when a customer ID is present. A blank
                        // customer always shows the unit list instead.
                        if (XSCBXKHID())     //显示客户
                        {
                            cbxKHID.Visible = true;
                            cbxSYDWID.Visible = false;
                        }
                        else
                        {
                            cbxKHID.Visible = false;
                            cbxSYDWID.Visible = true;
                        }
                    }
                    else
                    {
                        cbxKHID.Visible = false;
                        cbxSYDWID.Visible = true;
                    }
                    // In Change state, the default section's category-driven reloads and
                    // price-table handling never run. Only the common code after the switch
                    // follows.
                    break;
                default:
                    // The default section reuses the variables declared in the Change section and
                    // gives them fresh values.
                    dbERP = TContextDatabases.GetDatabase("DBERP");
                    sql1 = new SqlBuilder(dbERP);

                    // ds is reused for every query in this section. Each assignment replaces the
                    // previous result.
                    DataSet ds = null;
                    // For a new quote the customer comes from the current user's JXSXX record.
                    // Only the first row, ordered by customer ID, is used, and it also supplies
                    // the region.
                    if (ControlState == TControlState.Add)
                    {
                        //--清空页面的客户等，由客户带出报价分类         
                        sql1.Clear();
                        // Because the query is ordered by JXSXX_KHID, the row at index 0 is the
                        // user's record with the lowest customer ID.
                        sql1.Add("select JXSXX_KHID,JXSXX_XSQYID from JXSXX where JXSXX_GH=:pGH order by JXSXX_KHID");//获取信息 
                        sql1.ParamByName("pGH").Value = CurSession.UserId;
                        ds = dbERP.OpenDataSet(sql1);
                        // A user with no JXSXX row falls to the else branch further down, which
                        // always shows the unit list and the general categories.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            if (XSCBXKHID())     //显示客户
                            {
                                cbxKHID.Visible = true;
                                cbxSYDWID.Visible = false;
                                // The hidden field's value is cleared so that only one of customer
                                // or unit is carried on the quote.
                                cbxSYDWID.SelectedValue = "";
                                // The customer list is reduced to the single customer from the
                                // user's record, and that customer is then selected.
                                CMISproUtility.TComboBox.SetComboBox("DBERP", cbxKHID, string.Format("select KH_KHID,KH_MC from KH where KH_KHID='{0}' order by KH_KHID", ds.Tables[0].Rows[0]["JXSXX_KHID"].ToString().Trim().Replace("'", "''")), false);
                                cbxKHID.SelectedValue = ds.Tables[0].Rows[0]["JXSXX_KHID"].ToString().Trim();
                            }
                            else
                            {
                                cbxKHID.Visible = false;
                                cbxSYDWID.Visible = true;
                                cbxKHID.SelectedValue = "";
                                // All units are loaded with no filter. The 1=1 condition only
                                // gives the WHERE clause a fixed start.
                                CMISproUtility.TComboBox.SetComboBox("DBERP", cbxSYDWID, "select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID", false);
                                //--业务员请求时参数审单位ID为空值时默认所属单位
                                if (cbxSYDWID.SelectedValue.Trim().Equals("") && cbxSYDWID.ItemsCount > 0)
                                {
                                    // The default is applied only when nothing is selected yet and
                                    // the list has items. A non-empty ID from GetSWDWID wins, and
                                    // otherwise the first unit is chosen.
                                    sSql = GetSWDWID(CurSession.UserId);
                                    if (!sSql.Equals("")) cbxSYDWID.SelectedValue = sSql; else cbxSYDWID.SelectedIndex = 0;
                                }
                            }
                            //设置区域                            
                            sState = GetOption("BJU050");
                            // The region is copied from the user's record only when option BJU050
                            // is "Y".
                            if (sState == "Y")
                            {
                                // The region is taken from the same first JXSXX row that supplied
                                // the customer.
                                cbxXSQYID.SelectedValue = ds.Tables[0].Rows[0]["JXSXX_XSQYID"].ToString().Trim();
                            }


                            //设表结构
                            sql1.Clear();
                            // Categories bound to the customer come from XLXSBJFLKH. The left join
                            // supplies their names in display order.
                            sql1.Add("select XLXSBJFLKH_BJFLID,XLXSBJFL_BJFLMC ");
                            sql1.Add("from XLXSBJFLKH ");
                            sql1.Add("left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJFLKH_BJFLID ");
                            sql1.Add("where XLXSBJFLKH_KHID=:pKHID ");
                            sql1.Add("order by XLXSBJFL_XSXH,XLXSBJFLKH_BJFLID");
                            // The category lookup uses whatever cbxKHID now holds. In the unit
                            // branch it was just cleared, so no customer rows match and the
                            // general categories below are used.
                            sql1.ParamByName("pKHID").Value = cbxKHID.SelectedValue.Trim();
                            ds = dbERP.OpenDataSet(sql1);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                // BJU012 is read once. It controls the in-code filter applied to
                                // the customer-bound rows below.
                                sState = GetOption("BJU012");
                                // The list is cleared only when customer-bound rows exist.
                                // Otherwise the general-category branch clears and fills it.
                                CategoryCombo.ClearItems();
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    //使用该权限时只取权限范围内的分类
                                    //权限为：取那些有权限的，不取没权限的，而不是取那些可见的(设为不可见的)
                                    if (!sState.Equals(""))
                                    {
                                        // sState is rewrapped on every iteration while the option
                                        // is set, so its ends gain extra commas. For example,
                                        // "A,B" becomes ",A,B," and then ",,A,B,,". An inner
                                        // ",ID," still matches because the padding only grows at
                                        // the ends.
                                        sState = "," + sState + ",";
                                        // Example: with BJU012 set to "A,B", row ID "B" is found
                                        // as ",B," and added, while row ID "C" is skipped.
                                        if (sState.Contains("," + ds.Tables[0].Rows[i]["XLXSBJFLKH_BJFLID"].ToString().Trim() + ","))
                                        {
                                            // The item shows the category name and carries the
                                            // category ID as its value.
                                            CategoryCombo.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJFLKH_BJFLID"].ToString().Trim()));
                                        }
                                    }
                                    //不使用该权限时正常取
                                    else CategoryCombo.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJFLKH_BJFLID"].ToString().Trim()));
                                }
                            }
                            //没有配置客户，则取通用分类
                            else
                            {
                                // General categories are those not disabled and not bound to any
                                // customer in XLXSBJFLKH.
                                sql1.Clear();
                                // Disabled categories are excluded here through isnull(...,' '),
                                // so rows with a null flag count as enabled.
                                sql1.Add("select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,' ')<>'Y'");
                                sql1.Add(" and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID) ");
                                //增加限制，只显示某些分类或某一类报价单
                                if (!GetOption("BJU012").Equals(""))
                                {
                                    // In this branch BJU012 is applied as a SQL condition built by
                                    // GetWhereEqual, whereas the customer-bound branch above
                                    // filters with comma matching in code.
                                    sql1.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", GetOption("BJU012")));
                                }
                                sql1.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID");
                                // The dataset is replaced by the general-category result before
                                // the list is refilled.
                                ds = null;
                                ds = dbERP.OpenDataSet(sql1);
                                CategoryCombo.ClearItems();
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    CategoryCombo.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJFL_BJFLID"].ToString().Trim()));
                                }
                            }

                        }
                        else
                        {
                            // With no JXSXX row for the user, the quote is put in unit mode and
                            // the customer selection is cleared.
                            cbxKHID.Visible = false;
                            cbxSYDWID.Visible = true;
                            cbxKHID.SelectedValue = "";
                            CMISproUtility.TComboBox.SetComboBox("DBERP", cbxSYDWID, "select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID", false);
                            //--业务员请求时参数审单位ID为空值时默认所属单位
                            if (cbxSYDWID.SelectedValue.Trim().Equals("") && cbxSYDWID.ItemsCount > 0)
                            {
                                // The same defaulting as in the branch above: GetSWDWID's unit if
                                // non-empty, otherwise the first unit.
                                sSql = GetSWDWID(CurSession.UserId);
                                if (!sSql.Equals("")) cbxSYDWID.SelectedValue = sSql; else cbxSYDWID.SelectedIndex = 0;
                            }

                            //获取表结构
                            if (!GetOption("BJU012").Equals(""))
                            {
                                // The isnull default here is 'N' rather than ' '. Either way, only
                                // rows flagged 'Y' are excluded.
                                CMISproUtility.TComboBox.SetComboBox("DBERP", CategoryCombo, @"select XLXSBJFL_BJFLID, XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,'N')<>'Y'
                                                                       and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID)
                                                                       and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", GetOption("BJU012")) + @" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ", false);
                            }
                            else
                            {
                                // Without BJU012, every enabled category that is not bound to a
                                // customer is offered.
                                CMISproUtility.TComboBox.SetComboBox("DBERP", CategoryCombo, @"select XLXSBJFL_BJFLID, XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,'N')<>'Y'
                                                                       and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID)
                                                                     order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ", false);
                            }
                        }

                        //表头设缺省值      
                        if (ControlState == TControlState.Add && CategoryCombo.ItemsCount > 0)
                        {
                            //根据权限设默认选中的分类
                            sValue = GetOption("BJU019").Trim();
                            // Defaults are applied only to a new quote whose category list is not
                            // empty. BJU019's value is tried first, and otherwise the first
                            // category is selected.
                            if (!sValue.Equals("")) CategoryCombo.SelectedValue = sValue; else CategoryCombo.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        //客户和单位赋值
                        if (!cbxKHID.SelectedValue.Trim().Equals(""))
                        {
                            //客户调价
                            if (XSCBXKHID())     //显示客户
                            {
                                //设客户
                                if (!IsPostBack) CMISproUtility.TComboBox.SetComboBox("DBERP", cbxKHID, string.Format("select KH_KHID,KH_MC from KH where KH_KHID='{0}' order by KH_KHID", cbxKHID.SelectedValue.Trim().Replace("'", "''")), false);
                                // The customer list is loaded only on the first request. On
                                // postbacks it is not reloaded here, and only the visibility is
                                // set.
                                cbxKHID.Visible = true;
                                cbxSYDWID.Visible = false;
                            }
                            //单位调价
                            else
                            {
                                //设单位
                                if (!IsPostBack) CMISproUtility.TComboBox.SetComboBox("DBERP", cbxSYDWID, "select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID", false);
                                // The unit list is likewise loaded only on the first request, and
                                // cbxKHID keeps its customer value for the category query below.
                                cbxKHID.Visible = false;
                                cbxSYDWID.Visible = true;
                            }
                            //设表结构
                            sql1.Clear();
                            // This is the same customer-bound category query as the Add branch,
                            // keyed on the customer already on the form rather than one taken from
                            // JXSXX.
                            sql1.Add("select XLXSBJFLKH_BJFLID,XLXSBJFL_BJFLMC ");
                            sql1.Add("from XLXSBJFLKH ");
                            sql1.Add("left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJFLKH_BJFLID ");
                            sql1.Add("where XLXSBJFLKH_KHID=:pKHID ");
                            sql1.Add("order by XLXSBJFL_XSXH,XLXSBJFLKH_BJFLID");
                            // In the unit-display case this still binds the non-empty customer ID,
                            // so a customer with bound categories gets them even while the unit
                            // list is shown.
                            sql1.ParamByName("pKHID").Value = cbxKHID.SelectedValue.Trim();
                            ds = dbERP.OpenDataSet(sql1);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                sState = GetOption("BJU012");
                                CategoryCombo.ClearItems();
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    //使用该权限时只取权限范围内的分类
                                    //权限为：取那些有权限的，不取没权限的，而不是取那些可见的(设为不可见的)
                                    if (!sState.Equals(""))
                                    {
                                        // The same comma-wrapping as in the Add branch applies
                                        // here. Only IDs listed in BJU012 are added.
                                        sState = "," + sState + ",";
                                        if (sState.Contains("," + ds.Tables[0].Rows[i]["XLXSBJFLKH_BJFLID"].ToString().Trim() + ","))
                                        {
                                            CategoryCombo.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJFLKH_BJFLID"].ToString().Trim()));
                                        }
                                    }
                                    //不使用该权限时正常取
                                    else CategoryCombo.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJFLKH_BJFLID"].ToString().Trim()));
                                }
                            }
                            //没有配置客户，则取通用分类
                            else
                            {
                                sql1.Clear();
                                // With no customer-bound rows, this falls back to the general
                                // categories, filtered as in the Add branch.
                                sql1.Add("select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,' ')<>'Y'");
                                sql1.Add(" and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID) ");
                                //增加限制，只显示某些分类或某一类报价单
                                if (!GetOption("BJU012").Equals(""))
                                {
                                    sql1.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", GetOption("BJU012")));
                                }
                                sql1.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID");
                                ds = null;
                                ds = dbERP.OpenDataSet(sql1);
                                CategoryCombo.ClearItems();
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    CategoryCombo.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSBJFL_BJFLID"].ToString().Trim()));
                                }
                            }
                            //记录下来，供页面上回填正确的客户                            
                            txtBGQKHID.Value = txtKHID.Text.ToString();
                            // Both copies are taken only when a customer ID is present. In the
                            // branch below they keep whatever values they already held.
                            txtBGQKH.Value = txtCustomer.Text.ToString();
                        }
                        else
                        {
                            //设单位
                            CMISproUtility.TComboBox.SetComboBox("DBERP", cbxSYDWID, "select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID", false);
                            // Here the unit list is reloaded on every request, unlike the
                            // IsPostBack-guarded load above.
                            cbxKHID.Visible = false;
                            cbxSYDWID.Visible = true;
                            //获取表结构
                            if (!GetOption("BJU012").Equals(""))
                            {
                                // With no customer, only general categories are offered, still
                                // limited by BJU012 when it is set.
                                CMISproUtility.TComboBox.SetComboBox("DBERP", CategoryCombo, @"select XLXSBJFL_BJFLID, XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,'N')<>'Y'
                                                                       and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID)
                                                                     and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", GetOption("BJU012")) + @" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ", false);
                            }
                            else
                            {
                                CMISproUtility.TComboBox.SetComboBox("DBERP", CategoryCombo, @"select XLXSBJFL_BJFLID, XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,'N')<>'Y'
                                                                       and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID)
                                                                     order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ", false);
                            }
                        }
                    }

                    //使用该权限时只取权限范围内的部门
                    sSql = " SELECT BM_BMID,BM_MC FROM BM where 1=1 ";
                    // HJU006 limits departments to the user's permitted ones. When it is empty,
                    // all departments are listed.
                    if (!string.IsNullOrEmpty(GetOption("HJU006").Trim()))
                    {
                        // GetWhereEqual turns the HJU006 option into the condition on BM_BMID.
                        sSql = sSql + " and " + CMISproDataBase.GetWhereEqual("BM_BMID", GetOption("HJU006").Trim());
                    }
                    sSql += " order by BM_BMID";
                    // The department list is rebuilt on every request in this section, so a posted
                    // selection has to match one of the returned rows.
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxXSBMID, sSql, true);
                    // The automatic department choice applies only to new quotes. In other states
                    // the existing selection is kept.
                    if (ControlState == TControlState.Add)
                    {
                        // When exactly two entries exist, the second is selected automatically.
                        if (cbxXSBMID.ItemsCount == 2) cbxXSBMID.SelectedIndex = 1;
                    }

                    //报价分类
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxPJLX, " select XLXSBJDYZZ1_PJLX,SFPJ_PJMC from XLXSBJDYZZ1 left join SFPJ on SFPJ_PJLX=XLXSBJDYZZ1_PJLX where 1=1 "
                        + " and exists ( select 1 from XLXSTZYZ where XLXSBJDYZZ1_JGBID = XLXSTZYZ_JGBID and XLXSTZYZ_YZID = XLXSBJDYZZ1_YZID and XLXSTZYZ_MXBH ='BJD' "
                        + " and exists ( select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = '" + CategoryCombo.SelectedValue.Trim().Replace("'", "''") + "' and XLXSBJFLYZ_YZID = XLXSTZYZ_YZID ))"
                        + "  order by XLXSBJDYZZ1_PJLX", true);

                    //付款情形内容
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxFKQXNR, " select XLXSBJDYZZ8_FKQXNR as ID,XLXSBJDYZZ8_FKQXNR as NAME from XLXSBJDYZZ8 where XLXSBJDYZZ8_FKQXNR<>' ' "
                        + " and exists ( select 1 from XLXSTZYZ where XLXSBJDYZZ8_JGBID = XLXSTZYZ_JGBID and XLXSTZYZ_YZID = XLXSBJDYZZ8_YZID and XLXSTZYZ_MXBH ='BJD' "
                        + " and exists ( select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = '" + CategoryCombo.SelectedValue.Trim().Replace("'", "''") + "' and XLXSBJFLYZ_YZID = XLXSTZYZ_YZID ))"
                        + " order by ID", true);
                    //延时交单等
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxYSJDID, "select YSJD_YSJDID as ID,rtrim(YSJD_ZJM) || '|'|| rtrim(YSJD_YSJDMC) as NAME from YSJD WHERE ISNULL(YSJD_TYBZ, 'N') <> 'Y' ORDER BY YSJD_ZJM ", true);
                    //延时单位
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxGYSID, "select YSDW_GYSID AS ID,GYS_MC AS NAME from YSDW left join GYS on GYS_GYSID = YSDW_GYSID WHERE ISNULL(YSDW_TYBZ, 'N') <> 'Y' ORDER BY ID ", true);
                    //客户所在地
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxKHSZDPRO, "select XZQH_XZQHID,XZQH_PROVINCE from XZQH where XZQH_FID = '86' ORDER BY XZQH_XZQHID ", true);

                    // The city list is refilled only when a province is chosen. A blank entry
                    // comes first, and cities with an empty name are skipped. The county list
                    // below follows the same pattern, keyed on the chosen city.
                    if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
                    {
                        sql1.Clear();
                        sql1.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                        sql1.Add(" order by XZQH_XZQHID ");
                        // The city list is queried by the chosen province as parent. When no
                        // province is chosen, the city list keeps the items it already had.
                        sql1.ParamByName("pFID").Value = cbxKHSZDPRO.SelectedValue.Trim();
                        ds = dbERP.OpenDataSet(sql1);
                        // The city list is cleared and a blank entry is added even when the
                        // province has no cities, so the user can always leave the city empty.
                        cbxKHSZDCITY.ClearItems();
                        cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                if (!ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim().Equals(""))
                                {
                                    cbxKHSZDCITY.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim(), ds.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                                }
                            }
                        }
                    }
                    // This reads the city selection after the city list may just have been rebuilt
                    // above.
                    if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
                    {
                        sql1.Clear();
                        sql1.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                        sql1.Add(" order by XZQH_XZQHID ");
                        // Counties are the rows whose parent is the chosen city, skipping any with
                        // an empty county name.
                        sql1.ParamByName("pFID").Value = cbxKHSZDCITY.SelectedValue.Trim();
                        ds = dbERP.OpenDataSet(sql1);
                        cbxKHSZDCOUNTY.ClearItems();
                        cbxKHSZDCOUNTY.Items.Add(new ListItem("", ""));
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                if (!ds.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                                {
                                    cbxKHSZDCOUNTY.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim(), ds.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                                }
                            }
                        }
                    }

                    //销售交流目录
                    sql1.Clear();
                    // Lists the distinct superiors of all salespeople who have one, labelled by
                    // short code.
                    sql1.Add("select distinct SJ.SJXSYMC,SJ.XSY_ZJM from XSY left join (select XSY_TXY as SJXSYMC, XSY_XSYBH as XSYBH,XSY_ZJM from XSY) SJ on SJ.XSYBH=XSY_SJXSYBH ");
                    // Only salespeople with a superior number are counted. The left join maps that
                    // number to the superior's XSY_TXY and short code, and distinct removes
                    // repeats when several people share a superior.
                    sql1.Add(" where isnull(XSY_SJXSYBH,' ')<>' ' order by SJ.XSY_ZJM,SJ.SJXSYMC");
                    ds = dbERP.OpenDataSet(sql1);
                    cbxXSJLMC.ClearItems();
                    // Unlike the Change branch, the blank item is added only when at least one
                    // superior exists, so an empty result leaves the list with no items.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        cbxXSJLMC.Items.Add(new ListItem("", ""));
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Column 0 is the superior's XSY_TXY and becomes the value. Column 1
                            // is that superior's short code and becomes the first label segment.
                            sValue = ds.Tables[0].Rows[i][0].ToString().Trim();
                            sNAME = ds.Tables[0].Rows[i][1].ToString().Trim();
                            if (sNAME.Equals("")) sNAME = CMISproConvert.ConvertZJM(sValue).Trim();
                            cbxXSJLMC.Items.Add(new ListItem(sNAME + "|" + sValue, sValue));
                        }
                    }
                    //销售条线目录
                    if (GetOption("BJU070").Trim() == "Y")    //控制可选条线,根据录入人建立查询
                    {
                        // Under BJU070, cbxTXY is not filled here. The chosen communication entry
                        // and the HJU006 department filter are passed in acbxTXY.Config instead.
                        acbxTXY.Config["XSJLMC"] = cbxXSJLMC.SelectedValue.Trim();
                        //只加载本人部门权限的销售条线
                        acbxTXY.Config["BMID"] = GetOption("HJU006").Trim();
                    }
                    else if (cbxXSJLMC.SelectedValue.Trim().Equals(""))
                    {
                        // With no communication entry chosen, every enabled sales line is offered.
                        sql1.Clear();
                        // Disabled sales lines are excluded. A null flag counts as enabled.
                        sql1.Add("select XSY_TXY,XSY_ZJM,XSY_SJ from XSY where isnull(XSY_TYBZ,' ')<>'Y' ");
                        if (!string.IsNullOrEmpty(GetOption("HJU006").Trim()))
                        {
                            // Under the HJU006 restriction, lines with no department are still
                            // included.
                            sql1.Add(" and (" + CMISproDataBase.GetWhereEqual("XSY_BMID", GetOption("HJU006").Trim()));
                            sql1.Add(" or isnull(XSY_BMID, ' ') = ' ') ");
                        }
                        sql1.Add(" order by XSY_ZJM,XSY_TXY");
                        ds = dbERP.OpenDataSet(sql1);
                        cbxTXY.ClearItems();
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            cbxTXY.Items.Add(new ListItem("", ""));
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                sValue = ds.Tables[0].Rows[i][0].ToString().Trim();
                                sNAME = ds.Tables[0].Rows[i][1].ToString().Trim();
                                sState = ds.Tables[0].Rows[i][2].ToString().Trim();
                                if (sNAME.Equals("")) sNAME = CMISproConvert.ConvertZJM(sValue).Trim();
                                cbxTXY.Items.Add(new ListItem(sNAME + "|" + sValue + "|" + sState, sValue));
                            }
                        }
                    }
                    else
                    {
                        // With a communication entry chosen, only sales lines whose superior's
                        // XSY_TXY equals that entry are listed.
                        sql1.Clear();
                        // The self-join maps each salesperson's superior number to the superior's
                        // XSY_TXY, which the WHERE clause compares with the chosen entry.
                        sql1.Add("select XSY_TXY,XSY_ZJM,XSY_SJ from XSY left join (select XSY_TXY as SJXSYMC, XSY_XSYBH as XSYBH from XSY) SJ on SJ.XSYBH=XSY_SJXSYBH");
                        sql1.Add(" where isnull(XSY_TYBZ,' ')<>'Y' and SJ.SJXSYMC=:pSJXSYMC ");
                        if (!string.IsNullOrEmpty(GetOption("HJU006").Trim()))
                        {
                            sql1.Add(" and (" + CMISproDataBase.GetWhereEqual("XSY_BMID", GetOption("HJU006").Trim()));
                            sql1.Add(" or isnull(XSY_BMID, ' ') = ' ') ");
                        }
                        sql1.Add(" order by XSY_ZJM,XSY_TXY");
                        // The chosen communication value is bound as the superior name.
                        sql1.ParamByName("pSJXSYMC").Value = cbxXSJLMC.SelectedValue.Trim();
                        ds = dbERP.OpenDataSet(sql1);
                        cbxTXY.ClearItems();
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // As with the other lists in this section, the blank item is added
                            // only when rows were found.
                            cbxTXY.Items.Add(new ListItem("", ""));
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                sValue = ds.Tables[0].Rows[i][0].ToString().Trim();
                                sNAME = ds.Tables[0].Rows[i][1].ToString().Trim();
                                sState = ds.Tables[0].Rows[i][2].ToString().Trim();
                                if (sNAME.Equals("")) sNAME = CMISproConvert.ConvertZJM(sValue).Trim();
                                cbxTXY.Items.Add(new ListItem(sNAME + "|" + sValue + "|" + sState, sValue));
                            }
                        }
                    }
                    //销售区域名称
                    CMISproUtility.TComboBox.SetComboBox("DBERP", cbxXSQYID, string.Format(@"select XSQY_XSQYID,XSQY_XSQYMC from XSQY where isnull(XSQY_TYBZ,' ')<>'Y' 
                                                and exists(select 1 from XLXSBJFL where XLXSBJFL_BJFLID='{0}'
                                                          and (isnull(XLXSBJFL_XSQYIDS,' ')=' ' or ','||rtrim(XLXSBJFL_XSQYIDS)||',' like '%,'||rtrim(XSQY_XSQYID)||',%')
                                                          ) order by XSQY_XSQYID", CategoryCombo.SelectedValue.Trim().Replace("'", "''")), true);

                    // dTmp and sTmp are computed from the category here. Any side effects of these
                    // calls happen before the price-table step.
                    Dictionary<string, double> dTmp = XLBJDUtils.GetCPMLBJCL_BJRCLHQ(CategoryCombo.SelectedValue.Trim(), datQuotationDate.Text);

                    //关联表结构ID
                    string sTmp = XLBJDUtils.GetCPMLBJCL(CategoryCombo.SelectedValue.Trim());

                    //处理价格表问题             
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDMX_BJDID from XLXSBJDMX where XLXSBJDMX_BJDID='{0}'", txtBJDID.Text.Trim().Replace("'", "''"))))
                    {
                        // When the quote already has detail rows in XLXSBJDMX, the price-table
                        // list is narrowed to the saved table. Otherwise SetcbxJGBID() builds the
                        // list.
                        sql1.Clear();
                        // This is the same price-table query and BJU016 filter as in the Change
                        // branch, keyed on the currently selected price table.
                        sql1.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH in ('JGB','JGE') and XLXSJGB_JGBID=:pJGBID ");
                        //只从结构表ID加载，不管生效时间
                        if (!GetOption(100860018, "BJU016").Equals(""))
                        {
                            sql1.Add(" and (isnull(XLXSJGB_CPMLID,' ')=' ' or " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", GetOption(100860018, "BJU016")) + ") ");
                        }
                        sql1.Add(" order by XLXSJGB_YXQS desc,ISNULL(XLXSJGB_YXQZ,'9999-12-31') desc, XLXSJGB_JGBID ");
                        // The selection is read before ClearItems runs, so the saved ID is still
                        // available to bind.
                        sql1.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();
                        ds = dbERP.OpenDataSet(sql1);
                        // If the saved ID no longer matches any row, the list is left empty.
                        cbxJGBID.ClearItems();
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sValue = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                            sJGBID_YXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                            sJGBID_YXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                            sJGBID_JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                            if (sJGBID_YXQS.Equals("")) sJGBID_YXQS = "--"; else sJGBID_YXQS = CMISproConvert.ConvertDate(sJGBID_YXQS);
                            if (sJGBID_YXQZ.Equals("")) sJGBID_YXQZ = "--"; else sJGBID_YXQZ = CMISproConvert.ConvertDate(sJGBID_YXQZ);
                            if (XLBJDUtils.IsJGEJGB(sValue))
                            {
                                cbxJGBID.Items.Add(new ListItem(sValue + "|" + sJGBID_JGBMC, sValue));
                            }
                            else
                            {
                                if (sJGBID_JGBMC.Equals(""))
                                {
                                    // Unlike the Change branch, no material-market suffix is
                                    // appended here.
                                    cbxJGBID.Items.Add(new ListItem(sValue + "|" + sJGBID_YXQS + "至" + sJGBID_YXQZ, sValue));
                                }
                                else
                                {
                                    // Example: ID "J01" with converted dates "A" and "B" and name
                                    // "N" gives "J01|A至B|N".
                                    cbxJGBID.Items.Add(new ListItem(sValue + "|" + sJGBID_YXQS + "至" + sJGBID_YXQZ + "|" + sJGBID_JGBMC, sValue));
                                }
                            }
                        }
                    }
                    else SetcbxJGBID();
                    // The code after the switch runs for both sections and reads the category they
                    // left selected.
                    break;
            }

            // This reads the category as left by whichever branch ran above.
            ComponentCategoryInfo BJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // The hidden total columns depend on the category and on the IsXJY, IsSJY and IsHJY
            // flags.
            string sHidJSLM = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(), IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));
            // The list is cleared first so that rebuilding it on each request does not duplicate
            // its three items.
            cbxCZJSXY.ClearItems();
            cbxCZJSXY.Items.Add(new ListItem("", ""));
            // The blank, "Y" (有) and "N" (无) options are rebuilt on every request.
            cbxCZJSXY.Items.Add(new ListItem("有", "Y"));
            cbxCZJSXY.Items.Add(new ListItem("无", "N"));
            // ShowValue is turned off for this list, while the label texts of the other lists
            // already carry their IDs.
            cbxCZJSXY.ShowValue = false;

            // Columns are rebuilt only when the form did not post BBYS. When BBYS is posted, the
            // current columns and factor fields are left as they are.
            if (Request.Form["BBYS"] == null)
            {
                // The factor settings for the category come back as a dictionary of strings keyed
                // by field name.
                Dictionary<string, string> ObjDic = XLBJDUtils.GetBJDYZ(CategoryCombo.SelectedValue.Trim());
                // GetBJDYZ must return every key read here. A missing key throws
                // KeyNotFoundException.
                txtBJDYZ.Text = ObjDic["BJDYZ"];
                // Each value is copied to a hidden text field, and the rebuild call below reads
                // the trimmed field texts.
                txtTJYSList.Text = ObjDic["TJYSList"];
                txtYZWPIDList.Text = ObjDic["YZWPIDList"];
                txtReadOnlyYZ.Text = ObjDic["ReadOnlyYZ"];
                txtZDWPIDList.Text = ObjDic["ZDWPIDList"];
                txtPFYZID.Text = ObjDic["PFYZ"];
                txtBTYZ.Text = ObjDic["BTYZ"];
                // XSJEYZ and the other values stored here are set from the dictionary on each
                // rebuild, while on BBYS posts the fields keep their posted contents.
                txtXSJEYZ.Text = ObjDic["XSJEYZ"];

                // Factor columns are rebuilt from the values just written to the hidden fields, so
                // these assignments must come first.
                ReBuildYZColByBJFL(txtBJDYZ.Text.Trim(), txtTJYSList.Text.Trim(), txtYZWPIDList.Text.Trim(), txtReadOnlyYZ.Text.Trim(), txtZDWPIDList.Text.Trim());

                //建立接驳报价索引列
                txtTZJGBBJ.Text = BJFLXX.XLXSBJFL_TZJGBBJ;
                // Both index settings come from the category record and are stored in hidden
                // fields before the join columns are rebuilt from them.
                txtTZBJDHQLJ.Text = BJFLXX.XLXSBJFL_TZBJDHQLJ;
                // The join-quote columns also take the page's DecimalPlaces and the hidden-total
                // list sHidJSLM computed above.
                ReBuildJJColByBJFL(txtTZJGBBJ.Text.Trim(), txtTZBJDHQLJ.Text.Trim(), DecimalPlaces, sHidJSLM);

                // The label is shown only when the category has a ZLGZCLS value.
                if (!BJFLXX.XLXSBJFL_ZLGZCLS.Equals("")) lblZLGZCLS.Visible = true; else lblZLGZCLS.Visible = false;
            }

            //-------是否是试探单
            if (BJFLXX.XLXSBJFL_ST == "Y")
            {
                // A trial-quote category shows the trial row and its button. The checkbox is
                // recomputed on every request from the data.
                trST.Visible = true;
                // The box is ticked only when an XLZCJH row has this quote number as its YWDH
                // value, and an empty quote number is looked up as is.
                if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLZCJH where XLZCJH_YWDH='" + txtBJDID.Text.Trim().Replace("'", "''") + "'")) chkZCJH.Checked = true; else chkZCJH.Checked = false;
                btnZCJH.Visible = true;
            }
            else
            {
                // For other categories the trial row and its button are hidden, and the checkbox
                // is not touched.
                trST.Visible = false;
                btnZCJH.Visible = false;
            }

            //-------页面初始化时动态加载汇兑数
            if (!string.IsNullOrEmpty(txtBJDID.Text.Trim()) && CheckModule("100860008") && ControlState == TControlState.Change)
            {
                // Totals are loaded only for a saved quote, in Change state, and when CheckModule
                // passes for the given module ID. The same hidden-total list used for the columns
                // is passed in.
                LoadTotalsInfo(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), sHidJSLM);
            }
            //-------标签显示
            if (cbxKHID.Visible)            
            {
                // Captions follow the final visibility of cbxKHID. In customer mode, the unit
                // caption reads as customer and the second caption reads as pre-sales customer.
                lblSYDWID.Text = "客户：";
                linkSYDWID.Text = "客户";
                linkSYDWID.ToolTip = "客户调整";
                lblKH.Text = "售前客户：";
                linkKH.Text = "售前客户";
            }
            else
            {
                // In unit mode, the unit caption reads as sales unit and the second caption reads
                // as customer.
                lblSYDWID.Text = "销售单位：";
                linkSYDWID.Text = "销售单位";
                linkSYDWID.ToolTip = "销售单位调整";
                lblKH.Text = "客户：";
                linkKH.Text = "客户";
            }
            // The base implementation runs last, after all lists and labels on this page are set.
            base.SetComboxItems();
        }
        #endregion
    }
}
