using System.ComponentModel;

namespace TelnoNix.Dao.Entity
{
    /// <summary>
    /// Entity mapping for table 'FOPTION'
    /// </summary>
    public class Foption
    {
        /// <summary>
        /// マージ用に新規データフラグを追加 (このフィールドはテーブルにありません。処理の都合上使用してます。)
        /// </summary>
        [DefaultValue(false)]
        public bool IsNew { get; set; }

        /// <summary>
        /// SetupRoom (varchar)
        /// </summary>
        public string SetupRoom { get; set; }

        /// <summary>
        /// SetupUser (varchar)
        /// </summary>
        public string SetupUser { get; set; }

        /// <summary>
        /// SetupSect (varchar)
        /// </summary>
        public string SetupSect { get; set; }

        /// <summary>
        /// SetupValue (varchar)
        /// </summary>
        public string SetupValue { get; set; }
    }
}
