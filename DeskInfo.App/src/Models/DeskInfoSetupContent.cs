/*
 * Flat row for the setup screen that joins a content with its disease, type, schedule, per-PC
 * visibility flag and owning contract. SetupPayload carries a list of these rows.
 */
using DeskInfo.App.Commons.Codes;
using System;

namespace DeskInfo.App.Models
{
    public class DeskInfoSetupContent
    {
        /// <summary>
        /// 문서번호
        /// </summary>
        public int ContentId { get; set; }
        #region 질환분류
        public int DiseaseId { get; set; }
        public string DiseaseName { get; set; }
        #endregion 질환분류
        #region 타입
        public DeskInfoContentType ContentType { get; set; }
        public string ContentTypeName { get; set; }
        #endregion 타입
        #region 콘텐츠
        public string Title { get; set; }
        /// <summary>
        /// StartDate and EndDate are kept as strings here, while CreateDate stays a DateTime.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public DateTime CreateDate { get; set; }
        public string LinkUrl { get; set; }
        #endregion 콘텐츠
        #region 설정
        /// <summary>
        /// Whether this PC shows the content.
        /// </summary>
        public bool IsShow { get; set; }
        #endregion 설정
        #region 계약정보
        public int ContractId { get; set; }
        public string ContractName { get; set; }
        #endregion 계약정보
    }
}
