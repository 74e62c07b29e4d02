// Stand-in for the platform's attachment dialog: TAttachDocDlg opens the attachment window
// (~/N_PUBLIC/AttachList.aspx, AttachListPage) on a document group of the document service; the
// window lists, adds, downloads and deletes the group's files and writes the group id and the
// file count back into the bill's row (WorkTableName, UpdCondition) and the opener's controls.
// AttachDocDlg gives the download script of one file and the symmetric cipher of short texts.
// AttachListGroup keeps the files of a page's attachment list (gtAttachList) in its group.
// The dialog's settings and the downloads a page offers stay in the session: the window's
// address carries only a token.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using Docs = BraraRia.N_MISPRO.MISPROAS;

namespace BraraRia.N_MODEL.Dialog
{
    /// <summary>What the attachment window works on.</summary>
    [Serializable]
    public class TAttachDocDlg
    {
        /// <summary>The bill's table and the row (a condition on it) whose group id and file count the window keeps.</summary>
        public string WorkTableName { get; set; } = "";
        public string UpdCondition { get; set; } = "";
        /// <summary>The row's group id column (default WorkTableName_DOCGRPID) and count column (default WorkTableName_FJS).</summary>
        public string GRPIDFieldName { get; set; } = "";
        public string FJSFieldName { get; set; } = "";
        /// <summary>The group (0: the row's group, or a new one with the first file).</summary>
        public double GRPID { get; set; }
        /// <summary>Letters of what the user may do: I or U add, D delete (empty: everything).</summary>
        public string Permission { get; set; } = "";
        /// <summary>The opener's controls that get the group id and the file count.</summary>
        public string GRPIDComponentName { get; set; } = "";
        public string FJSComponentName { get; set; } = "";
        /// <summary>File types offered for upload ("*.doc;*.pdf").</summary>
        public string Filter { get; set; } = "";
        /// <summary>Whether the window fills the opener's controls itself.</summary>
        public bool AutoFillData { get; set; } = true;
        /// <summary>Whether the table is in the work database (every database name maps to one database here).</summary>
        public bool IsWorkDB { get; set; } = true;

        /// <summary>The control whose click opens the window (its page runs the opening script).</summary>
        [NonSerialized] private System.Web.UI.Control _control;
        public System.Web.UI.Control control { get { return _control; } set { _control = value; } }

        internal const string SessionPrefix = "__attdlg_";

        /// <summary>Opens the attachment window.</summary>
        public void Invoke()
        {
            HttpContext ctx = HttpContext.Current;
            string token = Guid.NewGuid().ToString("N");
            ctx.Session[SessionPrefix + token] = this;
            string url = VirtualPathUtility.ToAbsolute(BraraRia.N_MODEL.Page.PageBase.AttachPage) + "?dlg=" + token;
            System.Web.UI.Page page = _control != null && _control.Page != null ? _control.Page : ctx.Handler as System.Web.UI.Page;
            page.ClientScript.RegisterStartupScript(typeof(TAttachDocDlg), "att" + token,
                "window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','_blank','width=720,height=480,resizable=yes,scrollbars=yes');", true);
        }

        internal bool May(char what)
        {
            return string.IsNullOrEmpty(Permission) || Permission.IndexOf(what) >= 0;
        }
    }

    public static class AttachDocDlg
    {
        internal const string DownloadPrefix = "__attdl_";

        /// <summary>The script that downloads file docId (named fileName, type fileExt) of the
        /// document service; the file is offered to this session only.</summary>
        public static string EncryptDownLoadAttachmentScript(string workTableName, string updCondition, string docId, string fileId,
            string fileName, string fileExt, bool byClient, bool openDirect)
        {
            HttpContext ctx = HttpContext.Current;
            string token = Guid.NewGuid().ToString("N");
            string name = fileName ?? "";
            string ext = (fileExt ?? "").Trim().TrimStart('.');
            if (ext.Length > 0 && !name.EndsWith("." + ext, StringComparison.OrdinalIgnoreCase)) name += "." + ext;
            ctx.Session[DownloadPrefix + token] = (docId ?? "").Trim() + "|" + name;
            string url = VirtualPathUtility.ToAbsolute(BraraRia.N_MODEL.Page.PageBase.AttachPage) + "?dl=" + token;
            return "window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','_blank');";
        }

