using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Dao
{
    public class DisoDao
    {
        public readonly string _tableName = "DISO";

        /// <summary>
        /// The diagnoses of one receipt in the year's DISO table; ONO 0 is the main one.
        /// </summary>
        public IEnumerable<Diso> Get(int year, int receiptNo)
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

            return QueryFactory
                .Get<Diso>(query)
                .Select((x) =>
                {
                    x.Year = year;
                    return x;
                })
                .ToList();
        }
    }
}
