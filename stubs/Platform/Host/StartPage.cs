// Stand-in for the platform's start page (Default.aspx): creates the program's Mac and lists
// every module it registers, by name, each linking its entry page; services are listed by
// name with the gateway address clients call (ServiceGateway.ashx?service=id&method=...).
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ModuleSet = BraraRia.N_MISPRO.Mac;

namespace BraraRia.Host
{
    public class StartPage : Page
    {
        protected Literal litUser;
        protected Literal litModules;

        protected void Page_Load(object sender, EventArgs e)
        {
            litUser.Text = HttpUtility.HtmlEncode(Convert.ToString(Session["UserId"]));
            ModuleSet mac;
            try
            {
                mac = ModuleSet.Current;
            }
            catch (Exception ex)
            {
                litModules.Text = "<p>The program's module set could not be created: " + HttpUtility.HtmlEncode(ex.GetBaseException().Message) + "</p>";
                return;
            }
            litModules.Text = RenderModules(mac);
        }

        /// <summary>The module list of <paramref name="mac"/> as HTML: page modules linked to their entry page
        /// (with their further pages), then the services.</summary>
        public static string RenderModules(ModuleSet mac)
        {
            var sb = new StringBuilder();
            sb.Append("<h2>").Append(HttpUtility.HtmlEncode(mac.Name)).Append("</h2>\n<table border=\"1\" cellpadding=\"3\">\n");
            sb.Append("<tr><th>Module</th><th>Id</th><th>Kind</th><th>Pages</th></tr>\n");
            foreach (ModuleSet.ModuleInfo m in mac.Modules)
            {
                if (m.EntryPage == null) continue;
                sb.Append("<tr><td><a href=\"").Append(HttpUtility.HtmlAttributeEncode(m.EntryPage)).Append("\">")
                  .Append(HttpUtility.HtmlEncode(m.Name)).Append("</a></td><td>").Append(m.UMID)
                  .Append("</td><td>").Append(HttpUtility.HtmlEncode(m.Kind)).Append("</td><td>");
                foreach (ModuleSet.ModulePage p in mac.Pages)
                {
                    if (p.UMID != m.UMID) continue;
                    sb.Append("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(p.Page)).Append("\">")
                      .Append(HttpUtility.HtmlEncode(p.Page)).Append("</a> ");
                }
                sb.Append("</td></tr>\n");
            }
            sb.Append("</table>\n<h3>Services</h3>\n<table border=\"1\" cellpadding=\"3\">\n");
            sb.Append("<tr><th>Service</th><th>Id</th><th>Kind</th><th>Type</th><th>Address</th></tr>\n");
            foreach (ModuleSet.ModuleInfo m in mac.Modules)
            {
                if (m.EntryPage != null) continue;
                sb.Append("<tr><td>").Append(HttpUtility.HtmlEncode(m.Name)).Append("</td><td>").Append(m.UMID)
                  .Append("</td><td>").Append(HttpUtility.HtmlEncode(m.Kind)).Append("</td><td>")
                  .Append(HttpUtility.HtmlEncode(m.ServiceType == null ? "" : m.ServiceType.FullName))
                  .Append("</td><td>ServiceGateway.ashx?service=").Append(m.UMID).Append("&amp;method=...</td></tr>\n");
            }
            sb.Append("</table>\n");
            return sb.ToString();
        }
    }
}
