/*
 * Renders values as SQL literal text. Strings are single-quoted with inner quotes doubled, dates
 * are quoted in ISO style, and null or minimum dates become the bare NULL keyword. It also groups
 * the digits of a phone number with a separator.
 */
using System;
using QuavaLia.Helper;

namespace QuavaLia.Util
{
    public static class FormatUtil
    {
        public static readonly string NullString = "NULL";

        public static string QuotedString(object value)
        {
            if (value == null)
            {
                return NullString;
            }

            // Doubling the quote keeps the value inside one literal. For example, O'Neil becomes
            // 'O''Neil'.
            return $"'{Convert.ToString(value).Replace("'", "''")}'";
        }

        public static string QuotedString(DateTime datetime, bool isTimeIncluded = false)
        {
            // No DateTime is earlier than MinValue, so only MinValue itself becomes NULL.
            if (datetime <= DateTime.MinValue)
            {
                return NullString;
            }

            return $"'{(isTimeIncluded ? datetime.ToString("yyyy-MM-dd HH:mm:ss.fff") : datetime.ToString("yyyy-MM-dd"))}'";

        }

        public static string QuotedString(DateTime? datetime, bool isTimeIncluded = false, bool allowNull = true)
        {
            // With allowNull false, a null or MinValue is not turned into NULL. It is formatted as
            // MinValue's text.
            if ((datetime <= DateTime.MinValue || datetime is null) && allowNull)
            {
                return NullString;
            }

            return $"'{(isTimeIncluded ? (datetime ?? DateTime.MinValue).ToString("yyyy-MM-dd HH:mm:ss.fff") : (datetime ?? DateTime.MinValue).ToString("yyyy-MM-dd"))}'";

        }

        public static string GetMobileNumberWithSeperator(string src, char seperator)
        {
            var clean = StringHelper.RemoveNonDigit(src).Trim();
            switch (clean.Length)
            {
                case 10:
                    // The later position is inserted first, so the earlier insert cannot shift it.
                    // Ten digits give groups of 3-3-4, and eleven give 3-4-4, e.g. 12345678901
                    // becomes 123-4567-8901. Any other length comes back as bare digits.
                    return clean.Insert(6, seperator.ToString()).Insert(3, seperator.ToString());
                case 11:
                    return clean.Insert(7, seperator.ToString()).Insert(3, seperator.ToString());
                default:
                    return clean;
            }
        }
    }
}
