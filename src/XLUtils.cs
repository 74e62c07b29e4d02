/*
 * Three independent helpers on the DBERP database: a reel list with capacities computed from reel
 * and cable sizes, a colour lookup, and a writer that replaces cable-product rows from an imported
 * table. getXLZPPJBLList and GetXLYSID each get their own database object from TContextDatabases.
 * InsXLXLBXX instead runs its statements on the caller's TDatabase and SqlBuilder, so they share
 * whatever transaction the caller opened. Its colour lookups, however, go through GetXLYSID's own
 * database object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆工具：适合线缆的装盘盘具（XLZPPJ）及其装盘长度，颜色编码（XLYSB），导入的线缆产品信息
    /// （XLXLB 物料对照、BJCPXX 外径与最小弯曲倍数）。
    /// </summary>
    public static class XLUtils
    {
        /// <summary>
        /// 适合外径 sXLWJ(mm)、最小弯曲倍数 sZXWQBS 的线缆的在用盘具（材质 sPJCZ 为空时不限），按外径、
        /// 内径、宽度排列。盘具内径须不小于 最小弯曲倍数×线缆外径；最大装盘长度按盘具尺寸算（盘边留一个
        /// 线缆外径：层数 = ((外径-内径)/2 - 线缆外径)/线缆外径，每层圈数 = 宽度/线缆外径，
        /// 长度(m) = π×圈数×层数×(内径+层数×线缆外径)/1000，均取整）；最小装盘长度是容量更小的合适盘具
        /// 中最大的装盘长度（最小的盘具为 0），一段线缆因此落在装得下它的最小的盘具上。
        /// 给出段长 sDC（单位 sDCDW：M 米，否则千米）时只列段长在最小、最大装盘长度之间的盘具，
        /// XLZPPJ_PJPZ 为这一段线缆的重量（单位重量 sWZL 按报价计量单位 sBJU003 计：Km 为每千米，否则每米）。
        /// </summary>
        public static List<XLZPPJBLModel> getXLZPPJBLList(string sXLWJ, string sDC, string sDCDW, string sWZL, string sBJU003, string sPJCZ, string sZXWQBS)
        {
            List<XLZPPJBLModel> list = new List<XLZPPJBLModel>();
            double dXLWJ = CMISproConvert.StrToFloat(sXLWJ, 0);
            double dZXWQBS = CMISproConvert.StrToFloat(sZXWQBS, 0);
            // A blank, unreadable or non-positive diameter returns an empty list before any query,
            // which also keeps the divisions below from dividing by zero.
            if (dXLWJ <= 0) return list;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            // distinct folds reels that repeat the same material and sizes into one.
            SQL.Add(" select distinct XLZPPJ_PJCZ, XLZPPJ_PJWJ, XLZPPJ_PJNJ, XLZPPJ_PJKD from XLZPPJ ");
            // A null XLZPPJ_TYBZ counts as not stopped, and a null start date counts as already in
            // use.
            SQL.Add(" where coalesce(XLZPPJ_TYBZ,'N') <> 'Y' and (XLZPPJ_QYRQ is null or XLZPPJ_QYRQ <= :pNow) ");
            // With an unreadable bending multiple this bound is 0, so every inner diameter passes.
            SQL.Add(" and XLZPPJ_PJNJ >= :pMinNJ ");
            // A blank material adds no filter.
            if (!string.IsNullOrEmpty(sPJCZ) && sPJCZ.Trim().Length > 0)
            {
                SQL.Add(" and XLZPPJ_PJCZ = :pPJCZ ");
                SQL.ParamByName("pPJCZ").Value = sPJCZ.Trim();
            }
            SQL.Add(" order by XLZPPJ_PJWJ, XLZPPJ_PJNJ, XLZPPJ_PJKD ");
            SQL.ParamByName("pNow").Value = DateTime.Now;
            SQL.ParamByName("pMinNJ").Value = dZXWQBS * dXLWJ;
            DataTable dt = db.OpenDataSet(SQL).Tables[0];

            List<double> capacities = new List<double>();
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow dr in dt.Rows)
            {
                double dPJWJ = CMISproConvert.StrToFloat(dr["XLZPPJ_PJWJ"].ToString(), 0);
                double dPJNJ = CMISproConvert.StrToFloat(dr["XLZPPJ_PJNJ"].ToString(), 0);
                double dPJKD = CMISproConvert.StrToFloat(dr["XLZPPJ_PJKD"].ToString(), 0);
                // Example: a reel of 1000/500/400 mm with a 20 mm cable gives floor((250 - 20) /
                // 20) = 11 layers and floor(400 / 20) = 20 turns. The capacity is then floor(π ×
                // 20 × 11 × (500 + 220) / 1000) = floor(497.6) = 497 m.
                double dCS = Math.Floor(((dPJWJ - dPJNJ) / 2 - dXLWJ) / dXLWJ);
                double dQS = Math.Floor(dPJKD / dXLWJ);
                // A reel that cannot hold one full layer or one turn is dropped here, and it takes
                // no part in the minimum lengths below.
                if (dCS < 1 || dQS < 1) continue;
                capacities.Add(Math.Floor(Math.PI * dQS * dCS * (dPJNJ + dCS * dXLWJ) / 1000));
                // capacities and rows stay index-aligned, and the loop below relies on that.
                rows.Add(dr);
            }

            double dDC = CMISproConvert.StrToFloat(sDC, 0);
            // Only M, in any case, means metres; anything else, blank included, is taken as
            // kilometres, so 2 becomes 2000 m.
            if (!string.Equals((sDCDW ?? "").Trim(), "M", StringComparison.OrdinalIgnoreCase)) dDC *= 1000;
            double dWZL = CMISproConvert.StrToFloat(sWZL, 0);
            // With Km, the weight per kilometre becomes weight per metre to match dDC in metres,
            // so 1500 per km gives 1.5 per m.
            if (string.Equals((sBJU003 ?? "").Trim(), "Km", StringComparison.OrdinalIgnoreCase)) dWZL /= 1000;
            // Length filtering depends on sDC being non-blank, not on its value. Text that does
            // not parse reads as 0 and then keeps only the reels whose minimum is 0.
            bool byLength = !string.IsNullOrEmpty(sDC) && sDC.Trim().Length > 0;

            for (int i = 0; i < rows.Count; i++)
            {
                double dMax = capacities[i];
                double dMin = 0;
                // dMin is the largest capacity strictly below this one. Capacities 300, 497 and
                // 800 give the ranges 0–300, 300–497 and 497–800, and two reels of equal capacity
                // get the same range.
                foreach (double c in capacities)
                    if (c < dMax && c > dMin) dMin = c;
                // Both bounds are inclusive, so a length of exactly 497 m lists both the 497 m
                // reel and the 800 m reel.
                if (byLength && (dDC < dMin || dDC > dMax)) continue;
                DataRow dr = rows[i];
                // Reel sizes are formatted by Text. PJPZ holds length times unit weight rounded to
                // four places, so 2000 m at 1.5 per m gives 3000; it is 0 when no length is given.
                list.Add(new XLZPPJBLModel
                {
                    XLZPCD_PJCZ = dr["XLZPPJ_PJCZ"].ToString().Trim(),
                    XLZPCD_PJWJ = Text(dr["XLZPPJ_PJWJ"]),
                    XLZPCD_PJNJ = Text(dr["XLZPPJ_PJNJ"]),
                    XLZPCD_PJKD = Text(dr["XLZPPJ_PJKD"]),
                    XLZPCD_ZXZPCD = dMin.ToString(CultureInfo.InvariantCulture),
                    XLZPCD_ZDZPCD = dMax.ToString(CultureInfo.InvariantCulture),
                    XLZPPJ_PJPZ = byLength ? Math.Round(dDC * dWZL, 4).ToString(CultureInfo.InvariantCulture) : "0",
                });
            }
            return list;
        }

        private static string Text(object value)
        {
            // Null reads as 0. Other values print invariantly with at most four decimals, so
            // 500.00 gives 500 and 12.34567 gives 12.3457.
            if (value == null || value == DBNull.Value) return "0";
            return Convert.ToDouble(value).ToString("0.####", CultureInfo.InvariantCulture);
        }

        /// <summary>颜色名称（或编码）对应的颜色编码（XLYSB），没有时为空。</summary>
        public static string GetXLYSID(string sYSMC)
        {
            string s = (sYSMC ?? "").Trim();
            // A blank name returns an empty string without querying.
            if (s.Length == 0) return "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add(" select XLYSB_XLYSID from XLYSB where rtrim(XLYSB_XLYSMC) = :pYS or rtrim(XLYSB_XLYSID) = :pYS ");
            // When a text is one colour's name and another colour's code, the name match sorts
            // first.
            SQL.Add(" order by case when rtrim(XLYSB_XLYSMC) = :pYS then 0 else 1 end ");
            SQL.ParamByName("pYS").Value = s;
            object id = db.ExecScalar(SQL);
            // No match gives an empty string.
            return id == null ? "" : id.ToString().Trim();
        }

        /// <summary>
        /// 写入导入的线缆产品信息。ds 的第一张表每行依次为：型号、规格、标准、电压等级、颜色（名称）、
        /// 物料编码、外径、最小弯曲倍数、导体结构信息。有物料编码的行写入（替换）该物料的 XLXLB 对照；
        /// 有外径或最小弯曲倍数的行写入（替换）该产品的 BJCPXX。
        /// </summary>
        public static void InsXLXLBXX(TDatabase dberp, SqlBuilder sSQL, DataSet ds, DateTime dtNow)
        {
            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            // Without a session the maintainer fields are written empty.
            string sWHR = session == null ? "" : session.UserName;
            string sWHRID = session == null ? "" : session.UserId;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Columns 0 to 3 are the product key, 4 is the colour name, 5 the material, 6 the
                // diameter and 7 the bending multiple.
                string sXLXHID = Cell(dr, 0), sXLGGID = Cell(dr, 1), sXLBZID = Cell(dr, 2), sDYDJID = Cell(dr, 3);
                string sWLID = Cell(dr, 5), sWJ = Cell(dr, 6), sZXWQBS = Cell(dr, 7);
                // A row without a model is skipped entirely.
                if (sXLXHID.Length == 0) continue;

                if (sWLID.Length > 0)
                {
                    // sSQL is shared, so every statement clears it and then sets all of its own
                    // parameters again.
                    sSQL.Clear();
                    // All rows of this material are deleted before the insert, so when ds repeats
                    // a material the last row wins.
                    sSQL.Add(" delete from XLXLB where XLXLB_WLID = :pWLID ");
                    sSQL.ParamByName("pWLID").Value = sWLID;
                    dberp.ExecSQL(sSQL);

                    sSQL.Clear();
                    sSQL.Add(" insert into XLXLB (XLXLB_XLXHID, XLXLB_XLGGID, XLXLB_XLBZID, XLXLB_DYDJID, XLXLB_XLYSID, XLXLB_WLID, XLXLB_WLMC, XLXLB_WLGG, ");
                    sSQL.Add(" XLXLB_WJ, XLXLB_QYRQ, XLXLB_TYBZ, XLXLB_DRBZ, XLXLB_WHR, XLXLB_WHRID, XLXLB_WHSJ) ");
                    sSQL.Add(" select :pXLXHID, :pXLGGID, :pXLBZID, :pDYDJID, :pXLYSID, :pWLID, ");
                    // The material name and spec come from WL; a material that is not in WL leaves
                    // them null.
                    sSQL.Add(" (select max(WL_MC) from WL where WL_WLID = :pWLID), (select max(WL_GG) from WL where WL_WLID = :pWLID), ");
                    sSQL.Add(" :pWJ, :pNow, 'N', 'Y', :pWHR, :pWHRID, :pNow ");
                    sSQL.ParamByName("pXLXHID").Value = sXLXHID;
                    sSQL.ParamByName("pXLGGID").Value = sXLGGID;
                    sSQL.ParamByName("pXLBZID").Value = sXLBZID;
                    sSQL.ParamByName("pDYDJID").Value = sDYDJID;
                    // An unknown colour name is written as an empty code.
                    sSQL.ParamByName("pXLYSID").Value = GetXLYSID(Cell(dr, 4));
                    sSQL.ParamByName("pWLID").Value = sWLID;
                    sSQL.ParamByName("pWJ").Value = sWJ;
                    sSQL.ParamByName("pNow").Value = dtNow;
                    sSQL.ParamByName("pWHR").Value = sWHR;
                    sSQL.ParamByName("pWHRID").Value = sWHRID;
                    dberp.ExecSQL(sSQL);
                }

                // A row with a diameter or bending multiple but no material still replaces the
                // product's BJCPXX row. A blank one of the two is written as an empty string.
                if (sWJ.Length > 0 || sZXWQBS.Length > 0)
                {
                    sSQL.Clear();
                    // Deleting and then inserting by the four-part key keeps one BJCPXX row per
                    // product, and a later row in ds for the same product wins.
                    sSQL.Add(" delete from BJCPXX where BJCPXX_XLXHID = :pXLXHID and BJCPXX_XLGGID = :pXLGGID and BJCPXX_XLBZID = :pXLBZID and BJCPXX_DYDJID = :pDYDJID ");
                    sSQL.ParamByName("pXLXHID").Value = sXLXHID;
                    sSQL.ParamByName("pXLGGID").Value = sXLGGID;
                    sSQL.ParamByName("pXLBZID").Value = sXLBZID;
                    sSQL.ParamByName("pDYDJID").Value = sDYDJID;
                    dberp.ExecSQL(sSQL);

                    sSQL.Clear();
                    sSQL.Add(" insert into BJCPXX (BJCPXX_XLXHID, BJCPXX_XLGGID, BJCPXX_XLBZID, BJCPXX_DYDJID, BJCPXX_WJ, BJCPXX_ZXWQBS) ");
                    sSQL.Add(" values (:pXLXHID, :pXLGGID, :pXLBZID, :pDYDJID, :pWJ, :pZXWQBS) ");
                    sSQL.ParamByName("pXLXHID").Value = sXLXHID;
                    sSQL.ParamByName("pXLGGID").Value = sXLGGID;
                    sSQL.ParamByName("pXLBZID").Value = sXLBZID;
                    sSQL.ParamByName("pDYDJID").Value = sDYDJID;
                    sSQL.ParamByName("pWJ").Value = sWJ;
                    sSQL.ParamByName("pZXWQBS").Value = sZXWQBS;
                    dberp.ExecSQL(sSQL);
                }
            }
        }

        private static string Cell(DataRow dr, int index)
        {
            // A missing column or a null cell reads as an empty string, so a table with fewer
            // columns still imports, with those fields blank.
            if (index >= dr.Table.Columns.Count || dr[index] == DBNull.Value) return "";
            return dr[index].ToString().Trim();
        }
    }
}
