namespace DeskInfo.App.Models
{
    /// <summary>
    /// Contract row shown on the settings screen.
    /// </summary>
    public class DeskInfoSetupContract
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
        /// 계약정보 사용여부
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// 계약정보 입력코드
        /// </summary>
        public string EntryCode { get; set; }
    }
}
