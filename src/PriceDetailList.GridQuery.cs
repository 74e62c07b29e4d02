/*
 * Builds the query and columns for the price detail grid, and re-imports the price rows of one
 * price table. GetSQL puts together a select over XLXSJGBMX, joined to factor values and lookup
 * tables. It adds where clauses from the fields of CurQueryEntity and registers each bind value in
 * entity.Param. InitGridView adds base price columns, one column per adjust factor and list price
 * columns, and writes the factor ids into txtYZIDList. Both methods read the decimal places from
 * option BJU002 and clamp them to 0..8 the same way. ImportPriceBasis clears and rebuilds one
 * table's rows inside a single transaction on the passed database, then reruns the standard query.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.TSqlParser;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Query;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public partial class PriceDetailList : SingleGridBase
    {
        /// <summary>
        /// Returns only the SQL text; the bind values go into entity.Param as it runs, so the
        /// caller must execute the text with that same entity. Every parameter named with a leading
        /// colon in the text is added by one of the branches below.
        /// </summary>
        private string GetSQL()
        {
            string strYZIDList = txtYZIDList.Value;
            string[] strArray = strYZIDList.Split(',');
            string sql;
            string sMLFFL = GetOption(100860000, "BJU018");
            // Decimal places default to 5 when option BJU002 is empty, then are clamped to 0..8: a
            // setting of 12 becomes 8 and -1 becomes 0. InitGridView repeats this exact rule so
            // column formats match the rounding here.
            int _intXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (_intXSWS < 0)
                _intXSWS = 0;
            else if (_intXSWS > 8)
                _intXSWS = 8;

            #region 构造SQL
            StringBuilder sbSQL = new StringBuilder();

            sbSQL.AppendLine("select rtrim(XLXSJGBMX_JGBID)||'|'||XLXSJGB_JGBMC as JGBXX,XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,RTRIM(XLXSJGBMX_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZ,XLXSJGBMX_DYDJID,");
            sbSQL.AppendLine("XLXSJGBMX_JLDW as JLDW,");
            sbSQL.AppendLine("       XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,");
            // When sMLFFL is "Y", each price takes its M-suffixed column if that is nonzero,
            // otherwise the plain one. The list prices from the M columns go through RoundFix with
            // _intXSWS decimals, e.g. RoundFix(XLXSJGBMX_HSBJM,5) by default. The aliases keep the
            // plain column names, so grid fields bind the same way in both branches.
            if (sMLFFL.Equals("Y"))
            {
                sbSQL.AppendLine("    case when XLXSJGBMX_WSJJM <> 0 then XLXSJGBMX_WSJJM else XLXSJGBMX_WSJJ end as XLXSJGBMX_WSJJ,");
                sbSQL.AppendLine("    case when XLXSJGBMX_HSJJM <> 0 then XLXSJGBMX_HSJJM else XLXSJGBMX_HSJJ end as XLXSJGBMX_HSJJ, ");
                sbSQL.AppendLine("    case when XLXSJGBMX_HSBJM <> 0 then RoundFix(XLXSJGBMX_HSBJM," + _intXSWS.ToString().Trim() + ") else XLXSJGBMX_HSBJ end as XLXSJGBMX_HSBJ,");
                sbSQL.AppendLine("    case when XLXSJGBMX_WSBJM <> 0 then RoundFix(XLXSJGBMX_WSBJM," + _intXSWS.ToString().Trim() + ") else XLXSJGBMX_WSBJ end as XLXSJGBMX_WSBJ, ");
            }
            else
                sbSQL.AppendLine("       XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ, ");
            sbSQL.AppendLine("       XLXSJGBMX_SYXH, XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,XLXSJGB_TJYS ");
            // The ten factor value columns YZZ01..YZZ10 are aliased TZYZ_JZ01..TZYZ_JZ10, carrying
            // the TZYZ_ prefix that InitGridView uses for factor column field names.
            sbSQL.AppendLine(" ,XLXSJGBYZZ0_YZZ01 as TZYZ_JZ01,XLXSJGBYZZ0_YZZ02 as TZYZ_JZ02,XLXSJGBYZZ0_YZZ03 as TZYZ_JZ03,XLXSJGBYZZ0_YZZ04 as TZYZ_JZ04,XLXSJGBYZZ0_YZZ05 as TZYZ_JZ05 ");
            sbSQL.AppendLine(" ,XLXSJGBYZZ0_YZZ06 as TZYZ_JZ06,XLXSJGBYZZ0_YZZ07 as TZYZ_JZ07,XLXSJGBYZZ0_YZZ08 as TZYZ_JZ08,XLXSJGBYZZ0_YZZ09 as TZYZ_JZ09,XLXSJGBYZZ0_YZZ10 as TZYZ_JZ10 ");
            sbSQL.AppendLine(" from XLXSJGBMX ");
            sbSQL.AppendLine(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_Q on XLXSBJXLGGTHB_Q.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID ");
            sbSQL.AppendLine(" left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=XLXSJGBMX_JGBID and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
            // XLXSCLQD is joined only when one of these three fields is filled, because the
            // filters on XLXSCLQD_JGCZBID and XLXSCLQD_JGCZBBBID further down need it. Keep this
            // condition in step with those filters.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim())
                    || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim())
                    || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID2").Value.Trim()))
            {
                sbSQL.AppendLine(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
            }
            // XLXHB is joined only for the DTCLID filter on XLXHB_DTCLID below; both depend on the
            // same field.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
            {
                sbSQL.AppendLine(" left join XLXHB on XLXHB_XLXHID = XLXSJGBMX_XLXHID ");
            }
            sbSQL.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ");
            // :pMXBH is bound in both branches of the txtBJLY check, so this join always has a
            // value.
            sbSQL.AppendLine(" left join XLXSJGB on XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=XLXSJGBMX_JGBID ");
            // "where 1=1" lets every later filter start with " and " whether or not any filter
            // before it was added.
            sbSQL.AppendLine("where 1=1 ");

            // Source "C" filters on the id list in CategoryIds through GetWhereEqual and binds
            // pMXBH to the fixed value "JGC". Any other source filters on one id bound as :pJGBID.
            if (txtBJLY.Value.Equals("C"))
            {
                sbSQL.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", CategoryIds.Value.Trim()));
                entity.Param.Add("pMXBH", "JGC");
            }
            else
            {
                sbSQL.AppendLine(" and XLXSJGBMX_JGBID=:pJGBID ");
                string sJGBIDx = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string sMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                // On the first load, a JGBID page parameter replaces both the JGBID and MXBH query
                // values, even if MXBH is empty there. On postbacks the query entity values are
                // used.
                if (!IsPostBack) //第一次进入模块，选择查询条件时
                {
                    if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                    {
                        sJGBIDx = PageParam.GetRTrimString("JGBID");
                        sMXBH = PageParam.GetRTrimString("MXBH");
                    }
                }

                entity.Param.Add("pJGBID", sJGBIDx);
                entity.Param.Add("pMXBH", sMXBH);
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                sbSQL.AppendLine("\r\n and XLXSCLQD_JGCZBID = :pJGCZBID ");
                // Only the text before the first '|' is bound, so a value such as "X1|text" binds
                // "X1"; a value without '|' is bound whole.
                entity.Param.Add("pJGCZBID", CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0]);
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim()))
            {
                sbSQL.AppendLine("\r\n and XLXSCLQD_JGCZBBBID = :pJGCZBBBID ");
                entity.Param.Add("pJGCZBBBID", CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID2").Value.Trim()))
            {
                // JGCZBID2 filters the same column as JGCZBID but with its own parameter; when
                // both are filled, a row must match both values.
                sbSQL.AppendLine("\r\n and XLXSCLQD_JGCZBID = :pJGCZBID2 ");
                entity.Param.Add("pJGCZBID2", CurQueryEntity.FieldByName("JGCZBID2").Value.Trim());
            }
            // "1" keeps rows that have an XLXSCLQD entry with the same XLXHID, XLGGID, XLBZID and
            // DYDJID, "2" keeps rows that have none, and any other value adds no filter.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WCLQD").Value.Trim()))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WCLQD").Value.Trim()))
                {
                    if (CurQueryEntity.FieldByName("WCLQD").Value.Trim().Equals("1"))
                    {

                        sbSQL.AppendLine("\r\n and exists(select 1 from XLXSCLQD XLXSCLQDA WHERE XLXSCLQDA.XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQDA.XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID AND XLXSCLQDA.XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID ");
                        sbSQL.AppendLine("\r\n            AND XLXSCLQDA.XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID) ");
                    }
                    else if (CurQueryEntity.FieldByName("WCLQD").Value.Trim().Equals("2"))
                    {
                        sbSQL.AppendLine("\r\n and NOT exists(select 1 from XLXSCLQD XLXSCLQDA WHERE XLXSCLQDA.XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and  XLXSCLQDA.XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID AND XLXSCLQDA.XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID ");
                        sbSQL.AppendLine("\r\n            AND XLXSCLQDA.XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID) ");
                    }
                }
            }
            // WGCP here and XLCP below follow the same 1/2 exists rule, checked against XLWGCP and
            // XLXLB on the same four ids.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WGCP").Value.Trim()))
            {
                if (CurQueryEntity.FieldByName("WGCP").Value.Trim().Equals("1"))
                {
                    sbSQL.AppendLine("\r\n and exists(select 1 from XLWGCP WHERE XLWGCP_XLXHID=XLXSJGBMX_XLXHID and  XLWGCP_XLGGID=XLXSJGBMX_XLGGID AND XLWGCP_XLBZID=XLXSJGBMX_XLBZID ");
                    sbSQL.AppendLine("\r\n            AND XLWGCP_DYDJID=XLXSJGBMX_DYDJID) ");
                }
                else if (CurQueryEntity.FieldByName("WGCP").Value.Trim().Equals("2"))
                {
                    sbSQL.AppendLine("\r\n and NOT exists(select 1 from XLWGCP WHERE XLWGCP_XLXHID=XLXSJGBMX_XLXHID and  XLWGCP_XLGGID=XLXSJGBMX_XLGGID AND XLWGCP_XLBZID=XLXSJGBMX_XLBZID ");
                    sbSQL.AppendLine("\r\n            AND XLWGCP_DYDJID=XLXSJGBMX_DYDJID) ");
                }
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLCP").Value.Trim()))
            {
                if (CurQueryEntity.FieldByName("XLCP").Value.Trim().Equals("1"))
                {
                    sbSQL.AppendLine("\r\n and exists(select 1 from XLXLB WHERE XLXLB_XLXHID=XLXSJGBMX_XLXHID and  XLXLB_XLGGID=XLXSJGBMX_XLGGID AND XLXLB_XLBZID=XLXSJGBMX_XLBZID ");
                    sbSQL.AppendLine("\r\n            AND XLXLB_DYDJID=XLXSJGBMX_DYDJID) ");
                }
                else if (CurQueryEntity.FieldByName("XLCP").Value.Trim().Equals("2"))
                {
                    sbSQL.AppendLine("\r\n and NOT exists(select 1 from XLXLB WHERE XLXLB_XLXHID=XLXSJGBMX_XLXHID and XLXLB_XLGGID=XLXSJGBMX_XLGGID AND XLXLB_XLBZID=XLXSJGBMX_XLBZID ");
                    sbSQL.AppendLine("\r\n            AND XLXLB_DYDJID=XLXSJGBMX_DYDJID) ");
                }
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WJGBYS1").Value.Trim()))
            {
                // Drops rows that already have an XLXSJGBYZZ1 record for the chosen factor id on
                // the same four ids.
                sbSQL.AppendLine("\r\n and NOT exists(SELECT 1 FROM XLXSJGBYZZ1 WHERE XLXSJGBYZZ1_YZID=:pYZID AND  XLXSJGBYZZ1_XLXHID=XLXSJGBMX_XLXHID and  XLXSJGBYZZ1_XLGGID=XLXSJGBMX_XLGGID AND XLXSJGBYZZ1_XLBZID=XLXSJGBMX_XLBZID ");
                sbSQL.AppendLine("\r\n            AND XLXSJGBYZZ1_DYDJID=XLXSJGBMX_DYDJID) ");
                entity.Param.Add("pYZID", CurQueryEntity.FieldByName("WJGBYS1").Value.Trim());
            }

            //型号查询
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                // Without exact matching (XLXHIDJQPP not "TRUE", case-insensitive), the model id
                // is a contains match: "YJV" is bound as "%YJV%".
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sbSQL.AppendLine(" \r\n and XLXSJGBMX_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                string xLXHIDJQPP = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(xLXHIDJQPP))
                {
                    string[] sxLXHIDJQPPs = xLXHIDJQPP.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);//用字符串数组存储分割后的值
                    // In exact mode, two or more comma-separated entries such as "A,B" go to
                    // GetWhereEqual as the whole string; a single entry such as "A" binds as
                    // :pXLXHID = 'A'.
                    if (sxLXHIDJQPPs.Length >= 2)
                    {
                        sbSQL.AppendLine(" \r\n  and " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", xLXHIDJQPP));
                    }
                    else
                    {
                        sbSQL.AppendLine("  \r\n and XLXSJGBMX_XLXHID = :pXLXHID ");
                        entity.Param.Add("pXLXHID", xLXHIDJQPP);
                    }

                }
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
            {
                sbSQL.AppendLine(" \r\n and XLXHB_DTCLID = :pDTCLID ");
                entity.Param.Add("pDTCLID", CurQueryEntity.FieldByName("DTCLID").Value.Trim());
            }

            if (!CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    // The spec filter checks the replacement table joined as XLXSBJXLGGTHB_Q, not
                    // XLXSJGBMX. Each '*' is turned into '×' so that a typed "3*2.5" matches
                    // stored "3×2.5"; exact mode below does the same.
                    sbSQL.AppendLine("  and XLXSBJXLGGTHB_Q.XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ");
                    entity.Param.Add("pXLGGID", "%" + (CurQueryEntity.FieldByName("XLGGID").Value.Trim()).Replace("*", "×") + "%");
                }
            }
            else
            {
                string xLXGIDJQPP = CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                if (!string.IsNullOrEmpty(xLXGIDJQPP))
                {
                    string[] sxLXGIDJQPPs = xLXGIDJQPP.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);//用字符串数组存储分割后的值
                    if (sxLXGIDJQPPs.Length >= 2)
                    {
                        sbSQL.AppendLine("  and " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual(" XLXSBJXLGGTHB_Q.XLXSBJXLGGTHB_XLGGIDCH", xLXGIDJQPP.Replace('*', '×')));
                    }
                    else
                    {
                        sbSQL.AppendLine("  and XLXSBJXLGGTHB_Q.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        entity.Param.Add("pXLGGID", CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×"));
                    }

                }
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ST").Value.Trim()))
            {
                sbSQL.AppendLine(" and XLXSJGBMX_XLBZID = :pST ");
                entity.Param.Add("pST", CurQueryEntity.FieldByName("ST").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
            {
                sbSQL.AppendLine(" and XLXSJGBMX_DYDJID = :pDYDJ ");
                entity.Param.Add("pDYDJ", CurQueryEntity.FieldByName("DYDJ").Value.Trim());
            }
            // JGHC codes: 1 keeps negative list prices, 2 list below base, 3 list equal to base, 4
            // list above base. A row qualifies if either the tax-free or the tax-inclusive pair
            // meets the test, and any other code adds nothing.
            if (!CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals(""))
            {
                if (CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("1"))
                {
                    sbSQL.AppendLine(" and (XLXSJGBMX_WSBJ < 0 or XLXSJGBMX_HSBJ < 0)");
                }
                else if (CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("2"))
                {
                    sbSQL.AppendLine(" and (XLXSJGBMX_WSBJ < XLXSJGBMX_WSJJ or XLXSJGBMX_HSBJ < XLXSJGBMX_HSJJ)");
                }
                else if (CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("3"))
                {
                    sbSQL.AppendLine(" and (XLXSJGBMX_WSBJ = XLXSJGBMX_WSJJ or XLXSJGBMX_HSBJ = XLXSJGBMX_HSJJ)");
                }
                else if (CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("4"))
                {
                    sbSQL.AppendLine(" and (XLXSJGBMX_WSBJ > XLXSJGBMX_WSJJ or XLXSJGBMX_HSBJ > XLXSJGBMX_HSJJ)");
                }
            }

            if (!CurQueryEntity.FieldByName("LZYZ").Value.ToString().Trim().Equals(""))
            {
                // "JZ03" becomes "03", giving isnull(XLXSJGBYZZ0_YZZ03,0)=0, which keeps rows
                // whose value for that factor is null or zero. The digits-only check means text
                // that isn't a number never reaches the column name and adds no filter.
                string sYZ = CurQueryEntity.FieldByName("LZYZ").Value.ToString().Trim().Replace("JZ", "");
                if (Regex.IsMatch(sYZ, "^[0-9]+$"))
                    sbSQL.AppendLine(" and isnull(XLXSJGBYZZ0_YZZ"+ sYZ +",0)=0");

            }
            sbSQL.AppendLine("order by XLXSJGBMX_JGBID, XLXSJGBMX_XSXH ");

            sql = sbSQL.ToString();

            #endregion
            return sql;
        }

        /// <summary>
        /// Builds the grid columns; JGBXX is hidden unless the source is "C", the only mode where
        /// GetSQL can return rows from several price tables.
        /// </summary>
        private void InitGridView()
        {
            if (!txtBJLY.Value.Equals("C"))
                ContentGrid.FindColumnByFieldName("JGBXX").Visible = false;

            int _intXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (_intXSWS < 0)
                _intXSWS = 0;
            else if (_intXSWS > 8)
                _intXSWS = 8;

            string sJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            // Same first-load rule as GetSQL: a JGBID page parameter overrides the query value
            // when the page is not a postback.
            if (!IsPostBack && !string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
            {
                sJGBID = PageParam.GetRTrimString("JGBID");
            }
            // The returned factor order fixes the factor column order, placed between the base
            // price and list price columns. txtYZIDList is emptied first so that factors from an
            // earlier build don't pile up.
            List<AdjustFactorInfo> openingBalances = XLBJDUtils.GetPriceGroupProcessesSorted(sJGBID);
            txtYZIDList.Value = "";
            string sMLFFL = GetOption(100860000, "BJU018");
            // When sMLFFL is "Y", the base price columns get 6 where the other branch passes
            // _intXSWS. The list price columns further down always get _intXSWS.
            if (sMLFFL.Equals("Y"))
            {
                AddColumn("XLXSJGBMX_WSJJ", "无税基价", 6, 80);
                AddColumn("XLXSJGBMX_HSJJ", "含税基价", 6, 80);
            }
            else
            {
                AddColumn("XLXSJGBMX_WSJJ", "无税基价", _intXSWS, 80);
                AddColumn("XLXSJGBMX_HSJJ", "含税基价", _intXSWS, 80);
            }
            foreach (AdjustFactorInfo openingBalance in openingBalances)
            {
                // Factors with XLXSTZYZ_JJFS "JJ" get a "(元)" caption and _intXSWS; every other
                // method gets "(%)" and XLBJDUtils.JGBYZZDecimal.
                if (openingBalance.XLXSTZYZ_JJFS.Trim().Equals("JJ"))
                    AddColumn("TZYZ_" + openingBalance.XLXSTZYZ_YZID.Trim(), openingBalance.XLXSTZYZ_YZMC.Trim() + "(元)", _intXSWS, 80);
                else
                    AddColumn("TZYZ_" + openingBalance.XLXSTZYZ_YZID.Trim(), openingBalance.XLXSTZYZ_YZMC.Trim() + "(%)", XLBJDUtils.JGBYZZDecimal, 80);

                txtYZIDList.Value = txtYZIDList.Value + openingBalance.XLXSTZYZ_YZID.Trim() + ",";
            }
            // Removes the trailing comma, so ids "A" and "B" leave "A,B", and no factors leave an
            // empty string.
            txtYZIDList.Value = txtYZIDList.Value.TrimEnd(',');
            AddColumn("XLXSJGBMX_WSBJ", "无税表价", _intXSWS, 80);
            AddColumn("XLXSJGBMX_HSBJ", "含税表价", _intXSWS, 80);

            AddColumn("XLXSJGBMX_BZ", "备注", 150);
            AddColumn("XLXSJGBMX_WHR", "维护人", 72);
            AddColumn("XLXSJGBMX_WHSJ", "维护时间", TDateTimeEditKinds.DateTime);
        }

        /// <summary>
        /// Rebuilds every detail row of price table sJGBID. It asks before removing existing rows,
        /// re-inserts them through InsertCLCB_CCJasJJ, recalculates through
        /// MaterialMarketPriceList.SaveOrderDetail, then refreshes the grid.
        /// </summary>
        private void ImportPriceBasis(TDatabase dberp, string sMXBH, string sJGBID, string sJGBIDS, int iXSWS, string sJSBLFS)
        {
            string strJSCPXXYFOS = GetOption(100860000, "BJU003");//基价体现根据历史成本
            string strSYJG = "N";//是否有应用价格
            // Single quotes are doubled so the id can sit inside the quoted literals of the
            // string-built statements below; null becomes "".
            string sJGBIDSql = sJGBID == null ? "" : sJGBID.Replace("'", "''");
            try
            {
                // The transaction opens before the existence check, so every early return below
                // must roll back, and does.
                dberp.BeginTrans();

                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGBMX where  XLXSJGBMX_JGBID='{0}'", sJGBIDSql)))
                {

                    string strRetu = "已有数据将清空，按所依出厂价重新导入，是否继续？";
                    Confirm.Register("IsQD", strRetu);
                    Confirm.ShowBtnText = BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo;
                    // No recorded answer means the question hasn't been answered: it is asked and
                    // the method ends with nothing changed. "N" clears it and ends the same way,
                    // and "Y" clears it and carries on to the delete.
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        dberp.RollbackTrans();
                        return;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        dberp.RollbackTrans();
                        return;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }


                    // This must run before the deletes, since afterwards the rows are gone. A "Y"
                    // here skips the sort order update at the end of the transaction and sends the
                    // flow into btnXHJDDZKC_Click after commit.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGBMX where XLXSJGBMX_SYXH<>0 and XLXSJGBMX_JGBID='{0}'", sJGBIDSql))) strSYJG = "Y";

                    Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-delete-XLXSJGBMX-Begin"));

                    // Detail rows and their factor value rows (XLXSJGBYZZ0) are both deleted
                    // inside the transaction, so a failure later restores both.
                    dberp.ExecSQL(string.Format("delete from XLXSJGBMX where XLXSJGBMX_JGBID='{0}'", sJGBIDSql));

                    Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-delete-XLXSJGBMX-End"));

                    Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-delete-XLXSJGBYZZ0-Begin"));

                    dberp.ExecSQL(string.Format("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID='{0}'", sJGBIDSql));

                    Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-delete-XLXSJGBYZZ0-End"));
                }

                Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-InsertCLCB_CCJasJJ-Begin"));
                
                // Rows are inserted before SaveOrderDetail runs, since the recalculation works on
                // the rows of this table.
                InsertCLCB_CCJasJJ(dberp, tSession, sJGBID, sJGBIDS);

                Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-InsertCLCB_CCJasJJ-End"));

                Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-DoCPJJ-Begin"));

                MaterialMarketPriceList.SaveOrderDetail(dberp, sMXBH, sJGBID, true, iXSWS, sJSBLFS,tSession.UserId,tSession.UserName, strJSCPXXYFOS);

                Mac.MacLog.TraceFormat(string.Format("DRCLCB_1-DoCPJJ-End"));

                // The sort order is rebuilt only when no earlier row had a nonzero XLXSJGBMX_SYXH.
                if (!strSYJG.Equals("Y"))
                {
                    JGBMLInfo.UpdateDetailSortOrderByMode(dberp, sJGBID, sMXBH);
                }
                dberp.CommitTrans();
            }
            catch (Exception e)
            {
                // Any failure shows its message and rolls back. The return skips the grid refresh,
                // so the page keeps showing the old data.
                ShowMessage(e.Message);
                dberp.RollbackTrans();
                return;
            }
            // After commit, pendingSyncFlag is set to "D" before btnXHJDDZKC_Click is called
            // directly with null sender and arguments; otherwise only a completion message is
            // shown.
            if (strSYJG.Equals("Y"))
            {
                pendingSyncFlag = "D";
                btnXHJDDZKC_Click(null, null);
            }
            else
            {
                ShowMessage("导入基价完成！");
            }
            // Reruns the standard query and refreshes the form area so the grid shows the imported
            // rows; this runs only on the committed path.
            Master_OnStandardQuery(null, null);
            FormAreaUpdate();
        }
    }
}
