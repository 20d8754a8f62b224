/*
 * Maps a region code string to a YoyangRegionCode through a fixed switch. More than one code can
 * map to the same region, and anything unrecognized maps to All.
 */
using DeskInfo.App.Commons.Codes;

namespace DeskInfo.App.Services
{
    public static class RegionService
    {
        /// <summary>
        /// 요양기관번호 지역코드 가져오기
        /// </summary>
        /// <param name="yoyangArea">요양기관번호(지역)</param>
        public static YoyangRegionCode GetYoyangCode(string yoyangArea)
        {
            // The match is exact and case-sensitive with no trimming. "12" gives Seoul, and "31"
            // and "41" both give IncheonGyeonggi. Null, empty or unlisted values such as "99" fall
            // to the default and return All.
            switch (yoyangArea)
            {
                case "11":
                case "12":
                case "13":
                    return YoyangRegionCode.Seoul;
                case "21":
                    return YoyangRegionCode.Busan;
                case "31":
                case "41":
                    return YoyangRegionCode.IncheonGyeonggi;
                case "32":
                    return YoyangRegionCode.GangWon;
                case "33":
                    return YoyangRegionCode.Chungbuk;
                case "34":
                    return YoyangRegionCode.DaejeonChungnamSejong;
                case "35":
                    return YoyangRegionCode.Jeonbuk;
                case "36":
                    return YoyangRegionCode.GwangjuJeonnam;
                case "37":
                    return YoyangRegionCode.DaeguKyungbuk;
                case "38":
                    return YoyangRegionCode.UlsanGyeongnam;
                case "39":
                    return YoyangRegionCode.Jeju;
                default:
                    return YoyangRegionCode.All;
            }
        }
    }
}
