using DeskInfo.App.Commons.Codes;

namespace DeskInfo.App.Models
{
    /// <summary>
    /// Clinic user profile from the service; YoyangNum must be present for loading to go on.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// PCID
        /// </summary>
        public string PcId { get; set; }
        /// <summary>
        /// 로그인아이디
        /// </summary>
        public string LoginId { get; set; }
        /// <summary>
        /// 병원명
        /// </summary>
        public string HName { get; set; }
        /// <summary>
        /// 요양기관번호
        /// </summary>
        public string YoyangNum { get; set; }
        /// <summary>
        /// 사용자 이름
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 직역(의사여부)
        /// </summary>
        public bool IsDoctor { get; set; }
        /// <summary>
        /// 과
        /// </summary>
        public int Subject { get; set; }
        /// <summary>
        /// 해킹방지프로그램 타입
        /// </summary>
        public JINRYO PcType { get; set; }
        /// <summary>
        /// ShaPCID
        /// </summary>
        public string ShaPcId { get; set; }
        /// <summary>
        /// ShaLoginId
        /// </summary>
        public string ShaLoginId { get; set; }
        /// <summary>
        /// ShaYoyangNum
        /// </summary>
        public string ShaYoyangNum { get; set; }
        /// <summary>
        /// ShaStatsUniqueKey
        /// </summary>
        public string ShaStatsUniqueKey { get; set; }
        /// <summary>
        /// 년도 시작일
        /// </summary>
        public int BeginYear { get; set; }
        /// <summary>
        /// 년도 종료일
        /// </summary>
        public int EndYear { get; set; }

        /// <summary>
        /// 지역코드
        /// </summary>
        public YoyangRegionCode Region { get; set; }
    }
}
