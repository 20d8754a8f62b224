namespace DeskInfo.App.Models
{
    /// <summary>The service setting types.</summary>
    public enum ServiceType
    {
        /// <summary>
        ///     미확인 API 접근
        /// </summary>
        Etc = 0,
        LiveInfo = 1,

        PatientType = 3,

        /// <summary>
        /// DeskInfo is 11; this value is sent as bnLogType with error reports.
        /// </summary>
        DeskInfo = 11,
        DESK = DeskInfo
    }
}
