// Stand-in for the platform's system data as the service layer gives it: the module catalogue (a
// module's entry page and the module set (Mac) it belongs to, from what the program's Mac
// registers) and the installation's system id.
using System;
using System.Configuration;
using ProgramMac = BraraRia.N_MISPRO.Mac;

namespace BraraRia.N_MISPROAS.SysData
{
    /// <summary>The module set a module belongs to (the program's Mac: ID, ClassID, Name).</summary>
    public class MacInfo
    {
        public string ID { get; set; } = "";
        public string ClassId { get; set; } = "";
        public string Name { get; set; } = "";
    }

    public class ModuleInfo
    {
        public int UMID { get; set; }
        public string Name { get; set; } = "";
        /// <summary>The module's entry page, relative to its module set's folder.</summary>
        public string PageFile { get; set; } = "";
        public string Kind { get; set; } = "";
        public MacInfo MacInfo { get; set; }
    }

    public static class MacInfoUtils
    {
        /// <summary>The module of an active module id (the module id itself here); null when the
        /// program registers no such module.</summary>
        public static ModuleInfo GetModuleInfo(int amid)
        {
            ProgramMac mac = ProgramMac.Current;
            ProgramMac.ModuleInfo m = mac.Modules.Find(x => x.UMID == amid && x.EntryPage != null);
            if (m == null)
            {
                ProgramMac.ModulePage p = mac.Pages.Find(x => x.UMID == amid);
                if (p == null) return null;
                return new ModuleInfo { UMID = amid, PageFile = p.Page, Kind = p.Kind, MacInfo = Info(mac) };
            }
            return new ModuleInfo { UMID = m.UMID, Name = m.Name, PageFile = m.EntryPage, Kind = m.Kind, MacInfo = Info(mac) };
        }

        /// <summary>The standard module a module id stands for: the id itself when the program
        /// registers it, else 0.</summary>
        public static int GetBaseMdId(int mdid)
        {
            ProgramMac mac = ProgramMac.Current;
            return mac.Modules.Exists(x => x.UMID == mdid) || mac.Pages.Exists(x => x.UMID == mdid) ? mdid : 0;
        }

        private static MacInfo Info(ProgramMac mac)
        {
            return new MacInfo { ID = mac.ID ?? "", ClassId = mac.ClassID ?? "", Name = mac.Name ?? "" };
        }
    }

    public static class SystemUtils
    {
        /// <summary>The id of this installation (appSetting "SysId"); "" when not set.</summary>
        public static string GetSysId()
        {
            return (ConfigurationManager.AppSettings["SysId"] ?? "").Trim();
        }
    }
}
