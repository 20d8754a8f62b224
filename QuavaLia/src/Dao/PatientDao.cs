/*
 * Fetches patient details from PATIENT by chart number, by name, gender and birthday, or by name
 * and registration number. The PATIENT column is aliased to NAME for the entity. Every returned
 * patient has PRegi replaced by the result of YsrCommonMethods.UbDecryptRrn, so callers see that
 * converted value rather than the stored column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaLia.Dao.Entity;
using Dapper;
using QuavaLia.Util;
using QuavaLia.Database;

namespace QuavaLia.Dao
{
    public class PatientDao
    {
        private readonly string _tableName = "PATIENT";

        public Patient Get(string chartNo)
        {
            var query =
@"
SELECT
    CNO
   ,PATIENT AS NAME
   ,GENDER
   ,BIRTHDAY
   ,PREGI
   ,TEL
FROM
    " + _tableName + @"
WHERE
    CNO = " + FormatUtil.QuotedString(chartNo) + @"
;";

            var patient =
                QueryFactory
                .Get<Patient>(query)
                .SingleOrDefault();

            // When no chart matches, the method returns null and the decrypt call is skipped.
            if (!object.Equals(patient, null))
            {
                patient.PRegi =
                    YsrCommonMethods.UbDecryptRrn(patient.PRegi);
            }

            return patient;
        }

        /// <summary>
        /// Several patients may share a name, gender and birthday, so a list is returned.
        /// </summary>
        public IEnumerable<Patient> Get(string name, string gender, DateTime birth)
        {
            var query =
@"
SELECT
    CNO
   ,PATIENT AS NAME
   ,GENDER
   ,BIRTHDAY
   ,PREGI
   ,TEL
FROM
    " + _tableName + @"
WHERE
    PATIENT = " + FormatUtil.QuotedString(name) + @"
    AND GENDER = " + FormatUtil.QuotedString(gender) + @"
    AND BIRTHDAY = " + FormatUtil.QuotedString(birth, false) + @"
;";

            var patients =
                QueryFactory
                .Get<Patient>(query);

            // PRegi is converted in place on the enumerated entities, and then the same sequence
            // is returned.
            foreach(var patient in patients)
            {
                patient.PRegi = YsrCommonMethods.UbDecryptRrn(patient.PRegi);
            }

            return patients;
        }

        public IEnumerable<Patient> Get(string name, string registrationNumber)
        {
            // The argument goes through UbEncryptRrn before it is compared with PREGI, the reverse
            // of the UbDecryptRrn step applied to the results.
            var query =
@"
SELECT
    CNO
   ,PATIENT AS NAME
   ,GENDER
   ,BIRTHDAY
   ,PREGI
   ,TEL
FROM
    " + _tableName + @"
WHERE
    PATIENT = " + FormatUtil.QuotedString(name) + @"
    AND PREGI = " + FormatUtil.QuotedString(YsrCommonMethods.UbEncryptRrn(registrationNumber)) + @"
;";

            var patients =
                QueryFactory
                .Get<Patient>(query);

            foreach (var patient in patients)
            {                
                patient.PRegi = YsrCommonMethods.UbDecryptRrn(patient.PRegi);
            }

            return patients;
        }
    }
}
