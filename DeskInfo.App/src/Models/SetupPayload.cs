using System.Collections.Generic;

namespace DeskInfo.App.Models
{
    /// <summary>
    /// Data sent to the settings screen.
    /// </summary>
    public class SetupPayload
    {
        /// <summary>
        /// 데일리 팝업 설정
        /// </summary>
        public bool IsSetDailyPopup { get; set; }

        /// <summary>
        /// 알림팝업 설정
        /// </summary>
        public bool IsSetNotiPopup { get; set; }

        /// <summary>
        /// 계약정보 목록
        /// </summary>
        public IEnumerable<DeskInfoSetupContract> Contracts { get; set; }

        /// <summary>
        /// 콘텐츠 목록
        /// </summary>
        public IEnumerable<DeskInfoSetupContent> Contents { get; set; }
    }
}
