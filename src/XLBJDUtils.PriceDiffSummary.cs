/*
 * Rebuilds one quote's stored text summary of totals and rates, split by product category, and
 * chains the UpdateJSJGS overloads down to their fullest form. UpdateXLXSBJDJCXJ4 reads the
 * quote's category id and takes the rate type from that category's info. It then deletes the
 * quote's old XLXSBJDJCXJ4 row, runs one union query over the detail lines, and inserts a single
 * new row. That row's two text columns are assembled by SQL concatenation from the query result.
 * The caller's SqlBuilder is cleared and refilled before every statement, so it must not hold
 * anything the caller still needs. Each UpdateJSJGS overload fills in defaults and passes on; the
 * shortest forms open their own DBERP database.
 */
using System;
using System.Text;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using System.Data;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2.Data;
using BraraRia.N_WORKFLOW.CSBJWZDY8;
using BraraRia.N_COMPRESS.CBJSJCLBCCL1;
using BraraRia.N_PUBLIC.Data;

namespace BraraRia.CableSalesQuote
{
    #region 小冷

    public partial class XLBJDUtils
    {
        public static void UpdateXLXSBJDJCXJ4(TDatabase dberp, SqlBuilder SQL, string sBJDID)
        {
            // Any summary method other than "4" returns at once and leaves XLXSBJDJCXJ4 as it is,
            // including any row written earlier.
            if (GetQuotationConfig(100860008).RecordSummaryMethod != "4")
                return;
            SQL.Clear();
            SQL.Add("select XLXSBJD_BJFLID from XLXSBJD where XLXSBJD_BJDID=:pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet Tmp = dberp.OpenDataSet(SQL);
            if (Tmp.Tables[0].Rows.Count > 0)
            {
                // Only the first matching header row is read. If the quote header is absent,
                // nothing is deleted or written.
                string sBJFLID = Tmp.Tables[0].Rows[0][0].ToString().Trim();
                ComponentCategoryInfo xlxsBjfl = GetBJFLXX(sBJFLID);
                // This rate type, "1" to "5", picks the subquery emitted in both halves of the
                // union. Any other value, including empty, makes every rate 0.
                string sXJJSLX = xlxsBjfl.XLXSBJFL_ZDXJJCLLX;
                SQL.Clear();
                // The delete runs before the detail query. If that query then returns no rows, the
                // quote is left with no summary row at all.
                SQL.Add("delete from XLXSBJDJCXJ4 where XLXSBJDJCXJ4_BJDID=:pBJDID ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

                var sbMXSql = new StringBuilder();
                // First half of the union gives one row per product category, over lines whose
                // WGCPBZ is not 'Y'. px2 = 0 sorts these rows before the WGCPBZ = 'Y' row.
                sbMXSql.AppendLine(" select 0 as px2,");
                // The label joins category id and name with '|' and appends the fixed subtotal
                // suffix. A missing id or name is replaced by a space before rtrim.
                sbMXSql.AppendLine("   rtrim(isnull(a.XLXSCPML_CPMLID,' '))||'|'||rtrim(isnull(a.XLXSCPML_CPMLMC,' '))||'非外购(小计)'  as HZFS, ");
                // The category total is BJSL times ZDXJ, summed over every line in the group. This
                // includes lines whose BJJE is 0, which the rate subqueries exclude.
                sbMXSql.AppendLine("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJZJE,  ");
                if (sXJJSLX.Equals("1"))//[1\直接率:原始底价/投标价]
                {
                    // Type 1 takes 100 minus the ZDXJ total over the BJJE total, with the ratio
                    // rounded to 4 places before scaling. For example, 80 over 100 gives 0.8, so
                    // 100 − 80 = 20. A zero BJJE sum yields 0 instead of dividing.
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    // Category lookup tries the model-list entry for the line's own DYDJID first,
                    // then the entry with a blank DYDJID. The CASE takes the first non-blank
                    // CPMLID.
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCA on XHMLCA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCB on XHMLCB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCB.XLXSBJXHML_DYDJID = ' '   ");
                    sbMXSql.AppendLine("          left join XLXSCPML c on XLXSCPML_CPMLID = case when ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLCB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') end ");
                    // Correlates to the outer group by comparing category ids with nulls mapped to
                    // ' '. Lines with no category therefore match the outer group whose category
                    // is null.
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCPML_CPMLID,' ') = ISNULL(c.XLXSCPML_CPMLID,' ')  ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ<>'Y' ");
 
                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sXJJSLX.Equals("2"))//[2\间接率:投标价/原始项目底价]
                {
                    // Type 2 takes the BJJE total over the ZDXJ total as a percentage, minus 100.
                    // For example, 100 over 80 gives 1.25, so 125 − 100 = 25. A zero ZDXJ total
                    // yields 0.
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 -100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCA on XHMLCA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCB on XHMLCB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCB.XLXSBJXHML_DYDJID = ' '   ");
                    sbMXSql.AppendLine("          left join XLXSCPML c on XLXSCPML_CPMLID = case when ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLCB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') end ");
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCPML_CPMLID,' ') = ISNULL(c.XLXSCPML_CPMLID,' ')  ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ<>'Y' ");

                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sXJJSLX.Equals("3"))//[3\回归率:投标价/调整后项目底价]
                {
                    // Type 3 takes the ZDXJ total over the BJJE total as a plain percentage, for
                    // example 80 over 100 gives 80. A zero BJJE sum yields 0.
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCA on XHMLCA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCB on XHMLCB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCB.XLXSBJXHML_DYDJID = ' '   ");
                    sbMXSql.AppendLine("          left join XLXSCPML c on XLXSCPML_CPMLID = case when ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLCB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') end ");
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCPML_CPMLID,' ') = ISNULL(c.XLXSCPML_CPMLID,' ')  ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ<>'Y' ");

                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sXJJSLX.Equals("4"))//[4\合同偏离率:调整后项目底价/合同价]
                {
                    // Type 4 takes 100 minus the BJSL × BJDHQCLCB total over the ZDXJ total. For
                    // example, 90 against 100 gives 100 − 90 = 10.
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else 100 - RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCA on XHMLCA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCB on XHMLCB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCB.XLXSBJXHML_DYDJID = ' '   ");
                    sbMXSql.AppendLine("          left join XLXSCPML c on XLXSCPML_CPMLID = case when ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLCB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') end ");
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCPML_CPMLID,' ') = ISNULL(c.XLXSCPML_CPMLID,' ')  ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ<>'Y' ");

                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sXJJSLX.Equals("5"))//[5\标底偏离率:调整后项目底价/招标控制价]
                {
                    // Type 5 divides the ZDXJ total by the BJSL × JGBBJ × DealCoefficient total,
                    // for example 80 over 100 gives 80. DealCoefficient is placed into the SQL
                    // text as its string form, so that form must read as an SQL number.
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + DealCoefficient + ") when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + DealCoefficient + ")),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCA on XHMLCA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    sbMXSql.AppendLine("          left join XLXSBJXHML XHMLCB on XHMLCB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLCB.XLXSBJXHML_DYDJID = ' '   ");
                    sbMXSql.AppendLine("          left join XLXSCPML c on XLXSCPML_CPMLID = case when ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLCB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLCA.XLXSBJXHML_CPMLID,' ') end ");
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCPML_CPMLID,' ') = ISNULL(c.XLXSCPML_CPMLID,' ')  ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ<>'Y' ");
 
                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else
                    sbMXSql.AppendLine("       0 as XLXSBJDMX_ZDXJJCL  ");
                sbMXSql.AppendLine(" from XLXSBJDMX ");
                // The outer FROM resolves each line's category with the same two-step lookup,
                // aliased AA/AB/a. The subqueries repeat that lookup as CA/CB/c so they can
                // compare against a.
                sbMXSql.AppendLine("          left join XLXSBJXHML XHMLAA on XHMLAA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLAA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                sbMXSql.AppendLine("          left join XLXSBJXHML XHMLAB on XHMLAB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLAB.XLXSBJXHML_DYDJID = ' '   ");
                sbMXSql.AppendLine("          left join XLXSCPML a on XLXSCPML_CPMLID = case when ISNULL(XHMLAA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLAB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLAA.XLXSBJXHML_CPMLID,' ') end ");
                sbMXSql.AppendLine(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ<>'Y' ");

                // Grouping by both id and name gives one row per category. Rows with no category
                // fall into a single null group.
                sbMXSql.AppendLine(" group by a.XLXSCPML_CPMLID,a.XLXSCPML_CPMLMC ");
                sbMXSql.AppendLine(" union all  ");
                // Second half of the union gives a single subtotal over lines with WGCPBZ = 'Y'.
                // Its rate subqueries repeat the five formulas without any category joins.
                sbMXSql.AppendLine(" select 1 as px2,'外购(小计)'  as HZFS, ");
                sbMXSql.AppendLine("     sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJZJE,  ");
                if (sXJJSLX.Equals("1"))//[1\直接率:原始底价/投标价]
                {
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0   ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ='Y' ");

                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sXJJSLX.Equals("2"))//[2\间接率:投标价/原始项目底价]
                {
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 -100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0   ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ='Y' ");

                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sXJJSLX.Equals("3"))//[3\回归率:投标价/调整后项目底价]
                {
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0   ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ='Y' ");

                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sXJJSLX.Equals("4"))//[4\合同偏离率:调整后项目底价/合同价]
                {
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else 100 - RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0   ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ='Y' ");

                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sXJJSLX.Equals("5"))//[5\标底偏离率:调整后项目底价/招标控制价]
                {
                    sbMXSql.AppendLine("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + DealCoefficient + ") when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + DealCoefficient + ")),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    sbMXSql.AppendLine("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0   ");
                    sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ='Y' ");

                    sbMXSql.AppendLine("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else
                    sbMXSql.AppendLine("       0 as XLXSBJDMX_ZDXJJCL  ");
                sbMXSql.AppendLine(" from XLXSBJDMX ");
                sbMXSql.AppendLine(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                sbMXSql.AppendLine(" and XLXSBJDMX_WGCPBZ='Y' ");

                // Grouping by the one quote id gives one row when such lines exist. It gives no
                // row otherwise, so the label appears only for quotes that have them.
                sbMXSql.AppendLine(" group by XLXSBJDMX_BJDID");

                // px2 puts category rows first, ordered by label text, and the WGCPBZ = 'Y' row
                // last.
                sbMXSql.AppendLine(" order by  px2,HZFS ");
 
                SQL.Clear();
                SQL.Add(sbMXSql.ToString());
                // One named parameter is used by both outer queries and every subquery, and it is
                // bound once here.
                SQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                Tmp = dberp.OpenDataSet(SQL);
                if (Tmp.Tables[0].Rows.Count > 0)
                {
                    // Both strings begin as the SQL empty literal '' and grow into SQL
                    // expressions, not values. The database evaluates them into multi-line text,
                    // with CR LF after each entry.
                    string sBJJE = "''", sJCL = "''";
                    for (int i = 0; i < Tmp.Tables[0].Rows.Count; i++)
                    {
                        // Doubling single quotes keeps a label that contains ' from ending the
                        // literal it is embedded in.
                        string sHZFS = Tmp.Tables[0].Rows[i]["HZFS"].ToString().Trim().Replace("'", "''");
                        // Both numbers are parsed from the row's text and rounded to 2 places with
                        // RoundX before being written into the text.
                        string strZDXJZJE = NumberUtils.RoundX(CMISproConvert.StrToFloat(Tmp.Tables[0].Rows[i]["XLXSBJDMX_ZDXJZJE"].ToString().Trim()), 2).ToString();
                        string strZDXJJCL = NumberUtils.RoundX(CMISproConvert.StrToFloat(Tmp.Tables[0].Rows[i]["XLXSBJDMX_ZDXJJCL"].ToString().Trim()), 2).ToString();
                        // Example: a row labelled 'C1|Cable非外购(小计)' with total 1234.57 appends
                        // ||'C1|Cable非外购(小计):1234.57元'||char(13)||char(10). The rate string gets
                        // the same label with the rate and '%'.
                        sBJJE = sBJJE + "||'"+sHZFS+":" + strZDXJZJE+"元'||char(13)||char(10)";
                        sJCL = sJCL + "||'" + sHZFS + ":" + strZDXJJCL + "%'||char(13)||char(10)";
                    }
                    SQL.Clear();
                    SQL.Add("insert into XLXSBJDJCXJ4(XLXSBJDJCXJ4_BJDID,XLXSBJDJCXJ4_ZDXJJEXJ,XLXSBJDJCXJ4_ZDXJJCLXJ) ");
                    // The two built expressions become part of the statement text; only the quote
                    // id is bound as a parameter.
                    SQL.Add("  values(:pBJDID,"+sBJJE+","+sJCL+")");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
            }
        }

        #region 

        /// <summary>
        /// Passes an empty sBJDXHList and minBJDXH 0 to the overload below.
        /// </summary>
        public static void UpdateJSJGS(string sBJDID,string sBJFLID, string sBJU002)
        {
            UpdateJSJGS(sBJDID, sBJFLID, sBJU002, "", 0);
        }

        public static void UpdateJSJGS(string sBJDID, string sBJFLID, string sBJU002, string sBJDXHList, int minBJDXH)
        {
            // Gets the context database registered as "DBERP" and makes a fresh SqlBuilder on it,
            // for callers that hold neither.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            UpdateJSJGS(dberp,SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, minBJDXH);
        }

        /// <summary>
        /// Adds false for bYBJ, bWBJ, bWG and bFWG, and an empty sTLcpList.
        /// </summary>
        public static void UpdateJSJGS(TDatabase dberp,SqlBuilder SQL,string sBJDID, string sBJFLID, string sBJU002, string sBJDXHList, int minBJDXH )
        {
            UpdateJSJGS(dberp,SQL,sBJDID, sBJFLID, sBJU002, sBJDXHList, minBJDXH, false, false, false, false, "");
        }

        public static void UpdateJSJGS(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sBJU002, string sBJDXHList, int minBJDXH, bool bYBJ, bool bWBJ, bool bWG, bool bFWG, string sTLcpList)
        {

            // Forwards with DateTime.MinValue as the date argument to the overload that takes one;
            // the update itself is done there.
            UpdateJSJGS(dberp,SQL,sBJDID, sBJFLID, sBJU002, sBJDXHList, minBJDXH, bYBJ, bWBJ, bWG, bFWG,  sTLcpList,DateTime.MinValue);
        }

        #endregion
    }

    #endregion
}
