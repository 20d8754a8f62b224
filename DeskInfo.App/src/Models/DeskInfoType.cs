namespace DeskInfo.App.Models
{
	/// <summary>
	/// Setting and state codes; 255 marks the upper limit.
	/// </summary>
	public enum DeskInfoType
	{
		Home_DailyPopupStop = 21,
        Notice_AlertPopupStop = 22,

        Home_DailyPopupPause = 41,
	
		Home_DailyPopupActivated = 61,
		
		
		/// <summary>
		/// 99 is kept for logging-only data because some statistic codes are fixed in the database.
		/// </summary>
		Preserved = 99, // 통계 로그 항목의 일부는 db에 하드코딩되어있어서 뭘로 지정해도 작업을 하기 어렵습니다. 향후 단순히 로깅만 하는 데이터 이외에는 사용하지 말아주세요.
		
		
		Setup_Contents = 100,
		
		Limit = 255
	}
}
