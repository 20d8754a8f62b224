/*
 * Opens one shared database connection on the first read of DB, reading DBServer.ini in the folder
 * UBYsrFolder finds to choose PostgreSQL or ODBC. Callers use the standard DbConnection and
 * DbCommand API. For PostgreSQL the nested PgConnection and PgCommand wrap Npgsql so that every
 * command opens its own pooled physical connection and turns positional '?' placeholders into
 * named ones before it runs. The static string helpers prepare text for SQL literals and LIKE
 * patterns, and pick the escape style from the kind of database already connected.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;
using System.Text;
using Npgsql;

namespace NorlaDor.Ysr
{
    /// <summary>
    /// The connection to the clinic database YSR2000, chosen by DBMSKind in YSR2000\DBServer.ini:
    /// PGSQL goes to PostgreSQL through Npgsql, anything else to SQL Anywhere through ODBC.
    /// In PostgreSQL mode the code's positional '?' placeholders are given names Npgsql binds.
    /// </summary>
    public class UBYsrDataConnection
    {
        public enum DBType
        {
            DBTypeODBC,
            DBTypePostgre,
        }

        static UBYsrDataConnection db;

        /// <summary>
        /// The first read builds and opens the connection. If that throws, db stays null and the
        /// next read tries again.
        /// </summary>
        public static UBYsrDataConnection DB
        {
            get
            {
                if (db == null) db = new UBYsrDataConnection();
                return db;
            }
        }

        public DBType DatabaseType { get; private set; }
        public DbConnection Connection { get; private set; }

        protected UBYsrDataConnection()
        {
            UBIniProfile ini = null;
            string iniFile = Path.Combine(UBYsrFolder.GetFolder(), "DBServer.ini");
            if (File.Exists(iniFile)) ini = new UBIniProfile(iniFile);
            // Without the file, kind is "" and the ODBC branch is taken.
            string kind = ini != null ? ini.GetValue("DBServer", "DBMSKind") : "";
            if (string.Equals(kind, "PGSQL", StringComparison.OrdinalIgnoreCase))
            {
                DatabaseType = DBType.DBTypePostgre;
                string host = ini.GetValue("DBServer", "PGHostIpAddress");
                string port = ini.GetValue("DBServer", "PGPort");
                string name = ini.GetValue("DBServer", "EngineName");
                var csb = new NpgsqlConnectionStringBuilder
                {
                    Host = string.IsNullOrEmpty(host) ? "127.0.0.1" : host,
                    Port = string.IsNullOrEmpty(port) ? 5432 : Convert.ToInt32(port),
                    Database = string.IsNullOrEmpty(name) ? "ysr2000" : name.ToLowerInvariant(),
                    Username = "dba",
                    Password = "sql",
                    SearchPath = "dba,public",
                };
                Connection = new PgConnection(csb.ConnectionString);
            }
            else
            {
                DatabaseType = DBType.DBTypeODBC;
                // Without the file the engine name is ysr2000; with the file but no EngineName key
                // it is "".
                string eng = ini != null ? ini.GetValue("DBServer", "EngineName") : "ysr2000";
                string links = ini != null ? ini.GetValue("DBServer", "CommLinks") : "";
                // LINKS is added only when CommLinks has a value, which is then used as the tcpip
                // host.
                Connection = new OdbcConnection("Driver={SQL Anywhere 17};UID=dba;PWD=sql;ENG=" + eng +
                    (string.IsNullOrEmpty(links) ? "" : ";LINKS=tcpip(host=" + links + ")"));
            }
            // Opened here, so an unreachable server fails on the first read of DB.
            Connection.Open();
        }

        /// <summary>Runs an UPDATE whose single '?' takes the binary value.</summary>
        public void UpdateBinary(string query, string paramName, byte[] data)
        {
            // On PostgreSQL, Bind renames the parameter to p0 when the query has a '?', so
            // paramName doesn't reach the server there. A null array is sent as DBNull.
            using (DbCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandText = query;
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = paramName;
                p.DbType = DbType.Binary;
                p.Value = (object)data ?? DBNull.Value;
                cmd.Parameters.Add(p);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Escapes the LIKE wildcards and quotes of a search text.</summary>
        public static string LikeStr(string s)
        {
            // Chooses the escape style from the connection if one exists; before DB is first read,
            // the bracket style is used. The quotes are doubled first.
            if (s == null) return "";
            if (db != null && db.DatabaseType == DBType.DBTypePostgre)
                return SQLStr(s).Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
            // Example: a%b becomes a[%]b. '[' is escaped first, so the brackets added for % and _
            // aren't escaped again.
            return SQLStr(s).Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        /// <summary>Doubles the single quotes of a text placed inside '...'.</summary>
        public static string SQLStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>'?' placeholders outside quotes become @p0, @p1, ... (null when there are none).</summary>
        internal static string NamePositional(string sql)
        {
            // Returns null when there is no '?' at all, and also (from the end check) when every
            // '?' is inside quotes.
            if (sql == null || sql.IndexOf('?') < 0) return null;
            StringBuilder sb = new StringBuilder(sql.Length + 16);
            char quote = '\0';
            int n = 0;
            foreach (char c in sql)
            {
                // Inside a quoted span, characters are copied until the same quote character
                // closes it. Example: SELECT '?', ? becomes SELECT '?', @p0.
                if (quote != '\0') { if (c == quote) quote = '\0'; sb.Append(c); continue; }
                if (c == '\'' || c == '"') { quote = c; sb.Append(c); continue; }
                if (c == '?') { sb.Append("@p").Append(n++); continue; }
                sb.Append(c);
            }
            return n == 0 ? null : sb.ToString();
        }

        /// <summary>
        /// The clinic database through Npgsql. Each command runs on a pooled connection of its own
        /// (a reader keeps it until it is closed), since the code keeps readers open while it
        /// runs other statements, which SQL Anywhere allows on one connection and PostgreSQL not.
        /// </summary>
        class PgConnection : DbConnection
        {
            /// <summary>
            /// This state is bookkeeping only, since each command opens its own physical
            /// connection.
            /// </summary>
            string connectionString;
            ConnectionState state = ConnectionState.Closed;
            public PgConnection(string connectionString) { this.connectionString = connectionString; }
            public override string ConnectionString { get => connectionString; set => connectionString = value; }
            public override string Database => new NpgsqlConnectionStringBuilder(connectionString).Database;
            public override string DataSource => new NpgsqlConnectionStringBuilder(connectionString).Host;
            public override string ServerVersion => "";
            public override ConnectionState State => state;
            public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();
            /// <summary>
            /// Only the flag changes; there is no physical connection here to close.
            /// </summary>
            public override void Close() => state = ConnectionState.Closed;
            public override void Open()
            {
                // Checks the server once, as opening the EMR's connection would.
                using (NpgsqlConnection c = new NpgsqlConnection(connectionString)) c.Open();
                state = ConnectionState.Open;
            }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
            protected override DbCommand CreateDbCommand() => new PgCommand(this);
            /// <summary>
            /// The caller owns the returned connection and must dispose it.
            /// </summary>
            internal NpgsqlConnection OpenPhysical()
            {
                NpgsqlConnection c = new NpgsqlConnection(connectionString);
                c.Open();
                return c;
            }
        }

        class PgCommand : DbCommand
        {
            /// <summary>
            /// Parameters live on the inner command, so CreateParameter and Parameters pass
            /// straight through to it.
            /// </summary>
            readonly NpgsqlCommand inner = new NpgsqlCommand();
            PgConnection connection;
            public PgCommand(PgConnection connection) { this.connection = connection; }
            /// <summary>
            /// Kept apart from the inner command text until Bind rewrites it.
            /// </summary>
            public override string CommandText { get; set; }
            public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
            public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
            protected override DbConnection DbConnection { get => connection; set => connection = (PgConnection)value; }
            protected override DbParameterCollection DbParameterCollection => inner.Parameters;
            /// <summary>
            /// Transactions aren't supported here, and any value set is ignored.
            /// </summary>
            protected override DbTransaction DbTransaction { get => null; set { } }
            public override void Cancel() => inner.Cancel();
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() => inner.CreateParameter();

            /// <summary>
            /// Names the positional placeholders, and sends text values untyped so the server reads
            /// them as the column they are compared with (the code passes ids as text).
            /// </summary>
            void Bind()
            {
                // The i-th parameter is named p{i} to match @p{i}, so parameters must be added in
                // placeholder order. When there is no '?', the given names are kept.
                string named = NamePositional(CommandText);
                inner.CommandText = named ?? CommandText;
                for (int i = 0; i < inner.Parameters.Count; i++)
                {
                    if (named != null) inner.Parameters[i].ParameterName = "p" + i;
                    if (inner.Parameters[i].Value is string) inner.Parameters[i].NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
                }
                // Every execution opens a new physical connection, which the Execute method that
                // called Bind then owns.
                inner.Connection = connection.OpenPhysical();
            }

            /// <summary>
            /// The using disposes the physical connection after the call and returns it to the
            /// pool.
            /// </summary>
            public override int ExecuteNonQuery() { Bind(); using (inner.Connection) return inner.ExecuteNonQuery(); }
            public override object ExecuteScalar() { Bind(); using (inner.Connection) return inner.ExecuteScalar(); }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
            {
                Bind();
                // CloseConnection ties the physical connection to the reader, so closing the
                // reader releases it. If execution fails, no reader owns it, so it is disposed
                // here.
                try { return inner.ExecuteReader(behavior | CommandBehavior.CloseConnection); }
                catch { inner.Connection.Dispose(); throw; }
            }
            protected override void Dispose(bool disposing) { if (disposing) inner.Dispose(); base.Dispose(disposing); }
        }
    }
}
