/*
 * Builds the select for one row of XLJGCZBNR, chosen by CatalogId, CatalogVersionId and RowNo. It
 * returns one output row for each XLJGCZBLM column of the same id and version whose code is not 01
 * to 04, carrying the column's code, name, HLMLX value and LMNR, the matching LMNRnn field as a
 * float. SetQuerySql wraps the inner text from SetQuerySQLString as XX and binds the three values.
 */
using System;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;


namespace BraraRia.CableSalesQuote
{
    [EntityTypeAttribute(
        Db = "DBERP",
        Table = "XLJGCZBNR",
        IsWf = false,
        IsWhr = false,
        WhrPrefix = "",
        IsAttach = false)
    ]

    public class StructureWeightRowEntity : EntityObject
    {
        public string RowNo = "";
        public string CatalogId = "";
        public string CatalogVersionId = "";

        /// <summary>
        /// 数据库查询语句
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder SQL = base.SetQuerySql();
            SQL.Clear();

            SQL.Add("select XLJGCZBNR_DRHH,XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,XLJGCZBLM_HLMLX, LMNR ");
            SQL.Add("from( ");
            SetQuerySQLString(SQL);
            SQL.Add("   ) XX ");

            SQL.ParamByName("pJGCZBID").Value = CatalogId;
            SQL.ParamByName("pJGCZBBBID").Value = CatalogVersionId;
            SQL.AddParam("pDRHH", DbColumnType.Integer, 8, RowNo);

            return SQL;
        }
        /// <summary>
        /// 设置查询的SQL语句
        /// </summary>
        /// <param name="SQL"></param>
        private void SetQuerySQLString(SqlBuilder SQL)
        {
            SQL.Add("select XLJGCZBNR_DRHH,XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,XLJGCZBLM_HLMLX,");
            // Adds one when branch for each code from 05 to 99. For i = 7 the branch tests code
            // '07' and converts XLJGCZBNR_LMNR07 if it is numeric. The case opens at 5 and closes
            // at 99, so non-numeric content gives 0.0.
            for (int i = 5; i <= 99; i++)
            {
                if (i.ToString().Equals("5"))
                {
                    SQL.Add(" case ");
                }

                SQL.Add(string.Format(" when XLJGCZBLM_CZBLMBH='{0}' and isnumeric(XLJGCZBNR_LMNR{1})=1 then convert(float,XLJGCZBNR_LMNR{1}) ", 
                    i.ToString().PadLeft(2, '0'), i.ToString().PadLeft(2, '0')));
                if (i.ToString().Equals("99"))
                {
                    SQL.Add(" else 0.0 end as LMNR ");
                }
            }

            SQL.Add(" ,XLJGCZBNR_JGCZBID ");

            SQL.Add(" from XLJGCZBNR,XLJGCZBLM ");
            SQL.Add(" where XLJGCZBNR_JGCZBID=XLJGCZBLM_JGCZBID and XLJGCZBNR_JGCZBBBID =XLJGCZBLM_JGCZBBBID and XLJGCZBLM_CZBLMBH <> '01'"+
                "and XLJGCZBLM_CZBLMBH <> '02'and XLJGCZBLM_CZBLMBH <> '03'and XLJGCZBLM_CZBLMBH <> '04'");
            SQL.Add("   and XLJGCZBNR_JGCZBID=:pJGCZBID and XLJGCZBNR_JGCZBBBID=:pJGCZBBBID and XLJGCZBNR_DRHH=:pDRHH ");
        }
    }
}
