/*
 * Builds a query over the XLXSBJCL table, adding values taken from V_XLXSCLHQ and XLXSCLHQ, and
 * clears the entity's columns and rows before running it. Callers set the public fields first,
 * because SetQuerySql reads them when it assembles the text and binds the parameters. For each
 * material, the values come from matching V_XLXSCLHQ rows when any exist. Otherwise they come from
 * the 'ZZZZZZZZ' rows in effect on today's date. When sJGBIDS is set, a second set of values is
 * joined for comparison, and rows whose HSJG differs sort ahead. FromJGBML narrows the list to the
 * materials named in XLXSBJPZ.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    [EntityTypeAttribute(Db = "DBERP", Table = "XLXSCLHQ", IsWf = false, IsWhr = true, IsAttach = false)]
    public class MaterialPriceQuery : EntityObject
    {
        /// <summary>
        /// These three fields are bound to :pJGBID, :pVID and :pRYID; together they select the
        /// V_XLXSCLHQ rows that take precedence for each material.
        /// </summary>
        public string sJGBID = "";
        public string sVID = "";
        public string sRYID = "";
        /// <summary>
        /// Empty means no comparison: the e join is left out and SYJGB_HSJG and PX are the constant
        /// 0; any other value adds the join and is bound to :pJGBIDS.
        /// </summary>
        public string sJGBIDS = "";
        /// <summary>
        /// When true, only materials whose id equals XLXSBJPZ_TBJCLID or XLXSBJPZ_LBJCLID of the
        /// XLXSBJPZ row with MDID 100860018 are returned.
        /// </summary>
        public bool FromJGBML = false;

        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder r = base.SetQuerySql();

            // The name gets a fixed suffix when XLXSBJCL_TYBZ is 'Y' and a single space otherwise;
            // missing values from d fall back to 0.0 or ' ', except WSJGF, HSJGF and WHSJ, which
            // stay null.
            r.Add(" select XLXSBJCL_BJCLID as XLXSCLHQ_BJCLID,XLXSBJCL_BJCLMC || case when isnull(XLXSBJCL_TYBZ,'N')= 'Y' then '(停用)' else ' ' end as XLXSBJCL_BJCLMC,isnull(d.V_XLXSCLHQ_WSJG,0.0) as XLXSCLHQ_WSJG ,XLXSBJCL_ZZSL,isnull(d.V_XLXSCLHQ_HSJG,0.0) as XLXSCLHQ_HSJG ,");
            r.Add("   d.V_XLXSCLHQ_WSJGF as XLXSCLHQ_WSJGF, d.V_XLXSCLHQ_HSJGF as XLXSCLHQ_HSJGF,  ");
            r.Add("   isnull(d.V_XLXSCLHQ_JGYBJCLID1,' ') as XLXSCLHQ_JGYBJCLID1, isnull(d.V_XLXSCLHQ_JGBL1,0.0) as XLXSCLHQ_JGBL1,  ");
            r.Add("   isnull(d.V_XLXSCLHQ_BZ,' ') as XLXSCLHQ_BZ ,isnull(d.V_XLXSCLHQ_WHR,' ') as XLXSCLHQ_WHR , d.V_XLXSCLHQ_WHSJ as XLXSCLHQ_WHSJ, ");
            if (!sJGBIDS.Equals(""))
            {
                // PX is 0 when d and e disagree on HSJG, with null counted as 0.0, and 1 when they
                // agree; e.g. d 12.5 against e 12.0 gives PX 0, so that row sorts ahead of
                // matching ones.
                r.Add("  isnull(e.XLXSCLHQ_HSJG,0.0) as SYJGB_HSJG, case when isnull(d.V_XLXSCLHQ_HSJG,0.0) <> isnull(e.XLXSCLHQ_HSJG,0.0) then 0 else 1 end  as PX, ");
            }
            else
            {
                // Keeps the same column names as the other branch so the select list and the order
                // by on PX work either way.
                r.Add(" 0 as SYJGB_HSJG, 0 as PX, ");
            }
            // Replaces the raw column with the highest BJCLID of any XLXSBJCL row pointing at this
            // material, or sharing its JGYBJCLID when that is not blank; the unaliased XLXSBJCL
            // refers to the outer row.
            r.Add("   (select max(XLXSBJCL_BJCLID) from XLXSBJCL a where (a.XLXSBJCL_JGYBJCLID =XLXSBJCL.XLXSBJCL_BJCLID  or (a.XLXSBJCL_JGYBJCLID=XLXSBJCL.XLXSBJCL_JGYBJCLID and isnull(XLXSBJCL.XLXSBJCL_JGYBJCLID,' ') <> ' '))) as XLXSBJCL_JGYBJCLID  ");
            r.Add(" from XLXSBJCL  ");

            r.Add("  left join ");
            r.Add("   ( ");
            r.Add("       select V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG,V_XLXSCLHQ_WSJGF, V_XLXSCLHQ_HSJGF, ");
            r.Add("       V_XLXSCLHQ_JGYBJCLID1,V_XLXSCLHQ_JGBL1, ");
            r.Add("       V_XLXSCLHQ_WHR,V_XLXSCLHQ_BZ,V_XLXSCLHQ_WHSJ  ");
            r.Add("       from V_XLXSCLHQ  ");
            // First source of d: rows of V_XLXSCLHQ that match all three bound filters.
            r.Add("       where V_XLXSCLHQ_JGBID=:pJGBID and V_XLXSCLHQ_ID= :pVID and V_XLXSCLHQ_TZRYID = :pRYID  ");
            r.Add("       union all  ");
            // Second source of d: the latest 'ZZZZZZZZ' row per material, used only for materials
            // the first source lacks.
            r.Add("       select XLXSCLHQ_BJCLID as V_XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG as V_XLXSCLHQ_WSJG,XLXSCLHQ_HSJG as V_XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF as V_XLXSCLHQ_WSJGF, ");
            r.Add("       XLXSCLHQ_HSJGF as V_XLXSCLHQ_HSJGF,XLXSCLHQ_JGYBJCLID1 as V_XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_JGBL1 as V_XLXSCLHQ_JGBL1, ");
            r.Add("       XLXSCLHQ_WHR as V_XLXSCLHQ_WHR,XLXSCLHQ_BZ as V_XLXSCLHQ_BZ,XLXSCLHQ_WHSJ as V_XLXSCLHQ_WHSJ  ");
            r.Add("       from XLXSCLHQ,  ");
            r.Add("       (  ");
            // Picks, per material, the greatest YXQS not after :pCKRQ among rows whose YXQZ is on
            // or after it, a null YXQZ counting as open-ended; two rows tied on that YXQS both
            // come through.
            r.Add("               select a.XLXSCLHQ_BJCLID as BJCLID,max(a.XLXSCLHQ_YXQS)as maxYXQS  ");
            r.Add("               from XLXSCLHQ a  ");
            r.Add("               where a.XLXSCLHQ_JGBID='ZZZZZZZZ'   ");
            r.Add("               and a.XLXSCLHQ_YXQS<=:pCKRQ   ");
            r.Add("               and isnull(a.XLXSCLHQ_YXQZ,convert(datetime,'9999-12-31'))>=:pCKRQ  ");
            // Excludes materials already covered by the first source, so d never carries both a
            // specific and a fallback row for one material.
            r.Add("               and not exists   ");
            r.Add("               (   ");
            r.Add("                       select 1  ");
            r.Add("                       from V_XLXSCLHQ b  ");
            r.Add("                       where b.V_XLXSCLHQ_JGBID=:pJGBID and V_XLXSCLHQ_ID= :pVID and V_XLXSCLHQ_TZRYID = :pRYID  ");
            r.Add("                       and b.V_XLXSCLHQ_BJCLID=a.XLXSCLHQ_BJCLID  ");
            r.Add("               )  ");
            r.Add("               group by a.XLXSCLHQ_BJCLID  ");
            r.Add("               ) c  ");
            r.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ'   ");
            r.Add("       and XLXSCLHQ_BJCLID=BJCLID   ");
            r.Add("       and XLXSCLHQ_YXQS=maxYXQS  ");
            r.Add("   ) d on d.V_XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID  ");
            // Same two-source pattern as d, but the first source is XLXSCLHQ rows under :pJGBIDS
            // instead of the view.
            if (!sJGBIDS.Equals(""))
            {
                r.Add("  left join ");
                r.Add("   ( ");
                r.Add("       select XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF, XLXSCLHQ_HSJGF, ");
                r.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_JGBL1, ");
                r.Add("       XLXSCLHQ_WHR,XLXSCLHQ_BZ,XLXSCLHQ_WHSJ  ");
                r.Add("       from XLXSCLHQ  ");
                r.Add("       where XLXSCLHQ_JGBID=:pJGBIDS   ");
                r.Add("       union all  ");
                r.Add("       select XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF, XLXSCLHQ_HSJGF, ");
                r.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_JGBL1, ");
                r.Add("       XLXSCLHQ_WHR,XLXSCLHQ_BZ,XLXSCLHQ_WHSJ  ");
                r.Add("       from XLXSCLHQ,  ");
                r.Add("       (  ");
                r.Add("               select a.XLXSCLHQ_BJCLID as BJCLID,max(a.XLXSCLHQ_YXQS)as maxYXQS  ");
                r.Add("               from XLXSCLHQ a  ");
                r.Add("               where a.XLXSCLHQ_JGBID='ZZZZZZZZ'   ");
                r.Add("               and a.XLXSCLHQ_YXQS<=:pCKRQ   ");
                r.Add("               and isnull(a.XLXSCLHQ_YXQZ,convert(datetime,'9999-12-31'))>=:pCKRQ  ");
                r.Add("               and not exists   ");
                r.Add("               (   ");
                r.Add("                       select 1  ");
                r.Add("                       from XLXSCLHQ b  ");
                r.Add("                       where b.XLXSCLHQ_JGBID=:pJGBIDS  ");
                r.Add("                       and b.XLXSCLHQ_BJCLID=a.XLXSCLHQ_BJCLID  ");
                r.Add("               )  ");
                r.Add("               group by a.XLXSCLHQ_BJCLID  ");
                r.Add("               ) c  ");
                r.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ'   ");
                r.Add("       and XLXSCLHQ_BJCLID=BJCLID   ");
                r.Add("       and XLXSCLHQ_YXQS=maxYXQS  ");
                r.Add("   ) e on e.XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID  ");
                // Bound here because :pJGBIDS occurs only in the e join.
                r.ParamByName("pJGBIDS").Value = sJGBIDS;
            }
            // Always-true condition so the optional filter below can start with 'and'.
            r.Add(" where 1=1");
            if (FromJGBML)
            {
                r.Add(" and ( ");
                // Each subquery is compared with =, so at most one XLXSBJPZ row with that MDID is
                // expected; when its id column is blank or no row exists, that branch matches
                // nothing.
                r.Add("        XLXSBJCL_BJCLID =  (select XLXSBJPZ_TBJCLID from XLXSBJPZ where XLXSBJPZ_MDID = 100860018 and isnull(XLXSBJPZ_TBJCLID,' ' ) <>' '  )");
                r.Add("     or XLXSBJCL_BJCLID =  (select XLXSBJPZ_LBJCLID from XLXSBJPZ where XLXSBJPZ_MDID = 100860018 and isnull(XLXSBJPZ_LBJCLID,' ' ) <>' '  )");
                r.Add("     ) ");
            }
            // A null TYBZ counts as 'N', so 'N' rows come before 'Y' rows, then PX 0 before 1,
            // then by id.
            r.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),PX,XLXSBJCL_BJCLID ");
            r.ParamByName("pJGBID").Value = sJGBID;
            r.ParamByName("pVID").Value = sVID;
            r.ParamByName("pRYID").Value = sRYID;
            // Today's date as text in the current culture's short date format; the one value
            // serves every :pCKRQ occurrence in both joins.
            r.ParamByName("pCKRQ").Value = System.DateTime.Now.ToShortDateString();

            return r;
        }

        /// <summary>
        /// Drops the columns and rows left by an earlier query before the base class runs this one.
        /// </summary>
        public override bool Querying(SqlBuilder sql)
        {
            this.Entites.Columns.Clear();
            this.Entites.Clear();
            return base.Querying(sql);
        }
    }
}
