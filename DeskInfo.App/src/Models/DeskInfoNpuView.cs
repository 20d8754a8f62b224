namespace DeskInfo.App.Models
{
    /// <summary>
    /// Viewing-reminder offset: NoticeBeforeMinute is subtracted from the watch start time to get
    /// the popup time.
    /// </summary>
    public class DeskInfoNpuView
    {
        /// <summary>
        /// 비노출시간(분)
        /// </summary>
        public short NoticeBeforeMinute { get; set; }

        /// <summary>
        /// 노출시간(분)
        /// </summary>
        public short Duration { get; set; }
    }
}
