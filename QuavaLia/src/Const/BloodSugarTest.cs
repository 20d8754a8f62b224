/*
 * Maps two Raldanor codes to regexes: one finds 공복 (fasting) in text, the other needs both 식후
 * (after a meal) and 2시간 (two hours), in either order.
 */
using System.Collections.Generic;

namespace QuavaLia.Const
{
    public static class BloodSugarTest
    {
        public static readonly Dictionary<string, string> RaldanorCodeMatching = new Dictionary<string, string>
        {
            { "2f550d98", "(.{0,}(공복).{0,})" },
            { "bf9b4cf6", "((.{0,}(식후).{0,}){1,}((.){0,}(2시간).{0,}){1,})|((.{0,}(2시간).{0,}){1,}((.){0,}(식후).{0,}){1,})" }
        };
    }
}
