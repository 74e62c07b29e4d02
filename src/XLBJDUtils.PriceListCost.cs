/*
 * Computes the material cost of one cable item for a quote, then turns a cost into a quoted price
 * through the factors of a price table. GetCLCB_BJHQ finds the item's material-list row, splits
 * its numbered columns into two groups and prices each column by quote date. Each column's cost is
 * quantity × price × (1 + loss%) × ratio, and all sums are scaled by a unit conversion factor.
 * GetCPJJbyCLCB takes a cost, groups the price table's factors by TJYZID and combines them
 * multiplicatively or additively according to each group's JJFS. Both methods open the "DBERP"
 * database and reuse one SqlBuilder, clearing it before each query.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Newtonsoft.Json;
using System.Web;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单相关方法
    /// </summary>
    public partial class XLBJDUtils
    {
        #region 获取加工单成本列表
        /// <summary>
        /// Returns a dictionary with the keys CLCB (tax-inclusive cost), WSCLCB (untaxed cost) and
        /// JgIsZero (1 or 0). If no material-list row matches, both costs are 0 and JgIsZero is 0,
        /// though the conversion factor is still computed. sBJRQ is the date against which price
        /// validity ranges are checked.
        /// </summary>
        public static Dictionary<string, double> GetCLCB_BJHQ(
            string sBJFLID,
            string sJGBID,
            string sBJRQ,
            string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID,
            string sJGBJLDW, string sBJU003 //计量单位
            )
        {
            #region 局部变量
            // dblClCb and dblWsClcb come from the single query over hashMap columns, while the *2
            // variables add up results across the batched queries over hashMap2 columns.
            double dblClCb = 0;
            double dblWsClcb = 0;
            double dblClCb2 = 0;
            double dblWsClcb2 = 0;
            // Becomes true if any queried column has a positive quantity but a zero tax-inclusive
            // price, and it never returns to false.
            bool bJgIsZero = false;
            #endregion
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);

            tsql.Clear();
            // The first query finds the processing table id and version for the cable, keyed by
            // its four ids, among rows whose WPID is 'ZZZZ'. Only the first returned row is used.
            tsql.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID " +
                " from XLXSCLQD" +
                " where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            tsql.Add(" and XLXSCLQD_WPID='ZZZZ'");
            tsql.ParamByName("pXLXHID").Value = sXLXHID;
            tsql.ParamByName("pXLGGID").Value = sXLGGID;
            tsql.ParamByName("pXLBZID").Value = sXLBZID;
            // A blank voltage level is sent as a single space, so it matches rows stored with a
            // space. A null sDYDJID throws at Trim.
            tsql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
            DataSet ds = db.OpenDataSet(tsql);
            // With no material-list row, every cost query is skipped and the result holds zeros.
            if (ds.Tables[0].Rows.Count > 0)
            {
                //根据材料清单中的JGCZBID JGCZBBBID先由报价材料分类明细带出可选的报价材料类型
                string sJGCZBID = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                string sJGCZBBBID = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                tsql.Clear();
                // Each row maps a column label (CLQDL) to a quote material id. It also carries the
                // material's BJHQ flag and the processing table's type CZBLX, and these two decide
                // which group the column joins.
                tsql.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBML_CZBLX from XLJGCZBLM");
                tsql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                tsql.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLJGCZBLM_JGCZBID");
                tsql.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                // Rows with a blank column label are dropped, so every key in both maps is
                // non-blank.
                tsql.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                tsql.Add(" order by XLJGCZBLM_CLQDL");
                tsql.ParamByName("pJGCZBID").Value = sJGCZBID;
                tsql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                DataSet JGBDs = db.OpenDataSet(tsql);
                // hashMap collects columns priced from XLXSCLHQ material prices, and hashMap2
                // collects those priced from XLXSWLHQ prices. A duplicate label in the result
                // makes Add throw ArgumentException.
                Dictionary<string, string> hashMap = new Dictionary<string, string>();
                Dictionary<string, string> hashMap2 = new Dictionary<string, string>();
                for (int i = 0; i < JGBDs.Tables[0].Rows.Count; i++)
                {
                    // Type "B" tables send every column to hashMap whatever BJHQ says. For other
                    // types, BJHQ "2" sends the column to hashMap2 and any other value sends it to
                    // hashMap.
                    if (JGBDs.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim().Equals("B"))
                    {
                        hashMap.Add(JGBDs.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), JGBDs.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                    }
                    else
                    {
                        if (JGBDs.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                        {
                            hashMap2.Add(JGBDs.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), JGBDs.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                        else
                        {
                            hashMap.Add(JGBDs.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), JGBDs.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                    }
                }
                tsql.Clear();
                tsql.Add("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,");
                foreach (string s in hashMap.Keys)
                {
                    // The label is stripped to its number to form column suffixes. For example,
                    // "第05列" gives XLXSCLQD_SL05*CLJG05*(1+XLXSCLQD_SHL05/100)*XLXSCLQD_CLJGBL05+.
                    // With SL 2, CLJG 10, SHL 5 and ratio 1 that term is 2×10×1.05×1 = 21. The
                    // trailing "+" is closed by the "0" that follows.
                    tsql.Add(string.Format("XLXSCLQD_SL{0}*CLJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+", s.Replace("第", "").Replace("列", "")));
                }
                // CLJG terms are untaxed prices and sum into WSCLCB. The next loop uses HSJG, the
                // tax-inclusive price, and sums into CLCB.
                tsql.Add("0 as WSCLCB, ");
                foreach (string s in hashMap.Keys)
                {
                    tsql.Add(string.Format("XLXSCLQD_SL{0}*HSJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+", s.Replace("第", "").Replace("列", "")));
                }
                tsql.Add("0 as CLCB, ");
                // A CASE needs at least one WHEN, so with no hashMap columns a constant 'N' is
                // emitted instead.
                if (hashMap.Keys.Count > 0)
                {
                    tsql.Add("case ");
                    foreach (string s in hashMap.Keys)
                    {
                        // The first column with a positive quantity and a zero tax-inclusive price
                        // yields 'Y'.
                        tsql.Add(string.Format(" when (XLXSCLQD_SL{0}>0 and HSJG{0}=0) then 'Y' ", s.Replace("第", "").Replace("列", "")));
                    }
                    tsql.Add(" else 'N' end as JgIsZero ");
                }
                else
                {
                    tsql.Add(" 'N' as JgIsZero ");
                }
                tsql.Add("from XLXSCLQD ");
                tsql.Add("  left join");
                tsql.Add("  (");
                tsql.Add("  select JGCZBID,JGCZBBBID,");
                // The derived table c pivots prices into one row per processing table and version,
                // with columns CLJG01/HSJG01 through CLJG80/HSJG80. Columns 01–79 are written in
                // the loop with trailing commas, and column 80 is written separately to end the
                // list without one.
                for (int i = 1; i < 80; i++)
                {
                    tsql.Add(string.Format(" sum(CLJG{0}) as CLJG{0},sum(HSJG{0}) as HSJG{0},", i.ToString().PadLeft(2, '0')));
                }
                tsql.Add("  sum(CLJG80) as CLJG80,sum(HSJG80) as HSJG80");
                tsql.Add("  from");
                tsql.Add("      (");
                tsql.Add("      select XLJGCZBLM_JGCZBID as JGCZBID,XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                for (int i = 1; i < 80; i++)
                {
                    // Each XLJGCZBLM row puts its price only into the column whose label matches,
                    // such as '第07列' into CLJG07, and 0.0 everywhere else. The outer sum then
                    // collapses the rows into one. Only labels 第01列 to 第80列 get a pivot column.
                    tsql.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(CLJG,0.0) else 0.0 end as CLJG{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    tsql.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(HSJG,0.0) else 0.0 end as HSJG{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                tsql.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(CLJG,0.0) else 0.0 end as CLJG80,");
                tsql.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(HSJG,0.0) else 0.0 end as HSJG80 ");
                tsql.Add("      from XLJGCZBLM");
                tsql.Add("      left join ");
                tsql.Add("      (");
                tsql.Add("               select XLXSBJCL_BJCLID as BJCLID,");
                // The price for each quote material has two sources. If the quote classification
                // sBJFLID lists the material in XLXSBJFLBJRHQCL, the price comes from bjrclhq, the
                // 'ZZZZZZZZ' rows valid on the quote date. Otherwise it comes from jgbclhq, the
                // rows of price table sJGBID.
                tsql.Add("               case when isnull(XLXSBJFLBJRHQCL_BJCLID,' ')<>' ' then bjrclhq.CLJG else jgbclhq.CLJG end as CLJG, ");
                tsql.Add("               case when isnull(XLXSBJFLBJRHQCL_BJCLID,' ')<>' ' then bjrclhq.HSJG else jgbclhq.HSJG end as HSJG  ");
                tsql.Add("               from XLXSBJCL");
                tsql.Add("               left join XLXSBJFLBJRHQCL on XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=XLXSBJCL_BJCLID");
                tsql.Add("               left join (");
                tsql.Add("                    select BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
                tsql.Add("                    from XLXSCLHQ,");
                tsql.Add("                    (");
                // For each material this keeps the latest start date that is not after the quote
                // date, among rows whose end date is null or not before it. Joining back on that
                // date picks the current price row.
                tsql.Add("                     select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS");
                tsql.Add("                       from XLXSCLHQ");
                tsql.Add("                      where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                //材料分类报价行行情起始日期
                tsql.Add("                        and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                tsql.Add("                     group by XLXSCLHQ_BJCLID");
                tsql.Add("                    ) a");
                tsql.Add("                    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                tsql.Add("                    and XLXSCLHQ_BJCLID=BJCLID");
                tsql.Add("                    and XLXSCLHQ_YXQS=maxYXQS");
                tsql.Add("               )bjrclhq on bjrclhq.BJCLID=XLXSBJCL_BJCLID");
                tsql.Add("               left join (");
                tsql.Add("                    select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
                tsql.Add("                    from XLXSCLHQ");
                tsql.Add("                    where XLXSCLHQ_JGBID<>'ZZZZZZZZ' and XLXSCLHQ_JGBID=:pJGBID");
                tsql.Add("               )jgbclhq on jgbclhq.BJCLID=XLXSBJCL_BJCLID");
                tsql.Add("       ) JGB on JGB.BJCLID=XLJGCZBLM_BJCLID");
                tsql.Add("       where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                tsql.Add("      ) b");
                tsql.Add("  group by JGCZBID,JGCZBBBID");
                // The pivoted prices are joined to the material-list row through its processing
                // table id and version, which gives one cost row per cable item.
                tsql.Add("  ) c on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID= XLXSCLQD_JGCZBBBID ");
                tsql.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                // Parameters are bound only after the whole text is built. Every placeholder in
                // the text, including pJGBID, pBJRQ and pBJFLID inside the nested subqueries, must
                // be given a value here.
                tsql.ParamByName("pJGBID").Value = sJGBID;
                tsql.ParamByName("pBJRQ").Value = sBJRQ;
                tsql.ParamByName("pBJFLID").Value = sBJFLID;
                tsql.ParamByName("pXLXHID").Value = sXLXHID;
                tsql.ParamByName("pXLGGID").Value = sXLGGID;
                tsql.ParamByName("pXLBZID").Value = sXLBZID;
                tsql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                tsql.ParamByName("pJGCZBID").Value = sJGCZBID;
                tsql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                DataSet dsCLCB = db.OpenDataSet(tsql);
                // Only the first row is read. A 'Y' in JgIsZero sets the shared flag that the
                // hashMap2 pass can also set.
                if (dsCLCB.Tables[0].Rows.Count > 0)
                {
                    dblClCb = CMISproConvert.StrToFloat(dsCLCB.Tables[0].Rows[0]["CLCB"].ToString());
                    dblWsClcb = CMISproConvert.StrToFloat(dsCLCB.Tables[0].Rows[0]["WSCLCB"].ToString());
                    if (dsCLCB.Tables[0].Rows[0]["JgIsZero"].ToString().Trim().Equals("Y"))
                        bJgIsZero = true;
                }
                // hashMap2 columns take their price from XLXSWLHQ by the material id stored in
                // XLXSCLQDWL_WLIDnn, not from the quote-material prices used above.
                if (hashMap2.Keys.Count > 0)
                {
                    #region 行情源
                    // The query is assembled from fixed pieces (sql, sqltemp12, 22, 24, 32, 42)
                    // and per-column pieces (sqltemp11, 21, 23, 31, 41), which are interleaved in
                    // that numbered order when a batch runs.
                    String sql = "select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,";
                    String sqltemp11 = "";
                    String sqltemp12 = " 0 as WSCLCB,";
                    String sqltemp21 = "";
                    String sqltemp22 = " 0 as CLCB, case ";
                    String sqltemp23 = "";
                    String sqltemp24 = " else 'N' end as JgIsZero from XLXSCLQD "
                        + " left join ("
                        + "  select XLXSCLQDWL_JGCZBID as JGCZBID,XLXSCLQDWL_JGCZBBBID as JGCZBBBID,XLXSCLQDWL_DRHH as DRHH, XLXSCLQDWL_JGCZBXH as JGCZBXH, ";
                    String sqltemp31 = "";
                    String sqltemp32 = " ' ' as MJBZ from XLXSCLQDWL ";
                    String sqltemp41 = "";
                    String sqltemp42 = " ) d on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID= XLXSCLQD_JGCZBBBID and JGCZBXH= XLXSCLQD_JGCZBXH and DRHH=XLXSCLQD_DRHH " +
                " where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID";

                    int Count = 0;
                    foreach (String s in hashMap2.Keys)
                    {
                        // isnull is needed because a left-joined price row may be missing for a
                        // column. A missing price then counts as 0 instead of making the whole sum
                        // null.
                        sqltemp11 += String.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)+", s.Replace("第", "").Replace("列", ""));
                        sqltemp21 += String.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)+", s.Replace("第", "").Replace("列", ""));
                        sqltemp23 += String.Format(" when (XLXSCLQD_SL{0}>0 and isnull(HSJG{0},0)=0) then 'Y' ", s.Replace("第", "").Replace("列", ""));
                        // Each column gets its own aliases cNN and aNN, so the joins for many
                        // columns can stand side by side in one statement.
                        sqltemp31 += string.Format(" isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0}, ", s.Replace("第", "").Replace("列", ""));

                        sqltemp41 += " left join";
                        sqltemp41 += " (";
                        sqltemp41 += "  select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG";
                        sqltemp41 += "    from XLXSWLHQ,";
                        sqltemp41 += "    (";
                        sqltemp41 += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                        sqltemp41 += "       from XLXSWLHQ";
                        // Rows with JGBID ' ' are used, choosing the latest start date valid on
                        // pRQ, in the same way as the quote-material prices above.
                        sqltemp41 += "      where XLXSWLHQ_JGBID=' '";
                        sqltemp41 += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                        sqltemp41 += "      group by XLXSWLHQ_WLID";
                        sqltemp41 += string.Format(") a{0} ", s.Replace("第", "").Replace("列", ""));
                        sqltemp41 += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                        sqltemp41 += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", s.Replace("第", "").Replace("列", ""));

                        Count++;
                        // Columns are queried in batches of 25. With 60 columns, queries run after
                        // the 25th, 50th and 60th column, and their results are added together.
                        // Each batch has at least one WHEN, so its CASE stays valid.
                        if (Count % 25 == 0 || Count == hashMap2.Count)
                        {
                            tsql.Clear();
                            tsql.Add(sql);
                            tsql.Add(sqltemp11);
                            tsql.Add(sqltemp12);
                            tsql.Add(sqltemp21);
                            tsql.Add(sqltemp22);
                            tsql.Add(sqltemp23);
                            tsql.Add(sqltemp24);
                            tsql.Add(sqltemp31);
                            tsql.Add(sqltemp32);
                            tsql.Add(sqltemp41);
                            tsql.Add(sqltemp42);
                            // The bound pRQ is the quote date sBJRQ.
                            tsql.ParamByName("pRQ").Value = sBJRQ;
                            tsql.ParamByName("pXLXHID").Value = sXLXHID;
                            tsql.ParamByName("pXLGGID").Value = sXLGGID;
                            tsql.ParamByName("pXLBZID").Value = sXLBZID;
                            tsql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                            DataSet ds1 = db.OpenDataSet(tsql);
                            if (ds1.Tables[0].Rows.Count > 0)
                            {
                                // Batch results add up, and a 'Y' from any batch sets the flag.
                                dblClCb2 += CMISproConvert.StrToFloat(ds1.Tables[0].Rows[0]["CLCB"].ToString());
                                dblWsClcb2 += CMISproConvert.StrToFloat(ds1.Tables[0].Rows[0]["WSCLCB"].ToString());
                                if (ds1.Tables[0].Rows[0]["JgIsZero"].ToString().Trim().Equals("Y"))
                                    bJgIsZero = true;
                            }
                            // Only the per-column pieces are reset, so the next batch starts empty
                            // while the fixed pieces are reused.
                            sqltemp11 = "";
                            sqltemp21 = "";
                            sqltemp23 = "";
                            sqltemp31 = "";
                            sqltemp41 = "";
                        }
                    }
                    #endregion
                }
            }
            Dictionary<string, double> map1 = new Dictionary<string, double>();
            //计量单位转换系数
            double dblJLDWSCLCB100 = GetJLDWHSBL_JG(sBJU003, sJGBJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            // All four sums get the same factor, so with a factor of 2 a cost of 21 becomes 42,
            // and the ratio between taxed and untaxed costs is kept.
            dblClCb = dblClCb * dblJLDWSCLCB100;
            dblClCb2 = dblClCb2 * dblJLDWSCLCB100;
            dblWsClcb = dblWsClcb * dblJLDWSCLCB100;
            dblWsClcb2 = dblWsClcb2 * dblJLDWSCLCB100;

            // Each key adds the first-pass and batched costs. CLCB is tax-inclusive and WSCLCB is
            // untaxed.
            map1.Add("CLCB", dblClCb + dblClCb2);
            map1.Add("WSCLCB", dblWsClcb + dblWsClcb2);
            // The flag is stored as 1.0 or 0.0 because the dictionary holds only doubles.
            if (bJgIsZero)
                map1.Add("JgIsZero", 1);
            else
                map1.Add("JgIsZero", 0);
            return map1;
        }
        #endregion

        #region 根据成本求产品报价
        /// <summary>
        /// Applies the factors of a price table to dCLCB and returns the result rounded to 8
        /// places. A non-blank sJGCIDS replaces sJGBID with the result of GetJGCID. sST is bound as
        /// the XLBZID key and sDYDJ as the DYDJID key, without the blank-to-space change used
        /// above. If the table has no factors or no matching row, the cost passes through
        /// unchanged.
        /// </summary>
        public static double GetCPJJbyCLCB(double dCLCB,string sJGBID,string sJGCIDS,string sXLXHID,string sXLGGID,string sST,string sDYDJ)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            if (!sJGCIDS.Trim().Equals(""))
            {
                sJGBID = GetJGCID(sJGCIDS,sXLXHID,sXLGGID,sST,sDYDJ);
            }
            double dblResult = 0;
            tsql.Clear();
            // Factors are joined to XLXSTZYZ rows of model 'JZJ'. Ordering by TJYZID keeps the
            // rows of one group next to each other, and the loops below depend on that.
            tsql.Add("select XLXSJGBYZ_YZID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYZID");
            tsql.Add(" from XLXSJGBYZ");
            tsql.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=XLXSJGBYZ_YZID");
            tsql.Add(" where XLXSJGBYZ_JGBID=:pJGBID");
            tsql.Add(" order by XLXSTZYZ_TJYZID,XLXSTZYZ_XSXH,XLXSJGBYZ_YZID");
            tsql.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds1 = db.OpenDataSet(tsql);
            if (ds1.Tables[0].Rows.Count > 0)
            {
                // These are SQL expression seeds: "1" for the multiplicative parts and "0" for the
                // additive one. Each group appends a term that names a column alias built in the
                // inner select.
                string jdyzz = "1";
                string kdyzz = "1";
                string jjyzz = "0";
                string sxyzz = "1";
                string tjyz = ds1.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                string yzlx = ds1.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                // The loop starts at the second row and closes the previous group's term whenever
                // TJYZID changes. A group whose JJFS is none of JD, KD, JJ or SX adds no term.
                for (int i = 1; i < ds1.Tables[0].Rows.Count; i++)
                {
                    if (!tjyz.Equals(ds1.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                    {
                        if (yzlx.Equals("JD"))
                            jdyzz += "*(1+JDYZZ_"+ tjyz +"/100.0)";
                        else if (yzlx.Equals("KD"))
                            kdyzz += "/(1-KDYZZ_" + tjyz + "/100.0)";
                        else if (yzlx.Equals("JJ"))
                            jjyzz += "+JJYZZ_" + tjyz;
                        else if (yzlx.Equals("SX"))
                            sxyzz += "*(case when SXYZZ_"+ tjyz + ">=0 then 1/(1-SXYZZ_"+tjyz+"/100.0) else (1+SXYZZ_"+tjyz+"/100.0) end)";
                        tjyz = ds1.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                        yzlx = ds1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    }
                }
                // The last group is closed after the loop because the loop closes a group only
                // when the next one begins. For example, group T1 with JD and group T2 with KD
                // give jdyzz "1*(1+JDYZZ_T1/100.0)" and kdyzz "1/(1-KDYZZ_T2/100.0)".
                if (yzlx.Equals("JD"))
                    jdyzz += "*(1+JDYZZ_" + tjyz + "/100.0)";
                else if (yzlx.Equals("KD"))
                    kdyzz += "/(1-KDYZZ_" + tjyz + "/100.0)";
                else if (yzlx.Equals("JJ"))
                    jjyzz += "+JJYZZ_" + tjyz;
                else if (yzlx.Equals("SX"))
                    sxyzz += "*(case when SXYZZ_" + tjyz + ">=0 then 1/(1-SXYZZ_" + tjyz + "/100.0) else (1+SXYZZ_" + tjyz + "/100.0) end)";

                tsql.Clear();
                // The outer select evaluates the four combined expressions over the group columns
                // of the inner select a.
                tsql.Add("select JGBID,XH,"+ jdyzz + " as JDYZZ,"+ kdyzz + " as KDYZZ,"+ jjyzz + " as JJYZZ,"+ sxyzz + " as SXYZZ");
                tsql.Add(" from ");
                tsql.Add("(");
                tsql.Add(" select XLXSJGBYZZ0_JGBID as JGBID,XLXSJGBYZZ0_XH as XH,");
                tsql.Add(" (");
                // Within a group, the factor columns are summed. A factor id has "JZ" removed to
                // name its column, so JZ03 becomes XLXSJGBYZZ0_YZZ03.
                tsql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}", ds1.Tables[0].Rows[0]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                // tjyz and yzlx are reset to the first row because the first loop left them at the
                // last group.
                tjyz = ds1.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                yzlx = ds1.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                for (int i = 1; i < ds1.Tables[0].Rows.Count; i++)
                {
                    if (tjyz.Equals(ds1.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                    {
                        tsql.Add(string.Format("+XLXSJGBYZZ0_YZZ{0}", ds1.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                    }
                    else
                    {
                        // The group's sum is aliased by its JJFS prefix, which is what the outer
                        // expressions refer to. An unknown type gets the prefix YZZ_.
                        if (yzlx.Equals("JD"))
                            tsql.Add(") as JDYZZ_" + tjyz);
                        else if (yzlx.Equals("KD"))
                            tsql.Add(") as KDYZZ_" + tjyz);
                        else if (yzlx.Equals("JJ"))
                            tsql.Add(") as JJYZZ_" + tjyz);
                        else if (yzlx.Equals("SX"))
                            tsql.Add(") as SXYZZ_" + tjyz);
                        else
                            tsql.Add(") as YZZ_" + tjyz);
                        tjyz = ds1.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                        yzlx = ds1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                        // Opens the next group's sum with the current row's factor column.
                        tsql.Add(",(");
                        tsql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}", ds1.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                    }
                }
                if (yzlx.Equals("JD"))
                    tsql.Add(") as JDYZZ_" + tjyz);
                else if (yzlx.Equals("KD"))
                    tsql.Add(") as KDYZZ_" + tjyz);
                else if (yzlx.Equals("JJ"))
                    tsql.Add(") as JJYZZ_" + tjyz);
                else if (yzlx.Equals("SX"))
                    tsql.Add(") as SXYZZ_" + tjyz);
                else
                    tsql.Add(") as YZZ_" + tjyz);
                tsql.Add(" from XLXSJGBYZZ0");
                tsql.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");
                // The factor row is the one whose XH is the detail line of the price table for
                // this cable's model, spec, standard and voltage level.
                tsql.Add("   and XLXSJGBYZZ0_XH=(select XLXSJGBMX_XH from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID ");
                tsql.Add("                                                            and XLXSJGBMX_XLBZID=:pXLBZID and XLXSJGBMX_DYDJID=:pDYDJID)");
                tsql.Add(") a");
                tsql.ParamByName("pJGBID").Value = sJGBID;
                tsql.ParamByName("pXLXHID").Value = sXLXHID;
                tsql.ParamByName("pXLGGID").Value = sXLGGID;
                tsql.ParamByName("pXLBZID").Value = sST;
                tsql.ParamByName("pDYDJID").Value = sDYDJ;
                DataSet ds2 = db.OpenDataSet(tsql);
                // If no factor row exists for the cable, the cost is returned unchanged.
                if (ds2.Tables[0].Rows.Count > 0)
                {
                    double dblJDYZZ = 1;
                    double dblKDYZZ = 1;
                    double dblJJYZZ = 0;
                    for (int i= 0;i< ds2.Tables[0].Columns.Count;i++)
                    {
                        if (ds2.Tables[0].Columns[i].ColumnName.StartsWith("JDYZZ_"))
                            dblJDYZZ = dblJDYZZ * (1+CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0][i].ToString())/100);
                        else if (ds2.Tables[0].Columns[i].ColumnName.StartsWith("KDYZZ_"))
                            dblKDYZZ = dblKDYZZ / (1 - CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0][i].ToString()) / 100);
                        else if (ds2.Tables[0].Columns[i].ColumnName.StartsWith("JJYZZ_"))
                            dblJJYZZ = dblJJYZZ + CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0][i].ToString());
                    }
                    // JJFirst_JGBYZ decides whether the additive factor is applied before or after
                    // the multipliers. With cost 100, JJ 10, JD 1.1 and KD and SX 1, adding first
                    // gives 121 and multiplying first gives 120. An SX value of 20 multiplies by
                    // 1/(1−0.2) = 1.25, and a value of −20 multiplies by 0.8.
                    if(JJFirst_JGBYZ(sJGBID))
                    {
                        dblResult = (dCLCB + CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["JJYZZ"].ToString())) * CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["JDYZZ"].ToString())
                            * CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["KDYZZ"].ToString())
                            * CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["SXYZZ"].ToString());
                    }
                    else
                    {
                        dblResult = dCLCB * CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["JDYZZ"].ToString())
                            * CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["KDYZZ"].ToString())
                            * CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["SXYZZ"].ToString())
                            + CMISproConvert.StrToFloat(ds2.Tables[0].Rows[0]["JJYZZ"].ToString());
                    }
                }
                else
                {
                    dblResult = dCLCB;
                }
            }
            else
            {
                dblResult = dCLCB;
            }

            // Rounds the result through NumberUtils.RoundX with precision 8.
            return NumberUtils.RoundX(dblResult,8);
        }
        #endregion
    }
}
