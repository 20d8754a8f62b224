/*
 * Reads a chart number's VITAL rows within a date range, oldest first.
 */
using System.Collections.Generic;
using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;

namespace QuavaLia.Dao
{
    public class VitalDao
    {
        public readonly string _tableName = "VITAL";

        /// <summary>
        /// Builds the SQL text by inserting FormatUtil.QuotedString results for the chart number
        /// and both dates. BETWEEN includes rows dated on both begin and end, and rows with the
        /// same INDATE are ordered by INTIME.
        /// </summary>
        public IEnumerable<Vital> GetVitalList(string chartNo, System.DateTime begin, System.DateTime end)
        {
            return QueryFactory.Get<Vital>(
                @"
SELECT
    *
FROM
    VITAL
WHERE
    CNO = " + FormatUtil.QuotedString(chartNo) + @"
    AND INDATE BETWEEN " + FormatUtil.QuotedString(begin, false) + " AND " + FormatUtil.QuotedString(end, false) + @"
ORDER BY INDATE ASC, INTIME ASC
;");
        }
    }
}
