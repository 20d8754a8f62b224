namespace DeskInfo.App.Models
{
	/// <summary>
	/// Popup codes grouped by hundreds per screen.
	/// </summary>
	public enum PopupType : int
	{
		/// <summary>
		/// Dashboard 일일팝업 컨텐츠
		/// </summary>
		Home_일일팝업 = 110,
		
		
		Alert_스케줄팝업 = 310,
		Alert_시청팝업 = 320
		
	}
}
