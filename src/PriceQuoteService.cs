/*
 * Builds SQL text against the DBERP database to list product categories, models and paged
 * spec/price rows, and computes an adjusted unit price, amount and factor values for one quote
 * line. GetAPPCJSXFS reads a quotation config whose AppCalcMethod picks the tables the listing
 * queries use. The value "1" reads XLXHB and XLCPYT directly, and any other value goes through
 * XLXSBJXHML and XLXSCPML, where catalog and permission filters also apply. GetYZZ and
 * ComputeAdjustedPriceByRule share one pipeline. Each resolves a "DEFAULT" JGBID, recomputes the
 * base price for tables where IsJGEJGB holds, gathers the factor dictionaries enabled by TJYSList,
 * and merges them in BJDYZ order. It then applies a category formula or per-kind rules and returns
 * "key=value;" pairs. InitGrid turns the same BJDYZ string into grid columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Collections;
using Newtonsoft.Json;
using System.Security;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL.ModelBase;

using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.Interface;
using BraraRia.N_CONTROL.Class;
using BraraRia.N_MISPROAS;
using BraraRia.N_CONTROL.Form;
using BraraRia.N_WORKFLOW;

using BraraRia.CableSalesQuote;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// tSession and GetOption are not declared in this class, so they are inherited through BOBase.
    /// Every query opens its own SqlBuilder on TContextDatabases.GetDatabase("DBERP") and keeps no
    /// state between calls. Instances can therefore be shared as long as the session stays the
    /// same.
    /// </summary>
    public class PriceQuoteService : BOBase 
    {
        #region 自定义方法
        /// <summary>
        /// Returns one CPYTInfo per distinct category row. In the catalog branch, XLXSCPML_CPMLMC
        /// is aliased to XLCPYT_CPYTMC so the same reading loop serves both SQL shapes. Each
        /// returned item carries the mode it was built under, so the caller can pass it back to
        /// GetXLXHInfoList and GetXLGGInfoList consistently.
        /// </summary>
        public List<CPYTInfo> GetCPYTInfoList() {
            string sCPMLIDS = "";
            // sCPMLIDS starts empty and is overwritten only if the config has a non-empty
            // ProductCategoryIds. If it stays empty, the catalog branch falls back to the
            // XLXSCPML_BJY flag instead of an explicit id list.
            string sAppCJSXFS = GetAPPCJSXFS(ref sCPMLIDS);

            List<CPYTInfo> CPYTInfoList = new List<CPYTInfo>();
            string sql = "";
            // Only the exact string "1" selects the XLXHB/XLCPYT query. "2", or any other
            // non-empty config value, lands in the catalog branch below.
            if (sAppCJSXFS.Equals("1"))
            {
                sql = " " +
                    "  select distinct XLCPYT_XSSX,XLXHB_CPYT as XLCPYT_CPYT,XLCPYT_CPYTMC from XLXHB " +
                    " left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT " +
                    " where ISNULL(XLCPYT_CPYT,' ') <> ' ' order by XLCPYT_XSSX,XLXHB_CPYT ";
            }
            else 
            {
                // Rows whose join found no XLXSCPML record have a null id, so ISNULL(...,' ') <> '
                // ' drops them together with blank ids. This keeps every listed catalog resolvable
                // to a name.
                sql = " " +
                    "  select distinct XLXSBJXHML_CPMLID as XLCPYT_CPYT,XLXSCPML_CPMLMC as XLCPYT_CPYTMC from XLXSBJXHML " +
                    " left join XLXSCPML on XLXSCPML_CPMLID = XLXSBJXHML_CPMLID " +
                    " where ISNULL(XLXSCPML_CPMLID,' ') <> ' ' ";
                // A configured id list, for example "A,B", becomes an equality/IN clause through
                // GetWhereEqual and replaces the BJY = 'Y' filter. The two filters are never
                // combined.
                if (!sCPMLIDS.Trim().Equals("")) {
                    sql = sql + " and " + CMISproDataBase.GetWhereEqual("XLXSCPML_CPMLID", sCPMLIDS);
                } else {
                    sql += " and XLXSCPML_BJY = 'Y' ";
                }
                sql += " order by XLXSBJXHML_CPMLID ";
            }

            TDatabase mydataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(mydataBase);
            mysql.Clear();
            mysql.Add(sql);
            DataSet CPYTds = mydataBase.OpenDataSet(mysql);

            // Rows are read in SQL order, so the list keeps the sort from the query (XSSX then id,
            // or catalog id). Cell values are converted with ToString().Trim(), and a DBNull
            // becomes an empty string.
            for (int i = 0; i < CPYTds.Tables[0].Rows.Count; i++)
            {
                CPYTInfo OneRow = new CPYTInfo();

                // Properties are set by name through reflection. If CPYTInfo loses or renames
                // XLCPYT_CPYT, XLCPYT_CPYTMC, APPCJSXFS or DJBJ, GetProperty returns null and
                // SetValue throws at run time, not at compile time.
                OneRow.GetType().GetProperty("XLCPYT_CPYT").SetValue(OneRow, CPYTds.Tables[0].Rows[i]["XLCPYT_CPYT"].ToString().Trim(), null);
                OneRow.GetType().GetProperty("XLCPYT_CPYTMC").SetValue(OneRow, CPYTds.Tables[0].Rows[i]["XLCPYT_CPYTMC"].ToString().Trim(), null);
                OneRow.GetType().GetProperty("APPCJSXFS").SetValue(OneRow, sAppCJSXFS, null);
                // DJBJ is set to "N" for every row. This method never reads it from the database.
                OneRow.GetType().GetProperty("DJBJ").SetValue(OneRow, "N", null);

                CPYTInfoList.Add(OneRow);
            }

            return CPYTInfoList;
        }

        /// <summary>
        /// Lists models for one category id: sCPYT is matched on XLXHB_CPYT in mode "1" and on
        /// XLXSBJXHML_CPMLID otherwise. sXLXHID narrows the list, with a substring match when
        /// isMHCX is "Y" and an exact match for any other value. An empty sXLXHID adds no model
        /// filter.
        /// </summary>
        public List<ModelInfo> GetXLXHInfoList(string sCPYT,string sXLXHID,string isMHCX) {
            string sCPMLIDS = "";
            string sAppCJSXFS = GetAPPCJSXFS(ref sCPMLIDS);
            List<ModelInfo> XLXHInfoList = new List<ModelInfo>();
            
            string sql = "";
            if (sAppCJSXFS.Equals("1"))
            {
                // Mode "1" has no voltage column, so a blank literal is aliased to
                // XLXSBJXHML_DYDJID and the id is reused as the display name. The reading loop can
                // then fill the same three properties in both modes.
                sql = "select  XLXHB_XLXHID, ' ' as XLXSBJXHML_DYDJID,XLXHB_XLXHID as XLXHB_XLXHMC from XLXHB where 1=1 ";
                sql = sql + "  and XLXHB_CPYT='" + SqlStr(sCPYT) + "'";
            }
            else
            {
                // The display name joins id and DYDJID with a hyphen only when DYDJID is
                // non-blank, after right-trimming the id. For example, id "VV " with DYDJID "X1"
                // gives "VV-X1", and a blank DYDJID gives just "VV ".
                sql = " select XLXHB_XLXHID,XLXSBJXHML_DYDJID, case when ISNULL(XLXSBJXHML_DYDJID,' ') = ' ' then XLXHB_XLXHID else rtrim(XLXHB_XLXHID)||'-'|| XLXSBJXHML_DYDJID end as XLXHB_XLXHMC ";
                sql = sql + " from XLXHB,XLXSBJXHML where XLXSBJXHML_XLXHID=XLXHB_XLXHID and XLXSBJXHML_CPMLID='" + SqlStr(sCPYT) + "' ";
            }
            // The value is passed through SqlStr first, so a quote inside it is doubled before
            // being embedded in the literal.
            if (!sXLXHID.Equals(""))
            {
                if (isMHCX.Equals("Y"))
                {
                    sql = sql + " and XLXHB_XLXHID like '%" + SqlStr(sXLXHID) + "%'";
                }
                else
                {
                    sql = sql + " and XLXHB_XLXHID = '" + SqlStr(sXLXHID) + "'";
                }
            }

            // Models whose XLXHB_TYBZ is 'Y' are excluded in both modes. A null is treated as 'N',
            // so such models stay listed.
            sql += " and isnull(XLXHB_TYBZ,'N') <> 'Y' ";

            sql += " order by XLXHB_XLXHID ";
            // The secondary sort on DYDJID is added only for mode "2", because only that query
            // returns several rows per model. A mode value other than "1" or "2" uses the catalog
            // SQL but sorts by model id alone.
            if (sAppCJSXFS.Equals("2")) sql += " ,XLXSBJXHML_DYDJID ";

            TWorkflow workFlow = new TWorkflow(this.tSession, new System.Web.Caching.Cache());
            TDatabase mydataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(mydataBase);
            mysql.Clear();
            mysql.Add(sql);
            DataSet XLXHds = mydataBase.OpenDataSet(mysql);

            for (int i = 0; i < XLXHds.Tables[0].Rows.Count; i++)
            {
                ModelInfo OneRow = new ModelInfo();

                OneRow.GetType().GetProperty("XLXHB_XLXHID").SetValue(OneRow, XLXHds.Tables[0].Rows[i]["XLXHB_XLXHID"].ToString().Trim(), null);
                OneRow.GetType().GetProperty("XLXSBJXHML_DYDJID").SetValue(OneRow, XLXHds.Tables[0].Rows[i]["XLXSBJXHML_DYDJID"].ToString().Trim(), null);
                OneRow.GetType().GetProperty("XLXHB_XLXHMC").SetValue(OneRow, XLXHds.Tables[0].Rows[i]["XLXHB_XLXHMC"].ToString().Trim(), null);

                XLXHInfoList.Add(OneRow);
            }

            return XLXHInfoList;
        }

        /// <summary>
        /// Returns one page of spec/price rows for a model, plus the total row count through
        /// iRowCount. The SQL fetches the first iStart+iNum rows and the loop skips the first
        /// iStart in memory. IsJGEJGB(sJGBID) chooses between the single-price query and the ladder
        /// query. Both queries wrap a union in derived tables C and D, so the page query and the
        /// count query can share the same body text.
        /// </summary>
        public  List<XLGGInfo>  GetXLGGInfoList(int iStart, int iNum, string sXLXHID, string sDYDJID, string sXLGGID, string sJGBID, string isMHCX, string sCPML, string sBJFLID, out int iRowCount) {

            // Decimal places come from option BJU002. The default is 5 when it is empty, and the
            // value is clamped to 0..8. For example, "12" becomes 8 and "-1" becomes 0. The same
            // rule is repeated in every pricing method here.
            int iXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iXSWS < 0) iXSWS = 0;
            else if (iXSWS > 8) iXSWS = 8;
            
            // "DEFAULT" is resolved from the first BJFL entry returned by GetBJFLlist. If there is
            // no BJFL entry, or no JGBID for that entry, sJGBID becomes "" and the method returns
            // an empty page.
            if(sJGBID.Trim().Equals("DEFAULT")){
                string[] sBJFLlist = GetBJFLlist();
                if(sBJFLlist.Length>0){
                    // Entries have the form "id|name", so [0] takes the id. This overwrites the
                    // caller's sBJFLID, and the ladder block below then reads GetBJFLXX and
                    // GetTLJByRQ for that same id.
                    sBJFLID = sBJFLlist[0].Split('|')[0];
                    // Only the first key enumerated from the returned dictionary is used. The loop
                    // below breaks after one iteration.
                    Dictionary<string, string> dicJGBID = XLBJDUtils.GetJGBIDByXSQYID("手机端价格表报价", sBJFLID, DateTime.Now.ToString(), "");
                    if (dicJGBID.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> kv in dicJGBID)
                        {
                            sJGBID = kv.Key;
                            break;
                        }
                    }
                    else sJGBID = "";
                } else sJGBID = "";
            }
            

            // iRowCount is set before the early return because an out parameter must be assigned
            // on every path.
            iRowCount = 0;
            List<XLGGInfo> XLGGInfoList = new List<XLGGInfo>();
            
            if (sJGBID.Trim().Equals("")) return XLGGInfoList;
            
            TDatabase mydataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(mydataBase);
            string sResult = "";
            string sDate = DateTime.Now.ToShortDateString().Trim();
            // sRealJGBID comes from GetJGFID for today's date. Its rows form the PX=1 half of each
            // union and take precedence over matching rows from the requested table.
            string sRealJGBID = XLBJDUtils.GetJGFID(sDate);
            // Here the ref argument receives the permitted catalog id list. That list is later
            // wrapped by SetStr into an IN clause in mode "2".
            string sAPPCJSXFS = GetAPPCJSXFS(ref sResult);

            // These names serve three purposes at once: XLGGInfo property names, column aliases
            // produced by sXXJGSQL, and keys read from each DataRow. A new column must be added in
            // all three places.
            string searchColumns = "JGBID,XLXHID,DYDJID,XLGGID,CPJJ,XLBZID,XLBZMC,XSTLJ,TBJCLID,LBJCLID,TJ,LJ,WGCP";//查询返回字段
            string sCPJJSQL = "";//单品价格的SQL

            // For example, iStart 20 and iNum 10 give "top 30". The database returns rows 0..29 in
            // the final order, and only rows 20..29 are turned into objects.
            int iEnd1 = iStart + iNum;

            // The count query is prefixed to the same sCPJJSQL body without top or order by. It
            // counts every row of derived table D, and that count bounds the paging loop.
            string sRowCount = "select count(1) ";
            string sXXJGSQL = "select top " + iEnd1.ToString().Trim() + " JGBID, XLXHID, DYDJID, XLGGID, CPJJ,XLBZID,XLBZMC,XSTLJ,TBJCLID,LBJCLID,TJ,LJ,WGCP ";
            string sSQLOrderBy = "";

            // Single-price path. The first union branch takes all rows of sRealJGBID with PX=1 and
            // WGCP 'Y'. The second branch takes rows of the requested table with PX=2 and WGCP
            // 'N'. The outer select rounds XLXSJGBMX_HSBJ with RoundFix to iXSWS places and
            // carries XLXSJGBMX_XSXH and XLGGB_XH for ordering.
            if (!XLBJDUtils.IsJGEJGB(sJGBID))
            {
                //单品报价
                sCPJJSQL = sCPJJSQL + " from ( select XLXSJGBMX_JGBID as JGBID, XLXSJGBMX_XLXHID as XLXHID, XLXSJGBMX_DYDJID as DYDJID, XLXSJGBMX_XLGGID as XLGGID, RoundFix(XLXSJGBMX_HSBJ," + iXSWS + ") as CPJJ,XLXSJGBMX_XLBZID as XLBZID, XLBZ_XLBZLXMC as XLBZMC,'N' as XSTLJ,' ' as TBJCLID,' ' as LBJCLID,'0' as TJ,'0' as LJ,WGCP,XLXSJGBMX_XSXH,PX,XLGGB_XH as minXH  ";
                sCPJJSQL = sCPJJSQL + " from (  ";
                sCPJJSQL = sCPJJSQL + "  select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_JLDW,XLXSJGBMX_XSXH,1 as PX,'Y' as WGCP  ";
                // The XLXSBJXLGGTHB join links each spec to an XLGGIDCH value. The not-exists test
                // below compares XLGGIDCH values, so two spellings of the same spec are treated as
                // one.
                sCPJJSQL = sCPJJSQL + "  from XLXSJGBMX left join XLXSBJXLGGTHB XLXSBJXLGGTHB_BJGB on XLXSBJXLGGTHB_BJGB.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID where 1=1 and XLXSJGBMX_JGBID='" + sRealJGBID + "' ";
                sCPJJSQL = sCPJJSQL + "  union all ";
                sCPJJSQL = sCPJJSQL + "  select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_JLDW,XLXSJGBMX_XSXH,2 as PX,'N' as WGCP  ";
                // The second branch ends with "where 1=1" on purpose. The JGBID condition from the
                // XLXSJGB lookup and the not-exists clause are appended directly after it, so they
                // belong to this branch only.
                sCPJJSQL = sCPJJSQL + "  from XLXSJGBMX left join XLXSBJXLGGTHB XLXSBJXLGGTHB_CJGB on XLXSBJXLGGTHB_CJGB.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID where 1=1 ";

                // This looks up the requested table's header row (MXBH 'JGB') to see whether its
                // catalog type combines several tables. A named parameter is used here instead of
                // string concatenation.
                mysql.Clear();
                mysql.Add("select XLXSCPML_CPMLLX,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC ");
                mysql.Add("from XLXSJGB ");
                mysql.Add("left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID ");
                mysql.Add("where XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=:pJGBID ");
                mysql.ParamByName("pJGBID").Value = sJGBID;
                DataSet xxjgds = mydataBase.OpenDataSet(mysql);
                if(xxjgds.Tables[0].Rows.Count > 0)
                {
                  string sCpmllx = xxjgds.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim();
                  string sJgCids = xxjgds.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                  // When XLXSCPML_CPMLLX is 'Y', rows come from every table listed in
                  // XLXSJGB_JGCIDS. Otherwise they come from sJGBID alone. If no header row is
                  // found, neither condition is appended and the second branch is filtered only by
                  // the not-exists clause.
                  if (sCpmllx.Equals("Y"))
                  {
                    sCPJJSQL = sCPJJSQL + " and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJgCids);
                  }
                  else
                  {
                    sCPJJSQL = sCPJJSQL + " and XLXSJGBMX_JGBID='" + SqlStr(sJGBID) + "'";
                  }
                }

                // A PX=2 row is dropped when sRealJGBID already holds a row with the same model,
                // the same XLGGIDCH, the same XLBZID and the same DYDJID, where null DYDJIDs
                // compare equal as blanks. Each product therefore appears once, taken from
                // sRealJGBID first.
                sCPJJSQL = sCPJJSQL + " and not exists(select 1 from XLXSJGBMX B left join XLXSBJXLGGTHB XLXSBJXLGGTHB_BJGB on XLXSBJXLGGTHB_BJGB.XLXSBJXLGGTHB_XLGGID = B.XLXSJGBMX_XLGGID where B.XLXSJGBMX_JGBID='" + sRealJGBID + "' ";
                sCPJJSQL = sCPJJSQL + " and B.XLXSJGBMX_XLXHID = XLXSJGBMX.XLXSJGBMX_XLXHID and XLXSBJXLGGTHB_BJGB.XLXSBJXLGGTHB_XLGGIDCH = XLXSBJXLGGTHB_CJGB.XLXSBJXLGGTHB_XLGGIDCH ";
                sCPJJSQL = sCPJJSQL + " and B.XLXSJGBMX_XLBZID = XLXSJGBMX.XLXSJGBMX_XLBZID and isnull(B.XLXSJGBMX_DYDJID,' ') = isnull(XLXSJGBMX.XLXSJGBMX_DYDJID,' ') ) ";
                // ") C" closes the union. All later joins and where-clauses work on C's
                // XLXSJGBMX_* columns, which are the column names from the union's first branch.
                sCPJJSQL = sCPJJSQL + " ) C ";
                // XLXSCLQD is joined on all four keys and leads to XLXHB. XLGGB is then matched on
                // the substitute XLGGIDCH and on XLGGJDGZ, with a null rule treated as '0'. This
                // supplies XLGGB_XH, which becomes minXH.
                sCPJJSQL = sCPJJSQL + " left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID";
                sCPJJSQL = sCPJJSQL + " left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ";
                sCPJJSQL = sCPJJSQL + " left join XLXHB on XLXHB_XLXHID = XLXSCLQD_XLXHID ";
                sCPJJSQL = sCPJJSQL + " left join XLXSBJXLGGTHB XLXSBJXLGGTHB_CLQD on XLXSBJXLGGTHB_CLQD.XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ";
                sCPJJSQL = sCPJJSQL + " left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_CLQD.XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ";

                //发布产品类
                if (sAPPCJSXFS.Equals("2"))
                {
                    // Alias a is the model's entry with a blank DYDJID, and alias b is the entry
                    // with the row's own DYDJID. The CASE expressions below take b's CPMLID when
                    // present and a's otherwise. For example, a model listed only with a blank
                    // DYDJID still resolves to a catalog through a.
                    sCPJJSQL = sCPJJSQL + " left join XLXSBJXHML a on a.XLXSBJXHML_XLXHID=XLXSJGBMX_XLXHID and isnull(a.XLXSBJXHML_DYDJID,' ')=' ' ";
                    sCPJJSQL = sCPJJSQL + " left join XLXSBJXHML b on b.XLXSBJXHML_XLXHID=XLXSJGBMX_XLXHID and isnull(b.XLXSBJXHML_DYDJID,' ') = isnull(XLXSJGBMX_DYDJID, ' ') ";
                }
                // The outer "where" starts here, so every later condition on this level begins
                // with "and". In substring mode an empty sXLXHID becomes like '%%', which matches
                // every non-null model. In exact mode an empty value matches only empty ids.
                if (isMHCX.Equals("Y"))
                {
                    sCPJJSQL = sCPJJSQL + " where XLXSJGBMX_XLXHID like '%" + SqlStr(sXLXHID) + "%' ";
                    if (!sXLGGID.Equals(""))
                    {
                        // The spec is tried as typed, with '*' turned into '×', and with '×'
                        // turned into '*'. For example, "3*2.5" also matches "3×2.5". The same
                        // three-way match is used in every spec filter in this class.
                        sCPJJSQL = sCPJJSQL + " and (XLXSJGBMX_XLGGID like '%" + SqlStr(sXLGGID) + "%' or XLXSJGBMX_XLGGID like '%" + SqlStr(sXLGGID.Replace("*", "×")) + "%' or XLXSJGBMX_XLGGID like '%" + SqlStr(sXLGGID.Replace("×", "*")) + "%')";
                    }
                }
                else
                {
                    sCPJJSQL = sCPJJSQL + " where XLXSJGBMX_XLXHID = '" + SqlStr(sXLXHID) + "' ";
                    if (!sXLGGID.Equals(""))
                    {
                        sCPJJSQL = sCPJJSQL + " and (XLXSJGBMX_XLGGID = '" + SqlStr(sXLGGID) + "' or XLXSJGBMX_XLGGID = '" + SqlStr(sXLGGID.Replace("*", "×")) + "' or XLXSJGBMX_XLGGID = '" + SqlStr(sXLGGID.Replace("×", "*")) + "')";
                    }
                }

                //条件过滤
                if (sAPPCJSXFS.Equals("2"))
                {

                    // The DYDJID, catalog and permission filters apply only when the config mode
                    // is "2", because only then are aliases a and b joined. In mode "1" the SQL
                    // never refers to them.
                    if (!sDYDJID.Trim().Equals(""))
                    {
                        sCPJJSQL = sCPJJSQL + " and ISNULL(XLXSJGBMX_DYDJID,' ') = '" + SqlStr(sDYDJID) + "' ";
                    }

                    //产品目录
                    if (!sCPML.Trim().Equals(""))
                    {
                        sCPJJSQL = sCPJJSQL + " and (case when isnull(b.XLXSBJXHML_CPMLID,' ')<>' ' then b.XLXSBJXHML_CPMLID else isnull(a.XLXSBJXHML_CPMLID,' ') end) = '" + SqlStr(sCPML) + "' ";
                    }

                    //权限过滤
                    if (!sResult.Trim().Equals(""))
                    {
                        // SetStr turns the config list "A, B" into "('A','B')" for the IN test.
                        // When the list is empty this whole condition is skipped and no catalog
                        // restriction applies.
                        sResult = SetStr(sResult);
                        sCPJJSQL = sCPJJSQL + " and (case when isnull(b.XLXSBJXHML_CPMLID,' ')<>' ' then b.XLXSBJXHML_CPMLID else isnull(a.XLXSBJXHML_CPMLID,' ') end) in " + sResult + " ";
                    }
                }
            }
            else
            {
              //阶梯报价
              sCPJJSQL = sCPJJSQL + "from ( ";

              sCPJJSQL = sCPJJSQL + "select '" + SqlStr(sJGBID) + "' as JGBID, XLXSCLQD_XLXHID as XLXHID, XLXSCLQD_DYDJID as DYDJID, XLXSCLQD_XLGGID as XLGGID, RoundFix(XLXSCLQD_HSBJ," + iXSWS + ") as CPJJ,XLXSCLQD_XLBZID as XLBZID, XLBZ_XLBZLXMC as XLBZMC,'Y' as XSTLJ,' ' as TBJCLID,' ' as LBJCLID,'0' as TJ,'0' as LJ,WGCP,PX,XLGGB_XH as minXH  ";
              sCPJJSQL = sCPJJSQL + " from ( ";
                sCPJJSQL = sCPJJSQL + " select XLXSJGBMX_XH as XLXSCLQD_XH,XLXSJGBMX_XLXHID as XLXSCLQD_XLXHID,XLXSJGBMX_XLGGID as XLXSCLQD_XLGGID, ";
                sCPJJSQL = sCPJJSQL + " XLXSJGBMX_XLBZID as XLXSCLQD_XLBZID,XLXSJGBMX_DYDJID as XLXSCLQD_DYDJID, ";
                sCPJJSQL = sCPJJSQL + " XLXSJGBMX_HSBJ as XLXSCLQD_HSBJ,XLXSJGBMX_WSBJ as XLXSCLQD_WSBJ,1 as PX,'Y' as WGCP ";
                sCPJJSQL = sCPJJSQL + " from XLXSJGBMX ";
                // PX=1 rows keep their stored HSBJ/WSBJ prices from sRealJGBID. PX=2 rows from
                // XLXSCLQD carry 0 prices, so their price comes later from GetYZZ or
                // ComputeAdjustedPriceByRule.
                sCPJJSQL = sCPJJSQL + " where 1=1 and XLXSJGBMX_JGBID='" + sRealJGBID + "' ";
                sCPJJSQL = sCPJJSQL + " union all ";
                sCPJJSQL = sCPJJSQL + " select XLXSCLQD_XH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID, 0 as XLXSCLQD_HSBJ, 0 as XLXSCLQD_WSBJ,2 as PX,'N' as WGCP ";
                sCPJJSQL = sCPJJSQL + " from XLXSCLQD ";
                sCPJJSQL = sCPJJSQL + " left join XLXSBJXLGGTHB XLXSBJXLGGTHB_CLQD on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ";
                // isnull(WPID,'ZZZZ') = 'ZZZZ' keeps rows whose XLXSCLQD_WPID is null or exactly
                // 'ZZZZ'. Any other value excludes the row.
                sCPJJSQL = sCPJJSQL + " where 1=1 and isnull(XLXSCLQD_WPID,'ZZZZ') = 'ZZZZ' ";
                // As in the single-price path, an XLXSCLQD row is dropped when sRealJGBID has the
                // same model, XLGGIDCH, XLBZID and DYDJID. Here DYDJID is compared directly, so a
                // null DYDJID never counts as equal.
                sCPJJSQL = sCPJJSQL + " and not exists(select 1 from XLXSJGBMX B left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB on XLXSBJXLGGTHB_XLGGID = B.XLXSJGBMX_XLGGID where B.XLXSJGBMX_JGBID='" + sRealJGBID + "'";
                sCPJJSQL = sCPJJSQL + " and B.XLXSJGBMX_XLXHID = XLXSCLQD_XLXHID and XLXSBJXLGGTHB_JGB.XLXSBJXLGGTHB_XLGGIDCH = XLXSBJXLGGTHB_CLQD.XLXSBJXLGGTHB_XLGGIDCH ";
                sCPJJSQL = sCPJJSQL + " and B.XLXSJGBMX_XLBZID = XLXSCLQD_XLBZID and B.XLXSJGBMX_DYDJID = XLXSCLQD_DYDJID ) ";
                sCPJJSQL = sCPJJSQL + " ) C ";
              sCPJJSQL = sCPJJSQL + " left join XLBZ on XLBZ_XLBZID = XLXSCLQD_XLBZID ";
              sCPJJSQL = sCPJJSQL + " left join XLXHB on XLXHB_XLXHID = XLXSCLQD_XLXHID ";
              // XLGGB is matched on the spec with '*' replaced by '×', not through the substitute
              // table. Only the '×' spelling in XLGGB therefore yields a minXH.
              sCPJJSQL = sCPJJSQL + " left join XLGGB on XLGGB_XLGGID = REPLACE( XLXSCLQD_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ";
              
                //发布产品类
                if (sAPPCJSXFS.Equals("2"))
                {
                    sCPJJSQL = sCPJJSQL + " left join XLXSBJXHML a on a.XLXSBJXHML_XLXHID=XLXSCLQD_XLXHID and isnull(a.XLXSBJXHML_DYDJID,' ')=' ' ";
                    sCPJJSQL = sCPJJSQL + " left join XLXSBJXHML b on b.XLXSBJXHML_XLXHID=XLXSCLQD_XLXHID and isnull(b.XLXSBJXHML_DYDJID,' ') = isnull(XLXSCLQD_DYDJID, ' ') ";
                }
              
                // "where 1=1" lets every following model, spec and mode-"2" filter start uniformly
                // with "and".
                sCPJJSQL = sCPJJSQL + " where 1=1 ";
                if (isMHCX.Equals("Y"))
                {
                    sCPJJSQL = sCPJJSQL + " and XLXSCLQD_XLXHID like '%" + SqlStr(sXLXHID) + "%' ";
                    if (!sXLGGID.Equals(""))
                    {
                        sCPJJSQL = sCPJJSQL + " and (XLXSCLQD_XLGGID like '%" + SqlStr(sXLGGID) + "%' or XLXSCLQD_XLGGID like '%" + SqlStr(sXLGGID.Replace("*", "×")) + "%' or XLXSCLQD_XLGGID like '%" + SqlStr(sXLGGID.Replace("×", "*")) + "%')";
                    }
                }
                else
                {
                    sCPJJSQL = sCPJJSQL + " and XLXSCLQD_XLXHID = '" + SqlStr(sXLXHID) + "' ";
                    if (!sXLGGID.Equals(""))
                    {
                        sCPJJSQL = sCPJJSQL + " and (XLXSCLQD_XLGGID = '" + SqlStr(sXLGGID) + "' or XLXSCLQD_XLGGID = '" + SqlStr(sXLGGID.Replace("*", "×")) + "' or XLXSCLQD_XLGGID = '" + SqlStr(sXLGGID.Replace("×", "*")) + "')";
                    }
                }

                //条件过滤
                if (sAPPCJSXFS.Equals("2"))
                {

                    if (!sDYDJID.Trim().Equals(""))
                    {
                        sCPJJSQL = sCPJJSQL + " and ISNULL(XLXSCLQD_DYDJID,' ') = '" + SqlStr(sDYDJID) + "' ";
                    }

                    //产品目录
                    if (!sCPML.Trim().Equals(""))
                    {
                        sCPJJSQL = sCPJJSQL + " and (case when isnull(b.XLXSBJXHML_CPMLID,' ')<>' ' then b.XLXSBJXHML_CPMLID else isnull(a.XLXSBJXHML_CPMLID,' ') end) = '" + SqlStr(sCPML) + "' ";
                    }

                    //权限过滤
                    if (!sResult.Trim().Equals(""))
                    {
                        sResult = SetStr(sResult);
                        sCPJJSQL = sCPJJSQL + " and (case when isnull(b.XLXSBJXHML_CPMLID,' ')<>' ' then b.XLXSBJXHML_CPMLID else isnull(a.XLXSBJXHML_CPMLID,' ') end) in " + sResult + " ";
                    }
                }
            }
            // ") D" closes the "from (" opened at the start of either path. sXXJGSQL and the count
            // prefix both select from D, so its column list must match searchColumns.
            sCPJJSQL += ") D where 1=1 ";
            if (!XLBJDUtils.IsJGEJGB(sJGBID))
            {
                // PX sorts all sRealJGBID rows ahead of rows from the requested table. The paging
                // offset depends on this order, so changing it shifts which rows fall on each
                // page.
                sSQLOrderBy += " order by PX,XLXSJGBMX_XSXH ";
            }
            else 
            {
                // Ladder rows are grouped by model, then by XLGGB_XH (minXH) so specs follow that
                // table's sequence, then by spec text and DYDJID.
                sSQLOrderBy += " order by PX,XLXHID,minXH,XLGGID,DYDJID ";
            }
            
            mysql.Clear();
            mysql.Add(sXXJGSQL + sCPJJSQL + sSQLOrderBy);

            DataSet XLGGds = mydataBase.OpenDataSet(mysql);

            SqlBuilder mysqlRC = new SqlBuilder(mydataBase);
            mysqlRC.Clear();
            // The count runs as a separate query on its own SqlBuilder, so the page and the total
            // come from two reads of the same SQL text.
            mysqlRC.Add(sRowCount + sCPJJSQL);

            DataSet XLGGdsRC = mydataBase.OpenDataSet(mysqlRC);
            if (XLGGdsRC.Tables[0].Rows.Count > 0)
            {
              // The first cell is the count(1) value. If the result set has no row, iRowCount
              // stays 0 and the loop below does not run.
              iRowCount = CMISproConvert.StrToInt(XLGGdsRC.Tables[0].Rows[0][0].ToString().Trim());
            }

            string bWTLJ = "N";
            string sClWGtipAppT = "";
            string sClWGtipAppL = "";
            string sDGBClWGTJ = "0";
            string sDGBClWGLJ = "0";
            // For ladder tables, the T and L ids configured for the BJFL decide bWTLJ. Both set
            // gives "Y", only T gives "T", only L gives "L", and neither keeps "N". TJ and LJ come
            // from GetTLJByRQ for today's date.
            if (XLBJDUtils.IsJGEJGB(sJGBID))
            {
                ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(sBJFLID);
                sClWGtipAppT = bjflxx.XLXSBJFL_TBJCLID;
                sClWGtipAppL = bjflxx.XLXSBJFL_LBJCLID; 
                if (!sClWGtipAppT.Equals("") && !sClWGtipAppL.Equals(""))
                {
                    bWTLJ = "Y";
                }
                else if (!sClWGtipAppT.Equals(""))
                {
                    bWTLJ = "T";
                }
                else if (!sClWGtipAppL.Equals(""))
                {
                    bWTLJ = "L";
                }
                // The indexer requires GetTLJByRQ to return both "TJ" and "LJ" keys. A missing key
                // throws KeyNotFoundException before any row is built.
                Dictionary<string, string> tljInfo = XLBJDInfo.GetTLJByRQ(sDate, sBJFLID, true);


                sDGBClWGTJ = tljInfo["TJ"];
                sDGBClWGLJ = tljInfo["LJ"];
            }
            // For example, iRowCount 25, iStart 20 and iNum 10 give an upper bound of 25, so rows
            // 20..24 are read. If iStart is at or past iRowCount, the result is empty.
            int iStart2 = Math.Min(iStart + iNum, iRowCount);
            for (int i = iStart; i < iStart2; i++)
            {
                XLGGInfo OneRow = new XLGGInfo();

                string[] cnlist = searchColumns.Split(',');

                foreach (string S in cnlist)
                {
                    if (S.Equals("CPJJ"))
                    {
                        // CPJJ is parsed, rounded again to iXSWS places with NumberUtils.RoundX,
                        // and padded by strPadRight. All other columns are copied as trimmed text.
                        double dCPJJ = NumberUtils.RoundX(CMISproConvert.StrToFloat(XLGGds.Tables[0].Rows[i][S.Trim()].ToString().Trim()), iXSWS);

                        OneRow.GetType().GetProperty(S.Trim()).SetValue(OneRow, XLBJDUtils.strPadRight(dCPJJ.ToString().Trim(), iXSWS), null);
                    }
                    else
                        OneRow.GetType().GetProperty(S.Trim()).SetValue(OneRow, XLGGds.Tables[0].Rows[i][S.Trim()].ToString().Trim(), null);

                    //阶梯价格表添加
                    if (XLBJDUtils.IsJGEJGB(sJGBID))
                    {
                        // On ladder tables, the SQL placeholders for XSTLJ, TBJCLID, LBJCLID, TJ
                        // and LJ are replaced with the per-call values. The replacement runs after
                        // the generic copy for the same column, so the override wins.
                        if (S.Equals("XSTLJ"))
                        {
                            OneRow.GetType().GetProperty(S.Trim()).SetValue(OneRow, bWTLJ, null);
                        }
                        if (S.Equals("TBJCLID"))
                        {
                            OneRow.GetType().GetProperty(S.Trim()).SetValue(OneRow, sClWGtipAppT, null);
                        }
                        if (S.Equals("LBJCLID"))
                        {
                            OneRow.GetType().GetProperty(S.Trim()).SetValue(OneRow, sClWGtipAppL, null);
                        }
                        if (S.Equals("TJ"))
                        {
                            OneRow.GetType().GetProperty(S.Trim()).SetValue(OneRow, sDGBClWGTJ, null);
                        }
                        if (S.Equals("LJ"))
                        {
                            OneRow.GetType().GetProperty(S.Trim()).SetValue(OneRow, sDGBClWGLJ, null);
                        }
                    }

                }

                XLGGInfoList.Add(OneRow);
            }

            return XLGGInfoList;
        }

        /// <summary>
        /// Fetches prices for an explicit set of model/spec pairs from one table, sJGBID. The table
        /// id is used as given, with no "DEFAULT" resolution. Rows are returned in XLXSJGBMX_XH
        /// order, and the rounding is done by RoundFix in the SQL.
        /// </summary>
        public List<XLGGInfo> GetLSXLGGInfoList(string sXLXHGGlist, string sXLXHID, string sXLGGID, string sJGBID)
        {
            // This decimal setting only feeds RoundFix in the SQL. The result text is not padded
            // afterwards.
            int iXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iXSWS < 0) iXSWS = 0;
            else if (iXSWS > 8) iXSWS = 8;


            List<XLGGInfo> XLGGInfoList = new List<XLGGInfo>();

            // The names contain spaces after commas, so the loop must trim each one before using
            // it as a property name and column key.
            string searchColumns = "XLXHID, DYDJID, XLGGID, CPJJ, XLBZID, XLBZMC";//查询返回字段
            string sCPJJSQL = "";

            sCPJJSQL = sCPJJSQL + "select XLXSJGBMX_XLXHID as XLXHID, XLXSJGBMX_DYDJID as DYDJID, XLXSJGBMX_XLGGID as XLGGID, RoundFix(XLXSJGBMX_HSBJ," + iXSWS + ") as CPJJ,XLXSJGBMX_XLBZID as XLBZID, XLBZ_XLBZLXMC as XLBZMC from XLXSJGBMX left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID where 1=1 ";
            if (!sXLXHGGlist.Equals(""))
            {
                sCPJJSQL = sCPJJSQL + " and (";
                // The list is expected as "model,spec;model,spec;" with a trailing ';'. The loop
                // stops at Length-1, which skips the empty piece after the final ';'. For example,
                // "M1,S1;M2,S2;" yields two OR-ed conditions, but without the trailing ';' the
                // last pair would be dropped.
                string[] sXLXHGGArr = sXLXHGGlist.Split(';');
                for (int n1 = 0; n1 < sXLXHGGArr.Length - 1; n1++)
                {
                    if (n1 == 0)
                    {
                        // The first pair opens the OR chain without a leading "or", and later
                        // pairs add " or (...)". Each pair matches the model exactly and the spec
                        // in its three separator spellings.
                        sCPJJSQL = sCPJJSQL + " (XLXSJGBMX_XLXHID = '" + SqlStr(sXLXHGGArr[n1].Split(',')[0]) + "' and (XLXSJGBMX_XLGGID = '" + SqlStr(sXLXHGGArr[n1].Split(',')[1]) + "' or XLXSJGBMX_XLGGID = '" + SqlStr(sXLXHGGArr[n1].Split(',')[1].Replace("*","×")) + "' or XLXSJGBMX_XLGGID = '" + SqlStr(sXLXHGGArr[n1].Split(',')[1].Replace("×", "*")) + "')) ";
                    }
                    else
                    {
                        sCPJJSQL = sCPJJSQL + " or (XLXSJGBMX_XLXHID = '" + SqlStr(sXLXHGGArr[n1].Split(',')[0]) + "' and (XLXSJGBMX_XLGGID = '" + SqlStr(sXLXHGGArr[n1].Split(',')[1]) + "' or XLXSJGBMX_XLGGID = '" + SqlStr(sXLXHGGArr[n1].Split(',')[1].Replace("*", "×")) + "' or XLXSJGBMX_XLGGID = '" + SqlStr(sXLXHGGArr[n1].Split(',')[1].Replace("×", "*")) + "')) ";
                    }
                }
                sCPJJSQL = sCPJJSQL + " )";
            }

            // Single model and spec filters can be combined with the pair list. All conditions are
            // joined with AND, so they narrow the pairs rather than adding to them.
            if (!sXLXHID.Equals(""))
            {
                sCPJJSQL = sCPJJSQL + " and XLXSJGBMX_XLXHID = '" + SqlStr(sXLXHID) + "' ";
            }
            if (!sXLGGID.Equals(""))
            {
                sCPJJSQL = sCPJJSQL + " and (XLXSJGBMX_XLGGID = '" + SqlStr(sXLGGID) + "' or XLXSJGBMX_XLGGID = '" + SqlStr(sXLGGID.Replace("*", "×")) + "' or XLXSJGBMX_XLGGID = '" + SqlStr(sXLGGID.Replace("×", "*")) + "')";
            }

            // The table filter is always added, even when sJGBID is empty. In that case only rows
            // with an empty JGBID can match.
            sCPJJSQL = sCPJJSQL + " and  XLXSJGBMX_JGBID = '" + SqlStr(sJGBID) + "'";

            sCPJJSQL += " order by XLXSJGBMX_XH ";

            TWorkflow workFlow = new TWorkflow(this.tSession, new System.Web.Caching.Cache());
            TDatabase mydataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(mydataBase);
            mysql.Clear();
            mysql.Add(sCPJJSQL);
            DataSet XLGGds = mydataBase.OpenDataSet(mysql);

            for (int i = 0; i < XLGGds.Tables[0].Rows.Count; i++)
            {
                XLGGInfo OneRow = new XLGGInfo();

                string[] cnlist = searchColumns.Split(',');

                foreach (string S in cnlist)
                {
                    // Every column is copied as trimmed text, including CPJJ, so the price keeps
                    // whatever digits RoundFix produced.
                    OneRow.GetType().GetProperty(S.Trim()).SetValue(OneRow, XLGGds.Tables[0].Rows[i][S.Trim()].ToString().Trim(), null);
                }

                XLGGInfoList.Add(OneRow);
            }

            return XLGGInfoList;
        }
        /// <summary>
        /// Lists the JGBIDs and names that GetJGBIDByXSQYID returns for the BJFL at the current
        /// time. The same fixed first argument is used as in the "DEFAULT" lookups elsewhere.
        /// </summary>
        public List<JGBInfo> GetJGBInfoList(string sBJFLID)
        {
            List<JGBInfo> JGBInfoList = new List<JGBInfo>();
            Dictionary<string, string > dicBJinfo =  XLBJDUtils.GetJGBIDByXSQYID(
                "手机端价格表报价",sBJFLID,
DateTime.Now.ToString(),"");

            JGBInfo OneRow;
            foreach (KeyValuePair<string, string> kv in dicBJinfo)
            {
                OneRow = new JGBInfo();
                OneRow.JGBID = kv.Key;
                OneRow.JGBMC = kv.Value;
                JGBInfoList.Add(OneRow);
            }
            // When nothing is found, one JGBInfo with no properties set is added. Callers always
            // get at least one element.
            if (JGBInfoList.Count == 0)
            {
                OneRow = new JGBInfo();
                JGBInfoList.Add(OneRow);
            }
            return JGBInfoList;
        }
        /// <summary>
        /// Returns "id|name" strings for the BJFL entries visible to the session user.
        /// GetXLGGInfoList takes element [0] of this list as its default.
        /// </summary>
        public string[] GetBJFLlist()
        {
            string[] sBJFLlist;
            TDatabase mydataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(mydataBase);
            DataSet ds = null;
            mysql.Clear();
            // The session user id is matched against JXSXX_GH. When several rows match, the first
            // by JXSXX_KHID decides the KHID used below.
            mysql.Add("select JXSXX_KHID,JXSXX_XSQYID from JXSXX where JXSXX_GH=:pGH order by JXSXX_KHID");
            mysql.ParamByName("pGH").Value = tSession.UserId;
            ds = mydataBase.OpenDataSet(mysql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                //经销商：只取适用于该客户或未限定客户的报价分类
                mysql.Clear();
                mysql.Add("select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,' ')<>'Y'");
                // An entry qualifies when it has an XLXSBJFLKH row for this KHID, or when it has
                // no XLXSBJFLKH rows at all. Entries linked only to other KHIDs are hidden.
                mysql.Add(" and ( exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID and XLXSBJFLKH_KHID=:pKHID) ");
                mysql.Add("     or not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID) ) ");
                // When option BJU012 is non-empty, it further limits both branches to the listed
                // ids through GetWhereEqual. When it is empty, no extra limit applies.
                if (!GetOption("BJU012").Equals("")) mysql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", GetOption("BJU012")));
                mysql.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
                mysql.ParamByName("pKHID").Value = ds.Tables[0].Rows[0]["JXSXX_KHID"].ToString().Trim();
                ds = mydataBase.OpenDataSet(mysql);
            }
            else
            {
                // Users with no JXSXX row see every entry whose TYBZ is not 'Y'. A null TYBZ
                // counts as not 'Y', just as in the first branch.
                mysql.Clear();
                mysql.Add("select XLXSBJFL_BJFLID, XLXSBJFL_BJFLMC from XLXSBJFL where isnull(XLXSBJFL_TYBZ,'N')<>'Y' ");
                if (!GetOption("BJU012").Equals("")) mysql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", GetOption("BJU012")));
                mysql.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
                ds = mydataBase.OpenDataSet(mysql);
            }
            // The array length equals the row count, so an empty result gives a zero-length array,
            // never null.
            sBJFLlist = new string[ds.Tables[0].Rows.Count];
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sBJFLlist[i] = ds.Tables[0].Rows[i]["XLXSBJFL_BJFLID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim();
            }
            return sBJFLlist;
        }
        /// <summary>
        /// Reads quotation config 100860033 and returns its AppCalcMethod, falling back to "1" when
        /// that is empty. The ref argument is overwritten only when ProductCategoryIds is
        /// non-empty; otherwise the caller's value stays as it was.
        /// </summary>
        private string GetAPPCJSXFS(ref string sCPMLIDS)
        {
            string sAppCJSXFS = "1";
            BidFormConfig bjpzxx = XLBJDUtils.GetQuotationConfig(100860033);

            if (!string.IsNullOrEmpty(bjpzxx.AppCalcMethod)) sAppCJSXFS = bjpzxx.AppCalcMethod;

            if (!string.IsNullOrEmpty(bjpzxx.ProductCategoryIds)) sCPMLIDS = bjpzxx.ProductCategoryIds;
            return sAppCJSXFS;
        }
        /// <summary>
        /// Builds a SQL IN list from a comma-separated string. For example, " A, B" becomes
        /// "('A','B')", and each piece is trimmed. A blank input returns "", which callers test
        /// before appending.
        /// </summary>
        private string SetStr(string sCPMLIDS) {
            string sString = "";
            if (!sCPMLIDS.Trim().Equals(""))
            {
                string[] sCPMLIDSArr = sCPMLIDS.Split(',');
                for (int i = 0; i < sCPMLIDSArr.Length; i++)
                {
                    string sCPMLID = sCPMLIDSArr[i];
                    if (!sString.Equals("")) sString += ",";
                    sString = sString + "'" + sCPMLID.Trim() + "'";
                }
                sString = "(" + sString + ")";
            }
            return sString;
          
        }
        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal. For example, "5'A"
        /// becomes "5''A". A null comes back as null.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
        /// <summary>
        /// Appends "TZYZ_key=value;" for each entry in dictionary enumeration order, using
        /// double.ToString for the value. For example, {"X1": 2.5} adds "TZYZ_X1=2.5;". An empty
        /// dictionary leaves the string unchanged.
        /// </summary>
        private string AppendYZ(string sYZList, Dictionary<string, double> dicYZ)
        {
            foreach (string key in dicYZ.Keys)
            {
                // Keys are written without checking for duplicates. The same key from two
                // dictionaries appears twice in the result string.
                sYZList = sYZList + "TZYZ_" + key + "=" + dicYZ[key].ToString() + ";";
            }
            return sYZList;
        }

        /// <summary>
        /// 按调整因子计算产品报价，返回以分号分隔的调整因子值、产品报价、报价金额和价格表报价
        /// </summary>
        public string GetYZZ(string cs_SL, string cs_XLXHID, string cs_XLGGID, string cs_DYDJID, string cs_XLBZID, string cs_WGCP, string cs_BJFLID, string cs_BJ, string cs_JGBID, string cs_TBJCLID, string cs_TJ, string cs_LBJCLID, string cs_LJ)
        {
            // sResult stays "" unless the quantity block below runs. A call with cs_SL "" or "0"
            // therefore returns an empty string.
            string sResult = "";
            TDatabase mydataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(mydataBase);

            // sGH is read from session option BJU003 and is passed twice to most factor helpers
            // below.
            string sGH = tSession.GetOption(100860000, "BJU003");
            string sBJFLID = cs_BJFLID;
            int iXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            
            if (iXSWS < 0) iXSWS = 0;
            else if (iXSWS > 8) iXSWS = 8;

            
            // This uses the same first-key rule as GetXLGGInfoList, but with the caller's
            // cs_BJFLID, not the first BJFL from GetBJFLlist.
            if (cs_JGBID.Trim().Equals("DEFAULT")){
                Dictionary<string, string> dicJGBID = XLBJDUtils.GetJGBIDByXSQYID("手机端价格表报价", sBJFLID, DateTime.Now.ToString(), "");
                if (dicJGBID.Count > 0)
                {
                    foreach (KeyValuePair<string, string> kv in dicJGBID)
                    {
                        cs_JGBID = kv.Key;
                        break;
                    }
                }
                else cs_JGBID = "";
            }


            // The quantity is parsed once here. It drives the quantity-based factor groups and the
            // final amount.
            double dSL = CMISproConvert.StrToFloat(cs_SL);
            string sXLXHID = cs_XLXHID;
            string sXLGGID = cs_XLGGID;
            string sXLBZID = cs_XLBZID;
            string sDYDJID = cs_DYDJID;
            string sJGBID = cs_JGBID.Trim();
            //BJ取自界面
            double dBJ = CMISproConvert.StrToFloat(cs_BJ, 0);

            string sDate = DateTime.Now.ToShortDateString().Trim();

            // Only ladder tables recompute the base price. For any other table, cs_BJ keeps the
            // caller's value, and that value is re-parsed after this block.
            if (XLBJDUtils.IsJGEJGB(cs_JGBID))
            {
                // A product found by IsPriceGroupItem takes its base price from the dZKL rate
                // returned by GetPriceGroupRates. The TJ/LJ component cost path is skipped in that
                // case.
                if (XLBJDUtils.IsPriceGroupItem(sDate,sXLXHID, sXLGGID, sXLBZID, sDYDJID))
                {
                    double dHBL = 0, dZKL = 0;
                    string sRetErrInfo = "";
                    XLBJDUtils.GetPriceGroupRates(sDate, sXLXHID, sXLGGID, sXLBZID, sDYDJID, true, "N", ref dHBL, ref dZKL, ref sRetErrInfo);
                    cs_BJ = dZKL.ToString().Trim();
                }
                else
                {
                    // Empty TJ and LJ become "0" before they are passed to GetCLCB_JGE, so that
                    // helper always receives numeric text.
                    if (cs_TJ.Equals("")) cs_TJ = "0";
                    if (cs_LJ.Equals("")) cs_LJ = "0";
                    Dictionary<string, double> CLCBdds = XLBJDUtils.GetCLCB_JGE(DateTime.Now.ToShortDateString().Trim(), sXLXHID, sXLGGID, sXLBZID, sDYDJID, cs_TBJCLID, cs_LBJCLID, cs_TJ, cs_LJ, true, false, "");
                    // When JgIsZero is 1, the computed cost is returned negated in cs_BJ, for
                    // example 120 becomes "-120.00000". The sign then carries through every later
                    // factor step.
                    bool isZero = CLCBdds["JgIsZero"] == 1;
                    string sCLCB = CLCBdds["CLCB"].ToString();
                    DataSet ds = new DataSet();
                    string sTJYSS = "";
                    Dictionary<string, string> dicJGBMX = new Dictionary<string, string>();
                    Dictionary<string, string> dicSearch = new Dictionary<string, string>();
                    // Loads the table's factor data into ds. GetJGBTZYZ_JGE then reads the JSGS,
                    // JJFirst, JJ, JD, KD and SX values for this product from that DataSet. The
                    // "0" argument and the conversion ratio "1" are passed as fixed values.
                    XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref ds);
                    sTJYSS = XLBJDUtils.GetJGBTJYSSByBJFLID(sBJFLID);
                    dicSearch.Clear();
                    dicSearch.Add("XLXHID", sXLXHID);
                    dicSearch.Add("XLGGID", sXLGGID);
                    dicSearch.Add("XLBZID", sXLBZID);
                    dicSearch.Add("DYDJID", sDYDJID);
                    dicSearch.Add("BJDJLDWHSBL", "1");
                    dicJGBMX = XLBJDUtils.GetJGBTZYZ_JGE(sJGBID, "0", ds, dicSearch);
                    // The cost is rounded to iXSWS places before it is inserted as text into the
                    // formula. The formula therefore sees the same digits as the returned price.
                    sCLCB = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCLCB), iXSWS).ToString().Trim();
                    double dCLCB = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCLCB), iXSWS);
                    // The formula step runs only when GetJGBTJYSSByBJFLID returns "1". For any
                    // other value, the rounded cost is used as is.
                    if (sTJYSS.Equals("1"))
                    {
                        //100860034	价格表调价公式设置
                        double dCLCBMid = 0.00;
                        string sTZGS = dicJGBMX["JSGS"].Trim();
                        string sFormula = "";
                        // Without a stored JSGS, a default formula is built. With JJFirst "1" it
                        // is (c+JJ)*JD*KD*SX, and otherwise c*JD*KD*SX+JJ. For example, c=100,
                        // JJ=5 and JD=1.1 with KD=SX=1 gives 115.5 and 115 respectively.
                        if (sTZGS.Equals(""))
                        {
                            if (dicJGBMX["JJFirst"].Equals("1"))
                                sFormula = "(" + sCLCB + "+" + dicJGBMX["JJ"] + ")*(" + dicJGBMX["JD"] + ")*(" + dicJGBMX["KD"] + ")*(" + dicJGBMX["SX"] + ")";
                            else
                                sFormula = sCLCB + "*(" + dicJGBMX["JD"] + ")*(" + dicJGBMX["KD"] + ")*(" + dicJGBMX["SX"] + ")+(" + dicJGBMX["JJ"] + ")";
                        }
                        else
                        {
                            // A stored JSGS formula receives the cost through its JGBJJ token. Its
                            // other tokens are left as they are for gtExpression to evaluate.
                            sFormula = sTZGS.Replace("JGBJJ", sCLCB);
                        }
                        gtExpression exp = new gtExpression();
                        try
                        {
                            // If evaluation throws, the base becomes 0. FloatToString then rounds
                            // the result to iXSWS places, so cs_BJ has iXSWS decimals either way.
                            dCLCBMid = NumberUtils.RoundX(exp.Evaluate(sFormula), 15);
                        }
                        catch
                        {
                            dCLCBMid = 0;
                        }

                        dCLCB = dCLCBMid;

                    }
                    if (isZero)
                    {
                        cs_BJ = FloatToString(dCLCB * -1, iXSWS);
                    }
                    else
                    {
                        cs_BJ = FloatToString(dCLCB, iXSWS);
                    }

                }
            }

            // dBJ is re-parsed from cs_BJ, which now holds either the recomputed ladder price or
            // the caller's price. Everything after this point works from that value.
            dBJ = CMISproConvert.StrToFloat(cs_BJ, 0);
            // Only the exact strings "" and "0" skip the block. Text such as "0.0" still enters it
            // and is parsed by StrToFloat.
            if (cs_SL != "" && cs_SL != "0")//如果数量为空或为0，与数量有关的调整因子都计算为0；
            {
                // ZXJM and XXJGID are looked up per spec and model. sZXJ is parsed as a number and
                // passed to the E, G, H, 5, 7 and C helpers.
                Dictionary<string, string> dicZXJM = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);
                string sZXJ = dicZXJM["ZXJM"];
                string sXXJG = dicZXJM["XXJGID"];
                // sClWGtipApp stays empty in this method and is passed to GetBJDYZZ5 as an empty
                // string.
                string sClWGtipApp = "";


                // dic must contain "TJYSList" and "BJDYZ". TJYSList is tested with ",X," patterns,
                // so it needs a comma before and after every code. For example, ",1,E," enables
                // groups 1 and E, while a bare "1" enables nothing.
                Dictionary<string, string> dic = XLBJDUtils.GetBJDYZ(sBJFLID);
                string TJYSList = dic["TJYSList"];
                //0：价格表原价和单品价
                Dictionary<string, double> dic0 = XLBJDUtils.GetBJDYZZ0(sBJFLID, cs_WGCP.Equals("Y"), false, sGH, sGH, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                //1，在允许在价格表底价之上加价的权限基础上，按数量由型号及系数里获取调整因子
                Dictionary<string, double> dic1 = (new Dictionary<string, double>());
                // dic0 is fetched unconditionally. Every other group stays an empty dictionary
                // unless its code appears in TJYSList, so the loops below can treat all groups the
                // same way.
                if (TJYSList.Contains(",1,"))
                {
                    dic1 = XLBJDUtils.InitdicYZZ(sBJFLID, "1");
                }
                //2,按系数表调整基数，按数量由型号及系数里获取调整因子
                Dictionary<string, double> dic2 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",2,"))
                {
                    dic2 = XLBJDUtils.GetBJDYZZ2(sBJFLID, sDYDJID, dSL, sXLXHID, sGH, sGH, sXLGGID, sXLBZID);
                }
                //3,按系数表调整档价量，按数量型号随客户俩获取调整因子
                Dictionary<string, double> dic3 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",3,"))
                {
                    dic3 = XLBJDUtils.GetBJDYZZ3(sBJFLID, dSL, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sGH, sGH);
                }
                //E.按最终价参与调整，按型号档位及最终价获取调整因子
                Dictionary<string, double> dicE = (new Dictionary<string, double>());
                if (TJYSList.Contains(",E,"))
                {
                    dicE = XLBJDUtils.GetBJDYZZE(sBJFLID, sXLXHID, sDYDJID, CMISproConvert.StrToFloat(sZXJ), dSL, sGH, sGH,sXLGGID,sXLBZID);
                }
                //K.按系数表调整最终价，按数量型号获取调整因子
                Dictionary<string, double> dicK = (new Dictionary<string, double>());
                if (TJYSList.Contains(",K,"))
                {
                    dicK = XLBJDUtils.GetBJDYZZK(sBJFLID, dSL, sGH, sGH, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                }
                //G 按最终价所在区间参与调整，按最终价型号档位及最终价获取调整因子
                Dictionary<string, double> dicG = (new Dictionary<string, double>());
                if (TJYSList.Contains(",G,"))
                {
                    dicG = XLBJDUtils.GetBJDYZZG(sBJFLID, sXLXHID, sDYDJID, sXXJG, CMISproConvert.StrToFloat(sZXJ), dSL, sGH, sGH);
                }
                //F按量级所在区间调系数，按量级型号档位获取调整因子
                Dictionary<string, double> dicF = (new Dictionary<string, double>());
                if (TJYSList.Contains(",F,"))
                {
                    dicF = XLBJDUtils.GetBJDYZZF(sBJFLID, sXLXHID, sDYDJID, sXXJG, dSL, sGH, sGH);
                }
                //H按价格条件调系数，按型号价格条件版本获取调整因子
                Dictionary<string, double> dicH = (new Dictionary<string, double>());
                if (TJYSList.Contains(",H,"))
                {
                    dicH = XLBJDUtils.GetBJDYZZH(sBJFLID, sXLXHID, sDYDJID, XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID), CMISproConvert.StrToFloat(sZXJ), dSL, sGH, sGH);
                }
                //4，按型号获取调整因子
                Dictionary<string, double> dic4 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",4,"))
                {
                    dic4 = XLBJDUtils.GetBJDYZZ4(sBJFLID, sXLXHID, sGH, sGH, sXLGGID, sXLBZID, sDYDJID);
                }
                //5，按客户获取调整因子
                Dictionary<string, double> dic5 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",5,"))
                {
                    dic5 = XLBJDUtils.GetBJDYZZ5(sBJFLID, sClWGtipApp, sXLXHID, sXLBZID, sDYDJID, CMISproConvert.StrToFloat(sZXJ), sGH, sGH, sXLGGID);
                }
                //6，按数量获取调整因子
                Dictionary<string, double> dic6 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",6,"))
                {
                    dic6 = XLBJDUtils.GetBJDYZZ6(sBJFLID, dSL, sGH, sGH);
                }
                //7，按价格条件获取调整因子
                Dictionary<string, double> dic7 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",7,"))
                {
                    dic7 = XLBJDUtils.GetBJDYZZ7(sBJFLID, sXLXHID, sDYDJID, sXXJG, CMISproConvert.StrToFloat(sZXJ), sGH, sGH, sXLGGID, sXLBZID);
                }
                //8,按最终价计算调整因子
                Dictionary<string, double> dic8 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",8,"))
                {
                    dic8 = XLBJDUtils.InitdicYZZ(sBJFLID, "8");
                }
                //9，按型号档位获取调整因子
                Dictionary<string, double> dic9 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",9,"))
                {
                    dic9 = XLBJDUtils.GetBJDYZZ9(sBJFLID, sXLXHID, sDYDJID, sGH, sGH, sXLGGID, sXLBZID);
                }
                //A,按型号规格版本获取调整因子
                Dictionary<string, double> dicA = (new Dictionary<string, double>());
                if (TJYSList.Contains(",A,"))
                {
                    dicA = XLBJDUtils.GetBJDYZZA(sBJFLID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sGH, sGH);
                }
                Dictionary<string, double> dicBZPF = new Dictionary<string, double>();
                if (TJYSList.Contains(",BZPF,"))
                {
                    // The key returned by GetPrimaryNodeKey is cut at '|'. An empty key leaves
                    // dicBZPF empty even when BZPF is enabled.
                    string sBZPF = XLBJDUtils.GetPrimaryNodeKey(sBJFLID);
                    if (!sBZPF.Equals(""))
                    {
                        sBZPF = sBZPF.Split('|')[0];
                        dicBZPF = XLBJDUtils.GetPriceByBzRule(sBZPF, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sGH, sGH);
                    }
                }
                Dictionary<string, double> dicCPWJPF = new Dictionary<string, double>();
                if (TJYSList.Contains(",CPWJPF,"))
                {
                    string sCPWJPF = XLBJDUtils.GetSecondaryNodeKey(sBJFLID);
                    if (!sCPWJPF.Equals(""))
                    {
                        sCPWJPF = sCPWJPF.Split('|')[0];
                        dicCPWJPF = XLBJDUtils.GetPriceByCpRule(sCPWJPF, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sGH, sGH, dSL);
                    }
                }
                //B，初始化调整因子值为0
                Dictionary<string, double> dicB = (new Dictionary<string, double>());
                if (TJYSList.Contains(",B,"))
                {
                    dicB = XLBJDUtils.InitdicYZZ(sBJFLID, "B");
                }
                //C.按系数表统一调整最终价
                Dictionary<string, double> dicC = (new Dictionary<string, double>());
                if (TJYSList.Contains(",C,"))
                {
                    dicC = XLBJDUtils.GetBJDYZZC(" ", sBJFLID, sXLXHID, sDYDJID, CMISproConvert.StrToFloat(sZXJ), sGH, sGH, sXLGGID, sXLBZID);
                }
                //D,按最终价调价因子
                Dictionary<string, double> dicD = (new Dictionary<string, double>());
                if (TJYSList.Contains(",D,"))
                {
                    dicD = XLBJDUtils.GetBJDYZZD(sBJFLID, XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID), sGH, sGH, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                }

                //生成调整因子值串
                string s_bjd_pf = "";
                // The BZPF and CPWJPF values are written first into their own segment. dic0 keys
                // already present there are not written again in the dic0 segment.
                s_bjd_pf = AppendYZ(s_bjd_pf, dicBZPF);
                s_bjd_pf = AppendYZ(s_bjd_pf, dicCPWJPF);
                string s_bjd_md_yz = "";
                foreach (string key in dic0.Keys)
                {
                    if (!s_bjd_pf.Contains("TZYZ_" + key))
                    {
                        s_bjd_md_yz = s_bjd_md_yz + "TZYZ_" + key + "=" + dic0[key].ToString() + ";";
                    }
                }
                string s_bjd_zd_yz = "";
                // This fixes the output order of the group segments. dic1 is not in this array, so
                // its values are never written to the result string, although they do take part in
                // the lookups below.
                Dictionary<string, double>[] dicOutList = { dic2, dic3, dic4, dic5, dic6, dic7, dic8, dic9, dicA, dicB, dicC, dicD, dicE, dicK, dicF, dicG, dicH };
                foreach (Dictionary<string, double> dicOut in dicOutList)
                {
                    s_bjd_zd_yz = AppendYZ(s_bjd_zd_yz, dicOut);
                }

                // The returned text is ordered as dic0 segment, group segments, BZPF/CPWJPF
                // segment, then the three XLXSBJDMX_* entries appended below.
                string s_bjd = sResult + s_bjd_md_yz + s_bjd_zd_yz + s_bjd_pf;

                //价格表调整因子表TZYZB
                Dictionary<string, string> dicTJYZIDXX = XLBJDUtils.GetTJYZIDXX("BJD");

                // dicTJYZ accumulates factor values under the target key that GetTJYZIDXX maps
                // each factor id to. The BJ01..BJ20 formula and the per-kind rules both read from
                // it.
                Dictionary<string, double> dicTJYZ = new Dictionary<string, double>();//每个调整因子相互关系调整后的值

                // dicTYZZYZIDXX maps factor ids to expressions that GetTYZZ evaluates against
                // dicYZDZMXX. dicYZDZMXX holds the raw values of the factors those expressions
                // refer to.
                Dictionary<string, string> dicTYZZYZIDXX = XLBJDUtils.GetTYZZYZIDXX("BJD");
                Dictionary<string, double> dicYZDZMXX = new Dictionary<string, double>();

                //按优先顺序查找调整因子所在的资料
                Dictionary<string, double>[] dicYZList = { dicBZPF, dicCPWJPF, dic0, dic1, dic2, dic3, dicE, dicK, dicG, dicF, dicH, dic4, dic5, dic6, dic7, dic8, dic9, dicA, dicB, dicC, dicD };

                // Lookups scan the groups in dicYZList order and stop at the first group holding
                // the key. For example, a key found in both dicBZPF and dic0 takes the dicBZPF
                // value.
                string sBJDYZ = dic["BJDYZ"];

                // Each BJDYZ entry has the form "id|name(kind)". Only the part before '|' is used
                // as the factor id in these two loops.
                string[] sBJDYZArr = sBJDYZ.Split(',');//分解报价单调整因子
                for (int i = 0; i < sBJDYZArr.Length; i++)
                {
                    //取调整因子ID，检查是否存在于本报价单的计算项目中
                    string sYZID = "TZYZ_" + sBJDYZArr[i].Split('|')[0].Trim();
                    // First pass: this collects the raw values of factors that appear as values in
                    // dicTYZZYZIDXX, summing the values of repeated ids. It must finish before the
                    // second pass, because GetTYZZ reads these values.
                    if (XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sYZID.Substring(5)))
                    {
                        foreach (Dictionary<string, double> dicYZ in dicYZList)
                        {
                            if (dicYZ.ContainsKey(sYZID.Substring(5)))
                            {
                                if (!dicYZDZMXX.ContainsKey(sYZID.Substring(5)))
                                    dicYZDZMXX.Add(sYZID.Substring(5), dicYZ[sYZID.Substring(5)]);
                                else
                                    dicYZDZMXX[sYZID.Substring(5)] = dicYZDZMXX[sYZID.Substring(5)] + dicYZ[sYZID.Substring(5)];
                                break;
                            }
                        }
                    }
                }
                // Second pass: each factor mapped by dicTJYZIDXX takes its first-found value, is
                // transformed by GetTYZZ when it has an expression, and is summed into dicTJYZ
                // under its target key.
                for (int i = 0; i < sBJDYZArr.Length; i++)
                {
                    //取调整因子ID，检查是否存在于本报价单的计算项目中
                    string sYZID = "TZYZ_" + sBJDYZArr[i].Split('|')[0].Trim();
                    if (dicTJYZIDXX.ContainsKey(sYZID.Substring(5)))
                    {
                        string sYZJG = dicTJYZIDXX[sYZID.Substring(5)];//关系表达式

                        foreach (Dictionary<string, double> dicYZ in dicYZList)
                        {
                            if (dicYZ.ContainsKey(sYZID.Substring(5)))
                            {
                                double dTZYZ = dicYZ[sYZID.Substring(5)];
                                // The indexer requires every id in dicTJYZIDXX to also be a key of
                                // dicTYZZYZIDXX. A missing one throws KeyNotFoundException.
                                string dTYZZ = dicTYZZYZIDXX[sYZID.Substring(5)];
                                if (!dTYZZ.Equals(""))
                                {
                                    dTZYZ = XLBJDInfo.GetTYZZ(dTYZZ, dTZYZ, dicYZDZMXX);
                                }
                                // A target key that itself appears as a value in dicTYZZYZIDXX is
                                // skipped. It takes no part in the total for that key.
                                if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sYZJG))//如果关系表达式的值没有在价格表调整因子中出现过（比如结果是另一个未被调整因子代码）
                                {
                                    if (!dicTJYZ.ContainsKey(sYZJG))
                                        dicTJYZ.Add(sYZJG, dTZYZ);
                                    else
                                        dicTJYZ[sYZJG] = dicTJYZ[sYZJG] + dTZYZ;
                                }
                                break;
                            }
                        }
                    }
                }

                ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(sBJFLID);
                // XLXSBJFL_CPBJMRXSWS sets the decimals of the final price. Rounding and padding
                // use the larger of it and iXSWS, but RoundSZ below uses it alone.
                string sCPBJMRXSWS = bjflxx.XLXSBJFL_CPBJMRXSWS;

                // A non-empty category formula replaces all per-kind rules. JGBBJ becomes the base
                // price, spaces are removed, and '×' becomes '*'. BJ01..BJ20 take dicTJYZ values
                // or 0, and TZZDXJ becomes 0. For example, "JGBBJ×(1+BJ01/100)" with base 200 and
                // BJ01=5 evaluates to 210.
                string sTZQCPBJGS = XLBJDUtils.GetTzqcpBjgsByCategory(sBJFLID);
                if (!sTZQCPBJGS.Equals(""))
                {
                    sTZQCPBJGS = sTZQCPBJGS.Replace("JGBBJ", dBJ.ToString());
                    sTZQCPBJGS = sTZQCPBJGS.Replace(" ", "").Replace("×", "*");
                    // The keys are zero-padded to two digits, from "BJ01" to "BJ20". "BJ1" never
                    // matches as a prefix of "BJ10", and placeholders missing from dicTJYZ become
                    // "0".
                    for (int i = 1; i <= 20; i++)
                    {
                        string sKeyID = "BJ" + i.ToString().PadLeft(2, '0');
                        if (dicTJYZ.ContainsKey(sKeyID))
                        {
                            sTZQCPBJGS = sTZQCPBJGS.Replace(sKeyID, dicTJYZ[sKeyID].ToString());
                        }
                        else
                        {
                            sTZQCPBJGS = sTZQCPBJGS.Replace(sKeyID, "0");
                        }
                    }
                    sTZQCPBJGS = sTZQCPBJGS.Replace("TZZDXJ", "0");
                    gtExpression exp = new gtExpression();
                    try
                    {
                        // If evaluation throws, the price becomes 0. Evaluation is not skipped
                        // when the base price is 0.
                        dBJ = NumberUtils.RoundX(exp.Evaluate(sTZQCPBJGS), 15);
                    }
                    catch
                    {
                        dBJ = 0;
                    }
                }
                else
                {
                    //计算调整后的最终价格
                    if (dBJ != 0)//最终价不为0时，才按调整因子计算
                    {
                        //字段“JJFirst”记录了是版加后调还是调后版加,JGBB_BJDYZ在价格表/报价单调整因子表中增加一列SFYBJJJ是否与基价加减来确定。
                        bool JJFirst = XLBJDUtils.JJFirst_BJDYZ(sBJFLID);
                        // Additive factors, those with kind JJ, are summed into jJTZYZ. JJFirst
                        // decides whether that sum is added before or after the multiplicative
                        // steps, so a base of 100 with +10 and 10% JD gives 121 or 120.
                        double jJTZYZ = 0;//加减类
                        for (int i = 0; i < sBJDYZArr.Length; i++)
                        {
                            string sYZID = "TZYZ_" + sBJDYZArr[i].Split('|')[0].Trim();//取ID号
                            // The name is stripped of kind markers so the exact "id|name(JJ)" text
                            // can be searched for in BJDYZ. For example, "X1|Freight(JJ)" reduces
                            // to "Freight", and the search then finds "X1|Freight(JJ)".
                            string sYZMC = sBJDYZArr[i].Split('|')[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(DD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(MD)", "(%)").Replace("(MP)", "(%)").Replace("(XX)", "(不参与调价)").Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                            if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(JJ)"))//如果某个因子是按进或减的方式调整最终价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    jJTZYZ = jJTZYZ + dicTJYZ[sYZID.Substring(5)];
                            }
                        }

                        //计算按基价调参与调价
                        if (JJFirst)
                        {
                            dBJ = dBJ + jJTZYZ;
                        }
                        for (int i = 0; i < sBJDYZArr.Length; i++)
                        {
                            string sYZID = "TZYZ_" + sBJDYZArr[i].Split('|')[0].Trim();//取ID号
                            string sYZMC = sBJDYZArr[i].Split('|')[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(DD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(MD)", "(%)").Replace("(MP)", "(%)").Replace("(XX)", "(不参与调价)").Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "").Replace("(MX)", "").Replace("(DX)", "").Replace("(SX)", "");
                            // Per-kind rules with v in percent: JD gives ×(1+v/100), KD
                            // ÷(1−v/100), DD ÷(1+v/100), MD ×(1−v/100) and MP ×v/100. MX
                            // multiplies by v, DX divides by v, and SX uses ÷(1−v/100) when v≥0
                            // and ×(1+v/100) when v<0. For example, 100 with JD 10 gives 110.
                            if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(JD)"))//如果某个因子是按进的方式调整基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ * (1 + dicTJYZ[sYZID.Substring(5)] / 100);
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(KD)"))//如果某个因子是按扣的方式调整基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ / (1 - (dicTJYZ[sYZID.Substring(5)] / 100));
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(DD)"))//如果某个因子是按等系数计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ / (1 + dicTJYZ[sYZID.Substring(5)] / 100);
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(MD)"))//如果某个因子是按乘的方式调整基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ * (1 - (dicTJYZ[sYZID.Substring(5)] / 100));
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(MP)"))//如果某个因子是按几折计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ * (dicTJYZ[sYZID.Substring(5)] / 100);
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(MX)"))//如果某个因子是按几倍计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ * (dicTJYZ[sYZID.Substring(5)]);
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(DX)"))//如果某个因子是除以几倍计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                {
                                    // A DX value of 0 sets the price to 0 instead of dividing by
                                    // zero.
                                    if (dicTJYZ[sYZID.Substring(5)] != 0)
                                        dBJ = dBJ / (dicTJYZ[sYZID.Substring(5)]);
                                    else
                                        dBJ = dBJ * 0;
                                }
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(SX)"))//如果某个因子是按上下扣点计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                {
                                    if (dicTJYZ[sYZID.Substring(5)] >= 0)
                                    {
                                        dBJ = dBJ / (1 - dicTJYZ[sYZID.Substring(5)] / 100);
                                    }
                                    else
                                    {
                                        dBJ = dBJ * (1 + dicTJYZ[sYZID.Substring(5)] / 100);
                                    }
                                }
                            }
                        }
                        if (!JJFirst)
                        {
                            dBJ = dBJ + jJTZYZ;
                        }
                        // The price is rounded to the larger of CPBJMRXSWS and iXSWS. For example,
                        // "2" and 5 round to 5 places. Only the per-kind path rounds here; the
                        // formula path rounds to 15 places above.
                        dBJ = NumberUtils.RoundX(dBJ, CMISproConvert.StrToInt(sCPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : iXSWS);
                    }
                }

                // RoundSZ is applied on every path, including a zero price, using CPBJMRXSWS
                // alone.
                dBJ = XLBJDUtils.RoundSZ(dBJ, CMISproConvert.StrToInt(sCPBJMRXSWS));

                //最后把最终价插进去
                s_bjd = s_bjd + "XLXSBJDMX_CPBJ = " + XLBJDUtils.strPadRight(dBJ.ToString(), CMISproConvert.StrToInt(sCPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : iXSWS) + ";";

                //价格保留两位小数
                double dTotal = NumberUtils.RoundX(dSL * dBJ, 2);
                // The amount is quantity × final price, rounded and padded to 2 places. For
                // example, 3 × 12.5 gives 37.5, written with two decimals.
                s_bjd = s_bjd + "XLXSBJDMX_BJJE = " + XLBJDUtils.strPadRight(dTotal.ToString(), 2) + ";";

                // JGBBJ reports cs_BJ, the base price before any factor was applied. This is
                // either the recomputed ladder price or the caller's input.
                s_bjd = s_bjd + "XLXSBJDMX_JGBBJ = " + cs_BJ + ";";

                // The result keeps its trailing ';'. ComputeAdjustedPriceByRule trims it, so the
                // two methods return strings that differ in that final character.
                sResult = s_bjd;
            }
            return sResult;
        }
        /// <summary>
        /// Follows the same pipeline as GetYZZ, with two additions: a single edited factor
        /// (cs_YZID/cs_YZZ) is checked against its min and max, and a change list overrides factor
        /// values before they are combined. The returned "key=value;" string leaves out the factor
        /// segments and has its trailing ';' trimmed.
        /// </summary>
        public string ComputeAdjustedPriceByRule(string cs_XLXHID, string cs_XLGGID, string cs_XLBZID, string cs_DYDJID, string cs_WGCP, string cs_BJDFL, string cs_YZID, string cs_YZZ, string cs_sTJYZChangelist, string cs_BJ, string cs_SL, string cs_JGBID, string cs_TBJCLID, string cs_TJ, string cs_LBJCLID, string cs_LJ)
        {
            // sResult is "" until the quantity block runs, so a skipped block returns "" after
            // TrimEnd.
            string sResult = "";
            string sGH = tSession.GetOption(100860000, "BJU003");
            string sBJFLID = cs_BJDFL;
            int iXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iXSWS < 0) iXSWS = 0;
            else if (iXSWS > 8) iXSWS = 8;


            // This uses the same "DEFAULT" resolution as GetYZZ: the first key from
            // GetJGBIDByXSQYID for cs_BJDFL, or "" when none is found.
            if (cs_JGBID.Trim().Equals("DEFAULT"))
            {
                Dictionary<string, string> dicJGBID = XLBJDUtils.GetJGBIDByXSQYID("手机端价格表报价", sBJFLID, DateTime.Now.ToString(), "");
                if (dicJGBID.Count > 0)
                {
                    foreach (KeyValuePair<string, string> kv in dicJGBID)
                    {
                        cs_JGBID = kv.Key;
                        break;
                    }
                }
                else cs_JGBID = "";
            }


            double dSL = CMISproConvert.StrToFloat(cs_SL);
            string sXLXHID = cs_XLXHID;
            string sXLGGID = cs_XLGGID;
            string sXLBZID = cs_XLBZID;
            string sDYDJID = cs_DYDJID;
            string sJGBID = cs_JGBID.Trim();

            double dBJ = CMISproConvert.StrToFloat(cs_BJ, 0);

            // This mirrors the GetYZZ ladder base calculation, except that a successful formula
            // result here is rounded to iXSWS places rather than 15.
            if (XLBJDUtils.IsJGEJGB(cs_JGBID))
            {
                string sDate = DateTime.Now.ToShortDateString().Trim();
                if (XLBJDUtils.IsPriceGroupItem(sDate, sXLXHID, sXLGGID, sXLBZID, sDYDJID))
                {
                    double dHBL = 0, dZKL = 0;
                    string sRetErrInfo = "";
                    XLBJDUtils.GetPriceGroupRates(sDate, sXLXHID, sXLGGID, sXLBZID, sDYDJID, true, "N", ref dHBL, ref dZKL, ref sRetErrInfo);
                    cs_BJ = dZKL.ToString().Trim();
                }
                else
                {
                if (cs_TJ.Equals("")) cs_TJ = "0";
                if (cs_LJ.Equals("")) cs_LJ = "0";
                Dictionary<string, double> CLCBdds = XLBJDUtils.GetCLCB_JGE(DateTime.Now.ToShortDateString().Trim(), sXLXHID, sXLGGID, sXLBZID, sDYDJID, cs_TBJCLID, cs_LBJCLID, cs_TJ, cs_LJ, true, false, "");
                bool isZero = CLCBdds["JgIsZero"] == 1;
                string sCLCB = CLCBdds["CLCB"].ToString();
                DataSet ds = new DataSet();
                string sTJYSS = "";
                Dictionary<string, string> dicJGBMX = new Dictionary<string, string>();
                Dictionary<string, string> dicSearch = new Dictionary<string, string>();
                XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref ds);
                sTJYSS = XLBJDUtils.GetJGBTJYSSByBJFLID(sBJFLID);
                dicSearch.Clear();
                dicSearch.Add("XLXHID", sXLXHID);
                dicSearch.Add("XLGGID", sXLGGID);
                dicSearch.Add("XLBZID", sXLBZID);
                dicSearch.Add("DYDJID", sDYDJID);
                dicSearch.Add("BJDJLDWHSBL", "1");
                dicJGBMX = XLBJDUtils.GetJGBTZYZ_JGE(sJGBID, "0", ds, dicSearch);
                sCLCB = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCLCB), iXSWS).ToString().Trim();
                double dCLCB = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCLCB), iXSWS);
                if (sTJYSS.Equals("1"))
                {
                    //100860034	价格表调价公式设置
                    double dCLCBMid = 0.00;
                    string sTZGS = dicJGBMX["JSGS"].Trim();
                    string sFormula = "";
                    if (sTZGS.Equals(""))
                    {
                        if (dicJGBMX["JJFirst"].Equals("1"))
                            sFormula = "(" + sCLCB + "+" + dicJGBMX["JJ"] + ")*(" + dicJGBMX["JD"] + ")*(" + dicJGBMX["KD"] + ")*(" + dicJGBMX["SX"] + ")";
                        else
                            sFormula = sCLCB + "*(" + dicJGBMX["JD"] + ")*(" + dicJGBMX["KD"] + ")*(" + dicJGBMX["SX"] + ")+(" + dicJGBMX["JJ"] + ")";
                    }
                    else
                    {
                        sFormula = sTZGS.Replace("JGBJJ", sCLCB);
                    }
                    gtExpression exp = new gtExpression();
                    try
                    {
                        dCLCBMid = NumberUtils.RoundX(exp.Evaluate(sFormula), iXSWS);
                    }
                    catch
                    {
                        dCLCBMid = 0;
                    }

                    dCLCB = dCLCBMid;
                }
                if (isZero)
                {
                    cs_BJ = FloatToString(dCLCB * -1, iXSWS);
                }
                else
                {
                    cs_BJ = FloatToString(dCLCB, iXSWS);
                }
                }
            }


            // From here on cs_BJ holds the base price. The factor steps read it through dBJ, and
            // it is also returned unchanged as XLXSBJDMX_JGBBJ.
            dBJ = CMISproConvert.StrToFloat(cs_BJ, 0);
            if (!cs_SL.Equals("") && !cs_SL.Equals("0"))//如果数量为空或为0，与数量有关的调整因子都计算为0；
            {
                Dictionary<string, string> dicZXJM = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);
                string sZXJ = dicZXJM["ZXJM"];
                string sXXJG = dicZXJM["XXJGID"];
                string sClWGtipApp = "";
                // The same TJYSList rule applies as in GetYZZ: codes must be written with a comma
                // before and after each one.
                Dictionary<string, string> dic = XLBJDUtils.GetBJDYZ(sBJFLID);
                string TJYSList = dic["TJYSList"];
                //0：价格表原价和单品价
                Dictionary<string, double> dic0 = XLBJDUtils.GetBJDYZZ0(sBJFLID, cs_WGCP.Equals("Y"), false, sGH, sGH, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                //1，在允许在价格表底价之上加价的权限基础上，按数量由型号及系数里获取调整因子
                Dictionary<string, double> dic1 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",1,"))
                {
                    dic1 = XLBJDUtils.InitdicYZZ(sBJFLID, "1");
                }
                //2,按系数表调整基数，按数量由型号及系数里获取调整因子
                Dictionary<string, double> dic2 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",2,"))
                {
                    dic2 = XLBJDUtils.GetBJDYZZ2(sBJFLID, sDYDJID, dSL, sXLXHID, sGH, sGH, sXLGGID, sXLBZID);
                }
                //3,按系数表调整档价量，按数量型号随客户俩获取调整因子
                Dictionary<string, double> dic3 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",3,"))
                {
                    dic3 = XLBJDUtils.GetBJDYZZ3(sBJFLID, dSL, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sGH, sGH);
                }
                //E.按最终价参与调整，按型号档位及最终价获取调整因子
                Dictionary<string, double> dicE = (new Dictionary<string, double>());
                if (TJYSList.Contains(",E,"))
                {
                    dicE = XLBJDUtils.GetBJDYZZE(sBJFLID, sXLXHID, sDYDJID, CMISproConvert.StrToFloat(sZXJ), dSL, sGH, sGH, sXLGGID, sXLBZID);
                }
                //K.按系数表调整最终价，按数量型号获取调整因子
                Dictionary<string, double> dicK = (new Dictionary<string, double>());
                if (TJYSList.Contains(",K,"))
                {
                    dicK = XLBJDUtils.GetBJDYZZK(sBJFLID, dSL, sGH, sGH, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                }
                //G 按最终价所在区间参与调整，按最终价型号档位及最终价获取调整因子
                Dictionary<string, double> dicG = (new Dictionary<string, double>());
                if (TJYSList.Contains(",G,"))
                {
                    dicG = XLBJDUtils.GetBJDYZZG(sBJFLID, sXLXHID, sDYDJID, sXXJG, CMISproConvert.StrToFloat(sZXJ), dSL, sGH, sGH);
                }
                //F按量级所在区间调系数，按量级型号档位获取调整因子
                Dictionary<string, double> dicF = (new Dictionary<string, double>());
                if (TJYSList.Contains(",F,"))
                {
                    dicF = XLBJDUtils.GetBJDYZZF(sBJFLID, sXLXHID, sDYDJID, sXXJG, dSL, sGH, sGH);
                }
                //H按价格条件调系数，按型号价格条件版本获取调整因子
                Dictionary<string, double> dicH = (new Dictionary<string, double>());
                if (TJYSList.Contains(",H,"))
                {
                    dicH = XLBJDUtils.GetBJDYZZH(sBJFLID, sXLXHID, sDYDJID, XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID), CMISproConvert.StrToFloat(sZXJ), dSL, sGH, sGH);
                }
                //4，按型号获取调整因子
                Dictionary<string, double> dic4 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",4,"))
                {
                    dic4 = XLBJDUtils.GetBJDYZZ4(sBJFLID, sXLXHID, sGH, sGH, sXLGGID, sXLBZID, sDYDJID);
                }
                //5，按客户获取调整因子
                Dictionary<string, double> dic5 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",5,"))
                {
                    dic5 = XLBJDUtils.GetBJDYZZ5(sBJFLID, sClWGtipApp, sXLXHID, sXLBZID, sDYDJID, CMISproConvert.StrToFloat(sZXJ), sGH, sGH, sXLGGID);
                }
                //6，按数量获取调整因子
                Dictionary<string, double> dic6 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",6,"))
                {
                    dic6 = XLBJDUtils.GetBJDYZZ6(sBJFLID, dSL, sGH, sGH);
                }
                //7，按价格条件获取调整因子
                Dictionary<string, double> dic7 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",7,"))
                {
                    dic7 = XLBJDUtils.GetBJDYZZ7(sBJFLID, sXLXHID, sDYDJID, sXXJG, CMISproConvert.StrToFloat(sZXJ), sGH, sGH, sXLGGID, sXLBZID);
                }
                //8,按最终价计算调整因子
                Dictionary<string, double> dic8 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",8,"))
                {
                    dic8 = XLBJDUtils.InitdicYZZ(sBJFLID, "8");
                }
                //9，按型号档位获取调整因子
                Dictionary<string, double> dic9 = (new Dictionary<string, double>());
                if (TJYSList.Contains(",9,"))
                {
                    dic9 = XLBJDUtils.GetBJDYZZ9(sBJFLID, sXLXHID, sDYDJID, sGH, sGH, sXLGGID, sXLBZID);
                }
                //A,按型号规格版本获取调整因子
                Dictionary<string, double> dicA = (new Dictionary<string, double>());
                if (TJYSList.Contains(",A,"))
                {
                    dicA = XLBJDUtils.GetBJDYZZA(sBJFLID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sGH, sGH);
                }

                Dictionary<string, double> dicBZPF = new Dictionary<string, double>();
                if (TJYSList.Contains(",BZPF,"))
                {
                    string sBZPF = XLBJDUtils.GetPrimaryNodeKey(sBJFLID);
                    if (!sBZPF.Equals(""))
                    {
                        sBZPF = sBZPF.Split('|')[0];
                        dicBZPF = XLBJDUtils.GetPriceByBzRule(sBZPF, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sGH, sGH);
                    }
                }
                Dictionary<string, double> dicCPWJPF = new Dictionary<string, double>();
                if (TJYSList.Contains(",CPWJPF,"))
                {
                    string sCPWJPF = XLBJDUtils.GetSecondaryNodeKey(sBJFLID);
                    if (!sCPWJPF.Equals(""))
                    {
                        sCPWJPF = sCPWJPF.Split('|')[0];
                        dicCPWJPF = XLBJDUtils.GetPriceByCpRule(sCPWJPF, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sGH, sGH, dSL);
                    }
                }


                //B，初始化调整因子值为0
                Dictionary<string, double> dicB = (new Dictionary<string, double>());
                if (TJYSList.Contains(",B,"))
                {
                    dicB = XLBJDUtils.InitdicYZZ(sBJFLID, "B");
                }
                //C.按系数表统一调整最终价
                Dictionary<string, double> dicC = (new Dictionary<string, double>());
                if (TJYSList.Contains(",C,"))
                {
                    dicC = XLBJDUtils.GetBJDYZZC(" ", sBJFLID, sXLXHID, sDYDJID, CMISproConvert.StrToFloat(sZXJ), sGH, sGH, sXLGGID, sXLBZID);
                }
                //D,按最终价调价因子
                Dictionary<string, double> dicD = (new Dictionary<string, double>());
                if (TJYSList.Contains(",D,"))
                {
                    dicD = XLBJDUtils.GetBJDYZZD(sBJFLID, XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID), sGH, sGH, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                }

                // sTZYZID stays "" unless cs_YZZ is clamped, and only a clamped value produces the
                // "sMinYZZ" entry in the result.
                string sTZYZID = "";//被限定到允许范围的调整因子
                string sTJYSSFL = "";//允许调整的最小值，被限定时为限定后的值
                if (!cs_YZID.Equals(""))
                {
                    // The conversion ratio from GetHSBL is passed to both bound lookups. An empty
                    // bound string means no limit on that side.
                    double bl = XLBJDUtils.GetHSBL(sGH, sGH, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    sTJYSSFL = XLBJDUtils.GetMinYZZ(cs_YZID.Replace("TZYZ_", ""), bl);
                    string sJTYSSFL2 = XLBJDUtils.GetMaxYZZ(cs_YZID.Replace("TZYZ_", ""), bl);
                    if (!sTJYSSFL.Equals(""))
                    {
                        // A value below the minimum is raised to it, and the raised value is
                        // recorded in sTJYSSFL. For example, a minimum of "5" with cs_YZZ "3"
                        // yields "sMinYZZ =5".
                        if (CMISproConvert.StrToFloat(cs_YZZ) < CMISproConvert.StrToFloat(sTJYSSFL, 0))
                        {
                            cs_YZZ = sTJYSSFL;
                            sTZYZID = cs_YZID;
                            sTJYSSFL = cs_YZZ;
                        }
                    }
                    // The maximum check runs after the minimum check on the possibly raised value.
                    // When both fire, the maximum wins and is the one reported.
                    if (!sJTYSSFL2.Equals(""))
                    {
                        if (CMISproConvert.StrToFloat(cs_YZZ) > CMISproConvert.StrToFloat(sJTYSSFL2, 0))
                        {
                            cs_YZZ = sJTYSSFL2;
                            sTZYZID = cs_YZID;
                            sTJYSSFL = cs_YZZ;
                        }
                    }
                }

                // The change list has the form "TZYZ_id=value;..." with an optional trailing ';'.
                // Each entry needs an '=', because [1] is read directly. Ids are compared without
                // the TZYZ_ prefix.
                if (!cs_sTJYZChangelist.Equals(""))
                {
                    string[] sTJYZList = cs_sTJYZChangelist.TrimEnd(';').Split(';');
                    double dHSBL = XLBJDUtils.GetHSBL(sGH, sGH, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    for (int i = 0; i < sTJYZList.Length; i++)
                    {
                        string sYZID = sTJYZList[i].Split('=')[0].Replace("TZYZ_", "");
                        double dYZZ = CMISproConvert.StrToFloat(sTJYZList[i].Split('=')[1]);

                        //调整因子值限定在允许范围内
                        string sYZZMin = XLBJDUtils.GetMinYZZ(sYZID, dHSBL);
                        string sYZZMax = XLBJDUtils.GetMaxYZZ(sYZID, dHSBL);
                        // Each override is clamped to its own bounds before it is stored. For
                        // example, "TZYZ_X1=12" with a maximum of 10 stores 10.
                        if (!sYZZMin.Equals("") && dYZZ < CMISproConvert.StrToFloat(sYZZMin, 0))
                        {
                            dYZZ = CMISproConvert.StrToFloat(sYZZMin, 0);
                        }
                        if (!sYZZMax.Equals("") && dYZZ > CMISproConvert.StrToFloat(sYZZMax, 0))
                        {
                            dYZZ = CMISproConvert.StrToFloat(sYZZMax, 0);
                        }

                        // The override is written into every group that already has the id. Ids
                        // absent from all groups are ignored, and no new keys are added.
                        if (dic0.ContainsKey(sYZID))
                        {
                            dic0[sYZID] = dYZZ;
                        }

                        if (dic1.ContainsKey(sYZID))
                        {
                            dic1[sYZID] = dYZZ;
                        }

                        if (dic2.ContainsKey(sYZID))
                        {
                            dic2[sYZID] = dYZZ;
                        }

                        if (dic3.ContainsKey(sYZID))
                        {
                            dic3[sYZID] = dYZZ;
                        }

                        if (dicE.ContainsKey(sYZID))
                        {
                            dicE[sYZID] = dYZZ;
                        }

                        if (dicK.ContainsKey(sYZID))
                        {
                            dicK[sYZID] = dYZZ;
                        }

                        if (dicG.ContainsKey(sYZID))
                        {
                            dicG[sYZID] = dYZZ;
                        }

                        if (dicF.ContainsKey(sYZID))
                        {
                            dicF[sYZID] = dYZZ;
                        }

                        if (dicH.ContainsKey(sYZID))
                        {
                            dicH[sYZID] = dYZZ;
                        }

                        if (dic4.ContainsKey(sYZID))
                        {
                            dic4[sYZID] = dYZZ;
                        }

                        if (dic5.ContainsKey(sYZID))
                        {
                            dic5[sYZID] = dYZZ;
                        }

                        if (dic6.ContainsKey(sYZID))
                        {
                            dic6[sYZID] = dYZZ;
                        }

                        if (dic7.ContainsKey(sYZID))
                        {
                            dic7[sYZID] = dYZZ;
                        }

                        if (dic8.ContainsKey(sYZID))
                        {
                            dic8[sYZID] = dYZZ;
                        }

                        if (dic9.ContainsKey(sYZID))
                        {
                            dic9[sYZID] = dYZZ;
                        }

                        if (dicA.ContainsKey(sYZID))
                        {
                            dicA[sYZID] = dYZZ;
                        }


                        if (dicBZPF.ContainsKey(sYZID))
                        {
                            dicBZPF[sYZID] = dYZZ;
                        }
                        if (dicCPWJPF.ContainsKey(sYZID))
                        {
                            dicCPWJPF[sYZID] = dYZZ;
                        }

                        if (dicB.ContainsKey(sYZID))
                        {
                            dicB[sYZID] = dYZZ;
                        }
                        if (dicC.ContainsKey(sYZID))
                        {
                            dicC[sYZID] = dYZZ;
                        }
                        if (dicD.ContainsKey(sYZID))
                        {
                            dicD[sYZID] = dYZZ;
                        }
                    }
                }

                //价格表调整因子表TZYZB
                Dictionary<string, string> dicTJYZIDXX = XLBJDUtils.GetTJYZIDXX("BJD");

                // The overrides above must be applied before these merge loops, because the loops
                // read the group dictionaries only once.
                Dictionary<string, double> dicTJYZ = new Dictionary<string, double>();//每个调整因子相互关系调整后的值

                Dictionary<string, string> dicTYZZYZIDXX = XLBJDUtils.GetTYZZYZIDXX("BJD");
                Dictionary<string, double> dicYZDZMXX = new Dictionary<string, double>();

                //按优先顺序查找调整因子所在的资料
                Dictionary<string, double>[] dicYZList = { dicBZPF, dicCPWJPF, dic0, dic1, dic2, dic3, dicE, dicK, dicG, dicF, dicH, dic4, dic5, dic6, dic7, dic8, dic9, dicA, dicB, dicC, dicD };

                string sBJDYZ = dic["BJDYZ"];

                string[] sBJDYZArr = sBJDYZ.Split(',');//分解报价单调整因子
                for (int i = 0; i < sBJDYZArr.Length; i++)
                {
                    //取调整因子ID，检查是否存在于本报价单的计算项目中
                    string sYZID = "TZYZ_" + sBJDYZArr[i].Split('|')[0].Trim();
                    if (XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sYZID.Substring(5)))
                    {
                        foreach (Dictionary<string, double> dicYZ in dicYZList)
                        {
                            if (dicYZ.ContainsKey(sYZID.Substring(5)))
                            {
                                if (!dicYZDZMXX.ContainsKey(sYZID.Substring(5)))
                                    dicYZDZMXX.Add(sYZID.Substring(5), dicYZ[sYZID.Substring(5)]);
                                else
                                    dicYZDZMXX[sYZID.Substring(5)] = dicYZDZMXX[sYZID.Substring(5)] + dicYZ[sYZID.Substring(5)];
                                break;
                            }
                        }
                    }
                }
                for (int i = 0; i < sBJDYZArr.Length; i++)
                {
                    //取调整因子ID，检查是否存在于本报价单的计算项目中
                    string sYZID = "TZYZ_" + sBJDYZArr[i].Split('|')[0].Trim();//取ID号
                    if (dicTJYZIDXX.ContainsKey(sYZID.Substring(5)))
                    {
                        string sYZJG = dicTJYZIDXX[sYZID.Substring(5)];//关系表达式

                        foreach (Dictionary<string, double> dicYZ in dicYZList)
                        {
                            if (dicYZ.ContainsKey(sYZID.Substring(5)))
                            {
                                double dTZYZ = dicYZ[sYZID.Substring(5)];
                                string dTYZZ = dicTYZZYZIDXX[sYZID.Substring(5)];
                                if (!dTYZZ.Equals(""))
                                {
                                    dTZYZ = XLBJDInfo.GetTYZZ(dTYZZ, dTZYZ, dicYZDZMXX);
                                }
                                if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sYZJG))//如果关系表达式的值没有在价格表调整因子中出现过（比如结果是另一个未被调整因子代码）
                                {
                                    if (!dicTJYZ.ContainsKey(sYZJG))
                                        dicTJYZ.Add(sYZJG, dTZYZ);
                                    else
                                        dicTJYZ[sYZJG] = dicTJYZ[sYZJG] + dTZYZ;
                                }
                                break;
                            }
                        }
                    }
                }

                ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(sBJFLID);
                string sCPBJMRXSWS = bjflxx.XLXSBJFL_CPBJMRXSWS;

                string sTZQCPBJGS = XLBJDUtils.GetTzqcpBjgsByCategory(sBJFLID);
                // As in GetYZZ, a non-empty category formula replaces the per-kind rules, with
                // BJ01..BJ20 filled from dicTJYZ or 0.
                if (!sTZQCPBJGS.Equals(""))
                {
                    sTZQCPBJGS = sTZQCPBJGS.Replace("JGBBJ", dBJ.ToString());
                    sTZQCPBJGS = sTZQCPBJGS.Replace(" ", "").Replace("×", "*");
                    for (int i = 1; i <= 20; i++)
                    {
                        string sKeyID = "BJ" + i.ToString().PadLeft(2, '0');
                        if (dicTJYZ.ContainsKey(sKeyID))
                        {
                            sTZQCPBJGS = sTZQCPBJGS.Replace(sKeyID, dicTJYZ[sKeyID].ToString());
                        }
                        else
                        {
                            sTZQCPBJGS = sTZQCPBJGS.Replace(sKeyID, "0");
                        }
                    }
                    sTZQCPBJGS = sTZQCPBJGS.Replace("TZZDXJ", "0");
                    gtExpression exp = new gtExpression();
                    try
                    {
                        dBJ = NumberUtils.RoundX(exp.Evaluate(sTZQCPBJGS), 15);
                    }
                    catch
                    {
                        dBJ = 0;
                    }
                }
                else
                {
                    //计算调整后的最终价格
                    if (dBJ != 0)//最终价不为0时，才按调整因子计算
                    {
                        //字段“JJFirst”记录了是版加后调还是调后版加,JGBB_BJDYZ在价格表/报价单调整因子表中增加一列SFYBJJJ是否与基价加减来确定。
                        bool JJFirst = XLBJDUtils.JJFirst_BJDYZ(sBJFLID);
                        double jJTZYZ = 0;//加减类
                        for (int i = 0; i < sBJDYZArr.Length; i++)
                        {
                            string sYZID = "TZYZ_" + sBJDYZArr[i].Split('|')[0].Trim();//取ID号
                            string sYZMC = sBJDYZArr[i].Split('|')[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(DD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(MD)", "(%)").Replace("(MP)", "(%)").Replace("(XX)", "(不参与调价)").Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                            if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(JJ)"))//如果某个因子是按进或减的方式调整最终价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    jJTZYZ = jJTZYZ + dicTJYZ[sYZID.Substring(5)];
                            }
                        }

                        //计算按基价调参与调价
                        if (JJFirst)
                        {
                            dBJ = dBJ + jJTZYZ;
                        }
                        for (int i = 0; i < sBJDYZArr.Length; i++)
                        {
                            string sYZID = "TZYZ_" + sBJDYZArr[i].Split('|')[0].Trim();//取ID号
                            string sYZMC = sBJDYZArr[i].Split('|')[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(DD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(MD)", "(%)").Replace("(MP)", "(%)").Replace("(XX)", "(不参与调价)").Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "").Replace("(MX)", "").Replace("(DX)", "").Replace("(SX)", "");
                            if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(JD)"))//如果某个因子是按进的方式调整基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ * (1 + dicTJYZ[sYZID.Substring(5)] / 100);
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(KD)"))//如果某个因子是按扣的方式调整基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ / (1 - (dicTJYZ[sYZID.Substring(5)] / 100));
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(DD)"))//如果某个因子是按等系数计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ / (1 + dicTJYZ[sYZID.Substring(5)] / 100);
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(MD)"))//如果某个因子是按乘的方式调整基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ * (1 - (dicTJYZ[sYZID.Substring(5)] / 100));
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(MP)"))//如果某个因子是按几折计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ * (dicTJYZ[sYZID.Substring(5)] / 100);
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(MX)"))//如果某个因子是按几倍计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                    dBJ = dBJ * (dicTJYZ[sYZID.Substring(5)]);
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(DX)"))//如果某个因子是除以几倍计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                {
                                    if (dicTJYZ[sYZID.Substring(5)] != 0)
                                        dBJ = dBJ / (dicTJYZ[sYZID.Substring(5)]);
                                    else
                                        dBJ = dBJ * 0;
                                }
                            }
                            else if (dic["BJDYZ"].Contains(sYZID.Substring(5) + "|" + sYZMC + "(SX)"))//如果某个因子是按上下扣点计算基价
                            {
                                if (dicTJYZ.ContainsKey(sYZID.Substring(5)))
                                {
                                    if (dicTJYZ[sYZID.Substring(5)] >= 0)
                                    {
                                        dBJ = dBJ / (1 - dicTJYZ[sYZID.Substring(5)] / 100);
                                    }
                                    else
                                    {
                                        dBJ = dBJ * (1 + dicTJYZ[sYZID.Substring(5)] / 100);
                                    }
                                }
                            }
                        }
                        if (!JJFirst)
                        {
                            dBJ = dBJ + jJTZYZ;
                        }
                        dBJ = NumberUtils.RoundX(dBJ, CMISproConvert.StrToInt(sCPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : iXSWS);
                    }
                }

                // RoundSZ uses CPBJMRXSWS alone, after the per-kind rounding to the larger decimal
                // count.
                dBJ = XLBJDUtils.RoundSZ(dBJ, CMISproConvert.StrToInt(sCPBJMRXSWS));

                // Unlike GetYZZ, no factor segments are added. The result holds only CPBJ, BJJE,
                // JGBBJ and optionally sMinYZZ.
                string s_bjd = sResult;
                //最后把最终价插进去
                s_bjd = s_bjd + "XLXSBJDMX_CPBJ = " + XLBJDUtils.strPadRight(dBJ.ToString(), CMISproConvert.StrToInt(sCPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : iXSWS) + ";";
                // The quantity is re-parsed from the trimmed text for the amount. The check above
                // compares the untrimmed cs_SL.
                dSL = CMISproConvert.StrToFloat(cs_SL.Trim());
                //价格保留两位小数
                double dTotal = NumberUtils.RoundX(dSL * dBJ, 2);
                // The amount is written with double.ToString, not padded to two places as in
                // GetYZZ.
                s_bjd = s_bjd + "XLXSBJDMX_BJJE = " + dTotal.ToString() + ";";
                s_bjd = s_bjd + "XLXSBJDMX_JGBBJ = " + cs_BJ + ";";
                if (!sTZYZID.Equals(""))
                    s_bjd = s_bjd + "sMinYZZ =" + sTJYSSFL.Trim() + ";";

                sResult = s_bjd;
            }
            // Trimming the final ';' gives, for example, "XLXSBJDMX_CPBJ = 12.50000;XLXSBJDMX_BJJE
            // = 37.5;XLXSBJDMX_JGBBJ = 12.5".
            return sResult.TrimEnd(';');
        }
        #endregion
        /// <summary>
        /// Builds one string[3] per BJDYZ entry: the "TZYZ_"-prefixed id, a display name, and a
        /// "Y"/"N" flag. The list follows BJDYZ order, so the grid columns match the factor order
        /// used in pricing.
        /// </summary>
        public ArrayList InitGrid(string sBJDFL)
        {
            ArrayList Lists = new ArrayList();

            int iXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iXSWS < 0) iXSWS = 0;
            else if (iXSWS > 8) iXSWS = 8;

            Dictionary<string, string> dic = XLBJDUtils.GetBJDYZ(sBJDFL);
            string sBJDYZ = dic["BJDYZ"];
            // An empty BJDYZ returns an empty list. Without this check, Split would yield one
            // empty entry and indexing [1] would throw.
            if (sBJDYZ.Equals("")) return Lists;

            string[] sBJDYZArr = sBJDYZ.Split(',');
            for (int i = 0; i < sBJDYZArr.Length; i++)
            {
                //取调整因子ID，检查是否存在于本报价单的计算项目中
                string[] sBJDYZFL = sBJDYZArr[i].Split('|');
                // Kind markers are turned into display units: JD, DD, KD and MD become "(%)", JJ
                // becomes "(元)", XX becomes "(不参与调价)", and "()" is removed. For example,
                // "X1|Rate(JD)" displays as "Rate(%)".
                string sYZMC = sBJDYZFL[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(DD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(MD)", "(%)").Replace("(XX)", "(不参与调价)");
                //格式化为“TZYZ_”、一叉，因子代码
                string sYZ = "TZYZ_" + sBJDYZArr[i].Split('|')[0].Trim();//取ID号
                string sKDFX = "Y";
                // An entry ending in "()" gets "N" and every other entry gets "Y". For example,
                // "X2|Note()" gives ["TZYZ_X2","Note","N"].
                if (!sBJDYZArr[i].Trim().EndsWith("()"))
                {
                        sKDFX = "Y";
                }
                else
                {
                    sKDFX = "N";
                }
                //添加到表格的数组	
                string[] arr = new string[3];
                arr[0] = sYZ;
                arr[1] = sYZMC;
                arr[2] = sKDFX;
                Lists.Add(arr);
            }
            return Lists;
        }
        /// <summary>
        /// Rounds to iXSWS places and always emits a '.' followed by exactly iXSWS digits. For
        /// example, 12.5 with 3 gives "12.500" and 7 with 2 gives "7.00". With iXSWS 0, the value 7
        /// gives "7.".
        /// </summary>
        private string FloatToString(double n, int iXSWS)
        {
            n = NumberUtils.RoundX(n, iXSWS);
            string s = n.ToString().Trim();
            string s1 = "";
            string s2 = "";
            // With no '.' in the text, the whole string becomes the integer part and the decimal
            // part starts empty, then gets filled with zeros.
            if (s.Contains("."))
            {
                s1 = s.Split('.')[0];
                s2 = s.Split('.')[1];
            }
            else
            {
                s1 = s;
            }
            // PadRight only lengthens the text. Because RoundX has already limited the digits to
            // iXSWS, the decimal part is never longer than iXSWS.
            s2 = s2.PadRight(iXSWS, '0');
            s = s1 + "." + s2;
            return s;
        }
    }
}
