#region Using

#endregion


namespace DeskInfo.App.Extensions
{
	/// <summary>
	/// Event names the client sends into the web page; HomeInitData's value is "MainInitData", not
	/// its member name.
	/// </summary>
	public static class InternalCalledEventTypes
	{
		/// <summary>
		///     Home 프론트에서 InitDeskInfoData 함수 호출
		/// </summary>
		public const string HomeInitData = "MainInitData";

        /// <summary>
        ///     Home 프론트에서 InitSetupData 함수 호출
        /// </summary>
        public const string SetupInitData = "SetupInitData";
        
        /// <summary>
		///		설정 변경사항 갱신 완료 이벤트 트리거
        /// </summary>
        public const string SetupUpdateComplete = "SetupUpdateComplete";

		/// <summary>
		/// 설정 갱신 완료 이벤트 트리거
		/// </summary>
		public const string ConfigOptionUpdateComplete = "ConfigOptionUpdateComplete";
	}
}
