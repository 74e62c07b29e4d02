// Stand-in for the platform's file controls (BraraRia.N_CONTROL): the upload box whose posted file is
// saved on the server (FilePath) for the page to read, and the attachment list of a document group.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using WC = System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    /// <summary>
    /// A file upload. The file posted with the form is saved once (to the temporary folder, or the
    /// site's App_Data/Upload for the kinds that keep files) and its path is kept across postbacks as
    /// FilePath; a file whose extension is not in Filter is refused and FilePath stays "".
    /// </summary>
    public class gtAsyncFileUpload : WC.FileUpload
    {
        /// <summary>Where a posted file is kept.</summary>
        public enum DFileSaveType
        {
            Temp = 0,
            AppRoot = 1,
        }

        public DFileSaveType FileSaveType
        {
            get { return (DFileSaveType)(ViewState["FileSaveType"] ?? DFileSaveType.Temp); }
            set { ViewState["FileSaveType"] = value; }
        }

        /// <summary>Allowed extensions without the dot, comma separated ("XLS,XLSX"); empty allows any.</summary>
        public string Filter
        {
            get { return (string)ViewState["Filter"] ?? ""; }
            set { ViewState["Filter"] = value; }
        }

        /// <summary>The saved file's full path on the server, "" when none was taken.</summary>
        public string FilePath
        {
            get { TakePostedFile(); return (string)ViewState["FilePath"] ?? ""; }
        }

        /// <summary>The name of the posted file as the user had it.</summary>
        public new string FileName
        {
            get { TakePostedFile(); return (string)ViewState["FileName"] ?? ""; }
        }

        private bool taken;

        private void TakePostedFile()
        {
            if (taken || Context == null) return;
            taken = true;
            HttpPostedFile posted = Context.Request.Files[UniqueID];
            if (posted == null || posted.ContentLength == 0 || string.IsNullOrEmpty(posted.FileName)) return;
            string name = System.IO.Path.GetFileName(posted.FileName.Replace('\\', '/'));
            if (!Allowed(name, Filter)) return;
            string folder = FileSaveType == DFileSaveType.AppRoot
                ? Context.Server.MapPath("~/App_Data/Upload")
                : System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cablequote-upload");
            Directory.CreateDirectory(folder);
            string path = System.IO.Path.Combine(folder, Guid.NewGuid().ToString("N") + "_" + name);
            posted.SaveAs(path);
            ViewState["FilePath"] = path;
            ViewState["FileName"] = name;
        }

        internal static bool Allowed(string fileName, string filter)
        {
            if (string.IsNullOrWhiteSpace(filter)) return true;
            string ext = System.IO.Path.GetExtension(fileName ?? "").TrimStart('.');
            return filter.Split(',', ';', '|').Select(f => f.Trim().TrimStart('*').TrimStart('.'))
                .Any(f => f.Equals(ext, StringComparison.OrdinalIgnoreCase));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Page != null && Page.IsPostBack) TakePostedFile();
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (Filter != "")
                writer.AddAttribute("accept", string.Join(",", Filter.Split(',').Select(f => "." + f.Trim().ToLowerInvariant())));
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>
    /// The attachments of a document group: an upload box and the list of the group's files, kept
    /// in the platform's document service (BraraRia.N_MODEL.Dialog.AttachListGroup, whose assembly
    /// builds on this one, called by name).
    /// </summary>
    public class gtAttachList : WC.Panel, INamingContainer
    {
        private static readonly Type Docs = Type.GetType("BraraRia.N_MODEL.Dialog.AttachListGroup, BraraRia.Platform", true);
        private WC.FileUpload upload;
        private WC.Button add;

        public double DocGroupId
        {
            get { return (double)(ViewState["DocGroupId"] ?? 0d); }
            set { ViewState["DocGroupId"] = value; }
        }

        /// <summary>The work table's field that holds the document group id.</summary>
        public string DocGroupField
        {
            get { return (string)ViewState["DocGroupField"] ?? ""; }
            set { ViewState["DocGroupField"] = value; }
        }

        /// <summary>The condition that picks the work table's row of this group.</summary>
        public string UpdCondition
        {
            get { return (string)ViewState["UpdCondition"] ?? ""; }
            set { ViewState["UpdCondition"] = value; }
        }

        public string WorkTableName
        {
            get { return (string)ViewState["WorkTableName"] ?? ""; }
            set { ViewState["WorkTableName"] = value; }
        }

        /// <summary>No upload is offered when true.</summary>
        public bool ReadOnly
        {
            get { return (bool)(ViewState["ReadOnly"] ?? false); }
            set { ViewState["ReadOnly"] = value; }
        }

        /// <summary>The group holds one file at most: a new upload replaces it.</summary>
        public bool OneAttach
        {
            get { return (bool)(ViewState["OneAttach"] ?? false); }
            set { ViewState["OneAttach"] = value; }
        }

        /// <summary>Shows the choice of attaching files from the document library.</summary>
        public bool AddAttachFromDocsVisible
        {
            get { return (bool)(ViewState["AddAttachFromDocsVisible"] ?? true); }
            set { ViewState["AddAttachFromDocsVisible"] = value; }
        }

        /// <summary>The upload and its button are there before the postback's click is raised.</summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            upload = new WC.FileUpload { ID = "file" };
            add = new WC.Button { ID = "add", Text = "添加附件" };
            add.Click += (s, e) =>
            {
                if (ReadOnly || !upload.HasFile) return;
                Docs.GetMethod("AddFile").Invoke(null, new object[] { this, upload.PostedFile.InputStream, System.IO.Path.GetFileName(upload.FileName.Replace('\\', '/')) });
            };
            Controls.Add(upload);
            Controls.Add(add);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            EnsureChildControls();
            writer.Write("<ul class=\"attachList\">");
            foreach (string file in (string[])Docs.GetMethod("FileNames").Invoke(null, new object[] { DocGroupId }))
                writer.Write("<li>" + HttpUtility.HtmlEncode(file) + "</li>");
            writer.Write("</ul>");
            if (ReadOnly) return;
            upload.RenderControl(writer);
            add.RenderControl(writer);
        }
    }
}
