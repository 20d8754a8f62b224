/*
 * Reads and writes rows of the dba.LC_SERVICE table for the desk service type, and looks up user,
 * PC and hospital details, on either a Sybase SQL Anywhere or a PostgreSQL database. Repository
 * builds each SQL statement as a string, quoting text values through EscapeSql, and hands it to
 * the static helpers it inherits from YsrDatabase. YsrDatabase picks the engine once, in its
 * static constructor, from DBServer.ini in the folder given by FileHelper.GetYsrPath, and routes
 * every query to the matching nested class. Each nested helper opens a new connection per query,
 * logs the query and closes the connection. On an exception it logs and returns an empty or
 * default result instead of throwing.
 */
using DeskInfo.App.Commons.Codes;
using DeskInfo.App.Commons.Helpers;
using DeskInfo.App.Models;
using System;
using System.Data;
using System.IO;

namespace DeskInfo.App.DAO
{
    /// <summary>
    /// Repository inherits from YsrDatabase only to reach its protected static query helpers. It
    /// keeps no state of its own, so any instance behaves the same as any other.
    /// </summary>
    public class Repository : YsrDatabase
    {
        /// <summary>
        /// The private wrappers below forward to the inherited static helpers, so every query here
        /// goes to whichever engine YsrDatabase.DBMSKind selected.
        /// </summary>
        private int ExecuteNonQuery(string query)
        {
            return YsrDatabase.ExecuteNonQuery(query);
        }

        private DataSet ExecuteDataSet(string query)
        {
            return YsrDatabase.ExecuteDataSet(query);
        }

