/*
 * Builds a query listing XLJGCZBLM rows joined to their XLJGCZBML header, with the XLXSBJCL name
 * attached, filtered either by material ID or by column name, and declares a small entity mapping
 * AFFAIR rows by AFID. Callers set the public fields MaterialId, SizeTableName, SizeTableType and
 * RequireMaterialList before SetQuerySql runs; SizeTableName decides which filter is used.
 */
using System;
using System.ComponentModel;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Web;


namespace BraraRia.CableSalesQuote
{
    [EntityType(Db = "DBERP", Table = "XLJGCZBLM", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false)]
    //实体类
    public class StructureSizeTable : EntityObject
    {
        /// <summary>
        /// 设置数据的查询语句
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder mySql = base.SetQuerySql();
            // SizeTableType defaults to a single space, and trimming turns that default into an
            // empty string before it is bound as :pCZBLX; the trimmed value is written back to the
            // field.
            SizeTableType = SizeTableType.Trim();
            {
                // An empty SizeTableName filters by material ID through :pBJCLID; any other value
                // filters by column name with XLJGCZBLM_ZDLMLX fixed at 4.
                if (SizeTableName.Equals(""))
                {
                    mySql.Add("   select XLJGCZBLM_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID, XLJGCZBML_DRSJ,");
                    // ID and name are joined with "|" into one column returned under the name
                    // XLJGCZBLM_BJCLID, so readers get ID|name rather than the bare ID.
                    mySql.Add("           XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,XLJGCZBLM_HLMLX, rtrim(XLJGCZBLM_BJCLID) ||'|'|| rtrim(XLXSBJCL_BJCLMC)  as XLJGCZBLM_BJCLID ");
                    mySql.Add("           from XLJGCZBML,XLJGCZBLM ");
                    mySql.Add("    left join XLXSBJCL on XLXSBJCL_BJCLID = XLJGCZBLM_BJCLID ");
                    mySql.Add("       where XLJGCZBLM_JGCZBID=XLJGCZBML_JGCZBID ");
                    mySql.Add("    and XLJGCZBML_JGCZBBBID=XLJGCZBLM_JGCZBBBID ");
                    mySql.Add("    and XLJGCZBLM_BJCLID=:pBJCLID ");
                    mySql.Add("    and XLJGCZBML_CZBLX = :pCZBLX ");
                    // Only the exact value "Y" adds the EXISTS filter, which keeps only tables
                    // whose ID appears in XLXSCLQD_JGCZBID of some XLXSCLQD row.
                    if (RequireMaterialList.Equals("Y")) mySql.Add(" and exists(select TOP 1 XLXSCLQD_JGCZBID from XLXSCLQD where XLXSCLQD_JGCZBID = XLJGCZBLM_JGCZBID)");
                    mySql.Add("   order by XLJGCZBLM_JGCZBID,XLJGCZBLM_CZBLMBH ");
                    mySql.ParamByName("pBJCLID").Value = MaterialId;
                    mySql.ParamByName("pCZBLX").Value = SizeTableType;
                }
                else
                {
                    mySql.Add("   select XLJGCZBLM_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID, XLJGCZBML_DRSJ,");
                    mySql.Add("           XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,XLJGCZBLM_HLMLX, rtrim(XLJGCZBLM_BJCLID) ||'|'|| rtrim(XLXSBJCL_BJCLMC)  as XLJGCZBLM_BJCLID ");
                    mySql.Add("           from XLJGCZBML,XLJGCZBLM ");
                    mySql.Add("    left join XLXSBJCL on XLXSBJCL_BJCLID = XLJGCZBLM_BJCLID ");
                    mySql.Add("       where XLJGCZBLM_JGCZBID=XLJGCZBML_JGCZBID ");
                    mySql.Add("       and XLJGCZBML_JGCZBBBID=XLJGCZBLM_JGCZBBBID ");
                    mySql.Add("       and XLJGCZBLM_ZDLMLX=4 ");
                    mySql.Add("       and XLJGCZBLM_CZBLMMC = :pCZBLMMC ");
                    mySql.Add("    and XLJGCZBML_CZBLX = :pCZBLX ");
                    if (RequireMaterialList.Equals("Y")) mySql.Add(" and exists(select TOP 1 XLXSCLQD_JGCZBID from XLXSCLQD where XLXSCLQD_JGCZBID = XLJGCZBLM_JGCZBID)");
                    mySql.Add("   order by XLJGCZBLM_JGCZBID,XLJGCZBLM_CZBLMBH ");
                    mySql.ParamByName("pCZBLMMC").Value = SizeTableName;
                    mySql.ParamByName("pCZBLX").Value = SizeTableType;
                }
            }

            return mySql;
        }

        /// <summary>
        /// Query inputs read by SetQuerySql; a null in SizeTableType or SizeTableName would throw
        /// at Trim or Equals.
        /// </summary>
        public string MaterialId = "";
        public string SizeTableName = "";
        public string SizeTableType = " ";
        public string RequireMaterialList = "";
    }


    /// <summary>
    /// Maps table AFFAIR with AFID as its key; only EntitySelSql is filled in, and it selects AFID
    /// by AFID.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "AFFAIR", Umid = 100860064, IsWorkFlow = false, UseWhr = false,
        QuerySelSql = "", EntitySelSql = @" select AFID  from AFFAIR  where AFID=:AFID ", UpdateSql = "", InsertSql = "", DeleteSql = "")]
    /// <summary>
    /// 功能信息 实体类
    /// </summary>
    /// <remarks></remarks>
    public class CLYLZDSQ_MAIL : EntityManager
    {
        private string _AFID;
        [ColumnMap(DbField = "AFID", CtrlName = "txtAFID", Type = FieldType.String, DbTitle = "邮件ID", DefaultValue = "", IsAllowNull = true, Length = 10, IsKey = true)]
        public string AFID
        {
            get { return _AFID; }
            set { _AFID = value; }
        }

    }

}
