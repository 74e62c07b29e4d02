using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Starts the program as run.sh does, on ports of its own: fastcgi-mono-server4 on the web root
    /// site/ (laid out by build/site.sh) behind nginx (build/nginx.conf), against the database the
    /// test script creates, with the records of tests/data; signs in as ADMIN through the sign-in page and keeps the session cookie.
    /// Stops both processes at the end.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        // Free ports of their own, so that a test run beside run.sh or another test run does not clash.
        public static readonly int Port = FreePort();
        public static readonly int FcgiPort = FreePort();
        public const string User = "ADMIN";

        public static readonly string Root = FindRoot();
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
        public CookieContainer Cookies { get; } = new CookieContainer();
        /// <summary>The start page as the signed-in user sees it.</summary>
        public string StartPage { get; }

        private readonly Process fastcgi;
        private readonly Process nginx;

        /// <summary>The first value of a query on the tests' database, as text.</summary>
        public static string Scalar(string sql)
        {
            using (var c = new Npgsql.NpgsqlConnection(BraraRia.N_MISPRO.Data.TDatabase.ResolveConnectionString()))
            {
                c.Open();
                using (var cmd = new Npgsql.NpgsqlCommand(sql, c)) return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        /// <summary>The page with the control named name (or …$name) holding value as a user enters it: an
        /// input typed (a tick box ticked), the list's item of that value chosen, a text area filled.</summary>
        public static Response Typed(Response page, string name, string value)
        {
            string n = "name=\"(?:[^\"]*\\$)?" + Regex.Escape(name) + "\"";
            string body = Regex.Replace(page.Body, "<input[^>]*" + n + "[^>]*>", m => "<input value=\"" + WebUtility.HtmlEncode(value) + "\""
                + (m.Value.Contains("checkbox") ? " checked=\"checked\"" : "") + Regex.Replace(m.Value, "\\svalue=\"[^\"]*\"", "").Substring(6));
            body = Regex.Replace(body, "(<select[^>]*" + n + "[^>]*>)(.*?)(</select>)", m => m.Groups[1].Value
                + Regex.Replace(m.Groups[2].Value.Replace(" selected=\"selected\"", ""), "<option value=\"" + Regex.Escape(value) + "\"",
                    "$0 selected=\"selected\"") + m.Groups[3].Value, RegexOptions.Singleline);
            body = Regex.Replace(body, "(<textarea[^>]*" + n + "[^>]*>).*?(</textarea>)", m => m.Groups[1].Value + WebUtility.HtmlEncode(value) + m.Groups[2].Value, RegexOptions.Singleline);
            return new Response { Status = page.Status, Url = page.Url, Body = body };
        }

        /// <summary>The address of the dialog a postback opened (window.open of its answer).</summary>
        public static string Opened(Response page)
        {
            Match m = Regex.Match(page.Body, "window\\.open\\('([^']*)'");
            Assert.True(m.Success, "no dialog opened: " + Regex.Match(page.Body, "alert\\([^)]*\\)|Exception[^<]{0,300}").Value);
            return Regex.Unescape(m.Groups[1].Value);
        }

        /// <summary>A page's answer as its messages read (script strings unescaped, entities decoded).</summary>
        public static string Messages(Response page) { return WebUtility.HtmlDecode(Regex.Unescape(page.Body)); }

        public SiteFixture()
        {
            string site = Path.Combine(Root, "site");
            string run = Path.Combine(Root, ".run", "tests");
            if (!File.Exists(Path.Combine(site, "Web.config")))
                throw new InvalidOperationException("no web root in " + site + ": run build/site.sh first");
            Directory.CreateDirectory(run);
            LoadRecords();

            fastcgi = Start("fastcgi-mono-server4", "/applications=/:" + site + " /socket=tcp:127.0.0.1:" + FcgiPort,
                site, Path.Combine(run, "fastcgi.log"));
            string conf = File.ReadAllText(Path.Combine(Root, "build", "nginx.conf"))
                .Replace("@SITE@", site).Replace("@RUN@", run)
                .Replace("@PORT@", Port.ToString()).Replace("@FCGI_PORT@", FcgiPort.ToString());
            File.WriteAllText(Path.Combine(run, "nginx.conf"), conf);
            try
            {
                // nginx lives in /usr/sbin, which a user's PATH may leave out.
                nginx = Start(File.Exists("/usr/sbin/nginx") ? "/usr/sbin/nginx" : "nginx", "-e " + Path.Combine(run, "nginx-error.log") + " -c " + Path.Combine(run, "nginx.conf"),
                    site, Path.Combine(run, "nginx.log"));
                StartPage = SignIn();
            }
            catch { Dispose(); throw; }
        }

        /// <summary>Runs tests/data/*.sql: a record for each list that opens a card (each file deletes
        /// its rows before it inserts them, so it runs again on the same database).</summary>
        private static void LoadRecords()
        {
            using (var c = new Npgsql.NpgsqlConnection(BraraRia.N_MISPRO.Data.TDatabase.ResolveConnectionString()))
            {
                c.Open();
                foreach (string f in Directory.GetFiles(Path.Combine(Root, "tests", "data"), "*.sql").OrderBy(f => f, StringComparer.Ordinal))
                    using (var cmd = new Npgsql.NpgsqlCommand(File.ReadAllText(f), c)) cmd.ExecuteNonQuery();
            }
        }

        private string SignIn()
        {
            // Sign in the way a browser does: the start page sends an unknown session to the sign-in
            // page, whose form is posted back (with its hidden fields, if any) with the chosen user.
            Response login = Get("Default.aspx");
            Assert.Contains("Login.aspx", login.Url);
            string form = login.Body;
            var fields = new StringBuilder();
            foreach (Match m in Regex.Matches(form, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                string name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                string value = Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value;
                fields.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(WebUtility.HtmlDecode(value))).Append('&');
            }
            Assert.Contains("value=\"" + User + "\"", form);
            fields.Append("UserId=").Append(Uri.EscapeDataString(User));
            Response start = Send(login.Url, fields.ToString());
            Assert.EndsWith("/Default.aspx", new Uri(start.Url).AbsolutePath);
            Assert.Contains("Signed in as " + User, start.Body);
            return start.Body;
        }

        /// <summary>Posts a page's form back as a browser does when a control posts back (eventTarget,
        /// with eventArgument, e.g. "menu:VALUE" for a tool button's menu item):
        /// its enabled inputs with their values (checked boxes only), each enabled list's selected items (else the
        /// first of a drop-down) and text areas; with a file (its input's name, the file's name and bytes) as a
        /// multipart form.</summary>
        public Response PostBack(Response page, string eventTarget, string eventArgument = "", string fileInput = null, string fileName = null, byte[] file = null)
        {
            var fields = new StringBuilder("__EVENTTARGET=" + WebUtility.UrlEncode(eventTarget) + "&__EVENTARGUMENT=" + WebUtility.UrlEncode(eventArgument));
            Action<string, string> add = (n, v) => fields.Append('&').Append(WebUtility.UrlEncode(WebUtility.HtmlDecode(n)))
                .Append('=').Append(WebUtility.UrlEncode(WebUtility.HtmlDecode(v)));
            Func<string, string, string> attr = (tag, a) => Regex.Match(tag, "\\s" + a + "=\"([^\"]*)\"").Groups[1].Value;
            Func<string, bool> disabled = tag => Regex.IsMatch(tag, "\\sdisabled(=|\\s|/|>)");
            foreach (Match m in Regex.Matches(page.Body, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = attr(m.Value, "type").ToLowerInvariant(), name = attr(m.Value, "name");
                if (name.Length == 0 || disabled(m.Value) || name == "__EVENTTARGET" || name == "__EVENTARGUMENT" || type == "submit" || type == "button" || type == "image" || type == "file") continue;
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
                add(name, type == "checkbox" && attr(m.Value, "value").Length == 0 ? "on" : attr(m.Value, "value"));
            }
            foreach (Match m in Regex.Matches(page.Body, "<select([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                if (disabled(m.Groups[1].Value + ">")) continue;
                MatchCollection options = Regex.Matches(m.Groups[2].Value, "<option[^>]*>", RegexOptions.IgnoreCase);
                var chosen = options.Cast<Match>().Where(o => o.Value.Contains("selected")).ToList();
                if (chosen.Count == 0 && options.Count > 0 && !m.Groups[1].Value.Contains("multiple")) chosen.Add(options[0]);
                foreach (Match o in chosen) add(attr(m.Groups[1].Value, "name"), attr(o.Value, "value"));
            }
            foreach (Match m in Regex.Matches(page.Body, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                if (!disabled(m.Groups[1].Value + ">")) add(attr(m.Groups[1].Value, "name"), m.Groups[2].Value.TrimStart('\r', '\n'));
            if (file == null) return Send(page.Url, fields.ToString());
            string boundary = "----cq" + Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            Action<string> write = t => { byte[] b = Encoding.UTF8.GetBytes(t); body.Write(b, 0, b.Length); };
            foreach (string[] nv in fields.ToString().Split('&').Select(f => f.Split(new[] { '=' }, 2)))
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + WebUtility.UrlDecode(nv[0]) + "\"\r\n\r\n" + WebUtility.UrlDecode(nv[1]) + "\r\n");
            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileInput + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(file, 0, file.Length);
            write("\r\n--" + boundary + "--\r\n");
            return Send(page.Url, body.ToArray(), "multipart/form-data; boundary=" + boundary);
        }

        public sealed class Response
        {
            public int Status;
            public string Url;
            public string Body;
            public string ContentType;
        }

        public Response Get(string path) { return Send(new Uri(new Uri(BaseUrl), path).ToString(), null); }

        /// <summary>A new quote card of the given category: option BJU019 (默认报价分类) gives a new card its
        /// category (the card locks its category combo); it is set back to "" (the first category) once open.</summary>
        public Response NewQuoteCard(string category)
        {
            Scalar("update sysoption set sysoption_value = '" + category + "' where sysoption_opid = 'BJU019'");
            try { return Get("XLBJDInfo.aspx?_action=Add&UMID=100860000"); }
            finally { Scalar("update sysoption set sysoption_value = '' where sysoption_opid = 'BJU019'"); }
        }

        /// <summary>GET (or POST the form fields) with the session's cookies, following redirects.
        /// The first request of a page compiles it, hence the long timeout.</summary>
        /// <summary>Calls method of service umid through ServiceGateway.ashx as its clients do, asserting
        /// that it answered ok; its result.</summary>
        public Newtonsoft.Json.Linq.JToken Call(int umid, string method, string args)
        {
            Response r = Send(BaseUrl + "ServiceGateway.ashx?service=" + umid + "&method=" + method, args, "application/json");
            Newtonsoft.Json.Linq.JObject answer = Newtonsoft.Json.Linq.JObject.Parse(r.Body);
            Assert.True((bool)answer["ok"], (string)answer["error"]);
            return answer["result"];
        }

        public Response Send(string url, string form, string contentType = "application/x-www-form-urlencoded")
        {
            return Send(url, form == null ? null : Encoding.UTF8.GetBytes(form), contentType);
        }

        public Response Send(string url, byte[] data, string contentType)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.CookieContainer = Cookies;
            req.Timeout = req.ReadWriteTimeout = 120000;
            if (data != null)
            {
                req.Method = "POST";
                req.ContentType = contentType;
                using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            HttpWebResponse resp;
            try { resp = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { resp = (HttpWebResponse)e.Response; }
            using (resp)
            using (var reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                return new Response { Status = (int)resp.StatusCode, Url = resp.ResponseUri.ToString(), Body = reader.ReadToEnd(), ContentType = resp.ContentType };
        }

        private Process Start(string file, string args, string dir, string log)
        {
            var p = new Process();
            p.StartInfo = new ProcessStartInfo(file, args)
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            if (file.StartsWith("fastcgi"))
            {
                p.StartInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
                // Error pages then name the file and line that failed.
                p.StartInfo.EnvironmentVariables["MONO_OPTIONS"] = "--debug";
            }
            var w = new StreamWriter(log, false) { AutoFlush = true };
            p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (w) w.WriteLine(e.Data); };
            p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (w) w.WriteLine(e.Data); };
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            WaitForPort(file.EndsWith("nginx") ? Port : FcgiPort, p, log);
            return p;
        }

        private static void WaitForPort(int port, Process p, string log)
        {
            for (int i = 0; i < 300; i++)
            {
                if (p.HasExited) throw new InvalidOperationException(p.StartInfo.FileName + " stopped; see " + log);
                try
                {
                    using (var c = new System.Net.Sockets.TcpClient()) { c.Connect("127.0.0.1", port); return; }
                }
                catch (System.Net.Sockets.SocketException) { Thread.Sleep(100); }
            }
            throw new TimeoutException(p.StartInfo.FileName + " does not listen on " + port + "; see " + log);
        }

        public void Dispose()
        {
            foreach (Process p in new[] { nginx, fastcgi })
            {
                if (p == null || p.HasExited) continue;
                // SIGTERM lets nginx stop its workers too.
                using (Process.Start("kill", p.Id.ToString())) { }
                if (!p.WaitForExit(10000)) p.Kill();
            }
        }

        private static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static string FindRoot()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "run.sh")) && Directory.Exists(Path.Combine(d.FullName, "src")))
                    return d.FullName;
            throw new DirectoryNotFoundException("repository root above " + AppDomain.CurrentDomain.BaseDirectory);
        }
    }

    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }
}
