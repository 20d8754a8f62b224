/*
 * Pushes a local patient's name, phone number and, for the Hira service type, registration number
 * to the remote patient record, all encrypted with a KMS credential. RunWork takes NeedResponse
 * from the request, then resolves the hospital, user, remote patient, local Patient and Patient1.
 * Each miss returns with Result false and a message. It then fetches the credential, builds the
 * encrypted update and calls the API. This is the only operator in this group whose SendResponse
 * sends anything: it writes the result as JSON to the client socket before the finally block
 * disconnects.
 */
using QuavaLia.Dao.Entity;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using System.Threading.Tasks;
using static QuavaLia.Service.Request.RaldanorPatientApiRequest;
using QuavaLia.Service.Response;

namespace QuavaLia.Operator
{
    public class RaldanorUpdatePatientOperator : BaseOperator
    {
        private RaldanorUpdatePatientRequest _request;
        private RaldanorCommonResponse _response;

        private readonly RaldanorHospitalService _raldanorHospitalService = new RaldanorHospitalService();
        private readonly RaldanorUserService _raldanorUserService = new RaldanorUserService();
        private readonly RaldanorPatientService _raldanorPatientService = new RaldanorPatientService();
        private readonly PatientService _patientService = new PatientService();
        private readonly Patient1Service _patient1Service = new Patient1Service();

        public RaldanorUpdatePatientOperator()
        {
            _needResponse = false;
        }

        public override void Execute()
        {
            Task.Run(() =>
            {
                RunWork();
            });
        }

        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorUpdatePatientRequest>(requestData);
        }

        private void RunWork()
        {
            // This is set before the try so that the finally block sees the request's choice; it
            // replaces the false set in the constructor.
            _needResponse = _request.NeedResponse;

            try
            {
                _response = new RaldanorCommonResponse();

                RaldanorHospital hospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                if (hospital == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "RaldanorHospital not exists : " + _request.HospitalNo;
                    LogService.Instance.WriteLog(_response.ErrorMessage);
                    // Early returns still run the finally block, so when a reply is requested the
                    // client receives Result false with this ErrorMessage.
                    return;
                }

                RaldanorUser user = _raldanorUserService.GetUser(hospital.HospitalId, _request.UserId);
                if (user == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "RaldanorUser not exists : " + _request.UserId;
                    LogService.Instance.WriteLog(_response.ErrorMessage);
                    return;
                }

                RaldanorPatient raldanorSelectedPatient = _raldanorPatientService.GetPatientByChartNo(hospital.HospitalId, _request.ChartNo);
                if (raldanorSelectedPatient == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "RaldanorPatient not exists : " + _request.ChartNo;
                    LogService.Instance.WriteLog(_response.ErrorMessage);
                    return;
                }

                Patient selectedPatient = _patientService.GetPatient(_request.ChartNo);
                if (selectedPatient == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "Patient not exists : " + _request.ChartNo;
                    LogService.Instance.WriteLog("Patient not exists : " + _request.ChartNo);
                    return;
                }

                Patient1 selectedPatient1 = _patient1Service.GetPatient1(_request.ChartNo);
                if (selectedPatient1 == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "Patient1 not exists : " + _request.ChartNo;
                    LogService.Instance.WriteLog(_response.ErrorMessage);
                    return;
                }

                // KMS
                RaldanorKmsApiService kmsService = new RaldanorKmsApiService();
                RaldanorKmsCredential credential = null;
                // A failure here is logged and leaves credential null, but execution continues
                // into the update below. The update's outcome decides the final Result, and
                // ErrorMessage is not set here.
                try
                {
                    credential = JsonConvert.DeserializeObject<RaldanorKmsCredential>(
                        kmsService.GetKmsCredential(user.AccessToken).ToString());

                    LogService.Instance.WriteLog("Raldanor API Response : Success");
                }
                catch (Exception ex)
                {
                    _response.Result = false;
                    LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                }

                RaldanorPatientApiService raldanorService = new RaldanorPatientApiService();
                try
                {
                    // Tel2 from Patient1 is preferred and Tel from Patient is the fallback when
                    // Tel2 is blank. Dashes and spaces are removed, so "12-34 56" becomes
                    // "123456", and a null value becomes an empty string.
                    string phoneNumber = (selectedPatient1.Tel2 ?? string.Empty).Replace("-", "").Replace(" ", "");
                    if (string.IsNullOrWhiteSpace(phoneNumber))
                    {
                        phoneNumber = (selectedPatient.Tel ?? string.Empty).Replace("-", "").Replace(" ", "");
                    }

                    RaldanorApiUpdatePatientRequest updatePatientApiRequest = new RaldanorApiUpdatePatientRequest
                    {
                        AccessToken = user.AccessToken,
                        PatientId = raldanorSelectedPatient.PatientId,
                        Name = kmsService.Encrypt(credential, selectedPatient.Name),
                        MobilePhoneNo = kmsService.Encrypt(credential, phoneNumber),
                        RegistrationNumber = raldanorSelectedPatient.ServiceType == (int)Const.Enums.RaldanorServiceType.Hira ? kmsService.Encrypt(credential, selectedPatient.PRegi.Replace("-", "").Replace(" ", "")) : null,
                        ServiceType = (Const.Enums.RaldanorServiceType)raldanorSelectedPatient.ServiceType
                    };

                    // Result becomes true only if this call and everything before it in the try
                    // returned without throwing.
                    raldanorService.UpdatePatient(updatePatientApiRequest);
                    LogService.Instance.WriteLog("Raldanor API Response : Success");
                    _response.Result = true;
                }
                catch (Exception ex)
                {
                    _response.Result = false;
                    _response.ErrorMessage = ex.Message;
                    LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                }
            }
            finally
            {
                if (_needResponse)
                {
                    SendResponse();
                }

                Disconnect();
            }
        }

        public override bool SendResponse()
        {
            // The response is serialised and parsed back into a JObject so it can be logged
            // indented and sent compact.
            JObject json = JObject.Parse(JsonConvert.SerializeObject(_response));
            LogService.Instance.WriteLog("Response Data : " + Environment.NewLine + json.ToString(Formatting.Indented));

            try
            {
                // The bytes use Encoding.Default, so the client must decode with the same
                // encoding. The JSON is sent with no length prefix or terminator.
                byte[] data = Encoding.Default.GetBytes(json.ToString(Formatting.None));

                _clientSocket.Send(data);
                LogService.Instance.WriteLog("Send Response to Client : Success");

                return true;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Send Response to Client : Fail", e);
                // A send failure is returned as false rather than thrown, so the caller's finally
                // block still reaches Disconnect.
                return false;
            }
        }
    }
}
