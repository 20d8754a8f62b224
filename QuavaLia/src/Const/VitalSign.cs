/*
 * Maps English vital sign names to Raldanor codes. Keys use the default case-sensitive comparer,
 * so "body height" would not match.
 */
using System.Collections.Generic;

namespace QuavaLia.Const
{
    public static class VitalSign
    {
        public static readonly Dictionary<string, string> RaldanorCodeMatching = new Dictionary<string, string>
        {
            { "Body Height", "7ecb8527" },
            { "Body Weight", "98643678" },
            { "Systolic Blood Pressure", "a473277e" },
            { "Diastolic Blood Pressure", "23f54f4" }
        };
    }
}
