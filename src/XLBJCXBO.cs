/*
 * Builds SQL queries against the DBERP database for a cable quotation lookup and maps each result
 * row onto small holder objects by setting properties through reflection. GetAPPCJSXFS reads the
 * quotation configuration once per call and returns a mode string that decides whether categories
 * and models come from XLXHB alone (mode "1") or through the XLXSBJXHML catalogue (any other
 * value). GetXLGGInfoList is the central query: it resolves a "DEFAULT" price table through
 * GetJGBInfoList and unions rows from a date-derived price table ahead of rows from the chosen
 * table. It pages by selecting the top N rows and skipping the first ones in C#, and runs a
 * separate count query over the same FROM/WHERE text and parameters. Price precision comes from
 * option BJU002, clamped to 0..8 digits.
 */
using System;
using System.Data ;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;


using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.ConstEnum;
using BraraRia.N_PUBLIC.BackData.dsBJC03;
using BraraRia.N_PUBLIC.BackData.dsBJC03TableAdapters;
using BraraRia.N_PUBLIC.BackData.dsFZZ01;
using BraraRia.N_PUBLIC.BackData.dsFZZ01TableAdapters;
using BraraRia.N_PUBLIC.BackData.dsBJU01;
using BraraRia.N_PUBLIC.BackData.dsBJU01TableAdapters;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.BackData.dsWOB03;
using BraraRia.N_WORKFLOW.BackData.dsWOB03TableAdapters;
using BraraRia.N_MODEL.ModelBase;
namespace BraraRia.CableSalesQuote
{
    //销料报价GG报价
    public class QuotationBusiness : BOBase
    {
        /// <summary>
        /// Returns the category list for the first selection step; which tables it reads depends on
        /// the mode from GetAPPCJSXFS.
        /// </summary>
        public List<CPYTInfo> GetCPYTInfoList()
        {
            string sCPMLIDS = "";
            // GetAPPCJSXFS fills sCPMLIDS only when the configuration holds category IDs; the mode
            // "1" branch ignores it.
            string APPCJSXFS = GetAPPCJSXFS(ref sCPMLIDS);

            List<CPYTInfo> CPYTInfoList = new List<CPYTInfo>();

            string sSql = "";
            // Mode "1" takes distinct category codes from the models in XLXHB with display order
            // and name from XLCPYT; every other mode value lists categories from XLXSBJXHML.
            if (APPCJSXFS.Equals("1"))
            {
                //查询产品用途
                sSql = "  select distinct XLCPYT_XSSX,XLXHB_CPYT as XLCPYT_CPYT,XLCPYT_CPYTMC from XLXHB ";
                sSql += " left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ";
                // ISNULL maps a missing XLCPYT match to ' ', so models whose category has no
                // XLCPYT row are dropped.
                sSql += " where ISNULL(XLCPYT_CPYT,' ') <> ' ' order by XLCPYT_XSSX,XLXHB_CPYT ";
            }
            else
            {
                //查询产品目类
                sSql = "  select distinct XLXSBJXHML_CPMLID as XLCPYT_CPYT,XLXSCPML_CPMLMC as XLCPYT_CPYTMC from XLXSBJXHML ";
                sSql += " left join XLXSCPML on XLXSCPML_CPMLID = XLXSBJXHML_CPMLID ";
                sSql += " where ISNULL(XLXSCPML_CPMLID,' ') <> ' ' ";
                // Configured category IDs restrict the list through GetWhereEqual; without them
                // only categories flagged XLXSCPML_BJY = 'Y' are shown.
                if (!sCPMLIDS.Trim().Equals(""))
                {
                    sSql = sSql + " and " + CMISproDataBase.GetWhereEqual("XLXSCPML_CPMLID", sCPMLIDS);
                }
                else
                {
                    sSql += " and XLXSCPML_BJY = 'Y' ";
                }
                sSql += " order by XLXSBJXHML_CPMLID ";
            }

            TDatabase MyDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MyTSQL = new SqlBuilder(MyDB);
            MyTSQL.Clear();
            MyTSQL.Add(sSql);
            System.Data.DataSet MyDataSet = MyDB.OpenDataSet(MyTSQL);
            for (int i = 0; i < MyDataSet.Tables[0].Rows.Count; i++)
            {
                CPYTInfo CpytInfo = new CPYTInfo();
                // Property names are resolved at run time, so they must match CPYTInfo exactly;
                // GetProperty returns null for an unknown name and SetValue then throws.
                CpytInfo.GetType().GetProperty("XLCPYT_CPYT").SetValue(CpytInfo, MyDataSet.Tables[0].Rows[i]["XLCPYT_CPYT"].ToString().Trim(), null);
                CpytInfo.GetType().GetProperty("XLCPYT_CPYTMC").SetValue(CpytInfo, MyDataSet.Tables[0].Rows[i]["XLCPYT_CPYTMC"].ToString().Trim(), null);
                // Each entry carries the same mode value used to pick the query, and DJBJ is
                // always "N".
                CpytInfo.GetType().GetProperty("APPCJSXFS").SetValue(CpytInfo, APPCJSXFS, null);
                CpytInfo.GetType().GetProperty("DJBJ").SetValue(CpytInfo, "N", null);
                CPYTInfoList.Add(CpytInfo);
            }
            return CPYTInfoList;
        }

