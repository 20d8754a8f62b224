/*
 * Tells a client whether a hospital is registered with Raldanor by calling the clinic admin API
 * with the request's hospital number and checking that a non-blank HospitalId comes back; no local
 * record is read. ParseRequestData sets _request, and Execute then runs RunWork on a background
 * task. RunWork builds the response, sends it (the constructor sets _needResponse) and disconnects
 * the client in its finally block.
 */
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Service.Request;
using QuavaLia.Service.Response;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 환자 닥터바이스 등록여부 조회 처리
    /// </summary>
    public class RaldanorIsRegisteredOperator : BaseOperator
    {
        /// <summary>
        /// Request
        /// </summary>
        private RaldanorIsRegisteredRequest _request;

        /// <summary>
        /// Response
        /// </summary>
        private RaldanorIsRegisteredResponse _response;

        /// <summary>
        /// 생성자
        /// </summary>
        public RaldanorIsRegisteredOperator()
        {
            // Response 전송 여부 설정
            _needResponse = true;
        }

        /// <summary>
        /// 닥터바이스 환자여부 조회 작업 실행
        /// </summary>
        public override void Execute()
        {
            // Returns at once; the API call and the reply happen on the background task.
            Task.Run(() => { RunWork(); });
        }

        /// <summary>
        /// 전처리 된 Request data를 파싱
        /// </summary>
        /// <param name="requestData"></param>
        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorIsRegisteredRequest>(requestData);
        }

        /// <summary>
        /// 작업수행
        /// </summary>
        public void RunWork()
        {
            try
            {
                // Created outside the inner try so the catch block and SendResponse always have an
                // object to write to.
                _response = new RaldanorIsRegisteredResponse();
                try
                {
                    // A new API service object is created for each request.
                    var raldanorClinicAdminApiService = new RaldanorClinicAdminApiService();
                    var paramRequest = new RaldanorApiCheckHospitalIdRequest
                    {
                        HospitalNo = _request.HospitalNo
                    };
                    // The API result arrives as a JObject; it is turned back into text to fill the
                    // typed response, and logged indented.
                    var jObject = raldanorClinicAdminApiService.CheckHospitalId(paramRequest);
                    var response =
                        JsonConvert.DeserializeObject<RaldanorApiCheckHospitalIdResponse>(jObject.ToString());
                    LogService.Instance.WriteLog("Raldanor API Response : Success" + Environment.NewLine +
                                                 jObject.ToString(Formatting.Indented));

                    _response.Result = true;
                    // A HospitalId that is null, empty or only whitespace counts as not
                    // registered; for example, "" gives IsRegistered=false while Result stays
                    // true.
                    _response.IsRegistered = !string.IsNullOrWhiteSpace(response.HospitalId);
                    _response.ErrorMessage = string.Empty;
                }
                catch (Exception e)
                {
                    // Result=false marks a failed API call, distinct from a call that succeeded
                    // for an unregistered hospital (Result true, IsRegistered false).
                    _response.Result = false;
                    _response.IsRegistered = false;
                    _response.ErrorMessage = e.Message;
                    LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                }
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
        /// Response 전송
        /// </summary>
        public override bool SendResponse()
        {
            // Serializes and reparses so the response can be logged indented and sent compact.
            var jObject = JObject.Parse(JsonConvert.SerializeObject(_response));
            LogService.Instance.WriteLog($"Response Data : {Environment.NewLine}{jObject.ToString()}");
            try
            {
                // The whole compact JSON is sent in one call with the platform default encoding.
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
    }
}
