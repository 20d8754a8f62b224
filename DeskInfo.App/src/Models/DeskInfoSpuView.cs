/*
 * One schedule-popup entry of a content: a push time, how many minutes it stays on screen, and the
 * date range in which it is active.
 */
using System;

namespace DeskInfo.App.Models
{
    public class DeskInfoSpuView
    {
        private string _noticeTime;

        /// <summary>
        /// 푸쉬시간
        /// </summary>
        public string NoticeTime {
            get {
                return _noticeTime;
            }
            set {
                _noticeTime = value;
                // Every assignment parses the string again. "09:30" gives 9 h 30 min, while null
                // or unparsable text gives TimeSpan.Zero. Globals uses NoticeTimeSpan as the popup
                // time.
                NoticeTimeSpan = TimeSpan.TryParse(value, out TimeSpan dt) ? dt : new TimeSpan();
            }
        }

        /// <summary>
        /// 푸쉬시간
        /// </summary>
        public TimeSpan NoticeTimeSpan { get; private set; }

        /// <summary>
        /// 노출시간(분)
        /// </summary>
        public short Duration { get; set; }

        /// <summary>
        /// 시작일
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 종료일
        /// </summary>
        public DateTime EndDate { get; set; }
    }
}
