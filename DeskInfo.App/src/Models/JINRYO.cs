namespace DeskInfo.App.Models
{
	/// <summary>
	/// Room codes; 기타 uses 100 to stay clear of the numbered rooms.
	/// </summary>
	public enum JINRYO : int
	{
		/// <summary>
		/// 진료실1 (원무 계약제 시간관리)
		/// </summary>
		진료실 = 1,
		/// <summary>
		/// 접수실0 (원무 계약제 시간관리)
		/// </summary>
		접수실 = 2,
		조제실 = 3,
		/// <summary>
		/// 검사실 (원무 계약제 시간관리)
		/// </summary>
		검사실 = 4,
		방사선실 = 5,
		물리치료실 = 6,
		EKG = 7,
		기타 = 100
	}
}
