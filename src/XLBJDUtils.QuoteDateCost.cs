/*
 * Computes a cable line's bill-of-materials cost at the prices in force on a quote date, as
 * tax-inclusive and tax-exclusive totals plus a flag for zero-priced materials. GetCLCB_BJRHQ
 * first finds the bill's price-matrix ID and version. It then reads that matrix's column
 * definitions and sorts each column onto one of two pricing routes. Columns in Map_GSJWL are
 * priced by quote material from XLXSCLHQ in one dynamically built query. Columns in Map_KFQWL are
 * priced by material ID from XLXSWLHQ in batched queries, and the sums and flags of both routes
 * are merged into one dictionary.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Script.Serialization;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPROAS;
using BraraRia.N_COMPRESS.Util;
using BraraRia.N_PUBLIC;
using System.Net.Mail;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线路销售报价作业工具类
    /// </summary>
    public partial class XLBJDUtils
    {   
        /// <summary>
        /// 获取材料清单报价日后的成本材料成本
        /// </summary>
        /// <param name="sBJRQ">报价日期</param>
        /// <param name="sXLXHID">线类型ID</param>
        /// <param name="sXLGGID">线规格ID</param>
        /// <param name="sXLBZID">线标准ID</param>
        /// <param name="sDYDJID">电压等级ID</param>
        /// <returns>{CLCB:成本含税材料成本,WSCLCB:成本不含税材料成本,JgIsZero:材料含税价格是否存在为0(1是,0否)}</returns>
        public static Dictionary<string, double> GetCLCB_BJRHQ(string sBJRQ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
          

            // Totals from the XLXSCLHQ route; they stay 0 when no bill row or result row is found.
            double JGCZBZRQCLCB = 0;
            double JGCZBZRQWSCLCB = 0;
            // Running totals over every XLXSWLHQ batch query; each batch adds the values of its
            // first result row.
            double WLHQCLCB = 0;
            double WLHQWSCLCB = 0;
            // Set by any query whose JgIsZero comes back 'Y' and never cleared, so one flagged
            // column in any query yields JgIsZero 1.
            bool IsJgHSZero = false;



            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SqlSentence = new SqlBuilder(Database);
            SqlSentence.Clear();
            // Only the row with XLXSCLQD_WPID='ZZZZ' supplies the price matrix; when none exists
            // the whole calculation is skipped and all three results are 0.
            SqlSentence.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            SqlSentence.Add(" and XLXSCLQD_WPID='ZZZZ'");
            SqlSentence.ParamByName("pXLXHID").Value = sXLXHID;
            SqlSentence.ParamByName("pXLGGID").Value = sXLGGID;
            SqlSentence.ParamByName("pXLBZID").Value = sXLBZID;
            // A blank or whitespace-only voltage-level ID is bound as a single space instead of an
            // empty string; a null ID throws at Trim.
            SqlSentence.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
            DataSet ds = Database.OpenDataSet(SqlSentence);
            if (ds.Tables[0].Rows.Count > 0)
            {

                // Only the first matching row is used if several exist.
                string JGCZBID = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                string JGCZBBBID = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();


                SqlSentence.Clear();
                // isnull turns a missing BJRCLCB flag into 'N', and the blank-label filter below
                // means every key added to the maps is a non-blank column label such as 第05列.
                SqlSentence.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBML_CZBLX,isnull(XLJGCZBLM_BJRCLCB,'N') as XLJGCZBLM_BJRCLCB from XLJGCZBLM");
                SqlSentence.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                SqlSentence.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLJGCZBLM_JGCZBID");
                SqlSentence.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                SqlSentence.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                SqlSentence.Add(" order by XLJGCZBLM_CLQDL");
                SqlSentence.ParamByName("pJGCZBID").Value = JGCZBID;
                SqlSentence.ParamByName("pJGCZBBBID").Value = JGCZBBBID;
                DataSet ds1 = Database.OpenDataSet(SqlSentence);

                // Map_GSJWL and Map_KFQWL split the columns by pricing route, keyed by column
                // label with the quote-material ID as value. Map_CLQDLBJRCLCB holds the labels
                // flagged BJRCLCB 'Y'. Dictionary.Add throws ArgumentException if a label repeats
                // within one map.
                Dictionary<string, string> Map_GSJWL = new Dictionary<string, string>();
                Dictionary<string, string> Map_KFQWL = new Dictionary<string, string>();
                Dictionary<string, string> Map_CLQDLBJRCLCB = new Dictionary<string, string>();

                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {

                    // A matrix of type B sends every column to the XLXSCLHQ route regardless of
                    // BJHQ; a null type from the left join reads as an empty string and falls
                    // through to the BJHQ test.
                    if (ds1.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim().Equals("B"))
                    {
                        Map_GSJWL.Add(ds1.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds1.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                    }
                    else
                    {
                        // Only BJHQ '2' sends a column to the per-material XLXSWLHQ route; any
                        // other value, null included, keeps it on the XLXSCLHQ route.
                        if (ds1.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                        {
                            Map_KFQWL.Add(ds1.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds1.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                        else
                        {
                            Map_GSJWL.Add(ds1.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds1.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                    }

                    // Flagged columns stay in their route map: the XLXSCLHQ query multiplies their
                    // prices by 0, and the XLXSWLHQ batches add no terms for them.
                    if (ds1.Tables[0].Rows[i]["XLJGCZBLM_BJRCLCB"].ToString().Trim().Equals("Y"))
                    {
                        Map_CLQDLBJRCLCB.Add(ds1.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds1.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim());

                    }
                }


                SqlSentence.Clear();
                // The select list holds two sums over Map_GSJWL, each closed by a literal 0 that
                // absorbs the trailing plus, so an empty map still yields valid SQL with both
                // costs 0.
                SqlSentence.Add("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,");


                foreach (string pCLQDL in Map_GSJWL.Keys)
                {
                    var iCLQDL = pCLQDL;

                    // The column number is the label with 第 and 列 removed, so 第05列 gives 05 and
                    // the term multiplies XLXSCLQD_SL05 by CLJG05, by one plus SHL05 percent, and
                    // by CLJGBL05. With SHL 0 and CLJGBL 1, quantity 2 at price 10 gives 20.
                    SqlSentence.Add(string.Format("XLXSCLQD_SL{0}*CLJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+",
                                 iCLQDL.Replace("第", "").Replace("列", "")));
                }

                // CLJG is taken from XLXSCLHQ_WSJG, so this sum is the tax-exclusive cost.
                SqlSentence.Add("0 as WSCLCB, ");

                foreach (string pCLQDL in Map_GSJWL.Keys)
                {
                    var iCLQDL = pCLQDL;

                    // The same terms with HSJG, the tax-inclusive price, give CLCB.
                    SqlSentence.Add(string.Format("XLXSCLQD_SL{0}*HSJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+",
                                iCLQDL.Replace("第", "").Replace("列", "")));
                }
            

                SqlSentence.Add("0 as CLCB, ");


                // With no price-book columns outside Map_CLQDLBJRCLCB, a case without any when
                // clause would not be valid SQL, so the constant 'N' is used instead.
                if (Map_GSJWL.Keys.Any(k => !Map_CLQDLBJRCLCB.ContainsKey(k)))
                {
                    SqlSentence.Add("case ");
                    foreach (string pCLQDL in Map_GSJWL.Keys)
                    {
                        var iCLQDL = pCLQDL;

                        // Flagged columns get no when clause: the pivot below forces their HSJG to
                        // 0, so they would raise the flag whenever their quantity is positive.
                        if (Map_CLQDLBJRCLCB.ContainsKey(iCLQDL))
                        {
                        }
                        else
                        SqlSentence.Add(string.Format(" when (XLXSCLQD_SL{0}>0 and HSJG{0}=0) then 'Y' ",
                        iCLQDL.Replace("第", "").Replace("列", "")));
                    }
                    // A 'Y' means at least one column has a positive quantity and a zero
                    // tax-inclusive price.
                    SqlSentence.Add(" else 'N' end as JgIsZero ");

                }
                else
                {
                    SqlSentence.Add(" 'N' as JgIsZero ");
                }



                //公司计物料清单价格
                SqlSentence.Add("from XLXSCLQD ");
                // Subquery c pivots the matrix's material prices into one row per matrix ID and
                // version, with columns CLJG01–CLJG80 and HSJG01–HSJG80 that the outer select
                // names directly.
                SqlSentence.Add("  left join");
                SqlSentence.Add("  (");
                SqlSentence.Add("  select JGCZBID,JGCZBBBID,");
                // Columns 01 to 79 are emitted with a trailing comma, and 80 is written separately
                // without one so the list ends cleanly. Only 第01列 to 第80列 are pivoted, so the
                // column numbers used above must lie in that range.
                for (int i = 1; i < 80; i++)
                {
                    SqlSentence.Add(string.Format(" sum(CLJG{0}) as CLJG{0},sum(HSJG{0}) as HSJG{0},", i.ToString().PadLeft(2, '0')));
                }
                SqlSentence.Add("  sum(CLJG80) as CLJG80,sum(HSJG80) as HSJG80");
                SqlSentence.Add("  from");
                SqlSentence.Add("      (");
                SqlSentence.Add("      select XLJGCZBLM_JGCZBID as JGCZBID,XLJGCZBLM_JGCZBBBID as JGCZBBBID,");


                for (int i = 1; i < 80; i++)
                {

                    // Each XLJGCZBLM row puts its price only into the column matching its own
                    // label and 0 into every other column. The enclosing sum collapses these into
                    // one price per column, and the second case zeroes the price when BJRCLCB is
                    // 'Y'.
                    SqlSentence.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(CLJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as CLJG{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    SqlSentence.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(HSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as HSJG{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                SqlSentence.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(CLJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as CLJG80,");
                SqlSentence.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(HSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as HSJG80 ");
                SqlSentence.Add("      from XLJGCZBLM");
                SqlSentence.Add("      left join ");
                SqlSentence.Add("      (");
                // JGB takes each quote material's price from price book ZZZZZZZZ. Among the
                // entries valid on the quote date (starting on or before it, ending on or after it
                // or open-ended), it uses the one with the latest start date. A material with no
                // such entry gets 0 through isnull.
                SqlSentence.Add("                    select BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
                SqlSentence.Add("                    from XLXSCLHQ,");
                SqlSentence.Add("                    (");
                SqlSentence.Add("                     select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS");
                SqlSentence.Add("                       from XLXSCLHQ");
                SqlSentence.Add("                      where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                SqlSentence.Add("                        and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                SqlSentence.Add("                     group by XLXSCLHQ_BJCLID");
                SqlSentence.Add("                    ) a");
                SqlSentence.Add("                    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                SqlSentence.Add("                    and XLXSCLHQ_BJCLID=BJCLID");
                SqlSentence.Add("                    and XLXSCLHQ_YXQS=maxYXQS");
                SqlSentence.Add("       ) JGB on JGB.BJCLID=XLJGCZBLM_BJCLID");
                SqlSentence.Add("       where XLJGCZBLM_JGCZBID=:pJGCZBID and  XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                SqlSentence.Add("      ) b");
                SqlSentence.Add("  group by JGCZBID,JGCZBBBID");
                // The join is on matrix ID and version, so every bill row using this matrix sees
                // the same prices.
                SqlSentence.Add("  ) c on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID= XLXSCLQD_JGCZBBBID ");
                // This filter has no WPID condition, and only the first returned row is read
                // below.
                SqlSentence.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");

                // Parameters are bound once the text is complete; pJGCZBID and pJGCZBBBID serve
                // the pivot subquery, the rest the outer filter.
                SqlSentence.ParamByName("pBJRQ").Value = sBJRQ;
                SqlSentence.ParamByName("pXLXHID").Value = sXLXHID;
                SqlSentence.ParamByName("pXLGGID").Value = sXLGGID;
                SqlSentence.ParamByName("pXLBZID").Value = sXLBZID;
                SqlSentence.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                SqlSentence.ParamByName("pJGCZBID").Value = JGCZBID;
                SqlSentence.ParamByName("pJGCZBBBID").Value = JGCZBBBID;

                DataSet ds1_1 = Database.OpenDataSet(SqlSentence);
                if (ds1_1.Tables[0].Rows.Count > 0)
                {
                    JGCZBZRQCLCB = CMISproConvert.StrToFloat(ds1_1.Tables[0].Rows[0]["CLCB"].ToString());
                    JGCZBZRQWSCLCB = CMISproConvert.StrToFloat(ds1_1.Tables[0].Rows[0]["WSCLCB"].ToString());


                    if (ds1_1.Tables[0].Rows[0]["JgIsZero"].ToString().Trim().Equals("Y")) IsJgHSZero = true;
                }



                //开发区计物料清单价格
                if (Map_KFQWL.Keys.Count > 0)
                {

                    //计算物料价格
                    string s1_1 = "select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,";
                    // Each batch query is built from fixed pieces (s1_1 to s4_1, s7_1, s8_1) and
                    // per-column pieces (sN_2). The per-column pieces grow with each column and
                    // are emptied after every batch.
                    string s1_2 = string.Empty;

                    string s2_1 = " 0 as WSCLCB,";
                    string s2_2 = string.Empty;
                    // Opens the JgIsZero case; s3_2 supplies the when clauses and s4_1 closes it
                    // with else 'N'.
                    string s3_1 = " 0 as CLCB, case ";
                    string s3_2 = string.Empty;
                    // s4_1 also starts subquery d over XLXSCLQDWL, whose select list s6_2 fills
                    // with each column's WSJG and HSJG.
                    string s4_1 = " else 'N' end as JgIsZero from XLXSCLQD  left join (  select XLXSCLQDWL_JGCZBID as JGCZBID,XLXSCLQDWL_JGCZBBBID as JGCZBBBID,XLXSCLQDWL_DRHH as DRHH, XLXSCLQDWL_JGCZBXH as JGCZBXH, ";
                    string s6_2 = string.Empty;
                    // The constant MJBZ column ends the select list after the trailing comma left
                    // by s6_2.
                    string s7_1 = " ' ' as MJBZ from XLXSCLQDWL ";
                    string s7_2 = string.Empty;
                    // d is matched on matrix ID, version, JGCZBXH and DRHH, so each bill row reads
                    // the material IDs from its own XLXSCLQDWL row.
                    string s8_1 = " ) d on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID= XLXSCLQD_JGCZBBBID and JGCZBXH= XLXSCLQD_JGCZBXH and DRHH=XLXSCLQD_DRHH  where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID";

                    // n counts every key visited, flagged ones included, so it equals
                    // Map_KFQWL.Count exactly at the last key, where the final partial batch is
                    // flushed.
                    int n = 0;

                    foreach (string pCLQDL in Map_KFQWL.Keys)
                    {

                        var iCLQDL = pCLQDL;

                        if (Map_CLQDLBJRCLCB.ContainsKey(iCLQDL))
                        {
                            n++;
                        }
                        else
                        {
                            // The term has the same shape as on the other route, with the price
                            // read from d's WSJG column and null treated as 0.
                            s1_2 += string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)+", iCLQDL.Replace("第", "").Replace("列", ""));
                            s2_2 += string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)+", iCLQDL.Replace("第", "").Replace("列", ""));
                            // isnull makes a material with no valid price count as zero-priced,
                            // which raises the flag when its quantity is positive.
                            s3_2 += string.Format(" when (XLXSCLQD_SL{0}>0 and isnull(HSJG{0},0)=0) then 'Y' ", iCLQDL.Replace("第", "").Replace("列", ""));
                            // cNN is this column's own price join, keyed by the material ID in
                            // XLXSCLQDWL_WLID with the same number.
                            s6_2 += string.Format(" isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0}, ", iCLQDL.Replace("第", "").Replace("列", ""));
                            // For each column, this picks the XLXSWLHQ entry for its material in
                            // price book ' ' that is valid on the quote date and starts latest.
                            // Aliases aNN and cNN carry the column number so several joins can
                            // share one query.
                            s7_2 += " left join";
                            s7_2 += " (";
                            s7_2 += "  select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG";
                            s7_2 += "    from XLXSWLHQ,";
                            s7_2 += "    (";
                            s7_2 += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                            s7_2 += "       from XLXSWLHQ";
                            s7_2 += "      where XLXSWLHQ_JGBID=' '";
                            s7_2 += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                            s7_2 += "      group by XLXSWLHQ_WLID";
                            s7_2 += string.Format(") a{0} ", iCLQDL.Replace("第", "").Replace("列", ""));
                            s7_2 += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                            s7_2 += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", iCLQDL.Replace("第", "").Replace("列", ""));

                            n++;
                        }

                        //每25个料号拼一次
                        if ((n % 25 == 0 || n == Map_KFQWL.Count) && s1_2 != string.Empty)
                        {
                            // A batch runs when n reaches a multiple of 25 or the last key, and
                            // only if it holds an unflagged column, so the case always has a when
                            // clause. Each batch joins at most 25 price subqueries, so 30
                            // unflagged columns give batches of 25 and 5.
                            SqlSentence.Clear();
                            SqlSentence.Add(s1_1);
                            SqlSentence.Add(s1_2);
                            SqlSentence.Add(s2_1);
                            SqlSentence.Add(s2_2);
                            SqlSentence.Add(s3_1);
                            SqlSentence.Add(s3_2);
                            SqlSentence.Add(s4_1);
                            SqlSentence.Add(s6_2);
                            SqlSentence.Add(s7_1);
                            SqlSentence.Add(s7_2);
                            SqlSentence.Add(s8_1);


                            // The date is bound as pRQ, the name used by the joins in s7_2.
                            SqlSentence.ParamByName("pRQ").Value = sBJRQ;
                            SqlSentence.ParamByName("pXLXHID").Value = sXLXHID;
                            SqlSentence.ParamByName("pXLGGID").Value = sXLGGID;
                            SqlSentence.ParamByName("pXLBZID").Value = sXLBZID;
                            SqlSentence.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();

                            DataSet ds1_3 = Database.OpenDataSet(SqlSentence);
                            if (ds1_3.Tables[0].Rows.Count > 0)
                            {
                                // Batches cover disjoint columns, so each batch's first-row costs
                                // are added to the running totals.
                                WLHQCLCB = WLHQCLCB + CMISproConvert.StrToFloat(ds1_3.Tables[0].Rows[0]["CLCB"].ToString());
                                WLHQWSCLCB = WLHQWSCLCB + CMISproConvert.StrToFloat(ds1_3.Tables[0].Rows[0]["WSCLCB"].ToString());

                                if (ds1_3.Tables[0].Rows[0]["JgIsZero"].ToString().Trim().Equals("Y")) IsJgHSZero = true;
                            }

                            // Clearing only the per-column pieces starts the next batch empty
                            // while the fixed pieces are reused.
                            s1_2 = string.Empty;
                            s2_2 = string.Empty;
                            s3_2 = string.Empty;
                            s6_2 = string.Empty;
                            s7_2 = string.Empty;

                        }
                    }

                }



            }




            // Both routes are summed into the final costs.
            Dictionary<string, double> resultMap = new Dictionary<string, double>();
            resultMap.Add("CLCB", JGCZBZRQCLCB + WLHQCLCB);
            resultMap.Add("WSCLCB", JGCZBZRQWSCLCB + WLHQWSCLCB);
            // The flag is stored as 1 or 0 to fit the double-valued dictionary.
            if (IsJgHSZero) resultMap.Add("JgIsZero", 1); else resultMap.Add("JgIsZero", 0);

            return resultMap;

        }
    }
}