        private T ExecuteScalar<T>(string query)
        {
            return YsrDatabase.ExecuteScalar<T>(query);
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside the quoted SQL literal it is spliced
        /// into; for example it's becomes it''s. A null input returns null, which string
        /// interpolation then writes as nothing.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// DB 서버 연결 확인
        /// </summary>
        /// <returns></returns>
        public bool PingPong()
        {
            // Any query that yields a result table counts as a live connection; the rows
            // themselves are not inspected.
            string query = $@"SELECT LC_SERVICEID FROM dba.LC_SERVICE";

            var ds = ExecuteDataSet(query);

            // The helpers swallow errors and hand back a DataSet, so a connection that cannot be
            // opened shows up here as zero tables and a false result rather than an exception.
            return ds.Tables.Count > 0;
        }

        /// <summary>
        /// 사용자 정보를 조회
        /// </summary>
        /// <param name="pcid"></param>
        /// <param name="loginID"></param>
        /// <returns></returns>
        public UserInfo GetUserInfo(string pcid, string loginID)
        {
            // PCINFO is joined on a constant PCID rather than on a column, so each user row is
            // paired with that one PC row; if either the PC or the user is missing, no row comes
            // back. The two FOPTION subqueries give the smallest begin year and the largest end
            // year, whatever the user.
            string query = $@"
                      SELECT
                              p.PCID
                            , p.SUBJECT
                            , p.JINRYO
                            , h.YOYANGNUM
                            , h.HNAME
                            , u.USERID
                            , u.UNAME
                            , u.DOCTOR
                            , (SELECT MIN(SETUPVALUE) FROM dba.FOPTION WHERE SETUPROOM = 'FINALE' AND SETUPSECT = 'DATABASE BEGIN YEAR') AS BEGIN_YEAR
                            , (SELECT MAX(SETUPVALUE) FROM dba.FOPTION WHERE SETUPROOM = 'FINALE' AND SETUPSECT = 'DATABASE END YEAR') AS END_YEAR 
                      FROM dba.HOSINFO h 
                      INNER JOIN dba.USERINFO u ON h.YOYANGNUM = u.YOYANGNUM
                      INNER JOIN dba.PCINFO p ON p.PCID = '{EscapeSql(pcid)}'
                      WHERE u.USERID = '{EscapeSql(loginID)}'
                      ";

            var ds = ExecuteDataSet(query);

            string yoyangNum = string.Empty;
            string userName = string.Empty;
            string hname = string.Empty;
            bool isDoctor = false;
            int pcType = 0;
            int subject = 0;
            int beginYear = 0;
            int endYear = 0;

            // Only the first row is read. When nothing matches, the defaults above stand: the
            // caller still gets a UserInfo carrying the given IDs, with empty names, zero subject
            // and years, and PcType cast from 0.
            if (ds.Tables.Count > 0)
            {
                var dt = ds.Tables[0];

                if(dt.Rows.Count > 0)
                {
                    // TryParse leaves the target at 0 when the column is NULL or not numeric, so a
                    // bad value never throws here.
                    int.TryParse(dt.Rows[0]["SUBJECT"].ToString(), out subject);
                    int.TryParse(dt.Rows[0]["JINRYO"].ToString(), out pcType);
                    hname = dt.Rows[0]["HNAME"].ToString();
                    yoyangNum = dt.Rows[0]["YOYANGNUM"].ToString();
                    userName = dt.Rows[0]["UNAME"].ToString();
                    // bool.TryParse accepts only the words True or False in any letter case; a
                    // value such as 1 or Y leaves IsDoctor false.
                    bool.TryParse(dt.Rows[0]["DOCTOR"].ToString(), out isDoctor);
                    int.TryParse(dt.Rows[0]["BEGIN_YEAR"].ToString(), out beginYear);
                    int.TryParse(dt.Rows[0]["END_YEAR"].ToString(), out endYear);
                }
            }

            return new UserInfo
            {
                PcId = pcid,
                LoginId = loginID,
                PcType = (JINRYO)pcType,
                HName = hname,
                YoyangNum = yoyangNum,
                UserName = userName,
                IsDoctor = isDoctor,
                Subject = subject,
                BeginYear = beginYear,
                EndYear = endYear
            };
        }


        /// <summary>
        /// 데스크 정보의 서비스 부가정보 데이터를 조회
        /// </summary>
        /// <param name="deskInfoType">데스크정보 유형</param>
        /// <param name="serviceId">서비스번호</param>
        /// <param name="data">부가정보</param>
        /// <returns></returns>
        public DataTable GetServiceData(DeskInfoType deskInfoType, int serviceId = 0, string data = "")
        {
            // A serviceId of 0 and an empty data value each turn their filter off inside the SQL
            // itself. With serviceId 0 the clause reads ( 0 = 0 OR ServiceID = 0 ), which is
            // always true, while serviceId 7 gives ( 7 = 0 OR ServiceID = 7 ). Data works the same
            // way, and a null data also renders as '' because EscapeSql passes null through. Rows
            // are always limited to the desk service type and the given type.
            string query = $@"
                SELECT LC_ServiceID, ServiceID, Data, CreateDate
                FROM dba.LC_SERVICE
                WHERE SERVICETYPE = {(int)ServiceType.DESK}
                AND TYPE = {(int)deskInfoType}
                AND ( {serviceId} = 0 OR ServiceID = {serviceId} )
                AND ( '{EscapeSql(data)}' = '' OR Data = '{EscapeSql(data)}' )
                ";

            var ds = ExecuteDataSet(query);

            // A query that produced no table still gives the caller a DataTable, so callers can
            // loop over Rows without a null check.
            if (ds.Tables.Count > 0)
                return ds.Tables[0];
            else
                return new DataTable();
        }

        /// <summary>
        /// 서비스 정보를 등록
        /// </summary>
        /// <param name="deskInfoType"></param>
        /// <param name="serviceId"></param>
        /// <param name="data"></param>
        public int NewServiceData(DeskInfoType deskInfoType, int serviceId, string data)
        {
            int result;
            // LC_ServiceID is not listed, so the database assigns it; the statement is then
            // extended below to fetch that generated key.
            string query = $@"
                INSERT INTO dba.LC_SERVICE(ServiceType,Type,ServiceID,Data)
                VALUES({(int)ServiceType.DESK},{(int)deskInfoType},{serviceId},'{EscapeSql(data)}')
            ";

            // The two engines return the new key differently: Sybase through a second statement
            // that reads @@identity, PostgreSQL through a RETURNING clause on the insert itself.
            if (YsrDatabase.DBMSKind == DBMSKinds.SYBASE)
            {
                //생성된 PK 값을 조회
                query += "  ; SELECT @@identity;";
                // The scalar is unboxed as UInt64 and then narrowed to int. If the boxed value has
                // any other type, the cast inside ExecuteScalar fails there and 0 comes back.
                result = (int)ExecuteScalar<UInt64>(query);
            }
            else
            {
                //생성된 PK 값을 조회
                query += "    RETURNING LC_ServiceID;";
                result = ExecuteScalar<int>(query);
            }

            // A failed insert reaches this line with 0, because ExecuteScalar returns default(T)
            // on error, and that 0 is both logged and returned.
            LogHelper.Log("    Created - LC_ServiceID : " + result.ToString());

            return result;
        }

        /// <summary>
        /// 서비스 정보를 변경
        /// </summary>
        /// <param name="lcServiceId"></param>
        /// <param name="data"></param>
        public void UpdServiceDataByPk(int lcServiceId, string data)
        {
            // The ServiceType condition stops a primary key that belongs to another service type
            // from being changed. The affected row count is only logged, so a missing key changes
            // nothing and is not reported to the caller.
            string query = $@"
                UPDATE dba.LC_SERVICE SET 
                Data = '{EscapeSql(data)}'
                WHERE LC_ServiceID = {lcServiceId}
                AND ServiceType = {(int)ServiceType.DESK}
            ";

            var result = ExecuteNonQuery(query);

            LogHelper.DebugLog($"영향받은 행 수 : {result}");
        }

        /// <summary>
        /// 데스크정보 서비스정보를 삭제
        /// </summary>
        /// <param name="lcServiceId"></param>
        public void RemServiceDataByPk(int lcServiceId)
        {
            // Same guard as the update: only a desk service row with this key is deleted, and zero
            // affected rows goes unreported.
            string query = $@"
                DELETE FROM dba.LC_SERVICE
                WHERE LC_ServiceID = {lcServiceId}
                AND ServiceType = {(int)ServiceType.DESK}
            ";

            var result = ExecuteNonQuery(query);

            LogHelper.DebugLog($"영향받은 행 수 : {result}");
        }

        /// <summary>
        /// 데스크정보 오래된 서비스정보를 삭제
        /// </summary>
        public void RemServiceOldData()
        {
            string serviceDate;
            string query;
            int effected;

            //오늘 이전 데이터 삭제
            serviceDate = DateTime.Now.ToString("yyyy-MM-dd");
            // The date string carries no time, so the database compares against midnight of the
            // current day. Rows of this type created on any earlier day are deleted and today's
            // rows stay. Both deletes are limited to Data equal to this PC's ID, so other PCs'
            // rows are left alone.
            query = $@"
                DELETE FROM dba.LC_SERVICE
                WHERE ServiceType = {(int)ServiceType.DESK}
                AND Type = {(int)DeskInfoType.Home_DailyPopupActivated}
                AND CreateDate < '{serviceDate}'
                AND Data = '{EscapeSql(Globals.Instance.PCID)}'
            ";

            effected = ExecuteNonQuery(query);
            LogHelper.DebugLog($"영향받은 행 수 : {effected}");

            //2일전 이전 데이터 삭제
            serviceDate = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd");
            // Pause rows get a two-day window. Run on day D, the cutoff is midnight of D-2, so
            // rows from D-2, D-1 and D remain and older ones are deleted.
            query = $@"
                DELETE FROM dba.LC_SERVICE
                WHERE ServiceType = {(int)ServiceType.DESK}
                AND Type = {(int)DeskInfoType.Home_DailyPopupPause}
                AND CreateDate < '{serviceDate}'
                AND Data = '{EscapeSql(Globals.Instance.PCID)}'
            ";

            effected = ExecuteNonQuery(query);
            LogHelper.DebugLog($"영향받은 행 수 : {effected}");
        }

        /// <summary>
        /// 오늘 통계가 이미 저장되었는지 확인
        /// </summary>
        /// <param name="liveInfoType"></param>
        /// <param name="shaStatsUniqueKey"></param>
        /// <returns></returns>
        public bool ExistsTodayStats(DeskInfoType liveInfoType, string shaStatsUniqueKey)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");

            // A row counts as today's when CreateDate is at or after midnight of the current local
            // day and Data holds the hashed key. Any number of matching rows gives true.
            string query = $@"
SELECT Data
FROM dba.LC_SERVICE 
WHERE Type = {(int)liveInfoType}
AND ServiceType = {(int)ServiceType.DESK}
AND Data = '{EscapeSql(shaStatsUniqueKey)}'
AND CreateDate >= '{today}'";

            var ds = ExecuteDataSet(query);
            // Both checks are needed because a failed query can yield a DataSet with no tables.
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }
    }


