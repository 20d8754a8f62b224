/*
 * Makes Json.NET read and write DateTime values as eight digits: year, month and day with no
 * separators.
 */
using Newtonsoft.Json.Converters;

namespace QuavaLia.Helper
{
    public class RaldanorDateJsonConverter : IsoDateTimeConverter
    {
        public RaldanorDateJsonConverter()
        {
            base.DateTimeFormat = "yyyyMMdd";
        }
    }
}
