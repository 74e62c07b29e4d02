// Stand-in for the platform's page helpers of the page model: Utils (the address of a module's
// page with its parameters, and the workflow step lookups pages reach under this name, on the
// WFDEF/WFPROC tables of db/workflow.sql), CM_WorkSpace and enumUM (module numbers by name).
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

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

        /// <summary>The standard step code (WFPBZSWID) of step sWPID of workflow sWFID (an id or
        /// business code); the step id itself when it has none.</summary>
        public static string WFGetBZSWID(string sWFID, string sWPID)
        {
            string wpid = (sWPID ?? "").Trim();
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("select WFPBZSWID from WFPROC where WFPWFID = " + FlowOf + " and WFPWPID = :pWPID");
            sql.ParamByName("pWF").Value = (sWFID ?? "").Trim();
            sql.ParamByName("pWPID").Value = wpid;
            object code = Db.ExecScalar(sql);
            string c = code == null ? "" : code.ToString().Trim();
            return c.Length > 0 ? c : wpid;
        }

        /// <summary>The ids of the steps of workflow sWFID with standard step code sBZSWID, in
        /// step order, comma separated; the code itself when no step has it.</summary>
        public static string WFGetYHSWID(string sWFID, string sBZSWID)
        {
            string code = (sBZSWID ?? "").Trim();
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("select WFPWPID from WFPROC where WFPWFID = " + FlowOf + " and WFPBZSWID = :pCODE order by WFPXH, WFPWPID");
            sql.ParamByName("pWF").Value = (sWFID ?? "").Trim();
            sql.ParamByName("pCODE").Value = code;
            List<string> ids = new List<string>();
            foreach (DataRow r in Db.OpenDataSet(sql).Tables[0].Rows) ids.Add(r[0].ToString().Trim());
            return ids.Count > 0 ? string.Join(",", ids.ToArray()) : code;
        }

        /// <summary>Whether a workflow of business code sWFVID is defined and in use.</summary>
        public static bool QYWFByWFVID(string sWFVID)
        {
            SqlBuilder sql = new SqlBuilder(Db);
            sql.Add("select count(*) from WFDEF where WFDEF_WFVID = :pVID and coalesce(WFDEF_QY,'Y') = 'Y'");
            sql.ParamByName("pVID").Value = (sWFVID ?? "").Trim();
            return Convert.ToInt32(Db.ExecScalar(sql)) > 0;
        }

        /// <summary>The steps (WFPWPID, WFPNAME) of workflow sWFID (an id or business code) in step
        /// order; the module's flow when sWFID is empty and umid is given.</summary>
        internal static DataTable Steps(string sWFID, double umid = 0)
        {
            SqlBuilder sql = new SqlBuilder(Db);
            if ((sWFID ?? "").Trim().Length > 0)
            {
                sql.Add("select WFPWPID, WFPNAME from WFPROC where WFPWFID = " + FlowOf + " order by WFPXH, WFPWPID");
                sql.ParamByName("pWF").Value = sWFID.Trim();
            }
            else
            {
                sql.Add("select WFPWPID, WFPNAME from WFPROC where WFPMDID = :pUMID order by WFPXH, WFPWPID");
                sql.ParamByName("pUMID").Value = (int)umid;
            }
            return Db.OpenDataSet(sql).Tables[0];
        }

        /// <summary>The workflow :pWF names, by its id or else its business code.</summary>
        private const string FlowOf = "coalesce((select max(WFDEF_WFID) from WFDEF where WFDEF_WFID = :pWF), (select max(WFDEF_WFID) from WFDEF where WFDEF_WFVID = :pWF), :pWF)";

        private static TDatabase Db { get { return TContextDatabases.GetDatabase("DBERP"); } }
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
