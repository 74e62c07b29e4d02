/*
 * Holds three parts: the manager for the XLXSBJD quote header, an entity that builds the line
 * query for one quote, and a static helper that reads configuration columns from XLXSBJPZ. A
 * caller sets BJDID on the entity, and optionally sBZBJDIDFilter and FeedbackCategoryCodes, before
 * the query is built. Querying then empties Entites and hands over to the base class. The helper
 * reads the query cache first and the database second, and it returns an empty string when nothing
 * is found or an error occurs.
 */
using System;
using System.Data;
using System.Web.Script.Serialization;
using BraraRia.N_MODEL;
using BraraRia.N_MISPROAS.Utility;
using BraraRia.N_MODEL.Item;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The Umid 100860068 is the same number ZDFXPZHelper.ZDFX_MDID uses as its module ID when
    /// reading configuration.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860068,IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class QuoteHeaderManager : EntityManager
    {
        public QuoteHeaderManager()
            : base()
        {
        }
    }
    
    [EntityType(Db = "DBERP", Table = "XLXSBJDMX", IsWf = false, IsWhr = false, IsAttach = false)]
    public class ZDFXEntity : EntityObject
    {
        private string _BJDID;
        /// <summary>
        /// ScriptIgnore keeps BJDID out of JavaScriptSerializer output. The value is still bound as
        /// the :XLXSBJDMX_BJDID parameter.
        /// </summary>
        [ScriptIgnore]
        public string BJDID
        {
            get { return _BJDID; }
            set { _BJDID = value; }
        }
        private string _sCPCFXLBZ = "";
        /// <summary>
        /// A comma-separated list of XLBZID values, read only when sBZBJDIDFilter is set. It is
        /// split on commas without trimming each part, so "A, B" yields " B" as the second value.
        /// </summary>
        public string FeedbackCategoryCodes
        {
            get { return _sCPCFXLBZ; }
            set { _sCPCFXLBZ = value; }
        }
        private string _sBZBJDIDFilter = "";
        /// <summary>
        /// The ID of a second quote. When this is not empty, each line of this quote gets Y/N flags
        /// for a match in that quote; when it is empty, all three flags are 'N'.
        /// </summary>
        public string sBZBJDIDFilter
        {
            get { return _sBZBJDIDFilter; }
            set { _sBZBJDIDFilter = value; }
        }

        /// <summary>
        /// Builds a two-level query: the inner select numbers and decorates the lines of one quote,
        /// and the outer select returns them in that order.
        /// </summary>
        public override BraraRia.N_MISPRO.Data.SqlBuilder SetQuerySql()
        {
            SqlBuilder sql = base.SetQuerySql();
            sql.Add("select XLXSBJDMX_BJDID,XLXSBJDMX_XH, OLD_XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, ");
            sql.Add(" XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,");
            sql.Add(" XLXSBJDMX_XLYSID,XLXSBJDMX_WLID, XLXSBJDMX_CPMLMC,");
            sql.Add(" HasCPMLID,");
            sql.Add(" XLXSBJDMX_BJCP,XLWLXX,");
            sql.Add(" XLXSBJDMX_WGCPBZ,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,CPCF,CPSLCF,GGSLCF ");
            sql.Add(" from");
            sql.Add(" (");
            // RNum follows XSSX and then XH, so the outer "order by RNum" keeps display order with
            // XH as the tiebreaker.
            sql.Add(" select ROW_NUMBER()over(order by XLXSBJDMX_XSSX,XLXSBJDMX_XH) as RNum,");
            sql.Add("        XLXSBJDMX_BJDID,XLXSBJDMX_XH, XLXSBJDMX_XH as OLD_XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, ");
            // XLBZID comes back as "id|id|name" and XLYSID as "id|name". The raw XH is kept as
            // OLD_XLXSBJDMX_XH.
            sql.Add(" rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC)  as XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,");
            sql.Add(" rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC)  as XLXSBJDMX_XLYSID,XLXSBJDMX_WLID, XLXSBJDMX_CPMLMC, ");
            sql.Add(" case ");
            // HasCPMLID takes the CPMLID from A, the entry matching the line's DYDJID, and falls
            // back to B, the entry with a blank DYDJID. It is ' ' if both are blank and
            // "id|CPMLMC" otherwise. For example, if A is missing and B is M1, the result is "M1|"
            // followed by the name.
            sql.Add("       (case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end)  ");
            sql.Add("       when ' ' then ' ' else  ");
            sql.Add("   rtrim(case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end)  || '|'|| rtrim(XLXSCPML_CPMLMC) end as HasCPMLID, ");
            sql.Add(" XLXSBJDMX_BJCP,' ' as XLWLXX,");
            sql.Add(" ISNULL(XLXSBJDMX_WGCPBZ,'N') as XLXSBJDMX_WGCPBZ,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL, ");
            if (!_sBZBJDIDFilter.Equals(""))
            {
                sql.Add(" case when isnull(BZCPB.XLXHID,' ') = ' ' then 'N' else 'Y' end as CPCF,case when isnull(BZCPSLB.XLXHID,' ') = ' ' then 'N' else 'Y' end as CPSLCF,case when isnull(BZGGSLB.XLGGID,' ') = ' ' then 'N' else 'Y' end as GGSLCF ");
            }
            else
            {
                sql.Add(" 'N' AS CPCF,'N' AS CPSLCF,'N' AS GGSLCF ");
            }
            sql.Add(" from XLXSBJDMX ");
            sql.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");
            sql.Add(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  ");
            sql.Add(" left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH ");
            sql.Add(" left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID=XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH=XLXSBJDMX_XH ");
            sql.Add(" left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID");
            sql.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID");
            // A null DYDJID is turned into ' ' so that such lines still join to rows stored with a
            // blank value. A and B below do the same.
            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ')");
            sql.Add(" left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
            sql.Add(" left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' '   ");
            sql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end  ");
            sql.Add(" left join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMX_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMX_XH ");
            if (!_sBZBJDIDFilter.Equals(""))
            {
                // This expression starts as the plain column. It is reused in every join condition
                // and in the BZCPSLB select, so both quotes compare the same expression.
                string sPZ3CPCFXLBZ = "XLXSBJDMX_XLBZID";
                sql.Add(" left join (select XLXHID,XLGGID,DYDJID,XLBZID  ");
                sql.Add("      from ");
                sql.Add(" (select XLXSBJDMX_XLXHID as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_DYDJID as DYDJID,  ");
                if (FeedbackCategoryCodes.Trim().Equals("")) sql.Add(" XLXSBJDMX_XLBZID as XLBZID ");
                else
                {
                    sPZ3CPCFXLBZ = "          case XLXSBJDMX_XLBZID ";
                    // Each listed code maps to the first one. For "A,B,C" the result is: case ...
                    // when :pCFXLBZ0 then :pCFXLBZ0 when :pCFXLBZ1 then :pCFXLBZ0 when :pCFXLBZ2
                    // then :pCFXLBZ0 else XLXSBJDMX_XLBZID end. A B line here therefore matches a
                    // C line in the other quote.
                    for (int i = 0; i < FeedbackCategoryCodes.Split(',').Length; i++)
                    {
                        sPZ3CPCFXLBZ += string.Format(" when :pCFXLBZ{0} then :pCFXLBZ0  ", i);
                    }
                    sPZ3CPCFXLBZ += " else XLXSBJDMX_XLBZID end  ";
                    sql.Add(sPZ3CPCFXLBZ);
                    sql.Add(" as XLBZID ");
                }
                // BZCPB holds the distinct XLXHID, XLGGID, XLBZID and DYDJID combinations of the
                // other quote. A hit sets CPCF to 'Y'.
                sql.Add("              from XLXSBJDMX where XLXSBJDMX_BJDID = :pBZBJDID )tmpA group by XLXHID,XLGGID,XLBZID,DYDJID ) BZCPB ");
                sql.Add("          on XLXSBJDMX_XLXHID = BZCPB.XLXHID and XLXSBJDMX_XLGGID = BZCPB.XLGGID and (" + sPZ3CPCFXLBZ + ") = BZCPB.XLBZID and XLXSBJDMX_DYDJID = BZCPB.DYDJID ");

                // BZCPSLB also requires an equal BJSL and JLDW, so CPSLCF is 'Y' only when the
                // line and its quantity and unit all match.
                sql.Add(" left join (select XLXHID,XLGGID,DYDJID,XLBZID,BJSL,JLDW  ");
                sql.Add("      from ");
                sql.Add("    (select XLXSBJDMX_XLXHID as XLXHID,XLXSBJDMX_XLGGID as XLGGID," + sPZ3CPCFXLBZ + " as XLBZID,XLXSBJDMX_DYDJID as DYDJID, XLXSBJDMX_BJSL as BJSL, XLXSBJDMX_JLDW AS JLDW  ");
                sql.Add("              from XLXSBJDMX where XLXSBJDMX_BJDID = :pBZBJDID) tmpB group by XLXHID,XLGGID,DYDJID,XLBZID,BJSL,JLDW ) BZCPSLB ");
                sql.Add("          on XLXSBJDMX_XLXHID = BZCPSLB.XLXHID and XLXSBJDMX_XLGGID = BZCPSLB.XLGGID and (" + sPZ3CPCFXLBZ + ") = BZCPSLB.XLBZID ");
                sql.Add("          and XLXSBJDMX_DYDJID = BZCPSLB.DYDJID and XLXSBJDMX_BJSL = BZCPSLB.BJSL and XLXSBJDMX_JLDW = BZCPSLB.JLDW ");

                // BZGGSLB ignores series, standard and level. GGSLCF is 'Y' whenever the other
                // quote has any line with the same XLGGID, BJSL and JLDW.
                sql.Add(" left join (select XLGGID,BJSL,JLDW  ");
                sql.Add("      from ");
                sql.Add("    (select XLXSBJDMX_XLGGID as XLGGID, XLXSBJDMX_BJSL as BJSL, XLXSBJDMX_JLDW AS JLDW  ");
                sql.Add("              from XLXSBJDMX where XLXSBJDMX_BJDID = :pBZBJDID) tmpC group by XLGGID,BJSL,JLDW ) BZGGSLB ");
                sql.Add("          on XLXSBJDMX_XLGGID = BZGGSLB.XLGGID and XLXSBJDMX_BJSL = BZGGSLB.BJSL and XLXSBJDMX_JLDW = BZGGSLB.JLDW ");
                // The parameter indexes must match the ones written into the CASE above; both
                // loops use the same Split.
                sql.ParamByName("pBZBJDID").Value = _sBZBJDIDFilter.Trim();
                if (!FeedbackCategoryCodes.Trim().Equals(""))
                {
                    for (int i = 0; i < FeedbackCategoryCodes.Split(',').Length; i++)
                        sql.ParamByName("pCFXLBZ" + i).Value = FeedbackCategoryCodes.Split(',')[i];
                }
            }
            // This filter applies inside the inner select, so RNum counts only this quote's lines.
            sql.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
            sql.Add(" ) BJD");
            sql.Add(" where 1=1");
            sql.Add(" order by RNum ");
            // Bound as VarChar of length 20, with a null _BJDID passed as is.
            sql.AddParam("XLXSBJDMX_BJDID", DbColumnType.VarChar, 20, _BJDID);
            return sql;
        }
        public override bool Querying(SqlBuilder sql)
        {
            // Columns and rows from any earlier query are removed before the base query refills
            // Entites.
            Entites.Columns.Clear();
            Entites.Clear();
            return base.Querying(sql);
        }
    }
    
    /// <summary>
    /// 定购分析用辅助类，从系统配置取系统参数
    /// </summary>
    internal static class ZDFXPZHelper
    {
        /// <summary>
        /// 定购分析模块ID时代码中写死的
        /// </summary>
        public const int ZDFX_MDID = 100860068;
        /// <summary>
        /// 取系统配置
        /// </summary>
        /// <param name="iMDID"></param>
        /// <param name="sColumn"></param>
        /// <returns></returns>
        public static string GetPZColumn(int iMDID, string sColumn)
        {
            // The column name is spliced into the select text below rather than bound. Any name
            // without the XLXSBJPZ_ prefix, or with characters other than letters, digits and '_',
            // returns empty without a lookup.
            if (string.IsNullOrEmpty(sColumn) || !sColumn.StartsWith("XLXSBJPZ_")) return string.Empty;
            foreach (char ch in sColumn)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_') return string.Empty;
            }
            // Any exception from the cache or the database is swallowed and gives the same empty
            // result as a missing setting.
            try
            {
                QuotationConfigCache cache = new QuotationConfigCache();
                if (cache.CacheEnabled)//先从缓存中获取
                {
                    cache = (QuotationConfigCache)cache.GetData(); //这里需要强制转换
                    if (cache.PriceSettingsByMdid != null)
                    {
                        // Returns the trimmed value from the first cached row for iMDID whose
                        // table has the column. All rows share one table, so a missing column
                        // skips every row and falls through to the database.
                        for (int i = 0; i < cache.PriceSettingsByMdid.FindRows(iMDID).Length; i++)
                        {
                            DataRowView drv = cache.PriceSettingsByMdid.FindRows(iMDID)[i];
                            if (drv.Row.Table.Columns.Contains(sColumn))
                                return drv[sColumn].ToString().Trim();
                        }
                    }
                }
                // Also reached when the cache is disabled or misses. isnull turns a null column
                // into '', and only the first row is read.
                TDatabase DB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(DB);
                sql.Add(string.Format("select isnull({0},'') as PZVAL from XLXSBJPZ where XLXSBJPZ_MDID=:pMDID", sColumn));
                sql.ParamByName("pMDID").Value = iMDID;
                DataSet ds = DB.OpenDataSet(sql);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    return ds.Tables[0].Rows[0]["PZVAL"].ToString().Trim();
            }
            catch
            {
            }
            return string.Empty;
        }
        /// <summary>
        /// 是否做报价举证
        /// </summary>
        public static bool IsGGSLCFEnabled()
        {
            // True only for exactly "Y" after trimming; "y", an empty value or a failed lookup all
            // give false.
            return GetPZColumn(ZDFX_MDID, "XLXSBJPZ_GGSLCF") == "Y";
        }
        /// <summary>
        /// 报价举证公式
        /// </summary>
        public static double GetGGSLCFGS()
        {
            // 0.0 is passed as the default, and an empty string comes back whenever the setting is
            // missing or the lookup fails.
            return CMISproConvert.StrToFloat(GetPZColumn(ZDFX_MDID, "XLXSBJPZ_GGSLCFGS"), 0.0);
        }
        /// <summary>
        /// 报价举证比例
        /// </summary>
        public static double GetGGSLCFBL()
        {
            // Same path as GetGGSLCFGS, reading the XLXSBJPZ_GGSLCFBL column instead.
            return CMISproConvert.StrToFloat(GetPZColumn(ZDFX_MDID, "XLXSBJPZ_GGSLCFBL"), 0.0);
        }
    }


}
