/*
 * Setting-name strings for database connection details; the PG-prefixed keys name PostgreSQL host
 * address, host name and port.
 */
namespace TelnoNix.Constant.DbConst
{
    public static class Literals
    {
        public static readonly string DbmsKind = "DBMSKind";
        public static readonly string CommLinks = "CommLinks";
        public static readonly string EngineName = "EngineName";
        public static readonly string HostName = "HostName";
        public static readonly string PgHostIpAddress = "PGHostIpAddress";
        public static readonly string PgHostName = "PGHostName";
        public static readonly string PgPort = "PGPort";
    }
}
