/*
 * Keeps raldanor_patient rows that link a chart number to a patient id within a hospital and a
 * service type. Lookups filter by row id, by hospital, by hospital plus chart, or by hospital plus
 * patient id. Insert adds a row, and Update rewrites the link columns and stamps updated_at from
 * the database clock. One delete removes a single row by id; the other removes every row for a
 * patient, hospital and service type.
 */
using Dapper;
using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Dao
{
    public class RaldanorPatientDao
    {
        private readonly string _tableName = "raldanor_patient";

        public RaldanorPatient Get(long id)
        {
            var result =
                QueryFactory.Get<RaldanorPatient>(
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

        public IEnumerable<RaldanorPatient> GetAll(string hospitalId)
        {
            return QueryFactory.Get<RaldanorPatient>(
@"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    hospital_id = " + FormatUtil.QuotedString(hospitalId) + @"
;");
        }

        /// <summary>
        /// Returns every row for that hospital and chart, possibly across service types.
        /// </summary>
        public IEnumerable<RaldanorPatient> GetAllByChartNo(string hospitalId, string chartNo)
        {
            return QueryFactory.Get<RaldanorPatient>(
@"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    hospital_id = " + FormatUtil.QuotedString(hospitalId) + @"
    AND chart_no = " + FormatUtil.QuotedString(chartNo) + @"
;");
        }

        public IEnumerable<RaldanorPatient> GetAllByPatientId(string hospitalId, string patientId)
        {
            return QueryFactory.Get<RaldanorPatient>(
@"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    hospital_id = " + FormatUtil.QuotedString(hospitalId) + @"
    AND patient_id = " + FormatUtil.QuotedString(patientId) + @"
");
        }

        /// <summary>
        /// service_type is inserted unquoted, and the long returned comes from QueryFactory.Execute
        /// called with "id".
        /// </summary>
        public long Insert(RaldanorPatient entity)
        {
            return QueryFactory.Execute(
string.Format(@"
INSERT INTO {0}
    (
        chart_no
        ,hospital_id
        ,patient_id
        ,service_type
    )
VALUES
    (
        {1}
        ,{2}
        ,{3}
        ,{4}
    )
;", _tableName
 , FormatUtil.QuotedString(entity.ChartNo)
 , FormatUtil.QuotedString(entity.HospitalId)
 , FormatUtil.QuotedString(entity.PatientId)
 , entity.ServiceType),
"id");
        }

        /// <summary>
        /// service_type is not in the SET list, so Update cannot move a row to another service
        /// type.
        /// </summary>
        public void Update(RaldanorPatient entity)
        {
            // LOCALTIMESTAMP on PostgreSQL, current timestamp otherwise.
            var timestampTxt =
                ConnectionStringFactory.UsingPostgreSql ? "LOCALTIMESTAMP" : "current timestamp";
            QueryFactory.Execute(
@"
UPDATE " + _tableName + @"
SET
    chart_no = " + FormatUtil.QuotedString(entity.ChartNo) + @"
    ,hospital_id = " + FormatUtil.QuotedString(entity.HospitalId) + @"
    ,patient_id = " + FormatUtil.QuotedString(entity.PatientId) + @"
    ,updated_at = " + timestampTxt + @"
WHERE
    id = " + FormatUtil.QuotedString(entity.Id) + @"
;");
        }

        public void Delete(RaldanorPatient entity)
        {
            QueryFactory.Execute(
string.Format(@"
DELETE FROM {0}
WHERE
    id = {1}
;", _tableName
 , entity.Id));
        }

        /// <summary>
        /// Although it takes an entity, this ignores entity.Id and deletes all rows matching its
        /// patient id, hospital id and service type, which can be more than one.
        /// </summary>
        public void DeleteByPatientId(RaldanorPatient entity)
        {
            QueryFactory.Execute(
string.Format(@"
DELETE FROM {0}
WHERE
    patient_id = {1}
    AND hospital_id = {2}
    AND service_type = {3}
;", _tableName
 , FormatUtil.QuotedString(entity.PatientId)
 , FormatUtil.QuotedString(entity.HospitalId)
 , entity.ServiceType));
        }
    }
}
