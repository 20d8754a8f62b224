using System.Collections.Generic;

namespace DeskInfo.App.Models
{
    /// <summary>
    /// Root of the desk-home list response; Contracts starts as an empty list, Contnets stays null
    /// until set.
    /// </summary>
    public class DeskInfoGlobals
    {
        public DeskInfoGlobals()
        {
            // Runs after the null initializer, so Contracts is empty, not null, when the JSON
            // lacks it.
            Contracts = new List<DeskContractView>();
        }

        /// <summary>
        /// 사용자 계약정보 목록
        /// </summary>
        public IEnumerable<DeskContractView> Contracts { get; set; } = null;

        /// <summary>
        /// 데스크 정보 목록
        /// </summary>
        public IEnumerable<DeskInfoView> Contnets { get; set; } = null;

    }
}
