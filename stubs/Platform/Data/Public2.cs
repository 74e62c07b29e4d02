// Stand-in for the platform's shared business helpers of N_PUBLIC2 that the quotation calls:
// material-list cost calculation and the main-material plan (XLBJCLUtils), and the data send to
// the linked system (HLXTUtils).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using Newtonsoft.Json;

namespace BraraRia.N_PUBLIC2
{
    public static class XLBJCLUtils
    {
        /// <summary>
        /// Fills V_XLXSCLQDCB_WSCLCB and V_XLXSCLQDCB_HSCLCB (material cost without and with tax)
        /// of the rows with V_XLXSCLQDCB_ID = id. The cost of a model/spec/standard/voltage is
        /// taken from its approved material list (XLXSCLQD, WPID 'ZZZZ'): for each column 第NN列
        /// of its structure table (XLJGCZBLM) the quantity SLNN × the material's price in force
        /// today in the general price list (XLXSCLHQ, JGBID 'ZZZZZZZZ') × (1 + SHLNN/100) × CLJGBLNN;
        /// columns flagged BJRCLCB 'Y' add nothing. A row without an approved list costs 0.
        /// </summary>
        public static void CalcXLXSCLQDCB(TDatabase db, SqlBuilder sql, int id)
        {
            DateTime today = DateTime.Now;
            sql.Clear();
            sql.Add("select V_XLXSCLQDCB_XLXHID, V_XLXSCLQDCB_XLGGID, V_XLXSCLQDCB_XLBZID, V_XLXSCLQDCB_DYDJID from V_XLXSCLQDCB where V_XLXSCLQDCB_ID=:pID");
            sql.ParamByName("pID").Value = id;
            DataTable rows = db.OpenDataSet(sql).Tables[0];
            Dictionary<string, decimal[]> prices = new Dictionary<string, decimal[]>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow r in rows.Rows)
            {
                sql.Clear();
                sql.Add("select * from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID");
                sql.Add("and XLXSCLQD_DYDJID=:pDYDJID and XLXSCLQD_WPID='ZZZZ'");
                sql.ParamByName("pXLXHID").Value = r[0];
                sql.ParamByName("pXLGGID").Value = r[1];
                sql.ParamByName("pXLBZID").Value = r[2];
                sql.ParamByName("pDYDJID").Value = r[3];
                DataTable list = db.OpenDataSet(sql).Tables[0];
                decimal ws = 0, hs = 0;
                if (list.Rows.Count > 0)
                {
                    DataRow q = list.Rows[0];
                    sql.Clear();
                    sql.Add("select XLJGCZBLM_CLQDL, XLJGCZBLM_BJCLID, isnull(XLJGCZBLM_BJRCLCB,'N') from XLJGCZBLM");
                    sql.Add("where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    sql.ParamByName("pJGCZBID").Value = q["XLXSCLQD_JGCZBID"];
                    sql.ParamByName("pJGCZBBBID").Value = q["XLXSCLQD_JGCZBBBID"];
                    foreach (DataRow c in db.OpenDataSet(sql).Tables[0].Rows)
                    {
                        if (c[2].ToString().Trim() == "Y") continue;
                        string nn = c[0].ToString().Trim().Replace("第", "").Replace("列", "");
                        decimal qty = Number(q, "XLXSCLQD_SL" + nn);
                        if (qty == 0) continue;
                        decimal factor = qty * (1 + Number(q, "XLXSCLQD_SHL" + nn) / 100) * Number(q, "XLXSCLQD_CLJGBL" + nn, 1);
                        decimal[] p = Price(db, sql, c[1].ToString().Trim(), today, prices);
                        ws += factor * p[0];
                        hs += factor * p[1];
                    }
                }
                sql.Clear();
                sql.Add("update V_XLXSCLQDCB set V_XLXSCLQDCB_WSCLCB=:pWS, V_XLXSCLQDCB_HSCLCB=:pHS where V_XLXSCLQDCB_ID=:pID");
                sql.Add("and V_XLXSCLQDCB_XLXHID=:pXLXHID and V_XLXSCLQDCB_XLGGID=:pXLGGID and V_XLXSCLQDCB_XLBZID=:pXLBZID and V_XLXSCLQDCB_DYDJID=:pDYDJID");
                sql.ParamByName("pWS").Value = ws;
                sql.ParamByName("pHS").Value = hs;
                sql.ParamByName("pID").Value = id;
                sql.ParamByName("pXLXHID").Value = r[0];
                sql.ParamByName("pXLGGID").Value = r[1];
                sql.ParamByName("pXLBZID").Value = r[2];
                sql.ParamByName("pDYDJID").Value = r[3];
                db.ExecSQL(sql);
            }
        }

