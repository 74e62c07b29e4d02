// Stand-in for the platform's report style window (N_MODEL/Dialog/BBYS_YSSJ.aspx), opened by the
// lists' 按复制内容导入 with the layout and what to do on saving as parameters:
//   sRun  script setting ActiveXBBForBBYS.EncodedReport (the layout: XML, zlib, Base64)
//   Save  the script of the window's OnSave event, which posts ActiveXBBForBBYS.EncodedReport
//         back to the list (Sys.Net.WebRequest to '../../components/N_x/List.aspx'), clicks the
//         list's refresh button and closes the window (top._GT_CURRENT.owner)
//   FormTitle the window's title.
// The rows pasted here (tab separated, as a sheet copies them) become the layout's cells from its
// second row on (column 1 first); saving runs the OnSave script with that layout. Its addresses
// from the program's folders go to the page of that name at the site root.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;

namespace BraraRia.N_MODEL.Dialog
{
    public class BBYS_YSSJ : System.Web.UI.Page
    {
        protected Literal litTitle, litFormTitle, litHeader, litMessage;
        protected TextBox txtContent;
        protected Button btnSave;

        private string Param(string name) { return Request.QueryString["x." + name] ?? Request.QueryString["p." + name] ?? ""; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            litTitle.Text = litFormTitle.Text = HttpUtility.HtmlEncode(Param("FormTitle").Length > 0 ? Param("FormTitle") : Request.QueryString["_title"] ?? "");
            XmlDocument layout = Layout();
            if (layout == null) { litMessage.Text = "没有报表样式。"; btnSave.Visible = false; return; }
            litHeader.Text = string.Concat(Cells(layout).Where(c => Attr(c, "Row") == "1")
                .Select(c => "<th>" + HttpUtility.HtmlEncode(Attr(c, "Value")) + "</th>"));
            if (IsPostBack) Save(layout);
        }

        private static string Attr(XmlNode n, string name) { return n.Attributes?[name]?.Value ?? ""; }

        private static IEnumerable<XmlNode> Cells(XmlDocument layout)
        {
            return layout.SelectNodes("/Report/Cells/Style/Cell").Cast<XmlNode>();
        }

        /// <summary>The layout sRun hands to the window's report control.</summary>
        private XmlDocument Layout()
        {
            Match m = Regex.Match(Param("sRun"), @"EncodedReport\s*=\s*'([^']*)'");
            if (!m.Success) return null;
            byte[] xml = BraraRia.N_COMPRESS.ZlibCompress.DecompressBytes(Convert.FromBase64String(m.Groups[1].Value));
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(Encoding.Default.GetString(xml));
            return doc;
        }

        private void Save(XmlDocument layout)
        {
            XmlNode cells = layout.SelectSingleNode("/Report/Cells");
            XmlElement style = layout.CreateElement("Style");
            int row = 1;
            foreach (string line in (txtContent.Text ?? "").Replace("\r", "").Split('\n'))
            {
                if (line.Trim().Length == 0) continue;
                row++;
                string[] values = line.Split('\t');
                for (int c = 0; c < values.Length; c++)
                {
                    XmlElement cell = layout.CreateElement("Cell");
                    cell.SetAttribute("Row", row.ToString());
                    cell.SetAttribute("Column", (c + 1).ToString());
                    cell.SetAttribute("Value", values[c].Trim());
                    style.AppendChild(cell);
                }
            }
            if (row == 1) { litMessage.Text = "请粘贴要导入的内容！"; return; }
            cells.AppendChild(style);
            XmlElement report = (XmlElement)layout.SelectSingleNode("/Report");
            report.SetAttribute("RowCount", row.ToString());
            string encoded = Convert.ToBase64String(BraraRia.N_COMPRESS.ZlibCompress.CompressBytes(Encoding.Default.GetBytes(layout.OuterXml)));
            string onSave = Regex.Match(Param("Save"), @"<script[^>]*>(.*)</script>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value;
            // What the OnSave script reaches: the report control, the opener as owner (its refresh
            // button by the platform's id or the master's), and the request object it posts with.
            string script = "var ActiveXBBForBBYS={EncodedReport:'" + encoded + "'};"
                + "var owner=window.opener||window;"
                + "window._GT_CURRENT={owner:{document:{getElementById:function(id){var d=owner.document;"
                + "return d.getElementById(id)||d.getElementById(id.replace(/^ctl00_CPHButton_btn/,'ctl00_btnStd'))||{click:function(){}};}},"
                + "GT_MinWindow:{_close:function(){window.close();}}}};"
                + "var Sys=window.Sys||{};Sys.Net={WebRequest:function(){var u='',b='',done=[];"
                + "this.set_url=function(x){u=/^\\.\\.\\//.test(x)?'" + ResolveUrl("~/") + "'+x.split('/').pop():x;};this.set_httpVerb=function(){};"
                + "this.set_body=function(x){b=x;};this.add_completed=function(f){done.push(f);};"
                + "this.invoke=function(){var r=new XMLHttpRequest();r.open('POST',u,false);"
                + "r.setRequestHeader('Content-Type','application/x-www-form-urlencoded');r.send(b);"
                + "var ex={get_responseAvailable:function(){return r.status==200;},get_timedOut:function(){return false;},get_aborted:function(){return false;}};"
                + "for(var i=0;i<done.length;i++)done[i](ex,null);};}};"
                + onSave;
            ClientScript.RegisterStartupScript(typeof(BBYS_YSSJ), "OnSave", script, true);
        }
    }
}
