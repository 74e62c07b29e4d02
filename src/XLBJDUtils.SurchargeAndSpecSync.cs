/*
 * Computes a surcharge from a cable model, spec, standard and voltage level, and keeps table
 * XLXSBJXLGGTHB filled with the spec ids used in several source tables. GetProcessSurcharge runs a
 * chain of ERP lookups. It resolves a process category, reads the model's conductor,
 * characteristic and armour/sheath codes, and checks three material-list flags. It then takes the
 * first matching dictionary row and adds the caller's adjustments to its value. Every sync method
 * follows the same two steps: a MERGE inserts spec ids not yet in the table, then an UPDATE fills
 * two converted copies of each id ('*' turned into '×', and '×' turned into '*') wherever the '×'
 * column is still empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Configuration;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.WORKFLOW;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Returns 0 in three cases: no process category is found, the conductor code is neither T
        /// nor L, or no dictionary row passes its model filters. Otherwise it returns the first
        /// passing row's base value plus adjustments from XLTZList. XLTZList and each entry's
        /// ProcessCategoryCode must be non-null, because both are dereferenced. Apart from the spec
        /// lookup, the method runs up to seven queries against DBERP.
        /// </summary>
        public static double GetProcessSurcharge(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, List<AdjustmentEntry> XLTZList)
        {
            string GYFLBM = string.Empty;
            string DTLX = string.Empty;
            string XLTX = string.Empty;
            string KZWH = string.Empty;
            bool Has02 = false;
            bool Has03 = false;
            double ZXJM = 0;
            bool HasN2 = false;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The returned dictionary must hold the key ZXJM, or the Dictionary indexer throws
            // KeyNotFoundException. ZXJM is the number later matched against each dictionary row's
            // ZXJMXX..ZXJMSX range.
            dic = GetXXJGIDByXLGGID(sXLGGID, sXLXHID);
            ZXJM = CMISproConvert.StrToFloat(dic["ZXJM"]);

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            DataSet ds = null;
            // For the two system ids tested here, the category comes from the catalogue name of
            // the model/voltage entry, translated through CableCodeDict. A name missing from
            // CableCodeDict leaves GYFLBM empty, so the method returns 0. Other systems derive the
            // category from the material tables instead.
            if (SystemInfoUtils.GetSystem().Id.Trim().Equals("0574000503") || SystemInfoUtils.GetSystem().Id.Trim().Equals("0574000504"))
            {
                sql.Clear();
                sql.Add("select XLXSCPML_CPMLMC from XLXSBJXHML left join XLXSCPML on XLXSCPML_CPMLID=XLXSBJXHML_CPMLID where XLXSBJXHML_XLXHID=:XLXSBJXHML_XLXHID and XLXSBJXHML_DYDJID=:XLXSBJXHML_DYDJID ");
                sql.ParamByName("XLXSBJXHML_XLXHID").Value = sXLXHID;
                sql.ParamByName("XLXSBJXHML_DYDJID").Value = sDYDJID;
                ds = dberp.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (CableCodeDict.ContainsKey(ds.Tables[0].Rows[0]["XLXSCPML_CPMLMC"].ToString().Trim()))
                        GYFLBM = CableCodeDict[ds.Tables[0].Rows[0]["XLXSCPML_CPMLMC"].ToString().Trim()];
                }
                else
                {
                    // There is no catalogue row for this exact model, so the same query is retried
                    // with the literal model id '--' and the same voltage level. Only the first
                    // row of either result is used.
                    sql.Clear();
                    sql.Add("select XLXSCPML_CPMLMC from XLXSBJXHML left join XLXSCPML on XLXSCPML_CPMLID=XLXSBJXHML_CPMLID where XLXSBJXHML_XLXHID=:XLXSBJXHML_XLXHID and XLXSBJXHML_DYDJID=:XLXSBJXHML_DYDJID ");
                    sql.ParamByName("XLXSBJXHML_XLXHID").Value = "--";
                    sql.ParamByName("XLXSBJXHML_DYDJID").Value = sDYDJID;
                    ds = dberp.OpenDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (CableCodeDict.ContainsKey(ds.Tables[0].Rows[0]["XLXSCPML_CPMLMC"].ToString().Trim()))
                            GYFLBM = CableCodeDict[ds.Tables[0].Rows[0]["XLXSCPML_CPMLMC"].ToString().Trim()];
                    }
                }
            }
            else
            {
                sql.Clear();
                // Takes XLGYFL_XTGYFLBM for any XLJGCZBML entry that an XLXSCLQD row with all four
                // keys points to (same JGCZBID and version). If several rows come back, only the
                // first is used, and the query fixes no order.
                sql.Add("select XLGYFL_XTGYFLBM from XLJGCZBML left join XLGYFL on XLJGCZBML_GYFLBM=XLGYFL_GYFLBM  where exists(select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID and XLXSCLQD_JGCZBID=XLJGCZBML_JGCZBID and XLXSCLQD_JGCZBBBID=XLJGCZBML_JGCZBBBID  )");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                sql.ParamByName("pXLBZID").Value = sXLBZID;
                sql.ParamByName("pDYDJID").Value = sDYDJID;
                ds = dberp.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GYFLBM = ds.Tables[0].Rows[0]["XLGYFL_XTGYFLBM"].ToString().Trim();
                }
            }

            // An empty category ends the calculation with 0 before any further query runs.
            if (String.IsNullOrEmpty(GYFLBM))
            {
                return 0;
            }

            sql.Clear();
            // KZWH is the right-trimmed KZCLID followed by WHCLID, e.g. 'A ' and 'B' give 'AB'. It
            // is compared whole against 铠装外护 adjustments. If the model row is missing, all three
            // codes stay empty and the T/L check below returns 0.
            sql.Add("select XLXHB_DTCLID,XLXHB_XLTXID,rtrim(XLXHB_KZCLID)||XLXHB_WHCLID as KZWH from XLXHB where XLXHB_XLXHID=:pXLXHID ");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DTLX = ds.Tables[0].Rows[0]["XLXHB_DTCLID"].ToString().Trim();
                // LH is folded into L, so both reach the same dictionary rows.
                if (DTLX == "LH") DTLX = "L";
                XLTX = ds.Tables[0].Rows[0]["XLXHB_XLTXID"].ToString().Trim();
                KZWH = ds.Tables[0].Rows[0]["KZWH"].ToString().Trim();
            }

            // Only conductor codes T and L carry a surcharge here; any other code, including an
            // empty one, returns 0.
            if (DTLX != "T" && DTLX != "L")
            {
                return 0;
            }

            sql.Clear();
            // Each of the next three queries sets its flag only when at least one XLXSCLQD row for
            // the four keys qualifies. HasN2 requires a linked XLJGCZBLM row with XLJGCZBLM_BJCLID
            // 'N-2'.
            sql.Add("select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            sql.Add("   and exists(select 1 from XLJGCZBLM where XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and  XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLJGCZBLM_BJCLID='N-2' ) ");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
                HasN2 = true;

            sql.Clear();
            // Has02 is set by standard process '3-50-03' and Has03 by '3-50-04'. The flag names
            // are offset by one from the codes, so keep the pairing used in the adjustment
            // branches below.
            sql.Add("select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            sql.Add("   and exists(select 1 from XLXHGGGXB where XLXHGGGXB_JGCZBID=XLXSCLQD_JGCZBID and  XLXHGGGXB_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXHGGGXB_JGCZBXH=XLXSCLQD_JGCZBXH and XLXHGGGXB_DRHH=XLXSCLQD_DRHH and XLXHGGGXB_BZGXID='3-50-03'  ) ");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
                Has02 = true;

            sql.Clear();
            sql.Add("select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            sql.Add("   and exists(select 1 from XLXHGGGXB where XLXHGGGXB_JGCZBID=XLXSCLQD_JGCZBID and  XLXHGGGXB_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXHGGGXB_JGCZBXH=XLXSCLQD_JGCZBXH and XLXHGGGXB_DRHH=XLXSCLQD_DRHH and XLXHGGGXB_BZGXID='3-50-04'  ) ");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
                Has03 = true;

            // 查字典判断
            sql.Clear();
            // Selects 'BJD' dictionary rows for this category, conductor code and voltage level. A
            // row qualifies when its lower bound ZXJMXX is at most ZXJM and its upper bound ZXJMSX
            // is at least ZXJM; ZXJMSX = 0 means no upper limit. For example, ZXJM 35 matches
            // ranges 25..50 and 25..0 but not 50..0. Rows are ordered by YZID, and that order
            // decides which row wins.
            sql.Add("select XLXSBJDYZZI_YZZ,XLXSBJDYZZI_YZID,XLXSTZYZ_JJFS,XLXSBJDYZZI_XHBHZF1,XLXSBJDYZZI_XHBHZF2,XLXSBJDYZZI_XHBBHZF from XLXSBJDYZZI,XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZI_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZI_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and XLXSBJDYZZI_GYFLBM =:pGYFLBM  ");
            sql.Add("   and XLXSBJDYZZI_DTLX =:pDTLX  ");
            sql.Add("   and XLXSBJDYZZI_DYDJID =:pDYDJID  ");
            sql.Add("   and XLXSBJDYZZI_ZXJMXX<=:pZXJM and ((XLXSBJDYZZI_ZXJMSX<>0 and XLXSBJDYZZI_ZXJMSX>=:pZXJM) or XLXSBJDYZZI_ZXJMSX=0)");
            sql.Add(" order by XLXSBJDYZZI_YZID");
            sql.ParamByName("pGYFLBM").Value = GYFLBM;
            sql.ParamByName("pDTLX").Value = DTLX;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            sql.ParamByName("pZXJM").Value = ZXJM;
            ds = dberp.OpenDataSet(sql);
            // The loop returns on the first row that survives the model filters, so later rows
            // matter only when earlier ones are skipped. If no row survives, control falls through
            // to return 0.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string XHBHZF1 = ds.Tables[0].Rows[i]["XLXSBJDYZZI_XHBHZF1"].ToString();
                string XHBHZF2 = ds.Tables[0].Rows[i]["XLXSBJDYZZI_XHBHZF2"].ToString();
                string XHBBHZF = ds.Tables[0].Rows[i]["XLXSBJDYZZI_XHBBHZF"].ToString();
                // There are two include lists and one exclude list, each comma-separated and
                // tested against the model id with ContainsAny. When both include lists are
                // filled, the model must match a token from each. A match in XHBBHZF skips the
                // row, and an empty list imposes nothing.
                if (!String.IsNullOrEmpty(XHBHZF1))
                {
                    if (!ContainsAny(sXLXHID, XHBHZF1.Split(',')))
                    {
                        continue;
                    }
                }
                if (!String.IsNullOrEmpty(XHBHZF2))
                {
                    if (!ContainsAny(sXLXHID, XHBHZF2.Split(',')))
                    {
                        continue;
                    }
                }
                if (!String.IsNullOrEmpty(XHBBHZF))
                {
                    if (ContainsAny(sXLXHID, XHBBHZF.Split(',')))
                    {
                        continue;
                    }
                }

                // DBZ starts at the row's base value. OldValue keeps that value so the code can
                // later tell whether the category-specific pass changed it.
                double DBZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZI_YZZ"].ToString());
                double OldValue = DBZ;

                // 先将符合指定制造工序的增减材料费发生额加到字典值里
                foreach (AdjustmentEntry xLTZ in XLTZList)
                {
                    // An entry whose ModelVersionCode tokens match the model id is skipped, so
                    // that field acts as an exclusion list in both passes.
                    if (!String.IsNullOrEmpty(xLTZ.ModelVersionCode))
                    {
                        if (ContainsAny(sXLXHID, xLTZ.ModelVersionCode.Split(',')))
                        {
                            continue;
                        }
                    }
                    // First pass: only entries whose ProcessCategoryCode equals this category are
                    // applied. Each matching entry adds its FactorValue once, and several can add
                    // up. For example, base 10 with +2 for a characteristic and +3 for '3-50-03'
                    // (with Has02 set) gives 15.
                    if (xLTZ.ProcessCategoryCode.Equals(GYFLBM))
                    {
                        if (xLTZ.AdjustmentType == "线缆特性")
                        {
                            // Substring test against the characteristic code with '-' appended.
                            // For XLTX 'AB', the string tested is 'AB-', so adjustments 'AB-',
                            // 'B-' or 'A' all match while 'ABC' does not. An empty Adjustment
                            // matches every code.
                            if ((XLTX + "-").Contains(xLTZ.Adjustment)) DBZ += xLTZ.FactorValue;
                        }
                        else if (xLTZ.AdjustmentType == "铠装外护")
                        {
                            if (xLTZ.Adjustment == KZWH) DBZ += xLTZ.FactorValue;
                        }
                        else if (xLTZ.AdjustmentType == "标准工序")
                        {
                            if (xLTZ.Adjustment == "3-50-03" && Has02) DBZ += xLTZ.FactorValue;
                            if (xLTZ.Adjustment == "3-50-04" && Has03) DBZ += xLTZ.FactorValue;
                        }
                        else if (xLTZ.AdjustmentType == "报价材料")
                        {
                            if (xLTZ.Adjustment == "N-2" && HasN2) DBZ += xLTZ.FactorValue;
                        }
                    }
                }

                // The second pass runs only when the first left the value unchanged. The test
                // compares values, not matches, so first-pass entries that cancel out (e.g. +2 and
                // -2) also let the general entries apply.
                if (DBZ == OldValue)
                {
                    // 如果制造工序改变了字典的值, 则不用无指定制造工序的增减材料费发生额
                    foreach (AdjustmentEntry xLTZ in XLTZList)
                    {
                        if (!String.IsNullOrEmpty(xLTZ.ModelVersionCode))
                        {
                            if (ContainsAny(sXLXHID, xLTZ.ModelVersionCode.Split(',')))
                            {
                                continue;
                            }
                        }
                        // Second pass: only entries with an empty category code are applied, using
                        // the same four adjustment types and rules as the first pass.
                        if (xLTZ.ProcessCategoryCode.Equals(""))
                        {
                            if (xLTZ.AdjustmentType == "线缆特性")
                            {
                                if ((XLTX + "-").Contains(xLTZ.Adjustment)) DBZ += xLTZ.FactorValue;
                            }
                            else if (xLTZ.AdjustmentType == "铠装外护")
                            {
                                if (xLTZ.Adjustment == KZWH) DBZ += xLTZ.FactorValue;
                            }
                            else if (xLTZ.AdjustmentType == "标准工序")
                            {
                                if (xLTZ.Adjustment == "3-50-03" && Has02) DBZ += xLTZ.FactorValue;
                                if (xLTZ.Adjustment == "3-50-04" && Has03) DBZ += xLTZ.FactorValue;
                            }
                            else if (xLTZ.AdjustmentType == "报价材料")
                            {
                                if (xLTZ.Adjustment == "N-2" && HasN2) DBZ += xLTZ.FactorValue;
                            }
                        }
                    }
                }

                // This return sits inside the loop, so only the first row that passes the filters
                // is ever priced.
                return DBZ;
            }

            return 0;
        }


        /// <summary>
        /// Makes sure one spec id has a row in XLXSBJXLGGTHB. Null or whitespace-only ids are
        /// ignored, and the id is trimmed first, so ' X ' and 'X' map to the same row. tSession
        /// must be non-null here, unlike most bulk variants, which fall back to empty maintainer
        /// fields.
        /// </summary>
        public static void SyncSpecHistoryOne(TDatabase dberp, string sXLGGID, CMISproSession tSession)
        {
            if (String.IsNullOrEmpty(sXLGGID) || sXLGGID.Trim().Equals("")) return;
            sXLGGID = sXLGGID.Trim();
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add("select 1 from XLXSBJXLGGTHB where XLXSBJXLGGTHB_XLGGID = :pXLGGID");
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            DataSet ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count == 0)
            {
                sql.Clear();
                sql.Add("insert into XLXSBJXLGGTHB(XLXSBJXLGGTHB_XLGGID, XLXSBJXLGGTHB_XLGGIDCH, XLXSBJXLGGTHB_XLGGIDXH, XLXSBJXLGGTHB_WHR, XLXSBJXLGGTHB_WHRID, XLXSBJXLGGTHB_WHSJ)");
                sql.Add(" values(:pXLGGID, :pXLGGIDCH, :pXLGGIDXH, :pWHR, :pWHRID, :pWHSJ)");
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                // The two copies differ only in the multiplication sign. An id '3*95' is stored as
                // '3×95' in XLGGIDCH and stays '3*95' in XLGGIDXH; an id written with '×' converts
                // the other way.
                sql.ParamByName("pXLGGIDCH").Value = sXLGGID.Replace("*", "×");
                sql.ParamByName("pXLGGIDXH").Value = sXLGGID.Replace("×", "*");
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sql);
            }
            else
            {
                // An existing row is refilled only when its XLGGIDCH is still null or a blank. The
                // new values come from the stored id rather than the parameter, and the maintainer
                // fields are left unchanged.
                sql.Clear();
                sql.Add("update XLXSBJXLGGTHB");
                sql.Add(" set XLXSBJXLGGTHB_XLGGIDCH = replace(XLXSBJXLGGTHB_XLGGID, '*', '×'),");
                sql.Add("     XLXSBJXLGGTHB_XLGGIDXH = replace(XLXSBJXLGGTHB_XLGGID, '×', '*')");
                sql.Add(" where XLXSBJXLGGTHB_XLGGID = :pXLGGID");
                sql.Add("   and isnull(XLXSBJXLGGTHB_XLGGIDCH, ' ') = ' '");
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                dberp.ExecSQL(sql);
            }
        }

        //是否启用理论规格号表开关
        public static bool IsSpecHistorySyncEnabled()
        {
            bool useFlag = false;
            // A missing setting means disabled. Otherwise the value must be 'Y' in either letter
            // case: 'y' or 'Y' enable the switch, and 'YES' does not.
            if(ConfigurationManager.AppSettings["UseXLXSBJXLGGTHB"] != null)
            {
                useFlag = ConfigurationManager.AppSettings["UseXLXSBJXLGGTHB"].ToUpper() == "Y";
            }
            return useFlag;
        }

        // 同步理论规格号哈希表
        public static void SyncSpecHistoryAll(TDatabase dberp,CMISproSession tSession)
        {
            SqlBuilder sql = new SqlBuilder(dberp);
            // 插入新类型
            sql.Clear();
            // The MERGE adds only ids from XLXSBJDYZZA that are absent from XLXSBJXLGGTHB.
            // DISTINCT inserts each id once, and null or blank ids are filtered out. New rows get
            // maintainer and time but no converted copies; the UPDATE below fills those, so it
            // must run after the MERGE.
            sql.Add("merge into XLXSBJXLGGTHB tag");
            sql.Add("using(");
            sql.Add("select distinct XLXSBJDYZZA_XLGGID as XLGGID from XLXSBJDYZZA");
            sql.Add("where isnull(XLXSBJDYZZA_XLGGID, ' ') <> ' '");
            sql.Add(") sor");
            sql.Add("on(sor.XLGGID = tag.XLXSBJXLGGTHB_XLGGID)");
            sql.Add("when not matched then");
            sql.Add("insert(XLXSBJXLGGTHB_XLGGID,XLXSBJXLGGTHB_WHR,XLXSBJXLGGTHB_WHRID,XLXSBJXLGGTHB_WHSJ)");
            sql.Add("values(sor.XLGGID,:XLXSBJXLGGTHB_WHR,:XLXSBJXLGGTHB_WHRID,:XLXSBJXLGGTHB_WHSJ)");
            // A null session leaves maintainer name and id as empty strings instead of failing.
            sql.ParamByName("XLXSBJXLGGTHB_WHR").Value = tSession != null ? tSession.UserName : "";
            sql.ParamByName("XLXSBJXLGGTHB_WHRID").Value = tSession != null ? tSession.UserId : "";
            sql.ParamByName("XLXSBJXLGGTHB_WHSJ").Value = DateTime.Now;
            dberp.ExecSQL(sql);
            // 更新字段
            sql.Clear();
            // This UPDATE is not limited to the ids just merged. It fills the converted columns
            // for every row in the table whose XLGGIDCH is null or blank.
            sql.Add("update XLXSBJXLGGTHB");
            sql.Add("set XLXSBJXLGGTHB_XLGGIDCH = replace(XLXSBJXLGGTHB_XLGGID, '*', '×'),");
            sql.Add("    XLXSBJXLGGTHB_XLGGIDXH = replace(XLXSBJXLGGTHB_XLGGID, '×', '*')");
            sql.Add("where isnull(XLXSBJXLGGTHB_XLGGIDCH, ' ') = ' '");
            dberp.ExecSQL(sql);
        }

        // 同步理论规格号哈希表-根据价格表
        public static void SyncSpecHistoryByPriceGroup(TDatabase dberp,CMISproSession tSession,string sJGBID)
        {
			SqlBuilder sql = new SqlBuilder(dberp);
			// 插入新类型
			sql.Clear();
			// Same MERGE-then-UPDATE pattern, limited to the spec ids of XLXSJGBMX rows whose
			// JGBID equals sJGBID.
			sql.Add("merge into XLXSBJXLGGTHB tag");
			sql.Add("using(");
			sql.Add("select distinct XLXSJGBMX_XLGGID as XLGGID from XLXSJGBMX");
			sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(XLXSJGBMX_XLGGID, ' ') <> ' '");
			sql.Add(") sor");
			sql.Add("on(sor.XLGGID = tag.XLXSBJXLGGTHB_XLGGID)");
			sql.Add("when not matched then");
			sql.Add("insert(XLXSBJXLGGTHB_XLGGID,XLXSBJXLGGTHB_WHR,XLXSBJXLGGTHB_WHRID,XLXSBJXLGGTHB_WHSJ)");
			sql.Add("values(sor.XLGGID,:XLXSBJXLGGTHB_WHR,:XLXSBJXLGGTHB_WHRID,:XLXSBJXLGGTHB_WHSJ)");
			sql.ParamByName("pJGBID").Value = sJGBID;
			sql.ParamByName("XLXSBJXLGGTHB_WHR").Value = tSession != null ? tSession.UserName : "";
			sql.ParamByName("XLXSBJXLGGTHB_WHRID").Value = tSession != null ? tSession.UserId : "";
			sql.ParamByName("XLXSBJXLGGTHB_WHSJ").Value = DateTime.Now;
			dberp.ExecSQL(sql);
			// 更新字段
			sql.Clear();
			sql.Add("update XLXSBJXLGGTHB");
			sql.Add("set XLXSBJXLGGTHB_XLGGIDCH = replace(XLXSBJXLGGTHB_XLGGID, '*', '×'),");
			sql.Add("    XLXSBJXLGGTHB_XLGGIDXH = replace(XLXSBJXLGGTHB_XLGGID, '×', '*')");
			sql.Add("where isnull(XLXSBJXLGGTHB_XLGGIDCH, ' ') = ' '");
			dberp.ExecSQL(sql);
		}

	    // 同步理论规格号哈希表-根据外包报价单
		public static void SyncSpecHistoryByOuterQuote(TDatabase dberp,CMISproSession tSession,string sWBBJDID)
        {
			SqlBuilder sql = new SqlBuilder(dberp);
			// 插入新类型
			sql.Clear();
			// Same pattern over the spec ids of the XLWBBJDMX rows for sWBBJDID. This variant
			// reads tSession without a null check, so it needs a session.
			sql.Add("merge into XLXSBJXLGGTHB tag");
			sql.Add("using(");
			sql.Add("select distinct XLWBBJDMX_XLGGID as XLGGID from XLWBBJDMX where XLWBBJDMX_WBBJDID=:pWBBJDID and isnull(XLWBBJDMX_XLGGID,' ')<>' '");
			sql.Add(") sor");
			sql.Add("on(sor.XLGGID=tag.XLXSBJXLGGTHB_XLGGID)");
			sql.Add("when not matched then insert(XLXSBJXLGGTHB_XLGGID,XLXSBJXLGGTHB_WHR,XLXSBJXLGGTHB_WHRID,XLXSBJXLGGTHB_WHSJ) values(sor.XLGGID,:pWHR,:pWHRID,:pWHSJ)");
			sql.ParamByName("pWBBJDID").Value = sWBBJDID;
			sql.ParamByName("pWHR").Value = tSession.UserName;
			sql.ParamByName("pWHRID").Value = tSession.UserId;
			sql.ParamByName("pWHSJ").Value = DateTime.Now;
			dberp.ExecSQL(sql);
			// 更新字段
			sql.Clear();
			sql.Add("update XLXSBJXLGGTHB set XLXSBJXLGGTHB_XLGGIDCH=replace(XLXSBJXLGGTHB_XLGGID,'*','×'),");
			sql.Add("XLXSBJXLGGTHB_XLGGIDXH=replace(XLXSBJXLGGTHB_XLGGID,'×','*') where isnull(XLXSBJXLGGTHB_XLGGIDCH,' ')=' '");
			dberp.ExecSQL(sql);
        }

        // 同步理论规格号哈希表-根据XLXSJGBYZZ1
        public static void SyncSpecHistoryByGroupYzz1(TDatabase dberp,CMISproSession tSession)
        {
			SqlBuilder sql = new SqlBuilder(dberp);
			// 插入新类型
			sql.Clear();
			// Same pattern over every non-blank spec id in XLXSJGBYZZ1. There is no filter, so the
			// whole source table is scanned.
			sql.Add("merge into XLXSBJXLGGTHB tag");
			sql.Add("using(");
			sql.Add("select distinct XLXSJGBYZZ1_XLGGID as XLGGID from XLXSJGBYZZ1");
			sql.Add("where isnull(XLXSJGBYZZ1_XLGGID, ' ') <> ' '");
			sql.Add(") sor");
			sql.Add("on(sor.XLGGID = tag.XLXSBJXLGGTHB_XLGGID)");
			sql.Add("when not matched then");
			sql.Add("insert(XLXSBJXLGGTHB_XLGGID,XLXSBJXLGGTHB_WHR,XLXSBJXLGGTHB_WHRID,XLXSBJXLGGTHB_WHSJ)");
			sql.Add("values(sor.XLGGID,:XLXSBJXLGGTHB_WHR,:XLXSBJXLGGTHB_WHRID,:XLXSBJXLGGTHB_WHSJ)");
			sql.ParamByName("XLXSBJXLGGTHB_WHR").Value = tSession != null ? tSession.UserName : "";
			sql.ParamByName("XLXSBJXLGGTHB_WHRID").Value = tSession != null ? tSession.UserId : "";
			sql.ParamByName("XLXSBJXLGGTHB_WHSJ").Value = DateTime.Now;
			dberp.ExecSQL(sql);
			// 更新字段
			sql.Clear();
			sql.Add("update XLXSBJXLGGTHB");
			sql.Add("set XLXSBJXLGGTHB_XLGGIDCH = replace(XLXSBJXLGGTHB_XLGGID, '*', '×'),");
			sql.Add("    XLXSBJXLGGTHB_XLGGIDXH = replace(XLXSBJXLGGTHB_XLGGID, '×', '*')");
			sql.Add("where isnull(XLXSBJXLGGTHB_XLGGIDCH, ' ') = ' '");
			dberp.ExecSQL(sql);
        }

        // 同步理论规格号哈希表-根据XLXSJGBYZZ8
        public static void SyncSpecHistoryByGroupYzz8(TDatabase dberp,CMISproSession tSession)
        {
            SqlBuilder sql = new SqlBuilder(dberp);
            // 插入新类型
            sql.Clear();
            // Same pattern over every non-blank spec id in XLXSJGBYZZ8, again with no filter on
            // the source table.
            sql.Add("merge into XLXSBJXLGGTHB tag");
            sql.Add("using(");
            sql.Add("select distinct XLXSJGBYZZ8_XLGGID as XLGGID from XLXSJGBYZZ8");
            sql.Add("where isnull(XLXSJGBYZZ8_XLGGID, ' ') <> ' '");
            sql.Add(") sor");
            sql.Add("on(sor.XLGGID = tag.XLXSBJXLGGTHB_XLGGID)");
            sql.Add("when not matched then");
            sql.Add("insert(XLXSBJXLGGTHB_XLGGID,XLXSBJXLGGTHB_WHR,XLXSBJXLGGTHB_WHRID,XLXSBJXLGGTHB_WHSJ)");
            sql.Add("values(sor.XLGGID,:XLXSBJXLGGTHB_WHR,:XLXSBJXLGGTHB_WHRID,:XLXSBJXLGGTHB_WHSJ)");
            sql.ParamByName("XLXSBJXLGGTHB_WHR").Value = tSession != null ? tSession.UserName : "";
            sql.ParamByName("XLXSBJXLGGTHB_WHRID").Value = tSession != null ? tSession.UserId : "";
            sql.ParamByName("XLXSBJXLGGTHB_WHSJ").Value = DateTime.Now;
            dberp.ExecSQL(sql);
            // 更新字段
            sql.Clear();
            sql.Add("update XLXSBJXLGGTHB");
            sql.Add("set XLXSBJXLGGTHB_XLGGIDCH = replace(XLXSBJXLGGTHB_XLGGID, '*', '×'),");
            sql.Add("    XLXSBJXLGGTHB_XLGGIDXH = replace(XLXSBJXLGGTHB_XLGGID, '×', '*')");
            sql.Add("where isnull(XLXSBJXLGGTHB_XLGGIDCH, ' ') = ' '");
            dberp.ExecSQL(sql);
        }

        // 同步理论规格号哈希表-根据报价单
        public static void SyncSpecHistoryByQuoteDetail(TDatabase dberp,CMISproSession tSession,string sBJDID)
        {
            // An empty list and a minimum of 0 switch off both sequence filters, so every detail
            // row of quote sBJDID is considered.
            SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(dberp, tSession, sBJDID, "", 0);
        }

        // 同步理论规格号哈希表-根据报价单-指定序号
        public static void SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(TDatabase dberp, CMISproSession tSession, string sBJDID, string sBJDXHList, int minBJDXH)
        {
            // sBJDXHList must be non-null because Equals is called on it; an empty string means no
            // list filter. A minBJDXH of 0 means no lower bound, and any other value adds XH >=
            // minBJDXH (e.g. 5 keeps rows 5 and up). When both filters are given, a row must
            // satisfy both.
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add("merge into XLXSBJXLGGTHB tag");
            sql.Add("using(");
            sql.Add("select distinct XLXSBJDMX_XLGGID as XLGGID from XLXSBJDMX");
            sql.Add("where XLXSBJDMX_BJDID=:pBJDID and isnull(XLXSBJDMX_XLGGID, ' ') <> ' '");

            // 仅处理指定序号范围内的规格
            if(!sBJDXHList.Equals(""))
            {
                // The condition on XLXSBJDMX_XH is built from sBJDXHList by
                // CMISproDataBase.GetWhereEqual and appended to the subquery as SQL text.
                sql.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            }
            if(minBJDXH != 0)
            {
                sql.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                sql.ParamByName("minBJDXH").Value = minBJDXH;
            }

            sql.Add(") sor");
            sql.Add("on(sor.XLGGID = tag.XLXSBJXLGGTHB_XLGGID)");
            sql.Add("when not matched then");
            sql.Add("insert(XLXSBJXLGGTHB_XLGGID,XLXSBJXLGGTHB_WHR,XLXSBJXLGGTHB_WHRID,XLXSBJXLGGTHB_WHSJ)");
            sql.Add("values(sor.XLGGID,:XLXSBJXLGGTHB_WHR,:XLXSBJXLGGTHB_WHRID,:XLXSBJXLGGTHB_WHSJ)");
            sql.ParamByName("pBJDID").Value = sBJDID;
            sql.ParamByName("XLXSBJXLGGTHB_WHR").Value = tSession != null ? tSession.UserName : "";
            sql.ParamByName("XLXSBJXLGGTHB_WHRID").Value = tSession != null ? tSession.UserId : "";
            sql.ParamByName("XLXSBJXLGGTHB_WHSJ").Value = DateTime.Now;
            dberp.ExecSQL(sql);
            // 更新字段
            sql.Clear();
            // Fills the converted copies for every row still lacking them, including rows inserted
            // by the other sync methods.
            sql.Add("update XLXSBJXLGGTHB");
            sql.Add("set XLXSBJXLGGTHB_XLGGIDCH = replace(XLXSBJXLGGTHB_XLGGID, '*', '×'),");
            sql.Add("    XLXSBJXLGGTHB_XLGGIDXH = replace(XLXSBJXLGGTHB_XLGGID, '×', '*')");
            sql.Add("where isnull(XLXSBJXLGGTHB_XLGGIDCH, ' ') = ' '");
            dberp.ExecSQL(sql);
        }
    }
}