    /// <summary>
    /// Holds the database engine choice and address, read once per process from the INI file, and
    /// routes each query to the Sybase or PostgreSQL helper. All members are static, so the static
    /// constructor runs before any of them is first used. An exception thrown there leaves the type
    /// unusable for the rest of the process.
    /// </summary>
    public class YsrDatabase
    {
        #region 연결문자열 INI파일 항목 명칭
        /// <summary>
        /// These constants are the INI file name and key names looked up in that file.
        /// </summary>
        private const string CommLinks = "CommLinks";
        private const string EngineName = "EngineName";
        private const string IniFileName = "DBServer.ini";
        private const string DBMSVersion = "DBMSVersion";
        #endregion

        /// <summary>
        /// Set only in the static constructor. Every query helper branches on it, so it fixes the
        /// engine for the life of the process.
        /// </summary>
        public static DBMSKinds DBMSKind { get; }

        public static string DBVersion { get; }

        public static string DBIP { get; }

        private static string DBEngine { get; }

        /// <summary>
        /// 의사랑 프로그램 폴더에 설치된 DBServer.ini 파일을 읽어 데이터베이스 설정 보관
        /// </summary>
        static YsrDatabase()
        {
            var iniFile = Path.Combine(FileHelper.GetYsrPath, IniFileName);

            if (string.IsNullOrEmpty(iniFile))
            {
                throw new FileNotFoundException("의사랑 데이터베이스 연결 설정 정보(DBServer.ini)를 조회할 수 없습니다.");
            }

            //INI 파일을 읽는다
            var ini = new IniFile(iniFile);

            //DBMS 종류 구하기('SYBASE','PGSQL')
            var dbmsKind = ini.GetString(nameof(DBMSKind));
            // An empty value, or SYBASE in any letter case, selects Sybase; any other text, such
            // as PGSQL, selects PostgreSQL. The key looked up is the property's own name,
            // DBMSKind.
            DBMSKind = string.IsNullOrEmpty(dbmsKind) || dbmsKind.ToUpper().Equals("SYBASE") ? DBMSKinds.SYBASE : DBMSKinds.PGSQL;

            //접속 대상 ip
            DBIP = DBMSKind == DBMSKinds.SYBASE ? ini.GetString(CommLinks) : ini.GetString("PGHostIpAddress");
            // Used only in the Sybase connection string; PostgreSQL reads its own host and port
            // keys.
            DBEngine = ini.GetString(EngineName);

            //DBMS 버전
            DBVersion = ini.GetString(DBMSVersion);
        }

