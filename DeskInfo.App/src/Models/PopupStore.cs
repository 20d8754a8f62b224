namespace DeskInfo.App.Models
{
    /// <summary>
    /// One open popup and its stacking position.
    /// </summary>
    public class PopupStore
    {
        /// <summary>
        /// 인덱스
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// Y axis
        /// </summary>
        public int Y { get; set; }
        /// <summary>
        /// 팝업 인스턴스
        /// </summary>
        public PopupNotifier PopupNotifier { get; set; }
        /// <summary>
        /// 상태 데이터
        /// </summary>
        public object StateData { get; set; }
    }
}
