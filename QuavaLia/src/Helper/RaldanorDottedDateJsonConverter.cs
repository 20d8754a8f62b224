/*
 * Makes Json.NET read and write DateTime values as a four-digit year, month and day separated by
 * dots.
 */
using Newtonsoft.Json.Converters;

namespace QuavaLia.Helper
{
    public class RaldanorDottedDateJsonConverter : IsoDateTimeConverter
    {
        public RaldanorDottedDateJsonConverter()
        {
            base.DateTimeFormat = "yyyy.MM.dd";
        }
    }
}
