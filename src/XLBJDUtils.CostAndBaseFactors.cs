/*
 * Computes a quote line's standard material cost and its per-factor base values (优值), each
 * returned as a string-keyed dictionary of doubles. GetCLCB finds the material list row for a
 * model/spec/standard/voltage, reads which numbered columns it uses, and builds SQL that
 * multiplies quantity, price, loss and ratio for each column. GetBJDYZZ0, GetBJDYZZ1 and
 * GetBJDYZZ2 each read one base-value table for a quote category. Where the pricing mode is "JJ",
 * they scale the value by GetHSBL and may divide out the BJU055 tax rate. InitdicYZZ supplies the
 * zero-valued key sets that GetBJDYZZ1 and GetBJDYZZ2 start from or fill from.
 */
using System;
using System.Data;
using System.Collections.Generic;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        //获取标准成本总计
        //根据XLXSCLQD、XLJGCZBLM和XLXSBJCL获取所有材料的数量，价格和损耗，然后计算出成本，最后放在一个Dictionary中
        public static Dictionary<string, double> GetCLCB(string sJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // dCLCB/dWSCLCB hold the totals from materials priced through XLXSCLHQ.
            // dCLCB1/dWSCLCB1 accumulate the batched totals from materials priced through
            // XLXSWLHQ. All four stay 0 when no material list row matches.
            double dCLCB = 0.0, dWSCLCB = 0.0, dCLCB1 = 0.0, dWSCLCB1 = 0.0;
            BraraRia.N_MISPRO.Data.TDatabase dbMain = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbMain);
            sql.Clear();
            // Finds the structure table id and version for the product. Only the first matching
            // row with XLXSCLQD_WPID='ZZZZ' is used.
            sql.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            sql.Add(" and XLXSCLQD_WPID='ZZZZ'");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            // A blank or whitespace voltage is matched as a single space rather than an empty
            // string, and the same substitution is repeated each time pDYDJID is bound.
            sql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
            DataSet ds = dbMain.OpenDataSet(sql);
            // With no material list row, neither cost query runs and the method returns 0 for both
            // CLCB and WSCLCB.
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sJGCZBID = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                string sJGCZBBBID = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                sql.Clear();
                // Lists the material columns (XLJGCZBLM_CLQDL, values such as "第05列") of this
                // structure table version, each with its material id, that material's
                // XLXSBJCL_BJHQ flag and the table type XLJGCZBML_CZBLX. Columns with a blank name
                // are excluded.
                sql.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBML_CZBLX from XLJGCZBLM");
                sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                sql.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLJGCZBLM_JGCZBID");
                sql.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID =:pJGCZBBBID");
                sql.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                sql.Add(" order by XLJGCZBLM_CLQDL");
                sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                DataSet ds_JGCZBLM = dbMain.OpenDataSet(sql);
                Dictionary<string, string> dic_CLQD = new Dictionary<string, string>();
                Dictionary<string, string> dic_CLQD1 = new Dictionary<string, string>();
                // Splits the columns into two groups. Rows with table type "B", or whose BJHQ is
                // not "2", go into dic_CLQD and are priced through XLXSCLHQ. Rows from a non-"B"
                // table with BJHQ "2" go into dic_CLQD1 and are priced per material through
                // XLXSWLHQ.
                for (int i = 0; i < ds_JGCZBLM.Tables[0].Rows.Count; i++)
                {
                    if (ds_JGCZBLM.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim().Equals("B"))
                    {
                        // Dictionary.Add throws if the same column name appears twice in the
                        // mapping result.
                        dic_CLQD.Add(ds_JGCZBLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds_JGCZBLM.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                    }
                    else
                    {
                        if (ds_JGCZBLM.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                        {
                            dic_CLQD1.Add(ds_JGCZBLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds_JGCZBLM.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                        else
                        {
                            dic_CLQD.Add(ds_JGCZBLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds_JGCZBLM.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                    }
                }
                // Builds one summed expression per cost. Each dic_CLQD column adds quantity ×
                // price × (1 + loss%/100) × price ratio. CLJG (taken from XLXSCLHQ_WSJG) feeds
                // WSCLCB and HSJG feeds CLCB.
                sql.Clear();
                sql.Add("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,");
                foreach (string dm in dic_CLQD.Keys)
                {
                    string sGJID = dm;
                    // Stripping 第 and 列 leaves the two-digit suffix. For example, "第05列" becomes
                    // "05", giving XLXSCLQD_SL05*CLJG05*(1+XLXSCLQD_SHL05/100)*XLXSCLQD_CLJGBL05+.
                    sql.Add(string.Format("XLXSCLQD_SL{0}*CLJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+", sGJID.Replace("第", "").Replace("列", "")));
                }
                // The trailing "0" closes the chain of "+" terms. With no columns at all, the
                // expression is just 0.
                sql.Add("0 as WSCLCB, ");
                foreach (string dm in dic_CLQD.Keys)
                {
                    string sGJID = dm;
                    sql.Add(string.Format("XLXSCLQD_SL{0}*HSJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+", sGJID.Replace("第", "").Replace("列", "")));
                }
                sql.Add("0 as CLCB ");
                sql.Add("from XLXSCLQD ");
                sql.Add("  left join");
                sql.Add("  (");
                sql.Add("  select JGCZBID,JGCZBBBID,");
                // Subquery c pivots prices into fixed columns CLJG01..CLJG80 and HSJG01..HSJG80,
                // summed per structure table and version. The loop covers 01–79 with trailing
                // commas, and column 80 is written separately without a comma so the select list
                // ends cleanly.
                for (int i = 1; i < 80; i++)
                {
                    sql.Add(string.Format(" sum(CLJG{0}) as CLJG{0},sum(HSJG{0}) as HSJG{0},", i.ToString().PadLeft(2, '0')));
                }
                sql.Add("  sum(CLJG80) as CLJG80,sum(HSJG80) as HSJG80");
                sql.Add("  from");
                sql.Add("      (");
                sql.Add("      select XLJGCZBLM_JGCZBID as JGCZBID,XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                for (int i = 1; i < 80; i++)
                {
                    // Each mapping row puts its material price only into the column whose name
                    // matches "第NN列" and 0 into every other column. Summing by table therefore
                    // leaves one price per column, and a missing price counts as 0.0.
                    sql.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(CLJG,0.0) else 0.0 end as CLJG{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    sql.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(HSJG,0.0) else 0.0 end as HSJG{1},", "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                sql.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(CLJG,0.0) else 0.0 end as CLJG80,");
                sql.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(HSJG,0.0) else 0.0 end as HSJG80 ");
                sql.Add("      from XLJGCZBLM");
                sql.Add("      left join ");
                sql.Add("      (");
                sql.Add("               select XLXSBJCL_BJCLID as BJCLID,");
                sql.Add("               XLXSCLHQ_WSJG as CLJG, ");
                sql.Add("               XLXSCLHQ_HSJG as HSJG  ");
                sql.Add("               from XLXSBJCL");
                // With a price list id given, prices come from that list's XLXSCLHQ rows.
                // Otherwise they come from rows with JGBID 'ZZZZZZZZ' that are in effect today.
                if (!sJGBID.Trim().Equals(""))
                {
                    sql.Add(" left join");
                    sql.Add(" (");
                    sql.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG");
                    sql.Add(" from XLXSCLHQ");
                    sql.Add(" where XLXSCLHQ_JGBID=:pJGBID");
                    sql.Add(" ) a on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                }
                else
                {
                    sql.Add(" left join");
                    sql.Add(" (");
                    sql.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG");
                    sql.Add(" from XLXSCLHQ,");
                    // For each material, picks the latest start date (YXQS) among rows already
                    // started and not yet ended (a null YXQZ means open-ended). It then joins back
                    // to keep only the row with that start date.
                    sql.Add(" (select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS");
                    sql.Add("    from XLXSCLHQ");
                    sql.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    sql.Add("    and XLXSCLHQ_YXQS<=:pRQ and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
                    sql.Add("  group by XLXSCLHQ_BJCLID");
                    sql.Add("  ) a");
                    sql.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_BJCLID=BJCLID and XLXSCLHQ_YXQS=maxYXQS");
                    sql.Add(" ) aa on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID");
                    // The date is bound as the current culture's short date string, so the
                    // comparison depends on how the database converts that text.
                    sql.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                }
                sql.Add("       ) JGB on JGB.BJCLID=XLJGCZBLM_BJCLID");
                sql.Add("       where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                sql.Add("      ) b");
                sql.Add("  group by JGCZBID,JGCZBBBID");
                sql.Add("  ) c on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID=XLXSCLQD_JGCZBBBID ");
                // The builder was cleared before this statement, so every parameter it uses is
                // bound again below.
                sql.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                sql.ParamByName("pXLBZID").Value = sXLBZID;
                sql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                DataSet ds_CLCB = dbMain.OpenDataSet(sql);
                // Only the first returned row is read. StrToFloat converts the CLCB and WSCLCB
                // text values to doubles.
                if (ds_CLCB.Tables[0].Rows.Count > 0)
                {
                    dCLCB = CMISproConvert.StrToFloat(ds_CLCB.Tables[0].Rows[0]["CLCB"].ToString());
                    dWSCLCB = CMISproConvert.StrToFloat(ds_CLCB.Tables[0].Rows[0]["WSCLCB"].ToString());
                }
                // Materials in dic_CLQD1 are costed through XLXSCLQDWL, which holds a material id
                // per column (XLXSCLQDWL_WLID{NN}). This query also matches XLXSCLQD on the table
                // item number (JGCZBXH) and DRHH.
                if (dic_CLQD1.Keys.Count > 0)
                {
                    string commandText = "select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,";
                    string sCommandText = string.Empty;
                    string sCommandText1 = " 0 as WSCLCB,";
                    string sCommandText2 = string.Empty;
                    // The statement is assembled from fixed pieces (commandText, sCommandText1, 3,
                    // 5, 7) and per-column pieces (sCommandText, 2, 4, 6). The per-column pieces
                    // grow with each column and are emptied after every batch.
                    string sCommandText3 = " 0 as CLCB    from XLXSCLQD  left join (  select XLXSCLQDWL_JGCZBID as JGCZBID,XLXSCLQDWL_JGCZBBBID as JGCZBBBID,XLXSCLQDWL_DRHH as DRHH, XLXSCLQDWL_JGCZBXH as JGCZBXH, ";
                    string sCommandText4 = string.Empty;
                    string sCommandText5 = " ' ' as MJBZ from XLXSCLQDWL ";
                    string sCommandText6 = string.Empty;
                    string sCommandText7 = " ) d on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID= XLXSCLQD_JGCZBBBID and JGCZBXH= XLXSCLQD_JGCZBXH and DRHH=XLXSCLQD_DRHH  where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID";
                    int nCount = 0;
                    foreach (string current in dic_CLQD1.Keys)
                    {
                        string sCLQDL = current;
                        // Uses the same formula as the first query, but the price comes from the
                        // per-column alias WSJG{NN} or HSJG{NN}, with null treated as 0.
                        sCommandText += string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)+", sCLQDL.Replace("第", "").Replace("列", ""));
                        sCommandText2 += string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)+", sCLQDL.Replace("第", "").Replace("列", ""));
                        // Exposes each column's tax-exclusive and tax-inclusive price from its own
                        // joined alias c{NN}. A material with no price row yields 0.
                        sCommandText4 += string.Format("isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0}, ", sCLQDL.Replace("第", "").Replace("列", ""));
                        sCommandText6 += " left join";
                        sCommandText6 += " (";
                        sCommandText6 += "  select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG";
                        sCommandText6 += "    from XLXSWLHQ,";
                        sCommandText6 += "    (";
                        sCommandText6 += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                        sCommandText6 += "       from XLXSWLHQ";
                        // For each column, the per-material price is the row with JGBID ' ' that
                        // is in effect today and has the latest start date. The derived tables are
                        // aliased a{NN} and c{NN} so that several joins can share one statement.
                        sCommandText6 += "      where XLXSWLHQ_JGBID=' '";
                        sCommandText6 += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                        sCommandText6 += "      group by XLXSWLHQ_WLID";
                        sCommandText6 += string.Format(") a{0} ", sCLQDL.Replace("第", "").Replace("列", ""));
                        sCommandText6 += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                        sCommandText6 += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", sCLQDL.Replace("第", "").Replace("列", ""));
                        nCount++;
                        // Runs a query after every 25 columns and once more for the remainder, so
                        // no statement carries more than 25 of these joins. For example, 60
                        // columns give queries after the 25th, 50th and 60th, and their first-row
                        // results are added into dCLCB1 and dWSCLCB1.
                        if (nCount % 25 == 0 || nCount == dic_CLQD1.Count)
                        {
                            sql.Clear();
                            sql.Add(commandText);
                            sql.Add(sCommandText);
                            sql.Add(sCommandText1);
                            sql.Add(sCommandText2);
                            sql.Add(sCommandText3);
                            sql.Add(sCommandText4);
                            sql.Add(sCommandText5);
                            sql.Add(sCommandText6);
                            sql.Add(sCommandText7);
                            sql.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                            sql.ParamByName("pXLXHID").Value = sXLXHID;
                            sql.ParamByName("pXLGGID").Value = sXLGGID;
                            sql.ParamByName("pXLBZID").Value = sXLBZID;
                            sql.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                            DataSet ds_CLCB2 = dbMain.OpenDataSet(sql);
                            if (ds_CLCB2.Tables[0].Rows.Count > 0)
                            {
                                dCLCB1 += CMISproConvert.StrToFloat(ds_CLCB2.Tables[0].Rows[0]["CLCB"].ToString());
                                dWSCLCB1 += CMISproConvert.StrToFloat(ds_CLCB2.Tables[0].Rows[0]["WSCLCB"].ToString());
                            }
                            // Clears only the per-column pieces so the next batch starts fresh,
                            // while the fixed pieces are reused.
                            sCommandText = string.Empty;
                            sCommandText2 = string.Empty;
                            sCommandText4 = string.Empty;
                            sCommandText6 = string.Empty;
                        }
                    }
                }
            }
            // The result always has the keys "CLCB" and "WSCLCB". Each is the sum of both pricing
            // routes.
            Dictionary<string, double> dic_CLCB = new Dictionary<string, double>();
            dic_CLCB.Add("CLCB", dCLCB + dCLCB1);
            dic_CLCB.Add("WSCLCB", dWSCLCB + dWSCLCB1);
            return dic_CLCB;
        }

        public static Dictionary<string, double> InitdicYZZ(string sBJFLID, string sTJYS)
        {
            // Builds the full key set of base-value ids of model 'BJD' for a quote category and a
            // TJYS value ("1" and "2" are used below), each with the value 0.0.
            Dictionary<string, double> dicYZZ = new Dictionary<string, double>();
            dicYZZ.Clear();
            // 取基础优值
            BraraRia.N_MISPRO.Data.TDatabase dbMain = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbMain);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID ");
            sql.Add(" from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS = :pTJYS");
            // Only ids linked to the category through XLXSBJFLYZ are included.
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:sBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add(" order by XLXSTZYZ_YZID");
            sql.ParamByName("pTJYS").Value = sTJYS.Trim();
            sql.ParamByName("sBJFLID").Value = sBJFLID.Trim();
            DataSet dsYZZ = dbMain.OpenDataSet(sql);
            for (int i = 0; i < dsYZZ.Tables[0].Rows.Count; i++)
            {
                // Ids are trimmed before being added. Two rows that trim to the same id would make
                // Add throw.
                dicYZZ.Add(dsYZZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), 0.0);
            }

            return dicYZZ;
        }

        public static Dictionary<string, double> GetBJDYZZ0(string sBJFLID, bool bWGCP, bool bWGCPBZChanged, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDID)
        {
            // 取基础优质
            BraraRia.N_MISPRO.Data.TDatabase dbMain = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbMain);
            // Reads the stored base values (XLXSBJDYZZ) joined to their factor definition, which
            // gives the default scope MRTJFW and the pricing mode JJFS. Results are ordered by
            // factor id.
            sql.Add("select XLXSBJDYZZ_YZZ,XLXSBJDYZZ_YZID,XLXSTZYZ_MRTJFW,XLXSTZYZ_JJFS from XLXSBJDYZZ,XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add(" order by XLXSBJDYZZ_YZID");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet ds_YZZ = dbMain.OpenDataSet(sql);
            Dictionary<string, double> dic_BJDhouhu = new Dictionary<string, double>();

            CMISproSession cs = CMISproSessionManager.GetCurrentSession();
            // BJU055 is read as a percentage, so "13" gives 0.13. An empty option means no rate. A
            // non-numeric value makes double.Parse throw.
            double dwsRate = String.IsNullOrEmpty(cs.GetOption(100860000, "BJU055")) ? 0 : double.Parse(cs.GetOption(100860000, "BJU055")) / 100;
            bool iTaxRate = dwsRate == 0;
            // When IsCostIncluded is true, or the rate is 0, the "JJ" values are not divided by (1
            // + rate).
            bool ts = IsCostIncluded(sBJDID);
            
            for (int i = 0; i < ds_YZZ.Tables[0].Rows.Count; i++)
            {
                // Only the first row seen for a given id is processed. Later rows with the same id
                // are skipped once that id is in the result.
                if (!dic_BJDhouhu.ContainsKey(ds_YZZ.Tables[0].Rows[i]["XLXSBJDYZZ_YZID"].ToString().Trim()))
                {
                    double dYZZ = CMISproConvert.StrToFloat(ds_YZZ.Tables[0].Rows[i]["XLXSBJDYZZ_YZZ"].ToString());
                    // In "JJ" mode the value is scaled by the GetHSBL factor, then divided by (1 +
                    // rate) rounded to 6 decimals. For example, 100 with factor 1 and rate 0.13
                    // becomes 100/1.13 ≈ 88.4956.
                    if (ds_YZZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                    {
                        dYZZ *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                        if (!ts && !iTaxRate) { dYZZ /= NumberUtils.RoundX((object)(1 + dwsRate), 6); }
                    }
                    // Wrapping the list in commas makes ",2," match only the whole entry 2. For
                    // example, "1,2" becomes ",1,2,", which matches, while "12" does not.
                    string fw = "," + ds_YZZ.Tables[0].Rows[i]["XLXSTZYZ_MRTJFW"].ToString().Trim() + ",";
                    if (fw.Contains(",2,") && !bWGCP)
                    {
                        dYZZ = 0;
                    }
                    if (fw.Contains(",3,") && bWGCP)
                    {
                        dYZZ = 0;
                    }
                    // Normally every id is returned. When bWGCPBZChanged is set, only ids whose
                    // scope names 2 or 3 are returned, so the caller gets just the entries
                    // affected by the bWGCP switch.
                    if (!bWGCPBZChanged)
                    {
                        dic_BJDhouhu.Add(ds_YZZ.Tables[0].Rows[i]["XLXSBJDYZZ_YZID"].ToString().Trim(), dYZZ);
                    }
                    else
                    {
                        if (fw.Contains(",2,") || fw.Contains(",3,"))
                        {
                            dic_BJDhouhu.Add(ds_YZZ.Tables[0].Rows[i]["XLXSBJDYZZ_YZID"].ToString().Trim(), dYZZ);
                        }
                    }

                }
            }
            return dic_BJDhouhu;
        }

        public static Dictionary<string, double> GetBJDYZZ1(string sBJFLID, string sPJLX, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDID)
        {
            // 取基础优质1
            BraraRia.N_MISPRO.Data.TDatabase dbMain = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbMain);
            // Reads XLXSBJDYZZ1 values for the category that match the given PJLX. This query has
            // no scope filtering.
            sql.Add("select XLXSBJDYZZ1_YZZ,XLXSBJDYZZ1_YZID,XLXSTZYZ_JJFS from XLXSBJDYZZ1,XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ1_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ1_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add("   and XLXSBJDYZZ1_PJLX =:pPJLX  ");
            sql.Add(" order by XLXSBJDYZZ1_YZID");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pPJLX").Value = sPJLX;
            DataSet ds_YZZ1 = dbMain.OpenDataSet(sql);
            // Starts from every TJYS "1" id at 0, so ids without a matching row are still present
            // with 0.0.
            Dictionary<string, double> dic_BJDqian1 = InitdicYZZ(sBJFLID, "1");

            CMISproSession cs = CMISproSessionManager.GetCurrentSession();
            double dwsRate = String.IsNullOrEmpty(cs.GetOption(100860000, "BJU055")) ? 0 : double.Parse(cs.GetOption(100860000, "BJU055")) / 100;
            bool iTaxRate = dwsRate == 0;
            bool ts = IsCostIncluded(sBJDID);

            for (int i = 0; i < ds_YZZ1.Tables[0].Rows.Count; i++)
            {
                double dYZZ1 = CMISproConvert.StrToFloat(ds_YZZ1.Tables[0].Rows[i]["XLXSBJDYZZ1_YZZ"].ToString());
                if (ds_YZZ1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    dYZZ1 *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    if (!ts && !iTaxRate) { dYZZ1 /= NumberUtils.RoundX((object)(1 + dwsRate), 6); }
                }
                // Because the InitdicYZZ keys are already present, most rows take the overwrite
                // branch. When an id appears in several rows, the last row in id order wins.
                if (!dic_BJDqian1.ContainsKey(ds_YZZ1.Tables[0].Rows[i]["XLXSBJDYZZ1_YZID"].ToString().Trim()))
                {
                    dic_BJDqian1.Add(ds_YZZ1.Tables[0].Rows[i]["XLXSBJDYZZ1_YZID"].ToString().Trim(), dYZZ1);
                }
                else
                {
                    dic_BJDqian1[ds_YZZ1.Tables[0].Rows[i]["XLXSBJDYZZ1_YZID"].ToString().Trim()] = dYZZ1;
                }
            }
            return dic_BJDqian1;
        }

        public static Dictionary<string, double> GetBJDYZZ2(string sBJFLID, string sDYDJID, double fBJSL, string sXLXHID, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID, string sBJDID)
        {
            // UnitType and the length-unit dictionary decide whether a matched value is kept or
            // forced to 0.
            string UnitType = GetsJSDW(sBJDJLDW, sBJU003);
            Dictionary<string, double> ldic = GetLenJLDWTD();
            Dictionary<string, double> dic_BJDqian2 = new Dictionary<string, double>();
            // When the model's product use (CPYT) appears in XLXSBJDYZZ2BSY1, no lookup is done
            // and every TJYS "2" id comes back as 0.0. Single quotes in the model id are doubled
            // before it is placed in the SQL text.
            if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select XLXHB_CPYT from XLXHB where XLXHB_XLXHID ='{0}' and XLXHB_CPYT in (select XLXSBJDYZZ2BSY1_CPYT from XLXSBJDYZZ2BSY1)", (sXLXHID ?? "").Replace("'", "''"))))
            {
                string sDTCLID = "";
                BraraRia.N_MISPRO.Data.TDatabase dbMain = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(dbMain);
                sql.Clear();
                sql.Add(" select XLXHB_DTCLID from XLXHB WHERE XLXHB_XLXHID =:pXLXHID ");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                DataSet nds = dbMain.OpenDataSet(sql);
                if (nds.Tables[0].Rows.Count > 0)
                {
                    sDTCLID = nds.Tables[0].Rows[0][0].ToString().Trim();
                }

                // 取基础优质2
                sql.Clear();
                // PX is 1 for rows tied to a specific conductor material and 2 for rows with a
                // blank material. A row is therefore either material-specific or generic.
                sql.Add("select XLXSBJDYZZ2_YZZ,XLXSBJDYZZ2_YZID,XLXSBJDYZZ2_DTCLID,XLXSTZYZ_JJFS, ");
                sql.Add("   case  WHEN XLXSBJDYZZ2_DTCLID<>' '  then 1 ");
                sql.Add("   WHEN XLXSBJDYZZ2_DTCLID=' '  then 2 ");
                sql.Add("end as PX ");
                sql.Add(" from XLXSBJDYZZ2,XLXSTZYZ,");
                sql.Add("(");
                // DY is the larger of the two voltage columns converted to volts. The unit 'V'
                // keeps the value, and any other unit multiplies it by 1000, so 10 with unit kV
                // gives 10000.
                sql.Add("select (case when XLDYDJB_XXLXDY>XLDYDJB_XXXXDY then XLDYDJB_XXLXDY else XLDYDJB_XXXXDY end)");
                sql.Add("      *(case XLDYDJB_DYJLDW when 'V' then 1 else 1000 end) as DY");
                sql.Add(" from XLDYDJB");
                sql.Add(" where XLDYDJB_DYDJID=:pDYDJID");
                sql.Add(") DYDJB ");
                sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ2_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ2_YZID and XLXSTZYZ_MXBH='BJD'");
                sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
                // Both ranges include the lower bound and exclude the upper bound, and an upper
                // bound of 0 means unbounded. For example, a quantity of 500 matches BJSLXX 0 with
                // BJSLSX 1000, but not BJSLXX 0 with BJSLSX 500.
                sql.Add("   and XLXSBJDYZZ2_DYXX<=DY and ((XLXSBJDYZZ2_DYSX<>0 and XLXSBJDYZZ2_DYSX>DY) or XLXSBJDYZZ2_DYSX=0)");
                sql.Add("   and XLXSBJDYZZ2_BJSLXX<=:pBJSL and ((XLXSBJDYZZ2_BJSLSX<>0 and XLXSBJDYZZ2_BJSLSX>:pBJSL) or XLXSBJDYZZ2_BJSLSX=0)");
                // Sorting by PX puts all material-specific rows first. Since the first value added
                // for an id wins, a specific row for the model's conductor material takes
                // precedence over a generic row.
                sql.Add(" order by PX,XLXSBJDYZZ2_YZID");
                sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
                sql.ParamByName("pDYDJID").Value = sDYDJID.Trim();
                sql.ParamByName("pBJSL").Value = fBJSL;
                DataSet ds_YZZ2 = dbMain.OpenDataSet(sql);
                CMISproSession cs = CMISproSessionManager.GetCurrentSession();
                double dwsRate = String.IsNullOrEmpty(cs.GetOption(100860000, "BJU055")) ? 0 : double.Parse(cs.GetOption(100860000, "BJU055")) / 100;
                bool iTaxRate = dwsRate == 0;
                bool ts = IsCostIncluded(sBJDID);

                for (int i = 0; i < ds_YZZ2.Tables[0].Rows.Count; i++)
                {
                    double dYZZ2 = CMISproConvert.StrToFloat(ds_YZZ2.Tables[0].Rows[i]["XLXSBJDYZZ2_YZZ"].ToString());
                    if (ds_YZZ2.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                    {
                        dYZZ2 *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                        // Unlike GetBJDYZZ0 and GetBJDYZZ1, this rounds the result of the division
                        // to 6 decimals rather than rounding the divisor.
                        if (!ts && !iTaxRate) { dYZZ2 = NumberUtils.RoundX((object)(dYZZ2 / (1 + dwsRate)), 6); }
                    }
                    // A material-specific row counts only when its DTCLID equals the model's
                    // XLXHB_DTCLID. Rows for other materials are ignored and cannot block a
                    // generic row.
                    if (ds_YZZ2.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                    {
                        if (ds_YZZ2.Tables[0].Rows[i]["XLXSBJDYZZ2_DTCLID"].ToString().Trim().Equals(sDTCLID))
                        {
                            if (!dic_BJDqian2.ContainsKey(ds_YZZ2.Tables[0].Rows[i]["XLXSBJDYZZ2_YZID"].ToString().Trim()))
                            {
                                // A value is kept only for unit types "M", "Km" or a key of
                                // GetLenJLDWTD. Any other unit still records the id, but with 0.
                                if (UnitType.Equals("M") || UnitType.Equals("Km") || ldic.ContainsKey(UnitType))
                                    dic_BJDqian2.Add(ds_YZZ2.Tables[0].Rows[i]["XLXSBJDYZZ2_YZID"].ToString().Trim(), dYZZ2);
                                else
                                    dic_BJDqian2.Add(ds_YZZ2.Tables[0].Rows[i]["XLXSBJDYZZ2_YZID"].ToString().Trim(), 0);
                            }
                        }
                    }
                    if (ds_YZZ2.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                    {
                        if (!dic_BJDqian2.ContainsKey(ds_YZZ2.Tables[0].Rows[i]["XLXSBJDYZZ2_YZID"].ToString().Trim()))
                        {
                            if (UnitType.Equals("M") || UnitType.Equals("Km") || ldic.ContainsKey(UnitType))
                                dic_BJDqian2.Add(ds_YZZ2.Tables[0].Rows[i]["XLXSBJDYZZ2_YZID"].ToString().Trim(), dYZZ2);
                            else
                                dic_BJDqian2.Add(ds_YZZ2.Tables[0].Rows[i]["XLXSBJDYZZ2_YZID"].ToString().Trim(), 0);
                        }
                    }
                }
            }
            // 如果有漏项添加为0
            Dictionary<string, double> dicYZZ = InitdicYZZ(sBJFLID, "2");
            // Adds 0.0 for any TJYS "2" id still missing, so every such id is present even when no
            // row matched or the lookup was skipped.
            foreach (string key in dicYZZ.Keys)
            {
                if (!dic_BJDqian2.ContainsKey(key))
                {
                    dic_BJDqian2.Add(key, 0.0);
                }
            }
            return dic_BJDqian2;
        }
    }
}
