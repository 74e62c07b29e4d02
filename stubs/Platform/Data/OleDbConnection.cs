// Stand-in for System.Data.OleDb's connection as the program's Excel imports use it: opened on a
// workbook (the Jet/ACE provider's "Data Source=<file>") only to list its sheets through
// GetOleDbSchemaTable. Mono has no OLE DB provider (its connection's finalizer throws and ends the
// server); this type in the platform's root namespace is found by the pages' name lookup before
// the imported System.Data.OleDb one, and reads the workbook with NPOI as TExcelData does.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;

namespace BraraRia
{
    public sealed class OleDbConnection : IDisposable
    {
        private readonly List<string> sheets = new List<string>();

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; }
        public ConnectionState State { get; private set; } = ConnectionState.Closed;

        /// <summary>Opens the workbook the Data Source names (a missing or unreadable file throws, as OLE DB does) and keeps its sheet names.</summary>
        public void Open()
        {
            string path = Convert.ToString(new DbConnectionStringBuilder { ConnectionString = ConnectionString }["Data Source"]);
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                IWorkbook book = WorkbookFactory.Create(fs);
                sheets.Clear();
                for (int i = 0; i < book.NumberOfSheets; i++) sheets.Add(book.GetSheetName(i));
            }
            State = ConnectionState.Open;
        }

        /// <summary>The worksheets as OLE DB lists its tables, in the workbook's order: TABLE_NAME "Sheet1$"
        /// ('My Sheet$' when the name holds other than letters, digits and _), TABLE_TYPE "TABLE".</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable t = new DataTable("Tables");
            foreach (string c in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" }) t.Columns.Add(c);
            foreach (string s in sheets)
                t.Rows.Add(null, null, s.All(ch => char.IsLetterOrDigit(ch) || ch == '_') ? s + "$" : "'" + s + "$'", "TABLE");
            return t;
        }

        public void Dispose() { State = ConnectionState.Closed; }
    }
}
