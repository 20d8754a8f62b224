using QuavaLia.Const;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Util;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using QuavaLia.Dao.Entity;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 닥터바이스 관리자 페이지 열기 처리
    /// </summary>
    public class RaldanorOpenAdminPageOperator : BaseOperator
    {
        /// <summary>
        /// Request
        /// </summary>
        private RaldanorOpenAdminPageRequest _request;

        /// <summary>
        /// Response
        /// </summary>
        private RaldanorCommonResponse _response;

        /// <summary>
        /// 닥터바이스 요양기관 Service
        /// </summary>
        private RaldanorHospitalService _raldanorHospitalService;

        /// <summary>
        /// 닥터바이스 사용자 Service
        /// </summary>
        private RaldanorUserService _raldanorUserService;

        /// <summary>
        /// 생성자
        /// </summary>
        public RaldanorOpenAdminPageOperator()
        {
            // No reply goes back to the client. The finally block skips SendResponse but still
            // disconnects.
            _needResponse = false;
            _raldanorHospitalService = new RaldanorHospitalService();
            _raldanorUserService = new RaldanorUserService();
        }

        /// <summary>
        /// 닥터바이스 관리페이지 열기 작업 실행
        /// </summary>
        public override void Execute()
        {
            // Returns at once. The lookup, token refresh and browser launch run on a thread-pool
            // thread.
            Task.Run(() => { RunWork(); });
        }

        /// <summary>
        /// 전처리 된 Request data를 파싱
        /// </summary>
        /// <param name="requestData"></param>
        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorOpenAdminPageRequest>(requestData);
        }

        /// <summary>
        /// 작업수행
        /// </summary>
        public void RunWork()
        {
            try
            {
                // Result and ErrorMessage are set on every path. Because _needResponse is false
                // they are never sent, so failures show only in the log.
                _response = new RaldanorCommonResponse();
                try
                {
                    // Check RaldanorHospital
                    var raldanorHospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                    if (Equals(raldanorHospital, null))
                    {
                        LogService.Instance.WriteLog($"RaldanorHospital not exists : {_request.HospitalNo}");
                        _response.Result = false;
                        // Returning here still runs the outer finally, so the client is
                        // disconnected without a browser being opened.
                        return;
                    }

                    // Check RaldanorUser
                    var raldanorUser = _raldanorUserService.GetUser(raldanorHospital.HospitalId, _request.UserId);
                    // The user lookup needs the hospital's HospitalId, so it can only run after
                    // the hospital check.
                    if (Equals(raldanorUser, null))
                    {
                        LogService.Instance.WriteLog($"RaldanorUser not exists : {_request.UserId}");
                        _response.Result = false;
                        return;
                    }

                    // AccessToken 갱신
                    _raldanorUserService.UpdateUserToken(raldanorUser);
                    
                    // Execute raldanor admin page by default browser
                    ExternalUtil.ExecuteDefaultWebBrowser(
                        UrlConsts.RaldanorAdminPage + "?" + 
                        $"status={raldanorUser.Status}" +
                        $"&at={raldanorUser.AccessToken}");

                    // Reached only after the token refresh and the browser launch returned without
                    // throwing. The URL carries the user's Status and AccessToken as query values.
                    _response.Result = true;
                }
                catch (Exception ex)
                {
                    // Fail
                    _response.Result = false;
                    _response.ErrorMessage = ex.Message;
                    // Write log
                    LogService.Instance.WriteLog(string.Empty, ex);
                }
            }
            finally
            {
                // Send response to client
                if (_needResponse)
                    SendResponse();
                // 클라이언트 Disconnect
                Disconnect();
            }
        }

        /// <summary>
        /// Response 전송 (사용하지 않음)
        /// </summary>
        public override bool SendResponse()
        {
            // Returns false without sending. RunWork only calls this when _needResponse is true,
            // which the constructor never sets.
            return false;
        }
    }
}
