using DeskInfo.App.Commons.Codes;

namespace DeskInfo.App.Models
{
    /// <summary>
    /// Popup state handed to the UI, copied field by field from a DeskInfoPopup.
    /// </summary>
    public class StateData
    {
        /// <summary>
        /// popupData must be non-null; PopupTime is not copied.
        /// </summary>
        public StateData(DeskInfoPopup popupData)
        {
            PopupType = popupData.PopupType;
            ServiceID = popupData.ServiceId;
            ReferenceID = popupData.ReferenceId;
            ReferenceCode = popupData.ReferenceCode;
            ContentType = popupData.ContentType;
            ContentHtml = popupData.PopupHtml;
            ExternalLink = popupData.LinkUrl;
            Duration = popupData.Duration;
        }

        /// <summary>
        /// 팝업타입(코드)
        /// </summary>
        public PopupType PopupType { get; set; }

        /// <summary>
        /// 콘텐츠 ID
        /// </summary>
        public int ServiceID { get; set; }

        /// <summary>
        /// 계약정보 ID
        /// </summary>
        public int ReferenceID { get; set; }

        /// <summary>
        /// 계약정보 CODE
        /// </summary>
        public string ReferenceCode { get; set; }

        /// <summary>
        /// 콘텐츠타입(코드)
        /// </summary>
        public DeskInfoContentType ContentType { get; set; }

        /// <summary>
        /// 콘텐츠 HTML
        /// </summary>
        public string ContentHtml { get; set; }
        /// <summary>
        /// 콘텐츠 LINK URL
        /// </summary>
        public string ExternalLink { get; set; }

        /// <summary>
        /// 노출시간(초)
        /// </summary>
        public int? Duration { get; set; }

    }
}
