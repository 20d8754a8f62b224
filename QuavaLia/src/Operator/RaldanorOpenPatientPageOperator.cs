/*
 * Opens one patient's page in the default browser for the hospital, user and chart number in the
 * request, then starts background work for that patient. RunWork resolves the hospital, then the
 * user, checks that the user is logged in, and asks RaldanorPatientMappingWorkflow for the patient
 * record. The page URL is first picked from the request's ServiceType and then picked again from
 * the found patient's ServiceType. A user who is not logged in, or a patient that cannot be found,
 * still gets a browser page, but with an empty patientId and Result false. After a successful
 * open, two unawaited tasks start: a test-result sync over the last 18 months and visit creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static QuavaLia.Const.Enums;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Util;
using QuavaLia.Workflow;
using Newtonsoft.Json;
using QuavaLia.Const;
using QuavaLia.Dao.Entity;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 환자 페이지 열기를 위한 Operator
    /// </summary>
    public class RaldanorOpenPatientPageOperator : BaseOperator
    {
        private RaldanorOpenPatientPageRequest _request;              //Request Data

        private RaldanorOpenPatientPageResponse _response;

        private readonly RaldanorHospitalService _raldanorHospitalService = new RaldanorHospitalService();
        private readonly RaldanorUserService _raldanorUserService = new RaldanorUserService();
        private readonly RaldanorPatientService _raldanorPatientService = new RaldanorPatientService();
        /// <summary>
        /// Workflow objects are created once per operator, and the two background tasks started by
        /// RunWork use them after RunWork has returned.
        /// </summary>
        private readonly RaldanorPatientMappingWorkflow _patientMappingWorkflow = new RaldanorPatientMappingWorkflow();

        private readonly RaldanorMedicalTestResultsSyncWorkflow _medicalTestResultsSyncWorkflow =
            new RaldanorMedicalTestResultsSyncWorkflow();

        private readonly RaldanorMedicalRecordsSyncWorkflow _medicalRecordsWorkflow =
            new RaldanorMedicalRecordsSyncWorkflow();

        public RaldanorOpenPatientPageOperator()
        {
            // False, so the finally block never calls SendResponse and no reply is written for
            // this request.
            _needResponse = false;
        }

        //Operator Task 실행
        public override void Execute()
        {
            Task.Run(() => RunWork());
        }

        //Request Data 파싱
        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorOpenPatientPageRequest>(requestData);
        }

        //Response 전송
        public override bool SendResponse()
        {
            return false;
        }

        public void RunWork()
        {
            try
            {
                _response = new RaldanorOpenPatientPageResponse();

                try
                {
                    var targetHospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                    if (object.Equals(targetHospital, null))
                    {
                        LogService.Instance.WriteLog("RaldanorHospital not exists : " + _request.HospitalNo);
                        _response.Result = false;

                        return;
                    }

                    var targetUser = _raldanorUserService.GetUser(targetHospital.HospitalId, _request.UserId);
                    if (object.Equals(targetUser, null))
                    {
                        LogService.Instance.WriteLog("RaldanorUser not exists. UserId : " + _request.UserId);
                        _response.Result = false;

                        return;
                    }
                    
                    string url = string.Empty;
                    // The first URL choice uses the request's nullable int ServiceType. Null or an
                    // unknown value falls to the default RaldanorPatientPage, the same as Hira.
                    // This URL is only used by the early exits below, before any patient is known.
                    switch(_request.ServiceType)
                    {
                        case (int)RaldanorServiceType.Hira:
                            url = UrlConsts.RaldanorPatientPage;
                            break;
                        case (int)RaldanorServiceType.Raldanor:
                            url = UrlConsts.RaldanorGeneralPatientPage;
                            break;
                        default:
                            url = UrlConsts.RaldanorPatientPage;
                            break;
                    }

                    // A user who is not logged in still gets the browser opened with the current
                    // status and token and an empty patientId, while Result is set to false.
                    if (!_raldanorUserService.IsLoggedIn(targetUser))
                    {
                        LogService.Instance.WriteLog($"RaldanorUser not authorized. {nameof(targetUser.YsrUserId)} : {targetUser.YsrUserId}, {nameof(targetUser.Status)} : {targetUser.Status}");
                        _response.Result = false;
                        ExternalUtil.ExecuteDefaultWebBrowser(url + "?" + $"status={targetUser.Status}" + "&at=" + targetUser.AccessToken + "&patientId=");

                        return;
                    }

                    // This lookup only feeds a log line. An empty list is logged, but the flow
                    // goes on because the mapping workflow below decides whether a patient exists.
                    var targetPatients = _raldanorPatientService.GetPatientsByChartNo(targetHospital.HospitalId, _request.ChartNo).ToList();
                    if(!targetPatients.Any())
                    {
                        LogService.Instance.WriteLog("RaldanorPatient not exists. HospitalId : " + targetHospital.HospitalId + ", ChartNo : " + _request.ChartNo);
                    }
                    
                    // The int? ServiceType becomes a nullable enum, so a null request value
                    // reaches the workflow as null instead of being cast.
                    var targetRaldanorPatient = _patientMappingWorkflow.GetRaldanorPatient(targetHospital.HospitalNo, targetUser.YsrUserId, _request.ChartNo, _request.ServiceType is null ? (RaldanorServiceType?)null : (RaldanorServiceType)_request.ServiceType, true);
                    if(object.Equals(targetRaldanorPatient, null))
                    {
                        // For a null ServiceType, GetValueOrDefault yields 0, which is cast only
                        // for the log text. The browser then opens with an empty patientId.
                        LogService.Instance.WriteLog($"RaldanorPatient not exists.  {nameof(targetHospital.HospitalId)} : {targetHospital.HospitalId}, {nameof(_request.ChartNo)} : {_request.ChartNo}, {nameof(_request.ServiceType)} : {(RaldanorServiceType)_request.ServiceType.GetValueOrDefault()}");
                        _response.Result = false;
                        ExternalUtil.ExecuteDefaultWebBrowser(url + "?" + $"status={targetUser.Status}" + "&at=" + targetUser.AccessToken + "&patientId=");

                        return;
                    }
                    else
                    {
                        // The URL is chosen again from the stored patient's ServiceType, which
                        // wins over the request's. For example, a request with a null ServiceType
                        // for a patient stored as Raldanor opens RaldanorGeneralPatientPage.
                        switch(targetRaldanorPatient.ServiceType)
                        {
                            case (int)RaldanorServiceType.Hira:
                                url = UrlConsts.RaldanorPatientPage;
                                break;
                            case (int)RaldanorServiceType.Raldanor:
                                url = UrlConsts.RaldanorGeneralPatientPage;
                                break;
                            default:
                                url = UrlConsts.RaldanorPatientPage;
                                break;
                        }
                    }
                    // Enum.Parse on the int's text gives the member name for the log. A number
                    // with no matching member parses to that number instead of throwing.
                    LogService.Instance.WriteLog($"RaldanorPatient's Service Type : {Enum.Parse(typeof(RaldanorServiceType), targetRaldanorPatient.ServiceType.ToString())}");
                    LogService.Instance.WriteLog($"Patient Page Url : {url}");
                    
                    // The token update comes before the URL is built, so the at= value is whatever
                    // AccessToken targetUser holds after UpdateUserToken.
                    _raldanorUserService.UpdateUserToken(targetUser);

                    ExternalUtil.ExecuteDefaultWebBrowser(url + "?" + $"status={targetUser.Status}" + "&at=" + targetUser.AccessToken + "&patientId=" + targetRaldanorPatient.PatientId);

                    var today = DateTime.Today;
                    // AddMonths(-18) on Today gives midnight of the same day 18 months earlier. If
                    // that month is shorter, the date is clamped to its last day.
                    var beginDate = today.AddMonths(-18);
                    // Both background tasks are unawaited. Their exceptions do not reach the catch
                    // below, and Result is set to true before they finish.
                    Task.Run(() => _medicalTestResultsSyncWorkflow.SyncMedicalTestResults(targetHospital.HospitalNo, targetUser.YsrUserId, targetRaldanorPatient.ChartNo, (RaldanorServiceType)targetRaldanorPatient.ServiceType, beginDate, today));
                    // A missing VisitDate defaults to today and a missing VisitNo defaults to 0.
                    Task.Run(() => _medicalRecordsWorkflow.CreateRaldanorVisit(targetHospital.HospitalNo, targetRaldanorPatient.ChartNo, _request.VisitDate ?? DateTime.Today, _request.VisitNo ?? 0, (RaldanorServiceType)targetRaldanorPatient.ServiceType));
                    _response.Result = true;

                    return;
                }
                catch (Exception ex)
                {
                    _response.Result = false;

                    LogService.Instance.WriteLog(string.Empty, ex);
                }
            }
            finally
            {
                // This runs on every return and after the catch, so Disconnect always follows the
                // work.
                if (_needResponse)
                {
                    SendResponse();
                }

                Disconnect();
            }
        }
    }
}
