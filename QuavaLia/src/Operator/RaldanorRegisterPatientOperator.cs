/*
 * Registers a local patient, found by chart number, with the remote Raldanor patient API. It then
 * records the returned patient id against that chart number and answers the client over its
 * socket. RunWork stops early if the hospital is unknown, returns the stored id if a mapping
 * already exists, and needs both the Patient and the Patient1 record for the chart. It gets KMS
 * credentials with the user's access token, encrypts name, gender, birthday, phone and
 * registration number, validates and sends the request, and saves a new mapping with ServiceType
 * Hira. Because _needResponse is true, the finally block serializes _response and sends it on
 * every path before Disconnect.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using static QuavaLia.Const.Enums;
using QuavaLia.Dao.Entity;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using static QuavaLia.Service.Request.RaldanorPatientApiRequest;
using QuavaLia.Service.Response;
using static QuavaLia.Service.Response.RaldanorPatientApiResponse;
using QuavaLia.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 환자 등록을 위한 Operator
    /// </summary>
    public class RaldanorRegisterPatientOperator : BaseOperator
    {
        private RaldanorRegisterPatientRequest _request;              //Request Data

        private RaldanorRegisterPatientResponse _response;            //Response Data

        private readonly RaldanorHospitalService _raldanorHospitalService = new RaldanorHospitalService();
        private readonly RaldanorUserService _raldanorUserService = new RaldanorUserService();
        private readonly RaldanorPatientService _raldanorPatientService = new RaldanorPatientService();
        private readonly PatientService _patientService = new PatientService();
        private readonly Patient1Service _patient1Service = new Patient1Service();
        
        public RaldanorRegisterPatientOperator()
        {
            // True, so the finally block always sends _response. This includes early exits where
            // Result and PatientId still hold their default values.
            _needResponse = true;
        }

        //Operator Task 실행
        public override void Execute()
        {
            // Execute returns at once; the reply is sent later from RunWork's finally block on a
            // thread-pool task.
            Task.Run(() => RunWork());
        }

        //Request Data 파싱
        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorRegisterPatientRequest>(requestData);
        }

        public void RunWork()
        {
            try
            {
                _response = new RaldanorRegisterPatientResponse();

                var targetHospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                // An unknown hospital returns without setting Result, so the reply carries the
                // response's default values.
                if (object.Equals(targetHospital, null))
                {
                    LogService.Instance.WriteLog("RaldanorHospital not exists : " + _request.HospitalNo);
                    return;
                }

                var targetRaldanorPatient = _raldanorPatientService.GetPatientByChartNo(targetHospital.HospitalId, _request.ChartNo);
                // An existing mapping skips registration: the stored PatientId is returned with
                // Result true and no API call is made, so repeating the request for the same chart
                // gives the same id.
                if(!object.Equals(targetRaldanorPatient, null))
                {
                    _response.Result = true;
                    _response.PatientId = targetRaldanorPatient.PatientId;
                    LogService.Instance.WriteLog("DocorvicePatient already exists : " + targetRaldanorPatient.PatientId);
                    return;
                }

                // Patient supplies name, gender, birthday, PRegi and Tel, and Patient1 supplies
                // Tel2. Both records are required, and a missing one ends the run with the default
                // response.
                var patient = _patientService.GetPatient(_request.ChartNo);
                if (object.Equals(patient, null))
                {
                    LogService.Instance.WriteLog("Patient not exists : " + _request.ChartNo);
                    return;
                }

                var patient1 = _patient1Service.GetPatient1(_request.ChartNo);
                if (object.Equals(patient1, null))
                {
                    LogService.Instance.WriteLog("Patient1 not exists : " + _request.HospitalNo);
                    return;
                }

                var targetUser = _raldanorUserService.GetUser(targetHospital.HospitalId, _request.UserId);

                RaldanorKmsApiService raldanorKmsService = new RaldanorKmsApiService();
                RaldanorKmsCredential credentials = null;

                // The credentials are fetched with the user's access token. If the fetch throws,
                // Result is set to false and the error is logged.
                try
                {
                    //get raldanor kms service credential
                    credentials = JsonConvert.DeserializeObject<RaldanorKmsCredential>(raldanorKmsService.GetKmsCredential(targetUser.AccessToken).ToString());

                    LogService.Instance.WriteLog("Raldanor API Response : Success");
                }
                catch (Exception ex)
                {
                    _response.Result = false;
                    _response.PatientId = null;

                    LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                }

                RaldanorPatientApiService raldanorApi = new RaldanorPatientApiService();
                try
                {
                    //get tel number
                    var tel = (patient1.Tel2 ?? string.Empty).Replace("-", "").Replace(" ", "");
                    // Tel2 from Patient1 is preferred, and Patient.Tel is used only when Tel2 is
                    // blank after stripping. For example, a Tel2 of " - " strips to "" and so
                    // falls back to Tel.
                    if (string.IsNullOrWhiteSpace(tel))
                    {
                        tel = (patient.Tel ?? string.Empty).Replace("-", "").Replace(" ", "");
                    }

                    //request
                    RaldanorApiRegisterPatientRequest raldanorApiRegisterPatientRequest = new RaldanorApiRegisterPatientRequest()
                    {
                        AccessToken = targetUser.AccessToken,
                        Name = raldanorKmsService.Encrypt(credentials, patient.Name),
                        Gender = raldanorKmsService.Encrypt(credentials, patient.Gender),
                        Birthday = raldanorKmsService.Encrypt(credentials, patient.BirthDay.Value.ToString("yyyyMMdd")),
                        MobilePhoneNo = raldanorKmsService.Encrypt(credentials, tel),
                        RegistrationNumber = raldanorKmsService.Encrypt(credentials, patient.PRegi.Replace("-", "").Replace(" ", "")),
                        ServiceType = RaldanorServiceType.Hira
                    };

                    // An invalid request ends with Result false, and no API call is made and no
                    // mapping is saved.
                    if (!raldanorApi.IsValid(raldanorApiRegisterPatientRequest))
                    {
                        LogService.Instance.WriteLog("Raldanor API Request is not valid");
                        _response.Result = false;
                        _response.PatientId = null;
                        return;
                    }

                    //get respose
                    JObject response = raldanorApi.RegisterPatient(raldanorApiRegisterPatientRequest);
                    // The response body is parsed into a typed object, and only its
                    // RaldanorPatientId is used below.
                    RaldanorApiRegisterPatientResponse raldanorApiRegisterPatientResponse = JsonConvert.DeserializeObject<RaldanorApiRegisterPatientResponse>(response.ToString());
                    LogService.Instance.WriteLog($"Raldanor API Response : Success{Environment.NewLine}{response.ToString(Formatting.Indented)}");

                    //set response
                    var raldanorPatient = _raldanorPatientService.CreateRaldanorPatient();
                    raldanorPatient.PatientId = raldanorApiRegisterPatientResponse.RaldanorPatientId;
                    raldanorPatient.ChartNo = patient.CNo;
                    raldanorPatient.HospitalId = targetHospital.HospitalId;
                    raldanorPatient.ServiceType = (int)RaldanorServiceType.Hira;

                    _raldanorPatientService.SavePatient(raldanorPatient);

                    _response.Result = true;
                    _response.PatientId = raldanorPatient.PatientId;

                    return;
                }
                catch (Exception ex)
                {
                    // Any failure while building, sending or saving clears PatientId and sets
                    // Result to false, so the client never gets an id that was not saved.
                    _response.Result = false;
                    _response.PatientId = null;

                    LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                    return;
                }
            }
            finally
            {
                // Runs on every return, including the early ones, so the client always gets a
                // reply before Disconnect.
                if (_needResponse)
                {
                    SendResponse();
                }

                Disconnect();
            }
        }

        //Response 전송
        public override bool SendResponse()
        {
            // _response is serialized once: an indented copy is logged and a compact copy is sent.
            JObject response = JObject.Parse(JsonConvert.SerializeObject(_response));
            LogService.Instance.WriteLog("Response Data : " + Environment.NewLine + response.ToString(Formatting.Indented));

            try
            {
                // The bytes use Encoding.Default, which depends on the runtime and system. The
                // JSON is sent as-is, with no length prefix or delimiter added.
                byte[] buffer = Encoding.Default.GetBytes(response.ToString(Formatting.None));
                _clientSocket.Send(buffer);

                LogService.Instance.WriteLog("Send Response to Client : Success");
                // RunWork ignores this return value, so a failed send is only recorded in the log.
                return true;
            }
            catch (Exception ex)
            {
                LogService.Instance.WriteLog("Send Response to Client : Fail", ex);
                return false;
            }
        }
    }
}