        /// <summary>
        /// Lists models for one category ID sCPYT, optionally filtered by model ID sXLXHID, with
        /// isMHCX "Y" choosing a substring match.
        /// </summary>
        public List<ModelInfo> GetXLXHInfoList(string sCPYT, string sXLXHID, string isMHCX)
        {
            string sCPMLIDS = "";
            string APPCJSXFS = GetAPPCJSXFS(ref sCPMLIDS);

            List<ModelInfo> XLXHInfoList = new List<ModelInfo>();
            string sSql = "";
            if (APPCJSXFS.Equals("1"))
            {
                // Mode "1" has no voltage-level column, so a blank is selected in its place and
                // the display name is just the model ID.
                sSql = "select  XLXHB_XLXHID, ' ' as XLXSBJXHML_DYDJID,XLXHB_XLXHID as XLXHB_XLXHMC from XLXHB where 1=1 ";
                sSql = sSql + " and XLXHB_CPYT=:pCPYT";
            }
            else
            {
                // Other modes join the catalogue rows; the display name is the model ID, or the
                // trimmed ID, a dash and XLXSBJXHML_DYDJID when that is not blank, e.g. "ABC" with
                // "X" gives "ABC-X".
                sSql = " select XLXHB_XLXHID,XLXSBJXHML_DYDJID, case when ISNULL(XLXSBJXHML_DYDJID,' ') = ' ' then XLXHB_XLXHID else rtrim(XLXHB_XLXHID)||'-'|| XLXSBJXHML_DYDJID end as XLXHB_XLXHMC ";
                sSql = sSql + " from XLXHB,XLXSBJXHML where XLXSBJXHML_XLXHID=XLXHB_XLXHID and XLXSBJXHML_CPMLID=:pCPYT ";
            }
            // An empty sXLXHID adds no model filter, and the pXLXHID parameter is then not bound
            // either.
            if (!sXLXHID.Equals(""))
            {
                if (isMHCX.Equals("Y"))
                {
                    sSql = sSql + " and XLXHB_XLXHID like :pXLXHID";
                }
                else
                {
                    sSql = sSql + " and XLXHB_XLXHID = :pXLXHID";
                }
            }
            // Models with XLXHB_TYBZ = 'Y' are excluded; a null flag counts as 'N'.
            sSql += " and isnull(XLXHB_TYBZ,'N') <> 'Y' ";
            sSql += " order by XLXHB_XLXHID ";
            // Only mode "2" adds the secondary sort; other non-"1" values use the join query
            // ordered by model ID alone.
            if (APPCJSXFS.Equals("2"))
                sSql += " ,XLXSBJXHML_DYDJID ";

            TWorkflow WF = new TWorkflow(this.tSession, new System.Web.Caching.Cache());
            TDatabase MyDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MyTSQL = new SqlBuilder(MyDB);
            MyTSQL.Clear();
            MyTSQL.Add(sSql);
            MyTSQL.ParamByName("pCPYT").Value = sCPYT;
            // Fuzzy mode wraps the text in wildcards, e.g. "YJV" becomes "%YJV%".
            if (!sXLXHID.Equals("")) MyTSQL.ParamByName("pXLXHID").Value = isMHCX.Equals("Y") ? "%" + sXLXHID + "%" : sXLXHID;
            System.Data.DataSet MyDataSet = MyDB.OpenDataSet(MyTSQL);
            for (int i = 0; i < MyDataSet.Tables[0].Rows.Count; i++)
            {
                ModelInfo Xlxhinfo = new ModelInfo();
                Xlxhinfo.GetType().GetProperty("XLXHB_XLXHID").SetValue(Xlxhinfo, MyDataSet.Tables[0].Rows[i]["XLXHB_XLXHID"].ToString().Trim(), null);
                Xlxhinfo.GetType().GetProperty("XLXSBJXHML_DYDJID").SetValue(Xlxhinfo, MyDataSet.Tables[0].Rows[i]["XLXSBJXHML_DYDJID"].ToString().Trim(), null);
                Xlxhinfo.GetType().GetProperty("XLXHB_XLXHMC").SetValue(Xlxhinfo, MyDataSet.Tables[0].Rows[i]["XLXHB_XLXHMC"].ToString().Trim(), null);
                XLXHInfoList.Add(Xlxhinfo);
            }
            return XLXHInfoList;
        }


