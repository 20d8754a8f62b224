/*
 * Links local chart records to patient records on a remote Raldanor service, either in bulk or for
 * a single chart on request. The batch path checks the database connection, the hospital, its
 * approval status and a user login, then registers each chart in today's chronic disease
 * management history that has no Hira link yet. Single-chart lookups pick a stored link, confirm
 * it remotely, delete links the remote side no longer reports, and push current name, phone and
 * registration number. Registration encrypts personal fields with KMS credentials fetched through
 * the user's access token, saves the link locally, then copies it onto other charts with the same
 * name and registration number. The public methods catch exceptions and report failure as false,
 * null or the list built so far.
 */
#nullable disable
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuavaLia.Const;
using static QuavaLia.Const.Enums;
using QuavaLia.Dao.Entity;
using QuavaLia.Service;
using QuavaLia.Service.Request;
using static QuavaLia.Service.Request.RaldanorPatientApiRequest;
using QuavaLia.Service.Response;
using static QuavaLia.Service.Response.RaldanorPatientApiResponse;
using QuavaLia.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Workflow
{
    /// <summary>
    /// Holds no state besides the service instances below, so each public call looks up its
    /// hospital and user again and can run independently of earlier calls.
    /// </summary>
    public class RaldanorPatientMappingWorkflow
    {
        #region Service
        /// <summary>
        /// These services are created once per workflow and reused across calls. The patient API
        /// and clinic admin API services are instead created inside each method, and two methods
        /// also create their own KMS service.
        /// </summary>
        private readonly DBService _dbService = new DBService();
        private readonly RaldanorHospitalService _raldanorHospitalService = new RaldanorHospitalService();
        private readonly HosInfoService _hosInfoService = new HosInfoService();

        private readonly RaldanorUserService _raldanorUserService = new RaldanorUserService();
        private readonly ChronicDiseaseManagementParticipationHistoryService _chronicDiseaseManagementParticipationHistoryService = new ChronicDiseaseManagementParticipationHistoryService();

        private readonly RaldanorPatientService _raldanorPatientService = new RaldanorPatientService();
        private readonly PatientService _patientService = new PatientService();
        private readonly Patient1Service _patient1Service = new Patient1Service();

        /// <summary>
        /// Shared KMS service that the batch path uses to fetch credentials once per run and to
        /// encrypt fields in the registration overload that takes credentials.
        /// </summary>
        private readonly RaldanorKmsApiService _raldanorKmsService = new RaldanorKmsApiService();
        #endregion

        #region 매핑 실행
        /// <summary>
        /// Returns true when the run finishes, including when there is nothing to register or when
        /// some charts fail to register, since those are only logged. Returns false when a
        /// precondition fails or an exception escapes, such as the one GetRaldanorHospitalStatus
        /// rethrows.
        /// </summary>
        public bool MappingHiraPatientInBatches()
        {
            LogService.Instance.WriteLog("Mapping Hira Patient in Batches Start");

            try
            {
                //Check ALROMEX DB Connect
                if (_dbService.CheckDBConnectable() == false)
                {
                    LogService.Instance.WriteLog("Cannot Connect to DB");
                    return false;
                }

                //Get All Hospital
                var hospitalList = _raldanorHospitalService.GetAllHospital();
                if (hospitalList.Any() == false)
                {
                    LogService.Instance.WriteLog("RaldanorHospital not exists.");
                    return false;
                }

                //Get Valid Hospital
                var yoyangNumSet = _hosInfoService.GetAllHosInfo()
                    .Select(h => h.YoyangNum).ToHashSet();
                // Only the first hospital whose HospitalNo matches a YoyangNum from local hospital
                // info is used, so this run processes no other hospital. The set makes each
                // membership test a hash lookup rather than a list scan.
                var validHospital = hospitalList.FirstOrDefault(x => yoyangNumSet.Contains(x.HospitalNo));
                if (Equals(validHospital, null))
                {
                    LogService.Instance.WriteLog($"Valid RaldanorHospital not exists.");
                    return false;
                }

                //Check Hospital Status
                var hospitalStatusResponse = GetRaldanorHospitalStatus(validHospital.HospitalNo);
                // The remote status text must equal the description attribute of
                // HospitalStatus.Approval; any other value ends the run with false before a login
                // is attempted.
                if (hospitalStatusResponse.HospitalStatus.Equals(EnumUtil<HospitalStatus>.GetEnumDescription(HospitalStatus.Approval)) == false)
                {
                    LogService.Instance.WriteLog($"RaldanorHospital not approved. HospitalStatus : {hospitalStatusResponse.HospitalStatus ?? "null"}");
                    return false;
                }

                //Get Valid Raldanor User on Hospital
                var validUser = _raldanorUserService.GetUsers(validHospital.HospitalId).FirstOrDefault();
                // Only the first user returned for the hospital is tried, and if its login fails
                // below the run stops without trying another user.
                if (Equals(validUser, null))
                {
                    LogService.Instance.WriteLog($"RaldanorUser not exits.");
                    return false;
                }

                //User Login
                if (_raldanorUserService.UpdateUserToken(validUser) == false)
                {
                    LogService.Instance.WriteLog($"RaldanorUser can not login. {nameof(RaldanorUser.UserId)} : {validUser.UserId}, {nameof(RaldanorUser.Status)} : {validUser.Status}");
                    return false;
                }

                //Get Hira Patient Chart list
                var chronicDiseaseManagementPatientChartNoList = _chronicDiseaseManagementParticipationHistoryService.GetValidHistory(DateTime.Today)
                     .Select(h => h.Cno).ToHashSet();
                // Having no participants today is not a failure, so the run reports true. The
                // chart numbers come from history that GetValidHistory returns for today's date,
                // and the set drops duplicates.
                if (chronicDiseaseManagementPatientChartNoList.Any() == false)
                {
                    LogService.Instance.WriteLog($"Chronic Disease Management Participation History not exists.");
                    return true;
                }

                //Get Not Registered Patient
                var raldanorPatientChartNoList = _raldanorPatientService.GetAllPatients(validHospital.HospitalId)
                    .Where(x => x.ServiceType == (int)RaldanorServiceType.Hira)
                    .Select(x => x.ChartNo).ToHashSet();
                // Keeps charts in today's history with no Hira link at this hospital. For example,
                // history {A, B, C} with a Hira link for B only gives [A, C]; a Raldanor-type link
                // for A does not count, so A is still registered as Hira.
                var noRegisteredPatientChartNoList = chronicDiseaseManagementPatientChartNoList
                    .Where(x => raldanorPatientChartNoList.Contains(x) == false).ToList();
                if (noRegisteredPatientChartNoList.Any() == false)
                {
                    LogService.Instance.WriteLog("Raldanor Not Registered Patient not exists.");
                    return true;
                }

                //Get Kms Credentials
                var credentials = GetRaldanorKmsCredentials(validUser);
                // Credentials are fetched once here and reused for every registration in the loop,
                // together with the token set by the login above.
                if (Equals(credentials, null))
                {
                    LogService.Instance.WriteLog($"Get Credentials : Fail");
                    return false;
                }
                    
                // Charts are registered one at a time. A null result, including one caused by an
                // exception inside RegisterRaldanorPatient, is logged and the loop moves on, so
                // one bad chart does not stop the rest.
                foreach(var chartNo in noRegisteredPatientChartNoList)
                {
                    //Register Patient
                    if (Equals(RegisterRaldanorPatient(credentials, validHospital, validUser, chartNo, RaldanorServiceType.Hira), null))
                    {
                        LogService.Instance.WriteLog($"Register Patient : Fail. chartNo : {chartNo}");
                    }
                }
                
                return true;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog($"Mapping Hira Patient in Batches : Fail", e);
                return false;
            }
            finally
            {
                // Runs on every exit path, early returns and caught exceptions included, so each
                // start log has a matching end.
                LogService.Instance.WriteLog("Mapping Hira Patient in Batches End");
            }
        }

        /// <summary>
        /// Finds the local link for a chart number, confirms it still exists remotely and pushes
        /// current details to it. With a null service type, a Hira link is preferred over a
        /// Raldanor link. Returns null when the hospital or user is missing or on any exception.
        /// </summary>
        public RaldanorPatient GetRaldanorPatient(string hospitalNo, string alromexUserId, string chartNo, RaldanorServiceType? serviceType, bool registerIfNotExists = false)
        {
            // Starts as null so each early exit below reports that no link is available.
            RaldanorPatient raldanorPatient = null;

            try
            {
                //Get Valid Hospital
                var validHospital = _raldanorHospitalService.GetHospital(hospitalNo);
                if (Equals(validHospital, null))
                {
                    LogService.Instance.WriteLog($"RaldanorHospital not exists. hospitalNo : {hospitalNo}");
                    return raldanorPatient;
                }

                //Get Valid Raldanor User on Hospital
                var validUser = _raldanorUserService.GetUser(validHospital.HospitalId, alromexUserId);
                if (Equals(validUser, null))
                {
                    LogService.Instance.WriteLog($"RaldanorUser not exists.");
                    return raldanorPatient;
                }

                //Get Raldanor Patients
                var raldanorPatients = _raldanorPatientService.GetPatientsByChartNo(validHospital.HospitalId, chartNo).ToList();
                // A null service type falls to the default branch. Links {Raldanor, Hira} give the
                // Hira one; {Raldanor} alone gives that one; no links leave null. Each named case
                // looks only at its own type.
                switch (serviceType)
                {
                    case RaldanorServiceType.Hira:
                        raldanorPatient = raldanorPatients.FirstOrDefault(x => x.ServiceType == (int)RaldanorServiceType.Hira);
                        break;
                    case RaldanorServiceType.Raldanor:
                        raldanorPatient = raldanorPatients.FirstOrDefault(x => x.ServiceType == (int)RaldanorServiceType.Raldanor);
                        break;
                    default:
                        if (raldanorPatients.Any(x => x.ServiceType == (int)RaldanorServiceType.Hira))
                        {
                            raldanorPatient = raldanorPatients.FirstOrDefault(x => x.ServiceType == (int)RaldanorServiceType.Hira);
                        }
                        else if (raldanorPatients.Any(x => x.ServiceType == (int)RaldanorServiceType.Raldanor))
                        {
                            raldanorPatient = raldanorPatients.FirstOrDefault(x => x.ServiceType == (int)RaldanorServiceType.Raldanor);
                        }
                        break;
                }

                //Extra. Check Raldanor Patient Exists
                if (Equals(raldanorPatient, null) == false)
                {
                    // A link the remote side reports missing is deleted locally and treated as
                    // absent, which lets registerIfNotExists create a fresh one below.
                    // RaldanorPatientExists returns true on API errors, so a failed check keeps
                    // the link.
                    if (RaldanorPatientExists(validUser, raldanorPatient) == false)
                    {
                        LogService.Instance.WriteLog($"RaldanorPatient is invalid. {nameof(RaldanorPatient.PatientId)} : {raldanorPatient.PatientId}, {nameof(RaldanorPatient.ServiceType)} : {(RaldanorServiceType)raldanorPatient.ServiceType}");
                        _raldanorPatientService.DeletePatientByPatientId(raldanorPatient);
                        raldanorPatient = null;
                    }
                }

                if (Equals(raldanorPatient, null) == false)
                {
                    // The update result is not used here, so the link is returned even when
                    // pushing current details fails.
                    UpdateRaldanorPatient(validUser, raldanorPatient);
                }
                else
                {
                    LogService.Instance.WriteLog($"RaldanorPatient not Exists. chartNo : {chartNo}");

                    //없을 경우 등록
                    if (registerIfNotExists)
                    {
                        // A null service type registers as Hira. This overload refreshes the
                        // user's token and fetches its own KMS credentials rather than taking them
                        // from the caller.
                        raldanorPatient = RegisterRaldanorPatient(validHospital, validUser, chartNo, serviceType ?? RaldanorServiceType.Hira);
                        if (Equals(raldanorPatient, null) == false)
                        {
                            LogService.Instance.WriteLog($"RaldanorPatient is newly registered. HospitalNo : {validHospital.HospitalNo}, PatientId : {raldanorPatient.PatientId}");
                        }
                    }
                }

                return raldanorPatient;
            }
            catch (Exception e)
            {
                // Catches everything, including failures while deleting a stale link, and reports
                // them as null.
                LogService.Instance.WriteLog(string.Empty, e);
                return null;
            }
        }
        #endregion

        #region Raldanor API
        /// <summary>
        /// Sends the hospital number to the clinic admin API and maps the returned JSON onto the
        /// response type. Unlike the other API helpers it rethrows, with the original message
        /// JSON-encoded into a new exception, so the batch caller's catch ends the run with false.
        /// </summary>
        private RaldanorApiCheckHospitalStatusResponse GetRaldanorHospitalStatus(string hospitalNo)
        {
            var service = new RaldanorClinicAdminApiService();
            try
            {
                var request = new RaldanorApiCheckHospitalStatusRequest() { HospitalNo = hospitalNo };
                var response = service.CheckHospitalStatus(request);
                LogService.Instance.WriteLog($"Raldanor API Response : Success{Environment.NewLine}{response}");
                return JsonConvert.DeserializeObject<RaldanorApiCheckHospitalStatusResponse>(response.ToString());
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor GetRaldanorHospitalStatus API Response : Error", e);
                throw new Exception($"Raldanor GetRaldanorHospitalStatus API Response : Error{Environment.NewLine}{JsonConvert.SerializeObject(e.Message)}");
            }
        }

        /// <summary>
        /// Uses the token already on the user, so UpdateUserToken must have run first. Returns null
        /// instead of throwing so the batch caller can log and stop before any registration.
        /// </summary>
        private RaldanorKmsCredential GetRaldanorKmsCredentials(RaldanorUser user)
        {
            try
            {
                var credentials = JsonConvert.DeserializeObject<RaldanorKmsCredential>(_raldanorKmsService.GetKmsCredential(user.AccessToken).ToString());
                LogService.Instance.WriteLog($"Raldanor API Response : Success");
                return credentials;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                return null;
            }
        }

        /// <summary>
        /// Registers one chart using credentials the caller already holds, as the batch loop does.
        /// Both the patient and patient1 rows are required. The remote call and the local save each
        /// have their own catch, so any failure yields null and the log message shows which stage
        /// failed.
        /// </summary>
        private RaldanorPatient RegisterRaldanorPatient(RaldanorKmsCredential credentials, RaldanorHospital hospital, RaldanorUser user, string chartNo, RaldanorServiceType serviceType)
        {
            try
            {
                //Get ALROMEX Patient
                var patient = _patientService.GetPatient(chartNo);
                if (Equals(patient, null))
                {
                    LogService.Instance.WriteLog($"Patient Not Exists. chartNo : {chartNo}");
                    return null;
                }

                //Get ALROMEX Patient1
                var patient1 = _patient1Service.GetPatient1(chartNo);
                if (Equals(patient1, null))
                {
                    LogService.Instance.WriteLog($"Patient1 Not Exists. chartNo : {chartNo}");
                    return null;
                }

                //Raldanor API 등록
                var patientApiService = new RaldanorPatientApiService();
                JObject response;
                RaldanorApiRegisterPatientResponse registerResponse;
                try
                {
                    // The mobile number prefers Tel2 and falls back to Tel when Tel2 is null,
                    // empty or blank, with hyphens and spaces removed in both cases: "12-34 56"
                    // becomes "123456".
                    var mobilePhoneNo = (patient1.Tel2 ?? string.Empty).Replace("-", "").Replace(" ", "");
                    if (string.IsNullOrWhiteSpace(mobilePhoneNo))
                    {
                        mobilePhoneNo = (patient.Tel ?? string.Empty).Replace("-", "").Replace(" ", "");
                    }

                    // Every personal field is encrypted with the KMS credentials before sending.
                    // The birthday is formatted as yyyyMMdd through BirthDay.Value, so a patient
                    // without a birthday throws here and the catch below returns null. A
                    // registration number, also stripped of hyphens and spaces, is sent only for
                    // Hira.
                    var request = new RaldanorApiRegisterPatientRequest()
                    {
                        //RaldanorApiBaseRequest
                        AccessToken = user.AccessToken,
                        //RaldanorPatientApiBaseRequest
                        Name = _raldanorKmsService.Encrypt(credentials, patient.Name),
                        Gender = _raldanorKmsService.Encrypt(credentials, patient.Gender),
                        Birthday = _raldanorKmsService.Encrypt(credentials, patient.BirthDay.Value.ToString("yyyyMMdd")),
                        MobilePhoneNo = _raldanorKmsService.Encrypt(credentials, mobilePhoneNo),
                        RegistrationNumber = serviceType == RaldanorServiceType.Hira ? _raldanorKmsService.Encrypt(credentials, patient.PRegi.Replace("-", "").Replace(" ", "")) : null,
                        //RaldanorPatientApiRegisterPatientRequest
                        ServiceType = serviceType
                    };

                    //Validation Request
                    if (patientApiService.IsValid(request) == false)
                    {
                        LogService.Instance.WriteLog("Raldanor API Request is not valid");
                        return null;
                    }

                    // The remote call is made only after the request passes IsValid, so an invalid
                    // request never reaches the API.
                    response = patientApiService.RegisterPatient(request);
                    registerResponse = JsonConvert.DeserializeObject<RaldanorApiRegisterPatientResponse>(response.ToString());
                    LogService.Instance.WriteLog($"Raldanor API Response : Success{Environment.NewLine}{response.ToString(Formatting.Indented)}");
                }
                catch (Exception e)
                {
                    LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                    return null;
                }

                //ALROMEX DB Save
                var raldanorPatient = _raldanorPatientService.CreateRaldanorPatient();
                raldanorPatient.PatientId = registerResponse.RaldanorPatientId;
                raldanorPatient.ChartNo = patient.CNo;
                raldanorPatient.HospitalId = hospital.HospitalId;
                raldanorPatient.ServiceType = (int)serviceType; 
                try
                {
                    if (_raldanorPatientService.SavePatient(raldanorPatient) == false)
                    {
                        LogService.Instance.WriteLog($"Save RaldanorPatient : Fail. ChartNo : {raldanorPatient.ChartNo}, PatientId : {raldanorPatient.PatientId}");
                        return null;
                    }

                    LogService.Instance.WriteLog($"Save Raldanor Patient. ChartNo : {raldanorPatient.ChartNo}, PatientId : {raldanorPatient.PatientId}");
                    // Copies the link to other charts of the same person before reloading the
                    // saved row by Id; a null Id is passed as 0.
                    CreatePatientMappingDataForSamePatient(patient, raldanorPatient);
                    return _raldanorPatientService.GetPatientById(raldanorPatient.Id ?? 0);
                }
                catch (Exception e)
                {
                    LogService.Instance.WriteLog($"Save RaldanorPatient: Fail. ChartNo : {raldanorPatient.ChartNo}, PatientId : {raldanorPatient.PatientId}", e);
                    return null;
                }
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Register Raldanor Patient : Error", e);
                return null;
            }
        }
        /// <summary>
        /// Registers one chart on request. It refreshes the user's token and fetches fresh KMS
        /// credentials on each call, then follows the same request, save and copy steps as the
        /// batch overload. A missing patient or patient1 row returns null before any remote call is
        /// made.
        /// </summary>
        private RaldanorPatient RegisterRaldanorPatient(RaldanorHospital raldanorHospital, RaldanorUser raldanorUser, string chartNo, RaldanorServiceType serviceType)
        {
            //Get ALROMEX Patient
            var patient = _patientService.GetPatient(chartNo);
            if (Equals(patient, null))
            {
                LogService.Instance.WriteLog($"Patient not exists. chartNo : {chartNo}");
                return null;
            }

            //Get ALROMEX Patient1
            var patient1 = _patient1Service.GetPatient1(chartNo);
            if (Equals(patient1, null))
            {
                LogService.Instance.WriteLog($"Patient1 not exists chartNo : {chartNo}");
                return null;
            }

            //User Access Token
            _raldanorUserService.UpdateUserToken(raldanorUser);
            
            //Kms Credentials 호출
            var kmsApiService = new RaldanorKmsApiService();
            RaldanorKmsCredential kmsCredential;
            try
            {
                kmsCredential = JsonConvert.DeserializeObject<RaldanorKmsCredential>(kmsApiService.GetKmsCredential(raldanorUser.AccessToken).ToString());
                LogService.Instance.WriteLog($"Raldanor API Response : Success");
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                return null;
            }

            var patientApiService = new RaldanorPatientApiService();
            try
            {
                //Raldanor API 등록
                var mobilePhoneNo = (patient1.Tel2 ?? string.Empty).Replace("-", "").Replace(" ", "");
                if (string.IsNullOrWhiteSpace(mobilePhoneNo))
                {
                    mobilePhoneNo = (patient.Tel ?? string.Empty).Replace("-", "").Replace(" ", "");
                }
                // Unlike the batch overload, a missing birthday is sent as an encrypted empty
                // string instead of throwing, and IsValid then decides whether the request may be
                // sent.
                var request = new RaldanorApiRegisterPatientRequest()
                {
                    //RaldanorApiBaseRequest
                    AccessToken = raldanorUser.AccessToken,
                    //RaldanorPatientApiBaseRequest
                    Name = kmsApiService.Encrypt(kmsCredential, patient.Name),
                    Gender = kmsApiService.Encrypt(kmsCredential, patient.Gender),
                    Birthday = kmsApiService.Encrypt(kmsCredential, patient.BirthDay?.ToString("yyyyMMdd") ?? string.Empty),
                    MobilePhoneNo = kmsApiService.Encrypt(kmsCredential, mobilePhoneNo),
                    RegistrationNumber = serviceType == RaldanorServiceType.Hira ? _raldanorKmsService.Encrypt(kmsCredential, patient.PRegi.Replace("-", "").Replace(" ", "")) : null,
                    //RaldanorPatientApiRegisterPatientRequest
                    ServiceType = serviceType
                };
                //Validation Request
                if (patientApiService.IsValid(request) == false)
                {
                    LogService.Instance.WriteLog("Raldanor API Request is not valid");
                    return null;
                }

                var response = patientApiService.RegisterPatient(request);

                var registerResponse = JsonConvert.DeserializeObject<RaldanorApiRegisterPatientResponse>(response.ToString());
                LogService.Instance.WriteLog($"Raldanor API Response : Success{Environment.NewLine}{response.ToString(Formatting.Indented)}");

                //ALROMEX DB Save
                var raldanorPatient = _raldanorPatientService.CreateRaldanorPatient();
                raldanorPatient.PatientId = registerResponse.RaldanorPatientId;
                raldanorPatient.ChartNo = patient.CNo;
                raldanorPatient.HospitalId = raldanorHospital.HospitalId;
                raldanorPatient.ServiceType = (int)serviceType;
                // A failed save returns null before any copies are made for other charts, so no
                // copy rows exist without the primary row.
                if (_raldanorPatientService.SavePatient(raldanorPatient) == false)
                {
                    LogService.Instance.WriteLog($"Save RaldanorPatient : Fail. ChartNo : {raldanorPatient.ChartNo}, PatientId : {raldanorPatient.PatientId}");
                    return null;
                }

                LogService.Instance.WriteLog($"Save Raldanor Patient. ChartNo : {raldanorPatient.ChartNo}, PatientId : {raldanorPatient.PatientId}");
                CreatePatientMappingDataForSamePatient(patient, raldanorPatient);
                return _raldanorPatientService.GetPatientById(raldanorPatient.Id ?? 0);
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                return null;
            }
        }

        /// <summary>
        /// Pushes the current name, phone and, for Hira links only, registration number to the
        /// existing remote record; gender and birthday are not sent. Returns false when local rows
        /// are missing or the credential or update call throws, and true once UpdatePatient
        /// returns.
        /// </summary>
        private bool UpdateRaldanorPatient(RaldanorUser raldanorUser, RaldanorPatient raldanorPatient)
        {
            //Get ALROMEX Patient
            var patient = _patientService.GetPatient(raldanorPatient.ChartNo);
            if (Equals(patient, null))
            {
                LogService.Instance.WriteLog($"Patient not exists. ChartNo : {raldanorPatient.ChartNo}");
                return false;
            }

            //Get ALROMEX Patient1
            var patient1 = _patient1Service.GetPatient1(raldanorPatient.ChartNo);
            if (Equals(patient1, null))
            {
                LogService.Instance.WriteLog($"Patient1 not exists ChartNo : {raldanorPatient.ChartNo}");
                return false;
            }

            //User Access Token
            _raldanorUserService.UpdateUserToken(raldanorUser);

            //Kms Credentials 호출
            var kmsApiService = new RaldanorKmsApiService();
            RaldanorKmsCredential kmsCredential;
            try
            {
                // Credentials are fetched with the token just refreshed above; a failure here
                // returns false before any request is built.
                kmsCredential = JsonConvert.DeserializeObject<RaldanorKmsCredential>(kmsApiService.GetKmsCredential(raldanorUser.AccessToken).ToString());
                LogService.Instance.WriteLog($"Raldanor API Response : Success");
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                return false;
            }

            var patientApiService = new RaldanorPatientApiService();
            try
            {   
                //Raldanor API 갱신
                var mobilePhoneNo = (patient1.Tel2 ?? string.Empty).Replace("-", "").Replace(" ", "");
                if (string.IsNullOrWhiteSpace(mobilePhoneNo))
                {
                    mobilePhoneNo = (patient.Tel ?? string.Empty).Replace("-", "").Replace(" ", "");
                }
                // The service type is cast back from the stored int, so it must hold a valid
                // RaldanorServiceType value.
                var request = new RaldanorApiUpdatePatientRequest()
                {
                    //RaldanorApiBaseRequest
                    AccessToken = raldanorUser.AccessToken,
                    //RaldanorPatientApiBaseRequest
                    PatientId = raldanorPatient.PatientId,
                    Name = kmsApiService.Encrypt(kmsCredential, patient.Name),
                    MobilePhoneNo = kmsApiService.Encrypt(kmsCredential, mobilePhoneNo),
                    RegistrationNumber = raldanorPatient.ServiceType == (int)RaldanorServiceType.Hira ? kmsApiService.Encrypt(kmsCredential, patient.PRegi.Replace("-", "").Replace(" ", "")) : null,
                    //RaldanorPatientApiRegisterPatientRequest
                    ServiceType = (RaldanorServiceType)raldanorPatient.ServiceType
                };
                patientApiService.UpdatePatient(request);
                LogService.Instance.WriteLog($"Raldanor API Response : Success");
                return true;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                return false;
            }
        }
        #endregion

        #region 전체 매핑 정보 조회
        /// <summary>
        /// Returns every stored link for the chart across service types, after dropping those the
        /// remote side no longer has. Early exits return the empty list, and an outer exception
        /// returns the list as it stood, which may be partly cleaned.
        /// </summary>
        public IEnumerable<RaldanorPatient> GetRaldanorPatients(string hospitalNo, string alromexUserId, string chartNo)
        {
            var allRaldanorPatient = new List<RaldanorPatient>();

            try
            {
                //Get Valid Hospital
                var validHospital = _raldanorHospitalService.GetHospital(hospitalNo);
                if (Equals(validHospital, null))
                {
                    LogService.Instance.WriteLog($"RaldanorHospital not exists. hospitalNo : {hospitalNo}");
                    return allRaldanorPatient;
                }

                //Get Valid Raldanor User on Hospital
                var validUser = _raldanorUserService.GetUser(validHospital.HospitalId, alromexUserId);
                if (Equals(validUser, null))
                {
                    LogService.Instance.WriteLog($"RaldanorUser not exists.");
                    return allRaldanorPatient;
                }

                //Get Raldanor Patient
                allRaldanorPatient = _raldanorPatientService.GetPatientsByChartNo(validHospital.HospitalId, chartNo).ToList();
                // With no links there is nothing to confirm, so the token refresh and remote
                // checks are skipped.
                if (allRaldanorPatient.Any() == false)
                {
                    LogService.Instance.WriteLog($"RaldanorPatient not exists.");
                    return allRaldanorPatient;
                }

                //User Login
                _raldanorUserService.UpdateUserToken(validUser);

                //Extra. Raldanor Patient Exists Check
                var deletePatientList = new List<RaldanorPatient>();
                // Checking and deleting run in two separate loops because removing from
                // allRaldanorPatient inside this foreach would make the enumerator throw. An
                // exception for one link is logged and that link is kept.
                foreach (var raldanorPatient in allRaldanorPatient)
                {
                    try
                    {
                        if (RaldanorPatientExists(validUser, raldanorPatient) == false)
                        {
                            LogService.Instance.WriteLog($"RaldanorPatient is invalid. {nameof(RaldanorPatient.PatientId)} : {raldanorPatient.PatientId}, {nameof(RaldanorPatient.ServiceType)} : {(RaldanorServiceType)raldanorPatient.ServiceType}");
                            deletePatientList.Add(raldanorPatient);
                        }
                    }
                    catch (Exception e)
                    {
                        LogService.Instance.WriteLog(string.Empty, e);
                    }
                }
                //Extra. Raldanor Patient Exists Check
                if (deletePatientList.Any())
                {
                    foreach (var raldanorPatient in deletePatientList)
                    {
                        // Each stale link is deleted from the local store and removed from the
                        // returned list, so callers see only links the remote side confirmed or
                        // could not check.
                        _raldanorPatientService.DeletePatientByPatientId(raldanorPatient);
                        allRaldanorPatient.Remove(raldanorPatient);
                        LogService.Instance.WriteLog($"RaldanorPatient deleted. {nameof(RaldanorPatient.PatientId)} : {raldanorPatient.PatientId}, {nameof(RaldanorPatient.ServiceType)} : {(RaldanorServiceType)raldanorPatient.ServiceType}");
                    }
                }

                return allRaldanorPatient;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog(string.Empty, e);
                return allRaldanorPatient;
            }
        }
        #endregion

        #region private Method
        /// <summary>
        /// Asks the remote API whether the stored PatientId exists for the link's service type. An
        /// exception counts as existing, so an API or network error never triggers the local
        /// deletion that the callers perform.
        /// </summary>
        private bool RaldanorPatientExists(RaldanorUser raldanorUser, RaldanorPatient raldanorPatient)
        {
            var patientApiService = new RaldanorPatientApiService();
            try
            {
                var request = new RaldanorApiPatientExistsRequest()
                {
                    //RaldanorApiBaseRequest
                    AccessToken = raldanorUser.AccessToken,
                    //RaldanorPatientApiBaseRequest
                    PatientId = raldanorPatient.PatientId,
                    ServiceType = (RaldanorServiceType)raldanorPatient.ServiceType
                };

                return patientApiService.CheckPatientExists(request);
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                return true;
            }
        }

        /// <summary>
        /// 동일한 주민번호를 가진 환자 매핑정보 생성
        /// </summary>
        /// <param name="patient"></param>
        /// <param name="raldanorPatient"></param>
        private void CreatePatientMappingDataForSamePatient(Patient patient, RaldanorPatient raldanorPatient)
        {
            //Get ALROMEX Patient
            var alreadyMappedChartNoList = _raldanorPatientService.GetPatientsByPatientId(raldanorPatient.HospitalId, raldanorPatient.PatientId)
                .Where(x => x.ServiceType == raldanorPatient.ServiceType).Select(x => x.ChartNo).ToHashSet();
            // Finds other local charts with the same name and registration number that are not yet
            // mapped to this remote id. For example, new link P for chart 100, GetPatients
            // returning 100, 200 and 300, and 300 already linked to P with the same type leaves
            // only 200.
            var patientList = _patientService.GetPatients(patient.Name, patient.PRegi)
                .Where(x => x.CNo.Equals(patient.CNo) == false && alreadyMappedChartNoList.Contains(x.CNo) == false).ToList();
            
            foreach (var samePatient in patientList)
            {
                try
                {
                    // Skips a chart that already has any link of this service type, even one to a
                    // different PatientId, so no chart gets two links of the same type.
                    if (_raldanorPatientService.GetPatientsByChartNo(raldanorPatient.HospitalId, samePatient.CNo)
                        .Any(x => x.ServiceType == raldanorPatient.ServiceType))
                    {
                        continue;
                    }

                    //ALROMEX DB Save
                    var raldanorPatientMap = _raldanorPatientService.CreateRaldanorPatient();
                    raldanorPatientMap.PatientId = raldanorPatient.PatientId;
                    raldanorPatientMap.ChartNo = samePatient.CNo;
                    raldanorPatientMap.HospitalId = raldanorPatient.HospitalId;
                    raldanorPatientMap.ServiceType = raldanorPatient.ServiceType;
                    // Each copy reuses the remote PatientId, so several local charts end up mapped
                    // to one remote record of the same type.
                    if (_raldanorPatientService.SavePatient(raldanorPatientMap) == false)
                    {
                        LogService.Instance.WriteLog($"Save RaldanorPatient : Fail. ChartNo : {raldanorPatientMap.ChartNo}, PatientId : {raldanorPatientMap.PatientId}");
                    }

                    LogService.Instance.WriteLog($"Save RaldanorPatient. ChartNo : {raldanorPatientMap.ChartNo}, PatientId : {raldanorPatientMap.PatientId}");
                }
                catch
                {
                    // The bare catch logs the chart and moves to the next one; the primary link is
                    // already saved, so a failed copy never undoes it.
                    LogService.Instance.WriteLog($"Save RaldanorPatient : Fail. ChartNo : {samePatient.CNo}, PatientId : {raldanorPatient.PatientId}");
                }
            }
        }

        #endregion
    }
}
