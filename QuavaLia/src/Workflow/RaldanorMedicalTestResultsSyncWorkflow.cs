/*
 * Runs one sync for a chart: SyncMedicalTestResults first rejects the Raldanor service type, then
 * resolves the hospital, the user and the linked patient, and only then reads data. Three private
 * collectors each build their own list of RaldanorLabTestResult from a different source and catch
 * their own exceptions, so one failing source does not stop the others. The combined list is sent
 * in a single request after the user's token is refreshed. The readonly service fields are the
 * only state the methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaLia.Const;
using static QuavaLia.Const.Enums;
using QuavaLia.Service;
using QuavaLia.Service.Request;
using Newtonsoft.Json;

namespace QuavaLia.Workflow
{
    /// <summary>
    /// Collects blood-sugar, vital-sign and lab results for a chart over a date range and sends
    /// them in one API request.
    /// </summary>
    public class RaldanorMedicalTestResultsSyncWorkflow
    {
        #region Service

        private readonly RaldanorHospitalService _raldanorHospitalService = new RaldanorHospitalService();
        private readonly RaldanorUserService _raldanorUserService = new RaldanorUserService();
        /// <summary>
        /// Supplies the linked patient whose PatientId goes into the request; the hospital and user
        /// fields are looked up separately for HospitalId and the token.
        /// </summary>
        private readonly RaldanorPatientMappingWorkflow _raldanorPatientMappingWorkflow = new RaldanorPatientMappingWorkflow();

        /// <summary>
        /// These four services are the data sources: Bst for blood sugar, Vital for vital signs,
        /// and Jso with Treatment together for clinical lab results.
        /// </summary>
        private readonly BstService _bstService = new BstService();
        private readonly VitalService _vitalService = new VitalService();
        private readonly JsoService _jsoService = new JsoService();
        private readonly TreatmentService _treatmentService = new TreatmentService();

        #endregion

        /// <summary>
        /// 검체검사 결과 동기화
        /// </summary>
        public bool SyncMedicalTestResults(string hospitalNo, string ysrUserId, string chartNo, RaldanorServiceType serviceType, DateTime beginDate, DateTime endDate)
        {
            // 닥터바이스 서비스는 검체검사 결과 동기화 대상이 아니므로 실행 종료
            if (serviceType == RaldanorServiceType.Raldanor)
            {
                // Returns true so the caller treats this service type as done, not as failed.
                LogService.Instance.WriteLog(string.Format("Does not correspond to Synchronizing Medical Test Results. ServiceType : {0}", serviceType));
                return true;
            }

            // Hospital, user and linked patient must all exist; any missing one returns false
            // before data is read.
            var raldanorHospital = _raldanorHospitalService.GetHospital(hospitalNo);
            if (Equals(raldanorHospital, null))
            {
                LogService.Instance.WriteLog("RaldanorHospital not exists. hospitalNo : " + hospitalNo);
                return false;
            }

            // The user is looked up by the hospital's HospitalId, not by hospitalNo, so this call
            // has to come after the hospital check.
            var raldanorUser = _raldanorUserService.GetUser(raldanorHospital.HospitalId, ysrUserId);
            if (Equals(raldanorUser, null))
            {
                LogService.Instance.WriteLog("RaldanorUser not exists. ysrUserId : " + ysrUserId);
                return false;
            }

            // 닥터바이스 연결된 환자 조회
            var raldanorPatient = _raldanorPatientMappingWorkflow.GetRaldanorPatient(hospitalNo, ysrUserId, chartNo, serviceType, false);
            if (Equals(raldanorPatient, null))
            {
                // The message says RaldanorUser, though it is the patient lookup that failed.
                LogService.Instance.WriteLog(string.Format("RaldanorUser not exists. {0} : {1}, {2} : {3}, {4} : {5}", nameof(hospitalNo), hospitalNo, nameof(chartNo), chartNo, nameof(serviceType), serviceType));
                return false;
            }

            // 검체검사 결과 추출
            var labTestResults = new List<RaldanorLabTestResult>();

            // 1) 혈당검사
            labTestResults.AddRange(GetBstResults(chartNo, beginDate, endDate));

            // 2) 활력징후
            labTestResults.AddRange(GetVitalSignResults(chartNo, beginDate, endDate));

            // 3) 임상검사결과
            labTestResults.AddRange(GetLabTestResults(chartNo, beginDate, endDate));

            // 반환할 나의 검사결과가 없다면 종료
            if (!labTestResults.Any())
            {
                // The dates are logged as yyyyMMdd, the same format the results use for OrderDate.
                LogService.Instance.WriteLog("Medical Test Results not exists. " +
                                             $"{nameof(chartNo)}" + $" : {chartNo}, " +
                                             $"{nameof(beginDate)}" + $" : {beginDate:yyyyMMdd}, " +
                                             $"{nameof(endDate)}" + $" : {endDate:yyyyMMdd}");

                // An empty result is treated as success and nothing is sent.
                return true;
            }

            // The count is the total from all three collectors, so it can include duplicates when
            // one reading matches several codes.
            LogService.Instance.WriteLog($"Medical Test Results Total Count : {labTestResults.Count}");

            // 닥터바이스 연동
            _raldanorUserService.UpdateUserToken(raldanorUser);
            // The token refresh just above sits outside this try, so an exception from
            // UpdateUserToken reaches the caller instead of returning false.
            try
            {
                // AccessToken is read after the refresh, so the request carries the updated token.
                var request = new RaldanorApiRegisterLabTestResultRequest
                {
                    HospitalId = raldanorHospital.HospitalId,
                    AccessToken = raldanorUser.AccessToken,
                    PatientId = raldanorPatient.PatientId,
                    LabTestResultList = labTestResults
                };

                var raldanorPatientApiService = new RaldanorPatientApiService();
                var response = raldanorPatientApiService.RegisterLabTestResult(request);

                // The response is logged as indented JSON.
                LogService.Instance.WriteLog("Raldanor API Response : Success" + Environment.NewLine + response.ToString(Formatting.Indented));

                return true;
            }
            catch (Exception ex)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", ex);

                // Any exception from building the request or calling the API ends here as false;
                // the collected results are not kept or retried.
                return false;
            }
        }

        /// <summary>
        ///  1) 혈당검사
        /// </summary>
        private IEnumerable<RaldanorLabTestResult> GetBstResults(string chartNo, DateTime beginDate, DateTime endDate)
        {
            // The list is created outside the try so that results added before an exception are
            // still returned.
            var result = new List<RaldanorLabTestResult>();

            try
            {
                // The Bst rows for the date range are loaded once, and GetMatchedBst then filters
                // that same list for each mapping entry.
                var bstList = _bstService.GetBst(chartNo, beginDate, endDate);
                // The outer loop runs over the code mapping, so one reading matched under several
                // codes is sent once per code.
                foreach (var bstCode in BloodSugarTest.RaldanorCodeMatching)
                {
                    foreach (var bst in _bstService.GetMatchedBst(bstList, bstCode.Value))
                    {
                        // CgCode stays null because the Raldanor code alone identifies the result,
                        // and InDate is turned into a date and then formatted as yyyyMMdd.
                        result.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = bstCode.Key,
                            OrderDate = Convert.ToDateTime(bst.InDate).ToString("yyyyMMdd"),
                            Result = bst.ReadingValue
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception, the results already added stay in the list and are still
                // returned.
                LogService.Instance.WriteLog(string.Empty, ex);
            }

            // The count is logged even after an exception, so it shows how many results survived.
            LogService.Instance.WriteLog($"Bst Result Count : {result.Count}");
            return result;
        }

        /// <summary>
        /// 2) 활력징후
        /// </summary>
        private IEnumerable<RaldanorLabTestResult> GetVitalSignResults(string chartNo, DateTime beginDate, DateTime endDate)
        {
            var result = new List<RaldanorLabTestResult>();

            try
            {
                // Each row is checked field by field below; a row with only BW and BP1 set gives
                // two results and one with no values gives none.
                var vitals = _vitalService.GetVitalList(chartNo, beginDate, endDate).ToList();
                // Each vital row gives up to four results (height, weight, systolic, diastolic),
                // one per field with a value.
                foreach (var vital in vitals)
                {
                    if (vital.BH.HasValue)
                    {
                        // If InDate cannot be converted, the exception leaves the whole loop, so
                        // later rows are lost while earlier ones are kept.
                        result.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = VitalSign.RaldanorCodeMatching["Body Height"],
                            OrderDate = Convert.ToDateTime(vital.InDate).ToString("yyyyMMdd"),
                            Result = vital.BH.ToString()
                        });
                    }

                    if (vital.BW.HasValue)
                    {
                        result.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = VitalSign.RaldanorCodeMatching["Body Weight"],
                            OrderDate = Convert.ToDateTime(vital.InDate).ToString("yyyyMMdd"),
                            Result = vital.BW.ToString()
                        });
                    }

                    if (vital.BP1.HasValue)
                    {
                        result.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = VitalSign.RaldanorCodeMatching["Systolic Blood Pressure"],
                            OrderDate = Convert.ToDateTime(vital.InDate).ToString("yyyyMMdd"),
                            Result = vital.BP1.ToString()
                        });
                    }

                    if (vital.BP2.HasValue)
                    {
                        result.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = VitalSign.RaldanorCodeMatching["Diastolic Blood Pressure"],
                            OrderDate = Convert.ToDateTime(vital.InDate).ToString("yyyyMMdd"),
                            Result = vital.BP2.ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged without a message and do not stop the blood-sugar or lab
                // collectors.
                LogService.Instance.WriteLog(string.Empty, ex);
            }

            LogService.Instance.WriteLog($"Vital Sign Result Count : {result.Count}");
            return result;
        }

        /// <summary>
        /// 3) 임상검사결과
        /// </summary>
        private IEnumerable<RaldanorLabTestResult> GetLabTestResults(string chartNo, DateTime beginDate, DateTime endDate)
        {
            var result = new List<RaldanorLabTestResult>();

            try
            {
                // One Jso row is read for each visit in the range, and its Year and WNo are the
                // key for finding that visit's treatments.
                var jsoList = _jsoService.GetJsoList(chartNo, beginDate, endDate);
                foreach (var jso in jsoList)
                {
                    // Treatments are read once per Jso, so each visit's rows are checked against
                    // every entry in ExamCode.RaldanorCodeMatching.
                    var treatments = _treatmentService.GetTreatmentList(jso.Year, jso.WNo);
                    foreach (var oneTr in treatments)
                    {
                        // Matches by prefix, so one CgCode can match several mapping entries and
                        // add one result for each.
                        foreach (var pairCode in ExamCode.RaldanorCodeMatching
                            .Where(x =>
                                !string.IsNullOrWhiteSpace(oneTr.CgCode) &&
                                oneTr.CgCode.StartsWith(x.Item1)))
                        {
                            // The row is skipped only when SRes1 and MRes are both blank.
                            if (!string.IsNullOrWhiteSpace(oneTr.SRes1) || !string.IsNullOrWhiteSpace(oneTr.MRes))
                            {
                                // Result uses SRes1 and falls back to MRes only when SRes1 is
                                // blank; for example, a blank SRes1 and an MRes of 5.4 gives 5.4.
                                // OrderDate comes from the visit's JsDate, not from the treatment
                                // row.
                                result.Add(new RaldanorLabTestResult
                                {
                                    CgCode = oneTr.CgCode,
                                    RaldanorCode = pairCode.Item2,
                                    OrderDate = jso.JsDate.ToString("yyyyMMdd"),
                                    Result = string.IsNullOrWhiteSpace(oneTr.SRes1) ? oneTr.MRes : oneTr.SRes1
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any visit's treatments ends the loop over all visits, but the
                // results gathered so far are still returned.
                LogService.Instance.WriteLog(string.Empty, ex);
            }

            // The three count logs together add up to the total logged by SyncMedicalTestResults.
            LogService.Instance.WriteLog($"Lab Test Result Count : {result.Count}");
            return result;
        }
    }
}
