using System;

namespace DeskInfo.App.Models
{
    /// <summary>
    /// Contract data from the service; IsActive and EntryCode are later overwritten from locally
    /// saved settings.
    /// </summary>
    public class DeskContractView
    {
        /// <summary>
        /// 계약정보 ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 계약명
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 코드
        /// </summary>
        public string MainCode { get; set; }

        /// <summary>
        /// 정보 수
        /// </summary>
        public short SubCodeCnt { get; set; }

        /// <summary>
        /// 사용여부
        /// </summary>
        public bool IsActive { get; set; } = false;

        /// <summary>
        /// 시작일
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 종료일
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 입력코드
        /// </summary>
        public string EntryCode { get; set; } = null;
    }
}
