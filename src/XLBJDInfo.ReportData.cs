/*
 * Builds a printable cable sales quote by filling a stored report template with one quote's header
 * and line-item data. GetBBNR drives the flow: it loads a template blob from BBYS, unpacks it as
 * zlib or zip depending on its header bytes, then calls GetQuoteItemsDataSet and GetQuoteDataSet
 * for the same quote ID and registers both results with a TReportComClass before rendering. IsZlib
 * picks the decompressor. ReportOnUnknownFunction is hooked into the report so that function names
 * the report engine cannot resolve get default context variables first and then go to an inherited
 * overload.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using System.Data;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MODEL.Dialog;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Exprs;
    using BraraRia.N_MISPRO.Sql.ast;
    using System.Text;
    using BraraRia.N_COMPRESS;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;

    public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
    {
        /// <summary>
        /// Returns every line item of quote sBJDID in one table, ordered by display sequence
        /// XLXSBJDMX_XSSX and then item number XLXSBJDMX_XH through the RNum row number. Besides
        /// the raw columns it adds derived flag and lookup columns that a report or grid can use
        /// directly.
        /// </summary>
        public static DataSet GetQuoteItemsDataSet(string sBJDID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            // The same named parameter is used twice, in the YLZDMX subquery and in the outer
            // filter, so one assignment limits both. HasCPMLID takes the catalogue ID matched on
            // the item's voltage grade (alias A) and falls back to the entry with a blank voltage
            // grade (alias B); it is a single space when neither exists, otherwise "id|name".
            // TZHDJ is amount divided by quantity, so 1200 over 300 gives 4, and it is 0 when the
            // quantity is 0 so the division never runs. HasYLDZSQ is 'N' for WPID '0060' or 'ZZZZ'
            // with BZDBZ 'Y', and 'Y' for any other linked request row.
            tsql.Add(@"select XLXSBJDMX_BJDID,XLXSBJDMX_XH, OLD_XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLBZ_XLBZMS,XLXSBJDMX_DYDJID,
                 XLXSBJDMX_XLYSID,XLXSBJDMX_WLID, XLXSBJDMX_CPMLMC,HasCPMLID,XLXSBJDMX_BJCP,XLWLXX,
                 XLXSBJDMX_WGCPBZ,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCB,XLXSBJDMX_JGBJJ,XLXSBJDMX_JGBBJ,
                 TZYZ_BJ01,TZYZ_BJ02,TZYZ_BJ03,TZYZ_BJ04,TZYZ_BJ05,TZYZ_BJ06,TZYZ_BJ07,TZYZ_BJ08,TZYZ_BJ09,TZYZ_BJ10,
                 TZYZ_BJ11,TZYZ_BJ12,TZYZ_BJ13,TZYZ_BJ14,TZYZ_BJ15,TZYZ_BJ16,TZYZ_BJ17,TZYZ_BJ18,TZYZ_BJ19,TZYZ_BJ20,
                 XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE,
                 TZHDJ, XLXSBJDMX_CLZL,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,
                 XLXSBJDMX_BZ,XLXSBJDMX_BJCPSD,XLXSBJDMX_BJSDBZ,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_WHRID,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ, 
                 HasCLQD,HasYLDZSQ,UpdJJYZList,XLXSBJDMX_BJLY,XLXSBJDMX_BJTJCZ,'N' as PFYSQKBZ,HasFDJL 
                 from
                 (select ROW_NUMBER()over(order by XLXSBJDMX_XSSX,XLXSBJDMX_XH) as RNum,
                        XLXSBJDMX_BJDID,XLXSBJDMX_XH, XLXSBJDMX_XH as OLD_XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, 
                 rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC)  as XLXSBJDMX_XLBZID,XLBZ_XLBZMS,XLXSBJDMX_DYDJID,
                 rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC)  as XLXSBJDMX_XLYSID,XLXSBJDMX_WLID, XLXSBJDMX_CPMLMC, 
                 case 
                       (case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end)  
                       when ' ' then ' ' else  
                   rtrim(case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end)  || '|'|| rtrim(XLXSCPML_CPMLMC) end as HasCPMLID, 
                 XLXSBJDMX_BJCP,' ' as XLWLXX,
                 ISNULL(XLXSBJDMX_WGCPBZ,'N') as XLXSBJDMX_WGCPBZ,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCB,XLXSBJDMX_JGBJJ,XLXSBJDMX_JGBBJ,
                 XLXSBJDYZZ0_YZZ01 as TZYZ_BJ01,XLXSBJDYZZ0_YZZ02 as TZYZ_BJ02,XLXSBJDYZZ0_YZZ03 as TZYZ_BJ03,XLXSBJDYZZ0_YZZ04 as TZYZ_BJ04,XLXSBJDYZZ0_YZZ05 as TZYZ_BJ05,
                 XLXSBJDYZZ0_YZZ06 as TZYZ_BJ06,XLXSBJDYZZ0_YZZ07 as TZYZ_BJ07,XLXSBJDYZZ0_YZZ08 as TZYZ_BJ08,XLXSBJDYZZ0_YZZ09 as TZYZ_BJ09,XLXSBJDYZZ0_YZZ10 as TZYZ_BJ10,
                 XLXSBJDYZZ0_YZZ11 as TZYZ_BJ11,XLXSBJDYZZ0_YZZ12 as TZYZ_BJ12,XLXSBJDYZZ0_YZZ13 as TZYZ_BJ13,XLXSBJDYZZ0_YZZ14 as TZYZ_BJ14,XLXSBJDYZZ0_YZZ15 as TZYZ_BJ15,
                 XLXSBJDYZZ0_YZZ16 as TZYZ_BJ16,XLXSBJDYZZ0_YZZ17 as TZYZ_BJ17,XLXSBJDYZZ0_YZZ18 as TZYZ_BJ18,XLXSBJDYZZ0_YZZ19 as TZYZ_BJ19,XLXSBJDYZZ0_YZZ20 as TZYZ_BJ20,
                 XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE,
                 case when XLXSBJDMX_BJSL=0 then 0 else RoundFix(XLXSBJDMX_BJJE/XLXSBJDMX_BJSL,14) end as TZHDJ, XLXSBJDMX_CLZL,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,
                 XLXSBJDMX_ZDXJ,XLXSBJDMX_ZDXJJCL,
                 XLXSBJDMX_BZ,XLXSBJDMX_BJCPSD,XLXSBJDMX_BJSDBZ,XLXSBJDMX_CLCBJCLSDBZ,XLXSBJDMX_WHRID,XLXSBJDMX_WHR,XLXSBJDMX_WHSJ, 
                 case when isnull(XLXSCLQD_WPID,' ')='ZZZZ' then 'Y' else 'N' end as HasCLQD, 
                   case when ((ISNULL(XLXSBJYLZD_WPID,' ')= '0060' or ISNULL(XLXSBJYLZD_WPID,' ')= 'ZZZZ') and isnull(XLXSBJYLZDMX_BZDBZ,'N') ='Y' and isnull(XLXSBJYLZDMX_BJDXH,0) <> 0) then 'N' 
                        when (ISNULL(XLXSBJYLZD_WPID,' ')<> ' ' and isnull(XLXSBJYLZDMX_BJDXH,0) <> 0) then 'Y' 
                               else 'N' end as HasYLDZSQ, 
                 case when isnull(XLXSJGB_MXBH,' ')='JGB' then ' ' else rtrim(convert(char,XLXSBJDJJYZ_YZZ01))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ02))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ03))
                      ||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ04))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ05))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ06))
                      ||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ07))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ08))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ09))
                      ||'|'||rtrim(convert(char,XLXSBJDJJYZ_YZZ10))||'|'||rtrim(convert(char,XLXSBJDJJYZ_YSJDZ)) end as UpdJJYZList,XLXSBJDMX_BJLY,XLXSBJDMX_BJTJCZ,case when isnull(XLXSBJDMXFD_BJDID,' ') = ' ' then 'N' else 'Y' end as HasFDJL
                 from XLXSBJDMX 
                 left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  
                 left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  
                 left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH 
                 left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID=XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH=XLXSBJDMX_XH 
                 left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID
                 left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID
                 left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ')
                 left join ( select XLXSBJYLZD_BJDID,XLXSBJYLZD_SQDH,XLXSBJYLZD_WPID,XLXSBJYLZDMX_BJDXH,XLXSBJYLZDMX_BZDBZ
                 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH where XLXSBJYLZD_BJDID = :XLXSBJDMX_BJDID ) YLZDMX on XLXSBJYLZD_BJDID = XLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH  
                 left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  
                 left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' '   
                 left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end  
                 left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH 
                 where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ) BJD where 1=1 order by RNum ");
            // Binds the quote ID to both uses of :XLXSBJDMX_BJDID in the query text.
            tsql.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
            return db.OpenDataSet(tsql);
        }
        /// <summary>
        /// Reads the quote header row of sBJDID from XLXSBJD. An ID with no header gives an empty
        /// table, which GetBBNR handles by not registering the header data.
        /// </summary>
        public static DataSet GetQuoteDataSet(string sBJDID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Add(@" select XLXSBJD_BJDID, XLXSBJD_JGBID,XLXSBJD_CLHQJGBID, XLXSBJD_BJFLID, XLXSBJD_KHID, XLXSBJD_XSQYID, XLXSBJD_WPID,XLXSBJD_SYDWID, XLXSBJD_BJRQ, XLXSBJD_XSJLMC,
                       XLXSBJD_TXY, XLXSBJD_XSBMID, XLXSBJD_KH, XLXSBJD_KHLXR,XLXSBJD_LXDH,XLXSBJD_CZ, XLXSBJD_PJLX, XLXSBJD_JZBJHS, XLXSBJD_XMMC, XLXSBJD_XXDZ, XLXSBJD_FKSM, XLXSBJD_BZ,
                       XLXSBJD_ZJE,XLXSBJD_ZZL,XLXSBJD_LRL,XLXSBJD_SQR,XLXSBJD_SQRGH,XLXSBJD_SQRID,XLXSBJD_FKQXNR,XLXSBJD_BJSM,XLXSBJD_TJ,XLXSBJD_LJ,XLXSBJD_CZJSXY,XLXSBJD_KHDH,XLXSBJD_SQRQ,
                       XLXSBJD_XZQHID,XLXSBJD_XMID,XLXSBJD_YBJDIDS,XLXSBJD_ZT,XLXSBJD_YSJDID,XLXSBJD_GYSID,XLXSBJD_YSFY,XLXSBJD_ZB,XLXSBJD_ZBJE, XLXSBJD_WHR, XLXSBJD_WHSJ, XLXSBJD_FJS 
                       from XLXSBJD 
                       where XLXSBJD_BJDID = :pBJDID 
                       order by XLXSBJD_BJDID ");
            tsql.ParamByName("pBJDID").Value = sBJDID;
            return db.OpenDataSet(tsql);
        }
        /// <summary>
        /// Renders report template number dXH for quote sBJDID and returns the result of
        /// report.GetReportResult. When BBYS has no template row for that number, no quote data is
        /// read and the method returns an empty string.
        /// </summary>
        public static string GetBBNR(string sBJDID, double dXH)
        {
            string retStr = string.Empty;
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Clear();
            // UMID 100860000 and form 'XLBJDInfo' are fixed, so only the sequence number dXH
            // chooses among this form's templates.
            tsql.Add("select BBYS_NR from BBYS where BBYS_UMID = 100860000 and BBYS_FORMID = 'XLBJDInfo' and BBYS_XH = :pXH ");
            tsql.ParamByName("pXH").Value = dXH;
            DataSet ds = db.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The string form of the stored value, trimmed, is checked first. An empty result,
                // for example from a DB null, throws before any decompression is tried.
                string retString = ds.Tables[0].Rows[0][0].ToString().Trim();
                if (retString.Equals("")) throw new Exception("报表样式内容为空，无法导出pdf！");
                byte[] source_bytes = new byte[0];
                byte[] result_bytes = new byte[0];
                byte[] ret_bytes = new byte[0];
                // The cast requires the column to hold a byte array. Any other type throws
                // InvalidCastException here.
                source_bytes = (byte[])ds.Tables[0].Rows[0][0];
                // Any content that does not start with the zlib header is sent to the zip
                // decompressor, including data too short to check.
                if (IsZlib(source_bytes)) ret_bytes = ZlibCompress.DecompressBytes(source_bytes);
                else ret_bytes = ZipCompress.DecompressBytes(source_bytes);
                // Encoding.Default is used, so how the template bytes turn into text depends on
                // the runtime's default code page.
                retString = System.Text.Encoding.Default.GetString(ret_bytes, 0, ret_bytes.Length);
                // Every single quote in the template becomes a double quote before the report
                // engine parses it.
                retString = retString.Replace("'", "\"");
                TReportComClass report = new TReportComClass((CMISproSessionManager.GetCurrentSession()), TContextDatabases.GetDatabase("DBERP"));
                // Both handlers must be attached before GetReportResult, because that is when the
                // template's functions and variables are resolved.
                report.OnReportUnknownFunction += new TReportComClass.TOnReportUnknownFunction(ReportOnUnknownFunction);
                report.OnReportUnknownVariable += new TReportComClass.TOnReportUnknownVariable(ReportOnUnknownVariable);
                // Both queries run for each render, even when only one of the datasets is used by
                // the template.
                DataSet ds1 = GetQuoteItemsDataSet(sBJDID);
                DataSet ds3 = GetQuoteDataSet(sBJDID);
                // The items dataset is registered only when the quote has lines. The first line's
                // values are also exposed as plain string variables ("S") named after the columns,
                // so a template can refer to one item field without looping over the dataset.
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    report.AddUserReportDataSet("XLXSBJDMX", ds1);
                    report.ReportRecordSetAdd();
                    for (int i = 0; i < (ds1.Tables[0].Columns.Count); i++)
                    {
                        report.AllVariableValue.Add(ds1.Tables[0].Columns[i].ColumnName,
                            new TReportComClass.StrMap(ds1.Tables[0].Columns[i].ColumnName,
                            ds1.Tables[0].Rows[0][i].ToString().Trim(), "S"));
                    }
                }
                // The header follows the same pattern, registered after the items, with its single
                // row's columns exposed as string variables.
                if (ds3.Tables[0].Rows.Count > 0)
                {
                    report.AddUserReportDataSet("XLXSBJD", ds3);
                    report.ReportRecordSetAdd();
                    for (int i = 0; i < (ds3.Tables[0].Columns.Count); i++)
                    {
                        report.AllVariableValue.Add(ds3.Tables[0].Columns[i].ColumnName,
                            new TReportComClass.StrMap(ds3.Tables[0].Columns[i].ColumnName,
                            ds3.Tables[0].Rows[0][i].ToString().Trim(), "S"));
                    }
                }
                // Renders the decompressed template text against the datasets and variables
                // registered above.
                retStr = report.GetReportResult(retString);
            }

            return retStr;
        }

        /// <summary>
        /// Reports true only for data longer than two bytes that starts with 0x78 0x9C, the zlib
        /// header at default compression. A zip "PK" header (0x50 0x4B) and every other start give
        /// false.
        /// </summary>
        public static bool IsZlib(byte[] SourceBytes)
        {
            bool result = false;
            if (SourceBytes.Length > 2)
            {
                if (SourceBytes[0].Equals(0x78) && SourceBytes[1].Equals(0x9c))
                {
                    result = true;
                }
                else if (SourceBytes[0].Equals(0x50) && SourceBytes[1].Equals(0x4b))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Handler for functions the report engine cannot resolve. Before the inherited
        /// four-argument overload is called, it writes fixed defaults into the current logic
        /// context: 0 for year, month and period, empty strings for the two IDs, default DateTime
        /// for start and end, and "N" for SYBBQJ.
        /// </summary>
        public static void ReportOnUnknownFunction(string Name, string Params, ref string ValueType,
                                         ref string Value, TDatabase db)
        {
            int BBYear = 0;
            string BBDWID = string.Empty;
            string BBID = string.Empty;
            DateTime END = new DateTime();
            DateTime START = new DateTime();
            int BBMonth = 0;
            int BBQH = 0;
            bool SYBBQJ = false;

            // Each value is set again on every call, so the overload always sees these defaults
            // and never values left over from an earlier call.
            TLogicContext.Current.SetContextVar("BBYear", BBYear.ToString());
            TLogicContext.Current.SetContextVar("BBDWID", BBDWID);
            TLogicContext.Current.SetContextVar("BBID", BBID);
            TLogicContext.Current.SetContextVar("END", END.ToString());
            TLogicContext.Current.SetContextVar("START", START.ToString());
            TLogicContext.Current.SetContextVar("BBMonth", BBMonth.ToString());
            TLogicContext.Current.SetContextVar("BBQH", BBQH.ToString());
            TLogicContext.Current.SetContextVar("SYBBQJ", (SYBBQJ == true ? "Y" : "N"));
            // Name, Params and the two ref values pass through unchanged, so whatever ValueType
            // and Value the overload sets goes straight back to the report engine.
            ReportOnUnknownFunction(Name, Params, ref ValueType, ref Value);
        }
    }
}
