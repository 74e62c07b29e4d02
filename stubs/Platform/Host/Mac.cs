// Stand-in for the platform's module-set base class: the program's Mac derives from it and
// registers its modules, extra pages and Ajax services; the start page and the service gateway
// read what it registered.
using System;
using System.Collections.Generic;

namespace BraraRia.N_MISPRO
{
    public class Mac
    {
        /// <summary>One module of the menu: a page module (EntryPage) or a service (ServiceType).</summary>
        public class ModuleInfo
        {
            public int UMID;
            public int X;
            public string Name;
            public string Kind;
            public string EntryPage;
            public Type ServiceType;
        }

        /// <summary>A further page of a module, with the table it edits.</summary>
        public class ModulePage
        {
            public int UMID;
            public string Page;
            public string Kind;
            public string Table;
        }

        /// <summary>A type whose methods clients call over HTTP under the module id.</summary>
        public class AjaxService
        {
            public int UMID;
            public string Name;
            public Type Type;
        }

        public string ID { get; set; }
        public string ClassID { get; set; }
        public string Name { get; set; }
        public string Protocol { get; set; }
        public int OACBVersion { get; set; }
        public int Version { get; set; }
        public int DBVersion { get; set; }
        public int DbExtVersion { get; set; }
        public string Vendor { get; set; }
        public string Comment { get; set; }

        public List<ModuleInfo> Modules { get; } = new List<ModuleInfo>();
        public List<ModulePage> Pages { get; } = new List<ModulePage>();
        public List<AjaxService> AjaxServices { get; } = new List<AjaxService>();

        public void AddModuleInfo(int umid, int x, string name, string kind, string entryPage)
        {
            Modules.Add(new ModuleInfo { UMID = umid, X = x, Name = name, Kind = kind, EntryPage = entryPage });
        }

        public void AddModuleInfo(int umid, int x, string name, string kind, Type serviceType)
        {
            Modules.Add(new ModuleInfo { UMID = umid, X = x, Name = name, Kind = kind, ServiceType = serviceType });
        }

        public void AddModulePage(int umid, string page, string kind, string table)
        {
            Pages.Add(new ModulePage { UMID = umid, Page = page, Kind = kind, Table = table });
        }

        public void AddAjaxService(int umid, string name, Type type)
        {
            AjaxServices.Add(new AjaxService { UMID = umid, Name = name, Type = type });
        }

        /// <summary>The program's module set, as the host creates it.</summary>
        public const string ProgramMacType = "BraraRia.CableSalesQuote.Mac, BraraRia.CableSalesQuote";

        private static Mac current;
        private static readonly object currentLock = new object();

        /// <summary>The program's Mac, created once per application.</summary>
        public static Mac Current
        {
            get
            {
                lock (currentLock)
                {
                    if (current == null)
                    {
                        Type t = Type.GetType(ProgramMacType, true);
                        current = (Mac)Activator.CreateInstance(t);
                    }
                    return current;
                }
            }
        }
    }
}
