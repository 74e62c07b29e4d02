/*
 * Builds a PDF price list for the PriceDetailList page and hands it to the browser as a download.
 * btnPDFDC_Click settles the JGBID and MXBH to export and loads the catalog tables XLXSCPML and
 * XLXSBJXHML. It also loads the ordering table XLXSBJXHMLXQ when that table has rows, and the
 * filtered price rows of XLXSJGBMX, which it files into the shared indexXLXHID, indexXLGGID and
 * indexDYDJID lists that FastSelect reads. It then walks the catalog rows in order and builds a
 * bookmark tree plus pages holding a four-column table for each model. The finished document is
 * saved under a temporary name and fetched through a hidden iframe.
 */
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL.GridView;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Log;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Print;
using BraraRia.N_MODEL.Print.PrintEntity;
using BraraRia.N_WORKFLOW.Control;
using BraraRia.N_WORKFLOW.Framework;
namespace BraraRia.CableSalesQuote
{
    public partial class PriceDetailList : SingleGridBase
    {
        /// <summary>
        /// Click handler of the PDF export button. The filters come from CurQueryEntity, the page
        /// parameters and the controls txtJGBID, txtBJLY and CategoryIds, so these must hold the
        /// wanted values when the click arrives. An empty JGBID or an empty catalog ends with a
        /// message instead of a file. Any exception from the drawing part is caught and only its
        /// message is shown.
        /// </summary>
        protected void btnPDFDC_Click(object sender, EventArgs e)
        {
            // Runs before any field is read, because every value and filter below is taken from
            // CurQueryEntity.
            InitEntityByCondition();
            // These are the values used when no JGBID page parameter is present; both are trimmed
            // so that a padded value still counts as empty at the check below.
            string sJGBID = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            string sMXBH = this.CurQueryEntity.FieldByName("MXBH").Value.Trim();
            bool Flag = false;
            // Flag is true only when XLXSBJXHMLXQ holds at least one row; top 1 limits the check
            // to a single row. Flag stays fixed for the whole export and picks one of two layouts.
            // With Flag set, rows follow XLXSBJXHMLXQ, rows are 33 points high, 100 fit on a page
            // and prices are converted. Without it, rows come straight from XLXSJGBMX, rows are 25
            // points high and 133 fit on a page.
            if (CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJXHMLXQ_XLXHID from XLXSBJXHMLXQ  "))
            {
                Flag = true;
            }
            // A non-empty JGBID page parameter overrides both values from the query entity. MXBH
            // is then also taken from the page parameters, even when that parameter is empty.
            if (!String.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
            {
                sJGBID = PageParam.GetRTrimString("JGBID");
                sMXBH = PageParam.GetRTrimString("MXBH");
            }
            // Only JGBID is checked here; an empty MXBH still goes on to the export and is bound
            // as an empty value in the join.
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询数据！");
            }
            else
            {
                string sFileName = "";
                // The download name is built from the txtJGBID control, not from sJGBID, so a
                // JGBID that comes in as a page parameter does not change it. The file extension
                // is appended later, taken from the temporary file.
                sFileName = txtJGBID.Value.Trim() + "价格表明细";
                // A fresh GUID name gives every export its own temporary file, so two exports
                // running at the same time do not write to one path. This name reaches the client
                // only as the TempFileName query value.
                string TempPath = FileService.CombineTempPath(Guid.NewGuid().ToString() + ".pdf");
                TDatabase Database = TContextDatabases.GetDatabase("DBERP");
                // The same SqlBuilder serves every query in this handler, and each query begins
                // with Clear before its text is added.
                SqlBuilder sql = new SqlBuilder(Database);
                DataSet dsCPML;
                DataSet dsXHML;
                DataSet dsJGB;
                // dsMLSX begins as an empty DataSet and is filled only when Flag is set. It is
                // read only on the Flag paths, where Tables[0] then exists.
                DataSet dsMLSX = new DataSet();
                // Only the exact value "Y" of option BJU018 makes the price query prefer the
                // XLXSJGBMX_HSBJM and XLXSJGBMX_WSBJM columns; any other value, including empty,
                // keeps the plain prices.
                string mysFlag = GetOption(100860000, "BJU018");
                // Number of decimal places, passed to RoundFix in SQL and to RoundX in the drawing
                // loops. An empty BJU002 gives 5. Any other value is converted and clamped to the
                // range 0 to 8, so "12" becomes 8 and "-3" becomes 0.
                int mysFormatFlag = String.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
                if (mysFormatFlag < 0)
                    mysFormatFlag = 0;
                else if (mysFormatFlag > 8)
                    mysFormatFlag = 8;
                // Catalog rows: rows marked disabled (XLXSCPML_TYBZ = 'Y') are left out, and a
                // null TYBZ counts as 'N'. Sorting XLXSCPML_CPMLLX in descending order puts 'Y'
                // rows ahead of values that sort lower, such as 'N'. The onecplx check further
                // down depends on that order, because it must see the ids listed by 'Y' rows
                // before the plain rows are reached.
                sql.Clear();
                sql.Add(" SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC,XLXSCPML_CPMLLX,XLXSCPML_CPMLIDS,XLXSCPML_XSXH ");
                sql.Add(" FROM XLXSCPML where isnull(XLXSCPML_TYBZ,'N')<>'Y' order by XLXSCPML_CPMLLX desc,XLXSCPML_XSXH,XLXSCPML_CPMLID ");
                dsCPML = Database.OpenDataSet(sql);
                #region SQL
                // Model list: each XLXSBJXHML row names a model XLXSBJXHML_XLXHID, an optional
                // level XLXSBJXHML_DYDJID and a catalog id. The left join adds the catalog name
                // that becomes the second bookmark level under 'Y' catalogs. A null catalog id is
                // compared as a single space. The ZSXH sort decides the order of models, and so of
                // pages, within every catalog.
                sql.Clear();
                sql.Add(" select XLXSBJXHML_XLXHID,XLXSBJXHML_DYDJID,XLXSBJXHML_CPMLID,XLXSBJXHML_ZSXH,XLXSCPML_CPMLMC  ");
                sql.Add(" from XLXSBJXHML  ");
                sql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = isnull(XLXSBJXHML_CPMLID,' ') ");
                sql.Add(" order by XLXSBJXHML_ZSXH,XLXSBJXHML_XLXHID,XLXSBJXHML_DYDJID ");
                dsXHML = Database.OpenDataSet(sql);
                // The ordering rows of XLXSBJXHMLXQ tie a listed model and level (MLXLXHID,
                // MLDYDJID) to price keys and to a unit. PX ranks how specific each row is: 1 when
                // both DYDJID and XLGGID are empty, 2 when only DYDJID is set, 3 when only XLGGID
                // is set, and 4 when both are set. The rows are sorted by listed model and level,
                // XSXH, XLXHID and then PX.
                if (Flag)
                {
                    sql.Clear();
                    sql.Add(" select XLXSBJXHMLXQ_MLXLXHID,XLXSBJXHMLXQ_MLDYDJID,XLXSBJXHMLXQ_XLXHID,XLXSBJXHMLXQ_DYDJID,XLXSBJXHMLXQ_XLGGID,XLXSBJXHMLXQ_JLDW,  ");
                    sql.Add(" case when ( XLXSBJXHMLXQ_DYDJID='' and XLXSBJXHMLXQ_XLGGID='' ) then 1 when  ( XLXSBJXHMLXQ_DYDJID<>'' and XLXSBJXHMLXQ_XLGGID='' ) then 2 when  ( XLXSBJXHMLXQ_DYDJID='' and XLXSBJXHMLXQ_XLGGID<>'' ) then 3 else 4 end as PX ");
                    sql.Add(" from XLXSBJXHMLXQ  ");
                    sql.Add(" order by XLXSBJXHMLXQ_MLXLXHID,XLXSBJXHMLXQ_MLDYDJID,XLXSBJXHMLXQ_XSXH,XLXSBJXHMLXQ_XLXHID,PX  ");
                    dsMLSX = Database.OpenDataSet(sql);
                }
                // Price detail rows. The column aliases keep the names XLXSJGBMX_HSBJ and
                // XLXSJGBMX_WSBJ in both modes, so the drawing code reads the same columns
                // whatever mysFlag holds.
                sql.Clear();
                sql.Add(" select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID,XLXSJGBMX_JLDW, ");
                // With Flag set, MLJLDW (seeded with the row's own unit) and px are added as
                // writable columns. The ordering passes below assign to them, and that assignment
                // needs the columns to exist in the result table.
                if (Flag)
                {
                    sql.Add(" XLXSJGBMX_JLDW as MLJLDW,0 as px,");
                }
                // A non-zero M price is passed to RoundFix with mysFormatFlag places and used as
                // the price. A zero M price falls back to the plain price, so for example an HSBJM
                // of 0 shows HSBJ unchanged.
                if (mysFlag.Equals("Y"))
                {
                    sql.Add(" case when XLXSJGBMX_HSBJM <> 0 then RoundFix(XLXSJGBMX_HSBJM," + mysFormatFlag.ToString().Trim() + ") else XLXSJGBMX_HSBJ end as XLXSJGBMX_HSBJ,");
                    sql.Add(" case when XLXSJGBMX_WSBJM <> 0 then RoundFix(XLXSJGBMX_WSBJM," + mysFormatFlag.ToString().Trim() + ") else XLXSJGBMX_WSBJ end as XLXSJGBMX_WSBJ ");
                }
                else
                    sql.Add(" XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ ");
                sql.Add(" from XLXSJGBMX ");
                // XLXSBJXLGGTHB is joined under the alias Q3 on the spec id, and the XLGGID
                // filters further down match its XLXSBJXLGGTHB_XLGGIDCH column. XLXSJGBYZZ0 is
                // joined on JGBID and XH so that the LZYZ filter can read its YZZ columns.
                sql.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_Q3 on XLXSBJXLGGTHB_Q3.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID ");
                sql.Add(" left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=XLXSJGBMX_JGBID and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
                // XLXSCLQD is joined only when JGCZBID, JGCZBBBID or JGCZBID2 is set, because only
                // those conditions refer to its columns. The join, on model, spec, XLBZID and
                // level, has to be added before the WHERE text that uses it.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim()) || !string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim()) || !string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBID2").Value.Trim()))
                {
                    sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                }
                // XLXHB is joined only for the DTCLID filter further down, which compares
                // XLXHB_DTCLID; that filter and this join check the same field, so they are always
                // added together.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                {
                    sql.Add(" left join XLXHB on XLXHB_XLXHID = XLXSJGBMX_XLXHID ");
                }
                sql.Add(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ");
                // The parameter pMXBH is named inside the join, ahead of WHERE, and gets its value
                // in the branch below. Both branches set it, so it is always bound.
                sql.Add(" left join XLXSJGB on XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=XLXSJGBMX_JGBID ");
                sql.Add("where 1=1 ");
                // When txtBJLY is "C", rows of every id listed in CategoryIds are taken through
                // GetWhereEqual, and the join uses the fixed MXBH value "JGC". Otherwise the
                // single resolved JGBID and MXBH are bound as parameters.
                if (txtBJLY.Value.Equals("C"))
                {
                    sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", CategoryIds.Value.Trim()));
                    sql.ParamByName("pMXBH").Value = "JGC";
                }
                else
                {
                    sql.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    sql.ParamByName("pMXBH").Value = sMXBH;
                }
                // Only the part of JGCZBID before the first '|' is compared, and a value without
                // '|' is used whole. For example "A01|v2" filters on "A01".
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
                {
                    sql.Add("\r\n and XLXSCLQD_JGCZBID = :pJGCZBID ");
                    sql.ParamByName("pJGCZBID").Value = this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
                }
                // JGCZBBBID is compared whole, with no '|' splitting.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim()))
                {
                    sql.Add("\r\n and XLXSCLQD_JGCZBBBID = :pJGCZBBBID ");
                    sql.ParamByName("pJGCZBBBID").Value = this.CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
                }
                // JGCZBID2 is compared with the same column XLXSCLQD_JGCZBID. When both it and
                // JGCZBID are set, a row is kept only if both values match that one column.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBID2").Value.Trim()))
                {
                    sql.Add("\r\n and XLXSCLQD_JGCZBID = :pJGCZBID2 ");
                    sql.ParamByName("pJGCZBID2").Value = this.CurQueryEntity.FieldByName("JGCZBID2").Value.Trim();
                }
                // WCLQD "1" keeps price rows that have an XLXSCLQD row with the same model, spec,
                // XLBZID and level, "2" keeps rows that have none, and any other value adds
                // nothing. The alias XLXSCLQDA keeps this subquery apart from the XLXSCLQD table
                // that may already be joined above.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("WCLQD").Value.Trim()))
                {
                    if (this.CurQueryEntity.FieldByName("WCLQD").Value.Trim().Equals("1"))
                    {
                        sql.Add("\r\n and exists(select 1 from XLXSCLQD XLXSCLQDA WHERE XLXSCLQDA.XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQDA.XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID AND XLXSCLQDA.XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID ");
                        sql.Add("\r\n            AND XLXSCLQDA.XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID) ");
                    }
                    else if (this.CurQueryEntity.FieldByName("WCLQD").Value.Trim().Equals("2"))
                    {
                        sql.Add("\r\n and NOT exists(select 1 from XLXSCLQD XLXSCLQDA WHERE XLXSCLQDA.XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and  XLXSCLQDA.XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID AND XLXSCLQDA.XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID ");
                        sql.Add("\r\n            AND XLXSCLQDA.XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID) ");
                    }
                }
                // WGCP works the same way as WCLQD, but tests XLWGCP on the same four keys.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("WGCP").Value.Trim()))
                {
                    if (this.CurQueryEntity.FieldByName("WGCP").Value.Trim().Equals("1"))
                    {
                        sql.Add("\r\n and exists(select 1 from XLWGCP WHERE XLWGCP_XLXHID=XLXSJGBMX_XLXHID and  XLWGCP_XLGGID=XLXSJGBMX_XLGGID AND XLWGCP_XLBZID=XLXSJGBMX_XLBZID ");
                        sql.Add("\r\n            AND XLWGCP_DYDJID=XLXSJGBMX_DYDJID) ");
                    }
                    else if (this.CurQueryEntity.FieldByName("WGCP").Value.Trim().Equals("2"))//不在清单
                    {
                        sql.Add("\r\n and NOT exists(select 1 from XLWGCP WHERE XLWGCP_XLXHID=XLXSJGBMX_XLXHID and  XLWGCP_XLGGID=XLXSJGBMX_XLGGID AND XLWGCP_XLBZID=XLXSJGBMX_XLBZID ");
                        sql.Add("\r\n            AND XLWGCP_DYDJID=XLXSJGBMX_DYDJID) ");
                    }
                }
                // XLCP works the same way, testing XLXLB on the same four keys.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLCP").Value.Trim()))
                {
                    if (this.CurQueryEntity.FieldByName("XLCP").Value.Trim().Equals("1"))
                    {
                        sql.Add("\r\n and exists(select 1 from XLXLB WHERE XLXLB_XLXHID=XLXSJGBMX_XLXHID and  XLXLB_XLGGID=XLXSJGBMX_XLGGID AND XLXLB_XLBZID=XLXSJGBMX_XLBZID ");
                        sql.Add("\r\n            AND XLXLB_DYDJID=XLXSJGBMX_DYDJID) ");
                    }
                    else if (this.CurQueryEntity.FieldByName("XLCP").Value.Trim().Equals("2"))//不在清单
                    {
                        sql.Add("\r\n and NOT exists(select 1 from XLXLB WHERE XLXLB_XLXHID=XLXSJGBMX_XLXHID and XLXLB_XLGGID=XLXSJGBMX_XLGGID AND XLXLB_XLBZID=XLXSJGBMX_XLBZID ");
                        sql.Add("\r\n            AND XLXLB_DYDJID=XLXSJGBMX_DYDJID) ");
                    }
                }
                // A non-empty WJGBYS1 drops every price row that appears in XLXSJGBYZZ1 under that
                // YZID with the same four keys.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("WJGBYS1").Value.Trim()))
                {
                    sql.Add("\r\n and NOT exists(SELECT 1 FROM XLXSJGBYZZ1 WHERE XLXSJGBYZZ1_YZID=:pYZID AND  XLXSJGBYZZ1_XLXHID=XLXSJGBMX_XLXHID and  XLXSJGBYZZ1_XLGGID=XLXSJGBMX_XLGGID AND XLXSJGBYZZ1_XLBZID=XLXSJGBMX_XLBZID ");
                    sql.Add("\r\n            AND XLXSJGBYZZ1_DYDJID=XLXSJGBMX_DYDJID) ");
                    sql.ParamByName("pYZID").Value = this.CurQueryEntity.FieldByName("WJGBYS1").Value.Trim();
                }
                // XLXHIDJQPP equal to "TRUE", in any letter case, switches model matching to
                // exact. Otherwise a non-empty XLXHID is matched as a substring, so "AB" becomes
                // the LIKE pattern "%AB%".
                if (!this.CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                {
                    if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                    {
                        sql.Add(" \r\n and XLXSJGBMX_XLXHID like :pXLXHID ");
                        sql.ParamByName("pXLXHID").Value = "%" + this.CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%";
                    }
                }
                else
                {
                    string strXlxh = this.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                    if (!string.IsNullOrEmpty(strXlxh))
                    {
                        // In exact mode, two or more comma-separated entries such as "A,B" go
                        // through GetWhereEqual with the whole string. A single entry is bound as
                        // one equality parameter.
                        string[] strXlxhArray = strXlxh.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (strXlxhArray.Length >= 2)
                        {
                            sql.Add(" \r\n  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", strXlxh));
                        }
                        else
                        {
                            sql.Add("  \r\n and XLXSJGBMX_XLXHID = :pXLXHID ");
                            sql.ParamByName("pXLXHID").Value = strXlxh;
                        }
                    }
                }
                // Needs the XLXHB join added earlier under the same condition.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                {
                    sql.Add(" \r\n and XLXHB_DTCLID = :pDTCLID ");
                    sql.ParamByName("pDTCLID").Value = this.CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                }
                // XLGGID is matched against the Q3 text column after each '*' is replaced by '×',
                // so a search for "3*2.5" looks for "3×2.5". Without XLGGIDJQPP the pattern
                // becomes "%3×2.5%".
                if (!this.CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                {
                    if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                    {
                        sql.Add("  and XLXSBJXLGGTHB_Q3.XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ");
                        sql.ParamByName("pXLGGID").Value = "%" + this.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%";
                    }
                }
                else
                {
                    string strXlgg = this.CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                    if (!string.IsNullOrEmpty(strXlgg))
                    {
                        // Uses the same split as for XLXHID: two or more entries go through
                        // GetWhereEqual with the replaced string, otherwise a single equality
                        // parameter is used.
                        string[] strXlggArray = strXlgg.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (strXlggArray.Length >= 2)
                        {
                            sql.Add("  and " + CMISproDataBase.GetWhereEqual(" XLXSBJXLGGTHB_Q3.XLXSBJXLGGTHB_XLGGIDCH", strXlgg.Replace('*', '×')));
                        }
                        else
                        {
                            sql.Add("  and XLXSBJXLGGTHB_Q3.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                            sql.ParamByName("pXLGGID").Value = this.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×");
                        }
                    }
                }
                // ST filters XLXSJGBMX_XLBZID by equality.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ST").Value.Trim()))
                {
                    sql.Add(" and XLXSJGBMX_XLBZID = :pST ");
                    sql.ParamByName("pST").Value = this.CurQueryEntity.FieldByName("ST").Value.Trim();
                }
                // DYDJ filters the price level XLXSJGBMX_DYDJID by equality.
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
                {
                    sql.Add(" and XLXSJGBMX_DYDJID = :pDYDJ ");
                    sql.ParamByName("pDYDJ").Value = this.CurQueryEntity.FieldByName("DYDJ").Value.Trim();
                }
                // JGHC picks one price comparison: "1" keeps rows with either price negative, "2"
                // either price below its WSJJ or HSJJ counterpart, "3" either price equal to it,
                // and "4" either price above it. Other values add nothing. WHERE sees the stored
                // columns, not the M-price aliases chosen in the SELECT list.
                if (!this.CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals(""))
                {
                    if (this.CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("1"))
                    {
                        sql.Add(" and (XLXSJGBMX_WSBJ < 0 or XLXSJGBMX_HSBJ < 0)");//不合常
                    }
                    else if (this.CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("2"))
                    {
                        sql.Add(" and (XLXSJGBMX_WSBJ < XLXSJGBMX_WSJJ or XLXSJGBMX_HSBJ < XLXSJGBMX_HSJJ)");//底价
                    }
                    else if (this.CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("3"))
                    {
                        sql.Add(" and (XLXSJGBMX_WSBJ = XLXSJGBMX_WSJJ or XLXSJGBMX_HSBJ = XLXSJGBMX_HSJJ)");//合常
                    }
                    else if (this.CurQueryEntity.FieldByName("JGHC").Value.ToString().Trim().Equals("4"))
                    {
                        sql.Add(" and (XLXSJGBMX_WSBJ > XLXSJGBMX_WSJJ or XLXSJGBMX_HSBJ > XLXSJGBMX_HSJJ)");//高价
                    }
                }
                // LZYZ selects one XLXSJGBYZZ0_YZZ column. "JZ" is removed, and the rest is
                // appended to the column name only if it consists of letters, digits or
                // underscores, so "JZ3" gives isnull(XLXSJGBYZZ0_YZZ3,0)=0. A value with any other
                // character adds no condition.
                if (!this.CurQueryEntity.FieldByName("LZYZ").Value.ToString().Trim().Equals(""))
                {
                    string myatmp = this.CurQueryEntity.FieldByName("LZYZ").Value.ToString().Trim().Replace("JZ", "");
                    if (Regex.IsMatch(myatmp, "^[0-9A-Za-z_]+$"))
                        sql.Add(" and isnull(XLXSJGBYZZ0_YZZ" + myatmp + ",0)=0");
                }
                // Rows come back ordered by JGBID and XSXH, and the lookup lists built below keep
                // this order.
                sql.Add("order by XLXSJGBMX_JGBID, XLXSJGBMX_XSXH");
                #endregion
                dsJGB = Database.OpenDataSet(sql);
                // Each price row is appended to three lookup lists keyed by its trimmed model,
                // spec and level ids. A row with the ids "A", "S1" and "D1" lands in
                // indexXLXHID["A"], indexXLGGID["S1"] and indexDYDJID["D1"]. FastSelect later
                // takes one key for each list. A new key gets an empty list before its first row
                // is added.
                foreach (DataRow dr in dsJGB.Tables[0].Rows)
                {
                    string sXlxh = dr["XLXSJGBMX_XLXHID"].ToString().Trim();
                    if (!indexXLXHID.ContainsKey(sXlxh))
                    {
                        indexXLXHID[sXlxh] = new List<DataRow>();
                    }
                    indexXLXHID[sXlxh].Add(dr);
                    string sXlgg = dr["XLXSJGBMX_XLGGID"].ToString().Trim();
                    if (!indexXLGGID.ContainsKey(sXlgg))
                    {
                        indexXLGGID[sXlgg] = new List<DataRow>();
                    }
                    indexXLGGID[sXlgg].Add(dr);
                    string sDyid = dr["XLXSJGBMX_DYDJID"].ToString().Trim();
                    if (!indexDYDJID.ContainsKey(sDyid))
                    {
                        indexDYDJID[sDyid] = new List<DataRow>();
                    }
                    indexDYDJID[sDyid].Add(dr);
                }
                // Nothing is drawn when the catalog is empty; price rows alone never produce a
                // PDF.
                if (dsCPML.Tables[0].Rows.Count > 0)
                {
                    try
                    {
                        // onecplx collects the ids of catalogs already exported under a 'Y' row,
                        // each wrapped in commas. Contains(",B2,") then matches the whole id B2
                        // and not part of a longer one such as "B22".
                        string onecplx = ",";
                        PdfDocument document = new PdfDocument();
                        // format1 centers text both ways and is used for the captions, the unit
                        // and the price cells. format2 puts the first-column text at the left edge
                        // while still centering it vertically.
                        XStringFormat format1 = new XStringFormat();
                        format1.LineAlignment = XLineAlignment.Center;
                        format1.Alignment = XStringAlignment.Center;
                        XStringFormat format2 = new XStringFormat();
                        format2.LineAlignment = XLineAlignment.Center;
                        format2.Alignment = XStringAlignment.Near;
                        // Both fonts are loaded from files under the application's base directory.
                        // Unicode encoding is requested so that characters outside a single-byte
                        // set, such as the Chinese captions, can be written. A missing font file
                        // makes these lines throw, and the export ends in the catch below.
                        PrivateFontCollection pfc = new PrivateFontCollection();
                        string appPath = AppDomain.CurrentDomain.BaseDirectory + @"\Components\N_XLXSBJ\images\msyhBold.ttf";
                        pfc.AddFontFile(appPath);
                        XPdfFontOptions fontOptions = new XPdfFontOptions(PdfFontEncoding.Unicode);
                        XFont font = new XFont(pfc.Families[0], 10, XFontStyle.Bold, fontOptions);
                        PrivateFontCollection pfc2 = new PrivateFontCollection();
                        string appPath2 = AppDomain.CurrentDomain.BaseDirectory + @"\Components\N_XLXSBJ\images\msyh.ttf";
                        pfc2.AddFontFile(appPath2);
                        XFont font2 = new XFont(pfc2.Families[0], 10, XFontStyle.Regular, fontOptions);
                        // The column widths add up to 400 points. With the 35-point left offset
                        // the table runs from x 35 to 435, and its dividers sit at 225, 275 and
                        // 355.
                        int sGgWidth = 190;//规格宽度
                        int sDwWidth = 50;//单位宽度
                        int sHsWidth = 80;//含税宽度
                        int sNoHsWidth = 80;//不含税宽度
                        int myx = 35;//x偏移量
                        // myy is the top of the header row. Data row n starts at myy + (n + 1) *
                        // myh, directly under the header.
                        int myy = 65;//y偏移量
                        // myh is set to 33 on every Flag iteration before anything is drawn.
                        // Because Flag never changes, the non-Flag paths always keep 25.
                        int myh = 25;//高度
                        // brush is transparent, so the row rectangle only adds its border. brush2
                        // fills the header and the 含税价 cell of every row.
                        XSolidBrush brush = new XSolidBrush(XColors.Transparent);
                        XSolidBrush brush2 = new XSolidBrush(XColors.Orange);
                        XPen pen = new XPen(XColors.Black, 1);
                        // Catalog rows are visited in query order. A 'Y' row expands its
                        // XLXSCPML_CPMLIDS list into sub-catalogs, and any other row exports its
                        // own models unless a 'Y' row already covered it.
                        for (int cpi = 0; cpi < dsCPML.Tables[0].Rows.Count; cpi++)
                        {
                            string myCPMLID = dsCPML.Tables[0].Rows[cpi]["XLXSCPML_CPMLID"].ToString().Trim();
                            string myCPMLMC = dsCPML.Tables[0].Rows[cpi]["XLXSCPML_CPMLMC"].ToString().Trim();
                            if (dsCPML.Tables[0].Rows[cpi]["XLXSCPML_CPMLLX"].ToString().Trim().Equals("Y"))
                            {
                                // outline1 is the top-level bookmark of this 'Y' catalog.
                                // flagoutine makes sure it is added only once, right before this
                                // catalog's first page, so a catalog that yields no page leaves no
                                // bookmark.
                                PdfOutline outline1 = new PdfOutline();
                                bool flagoutine = false;
                                // An empty XLXSCPML_CPMLIDS leaves the 'Y' catalog without pages
                                // and without a bookmark.
                                if (!dsCPML.Tables[0].Rows[cpi]["XLXSCPML_CPMLIDS"].ToString().Trim().Equals(""))
                                {
                                    sql.Clear();
                                    sql.Add(" SELECT XLXSCPML_CPMLID ");
                                    // The listed ids are read again, so that disabled entries drop
                                    // out and the rest come back in XSXH, CPMLID order rather than
                                    // in the order they are written in CPMLIDS.
                                    sql.Add(" FROM XLXSCPML where isnull(XLXSCPML_TYBZ,'N')<>'Y' and " + CMISproDataBase.GetWhereEqual("XLXSCPML_CPMLID", dsCPML.Tables[0].Rows[cpi]["XLXSCPML_CPMLIDS"].ToString().Trim()));
                                    sql.Add(" order by XLXSCPML_XSXH,XLXSCPML_CPMLID ");
                                    DataSet dsCPXL = Database.OpenDataSet(sql);
                                    string myOneCPXLIDS = string.Empty;
                                    for (int csi = 0; csi < dsCPXL.Tables[0].Rows.Count; csi++)
                                    {
                                        myOneCPXLIDS += dsCPXL.Tables[0].Rows[csi][0].ToString().Trim() + ",";
                                    }
                                    // Each id was collected with a trailing comma, so the string
                                    // is trimmed and split here; if nothing is left, the catalog
                                    // is skipped.
                                    string[] myOneCPXL = myOneCPXLIDS.TrimEnd(',').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    if (myOneCPXL.Length > 0)
                                    {
                                        for (int cpxl = 0; cpxl < myOneCPXL.Length; cpxl++)
                                        {
                                            // outline2 and iflag belong to one sub-catalog, so its
                                            // second-level bookmark is added at most once.
                                            PdfOutline outline2 = new PdfOutline();
                                            bool iflag = false;//二级目录是否生成
                                            // Each sub-catalog id is recorded before its models
                                            // are drawn. A later non-'Y' row with the same id is
                                            // therefore skipped even when nothing was drawn for it
                                            // here.
                                            onecplx = onecplx + myOneCPXL[cpxl].Trim() + ",";
                                            // The models of this sub-catalog, kept in the
                                            // XLXSBJXHML order (ZSXH, XLXHID, DYDJID).
                                            DataRow[] dr1 = dsXHML.Tables[0].Select(" XLXSBJXHML_CPMLID = '" + myOneCPXL[cpxl].Trim() + "' ");
                                            for (int i = 0; i < dr1.Length; i++)
                                            {
                                                string sXLXHID = dr1[i]["XLXSBJXHML_XLXHID"].ToString().Trim();
                                                string sCPDYDJID = dr1[i]["XLXSBJXHML_DYDJID"].ToString().Trim();
                                                // The joined catalog name becomes the second-level
                                                // bookmark title.
                                                string sOutLineName = dr1[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                                                if (Flag)
                                                {
                                                    myh = 33;
                                                    #region 获取型号排序主集
                                                    // Four passes over the ordering rows of this model
                                                    // and level, one for each PX value from 1 to 4. Each
                                                    // pass writes the ordering row's unit into MLJLDW,
                                                    // and pxi into px, of every price row FastSelect
                                                    // returns. Later passes overwrite earlier ones, so a
                                                    // price row matched by both a PX 1 rule and a PX 4
                                                    // rule ends up with the PX 4 unit.
                                                    for (int pxi = 1; pxi <= 4; pxi++)
                                                    {
                                                        DataRow[] dr2 = dsMLSX.Tables[0].Select("XLXSBJXHMLXQ_MLXLXHID='" + sXLXHID + "' and XLXSBJXHMLXQ_MLDYDJID = '" + sCPDYDJID + "' and PX=" + pxi.ToString());
                                                        if (dr2.Length > 0)
                                                        {
                                                            foreach (DataRow myOneDr in dr2)
                                                            {
                                                                DataRow dr = myOneDr;
                                                                string mXLXHID1 = dr["XLXSBJXHMLXQ_XLXHID"].ToString().Trim();
                                                                string mDYDJID1 = dr["XLXSBJXHMLXQ_DYDJID"].ToString().Trim();
                                                                string mXLGGID1 = dr["XLXSBJXHMLXQ_XLGGID"].ToString().Trim();
                                                                string mMLJLDW1 = dr["XLXSBJXHMLXQ_JLDW"].ToString().Trim();
                                                                DataRow[] drs1 = FastSelect(mXLXHID1, mXLGGID1, mDYDJID1, indexXLXHID, indexXLGGID, indexDYDJID);
                                                                foreach (DataRow mydr1 in drs1)
                                                                {
                                                                    DataRow drs = mydr1;
                                                                    // These writes change the shared DataRow objects in
                                                                    // dsJGB, so the second FastSelect call below sees
                                                                    // them.
                                                                    drs["MLJLDW"] = mMLJLDW1;
                                                                    drs["px"] = pxi;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    #endregion
                                                    // myi counts rows on the current page. Starting it
                                                    // at 100 sends the first row into the page-break
                                                    // branch, where iFirPage keeps a second page from
                                                    // being added, because one is created just below.
                                                    int myi = 100;//创建第一页同时创建第一行数据
                                                    #region 生成有含税病不含税价格表的型号的PDF
                                                    // This placeholder is replaced by document.AddPage
                                                    // before anything is drawn on it.
                                                    PdfPage page = new PdfPage();
                                                    bool iflag3 = false;//二级目录是否生成
                                                    // Both bookmark levels are created before any price
                                                    // row is looked up. In Flag mode every listed model
                                                    // therefore gets bookmarks and a page with a header,
                                                    // even when no price row matches it.
                                                    if (!flagoutine)
                                                    {
                                                        outline1 = document.Outlines.Add(myCPMLMC, null);
                                                        flagoutine = true;
                                                    }
                                                    if (!iflag)
                                                    {
                                                        outline2 = outline1.Outlines.Add(sOutLineName, null);
                                                        iflag = true;
                                                    }
                                                    bool iFirPage = true;
                                                    {
                                                        // This first page is added in every case; the
                                                        // third-level bookmark points to it.
                                                        page = document.AddPage();
                                                        // iflag3 limits each model to one third-level
                                                        // bookmark, which points at its first page. The
                                                        // title is the model id alone when the level is
                                                        // empty or "--", otherwise model and level joined by
                                                        // '-', such as "A1-D2".
                                                        if (!iflag3)
                                                        {
                                                            if (sCPDYDJID.Trim().Equals("") || sCPDYDJID.Trim().Equals("--"))
                                                                outline2.Outlines.Add(sXLXHID, page);
                                                            else
                                                                outline2.Outlines.Add(sXLXHID + "-" + sCPDYDJID, page);
                                                            iflag3 = true;
                                                        }
                                                        // Pages use the RA0 size, and the header is repeated
                                                        // on every page a model uses.
                                                        page.Size = PageSize.RA0;
                                                        XGraphics gfxHead = XGraphics.FromPdfPage(page);
                                                        // The header is one orange rectangle across the full
                                                        // 400-point width and myh high, with three vertical
                                                        // dividers and the four bold captions centered in
                                                        // their columns.
                                                        gfxHead.DrawRectangle(pen, brush2, myx, myy, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                        gfxHead.DrawLine(pen, myx + sGgWidth, myy, myx + sGgWidth, myh + myy);
                                                        gfxHead.DrawLine(pen, myx + sGgWidth + sDwWidth, myy, myx + sGgWidth + sDwWidth, myh + myy);
                                                        gfxHead.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy);
                                                        gfxHead.DrawString("规格型号", font, XBrushes.Black, new XRect(myx, myy, sGgWidth, myh), format1);
                                                        gfxHead.DrawString("计量单位 ", font, XBrushes.Black, new XRect(myx + sGgWidth, myy, sDwWidth, myh), format1);
                                                        gfxHead.DrawString("含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy, sHsWidth, myh), format1);
                                                        gfxHead.DrawString("暂不含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy, sNoHsWidth, myh), format1);
                                                        // Each XGraphics is disposed before the next one is
                                                        // opened on the same page, since the loops below
                                                        // open a fresh one for every row.
                                                        gfxHead.Dispose();
                                                        #region 型号
                                                        // Rows are drawn in dsMLSX order for this model and
                                                        // level, not pass by pass; PX only decided which
                                                        // unit each price row received above.
                                                        DataRow[] drs = dsMLSX.Tables[0].Select("XLXSBJXHMLXQ_MLXLXHID='" + sXLXHID + "' and XLXSBJXHMLXQ_MLDYDJID = '" + sCPDYDJID + "' ");
                                                        if (drs.Length > 0)
                                                        {
                                                            foreach (DataRow myOneDr in drs)
                                                            {
                                                                DataRow dr = myOneDr;
                                                                string mXLXHID1 = dr["XLXSBJXHMLXQ_XLXHID"].ToString().Trim();
                                                                string mDYDJID1 = dr["XLXSBJXHMLXQ_DYDJID"].ToString().Trim();
                                                                string mXLGGID1 = dr["XLXSBJXHMLXQ_XLGGID"].ToString().Trim();
                                                                string mMLJLDW1 = dr["XLXSBJXHMLXQ_JLDW"].ToString().Trim();
                                                                string mPX = dr["PX"].ToString().Trim();
                                                                // FastSelect is called with the same keys as in the
                                                                // passes, so it returns the price rows whose MLJLDW
                                                                // was just set.
                                                                DataRow[] drs1 = FastSelect(mXLXHID1, mXLGGID1, mDYDJID1, indexXLXHID, indexXLGGID, indexDYDJID);
                                                                for (int gi = 0; gi < drs1.Length; gi++)
                                                                {
                                                                    string myXLXHID = drs1[gi]["XLXSJGBMX_XLXHID"].ToString().Trim();
                                                                    string myXLGGID = drs1[gi]["XLXSJGBMX_XLGGID"].ToString().Trim();
                                                                    string myDYDJID = drs1[gi]["XLXSJGBMX_DYDJID"].ToString().Trim();
                                                                    string myJLDW = drs1[gi]["XLXSJGBMX_JLDW"].ToString().Trim();
                                                                    string myHSBJ = drs1[gi]["XLXSJGBMX_HSBJ"].ToString().Trim();
                                                                    string myWSBJ = drs1[gi]["XLXSJGBMX_WSBJ"].ToString().Trim();
                                                                    string myMLJLDW = drs1[gi]["MLJLDW"].ToString().Trim();
                                                                    // Both prices are multiplied by the ratio GetHSBL
                                                                    // gives for the row's own unit and the ordering
                                                                    // unit, rounded by RoundX to mysFormatFlag places,
                                                                    // and shown with the ordering unit. With a ratio of
                                                                    // 0.5 and an HSBJ of 12.345 at 2 places, the product
                                                                    // 6.1725 is shown as 6.17 under ordinary rounding.
                                                                    double myhsbl = GetHSBL(myJLDW, myMLJLDW);//含税比例
                                                                    myJLDW = myMLJLDW;
                                                                    double mytax = NumberUtils.RoundX(CMISproConvert.StrToFloat(myHSBJ) * myhsbl, mysFormatFlag);
                                                                    double mytax2 = NumberUtils.RoundX(CMISproConvert.StrToFloat(myWSBJ) * myhsbl, mysFormatFlag);
                                                                    myHSBJ = mytax.ToString();
                                                                    myWSBJ = mytax2.ToString();
                                                                    // Page break every 100 rows. At 33 points per row,
                                                                    // row 99 starts at 65 + 100 * 33 = 3365 points and
                                                                    // ends at 3398. The first time this branch runs,
                                                                    // iFirPage is still true and the row goes onto the
                                                                    // page already made. After that it adds a new page
                                                                    // with its own header.
                                                                    if (myi == 100)
                                                                    {
                                                                        myi = 0;
                                                                        if (!iFirPage)
                                                                        {
                                                                            page = document.AddPage();
                                                                            // iflag3 is already true by now, since the first
                                                                            // page set it, so later pages of the same model get
                                                                            // no bookmark of their own.
                                                                            if (!iflag3)
                                                                            {
                                                                                if (sCPDYDJID.Trim().Equals("") || sCPDYDJID.Trim().Equals("--"))
                                                                                    outline2.Outlines.Add(sXLXHID, page);
                                                                                else
                                                                                    outline2.Outlines.Add(sXLXHID + "-" + sCPDYDJID, page);
                                                                                iflag3 = true;
                                                                            }
                                                                            page.Size = PageSize.RA0;
                                                                            XGraphics gfx1 = XGraphics.FromPdfPage(page);
                                                                            gfx1.DrawRectangle(pen, brush2, myx, myy, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                                            gfx1.DrawLine(pen, myx + sGgWidth, myy, myx + sGgWidth, myh + myy);
                                                                            gfx1.DrawLine(pen, myx + sGgWidth + sDwWidth, myy, myx + sGgWidth + sDwWidth, myh + myy);
                                                                            gfx1.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy);
                                                                            gfx1.DrawString("规格型号", font, XBrushes.Black, new XRect(myx, myy, sGgWidth, myh), format1);
                                                                            gfx1.DrawString("计量单位 ", font, XBrushes.Black, new XRect(myx + sGgWidth, myy, sDwWidth, myh), format1);
                                                                            gfx1.DrawString("含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy, sHsWidth, myh), format1);
                                                                            gfx1.DrawString("暂不含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy, sNoHsWidth, myh), format1);
                                                                            gfx1.Dispose();
                                                                        }
                                                                        XGraphics gfx = XGraphics.FromPdfPage(page);
                                                                        // Row layout: the orange fill of the 含税价 cell is
                                                                        // painted first, then the transparent rectangle and
                                                                        // the dividers draw the borders over it, then the
                                                                        // four texts. The first column shows the text that
                                                                        // BuildProductGroupKey builds from the model, spec
                                                                        // and level ids.
                                                                        gfx.DrawRectangle(brush2, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh);
                                                                        gfx.DrawRectangle(pen, brush, myx, myy + (myi + 1) * myh, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                                        gfx.DrawLine(pen, myx + sGgWidth, myy + (myi + 1) * myh, myx + sGgWidth, myh + myy + (myi + 1) * myh);
                                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth, myh + myy + (myi + 1) * myh);
                                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy + (myi + 1) * myh);
                                                                        gfx.DrawString(XLBJDUtils.BuildProductGroupKey(myXLXHID, myXLGGID, myDYDJID), font2, XBrushes.Black, new XRect(myx, myy + (myi + 1) * myh, sGgWidth, myh), format2);
                                                                        gfx.DrawString(myJLDW, font2, XBrushes.Black, new XRect(myx + sGgWidth, myy + (myi + 1) * myh, sDwWidth, myh), format1);
                                                                        gfx.DrawString(myHSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh), format1);
                                                                        gfx.DrawString(myWSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, sNoHsWidth, myh), format1);
                                                                        gfx.Dispose();
                                                                        // After this, reaching 100 again starts a new page
                                                                        // instead of reusing the current one.
                                                                        iFirPage = false;
                                                                    }
                                                                    else
                                                                    {
                                                                        // Every other row on the page is drawn with the same
                                                                        // steps on the current page.
                                                                        XGraphics gfx = XGraphics.FromPdfPage(page);
                                                                        gfx.DrawRectangle(brush2, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh);
                                                                        gfx.DrawRectangle(pen, brush, myx, myy + (myi + 1) * myh, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                                        gfx.DrawLine(pen, myx + sGgWidth, myy + (myi + 1) * myh, myx + sGgWidth, myh + myy + (myi + 1) * myh);
                                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth, myh + myy + (myi + 1) * myh);
                                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy + (myi + 1) * myh);
                                                                        gfx.DrawString(XLBJDUtils.BuildProductGroupKey(myXLXHID, myXLGGID, myDYDJID), font2, XBrushes.Black, new XRect(myx, myy + (myi + 1) * myh, sGgWidth, myh), format2);
                                                                        gfx.DrawString(myJLDW, font2, XBrushes.Black, new XRect(myx + sGgWidth, myy + (myi + 1) * myh, sDwWidth, myh), format1);
                                                                        gfx.DrawString(myHSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh), format1);
                                                                        gfx.DrawString(myWSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, sNoHsWidth, myh), format1);
                                                                        gfx.Dispose();
                                                                    }
                                                                    // The counter goes up after every row, including the
                                                                    // first row on a page, which was drawn at index 0.
                                                                    myi++;
                                                                }
                                                            }
                                                        }
                                                        #endregion
                                                    }
                                                    #endregion
                                                }
                                                else
                                                {
                                                    // Without Flag, rows come straight from the price
                                                    // table: by model alone when the listed level is
                                                    // empty, otherwise by model and level. Rows keep
                                                    // their own unit and are shown without conversion.
                                                    DataRow[] drs;
                                                    if (sCPDYDJID.Trim().Equals(""))
                                                        drs = dsJGB.Tables[0].Select(" XLXSJGBMX_XLXHID = '" + sXLXHID + "' ");
                                                    else
                                                        drs = dsJGB.Tables[0].Select(" XLXSJGBMX_XLXHID = '" + sXLXHID + "' and XLXSJGBMX_DYDJID = '" + sCPDYDJID + "' ");
                                                    // A model with no matching price row gets neither
                                                    // bookmark nor page on this path, unlike the Flag
                                                    // path.
                                                    if (drs.Length > 0)
                                                    {
                                                        if (!flagoutine)
                                                        {
                                                            outline1 = document.Outlines.Add(myCPMLMC, null);
                                                            flagoutine = true;
                                                        }
                                                        if (!iflag)
                                                        {
                                                            outline2 = outline1.Outlines.Add(sOutLineName, null);
                                                            iflag = true;
                                                        }
                                                        // Starting at 133 makes the first row open a page,
                                                        // and a new page follows every 133 rows. At 25
                                                        // points per row, index 132 starts at 65 + 133 * 25
                                                        // = 3390 points.
                                                        int myi = 133;//创建第一页同时创建第一行数据
                                                        #region 生成有含税病不含税价格表的型号的PDF
                                                        PdfPage page = new PdfPage();
                                                        bool iflag3 = false;//二级目录是否生成
                                                        for (int i2 = 0; i2 < drs.Length; i2++)
                                                        {
                                                            string sXLGGID = drs[i2]["XLXSJGBMX_XLGGID"].ToString().Trim();
                                                            string sDYDJID = drs[i2]["XLXSJGBMX_DYDJID"].ToString().Trim();
                                                            string sJLDW = drs[i2]["XLXSJGBMX_JLDW"].ToString().Trim();
                                                            string sHSBJ = drs[i2]["XLXSJGBMX_HSBJ"].ToString().Trim();
                                                            string sWSBJ = drs[i2]["XLXSJGBMX_WSBJ"].ToString().Trim();
                                                            if (myi == 133)
                                                            {
                                                                myi = 0;
                                                                // On this path the page is created here, on the
                                                                // first row, and the header and that first row are
                                                                // drawn with a single XGraphics.
                                                                page = document.AddPage();
                                                                if (!iflag3)
                                                                {
                                                                    if (sCPDYDJID.Trim().Equals("") || sCPDYDJID.Trim().Equals("--"))
                                                                        outline2.Outlines.Add(sXLXHID, page);
                                                                    else
                                                                        outline2.Outlines.Add(sXLXHID + "-" + sCPDYDJID, page);
                                                                    iflag3 = true;
                                                                }
                                                                page.Size = PageSize.RA0;
                                                                XGraphics gfx = XGraphics.FromPdfPage(page);
                                                                gfx.DrawRectangle(pen, brush2, myx, myy, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth, myy, myx + sGgWidth, myh + myy);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy, myx + sGgWidth + sDwWidth, myh + myy);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy);
                                                                gfx.DrawString("规格型号", font, XBrushes.Black, new XRect(myx, myy, sGgWidth, myh), format1);
                                                                gfx.DrawString("计量单位 ", font, XBrushes.Black, new XRect(myx + sGgWidth, myy, sDwWidth, myh), format1);
                                                                gfx.DrawString("含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy, sHsWidth, myh), format1);
                                                                gfx.DrawString("暂不含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy, sNoHsWidth, myh), format1);

                                                                // The first data row goes at index 0, directly under
                                                                // the header, with the same cell layout as every
                                                                // other row.
                                                                gfx.DrawRectangle(brush2, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh);
                                                                gfx.DrawRectangle(pen, brush, myx, myy + (myi + 1) * myh, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth, myy + (myi + 1) * myh, myx + sGgWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawString(XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGID, sDYDJID), font2, XBrushes.Black, new XRect(myx, myy + (myi + 1) * myh, sGgWidth, myh), format2);
                                                                gfx.DrawString(sJLDW, font2, XBrushes.Black, new XRect(myx + sGgWidth, myy + (myi + 1) * myh, sDwWidth, myh), format1);
                                                                gfx.DrawString(sHSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh), format1);
                                                                gfx.DrawString(sWSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, sNoHsWidth, myh), format1);

                                                                gfx.Dispose();
                                                            }
                                                            else
                                                            {
                                                                // Later rows on the page are drawn at their myi
                                                                // offset.
                                                                XGraphics gfx = XGraphics.FromPdfPage(page);
                                                                gfx.DrawRectangle(brush2, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh);
                                                                gfx.DrawRectangle(pen, brush, myx, myy + (myi + 1) * myh, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth, myy + (myi + 1) * myh, myx + sGgWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawString(XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGID, sDYDJID), font2, XBrushes.Black, new XRect(myx, myy + (myi + 1) * myh, sGgWidth, myh), format2);
                                                                gfx.DrawString(sJLDW, font2, XBrushes.Black, new XRect(myx + sGgWidth, myy + (myi + 1) * myh, sDwWidth, myh), format1);
                                                                gfx.DrawString(sHSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh), format1);
                                                                gfx.DrawString(sWSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, sNoHsWidth, myh), format1);
                                                                gfx.Dispose();
                                                            }
                                                            // Reaching 133 sends the next row into the new-page
                                                            // branch.
                                                            myi++;
                                                        }
                                                        #endregion
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Non-'Y' catalog rows use two bookmark levels. Here outline2 is
                                // the catalog entry at the top level and each model hangs under
                                // it, while 'Y' catalogs use three levels.
                                PdfOutline outline2 = new PdfOutline();
                                bool iflag = false;//二级目录是否生成
                                // Skipped when an earlier 'Y' row already listed this id in its
                                // CPMLIDS.
                                if (!onecplx.Contains("," + myCPMLID + ","))
                                {
                                    DataRow[] dr1 = dsXHML.Tables[0].Select(" XLXSBJXHML_CPMLID = '" + myCPMLID + "' ");
                                    for (int i = 0; i < dr1.Length; i++)
                                    {
                                        string sXLXHID = dr1[i]["XLXSBJXHML_XLXHID"].ToString().Trim();
                                        string sCPDYDJID = dr1[i]["XLXSBJXHML_DYDJID"].ToString().Trim();
                                        string sOutLineName = dr1[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                                        // The Flag path does the same work as under 'Y' rows: the
                                        // PX passes, pages of 100 rows, converted prices and
                                        // ordering units.
                                        if (Flag)
                                        {
                                            myh = 33;
                                            #region 获取型号排序主集
                                            for (int pxi = 1; pxi <= 4; pxi++)
                                            {
                                                DataRow[] dr2 = dsMLSX.Tables[0].Select("XLXSBJXHMLXQ_MLXLXHID='" + sXLXHID + "' and XLXSBJXHMLXQ_MLDYDJID = '" + sCPDYDJID + "' and PX=" + pxi.ToString());
                                                if (dr2.Length > 0)
                                                {
                                                    foreach (DataRow mydr in dr2)
                                                    {
                                                        DataRow dr = mydr;
                                                        string mXLXHID1 = dr["XLXSBJXHMLXQ_XLXHID"].ToString().Trim();
                                                        string mDYDJID1 = dr["XLXSBJXHMLXQ_DYDJID"].ToString().Trim();
                                                        string mXLGGID1 = dr["XLXSBJXHMLXQ_XLGGID"].ToString().Trim();
                                                        string mMLJLDW1 = dr["XLXSBJXHMLXQ_JLDW"].ToString().Trim();
                                                        DataRow[] drs1 = FastSelect(mXLXHID1, mXLGGID1, mDYDJID1, indexXLXHID, indexXLGGID, indexDYDJID);
                                                        foreach (DataRow mydr1 in drs1)
                                                        {
                                                            DataRow drs = mydr1;
                                                            drs["MLJLDW"] = mMLJLDW1;
                                                            drs["px"] = pxi;
                                                        }
                                                    }
                                                }
                                            }
                                            #endregion
                                            // Same counter start as under 'Y' rows, so the first
                                            // row uses the page created below.
                                            int myi = 100;//创建第一页同时创建第一行数据
                                            #region 生成有含税病不含税价格表的型号的PDF
                                            PdfPage page = new PdfPage();
                                            bool iflag3 = false;//二级目录是否生成
                                            // The catalog bookmark is added at the top level on
                                            // the first model, before any price lookup.
                                            if (!iflag)
                                            {
                                                outline2 = document.Outlines.Add(myCPMLMC, null);
                                                iflag = true;
                                            }
                                            bool iFirPage = true;
                                            {
                                                // This page is added for every listed model, whether
                                                // or not price rows follow.
                                                page = document.AddPage();
                                                if (!iflag3)
                                                {
                                                    if (sCPDYDJID.Trim().Equals("") || sCPDYDJID.Trim().Equals("--"))
                                                        outline2.Outlines.Add(sXLXHID, page);
                                                    else
                                                        outline2.Outlines.Add(sXLXHID + "-" + sCPDYDJID, page);
                                                    iflag3 = true;
                                                }
                                                page.Size = PageSize.RA0;
                                                XGraphics gfxHead = XGraphics.FromPdfPage(page);
                                                gfxHead.DrawRectangle(pen, brush2, myx, myy, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                gfxHead.DrawLine(pen, myx + sGgWidth, myy, myx + sGgWidth, myh + myy);
                                                gfxHead.DrawLine(pen, myx + sGgWidth + sDwWidth, myy, myx + sGgWidth + sDwWidth, myh + myy);
                                                gfxHead.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy);
                                                gfxHead.DrawString("规格型号", font, XBrushes.Black, new XRect(myx, myy, sGgWidth, myh), format1);
                                                gfxHead.DrawString("计量单位 ", font, XBrushes.Black, new XRect(myx + sGgWidth, myy, sDwWidth, myh), format1);
                                                gfxHead.DrawString("含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy, sHsWidth, myh), format1);
                                                gfxHead.DrawString("暂不含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy, sNoHsWidth, myh), format1);
                                                gfxHead.Dispose();
                                                #region 型号
                                                // As under 'Y' rows, the rows follow dsMLSX order,
                                                // and the units were set by the passes above.
                                                DataRow[] drs = dsMLSX.Tables[0].Select("XLXSBJXHMLXQ_MLXLXHID='" + sXLXHID + "' and XLXSBJXHMLXQ_MLDYDJID = '" + sCPDYDJID + "' ");
                                                if (drs.Length > 0)
                                                {
                                                    foreach (DataRow mydr in drs)
                                                    {
                                                        DataRow dr = mydr;
                                                        string mXLXHID1 = dr["XLXSBJXHMLXQ_XLXHID"].ToString().Trim();
                                                        string mDYDJID1 = dr["XLXSBJXHMLXQ_DYDJID"].ToString().Trim();
                                                        string mXLGGID1 = dr["XLXSBJXHMLXQ_XLGGID"].ToString().Trim();
                                                        string mMLJLDW1 = dr["XLXSBJXHMLXQ_JLDW"].ToString().Trim();
                                                        string mPX = dr["PX"].ToString().Trim();
                                                        DataRow[] drs1 = FastSelect(mXLXHID1, mXLGGID1, mDYDJID1, indexXLXHID, indexXLGGID, indexDYDJID);
                                                        for (int gi = 0; gi < drs1.Length; gi++)
                                                        {
                                                            string myXLXHID = drs1[gi]["XLXSJGBMX_XLXHID"].ToString().Trim();
                                                            string myXLGGID = drs1[gi]["XLXSJGBMX_XLGGID"].ToString().Trim();
                                                            string myDYDJID = drs1[gi]["XLXSJGBMX_DYDJID"].ToString().Trim();
                                                            string myJLDW = drs1[gi]["XLXSJGBMX_JLDW"].ToString().Trim();
                                                            string myHSBJ = drs1[gi]["XLXSJGBMX_HSBJ"].ToString().Trim();
                                                            string myWSBJ = drs1[gi]["XLXSJGBMX_WSBJ"].ToString().Trim();
                                                            string myMLJLDW = drs1[gi]["MLJLDW"].ToString().Trim();
                                                            // The ratio from GetHSBL scales both prices, which
                                                            // RoundX then rounds, and the ordering unit replaces
                                                            // the row's own unit.
                                                            double myhsbl = GetHSBL(myJLDW, myMLJLDW);//含税比例
                                                            myJLDW = myMLJLDW;
                                                            double mytax = NumberUtils.RoundX(CMISproConvert.StrToFloat(myHSBJ) * myhsbl, mysFormatFlag);
                                                            double mytax2 = NumberUtils.RoundX(CMISproConvert.StrToFloat(myWSBJ) * myhsbl, mysFormatFlag);
                                                            myHSBJ = mytax.ToString();
                                                            myWSBJ = mytax2.ToString();
                                                            // Every 100 rows a new page with its header is
                                                            // added; the first pass only clears iFirPage.
                                                            if (myi == 100)
                                                            {
                                                                myi = 0;
                                                                if (!iFirPage)
                                                                {
                                                                    page = document.AddPage();
                                                                    if (!iflag3)
                                                                    {
                                                                        if (sCPDYDJID.Trim().Equals("") || sCPDYDJID.Trim().Equals("--"))
                                                                            outline2.Outlines.Add(sXLXHID, page);
                                                                        else
                                                                            outline2.Outlines.Add(sXLXHID + "-" + sCPDYDJID, page);
                                                                        iflag3 = true;
                                                                    }
                                                                    page.Size = PageSize.RA0;
                                                                    XGraphics gfx1 = XGraphics.FromPdfPage(page);
                                                                    gfx1.DrawRectangle(pen, brush2, myx, myy, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                                    gfx1.DrawLine(pen, myx + sGgWidth, myy, myx + sGgWidth, myh + myy);
                                                                    gfx1.DrawLine(pen, myx + sGgWidth + sDwWidth, myy, myx + sGgWidth + sDwWidth, myh + myy);
                                                                    gfx1.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy);
                                                                    gfx1.DrawString("规格型号", font, XBrushes.Black, new XRect(myx, myy, sGgWidth, myh), format1);
                                                                    gfx1.DrawString("计量单位 ", font, XBrushes.Black, new XRect(myx + sGgWidth, myy, sDwWidth, myh), format1);
                                                                    gfx1.DrawString("含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy, sHsWidth, myh), format1);
                                                                    gfx1.DrawString("暂不含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy, sNoHsWidth, myh), format1);
                                                                    gfx1.Dispose();
                                                                }
                                                                // The row is drawn with the orange 含税价 cell first
                                                                // and the borders over it.
                                                                XGraphics gfx = XGraphics.FromPdfPage(page);
                                                                gfx.DrawRectangle(brush2, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh);
                                                                gfx.DrawRectangle(pen, brush, myx, myy + (myi + 1) * myh, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth, myy + (myi + 1) * myh, myx + sGgWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawString(XLBJDUtils.BuildProductGroupKey(myXLXHID, myXLGGID, myDYDJID), font2, XBrushes.Black, new XRect(myx, myy + (myi + 1) * myh, sGgWidth, myh), format2);
                                                                gfx.DrawString(myJLDW, font2, XBrushes.Black, new XRect(myx + sGgWidth, myy + (myi + 1) * myh, sDwWidth, myh), format1);
                                                                gfx.DrawString(myHSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh), format1);
                                                                gfx.DrawString(myWSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, sNoHsWidth, myh), format1);
                                                                gfx.Dispose();
                                                                iFirPage = false;
                                                            }
                                                            else
                                                            {
                                                                XGraphics gfx = XGraphics.FromPdfPage(page);
                                                                gfx.DrawRectangle(brush2, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh);
                                                                gfx.DrawRectangle(pen, brush, myx, myy + (myi + 1) * myh, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth, myy + (myi + 1) * myh, myx + sGgWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy + (myi + 1) * myh);
                                                                gfx.DrawString(XLBJDUtils.BuildProductGroupKey(myXLXHID, myXLGGID, myDYDJID), font2, XBrushes.Black, new XRect(myx, myy + (myi + 1) * myh, sGgWidth, myh), format2);
                                                                gfx.DrawString(myJLDW, font2, XBrushes.Black, new XRect(myx + sGgWidth, myy + (myi + 1) * myh, sDwWidth, myh), format1);
                                                                gfx.DrawString(myHSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh), format1);
                                                                gfx.DrawString(myWSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, sNoHsWidth, myh), format1);
                                                                gfx.Dispose();
                                                            }
                                                            myi++;
                                                        }
                                                    }
                                                }
                                                #endregion
                                            }
                                            #endregion
                                        }
                                        else
                                        {
                                            // Same selection as on the non-Flag path under 'Y'
                                            // rows: by model, or by model and level when a level
                                            // is listed.
                                            DataRow[] drs;
                                            if (sCPDYDJID.Trim().Equals(""))
                                                drs = dsJGB.Tables[0].Select(" XLXSJGBMX_XLXHID = '" + sXLXHID + "' ");
                                            else
                                                drs = dsJGB.Tables[0].Select(" XLXSJGBMX_XLXHID = '" + sXLXHID + "' and XLXSJGBMX_DYDJID = '" + sCPDYDJID + "' ");
                                            // A model with no price rows adds no bookmark and no
                                            // page.
                                            if (drs.Length > 0)
                                            {
                                                if (!iflag)
                                                {
                                                    // The top-level catalog bookmark is created only
                                                    // once a model has price rows.
                                                    outline2 = document.Outlines.Add(myCPMLMC, null);
                                                    iflag = true;
                                                }
                                                // One page for every 133 rows, opened by the first
                                                // row.
                                                int myi = 133;//创建第一页同时创建第一行数据
                                                #region 生成有含税病不含税价格表的型号的PDF
                                                PdfPage page = new PdfPage();
                                                bool iflag3 = false;//二级目录是否生成
                                                for (int i2 = 0; i2 < drs.Length; i2++)
                                                {
                                                    string sXLGGID = drs[i2]["XLXSJGBMX_XLGGID"].ToString().Trim();
                                                    string sDYDJID = drs[i2]["XLXSJGBMX_DYDJID"].ToString().Trim();
                                                    string sJLDW = drs[i2]["XLXSJGBMX_JLDW"].ToString().Trim();
                                                    string sHSBJ = drs[i2]["XLXSJGBMX_HSBJ"].ToString().Trim();
                                                    string sWSBJ = drs[i2]["XLXSJGBMX_WSBJ"].ToString().Trim();
                                                    if (myi == 133)
                                                    {
                                                        myi = 0;
                                                        page = document.AddPage();
                                                        if (!iflag3)
                                                        {
                                                            if (sCPDYDJID.Trim().Equals("") || sCPDYDJID.Trim().Equals("--"))
                                                                outline2.Outlines.Add(sXLXHID, page);
                                                            else
                                                                outline2.Outlines.Add(sXLXHID + "-" + sCPDYDJID, page);
                                                            iflag3 = true;
                                                        }
                                                        // Same RA0 size and header as on every other path.
                                                        page.Size = PageSize.RA0;
                                                        XGraphics gfx = XGraphics.FromPdfPage(page);
                                                        gfx.DrawRectangle(pen, brush2, myx, myy, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                        gfx.DrawLine(pen, myx + sGgWidth, myy, myx + sGgWidth, myh + myy);
                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy, myx + sGgWidth + sDwWidth, myh + myy);
                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy);
                                                        gfx.DrawString("规格型号", font, XBrushes.Black, new XRect(myx, myy, sGgWidth, myh), format1);
                                                        gfx.DrawString("计量单位 ", font, XBrushes.Black, new XRect(myx + sGgWidth, myy, sDwWidth, myh), format1);
                                                        gfx.DrawString("含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy, sHsWidth, myh), format1);
                                                        gfx.DrawString("暂不含税价", font, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy, sNoHsWidth, myh), format1);

                                                        gfx.DrawRectangle(brush2, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh);
                                                        gfx.DrawRectangle(pen, brush, myx, myy + (myi + 1) * myh, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                        gfx.DrawLine(pen, myx + sGgWidth, myy + (myi + 1) * myh, myx + sGgWidth, myh + myy + (myi + 1) * myh);
                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth, myh + myy + (myi + 1) * myh);
                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy + (myi + 1) * myh);
                                                        // The first row is drawn in the same XGraphics as
                                                        // the header.
                                                        gfx.DrawString(XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGID, sDYDJID), font2, XBrushes.Black, new XRect(myx, myy + (myi + 1) * myh, sGgWidth, myh), format2);
                                                        gfx.DrawString(sJLDW, font2, XBrushes.Black, new XRect(myx + sGgWidth, myy + (myi + 1) * myh, sDwWidth, myh), format1);
                                                        gfx.DrawString(sHSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh), format1);
                                                        gfx.DrawString(sWSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, sNoHsWidth, myh), format1);

                                                        gfx.Dispose();
                                                    }
                                                    else
                                                    {
                                                        XGraphics gfx = XGraphics.FromPdfPage(page);
                                                        gfx.DrawRectangle(brush2, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh);
                                                        gfx.DrawRectangle(pen, brush, myx, myy + (myi + 1) * myh, sGgWidth + sDwWidth + sHsWidth + sNoHsWidth, myh);
                                                        gfx.DrawLine(pen, myx + sGgWidth, myy + (myi + 1) * myh, myx + sGgWidth, myh + myy + (myi + 1) * myh);
                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth, myh + myy + (myi + 1) * myh);
                                                        gfx.DrawLine(pen, myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, myx + sGgWidth + sDwWidth + sHsWidth, myh + myy + (myi + 1) * myh);
                                                        gfx.DrawString(XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGID, sDYDJID), font2, XBrushes.Black, new XRect(myx, myy + (myi + 1) * myh, sGgWidth, myh), format2);
                                                        gfx.DrawString(sJLDW, font2, XBrushes.Black, new XRect(myx + sGgWidth, myy + (myi + 1) * myh, sDwWidth, myh), format1);
                                                        gfx.DrawString(sHSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth, myy + (myi + 1) * myh, sHsWidth, myh), format1);
                                                        gfx.DrawString(sWSBJ, font2, XBrushes.Black, new XRect(myx + sGgWidth + sDwWidth + sHsWidth, myy + (myi + 1) * myh, sNoHsWidth, myh), format1);
                                                        gfx.Dispose();
                                                    }
                                                    // Moves to the next row slot; at 133 the next row
                                                    // opens a new page.
                                                    myi++;
                                                }
                                                #endregion
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // With no pages at all, the document is disposed and a message is shown
                        // instead of a download.
                        if (document.PageCount > 0)
                        {
                            document.Save(TempPath);
                            document.Dispose();
                            FileInfo childFile = new FileInfo(TempPath);
                            // The download URL points at TempFileDownload.ashx and carries the
                            // temporary file name and the display name (sFileName plus ".pdf"),
                            // both escaped with Uri.EscapeDataString.
                            string myUrl = Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + Uri.EscapeDataString(childFile.Name) + "&FileName=" + Uri.EscapeDataString(sFileName + childFile.Extension);
                            // The script adds a zero-size div holding a hidden iframe whose src is
                            // the download URL, so the browser fetches the file without leaving
                            // the page. JavaScriptStringEncode keeps the URL from breaking out of
                            // the quoted string inside the script.
                            string script2 = "var PDFDCDiv = document.createElement('div');PDFDCDiv.style.width=0;PDFDCDiv.style.height=0;PDFDCDiv.id = 'PDFDCDivifrDownLoad'; var PDFele=document.documentElement||document.body;PDFele.appendChild(PDFDCDiv);var iPDFDCfrm = document.createElement('iframe');iPDFDCfrm.id = 'iPDFDCfrmDownLoad'; iPDFDCfrm.src = '" + HttpUtility.JavaScriptStringEncode(myUrl) + "';iPDFDCfrm.style.width = 0;iPDFDCfrm.style.height = 0; PDFDCDiv.appendChild(iPDFDCfrm);";
                            // Sent to the client through AJAXRunScript under the key OPENPDFDC.
                            AJAXRunScript(this, "OPENPDFDC", script2);
                        }
                        else
                        {
                            document.Dispose();
                            ShowMessage("无记录可以导出。");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the sub-catalog queries, the font loading, the
                        // drawing or the saving ends here, and only its message is shown.
                        ShowMessage(ex.Message);
                    }
                }
                else
                {
                    // An empty catalog table ends the export with a message, even when price rows
                    // matched the filters.
                    ShowMessage("无记录可以导出！");
                }
            }
        }
    }
}
