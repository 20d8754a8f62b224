/*
 * Extension method that removes every character that is not a digit. For example, "12-3a4" becomes
 * "1234", and a null string throws.
 */
using System;
using System.Text.RegularExpressions;

namespace QuavaLia.Helper
{
    public static class StringHelper
    {
        public static string RemoveNonDigit(this string value)
        {
            Regex reg = new Regex(@"\D");
            return reg.Replace(value, string.Empty);
        }
    }
}
