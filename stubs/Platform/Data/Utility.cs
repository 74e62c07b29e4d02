// Stand-in for the platform's static helpers of N_MISPRO.Utility: string/number/date conversions
// (CMISproConvert, NumberUtils) and SQL helpers (CMISproDataBase: where-clause builders, record
// checks, numbering).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MISPRO.Utility
{
    /// <summary>Conversions of user-entered text to numbers and dates, and of dates to display text.</summary>
    public static class CMISproConvert
    {
        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm", "yyyy/MM/dd", "yyyyMMdd", "yyyy-M-d H:m:s", "yyyy-M-d", "yyyy/M/d H:m:s", "yyyy/M/d",
            "yyyy.MM.dd", "HH:mm:ss", "HH:mm",
        };

        /// <summary>Text to a number; blank or not a number gives the default (0).</summary>
        public static double StrToFloat(string value) => StrToFloat(value, 0);

        public static double StrToFloat(string value, double defaultValue)
        {
            if (value == null) return defaultValue;
            string s = value.Trim().Replace(",", "");
            if (s.EndsWith("%")) s = s.TrimEnd('%');
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : defaultValue;
        }

        public static double StrToFloat(object value) => StrToFloat(value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture));

        /// <summary>Text to a whole number; a decimal text is truncated, blank or invalid gives the default (0).</summary>
        public static int StrToInt(string value) => StrToInt(value, 0);

        public static int StrToInt(string value, int defaultValue)
        {
            if (value == null) return defaultValue;
            string s = value.Trim();
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
            if (double.TryParse(s.Replace(",", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out double d)
                && d >= int.MinValue && d <= int.MaxValue) return (int)Math.Truncate(d);
            return defaultValue;
        }

        public static int StrToInt(object value) => StrToInt(value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture));

        /// <summary>Text to a date and time; blank or invalid gives DateTime.MinValue.</summary>
        public static DateTime StrToDateTime(string value)
        {
            return TryParseDate(value, out DateTime d) ? d : DateTime.MinValue;
        }

        public static bool TryParseDate(string value, out DateTime d)
        {
            d = DateTime.MinValue;
            if (string.IsNullOrWhiteSpace(value)) return false;
            string s = value.Trim();
            return DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d)
                || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d);
        }

        /// <summary>A date and time as "yyyy-MM-dd HH:mm:ss" (the form stored and shown for maintenance times).</summary>
        public static string ConvertTime(DateTime value) => value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        public static string ConvertTime(string value) => TryParseDate(value, out DateTime d) ? ConvertTime(d) : (value ?? "").Trim();

        public static string ConvertTime(object value) => value is DateTime d ? ConvertTime(d) : ConvertTime(value == null || value is DBNull ? "" : value.ToString());

        /// <summary>A date as "yyyy-MM-dd"; text that is no date is given back trimmed.</summary>
        public static string ConvertDate(DateTime value) => value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        public static string ConvertDate(string value) => TryParseDate(value, out DateTime d) ? ConvertDate(d) : (value ?? "").Trim();

        public static string ConvertDate(object value) => value is DateTime d ? ConvertDate(d) : ConvertDate(value == null || value is DBNull ? "" : value.ToString());

        /// <summary>
        /// Mnemonic code (助记码): the upper-case pinyin initial of each Chinese character; letters
        /// and digits are kept (letters upper-cased), everything else is left out.
        /// </summary>
        public static string ConvertZJM(string value)
        {
            if (string.IsNullOrEmpty(value)) return "";
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c < 128)
                {
                    if (char.IsLetterOrDigit(c)) sb.Append(char.ToUpperInvariant(c));
                }
                else
                {
                    char initial = Pinyin.Initial(c);
                    if (initial != '\0') sb.Append(initial);
                }
            }
            return sb.ToString();
        }

        /// <summary>A file size in bytes as text in the given unit ("B", "K", "M", "G"); with "B" the unit is chosen by size.</summary>
        public static string ConvertWJDX(double size, string unit)
        {
            string[] units = { "B", "KB", "MB", "GB" };
            int i;
            switch ((unit ?? "B").Trim().ToUpperInvariant())
            {
                case "K": case "KB": i = 1; break;
                case "M": case "MB": i = 2; break;
                case "G": case "GB": i = 3; break;
                default:
                    i = 0;
                    while (size >= 1024 && i < units.Length - 1) { size /= 1024; i++; }
                    return (i == 0 ? size.ToString("0", CultureInfo.InvariantCulture) : size.ToString("0.##", CultureInfo.InvariantCulture)) + units[i];
            }
            return (size / Math.Pow(1024, i)).ToString("0.##", CultureInfo.InvariantCulture) + units[i];
        }
    }

    /// <summary>Rounding as the quotation amounts need it: half away from zero.</summary>
    public static class NumberUtils
    {
        public static double RoundX(double value, int digits)
        {
            if (digits < 0) digits = 0;
            if (digits > 15) digits = 15;
            return (double)Math.Round((decimal)value, digits, MidpointRounding.AwayFromZero);
        }

        public static double RoundX(object value, int digits) =>
            RoundX(value == null || value is DBNull ? 0 : Convert.ToDouble(value, CultureInfo.InvariantCulture), digits);

        public static decimal RoundX(decimal value, int digits) => Math.Round(value, Math.Max(0, Math.Min(28, digits)), MidpointRounding.AwayFromZero);
    }

    /// <summary>Kinds of date bounds taken by CMISproDataBase.GetTimeConditionSQL.</summary>
    public enum DateTimeType
    {
        /// <summary>Whole days: from the start of the first day to the end of the last.</summary>
        dyyMMdd,
        /// <summary>Bounds taken to the minute / second as given.</summary>
        dyyMMddhhmm,
        /// <summary>The column holds text: compared as text.</summary>
        StringType,
    }

    /// <summary>SQL helpers: where-clause builders, record checks, maxima and new numbers.</summary>
    public static class CMISproDataBase
    {
        private static string Quote(string value) => (value ?? "").Replace("'", "''");

        private static IEnumerable<string> Items(string values) => (values ?? "").Split(',');

        /// <summary>"a,b" -> (F='a' or F='b').</summary>
        public static string GetWhereEqual(string field, string values)
        {
            return "(" + string.Join(" or ", Items(values).Select(v => field + "='" + Quote(v) + "'")) + ")";
        }

        /// <summary>"a,b" -> (F like 'a%' or F like 'b%'): values are leading parts of the column.</summary>
        public static string GetWhereLead(string field, string values)
        {
            return "(" + string.Join(" or ", Items(values).Select(v => field + " like '" + Quote(v.Trim()) + "%'")) + ")";
        }

        /// <summary>"a,b" -> (F like '%a%' or F like '%b%').</summary>
        public static string GetWhereLike(string field, string values)
        {
            return "(" + string.Join(" or ", Items(values).Select(v => field + " like '%" + Quote(v.Trim()) + "%'")) + ")";
        }

        /// <summary>
        /// " and F&gt;='from' and F&lt;'to+1 day'" style bounds; a blank bound is left out. Whole-day
        /// kinds take the from day at 00:00 and the whole to day.
        /// </summary>
        public static string GetTimeConditionSQL(string field, string from, string to) =>
            GetTimeConditionSQL(field, from, to, DateTimeType.dyyMMdd, DateTimeType.dyyMMdd);

        public static string GetTimeConditionSQL(string field, string from, string to, DateTimeType fromType, DateTimeType toType)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(from)) sb.Append(" and ").Append(field).Append(">='").Append(Bound(from, fromType, false)).Append('\'');
            if (!string.IsNullOrWhiteSpace(to))
            {
                if (toType == DateTimeType.dyyMMdd && CMISproConvert.TryParseDate(to, out DateTime d))
                    sb.Append(" and ").Append(field).Append("<'").Append(CMISproConvert.ConvertDate(d.Date.AddDays(1))).Append('\'');
                else
                    sb.Append(" and ").Append(field).Append("<='").Append(Bound(to, toType, true)).Append('\'');
            }
            return sb.ToString();
        }

        private static string Bound(string value, DateTimeType type, bool upper)
        {
            if (type == DateTimeType.StringType || !CMISproConvert.TryParseDate(value, out DateTime d)) return Quote(value.Trim());
            return type == DateTimeType.dyyMMdd ? CMISproConvert.ConvertDate(d) : CMISproConvert.ConvertTime(d);
        }

        /// <summary>True when the statement returns at least one row.</summary>
        public static bool ExistsRecord(string dbName, string sql)
        {
            TDatabase db = TContextDatabases.GetDatabase(dbName);
            DataSet ds = db.OpenDataSet(new SqlBuilder(db) { Text = sql });
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }

        public static bool ExistsRecord(string dbName, SqlBuilder sql)
        {
            DataSet ds = TContextDatabases.GetDatabase(dbName).OpenDataSet(sql);
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>The largest value of a numeric column (0 when there is none) under an optional condition.</summary>
        public static int GetMaxXH(string dbName, string table, string field, string where)
        {
            TDatabase db = TContextDatabases.GetDatabase(dbName);
            string sql = "select max(" + field + ") from " + table + (string.IsNullOrWhiteSpace(where) ? "" : " where " + where);
            object o = db.ExecScalar(new SqlBuilder(db) { Text = sql });
            return o == null ? 0 : (int)Math.Truncate(Convert.ToDouble(o, CultureInfo.InvariantCulture));
        }

        /// <summary>Next number of a named counter (a database sequence per name), 1 for the first call.</summary>
        public static int NewID(string dbName, string key)
        {
            return (int)NextValue(TContextDatabases.GetDatabase(dbName), key);
        }

        private static long NextValue(TDatabase db, string key)
        {
            string seq = "sysid_" + Regex.Replace(key.ToLowerInvariant(), @"[^a-z0-9_]", "_");
            db.ExecSQL(new SqlBuilder(db) { Text = "create sequence if not exists " + seq });
            return Convert.ToInt64(db.ExecScalar(new SqlBuilder(db) { Text = "select nextval('" + seq + "')" }), CultureInfo.InvariantCulture);
        }

        /// <summary>A new document number: the key values, the date as yyyyMMdd, then a 4-digit counter of that key.</summary>
        public static string NewDH(string key) => NewDH(key, DateTime.Now.Date, null);

        public static string NewDH(string key, DateTime date) => NewDH(key, date, null);

        public static string NewDH(string key, DateTime date, IDictionary<string, string> keyValues)
        {
            string prefix = keyValues == null ? "" : string.Concat(keyValues.Values.Select(v => (v ?? "").Trim()));
            prefix += date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            long n = NextValue(TContextDatabases.GetDatabase("DBERP"), "dh_" + key);
            return prefix + (n % 10000).ToString("0000", CultureInfo.InvariantCulture);
        }

        /// <summary>Business number by year and month: yyyyMM and a counter of the given width, one above the largest such number in the table.</summary>
        public static string GetYWBHByNY(string dbName, string table, string field, int width)
        {
            return NextNumber(dbName, table, field, DateTime.Now.ToString("yyyyMM", CultureInfo.InvariantCulture), width);
        }

        /// <summary>Business number: a counter of the given width, one above the largest in the table.</summary>
        public static string GetYWBHByN(string dbName, string table, string field, int width)
        {
            return NextNumber(dbName, table, field, "", width);
        }

        internal static string NextNumber(string dbName, string table, string field, string prefix, int width)
        {
            TDatabase db = TContextDatabases.GetDatabase(dbName);
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select max(" + field + ") from " + table + " where " + field + " like :pPrefix and length(rtrim(" + field + "))=:pLen");
            sql.ParamByName("pPrefix").Value = prefix + "%";
            sql.ParamByName("pLen").Value = prefix.Length + width;
            object o = db.ExecScalar(sql);
            long last = 0;
            if (o != null) long.TryParse(o.ToString().Trim().Substring(prefix.Length), out last);
            return prefix + (last + 1).ToString(new string('0', width), CultureInfo.InvariantCulture);
        }
    }
}