        /// <summary>
        /// Returns one page of spec/price rows for a model in price table sJGBID; iStart is a
        /// zero-based row offset, iNum the page size, and iRowCount receives the total count of
        /// matching rows.
        /// </summary>
        public List<XLGGInfo> GetXLGGInfoList(int iStart, int iNum, string sXLXHID, string sDYDJID, string sXLGGID, string sJGBID, string isMHCX, string sCPML, out int iRowCount)
        {
            // An empty BJU002 option gives 5 digits; out-of-range values are clamped, e.g. "12"
            // gives 8 and "-1" gives 0.
            int nBJU002 = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (nBJU002 < 0) nBJU002 = 0;
            if (nBJU002 > 8) nBJU002 = 8;

            // "DEFAULT" takes the first table in GetJGBInfoList order, where TJYS "0" tables come
            // before all others.
            if (sJGBID.Trim().Equals("DEFAULT"))
            {
                List<JGBInfo> JgbInfoList = GetJGBInfoList();
                if (JgbInfoList.Count > 0) sJGBID = JgbInfoList[0].JGBID; else sJGBID = "";
            }
            iRowCount = 0; 
            List<XLGGInfo> XLGGInfoList = new List<XLGGInfo>();
            // Without a price table ID no query runs: the list is empty and iRowCount stays 0.
            if (sJGBID.Trim().Equals("")) return XLGGInfoList;

            // sJGFID is a second price table ID derived from today's date; its rows are listed
            // first and override matching rows of the chosen table.
            string sJGFID = XLBJDUtils.GetJGFID(DateTime.Now.ToShortDateString().Trim());
            string sLYBZ = "";
            // Here the ref argument receives the configured category IDs, which later limit mode
            // "2" results.
            string sAPPCJSXFS = GetAPPCJSXFS(ref sLYBZ);
            Dictionary<string, object> dParams = new Dictionary<string, object>();

            //这里不使用XLXSJGBMX_RGXH是因为该字段是后来加上的,老数据可能为空
            string sPX = "JGBID,XLXHID,DYDJID,XLGGID,CPJJ,XLBZID,XLBZMC";

            // The data query takes the top iStart+iNum rows and the loop below skips the first
            // iStart, e.g. iStart 20 and iNum 10 select the top 30 rows and keep rows 20 to 29.
            int iEnd = iStart + iNum;
            string sCountSql = "select count(1) ";
            string sOrderBy = "";
            string sWhere = "";
            string sSql = "select top " + iEnd.ToString().Trim() + " JGBID, XLXHID, DYDJID, XLGGID, CPJJ,XLBZID,XLBZMC ";

            // Derived table D exposes the output columns with the price rounded to nBJU002 digits
            // in SQL, plus PX and XLXSJGBMX_XSXH for ordering.
            sWhere = " from (select XLXSJGBMX_JGBID as JGBID, XLXSJGBMX_XLXHID as XLXHID, XLXSJGBMX_DYDJID as DYDJID, "
                + " XLXSJGBMX_XLGGID as XLGGID, RoundFix(XLXSJGBMX_HSBJ," + nBJU002 + ") as CPJJ,"
                + " XLXSJGBMX_XLBZID as XLBZID, XLBZ_XLBZLXMC as XLBZMC "
                + " ,XLXSJGBMX_XSXH,PX,XLGGB_XH as minXH  ";
            sWhere += " from (  ";
            // First union branch, tagged PX 1, holds the rows of the date-derived table sJGFID.
            sWhere += "  select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_JLDW,XLXSJGBMX_XSXH,1 as PX  ";
            sWhere += "  from XLXSJGBMX where 1=1 and XLXSJGBMX_JGBID=:pJGF1 ";
            dParams["pJGF1"] = sJGFID;
            sWhere += "  union all ";
            // Second branch, tagged PX 2, holds the chosen table's rows; every WHERE condition
            // added from here to the closing of C applies only to this branch.
            sWhere += "  select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_JLDW,XLXSJGBMX_XSXH,2 as PX  ";
            sWhere += "  from XLXSJGBMX where 1=1 ";
            TDatabase MyDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MyTSQL = new SqlBuilder(MyDB);
            MyTSQL.Clear();
            // Reads the chosen table's header to decide whether branch 2 covers one table or a
            // list of tables.
            MyTSQL.Add("select XLXSCPML_CPMLLX,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC ");
            MyTSQL.Add("from XLXSJGB ");
            MyTSQL.Add("left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID ");
            MyTSQL.Add("where XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=:pJGBID ");
            MyTSQL.ParamByName("pJGBID").Value = sJGBID;
            System.Data.DataSet dsTmp = MyDB.OpenDataSet(MyTSQL);
            if (dsTmp.Tables[0].Rows.Count > 0)
            {
                string sCPMLLX = dsTmp.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim();
                string sJGCIDS = dsTmp.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                // For a category whose XLXSCPML_CPMLLX is "Y", branch 2 reads every table ID
                // listed in XLXSJGB_JGCIDS; otherwise it reads sJGBID alone.
                if (sCPMLLX.Equals("Y"))
                {
                    sWhere = sWhere + " and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS);
                }
                else
                {
                    sWhere = sWhere + " and XLXSJGBMX_JGBID=:pJGBID";
                    dParams["pJGBID"] = sJGBID;
                }
            }
            // Drops branch-2 rows for which sJGFID already has a row with the same model, spec and
            // XLBZID, treating a null and a blank voltage level as equal, so each combination
            // appears only once.
            sWhere = sWhere + " and not exists(select 1 from XLXSJGBMX B where B.XLXSJGBMX_JGBID=:pJGF2 ";
            dParams["pJGF2"] = sJGFID;
            sWhere += " and B.XLXSJGBMX_XLXHID = XLXSJGBMX.XLXSJGBMX_XLXHID ";
            sWhere += " and B.XLXSJGBMX_XLGGID = XLXSJGBMX.XLXSJGBMX_XLGGID ";
            sWhere += " and B.XLXSJGBMX_XLBZID = XLXSJGBMX.XLXSJGBMX_XLBZID and isnull(B.XLXSJGBMX_DYDJID,' ') = isnull(XLXSJGBMX.XLXSJGBMX_DYDJID,' ') ) ";
            sWhere += " ) C ";
            sWhere += " left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID ";
            sWhere += " left join XLXHB on XLXHB_XLXHID = XLXSJGBMX_XLXHID ";
            // The spec is mapped through the substitution table to a replacement spec ID, which is
            // looked up in XLGGB under the model's XLGGJDGZ (default '0') to supply minXH; with no
            // substitution minXH is null.
            sWhere += " left join XLXSBJXLGGTHB XLXSBJXLGGTHB_GG on XLXSBJXLGGTHB_GG.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID ";
            sWhere += " left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_GG.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ";

            if (sAPPCJSXFS.Equals("2"))
            {
                // Mode "2" joins the catalogue twice: alias a is the model-level row with a blank
                // voltage level, alias b is the row for the price row's own voltage level.
                sWhere += " left join XLXSBJXHML a on a.XLXSBJXHML_XLXHID=XLXSJGBMX_XLXHID and isnull(a.XLXSBJXHML_DYDJID,' ')=' ' ";
                sWhere += " left join XLXSBJXHML b on b.XLXSBJXHML_XLXHID=XLXSJGBMX_XLXHID and isnull(b.XLXSBJXHML_DYDJID,' ') = isnull(XLXSJGBMX_DYDJID, ' ') ";
            }

            // In fuzzy mode an empty sXLXHID gives the pattern "%%"; in exact mode pXLXHID is
            // always bound, even when empty.
            if (isMHCX.Equals("Y"))
            {
                sWhere = sWhere + " where XLXSJGBMX_XLXHID like :pXLXHID ";
                dParams["pXLXHID"] = "%" + sXLXHID + "%";
                if (!sXLGGID.Equals(""))
                {
                    // Specs are matched as typed and with '*' and '×' swapped either way, so
                    // "3*95" also finds "3×95".
                    sWhere = sWhere + " and (XLXSJGBMX_XLGGID like :pXLGG1"
                                + " or XLXSJGBMX_XLGGID like :pXLGG2"
                                + " or XLXSJGBMX_XLGGID like :pXLGG3)";
                    dParams["pXLGG1"] = "%" + sXLGGID + "%";
                    dParams["pXLGG2"] = "%" + sXLGGID.Replace("*", "×") + "%";
                    dParams["pXLGG3"] = "%" + sXLGGID.Replace("×", "*") + "%";
                }
            }
            else
            {
                sWhere = sWhere + " where XLXSJGBMX_XLXHID = :pXLXHID ";
                dParams["pXLXHID"] = sXLXHID;
                if (!sXLGGID.Equals(""))
                {
                    sWhere = sWhere + " and (XLXSJGBMX_XLGGID = :pXLGG1"
                                + " or XLXSJGBMX_XLGGID = :pXLGG2"
                                + " or XLXSJGBMX_XLGGID = :pXLGG3)";
                    dParams["pXLGG1"] = sXLGGID;
                    dParams["pXLGG2"] = sXLGGID.Replace("*", "×");
                    dParams["pXLGG3"] = sXLGGID.Replace("×", "*");
                }
            }

            if (sAPPCJSXFS.Equals("2"))
            {
                if (!sDYDJID.Trim().Equals(""))
                {
                    // Null voltage levels are compared as ' '.
                    sWhere = sWhere + " and ISNULL(XLXSJGBMX_DYDJID,' ') = :pDYDJID ";
                    dParams["pDYDJID"] = sDYDJID;
                }
                //分大类查询
                if (!sCPML.Trim().Equals(""))
                {
                    // The category used is b's when set, otherwise a's.
                    sWhere = sWhere + " and (case when isnull(b.XLXSBJXHML_CPMLID,' ')<>' ' then b.XLXSBJXHML_CPMLID else isnull(a.XLXSBJXHML_CPMLID,' ') end) = :pCPML ";
                    dParams["pCPML"] = sCPML;
                }
                if (!sLYBZ.Trim().Equals(""))
                {
                    // SetStr turns the configured IDs into a quoted IN list, e.g. "A, B" becomes
                    // "('A','B')"; the list is placed in the SQL text, not bound as a parameter.
                    sLYBZ = SetStr(sLYBZ);
                    sWhere = sWhere + " and (case when isnull(b.XLXSBJXHML_CPMLID,' ')<>' ' then b.XLXSBJXHML_CPMLID else isnull(a.XLXSBJXHML_CPMLID,' ') end) in " + sLYBZ + " ";
                }        
            }
            // Closes derived table D; the count query reuses sWhere, so both queries see identical
            // filters.
            sWhere += ") D where 1=1 ";

            // Sorting puts sJGFID rows (PX 1) before the chosen table's rows, each group in
            // XLXSJGBMX_XSXH order; the count query omits it.
            sOrderBy += " order by PX,XLXSJGBMX_XSXH ";

            //获取数据
            MyTSQL.Clear();
            MyTSQL.Add(sSql + sWhere + sOrderBy);
            // Every key in dParams was added together with its placeholder in sWhere, so each
            // ParamByName call refers to a name present in the text.
            foreach (KeyValuePair<string, object> kvParam in dParams) MyTSQL.ParamByName(kvParam.Key).Value = kvParam.Value;
            System.Data.DataSet MyDataSet = MyDB.OpenDataSet(MyTSQL);

            //取总行数,查询耗时较多
            MyTSQL = new SqlBuilder(MyDB);
            MyTSQL.Clear();
            MyTSQL.Add(sCountSql + sWhere);
            foreach (KeyValuePair<string, object> kvParam in dParams) MyTSQL.ParamByName(kvParam.Key).Value = kvParam.Value;
            System.Data.DataSet MyCurDS = MyDB.OpenDataSet(MyTSQL);
            if (MyCurDS.Tables[0].Rows.Count > 0)
            {
                iRowCount = CMISproConvert.StrToInt(MyCurDS.Tables[0].Rows[0][0].ToString().Trim());
            }

            int i = iStart;
            // The upper bound is capped by the total, e.g. iRowCount 25 with iStart 20 and iNum 10
            // yields rows 20 to 24.
            for (i = iStart; i < Math.Min(iStart + iNum, iRowCount); i++)
            {
                XLGGInfo Xlggopinfo = new XLGGInfo();
                // sPX names the XLGGInfo properties that are copied; CPJJ is the only one
                // reformatted.
                string[] mypx = sPX.Split(',');
                foreach (string fname in mypx)
                {
                    if (fname.Equals("CPJJ"))
                    {
                        // The SQL-rounded price is rounded again with RoundX and then formatted by
                        // XLBJDUtils.strPadRight with the same digit count.
                        double dValue = NumberUtils.RoundX(CMISproConvert.StrToFloat(MyDataSet.Tables[0].Rows[i][fname.Trim()].ToString().Trim()), nBJU002);
                        Xlggopinfo.GetType().GetProperty(fname.Trim()).SetValue(Xlggopinfo, XLBJDUtils.strPadRight(dValue.ToString().Trim() , nBJU002), null);
                    }
                    else
                        Xlggopinfo.GetType().GetProperty(fname.Trim()).SetValue(Xlggopinfo, MyDataSet.Tables[0].Rows[i][fname.Trim()].ToString().Trim(), null);
                }
                XLGGInfoList.Add(Xlggopinfo);
            }
            return XLGGInfoList;
        }

