using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using TelnoNix.Constant.DbConst;
using TelnoNix.Constant.ErrorConst;

namespace TelnoNix.Database
{
    /// <summary>
    /// Connection to the EMR database YSR2000, set by DBServer.ini in the YSR2000 folder (the
    /// current directory): SQL Anywhere when DBMSKind is empty or SYBASE, PostgreSQL otherwise.
    /// </summary>
    public static class ConnectionStringFactory
    {
        public static readonly string IniFileName = "DBServer.ini";
        private const string UserId = "liveinfo";
        private const string Pwd = "<DB_PASSWORD>";

        public static DbProviderTypes ProviderType { get; }

        public static string ConnectionString { get; }

        public static bool UsingPostgreSql => ProviderType == DbProviderTypes.PostgreSql;

        static ConnectionStringFactory()
        {
            if (!File.Exists(IniFileName))
            {
                throw new FileNotFoundException(ErrorMessages.DBServerINIFileNotFound, IniFileName);
            }
            var lines = File.ReadAllLines(IniFileName, Encoding.Default);
            string Get(string key) => lines.Where(l => l.StartsWith(key + "=", System.StringComparison.OrdinalIgnoreCase)).Select(l => l.Substring(key.Length + 1).Trim()).FirstOrDefault() ?? string.Empty;

            var dbmsKind = Get(Literals.DbmsKind);
            ProviderType = string.IsNullOrEmpty(dbmsKind) || dbmsKind.ToUpper().Equals("SYBASE") ? DbProviderTypes.Sybase : DbProviderTypes.PostgreSql;
            if (UsingPostgreSql)
            {
                var host = string.IsNullOrEmpty(Get(Literals.PgHostIpAddress)) ? Get(Literals.PgHostName) : Get(Literals.PgHostIpAddress);
                ConnectionString = $"Host={host};Port={Get(Literals.PgPort)};Username={UserId};Password={Pwd};Database=ysr2000;Timeout=30;CommandTimeout=120";
            }
            else
            {
                var links = string.IsNullOrEmpty(Get(Literals.CommLinks)) ? Get(Literals.HostName) : Get(Literals.CommLinks);
                ConnectionString = $"DatabaseName=YSR2000;EngineName={Get(Literals.EngineName)};uid={UserId};pwd={Pwd};LINKs={links};Connection Timeout=30";
            }
        }
    }

    /// <summary>
    /// Runs a query on a new connection and maps the rows with Dapper.
    /// </summary>
    public static class QueryFactory
    {
        private static IDbConnection CreateConnection()
        {
            if (ConnectionStringFactory.UsingPostgreSql)
            {
                return new Npgsql.NpgsqlConnection(ConnectionStringFactory.ConnectionString);
            }
            var connection = DbProviderFactories.GetFactory("iAnywhere.Data.SQLAnywhere").CreateConnection();
            connection.ConnectionString = ConnectionStringFactory.ConnectionString;
            return connection;
        }

        public static IEnumerable<T> Get<T>(string sql, object param, IDbTransaction transaction, bool buffered)
        {
            if (transaction != null)
            {
                return transaction.Connection.Query<T>(sql, param, transaction, buffered);
            }
            using (var connection = CreateConnection())
            {
                return connection.Query<T>(sql, param, null, true).ToList();
            }
        }
    }
}
