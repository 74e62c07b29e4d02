// Stand-in for the platform's database access layer (TDatabase, TContextDatabases, SqlBuilder
// and its older name TSQL, DbColumnType): runs the program's SQL on PostgreSQL through Npgsql, `:name` parameters bound
// by name, every database name mapped to the one connection setting.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Npgsql;
using Npgsql.BackendMessages;
using Npgsql.PostgresTypes;
using Npgsql.TypeHandlers.NumericHandlers;
using Npgsql.TypeHandling;
using Npgsql.TypeMapping;
using NpgsqlTypes;

namespace BraraRia.N_MISPRO.Data
{
    /// <summary>Column types given with AddParam and in entity attributes.</summary>
    public enum DbColumnType
    {
        VarChar = 0,
        Char = 1,
        Text = 2,
        DateTime = 3,
        Number = 4,
        Integer = 5,
    }

    /// <summary>One named parameter of a SqlBuilder.</summary>
    public class SqlParam
    {
        public SqlParam(string name) { Name = name; }
        public string Name { get; }
        public object Value { get; set; }
        public DbColumnType DataType { get; set; }
        public int Size { get; set; }

        /// <summary>Drops the value: the parameter is bound as NULL.</summary>
        public void Clear() => Value = null;
    }

    /// <summary>The older name of a SqlBuilder parameter; every parameter a SqlBuilder makes is one.</summary>
    public class TSQLParameter : SqlParam
    {
        public TSQLParameter(string name) : base(name) { }
    }

    /// <summary>Parameters of a SqlBuilder by name (case-insensitive).</summary>
    public class SqlParams : IEnumerable<SqlParam>
    {
        private readonly List<SqlParam> _list = new List<SqlParam>();

        public int Count => _list.Count;
        public void Clear() => _list.Clear();

        public SqlParam Find(string name)
        {
            foreach (SqlParam p in _list)
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) return p;
            return null;
        }

        public SqlParam Get(string name)
        {
            SqlParam p = Find(name);
            if (p == null) { p = new TSQLParameter(name); _list.Add(p); }
            return p;
        }

