// Stand-in for the platform's mail viewer (~/Components/N_MAIL/JSMAILVIEW.aspx, module 100232002),
// opened with the mail's AFID (p.AFID): shows that mail of table AFFAIR
// (kept there by CMISproSystemOperation.SendMail2) with its sender, time, recipients, copies,
// title and content.
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.N_MAIL
{
    public class MailViewPage : System.Web.UI.Page
    {
        protected Literal litFrom, litTime, litTo, litCopy, litTitle, litContent;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select AFFROMUSRID, AFFROMTIME, AFTOUSERS, AFCOPYFOR, AFTITLE, AFCONTENT from AFFAIR where AFID = :pAFID");
            sql.ParamByName("pAFID").Value = CMISproConvert.StrToInt(TPageParams.FromQueryString(Request.QueryString).GetRTrimString("AFID"));
            DataTable t = db.OpenDataSet(sql).Tables[0];
            if (t.Rows.Count == 0)
            {
                litTitle.Text = "邮件不存在！";
                return;
            }
            DataRow r = t.Rows[0];
            string from = r["AFFROMUSRID"].ToString().Trim();
            User u = UserUtils.GetUser(from);
            litFrom.Text = HttpUtility.HtmlEncode(u == null ? from : u.Name + "<" + from + ">");
            litTime.Text = HttpUtility.HtmlEncode(Convert.ToDateTime(r["AFFROMTIME"]).ToString("yyyy-MM-dd HH:mm:ss"));
            litTo.Text = HttpUtility.HtmlEncode(r["AFTOUSERS"].ToString().Trim());
            litCopy.Text = HttpUtility.HtmlEncode(r["AFCOPYFOR"].ToString().Trim());
            litTitle.Text = HttpUtility.HtmlEncode(r["AFTITLE"].ToString().Trim());
            litContent.Text = r["AFCONTENT"].ToString();
        }
    }
}
