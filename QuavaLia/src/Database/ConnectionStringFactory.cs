using QuavaLia.Const;
using QuavaLia.Const.DbConst;
using QuavaLia.Const.ErrorConst;
using QuavaLia.Util;
using System.IO;

namespace QuavaLia.Database
{
    /// <summary>
    /// Builds the connection string of the EMR database YSR2000 from DBServer.ini in the YSR2000
    /// folder: SQL Anywhere when DBMSKind is empty or SYBASE, PostgreSQL otherwise.
    /// </summary>
    public static class ConnectionStringFactory
    {
        private const string UserId = "liveinfo";
        private const string Pwd = "<DB_PASSWORD>";
        private const string SybaseFormat = @"DatabaseName=YSR2000;EngineName={0};uid={1};pwd={2};LINKs={3};Connection Timeout=30";
        private const string PostgreSqlFormat = @"Host={0};Port={1};Username={2};Password={3};Database=ysr2000;Timeout=30;CommandTimeout=120";

        public static DbProviderTypes ProviderType { get; }

        public static string ConnectionString { get; }

        public static bool UsingPostgreSql => ProviderType == DbProviderTypes.PostgreSql;

        /// <summary>
        /// Runs once, on first use of any member. A missing DBServer.ini throws here, and the type
        /// then stays unusable for the life of the process.
        /// </summary>
        static ConnectionStringFactory()
        {
            var iniFile = Path.Combine(PathUtil.GetYsrPath(), FileConsts.DBServerIniFilename);
            if (!File.Exists(iniFile))
            {
                throw new FileNotFoundException(ErrorMessages.DBServerINIFileNotFound, iniFile);
            }

            var ini = new IniFile(iniFile);
            var dbmsKind = ini.GetString(Literals.DbmsKind);
            // An empty DBMSKind or SYBASE in any letter case selects SQL Anywhere. Every other
            // value selects PostgreSQL.
            ProviderType = string.IsNullOrEmpty(dbmsKind) || dbmsKind.ToUpper().Equals("SYBASE") ? DbProviderTypes.Sybase : DbProviderTypes.PostgreSql;

            if (UsingPostgreSql)
            {
                var ip = ini.GetString(Literals.PgHostIpAddress);
                // The IP address wins when set. The host name is used only when the IP entry is
                // empty.
                var host = string.IsNullOrEmpty(ip) ? ini.GetString(Literals.PgHostName) : ip;
                ConnectionString = string.Format(PostgreSqlFormat, host, ini.GetString(Literals.PgPort), UserId, Pwd);
            }
            else
            {
                var links = ini.GetString(Literals.CommLinks);
                // CommLinks wins when set. Otherwise the host name becomes the LINKS value.
                ConnectionString = string.Format(SybaseFormat, ini.GetString(Literals.EngineName), UserId, Pwd, string.IsNullOrEmpty(links) ? ini.GetString(Literals.HostName) : links);
            }
        }
    }
}
