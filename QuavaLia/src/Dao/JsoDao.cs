/*
 * Looks up JSO rows for a chart number within a date range, where the rows are split across one
 * table per year named JSO followed by the year. Each method builds one query template with a {0}
 * slot for the year, runs it once per year table and stamps each returned Jso with the year it
 * came from. GetLastJs walks the years newest first and stops at the first hit, while GetJsoList
 * walks them oldest first and collects every row.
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
    public class JsoDao
    {
        private readonly string _tableName = "JSO";

        /// <summary>
        /// Example: begin 2021-03-01 and end 2023-02-10 query JSO2023, then JSO2022, then JSO2021;
        /// if begin.Year is after end.Year, no table is queried and null is returned.
        /// </summary>
        public Jso GetLastJs(string chartNo, DateTime begin, DateTime end)
        {
            var query =
@"
SELECT
    *
FROM
    " + _tableName + @"{0}
WHERE
    CNO = " + FormatUtil.QuotedString(chartNo) + @"
    AND JSDATE BETWEEN " + FormatUtil.QuotedString(begin, false) + @" AND " + FormatUtil.QuotedString(end, false) + @"
ORDER BY JSDATE DESC, JSTIME DESC;
;";

            Jso lastJs = null;
            for (var yearOfJs = end.Year; yearOfJs >= begin.Year; yearOfJs--)
            {
                var js =
                    QueryFactory
                        .Get<Jso>(string.Format(query, yearOfJs))
                        .FirstOrDefault();

                // Each table is sorted by JSDATE and JSTIME descending, so the first row of the
                // newest year that has any row is the latest in the range, and older years need
                // not be searched.
                if (!object.Equals(js, null))
                {
                    js.Year = yearOfJs;
                    lastJs = js;
                    break;
                }
            }
            return lastJs;
        }
        
        public IEnumerable<Jso> GetJsoList(string chartNo, DateTime begin, DateTime end)
        {
            var query =
@"
SELECT
    *
FROM
    " + _tableName + @"{0}
WHERE
    CNO = " + FormatUtil.QuotedString(chartNo) + @"
    AND JSDATE BETWEEN " + FormatUtil.QuotedString(begin, false) + @" AND " + FormatUtil.QuotedString(end, false) + @"
ORDER BY JSDATE ASC, JSTIME ASC;
;";

            var js = new List<Jso>();
            for (var yearOfJs = begin.Year; yearOfJs <= end.Year; yearOfJs++)
            {
                // The copy gives each lambda its own year, because the for variable is shared
                // across iterations and a deferred Select capturing it could stamp a later year.
                var currentYear = yearOfJs;

                var result =
                    QueryFactory
                    .Get<Jso>(string.Format(query, yearOfJs))
                    .Select(jso => {
                        jso.Year = currentYear;
                        return jso;
                    });
                // AddRange enumerates at once, and appending the years in ascending order keeps
                // the whole list in date and time order.
                js.AddRange(result);
            }
            return js;
        }
    }
}
