/*
 * Holds two lookup tables keyed by the same thirteen Raldanor codes, in the same order. One gives
 * the matching CgCode, IB011 to IB038, and the other a Korean display name grouped by a bracketed
 * fee category. Lists of tuples keep that order and would not reject a repeated code the way a
 * dictionary would.
 */
using System;
using System.Collections.Generic;

namespace QuavaLia.Const
{
    public static class ChonicDiseaseManagementCode
    {
        /// <summary>
        /// Item1 is the Raldanor code and Item2 the CgCode; for example, a9877269 pairs with IB011.
        /// A code added here needs its name added to RaldanorCodeToKoreanNameMatching too.
        /// </summary>
        public static readonly List<Tuple<string, string>> RaldanorCodeToCgCodeMatching = new List<Tuple<string, string>>
        {
            new Tuple<string, string>("a9877269", "IB011"),
            new Tuple<string, string>("f353c2da", "IB012"),
            new Tuple<string, string>("b8df40ef", "IB013"),
            new Tuple<string, string>("521be91d", "IB021"),
            new Tuple<string, string>("521be91e", "IB022"),
            new Tuple<string, string>("f5dd5899", "IB031"),
            new Tuple<string, string>("94c37788", "IB032"),
            new Tuple<string, string>("e4d69365", "IB033"),
            new Tuple<string, string>("3bdb7377", "IB034"),
            new Tuple<string, string>("e9950acd", "IB035"),
            new Tuple<string, string>("69ec597b", "IB036"),
            new Tuple<string, string>("c2013587", "IB037"),
            new Tuple<string, string>("4b9857b5", "IB038")
        };
        
        /// <summary>
        /// The names fall into three bracketed groups: comprehensive evaluation and planning fees,
        /// patient management fees, and education and counselling fees. The counselling entries are
        /// split by who gives them (doctor, nurse or dietitian) and by individual or group.
        /// </summary>
        public static readonly List<Tuple<string, string>> RaldanorCodeToKoreanNameMatching = new List<Tuple<string, string>>
        {
            new Tuple<string, string>("a9877269", "[포괄평가 및 계획관리료] 초기평가 및 계획수립"),
            new Tuple<string, string>("f353c2da", "[포괄평가 및 계획관리료] 지속 계획수립(2주기부터)"),
            new Tuple<string, string>("b8df40ef", "[포괄평가 및 계획관리료] 점검 및 평가"),
            new Tuple<string, string>("521be91d", "[환자관리료] 환자관리료 I"),
            new Tuple<string, string>("521be91e", "[환자관리료] 환자관리료 II"),
            new Tuple<string, string>("f5dd5899", "[교육·상담료] 초회 교육·상담[의사] 초기"),
            new Tuple<string, string>("94c37788", "[교육·상담료] 초회 교육·상담[의사] 지속(2주기부터)"),
            new Tuple<string, string>("e4d69365", "[교육·상담료] 기본 교육·상담 질병관리 및 생활습관개선 [의사] 개인"),
            new Tuple<string, string>("3bdb7377", "[교육·상담료] 기본 교육·상담 질병관리 및 생활습관개선 [의사] 집단"),
            new Tuple<string, string>("e9950acd", "[교육·상담료] 기본 교육·상담 생활습관개선 [간호사 또는 영양사] 개인"),
            new Tuple<string, string>("69ec597b", "[교육·상담료] 기본 교육·상담 생활습관개선 [간호사 또는 영양사] 집단"),
            new Tuple<string, string>("c2013587", "[교육·상담료] 기본 교육·상담 집중 교육·상담 [의사, 간호사 또는 영양사] 개인"),
            new Tuple<string, string>("4b9857b5", "[교육·상담료] 기본 교육·상담 집중 교육·상담 [의사, 간호사 또는 영양사] 집단")
        };
    }
}
