/*
 * Starts an external patient verification step for a hospital, user and chart number, and sends
 * nothing back to the client. Execute runs RunWork on the thread pool. RunWork passes the parsed
 * request to ExternalUtil, records success or the error message in _response, and then
 * disconnects.
 */
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Util;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    public class RaldanorExecutePatientVerificationOperator : BaseOperator
    {
        /// <summary>
        /// 요청서비스
        /// </summary>
        private RaldanorExecutePatientVerificationRequest _request;

        /// <summary>
        /// 응답서비스
        /// </summary>
        private RaldanorCommonResponse _response;

        public RaldanorExecutePatientVerificationOperator()
        {
            // With this false, the finally block in RunWork skips SendResponse, so the outcome
            // only reaches the log.
            _needResponse = false;
        }

        public override void Execute()
        {
            Task.Run(() => RunWork());
        }

        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorExecutePatientVerificationRequest>(requestData);
        }

        public override bool SendResponse()
        {
            return false;
        }

        public void RunWork()
        {
            try
            {
                _response = new RaldanorCommonResponse();

                try
                {
                    // A missing VisitDate or VisitNo is passed on as its type's default value
                    // instead of being rejected.
                    ExternalUtil.ExecuteTPatientVerification(_request.HospitalNo, _request.UserId, _request.ChartNo, _request.NextProcessName, _request.VisitDate.GetValueOrDefault(), _request.VisitNo.GetValueOrDefault());

                    _response.Result = true;
                }
                catch (Exception e)
                {
                    _response.Result = false;
                    _response.ErrorMessage = e.Message;
                    LogService.Instance.WriteLog(string.Empty, e);
                    return;
                }
            }
            finally
            {
                if (_needResponse) SendResponse();
                Disconnect();
            }
        }

        public bool ExecutePatientVerificationTool()
        {
            return false;
        }
    }
}