        /// <summary>Enciphers text with key (AES, a fresh IV before the cipher text, Base64).</summary>
        public static string EncryptString(string text, string key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = KeyOf(key);
                aes.GenerateIV();
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                        cs.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>Deciphers what EncryptString gave for the same key; a wrong key or text throws.</summary>
        public static string DecryptString(string text, string key)
        {
            byte[] all = Convert.FromBase64String(text ?? "");
            using (Aes aes = Aes.Create())
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                if (all.Length < iv.Length) throw new CryptographicException("cipher text too short");
                Array.Copy(all, iv, iv.Length);
                aes.Key = KeyOf(key);
                aes.IV = iv;
                using (ICryptoTransform d = aes.CreateDecryptor())
                {
                    byte[] plain = d.TransformFinalBlock(all, iv.Length, all.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static byte[] KeyOf(string key)
        {
            using (SHA256 sha = SHA256.Create()) return sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
        }
    }

    /// <summary>The document group of a page's attachment list (gtAttachList calls it by name).</summary>
    public static class AttachListGroup
    {
        /// <summary>Adds a file to the list's group (OneAttach: in place of its files). A list with no
        /// group gets a new one, whose id goes into the work table's DocGroupField on the row
        /// UpdCondition picks and into the card's control of that column.</summary>
        public static void AddFile(gtAttachList list, Stream stream, string fileName)
        {
            if (list.OneAttach && list.DocGroupId != 0) Docs.FileService.DeleteGroup(list.DocGroupId);
            double group = Docs.FileService.AddFile(stream, fileName, list.DocGroupId).GroupId;
            if (group == list.DocGroupId) return;
            list.DocGroupId = group;
            if (list.WorkTableName.Length > 0 && list.DocGroupField.Length > 0 && list.UpdCondition.Trim().Length > 0)
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("update " + list.WorkTableName + " set " + list.DocGroupField + " = :pGRP where " + list.UpdCondition);
                sql.ParamByName("pGRP").Value = group;
                db.ExecSQL(sql);
            }
            SingleCardBase card = list.Page as SingleCardBase;
            EntityColumn col = card != null && card.CurEntity != null ? card.CurEntity.ColumnByField(list.DocGroupField) : null;
            if (col != null) EntityValues.SetControlText(EntityValues.FindControlDeep(card, col.CtrlName), group.ToString("0"));
        }

        /// <summary>The names of the group's files.</summary>
        public static string[] FileNames(double group)
        {
            return group == 0 ? new string[0] : Docs.FileService.GetFilesInfo(group).Select(f => f.FileName).ToArray();
        }
    }

    /// <summary>The attachment window (~/N_PUBLIC/AttachList.aspx).</summary>
    public class AttachListPage : System.Web.UI.Page
    {
        protected Literal litRows;
        protected FileUpload fupFile;
        protected Button btnUpload;
        protected Literal litMessage;

        private TAttachDocDlg _dlg;
        private string _token;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Request.QueryString["dl"] != null) { Download(Request.QueryString["dl"]); return; }
            _token = Request.QueryString["dlg"] ?? "";
            _dlg = Session[TAttachDocDlg.SessionPrefix + _token] as TAttachDocDlg;
            if (_dlg == null) { litMessage.Text = "附件窗口已失效，请重新打开。"; btnUpload.Visible = fupFile.Visible = false; return; }
            if (_dlg.GRPID == 0) _dlg.GRPID = StoredGroup();
            btnUpload.Visible = fupFile.Visible = _dlg.May('I') || _dlg.May('U');
            if (_dlg.Filter.Length > 0)
                fupFile.Attributes["accept"] = string.Join(",", Array.ConvertAll(_dlg.Filter.Split(new[] { ';', ',', '|' }, StringSplitOptions.RemoveEmptyEntries),
                    f => f.Trim().TrimStart('*')));

            bool changed = false;
            if (IsPostBack && fupFile.HasFile && btnUpload.Visible)
            {
                Docs.DocFileInfo f = Docs.FileService.AddFile(fupFile.PostedFile.InputStream, Path.GetFileName(fupFile.FileName), _dlg.GRPID);
                _dlg.GRPID = f.GroupId;
                changed = true;
            }
            double del;
            if (IsPostBack && _dlg.May('D') && double.TryParse(Request.Form["__attdel"], out del) && _dlg.GRPID != 0)
            {
                Docs.FileService.DeleteFile(_dlg.GRPID, del);
                changed = true;
            }
            Docs.DocFileInfo[] files = _dlg.GRPID == 0 ? new Docs.DocFileInfo[0] : Docs.FileService.GetFilesInfoOnlyAttach(_dlg.GRPID);
            if (changed) WriteBack(files.Length);
            ListFiles(files);
        }

        private string GroupField { get { return _dlg.GRPIDFieldName.Length > 0 ? _dlg.GRPIDFieldName : _dlg.WorkTableName + "_DOCGRPID"; } }
        private string CountField { get { return _dlg.FJSFieldName.Length > 0 ? _dlg.FJSFieldName : _dlg.WorkTableName + "_FJS"; } }

        private static TDatabase Db { get { return TContextDatabases.GetDatabase("DBERP"); } }

        /// <summary>The group id the bill's row keeps, 0 when none.</summary>
        private double StoredGroup()
        {
            if (_dlg.WorkTableName.Length == 0 || _dlg.UpdCondition.Trim().Length == 0 || ColumnType(GroupField) == null) return 0;
            object v = Db.ExecScalar("select " + GroupField + " from " + _dlg.WorkTableName + " where " + _dlg.UpdCondition);
            double g;
            return v != null && double.TryParse(v.ToString().Trim(), out g) ? g : 0;
        }

        /// <summary>The data type of a column of the bill's table, null when it has no such column.</summary>
        private string ColumnType(string column)
        {
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("select data_type from information_schema.columns where table_name = :pT and column_name = :pC");
            sql.ParamByName("pT").Value = _dlg.WorkTableName.ToLowerInvariant();
            sql.ParamByName("pC").Value = column.ToLowerInvariant();
            object t = Db.ExecScalar(sql);
            return t == null ? null : t.ToString();
        }

        private static object Typed(string type, double value)
        {
            return type.Contains("char") || type == "text" ? (object)value.ToString("0", System.Globalization.CultureInfo.InvariantCulture) : value;
        }

        /// <summary>Writes the group id and file count into the bill's row and the opener's controls.</summary>
        private void WriteBack(int count)
        {
            if (_dlg.WorkTableName.Length > 0 && _dlg.UpdCondition.Trim().Length > 0)
            {
                string gType = ColumnType(GroupField), cType = ColumnType(CountField);
                SqlBuilder sql = new SqlBuilder(Db);
                string set = "";
                if (gType != null) { set = GroupField + " = :pGRP"; sql.ParamByName("pGRP").Value = Typed(gType, _dlg.GRPID); }
                if (cType != null) { set += (set.Length > 0 ? ", " : "") + CountField + " = :pFJS"; sql.ParamByName("pFJS").Value = Typed(cType, count); }
                if (set.Length > 0)
                {
                    sql.Add("update " + _dlg.WorkTableName + " set " + set + " where " + _dlg.UpdCondition);
                    Db.ExecSQL(sql);
                }
            }
            if (!_dlg.AutoFillData) return;
            string js = "if(window.opener&&!window.opener.closed){var d=window.opener.document;function set(id,v){if(!id)return;var el=d.getElementById(id);if(el){if('value' in el)el.value=v;else el.innerText=v;}}"
                + "set(" + Js(_dlg.GRPIDComponentName) + "," + Js(_dlg.GRPID.ToString("0", System.Globalization.CultureInfo.InvariantCulture)) + ");"
                + "set(" + Js(_dlg.FJSComponentName) + "," + Js(count.ToString()) + ");}";
            ClientScript.RegisterStartupScript(typeof(AttachListPage), "back", js, true);
        }

        private void ListFiles(Docs.DocFileInfo[] files)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Docs.DocFileInfo f in files)
            {
                string dl = AttachDocDlg.EncryptDownLoadAttachmentScript("", "", f.FileId.ToString("0", System.Globalization.CultureInfo.InvariantCulture), "0", f.FileName, "", false, false);
                sb.Append("<tr><td><a href=\"javascript:void(0)\" onclick=\"").Append(HttpUtility.HtmlAttributeEncode(dl)).Append("\">")
                  .Append(HttpUtility.HtmlEncode(f.FileName)).Append("</a></td><td>").Append(f.FileSize).Append("</td><td>")
                  .Append(HttpUtility.HtmlEncode(f.WHR)).Append("</td><td>").Append(f.WHSJ.ToString("yyyy-MM-dd HH:mm")).Append("</td><td>");
                if (_dlg.May('D'))
                    sb.Append("<button type=\"submit\" name=\"__attdel\" value=\"").Append(f.FileId.ToString("0", System.Globalization.CultureInfo.InvariantCulture))
                      .Append("\" onclick=\"return confirm('删除该附件？');\">删除</button>");
                sb.Append("</td></tr>");
            }
            litRows.Text = sb.ToString();
        }

        /// <summary>Sends a file a page of this session offered for download.</summary>
        private void Download(string token)
        {
            string entry = Session[AttachDocDlg.DownloadPrefix + token] as string;
            double fileId;
            if (entry == null || !double.TryParse(entry.Split('|')[0], out fileId)) { Response.StatusCode = 404; _sent = true; Context.ApplicationInstance.CompleteRequest(); return; }
            string name = entry.Substring(entry.IndexOf('|') + 1);
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("Content-Disposition", "attachment; filename*=UTF-8''" + Uri.EscapeDataString(name.Length > 0 ? name : "file"));
            Docs.FileService.GetFile(fileId, Response.OutputStream);
            Response.Flush();
            Context.ApplicationInstance.CompleteRequest();
            _sent = true;
        }
        private bool _sent;

        protected override void Render(HtmlTextWriter writer)
        {
            if (!_sent) base.Render(writer);
        }

        private static string Js(string s) { return HttpUtility.JavaScriptStringEncode(s ?? "", true); }
    }
}