        //根据报价方式获取产品目类IDS
        private string GetAPPCJSXFS(ref string sCPMLIDS)
        {
            string sAPPCJSXFS = "1";
            BidFormConfig XLXSBJPZ_XX = XLBJDUtils.GetQuotationConfig(100860027);
            if (!string.IsNullOrEmpty(XLXSBJPZ_XX.AppCalcMethod)) sAPPCJSXFS = XLXSBJPZ_XX.AppCalcMethod;
            if (!string.IsNullOrEmpty(XLXSBJPZ_XX.ProductCategoryIds)) sCPMLIDS = XLXSBJPZ_XX.ProductCategoryIds;
            return sAPPCJSXFS;
        }

        /// <summary>
        /// Builds a parenthesised list of trimmed, single-quoted items, e.g. "A,,B" gives
        /// "('A','','B')"; blank input gives "".
        /// </summary>
        private string SetStr(string sCPMLIDS)
        {
            string sCPMLIDSNew = "";
            if (!sCPMLIDS.Trim().Equals(""))
            {
                foreach (string sItem in sCPMLIDS.Split(','))
                {
                    if (!sCPMLIDSNew.Equals("")) sCPMLIDSNew += ",";
                    sCPMLIDSNew = sCPMLIDSNew + "'" + sItem.Trim() + "'";
                }
                sCPMLIDSNew = "(" + sCPMLIDSNew + ")";
            }
            return sCPMLIDSNew;
        }


