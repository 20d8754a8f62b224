/*
 * Tells whether the database is reachable through QueryFactory's liveness check.
 */
using QuavaLia.Database;

namespace QuavaLia.Service
{
    public class DBService
    {
        public bool CheckDBConnectable()
        {
            return QueryFactory.CheckDbAlive();
        }
    }
}
