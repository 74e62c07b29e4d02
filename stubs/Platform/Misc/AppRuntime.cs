// Stand-in for the platform's runtime facts: the process bitness (the program picks its Excel
// import/export formats by it) and the platform version (appSetting "GtipsVer", default 8,
// the version the program's N_XLXSBJ8 label set belongs to).
using System;
using System.Configuration;

namespace BraraRia.N_MISPROAS
{
    /// <summary>Bitness of the running process. The program names the 32-bit value in several
    /// ways; they are all the same value.</summary>
    public enum AppBitType
    {
        b32 = 32, B32 = 32, Bit32 = 32, Bits32 = 32, BITS32 = 32, Bit_32 = 32, bit_32 = 32, ASB32 = 32,
        COMPILER32 = 32, Dos32 = 32, R32 = 32, X32 = 32, x32 = 32, X86 = 32, _32Bit = 32,
        b64 = 64, X64 = 64
    }

    public static class AppRuntime
    {
        public static AppBitType BitType
        {
            get { return Environment.Is64BitProcess ? AppBitType.b64 : AppBitType.b32; }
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
