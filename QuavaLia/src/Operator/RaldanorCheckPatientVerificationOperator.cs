/*
 * Answers whether a patient's latest stored identity verification still matches the patient's
 * current records, and replies over the client socket. Execute runs RunWork on the thread pool.
 * RunWork first checks the hospital and user and refreshes the user's token. It then loads the
 * patient, the second patient record and the last verification by chart number and compares them.
 * Any failure sets Result and IsValid to false with the exception message. The finally block sends
 * _response when _needResponse is set, then disconnects.
 */
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    public class RaldanorCheckPatientVerificationOperator : BaseOperator
    {
        /// <summary>
        /// 요청서비스
        /// </summary>
        private RaldanorCheckPatientVerificationRequest _request;

        /// <summary>
        /// 응답서비스
        /// </summary>
        private RaldanorCheckPatientVerificationResponse _response;

        private PatientService _patientService;

        private Patient1Service _patient1Service;

        private PatientVerificationService _patientVerificationService;

        private RaldanorHospitalService _raldanorHospitalService;

        private RaldanorUserService _raldanorUserService;

        public RaldanorCheckPatientVerificationOperator()
        {
            _needResponse = true;
            _patientService = new PatientService();
            _patient1Service = new Patient1Service();
            _patientVerificationService = new PatientVerificationService();
            _raldanorHospitalService = new RaldanorHospitalService();
            _raldanorUserService = new RaldanorUserService();
        }

        public override void Execute()
        {
            // Returns at once. RunWork reads _request, so ParseRequestData has to have run first.
            Task.Run(() => RunWork());
        }

        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorCheckPatientVerificationRequest>(requestData);
        }

        public override bool SendResponse()
        {
            // The response is serialized once and reparsed as a JObject, so the same content can
            // be logged indented and sent compact.
            JObject obj = JObject.Parse(JsonConvert.SerializeObject(_response));
            LogService.Instance.WriteLog("Response Data : " + Environment.NewLine + obj.ToString(Formatting.Indented));
            try
            {
                byte[] bytesData = System.Text.Encoding.Default.GetBytes(obj.ToString(Formatting.None));
                _clientSocket.Send(bytesData);
                LogService.Instance.WriteLog("Send Response to Client : Success");
                return true;
            }
            catch (Exception ex)
            {
                LogService.Instance.WriteLog("Send Response to Client : Fail", ex);
                return false;
            }
        }

        public void RunWork()
        {
            try
            {
                // Created before any check so that the catch blocks and SendResponse have an
                // object to fill, even when the first lookup throws.
                _response = new RaldanorCheckPatientVerificationResponse();

                // 유저 토큰 확인
                try
                {
                    // A missing hospital, a missing user, or a user not logged in after the token
                    // update each throw, so all three end in the catch below with Result false.
                    var dHospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);

                    if (Object.Equals(dHospital, null))
                        throw new Exception("RaldanorHospital not exists.");

                    var dUser = _raldanorUserService.GetUser(dHospital.HospitalId, _request.UserId);

                    if (Object.Equals(dUser, null))
                        throw new Exception("RaldanorUser not exists.");

                    _raldanorUserService.UpdateUserToken(dUser);

                    if (!_raldanorUserService.IsLoggedIn(dUser))
                        throw new Exception($"RaldanorUser is not logged in. Status : {dUser.Status}");

                }
                catch (Exception e)
                {
                    _response.Result = false;
                    _response.IsValid = false;
                    _response.ErrorMessage = e.Message;
                    LogService.Instance.WriteLog(string.Empty, e);
                    // Returning here still runs the outer finally, so the client gets the failure
                    // response and the socket is closed.
                    return;
                }

                try
                {
                    var patientVerification = _patientVerificationService.GetLast(_request.ChartNo);
                    var patient = _patientService.GetPatient(_request.ChartNo);
                    var patient1 = _patient1Service.GetPatient1(_request.ChartNo);

                    // Result true means the lookups succeeded, and IsValid carries the comparison.
                    // If IsValidPatientVerification throws because patient data is missing, the
                    // catch resets both to false.
                    _response.Result = true;
                    _response.IsValid = IsValidPatientVerification(patient, patient1, patientVerification);

                }
                catch (Exception e)
                {
                    _response.Result = false;
                    _response.IsValid = false;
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

        /// <summary>
        /// Throws when either patient record is missing, which RunWork reports as an error. A
        /// patient with no verification record yet is just not valid. Every field must match: name,
        /// gender and registration number by exact string comparison, birth date by calendar day
        /// only, and Tel2 against Mobile after hyphens are removed, so "12-34" equals "1234". A
        /// patient without a birthday or Tel2 is never valid.
        /// </summary>
        private bool IsValidPatientVerification(Dao.Entity.Patient patient, Dao.Entity.Patient1 patient1, Dao.Entity.PatientVerification patientVerification)
        {
            if (Object.Equals(patient, null) || Object.Equals(patient1, null))
                throw new Exception("환자정보가 존재하지 않습니다. ChartNo : " + _request.ChartNo);

            if (Object.Equals(patientVerification, null))
                return false;

            if (!string.Equals(patient.Name, patientVerification.Name) ||
                !string.Equals(patient.Gender, patientVerification.Gender) ||
                !patient.BirthDay.HasValue ||
                DateTime.Compare(patient.BirthDay.Value.Date, patientVerification.BirthDay.Date) != 0 ||
                patient1.Tel2 == null ||
                !string.Equals(patient1.Tel2.Replace("-", ""), patientVerification.Mobile.Replace("-", "")) ||
                !string.Equals(patient.PRegi, patientVerification.RegistrationNo))
                return false;

            return true;
        }
    }
}
