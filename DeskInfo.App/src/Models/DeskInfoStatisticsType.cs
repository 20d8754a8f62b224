namespace DeskInfo.App.Models
{
	/// <summary>
	/// Statistic codes sent to the service; the numbers are fixed values, so existing ones must not
	/// be renumbered. 예외 = 255 covers anything unrecognised.
	/// </summary>
	public enum DeskInfoStatisticsType : int
	{
		/// <summary>
		///     DeskInfo 일일팝업 화면 show
		/// </summary>
		Home_Show_일일팝업 = 11,

        /// <summary>
        ///     DeskInfo Home 상시접근
        /// </summary>
        Home_Show_상시접근 = 31,

        /// <summary>
        ///     DeskInfo 일일팝업 종료
        /// </summary>
        Home_Save_일일팝업_Pause = 41,

        /// <summary>
        ///     DeskInfo 스케줄 MATERIAL 클릭
        /// </summary>
        Home_Click_Material = 51,

        /// <summary>
        ///     DeskInfo 스케줄 WEBINAR 클릭
        /// </summary>
        Home_Click_Webinar = 52,

        /// <summary>
        ///     DeskInfo 환경설정 창 show
        /// </summary>
        Setup_Show = 81,
		
		/// <summary>
		///     DeskInfo 환경설정 창 팝업 중지
		/// </summary>
		Setup_Save_일일팝업_Stop = 91,

		/// <summary>
		///     DeskInfo 환경설정 창 하단 팝업 중지
		/// </summary>
		Setup_Save_하단팝업_Stop = 92,

		/// <summary>
		///     DeskInfo 환경설정 창 특수계약제 참여 저장
		/// </summary>
		Setup_Save_Contract = 93,
		
		/// <summary>
		///     DeskInfo 환경설정 창 DeskInfo콘텐츠 노출 저장
		/// </summary>
		Setup_Save_Content = 94,
		
		/// <summary>
		///     DeskInfo Alert 창 스케줄팝업 show
		/// </summary>
		Alert_스케줄팝업_Show_Webinar = 121,

		/// <summary>
		///     DeskInfo Alert 창 스케줄팝업 클릭
		/// </summary>
		Alert_스케줄팝업_Click_Webinar = 122,
		
		/// <summary>
		///     DeskInfo Alert 창 시청팝업 show
		/// </summary>
		Alert_시청팝업_Show_Webinar = 131,

		/// <summary>
		///     DeskInfo Alert 창 시청팝업 클릭
		/// </summary>
		Alert_시청팝업_Click_Webinar = 132,
		
		예외 = 255
	}
}
