/*
 * Builds the query that lists each XLJGCZBLM row tied to the XLXSCLQD rows matching the four key
 * fields, with computed price, quantity and cost columns. SetQuerySql first sorts each row's CLQDL
 * value into one of two dictionaries. For the Zbdbj group it stages prices in V_XLXSCLQDWLHQ under
 * a fresh ID, reads them back as one pivoted row, then deletes the staged rows. The final SQL is
 * made of CASE expressions with one WHEN per CLQDL value: Qddbj entries read prices from XLXSCLHQ
 * at query time, while Zbdbj entries get prices and item text written in as literals. Querying
 * empties the entity's columns and rows before the base query runs, and GetWLXX formats the item
 * text used in the WLXX column.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 工程技术造价书价格设置的业务数据类
    /// </summary>
    [EntityType(Db="DBERP",Table="XLXSCLQD",IsWf=false,IsWhr=true,IsAttach=false)]
    public class XLJGB_JJZSEntity : EntityObject
    {

       /// <summary>
       /// Price-table key. When blank or whitespace, the final query falls back to the latest
       /// effective XLXSCLHQ rows under a fixed JGBID literal instead of rows for this ID. It also
       /// keys the lookup that builds the DQDbj price offsets.
       /// </summary>
       public string sJGBID="";
        //系列
        public string sXLXHID = "";
        //规格
        public string sXLGGID = "";
        //标准
        public string sXLBZID = "";
        //电压等级
        public string sDYDJID = "";
        //含税标志
        public bool bHSBZ = true;

        /// <summary>
        /// Runs several database reads and writes while it builds the SQL, so calling it has side
        /// effects: staged rows are inserted into V_XLXSCLQDWLHQ and deleted again. The returned
        /// builder carries the four key parameters, plus either pJGBID or pRQ depending on sJGBID.
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            #region 获取扣减定额子目清单中对应材料信息
            Dictionary<string, string> Qddbj = new Dictionary<string, string>();//按材料价计价的材料
            Dictionary<string, string> Zbdbj = new Dictionary<string, string>();//按物料价计价的材料
            // Stays null unless Zbdbj has entries. Later it holds either an empty XLXSCLQD result
            // or the single pivoted row of staged prices. Each later use checks it for null and
            // for zero rows before reading row 0.
            DataSet ds_Ms_clqd = null;
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSql_query = new SqlBuilder(db);
            TSql_query.Clear();
            TSql_query.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBML_CZBLX");
            TSql_query.Add(" from XLJGCZBLM");
            TSql_query.Add(" left join XLXSCLQD on XLXSCLQD_JGCZBID=XLJGCZBLM_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID ");
            TSql_query.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            TSql_query.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLJGCZBLM_JGCZBID");
            TSql_query.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            TSql_query.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
            TSql_query.Add(" order by XLJGCZBLM_CLQDL");
            TSql_query.ParamByName("pXLXHID").Value = sXLXHID;
            TSql_query.ParamByName("pXLGGID").Value = sXLGGID;
            TSql_query.ParamByName("pXLBZID").Value = sXLBZID;
            TSql_query.ParamByName("pDYDJID").Value = sDYDJID;
            // Rows come back ordered by CLQDL, and rows whose CLQDL is blank are already excluded.
            // Each row goes into Qddbj or Zbdbj, or into neither.
            DataSet ds = db.OpenDataSet(TSql_query);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // A CZBLX of "B" sends the row to Qddbj whatever its BJHQ value. Only rows with
                // another CZBLX are routed by BJHQ.
                if (ds.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim().Equals("B"))//定额清单置B
                {
                    // Dictionary.Add throws ArgumentException if a CLQDL value repeats across the
                    // joined rows. Each CLQDL must therefore appear once per key combination.
                    Qddbj.Add(ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                }
                else
                {
                    // BJHQ "1" goes to Qddbj and "2" goes to Zbdbj. Any other value, including an
                    // empty one from the left join, leaves the row out of both dictionaries. Its
                    // CASE expressions in the final query then have no matching WHEN and yield
                    // NULL.
                    if (ds.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("1"))
                    {
                        Qddbj.Add(ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                    }
                    else if (ds.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                        Zbdbj.Add(ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());

                }

            }
            // The whole staging phase runs only when some CLQDL values need per-item prices. With
            // an empty Zbdbj, no staging rows are written and ds_Ms_clqd stays null.
            if (Zbdbj.Keys.Count > 0)
            {
                TSql_query.Clear();
                TSql_query.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH");
                TSql_query.Add(" from XLXSCLQD ");
                TSql_query.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                TSql_query.ParamByName("pXLXHID").Value = sXLXHID;
                TSql_query.ParamByName("pXLGGID").Value = sXLGGID;
                TSql_query.ParamByName("pXLBZID").Value = sXLBZID;
                TSql_query.ParamByName("pDYDJID").Value = sDYDJID;
                ds_Ms_clqd = db.OpenDataSet(TSql_query);
                if (ds_Ms_clqd.Tables[0].Rows.Count > 0)
                {
                    // Only the first matching XLXSCLQD row is used. Its four values identify the
                    // XLXSCLQDWL rows and the staged V_XLXSCLQDWLHQ rows in every later statement.
                    String sJGCZBID = ds_Ms_clqd.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                    String sJGCZBBBID = ds_Ms_clqd.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                    String sJGCZBXH = ds_Ms_clqd.Tables[0].Rows[0]["XLXSCLQD_JGCZBXH"].ToString().Trim();
                    String sDRHH = ds_Ms_clqd.Tables[0].Rows[0]["XLXSCLQD_DRHH"].ToString().Trim();
                    #region 获取材料编号物料编号价
                    Dictionary<string, double> DQDbj_sjg = new Dictionary<string, double>();
                    Dictionary<string, double> DQDbj_wsjg = new Dictionary<string, double>();
                    TSql_query.Clear();
                    // The inner select lists every distinct non-blank XLXSBJCL_JGYBJCLID. Together
                    // with the filter below it, only price rows whose BJCLID is used as some
                    // JGYBJCLID are kept.
                    TSql_query.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,isnull(JGYBJCLID,' ') as JGYBJCLID ");
                    TSql_query.Add(" from XLXSCLHQ ");
                    TSql_query.Add(" left join ( ");
                    TSql_query.Add(" select distinct XLXSBJCL_JGYBJCLID as JGYBJCLID  ");
                    TSql_query.Add(" from XLXSBJCL where isnull(XLXSBJCL_JGYBJCLID,' ')<>' '");
                    TSql_query.Add(" ) a  on JGYBJCLID=XLXSCLHQ_BJCLID");
                    TSql_query.Add(" where XLXSCLHQ_JGBID=:pJGBID ");
                    TSql_query.Add(" and isnull(JGYBJCLID,' ') <> ' ' ");
                    // The lookup is scoped to sJGBID. With a blank sJGBID no price row is expected
                    // to match, and both dictionaries stay empty.
                    TSql_query.ParamByName("pJGBID").Value = sJGBID;
                    DataSet ds_clhq = db.OpenDataSet(TSql_query);
                    if (ds_clhq.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds_clhq.Tables[0].Rows)
                        {
                            // Only the first row per trimmed BJCLID is kept. Both dictionaries are
                            // filled in the same step, so they always hold the same keys.
                            if (!DQDbj_sjg.ContainsKey(dr["XLXSCLHQ_BJCLID"].ToString().Trim()))
                            {
                                DQDbj_sjg.Add(dr["XLXSCLHQ_BJCLID"].ToString().Trim(), CMISproConvert.StrToFloat(dr["XLXSCLHQ_HSJG"].ToString().Trim()));
                                DQDbj_wsjg.Add(dr["XLXSCLHQ_BJCLID"].ToString().Trim(), CMISproConvert.StrToFloat(dr["XLXSCLHQ_WSJG"].ToString().Trim()));
                            }
                        }
                    }
                    #endregion
                    #region 组织数据
                    // Server time rather than local time stamps the staged rows. The same value is
                    // used for both inserts.
                    DateTime ServerTime = MISproUtils.GetServerTime();
                    // A fresh ID from the counter tags this call's rows in V_XLXSCLQDWLHQ. The later
                    // merges, the final select and the delete all filter on it, which keeps its rows
                    // apart from those of other calls, even of calls running at the same time.
                    int ID = CMISproDataBase.NewID("DBERP", "V_XLXSCLQDWLHQ");
                    // The first insert copies the key columns of the matching XLXSCLQD rows with
                    // HSBZ "N", and later receives the WSJG values. The second insert writes the
                    // same rows with HSBZ "Y" for the HSJG values.
                    TSql_query.Clear();
                    TSql_query.Add(@"insert into V_XLXSCLQDWLHQ(V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_TIMESTAMP,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_JGCZBXH,V_XLXSCLQDWLHQ_DRHH,V_XLXSCLQDWLHQ_HSBZ)
                                    select :pID,:pTime,XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,:pHSBZ  from XLXSCLQD
                                    where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_JGCZBXH=:pJGCZBXH and XLXSCLQD_DRHH=:pDRHH
                                     ");
                    TSql_query.ParamByName("pID").Value = ID;
                    TSql_query.ParamByName("pTime").Value = ServerTime;
                    TSql_query.ParamByName("pHSBZ").Value = "N";
                    TSql_query.ParamByName("pJGCZBID").Value = sJGCZBID;
                    TSql_query.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                    TSql_query.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(sJGCZBXH);
                    TSql_query.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(sDRHH);
                    db.ExecSQL(TSql_query);
                    TSql_query.Clear();
                    TSql_query.Add(@"insert into V_XLXSCLQDWLHQ(V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_TIMESTAMP,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_JGCZBXH,V_XLXSCLQDWLHQ_DRHH,V_XLXSCLQDWLHQ_HSBZ)
                                    select :pID,:pTime,XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,:pHSBZ  from XLXSCLQD
                                    where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_JGCZBXH=:pJGCZBXH and XLXSCLQD_DRHH=:pDRHH
                                     ");
                    TSql_query.ParamByName("pID").Value = ID;
                    TSql_query.ParamByName("pTime").Value = ServerTime;
                    TSql_query.ParamByName("pHSBZ").Value = "Y";
                    TSql_query.ParamByName("pJGCZBID").Value = sJGCZBID;
                    TSql_query.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                    TSql_query.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(sJGCZBXH);
                    TSql_query.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(sDRHH);
                    db.ExecSQL(TSql_query);

                    // MERGE header shared by every batch. The source subquery pivots one
                    // XLXSCLQDWL row into WLID/WSJG/HSJG column triples.
                    string sXLXXCLQDWLHQ_msg = " merge into V_XLXSCLQDWLHQ tar   using (   select XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH,  ";
                    string sSqlxlxsclqdwl_clqdl = string.Empty;
                    // Starts with a dummy MJBZ column so that the trailing comma left by the last
                    // column triple still produces valid SQL.
                    string sSqlxlxsclqdwl_from = " ' ' as MJBZ  from XLXSCLQDWL ";
                    string sSqlxlxsclqdwl_join = string.Empty;
                    // The ON clause matches on the four keys, the staged ID and the current HSBZ,
                    // so only this call's row for one tax flag is updated. Setting HSBZ to its own
                    // value gives the SET list a first item, which lets every update fragment
                    // start with a comma.
                    string sSqlxlxsclqdwl_group = " where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH  ) sor   on (   XLXSCLQDWL_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=V_XLXSCLQDWLHQ_DRHH and V_XLXSCLQDWLHQ_HSBZ=:pHSBZ and V_XLXSCLQDWLHQ_ID=:pID    ) when matched then update set V_XLXSCLQDWLHQ_HSBZ=:pHSBZ";
                    string sSqlhq_update_str = string.Empty;
                    int nWLCount = 0;
                    // First pass, which fills the HSBZ "Y" row with HSJG values. Each Zbdbj key
                    // adds one column triple, one derived price table and one SET item.
                    for (int i = 0; i < Zbdbj.Count; i++)
                    {
                        string strCLQDLM = Zbdbj.Keys.ElementAt(i);
                        // The column number comes from the CLQDL key with "第" and "列" removed. For
                        // example, "第3列" gives "3", which yields XLXSCLQDWL_WLID3, WSJG3, HSJG3
                        // and later V_XLXSCLQDWLHQ_JG3.
                        sSqlxlxsclqdwl_clqdl += string.Format("XLXSCLQDWL_WLID{0},isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0},", strCLQDLM.Replace("第", "").Replace("列", ""));
                        // Derived table c{n} holds the price of every WLID in XLXSWLHQ. It is
                        // left-joined on column n's WLID, so an item with no price becomes 0
                        // through isnull in the select list.
                        sSqlxlxsclqdwl_join += "left join ";
                        sSqlxlxsclqdwl_join += " (";
                        sSqlxlxsclqdwl_join += "  select XLXSWLHQ_WLID,";
                        // When DQDbj has entries, an item whose XLXSBJCL_JGYBJCLID matches a key
                        // is priced as that key's value plus the WSJGF column. Every other item
                        // keeps WSJG. For example, the entry {"K": 12.5} yields "when ... ='K'
                        // then 12.5+XLXSWLHQ_WSJGF".
                        if (DQDbj_wsjg.Count > 0)
                        {
                            sSqlxlxsclqdwl_join += " case ";
                            for (int m = 0; m < DQDbj_wsjg.Count; m++)
                            {
                                string BJID = DQDbj_wsjg.Keys.ElementAt(m);
                                // Single quotes in the key are doubled so that the literal stays
                                // well formed inside the SQL text.
                                sSqlxlxsclqdwl_join += string.Format(" when isnull(XLXSBJCL_JGYBJCLID,' ')<>' ' and XLXSBJCL_JGYBJCLID='{0}' then {1}+XLXSWLHQ_WSJGF", BJID.Replace("'", "''"), DQDbj_wsjg[BJID]);
                            }
                            sSqlxlxsclqdwl_join += " else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ";
                        }
                        else
                        {
                            sSqlxlxsclqdwl_join += " XLXSWLHQ_WSJG, ";
                        }
                        // Same CASE construction for the HSJG column, using the DQDbj_sjg offsets
                        // and the HSJGF column.
                        if (DQDbj_sjg.Count > 0)
                        {
                            sSqlxlxsclqdwl_join += " case ";
                            for (int m = 0; m < DQDbj_sjg.Count; m++)
                            {
                                string BJID = DQDbj_sjg.Keys.ElementAt(m);
                                sSqlxlxsclqdwl_join += string.Format(" when isnull(XLXSBJCL_JGYBJCLID,' ')<>' ' and XLXSBJCL_JGYBJCLID='{0}' then {1}+XLXSWLHQ_HSJGF", BJID.Replace("'", "''"), DQDbj_sjg[BJID]);
                            }
                            sSqlxlxsclqdwl_join += " else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ";
                        }
                        else
                        {
                            sSqlxlxsclqdwl_join += " XLXSWLHQ_HSJG ";
                        }
                        sSqlxlxsclqdwl_join += "    from XLXSWLHQ";
                        sSqlxlxsclqdwl_join += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID";
                        sSqlxlxsclqdwl_join += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                        // Only rows whose JGBID is a single space are read, independent of sJGBID.
                        sSqlxlxsclqdwl_join += "   where XLXSWLHQ_JGBID=' '";
                        // A price row counts when its start date is on or before pRQ and its end
                        // date is on or after it. A null end date means no end.
                        sSqlxlxsclqdwl_join += "     and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                        sSqlxlxsclqdwl_join += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", strCLQDLM.Replace("第", "").Replace("列", ""));
                        sSqlhq_update_str += string.Format("  ,V_XLXSCLQDWLHQ_JG{0} = HSJG{0} ", strCLQDLM.Replace("第", "").Replace("列", ""));
                        nWLCount++;
                        // Columns are flushed in MERGE statements of at most 25. For example, 60
                        // Zbdbj entries run merges after entries 25, 50 and 60, with 25, 25 and 10
                        // columns.
                        if (nWLCount % 25 == 0 || nWLCount == Zbdbj.Count)
                        {
                            TSql_query.Clear();
                            TSql_query.Add(sXLXXCLQDWLHQ_msg);
                            TSql_query.Add(sSqlxlxsclqdwl_clqdl);
                            TSql_query.Add(sSqlxlxsclqdwl_from);
                            TSql_query.Add(sSqlxlxsclqdwl_join);
                            TSql_query.Add(sSqlxlxsclqdwl_group);
                            TSql_query.Add(sSqlhq_update_str);
                            TSql_query.ParamByName("pID").Value = ID;
                            TSql_query.ParamByName("pHSBZ").Value = "Y";
                            // The date is passed as a short date string formatted with the current
                            // culture, and is compared with YXQS/YXQZ in SQL.
                            TSql_query.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
                            TSql_query.ParamByName("pJGCZBID").Value = sJGCZBID;
                            TSql_query.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                            TSql_query.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(sJGCZBXH);
                            TSql_query.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(sDRHH);
                            db.ExecSQL(TSql_query);
                            //清除数据
                            sSqlxlxsclqdwl_clqdl = string.Empty;
                            // The column, join and SET fragments are reset after each flush, so
                            // the next MERGE carries only its own batch. The header, from and ON
                            // parts are reused unchanged.
                            sSqlxlxsclqdwl_join = string.Empty;
                            sSqlhq_update_str = string.Empty;

                        }
                    }

                    // Second pass with the same fragments, now filling the HSBZ "N" row with WSJG
                    // values. Everything is reset first because the first pass may have left
                    // nothing or a partial state behind.
                    sXLXXCLQDWLHQ_msg = " merge into V_XLXSCLQDWLHQ tar   using (   select XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH,  ";
                    sSqlxlxsclqdwl_clqdl = string.Empty;
                    sSqlxlxsclqdwl_from = " ' ' as MJBZ  from XLXSCLQDWL ";
                    sSqlxlxsclqdwl_join = string.Empty;
                    sSqlxlxsclqdwl_group = " where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH  ) sor   on (   XLXSCLQDWL_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=V_XLXSCLQDWLHQ_DRHH and V_XLXSCLQDWLHQ_HSBZ=:pHSBZ and V_XLXSCLQDWLHQ_ID=:pID    ) when matched then update set V_XLXSCLQDWLHQ_HSBZ=:pHSBZ";
                    sSqlhq_update_str = string.Empty;
                    nWLCount = 0;
                    for (int i = 0; i < Zbdbj.Count; i++)
                    {
                        string strCLQDLM = Zbdbj.Keys.ElementAt(i);
                        sSqlxlxsclqdwl_clqdl += string.Format("XLXSCLQDWL_WLID{0},isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0},", strCLQDLM.Replace("第", "").Replace("列", ""));
                        sSqlxlxsclqdwl_join += "left join ";
                        sSqlxlxsclqdwl_join += " (";
                        sSqlxlxsclqdwl_join += "  select XLXSWLHQ_WLID,";
                        if (DQDbj_wsjg.Count > 0)
                        {
                            sSqlxlxsclqdwl_join += " case ";
                            for (int m = 0; m < DQDbj_wsjg.Count; m++)
                            {
                                string BJID = DQDbj_wsjg.Keys.ElementAt(m);
                                sSqlxlxsclqdwl_join += string.Format(" when isnull(XLXSBJCL_JGYBJCLID,' ')<>' ' and XLXSBJCL_JGYBJCLID='{0}' then {1}+XLXSWLHQ_WSJGF", BJID.Replace("'", "''"), DQDbj_wsjg[BJID]);
                            }
                            sSqlxlxsclqdwl_join += " else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ";
                        }
                        else
                        {
                            sSqlxlxsclqdwl_join += " XLXSWLHQ_WSJG, ";
                        }
                        if (DQDbj_sjg.Count > 0)
                        {
                            sSqlxlxsclqdwl_join += " case ";
                            for (int m = 0; m < DQDbj_sjg.Count; m++)
                            {
                                string BJID = DQDbj_sjg.Keys.ElementAt(m);
                                sSqlxlxsclqdwl_join += string.Format(" when isnull(XLXSBJCL_JGYBJCLID,' ')<>' ' and XLXSBJCL_JGYBJCLID='{0}' then {1}+XLXSWLHQ_HSJGF", BJID.Replace("'", "''"), DQDbj_sjg[BJID]);
                            }
                            sSqlxlxsclqdwl_join += " else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ";
                        }
                        else
                        {
                            sSqlxlxsclqdwl_join += " XLXSWLHQ_HSJG ";
                        }
                        sSqlxlxsclqdwl_join += "    from XLXSWLHQ";
                        sSqlxlxsclqdwl_join += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID";
                        sSqlxlxsclqdwl_join += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                        sSqlxlxsclqdwl_join += "   where XLXSWLHQ_JGBID=' '";
                        sSqlxlxsclqdwl_join += "     and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                        sSqlxlxsclqdwl_join += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", strCLQDLM.Replace("第", "").Replace("列", ""));
                        // Sets the same JG{n} columns as the first pass, but from WSJG{n}. The two
                        // staged rows are told apart only by HSBZ.
                        sSqlhq_update_str += string.Format("  ,V_XLXSCLQDWLHQ_JG{0} = WSJG{0} ", strCLQDLM.Replace("第", "").Replace("列", ""));
                        nWLCount++;
                        if (nWLCount % 25 == 0 || nWLCount == Zbdbj.Count)
                        {
                            TSql_query.Clear();
                            TSql_query.Add(sXLXXCLQDWLHQ_msg);
                            TSql_query.Add(sSqlxlxsclqdwl_clqdl);
                            TSql_query.Add(sSqlxlxsclqdwl_from);
                            TSql_query.Add(sSqlxlxsclqdwl_join);
                            TSql_query.Add(sSqlxlxsclqdwl_group);
                            TSql_query.Add(sSqlhq_update_str);
                            TSql_query.ParamByName("pID").Value = ID;
                            TSql_query.ParamByName("pHSBZ").Value = "N";
                            TSql_query.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
                            TSql_query.ParamByName("pJGCZBID").Value = sJGCZBID;
                            TSql_query.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                            TSql_query.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(sJGCZBXH);
                            TSql_query.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(sDRHH);
                            db.ExecSQL(TSql_query);
                            //清除数据
                            sSqlxlxsclqdwl_clqdl = string.Empty;
                            sSqlxlxsclqdwl_join = string.Empty;
                            sSqlhq_update_str = string.Empty;

                        }
                    }
                    // Reads the staged values back as one row per matching XLXSCLQDWL entry. Alias
                    // a supplies the "N" row as WSJG{n} and alias b supplies the "Y" row as
                    // HSJG{n}, and a missing staged value becomes 0.
                    TSql_query.Clear();
                    TSql_query.Add("select ");
                    bool bIsFirst = true;
                    for (int i = 0; i < Zbdbj.Count; i++)
                    {
                        string strCLQDLM = Zbdbj.Keys.ElementAt(i);
                        // A separator comma goes before every column group except the first, so
                        // the select list has no leading or trailing comma.
                        if (!bIsFirst)
                            TSql_query.Add(",");
                        bIsFirst = false;
                        TSql_query.Add(string.Format("XLXSCLQDWL_WLID{0},isnull(a.V_XLXSCLQDWLHQ_JG{0},0) as WSJG{0},isnull(b.V_XLXSCLQDWLHQ_JG{0},0) as HSJG{0}", strCLQDLM.Replace("第", "").Replace("列", "")));

                    }
                    TSql_query.Add(" from XLXSCLQDWL");
                    TSql_query.Add(" left join");
                    TSql_query.Add(" V_XLXSCLQDWLHQ a  on ");
                    TSql_query.Add(" XLXSCLQDWL_JGCZBID=a.V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=a.V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=a.V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=a.V_XLXSCLQDWLHQ_DRHH and a.V_XLXSCLQDWLHQ_HSBZ='N' and a.V_XLXSCLQDWLHQ_ID =:pID ");
                    TSql_query.Add(" left join");
                    TSql_query.Add(" V_XLXSCLQDWLHQ b  on ");
                    TSql_query.Add(" XLXSCLQDWL_JGCZBID=b.V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=b.V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=b.V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=b.V_XLXSCLQDWLHQ_DRHH and b.V_XLXSCLQDWLHQ_HSBZ='Y'  and b.V_XLXSCLQDWLHQ_ID =:pID ");
                    TSql_query.Add(" where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH");
                    TSql_query.ParamByName("pID").Value = ID;
                    TSql_query.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
                    TSql_query.ParamByName("pJGCZBID").Value = sJGCZBID;
                    TSql_query.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                    TSql_query.ParamByName("pJGCZBXH").Value = sJGCZBXH;
                    TSql_query.ParamByName("pDRHH").Value = sDRHH;
                    // ds_Ms_clqd now holds the pivoted result, and only row 0 of it is read when
                    // the final CASE expressions are built.
                    ds_Ms_clqd = db.OpenDataSet(TSql_query);
                    TSql_query.Clear();
                    // Removes every staged row written under this call's ID once its values have
                    // been read into memory.
                    TSql_query.Add("delete from V_XLXSCLQDWLHQ where V_XLXSCLQDWLHQ_ID=:pID  ");
                    TSql_query.ParamByName("pID").Value = ID;
                    db.ExecSQL(TSql_query);
                    #endregion
                   
                }
            }
            #endregion
            // The base builder is taken and cleared, so only the SQL built below is returned. Any
            // text the base method added is discarded.
            SqlBuilder _TSqlquery = base.SetQuerySql();
            _TSqlquery.Clear();
            _TSqlquery.Add("select XLJGCZBLM_BJCLID,XLXSBJCL_BJCLMC,");
            // Maps an item WLID to its XLXSBJCLWL_JGYWLID for every row whose JGYWLID is not "-".
            // When a WLID repeats, the first mapping read is kept.
            Dictionary<string, string> XLXSBJCLWL_WLID = new Dictionary<string, string>();
            SqlBuilder qury_sql_temp = new SqlBuilder(db);
            qury_sql_temp.Clear();
            qury_sql_temp.Add(" select XLXSBJCLWL_WLID,XLXSBJCLWL_JGYWLID ");
            qury_sql_temp.Add(" from XLXSBJCLWL ");
            qury_sql_temp.Add(" where XLXSBJCLWL_JGYWLID <> '-' ");
            DataSet temp = db.OpenDataSet(qury_sql_temp);
            if (temp.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in temp.Tables[0].Rows)
                {
                    string XLXSBJCLWL_WLID1 = row["XLXSBJCLWL_WLID"].ToString().Trim();
                    string XLXSBJCLWL_JGYWLID = row["XLXSBJCLWL_JGYWLID"].ToString().Trim();
                    if (!XLXSBJCLWL_WLID.ContainsKey(XLXSBJCLWL_WLID1))
                    {
                        XLXSBJCLWL_WLID.Add(XLXSBJCLWL_WLID1, XLXSBJCLWL_JGYWLID);
                    }
                }
            }
            //工程技术造价书材料价格
            _TSqlquery.Add(" case ");
            // Qddbj prices are read at query time from the joined XLXSCLHQ table, choosing HSJG or
            // WSJG by bHSBZ, with 0.0 when no price row joins. Zbdbj lines get 0.0 in CLJG because
            // their price goes to WLJG instead.
            for (int i = 0; i < Qddbj.Count; i++)
            {
                string strCLQDLM = Qddbj.Keys.ElementAt(i);

                if (bHSBZ)
                    _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) ", strCLQDLM));
                else
                    _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) ", strCLQDLM));
            }
            for (int j = 0; j < Zbdbj.Count; j++)
            {
                string strCLQDLM = Zbdbj.Keys.ElementAt(j);
                _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", strCLQDLM));
            }
            _TSqlquery.Add(" end as CLJG, ");
            _TSqlquery.Add(" case ");
            // Qddbj lines carry no item text, only a single space.
            for (int i = 0; i < Qddbj.Count; i++)
            {
                string strCLQDLM = Qddbj.Keys.ElementAt(i);
                _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then ' ' ", strCLQDLM));
            }
            for (int j = 0; j < Zbdbj.Count; j++)
            {
                string strCLQDLM = Zbdbj.Keys.ElementAt(j);
                // The item text is computed once here and written into the SQL as a literal. The
                // WLID from the pivoted row is first swapped for its mapped JGYWLID when one
                // exists.
                if (ds_Ms_clqd != null && ds_Ms_clqd.Tables[0].Rows.Count > 0)
                {
                    string wlid = ds_Ms_clqd.Tables[0].Rows[0]["XLXSCLQDWL_WLID" + strCLQDLM.Replace("第", "").Replace("列", "")].ToString().Trim();
                    if (XLXSBJCLWL_WLID.ContainsKey(wlid))
                        wlid = XLXSBJCLWL_WLID[wlid];
                    // GetWLXX output can contain quotes, so they are doubled before the text is
                    // placed inside the literal.
                    _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then '{1}' ", strCLQDLM, GetWLXX(wlid).Replace("'", "''")));
                }
                else
                    _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then ' ' ", strCLQDLM));
            }
            _TSqlquery.Add(" end as WLXX, ");
            _TSqlquery.Add(" case ");
            for (int i = 0; i < Qddbj.Count; i++)
            {
                string strCLQDLM = Qddbj.Keys.ElementAt(i);
                _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", strCLQDLM));
            }
            for (int j = 0; j < Zbdbj.Count; j++)
            {
                string strCLQDLM = Zbdbj.Keys.ElementAt(j);
                if (ds_Ms_clqd != null && ds_Ms_clqd.Tables[0].Rows.Count > 0)
                {
                    if (bHSBZ)
                        _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then {1} ", strCLQDLM, ds_Ms_clqd.Tables[0].Rows[0]["HSJG" + strCLQDLM.Replace("第", "").Replace("列", "")].ToString().Trim()));
                    else
                        _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then {1} ", strCLQDLM, ds_Ms_clqd.Tables[0].Rows[0]["WSJG" + strCLQDLM.Replace("第", "").Replace("列", "")].ToString().Trim()));
                }
                else
                {
                    // With no staged row, which happens when Zbdbj is empty or the XLXSCLQD lookup
                    // found nothing, WLJG falls back to 0.0.
                    _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", strCLQDLM));
                }
            }

            _TSqlquery.Add(" end as WLJG, ");
            _TSqlquery.Add(" case ");
            for (int i = 0; i < Qddbj.Count; i++)
            {
                string strCLQDLM = Qddbj.Keys.ElementAt(i);
                // CLSL, SHL and CLJGBL pick, for each CLQDL value, the XLXSCLQD column with the
                // matching number. Qddbj and Zbdbj lines are treated the same way here.
                _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", "")));
            }
            for (int j = 0; j < Zbdbj.Count; j++)
            {
                string strCLQDLM = Zbdbj.Keys.ElementAt(j);
                _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", "")));
            }
            _TSqlquery.Add(" end as CLSL, ");

            _TSqlquery.Add(" case ");
            for (int i = 0; i < Qddbj.Count; i++)
            {
                string strCLQDLM = Qddbj.Keys.ElementAt(i);
                _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", "")));
            }
            for (int j = 0; j < Zbdbj.Count; j++)
            {
                string strCLQDLM = Zbdbj.Keys.ElementAt(j);
                _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", "")));
            }
            _TSqlquery.Add(" end as SHL, ");

            _TSqlquery.Add(" case ");
            for (int i = 0; i < Qddbj.Count; i++)
            {
                string strCLQDLM = Qddbj.Keys.ElementAt(i);
                _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", "")));
            }
            for (int j = 0; j < Zbdbj.Count; j++)
            {
                string strCLQDLM = Zbdbj.Keys.ElementAt(j);
                _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", "")));
            }
            _TSqlquery.Add(" end as CLJGBL, ");

            _TSqlquery.Add(" case ");
            for (int i = 0; i < Qddbj.Count; i++)
            {
                string strCLQDLM = Qddbj.Keys.ElementAt(i);
                // Cost is price × SL × (1 + SHL/100) × CLJGBL. For example, a price of 10, SL 2,
                // SHL 5 and CLJGBL 1 gives 10 × 2 × 1.05 × 1 = 21.
                if (bHSBZ)
                    _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0)*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", "")));
                else
                    _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0)*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", "")));
            }
            for (int j = 0; j < Zbdbj.Count; j++)
            {
                string strCLQDLM = Zbdbj.Keys.ElementAt(j);
                if (ds_Ms_clqd != null && ds_Ms_clqd.Tables[0].Rows.Count > 0)
                {
                    // Zbdbj lines use the same cost formula, with the staged price written in as a
                    // literal instead of a column reference.
                    if (bHSBZ)
                        _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then {2}*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", ""), ds_Ms_clqd.Tables[0].Rows[0]["HSJG" + strCLQDLM.Replace("第", "").Replace("列", "")].ToString().Trim()));
                    else
                        _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then {2}*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", strCLQDLM, strCLQDLM.Replace("第", "").Replace("列", ""), ds_Ms_clqd.Tables[0].Rows[0]["WSJG" + strCLQDLM.Replace("第", "").Replace("列", "")].ToString().Trim()));
                }
                else
                {
                    // Without staged prices the cost of a Zbdbj line is 0.0.
                    _TSqlquery.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", strCLQDLM));
                }

            }
            _TSqlquery.Add(" end as CLCB ");
            // XLXSCLQD and XLJGCZBLM are joined with a comma. Their link on JGCZBID and JGCZBBBID
            // is stated in the WHERE clause below.
            _TSqlquery.Add(" from XLXSCLQD, ");
            _TSqlquery.Add(" XLJGCZBLM");
            _TSqlquery.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            // A non-blank sJGBID joins the XLXSCLHQ prices of that ID. A blank one joins the
            // currently effective prices under the fixed JGBID literal.
            if (!sJGBID.Trim().Equals(""))
            {
                _TSqlquery.Add(" left join");
                _TSqlquery.Add(" (");
                _TSqlquery.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG");
                _TSqlquery.Add("  from XLXSCLHQ");
                _TSqlquery.Add(" where XLXSCLHQ_JGBID=:pJGBID");
                _TSqlquery.Add(" ) b on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID");
                _TSqlquery.ParamByName("pJGBID").Value = sJGBID;
            }
            else
            {
                _TSqlquery.Add(" left join");
                _TSqlquery.Add(" (");
                _TSqlquery.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG");
                _TSqlquery.Add(" from XLXSCLHQ,");
                // For each BJCLID, picks the latest YXQS among the rows effective on pRQ. The
                // outer filter then keeps only the rows with that start date. For example, if two
                // rows are both effective and have different YXQS values, only the one with the
                // larger YXQS joins.
                _TSqlquery.Add(" (select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS");
                _TSqlquery.Add("    from XLXSCLHQ");
                _TSqlquery.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                _TSqlquery.Add("    and XLXSCLHQ_YXQS<=:pRQ and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
                _TSqlquery.Add("  group by XLXSCLHQ_BJCLID");
                _TSqlquery.Add("  ) a");
                _TSqlquery.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_BJCLID=BJCLID and XLXSCLHQ_YXQS=maxYXQS");
                _TSqlquery.Add(" ) aa on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID");
                _TSqlquery.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
            }
            // Rows with a blank CLQDL are excluded here too, matching the query that filled Qddbj
            // and Zbdbj, so each returned row has a CLQDL that the CASE branches can test.
            _TSqlquery.Add("where XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            _TSqlquery.Add("  and XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            _TSqlquery.Add(" order by XLJGCZBLM_BJCLID");
            _TSqlquery.ParamByName("pXLXHID").Value = sXLXHID;
            _TSqlquery.ParamByName("pXLGGID").Value = sXLGGID;
            _TSqlquery.ParamByName("pXLBZID").Value = sXLBZID;
            _TSqlquery.ParamByName("pDYDJID").Value = sDYDJID;
            return _TSqlquery;

        }
        /// <summary>
        /// The entity's columns and rows are both cleared before the base query runs, so nothing
        /// from an earlier query's shape or data carries over into the new result.
        /// </summary>
        public override bool Querying(SqlBuilder sql)
        {
            this.Entites.Columns.Clear();
            this.Entites.Clear();
            return base.Querying(sql);
        }

        /// <summary>
        /// 获取物料信息
        /// </summary>
        /// <param name="sWLID">物料ID</param>
        /// <returns></returns>
        private string GetWLXX(string sWLID)
        {
            // Returns "WLID|WL_MC|WL_GG" built from the first WL row found, with every part
            // trimmed. For example, an item with name "N" and spec "S" gives "W01|N|S". When no
            // row exists, only the trimmed WLID is returned.
            TDatabase pNTDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder pTSql = new SqlBuilder(pNTDatabase);
            pTSql.Add("select WL_MC,WL_GG from WL where WL_WLID=:pWLID");
            pTSql.ParamByName("pWLID").Value = sWLID.Trim();
            DataSet pDataSet = pNTDatabase.OpenDataSet(pTSql);
            if (pDataSet.Tables[0].Rows.Count > 0)
            {
                return sWLID.Trim() + "|" + pDataSet.Tables[0].Rows[0]["WL_MC"].ToString().Trim() + "|" + pDataSet.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
            }
            return sWLID.Trim();
        }
    }
}
