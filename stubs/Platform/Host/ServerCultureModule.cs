// Stand-in for the server's regional settings: the program is run on a Chinese server (culture
// zh-CN, short date yyyy-MM-dd), and its pages write DateTime.ToShortDateString() into SQL text.
// A host setting, not program logic: each request runs in the culture Web.config names
// (<globalization culture="zh-CN">) with the short date pattern such a server shows; pages are
// served with their charset (utf-8).
using System.Globalization;
using System.Threading;
using System.Web;

namespace BraraRia.Host
{
    public class ServerCultureModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.PreRequestHandlerExecute += (sender, e) =>
            {
                CultureInfo c = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                c.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
                Thread.CurrentThread.CurrentCulture = c;
                // Pages are written in UTF-8 (globalization responseEncoding) and say so, also
                // those without a master page's meta tag.
                HttpContext context = ((HttpApplication)sender).Context;
                if (context.Handler is System.Web.UI.Page) context.Response.Charset = "utf-8";
            };
        }

        public void Dispose() { }
    }
}
