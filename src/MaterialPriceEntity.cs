/*
 * Builds and runs the material price query for one quote (pBJDID). It lists only the XLXSBJCL
 * materials the quote's detail lines use, each with its quote price, quote-date price, JGBID price
 * and today's price, and the percentage gap between the quote and quote-date prices. Callers set
 * the five public string fields first. SetQuerySql reads them to choose a join branch and bind
 * parameters, and Querying runs the result. Price columns come out as 0 unless XLXSBJCL_BJHQ is
 * '1'.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆报价-基于报价单取物料的实体类
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSBJD", IsWf = false, IsWhr = false,IsAttach = false)]
    public class MaterialPriceEntity : EntityObject
    {
        /// <summary>
        /// Bound as pBJRQ and compared as a string against XLXSCLHQ_YXQS and XLXSCLHQ_YXQZ, so it
        /// must be in a format the database can compare with those columns.
        /// </summary>
        public string sBJRQ = "";
        public string sJGBID = "";
        public string sBJDID = "";
        public string sBJFLID = "";
        /// <summary>
        /// Only the exact value "1" selects the first bjdclhq join. Any other value, the empty
        /// default included, takes the else branch.
        /// </summary>
        public string sBJDHQLY = "";
        /// <summary>
        /// 取报价材料查询语句
        /// </summary>
        /// <returns></returns>
        public override SqlBuilder SetQuerySql()
        {
            // The base builder is kept for its parameter handling, but its text is cleared so that
            // only the SQL added below runs.
            SqlBuilder sql = base.SetQuerySql();
            sql.Clear();

            sql.Add("select XLXSBJCL_BJCLID as BJCLID,XLXSBJCL_BJCLMC as BJCLMC,'元/Kg' as BJJLDW,XLXSBJCL_BJHQ as BJHQ,");
           
            // The quote price comes from the saved XLXSBJDCLHQ row when one exists. When none
            // exists it falls back to bjdclhq. When XLXSBJCL_BJHQ is not '1', or when the saved
            // row's ID is blank, the result is 0.0.
            sql.Add(" case when XLXSBJCL_BJHQ='1' and XLXSBJDCLHQ_BJCLID is null then bjdclhq.XLXSCLHQ_WSJG when XLXSBJCL_BJHQ='1' and isnull(XLXSBJDCLHQ_BJCLID,' ')<>' ' then XLXSBJDCLHQ_WSJG else 0.0 end as BJDWSJG,");
            sql.Add(" case when XLXSBJCL_BJHQ='1' and XLXSBJDCLHQ_BJCLID is null then bjdclhq.XLXSCLHQ_HSJG when XLXSBJCL_BJHQ='1' and isnull(XLXSBJDCLHQ_BJCLID,' ')<>' ' then XLXSBJDCLHQ_HSJG else 0.0 end as BJDHSJG,");
            // Every price column built this way follows the same rule: BJHQ '1' takes the joined
            // price, and '2' or any other value gives 0. A missing join row leaves a null.
            sql.Add(" case when XLXSBJCL_BJHQ='1' then bjrqclhq.CLJG when XLXSBJCL_BJHQ='2' then 0.0 else 0.0 end as BJRQWSJG,");
           
            sql.Add(" case when XLXSBJCL_BJHQ='1' then bjrqclhq.HSJG when XLXSBJCL_BJHQ='2' then 0.0 else 0.0 end as BJRQHSJG,");
            // Gives the percentage gap between the saved quote price and the quote-date price. For
            // example, 105 against 100 gives abs(5)/100*100 = 5, passed to RoundFix with 2. A null
            // or zero date price returns 0, so there is no division by zero. A missing saved price
            // makes the arithmetic null.
            sql.Add(" case when XLXSBJCL_BJHQ='2' then 0 else case when isnull(bjrqclhq.HSJG,0) = 0 then 0 else RoundFix(abs(XLXSBJDCLHQ_HSJG - bjrqclhq.HSJG)/bjrqclhq.HSJG*100,2) end end as BJDBJRHQJCL ,");
            
            sql.Add(" case when XLXSBJCL_BJHQ='1' then jgbclhq.CLJG when XLXSBJCL_BJHQ='2' then 0.0 else 0.0 end as JGBWSJG,");
            sql.Add(" case when XLXSBJCL_BJHQ='1' then jgbclhq.HSJG when XLXSBJCL_BJHQ='2' then 0.0 else 0.0 end as JGBHSJG, ");
            
            sql.Add(" case when XLXSBJCL_BJHQ='1' then CurDateclhq.CLJG when XLXSBJCL_BJHQ='2' then 0.0 else 0.0 end as JRJWSJG,");
            sql.Add(" case when XLXSBJCL_BJHQ='1' then CurDateclhq.HSJG when XLXSBJCL_BJHQ='2' then 0.0 else 0.0 end as JRJHSJG,");
            sql.Add(" case when XLXSBJCL_BJHQ='1' then CurDateclhq.WHR when XLXSBJCL_BJHQ='2' then ' ' else ' ' end as JRJWHR,");
            sql.Add(" case when XLXSBJCL_BJHQ='1' then CurDateclhq.WHSJ when XLXSBJCL_BJHQ='2' then null else null end as JRJWHSJ,");
            // Sorts zero-priced materials ahead of priced ones within the same BJHQ group. The
            // price it reads is the saved price, or bjdclhq's when no saved row exists. A null
            // price fails the "= 0" test and gets 1.
            sql.Add(" case when XLXSBJDCLHQ_BJCLID is null then (case when bjdclhq.XLXSCLHQ_HSJG = 0 then 0 else 1 end ) else (case when XLXSBJDCLHQ_HSJG = 0 then 0 else 1 end) end as px ");
            sql.Add("from XLXSBJCL B ");
            sql.Add("left join ");
            sql.Add("( ");
            // For each material, this takes the 'ZZZZZZZZ' row whose validity window covers pBJRQ,
            // where a null YXQZ means the window has no end. When several windows qualify it keeps
            // the one with the latest YXQS. The inner group-by finds that start date, and the
            // outer join pulls the matching row's prices.
            sql.Add("   select BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG ");
            sql.Add("   from XLXSCLHQ, ");
            sql.Add("       ( ");
            sql.Add("           select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS ");
            sql.Add("           from XLXSCLHQ ");
            sql.Add("           where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            sql.Add("           and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)  ");
            sql.Add("           group by XLXSCLHQ_BJCLID ");
            sql.Add("       )a ");
            sql.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            sql.Add("   and XLXSCLHQ_BJCLID=BJCLID ");
            sql.Add("   and XLXSCLHQ_YXQS=maxYXQS ");
            sql.Add(")bjrqclhq on bjrqclhq.BJCLID=XLXSBJCL_BJCLID ");


            sql.Add("left join ");
            sql.Add("( ");
            // Uses the same latest-effective selection as bjrqclhq, but at today's date, and also
            // carries the maintainer and maintenance time.
            sql.Add("   select BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG,XLXSCLHQ_WHR as WHR,XLXSCLHQ_WHSJ as WHSJ ");
            sql.Add("   from XLXSCLHQ, ");
            sql.Add("       ( ");
            sql.Add("           select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS ");
            sql.Add("           from XLXSCLHQ ");
            sql.Add("           where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            sql.Add("           and XLXSCLHQ_YXQS<=:pCurDate and(XLXSCLHQ_YXQZ>=:pCurDate or XLXSCLHQ_YXQZ is null)  ");
            sql.Add("           group by XLXSCLHQ_BJCLID ");
            sql.Add("       )a ");
            sql.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            sql.Add("   and XLXSCLHQ_BJCLID=BJCLID ");
            sql.Add("   and XLXSCLHQ_YXQS=maxYXQS ");
            sql.Add(")CurDateclhq on CurDateclhq.BJCLID=XLXSBJCL_BJCLID ");

            // In this branch bjdclhq is a union. Materials listed in XLXSBJFLBJRHQCL for pBJFLID
            // take the 'ZZZZZZZZ' price effective at pBJRQ. All other materials take the pJGBID
            // rows instead. The exists and not exists filters on the same table keep the two
            // halves from overlapping.
            if (sBJDHQLY.Equals("1"))
            {
                sql.Add(" left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=XLXSBJCL_BJCLID");

                sql.Add(" left join ");
                sql.Add(" (");
                sql.Add("select BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF ");
                sql.Add(" from XLXSCLHQ,");
                sql.Add(" (");
                sql.Add("  select XLXSCLHQ_BJCLID as BJCLID,");
                sql.Add("         max(XLXSCLHQ_YXQS)as maxYXQS");
                sql.Add("  from XLXSCLHQ");
                sql.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                sql.Add("    and XLXSCLHQ_YXQS<=:pBJRQ");
                sql.Add("    and (XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                sql.Add("    and exists(select 1 from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=XLXSCLHQ_BJCLID)");
                sql.Add("  group by XLXSCLHQ_BJCLID");
                sql.Add(" ) x");
                sql.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                sql.Add("   and XLXSCLHQ_BJCLID=BJCLID");
                sql.Add("   and XLXSCLHQ_YXQS=maxYXQS");
                sql.Add(" union all ");
                sql.Add("select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF ");
                sql.Add(" from XLXSCLHQ");
                sql.Add(" where XLXSCLHQ_JGBID<>'ZZZZZZZZ'");
                sql.Add("   and XLXSCLHQ_JGBID=:pJGBID");
                sql.Add("   and not exists(select 1 from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=XLXSCLHQ_BJCLID)");
                sql.Add(" ) bjdclhq on bjdclhq.BJCLID=XLXSBJCL_BJCLID");
            } else {
                // Here every material takes the 'ZZZZZZZZ' price effective at pBJRQ, whatever its
                // classification. The join to XLXSBJCL in the inner select limits it to known
                // materials.
                sql.Add(" left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=XLXSBJCL_BJCLID");
                sql.Add(" left join ");
                sql.Add(" (");
                sql.Add("       select BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF");
                sql.Add("       from XLXSCLHQ,");
                sql.Add("       (");
                sql.Add("           select XLXSCLHQ_BJCLID as BJCLID,");
                sql.Add("               max(XLXSCLHQ_YXQS)as maxYXQS");
                sql.Add("               from XLXSCLHQ,XLXSBJCL");
                sql.Add("           where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                sql.Add("           and XLXSCLHQ_YXQS<=:pBJRQ");
                sql.Add("           and (XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                sql.Add("           and XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                sql.Add("           group by XLXSCLHQ_BJCLID");
                sql.Add("       ) x");
                sql.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                sql.Add("   and XLXSCLHQ_BJCLID=BJCLID");
                sql.Add("   and XLXSCLHQ_YXQS=maxYXQS");
                sql.Add(" ) bjdclhq on bjdclhq.BJCLID=XLXSBJCL_BJCLID");
                
            }



            sql.Add("left join ");
            sql.Add("   ( ");
            // Prices specific to pJGBID. The <> 'ZZZZZZZZ' test keeps out the shared rows that the
            // date-based joins use.
            sql.Add("       select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG ");
            sql.Add("       from XLXSCLHQ ");
            sql.Add("       where XLXSCLHQ_JGBID<>'ZZZZZZZZ' and XLXSCLHQ_JGBID=:pJGBID  ");
            sql.Add("   )jgbclhq on jgbclhq.BJCLID=XLXSBJCL_BJCLID ");

            sql.Add(" left join ");
            // Flags each material that another material names in XLXSBJCL_JGYBJCLID, giving it PX0
            // = 0. The order-by then lists these materials first through isnull(PX0,1).
            sql.Add(" ( select distinct XLXSBJCL_JGYBJCLID as BJCLID,0 as PX0 from XLXSBJCL C where isnull(C.XLXSBJCL_JGYBJCLID,' ')<>' ' ) jgybjcl ");
            sql.Add(" on jgybjcl.BJCLID=XLXSBJCL_BJCLID ");

            sql.Add(" where  1 = 1 ");
            // 取报价单中关联的物料材料
            sql.Add(" and exists ( ");
            // The quote's detail lines are matched to XLXSCLQD on XLXHID, XLGGID and XLBZID, and
            // on DYDJID with nulls mapped to ' ', so a null matches a null. They then reach
            // XLJGCZBLM rows with a non-blank CLQDL. Material B is kept when it is the row's
            // material, or the material that row's JGYBJCLID names.
            sql.Add("     SELECT 1 FROM XLXSBJDMX");
            sql.Add("     LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID = XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND isnull(XLXSCLQD_DYDJID,' ') = isnull(XLXSBJDMX_DYDJID,' ') ");
            sql.Add("     LEFT JOIN XLJGCZBLM ON XLJGCZBLM_JGCZBID = XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID  ");
            sql.Add("     LEFT JOIN XLXSBJCL A on A.XLXSBJCL_BJCLID = XLJGCZBLM_BJCLID ");
            sql.Add("     WHERE XLXSBJDMX_BJDID = :pBJDID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' and XLXSCLQD_WPID = 'ZZZZ' and (A.XLXSBJCL_BJCLID = B.XLXSBJCL_BJCLID or isnull(A.XLXSBJCL_JGYBJCLID,' ') = B.XLXSBJCL_BJCLID ) ");
            sql.Add(" ) ");
            // Rows are ordered by referenced materials first, then BJHQ, then zero price before
            // non-zero, then material ID.
            sql.Add(" order by isnull(jgybjcl.PX0,1),XLXSBJCL_BJHQ,px,XLXSBJCL_BJCLID ");

            // Parameters are bound after the whole text is built, so both join branches are
            // complete before any value is set.
            sql.ParamByName("pBJRQ").Value = sBJRQ;
            // Today's date is passed as a date value, so the date comparison does not depend on the
            // server's culture format.
            sql.ParamByName("pCurDate").Value = System.DateTime.Today;
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pBJDID").Value = sBJDID;
            sql.ParamByName("pBJFLID").Value = sBJFLID;

            return sql;
        }

        /// <summary>
        /// 查询数据数据库数据
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public override bool Querying(SqlBuilder sql)
        {
            // Both the columns and the rows are cleared, so the table takes its shape from this
            // result rather than from an earlier query on the same entity.
            Entites.Columns.Clear();
            Entites.Clear();
            return base.Querying(sql);
        }
    }
}
