/*
 * Builds an ODBC connection string from DBServer.ini in the install folder and runs SQL through a
 * fresh connection opened for each call. Fill methods copy reader rows into a DataTable, either
 * creating upper-cased columns or matching a schema already there; the overloads that take values
 * bind them to ? markers in order. An OdbcException is written to standard error, then rethrown by
 * the fill, scalar and reader calls, while the NonQuery calls return false instead. One reader and
 * its connection stay open between calls until CloseYSRExecuteReader or the next YSRExecuteReader
 * closes them.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>
    /// YSR2000 데이터베이스 연결 (ODBC). DBServer.ini [DBServer] DBMSKind=PGSQL 이면 PostgreSQL
    /// (Driver={PostgreSQL Unicode}, PGHostIpAddress/PGPort, 데이터베이스 EngineName), 아니면 SQL Anywhere
    /// (EngineName, CommLinks).
    /// </summary>
    public class YSRConnect
    {
        /// <summary>조회 중인 통계 조건 (StatQueryCom이 조회 전에 넘긴다)</summary>
        public static YSRStatSearchCondi YSRCondi;

        /// <summary>
        /// Also serves as the loaded flag: once it is non-null, LoadSettings returns at once, so
        /// edits to the ini file after the first load are not picked up.
        /// </summary>
        private static string m_ConnectionString;
        private static bool m_UsingPostgreSql;
        private static string m_LocalIPAddress;
        /// <summary>
        /// The reader returned by YSRExecuteReader and the connection it depends on. Both outlive
        /// that call and are closed together by CloseYSRExecuteReader.
        /// </summary>
        private static OdbcConnection m_ReaderConnection;
        private static OdbcDataReader m_Reader;

        private static void LoadSettings()
        {
            if (m_ConnectionString != null) return;
            string ini = System.IO.Path.Combine(UBString.GetYSRPath(), "DBServer.ini");
            StringBuilder sb = new StringBuilder(256);
            // One StringBuilder is reused for every key, with 256 passed as its length. Each call
            // turns it into a string at once, so a later read does not change an earlier result.
            Func<string, string, string> read = (key, def) =>
            {
                CiniMgr.GetPrivateProfileString("DBServer", key, def, sb, 256, ini);
                return sb.ToString();
            };
            string kind = read("DBMSKind", "");
            string engine = read("EngineName", "ysr2000");
            // The comparison ignores case, so pgsql also selects PostgreSQL; a missing key or any
            // other value selects SQL Anywhere.
            m_UsingPostgreSql = string.Equals(kind, "PGSQL", StringComparison.OrdinalIgnoreCase);
            if (m_UsingPostgreSql)
            {
                // EngineName becomes the PostgreSQL database name. Host, port and account each
                // come from their own key, with fallbacks.
                m_ConnectionString = "Driver={PostgreSQL Unicode};Server=" + read("PGHostIpAddress", "127.0.0.1") +
                                     ";Port=" + read("PGPort", "5432") + ";Database=" + engine +
                                     ";Uid=" + read("PGUserId", "dba") + ";Pwd=" + read("PGPassword", "sql") + ";";
            }
            else
            {
                // EngineName is used as both engine and database name, the account is fixed, and
                // only the TCP/IP host comes from CommLinks.
                m_ConnectionString = "Driver={SQL Anywhere 11};ENG=" + engine + ";DBN=" + engine +
                                     ";UID=dba;PWD=sql;LINKS=tcpip(host=" + read("CommLinks", "127.0.0.1") + ")";
            }
        }

        /// <summary>PostgreSQL 을 쓰는지 (DBServer.ini DBMSKind=PGSQL)</summary>
        public static bool UsingPostgreSql
        {
            // Both properties call LoadSettings first, so whichever one is read first causes the
            // ini file to be loaded.
            get { LoadSettings(); return m_UsingPostgreSql; }
        }

        public static string ConnectionString
        {
            get { LoadSettings(); return m_ConnectionString; }
        }

        /// <summary>이 컴퓨터의 IPv4 주소</summary>
        public static string YSRLocalIPAddress
        {
            get
            {
                if (m_LocalIPAddress != null) return m_LocalIPAddress;
                // Set before the lookup, so a SocketException, or a host with no non-loopback IPv4
                // address, leaves the loopback default; that result is cached as well.
                m_LocalIPAddress = "127.0.0.1";
                try
                {
                    foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
                        if (ip.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ip)) { m_LocalIPAddress = ip.ToString(); break; }
                }
                catch (SocketException) { }
                return m_LocalIPAddress;
            }
        }

        private static OdbcConnection Open()
        {
            OdbcConnection conn = new OdbcConnection(ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>이 라이브러리의 SQL: 값은 ? 자리의 매개변수로 넘긴다</summary>
        internal static DataTable FillWithParams(string aQuery, string aTableName, params object[] aArgs)
        {
            DataTable table = new DataTable(aTableName);
            try
            {
            using (OdbcConnection conn = Open())
            using (OdbcCommand cmd = new OdbcCommand(aQuery, conn))
            {
                // ODBC binds parameters by position, not by the @p names, so aArgs must follow the
                // order of the ? markers. A null argument is sent as DBNull.
                for (int i = 0; i < aArgs.Length; i++) cmd.Parameters.AddWithValue("@p" + i, aArgs[i] ?? DBNull.Value);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    // Names are upper-cased so callers index them the same way for either
                    // database. A field whose type the driver does not report becomes a string
                    // column.
                    for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i).ToUpperInvariant(), reader.GetFieldType(i) ?? typeof(string));
                    object[] values = new object[reader.FieldCount];
                    // The values array is reused for every row; Rows.Add copies its items into a
                    // new row, so each row keeps its own values.
                    while (reader.Read()) { reader.GetValues(values); table.Rows.Add(values); }
                }
            }
            }
            catch (OdbcException ex) { Log(aQuery, ex); throw; }
            return table;
        }

        /// <summary>SQL 과 오류를 표준 오류에 적는다 (조회 클래스들이 예외를 삼키므로)</summary>
        private static void Log(string aQuery, Exception aEx)
        {
            Console.Error.WriteLine("[YSRConnect] " + aEx.Message.Trim() + Environment.NewLine + "  SQL: " + aQuery);
        }

        /// <summary>값을 ? 자리 매개변수로 넘기는 조회</summary>
        public static DataTable YSRExecuteFill(string aQuery, string aTableName, params object[] aValues)
        {
            return FillWithParams(aQuery, aTableName, aValues);
        }

        /// <summary>값을 ? 자리 매개변수로 넘기는 실행 (성공하면 true)</summary>
        public static bool YSRExecuteNonQuery(string aQuery, params object[] aValues)
        {
            try
            {
                return NonQueryWithParams(aQuery, aValues);
            }
            catch (OdbcException ex)
            {
                Log(aQuery, ex);
                return false;
            }
        }

        private static bool NonQueryWithParams(string aQuery, params object[] aArgs)
        {
            using (OdbcConnection conn = Open())
            using (OdbcCommand cmd = new OdbcCommand(aQuery, conn))
            {
                for (int i = 0; i < aArgs.Length; i++) cmd.Parameters.AddWithValue("@p" + i, aArgs[i] ?? DBNull.Value);
                // Returns true when the driver reports zero or more affected rows; a result of -1
                // gives false.
                return cmd.ExecuteNonQuery() >= 0;
            }
        }

        public static DataTable YSRExecuteFill(string aQuery, string aTableName)
        {
            DataTable table = new DataTable(aTableName);
            YSRExecuteFill(aQuery, table);
            return table;
        }

        /// <summary>조회 결과를 aTable에 채운다. 열은 이름(대소문자 무시)으로 맞춘다.</summary>
        public static DataTable YSRExecuteFill(string aQuery, DataTable aTable)
        {
            try
            {
            using (OdbcConnection conn = Open())
            using (OdbcCommand cmd = new OdbcCommand(aQuery, conn))
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                // A table that already has columns is treated as the schema: fields are matched to
                // its columns by name, and fields it lacks stay null and are skipped. An empty
                // table gets one new column per field.
                bool typed = aTable.Columns.Count > 0;
                int n = reader.FieldCount;
                DataColumn[] cols = new DataColumn[n];
                for (int i = 0; i < n; i++)
                {
                    string name = reader.GetName(i);
                    if (typed)
                    {
                        cols[i] = aTable.Columns[name];
                        continue;
                    }
                    // 같은 이름이 두 번 오면 두 번째는 이름 뒤에 순번을 붙인다
                    string col = name.ToUpperInvariant();
                    // Example: fields ID, NAME and name at positions 0, 1 and 2 give columns ID,
                    // NAME and NAME2, because the third upper-cases to a name already present.
                    cols[i] = aTable.Columns.Add(aTable.Columns.Contains(col) ? col + i : col, reader.GetFieldType(i) ?? typeof(string));
                }
                aTable.BeginLoadData();
                while (reader.Read())
                {
                    DataRow row = aTable.NewRow();
                    for (int i = 0; i < n; i++)
                    {
                        if (cols[i] == null) continue;
                        object v = reader.GetValue(i);
                        if (v == DBNull.Value || v == null) { row[cols[i]] = DBNull.Value; continue; }
                        // Other values bound for a string column are turned into text. Empty text
                        // bound for a typed column is stored as DBNull, because it cannot be
                        // converted.
                        if (cols[i].DataType == typeof(string)) v = Convert.ToString(v);
                        else if (v is string && ((string)v).Length == 0) { row[cols[i]] = DBNull.Value; continue; }
                        row[cols[i]] = v;
                    }
                    aTable.Rows.Add(row);
                }
                aTable.EndLoadData();
                // Marks every loaded row as unchanged, so later edits are tracked against the
                // query result.
                aTable.AcceptChanges();
            }
            }
            catch (OdbcException ex) { Log(aQuery, ex); throw; }
            return aTable;
        }

        /// <summary>첫 행 첫 열을 글자로 (없거나 NULL 이면 빈 글자)</summary>
        public static string YSRExecuteScalar(string aQuery)
        {
            try
            {
                using (OdbcConnection conn = Open())
                using (OdbcCommand cmd = new OdbcCommand(aQuery, conn))
                {
                    // Convert.ToString gives an empty string both when no row comes back and when
                    // the value is DBNull.
                    return Convert.ToString(cmd.ExecuteScalar());
                }
            }
            catch (OdbcException ex) { Log(aQuery, ex); throw; }
        }

        /// <summary>실행에 성공하면 true</summary>
        public static bool YSRExecuteNonQuery(string aQuery)
        {
            try
            {
                using (OdbcConnection conn = Open())
                using (OdbcCommand cmd = new OdbcCommand(aQuery, conn))
                {
                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch (OdbcException ex)
            {
                Log(aQuery, ex);
                return false;
            }
        }

        /// <summary>읽기 전용 Reader 하나를 연다 (앞의 것은 닫는다). 다 읽으면 CloseYSRExecuteReader.</summary>
        public static OdbcDataReader YSRExecuteReader(string aQuery)
        {
            // Only one reader exists at a time. The previous reader and its connection are closed
            // first, so a caller still reading the old one loses it.
            CloseYSRExecuteReader();
            m_ReaderConnection = Open();
            OdbcCommand cmd = new OdbcCommand(aQuery, m_ReaderConnection);
            // If execution fails, the new connection is closed before the exception is rethrown,
            // so no reader is left open.
            try { m_Reader = cmd.ExecuteReader(); }
            catch (OdbcException ex) { Log(aQuery, ex); CloseYSRExecuteReader(); throw; }
            return m_Reader;
        }

        public static void CloseYSRExecuteReader()
        {
            if (m_Reader != null) { m_Reader.Close(); m_Reader = null; }
            if (m_ReaderConnection != null) { m_ReaderConnection.Close(); m_ReaderConnection = null; }
        }

        /// <summary>조회할 때 쓰는 열 식 (주민번호 열은 그대로 읽는다)</summary>
        public static string GetSearchField(string aColumn)
        {
            return aColumn;
        }

        /// <summary>표 aTable 에 열 aColumn 이 있는지</summary>
        public static bool IsExistColumn(string aTable, string aColumn)
        {
            // PostgreSQL compares table and column names without regard to case, within schema
            // dba. The SQL Anywhere catalog query compares them as given.
            string sql = UsingPostgreSql
                ? "SELECT COUNT(*) FROM information_schema.columns WHERE table_schema = 'dba' AND lower(table_name) = lower(?) AND lower(column_name) = lower(?)"
                : "SELECT COUNT(*) FROM SYS.SYSCOLUMN C, SYS.SYSTABLE T WHERE C.TABLE_ID = T.TABLE_ID AND T.TABLE_NAME = ? AND C.COLUMN_NAME = ?";
            // COUNT(*) without grouping returns exactly one row, so Rows[0][0] holds the number of
            // matching columns.
            return Convert.ToInt32(FillWithParams(sql, "COLUMNS", aTable, aColumn).Rows[0][0]) > 0;
        }
    }
}
