// Stand-in for the platform's table caches (N_MISPRO.TableCache): users of SYSUSER, user rights,
// the active modules and the registered module sets.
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
    /// <summary>
    /// The module sets (classes derived from N_MISPRO.Mac) of the loaded program and the modules
    /// they register with AddModuleInfo / AddModulePage.
    /// </summary>
    internal static class MacRegistry
    {
        private static readonly object Gate = new object();
        private static HashSet<string> _macIds;
        private static HashSet<int> _umids;

        public static HashSet<string> MacIds { get { Load(); return _macIds; } }
        public static HashSet<int> Umids { get { Load(); return _umids; } }

        private static void Load()
        {
            if (_umids != null) return;
            lock (Gate)
            {
                if (_umids != null) return;
                var ids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var umids = new HashSet<int>();
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = asm.GetTypes(); }
                    catch (System.Reflection.ReflectionTypeLoadException ex) { types = Array.FindAll(ex.Types, t => t != null); }
                    foreach (Type t in types)
                    {
                        if (t.IsAbstract || !IsMac(t) || t.GetConstructor(Type.EmptyTypes) == null) continue;
                        object mac = Activator.CreateInstance(t);
                        if (Member(mac, "ID") is string id && id.Length > 0) ids.Add(id);
                        CollectUmids(mac, umids);
                    }
                }
                _macIds = ids;
                _umids = umids;
            }
        }

        private static bool IsMac(Type t)
        {
            for (Type b = t.BaseType; b != null; b = b.BaseType)
                if (b.FullName == "BraraRia.N_MISPRO.Mac") return true;
            return false;
        }

        private static object Member(object o, string name)
        {
            const System.Reflection.BindingFlags f = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase;
            Type t = o.GetType();
            var p = t.GetProperty(name, f);
            if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(o);
            var fi = t.GetField(name, f);
            return fi?.GetValue(o);
        }

        /// <summary>Every int member named like "UMID" of the items of the Mac's collections.</summary>
        private static void CollectUmids(object mac, HashSet<int> umids)
        {
            const System.Reflection.BindingFlags f = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            for (Type t = mac.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var fi in t.GetFields(f | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (!(fi.GetValue(mac) is System.Collections.IEnumerable items) || items is string) continue;
                    foreach (object item in items)
                    {
                        if (item == null) continue;
                        object v = item is int i ? i : Member(item, "UMID") ?? Member(item, "Key");
                        if (v is int umid) umids.Add(umid);
                        else if (Member(item, "Value") is object inner && Member(inner, "UMID") is int u2) umids.Add(u2);
                    }
                }
            }
        }
    }

    /// <summary>The active modules: those registered by the program's module sets.</summary>
    public static class DSActiveModule
    {
        public static bool IsActiveModule(int umid) => MacRegistry.Umids.Contains(umid);
    }

    /// <summary>The registered module sets (Mac ids such as "N_XLXSBJ8").</summary>
    public static class DSMAC
    {
        public static bool IsRegMAC(string macId) => !string.IsNullOrEmpty(macId) && MacRegistry.MacIds.Contains(macId.Trim());
    }
}