        /// <summary>
        /// Each of the three helpers makes the same branch on DBMSKind, so adding an engine means
        /// changing all three.
        /// </summary>
        protected static int ExecuteNonQuery(string query)
        {
            if (DBMSKind == DBMSKinds.SYBASE)
                return Sybase.ExecuteNonQuery(query);
            else
                return PostgreSQL.ExecuteNonQuery(query);
        }

        protected static DataSet ExecuteDataSet(string query)
        {
            if (DBMSKind == DBMSKinds.SYBASE)
                return Sybase.ExecuteDataSet(query);
            else
                return PostgreSQL.ExecuteDataSet(query);
        }

        protected static T ExecuteScalar<T>(string query)
        {
            if (DBMSKind == DBMSKinds.SYBASE)
                return Sybase.ExecuteScalar<T>(query);
            else
                return PostgreSQL.ExecuteScalar<T>(query);
        }

        /// <summary>
        /// Builds its connection string once from the outer type's engine name and address. Reading
        /// those static properties makes sure the outer static constructor has already run.
        /// </summary>
        private class Sybase
        {
            #region 데이터베이스 관련 변수         
            private const string UserId = "liveinfo";
            private const string Pwd = "<DB_PASSWORD>";
            private const string ConnectionStringFormat = @"DatabaseName=YSR2000;EngineName={0};uid={1};pwd={2};LINKs={3};PrefetchBuffer=2M;PrefetchRows=200;COMP=YES;COMPTH=3000;IDLE=1;Connection Timeout=30;Max Pool Size = 2000";
            private static string YsrLiveInfoConnectionString { get; }

            static Sybase()
            {
                YsrLiveInfoConnectionString = string.Format(ConnectionStringFormat, DBEngine, UserId, Pwd, DBIP);
            }

            /// <summary>
            /// Each read of this property creates and opens a new connection through GetConnection,
            /// or yields null if opening fails, so every query gets its own connection.
            /// </summary>
            private static iAnywhere.Data.SQLAnywhere.SAConnection YsrLiveInfoConnection => GetConnection(YsrLiveInfoConnectionString);
            #endregion

