// Stand-in for SQL Server's bulk copy (System.Data.SqlClient.SqlBulkCopy) as the program's factor
// import uses it: a DataTable's rows written into a table on a connection of their own. PostgreSQL
// stands in for the SQL Server its connection string names, so the rows go to the program's
// database (TDatabase's connection setting) through COPY; columns are matched by name and
// PostgreSQL reads each value's text as its column's type. This type in the platform's root
// namespace is found by the pages' name lookup before the imported System.Data.SqlClient one.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using BraraRia.N_MISPRO.Data;
using Npgsql;

namespace BraraRia
{
    public sealed class SqlBulkCopy
    {
        public SqlBulkCopy(string connectionString) { }

        public int BulkCopyTimeout { get; set; }
        public int BatchSize { get; set; }
        public string DestinationTableName { get; set; }

        public void WriteToServer(DataTable table)
        {
            using (var conn = new NpgsqlConnection(TDatabase.ResolveConnectionString()))
            {
                conn.Open();
                string columns = string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                using (TextWriter w = conn.BeginTextImport("copy " + DestinationTableName + " (" + columns + ") from stdin"))
                    foreach (DataRow r in table.Rows)
                        w.Write(string.Join("\t", r.ItemArray.Select(Text)) + "\n");
            }
        }

        /// <summary>A value in COPY's text form: \N for null, backslash, tab and line breaks escaped.</summary>
        private static string Text(object v) => v == null || v is DBNull ? "\\N"
            : (v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture))
                .Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
    }
}
