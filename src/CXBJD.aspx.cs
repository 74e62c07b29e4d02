/*
 * Declares the manager and the detail entity for the XLXSBJFKCFMX table. The entity's query lists
 * every XLXLB row for one combination of SeriesId, SpecId, StandardId and PriceLevelId. Each row
 * carries any XLXSBJFKCFMX values already stored for the quote line given by BJDID and
 * QuoteLineNo. All six fields must be set before SetQuerySql runs, because each one is bound as a
 * parameter.
 */
using BraraRia.N_MODEL;
using BraraRia.N_MISPROAS.Utility;
using BraraRia.N_MODEL.Item;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The selection SQL has a where clause that is never true, so it returns the table's columns
    /// with no rows.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJFKCFMX", Umid = 100860046, IsWorkFlow = false, IsAttach = false, UseWhr = false, QuerySelSql = "select XLXSBJFKCFMX_BJDID FROM XLXSBJFKCFMX WHERE 1<>1  ")]
    public class QuoteFeedbackManager : EntityManager
    {
        public QuoteFeedbackManager()
            : base()
        {
        }

    }

    /// <summary>
    /// The six public fields are the inputs of SetQuerySql; none of them is read anywhere else in
    /// this class.
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSBJFKCFMX",IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false)]
    public class QuoteFeedbackDetailEntity : EntityObject
    {
        public string BJDID = "";
        public string QuoteLineNo = "";
        public string SeriesId = "";
        public string SpecId = "";
        public string StandardId = "";
        public string PriceLevelId = "";

        /// <summary>
        /// Clears whatever the base builder produced and replaces it with a query of its own.
        /// </summary>
        public override BraraRia.N_MISPRO.Data.SqlBuilder SetQuerySql()
        {
            SqlBuilder sql = base.SetQuerySql();
            // The XLBZ column is ' ' when XLXLB_XLBZID is blank or null, and "id|XLBZLXMC"
            // otherwise. The two quote keys are echoed back as columns so every row carries them.
            string sql1 = " select DISTINCT case isnull(XLXLB_XLBZID,' ') when ' ' then ' ' else rtrim(XLXLB_XLBZID)||'|'||XLBZ_XLBZLXMC end as XLBZ,:BJDID AS XLXSBJDMX_BJDID, :BJDXH AS XLXSBJDMX_XH, XLXLB_XLXHID, XLXLB_XLGGID, XLXLB_XLBZID, XLXLB_DYDJID, XLXLB_XLYSID, ";
            sql1 += "ISNULL(XLXSBJFKCFMX_CFXH,0) AS XLXSBJFKCFMX_CFXH,ISNULL(XLXSBJFKCFMX_CFSL,0.0) AS CFSL,XLYSB_XLYSMC AS YS,XLXLB_WLID ";
            sql1 += " FROM XLXLB left join XLBZ on XLBZ_XLBZID= XLXLB_XLBZID LEFT JOIN XLYSB ON XLYSB_XLYSID=XLXLB_XLYSID ";
            // A left join, so XLXLB rows without stored values still appear. ISNULL then gives
            // them 0 for CFXH and 0.0 for CFSL.
            sql1 += " LEFT JOIN XLXSBJFKCFMX ON XLXSBJFKCFMX_BJDID = :BJDID AND XLXSBJFKCFMX_BJDXH=:BJDXH AND XLXSBJFKCFMX_XLYSID=XLXLB_XLYSID ";
            sql1 += " WHERE XLXLB_XLXHID=:pXLXHID AND XLXLB_XLGGID=:pXLGGID AND XLXLB_XLBZID=:pXLBZID AND XLXLB_DYDJID=:pDYDJID ";
            // Rows with larger CFSL come first and zero rows follow; ties are ordered by XLYSID.
            sql1 += " ORDER BY CFSL DESC,XLXLB_XLYSID ";
            sql.Clear();
            sql.Add(sql1);
            sql.ParamByName("BJDID").Value = BJDID;
            sql.ParamByName("BJDXH").Value = QuoteLineNo;
            sql.ParamByName("pXLXHID").Value = SeriesId;
            sql.ParamByName("pXLGGID").Value = SpecId;
            sql.ParamByName("pXLBZID").Value = StandardId;
            sql.ParamByName("pDYDJID").Value = PriceLevelId;
            return sql;
        }
    }
}
