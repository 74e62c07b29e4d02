// Stand-in for the platform's page helpers of the page model: Utils (the address of a module's
// page with its parameters, and the workflow step lookups pages reach under this name) and
// CM_WorkSpace and enumUM (module numbers by name).
using System.Web;
using BraraRia.N_MISPRO;

namespace BraraRia.N_MODEL.Page
{
    public static class Utils
    {
        /// <summary>The address of module umid's page (pp.UrlPath, else the module's entry page)
        /// with pp's values URL-encoded and the module id.</summary>
        public static string GetEncodedUrl(int umid, TPageParams pp)
        {
            string path = pp.UrlPath ?? "";
            if (path.Length == 0)
            {
                Mac.ModuleInfo m = Mac.Current.Modules.Find(x => x.UMID == umid && x.EntryPage != null);
                if (m != null) path = m.EntryPage;
            }
            if (path.StartsWith("~/") && HttpRuntime.AppDomainAppVirtualPath != null) path = VirtualPathUtility.ToAbsolute(path);
            string query = pp.ToQueryString();
            return path + (path.Contains("?") ? "&" : "?") + (query.Length > 0 ? query + "&" : "") + "UMID=" + umid;
        }

        /// <summary>The standard step code of step sWPID of workflow sWFID.</summary>
        public static string WFGetBZSWID(string sWFID, string sWPID) { return BraraRia.N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID(sWFID, sWPID); }

        /// <summary>The step id of workflow sWFID with standard step code sBZSWID.</summary>
        public static string WFGetYHSWID(string sWFID, string sBZSWID) { return BraraRia.N_WORKFLOW.TWorkflow.Utils.WFGetYHSWID(sWFID, sBZSWID); }

        /// <summary>Whether a workflow of business code sWFVID is defined and in use.</summary>
        public static bool QYWFByWFVID(string sWFVID) { return BraraRia.N_WORKFLOW.TWorkflow.Utils.QYWFByWFVID(sWFVID); }
    }

    public static class CM_WorkSpace
    {
        /// <summary>Module numbers by the table they keep.</summary>
        public enum ModuleNoType
        {
            /// <summary>调价因子加点扩充表</summary>
            TJYZJDKCB = 100860130,
        }
    }

    /// <summary>Module numbers by the module's name.</summary>
    public static class enumUM
    {
        public const int 按产品目录规格调表价 = 100860164;
    }
}
