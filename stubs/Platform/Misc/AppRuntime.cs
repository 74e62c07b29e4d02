// Stand-in for the platform's runtime facts: the process bitness (the program picks its Excel
// import/export formats by it) and the platform version (appSetting "GtipsVer", default 8,
// the version the program's N_XLXSBJ8 label set belongs to).
using System;
using System.Configuration;

namespace BraraRia.N_MISPROAS
{
    /// <summary>Bitness of the running process.</summary>
    public enum AppBitType
    {
        X86 = 32,
        X64 = 64
    }

    public static class AppRuntime
    {
        public static AppBitType BitType
        {
            get { return Environment.Is64BitProcess ? AppBitType.X64 : AppBitType.X86; }
        }

        public static string GtipsVerStr
        {
            get
            {
                string v = ConfigurationManager.AppSettings["GtipsVer"];
                return string.IsNullOrEmpty(v) ? "8" : v.Trim();
            }
        }

        public static int GtipsVerInt
        {
            get { return int.TryParse(GtipsVerStr, out int v) ? v : 0; }
        }
    }
}
