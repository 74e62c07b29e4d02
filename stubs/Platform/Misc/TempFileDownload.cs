// Stand-in for the platform's download of an exported file (N_MODEL/Dialog/TempFileDownload.ashx):
// the pages write the file into the temp folder (FileService.CombineTempPath) and open
//   TempFileDownload.ashx?TempFileName=<name in the temp folder>&FileName=<name the user gets>
// in a hidden frame; the handler sends that file as an attachment of that name.
using System;
using System.IO;
using System.Web;
using BraraRia.N_MISPRO.MISPROAS;

namespace BraraRia.N_MODEL.Dialog
{
    public class TempFileDownload : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string temp = Path.GetFileName(context.Request.QueryString["TempFileName"] ?? "");
            string path = temp.Length == 0 ? "" : FileService.CombineTempPath(temp);
            if (!File.Exists(path))
            {
                context.Response.StatusCode = 404;
                context.Response.ContentType = "text/plain";
                context.Response.Write("文件不存在：" + temp);
                return;
            }
            string name = context.Request.QueryString["FileName"];
            if (string.IsNullOrEmpty(name)) name = temp;
            context.Response.ContentType = "application/octet-stream";
            context.Response.AddHeader("Content-Disposition", "attachment; filename*=UTF-8''" + Uri.EscapeDataString(Path.GetFileName(name)));
            context.Response.TransmitFile(path);
        }
    }
}
