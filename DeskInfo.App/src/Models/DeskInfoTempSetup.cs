namespace DeskInfo.App.Models
{
    /// <summary>
    /// Number of days an item stays hidden.
    /// </summary>
    public class DeskInfoTempSetup
    {
        /// <summary>
        /// 숨기기 지속일수
        /// </summary>
        public int HideForDays { get; set; }
    }
}