        /// <summary>
        /// Returns the unpaged spec/price rows of table sJGBID; sXLXHGGlist holds "model,spec"
        /// pairs, each followed by ';', e.g. "M1,S1;M2,S2;".
        /// </summary>
        public List<XLGGInfo> GetLSXLGGInfoList(string sXLXHGGlist, string sXLXHID, string sXLGGID, string sJGBID)
        {
            int nBJU002 = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (nBJU002 < 0) nBJU002 = 0;
            if (nBJU002 > 8) nBJU002 = 8;
            List<XLGGInfo> XLGGInfoList = new List<XLGGInfo>();
            Dictionary<string, object> dParams = new Dictionary<string, object>();

            //这里不使用XLXSJGBMX_RGXH是因为该字段是后来加上的,老数据可能为空
            string sPX = "XLXHID,DYDJID,XLGGID,CPJJ,XLBZID,XLBZMC";
            string sSql = "select XLXSJGBMX_XLXHID as XLXHID, XLXSJGBMX_DYDJID as DYDJID, XLXSJGBMX_XLGGID as XLGGID, "
                + " RoundFix(XLXSJGBMX_HSBJ," + nBJU002 + ") as CPJJ,"
                + " XLXSJGBMX_XLBZID as XLBZID, XLBZ_XLBZLXMC as XLBZMC "
                + " from XLXSJGBMX left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID where 1=1 ";
            if (!sXLXHGGlist.Equals(""))
            {
                sSql += " and (";
                string[] mysplit = sXLXHGGlist.Split(';');
                // The loop stops before the last segment, so text after the final ';' is ignored
                // and each pair needs its trailing separator.
                for (int i = 0; i < mysplit.Length - 1; i++)
                {
                    // Only the first pair omits the leading "or", so the pairs form one OR group
                    // inside the parentheses.
                    if (i == 0)
                    {
                        sSql = sSql + " (XLXSJGBMX_XLXHID = :p" + i + "LXH"
                        + " and (XLXSJGBMX_XLGGID = :p" + i + "LGG1"
                        + " or XLXSJGBMX_XLGGID = :p" + i + "LGG2"
                        + " or XLXSJGBMX_XLGGID = :p" + i + "LGG3)) ";
                    }
                    else
                    {
                        sSql = sSql + " or (XLXSJGBMX_XLXHID = :p" + i + "LXH"
                        + " and (XLXSJGBMX_XLGGID = :p" + i + "LGG1"
                        + " or XLXSJGBMX_XLGGID = :p" + i + "LGG2"
                        + " or XLXSJGBMX_XLGGID = :p" + i + "LGG3)) ";
                    }
                    // Parameter names carry the pair index, e.g. pair 1 binds p1LXH and p1LGG1 to
                    // p1LGG3; a pair without a comma makes Split(',')[1] throw.
                    dParams["p" + i + "LXH"] = mysplit[i].Split(',')[0];
                    dParams["p" + i + "LGG1"] = mysplit[i].Split(',')[1];
                    dParams["p" + i + "LGG2"] = mysplit[i].Split(',')[1].Replace("*", "×");
                    dParams["p" + i + "LGG3"] = mysplit[i].Split(',')[1].Replace("×", "*");

                }
                sSql += " )";
            }
            if (!sXLXHID.Equals(""))
            {
                sSql = sSql + " and XLXSJGBMX_XLXHID = :pXLXHID ";
                dParams["pXLXHID"] = sXLXHID;
            }
            // The same three spellings of the spec are tried as in GetXLGGInfoList.
            if (!sXLGGID.Equals(""))
            {
                sSql = sSql + " and (XLXSJGBMX_XLGGID = :pXLGG1"
                            + " or XLXSJGBMX_XLGGID = :pXLGG2"
                            + " or XLXSJGBMX_XLGGID = :pXLGG3)";
                dParams["pXLGG1"] = sXLGGID;
                dParams["pXLGG2"] = sXLGGID.Replace("*", "×");
                dParams["pXLGG3"] = sXLGGID.Replace("×", "*");
            }

            // Unlike GetXLGGInfoList, the table ID is used as given: no "DEFAULT" lookup and no
            // date-derived override rows.
            sSql = sSql + " and  XLXSJGBMX_JGBID = :pJGBID";
            dParams["pJGBID"] = sJGBID;

            sSql += " order by XLXSJGBMX_XH ";

            //获取数据
            TWorkflow WF = new TWorkflow(this.tSession, new System.Web.Caching.Cache());
            TDatabase MyDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MyTSQL = new SqlBuilder(MyDB);
            MyTSQL.Clear();
            MyTSQL.Add(sSql);
            foreach (KeyValuePair<string, object> kvParam in dParams) MyTSQL.ParamByName(kvParam.Key).Value = kvParam.Value;
            System.Data.DataSet MyDataSet = MyDB.OpenDataSet(MyTSQL);

            for (int i = 0; i < MyDataSet.Tables[0].Rows.Count; i++)
            {
                XLGGInfo Xlggopinfo = new XLGGInfo();
                string[] mypx = sPX.Split(',');
                foreach (string fname in mypx)
                {
                    // Prices get the same rounding and formatting as in GetXLGGInfoList, with
                    // nBJU002 clamped the same way.
                    if (fname.Equals("CPJJ"))
                    {
                        double dValue = NumberUtils.RoundX(CMISproConvert.StrToFloat(MyDataSet.Tables[0].Rows[i][fname.Trim()].ToString().Trim()), nBJU002);
                        Xlggopinfo.GetType().GetProperty(fname.Trim()).SetValue(Xlggopinfo, XLBJDUtils.strPadRight(dValue.ToString().Trim(), nBJU002), null);
                    }
                    else
                        Xlggopinfo.GetType().GetProperty(fname.Trim()).SetValue(Xlggopinfo, MyDataSet.Tables[0].Rows[i][fname.Trim()].ToString().Trim(), null);
                }
                XLGGInfoList.Add(Xlggopinfo);
            }
            return XLGGInfoList;
        }
        /// <summary>
        /// 获取报价年月清单
        /// </summary>
        /// <returns></returns>
        public List<JGBInfo> GetJGBInfoList()
        {
            // Lists the price tables in effect now, grouped by XLXSJGB_TJYS: first every "0"
            // table, then each "1" table followed by the "2" tables that list it, and the "2"
            // tables on their own only when no "1" table exists.
            List<JGBInfo> LXLXSJGBList = new List<JGBInfo>();
            string sPX = " JGBID, JGBMC, YXQS, YXQZ ";
            bool bTJYS = false;
            string sSql = "";

            TDatabase MyDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MyTSQL = new SqlBuilder(MyDB);
            sSql += "select XLXSJGB_JGBID as JGBID, XLXSJGB_JGBMC as JGBMC, XLXSJGB_YXQS as YXQS, XLXSJGB_YXQZ as YXQZ, XLXSJGB_JGBID, XLXSJGB_TJYS, XLXSJGB_JGBIDS from XLXSJGB  ";
            // A null start date counts as 1900-01-01, so such tables always qualify; the current
            // time is embedded as text in the server's culture format.
            sSql = sSql + " where XLXSJGB_MXBH = 'JGB' and isnull(XLXSJGB_YXQS, convert(datetime, '1900-01-01')) <= '" + DateTime.Now.ToString() + "' ";
            // A non-empty XSBJ02 option limits which TJYS values are read at all.
            if (!GetOption("XSBJ02").Trim().Equals("")) sSql = sSql + " and " + CMISproDataBase.GetWhereEqual("XLXSJGB_TJYS", GetOption("XSBJ02"));
            sSql += " order by XLXSJGB_TJYS, XLXSJGB_YXQS desc, XLXSJGB_JGBID";

            MyTSQL.Clear();
            MyTSQL.Add(sSql);
            System.Data.DataSet MyDataSet = MyDB.OpenDataSet(MyTSQL);
            if (MyDataSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < MyDataSet.Tables[0].Rows.Count; i++)
                {
                    if (MyDataSet.Tables[0].Rows[i]["XLXSJGB_TJYS"].ToString().Trim().Equals("0"))
                    {
                        JGBInfo Jgbinfo = new JGBInfo();
                        string[] mypx = sPX.Split(',');
                        foreach (string fname in mypx)
                        {
                            Jgbinfo.GetType().GetProperty(fname.Trim()).SetValue(Jgbinfo, MyDataSet.Tables[0].Rows[i][fname.Trim()].ToString().Trim(), null);
                        }
                        LXLXSJGBList.Add(Jgbinfo);
                    }
                }

                for (int i = 0; i < MyDataSet.Tables[0].Rows.Count; i++)
                {
                    if (MyDataSet.Tables[0].Rows[i]["XLXSJGB_TJYS"].ToString().Trim().Equals("1"))
                    {
                        JGBInfo Jgbinfo = new JGBInfo();
                        string[] mypx = sPX.Split(',');
                        foreach (string fname in mypx)
                        {
                            Jgbinfo.GetType().GetProperty(fname.Trim()).SetValue(Jgbinfo, MyDataSet.Tables[0].Rows[i][fname.Trim()].ToString().Trim(), null);
                        }
                        LXLXSJGBList.Add(Jgbinfo);
                        bTJYS = true;

                        for (int j = 0; j < MyDataSet.Tables[0].Rows.Count; j++)
                        {
                            if (MyDataSet.Tables[0].Rows[j]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                            {
                                // Both sides are wrapped in commas so ID "A1" does not match
                                // inside ",A12,B,"; a "2" table that lists two "1" tables is added
                                // once under each.
                                if (("," + MyDataSet.Tables[0].Rows[j]["XLXSJGB_JGBIDS"].ToString().Trim() + ",").IndexOf("," + MyDataSet.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim() + ",") >= 0)
                                {
                                    Jgbinfo = new JGBInfo();
                                    mypx = sPX.Split(',');
                                    foreach (string fname in mypx)
                                    {
                                        Jgbinfo.GetType().GetProperty(fname.Trim()).SetValue(Jgbinfo, MyDataSet.Tables[0].Rows[j][fname.Trim()].ToString().Trim(), null);
                                    }
                                    LXLXSJGBList.Add(Jgbinfo);
                                }
                            }
                        }
                    }
                }

                // bTJYS is set only when a "1" table was found, so the "2" tables are never added
                // twice.
                if (!bTJYS)
                {
                    for (int i = 0; i < MyDataSet.Tables[0].Rows.Count; i++)
                    {
                        if (MyDataSet.Tables[0].Rows[i]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                        {
                            JGBInfo Jgbinfo = new JGBInfo();
                            string[] mypx = sPX.Split(',');
                            foreach (string fname in mypx)
                            {
                                Jgbinfo.GetType().GetProperty(fname.Trim()).SetValue(Jgbinfo, MyDataSet.Tables[0].Rows[i][fname.Trim()].ToString().Trim(), null);
                            }
                            LXLXSJGBList.Add(Jgbinfo);
                        }
                    }
                }
            }
            // An empty JGBInfo is added when nothing qualifies, so callers always receive at least
            // one entry.
            if (LXLXSJGBList.Count == 0)
            {
                JGBInfo Jgbinfo = new JGBInfo();
                LXLXSJGBList.Add(Jgbinfo);
            }
            return LXLXSJGBList;
        }
    }

