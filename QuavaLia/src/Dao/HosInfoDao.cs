/*
 * Reads hospital records from the hosinfo table through QueryFactory, either one record keyed by
 * the yoyangnum column or every row, and maps the five selected columns onto HosInfo.
 */
using Dapper;
using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Dao
{
    public class HosInfoDao
    {
        private readonly string _tableName = "hosinfo";

        public HosInfo Get(string hospitalNo)
        {
            var result =
                QueryFactory.Get<HosInfo>(
@"
SELECT
    yoyangnum
   ,hname
   ,postnum
   ,address
   ,telno
FROM
    " + _tableName + @"
WHERE
    yoyangnum = " + FormatUtil.QuotedString(hospitalNo) + @"
;");
            // Returns null when no row has that yoyangnum, and SingleOrDefault throws if more than
            // one row matches.
            return result.SingleOrDefault();
        }

        public IEnumerable<HosInfo> GetAll()
        {
            return QueryFactory.Get<HosInfo>(
@"
SELECT
    yoyangnum
   ,hname
   ,postnum
   ,address
   ,telno
FROM
    " + _tableName + @"
");
        }
    }
}
