/*
 * Builds the query for the material cost rows of one record, keyed by sJGBID and sXH. SetQuerySql
 * first reads each material column's setup and sorts it into a dictionary of directly priced
 * materials or one of item-priced materials. For item-priced columns it runs a second, wide query
 * that fetches each item's id and prices. It then builds the final query from base.SetQuerySql,
 * with CASE expressions whose arms come from those dictionaries and from that wide row. The fields
 * must be set before the query is built, and Querying clears the previous result before loading.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPROAS;
using BraraRia.N_PUBLIC2;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW.Engine;
using BraraRia.N_MODEL.Decorate;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Entity bound to the DBERP database; the page registers it as the data source of its grid.
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSCLQD", IsWf = false, IsWhr = true, IsAttach = false)]
    public class XLJGB_CLCB : EntityObject
    {
        /// <summary>
        /// Key pair for the record being priced; SetQuerySql binds both as pJGBID and pXH in every
        /// query it runs.
        /// </summary>
        public string sJGBID = "";
        public string sXH = "";
        /// <summary>
        /// Chooses the price column: true takes the HSJG price columns, false takes the WSJG ones,
        /// both for direct material prices and for item prices.
        /// </summary>
        public bool bHSBZ = true;

        /// <summary>
        /// Runs its lookup queries at once, while building the SQL, so item ids, names and prices
        /// end up as literals inside the returned statement.
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            Dictionary<string, string> dicCLBJ = new Dictionary<string, string>();                     //材料单价
            Dictionary<string, string> dicWLBJ = new Dictionary<string, string>();                     //物料单价
            DataSet dsWLBJ = null;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                // One row per material column of the record, ordered by column value; the same
                // order drives every CASE built below.
                sql.Add("select XLXSJGBYLLM_CLQDL,XLXSJGBYLLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBML_CZBLX");
                sql.Add(" from XLXSJGBYLLM");
                sql.Add(" left join XLXSJGBCLQD on XLXSJGBCLQD_JGBID=XLXSJGBYLLM_JGBID and XLXSJGBCLQD_JGCZBID=XLXSJGBYLLM_JGCZBID and XLXSJGBCLQD_JGCZBBBID=XLXSJGBYLLM_JGCZBBBID and XLXSJGBCLQD_JJFPSJ=XLXSJGBYLLM_JJFPSJ ");
                sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSJGBYLLM_BJCLID ");
                sql.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSJGBYLLM_JGCZBID ");
                sql.Add(" where XLXSJGBCLQD_JGBID=:pJGBID and XLXSJGBCLQD_XH=:pXH ");
                sql.Add(" order by XLXSJGBYLLM_CLQDL");
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pXH").Value = sXH;
                DataSet dsCL = db.OpenDataSet(sql);
                for (int i = 0; i < dsCL.Tables[0].Rows.Count; i++)
                {
                    // Columns whose XLJGCZBML_CZBLX is "B" are always priced as materials. Any
                    // other column is priced as a material when XLXSBJCL_BJHQ is "1" and as an
                    // item when it is "2". Any other value puts the column in neither dictionary,
                    // so each CASE below has no arm for it and yields NULL.
                    if (dsCL.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim().Equals("B"))
                    {	                                                    //被包操作  列定额对应材料取材料自身信息
                        // Dictionary.Add throws if the same column value appears on two rows, so
                        // each column value must occur once for this record.
                        dicCLBJ.Add(dsCL.Tables[0].Rows[i]["XLXSJGBYLLM_CLQDL"].ToString().Trim(), dsCL.Tables[0].Rows[i]["XLXSJGBYLLM_BJCLID"].ToString().Trim());        //列定额材料类型是被包的
                    }
                    else
                    {
                        if (dsCL.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("1"))
                            dicCLBJ.Add(dsCL.Tables[0].Rows[i]["XLXSJGBYLLM_CLQDL"].ToString().Trim(), dsCL.Tables[0].Rows[i]["XLXSJGBYLLM_BJCLID"].ToString().Trim());        //列定额材料类型是固定的
                        else if (dsCL.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                            dicWLBJ.Add(dsCL.Tables[0].Rows[i]["XLXSJGBYLLM_CLQDL"].ToString().Trim(), dsCL.Tables[0].Rows[i]["XLXSJGBYLLM_BJCLID"].ToString().Trim());        //列定额材料类型是物料的
                    }
                }

                // The item-price query runs only when at least one column is item-priced;
                // otherwise dsWLBJ stays null.
                if (dicWLBJ.Keys.Count > 0)
                {//处理物料价格
                    sql.Clear();
                    sql.Add("select XLXSJGBCLQD_JGCZBID,XLXSJGBCLQD_JGCZBBBID,XLXSJGBCLQD_JGCZBXH,XLXSJGBCLQD_DRHH");
                    sql.Add(" from XLXSJGBCLQD ");
                    sql.Add(" where XLXSJGBCLQD_JGBID=:pJGBID and XLXSJGBCLQD_XH=:pXH ");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    sql.ParamByName("pXH").Value = sXH;
                    DataSet dsJGBCLQD = db.OpenDataSet(sql);
                    if (dsJGBCLQD.Tables[0].Rows.Count > 0)
                    {
                        // Only the first matching row is read.
                        string sJGCZBID = dsJGBCLQD.Tables[0].Rows[0]["XLXSJGBCLQD_JGCZBID"].ToString().Trim();
                        string sJGCZBBBID = dsJGBCLQD.Tables[0].Rows[0]["XLXSJGBCLQD_JGCZBBBID"].ToString().Trim();
                        string sJGCZBXH = dsJGBCLQD.Tables[0].Rows[0]["XLXSJGBCLQD_JGCZBXH"].ToString().Trim();
                        string sDRHH = dsJGBCLQD.Tables[0].Rows[0]["XLXSJGBCLQD_DRHH"].ToString().Trim();

                        sql.Clear();
                        sql.Add("select ");
                        bool bFirst = true;
                        // Adds three output columns for each item-priced column, named by the
                        // column value with "第" and "列" removed. For example, "第3列" gives
                        // XLXSJGBCLQDWL_WLID3, WSJG3 and HSJG3, drawn from the join alias c3. Only
                        // the first entry has no leading comma.
                        foreach (string cl in dicWLBJ.Keys)
                        {
                            string cll = cl;
                            if (bFirst)
                                sql.Add(string.Format("XLXSJGBCLQDWL_WLID{0},isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0}"
                                    , cll.Replace("第", "").Replace("列", "")));
                            else
                                sql.Add(string.Format(",XLXSJGBCLQDWL_WLID{0},isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0}"
                                    , cll.Replace("第", "").Replace("列", "")));
                            bFirst = false;
                        }
                        sql.Add(" from XLXSJGBCLQDWL");
                        // One left join per item column, each limited to price rows of this
                        // sJGBID. isnull turns a missing price into 0, so the CASEs below always
                        // get a number.
                        foreach (string cl in dicWLBJ.Keys)
                        {
                            string cll = cl;
                            sql.Add(" left join");
                            sql.Add(" (");
                            sql.Add("  select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG");
                            sql.Add("  from XLXSWLHQ ");
                            sql.Add("  where XLXSWLHQ_JGBID= :pJGBID ");
                            sql.Add(string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSJGBCLQDWL_WLID{0} ", cll.Replace("第", "").Replace("列", "")));
                        }
                        sql.Add(" where XLXSJGBCLQDWL_JGBID =:pJGBID and XLXSJGBCLQDWL_XH =:pXH ");
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pXH").Value = sXH;
                        dsWLBJ = db.OpenDataSet(sql);
                    }
                }

            // From here the builder comes from the base class. The statement built above is no
            // longer used, because its results already sit in the dictionaries and dsWLBJ.
            sql = base.SetQuerySql();
            sql.Clear();

            sql.Add("select XLXSJGBYLLM_BJCLID,XLXSBJCL_BJCLMC,");

            // The CASE branch runs only when at least one dictionary has entries, which guarantees
            // each CASE at least one WHEN arm. When both are empty, constant columns are used
            // instead.
            if (dicCLBJ.Count > 0 || dicWLBJ.Count > 0)
            {//处理材料单价
                Dictionary<string, string> dicBJCLWL = new Dictionary<string, string>(); //报价材料对应物料
                SqlBuilder sqlBJCLWL = new SqlBuilder(db);
                sqlBJCLWL.Clear();
                sqlBJCLWL.Add(" select XLXSBJCLWL_WLID,XLXSBJCLWL_JGYWLID ");
                sqlBJCLWL.Add(" from XLXSBJCLWL ");
                // Loads the item-to-base-item map once, skipping rows marked "-". If an item id
                // appears more than once, the first mapping read is kept.
                sqlBJCLWL.Add(" where XLXSBJCLWL_JGYWLID <> '-' ");
                DataSet dsBJCLWL = db.OpenDataSet(sqlBJCLWL);
                if (dsBJCLWL.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow info in dsBJCLWL.Tables[0].Rows)
                    {
                        string sWLID = info["XLXSBJCLWL_WLID"].ToString().Trim();
                        string sJGYWLID = info["XLXSBJCLWL_JGYWLID"].ToString().Trim();
                        if (!dicBJCLWL.ContainsKey(sWLID))
                        {
                            dicBJCLWL.Add(sWLID, sJGYWLID);
                        }
                    }
                }

                // CLJG is the material's own price from the joined XLXSCLHQ row (0 when none).
                // Item-priced columns get 0 here; their price goes in WLJG.
                sql.Add(" case ");
                foreach (string sKey in dicCLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    if (bHSBZ)
                        sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) "
                            , sCLQDL));
                    else
                        sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) "
                        , sCLQDL));
                }
                foreach (string sKey in dicWLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then 0.0 ", sCLQDL));
                }
                sql.Add(" end as CLJG, ");


                sql.Add(" case ");
                foreach (string sKey in dicCLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then ' ' ", sCLQDL));
                }
                foreach (string sKey in dicWLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    // Item information comes only from row 0 of dsWLBJ. With no such row, the
                    // column shows a single space, as material columns do.
                    if (dsWLBJ != null && dsWLBJ.Tables[0].Rows.Count > 0)
                    {
                        // If the item maps to a base item, the base item's id is shown instead.
                        string sWLID = dsWLBJ.Tables[0].Rows[0]["XLXSJGBCLQDWL_WLID" + sCLQDL.Replace("第", "").Replace("列", "")].ToString().Trim();
                        if (dicBJCLWL.ContainsKey(sWLID))//物料有对应基础物料时 报价显示基础物料  2009-1-3
                            sWLID = dicBJCLWL[sWLID];
                        // The text is placed inside a SQL string literal, so each single quote is
                        // doubled.
                        sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then '{1}' "
                            , sCLQDL, GetWLXX(sWLID).Replace("'", "''")));
                    }
                    else
                        sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then ' ' ", sCLQDL));
                }
                sql.Add(" end as WLXX, ");
                sql.Add(" case ");
                foreach (string sKey in dicCLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then 0.0 ", sCLQDL));
                }
                foreach (string sKey in dicWLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    if (dsWLBJ != null && dsWLBJ.Tables[0].Rows.Count > 0)
                    {
                        // The item price text from dsWLBJ is written straight into the SQL as a
                        // numeric literal. For example, HSJG3 = 12.5 gives "then 12.5" when bHSBZ
                        // is true.
                        if (bHSBZ)
                            sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then {1} "
                                , sCLQDL, dsWLBJ.Tables[0].Rows[0]["HSJG" + sCLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                        else
                            sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then {1} "
                                , sCLQDL, dsWLBJ.Tables[0].Rows[0]["WSJG" + sCLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                    }
                    else
                    {
                        sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then 0.0 ", sCLQDL));
                    }
                }
                sql.Add(" end as WLJG, ");


                // CLZL picks the quantity column matching the material column number, e.g. "第3列"
                // reads XLXSJGBCLQD_ZL3. Material and item columns are treated alike.
                sql.Add(" case ");
                foreach (string sKey in dicCLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then XLXSJGBCLQD_ZL{1} "
                        , sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (string sKey in dicWLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then XLXSJGBCLQD_ZL{1} "
                        , sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")));
                }
                sql.Add(" end as CLZL, ");



                // CLCB is unit price times that quantity. For example, a price of 12.5 and
                // XLXSJGBCLQD_ZL3 = 2 gives 25 for that row.
                sql.Add(" case ");
                foreach (string sKey in dicCLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    if (bHSBZ)
                        sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0)*XLXSJGBCLQD_ZL{1} "
                            , sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")));
                    else
                        sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0)*XLXSJGBCLQD_ZL{1} "
                            , sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (string sKey in dicWLBJ.Keys)
                {
                    string sCLQDL = sKey;
                    if (dsWLBJ != null && dsWLBJ.Tables[0].Rows.Count > 0)
                    {
                        if (bHSBZ)
                            sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then {2}*XLXSJGBCLQD_ZL{1} "
                                , sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")
                                , dsWLBJ.Tables[0].Rows[0]["HSJG" + sCLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                        else
                            sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then {2}*XLXSJGBCLQD_ZL{1} "
                                , sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")
                                , dsWLBJ.Tables[0].Rows[0]["WSJG" + sCLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                    }
                    else
                    {
                        sql.Add(string.Format(" when XLXSJGBYLLM_CLQDL='{0}' then 0.0 ", sCLQDL));
                    }
                }
                sql.Add(" end as CLCB ");
            }
            else
            {
                // Same five output columns as the CASE branch, so the grid gets the same shape
                // either way.
                sql.Add(" 0.0 as CLJG, ");
                sql.Add(" ' ' as WLXX, ");
                sql.Add(" 0.0 as WLJG, ");
                sql.Add(" 0.0 as CLZL, ");
                sql.Add(" 0.0 as CLCB ");
            }
            sql.Add(" from XLXSJGBCLQD, ");
            sql.Add(" XLXSJGBYLLM");
            sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSJGBYLLM_BJCLID");
            // A non-empty sJGBID takes material prices stored for this sJGBID.
            if (!sJGBID.Trim().Equals(""))
            {//结构参数层
                sql.Add(" left join");
                sql.Add(" (");
                sql.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG");
                sql.Add("  from XLXSCLHQ");
                sql.Add(" where XLXSCLHQ_JGBID=:pJGBID");
                sql.Add(" ) b on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID");
                sql.ParamByName("pJGBID").Value = sJGBID;
            }
            else
            {
                // With no sJGBID, the query takes price rows under the fixed JGBID 'ZZZZZZZZ'
                // whose validity range covers the date pRQ. For each material it keeps the row
                // with the latest start date.
                sql.Add(" left join");
                sql.Add(" (");
                sql.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG");
                sql.Add(" from XLXSCLHQ,");
                sql.Add(" (select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS");
                sql.Add("    from XLXSCLHQ");
                sql.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                sql.Add("    and XLXSCLHQ_YXQS<=:pRQ and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
                sql.Add("  group by XLXSCLHQ_BJCLID");
                sql.Add("  ) a");
                sql.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_BJCLID=BJCLID and XLXSCLHQ_YXQS=maxYXQS");
                sql.Add(" ) aa on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID");
                // pRQ is the current date, formatted as the server's short date string.
                sql.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
            }

            // Joins the list table to the usage rows on all four key columns, then limits the
            // result to this record.
            sql.Add(" where XLXSJGBCLQD_JGBID=XLXSJGBYLLM_JGBID and XLXSJGBCLQD_JGCZBID=XLXSJGBYLLM_JGCZBID and XLXSJGBCLQD_JGCZBBBID=XLXSJGBYLLM_JGCZBBBID and XLXSJGBCLQD_JJFPSJ=XLXSJGBYLLM_JJFPSJ ");
            sql.Add(" and XLXSJGBCLQD_JGBID=:pJGBID and XLXSJGBCLQD_XH= :pXH");

            sql.Add(" order by XLXSJGBYLLM_CLQDL");
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pXH").Value = sXH;


            return sql;
        }

        /// <summary>
        /// Removes the columns and rows of any earlier load before the base class fills the entity,
        /// so a new query shape does not mix with old columns.
        /// </summary>
        public override bool Querying(SqlBuilder sql)
        {
            Entites.Columns.Clear();
            Entites.Clear();
            return base.Querying(sql);
        }

        /// <summary>
        /// Returns "id|name|spec" for an item found in WL. Otherwise it returns just the trimmed
        /// id.
        /// </summary>
        private string GetWLXX(string sWLID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select WL_MC,WL_GG from WL where WL_WLID=:pWLID");
            sql.ParamByName("pWLID").Value = sWLID.Trim();
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
                return sWLID.Trim() + "|" + ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim() + "|" + ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
            else
                return sWLID.Trim();
        }
    }
}
