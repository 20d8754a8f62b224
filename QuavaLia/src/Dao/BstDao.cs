using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;
using System;
using System.Collections.Generic;

namespace QuavaLia.Dao
{
    public class BstDao
    {
        public readonly string _tableName = "BST";

        /// <summary>
        /// The chart's blood-sugar readings with INDATE in the range, oldest first.
        /// </summary>
        public IEnumerable<Bst> Get(string chartNo, DateTime begin, DateTime end)
        {
            // BETWEEN includes both the begin and end dates. Values are built into the SQL text as
            // quoted literals, and readings on the same INDATE are ordered by INTIME.
            return QueryFactory.Get<Bst>(
                @"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    CNO = " + FormatUtil.QuotedString(chartNo) + @"
    AND INDATE BETWEEN " + FormatUtil.QuotedString(begin, false) + " AND " + FormatUtil.QuotedString(end, false) + @"
ORDER BY INDATE ASC, INTIME ASC
;");
        }
    }
}
