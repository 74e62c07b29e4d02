using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using Xunit.Abstractions;
using ModuleSet = BraraRia.N_MISPRO.Mac;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// One test a job: every module the program's Mac registers, reached as a signed-in user reaches it
    /// from the start page, with the cards it opens for a new and an existing record, and every
    /// service, called through the service gateway. Modules whose code
    /// does not compile yet are listed as skipped rows.
    /// </summary>
    [Collection("Site")]
    public class JobTests
    {
        private readonly SiteFixture site;
        private readonly ITestOutputHelper output;

        public JobTests(SiteFixture site, ITestOutputHelper output)
        {
            this.site = site;
            this.output = output;
        }

        [Theory]
        [MemberData(nameof(Pages))]
        [MemberData(nameof(PendingPages), Skip = "its module set or entry page class does not compile yet, or it has no markup")]
        [MemberData(nameof(FailingPages), Skip = "fails for a reason outside the tests: see JobTests.Failing")]
        public void Page(int umid, string entry)
        {
            Assert.Contains("href=\"" + entry + "\"", site.StartPage);
            SiteFixture.Response r = site.Get(entry);
            output.WriteLine("{0} {1}: HTTP {2}\n{3}", umid, entry, r.Status, Text(r.Body));
            Assert.Equal(200, r.Status);
            Assert.EndsWith("/" + entry, new Uri(r.Url).AbsolutePath, StringComparison.OrdinalIgnoreCase);
            Assert.DoesNotContain("Server Error", r.Body);
            Assert.DoesNotContain("Exception", r.Body);
            // The page shows its own controls (those its markup declares, but grids: an empty grid shows
            // nothing), inside its form.
            Assert.Contains("<form ", r.Body);
            string[] ids = DeclaredIds(Markup(entry));
            Assert.True(ids.Length == 0 || ids.Any(id => Regex.IsMatch(r.Body, "id=\"([^\"]*_)?" + Regex.Escape(id) + "\"")),
                "none of the page's own controls is shown: " + string.Join(", ", ids));

            // A list that opens a card opens it for a new record, and (tests/data/*.sql give each such
            // list a row) for the record of its first row, as the list's own script builds the URLs.
            string newUrl = WebUtility.HtmlDecode(Regex.Match(r.Body, "name=\"__LISTNEWURL\"[^>]*value=\"([^\"]*)\"").Groups[1].Value);
            if (newUrl.Length == 0) return;
            OpenCard(newUrl);
            string keys = Keys(r);
            if (keys.Length == 0 && OpenedFrom.TryGetValue(entry, out string param))
            {
                // A list of one record's lines, opened by that record's card with its keys.
                r = site.Get(entry + "?" + param);
                keys = Keys(r);
            }
            if (keys.Length == 0)
            {
                // A list with a query form queries once the form hands on its conditions: query
                // opens the form, whose query (its defaults) comes back to the list.
                SiteFixture.Response form = site.PostBack(r, "ctl00$btnStdQuery");
                output.WriteLine("query form {0}: HTTP {1}", form.Url, form.Status);
                Assert.NotEqual(r.Url, form.Url);
                r = site.PostBack(form, "ctl00$btnStdQuery");
                output.WriteLine("list {0}: HTTP {1}\n{2}", r.Url, r.Status, Text(r.Body));
                Assert.DoesNotContain("Exception", r.Body);
                keys = Keys(r);
            }
            Assert.True(keys.Length > 0, "the list shows no row to open");
            string card = Regex.Unescape(Regex.Match(r.Body, "function OpenCardForm\\(action\\)\\{var url='([^']*)'").Groups[1].Value);
            foreach (string action in new[] { "Edit", "View" })
                OpenCard(card + (card.Contains("?") ? "&" : "?") + keys + "&_action=" + action + "&UMID=" + umid);
        }

        private static string Keys(SiteFixture.Response list)
        {
            return WebUtility.HtmlDecode(Regex.Match(list.Body, "data-keys=\"([^\"]*)\"").Groups[1].Value);
        }

        private void OpenCard(string url)
        {
            SiteFixture.Response c = site.Get(url);
            output.WriteLine("{0}: HTTP {1}\n{2}", url, c.Status, Text(c.Body));
            Assert.Equal(200, c.Status);
            Assert.DoesNotContain("Server Error", c.Body);
            Assert.DoesNotContain("Exception", c.Body);
            Assert.DoesNotContain("记录不存在或已被删除", c.Body);
            Assert.Contains("<form ", c.Body);
        }

        [Theory]
        [MemberData(nameof(Services))]
        [MemberData(nameof(PendingServices), Skip = "the module set does not compile yet")]
        public void Service(int umid, string method, string args)
        {
            Assert.Contains("ServiceGateway.ashx?service=" + umid + "&amp;", site.StartPage);
            SiteFixture.Response r = site.Send(site.BaseUrl + "ServiceGateway.ashx?service=" + umid + "&method=" + method, args, "application/json");
            output.WriteLine("{0} {1}: HTTP {2}\n{3}", umid, method, r.Status, r.Body);
            JObject answer = JObject.Parse(r.Body);
            Assert.Equal(200, r.Status);
            Assert.True((bool)answer["ok"], (string)answer["error"]);
            // Services that catch their own failure answer Success = false with the message.
            if (answer["result"] is JObject result && result["Success"] != null)
                Assert.True((bool)result["Success"], (string)result["ErrorMessage"]);
        }

        /// <summary>The call each service is reached with: a method it has, with arguments.</summary>
        private static readonly Dictionary<string, (string Method, string Args)> ServiceCalls = new Dictionary<string, (string, string)>
        {
            ["XSBJCXService"] = ("GetCPYTInfoList", "{}"),
            ["XSBJBJService"] = ("GetBJFLlist", "{}"),
            ["XSYBJSPService"] = ("OnNewRecorder", "{}"),
            ["QuoteAttachmentService"] = ("GetIFJXXList", "{\"iNUM\":1,\"iRec\":20}"),
            ["CLYLZDSQService"] = ("GetWCLYLZDSQList", "{\"iNUM\":1,\"iRec\":20}"),
            ["XSDDSCBJDService"] = ("DelteXLXSBJD", "{\"sBJDID\":\"NONE\"}"),
            ["XSHTSCBJDService"] = ("DelteXLXSBJD", "{\"sBJDID\":\"NONE\"}"),
            ["XSHTKHJGJSService"] = ("CreateXLXSBJD", "{\"sJJDID\":\"HTT01\",\"sRQ\":\"2026-12-13\",\"fTJ\":72000,\"fLJ\":20000,\"sUserID\":\"ADMIN\"}"),
            ["XSJGBTJService"] = ("AsyncDoJGBTJ", "{\"objJGB\":{\"JGBID\":\"0\",\"DetailNo\":\"0\",\"AdjustSource\":\"C\"}}"),
            ["FWMSMService"] = ("GetFWMYZList", "{\"Key\":\"NONE\"}"),
        };

        /// <summary>Lists that show the lines of one record, with the parameters that record's card
        /// opens them with (the record is in tests/data).</summary>
        private static readonly Dictionary<string, string> OpenedFrom = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // XLBJDInfo's reel-fee factor (PFJE).
            ["BJPF_FDList.aspx"] = "p.BJDID=SABJD00001&p.BJFLID=SA01&p.YZID=&p.YZMC=&p.XTCPBJYZ=N",
        };

        /// <summary>Built pages that fail at run time for a reason outside the tests (markup, data, settings).</summary>
        private static readonly Dictionary<string, string> Failing = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
        };

        public static IEnumerable<object[]> Pages() { return PageModules(true).Where(r => !Failing.ContainsKey((string)r[1])); }
        public static IEnumerable<object[]> PendingPages() { return PageModules(false); }
        public static IEnumerable<object[]> FailingPages() { return PageModules(true).Where(r => Failing.ContainsKey((string)r[1])); }

        public static IEnumerable<object[]> Services()
        {
            ModuleSet mac = Program();
            if (mac == null) yield break;
            foreach (ModuleSet.ModuleInfo m in mac.Modules.Where(m => m.ServiceType != null))
            {
                (string method, string args) = ServiceCalls.TryGetValue(m.ServiceType.Name, out var c) ? c : ("(no call chosen)", "{}");
                yield return new object[] { m.UMID, method, args };
            }
        }

        public static IEnumerable<object[]> PendingServices()
        {
            if (Program() == null) yield return new object[] { 0, "Mac.cs", "" };
        }

        /// <summary>The page modules of the program's Mac whose entry page class is built (or is not).</summary>
        private static IEnumerable<object[]> PageModules(bool built)
        {
            ModuleSet mac = Program();
            if (mac == null)
            {
                if (!built) yield return new object[] { 0, "Mac.cs" };
                yield break;
            }
            foreach (ModuleSet.ModuleInfo m in mac.Modules.Where(m => m.EntryPage != null))
                if (EntryClassBuilt(m.EntryPage) == built)
                    yield return new object[] { m.UMID, m.EntryPage };
        }

        private static ModuleSet Program()
        {
            Type t = Type.GetType(ModuleSet.ProgramMacType, false);
            return t == null ? null : (ModuleSet)Activator.CreateInstance(t);
        }

        private static bool EntryClassBuilt(string entry)
        {
            string markup = Markup(entry);
            if (markup == null) return false;
            string cls = Regex.Match(markup, "Inherits=\"([^\"]+)\"", RegexOptions.IgnoreCase).Groups[1].Value;
            // A class of several files is built only in part while some of its files are pending: it is a
            // page only once the file that names its base class compiles.
            Type t = Assembly.Load("BraraRia.CableSalesQuote").GetType(cls) ?? typeof(ModuleSet).Assembly.GetType(cls);
            return t != null && typeof(System.Web.UI.Page).IsAssignableFrom(t);
        }

        /// <summary>The page's .aspx markup in src/ (names as the web server finds them: any case).</summary>
        private static string Markup(string entry)
        {
            string dir = Path.Combine(SiteFixture.Root, "src");
            string file = Directory.GetFiles(dir, "*.aspx").FirstOrDefault(f => string.Equals(Path.GetFileName(f), entry, StringComparison.OrdinalIgnoreCase));
            return file == null ? null : File.ReadAllText(file);
        }

        /// <summary>The page's text without markup, styles and scripts: what an error page says.</summary>
        private static string Text(string html)
        {
            string t = Regex.Replace(html, "<(style|script)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            t = Regex.Replace(System.Net.WebUtility.HtmlDecode(Regex.Replace(t, "<[^>]+>", " ")), "\\s+", " ").Trim();
            return t.Length > 1500 ? t.Substring(0, 1500) : t;
        }

        private static string[] DeclaredIds(string markup)
        {
            return Regex.Matches(markup, "<(?!asp:Content\\b)[a-z0-9]+:(?![a-z0-9]*Grid)[a-z0-9]+\\b[^>]*\\bID=\"([^\"]+)\"", RegexOptions.IgnoreCase)
                .Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
        }
    }
}
