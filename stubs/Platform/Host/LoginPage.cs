// Stand-in for the platform's sign-in: Login.aspx lists the users of table SYSUSER (no
// password); choosing one sets Session["UserId"], and every request of that session runs as
// that user. SignInModule sends .aspx requests of a session nobody signed in to Login.aspx.
using System;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using Npgsql;

namespace BraraRia.Host
{
    public class LoginPage : Page
    {
        protected Literal litUsers;

        protected void Page_Load(object sender, EventArgs e)
        {
            string chosen = Request.Form["UserId"];
            using (var conn = new NpgsqlConnection(TDatabase.ResolveConnectionString()))
            {
                conn.Open();
                if (!string.IsNullOrEmpty(chosen))
                {
                    using (var cmd = new NpgsqlCommand("select 1 from SYSUSER where SYSUSER_USERID = @id", conn))
                    {
                        cmd.Parameters.AddWithValue("id", chosen);
                        if (cmd.ExecuteScalar() != null)
                        {
                            Session["UserId"] = chosen;
                            string back = Request.QueryString["ReturnUrl"];
                            if (string.IsNullOrEmpty(back) || !back.StartsWith("/") || back.StartsWith("//"))
                                back = "Default.aspx";
                            Response.Redirect(back, false);
                            Context.ApplicationInstance.CompleteRequest();
                            return;
                        }
                    }
                }
                var sb = new StringBuilder();
                using (var cmd = new NpgsqlCommand("select SYSUSER_USERID, SYSUSER_USERNAME from SYSUSER order by SYSUSER_USERID", conn))
                using (var rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        string id = rd.GetString(0);
                        string name = rd.IsDBNull(1) ? "" : rd.GetString(1);
                        sb.Append("<li><button type=\"submit\" name=\"UserId\" value=\"").Append(HttpUtility.HtmlAttributeEncode(id)).Append("\">")
                          .Append(HttpUtility.HtmlEncode(id + " " + name)).Append("</button></li>\n");
                    }
                }
                litUsers.Text = sb.ToString();
            }
        }
    }

    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.PostAcquireRequestState += (sender, e) =>
            {
                HttpContext ctx = ((HttpApplication)sender).Context;
                string path = ctx.Request.AppRelativeCurrentExecutionFilePath ?? "";
                if (!path.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase)) return;
                if (path.Equals("~/Login.aspx", StringComparison.OrdinalIgnoreCase)) return;
                HttpSessionState session = ctx.Session;
                if (session != null && !string.IsNullOrEmpty(Convert.ToString(session["UserId"]))) return;
                ctx.Response.Redirect(VirtualPathUtility.ToAbsolute("~/Login.aspx") + "?ReturnUrl=" + HttpUtility.UrlEncode(ctx.Request.RawUrl), false);
                ctx.ApplicationInstance.CompleteRequest();
            };
        }

        public void Dispose() { }
    }
}
