/*
 * Maps exam codes (Item1) to Raldanor codes (Item2), the reverse of the tuple order in
 * ChonicDiseaseManagementCode.
 */
using System;
using System.Collections.Generic;

namespace QuavaLia.Const
{
    public static class ExamCode
    {
        /// <summary>
        /// Several exam codes share one Raldanor code; for example, D3061 to D3065 all give
        /// a43e830. D2251, D2252 and D2253 each appear twice, first with fe2ba18 and then with
        /// 6111da58. A lookup by exam code can therefore find two entries, and one that stops at
        /// the first hit returns fe2ba18. A list of tuples allows these repeats, where a dictionary
        /// initializer would throw on the duplicate keys.
        /// </summary>
        public static readonly List<Tuple<string, string>> RaldanorCodeMatching = new List<Tuple<string, string>>
        {
            new Tuple<string, string>("D3061", "a43e830"),
            new Tuple<string, string>("D3062", "a43e830"),
            new Tuple<string, string>("D3063", "a43e830"),
            new Tuple<string, string>("D3064", "a43e830"),
            new Tuple<string, string>("D3065", "a43e830"),

            new Tuple<string, string>("D2611", "e7877a42"),
            
            new Tuple<string, string>("D2263", "ab11ee14"),

            new Tuple<string, string>("D2613", "0116d0"),
            new Tuple<string, string>("D2614", "0125d4"),

            new Tuple<string, string>("D3001", "3535f090"),
            new Tuple<string, string>("D3002", "3535f090"),
            new Tuple<string, string>("D3003", "3535f090"),

            new Tuple<string, string>("E7441", "15507549"),
            
            new Tuple<string, string>("D2251", "fe2ba18"),
            new Tuple<string, string>("D2252", "fe2ba18"),
            new Tuple<string, string>("D2253", "fe2ba18"),
            
            new Tuple<string, string>("D2251", "6111da58"),
            new Tuple<string, string>("D2252", "6111da58"),
            new Tuple<string, string>("D2253", "6111da58"),
            
            new Tuple<string, string>("D2800020", "921b8239"),
            new Tuple<string, string>("D2800060", "330e7115"),

            new Tuple<string, string>("D2280", "6ecaa5b2"),
            new Tuple<string, string>("D2281", "6ecaa5b2"),
            
            new Tuple<string, string>("D2310", "e2e1b85"),
            new Tuple<string, string>("D2311", "e2e1b85"),
            
            new Tuple<string, string>("E6541", "9c222b6c")
        };
    }
}
