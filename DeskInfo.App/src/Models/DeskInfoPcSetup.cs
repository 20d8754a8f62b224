namespace DeskInfo.App.Models
{
    /// <summary>
    /// PC-level popup switches; both default to on.
    /// </summary>
    public class DeskInfoPcSetup
    {
        /// <summary>
        /// 데일리 팝업 설정
        /// </summary>
        public bool IsSetDailyPopup { get; set; } = true;

        /// <summary>
        /// 알림팝업 설정
        /// </summary>
        public bool IsSetNotiPopup { get; set; } = true;
    }
}
