/*
 * Lists the database providers, with None as the zero default.
 */
namespace QuavaLia.Const.DbConst
{
    public enum DbProviderTypes
    {
        None = 0,
        Sybase = 1,
        PostgreSql = 2
    }
}
