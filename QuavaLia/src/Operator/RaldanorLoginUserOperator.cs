/*
 * Logs a local user into Raldanor. It reads the local hospital (HosInfo) and user (UserInfo)
 * records, finds or creates the Raldanor hospital mapping and the Raldanor user, refreshes the
 * user's access token, and reports the user's status with a message. ParseRequestData must run
 * first, because it sets _request and also decides whether a reply is sent; Execute then runs
 * RunWork on a background task. Missing data sets Result=false with a Korean message and returns
 * early, and the finally block still sends the reply if asked and disconnects.
 */
using QuavaLia.Const.ErrorConst;
using QuavaLia.Dao.Entity;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Service.Request;
using QuavaLia.Service.Response;
using QuavaLia.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 닥터바이스 사용자 로그인 처리
    /// </summary>
    public class RaldanorLoginUserOperator : BaseOperator
    {
        /// <summary>
        /// Request
        /// </summary>
        private RaldanorLoginUserRequest _request;

        /// <summary>
        /// Response
        /// </summary>
        private RaldanorLoginUserResponse _response;

        /// <summary>
        /// 요양기관 Service
        /// </summary>
        private readonly HosInfoService _hosInfoService = new HosInfoService();

        /// <summary>
        /// 사용자 Service
        /// </summary>
        private readonly UserInfoService _userInfoService = new UserInfoService();

        /// <summary>
        /// 요양기관 Service
        /// </summary>
        private readonly RaldanorHospitalService _raldanorHospitalService = new RaldanorHospitalService();

        /// <summary>
        /// 사용자 Service
        /// </summary>
        private readonly RaldanorUserService _raldanorUserService = new RaldanorUserService();

        /// <summary>
        /// 생성자
        /// </summary>
        public RaldanorLoginUserOperator()
        {
            // Response 전송 여부 설정
            _needResponse = false;
        }

        /// <summary>
        /// 닥터바이스 사용자로그인 작업 실행
        /// </summary>
        public override void Execute()
        {
            // Returns at once; whether anything is sent back depends on the request's
            // NeedResponse.
            Task.Run(() => { RunWork(); });
        }

        /// <summary>
        /// 전처리 된 Request data를 파싱하여 Request 생성
        /// </summary>
        /// <param name="requestData"></param>
        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorLoginUserRequest>(requestData);
            // Overrides the constructor's false, so each request chooses whether it gets a reply.
            _needResponse = _request.NeedResponse;
        }

        /// <summary>
        /// 닥터바이스 서비스로 Response 전송
        /// </summary>
        public override bool SendResponse()
        {
            var jObject = JObject.Parse(JsonConvert.SerializeObject(_response));
            LogService.Instance.WriteLog($"Response Data : {Environment.NewLine}{jObject.ToString()}");

            try
            {
                var buf = System.Text.Encoding.Default.GetBytes(jObject.ToString(Formatting.None));
                _clientSocket.Send(buf);
                LogService.Instance.WriteLog("Send Response to Client : Success");
                return true;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Send Response to Client : Fail", e);
                return false;
            }
        }

        /// <summary>
        /// 작업수행
        /// </summary>
        public void RunWork()
        {
            try
            {
                // Created before any early return, so SendResponse in the finally always has an
                // object to serialize.
                _response = new RaldanorLoginUserResponse();

                // Omk5000.Hosinfo의 하비자기호로 요양기관 정보 확인 후 Clinic#으로 Raldanor 사용자정보 확인
                // Omk5000의 병원 정보 확인
                var hosInfo = _hosInfoService.GetHosInfo(_request.HospitalNo);
                // Each early return still runs the finally block, so the client gets this failure
                // reply if it asked for one.
                if (hosInfo == null)
                {
                    LogService.Instance.WriteLog($"HosInfo not exists : {_request.HospitalNo}");
                    _response.Result = false;
                    _response.ErrorMessage = "요양기관정보가 존재하지 않습니다.";
                    return;
                }

                // Omk5000의 사용자 정보 확인
                var userInfo = _userInfoService.GetUserInfo(_request.UserId);
                // The local user is looked up only by the request's UserId, independent of the
                // hospital found above.
                if (userInfo == null)
                {
                    LogService.Instance.WriteLog($"UserInfo not exists : {_request.UserId}");
                    _response.Result = false;
                    _response.ErrorMessage = "사용자정보가 존재하지 않습니다.";
                    return;
                }

                // 닥터바이스의 병원 정보 확인
                var raldanorHospital = GetRaldanorHospital(hosInfo.YoyangNum);
                if (Equals(raldanorHospital, null))
                {
                    LogService.Instance.WriteLog($"RaldanorHospital not exists : {hosInfo.YoyangNum}");
                    _response.Result = false;
                    _response.ErrorMessage = "닥터바이스 요양기관정보를 확인할 수 없습니다.";
                    return;
                }

                // 닥터바이스 사용자 정보 확인
                var raldanorUser = _raldanorUserService.GetUser(raldanorHospital.HospitalId, userInfo.UserId);
                if (Equals(raldanorUser, null))
                {
                    LogService.Instance.WriteLog($"RaldanorUser not exists: {hosInfo.YoyangNum}, {userInfo.UserId}");

                    // Create raldanor user (AccessToken 없이 로그인 처리 안되어 생성)
                    raldanorUser = _raldanorUserService.CreateRaldanorUser();
                    raldanorUser.HospitalId = raldanorHospital.HospitalId;
                    raldanorUser.YsrUserId = userInfo.UserId;
                    raldanorUser.UserId = userInfo.UserId;
                    // Only this first call's result is checked; a new user then passes through
                    // UpdateUserToken again below.
                    if (!_raldanorUserService.UpdateUserToken(raldanorUser))
                    {
                        _response.Result = false;
                        _response.ErrorMessage = "닥터바이스 사용자정보를 확인할 수 없습니다.";
                        return;
                    }
                }

                // AccessToken 갱신
                _raldanorUserService.UpdateUserToken(raldanorUser);

                _response.Result = true;
                _response.Status = raldanorUser.Status;
                // Status picks its message from LoginErrorMessages; a status with no entry uses
                // the entry at key 0, so for example status 7 with no entry gets the key-0
                // message.
                _response.StatusMessage = RaldanorErrorMessage.LoginErrorMessages.ContainsKey(raldanorUser.Status)
                    ? RaldanorErrorMessage.LoginErrorMessages[raldanorUser.Status]
                    : RaldanorErrorMessage.LoginErrorMessages[0];
            }
            finally
            {
                // Response 전송
                if (_needResponse)
                    SendResponse();
                // 클라이언트 Disconnect
                Disconnect();
            }
        }

        /// <summary>
        /// 닥터바이스 서비스에 요양기관번호를 이용해서 닥터바이스 요양기관ID 조회
        /// </summary>
        /// <param name="hospitalNo"></param>
        /// <returns></returns>
        private string GetRaldanorHospitalId(string hospitalNo)
        {
            // Any API error yields an empty string, so the caller treats a failed call the same as
            // an unknown hospital.
            try
            {
                var raldanorClinicAdminApiService = new RaldanorClinicAdminApiService();
                var paramRequest = new RaldanorApiCheckHospitalIdRequest
                {
                    HospitalNo = hospitalNo
                };
                var jObject = raldanorClinicAdminApiService.CheckHospitalId(paramRequest);
                var response =
                    JsonConvert.DeserializeObject<RaldanorApiCheckHospitalIdResponse>(jObject.ToString());
                LogService.Instance.WriteLog("Raldanor API Response : Success" + Environment.NewLine +
                                             jObject.ToString(Formatting.Indented));
                // May be null when the API returns no HospitalId; the caller's IsNullOrWhiteSpace
                // check covers both null and blank.
                return response.HospitalId;
            }
            catch(Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                return string.Empty;
            }
        }

        /// <summary>
        /// 닥터바이스 요양기관 정보 조회, 없으면 닥터바이스 API 검색 후 저장
        /// </summary>
        /// <param name="hospitalNo"></param>
        /// <returns></returns>
        private RaldanorHospital GetRaldanorHospital(string hospitalNo)
        {
            // The local store is checked first; the API is called only when no record exists.
            var raldanorHospital = _raldanorHospitalService.GetHospital(hospitalNo);
            if (Equals(raldanorHospital, null))
            {
                var raldanorHospitalId = GetRaldanorHospitalId(hospitalNo);
                if (string.IsNullOrWhiteSpace(raldanorHospitalId))
                    return null;

                raldanorHospital = new RaldanorHospital();
                raldanorHospital.HospitalNo = hospitalNo;
                raldanorHospital.HospitalId = raldanorHospitalId;
                // Saves the new mapping and then reads it back, so the method returns the record
                // as the hospital service returns it, not the object built here.
                _raldanorHospitalService.SaveHospital(raldanorHospital);

                raldanorHospital = _raldanorHospitalService.GetHospital(hospitalNo);
            }

            // Null only when both the local lookup and the API lookup find nothing.
            return raldanorHospital;
        }
    }
}
