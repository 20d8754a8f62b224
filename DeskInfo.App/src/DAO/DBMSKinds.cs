/*
 * Database kinds; PGSQL is an alias sharing the value 2 with POSTGRE.
 */
namespace DeskInfo.App.DAO
{
    public enum DBMSKinds
    {
        SYBASE = 1,
        POSTGRE = 2,
        PGSQL = POSTGRE
    }
}
