// Stand-in for the platform's staff picker page (~/N_PUBLIC/SelectStaff.aspx), opened by
// StaffDirectory.OpenSelectRYBMDialog: lists the staff of RSRYJBXX (filtered by number or name)
// and writes the chosen person into the opener's fields.
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_PUBLIC
{
    public class SelectStaffPage : System.Web.UI.Page
    {
        protected TextBox txtFilter;
        protected Literal litRows;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select RSRYJBXX_RYID, RSRYJBXX_GH, RSRYJBXX_RYMC, RSRYJBXX_RZBM from RSRYJBXX where 1=1");
            if (Request.QueryString["active"] == "1") sql.Add("and isnull(RSRYJBXX_TYBZ,'N')<>'Y'");
            if (txtFilter.Text.Trim().Length > 0)
            {
                sql.Add("and (RSRYJBXX_GH like :pLIKE or RSRYJBXX_RYMC like :pLIKE)");
                sql.ParamByName("pLIKE").Value = "%" + txtFilter.Text.Trim() + "%";
            }
            sql.Add("order by RSRYJBXX_GH");
            StringBuilder sb = new StringBuilder();
            foreach (DataRow r in db.OpenDataSet(sql).Tables[0].Rows)
            {
                string ryid = r[0].ToString().Trim(), gh = r[1].ToString().Trim(), name = r[2].ToString().Trim();
                string call = "pick(" + Js(ryid) + "," + Js(gh) + "," + Js(name) + ")";
                sb.Append("<tr style=\"cursor:pointer\" onclick=\"").Append(HttpUtility.HtmlAttributeEncode(call)).Append("\"><td>")
                  .Append(HttpUtility.HtmlEncode(gh)).Append("</td><td>").Append(HttpUtility.HtmlEncode(name)).Append("</td><td>")
                  .Append(HttpUtility.HtmlEncode(r[3].ToString().Trim())).Append("</td></tr>");
            }
            litRows.Text = sb.ToString();
            string script = "function pick(ryid,gh,name){var o=window.opener&&window.opener.document;if(!o){window.close();return;}"
                + "function set(id,v){if(!id)return;var el=o.getElementById(id);if(el)el.value=v;}"
                + "set(" + Js(Request.QueryString["ryid"]) + ",ryid);set(" + Js(Request.QueryString["gh"]) + ",gh);"
                + "set(" + Js(Request.QueryString["name"]) + ",name);set(" + Js(Request.QueryString["text"]) + ",name);window.close();}";
            ClientScript.RegisterClientScriptBlock(typeof(SelectStaffPage), "pick", script, true);
        }

        private static string Js(string s) => HttpUtility.JavaScriptStringEncode(s ?? "", true);
    }
}
