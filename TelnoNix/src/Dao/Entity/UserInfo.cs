namespace TelnoNix.Dao.Entity
{
    /// <summary>
    /// Entity mapping for table 'USERINFO'
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// IDコード（9999）(varchar|PRIMARY KEY)
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 氏名（漢字） (varchar)
        /// </summary>
        public string UName { get; set; }

        /// <summary>
        /// 予防医学コード (varchar)
        /// </summary>
        public string YoyangNum { get; set; }

        /// <summary>
        /// 医師ﾌﾗｸﾞ 0:医師以外　1:医師 (tinyint)
        /// </summary>
        public int Doctor { get; set; }

        /// <summary>
        /// 医療機関登録番号 (varchar)
        /// </summary>
        public string RegiNum { get; set; }
    }
}
