using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;
using System;
using System.Collections.Generic;

namespace QuavaLia.Dao
{
    public class ChronicCntrlMngtHistDao
    {
        public readonly string _tableName = "CHRONICCNTRLMNGTHIST";

        /// <summary>
        /// The chronic-care participations not excluded whose reduction period holds baseDate.
        /// </summary>
        public IEnumerable<ChronicCntrlMngtHist> GetAllValid(DateTime baseDate)
        {
            // baseDate counts as inside the period on both the start and end day; only rows with
            // EXCLD = 0 are returned.
            return QueryFactory.Get<ChronicCntrlMngtHist>(
                @"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    EXCLD = 0
    AND REDSTARTDATE <= " + FormatUtil.QuotedString(baseDate, false) + @"
    AND REDENDDATE >= " + FormatUtil.QuotedString(baseDate, false) + @"
ORDER BY ID ASC
;");
        }
    }
}
