#region Using

#endregion

namespace DeskInfo.App.Extensions
{
	/// <summary>
	/// Event names raised by the web page toward the client; the page must send these exact
	/// strings.
	/// </summary>
	public static class ExternalCalledEventTypes
	{
		/// <summary>
		/// 링크 사용 예 :
		/// 1. DeskInfo  WebView에서 ETC. 사용법 안내 페이지의 연락처 부분 웹 링크 - 익스플로어 or 다운로드 화면
		/// 2. 공지사항 텝에서 게시판 형태로 배포된 웹페이지 - 다운로드 화면 (브라우저로는 2~3차 링크가 연결되지 않아서, 클라이언트 링크로 제공하고자 함.)
		/// </summary>
		public const string LinkUrl = "LinkUrl";

		/// <summary>
		/// 환경설정 창 닫기
		/// </summary>
		public const string SetupClose = "SetupClose";

		/// <summary>
		/// 윈도우 사이즈 갱신
		/// </summary>
		public const string SetupUpdate = "SetupUpdate";

		/// <summary>
		/// 설정 값 갱신
		/// </summary>
		public const string ConfigOptionUpdate = "ConfigOptionUpdate";

		/// <summary>
		/// DeskInfo 창 닫기
		/// </summary>
		public const string HomeClose = "HomeClose";

		/// <summary>
		/// DeskInfo 팝업 형태 연배스트 컨텐츠 미시청 종료 
		/// </summary>
		public const string CheckHideForDays = "CheckHideForDays";

		/// <summary>
		/// CEF 개발자 화면 show/hide
		/// </summary>
		public const string ShowDevTool = "ShowDevTool";
	}
}
