/*
 * Reads SUTAKCODEO rows for one receipt number (WNO) from the per-year table named SUTAKCODEO
 * followed by the year, for example SUTAKCODEO2023, sorted by ONO.
 */
using Dapper;
using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Dao
{
    public class SutakCodeoDao
    {
        public readonly string _tableName = "SUTAKCODEO";

        public IEnumerable<SutakCode> GetSutakList(int year, int receiptNo)
        {
            var query =
string.Format(@"
SELECT
    *
FROM
    {0}{1}
WHERE
    WNO = {2}
ORDER BY ONO ASC
;", _tableName, year, receiptNo);

            // Select is deferred, so Year is set on each row as the caller enumerates the result,
            // not when this method returns.
            return QueryFactory
                .Get<SutakCode>(query)
                .Select((x) =>
                {
                    x.Year = year;
                    return x;
                });
        }
    }
}
