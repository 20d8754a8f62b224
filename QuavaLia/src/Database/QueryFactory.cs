using Dapper;
using QuavaLia.Const.ErrorConst;
using QuavaLia.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace QuavaLia.Database
{
    /// <summary>
    /// Runs the DAOs' SQL on YSR2000 over a new connection per call (callers run in parallel).
    /// Snake_case columns map to the PascalCase entities. Errors are logged: a query then gives
    /// an empty list and an insert gives DbErrorCode.QueryError.
    /// </summary>
    public static class QueryFactory
    {
        static QueryFactory()
        {
            DefaultTypeMap.MatchNamesWithUnderscores = true;
        }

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

        /// <summary>
        /// Drops the trailing semicolons, so one statement goes to the server.
        /// </summary>
        private static string TrimStatement(string sql)
        {
            return sql.Trim().TrimEnd(';', ' ', '\r', '\n', '\t');
        }

        public static IEnumerable<T> Get<T>(string sql)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    return connection.Query<T>(TrimStatement(sql)).ToList();
                }
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog(sql, e);
                return new List<T>();
            }
        }

        public static int Execute(string sql)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    return connection.Execute(TrimStatement(sql));
                }
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog(sql, e);
                return DbErrorCode.QueryError;
            }
        }

        /// <summary>
        /// Runs an INSERT and returns the new row's identity column.
        /// </summary>
        public static long Execute(string sql, string identityColumn)
        {
            var query = TrimStatement(sql) + (ConnectionStringFactory.UsingPostgreSql ? " RETURNING " + identityColumn : "; SELECT @@identity");
            try
            {
                using (var connection = CreateConnection())
                {
                    return Convert.ToInt64(connection.ExecuteScalar(query));
                }
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog(query, e);
                return DbErrorCode.QueryError;
            }
        }

        public static bool CheckDbAlive()
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();
                    return connection.State == ConnectionState.Open;
                }
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog(ErrorMessages.InvalidConnectionString, e);
                return false;
            }
        }
    }
}
