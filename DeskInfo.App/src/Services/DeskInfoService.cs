/*
 * Stores per-PC desk options and per-contract setup entries, and reports usage statistics. Options
 * and setups are read and written through a Repository as rows of the desk service table, with
 * each setup held as JSON in the Data column. Statistics are sent as JSON over HTTP to the API
 * domain held in Globals.Instance. Several methods read Globals.Instance for the current PC ID and
 * for the user's hashed and region values, so that shared state must be filled before they run.
 * GetUserInfo produces the UserInfo that carries those values.
 */
using DeskInfo.App.Commons.Codes;
using DeskInfo.App.Commons.Helpers;
using DeskInfo.App.DAO;
using DeskInfo.App.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DeskInfo.App.Services
{
    public class DeskInfoService
    {
        /// <summary>
        /// The repository holds no state, and the engine choice behind it is process-wide, so this
        /// field only gives access to queries.
        /// </summary>
        private readonly Repository repository = new Repository();

        /// <summary>
        /// DB 서버 연결 확인
        /// </summary>
        /// <returns></returns>
        public bool PingPong()
        {
            return repository.PingPong();
        }

        /// <summary>
        /// 사용자 정보 조회
        /// </summary>
        /// <param name="pcid"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public UserInfo GetUserInfo(string pcid, string loginid)
        {
            // The repository always returns a UserInfo, with empty fields if no row matched, so
            // the hashing below never receives a null object.
            var result= repository.GetUserInfo(pcid, loginid);

            result.ShaYoyangNum = EncryptHelper.SHA256Hash(result.YoyangNum);
            result.ShaPcId = EncryptHelper.SHA256Hash(result.PcId);
            result.ShaLoginId = EncryptHelper.SHA256Hash(result.LoginId);

            // The three plain values are joined with no separator before hashing. ExistsTodayStats
            // looks for this hash through Globals.Instance.UserInfoData.
            var statsUniqueKey = $"{result.YoyangNum}{result.PcId}{result.LoginId}";
            result.ShaStatsUniqueKey = EncryptHelper.SHA256Hash(statsUniqueKey);

            // The region lookup uses the first two characters; for example 12345678 gives 12. A
            // number with two characters or fewer leaves Region unset.
            if(string.IsNullOrEmpty(result.YoyangNum) == false && result.YoyangNum.Length > 2)
            {
                string region = result.YoyangNum.Substring(0, 2);
                result.Region = RegionService.GetYoyangCode(region);
            }

            return result;
        }

        /// <summary>
        /// 데스크 정보 사용옵션 정보 조회
        /// </summary>
        /// <returns></returns>
        public List<int> GetDeskInfoPcOption(DeskInfoType optionName)
        {
            // Option rows are stored with ServiceID 0 and the PC ID in Data. Passing 0 turns the
            // ServiceID filter off, and the PC ID selects this PC's rows. Each row's primary key
            // is returned, and an empty list means no row exists for this PC.
            var dt = repository.GetServiceData(optionName, 0, Globals.Instance.PCID);

            var result = new List<int>();

            for(int i=0; i< dt.Rows.Count; i++)
            {
                var useNo = Convert.ToInt32(dt.Rows[i]["LC_ServiceID"]);
                result.Add(useNo);
            }

            return result;
        }

        /// <summary>
        /// 사용옵션 정보가 없을 경우 등록
        /// </summary>
        /// <param name="optionName"></param>
        public void SetDeskInfoPcOption(DeskInfoType optionName)
        {
            var deskInfoPcOption = GetDeskInfoPcOption(optionName);

            // A row is inserted only when none exists, so repeated calls keep a single row per
            // option and PC.
            if (deskInfoPcOption.Count == 0)
            {
                repository.NewServiceData(optionName, 0, Globals.Instance.PCID);
            }
        }

        /// <summary>
        /// 사용옵션 정보가 있을 경우 삭제
        /// </summary>
        /// <param name="optionName"></param>
        public void RemDeskInfoPcOption(DeskInfoType optionName)
        {
            var deskInfoPcOption = GetDeskInfoPcOption(optionName);

            // Only the first matching row is removed per call; if several exist, the others
            // remain.
            if (deskInfoPcOption.Count > 0)
            {
                int deleteUseNo = deskInfoPcOption.FirstOrDefault();
                repository.RemServiceDataByPk(deleteUseNo);
            }
        }

        /// <summary>
        /// 서버에 통계 저장
        /// </summary>
        /// <param name="type">통계유형</param>
        public void SaveStatistics(DeskInfoStatisticsType type, int serviceID = 0, int? referenceID = null, string referenceCode = null, bool? statValue = null)
        {
            // The property names of this anonymous object become the JSON field names the endpoint
            // receives, so renaming one changes the payload. It also reads
            // Globals.Instance.UserInfoData, which must already be set.
            var param = new
            {
                statTypeNo = (int)type,
                subjectCode = Globals.Instance.UserInfoData.Subject,
                shaRegKey = Globals.Instance.UserInfoData.ShaYoyangNum,
                pcid = Globals.Instance.PCID,
                serviceID = serviceID,
                referenceID = referenceID,
                referenceCode = referenceCode,
                statValue = statValue,
                region = Globals.Instance.UserInfoData.Region
            };

            Commons.Helpers.HttpHelper.Post(Globals.Instance.ApiServiceDomain + $"/fu/desk-statistics/save", Commons.Helpers.JsonHelper.ToJson(param), "application/json", true);
            LogHelper.DebugLog("SaveStatistics :: /fu/desk-statistics/save : " + Commons.Helpers.JsonHelper.ToJson(param), nameof(SaveStatistics));
        }

        /// <summary>
        /// 서버에 통계 저장
        /// </summary>
        /// <param name="type">통계유형</param>
        public void SaveMultiRecordStatistics(DeskInfoStatisticsType type, IEnumerable<int> serviceIDs, int? referenceID = null, string referenceCode = null, bool? statValue = null)
        {
            // An empty set of IDs sends nothing. Count() walks the sequence, so a lazy sequence is
            // enumerated here and again during serialization.
            if (serviceIDs.Count() > 0)
            {
                var param = new
                {
                    statTypeNo = (int)type,
                    subjectCode = Globals.Instance.UserInfoData.Subject,
                    shaRegKey = Globals.Instance.UserInfoData.ShaYoyangNum,
                    pcid = Globals.Instance.PCID,
                    serviceIDs = serviceIDs,
                    referenceID = referenceID,
                    referenceCode = referenceCode,
                    statValue = statValue,
                    region = Globals.Instance.UserInfoData.Region
                };

                Commons.Helpers.HttpHelper.Post(Globals.Instance.ApiServiceDomain + $"/fu/desk-statistics/save-multi", Commons.Helpers.JsonHelper.ToJson(param), "application/json", true);
                LogHelper.DebugLog("SaveMultiRecordStatistics :: /fu/desk-statistics/save-multi : " + Commons.Helpers.JsonHelper.ToJson(param), nameof(SaveMultiRecordStatistics));
            }
        }

        /// <summary>
        /// 데스크정보 설정정보 조회
        /// </summary>
        /// <param name="getType">조회 유형</param>
        /// <param name="contractId">계약ID</param>
        /// <returns></returns>
        public List<DeskInfoSavedSetup> GetDeskInfoSetupList(DeskInfoType getType, int contractId = 0)
        {
            // contractId is matched against ServiceID, so the default 0 returns every saved setup
            // of the given type. Each row's Data is parsed from JSON into a DeskInfoSavedSetup.
            var dt = repository.GetServiceData(getType, contractId);

            var result = new List<DeskInfoSavedSetup>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                var jsonConfig = dt.Rows[i]["Data"].ToString();
                var obj = JsonHelper.ToObject<DeskInfoSavedSetup>(jsonConfig);
                result.Add(obj);
            }

            return result;
        }

        /// <summary>
        /// 데스크정보 설정정보 저장
        /// </summary>
        /// <param name="setInfo">저장할 설정 정보</param>
        /// <returns></returns>
        public bool SetDeskInfoSetupList(DeskInfoSavedSetup setInfo)
        {
            // A ContractId of 0 or less returns false before anything is read or written.
            if (setInfo.ContractId > 0)
            {
                var getType = DeskInfoType.Setup_Contents;
                var dt = repository.GetServiceData(getType, setInfo.ContractId);

                // For an existing contract, a null EntryCode or IsActive is filled from the stored
                // JSON, so a caller may leave those two out. Every other field replaces the stored
                // value exactly as sent. Only the first row for the contract is used.
                if (dt.Rows.Count > 0)
                {
                    var jsonConfig = dt.Rows[0]["Data"].ToString();
                    var oldInfo = JsonHelper.ToObject<DeskInfoSavedSetup>(jsonConfig);
                    int useNo = Convert.ToInt32(dt.Rows[0]["LC_ServiceID"]);

                    if (setInfo.EntryCode == null)
                    {
                        setInfo.EntryCode = oldInfo.EntryCode;
                    }

                    if (setInfo.IsActive == null)
                    {
                        setInfo.IsActive = oldInfo.IsActive;
                    }

                    repository.UpdServiceDataByPk(useNo, JsonHelper.ToJson(setInfo));
                }
                else
                {
                    // A new contract needs both EntryCode and IsActive; if either is missing, the
                    // method logs and returns false without inserting.
                    if (setInfo.EntryCode == null)
                    {
                        LogHelper.Log("SetDeskInfoSetupList 실패 - 파라미터(EntryCode) 부족 : " + JsonHelper.ToJson(setInfo));
                        return false;
                    }

                    if (setInfo.IsActive == null)
                    {
                        LogHelper.Log("SetDeskInfoSetupList 실패 - 파라미터(IsActive) 부족 : " + JsonHelper.ToJson(setInfo));
                        return false;
                    }
                    repository.NewServiceData(getType, setInfo.ContractId, JsonHelper.ToJson(setInfo));
                }

                // Statistics are posted after either path: one record for the contract, then the
                // content IDs split into shown ones with true and hidden ones with false.
                // SaveMultiRecordStatistics sends nothing for an empty half.
                SaveStatistics(DeskInfoStatisticsType.Setup_Save_Contract, 0, setInfo.ContractId, setInfo.EntryCode, setInfo.IsActive);
                SaveMultiRecordStatistics(DeskInfoStatisticsType.Setup_Save_Content, setInfo.Contents.Where(x => x.IsShow).Select(x => x.ContentId).ToList(), setInfo.ContractId, setInfo.EntryCode, true);
                SaveMultiRecordStatistics(DeskInfoStatisticsType.Setup_Save_Content, setInfo.Contents.Where(x => !x.IsShow).Select(x => x.ContentId).ToList(), setInfo.ContractId, setInfo.EntryCode, false);

                return true;
            }

            return false;
        }

        /// <summary>
        /// 오늘 통계가 이미 저장되었는지 확인
        /// </summary>
        /// <param name="liveInfoType"></param>
        /// <returns></returns>
        public bool ExistsTodayStats(DeskInfoType liveInfoType)
        {
            // Matches against the hashed key in Globals.Instance.UserInfoData, which must be set
            // before this call.
            return repository.ExistsTodayStats(liveInfoType, Globals.Instance.UserInfoData.ShaStatsUniqueKey);
        }

        /// <summary>
        /// 서비스 정보를 등록
        /// </summary>
        /// <param name="liveInfoType"></param>
        /// <param name="serviceId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public int NewServiceData(DeskInfoType liveInfoType, int serviceId, string data)
        {
            return repository.NewServiceData(liveInfoType, serviceId, data);
        }

        /// <summary>
        /// 데스크정보 오래된 서비스정보를 삭제
        /// </summary>
        public void RemServiceOldData()
        {
            repository.RemServiceOldData();
        }
    }
}