        public SqlParam this[string name] => Get(name);
        public SqlParam this[int index] => _list[index];
        public IEnumerator<SqlParam> GetEnumerator() => _list.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _list.GetEnumerator();
    }

    /// <summary>SQL text built line by line plus its `:name` parameters.</summary>
    public class SqlBuilder
    {
        private readonly StringBuilder _text = new StringBuilder();

        public SqlBuilder() { }
        public SqlBuilder(TDatabase database) { Database = database; }

        public TDatabase Database { get; set; }
        public SqlParams Params { get; } = new SqlParams();
        /// <summary>Marks text to be sent as written (kept for callers; the text is always sent as written).</summary>
        public bool RAW { get; set; }
        /// <summary>Names the statement for tracing.</summary>
        public string SqlId { get; set; }
        /// <summary>Names the class issuing the statement, for tracing.</summary>
        public string ClassId { get; set; }

        public string Text
        {
            get => _text.ToString();
            set { _text.Clear(); _text.Append(value); }
        }

        public SqlBuilder Add(string sql) { _text.Append(sql).Append(' '); return this; }
        public SqlBuilder Add(object sql) => Add(Convert.ToString(sql));
        public SqlBuilder AppendLine(string sql) { _text.Append(sql).Append('\n'); return this; }
        public SqlBuilder AppendLine() { _text.Append('\n'); return this; }
        public void Clear() { _text.Clear(); Params.Clear(); }
        public SqlParam ParamByName(string name) => Params.Get(name.TrimStart(':', '@'));

        public SqlParam AddParam(string name, DbColumnType type, int size, object value)
        {
            SqlParam p = ParamByName(name);
            p.DataType = type; p.Size = size; p.Value = value;
            return p;
        }

        public SqlParam AddParam(string name, object value)
        {
            SqlParam p = ParamByName(name);
            p.Value = value;
            return p;
        }

        public override string ToString() => Text;

        public static implicit operator SqlBuilder(string sql) => new SqlBuilder { Text = sql };
    }

    /// <summary>The older name of SqlBuilder.</summary>
    public class TSQL : SqlBuilder
    {
        public TSQL() { }
        public TSQL(TDatabase database) : base(database) { }
    }

    /// <summary>One database of the program: commands, data sets, readers and a transaction on PostgreSQL.</summary>
    public class TDatabase : IDisposable
    {
        public const string DefaultConnectionString =
            "Host=127.0.0.1;Port=5432;Database=cablequote;Username=cablequote;Password=cablequote";

        private NpgsqlConnection _conn;
        private NpgsqlTransaction _trans;

        static TDatabase() { DecimalNumericHandler.Register(); }

        public TDatabase(string name) : this(name, ResolveConnectionString()) { }
        public TDatabase(string name, string connectionString) { Name = name; ConnectionString = connectionString; }

        public string Name { get; }
        public string ConnectionString { get; }
        /// <summary>Callers branch on "ORACLE" and "DM"; every other value takes the T-SQL path the stand-in runs.</summary>
        public string DriverName => "MSSQL";
        public bool InTransaction => _trans != null;
        public int CommandTimeout { get; set; } = 600;

        /// <summary>Connection string: env CABLEQUOTE_DB (the tests' own database, for the test run and the
        /// program it starts), else appSettings CableQuoteDb, else the local default.</summary>
        public static string ResolveConnectionString()
        {
            string cs = Environment.GetEnvironmentVariable("CABLEQUOTE_DB");
            if (string.IsNullOrEmpty(cs))
                try { cs = ConfigurationManager.AppSettings["CableQuoteDb"]; } catch (ConfigurationErrorsException) { }
            return string.IsNullOrEmpty(cs) ? DefaultConnectionString : cs;
        }

        public void BeginTrans()
        {
            if (_trans != null) throw new InvalidOperationException("A transaction is already open on " + Name);
            _trans = Connection().BeginTransaction();
        }

        public void CommitTrans()
        {
            if (_trans == null) return;
            try { _trans.Commit(); } finally { EndTrans(); }
            Action committed = _committed;
            _committed = null;
            committed?.Invoke();
        }

        private Action _committed;

        /// <summary>Runs an action once the open transaction commits (dropped on rollback); at once when none is open.</summary>
        internal void AfterCommit(Action action)
        {
            if (_trans == null) action();
            else _committed += action;
        }

        public void RollbackTrans()
        {
            _committed = null;
            if (_trans == null) return;
            try { _trans.Rollback(); } finally { EndTrans(); }
        }

        private void EndTrans()
        {
            _trans.Dispose();
            _trans = null;
            CloseIdle();
        }

        public int ExecSQL(SqlBuilder sql) => Run(sql, cmd => cmd.ExecuteNonQuery());
        public int ExecSQL(string sql) => ExecSQL(new SqlBuilder(this) { Text = sql });

        public DataSet OpenDataSet(SqlBuilder sql)
        {
            return Run(sql, cmd =>
            {
                DataSet ds = new DataSet();
                using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd)) da.Fill(ds);
                foreach (DataTable t in ds.Tables) UpperCaseColumns(t);
                return ds;
            });
        }

        public DataSet OpenDataSet(string sql) => OpenDataSet(new SqlBuilder(this) { Text = sql });

        /// <summary>Reads the first column of the first row (null when there is none).</summary>
        public object ExecScalar(SqlBuilder sql) => Run(sql, cmd => { object o = cmd.ExecuteScalar(); return o is DBNull ? null : o; });

        /// <summary>Opens a reader; the connection (when no transaction holds it) closes with the reader.</summary>
        public DbDataReader OpenReader(SqlBuilder sql)
        {
            NpgsqlCommand cmd = CreateCommand(sql);
            try
            {
                return cmd.ExecuteReader(_trans == null ? CommandBehavior.CloseConnection : CommandBehavior.Default);
            }
            catch (System.Exception ex)
            {
                if (_trans == null) CloseIdle();
                throw new TDatabaseException(ex.Message, cmd.CommandText, ex);
            }
            finally
            {
                // A reader owns the connection until it closes; the next command opens another.
                if (_trans == null) _conn = null;
            }
        }

        public DbDataReader OpenReader(string sql) => OpenReader(new SqlBuilder(this) { Text = sql });

        private const string StatementSavepoint = "tdatabase_statement";

        /// <summary>
        /// Runs one statement. Inside a transaction a failed statement is undone alone and the
        /// transaction stays usable, as on SQL Server, where one failing statement does not end
        /// the transaction around it.
        /// </summary>
        private T Run<T>(SqlBuilder sql, Func<NpgsqlCommand, T> action)
        {
            NpgsqlCommand cmd = CreateCommand(sql);
            NpgsqlTransaction trans = _trans;
            try
            {
                for (bool retried = false; ; retried = true)
                {
                    try
                    {
                        trans?.Save(StatementSavepoint);
                        T result = action(cmd);
                        trans?.Release(StatementSavepoint);
                        return result;
                    }
                    catch (PostgresException ex)
                    {
                        if (trans != null) trans.Rollback(StatementSavepoint);
                        if (retried || !(IsBadInput(ex) ? BlankValuesAsSqlServerTakesThem(cmd) : TextCaseWithZeroElse(ex, cmd) || NumbersAroundAnOperator(ex, cmd)))
                            throw new TDatabaseException(ex.MessageText, cmd.CommandText, ex);
                    }
                }
            }
            finally
            {
                cmd.Dispose();
                CloseIdle();
            }
        }

        /// <summary>
        /// A CASE whose branches give a text column and the number 0 (MAX(CASE .. THEN
        /// XLXSBJDYZZB_MINC ELSE 0 END)): SQL Server settles the types itself, PostgreSQL rejects
        /// the CASE. When a statement failed so, its "ELSE 0 END" is given as "ELSE '0' END", which
        /// takes the type of the other branches. False when the statement has none.
        /// </summary>
        private static bool TextCaseWithZeroElse(PostgresException ex, NpgsqlCommand cmd)
        {
            if (ex.SqlState != "42804" || !ex.MessageText.StartsWith("CASE types", StringComparison.Ordinal)) return false;
            string text = Regex.Replace(cmd.CommandText, @"\bELSE\s+0\s+END\b", "ELSE '0' END", RegexOptions.IgnoreCase);
            if (text == cmd.CommandText) return false;
            cmd.CommandText = text;
            return true;
        }

        /// <summary>
        /// An operator between two placeholders (":pHSJGZ-:pHSJGS"): SQL Server takes the values'
        /// own types, PostgreSQL cannot choose the operator for two untyped values. When a statement
        /// failed so, the untyped values that read as numbers are given as numbers. False when there
        /// is none.
        /// </summary>
        private static bool NumbersAroundAnOperator(PostgresException ex, NpgsqlCommand cmd)
        {
            if (ex.SqlState != "42725" || !ex.MessageText.Contains("unknown")) return false;
            bool changed = false;
            foreach (NpgsqlParameter p in cmd.Parameters)
            {
                if (p.NpgsqlDbType != NpgsqlDbType.Unknown || !(p.Value is string v)) continue;
                if (!decimal.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out decimal d)) continue;
                p.NpgsqlDbType = NpgsqlDbType.Numeric;
                p.Value = d;
                changed = true;
            }
            return changed;
        }

        /// <summary>A text value the server could not read as a number or a date.</summary>
        private static bool IsBadInput(PostgresException ex) =>
            ex.SqlState == "22P02" || ex.SqlState == "22007" || ex.SqlState == "22008";

        /// <summary>
        /// SQL Server reads an empty (or blank) text as 0 where a number is wanted and as
        /// 1900-01-01 where a date is wanted; PostgreSQL rejects it. When a statement failed on
        /// such input, the server is asked the type of each placeholder, and the blank values in
        /// number and date places are given as SQL Server takes them. False when there is none.
        /// </summary>
        private bool BlankValuesAsSqlServerTakesThem(NpgsqlCommand cmd)
        {
            List<NpgsqlParameter> blanks = new List<NpgsqlParameter>();
            foreach (NpgsqlParameter p in cmd.Parameters)
                if (p.NpgsqlDbType == NpgsqlDbType.Unknown && p.Value is string v && v.Trim().Length == 0) blanks.Add(p);
            if (blanks.Count == 0) return false;
            NpgsqlTransaction trans = _trans;
            bool changed = false;
            using (NpgsqlCommand probe = new NpgsqlCommand(cmd.CommandText, Connection(), trans))
            {
                trans?.Save(StatementSavepoint);
                try { NpgsqlCommandBuilder.DeriveParameters(probe); }
                catch (PostgresException) { if (trans != null) trans.Rollback(StatementSavepoint); return false; }
                trans?.Release(StatementSavepoint);
                foreach (NpgsqlParameter p in blanks)
                {
                    if (!probe.Parameters.Contains(p.ParameterName)) continue;
                    switch (probe.Parameters[p.ParameterName].NpgsqlDbType)
                    {
                        case NpgsqlDbType.Smallint: case NpgsqlDbType.Integer: case NpgsqlDbType.Bigint:
                        case NpgsqlDbType.Numeric: case NpgsqlDbType.Real: case NpgsqlDbType.Double: case NpgsqlDbType.Money:
                            p.Value = "0"; changed = true; break;
                        case NpgsqlDbType.Timestamp: case NpgsqlDbType.TimestampTz: case NpgsqlDbType.Date:
                            p.Value = "1900-01-01"; changed = true; break;
                    }
                }
            }
            return changed;
        }

        private NpgsqlConnection Connection()
        {
            if (_conn == null) _conn = new NpgsqlConnection(ConnectionString);
            if (_conn.State != ConnectionState.Open) _conn.Open();
            return _conn;
        }

        private void CloseIdle()
        {
            if (_trans != null || _conn == null) return;
            _conn.Dispose();
            _conn = null;
        }

        internal NpgsqlCommand CreateCommand(SqlBuilder sql)
        {
            string text = SqlDialect.TypeInsertSelectParameters(SqlDialect.Rewrite(sql.Text), ColumnTypes);
            text = SqlDialect.SeparateParameterUses(text, out var bindings);
            HashSet<string> columns = SqlDialect.ParametersNamedAsColumns(text);
            NpgsqlCommand cmd = new NpgsqlCommand(text, Connection(), _trans) { CommandTimeout = CommandTimeout };
            foreach (var b in bindings)
            {
                SqlParam p = sql.Params.Find(b.Value);
                object value = p == null ? null : p.Value;
                cmd.Parameters.Add(columns.Contains(b.Key) ? Typed(b.Key, value) : ToNpgsql(b.Key, value));
            }
            return cmd;
        }

        private static readonly Dictionary<string, IDictionary<string, string>> TableColumns = new Dictionary<string, IDictionary<string, string>>();

        /// <summary>Names of a table's columns (lower-case), null when there is no such table.</summary>
        internal ICollection<string> TableColumnNames(string table)
        {
            try { return ColumnTypes(table.ToLowerInvariant())?.Keys; }
            finally { CloseIdle(); }
        }

        /// <summary>The type of a table's column as format_type writes it ("character varying(10)",
        /// "numeric(18,4)"), null when the table or the column is not there.</summary>
        public string ColumnType(string table, string column)
        {
            if (string.IsNullOrEmpty(table) || string.IsNullOrEmpty(column)) return null;
            IDictionary<string, string> types = ColumnTypes(table.ToLowerInvariant());
            return types != null && types.TryGetValue(column.ToLowerInvariant(), out string t) ? t : null;
        }

        /// <summary>Column types of a table (lower-case names, as format_type writes them), null when there is no such table.</summary>
        private IDictionary<string, string> ColumnTypes(string table)
        {
            string key = ConnectionString + "|" + table;
            lock (TableColumns) if (TableColumns.TryGetValue(key, out var known)) return known;
            Dictionary<string, string> types = null;
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "select a.attname, format_type(a.atttypid, a.atttypmod) from pg_attribute a join pg_class c on c.oid = a.attrelid " +
                "join pg_namespace n on n.oid = c.relnamespace where c.relname = @t and n.nspname = current_schema() and a.attnum > 0 and not a.attisdropped",
                Connection(), _trans))
            {
                cmd.Parameters.AddWithValue("t", table);
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) (types ?? (types = new Dictionary<string, string>()))[r.GetString(0)] = r.GetString(1);
            }
            lock (TableColumns) TableColumns[key] = types;
            return types;
        }

        /// <summary>
        /// Values go to the server as untyped text, like a literal in the statement, so the server
        /// converts them to the column or operand type as SQL Server would convert them.
        /// </summary>
        internal static NpgsqlParameter ToNpgsql(string name, object value)
        {
            NpgsqlParameter np = new NpgsqlParameter(name, NpgsqlDbType.Unknown);
            if (value == null || value is DBNull) { np.Value = DBNull.Value; return np; }
            switch (value)
            {
                case byte[] bytes:
                    return new NpgsqlParameter(name, NpgsqlDbType.Bytea) { Value = bytes };
                case DateTime d:
                    np.Value = d.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case bool b:
                    np.Value = b ? "1" : "0";
                    break;
                case decimal m:
                    // Without the trailing zeros a parsed text keeps ("1.00"), so a whole number
                    // also goes into an integer column.
                    np.Value = m.ToString("0.############################", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case IFormattable f:
                    np.Value = f.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
                    break;
                default:
                    np.Value = value.ToString();
                    break;
            }
            return np;
        }

        /// <summary>A date or number sent with the type of its .NET value (a date to the millisecond, as its
        /// text is sent, so a time written so matches the same time given elsewhere); anything else as untyped text.</summary>
        internal static NpgsqlParameter Typed(string name, object value)
        {
            switch (value)
            {
                case null: case DBNull _: return ToNpgsql(name, value);
                case DateTime d: return new NpgsqlParameter(name, NpgsqlDbType.Timestamp) { Value = d.AddTicks(-(d.Ticks % TimeSpan.TicksPerMillisecond)) };
                case int _: case short _: case byte _: return new NpgsqlParameter(name, NpgsqlDbType.Integer) { Value = Convert.ToInt32(value) };
                case long l: return new NpgsqlParameter(name, NpgsqlDbType.Bigint) { Value = l };
                case decimal m: return new NpgsqlParameter(name, NpgsqlDbType.Numeric) { Value = m };
                case double _: case float _: return new NpgsqlParameter(name, NpgsqlDbType.Double) { Value = Convert.ToDouble(value) };
                default: return ToNpgsql(name, value);
            }
        }

        /// <summary>Names PostgreSQL folded to lower case are given back in upper case, as the program writes them.</summary>
        internal static void UpperCaseColumns(DataTable t)
        {
            foreach (DataColumn c in t.Columns)
            {
                if (c.ColumnName == c.ColumnName.ToLowerInvariant())
                    c.ColumnName = c.ColumnName.ToUpperInvariant();
            }
        }

        public void Dispose()
        {
            if (_trans != null)
            {
                try { _trans.Rollback(); } catch (System.Exception) { }
                _trans.Dispose();
                _trans = null;
            }
            CloseIdle();
        }
    }

    /// <summary>
    /// Reads a numeric result as a decimal the way SQL Server keeps it within range: PostgreSQL
    /// gives products and quotients with 30 and more decimals (164860.000...), where SQL Server
    /// cuts the scale of such a result (to no less than 6 places). Npgsql's own reader stops in the
    /// middle of such a value, which leaves the connection out of step with the server (the next
    /// read waits for bytes that never come); this one reads the whole value and rounds it to the
    /// places a decimal holds.
    /// </summary>
    internal sealed class DecimalNumericHandler : NumericHandler
    {
        private DecimalNumericHandler(PostgresType type) : base(type) { }

        private sealed class Factory : NpgsqlTypeHandlerFactory<decimal>
        {
            public override NpgsqlTypeHandler<decimal> Create(PostgresType type, NpgsqlConnection conn) => new DecimalNumericHandler(type);
        }

        internal static void Register()
        {
            NpgsqlConnection.GlobalTypeMapper.AddMapping(new NpgsqlTypeMappingBuilder
            {
                PgTypeName = "numeric",
                NpgsqlDbType = NpgsqlDbType.Numeric,
                DbTypes = new[] { DbType.Decimal, DbType.VarNumeric },
                ClrTypes = new[] { typeof(decimal) },
                InferredDbType = DbType.Decimal,
                TypeHandlerFactory = new Factory(),
            }.Build());
        }

        public override decimal Read(NpgsqlReadBuffer buf, int len, FieldDescription fieldDescription = null)
        {
            int groups = buf.ReadInt16(), weight = buf.ReadInt16();
            ushort sign = buf.ReadUInt16();
            int scale = buf.ReadInt16();
            short[] digits = new short[groups];
            for (int i = 0; i < groups; i++) digits[i] = buf.ReadInt16();
            if (sign == 0xC000) throw new NpgsqlSafeReadException(new InvalidCastException("Numeric NaN not supported by System.Decimal"));

            // Digits in groups of four from the highest (weight: its power of 10000).
            StringBuilder text = new StringBuilder(sign == 0x4000 ? "-" : "");
            if (weight < 0) text.Append('0');
            for (int i = 0; i <= weight; i++) text.Append((i < groups ? digits[i] : 0).ToString(i == 0 ? "D1" : "D4"));
            if (scale > 0)
            {
                StringBuilder fraction = new StringBuilder();
                for (int i = weight + 1; fraction.Length < scale; i++) fraction.Append((i >= 0 && i < groups ? digits[i] : 0).ToString("D4"));
                text.Append('.').Append(fraction.ToString(0, scale));
            }
            decimal value;
            try { value = decimal.Parse(text.ToString(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture); }
            catch (OverflowException ex) { throw new NpgsqlSafeReadException(ex); }
            // Rounded: the zeros it leaves at the end go, down to 6 places.
            if (Scale(value) < scale)
                for (int s = Scale(value); s > 6 && decimal.Round(value, s - 1) == value; s--) value = decimal.Round(value, s - 1);
            return value;
        }

        private static int Scale(decimal value) => (decimal.GetBits(value)[3] >> 16) & 0xFF;
    }

    /// <summary>A statement failed; carries the statement as sent.</summary>
    public class TDatabaseException : System.Exception
    {
        public TDatabaseException(string message, string sql, System.Exception inner) : base(message, inner) { Sql = sql; }
        public string Sql { get; }
        public override string ToString() => base.ToString() + Environment.NewLine + "SQL: " + Sql;
    }

    /// <summary>The databases of the current request (or thread, outside a request), by name.</summary>
    public static class TContextDatabases
    {
        [ThreadStatic] private static Dictionary<string, TDatabase> _threadDatabases;

        public static TDatabase GetDatabase(string name)
        {
            Dictionary<string, TDatabase> map = Current();
            if (!map.TryGetValue(name, out TDatabase db))
            {
                db = new TDatabase(name);
                map[name] = db;
            }
            return db;
        }

        /// <summary>Ends the databases of the current thread (work outside a request), as ReleaseRequest does for a request.</summary>
        public static void ReleaseThread()
        {
            Dictionary<string, TDatabase> map = _threadDatabases;
            _threadDatabases = null;
            if (map != null) foreach (TDatabase db in map.Values) db.Dispose();
        }

        private static Dictionary<string, TDatabase> Current()
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx == null)
                return _threadDatabases ?? (_threadDatabases = new Dictionary<string, TDatabase>(StringComparer.OrdinalIgnoreCase));
            if (!(ctx.Items[typeof(TContextDatabases)] is Dictionary<string, TDatabase> map))
            {
                map = new Dictionary<string, TDatabase>(StringComparer.OrdinalIgnoreCase);
                ctx.Items[typeof(TContextDatabases)] = map;
            }
            return map;
        }

        /// <summary>
        /// Ends the databases of a request: a transaction still open (a failed request that did
        /// not roll back) is rolled back and the connection goes back to the pool.
        /// </summary>
        public static void ReleaseRequest(HttpContext ctx)
        {
            if (ctx?.Items[typeof(TContextDatabases)] is Dictionary<string, TDatabase> map)
            {
                ctx.Items.Remove(typeof(TContextDatabases));
                foreach (TDatabase db in map.Values) db.Dispose();
            }
        }
    }

    /// <summary>
    /// Releases each request's databases when the request ends (registered in Web.config under
    /// system.web/httpModules), so that a request that failed inside a transaction leaves no
    /// transaction open; then starts the background jobs the request queued.
    /// </summary>
    public class TContextDatabasesModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.EndRequest += (s, e) =>
            {
                TContextDatabases.ReleaseRequest(((HttpApplication)s).Context);
                BraraRia.N_MISPROAS.Services.AsyncService.StartQueued(((HttpApplication)s).Context);
            };
        }

        public void Dispose() { }
    }
}
