/*
 * Opens the Raldanor claim viewer in a browser for a user. It checks the Raldanor hospital and
 * user records, refreshes the user's access token, and launches the viewer URL carrying that
 * token. Nothing is sent back, because _needResponse is false and SendResponse returns false;
 * Result only lives on the local response object. Execute runs RunWork on a background task after
 * ParseRequestData has set _request, and the client is disconnected in the finally block.
 */
using QuavaLia.Const;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 닥터바이스 청구 뷰어 페이지 열기
    /// </summary>
    public class RaldanorOpenClaimViewerPageOperator : BaseOperator
    {
        /// <summary>
        /// Request
        /// </summary>
        private RaldanorOpenClaimViewerPageRequest _request;

        /// <summary>
        /// Response
        /// </summary>
        private RaldanorOpenClaimViewerPageResponse _response;

        /// <summary>
        /// 닥터바이스 요양기관 Service
        /// </summary>
        private readonly RaldanorHospitalService _raldanorHospitalService;

        /// <summary>
        /// 닥터바이스 사용자 Service
        /// </summary>
        private readonly RaldanorUserService _raldanorUserService;

        /// <summary>
        /// 생성자
        /// </summary>
        public RaldanorOpenClaimViewerPageOperator()
        {
            // No reply is expected for this request; the client is only disconnected when the work
            // ends.
            _needResponse = false;
            _raldanorHospitalService = new RaldanorHospitalService();
            _raldanorUserService = new RaldanorUserService();
        }

        /// <summary>
        /// 닥터바이스 청구 뷰어 페이지 열기 작업 실행
        /// </summary>
        public override void Execute()
        {
            // Returns at once; the browser opens from the background task.
            Task.Run(() => { RunWork(); });
        }

        /// <summary>
        /// 전처리 된 Request data를 파싱
        /// </summary>
        /// <param name="requestData"></param>
        public override void ParseRequestData(string requestData)
        {
            // No date settings are given, so the request is read with the serializer defaults.
            _request = JsonConvert.DeserializeObject<RaldanorOpenClaimViewerPageRequest>(requestData);
        }

        /// <summary>
        /// Response 전송 (사용하지 않음)
        /// </summary>
        public override bool SendResponse()
        {
            // Sends nothing; returning false keeps the base contract while no reply exists for
            // this request.
            return false;
        }

        /// <summary>
        /// 작업수행
        /// </summary>
        public void RunWork()
        {
            try
            {
                _response = new RaldanorOpenClaimViewerPageResponse();
                try
                {
                    // Check RaldanorHospital
                    var raldanorHospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                    // The early return still runs the outer finally, so the client is
                    // disconnected.
                    if (Equals(raldanorHospital, null))
                    {
                        LogService.Instance.WriteLog($"RaldanorHospital not exists : {_request.HospitalNo}");
                        _response.Result = false;
                        return;
                    }

                    // Check RaldanorUser
                    var raldanorUser = _raldanorUserService.GetUser(raldanorHospital.HospitalId, _request.UserId);
                    // The user is keyed by the hospital's HospitalId and the request's UserId.
                    if (Equals(raldanorUser, null))
                    {
                        LogService.Instance.WriteLog($"RaldanorUser not exists : {_request.UserId}");
                        _response.Result = false;
                        return;
                    }

                    // AccessToken 갱신
                    _raldanorUserService.UpdateUserToken(raldanorUser);
                    
                    // Open claim viewer
                    var url = UrlConsts.RaldanorClaimViewerPage + "?" + $"at={raldanorUser.AccessToken}";
                    // UseShellExecute lets the operating system open the URL with its default
                    // handler instead of treating it as a program path.
                    var psi = new ProcessStartInfo
                    {
                        UseShellExecute = true,
                        FileName = url
                    };
                    // The process object is only started on the non-Unix branch below.
                    var proc = new Process
                    {
                        StartInfo = psi
                    };
                    // On Unix the URL is opened through ExternalUtil and proc is left unstarted;
                    // on other platforms proc.Start opens it.
                    if (Environment.OSVersion.Platform == PlatformID.Unix) Util.ExternalUtil.ExecuteDefaultWebBrowser(url); else
                    proc.Start();
                    
                    // True means the launch was started without an exception; it does not confirm
                    // that the page loaded.
                    _response.Result = true;

                    LogService.Instance.WriteLog($"Process Start Open Claim Viewer");
                }
                catch (Exception e)
                {
                    // Failures are only logged and recorded locally, since no reply reaches the
                    // client.
                    _response.Result = false;
                    
                    // Write log
                    LogService.Instance.WriteLog(string.Empty, e);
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
    }
}
