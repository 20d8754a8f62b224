/*
 * Scores how alike two strings are, from 0 to 1. Each Hangul syllable is first split into its
 * initial, vowel and final letters, so a near-miss spelling differs by one letter instead of a
 * whole syllable. Characters outside the syllable block pass through unchanged.
 */
using System;

namespace FForm
{
    public class UBStringSimilarity
    {
        /// <summary>
        /// The syllable block holds 19 × 21 × 28 = 11172 code points, with offset = (initial × 21 +
        /// vowel) × 28 + final.
        /// </summary>
        protected const ushort baseHangulUnicode = 44032;    // 0xAC00 
        protected const ushort lastHangulUnicode = 55199;    // 0xD7A3
        protected string firstConsonants = "ㄱㄲㄴㄷㄸㄹㅁㅂㅃㅅㅆㅇㅈㅉㅊㅋㅌㅍㅎ";
        protected string vowels = "ㅏㅐㅑㅒㅓㅔㅕㅖㅗㅘㅙㅚㅛㅜㅝㅞㅟㅠㅡㅢㅣ";
        /// <summary>
        /// Index 0 is a space standing for no final consonant, so every syllable expands to exactly
        /// three characters.
        /// </summary>
        protected string lastConsonants = " ㄱㄲㄳㄴㄵㄶㄷㄹㄺㄻㄼㄽㄾㄿㅀㅁㅂㅄㅅㅆㅇㅈㅊㅋㅌㅍㅎ";

        protected string ExtractPhoneme(char c)
        {
            ushort unicodeValue = System.Convert.ToUInt16(c);
            if (unicodeValue > lastHangulUnicode ||
                unicodeValue < baseHangulUnicode)
            {
                return c.ToString();
            }
            // Offset 29 gives final 29 % 28 = 1, then temp 1, vowel 1 and initial 0.
            int phonemeCode = unicodeValue - baseHangulUnicode;
            int lastConsonantValue = phonemeCode % 28;
            int tempCode = (phonemeCode - lastConsonantValue) / 28;
            int vowelValue = tempCode % 21;
            int firstConsonantValue = (tempCode - vowelValue) / 21;
            char firstConsonant = firstConsonants[firstConsonantValue];
            char vowel = vowels[vowelValue];
            char lastConsonant = lastConsonants[lastConsonantValue];
            return firstConsonant.ToString() + vowel.ToString() + lastConsonant.ToString();
        }
        protected string GetPhoneme(string str)
        {
            string phonemeStr = "";
            foreach (char c in str)
            {
                phonemeStr += ExtractPhoneme(c);
            }
            return phonemeStr;
        }
        /// <summary>
        /// Edit distance with unit insert, delete and substitute costs; rows walk X and columns
        /// walk Y, so the answer is at [m][n].
        /// </summary>
        protected int LevenshteinDistance(string X, string Y)
        {
            int m = X.Length;
            int n = Y.Length;

            int[][] distanceMatrix = new int[m + 1][];
            for (int i = 0; i < m + 1; ++i)
            {
                distanceMatrix[i] = new int[n + 1];
            }

            for (int i = 1; i <= m; i++)
            {
                distanceMatrix[i][0] = i;
            }
            for (int j = 1; j <= n; j++)
            {
                distanceMatrix[0][j] = j;
            }
            for (int j = 1; j <= m; j++)
            {
                for (int i = 1; i <= n; i++)
                {
                    int costValue = (X[j - 1] == Y[i - 1] ? 0 : 1);
                    distanceMatrix[j][i] = Math.Min(Math.Min(distanceMatrix[j - 1][i] + 1, distanceMatrix[j][i - 1] + 1), distanceMatrix[j - 1][i - 1] + costValue);
                }
            }
            return distanceMatrix[m][n];
        }

        public double Levenshtein(string x, string y)
        {
            // Null or empty input on either side scores 1.0, the same as identical strings.
            if (x == null || y == null || x == "" || y == "")
            {
                return 1.0;
            }

            x = GetPhoneme(x);
            y = GetPhoneme(y);

            double distance = Math.Max(x.Length, y.Length);

            // Distance becomes similarity over the longer decomposed length: 6 and 6 letters with
            // one edit give (6 − 1) / 6 ≈ 0.83.
            return (distance > 0) ? (distance - LevenshteinDistance(x, y)) / distance : 1.0;
        }
    }
}
