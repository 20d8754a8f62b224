using System.Collections.Generic;

namespace DeskInfo.App.Models
{
    /// <summary>
    /// Per-contract settings saved on this PC and applied over the service data.
    /// </summary>
    public class DeskInfoSavedSetup
    {
        /// <summary>
        /// 계약정보 아이디
        /// </summary>
        public int ContractId { get; set; }

        /// <summary>
        /// 계약정보 명
        /// </summary>
        public string ContractName { get; set; }

        /// <summary>
        /// 계약정보 입력코드
        /// </summary>
        public string EntryCode { get; set; }

        /// <summary>
        /// 계약정보 사용여부
        /// </summary>
        public bool? IsActive { get; set; }

        /// <summary>
        /// 계약정보 콘텐츠
        /// </summary>
        public List<DeskInfoSavedContents> Contents { get; set; }
    }

    /// <summary>
    /// Per-content visibility saved on this PC, grouped under its contract.
    /// </summary>
    public class DeskInfoSavedContents
    {
        /// <summary>
        /// 콘텐츠 아이디
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 계약정보 아이디
        /// </summary>
        public int ContractId { get; set; }

        /// <summary>
        /// 이 PC 보기
        /// </summary>
        public bool IsShow { get; set; }
    }
}