            #region 공용 메소드
            /// <summary>
            /// ADO.NET의 ExecuteNonQuery메소드를 이용하는 Sybase DBMS 쿼리 실행
            /// </summary>
            /// <param name="query">실행할 Sybase 쿼리</param>
            /// <returns>Sybase 쿼리의 영향받은 행수</returns>
            public static int ExecuteNonQuery(string query)
            {
                // A using block accepts null, so a failed open reaches the try with conn set to
                // null; the null-conditional Close in finally allows for that.
                using (var conn = YsrLiveInfoConnection)
                {
                    try
                    {
                        var cmd = new iAnywhere.Data.SQLAnywhere.SACommand(query, conn);
                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.ErrorLog(ex, query);
                        // Returning 0 on an exception makes a failure look the same as a statement
                        // that affected no rows.
                        return 0;
                    }
                    finally
                    {
                        // The finally block logs the query on both the success path and the
                        // failure path before closing.
                        LogHelper.DebugLog($"[DBMSKind : {DBMSKind}] {query}");
                        LogHelper.Log(query);
                        conn?.Close();
                    }
                }
            }

            /// <summary>
            /// Sybase DBMS의 쿼리 실행하고 DataSet 반환
            /// </summary>
            /// <param name="query">Sybase 쿼리</param>
            /// <returns></returns>
            public static DataSet ExecuteDataSet(string query)
            {
                var result = new DataSet();

                using (var conn = YsrLiveInfoConnection)
                {
                    try
                    {
                        // A connection that could not be opened returns an empty DataSet early;
                        // the finally block still logs and runs.
                        if (conn == null)
                            return new DataSet();

                        var cmd = new iAnywhere.Data.SQLAnywhere.SACommand(query, conn);
                        var adapter = new iAnywhere.Data.SQLAnywhere.SADataAdapter(cmd);
                        // Fill adds one table per result set; the callers in this document read
                        // only the first.
                        adapter.Fill(result);

                        conn?.Close();

                        return result;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.DebugErrorLog(ex, query);
                        // On failure the DataSet is returned as it stands and may have no tables,
                        // which is why callers check Tables.Count before indexing.
                        return result;
                    }
                    finally
                    {
                        // The inner try stops a failure while logging or closing from escaping
                        // finally and replacing the result already being returned.
                        try
                        {
                            LogHelper.DebugLog($"[DBMSKind : {DBMSKind}] {query}");
                            conn?.Close();
                        }
                        catch { }
                    }
                }
            }

            /// <summary>
            /// Sybase DBMS의 쿼리 실행하고 첫번째 Row, 첫번째 Column 값을 반환
            /// </summary>
            /// <param name="query">Sybase 쿼리</param>
            /// <returns></returns>
            public static T ExecuteScalar<T>(string query)
            {
                using (var conn = YsrLiveInfoConnection)
                {
                    try
                    {
                        var cmd = new iAnywhere.Data.SQLAnywhere.SACommand(query, conn);

                        // The cast unboxes the first column of the first row. For a value-type T
                        // it succeeds only when the boxed value is exactly T; a null result or any
                        // other type throws, and the catch returns default(T).
                        return (T)cmd.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.ErrorLog(ex);
                        return default(T);
                    }
                    finally
                    {
                        try
                        {
                            LogHelper.DebugLog($"[DBMSKind : {DBMSKind}] {query}");
                            LogHelper.Log(query);
                            conn?.Close();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.ErrorLog(ex);
                        }
                    }
                }
            }
            #endregion

