/*
 * Integer region codes: All is zero, and eleven named regions are numbered 1 to 11.
 */
namespace DeskInfo.App.Commons.Codes
{
    public enum YoyangRegionCode : int
    {
		All = 0,
		Seoul = 1,
		Busan = 2,
		IncheonGyeonggi = 3,
		GangWon = 4,
		Chungbuk = 5,
		DaejeonChungnamSejong = 6,
		Jeonbuk = 7,
		GwangjuJeonnam = 8,
		DaeguKyungbuk = 9,
		UlsanGyeongnam = 10,
		Jeju = 11,
    }
}
