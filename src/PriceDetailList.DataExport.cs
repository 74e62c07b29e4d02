/*
 * Exports this page's price table detail rows to an .xlsx file that the browser then downloads,
 * and offers a row lookup over prebuilt per-model indexes. The export handler first works out the
 * price table id and detail number. It then builds a caption map of the columns to keep: fixed
 * columns plus one per adjustment factor. It reads the table's validity period and builds one SQL
 * query whose joins and filters come from the CurQueryEntity fields. The result is trimmed to the
 * mapped columns, given headers, written through the NPOI helper and served through a hidden
 * iframe that points at the temp-file download handler. FastSelect narrows rows by model, then
 * spec, then voltage level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW;
using BraraRia.N_COMPRESS;
using BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using System.Data;
using BraraRia.N_PUBLIC.PublicCommUtils;
using System.Data.OleDb;
using System.IO;

namespace BraraRia.CableSalesQuote
{
    public partial class PriceDetailList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        protected void btnSJDC_Click(object sender, EventArgs e)
        {
            // InitEntityByCondition must run first, so that CurQueryEntity holds the current
            // conditions read here and throughout the query building below.
            InitEntityByCondition();
            int iDecimal = XLBJDUtils.BJCLPriceDecimal;
            string sJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            string sMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
            // A JGBID in the page parameters overrides the query entity, and MXBH is then also
            // taken from the page parameters, even when it is empty there.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
            {
                sJGBID = PageParam.GetRTrimString("JGBID");
                sMXBH = PageParam.GetRTrimString("MXBH");
            }
            // Without a price table id there is nothing to export, so the handler stops before any
            // file or query work.
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询数据！");
                return;
            }
            string defaultmc = "";
            // The file's display name comes from txtJGBID, not from sJGBID; for example "P01"
            // gives "P01价格表明细.xlsx", stored under the temp path until it is downloaded.
            defaultmc = txtJGBID.Value.Trim() + "价格表明细";
            string sTempXlsxFile = FileService.CombineTempPath(defaultmc + ".xlsx");
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            // cols is both a whitelist and a caption map: a result column is exported only if its
            // name is a key here, and its header becomes the value. Output column order follows
            // the SELECT list, not the order of insertion here.
            Dictionary<string, string> cols = new Dictionary<string, string>();
            cols.Clear();
            // In mode "C" the rows can come from several price tables listed in CategoryIds, so
            // the "id|name" column JGBXX is exported while the grid column is hidden.
            if (txtBJLY.Value.Equals("C"))
            {
                ContentGrid.FindColumnByFieldName("JGBXX").Visible = false;
                cols.Add("JGBXX", "基价价格表");
            }
            cols.Add("XLXSJGBMX_XH", "序号");
            cols.Add("XLXSJGBMX_XLXHID", "型号");
            cols.Add("XLXSJGBMX_XLGGID", "规格");
            cols.Add("XLBZ", "标准");
            cols.Add("XLXSJGBMX_DYDJID", "电压等级");
            cols.Add("JLDW", "计量单位");
            cols.Add("XLXSJGBMX_YXQS", "有效期始");
            cols.Add("XLXSJGBMX_YXQZ", "有效期止");
            cols.Add("XLXSJGBMX_WSJJ", "无税基价");
            cols.Add("XLXSJGBMX_HSJJ", "含税基价");
            List<AdjustFactorInfo> ListTZYZ = XLBJDUtils.GetPriceGroupProcessesSorted(sJGBID);
            // Adds one column per adjustment factor, in the order returned. Factors whose JJFS is
            // "JJ" get "(元)" and all others "(%)". Dictionary.Add throws ArgumentException if two
            // factors share a YZID, which ends the export.
            foreach (AdjustFactorInfo Item in ListTZYZ)
            {
                if (Item.XLXSTZYZ_JJFS.Trim().Equals("JJ"))
                    cols.Add("TZYZ_" + Item.XLXSTZYZ_YZID.Trim(), Item.XLXSTZYZ_YZMC.Trim() + "(元)");
                else
                    cols.Add("TZYZ_" + Item.XLXSTZYZ_YZID.Trim(), Item.XLXSTZYZ_YZMC.Trim() + "(%)");
            }
            cols.Add("XLXSJGBMX_WSBJ", "无税表价");
            cols.Add("XLXSJGBMX_HSBJ", "含税表价");
            cols.Add("XLXSJGBMX_BZ", "备注");
            cols.Add("XLXSJGBMX_WHR", "维护人");
            cols.Add("XLXSJGBMX_WHSJ", "维护时间");
            // When strZB is "Y", the query prefers the manually entered prices (the columns ending
            // in M) over the computed ones.
            string strZB = GetOption(100860000, "BJU018");
            // Decimal places for rounding manual table prices come from BJU002, or 5 when it is
            // empty, clamped to 0..8; "10" gives 8 and "-1" gives 0. Because it is an int, only
            // digits reach the SQL text.
            int iRound = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iRound < 0) iRound = 0;
            if (iRound > 8) iRound = 8;
            #region 加载有效期始止
            SQL.Clear();
            // isnull maps a missing date to 1900-01-01, so Convert.ToDateTime below never receives
            // DBNull.
            SQL.Add("  select isnull(XLXSJGB_YXQS, convert(datetime,'1900-01-01')) as XLXSJGB_YXQS,isnull(XLXSJGB_YXQZ, convert(datetime,'1900-01-01')) as XLXSJGB_YXQZ from XLXSJGB where 1=1 AND XLXSJGB_MXBH=:pMXBH ");

            // In mode C the detail number is fixed to "JGC" and the ids come from CategoryIds;
            // otherwise the single sJGBID and sMXBH are used.
            if (txtBJLY.Value.Equals("C"))
            {
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGB_JGBID", CategoryIds.Value.Trim()));
                SQL.ParamByName("pMXBH").Value = "JGC";
            }
            else
            {
                SQL.Add(" and XLXSJGB_JGBID=:pJGBID ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pMXBH").Value = sMXBH;
            }
            DataSet dsSQL = DB.OpenDataSet(SQL);
            string strYXQS = "1900-01-01"; string strYXQZ = "1900-01-01";
            // Only the first row's period is used. With no row, both dates stay "1900-01-01". The
            // dates are formatted as yyyy-MM-dd and passed to the main query as constants.
            if (dsSQL.Tables[0].Rows.Count > 0)
            {
                DataRow Drrr = dsSQL.Tables[0].Rows[0];
                strYXQS = Convert.ToDateTime(Drrr["XLXSJGB_YXQS"]).ToString("yyyy-MM-dd");
                strYXQZ = Convert.ToDateTime(Drrr["XLXSJGB_YXQZ"]).ToString("yyyy-MM-dd");
            }
            #endregion

            SQL.Clear();
            // JGBXX and XLBZ are built as "id|name" strings by concatenating the trimmed id, a bar
            // and the name.
            SQL.Add(" select rtrim(XLXSJGBMX_JGBID)||'|'||XLXSJGB_JGBMC as JGBXX,XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,RTRIM(XLXSJGBMX_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZ,XLXSJGBMX_DYDJID,");
            SQL.Add(" XLXSJGBMX_JLDW as JLDW,");
            // Every exported row shows the validity period of the header read above, bound through
            // :pYXQS and :pYXQZ further down.
            SQL.Add(" :pYXQS as XLXSJGBMX_YXQS,");
            SQL.Add(" :pYXQZ as XLXSJGBMX_YXQZ ");
            // Factor values are aliased TZYZ_JZ01..TZYZ_JZ10. A factor's column survives the
            // trimming only when "TZYZ_" plus its YZID equals one of these aliases, for example
            // YZID "JZ03".
            SQL.Add(" ,XLXSJGBYZZ0_YZZ01 as TZYZ_JZ01,XLXSJGBYZZ0_YZZ02 as TZYZ_JZ02,XLXSJGBYZZ0_YZZ03 as TZYZ_JZ03,XLXSJGBYZZ0_YZZ04 as TZYZ_JZ04,XLXSJGBYZZ0_YZZ05 as TZYZ_JZ05 ");
            SQL.Add(" ,XLXSJGBYZZ0_YZZ06 as TZYZ_JZ06,XLXSJGBYZZ0_YZZ07 as TZYZ_JZ07,XLXSJGBYZZ0_YZZ08 as TZYZ_JZ08,XLXSJGBYZZ0_YZZ09 as TZYZ_JZ09,XLXSJGBYZZ0_YZZ10 as TZYZ_JZ10, ");
            if (strZB.Equals("Y"))
            {
                // A nonzero manual value wins over the computed one: WSJJM 12.5 with WSJJ 12.3
                // gives 12.5, while WSJJM 0 gives 12.3. Only the table prices are passed through
                // RoundFix to iRound places.
                SQL.Add(" case when XLXSJGBMX_WSJJM <> 0 then XLXSJGBMX_WSJJM else XLXSJGBMX_WSJJ end as XLXSJGBMX_WSJJ,");
                SQL.Add(" case when XLXSJGBMX_HSJJM <> 0 then XLXSJGBMX_HSJJM else XLXSJGBMX_HSJJ end as XLXSJGBMX_HSJJ, ");
                SQL.Add(" case when XLXSJGBMX_HSBJM <> 0 then RoundFix(XLXSJGBMX_HSBJM," + iRound.ToString().Trim() + ") else XLXSJGBMX_HSBJ end as XLXSJGBMX_HSBJ,");
                SQL.Add(" case when XLXSJGBMX_WSBJM <> 0 then RoundFix(XLXSJGBMX_WSBJM," + iRound.ToString().Trim() + ") else XLXSJGBMX_WSBJ end as XLXSJGBMX_WSBJ, ");
            }
            else
                SQL.Add(" XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ, ");
            SQL.Add(" XLXSJGBMX_SYXH,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ,XLXSJGB_TJYS ");
            SQL.Add(" from XLXSJGBMX ");
            SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_Q2 on XLXSBJXLGGTHB_Q2.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID ");
            SQL.Add(" left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=XLXSJGBMX_JGBID and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
            // XLXSCLQD is joined only when at least one of the three filters that test its columns
            // is set.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim())
                || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim())
                || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID2").Value.Trim()))
            {
                SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
            }
            // XLXHB is needed only for the DTCLID filter further down, so it is joined only then.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
            {
                SQL.Add(" left join XLXHB on XLXHB_XLXHID = XLXSJGBMX_XLXHID ");
            }
            SQL.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ");
            // XLXSJGB supplies JGBMC and TJYS and is limited to :pMXBH, so each detail row joins
            // the header for this detail number.
            SQL.Add(" left join XLXSJGB on XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=XLXSJGBMX_JGBID ");
            if (txtBJLY.Value.Equals("C"))
            {
                SQL.Add("where 1=1 ");
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", CategoryIds.Value.Trim()));
                SQL.ParamByName("pMXBH").Value = "JGC";
            }
            else
            {
                SQL.Add("where 1=1 ");
                SQL.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pMXBH").Value = sMXBH;
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                // JGCZBID can hold "id|name"; only the part before the first bar is compared, so
                // "A01|铜" gives "A01".
                SQL.Add("\r\n and XLXSCLQD_JGCZBID = :pJGCZBID ");
                SQL.ParamByName("pJGCZBID").Value = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim()))
            {
                SQL.Add("\r\n and XLXSCLQD_JGCZBBBID = :pJGCZBBBID ");
                SQL.ParamByName("pJGCZBBBID").Value = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID2").Value.Trim()))
            {
                SQL.Add("\r\n and XLXSCLQD_JGCZBID = :pJGCZBID2 ");
                SQL.ParamByName("pJGCZBID2").Value = CurQueryEntity.FieldByName("JGCZBID2").Value.Trim();
            }
            // For WCLQD, and likewise WGCP and XLCP, "1" keeps rows whose model, spec, standard
            // and voltage combination exists in the named table, and "2" keeps rows where it does
            // not. Any other value adds no filter.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WCLQD").Value.Trim()))
            {
                if (CurQueryEntity.FieldByName("WCLQD").Value.Trim().Equals("1"))
                {
                    SQL.Add("\r\n and exists(select 1 from XLXSCLQD XLXSCLQDA WHERE XLXSCLQDA.XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQDA.XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID AND XLXSCLQDA.XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID ");
                    SQL.Add("\r\n            AND XLXSCLQDA.XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID) ");
                }
                else if (CurQueryEntity.FieldByName("WCLQD").Value.Trim().Equals("2"))
                {
                    SQL.Add("\r\n and NOT exists(select 1 from XLXSCLQD XLXSCLQDA WHERE XLXSCLQDA.XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and  XLXSCLQDA.XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID AND XLXSCLQDA.XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID ");
                    SQL.Add("\r\n            AND XLXSCLQDA.XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID) ");
                }
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WGCP").Value.Trim()))
            {
                if (CurQueryEntity.FieldByName("WGCP").Value.Trim().Equals("1"))
                {
                    SQL.Add("\r\n and exists(select 1 from XLWGCP WHERE XLWGCP_XLXHID=XLXSJGBMX_XLXHID and  XLWGCP_XLGGID=XLXSJGBMX_XLGGID AND XLWGCP_XLBZID=XLXSJGBMX_XLBZID ");
                    SQL.Add("\r\n            AND XLWGCP_DYDJID=XLXSJGBMX_DYDJID) ");
                }
                else if (CurQueryEntity.FieldByName("WGCP").Value.Trim().Equals("2"))
                {
                    SQL.Add("\r\n and NOT exists(select 1 from XLWGCP WHERE XLWGCP_XLXHID=XLXSJGBMX_XLXHID and  XLWGCP_XLGGID=XLXSJGBMX_XLGGID AND XLWGCP_XLBZID=XLXSJGBMX_XLBZID ");
                    SQL.Add("\r\n            AND XLWGCP_DYDJID=XLXSJGBMX_DYDJID) ");
                }
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLCP").Value.Trim()))
            {
                if (CurQueryEntity.FieldByName("XLCP").Value.Trim().Equals("1"))
                {
                    SQL.Add("\r\n and exists(select 1 from XLXLB WHERE XLXLB_XLXHID=XLXSJGBMX_XLXHID and  XLXLB_XLGGID=XLXSJGBMX_XLGGID AND XLXLB_XLBZID=XLXSJGBMX_XLBZID ");
                    SQL.Add("\r\n            AND XLXLB_DYDJID=XLXSJGBMX_DYDJID) ");
                }
                else if (CurQueryEntity.FieldByName("XLCP").Value.Trim().Equals("2"))
                {
                    SQL.Add("\r\n and NOT exists(select 1 from XLXLB WHERE XLXLB_XLXHID=XLXSJGBMX_XLXHID and XLXLB_XLGGID=XLXSJGBMX_XLGGID AND XLXLB_XLBZID=XLXSJGBMX_XLBZID ");
                    SQL.Add("\r\n            AND XLXLB_DYDJID=XLXSJGBMX_DYDJID) ");
                }
            }
            // Drops rows for which XLXSJGBYZZ1 has an entry for the factor id chosen in WJGBYS1
            // with the same four keys.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WJGBYS1").Value.Trim()))
            {
                SQL.Add("\r\n and NOT exists(SELECT 1 FROM XLXSJGBYZZ1 WHERE XLXSJGBYZZ1_YZID=:pYZID AND  XLXSJGBYZZ1_XLXHID=XLXSJGBMX_XLXHID and  XLXSJGBYZZ1_XLGGID=XLXSJGBMX_XLGGID AND XLXSJGBYZZ1_XLBZID=XLXSJGBMX_XLBZID ");
                SQL.Add("\r\n            AND XLXSJGBYZZ1_DYDJID=XLXSJGBMX_DYDJID) ");
                SQL.ParamByName("pYZID").Value = CurQueryEntity.FieldByName("WJGBYS1").Value.Trim();
            }
            // Unless XLXHIDJQPP is "TRUE" in any letter case, the model is matched as a substring
            // with LIKE "%value%".
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    SQL.Add(" \r\n and XLXSJGBMX_XLXHID like :pXLXHID ");
                    SQL.ParamByName("pXLXHID").Value = "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%";
                }
            }
            else
            {
                string[] arrXLXH = null;
                string sSearch = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(sSearch))
                {
                    arrXLXH = sSearch.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // A comma list with two or more entries goes to GetWhereEqual as the whole
                    // string. A single entry uses a parameterized equality on the trimmed input.
                    if (arrXLXH.Length >= 2)
                    {
                        SQL.Add(" \r\n  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", sSearch));
                    }
                    else
                    {
                        SQL.Add("  \r\n and XLXSJGBMX_XLXHID = :pXLXHID ");
                        SQL.ParamByName("pXLXHID").Value = sSearch;
                    }
                }
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
            {
                SQL.Add(" \r\n and XLXHB_DTCLID = :pDTCLID ");
                SQL.ParamByName("pDTCLID").Value = CurQueryEntity.FieldByName("DTCLID").Value.Trim();
            }
            if (!CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    SQL.Add("  and XLXSBJXLGGTHB_Q2.XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ");
                    // A '*' typed by the user becomes '×' before comparing with XLGGIDCH, so
                    // "3*95" searches "%3×95%".
                    SQL.ParamByName("pXLGGID").Value = "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%";
                }
            }
            else
            {
                string XLGGID = CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                string[] arrXLGG = null;
                if (!string.IsNullOrEmpty(XLGGID))
                {
                    arrXLGG = XLGGID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (arrXLGG.Length >= 2)
                    {
                        // In exact mode a list of two or more specs is passed whole to
                        // GetWhereEqual, with the same '*' to '×' replacement.
                        SQL.Add("  and " + CMISproDataBase.GetWhereEqual(" XLXSBJXLGGTHB_Q2.XLXSBJXLGGTHB_XLGGIDCH", XLGGID.Replace('*', '×')));
                    }
                    else
                    {
                        SQL.Add("  and XLXSBJXLGGTHB_Q2.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        SQL.ParamByName("pXLGGID").Value = CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×");
                    }
                }
            }
            // The validity-period parameters are bound here, after the query text that contains
            // their placeholders.
            SQL.ParamByName("pYXQS").Value = strYXQS;
            SQL.ParamByName("pYXQZ").Value = strYXQZ;
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ST").Value.Trim()))
            {
                SQL.Add(" and XLXSJGBMX_XLBZID = :pST ");
                SQL.ParamByName("pST").Value = CurQueryEntity.FieldByName("ST").Value.Trim();
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
            {
                SQL.Add(" and XLXSJGBMX_DYDJID = :pDYDJ ");
                SQL.ParamByName("pDYDJ").Value = CurQueryEntity.FieldByName("DYDJ").Value.Trim();
            }
            // JGHC price checks: "1" finds a negative table price, "2" a table price below the
            // base price, "3" one equal to it and "4" one above it. Each check is true when either
            // the tax-excluded or the tax-included pair meets it.
            if (!CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals(""))
            {
                if (CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("1"))
                {
                    SQL.Add(" and (XLXSJGBMX_WSBJ < 0 or XLXSJGBMX_HSBJ < 0)");
                }
                else if (CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("2"))
                {
                    SQL.Add(" and (XLXSJGBMX_WSBJ < XLXSJGBMX_WSJJ or XLXSJGBMX_HSBJ < XLXSJGBMX_HSJJ)");
                }
                else if (CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("3"))
                {
                    SQL.Add(" and (XLXSJGBMX_WSBJ = XLXSJGBMX_WSJJ or XLXSJGBMX_HSBJ = XLXSJGBMX_HSJJ)");
                }
                else if (CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("4"))
                {
                    SQL.Add(" and (XLXSJGBMX_WSBJ > XLXSJGBMX_WSJJ or XLXSJGBMX_HSBJ > XLXSJGBMX_HSJJ)");
                }
            }
            #region 在提弹压要求里面添加排除筛选功能
            if (!CurQueryEntity.FieldByName("LZYZ").Value.ToString().Trim().Equals(""))
            {
                // LZYZ names a factor column such as "JZ03". Stripping "JZ" leaves "03", which is
                // appended to XLXSJGBYZZ0_YZZ to keep only rows with no value (null or 0) for that
                // factor. The all-digit check keeps any other text out of the SQL, and an empty
                // remainder adds no filter.
                string strLZYZ = CurQueryEntity.FieldByName("LZYZ").Value.ToString().Trim().Replace("JZ", "");
                if (strLZYZ.Length > 0 && strLZYZ.All(char.IsDigit))
                    SQL.Add(" and isnull(XLXSJGBYZZ0_YZZ" + strLZYZ + ",0)=0");
            }
            #endregion

            SQL.Add("order by XLXSJGBMX_JGBID, XLXSJGBMX_XSXH");
            DataSet ds = DB.OpenDataSet(SQL);
            string errmsg = "";
            string strCol;
            // The first pass tags the captions of whitelisted columns with a marker prefix plus
            // the header text. Untagged columns keep the default caption, which equals the column
            // name.
            for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
            {
                if (cols.ContainsKey(ds.Tables[0].Columns[i].ColumnName))
                {
                    strCol = ds.Tables[0].Columns[i].ColumnName;
                    ds.Tables[0].Columns[i].Caption = "待处理列&_" + cols[strCol];
                }
            }
            // The second pass runs backwards, so RemoveAt(i) only shifts columns that were already
            // visited. Tagged columns lose the marker, so XLXSJGBMX_XH becomes "序号", and columns
            // such as XLXSJGBMX_WHRID or XLXSJGB_TJYS are dropped.
            for (int i = ds.Tables[0].Columns.Count - 1; i >= 0; i--)
            {
                if (ds.Tables[0].Columns[i].Caption.StartsWith("待处理列&_"))
                {
                    ds.Tables[0].Columns[i].Caption = ds.Tables[0].Columns[i].Caption.Replace("待处理列&_", "");
                }
                else
                {
                    ds.Tables[0].Columns.RemoveAt(i);
                }
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
                string strBHCol = "";
                // Column B, the second column left after trimming, gets the text format "@". With
                // JGBXX not exported, that is the model column. ColumnType is filled in below.
                NpoiSheetData sheet = new NpoiSheetData
                {
                    ColumnStyle = new Dictionary<string, NpoiColumnStyle>
                {
                    {"B",new NpoiColumnStyle{DataFormat="@"}}
                },
                    ColumnType = new Dictionary<string, NpoiColumnType>()
                };
                // Indexes the remaining columns by position. A key in cols need not have survived
                // as a column; an adjustment factor's key with no matching TZYZ_JZnn alias is
                // simply absent from the table.
                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                {
                    // Converts the position i after trimming into a column letter (0 gives "A").
                    // The sequence, base price, factor value and table price columns are typed
                    // NpoiColumnType._int, matched by name prefix.
                    if (ds.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_XH"))
                    {
                        strBHCol = TExcelData.ColIndexToReference(i);
                        sheet.ColumnType.Add(strBHCol, NpoiColumnType._int);
                    }
                    else if (ds.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_WSJJ"))
                    {
                        strBHCol = TExcelData.ColIndexToReference(i);
                        sheet.ColumnType.Add(strBHCol, NpoiColumnType._int);
                    }
                    else if (ds.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_HSJJ"))
                    {
                        strBHCol = TExcelData.ColIndexToReference(i);
                        sheet.ColumnType.Add(strBHCol, NpoiColumnType._int);
                    }
                    else if (ds.Tables[0].Columns[i].ColumnName.StartsWith("TZYZ_JZ"))
                    {
                        strBHCol = TExcelData.ColIndexToReference(i);
                        sheet.ColumnType.Add(strBHCol, NpoiColumnType._int);
                    }
                    else if (ds.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_WSBJ"))
                    {
                        strBHCol = TExcelData.ColIndexToReference(i);
                        sheet.ColumnType.Add(strBHCol, NpoiColumnType._int);
                    }
                    else if (ds.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_HSBJ"))
                    {
                        strBHCol = TExcelData.ColIndexToReference(i);
                        sheet.ColumnType.Add(strBHCol, NpoiColumnType._int);
                    }
                }

                // errmsg stays empty on success; any text it holds is shown to the user instead of
                // starting a download.
                TExcelData.CreateExcel_XLSX_NPOI(sTempXlsxFile, ds, true, null, sheet, ref errmsg);
                if (errmsg.Equals(""))
                {
                    FileInfo fi = new FileInfo(sTempXlsxFile);
                    // The download handler receives the temp file name and a display name made of
                    // defaultmc plus the file's extension.
                    string fileUrl = Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + fi.Name + "&FileName=" + defaultmc + fi.Extension;
                    // The script appends a zero-size div holding a hidden iframe whose src is the
                    // download URL, so the browser fetches the file without leaving the page.
                    // "OPENJLDC" is the key the script is registered under.
                    string js_Code = @"var JLDCDiv = document.createElement('div');JLDCDiv.style.width=0;JLDCDiv.style.height=0;JLDCDiv.id = 'DivifrDownLoad'; var ele=document.documentElement||document.body;ele.appendChild(JLDCDiv);"
                        + @"var iJLDCfrm = document.createElement('iframe');iJLDCfrm.id = 'iJLDCfrmDownLoad';iJLDCfrm.src = '" + fileUrl + @"';iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; JLDCDiv.appendChild(iJLDCfrm);";
                    AJAXRunScript(this, "OPENJLDC", js_Code);
                }
                else
                {
                    ShowMessage(errmsg);
                }
            }
            else
            {
                // This is reached when the filters leave no rows, and no file is written.
                ShowMessage("无记录可以导出！");
            }
        }

        /// <summary>
        /// Looks up the candidate rows in indexXLXHID by model key, then narrows them by spec and
        /// by voltage level with linear scans.
        /// </summary>
        public DataRow[] FastSelect(string sXQXLXHID, string sXQXLGGID, string sXQDYDJID
            , Dictionary<string, List<DataRow>> indexXLXHID, Dictionary<string, List<DataRow>> indexXLGGID, Dictionary<string, List<DataRow>> indexDYDJID)
        {
            List<DataRow> indexXLXHIDList = new List<DataRow>();
            // The model key is looked up as given, without trimming and with the dictionary's own
            // comparer. A missing key returns an empty array at once.
            if (indexXLXHID.ContainsKey(sXQXLXHID))
            {
                indexXLXHIDList.AddRange(indexXLXHID[sXQXLXHID]);
            }
            else
            {
                return new DataRow[0];
            }

            // An empty spec skips this filter, and both sides are trimmed before comparing. For
            // example, 40 rows under "YJV" with spec "3×95" keep 2, and an empty voltage then
            // returns those 2.
            if (sXQXLGGID != string.Empty)
            {
                var indexXLGGIDList = new List<DataRow>();
                foreach (var item in indexXLXHIDList)
                {
                    var row = item;
                    if (row["XLXSJGBMX_XLGGID"].ToString().Trim() == sXQXLGGID.Trim())
                        indexXLGGIDList.Add(row);
                }
                indexXLXHIDList = indexXLGGIDList;
            }

            // The voltage filter works the same way and runs on the list already narrowed by spec.
            if (sXQDYDJID != string.Empty)
            {
                var indexDYDJIDList = new List<DataRow>();
                foreach (var item in indexXLXHIDList)
                {
                    var row = item;
                    if (row["XLXSJGBMX_DYDJID"].ToString().Trim() == sXQDYDJID.Trim())
                        indexDYDJIDList.Add(row);
                }
                indexXLXHIDList = indexDYDJIDList;
            }
            return indexXLXHIDList.ToArray();
        }
    }
}
