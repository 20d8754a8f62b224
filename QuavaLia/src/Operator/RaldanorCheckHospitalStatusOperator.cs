/*
 * Looks up a hospital's status through RaldanorClinicAdminApiService and returns it to the
 * connected client as JSON. ParseRequestData has to fill _request before RunWork reads
 * _request.HospitalNo, and Execute runs RunWork on the thread pool. RunWork turns any lookup
 * failure into a response with Result set to false and the error message. Then, in finally, it
 * sends the response and closes the socket, so the client gets a reply on both the success and the
 * failure path.
 */
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Service.Request;
using QuavaLia.Service.Response;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    public class RaldanorCheckHospitalStatusOperator : BaseOperator
    {
        private QuavaLia.Operator.Request.RaldanorCheckHospitalStatusRequest _request;
        private QuavaLia.Operator.Response.RaldanorCheckHospitalStatusResponse _response;
        private readonly HosInfoService _hosInfoService;
        public RaldanorCheckHospitalStatusOperator() : base()
        {
            _needResponse = true;
            _hosInfoService = new HosInfoService();
        }
        public override void Execute()
        {
            Task.Run(new Action(RunWork));
        }

        public override void ParseRequestData(string requestData)
        {
            // Deserializes the raw request text. Fields missing from the JSON keep their default
            // values, so HospitalNo can be null.
            _request = JsonConvert.DeserializeObject<RaldanorCheckHospitalStatusRequest>(requestData);
        }

        public override bool SendResponse()
        {
            // Serializes _response to a string and parses it back into a JObject, so it can be
            // logged indented and sent without whitespace.
            JObject responseJObject = JObject.Parse(JsonConvert.SerializeObject(_response));
            LogService.Instance.WriteLog($"Response Data : {Environment.NewLine}{responseJObject.ToString(Newtonsoft.Json.Formatting.Indented)}");
            try
            {
                byte[] sendBuffer = Encoding.Default.GetBytes(responseJObject.ToString(Newtonsoft.Json.Formatting.None));
                _clientSocket.Send(sendBuffer);
                LogService.Instance.WriteLog($"Send Response to Client : Success");
                return true;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog($"Send Response to Client : Fail", e);
                return false;
            }
        }

        public void RunWork()
        {
            try
            {
                _response = new RaldanorCheckHospitalStatusResponse();
                try
                {
                    // If _request is null or the API call fails, the exception is caught below and
                    // becomes a failed response instead of escaping RunWork.
                    RaldanorApiCheckHospitalStatusResponse raldanorHospitalStatus = GetRaldanorHospitalStatus(_request.HospitalNo);

                    _response.Result = true;
                    _response.ErrorMessage = string.Empty;

                    // Null status fields from the API are replaced with empty strings, so the
                    // client always receives strings.
                    _response.HospitalStatus = raldanorHospitalStatus.HospitalStatus ?? string.Empty;
                    _response.HospitalStatusMessage = raldanorHospitalStatus.HospitalStatusMsg ?? string.Empty;
                }
                catch (Exception e)
                {
                    _response.Result = false;
                    // This holds the wrapped message built by GetRaldanorHospitalStatus, which
                    // contains the original message as a JSON-quoted string.
                    _response.ErrorMessage = e.Message;
                    _response.HospitalStatus= string.Empty;
                    _response.HospitalStatusMessage = string.Empty;
                }
            }
            finally
            {
                // Sending comes before Disconnect so the reply goes out while the socket is still
                // open.
                if (_needResponse)
                    SendResponse();

                Disconnect();
            }
        }
        /// <summary>
        /// Calls the API, logs the raw reply, and maps it to RaldanorApiCheckHospitalStatusResponse
        /// through the status and message names. Any failure is logged and rethrown as a plain
        /// Exception whose second line is the original message in JSON form. For example, a message
        /// timeout becomes "timeout", with the quotes included.
        /// </summary>
        private RaldanorApiCheckHospitalStatusResponse GetRaldanorHospitalStatus(string hospitalNo)
        {
            RaldanorClinicAdminApiService raldanorApiService = new RaldanorClinicAdminApiService();
            try
            {
                RaldanorApiCheckHospitalStatusRequest raldanorApiRequest = new RaldanorApiCheckHospitalStatusRequest
                {
                    HospitalNo = hospitalNo
                };

                JObject raldanorApiResponse = raldanorApiService.CheckHospitalStatus(raldanorApiRequest);
                LogService.Instance.WriteLog($"Raldanor API Response : Success{Environment.NewLine}{raldanorApiResponse}");

                return JsonConvert.DeserializeObject<RaldanorApiCheckHospitalStatusResponse>(raldanorApiResponse.ToString());
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog($"Raldanor GetRaldanorHospitalStatus API Response : Error", e);
                throw new Exception($"Raldanor GetRaldanorHospitalStatus API Response : Error{Environment.NewLine}{JsonConvert.SerializeObject(e.Message)}");
            }
        }
    }
}
