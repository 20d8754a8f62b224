using DeskInfo.App.Commons.Codes;
using System;
using System.Collections.Generic;

namespace DeskInfo.App.Models
{
    /// <summary>
    /// One content item as received from the service, merged with local visibility settings.
    /// </summary>
    public class DeskInfoView
    {
        /// <summary>
        /// 콘텐츠 ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 타입
        /// </summary>
        public DeskInfoContentType ContentType { get; set; }

        /// <summary>
        /// 타입명
        /// </summary>
        public string ContentTypeName { get; set; }

        #region 계약정보
        /// <summary>
        /// 계약정보
        /// </summary>
        public DeskContractView Contract { get; set; }
        #endregion 계약정보

        #region 질환분류
        /// <summary>
        /// 질환분류
        /// </summary>
        public DeskDiseaseView Disease { get; set; }
        #endregion 질환분류

        #region 제목/설명
        /// <summary>
        /// 제목
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 설명
        /// </summary>
        public string SubText { get; set; }

        /// <summary>
        /// 콘텐츠 HREF
        /// </summary>
        public string LinkUrl { get; set; }
        #endregion 제목/설명

        #region 편성기간
        /// <summary>
        /// 편성기간 - 시작일
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 편성기간 - 종료일
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 노출여부
        /// </summary>
        public bool IsShow { get; set; }

        /// <summary>
        /// 콘텐츠 생성일
        /// </summary>
        public DateTime CreateDate { get; set; }
        #endregion 편성기간

        #region 시청기간
        /// <summary>
        /// 시청기간 - 시작일
        /// </summary>
        public DateTime? WatchStartDate { get; set; }

        /// <summary>
        /// 시청기간 - 종료일
        /// </summary>
        public DateTime? WatchEndDate { get; set; }

        /// <summary>
        /// 시청기간 - 시청URL
        /// </summary>
        public string WatchLinkUrl { get; set; }

        /// <summary>
        /// 스케줄팝업 사용
        /// </summary>
        public bool IsSpuUse { get; set; }

        /// <summary>
        /// 스케줄팝업 화면 설정
        /// </summary>
        public string SpuContent { get; set; }

        /// <summary>
        /// 스케줄팝업 화면 설정 - 자식
        /// </summary>
        public IEnumerable<DeskInfoSpuView> Spus { get; set; }

        /// <summary>
        /// 시청알림팝업 사용 
        /// </summary>
        public bool IsNpuUse { get; set; }

        /// <summary>
        /// 시청알림팝업 화면 설정
        /// </summary>
        public string NpuContent { get; set; }

        /// <summary>
        /// 시청알림팝업 화면 설정 - 자식
        /// </summary>
        public IEnumerable<DeskInfoNpuView> Npus { get; set; }
        #endregion 시청기간

    }
}