            /// <summary>
            /// Opens the connection before returning it, so callers can run commands straight away.
            /// On failure it logs and returns null, and it also shows a message box in modes
            /// ordered before ExecutionMode.Live.
            /// </summary>
            private static iAnywhere.Data.SQLAnywhere.SAConnection GetConnection(string connectionString)
            {
                try
                {
                    var connection = new iAnywhere.Data.SQLAnywhere.SAConnection(connectionString);
                    connection.Open();
                    return connection;
                }
                catch (Exception ex)
                {
                    if (Exec.Mode < ExecutionMode.Live)
                    {
                        System.Windows.Forms.MessageBox.Show($"데이터 베이스에 연결 할 수 없습니다.{Environment.NewLine}{connectionString }");
                    }

                    LogHelper.ErrorLog(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Mirrors the Sybase helper, except that the connection comes back unopened and each
        /// method opens it itself.
        /// </summary>
        private class PostgreSQL
        {
            #region 데이터베이스 관련 변수
            private const string UserId = "liveinfo";
            private const string Pwd = "<DB_PASSWORD>";
            private const string ConnectionStringFormat = @"Host={0};Port={1};Username={2};Password={3};Database=ysr2000;Timeout=30;CommandTimeout=120";
            private static string YsrLiveInfoConnectionString { get; }

            /// <summary>
            /// Rereads the INI file instead of using DBIP, because it also needs the host name
            /// fallback and the port. PGHostIpAddress is used when present; otherwise PGHostName
            /// becomes the host.
            /// </summary>
            static PostgreSQL()
            {
                //Postgre Port 추출
                string iniFile = Path.Combine(FileHelper.GetYsrPath, IniFileName);
                var ini = new IniFile(iniFile);
                var ip = ini.GetString("PGHostIpAddress");
                var hostname = ini.GetString("PGHostName");
                string host = string.IsNullOrEmpty(ip) ? hostname : ip;
                var port = ini.GetString("PGPort");

                YsrLiveInfoConnectionString = string.Format(ConnectionStringFormat, host, port, UserId, Pwd);
            }

            /// <summary>
            /// Each read builds a new, closed NpgsqlConnection. It is opened inside each method's
            /// try, so a failure to open is caught and logged there.
            /// </summary>
            private static Npgsql.NpgsqlConnection YsrLiveInfoConnection => GetConnection(YsrLiveInfoConnectionString);
            #endregion

            #region 공용 메소드
            /// <summary>
            /// ADO.NET의 ExecuteNonQuery메소드를 이용하는 PostgreSQL DBMS 쿼리 실행
            /// </summary>
            /// <param name="query">실행할 PostgreSQL 쿼리</param>
            /// <returns>PostgreSQL 쿼리의 영향받은 행수</returns>
            public static int ExecuteNonQuery(string query)
            {
                using (var conn = YsrLiveInfoConnection)
                {
                    try
                    {
                        conn.Open();
                        var cmd = new Npgsql.NpgsqlCommand(query, conn);
                        return cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.ErrorLog(ex, query);
                        return 0;
                    }
                    finally
                    {
                        LogHelper.DebugLog($"[DBMSKind : {DBMSKind}] {query}");
                        LogHelper.Log(query);
                        conn.Close();
                    }
                }
            }

            /// <summary>
            /// PostgreSQL DBMS의 쿼리 실행하고 DataSet 반환
            /// </summary>
            /// <param name="query">PostgreSQL 쿼리</param>
            /// <returns></returns>
            public static DataSet ExecuteDataSet(string query)
            {
                DataSet dataSet = new DataSet();

                using (var conn = YsrLiveInfoConnection)
                {
                    try
                    {
                        conn.Open();
                        var cmd = new Npgsql.NpgsqlCommand(query, conn);
                        var adapter = new Npgsql.NpgsqlDataAdapter(cmd);
                        adapter.Fill(dataSet);

                        return dataSet;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.DebugErrorLog(ex, query);
                        return dataSet;
                    }
                    finally
                    {
                        try
                        {
                            LogHelper.DebugLog(query);
                            conn?.Close();
                        }
                        catch { }
                    }
                }
            }

            /// <summary>
            /// PostgreSQL DBMS의 쿼리 실행하고 첫번째 Row, 첫번째 Column 값을 반환
            /// </summary>
            /// <param name="query">PostgreSQL 쿼리</param>
            /// <returns></returns>
            public static T ExecuteScalar<T>(string query)
            {
                using (var conn = YsrLiveInfoConnection)
                {
                    try
                    {
                        conn.Open();
                        var cmd = new Npgsql.NpgsqlCommand(query, conn);

                        // Same unboxing rule as the Sybase version: a value-type T needs the boxed
                        // value to be exactly T, otherwise default(T) comes back through the
                        // catch.
                        return (T)cmd.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.ErrorLog(ex);
                        return default(T);
                    }
                    finally
                    {
                        try
                        {
                            LogHelper.DebugLog($"[DBMSKind : {DBMSKind}] {query}");
                            LogHelper.Log(query);
                            conn?.Close();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.ErrorLog(ex);
                        }
                    }
                }
            }
            #endregion

            /// <summary>
            /// Only constructs the connection and does not open it. Any exception from construction
            /// is logged and turned into null, and the message box is shown only in modes ordered
            /// before ExecutionMode.Live.
            /// </summary>
            private static Npgsql.NpgsqlConnection GetConnection(string connectionString)
            {
                try
                {
                    return new Npgsql.NpgsqlConnection(connectionString);
                }
                catch (Exception ex)
                {
                    if (Exec.Mode < ExecutionMode.Live)
                    {
                        System.Windows.Forms.MessageBox.Show($"데이터 베이스에 연결 할 수 없습니다.{Environment.NewLine}{connectionString }");
                    }

                    LogHelper.ErrorLog(ex);
                    return null;
                }
            }
        }

    }
}
