/*
 * Makes Json.NET read and write DateTime values as fourteen digits: year, month, day, hour, minute
 * and second with no separators.
 */
using Newtonsoft.Json.Converters;

namespace QuavaLia.Helper
{
    public class RaldanorDateTimeJsonConverter : IsoDateTimeConverter
    {
        public RaldanorDateTimeJsonConverter()
        {
            base.DateTimeFormat = "yyyyMMddHHmmss";
        }
    }
}
