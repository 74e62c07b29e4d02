// Stand-in for the platform's table caches (N_MISPRO.TableCache): users of SYSUSER, user rights,
// the active modules and the registered module set (from the program's Mac).
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MISPRO.TableCache
{
    /// <summary>A user row of SYSUSER.</summary>
    [Serializable]
    public class User
    {
        public string UserId { get; set; } = "";
        public string Name { get; set; } = "";
        public string RYID { get; set; } = "";
        /// <summary>Department the user belongs to (任职部门).</summary>
        public string RzBmId { get; set; } = "";
        /// <summary>Business unit of the user (使用单位).</summary>
        public string Sydwid { get; set; } = "";
        public string DbId { get; set; } = "";
    }

    public static class UserUtils
    {
        /// <summary>The user with this id, or null.</summary>
        public static User GetUser(string userId)
        {
            if (string.IsNullOrEmpty(userId)) return null;
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select SYSUSER_USERID, SYSUSER_USERNAME, SYSUSER_RYID, SYSUSER_BMID, SYSUSER_DBID from SYSUSER where SYSUSER_USERID=:pUSERID");
            sql.ParamByName("pUSERID").Value = userId.Trim();
            DataTable t = db.OpenDataSet(sql).Tables[0];
            if (t.Rows.Count == 0) return null;
            DataRow r = t.Rows[0];
            return new User
            {
                UserId = r["SYSUSER_USERID"].ToString().Trim(),
                Name = r["SYSUSER_USERNAME"].ToString().Trim(),
                RYID = r["SYSUSER_RYID"].ToString().Trim(),
                RzBmId = r["SYSUSER_BMID"].ToString().Trim(),
                Sydwid = r["SYSUSER_DBID"].ToString().Trim(),
                DbId = r["SYSUSER_DBID"].ToString().Trim(),
            };
        }
    }

    /// <summary>What a user may do in a module.</summary>
    [Serializable]
    public class UserRight
    {
        public bool Open { get; set; }
        public bool Insert { get; set; }
        public bool Update { get; set; }
        /// <summary>May change records (the same right as Update).</summary>
        public bool Edit { get => Update; set => Update = value; }
        public bool Delete { get; set; }
        public bool Check { get; set; }
        public bool Audit { get; set; }
        public bool Print { get; set; }
        public bool Export { get; set; }
    }

    public static class OpRightUtils
    {
        /// <summary>
        /// The stand-in keeps no rights table: a user of SYSUSER may do everything in an active
        /// module, anyone else nothing.
        /// </summary>
        public static UserRight GetUserRight(string userId, int umid)
        {
            bool all = DSActiveModule.IsActiveModule(umid) && UserUtils.GetUser(userId) != null;
            return new UserRight { Open = all, Insert = all, Update = all, Delete = all, Check = all, Audit = all, Print = all, Export = all };
        }
    }
}

namespace BraraRia.N_MISPRO.TableCache
{
    /// <summary>The active modules: those the program's Mac registers (AddModuleInfo / AddModulePage)
    /// and the platform's mail module, which the stand-in serves itself.</summary>
    public static class DSActiveModule
    {
        /// <summary>The platform's mail module: SendMail2 and its viewer (Components/N_MAIL/JSMAILVIEW.aspx).</summary>
        public const int MailUMID = 100232002;

        public static bool IsActiveModule(int umid)
        {
            Mac mac = Mac.Current;
            return umid == MailUMID || mac.Modules.Exists(m => m.UMID == umid) || mac.Pages.Exists(p => p.UMID == umid);
        }

        /// <summary>The active module id of a module: the module id itself when it is active, else 0.</summary>
        public static int GetAMIDByUMID(int umid) => IsActiveModule(umid) ? umid : 0;

        /// <summary>
        /// The page a workflow task of the module opens: the module's workflow page (AddModulePage
        /// kind "W"), else its entry page; "" for a module that is not registered.
        /// </summary>
        public static string getAMPageURL(int umid, string wfid)
        {
            Mac mac = Mac.Current;
            Mac.ModulePage page = mac.Pages.Find(p => p.UMID == umid && p.Kind == "W");
            if (page != null) return page.Page;
            Mac.ModuleInfo module = mac.Modules.Find(m => m.UMID == umid);
            return module?.EntryPage ?? "";
        }
    }

    /// <summary>An active module: its id, name and entry page.</summary>
    public class ActiveModule
    {
        public int UMID { get; set; }
        public string Name { get; set; } = "";
        public string EntryPage { get; set; } = "";
    }

    public static class ActiveModuleUtils
    {
        /// <summary>The module the program's Mac registers under this id, or null.</summary>
        public static ActiveModule GetActiveModule(int umid)
        {
            Mac.ModuleInfo m = Mac.Current.Modules.Find(x => x.UMID == umid);
            return m == null ? null : new ActiveModule { UMID = m.UMID, Name = m.Name ?? "", EntryPage = m.EntryPage ?? "" };
        }
    }

    public static class OrgModelUtils
    {
        /// <summary>
        /// The name a business unit gives a module ("" when it gives none; callers then take the
        /// active module's own name). The stand-in keeps no per-unit module names.
        /// </summary>
        public static string GetModuleName(string kind, string sydwid, int umid) => "";
    }

    public static class BQBMUtils
    {
        /// <summary>
        /// Custom column labels of a page code (field name to caption). The stand-in keeps no
        /// custom labels, so every page shows its own captions (an empty dictionary).
        /// </summary>
        public static Dictionary<string, string> GetBQBMDic(string pageCode) => new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>The registered module set: the program's Mac (id "N_XLXSBJ8").</summary>
    public static class DSMAC
    {
        public static bool IsRegMAC(string macId) =>
            !string.IsNullOrEmpty(macId) && string.Equals(Mac.Current.ID, macId.Trim(), StringComparison.OrdinalIgnoreCase);
    }
}

namespace BraraRia.N_MISPRO.Utility
{
    /// <summary>
    /// The table caches as the program names them from N_MISPRO.Utility (TableCache.DSActiveModule
    /// and so on): the same caches as namespace N_MISPRO.TableCache.
    /// </summary>
    public static class TableCache
    {
        public class User : N_MISPRO.TableCache.User { }

        public static class UserUtils
        {
            public static User GetUser(string userId)
            {
                N_MISPRO.TableCache.User u = N_MISPRO.TableCache.UserUtils.GetUser(userId);
                return u == null ? null : new User { UserId = u.UserId, Name = u.Name, RYID = u.RYID, RzBmId = u.RzBmId, Sydwid = u.Sydwid, DbId = u.DbId };
            }
        }

        public static class DSActiveModule
        {
            public static bool IsActiveModule(int umid) => N_MISPRO.TableCache.DSActiveModule.IsActiveModule(umid);
        }

        public static class DSMAC
        {
            public static bool IsRegMAC(string macId) => N_MISPRO.TableCache.DSMAC.IsRegMAC(macId);
        }
    }
}
