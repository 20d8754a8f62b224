/*
 * Keeps app-wide state in one shared instance: identity, server domains, popup switches and the
 * desk-info content fetched from the server. SetGlobalValiable is the entry point. It reloads the
 * user, posts to the desk-home list endpoint and reads PC options from the local service. It then
 * calls SetSetupDeskInfo, which merges locally saved contract and visibility settings into the
 * fetched lists and then calls SetHomeDeskInfo to build the home list and the two popup lists.
 * PCID, LOGINID, ApiServiceDomain and ProductVersion need to be set before the first call.
 */
using DeskInfo.App.Commons.Helpers;
using DeskInfo.App.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeskInfo.App.Models
{
    public class Globals
    {
        private static readonly Globals instance = new Globals();

        public Globals()
        {
        }

        public static Globals Instance
        {
            get
            {
                return instance;
            }
        }
        
        readonly DeskInfoService deskInfoSvc = new DeskInfoService();
        /// <summary>
        /// 데스크인포
        /// </summary>
        public DeskInfoGlobals DeskInfoList { get; set; }
        /// <summary>
        /// 차트갱신일자 (KeepAlive 에서 주기적으로 차트출력시 호출)
        /// </summary>
        public DateTime ChartRefreshDate { get; set; } = DateTime.Now;
        /// <summary>
        /// 제품 버전
        /// </summary>
        public string ProductVersion { get; set; }
        /// <summary>
        /// 사용자 정보
        /// </summary>
        public UserInfo UserInfoData { get; set; }
        /// <summary>
        /// FCountO 설치 버전
        /// </summary>
        public int FCountOVersion { get; set; }
        /// <summary>
        /// 내 IP
        /// </summary>
        public string MyIp { get; set; }
        /// <summary>
        /// PCID
        /// </summary>
        public string PCID { get; set; }
        /// <summary>
        /// LoginId
        /// </summary>
        public string LOGINID { get; set; }
        /// <summary>
        /// 플랫폼 정보
        /// </summary>
        public string OsInfo { get; set; }
        /// <summary>
        /// 데일리팝업 기능 활성화 상태
        /// </summary>
        public bool IsDailyPopupActivated { get; set; }
        /// <summary>
        /// 데일리팝업 일시 정지 상태
        /// </summary>
        public bool IsDailyPopupPause { get; set; }
        /// <summary>
        /// 데일리팝업 중지 상태
        /// </summary>
        public bool IsDailyPopupStop { get; set; }
        /// <summary>
        /// 알림팝업 중지 상태
        /// </summary>
        public bool IsAlertPopupStop { get; set; }
        /// <summary>
        /// 서비스 서버
        /// </summary>
        public string ApiServiceDomain { get; set; }
        /// <summary>
        /// 웹 리소스 서버
        /// </summary>
        public string WebResourceDomain { get; set; }

        /// <summary>
        /// Null means no load has happened yet, which forces the first refresh.
        /// </summary>
        public DateTime? refreshDate = null;

        public DateTime? RefreshDate
        {
            get { return refreshDate; }
            set { refreshDate = value; }
        }

        public float ScreenScalingFactor = 1;

        /// <summary>
        /// Replaces UserInfoData with whatever the service returns, including null;
        /// SetGlobalValiable checks the result.
        /// </summary>
        public void GetUserInfo(string pcId, string loginID)
        {
            UserInfoData = deskInfoSvc.GetUserInfo(pcId, loginID);

        }

        /// <summary>
        /// 데스크인포 셋업 추가
        /// </summary>
        public void SetSetupDeskInfo()
        {
            // Locally saved per-contract settings, each with its list of content visibility flags.
            SetupDeskInfos = deskInfoSvc.GetDeskInfoSetupList(Models.DeskInfoType.Setup_Contents, 0);

            foreach (var item in SetupDeskInfos)
            {
                // Only contracts whose Id equals the saved ContractId change; a null saved
                // IsActive becomes false.
                if (DeskInfoList.Contracts.Any(d => d.Id == item.ContractId))
                {
                    foreach (var ct in DeskInfoList.Contracts.Where(d => d.Id == item.ContractId))
                    {
                        ct.IsActive = item.IsActive.GetValueOrDefault();
                        ct.EntryCode = item.EntryCode;
                    }
                }

                // The Contract object embedded in each content is updated on its own, apart from
                // the Contracts list.
                if (DeskInfoList.Contnets.Any(d => d.Contract.Id == item.ContractId))
                {
                    foreach (var ct in DeskInfoList.Contnets.Where(d => d.Contract.Id == item.ContractId))
                    {
                        ct.Contract.IsActive = item.IsActive.GetValueOrDefault();
                        ct.Contract.EntryCode = item.EntryCode;

                        // IsShow comes from the saved content with the same ContentId; when none
                        // matches, the server value stays, and when several match, the last one
                        // wins.
                        foreach (var itemCont in item.Contents)
                        {
                            if (itemCont.ContentId == ct.Id)
                            {
                                ct.IsShow = itemCont.IsShow;
                            }
                        }
                    }
                }
            }

            // Rebuilds the home lists so they reflect the merged settings.
            SetHomeDeskInfo();
        }


        /// <summary>
        /// Filled by SetHomeDeskInfo and null until it first runs.
        /// </summary>
        public List<DeskInfoView> HomeDeskInfos;
        public List<DeskInfoPopup> HomeSpus;
        public List<DeskInfoPopup> HomeNpus;
        public List<DeskInfoSavedSetup> SetupDeskInfos;

        public void SetHomeDeskInfo()
        {
            // Keeps contents whose contract is active and which are shown, with today inside
            // StartDate..EndDate inclusive, compared by date only.
            HomeDeskInfos = DeskInfoList.Contnets
                .Where(d => d.Contract.IsActive && d.IsShow && d.StartDate.Date <= DateTime.Now.Date && d.EndDate.Date >= DateTime.Now.Date).ToList();

            // Contents starting on or after midnight five days ago go first, newest start first;
            // older ones follow, grouped by disease name. If today is the 10th, a content starting
            // on the 5th goes on top and one from the 4th goes below.
            var topFixDate = DateTime.Now.AddDays(-5).Date;
            var top = HomeDeskInfos.Where(d => d.StartDate >= topFixDate).OrderByDescending(d => d.StartDate).ThenByDescending(d => d.CreateDate).ToList();
            var bot = HomeDeskInfos.Where(d => d.StartDate < topFixDate).OrderBy(d => d.Disease.Name).ThenByDescending(d => d.StartDate).ThenByDescending(d => d.CreateDate).ToList();

            HomeDeskInfos = top.Concat(bot).ToList();
            LogHelper.DebugLog("HomeDeskInfos : " + JsonHelper.ToJson(HomeDeskInfos), "SetHomeDeskInfo");

            var now = DateTime.Now.Date;

            // One popup per schedule entry of a webinar that has SPU enabled and a LinkUrl.
            // Because now is today's midnight, an entry whose StartDate has a time later today is
            // left out until the next day.
            HomeSpus = HomeDeskInfos
                .Where(d => d.ContentType == Commons.Codes.DeskInfoContentType.Webinar && d.IsSpuUse && d.LinkUrl != null)
                .SelectMany(d => d.Spus
                    .Where(ds => ds.StartDate <= now && now <= ds.EndDate)
                    .Select(dspu => new DeskInfoPopup
                    {
                        PopupType = PopupType.Alert_스케줄팝업,
                        ContentType = d.ContentType,
                        ServiceId = d.Id,
                        ReferenceId = d.Contract.Id,
                        ReferenceCode = d.Contract.EntryCode,
                        PopupHtml = d.SpuContent,
                        LinkUrl = d.LinkUrl,
                        PopupTime = dspu.NoticeTimeSpan,
                        Duration = dspu.Duration
                    })).ToList();

            LogHelper.DebugLog("HomeSpus : " + JsonHelper.ToJson(HomeSpus), "SetHomeDeskInfo");

            // Webinars qualify when NPU is on, WatchLinkUrl is set, the watch start is today or
            // later and any watch end is today or later. A notice entry counts when watch start
            // minus NoticeBeforeMinute falls on today. With a start tomorrow at 09:00 and 1440
            // minutes, it yields a popup today at 09:00.
            HomeNpus = HomeDeskInfos
                .Where(d => d.ContentType == Commons.Codes.DeskInfoContentType.Webinar && d.IsNpuUse && d.WatchLinkUrl != null
                    && now <= d.WatchStartDate.Value.Date && (d.WatchEndDate.HasValue ? now <= d.WatchEndDate.Value.Date : true))
                .SelectMany(d => d.Npus
                    .Where(dn => d.WatchStartDate.Value.AddMinutes(-dn.NoticeBeforeMinute).Date == now)
                    .Select(dnpu => new DeskInfoPopup
                    {
                        PopupType = PopupType.Alert_시청팝업,
                        ContentType = d.ContentType,
                        ServiceId = d.Id,
                        ReferenceId = d.Contract.Id,
                        ReferenceCode = d.Contract.EntryCode,
                        PopupHtml = d.NpuContent.Replace("dr-seminar-time-label", dnpu.NoticeBeforeMinute < 60 ? $"{dnpu.NoticeBeforeMinute}분" : dnpu.NoticeBeforeMinute < 1440 ? $"{dnpu.NoticeBeforeMinute / 60}시간" : $"{dnpu.NoticeBeforeMinute / 1440}일"),
                        LinkUrl = d.WatchLinkUrl,
                        PopupTime = d.WatchStartDate.Value.AddMinutes(-dnpu.NoticeBeforeMinute).TimeOfDay,
                        Duration = dnpu.Duration
                    })).ToList();

            LogHelper.DebugLog("HomeNpus : " + JsonHelper.ToJson(HomeNpus), "SetHomeDeskInfo");

        }

        /// <summary>
        /// 글로벌변수 설정
        /// </summary>
        public void SetGlobalValiable()
        {
            // Both sides are midnights, so the gap is 0 on the same day and 24 on the next; in
            // effect the data reloads once per calendar day, or on the first call.
            if (!RefreshDate.HasValue || (DateTime.Now.Date - RefreshDate.Value).TotalHours > 12)
            {
                FCountOVersion = AppHelper.GetFCountOVersion();

                //로컬 DB 목표치 정리를 위해 추가
                deskInfoSvc.RemServiceOldData();

                //사용자 정보 갱신
                GetUserInfo(PCID, LOGINID);
                LogHelper.Log("SetGlobalValiable :: GetUserInfo()");
                LogHelper.DebugLog("UserInfoData : " + JsonHelper.ToJson(UserInfoData), "SetGlobalValiable");
                // Throwing here leaves RefreshDate unchanged, so the next call tries the whole
                // refresh again.
                if (UserInfoData == null || string.IsNullOrEmpty(UserInfoData.YoyangNum))
                {
                    throw new Exception("GetUserInfo(PCID, LOGINID) 비정상 사용자 오류 - UserInfoData : " + JsonHelper.ToJson(UserInfoData));
                }

                string greenDBYoyangNum = string.Empty;

                // Takes the first two characters only when the number is longer than two;
                // otherwise the value stays empty.
                if (!string.IsNullOrEmpty(UserInfoData.YoyangNum) && UserInfoData.YoyangNum.Length > 2) greenDBYoyangNum = UserInfoData.YoyangNum.Substring(0, 2);

                int deskInfoType = 1;
                // Type 2 is used for one specific number, compared after ToLower; every other user
                // gets type 1.
                if (UserInfoData.YoyangNum.ToLower() == "ys050203") deskInfoType = 2;

                var body = new { type = deskInfoType, homeLocation = string.Empty, memberId = UserInfoData.ShaLoginId, dbYoyangNum = UserInfoData.ShaYoyangNum, greenDBYoyangNum = greenDBYoyangNum, agenercode = ProductVersion, beginYear = UserInfoData.BeginYear, endYear = UserInfoData.EndYear };

                var resultStr = HttpHelper.Post($"{ApiServiceDomain}/fu/desk-home/list", JsonHelper.ToJson(body), "application/json", true);
                // A null parse result is replaced by a new DeskInfoGlobals whose Contracts list is
                // empty.
                DeskInfoList = (JsonHelper.ToObject<DeskInfoGlobals>(resultStr)) ?? new DeskInfoGlobals();
                LogHelper.Log("SetGlobalValiable :: /fu/desk-home/list");
                LogHelper.DebugLog("DeskInfoList : " + resultStr, "SetGlobalValiable");

                //일반설정 기능 활성화 여부
                IsDailyPopupActivated = deskInfoSvc.GetDeskInfoPcOption(DeskInfoType.Home_DailyPopupActivated).Count > 0;
                //일반설정 일시정지 여부
                IsDailyPopupPause = deskInfoSvc.GetDeskInfoPcOption(DeskInfoType.Home_DailyPopupPause).Count > 0;
                //일반설정 종료 여부
                IsDailyPopupStop = deskInfoSvc.GetDeskInfoPcOption(DeskInfoType.Home_DailyPopupStop).Count > 0;

                //알림설정 팝업설정
                IsAlertPopupStop = deskInfoSvc.GetDeskInfoPcOption(DeskInfoType.Notice_AlertPopupStop).Count > 0;

                SetSetupDeskInfo();

                // Set last, and to midnight, so that any failure before this line forces a retry
                // and the 12-hour test counts whole days.
                RefreshDate = DateTime.Now.Date;
            }
        }
    }
}
