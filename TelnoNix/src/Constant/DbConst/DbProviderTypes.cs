/*
 * Database backends the program tells apart; None is the default value.
 */
namespace TelnoNix.Constant.DbConst
{
    public enum DbProviderTypes
    {
        None,
        Sybase,
        PostgreSql
    }
}
