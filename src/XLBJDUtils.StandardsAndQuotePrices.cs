/*
 * Sets values on the line rows of one quote and recalculates its material and item prices, all
 * through MERGE and UPDATE statements run on the caller's TDatabase. UpdateXDXLBZID works on a
 * chosen subset of the quote's lines. It may first fill XLXSBJDMX_GYKH, then fills
 * XLXSBJDMX_XDXLBZID in three passes run in a fixed order, so a later pass overwrites an earlier
 * one. UpdateQuotePrices writes the two given prices into XLXSBJDCLHQ with tax conversion, copies
 * them into dependent XLXSBJDCLHQ and XLXSBJDWLHQ rows, and then recomputes those rows' totals.
 * Both methods share the caller's SqlBuilder: each statement clears it and rebuilds it, and
 * parameters are bound by name after the text is added.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Class;
using BraraRia.N_MISPRO.Workflow;
using System.Security.Cryptography;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 更新单个规格的当前修订标准
        /// </summary>
        public static void UpdateXDXLBZID(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJDXHList, int minBJDXH, int VBJDID, ref string sErrorNum)
        {
            // This pass runs only when ExistSupplyCustomer() returns true. It sets each selected
            // line's XLXSBJDMX_GYKH from the mapping table that is keyed by the line's standard
            // ID.
            if (ExistSupplyCustomer())
            {
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add(" select XLXSBJDMX_BJDID as BJDID,XLXSBJDMX_XH as XH, XLBZGYKHDZB_GYKH as GYKH ");
                SQL.Add(" from XLXSBJDMX ");
                // The grouped subquery gives one GYKH per standard, the smallest one, so each line
                // joins to at most one value. Because the join is a left join, a selected line
                // whose standard has no mapping row gets a null GYKH and is still updated.
                SQL.Add(" left join (  select XLBZGYKHDZB_XLBZID,min(XLBZGYKHDZB_GYKH) as XLBZGYKHDZB_GYKH  from XLBZGYKHDZB group by XLBZGYKHDZB_XLBZID ) a on XLBZGYKHDZB_XLBZID=XLXSBJDMX_XLBZID ");
                // Lines with a null or blank standard ID are left out of the source and keep their
                // current value.
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and isnull(XLXSBJDMX_XLBZID,' ')<>' '  ");


                // The same line filters appear in every statement here. A minBJDXH of 0 means no
                // lower bound, and 5 selects lines with XH 6 and up. A VBJDID above 0 limits the
                // lines to those listed in V_BJDXH under that ID, and the list is then ignored.
                // With no VBJDID and an empty list, every line of the quote is selected.
                if (minBJDXH != 0)
                {
                    SQL.Add(" and XLXSBJDMX_XH > :minBJDXH");
                }

                if (VBJDID > 0)
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                    SQL.ParamByName("pID").Value = VBJDID;
                }
                else
                {
                    if (!sBJDXHList.Equals(""))
                    {
                        // The list clause is the text returned by GetWhereEqual. It is spliced
                        // into the SQL and is not bound as a parameter.
                        SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                    }
                }
                // The ON clause repeats the source filters, so a target row can match only if it
                // is one of the selected lines.
                SQL.Add("  ) sor ");
                SQL.Add(" on( ");
                SQL.Add("  XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=XH   ");

                if (minBJDXH != 0)
                {
                    SQL.Add("and  XLXSBJDMX_XH > :minBJDXH");
                    // The :minBJDXH value is bound only here, and it also serves the same
                    // parameter used in the source query above.
                    SQL.ParamByName("minBJDXH").Value = minBJDXH;
                }

                if (VBJDID > 0)
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                    SQL.ParamByName("pID").Value = VBJDID;
                }
                else
                {
                    if (!sBJDXHList.Equals(""))
                    {
                        SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                    }
                }

                SQL.Add(" ) ");
                SQL.Add(" when matched then update set  ");
                SQL.Add(" XLXSBJDMX_GYKH= GYKH ");

                // :pBJDID appears in both the source and the ON clause, and this one binding
                // serves both.
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
            }


            // Exits before the three XDXLBZID passes unless ExistsRecord reports a row in
            // XLXSBJXDBZ1. The GYKH pass above runs either way.
            if (!CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJXDBZ1_XLXHID from XLXSBJXDBZ1 where 1=1 "))
                return;


            SQL.Clear();
            SQL.Add(" merge into XLXSBJDMX tar ");
            SQL.Add(" using (  ");
            // The join chain goes from the line to its model, then through XLXSBJXLGGTHB to the
            // replacement spec ID, then to that spec's XLGGB row, and finally to the XLDTJMZHB row
            // that supplies DTJM1.
            SQL.Add("select XLXSBJDMX_BJDID as BJDID,XLXSBJDMX_XH as XH, XDXLBZID");
            SQL.Add(" from XLXSBJDMX ");
            SQL.Add("left join XLXHB on XLXHB_XLXHID=XLXSBJDMX_XLXHID ");
            SQL.Add("left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");

            // The spec row is matched only when its XLGGJDGZ equals the model's rule. A model
            // whose rule is null is treated as rule '0'.
            SQL.Add("left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_XLGGIDCH  and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  "); ///根据规格的细度规则匹配
            SQL.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
            SQL.Add("left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID ");
            SQL.Add("left join ");
            SQL.Add("( ");
            SQL.Add(" select XLXSBJXDBZ1_XLXHID as XLXHID, XLXSBJXDBZ1_DYDJID as DYDJID, ");
            SQL.Add("       XLXSBJXDBZ1_XXJGID as XXJGID,  ");
            SQL.Add("       XLXSBJXDBZ1_XLBZID as XLBZID,XLXSBJXDBZ1_XDXLBZID as XDXLBZID, ");
            SQL.Add("       XLXSBJXDBZ1_ZXJMSX as ZXJMSX, XLXSBJXDBZ1_ZXJMXX as ZXJMXX ");
            SQL.Add(" from XLXSBJXDBZ1 ");
            SQL.Add("where 1=1 ");
            // This first pass uses only the rules that have a DYDJID and a blank XXJGID.
            SQL.Add("    and XLXSBJXDBZ1_DYDJID <> ' ' and XLXSBJXDBZ1_XXJGID = ' ' ");
            SQL.Add(" ) a on   ");
            // A line with a null DYDJID is compared as a single space.
            SQL.Add("   a.XLXHID=XLXSBJDMX_XLXHID  and a.XLBZID=XLXSBJDMX_XLBZID  and a.DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
            // ZXJMXX is a lower bound on DTJM1. A ZXJMSX of 0 means there is no upper bound. For
            // example, with ZXJMXX 10 and ZXJMSX 0, a DTJM1 of 25 matches. With ZXJMSX 16, the
            // same DTJM1 does not match. A missing DTJM1 is compared as 0.
            SQL.Add("   and a.ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((a.ZXJMSX<>0 and a.ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or a.ZXJMSX=0) ");
            // Only lines that found a rule with a non-blank XDXLBZID reach the merge, so lines
            // without a rule keep their existing value. MERGE refuses to update one target row
            // from two source rows, so at most one rule may match each line.
            SQL.Add("where XLXSBJDMX_BJDID=:pBJDID and isnull(XDXLBZID,' ')<>' '  ");


            if (minBJDXH != 0)
            {
                SQL.Add("and  XLXSBJDMX_XH > :minBJDXH");
            }

            if (VBJDID > 0)
            {
                SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                SQL.ParamByName("pID").Value = VBJDID;
            }
            else
            {
                if (!sBJDXHList.Equals(""))
                {
                    SQL.Add("and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                }
            }


            SQL.Add(" ) sor ");
            SQL.Add(" on( ");
            SQL.Add("  XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=XH   ");

            if (minBJDXH != 0)
            {
                SQL.Add("and  XLXSBJDMX_XH > :minBJDXH");
                SQL.ParamByName("minBJDXH").Value = minBJDXH;
            }

            if (VBJDID > 0)
            {
                SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                SQL.ParamByName("pID").Value = VBJDID;
            }
            else
            {
                if (!sBJDXHList.Equals(""))
                {
                    SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                }
            }

            SQL.Add(" ) ");
            SQL.Add(" when matched then update set  ");
            // Each selected line gets the XDXLBZID of the rule that matched it.
            SQL.Add(" XLXSBJDMX_XDXLBZID=XDXLBZID");

            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            // The second pass uses the rules that also have an XXJGID. It runs after the first
            // pass, so a line matched by both passes ends up with this pass's XDXLBZID.
            SQL.Clear();
            SQL.Add(" merge into XLXSBJDMX tar ");
            SQL.Add(" using (  ");
            SQL.Add("select XLXSBJDMX_BJDID as BJDID,XLXSBJDMX_XH as XH, XDXLBZID");
            SQL.Add(" from XLXSBJDMX ");
            SQL.Add("left join XLXHB on XLXHB_XLXHID=XLXSBJDMX_XLXHID ");
            SQL.Add("left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
            SQL.Add("left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_XLGGIDCH  and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  "); ///根据规格的细度规则匹配
            SQL.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
            SQL.Add("left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID ");
            SQL.Add("left join ");
            SQL.Add("( ");
            SQL.Add(" select XLXSBJXDBZ1_XLXHID as XLXHID, XLXSBJXDBZ1_DYDJID as DYDJID, ");
            SQL.Add("       XLXSBJXDBZ1_XXJGID as XXJGID,  ");
            SQL.Add("       XLXSBJXDBZ1_XLBZID as XLBZID,XLXSBJXDBZ1_XDXLBZID as XDXLBZID, ");
            SQL.Add("       XLXSBJXDBZ1_ZXJMSX as ZXJMSX, XLXSBJXDBZ1_ZXJMXX as ZXJMXX ");
            SQL.Add(" from XLXSBJXDBZ1 ");
            SQL.Add("where 1=1 ");
            SQL.Add("    and XLXSBJXDBZ1_DYDJID <> ' ' and XLXSBJXDBZ1_XXJGID <> ' ' ");
            SQL.Add(" ) a on   ");
            // Besides the first pass's conditions, the rule's XXJGID must equal the XXJGID of the
            // line's spec row found through the replacement table.
            SQL.Add("   a.XLXHID=XLXSBJDMX_XLXHID  and a.XLBZID=XLXSBJDMX_XLBZID and a.DYDJID = isnull(XLXSBJDMX_DYDJID, ' ') and a.XXJGID = XLGGB_XXJGID ");
            SQL.Add("   and a.ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((a.ZXJMSX<>0 and a.ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or a.ZXJMSX=0) ");
            SQL.Add("where XLXSBJDMX_BJDID=:pBJDID and isnull(XDXLBZID,' ')<>' '  ");


            if (minBJDXH != 0)
            {
                SQL.Add("and  XLXSBJDMX_XH > :minBJDXH");
            }
            if (VBJDID > 0)
            {
                SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                SQL.ParamByName("pID").Value = VBJDID;
            }
            else
            {
                if (!sBJDXHList.Equals(""))
                {
                    SQL.Add("and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                }
            }



            SQL.Add(" ) sor ");
            SQL.Add(" on( ");
            SQL.Add("  XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=XH   ");

            if (minBJDXH != 0)
            {
                SQL.Add("and  XLXSBJDMX_XH > :minBJDXH");
                SQL.ParamByName("minBJDXH").Value = minBJDXH;
            }

            if (VBJDID > 0)
            {
                SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                SQL.ParamByName("pID").Value = VBJDID;
            }
            else
            {
                if (!sBJDXHList.Equals(""))
                {
                    SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                }
            }

            SQL.Add(" ) ");
            SQL.Add(" when matched then update set  ");
            SQL.Add(" XLXSBJDMX_XDXLBZID=XDXLBZID");

            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            // The third pass uses the rules whose PPLX is 'B' and matches them on the standard ID
            // alone, with no model, DYDJID or DTJM1 check. It runs last, so it overrides both
            // earlier passes for every selected line whose standard has such a rule.
            SQL.Clear();
            SQL.Add(" merge into XLXSBJDMX tar ");
            SQL.Add(" using ( ");
            SQL.Add(" select XLXSBJDMX_BJDID as BJDID, ");
            SQL.Add("        XLXSBJDMX_XH as XH, ");
            SQL.Add("        a.XDXLBZID ");
            SQL.Add(" from XLXSBJDMX ");
            SQL.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID ");
            SQL.Add(" left join ( ");
            SQL.Add("     select XLXSBJXDBZ1_XLBZID as XLBZID, ");
            SQL.Add("            XLXSBJXDBZ1_XDXLBZID as XDXLBZID ");
            SQL.Add("     from XLXSBJXDBZ1 ");
            SQL.Add("     where XLXSBJXDBZ1_PPLX = 'B' ");
            SQL.Add(" ) a on a.XLBZID = XLXSBJDMX_XLBZID ");
            SQL.Add(" where XLXSBJDMX_BJDID = :pBJDID ");
            // Lines without a 'B' rule are dropped here and keep what the earlier passes set.
            SQL.Add("   and isnull(a.XDXLBZID,' ') <> ' ' ");
            if (minBJDXH != 0)
            {
                SQL.Add(" and XLXSBJDMX_XH > :minBJDXH ");
            }
            if (VBJDID > 0)
            {
                SQL.Add(" and exists ( ");
                SQL.Add("     select 1 from V_BJDXH ");
                SQL.Add("     where V_BJDXH_ID = :pID ");
                SQL.Add("       and V_BJDXH_BJDID = XLXSBJDMX_BJDID ");
                SQL.Add("       and V_BJDXH_BJDXH = XLXSBJDMX_XH ");
                SQL.Add(" ) ");
                SQL.ParamByName("pID").Value = VBJDID;
            }
            else if (!sBJDXHList.Equals(""))
            {
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            }
            SQL.Add(" ) sor ");

            SQL.Add(" on ( ");
            SQL.Add("     XLXSBJDMX_BJDID = :pBJDID ");
            SQL.Add("     and XLXSBJDMX_XH = XH ");
            if (minBJDXH != 0)
            {
                SQL.Add(" and XLXSBJDMX_XH > :minBJDXH ");
                SQL.ParamByName("minBJDXH").Value = minBJDXH;
            }
            if (VBJDID > 0)
            {
                SQL.Add(" and exists ( ");
                SQL.Add("     select 1 from V_BJDXH ");
                SQL.Add("     where V_BJDXH_ID = :pID ");
                SQL.Add("       and V_BJDXH_BJDID = XLXSBJDMX_BJDID ");
                SQL.Add("       and V_BJDXH_BJDXH = XLXSBJDMX_XH ");
                // :pID was already bound in the source part of this statement, and that binding
                // covers this reference too.
                SQL.Add(" ) ");
            }
            else if (!sBJDXHList.Equals(""))
            {
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            }
            SQL.Add(" ) ");
            SQL.Add(" when matched then update set ");
            SQL.Add("     XLXSBJDMX_XDXLBZID = XDXLBZID ");

            SQL.ParamByName("pBJDID").Value = sBJDID;
            // No statement in this method sets sErrorNum.
            dberp.ExecSQL(SQL);
        }



        /// <summary>
        /// 根据图零计金额来更新报价单金额
        /// </summary>
        public static void UpdateQuotePrices(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sTBJCLID, string sLBJCLID, double fTJ, double fLJ, bool bHSBZ, string sWHRID, string sWHR)
        {
            // When bHSBZ is true, fTJ and fLJ are treated as tax-inclusive prices. When it is
            // false, they are treated as tax-exclusive. The net figure is derived from the
            // XLXSBJCL_ZZSL percentage of the material row with the given ID.
            if (bHSBZ)
            {
                SQL.Clear();
                SQL.Add(" MERGE INTO XLXSBJDCLHQ t1");
                SQL.Add(" USING (SELECT XLXSBJCL_BJCLID AS BJCLID, XLXSBJCL_ZZSL FROM XLXSBJCL WHERE XLXSBJCL_BJCLID = :pBJCLID) t2");
                SQL.Add(" ON (t1.XLXSBJDCLHQ_BJCLID = t2.BJCLID AND t1.XLXSBJDCLHQ_BJDID = :pBJDID)");
                SQL.Add(" WHEN MATCHED THEN");
                SQL.Add("  UPDATE SET t1.XLXSBJDCLHQ_HSJG = RoundFix(:pJG, "+BJCLPriceDecimal+"),");
                // For example, a price of 113 with ZZSL 13 gives 113/(1+13/100.0) = 100 before
                // RoundFix. BJCLPriceDecimal is concatenated into the text as RoundFix's second
                // argument.
                SQL.Add("             t1.XLXSBJDCLHQ_WSJG = RoundFix(:pJG/(1+t2.XLXSBJCL_ZZSL/100.0), "+BJCLPriceDecimal+"),");
                SQL.Add("             t1.XLXSBJDCLHQ_WHRID = :pWHRID,");
                SQL.Add("             t1.XLXSBJDCLHQ_WHR = :pWHR, ");
                SQL.Add("             t1.XLXSBJDCLHQ_WHSJ = :pWHSJ ");

                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pJG").Value = fTJ;
                SQL.ParamByName("pBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;

                // The first run writes fTJ to the sTBJCLID row of this quote.
                dberp.ExecSQL(SQL);


                // The statement text is kept, and only its parameters are rebound, so the same
                // MERGE runs again with fLJ for the sLBJCLID row.
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pJG").Value = fLJ;
                SQL.ParamByName("pBJCLID").Value = sLBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;

                dberp.ExecSQL(SQL);


            }
            else
            {
                SQL.Clear();

                SQL.Add(" MERGE INTO XLXSBJDCLHQ t1");
                SQL.Add(" USING (SELECT XLXSBJCL_BJCLID AS BJCLID, XLXSBJCL_ZZSL FROM XLXSBJCL WHERE XLXSBJCL_BJCLID = :pBJCLID) t2");
                SQL.Add(" ON (t1.XLXSBJDCLHQ_BJCLID = t2.BJCLID AND t1.XLXSBJDCLHQ_BJDID = :pBJDID)");
                SQL.Add(" WHEN MATCHED THEN");
                // For example, a net price of 100 with ZZSL 13 gives a gross price of
                // 100*(1+13/100.0) = 113 before RoundFix.
                SQL.Add("  UPDATE SET t1.XLXSBJDCLHQ_HSJG = RoundFix(:pJG*(1+XLXSBJCL_ZZSL/100.0),"+BJCLPriceDecimal+"), ");
                SQL.Add("             t1.XLXSBJDCLHQ_WSJG = RoundFix(:pJG,"+BJCLPriceDecimal+"), ");
                SQL.Add("             t1.XLXSBJDCLHQ_WHRID = :pWHRID,");
                SQL.Add("             t1.XLXSBJDCLHQ_WHR = :pWHR, ");
                SQL.Add("             t1.XLXSBJDCLHQ_WHSJ = :pWHSJ ");

                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pJG").Value = fTJ;
                SQL.ParamByName("pBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;

                dberp.ExecSQL(SQL);

                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pJG").Value = fLJ;
                SQL.ParamByName("pBJCLID").Value = sLBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;

                dberp.ExecSQL(SQL);
            }



            // The price just written for a material is copied into every row of the quote whose
            // JGYBJCLID1 names that material. The copy becomes the row's base price 1, and its
            // ratio is reset to 1.0. The two price assignments above must run first, because this
            // step reads their results.
            SQL.Clear();


            SQL.Add("MERGE INTO XLXSBJDCLHQ target\r\n                        USING (\r\n                            SELECT XLXSBJDCLHQ_WSJG as WSJG, XLXSBJDCLHQ_HSJG as HSJG\r\n                            FROM XLXSBJDCLHQ\r\n                            WHERE XLXSBJDCLHQ_BJDID = :pBJDID AND XLXSBJDCLHQ_BJCLID = :pBJCLID\r\n                        ) source\r\n                        ON (target.XLXSBJDCLHQ_BJDID = :pBJDID AND target.XLXSBJDCLHQ_JGYBJCLID1 = :pBJCLID)\r\n                        WHEN MATCHED THEN\r\n                            UPDATE SET ");
            SQL.Add("  XLXSBJDCLHQ_WSJG1 = RoundFix(source.WSJG,"+BJCLPriceDecimal+"),");
            SQL.Add("  XLXSBJDCLHQ_HSJG1 = RoundFix(source.HSJG,"+BJCLPriceDecimal+"),");
            SQL.Add("  XLXSBJDCLHQ_JGBL1=1.0,  ");
            SQL.Add("  XLXSBJDCLHQ_WHRID = :pWHRID,  ");
            SQL.Add("  XLXSBJDCLHQ_WHR = :pWHR,  ");
            SQL.Add("  XLXSBJDCLHQ_WHSJ = :pWHSJ  ");

            // The copy runs once for each ID that is not blank after trimming, first for sTBJCLID
            // and then for sLBJCLID, each time with the same statement text.
            if (!sTBJCLID.Trim().Equals(""))
            {
                SQL.ParamByName("pBJDID").Value = sBJDID; /// 防clear
                SQL.ParamByName("pBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
            }

            if (!sLBJCLID.Trim().Equals(""))
            {
                SQL.ParamByName("pBJDID").Value = sBJDID; /// 防clear
                SQL.ParamByName("pBJCLID").Value = sLBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;

                dberp.ExecSQL(SQL);
            }

            // This is a separate statement because a SET expression reads the row's values from
            // before that statement ran. WSJG1 therefore has to be written before this step can
            // use it. With JGBL1 now 1.0, a WSJG1 of 100 and a WSJGF of 5 give a WSJG of 105.
            if (!sTBJCLID.Trim().Equals(""))
            {
                SQL.Clear();
                SQL.Add("update XLXSBJDCLHQ set XLXSBJDCLHQ_WSJG=RoundFix(XLXSBJDCLHQ_WSJG1*XLXSBJDCLHQ_JGBL1+XLXSBJDCLHQ_WSJGF,"+BJCLPriceDecimal+"),");
                SQL.Add("                       XLXSBJDCLHQ_HSJG=RoundFix(XLXSBJDCLHQ_HSJG1*XLXSBJDCLHQ_JGBL1+XLXSBJDCLHQ_HSJGF,"+BJCLPriceDecimal+") ");
                SQL.Add(" where XLXSBJDCLHQ_BJDID=:pBJDID");
                SQL.Add("   and XLXSBJDCLHQ_JGYBJCLID1=:pTBJCLID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
                dberp.ExecSQL(SQL);
            }

            // The same recompute is applied to the rows that depend on sLBJCLID, using its own
            // parameter name after the clear.
            if (!sLBJCLID.Trim().Equals(""))
            {
                SQL.Clear();
                SQL.Add("update XLXSBJDCLHQ set XLXSBJDCLHQ_WSJG=RoundFix(XLXSBJDCLHQ_WSJG1*XLXSBJDCLHQ_JGBL1+XLXSBJDCLHQ_WSJGF,"+BJCLPriceDecimal+"),");
                SQL.Add("                       XLXSBJDCLHQ_HSJG=RoundFix(XLXSBJDCLHQ_HSJG1*XLXSBJDCLHQ_JGBL1+XLXSBJDCLHQ_HSJGF,"+BJCLPriceDecimal+") ");
                SQL.Add(" where XLXSBJDCLHQ_BJDID=:pBJDID");
                SQL.Add("   and XLXSBJDCLHQ_JGYBJCLID1=:pLBJCLID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;
                dberp.ExecSQL(SQL);
            }



            // Each XLXSBJDWLHQ row of this quote whose JGYBJCLID1 points at one of the two priced
            // materials gets that material's current prices as base price 1, and its ratio is
            // reset to 1.0.
            SQL.Clear();
            SQL.Add("  merge into XLXSBJDWLHQ tar\r\n                        using\r\n                        (\r\n\t                        select XLXSBJDWLHQ_WLID as WLID,XLXSBJDCLHQ_WSJG as WSJG,XLXSBJDCLHQ_HSJG as HSJG\r\n\t                        from XLXSBJDWLHQ\r\n\t                        left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=XLXSBJDWLHQ_JGYBJCLID1\r\n\t                        where XLXSBJDWLHQ_BJDID=:pBJDID   ");
            // The filter selects only the IDs that are not empty. When both are empty, 1<>1
            // empties the source, so the MERGE changes nothing.
            if (!sTBJCLID.Equals("") && sLBJCLID.Equals(""))
            {
                SQL.Add("    and XLXSBJDCLHQ_BJCLID=:pTBJCLID");
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
            }
            else if (sTBJCLID.Equals("") && !sLBJCLID.Equals(""))
            {
                SQL.Add("    and XLXSBJDCLHQ_BJCLID=:pLBJCLID");
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;
            }
            else if (!sTBJCLID.Equals("") && !sLBJCLID.Equals(""))
            {
                SQL.Add("    and (XLXSBJDCLHQ_BJCLID=:pTBJCLID or XLXSBJDCLHQ_BJCLID=:pLBJCLID)");
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;
            } else
            {
                SQL.Add("    and 1<>1 ");
            }
            // The ON clause pairs each source row with the XLXSBJDWLHQ row that has the same WLID
            // in this quote.
            SQL.Add(") sor ON (XLXSBJDWLHQ_BJDID=:pBJDID and XLXSBJDWLHQ_WLID=WLID   ) \r\n                        when matched then update set XLXSBJDWLHQ_WSJG1=RoundFix(WSJG," + BJCLPriceDecimal + "),XLXSBJDWLHQ_HSJG1=RoundFix(HSJG," + BJCLPriceDecimal + ") , XLXSBJDWLHQ_JGBL1=1.0   ");

            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);



            // The same source selection is rebuilt here so that the totals are recomputed only for
            // the rows updated in the previous step. This step runs after that one because WSJG1
            // must already hold the new value.
            SQL.Clear();
            SQL.Add("  merge into XLXSBJDWLHQ tar\r\n                        using\r\n                        (\r\n\t                        select XLXSBJDWLHQ_WLID as WLID,XLXSBJDCLHQ_WSJG as WSJG,XLXSBJDCLHQ_HSJG as HSJG\r\n\t                        from XLXSBJDWLHQ\r\n\t                        left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=XLXSBJDWLHQ_JGYBJCLID1\r\n\t                        where XLXSBJDWLHQ_BJDID=:pBJDID   ");
            if (!sTBJCLID.Equals("") && sLBJCLID.Equals(""))
            {
                SQL.Add("    and XLXSBJDCLHQ_BJCLID=:pTBJCLID");
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
            }
            else if (sTBJCLID.Equals("") && !sLBJCLID.Equals(""))
            {
                SQL.Add("    and XLXSBJDCLHQ_BJCLID=:pLBJCLID");
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;
            }
            else if (!sTBJCLID.Equals("") && !sLBJCLID.Equals(""))
            {
                SQL.Add("    and (XLXSBJDCLHQ_BJCLID=:pTBJCLID or XLXSBJDCLHQ_BJCLID=:pLBJCLID)");
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;
            }
            else
            {
                SQL.Add("    and 1<>1 ");
            }
            // The total equals the base price times the ratio plus the extra amount. With a ratio
            // of 1.0, an HSJG1 of 113 and an HSJGF of 2 give an HSJG of 115.
            SQL.Add(") sor ON (XLXSBJDWLHQ_BJDID=:pBJDID and XLXSBJDWLHQ_WLID=WLID   ) \r\n                        when matched then update set XLXSBJDWLHQ_WSJG=RoundFix(XLXSBJDWLHQ_WSJG1*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF," + BJCLPriceDecimal + "), ");
            SQL.Add("    XLXSBJDWLHQ_HSJG=RoundFix(XLXSBJDWLHQ_HSJG1*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF," + BJCLPriceDecimal + ")  ");

            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
        }
    }
}