    /// <summary>
    /// Holds one category row from GetCPYTInfoList; each property starts as an empty string and is
    /// set by name through reflection.
    /// </summary>
    public class CPYTInfo
    {
        private string _XLCPYT_CPYT = string.Empty;
        public string XLCPYT_CPYT
        {
            get { return this._XLCPYT_CPYT; }
            set { this._XLCPYT_CPYT = value; }
        }

        private string _XLCPYT_CPYTMC = string.Empty;
        public string XLCPYT_CPYTMC
        {
            get { return this._XLCPYT_CPYTMC; }
            set { this._XLCPYT_CPYTMC = value; }
        }

        private string _APPCJSXFS = string.Empty;
        public string APPCJSXFS
        {
            get { return this._APPCJSXFS; }
            set { this._APPCJSXFS = value; }
        }

        private string _DJBJ = string.Empty;
        public string DJBJ
        {
            get { return this._DJBJ; }
            set { this._DJBJ = value; }
        }
    }


    /// <summary>
    /// Holds one model row from GetXLXHInfoList; its property names must match the names
    /// GetXLXHInfoList passes to GetProperty.
    /// </summary>
    public class ModelInfo
    {
        private string _XLXHB_XLXHID = string.Empty;
        public string XLXHB_XLXHID
        {
            get { return this._XLXHB_XLXHID; }
            set { this._XLXHB_XLXHID = value; }
        }

        private string _XLXSBJXHML_DYDJID = string.Empty;
        public string XLXSBJXHML_DYDJID
        {
            get { return this._XLXSBJXHML_DYDJID; }
            set { this._XLXSBJXHML_DYDJID = value; }
        }

        private string _XLXHB_XLXHMC = string.Empty;
        public string XLXHB_XLXHMC
        {
            get { return this._XLXHB_XLXHMC; }
            set { this._XLXHB_XLXHMC = value; }
        }
    }
}
