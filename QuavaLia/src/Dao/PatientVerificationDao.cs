/*
 * Stores and reads identity-verification records for a chart number in patient_verification,
 * adding one row per verification and reading back the newest.
 */
using Dapper;
using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;
using System.Linq;

namespace QuavaLia.Dao
{
    public class PatientVerificationDao
    {
        private readonly string _tableName = "patient_verification";

        public PatientVerification GetLast(string chartNo)
        {
            // Row limiting differs by database: TOP 1 after SELECT on non-PostgreSQL connections,
            // LIMIT 1 at the end on PostgreSQL. Ordering by id descending makes that one row the
            // one with the highest id.
            var result =
                QueryFactory.Get<PatientVerification>(
@"
SELECT
    " + (ConnectionStringFactory.UsingPostgreSql ? "" : "TOP 1") + @"
    *
FROm
    " + _tableName + @"
WHERE
    chart_no = " + FormatUtil.QuotedString(chartNo) + @"
ORDER BY id DESC
" + (ConnectionStringFactory.UsingPostgreSql ? "LIMIT 1" : "") + @"
;"
);
            // Returns null when the chart has no verification rows.
            return result.SingleOrDefault();
        }

        public long Insert(PatientVerification entity)
        {
            // Foreigner and Provider are placed in the statement unquoted, in their plain string
            // form, while the other values go through QuotedString. The "id" argument is passed to
            // QueryFactory.Execute, and its long result is returned.
            return QueryFactory.Execute(
string.Format(@"
INSERT INTO {0}
    (
        chart_no
       ,name
       ,gender
       ,birthday
       ,mobile
       ,mobile_service_provider
       ,foreigner
       ,provider
       ,registration_no
    )
VALUES
    (
        {1}
       ,{2}
       ,{3}
       ,{4}
       ,{5}
       ,{6}
       ,{7}
       ,{8}
       ,{9}
    )
;"
, _tableName
 , FormatUtil.QuotedString(entity.ChartNo)
 , FormatUtil.QuotedString(entity.Name)
 , FormatUtil.QuotedString(entity.Gender)
 , FormatUtil.QuotedString(entity.BirthDay, false)
 , FormatUtil.QuotedString(entity.Mobile)
 , FormatUtil.QuotedString(entity.MobileServiceProvider)
 , entity.Foreigner
 , entity.Provider
 , FormatUtil.QuotedString(entity.RegistrationNo))
,"id");
        }
    }
}
