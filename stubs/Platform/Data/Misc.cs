// Stand-in for the platform's smaller runtime helpers: filling list controls from SQL
// (TComboBox), the database server time (MISproUtils), the installation's system info, the
// per-request logic context and the application's session access (CMISproApp).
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
        /// "Name&lt;USERID&gt;,"). The stand-in has no mail server: each mail is kept as a text file
        /// in the site's work/mail folder (one file per mail, newest name last).
        /// </summary>
        public static void SendMail2(CMISproSession session, string fromUserId, string to, string subject, string body, string cc,
            string attachFiles, double docGroupId, string arg1, string arg2, bool isHtml)
        {
            string dir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "work", "mail");
            System.IO.Directory.CreateDirectory(dir);
            string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt";
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("From: " + (session?.UserName ?? "") + "<" + fromUserId + ">");
            sb.AppendLine("To: " + to);
            sb.AppendLine("Cc: " + cc);
            sb.AppendLine("Subject: " + subject);
            sb.AppendLine("Content-Type: " + (isHtml ? "text/html" : "text/plain"));
            if (docGroupId != 0) sb.AppendLine("Attachments: group " + docGroupId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sb.AppendLine();
            sb.Append(body);
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, name), sb.ToString(), System.Text.Encoding.UTF8);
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
