using DeskInfo.App.Commons.Codes;
using System;

namespace DeskInfo.App.Models
{
    /// <summary>
    /// One scheduled popup built from a content item and one schedule or reminder entry.
    /// </summary>
    public class DeskInfoPopup
    {
        /// <summary>
        /// 팝업타입
        /// </summary>
        public PopupType PopupType { get; set; }

        /// <summary>
        /// 콘텐츠타입(코드)
        /// </summary>
        public DeskInfoContentType ContentType { get; set; }

        /// <summary>
        /// 콘텐츠 ID
        /// </summary>
        public int ServiceId { get; set; }

        /// <summary>
        /// 계약정보 ID
        /// </summary>
        public int ReferenceId { get; set; }

        /// <summary>
        /// 계약정보 CODE
        /// </summary>
        public string ReferenceCode { get; set; }

        /// <summary>
        /// 콘텐츠 HTML
        /// </summary>
        public string PopupHtml { get; set; }

        /// <summary>
        /// 콘텐츠 LINK URL
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// Time of day the popup fires; only the time part is used, the date is implied as today.
        /// </summary>
        public TimeSpan PopupTime { get; set; }

        /// <summary>
        /// 노출시간(초)
        /// </summary>
        public int? Duration { get; set; }
    }
}
