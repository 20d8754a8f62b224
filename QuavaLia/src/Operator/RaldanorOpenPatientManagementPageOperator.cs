/*
 * Looks up the hospital named by the request's HospitalNo, then the user with the request's UserId
 * in that hospital, refreshes that user's token and opens the default web browser on the patient
 * management page. The page URL carries the user's status and access token as query parameters.
 * ParseRequestData must run before Execute, because RunWork reads _request on a thread-pool task.
 * Failures only set _response.Result and write a log line. Since _needResponse is false, the
 * finally block skips SendResponse and only calls Disconnect.
 */
using System;
using System.Threading.Tasks;
using QuavaLia.Const;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Util;
using Newtonsoft.Json;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 환자 관리 페이지 열기를 위한 Operator
    /// </summary>
    public class RaldanorOpenPatientManagementPageOperator : BaseOperator
    {
        private RaldanorOpenPatientManagementPageRequest _request;        //Request Data

        private RaldanorCommonResponse _response;
        private readonly RaldanorHospitalService _raldanorHospitalService;
        private readonly RaldanorUserService _raldanorUserService;
        
        public RaldanorOpenPatientManagementPageOperator()
        {
            // With this false, RunWork's finally block never calls SendResponse, so the Result set
            // in _response is only kept in memory and logged paths are the sole trace of the
            // outcome.
            _needResponse = false;

            _raldanorHospitalService = new RaldanorHospitalService();
            _raldanorUserService = new RaldanorUserService();
        }

        //Request Data 파싱
        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorOpenPatientManagementPageRequest>(requestData);
        }

        //Response 전송
        public override bool SendResponse()
        {
            return false;
        }

        //Operator Task 실행
        public override void Execute()
        {
            // Execute returns at once; RunWork, including its final Disconnect, runs later on the
            // thread pool.
            Task.Run(() => RunWork());
        }

        public void RunWork()
        {
            try
            {
                _response = new RaldanorCommonResponse();

                try
                {
                    var targetHospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                    // An unknown hospital ends the run before any user lookup, because the user is
                    // searched by the hospital's HospitalId.
                    if (object.Equals(targetHospital, null))
                    {
                        LogService.Instance.WriteLog("RaldanorHospital not exists : " + _request.HospitalNo);
                        _response.Result = false;

                        return;
                    }

                    var targetUser = _raldanorUserService.GetUser(targetHospital.HospitalId, _request.UserId);
                    if (object.Equals(targetUser, null))
                    {
                        LogService.Instance.WriteLog("RaldanorUser not exists : " + _request.UserId);
                        _response.Result = false;

                        return;
                    }

                    // The token update comes before the URL is built, so whatever AccessToken
                    // value UpdateUserToken leaves on targetUser is the one placed after at=.
                    _raldanorUserService.UpdateUserToken(targetUser);

                    // The URL has the form page?status=<Status>&at=<AccessToken>; neither value is
                    // URL-encoded here.
                    ExternalUtil.ExecuteDefaultWebBrowser(UrlConsts.RaldanorPatientManagementPage + "?" + $"status={targetUser.Status}" + "&at=" + targetUser.AccessToken);
                    _response.Result = true;
                    
                    return;
                }
                catch (Exception ex)
                {
                    _response.Result = false;
                    _response.ErrorMessage = ex.Message;

                    LogService.Instance.WriteLog(string.Empty, ex);
                }
            }
            finally
            {
                // This finally runs after every return above and after the catch, so Disconnect is
                // reached on all paths.
                if (_needResponse)
                {
                    SendResponse();
                }

                Disconnect();
            }
        }
    }
}
