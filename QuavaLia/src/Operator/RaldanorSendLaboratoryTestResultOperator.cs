/*
 * Collects a patient's blood sugar readings, vital signs and exam results over an 18-month window
 * and registers them all in one call to the patient API. RunWork first resolves the hospital by
 * number, then the user and the patient by that hospital's id. Each failed lookup logs,
 * disconnects and returns. It calls UpdateUserToken before copying the user's access token into
 * the request. Three passes then append RaldanorLabTestResult entries with yyyyMMdd order dates.
 * The API is called only if at least one entry was gathered. No reply reaches the client, since
 * _needResponse stays false and SendResponse returns false.
 */
using QuavaLia.Const;
using QuavaLia.Dao.Entity;
using QuavaLia.Model;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Service.Request;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    public class RaldanorSendLaboratoryTestResultOperator : BaseOperator
    {
        private RaldanorSendLaboratoryTestResultRequest _request;
        /// <summary>
        /// Only Result is ever set on this object, and it is not sent anywhere by this class.
        /// </summary>
        private RaldanorSendLaboratoryTestResultResponse _response;

        private readonly RaldanorHospitalService _raldanorHospitalService;
        private readonly RaldanorUserService _raldanorUserService;
        private readonly RaldanorPatientService _raldanorPatientService;
        private readonly BstService _bstService;
        private readonly VitalService _vitalService;
        private readonly JsoService _jsoService;
        private readonly TreatmentService _treatmentService;

        public RaldanorSendLaboratoryTestResultOperator()
        {
            _needResponse = false;

            _raldanorHospitalService = new RaldanorHospitalService();
            _raldanorUserService = new RaldanorUserService();
            _raldanorPatientService = new RaldanorPatientService();
            _bstService = new BstService();
            _vitalService = new VitalService();
            _jsoService = new JsoService();
            _treatmentService = new TreatmentService();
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
            _request = JsonConvert.DeserializeObject<RaldanorSendLaboratoryTestResultRequest>(requestData, new JsonSerializerSettings
            {
                DateFormatString = "yyyy-MM-dd"
            });
        }

        public override bool SendResponse()
        {
            return false;
        }

        /// <summary>
        /// The lookups before the try sit outside its catch, so a failing lookup is not logged
        /// here; each early return closes the connection itself.
        /// </summary>
        public void RunWork()
        {
            _response = new RaldanorSendLaboratoryTestResultResponse();

            RaldanorHospital hospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
            if (hospital == null)
            {
                _response.Result = false;
                LogService.Instance.WriteLog("RaldanorHospital not exists : " + _request.HospitalNo);
                Disconnect();
                return;
            }

            RaldanorUser user = _raldanorUserService.GetUser(hospital.HospitalId, _request.UserId);
            if (user == null)
            {
                _response.Result = false;
                LogService.Instance.WriteLog("RaldanorUser not exists : " + _request.UserId);
                Disconnect();
                return;
            }

            // This runs before user.AccessToken is read into the API request below, so any token
            // it stores on this user object is the one sent.
            _raldanorUserService.UpdateUserToken(user);

            RaldanorPatient patient = _raldanorPatientService.GetPatientByChartNo(hospital.HospitalId, _request.ChartNo);
            if (patient == null)
            {
                _response.Result = false;
                LogService.Instance.WriteLog("RaldanorPatient not exists : " + _request.ChartNo);
                Disconnect();
                return;
            }

            RaldanorApiRegisterLabTestResultRequest apiRequest = new RaldanorApiRegisterLabTestResultRequest
            {
                AccessToken = user.AccessToken,
                HospitalId = hospital.HospitalId,
                PatientId = patient.PatientId
            };

            try
            {
                // The window ends at BaseDate, or at the current time including time of day when
                // BaseDate is absent, and starts 18 months earlier. AddMonths clamps to the
                // month's last day: an end on the 31st of August gives a start on the 28th or 29th
                // of February.
                DateTime getMaxDate = (_request.BaseDate ?? DateTime.Now);
                DateTime getMinDate = getMaxDate.AddMonths(-18);

                // All readings in the window are fetched once, and each mapping pair then filters
                // them in memory. The Key is sent as the code, and the Value selects the matching
                // rows through GetMatchedBst.
                IEnumerable<Bst> bstListAll = _bstService.GetBst(_request.ChartNo, getMinDate, getMaxDate);
                foreach (var bstCode in BloodSugarTest.RaldanorCodeMatching)
                {
                    foreach (Bst bst in _bstService.GetMatchedBst(bstListAll, bstCode.Value))
                    {
                        apiRequest.LabTestResultList.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = bstCode.Key,
                            OrderDate = Convert.ToDateTime(bst.InDate).ToString("yyyyMMdd"),
                            Result = bst.ReadingValue
                        });
                    }
                }

                IEnumerable<Vital> vitalList = _vitalService.GetVitalList(_request.ChartNo, getMinDate, getMaxDate);
                // Each vital row yields up to four entries, one for each of height, weight,
                // systolic and diastolic pressure that has a value. The string-keyed lookups throw
                // KeyNotFoundException if a label is absent from the mapping.
                foreach (Vital vital in vitalList)
                {
                    if (vital.BH.HasValue)
                    {
                        apiRequest.LabTestResultList.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = VitalSign.RaldanorCodeMatching["Body Height"],
                            OrderDate = Convert.ToDateTime(vital.InDate).ToString("yyyyMMdd"),
                            Result = vital.BH.ToString()
                        });
                    }

                    if (vital.BW.HasValue)
                    {
                        apiRequest.LabTestResultList.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = VitalSign.RaldanorCodeMatching["Body Weight"],
                            OrderDate = Convert.ToDateTime(vital.InDate).ToString("yyyyMMdd"),
                            Result = vital.BW.ToString()
                        });
                    }

                    if (vital.BP1.HasValue)
                    {
                        apiRequest.LabTestResultList.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = VitalSign.RaldanorCodeMatching["Systolic Blood Pressure"],
                            OrderDate = Convert.ToDateTime(vital.InDate).ToString("yyyyMMdd"),
                            Result = vital.BP1.ToString()
                        });
                    }

                    if (vital.BP2.HasValue)
                    {
                        apiRequest.LabTestResultList.Add(new RaldanorLabTestResult
                        {
                            CgCode = null,
                            RaldanorCode = VitalSign.RaldanorCodeMatching["Diastolic Blood Pressure"],
                            OrderDate = Convert.ToDateTime(vital.InDate).ToString("yyyyMMdd"),
                            Result = vital.BP2.ToString()
                        });
                    }
                }

                IEnumerable<Jso> jsoList = _jsoService.GetJsoList(_request.ChartNo, getMinDate, getMaxDate);
                foreach (Jso jso in jsoList)
                {
                    // Treatments are loaded per Jso row by its Year and WNo, so this is one query
                    // for each row in the window.
                    IEnumerable<Model.Treatment> trList = _treatmentService.GetTreatmentList(jso.Year, jso.WNo);
                    foreach (var oneTr in trList)
                    {
                        // Matching is by prefix. A treatment code "A12" matches mapping entries
                        // whose Item1 is "A" or "A1", and it adds one entry for each match. Blank
                        // codes match nothing.
                        foreach (Tuple<string, string> pairCode in ExamCode.RaldanorCodeMatching.Where(x => !string.IsNullOrWhiteSpace(oneTr.CgCode) && oneTr.CgCode.StartsWith(x.Item1)))
                        {
                            // SRes1 is preferred and MRes is the fallback; a treatment with both
                            // blank adds nothing.
                            if (!string.IsNullOrWhiteSpace(oneTr.SRes1) || !string.IsNullOrWhiteSpace(oneTr.MRes))
                            {
                                apiRequest.LabTestResultList.Add(new RaldanorLabTestResult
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

                LogService.Instance.WriteLog(string.Format("Exam Data found : {0}", apiRequest.LabTestResultList.Count()));

                // With an empty list no API call is made and Result keeps its default value.
                if (apiRequest.LabTestResultList.Any())
                {
                    try
                    {
                        RaldanorPatientApiService apiService = new RaldanorPatientApiService();
                        var apiResponse = apiService.RegisterLabTestResult(apiRequest);

                        LogService.Instance.WriteLog("Raldanor API Response : Success" + Environment.NewLine + apiResponse.ToString(Formatting.Indented));
                    }
                    catch (Exception apiException)
                    {
                        LogService.Instance.WriteLog("Raldanor API Response : Error", apiException);
                        // The rethrown exception carries the original message JSON-encoded as a
                        // quoted string, and the original's inner exception rather than the
                        // original itself. The outer catch logs it a second time.
                        throw new Exception(JsonConvert.SerializeObject(apiException.Message), apiException.InnerException);
                    }
                }
            }
            catch (Exception e)
            {
                // ErrorMessage is not filled in on this path, only Result and the log.
                _response.Result = false;
                LogService.Instance.WriteLog(string.Empty, e);
            }
            finally
            {
                if (_needResponse)
                {
                    SendResponse();
                }

                // After an early return from the lookups above, Disconnect was already called and
                // the try is never entered, so this line runs once per successful lookup path.
                Disconnect();
            }
        }
    }
}
