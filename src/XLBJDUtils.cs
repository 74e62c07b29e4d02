/*
 * Provides helpers for cable sales quotes: two fixed lookup tables, autocomplete endpoints that
 * read person names from the XLXSYWY and XSY tables of the DBERP database, and material quantity
 * lookups against XLXSCLQD. Each AJAX method takes the typed key plus a JSON config string, runs
 * parameterised SqlBuilder queries and returns a string array; a failed read clears everything
 * gathered so far. The GetCLZL overloads chain into one another: the overload with a price table
 * ID may swap the four IDs for a replacement set, then falls through to the plain lookup, which
 * rounds to six places by default. ExistCLQD rewrites a spec to its stored form when exactly one
 * row matches. No state is shared between calls; each method gets the database itself.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using BraraRia;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC.Web.Services;
using System.Web.Script.Serialization;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        //取得项目报价明细中材料价格的小数位数
        public static int BJCLPriceDecimal { get { return (CMISproConvert.StrToInt(GetQuotationConfig(100860014).ProcessPriceDecimalPlaces, 3)); } }

        /// <summary>
        /// Builds a new dictionary on every call, so a caller may change it freely; both entries
        /// have the value 100, and the indexer throws KeyNotFoundException for any other unit, so
        /// callers wanting a fallback should use TryGetValue.
        /// </summary>
        public static Dictionary<string, double> GetLenJLDWTD()
        {
            Dictionary<string, double> dic = new Dictionary<string, double>();
            dic.Add("百米", 100);
            dic.Add("卷", 100);
            return dic;

        }

        /// <summary>
        /// Maps display names to short codes, again as a fresh instance per call; Dictionary.Add
        /// throws ArgumentException on a repeated key, so a new entry must use a name not already
        /// listed.
        /// </summary>
        private static Dictionary<string, string> CreateDictionary()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("超高压线缆", "CGYDL");
            dic.Add("中压线缆", "ZYDL");
            dic.Add("低压线缆（无屏蔽）", "DYWPPDL");
            dic.Add("低压线缆（有屏蔽）", "DYYPPDL");
            dic.Add("不带护套布电线", "WHTBDX");
            dic.Add("对绞软电线工艺", "WHTDJRDX");
            dic.Add("不带护套软电线", "WHTRDX");
            dic.Add("带护套布电线", "YHTBDX");
            dic.Add("带护套软电线", "YHTRDX");
            dic.Add("扁形无护套电线", "BXWHTDX");
            dic.Add("光伏电缆", "GFDL");
            dic.Add("控制线缆", "KZDL");
            dic.Add("架空绝缘线", "JKJYDL");
            dic.Add("计算机线缆", "JSJDL");
            dic.Add("柔性防火电缆", "FHDL");
            dic.Add("高寿命低压电力电缆", "GSMDYDL");
            dic.Add("高寿命电线", "GSMDX");
            dic.Add("耐热交联聚烯烃电线", "NRJLDX");
            dic.Add("云母带矿物绝缘波纹铜护套电缆", "YMDKWJYDL");
            dic.Add("额定电压750V及以下矿物绝缘电缆", "KWJYDL");
            dic.Add("金属护套无机矿物绝缘电缆", "WJKWJYDL");
            dic.Add("铁路数字信号电缆", "TLSZXHDL");
            dic.Add("低压变频电缆", "DYBPDL");
            dic.Add("中压变频电缆", "ZYBPDL");
            dic.Add("铁路信号电缆", "TLXHDL");
            dic.Add("应答器数据传输电缆", "TLYDQDL");
            dic.Add("铁路列车计轴综合信号电缆", "TLJZDL");
            dic.Add("铁路综合屏蔽信号电缆", "TLZHDL");
            dic.Add("铁路长途对称通信电缆", "TLDCDL");
            dic.Add("数字通信用水平对绞电缆", "SZTXDL");
            dic.Add("通信电源用阻燃耐火软电缆", "TXZRNHDL");
            dic.Add("企业标准控制电缆", "KZDLQB");
            dic.Add("氟塑料控制电缆", "KZDLFSL");
            dic.Add("硅橡胶控制电缆", "KZDLGXJ");
            dic.Add("耐高温计算机电缆", "JSJDLNGW");
            dic.Add("电焊机电缆", "DHJDL");
            dic.Add("通用橡套软电缆", "TYXTRDL");
            dic.Add("铝绞线", "LJX001");
            dic.Add("钢芯铝绞线", "LJX002");
            dic.Add("防腐型钢芯铝绞线", "LJX003");
            dic.Add("煤矿用控制电缆", "MKKZDL");
            // The code CYDYDL is also given to a second name further down, as is MKTXDL, so
            // looking up a name by its code is not one-to-one.
            dic.Add("船用低压电力电缆", "CYDYDL");
            dic.Add("采煤机软电缆", "MKCMJRDL");
            dic.Add("采煤机屏蔽监视加强型软电缆", "MKCMJPBJSRDL");
            dic.Add("采煤机金属屏蔽软电缆", "MKCMJJSPBRDL");
            dic.Add("移动软电缆", "MKYDRDL");
            dic.Add("移动金属屏蔽监视型软电缆", "MKYDJSPBJSRDL");
            dic.Add("移动屏蔽软电缆", "MKYDPBRDL");
            dic.Add("煤矿用电钻电缆", "MKDZDL");
            dic.Add("煤矿用移动轻型软电缆", "MKYDQXRDL");
            dic.Add("煤矿用矿工帽灯线", "MKMDX");
            dic.Add("煤矿用中压电力电缆", "MKDLDL");
            dic.Add("车辆高压电缆", "CLGYDL");
            dic.Add("风能电缆", "FNDL");
            dic.Add("煤矿用低压电力电缆", "MKDYDLDL");
            dic.Add("潜油泵电缆", "QYBDL");
            dic.Add("德标汽车低压线", "DBQCDYX");
            dic.Add("电动汽车充电用电缆工艺", "DDQCCDYDL");
            dic.Add("低压轨道交通车辆电缆工艺", "DYGDJTDL");
            dic.Add("动车组第二类型低烟无卤标准壁电缆工艺", "DCZDEDL");
            dic.Add("铁路客车用电线电缆工艺", "TLKCYDL");
            dic.Add("低烟无卤标准壁电缆工艺", "DCZBZBDL");
            dic.Add("家装环保电线工艺", "JZHBDX");
            dic.Add("车辆高压电缆工艺", "CLGY001");
            dic.Add("升降机电缆工艺", "SJJDL");
            dic.Add("煤矿用通信电缆", "MKTXDL");
            dic.Add("铝合金光伏电缆工艺", "GFLHJDL");
            dic.Add("电机引接线工艺", "DJYJX");
            dic.Add("船用低压电力电缆工艺", "CYDYDL");
            dic.Add("煤矿用通信电缆工艺", "MKTXDL");
            dic.Add("拖链电缆工艺", "TLDL");
            dic.Add("扁电缆工艺", "BXYDRDL");
            dic.Add("移动橡套卷筒电缆工艺", "YDXTDL");
            dic.Add("盾构机用软电缆工艺", "DGJRDL");
            dic.Add("船用中压电力电缆工艺", "CYZYDL");
            dic.Add("船用控制电缆工艺", "CYKZDL");
            dic.Add("船用仪表电缆工艺", "CYYBDL");
            dic.Add("船用电线工艺", "CYBDX");
            dic.Add("舰用中压电力电缆工艺", "JYZYDL");
            dic.Add("舰用低压电力电缆工艺", "JYDYDL");
            dic.Add("舰用通信电缆工艺", "JYTXDL");
            dic.Add("舰用控制电缆工艺", "JYKZDL");
            dic.Add("船用中压变频电力电缆工艺", "CYZYBPDL");
            dic.Add("船用低压变频电力电缆工艺", "CYDYBPDL");
            dic.Add("海洋工程低压电力电缆工艺", "HYGCDYDL");
            dic.Add("海洋工程通信电缆工艺", "HYGCTXDL");
            dic.Add("铝合金绞线工艺", "LJX004");
            dic.Add("钢芯铝合金绞线工艺", "LJX005");
            dic.Add("铝合金芯铝绞线工艺", "LJX006");
            dic.Add("铝包钢芯铝绞线工艺", "LJX007");
            dic.Add("铝包钢芯铝合金绞线工艺", "LJX008");
            dic.Add("日标单芯汽车线工艺", "RBQC01");
            dic.Add("日标多芯汽车线工艺", "RBQC02");
            dic.Add("国标单芯汽车线工艺", "GBQC01");
            dic.Add("国标多芯汽车线工艺", "GBQC02");
            dic.Add("美标单芯汽车线工艺", "MBQC01");
            dic.Add("新能源单芯汽车线工艺", "XNYQC01");
            dic.Add("新能源多芯汽车线工艺", "XNYQC02");
            dic.Add("螺旋电缆工艺", "LXDL01");
            dic.Add("华通潜油泵电缆", "HTQYBDL");
            dic.Add("德标通讯及数据传输用电缆工艺", "DBTXSJCSDL");
            dic.Add("EN50525系列工艺", "EN50525");
            dic.Add("EN50214系列扁线工艺", "EN50214");
            dic.Add("EN50618系列光伏电缆工艺", "EN50618");
            dic.Add("EN50620电动汽车充电电缆工艺", "EN50620");
            dic.Add("欧标低压电力电缆工艺", "OBDYDL");
            dic.Add("欧标电源安装电线工艺", "OBDYAZX");
            dic.Add("澳标低压电力电缆工艺", "ABDYDL");
            dic.Add("澳标控制电缆工艺", "ABKZDL");
            dic.Add("美标UL758电器布线电线电缆工艺", "UL758");
            dic.Add("美标UL1277电源和控制托架电缆工艺", "UL1277");
            dic.Add("美标UL62软线及装置线工艺", "UL62");
            dic.Add("美标UL83热塑性绝缘电线电缆工艺", "UL83");
            dic.Add("美标UL44热固性绝缘电线电缆工艺", "UL44");
            dic.Add("埃因企标电缆工艺", "ANQBDL");
            dic.Add("安装用电线工艺", "DXAZ001");
            dic.Add("影视灯光电缆", "YSDGDL");
            dic.Add("音响线", "YXX");
            dic.Add("射频电缆工艺", "SPTZ001");
            dic.Add("移动电器用软电缆工艺", "YDDQYRDL");
            dic.Add("煤矿用变频橡套软电缆工艺", "MKBPXTRDL");
            dic.Add("汉缆低压乙丙橡胶软电缆", "HLDYYBXJRDL");
            dic.Add("汉缆中压乙丙橡胶软电缆", "HLZYYBXJRDL");
            dic.Add("梭车用金属屏蔽加强型橡套软电缆", "SCYXTRDL");
            dic.Add("铁路贯通地线", "TLGTDX");
            dic.Add("铁路通信漏泄同轴电缆", "TLLXTZDL");
            dic.Add("核电中压电缆", "HDZYDL");
            dic.Add("核电低压电缆", "HDDYDL");
            dic.Add("核电站用1E级控制电缆", "HD1EKZDL");
            dic.Add("核电测量电缆", "HDCLDL");
            dic.Add("核级补偿电缆", "HDBCDL");
            dic.Add("舰用核电低压电力电缆", "JYHDDYDL");
            dic.Add("舰用核电控制电缆", "JYHDKZDL");
            dic.Add("舰用核电通信电缆", "JYHDTXDL");
            dic.Add("氟塑料绝缘电力电缆", "FSLDYWPPDL");
            dic.Add("氟塑料绝缘有屏蔽电力电缆", "FSLDYYPPDL");
            dic.Add("硅橡胶绝缘电力电缆", "GXJDYWPPDL");
            dic.Add("硅橡胶绝缘有屏蔽电力电缆", "GXJDYYPPDL");
            dic.Add("核电用布电线", "HDYBDX");
            dic.Add("储能电缆工艺", "CNDL");
            dic.Add("钢绞线工艺", "LJX009");
            dic.Add("铝包钢绞线工艺", "LJX010");
            dic.Add("补偿电缆工艺", "BCDL");
            dic.Add("钢芯耐热铝合金绞线工艺", "LJX011");
            dic.Add("铝包钢芯耐热铝合金绞线工艺", "LJX012");
            dic.Add("钢芯高强度耐热铝合金绞线工艺", "LJX013");
            dic.Add("圆线同心绞铝包殷钢芯铝合金绞线工艺", "LJX014");
            dic.Add("钢芯耐热铝合金型线绞线工艺", "LJX015");
            dic.Add("凯布斯企标电缆工艺", "KBSQBDL");
            dic.Add("欧标直流充电用电缆工艺", "OBZLCDDL");
            dic.Add("欧标交流充电用电缆工艺", "OBJLCDDL");
            dic.Add("八益专用电缆工艺", "BYZYDL");
            dic.Add("核电仪表电缆工艺", "HDYBDL");
            dic.Add("核电通信电缆工艺", "HDTXDL");
            dic.Add("电气化铁路27.5kV单相交流交联聚乙烯绝缘电缆工艺", "DQDXDL");
            dic.Add("DC1500V直流电缆工艺", "DC1500DL");
            dic.Add("通信电缆工艺", "TXDL");
            dic.Add("核电同轴电缆工艺", "HDTZDL");
            dic.Add("氟塑料安装线", "FSLAZDL");
            dic.Add("东方电缆自研工艺", "DFDLZYGY");
            dic.Add("移动用丁腈聚氯乙烯电缆工艺", "YDYDJJLYXDL");
            dic.Add("移动用丁腈聚氯乙烯扁电缆工艺", "YDYDJJLYXBDL");
            dic.Add("移动用弹性体软电缆工艺", "YDYTXTRDL");
            dic.Add("航空航天用含氟聚合物绝缘电线电缆工艺", "HKHTYHFJHWJYDXDL");
            dic.Add("中压交流海底电缆工艺", "ZYJLHDDL");
            dic.Add("超高压交流海底电缆工艺", "CGYJLHDDL");
            dic.Add("直流海底电缆工艺", "ZLHDDL");
            dic.Add("铁路用铜及铜合金绞线工艺", "TLYTJX");
            dic.Add("易初专用工艺", "YCZYGY");
            dic.Add("防腐钢芯铝合金绞线工艺", "LJX016");
            dic.Add("防腐铝包钢芯铝合金绞线工艺", "LJX017");
            dic.Add("华菱专用工艺", "HLZYGY");
            dic.Add("工业机器人电缆工艺", "GYJQRDL");
            dic.Add("橡皮布电线工艺", "XPBDX");
            dic.Add("橡套卷筒电缆工艺", "XTJTDL");
            return dic;
        }

        /// <summary>
        /// Autocomplete source that runs two passes and concatenates them: names starting with the
        /// key, then names whose ConvertZJM form contains the upper-cased key; a name matching both
        /// passes is returned twice.
        /// </summary>
        [AjaxMethod()]
        public string[] GetSalesRecordNames(string key, int count, string prefixText, string config)
        {
            List<string> items = new List<string>();
            items.Clear();
            //先模糊匹配
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // ltrim lets a stored name with leading spaces still match the prefix, and rows whose
            // XLXSYWY_TYBZ is 'Y' are left out, a null flag counting as 'N'.
            string AS6 = "select distinct XLXSYWY_XSJLMC from XLXSYWY where ltrim(XLXSYWY_XSJLMC) like :pKey and isnull(XLXSYWY_TYBZ,'N')<>'Y' order by XLXSYWY_XSJLMC";
            sql.Text = AS6;
            // With an empty key the pattern is just "%", so this pass returns every active name;
            // the second pass then adds nothing, giving each name once.
            sql.ParamByName("pKey").Value = key + "%";
            try
            {
                DataSet qds = db.OpenDataSet(sql);
                for (int i = 0; i < qds.Tables[0].Rows.Count; i++)
                {
                    items.Add(
                        string.Format(
                        "{0}",
                        qds.Tables[0].Rows[i]["XLXSYWY_XSJLMC"].ToString().Trim()));
                }
            }
            catch { items.Clear(); }

            // Clear resets the builder so the second query starts from an empty text; this query
            // has no parameters and loads every active name to be filtered in memory.
            sql.Clear();
            sql.Add("select distinct XLXSYWY_XSJLMC from XLXSYWY where isnull(XLXSYWY_TYBZ,'N')<>'Y' order by XLXSYWY_XSJLMC");
            try
            {
                DataSet qds = db.OpenDataSet(sql);
                for (int i = 0; i < qds.Tables[0].Rows.Count; i++)
                {
                    // The ConvertZJM result is compared against the key in upper case, so the
                    // match is by containment anywhere in the converted string, not only at its
                    // start.
                    string ls = BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertZJM(qds.Tables[0].Rows[i]["XLXSYWY_XSJLMC"].ToString().Trim());
                    if ((ls.Contains(key.ToUpper())) && (!key.Equals("")))
                    {
                        items.Add(
                            string.Format(
                            "{0}",
                            qds.Tables[0].Rows[i]["XLXSYWY_XSJLMC"].ToString().Trim()));

                    }

                }
            }
            catch { items.Clear(); }
            return items.ToArray();
        }

        /// <summary>
        /// Same two-pass lookup as GetSalesRecordNames, but over XLXSYWY_TXY and limited to rows
        /// whose XLXSYWY_XSJLMC equals the "XSJL" value from config.
        /// </summary>
        [AjaxMethod()]
        public string[] GetTXY(string key, int count, string prefixText, string config)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            // config must be a JSON object; the value is cast to string, so a non-string "XSJL"
            // throws InvalidCastException before any query runs.
            Hashtable ht = jss.Deserialize<Hashtable>(config);
            string AS0 = (string)ht["XSJL"];
            List<string> items = new List<string>();
            items.Clear();
            //先模糊匹配
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // Both passes bind the same XSJL value, so an entry never comes from a different
            // XLXSYWY_XSJLMC.
            string AS1 = "select distinct XLXSYWY_TXY from XLXSYWY where ltrim(XLXSYWY_TXY) like :pKey and XLXSYWY_XSJLMC = :pXSJLMC and isnull(XLXSYWY_TYBZ,'N')<>'Y' order by XLXSYWY_TXY";
            sql.Text = AS1;
            sql.ParamByName("pKey").Value = key + "%";
            sql.ParamByName("pXSJLMC").Value = AS0;
            try
            {
                DataSet qds = db.OpenDataSet(sql);
                for (int i = 0; i < qds.Tables[0].Rows.Count; i++)
                {
                    items.Add(
                        string.Format(
                        "{0}",
                        qds.Tables[0].Rows[i]["XLXSYWY_TXY"].ToString().Trim()));
                }
            }
            catch { items.Clear(); }

            // Clear drops the earlier parameters as well as the text, so pXSJLMC has to be bound
            // again for the second query.
            sql.Clear();
            sql.Add("select distinct XLXSYWY_TXY from XLXSYWY where XLXSYWY_XSJLMC = :pXSJLMC and isnull(XLXSYWY_TYBZ,'N')<>'Y' order by XLXSYWY_TXY");
            sql.ParamByName("pXSJLMC").Value = AS0;
            try
            {
                DataSet qds = db.OpenDataSet(sql);
                for (int i = 0; i < qds.Tables[0].Rows.Count; i++)
                {
                    string ls = BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertZJM(qds.Tables[0].Rows[i]["XLXSYWY_TXY"].ToString().Trim());
                    if ((ls.Contains(key.ToUpper())) && (!key.Equals("")))
                    {
                        items.Add(
                            string.Format(
                            "{0}",
                            qds.Tables[0].Rows[i]["XLXSYWY_TXY"].ToString().Trim()));

                    }

                }
            }
            catch { items.Clear(); }
            return items.ToArray();
        }

        /// <summary>
        /// Like GetSalesRecordNames but without the XLXSYWY_TYBZ filter, so rows flagged 'Y' are
        /// offered too.
        /// </summary>
        [AjaxMethod()]
        public string[] GetSalesRecordNamesAll(string key, int count, string prefixText, string config)
        {
            List<string> items = new List<string>();
            items.Clear();
            //先模糊匹配
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            string AS6 = "select distinct XLXSYWY_XSJLMC from XLXSYWY where ltrim(XLXSYWY_XSJLMC) like :pKey order by XLXSYWY_XSJLMC";
            sql.Text = AS6;
            sql.ParamByName("pKey").Value = key + "%";
            try
            {
                DataSet qds = db.OpenDataSet(sql);
                for (int i = 0; i < qds.Tables[0].Rows.Count; i++)
                {
                    items.Add(
                        string.Format(
                        "{0}",
                        qds.Tables[0].Rows[i]["XLXSYWY_XSJLMC"].ToString().Trim()));
                }
            }
            catch { items.Clear(); }

            sql.Clear();
            // where 1=1 puts no condition on the rows; every distinct name is loaded for the
            // in-memory match.
            sql.Add("select distinct XLXSYWY_XSJLMC from XLXSYWY where 1=1 order by XLXSYWY_XSJLMC");
            try
            {
                DataSet qds = db.OpenDataSet(sql);
                for (int i = 0; i < qds.Tables[0].Rows.Count; i++)
                {
                    string ls = BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertZJM(qds.Tables[0].Rows[i]["XLXSYWY_XSJLMC"].ToString().Trim());
                    if ((ls.Contains(key.ToUpper())) && (!key.Equals("")))
                    {
                        items.Add(
                            string.Format(
                            "{0}",
                            qds.Tables[0].Rows[i]["XLXSYWY_XSJLMC"].ToString().Trim()));

                    }

                }
            }
            catch { items.Clear(); }
            return items.ToArray();
        }

        /// <summary>
        /// Two-pass TXY lookup like GetTXY, except that neither query filters on XLXSYWY_XSJLMC or
        /// XLXSYWY_TYBZ, so the results span the whole table.
        /// </summary>
        [AjaxMethod()]
        public string[] GetTXY2(string key, int count, string prefixText, string config)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            Hashtable ht = jss.Deserialize<Hashtable>(config);
            string AS0 = (string)ht["XSJL"];
            List<string> items = new List<string>();
            items.Clear();
            //先模糊匹配
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // Only the prefix on XLXSYWY_TXY restricts this pass.
            string AS1 = "select distinct XLXSYWY_TXY from XLXSYWY where ltrim(XLXSYWY_TXY) like :pKey order by XLXSYWY_TXY";
            sql.Text = AS1;
            sql.ParamByName("pKey").Value = key + "%";
            try
            {
                DataSet qds = db.OpenDataSet(sql);
                for (int i = 0; i < qds.Tables[0].Rows.Count; i++)
                {
                    items.Add(
                        string.Format(
                        "{0}",
                        qds.Tables[0].Rows[i]["XLXSYWY_TXY"].ToString().Trim()));
                }
            }
            catch { items.Clear(); }

            sql.Clear();
            sql.Add("select distinct XLXSYWY_TXY from XLXSYWY where 1=1 order by XLXSYWY_TXY");
            try
            {
                DataSet qds = db.OpenDataSet(sql);
                for (int i = 0; i < qds.Tables[0].Rows.Count; i++)
                {
                    string ls = BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertZJM(qds.Tables[0].Rows[i]["XLXSYWY_TXY"].ToString().Trim());
                    if ((ls.Contains(key.ToUpper())) && (!key.Equals("")))
                    {
                        items.Add(
                            string.Format(
                            "{0}",
                            qds.Tables[0].Rows[i]["XLXSYWY_TXY"].ToString().Trim()));

                    }

                }
            }
            catch { items.Clear(); }
            return items.ToArray();
        }

        /// <summary>
        /// Single-query lookup on the XSY table; each returned item is "TXY|ZJM|TXY|SJ", so a
        /// caller can split on '|' to get the display text followed by three fields.
        /// </summary>
        [AjaxMethod()]
        public string[] GetTXY3(string key, int count, string prefixText, string config)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            Hashtable ht = jss.Deserialize<Hashtable>(config);
            // Both config keys are optional and default to "", so a missing config, a JSON null or
            // an absent key all lead to the unfiltered branch.
            string AS0 = (ht != null && ht.ContainsKey("XSJLMC")) ? (string)ht["XSJLMC"] : "";
            string ABMID = (ht != null && ht.ContainsKey("BMID")) ? (string)ht["BMID"] : "";
            List<string> items = new List<string>();
            items.Clear();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // With no XSJLMC value all active XSY rows are candidates; otherwise only rows whose
            // XSY_SJXSYBH points at a row whose XSY_TXY equals that value.
            if (AS0.Trim().Equals(""))
            {
                sql.Clear();
                sql.Add("select XSY_TXY,XSY_ZJM,XSY_SJ from XSY where isnull(XSY_TYBZ,' ')<>'Y' ");
                // The department filter keeps rows of that department plus rows with no
                // department; the open bracket added here is closed by the "or" line that follows.
                if (!string.IsNullOrEmpty(ABMID.Trim()))
                {
                    sql.Add(" and (" + CMISproDataBase.GetWhereEqual("XSY_BMID", ABMID.Trim()));
                    sql.Add(" or isnull(XSY_BMID, ' ') = ' ')");
                }

                // Unlike the XLXSYWY lookups, a null or empty key is skipped here, and the match
                // is a containment on both sides, so "li" matches any name or ZJM containing it.
                if (!string.IsNullOrEmpty(key))
                {
                    sql.Add(" and (XSY_TXY like :pKey or XSY_ZJM like :pKeyZJM)");
                    sql.ParamByName("pKey").Value = "%" + key.Trim() + "%";
                    sql.ParamByName("pKeyZJM").Value = "%" + key.Trim().ToUpper() + "%";
                }

                sql.Add(" order by XSY_ZJM,XSY_TXY");

            }
            else
            {
                sql.Clear();
                // The derived table renames XSY_TXY and XSY_XSYBH so the outer query can join each
                // row to the row its XSY_SJXSYBH points to without column clashes.
                sql.Add("select XSY_TXY,XSY_ZJM,XSY_SJ from XSY left join (select XSY_TXY as SJXSYMC, XSY_XSYBH as XSYBH from XSY) SJ on SJ.XSYBH=XSY_SJXSYBH");
                sql.Add(" where isnull(XSY_TYBZ,' ')<>'Y' and SJ.SJXSYMC=:pSJXSYMC ");
                if (!string.IsNullOrEmpty(ABMID.Trim()))
                {
                    sql.Add(" and (" + CMISproDataBase.GetWhereEqual("XSY_BMID", ABMID.Trim()));
                    sql.Add(" or isnull(XSY_BMID, ' ') = ' ')");
                }

                if (!string.IsNullOrEmpty(key))
                {
                    sql.Add(" and (XSY_TXY like :pKey or XSY_ZJM like :pKeyZJM)");
                    sql.ParamByName("pKey").Value = "%" + key.Trim() + "%";
                    sql.ParamByName("pKeyZJM").Value = "%" + key.Trim().ToUpper() + "%";
                }

                sql.Add(" order by XSY_ZJM,XSY_TXY");
                // The value is trimmed, so stray spaces in config do not stop the match on
                // SJ.SJXSYMC.
                sql.ParamByName("pSJXSYMC").Value = AS0.Trim();
            }

            try
            {
                DataSet qds = db.OpenDataSet(sql);
                for (int i = 0; i < qds.Tables[0].Rows.Count; i++)
                {
                    string AS1 = qds.Tables[0].Rows[i]["XSY_TXY"].ToString().Trim();
                    string AS2 = qds.Tables[0].Rows[i]["XSY_ZJM"].ToString().Trim();
                    string AS3 = qds.Tables[0].Rows[i]["XSY_SJ"].ToString().Trim();
                    // A blank stored ZJM is filled in from the name with ConvertZJM, so the second
                    // field is never empty as long as the name converts to something.
                    if (AS2.Equals("")) AS2 = CMISproConvert.ConvertZJM(AS1).Trim();
                    // For TXY "A", ZJM "B" and SJ "C" the item becomes "A|B|A|C": the name first,
                    // then ZJM, name and SJ.
                    items.Add(
                        string.Format("{0}|{1}",
                        AS1,
                        AS2 + "|" + AS1 + "|" + AS3));
                }
            }
            catch { items.Clear(); }
            return items.ToArray();
        }

        /// <summary>
        /// Shortcut that always asks for the value rounded to six decimal places.
        /// </summary>
        public static double GetCLZL(
            string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            return GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID, true);
        }

        /// <summary>
        /// Reads XLXSCLQD_CLZL for an exact match on all four IDs with XLXSCLQD_WPID fixed to
        /// 'ZZZZ'; with no match the result is 0.0, and with several matches the first row returned
        /// is used, since the query has no ORDER BY.
        /// </summary>
        public static double GetCLZL(
            string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID,
            bool bXSWS)
        {
            TDatabase tdbERP = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder qs = new SqlBuilder(tdbERP);
            qs.Add("select XLXSCLQD_CLZL ");
            qs.Add("from XLXSCLQD ");
            qs.Add("where XLXSCLQD_XLXHID=:pXLXHID ");
            qs.Add("  and XLXSCLQD_XLGGID=:pXLGGID ");
            qs.Add("  and XLXSCLQD_XLBZID=:pXLBZID ");
            qs.Add("  and XLXSCLQD_DYDJID=:pDYDJID ");
            qs.Add("  and XLXSCLQD_WPID='ZZZZ' ");
            qs.ParamByName("pXLXHID").Value = sXLXHID;
            qs.ParamByName("pXLGGID").Value = sXLGGID;
            qs.ParamByName("pXLBZID").Value = sXLBZID;
            qs.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet qds = tdbERP.OpenDataSet(qs);
            if (qds.Tables[0].Rows.Count > 0)
            {
                // bXSWS chooses between rounding with NumberUtils.RoundX to six places and the raw
                // parsed value.
                if (bXSWS)
                    return NumberUtils.RoundX(
                        CMISproConvert.StrToFloat(qds.Tables[0].Rows[0][0].ToString()), 6);
                else
                    return CMISproConvert.StrToFloat(qds.Tables[0].Rows[0][0].ToString());
            }
            else
                return 0.0;
        }

        /// <summary>
        /// A null literal as the fifth argument binds to this string overload, not to the bool one,
        /// so passing null here looks up through the price table path rather than changing
        /// rounding.
        /// </summary>
        public static double GetCLZL(string sXLXHID, string sXLGGID, string sXLBZID,
                                    string sDYDJID, string sJGBID)
        {
            // Without a price table ID the lookup uses the four given IDs directly and rounds to
            // six places.
            if (string.IsNullOrEmpty(sJGBID))
                return GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            else
            {
                //输入的结果集
                string sNEW_XLXSXLXH = sXLXHID;
                // These copies start out equal to the inputs and are passed by ref to
                // GetPriceDetailByOrdinal, which may replace them with another spec's IDs.
                string sNEW_XLXSGGMC = sXLGGID;
                string sNEW_XLXSBZMC = sXLBZID;
                string sNEW_XLXSDYDJ = sDYDJID;
                //结果集判断
                int nIDX = 0;
                double dbBXX = 1, dbBXD = 1;
                // ExistedSYJGBMX reports whether this spec is listed under sJGBID and sets nIDX to
                // its position; nIDX then selects the replacement entry.
                bool bIsInDB = ExistedSYJGBMX(
                            sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID,
                            ref nIDX, ref dbBXX, ref dbBXD);
                // A spec not found in the price table keeps its own IDs; otherwise the replacement
                // spec's quantity is returned, always rounded to six places.
                if (!bIsInDB) return GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                //取替换对象
                GetPriceDetailByOrdinal(
                    sJGBID, nIDX, ref sNEW_XLXSXLXH, ref sNEW_XLXSGGMC,
                    ref sNEW_XLXSBZMC, ref sNEW_XLXSDYDJ);

                //取 用量
                return GetCLZL(sNEW_XLXSXLXH, sNEW_XLXSGGMC, sNEW_XLXSBZMC, sNEW_XLXSDYDJ);
            }
        }

        /// <summary>
        /// 是否存在电线规格型号
        /// </summary>
        public static bool ExistCLQD(
            ref string sXLXHID, ref string sXLGGID, ref string sXLBZID, ref string sDYDJID)
		{
            // Both the model ID and the size are required; with either empty nothing is queried
            // and the ref values stay as given.
            if (sXLXHID.Equals("") || sXLGGID.Equals("")) return false;
            
            TDatabase tdbERP = TContextDatabases.GetDatabase("DBERP");

			SqlBuilder qs = new SqlBuilder(tdbERP);
            qs.Add("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID ");
            qs.Add("from XLXSCLQD ");
            qs.Add("where 1 = 1 and XLXSCLQD_WPID = 'ZZZZ' and  XLXSCLQD_XLXHID=:pXLXHID ");
            // The size is matched both as given and with '*' turned into '×', so "3*2.5" finds a
            // stored "3×2.5".
            qs.Add("  and (XLXSCLQD_XLGGID = :pXLGG or XLXSCLQD_XLGGID = :pXLGG2)");
            // The standard and voltage filters apply only when a value is given, so an empty one
            // widens the search instead of matching blanks.
            if (!sXLBZID.Equals(""))
            {
                qs.Add(" and XLXSCLQD_XLBZID=:pXLBZID ");
                qs.ParamByName("pXLBZID").Value = sXLBZID;
            }
            // Upper-casing both sides makes the voltage grade comparison case-insensitive.
            if (!sDYDJID.Equals(""))
            {
                qs.Add(" and upper(XLXSCLQD_DYDJID)=:pDYDJID ");
                qs.ParamByName("pDYDJID").Value = sDYDJID.ToUpper();
            }
            qs.Add(" order by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID");
			qs.ParamByName("pXLXHID").Value = sXLXHID;
			qs.ParamByName("pXLGG").Value = sXLGGID;
            qs.ParamByName("pXLGG2").Value = sXLGGID.Replace("*", "×");
            DataSet qds = tdbERP.OpenDataSet(qs);
            // Only a single unambiguous row counts: the ref arguments are then overwritten with
            // that row's trimmed stored values, including any standard or voltage left blank by
            // the caller; zero or several rows return false and leave them unchanged.
            if (qds.Tables[0].Rows.Count == 1)
            {
                sXLXHID = qds.Tables[0].Rows[0]["XLXSCLQD_XLXHID"].ToString().Trim();
                sXLGGID = qds.Tables[0].Rows[0]["XLXSCLQD_XLGGID"].ToString().Trim();
                sXLBZID = qds.Tables[0].Rows[0]["XLXSCLQD_XLBZID"].ToString().Trim();
                sDYDJID = qds.Tables[0].Rows[0]["XLXSCLQD_DYDJID"].ToString().Trim();
                return true;
            }
            else
                return false;
        }


    }

}
