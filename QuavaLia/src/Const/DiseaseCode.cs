/*
 * Lists ten chronic disease diagnosis code prefixes: I10 to I15 without I14, and E10 to E14.
 */
using System.Collections.Generic;

namespace QuavaLia.Const
{
    public static class DiseaseCode
    {
        public static readonly List<string> ChronicDiseaseCodePrefixes = new List<string>
        {
            "I10",
            "I11",
            "I12",
            "I13",
            "I15",
            "E10",
            "E11",
            "E12",
            "E13",
            "E14"
        };
    }
}
