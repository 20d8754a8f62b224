/*
 * Reads the chart number and TEL2 from PATIENT1, either by chart number or by matching a mobile
 * number against several ways TEL2 may be written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaLia.Dao.Entity;
using Dapper;
using QuavaLia.Util;
using QuavaLia.Helper;
using QuavaLia.Database;

namespace QuavaLia.Dao
{
    public class Patient1Dao
    {
        private readonly string _tableName = "PATIENT1";

        public Patient1 Get(string chartNo)
        {
            var query =
@"
SELECT
    CNO
   ,TEL2
FROM
    " + _tableName + @"
WHERE
    CNO = " + FormatUtil.QuotedString(chartNo) + @"
;";

            // Returns null when no row matches, and more than one row with that CNO makes
            // SingleOrDefault throw.
            return QueryFactory
                .Get<Patient1>(query)
                .SingleOrDefault();
        }

        public IEnumerable<Patient1> GetByMobileNo(string mobileNo)
        {
            // Only the digits of the input are kept, so any separators the caller typed do not
            // affect the match.
            var mobileNoWithoutDigit =
                StringHelper.RemoveNonDigit(mobileNo).Trim();

            // TEL2 is compared with the bare digits and with the digits regrouped by '-', '.' and
            // '/', so a number stored in any of those four forms is found. Several charts may
            // share a number, so a list is returned.
            var query =
@"
SELECT
    CNO
   ,TEL2
FROM
    " + _tableName + @"
WHERE
    TEL2 = " + FormatUtil.QuotedString(mobileNoWithoutDigit) + @"
    OR TEL2 = " + FormatUtil.QuotedString(FormatUtil.GetMobileNumberWithSeperator(mobileNoWithoutDigit, '-')) + @"
    OR TEL2 = " + FormatUtil.QuotedString(FormatUtil.GetMobileNumberWithSeperator(mobileNoWithoutDigit, '.')) + @"
    OR TEL2 = " + FormatUtil.QuotedString(FormatUtil.GetMobileNumberWithSeperator(mobileNoWithoutDigit, '/')) + @"
;";

            return QueryFactory
                .Get<Patient1>(query);
        }
    }
}
