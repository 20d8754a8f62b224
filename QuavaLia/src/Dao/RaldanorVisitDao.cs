/*
 * Records visits in raldanor_visit keyed by chart number, visit date and visit number, with lookup
 * by id or by that triple, and an insert that returns the result of QueryFactory.Execute.
 */
using Dapper;
using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Dao
{
    public class RaldanorVisitDao
    {
        private readonly string _tableName = "raldanor_visit";

        public RaldanorVisit Get(long id)
        {
            var result =
                QueryFactory.Get<RaldanorVisit>(
@"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    id = " + FormatUtil.QuotedString(id) + @"
;");
            // Returns null when the id does not exist.
            return result.SingleOrDefault();
        }

        /// <summary>
        /// Here visit_date is quoted with the single flag false and visit_no is written unquoted,
        /// whereas Insert quotes the date with the flags false, true and quotes VisitNo.
        /// </summary>
        public IEnumerable<RaldanorVisit> GetAll(string chartNo, DateTime visitDate, int visitNo)
        {
            return QueryFactory.Get<RaldanorVisit>(
string.Format(@"
SELECT
    *
FROM
    {0}
WHERE
    chart_no = {1}
    and visit_date = {2}
    and visit_no = {3}
;", _tableName
    , FormatUtil.QuotedString(chartNo)
    , FormatUtil.QuotedString(visitDate, false)
    , visitNo));
        }

        /// <summary>
        /// service_type is the only value inserted unquoted.
        /// </summary>
        public long Insert(RaldanorVisit entity)
        {
            return QueryFactory.Execute(
string.Format(@"
INSERT INTO {0}
    (
        chart_no
       ,patient_id
       ,visit_date
       ,visit_no
       ,service_type
    )
VALUES
    (
        {1}
        ,{2}
        ,{3}
        ,{4}
        ,{5}
    )
;", _tableName
 , FormatUtil.QuotedString(entity.ChartNo)
 , FormatUtil.QuotedString(entity.PatientId)
 , FormatUtil.QuotedString(entity.VisitDate, false, true)
 , FormatUtil.QuotedString(entity.VisitNo)
 , entity.ServiceType),
"id");
        }
    }
}
