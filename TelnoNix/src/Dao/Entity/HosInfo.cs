namespace TelnoNix.Dao.Entity
{
    /// <summary>
    /// Entity mapping for table 'HOSINFO'
    /// </summary>
    public class HosInfo
    {
        /// <summary>
        /// 予防医学コード (varchar)
        /// </summary>
        public string YoyangNum { get; set; }

        /// <summary>
        /// 医療機関名 (varchar)
        /// </summary>
        public string HName { get; set; }

        /// <summary>
        /// 医療機関登録番号 (varchar)
        /// </summary>
        public string RegiNum { get; set; }
    }
}
