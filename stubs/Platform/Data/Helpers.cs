// Stand-in for small helpers of the platform the code calls: conversions written as extension
// methods, the export row limit, the module ids by name, the currency rate, the new sales
// contract number, and the older home of CMISproDataBase.
using System;
using System.Data;
using System.Globalization;
using System.Text;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.N_MISPRO.Utility
{
    /// <summary>CMISproConvert and NumberUtils written as extension methods.</summary>
    public static class ConvertExtensions
    {
        public static double StrToFloat(this string value) => CMISproConvert.StrToFloat(value);
        public static double StrToFloat(this string value, double defaultValue) => CMISproConvert.StrToFloat(value, defaultValue);
        public static int StrToInt(this string value) => CMISproConvert.StrToInt(value);
        public static int StrToInt(this string value, int defaultValue) => CMISproConvert.StrToInt(value, defaultValue);
        public static double RoundX(this double value, int digits) => NumberUtils.RoundX(value, digits);

        /// <summary>AppendFormat followed by a line break (the text as it is when no arguments are given).</summary>
        public static StringBuilder AppendLineFormat(this StringBuilder sb, string format, params object[] args) =>
            (args == null || args.Length == 0 ? sb.Append(format) : sb.AppendFormat(format, args)).AppendLine();
    }

    /// <summary>Limits of the Excel export.</summary>
    public static class ExcelUtils
    {
        /// <summary>Most rows an export writes: an .xls sheet holds 65,536 rows, one of them the heading.</summary>
        public const int ExportRecords = 65535;
    }
}

namespace BraraRia.N_PUBLIC2
{
    /// <summary>Purchasing helpers.</summary>
    public static class CGUtils
    {
        /// <summary>Exchange rate of a currency (HB_HL); 1 when the currency has no rate.</summary>
        public static double GetHBHL(string hbid)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select HB_HL from HB where HB_HBID = :pHBID");
            sql.ParamByName("pHBID").Value = (hbid ?? "").Trim();
            object v = db.ExecScalar(sql);
            return v == null ? 1 : Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Sales contract helpers.</summary>
    public static class XSHTUtils
    {
        /// <summary>
        /// A new contract number (HT_HTBH): the contract category, the year and month of the
        /// contract date and a 4-digit counter, one above the largest such number in HT. An empty
        /// category gives no number and a message in errMsg.
        /// </summary>
        public static string GetNewHTBH(string xshtflid, string fhtbh, string htlx, string xszrr, string khid,
            DateTime date, string xsbmid, string sydwid, ref string errMsg)
        {
            string category = (xshtflid ?? "").Trim();
            if (category.Length == 0)
            {
                errMsg = "合同分类为空，不能生成合同编号！";
                return "";
            }
            return CMISproDataBase.NextNumber("DBERP", "HT", "HT_HTBH", category + date.ToString("yyyyMM", CultureInfo.InvariantCulture), 4);
        }
    }
}

namespace BraraRia.N_MISPRO.MISPROAS.Utility
{
    /// <summary>CMISproDataBase under the service layer's name, which some pages use.</summary>
    public static class CMISproDataBase
    {
        public static bool ExistsRecord(string dbName, string sql) => N_MISPRO.Utility.CMISproDataBase.ExistsRecord(dbName, sql);
        public static string GetYWBHByNY(string dbName, string table, string field, int width) => N_MISPRO.Utility.CMISproDataBase.GetYWBHByNY(dbName, table, field, width);
    }
}
