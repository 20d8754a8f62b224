/*
 * Maintains raldanor_hospital rows that pair a hospital_no with a hospital_id: listing, lookup by
 * id or by hospital number, insert and update.
 */
using Dapper;
using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;
using System.Collections.Generic;

namespace QuavaLia.Dao
{
    public class RaldanorHospitalDao
    {
        private readonly string _tableName = "raldanor_hospital";
        /// <summary>
        /// Rows come back highest id first.
        /// </summary>
        public IEnumerable<RaldanorHospital> GetAll()
        {
            return QueryFactory.Get<RaldanorHospital>(@"
SELECT
    *
FROM
    " + _tableName + @"
ORDER BY Id DESC
;
"
);
        }

        /// <summary>
        /// Returns a sequence, empty when the id is absent, rather than a single entity.
        /// </summary>
        public IEnumerable<RaldanorHospital> Get(long id)
        {
            return QueryFactory.Get<RaldanorHospital>(
@"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    id = " + FormatUtil.QuotedString(id) + @"
;");
        }

        /// <summary>
        /// Every row with that hospital_no is returned.
        /// </summary>
        public IEnumerable<RaldanorHospital> Get(string hospitalNo)
        {
            return QueryFactory.Get<RaldanorHospital>(
@"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    hospital_no = " + FormatUtil.QuotedString(hospitalNo) + @"
;");
        }

        public long Insert(RaldanorHospital entity)
        {
            return QueryFactory.Execute(
@"
INSERT INTO " + _tableName + @"
    (
        hospital_no
       ,hospital_id
    )
VALUES
    (
        " + FormatUtil.QuotedString(entity.HospitalNo) + @"
       ," + FormatUtil.QuotedString(entity.HospitalId) + @"
    )
;"
,"id");

        }

        /// <summary>
        /// All three columns are overwritten from the entity, so the caller must pass fully filled
        /// values; the row is picked by entity.Id, which is written unquoted.
        /// </summary>
        public void Update(RaldanorHospital entity)
        {
            // The database's own clock stamps updated_at: LOCALTIMESTAMP on PostgreSQL, current
            // timestamp otherwise.
            var timestampTxt =
                ConnectionStringFactory.UsingPostgreSql ? "LOCALTIMESTAMP" : "current timestamp";
            QueryFactory.Execute(
string.Format(@"
UPDATE {0}
SET
    hospital_no = {1}
   ,hospital_id = {2}
   ,updated_at = {3}
WHERE
    id = {4}
;"
, _tableName
, FormatUtil.QuotedString(entity.HospitalNo)
, FormatUtil.QuotedString(entity.HospitalId)
, timestampTxt
, entity.Id
));
        }
    }
}
