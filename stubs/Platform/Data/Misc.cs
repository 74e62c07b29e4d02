// Stand-in for the platform's smaller runtime helpers: filling list controls from SQL
// (TComboBox), the database server time (MISproUtils), the installation's system info, the
// per-request logic context, the application's session access (CMISproApp) and the internal mail
// (CMISproSystemOperation.SendMail2, kept in table AFFAIR).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MISPRO.Utility
{
    public static class TComboBox
    {
        /// <summary>
        /// Fills a list control from a query: the first column is the value, the second (if any)
        /// the text. With addEmpty a first empty choice (value " ") is offered. A previously
        /// selected value that is still listed stays selected.
        /// </summary>
        public static void SetComboBox(string dbName, ListControl combo, string sql, bool addEmpty)
        {
            string selected = combo.SelectedValue; // also a value set while the combo had no items
            TDatabase db = TContextDatabases.GetDatabase(dbName);
            DataTable t = db.OpenDataSet(new SqlBuilder(db) { Text = sql }).Tables[0];
            combo.Items.Clear();
            if (addEmpty) combo.Items.Add(new ListItem("", " "));
            foreach (DataRow r in t.Rows)
            {
                string value = Convert.ToString(r[0]).TrimEnd();
                string text = t.Columns.Count > 1 ? Convert.ToString(r[1]).TrimEnd() : value;
                combo.Items.Add(new ListItem(text, value));
            }
            if (selected != null && combo.Items.FindByValue(selected) != null) combo.SelectedValue = selected;
        }
    }

    public static class MISproUtils
    {
        /// <summary>The database server's current date and time.</summary>
        public static DateTime GetServerTime()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            return Convert.ToDateTime(db.ExecScalar(new SqlBuilder(db) { Text = "select localtimestamp" }));
        }
    }

    /// <summary>The installation this program runs in.</summary>
    public class SystemInfo
    {
        /// <summary>Installation id (appSettings "SystemId"; "" when not set).</summary>
        public string Id { get; set; } = "";
        public string Name { get; set; } = "";
    }

    public static class SystemInfoUtils
    {
        public static SystemInfo GetSystem()
        {
            return new SystemInfo
            {
                Id = ConfigurationManager.AppSettings["SystemId"] ?? "",
                Name = ConfigurationManager.AppSettings["SystemName"] ?? "",
            };
        }
    }
}

namespace BraraRia.N_MISPRO.Utility
{
    /// <summary>The platform's system operations the program calls: internal mail.</summary>
    public static class CMISproSystemOperation
    {
        /// <summary>
        /// Sends an internal mail from a user to recipients and copy recipients (lists such as
        /// "Name&lt;USERID&gt;,"). The stand-in is the platform's mail module itself and keeps each
        /// mail in table AFFAIR, where the program looks its mails up: one row in the sender's sent
        /// folder (-3) and one in the received folder (-2, AFTOUSRID) of each recipient and copy
        /// recipient; AFUSRID/AFUSRNAME name the user whose folder the row is in. Attachments are not kept.
        /// </summary>
        public static void SendMail2(CMISproSession session, string fromUserId, string to, string subject, string body, string cc,
            string attachFiles, double docGroupId, string arg1, string arg2, bool isHtml)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            DateTime now = DateTime.Now;
            var owners = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(-3, fromUserId) };
            var received = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string entry in ((to ?? "") + "," + (cc ?? "")).Split(','))
            {
                int lt = entry.IndexOf('<');
                string id = (lt < 0 ? entry : entry.Substring(lt + 1).TrimEnd().TrimEnd('>')).Trim();
                if (id.Length > 0 && received.Add(id)) owners.Add(new KeyValuePair<int, string>(-2, id));
            }
            foreach (var owner in owners)
            {
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("insert into AFFAIR (AFID, AFTITLE, AFCONTENT, AFFOLDERID, AFFROMTIME, AFFROMUSRID, AFUSRID, AFUSRNAME, AFTOUSRID, AFTOUSERS, AFCOPYFOR)");
                sql.Add("select coalesce(max(AFID),0)+1, :pTITLE, :pCONTENT, :pFOLDER, :pTIME, :pFROM, :pUSR, :pUSRNAME, :pTOUSR, :pTO, :pCC from AFFAIR");
                sql.ParamByName("pTITLE").Value = subject ?? "";
                sql.ParamByName("pCONTENT").Value = body ?? "";
                sql.ParamByName("pFOLDER").Value = owner.Key;
                sql.ParamByName("pTIME").Value = now;
                sql.ParamByName("pFROM").Value = fromUserId;
                sql.ParamByName("pUSR").Value = owner.Value;
                sql.ParamByName("pUSRNAME").Value = TableCache.UserUtils.GetUser(owner.Value)?.Name ?? "";
                sql.ParamByName("pTOUSR").Value = owner.Key == -2 ? owner.Value : "";
                sql.ParamByName("pTO").Value = to ?? "";
                sql.ParamByName("pCC").Value = cc ?? "";
                db.ExecSQL(sql);
            }
        }
    }
}

namespace BraraRia.N_MISPRO
{
    /// <summary>Named values of the current request (or thread) that business logic hands on to what it calls.</summary>
    public class LogicContext
    {
        [ThreadStatic] private static TLogicContext _thread;
        private readonly Dictionary<string, string> _vars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static TLogicContext Current
        {
            get
            {
                HttpContext ctx = HttpContext.Current;
                if (ctx == null) return _thread ?? (_thread = new TLogicContext());
                if (!(ctx.Items[typeof(LogicContext)] is TLogicContext lc))
                {
                    lc = new TLogicContext();
                    ctx.Items[typeof(LogicContext)] = lc;
                }
                return lc;
            }
        }

        /// <summary>Module id of the page that called the running logic (0 when none was given).</summary>
        public int RefUmId { get; set; }

        public void SetContextVar(string name, string value) => _vars[name] = value;

        public string GetContextVar(string name) => _vars.TryGetValue(name, out string v) ? v : "";
    }

    public class TLogicContext : LogicContext
    {
    }

    public static class CMISproApp
    {
        /// <summary>The signed-in session of the current request.</summary>
        public static CMISproSession GetSession() => CMISproSessionManager.GetCurrentSession();
    }
}
