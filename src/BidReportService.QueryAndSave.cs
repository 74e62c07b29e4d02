/*
 * Builds the SQL that the BOBase base runs to list, count, insert and update quote rows in
 * XLXSBJD, and prepares each record before it is saved. PreQuerySQL starts with a wide select over
 * many joined tables. It then appends the caller's condition, filters read from the named query
 * fields, option-driven scopes and an order clause. The same filter text is reused in the count
 * query so that totals match the list. PreInsertSQL and PreUpdateSQL register statements with
 * named parameters. BeforeSaveAction stamps the maintainer, resolves the region, gets a workflow
 * id and quote number on insert, and picks the material price table id.
 */
using System;
using System.Text;
using System.Web;

using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Lib;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.Lib;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Utility;


namespace BraraRia.CableSalesQuote
{
	/// <summary>
    /// <para>报价单</para>
	/// </summary>
    public partial class BidReportService : BOBase
    {
        /// <summary>
        /// The list filters, option scopes and count query are only added when maxRecords is above
        /// 1. With 0 or 1, only sCondition restricts the rows, and the order clause is still
        /// appended.
        /// </summary>
        protected override void PreQuerySQL(int maxRecords, string sCondition)
        {
            base.PreQuerySQL(maxRecords, sCondition);

            // Columns selected as constant ' ' or 'N' literals are placeholders with fixed names,
            // so every row carries those fields even though no table supplies them.
            QueryFunctionSQL.Add("       XLXSBJD_BJDID,XLXSBJD_BJFLID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ,XLXSBJD_SYDWID,XLXSBJD_XSBMID,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_XXDZ,XLXSBJD_SQR,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_CZJSXY,XLXSBJD_TXY, ");
            // XSYGSBM is empty when the salesperson's department name is null or blank. Otherwise
            // it is the trimmed department id, a '|' and the name, for example "D01 " and "Sales"
            // give "D01|Sales". XSYLXFS takes XSY_SJ unless it is blank, and then falls back to
            // XSY_DH.
            QueryFunctionSQL.Add("       XLXSBJFL_BJFLMC as BJFL,GS_GSMC as XSDWMC, B.BM_MC as BJGSBMMC,XSY_ZJM as XSYZJM,case when ISNULL(A.BM_MC,' ') = ' ' then '' else rtrim(A.BM_BMID) || '|' || A.BM_MC end as XSYGSBM,case when isnull(XSY_SJ,' ') <> ' ' then isnull(XSY_SJ,' ') else isnull(XSY_DH,' ') end as XSYLXFS,  ");
            // BJMXSL is a correlated count of the detail rows in XLXSBJDMX that carry this quote's
            // id.
            QueryFunctionSQL.Add("       (select count(XLXSBJDMX_BJDID) as SL from  XLXSBJDMX where 1 = 1 and XLXSBJDMX_BJDID =XLXSBJD_BJDID) as BJMXSL,'' as KHLY,'' as XMLY,'' as QYXSHT,'' as FJSCLX,");
            // A null request time is folded into the 1900-01-01 sentinel, so YLDZ is 'Y' only when
            // the chosen XLXSBJYLZD row has a real XLXSBJYLZD_SQSJ.
            QueryFunctionSQL.Add("       case when isnull(XLXSBJYLZD_SQSJ,convert(datetime,'1900-01-01 00:00:00')) = convert(datetime,'1900-01-01 00:00:00') then 'N' else 'Y' end as YLDZ ,XLXSBJYLZD_SQSJ,XLXSBJYLZD_WCSJ,'结束' as YLZDLC,XLXSBJD_XZQHID,");
            // C is the quote's own region and D is its parent. When the parent id is '86', C is
            // treated as the province and the city fields are blank. Otherwise D gives the
            // province and C gives the city.
            QueryFunctionSQL.Add("       case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then C.XZQH_XZQHID else D.XZQH_XZQHID end as SFID,case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then ' ' else C.XZQH_XZQHID end as CSID,");
            QueryFunctionSQL.Add("       case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then C.XZQH_PROVINCE else D.XZQH_PROVINCE end as SFMC,case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then ' ' else  C.XZQH_CITY end as CSMC,'N' as QYXZQY,'N' as XZQYBH,XLXSBJD_LBXSFJXX,");
            QueryFunctionSQL.Add("       XLXSBJD_ZJE, ' ' as XLXSBJD_BJZJE, ' ' as XLXSBJD_ZDXJZJE ,XLXSBJD_ZDXJJCL as ZDXJJCL,' ' as XLXSBJD_ZDXJJCL,' ' as XLXSBJD_CPJJJE,XLXSBJD_LRL, ' ' as XLXSBJD_BJJCL,XLXSBJD_FKQXNR,'N' as QYBJDJC,XLXSBJD_JZBJHS,' ' as XSTLJ,' ' as TJ,' ' as LJ,' ' as TZL,' ' as LZL,XLXSBJD_TJ,XLXSBJD_LJ,");
            QueryFunctionSQL.Add("       'N' as MRDYYS,XLXSBJD_WHRID as WHRID, XLXSBJD_WHR as WHR, XLXSBJD_WHSJ as WHSJ, XLXSBJD_DOCGRPID as DOCGRPID, convert(float,XLXSBJD_FJS) as FJS,  ");
            QueryFunctionSQL.Add("       XLXSBJD_WFID as WFID, XLXSBJD_WPID as WPID, XLXSBJD_WFINST as WFINST, XLXSBJD_WFAWAITER as WFAWAITER, XLXSBJD_WFHANDLER as WFHANDLER, XLXSBJD_ACTNAME as ACTNAME,'N' as ExistFJXX, ");
            QueryFunctionSQL.Add("       ' ' as BJBM,'Y' as XSZJE,'N' as XSZDXJ,'N' as XSZDXJJCL,' ' as JGBBJBM,'Y' as XSJGBBJ,'N' as XSBJJCL,'Y' as XSDCPDF, ");
            QueryFunctionSQL.Add("       XLXSBJKZXX_KZZF01 as KZZF01, XLXSBJKZXX_KZZF02 as KZZF02, XLXSBJKZXX_KZZF03 as KZZF03, XLXSBJKZXX_KZZF04 as KZZF04, XLXSBJKZXX_KZZF05 as KZZF05, ");
            QueryFunctionSQL.Add("       XLXSBJKZXX_KZZF06 as KZZF06, XLXSBJKZXX_KZZF07 as KZZF07, XLXSBJKZXX_KZZF08 as KZZF08, XLXSBJKZXX_KZZF09 as KZZF09, XLXSBJKZXX_KZZF10 as KZZF10, ");
            QueryFunctionSQL.Add("       XLXSBJKZXX_KZSZ01 as KZSZ01, XLXSBJKZXX_KZSZ02 as KZSZ02, XLXSBJKZXX_KZSZ03 as KZSZ03, XLXSBJKZXX_KZSZ04 as KZSZ04, XLXSBJKZXX_KZSZ05 as KZSZ05,");
            QueryFunctionSQL.Add("       XLXSBJKZXX_KZRQ01 as KZRQ01, XLXSBJKZXX_KZRQ02 as KZRQ02, XLXSBJKZXX_KZRQ03 as KZRQ03, XLXSBJKZXX_KZRQ04 as KZRQ04, XLXSBJKZXX_KZRQ05 as KZRQ05,");
            QueryFunctionSQL.Add("       XLXSBJKZXX_KZWB01 as KZWB01, XLXSBJKZXX_KZWB02 as KZWB02, XLXSBJKZXX_KZWB03 as KZWB03, XLXSBJKZXX_KZWB04 as KZWB04, XLXSBJKZXX_KZWB05 as KZWB05 ");
            QueryFunctionSQL.Add("  from XLXSBJD ");
            QueryFunctionSQL.Add("  left join XLXSBJFL on XLXSBJFL_BJFLID = XLXSBJD_BJFLID");
            QueryFunctionSQL.Add("  left join XSY on XSY_TXY = XLXSBJD_TXY");
            QueryFunctionSQL.Add("  left join BM A on A.BM_BMID = XSY_BMID");
            QueryFunctionSQL.Add("  left join BM B on B.BM_BMID = XLXSBJD_XSBMID");
            QueryFunctionSQL.Add("  left join GS on GS_SYDWID = XLXSBJD_SYDWID");
            QueryFunctionSQL.Add("  left join KH on KH_KHID = XLXSBJD_KHID");
            // The derived table keeps only the smallest XLXSBJYLZD_SQDH per quote, and the join on
            // that number brings back a single request row. A quote with several requests
            // therefore still appears once.
            QueryFunctionSQL.Add("  left join (select min(XLXSBJYLZD_SQDH) as YLZDSQDH,XLXSBJYLZD_BJDID from XLXSBJYLZD where 1=1 group by XLXSBJYLZD_BJDID  ) YLZDSQ ");
            QueryFunctionSQL.Add("  on XLXSBJYLZD_BJDID = XLXSBJD_BJDID ");
            QueryFunctionSQL.Add("  left join XLXSBJYLZD on XLXSBJYLZD_SQDH = YLZDSQDH ");
            QueryFunctionSQL.Add("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID ");
            QueryFunctionSQL.Add("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID ");
            QueryFunctionSQL.Add("  left join XLXSBJKZXX on XLXSBJKZXX_BJDID = XLXSBJD_BJDID ");
            // The latest WFLOG_AEND is taken per workflow id and instance, giving at most one row
            // per quote. It is used only for ordering.
            QueryFunctionSQL.Add("  left join (select WFLOG_WFID, WFLOG_WFINST, max(WFLOG_AEND) as WFLOG_MAX_AEND from WFLOG group by WFLOG_WFID, WFLOG_WFINST) WFLOG_AEND_M ");
            QueryFunctionSQL.Add("    on WFLOG_AEND_M.WFLOG_WFID = XLXSBJD_WFID and WFLOG_AEND_M.WFLOG_WFINST = XLXSBJD_WFINST ");
            // Only quotes whose XLXSBJD_YWLX is null or blank are listed. Because the clause
            // already has a where, sCondition and every later filter must start with "and" or be
            // empty.
            QueryFunctionSQL.Add(" where 1=1 and isnull(XLXSBJD_YWLX,' ') = ' '");

            // The caller's condition is appended before the filters collected in the builder.
            QueryFunctionSQL.Add(sCondition);

            // The builder holds the extra filters, and its text is added to both the list query
            // and the count query.
            StringBuilder builder = new StringBuilder();

            if (maxRecords > 1)
            {

                // SW picks the workflow view. "W" keeps rows waiting for the current user through
                // the workflow agent clause. "H" keeps rows whose handler list contains the user.
                // "A" or any other value adds nothing.
                switch (base.CurNameQuery.FieldByName("SW").Value.Trim())
                {
                    case "W":
                        builder.AppendLine("\r\n and " + _curWorkFlow.GetWhereAgent("XLXSBJ_BJD", tSession.UserId, "XLXSBJD_WFAWAITER", "XLXSBJD_WFID", "XLXSBJD_WPID"));

                        break;
                    case "H":
                        builder.AppendLine("\r\n and XLXSBJD_WFHANDLER LIKE :XLXSBJD_WFHANDLER ");
                        // Wrapping the id in commas means user "12" matches only an entry written
                        // as ",12," inside the handler text, and not "123".
                        Param.Add("XLXSBJD_WFHANDLER", "%," + tSession.UserId + ",%");
                        break;
                    case "A":
                        break;

                }
                string wfid;
                // When option GTMAF001 is blank, rows from every workflow id are listed.
                wfid = base.GetOption("GTMAF001");
                if (!wfid.Trim().Equals(""))
                    builder.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_WFID", wfid));

                // This uses the same comma-delimited pattern as the handler filter, applied to
                // XLXSBJD_WFAWAITER with the WFAWAITER value.
                if (!string.IsNullOrEmpty(base.CurNameQuery.FieldByName("WFAWAITER").Value.Trim()))
                {
                    builder.AppendLine(" \r\n and XLXSBJD_WFAWAITER like :pWFAWITER  ");
                    Param.Add("pWFAWITER", string.Format("%,{0},%", base.CurNameQuery.FieldByName("WFAWAITER").Value.Trim()));
                }

                if (!string.IsNullOrEmpty(base.CurNameQuery.FieldByName("STATE").Value.Trim()))
                {
                    // STATE must equal the workflow position id exactly.
                    builder.AppendLine("\r\n and " + CMISproDataBase.GetWhereEqual("XLXSBJD_WPID", base.CurNameQuery.FieldByName("STATE").Value.Trim()));
                }

                if (!base.CurNameQuery.FieldByName("XHDW").Value.Trim().Equals(""))
                {
                    // The count query reuses this builder text, so it joins GS and KH as the list
                    // query does.
                    builder.AppendLine("\r\n and (GS_GSMC like :pXHDW or KH_MC like :pXHDW) ");
                    // A single XHDW text matches as a substring of either the company name or the
                    // customer name.
                    Param.Add("pXHDW", "%" + base.CurNameQuery.FieldByName("XHDW").Value.Trim() + "%");
                }

                if (!base.CurNameQuery.FieldByName("TXY").Value.Trim().Equals(""))
                {
                    // The TXY match is exact, unlike the customer and project filters, which match
                    // substrings.
                    builder.AppendLine("\r\n and (XLXSBJD_TXY = :pTXY) ");
                    Param.Add("pTXY", base.CurNameQuery.FieldByName("TXY").Value.Trim());
                }

                if (!base.CurNameQuery.FieldByName("KH").Value.Trim().Equals(""))
                {
                    builder.AppendLine("\r\n and (XLXSBJD_KH like :pKH) ");
                    Param.Add("pKH", "%" + base.CurNameQuery.FieldByName("KH").Value.Trim() + "%");
                }

                if (!base.CurNameQuery.FieldByName("XM").Value.Trim().Equals(""))
                {
                    builder.AppendLine("\r\n and (XLXSBJD_XMMC like :pXM) ");
                    Param.Add("pXM", "%" + base.CurNameQuery.FieldByName("XM").Value.Trim() + "%");
                }

                if (!base.CurNameQuery.FieldByName("BJDID").Value.Trim().Equals(""))
                {
                    // The quote number matches as a substring, so "0061" finds any id that
                    // contains it.
                    builder.AppendLine("\r\n and XLXSBJD_BJDID like :pBJDID ");
                    Param.Add("pBJDID", "%" + base.CurNameQuery.FieldByName("BJDID").Value.Trim() + "%");
                }

                if (!base.CurNameQuery.FieldByName("SQR").Value.Trim().Equals(""))
                {
                    // The single SQR text is bound twice, so it can match either XLXSBJD_SQR or
                    // XLXSBJD_SQRGH. Null values are turned into ' ' first.
                    builder.AppendLine("\r\n and (isnull(XLXSBJD_SQR,' ') like :pSQRXM or isnull(XLXSBJD_SQRGH,' ') like :pSQRGH) ");
                    string strSQR = "%" + base.CurNameQuery.FieldByName("SQR").Value.Trim() + "%";
                    Param.Add("pSQRXM", strSQR);
                    Param.Add("pSQRGH", strSQR);
                }

                if (!base.CurNameQuery.FieldByName("BJFLID").Value.Trim().Equals(""))
                {
                    // The quote category must match exactly.
                    builder.AppendLine("\r\n and XLXSBJD_BJFLID = :pBJFLID ");
                    Param.Add("pBJFLID", base.CurNameQuery.FieldByName("BJFLID").Value.Trim());
                }

                // The date range on XLXSBJD_BJRQ comes from the BJRQS and BJRQZ fields, both
                // passed as strings.
                builder.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", base.CurNameQuery.FieldByName("BJRQS").Value.ToString().Trim(), base.CurNameQuery.FieldByName("BJRQZ").Value.ToString().Trim(), DateTimeType.StringType, DateTimeType.StringType));

                //设置有报价部门用于判断是否为该部门录入
                string bjFL = base.GetOption("BJU012");
                // Each of the three option scopes keeps rows whose column equals the option value
                // or is blank. For example, with BJU012 set to "F1", rows with category "F1" or no
                // category remain.
                if (!bjFL.Equals(""))
                {
                    builder.AppendLine("\r\n and ( " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", bjFL));
                    builder.AppendLine("      or isnull(XLXSBJD_BJFLID, ' ') = ' ')");
                }

                string gsBM = base.GetOption("KZZXU003");
                if (!gsBM.Equals(""))
                {
                    builder.AppendLine("\r\n and ( " + CMISproDataBase.GetWhereEqual("XLXSBJD_SYDWID", gsBM));
                    builder.AppendLine("      or isnull(XLXSBJD_SYDWID, ' ') = ' ')");
                }

                string bjBM = base.GetOption("HJU006");
                if (!bjBM.Equals(""))
                {
                    builder.AppendLine("\r\n and ( " + CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", bjBM));
                    builder.AppendLine("      or isnull(XLXSBJD_XSBMID, ' ') = ' ')");
                }
            }

            string sOrderBy = "";
            // PXFS "报价单号" sorts by quote id. Any other value sorts by the latest workflow log end,
            // newest first, with the quote id breaking ties. Null ends count as 1900, so those
            // rows come last.
            if (base.CurNameQuery.FieldByName("PXFS").Value.Trim().Equals("报价单号"))
            {
                sOrderBy += " order by XLXSBJD_BJDID ";
            }
            else
            {
                sOrderBy += " order by isnull(WFLOG_MAX_AEND, convert(datetime,'1900-01-01 00:00:00')) DESC, XLXSBJD_BJDID ";
            }

            // The builder filters go after sCondition, and the order clause stays last.
            QueryFunctionSQL.Add(builder.ToString());

            QueryFunctionSQL.Add(sOrderBy);

            if (maxRecords > 1)
            {
                // The count query joins only the tables that the shared filters use. A new builder
                // filter on the region, request or workflow log tables would need its join added
                // here too.
                QueryCountSQL.Add("  from XLXSBJD ");
                QueryCountSQL.Add("  left join XLXSBJFL on XLXSBJFL_BJFLID = XLXSBJD_BJFLID");
                QueryCountSQL.Add("  left join XSY on XSY_TXY = XLXSBJD_TXY");
                QueryCountSQL.Add("  left join BM A on A.BM_BMID = XSY_BMID");
                QueryCountSQL.Add("  left join BM B on B.BM_BMID = XLXSBJD_XSBMID");
                QueryCountSQL.Add("  left join GS on GS_SYDWID = XLXSBJD_SYDWID");
                QueryCountSQL.Add("  left join KH on KH_KHID = XLXSBJD_KHID");
                QueryCountSQL.Add(" where 1=1 and isnull(XLXSBJD_YWLX,' ') = ' ' ");
                QueryCountSQL.Add(sCondition);
                QueryCountSQL.Add(builder.ToString());
            }

            // aField names the output fields by their select aliases, such as BJFL, WHR and
            // KZZF01, rather than by their source columns.
            aField = new string[] { 
                    "XLXSBJD_BJDID", "XLXSBJD_BJFLID", "XLXSBJD_JGBID","XLXSBJD_CLHQJGBID", "XLXSBJD_BJRQ", "XLXSBJD_SYDWID", "XLXSBJD_XSBMID", "XLXSBJD_KH", 
                    "XLXSBJD_XMMC","XLXSBJD_XXDZ", "XLXSBJD_SQR", "XLXSBJD_FKSM", "XLXSBJD_BZ","XLXSBJD_CZJSXY","XLXSBJD_TXY", "BJFL", "XSDWMC", "BJGSBMMC", "XSYZJM", "XSYGSBM", 
                    "XSYLXFS", "BJMXSL","KHLY","XMLY","QYXSHT","YLDZ","XLXSBJYLZD_SQSJ","XLXSBJYLZD_WCSJ","YLZDLC","XLXSBJD_XZQHID", 
                    "SFID","SFMC","CSID","CSMC","QYXZQY","XZQYBH","XLXSBJD_LBXSFJXX","XLXSBJD_BJZJE", 
                    "XLXSBJD_ZDXJZJE", "XLXSBJD_ZDXJJCL","XLXSBJD_CPJJJE","XLXSBJD_BJJCL","XLXSBJD_FKQXNR","QYBJDJC","QYXSHT","FJSCLX",
                    "XLXSBJD_JZBJHS","XSTLJ","TJ","LJ","TZL","LZL", "MRDYYS", "DOCGRPID", "FJS", 
                    "WHRID", "WHR", "WHSJ", "WFID", "WFINST", "WPID","WFAWAITER","WFHANDLER","ACTNAME", "ExistFJXX",
                    "BJBM", "XSZJE", "XSZDXJ", "XSZDXJJCL", "JGBBJBM", "XSJGBBJ", "XSBJJCL","XSDCPDF",
                    "KZZF01","KZZF02","KZZF03","KZZF04","KZZF05","KZZF06","KZZF07","KZZF08","KZZF09","KZZF10",
                    "KZSZ01","KZSZ02","KZSZ03","KZSZ04","KZSZ05","KZRQ01","KZRQ02","KZRQ03","KZRQ04","KZRQ05",
                    "KZWB01","KZWB02","KZWB03","KZWB04","KZWB05"   
                    };
        }

        /// <summary>
        /// The insert writes 15 XLXSBJD_ columns plus 5 maintenance and document columns. The
        /// latter are bound to the unprefixed names WHRID, WHR, WHSJ, DOCGRPID and FJS. Workflow
        /// columns and XLXSBJD_SQR are not written here.
        /// </summary>
        protected override void PreInsertSQL()
        {
            base.PreInsertSQL();

            //设置插入SQL语句
            string strInsertSQL = @"INSERT INTO XLXSBJD(XLXSBJD_BJDID,XLXSBJD_BJFLID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ,XLXSBJD_SYDWID,XLXSBJD_XSBMID,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_XXDZ,XLXSBJD_FKSM,XLXSBJD_BZ,XLXSBJD_CZJSXY,XLXSBJD_TXY,XLXSBJD_XZQHID, 
                 XLXSBJD_WHRID, XLXSBJD_WHR, XLXSBJD_WHSJ, XLXSBJD_DOCGRPID, XLXSBJD_FJS) 
VALUES(:XLXSBJD_BJDID,:XLXSBJD_BJFLID, :XLXSBJD_JGBID,:XLXSBJD_CLHQJGBID, :XLXSBJD_BJRQ,:XLXSBJD_SYDWID,:XLXSBJD_XSBMID,:XLXSBJD_KH,:XLXSBJD_XMMC,:XLXSBJD_XXDZ,:XLXSBJD_FKSM,:XLXSBJD_BZ,:XLXSBJD_CZJSXY,:XLXSBJD_TXY,:XLXSBJD_XZQHID, 
       :WHRID, :WHR, :WHSJ, :DOCGRPID, :FJS) 
";
            InsertSQL.Add(strInsertSQL);
        }

        /// <summary>
        /// XLXSBJD_BJDID is both set and used as the key. Both uses bind to the same
        /// :XLXSBJD_BJDID, so an edit rewrites the row in place under its current number.
        /// </summary>
        protected override void PreUpdateSQL()
        {
            base.PreUpdateSQL();

            //设置更新SQL语句
            string strUpdateSQL = "";
            strUpdateSQL = @"UPDATE XLXSBJD SET XLXSBJD_BJDID=:XLXSBJD_BJDID,XLXSBJD_BJFLID=:XLXSBJD_BJFLID, XLXSBJD_JGBID=:XLXSBJD_JGBID,XLXSBJD_CLHQJGBID=:XLXSBJD_CLHQJGBID, XLXSBJD_BJRQ=:XLXSBJD_BJRQ,XLXSBJD_XZQHID=:XLXSBJD_XZQHID,  
      XLXSBJD_SYDWID=:XLXSBJD_SYDWID,XLXSBJD_XSBMID=:XLXSBJD_XSBMID,XLXSBJD_KH=:XLXSBJD_KH,XLXSBJD_XMMC=:XLXSBJD_XMMC,XLXSBJD_XXDZ=:XLXSBJD_XXDZ,XLXSBJD_FKSM=:XLXSBJD_FKSM,  
      XLXSBJD_BZ=:XLXSBJD_BZ,XLXSBJD_CZJSXY=:XLXSBJD_CZJSXY,XLXSBJD_TXY=:XLXSBJD_TXY, 
      XLXSBJD_WHRID=:WHRID, XLXSBJD_WHR=:WHR, XLXSBJD_WHSJ=:WHSJ, XLXSBJD_DOCGRPID=:DOCGRPID, XLXSBJD_FJS=:FJS  
WHERE XLXSBJD_BJDID = :XLXSBJD_BJDID  
";


            UpdateSQL.Add(strUpdateSQL);
        }


        /// <summary>
        /// Runs before each save: stamps the maintainer, resolves the region, and on insert
        /// assigns the workflow and generates a new quote number. Returning false stops the save
        /// and leaves the reason in StateMessage.
        /// </summary>
        protected override bool BeforeSaveAction()
        {
            // Every save, whether insert or update, overwrites the maintainer name, id and time.
            // The time is stored as DateTime.Now rendered to a string.
            CurMO.WHR = tSession.UserName;
            CurMO.WHRID = tSession.UserId;
            CurMO.WHSJ = System.DateTime.Now.ToString();
            // The city id takes priority, then the province id, and otherwise the region is blank.
            // For example, an empty CSID with SFID "32" gives AdminDistrictId "32".
            if (!((XSYBJSPModel)CurMO).CSID.Trim().Equals(""))
                ((XSYBJSPModel)CurMO).AdminDistrictId = ((XSYBJSPModel)CurMO).CSID;
            else if (!((XSYBJSPModel)CurMO).SFID.Trim().Equals(""))
                ((XSYBJSPModel)CurMO).AdminDistrictId = ((XSYBJSPModel)CurMO).SFID;
            else
                ((XSYBJSPModel)CurMO).AdminDistrictId = "";

            // Only an insert gets a fresh quote number: the UPDATE sets XLXSBJD_BJDID and also
            // filters on :XLXSBJD_BJDID, so an edit keeps the stored number.
            if (ControlState == TControlState.Add)
            {
                // The workflow object takes the current logic context's RefUmId before GetWFID is
                // called, so that the id is looked up for that context.
                TLogicContext context = TLogicContext.Current;
                _curWorkFlow.UMID = context.RefUmId;
                CurMO.WFID = _curWorkFlow.GetWFID("XLXSBJ_BJD");

                
                string strXZQHID = string.Empty;
                // The region goes into number generation only when RegionCode is "Y", and the
                // category only when getBJFLBMYS returns "Y". The company id is always passed.
                if (((XSYBJSPModel)CurMO).RegionCode.Equals("Y"))
                {
                    strXZQHID = ((XSYBJSPModel)CurMO).AdminDistrictId;
                }

                string strBJFLID = string.Empty;
                if (getBJFLBMYS().Equals("Y"))
                {
                    strBJFLID = ((XSYBJSPModel)CurMO).XLXSBJD_BJFLID;
                }

                string strGSBM = ((XSYBJSPModel)CurMO).XLXSBJD_SYDWID;
                

                string errMsg = string.Empty;
                string strBJDBH = string.Empty;
                // GetBJDID fills either strBJDBH or errMsg. A non-empty errMsg stops the save
                // before a number is assigned, and its text is placed in StateMessage.
                XLBJDUtils.GetBJDID(strXZQHID, strBJFLID, strGSBM, 100860061, ref strBJDBH, ref errMsg);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    StateMessage.Message = errMsg;
                    return false;
                }
                ((XSYBJSPModel)CurMO).XLXSBJD_BJDID = strBJDBH;    //生成 报价单号
            }

            //修改批复费目的处理
            if (CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='" + (((XSYBJSPModel)CurMO).XLXSBJD_BJFLID ?? "").Replace("'", "''") + "'"))
            {
                ((XSYBJSPModel)CurMO).XLXSBJD_CLHQJGBID = "ZZZZZZZZ";
            }
            else
            {
                ((XSYBJSPModel)CurMO).XLXSBJD_CLHQJGBID = ((XSYBJSPModel)CurMO).XLXSBJD_JGBID;
            }
     
            // The base check runs last, after the stamps, number and price table id are set, and
            // its result decides whether the save goes ahead.
            return base.BeforeSaveAction();
        }
    }
}