        /// <summary>A column's number (def when the column is missing or blank).</summary>
        private static decimal Number(DataRow row, string column, decimal def = 0)
        {
            if (!row.Table.Columns.Contains(column) || row[column] is DBNull) return def;
            return decimal.TryParse(Convert.ToString(row[column], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d) ? d : def;
        }

        /// <summary>Price without and with tax of a material in the general price list on a day (0 when none).</summary>
        private static decimal[] Price(TDatabase db, SqlBuilder sql, string bjclid, DateTime day, Dictionary<string, decimal[]> known)
        {
            if (known.TryGetValue(bjclid, out decimal[] p)) return p;
            sql.Clear();
            sql.Add("select XLXSCLHQ_WSJG, XLXSCLHQ_HSJG from XLXSCLHQ where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_BJCLID=:pBJCLID");
            sql.Add("and XLXSCLHQ_YXQS<=:pDAY and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pDAY) order by XLXSCLHQ_YXQS desc limit 1");
            sql.ParamByName("pBJCLID").Value = bjclid;
            sql.ParamByName("pDAY").Value = day;
            DataTable t = db.OpenDataSet(sql).Tables[0];
            p = t.Rows.Count == 0 ? new decimal[2] : new[] { Number(t.Rows[0], t.Columns[0].ColumnName), Number(t.Rows[0], t.Columns[1].ColumnName) };
            known[bjclid] = p;
            return p;
        }

        /// <summary>
        /// Records the main-material plan (线缆主材计划) of a document: source kind (e.g. "XSBJ"),
        /// document id, the material item planned and its kind ("T" copper, "L" aluminium). A plan
        /// of the same document and kind is replaced.
        /// </summary>
        public static void InsertXLZCJH(string sourceKind, string documentId, string wlid, string materialKind)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("delete from XLZCJH where XLZCJH_YWLX=:pYWLX and XLZCJH_YWDH=:pYWDH and XLZCJH_CLLX=:pCLLX");
            sql.ParamByName("pYWLX").Value = sourceKind;
            sql.ParamByName("pYWDH").Value = documentId;
            sql.ParamByName("pCLLX").Value = materialKind;
            db.ExecSQL(sql);
            sql.Clear();
            sql.Add("insert into XLZCJH (XLZCJH_YWLX, XLZCJH_YWDH, XLZCJH_CLLX, XLZCJH_WLID, XLZCJH_WHR, XLZCJH_WHRID, XLZCJH_WHSJ)");
            sql.Add("values (:pYWLX, :pYWDH, :pCLLX, :pWLID, :pWHR, :pWHRID, :pWHSJ)");
            sql.ParamByName("pYWLX").Value = sourceKind;
            sql.ParamByName("pYWDH").Value = documentId;
            sql.ParamByName("pCLLX").Value = materialKind;
            sql.ParamByName("pWLID").Value = wlid;
            sql.ParamByName("pWHR").Value = session?.UserName ?? "";
            sql.ParamByName("pWHRID").Value = session?.UserId ?? "";
            sql.ParamByName("pWHSJ").Value = DateTime.Now;
            db.ExecSQL(sql);
        }

        /// <summary>Removes the main-material plan of a document.</summary>
        public static void DeleteXLZCJH(string sourceKind, string documentId)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("delete from XLZCJH where XLZCJH_YWLX=:pYWLX and XLZCJH_YWDH=:pYWDH");
            sql.ParamByName("pYWLX").Value = sourceKind;
            sql.ParamByName("pYWDH").Value = documentId;
            db.ExecSQL(sql);
        }
    }

    public static class HLXTUtils
    {
        /// <summary>
        /// Sends a quotation to the linked system. The stand-in has no linked system: the quotation
        /// (header XLXSBJD and lines XLXSBJDMX of the id, or of the quotation in the given workflow
        /// instance) is written as a JSON file to the site's work/send folder for it to take up.
        /// </summary>
        public static void DataSend(string key1, string key2, string action, string sendType)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select * from XLXSBJD where XLXSBJD_BJDID=:pKEY or (XLXSBJD_WFID=:pKEY and cast(XLXSBJD_WFINST as varchar)=:pINST)");
            sql.ParamByName("pKEY").Value = key1;
            sql.ParamByName("pINST").Value = key2;
            DataTable head = db.OpenDataSet(sql).Tables[0];
            DataTable lines = new DataTable();
            if (head.Rows.Count > 0)
            {
                sql.Clear();
                sql.Add("select * from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID order by XLXSBJDMX_XH");
                sql.ParamByName("pBJDID").Value = head.Rows[0]["XLXSBJD_BJDID"];
                lines = db.OpenDataSet(sql).Tables[0];
            }
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "work", "send");
            Directory.CreateDirectory(dir);
            string name = sendType + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".json";
            var message = new { SendType = sendType, Action = action, Key1 = key1, Key2 = key2, Header = head, Lines = lines };
            File.WriteAllText(Path.Combine(dir, name), JsonConvert.SerializeObject(message, Formatting.Indented));
        }
    }
}
