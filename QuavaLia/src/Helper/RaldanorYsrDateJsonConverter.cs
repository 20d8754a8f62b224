/*
 * Makes Json.NET read and write DateTime values as hyphenated year-month-day text, so any time of
 * day is dropped on output.
 */
using Newtonsoft.Json.Converters;

namespace QuavaLia.Helper
{
    public class RaldanorYsrDateJsonConverter : IsoDateTimeConverter
    {
        public RaldanorYsrDateJsonConverter()
        {
            base.DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
