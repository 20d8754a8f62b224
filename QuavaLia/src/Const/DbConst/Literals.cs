/*
 * Holds string keys for database connection settings. Because they are static readonly fields and
 * not const, callers read them at runtime instead of having the values copied in at compile time.
 */
namespace QuavaLia.Const.DbConst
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
