/*
 * Links a hospital's chart visits to the Raldanor visit records and sends each visit's medical
 * record, made of diagnoses and drug orders, through the patient API. CreateRaldanorVisit and
 * GetRaldanorVisit both resolve the hospital by its number first, then match patients or visits by
 * service type. SyncMedicalRecords takes a visit from GetRaldanorVisit, finds its JSO row, builds
 * a DTO from the Diso and Treatment rows keyed by that JSO, refreshes the user's token and posts
 * the request. The service instances are created once per workflow object and shared by every
 * method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static QuavaLia.Const.Enums;
using QuavaLia.Dao.Entity;
using QuavaLia.Dto;
using QuavaLia.Model;
using QuavaLia.Service;
using QuavaLia.Service.Request;

namespace QuavaLia.Workflow
{
    public class RaldanorMedicalRecordsSyncWorkflow
    {
        #region Service

        public readonly RaldanorHospitalService _raldanorHospitalService = new RaldanorHospitalService();
        public readonly RaldanorUserService _raldanorUserService = new RaldanorUserService();
        public readonly RaldanorPatientService _raldanorPatientService = new RaldanorPatientService();
        public readonly RaldanorVisitService _raldanorVisitService = new RaldanorVisitService();

        public readonly JsoService _jsoService = new JsoService();
        public readonly DisoService _disoService = new DisoService();
        public readonly TreatmentService _treatmentService = new TreatmentService();

        #endregion

        /// <summary>
        /// 닥터바이스 내원정보 생성
        /// </summary>
        public bool CreateRaldanorVisit(string hospitalNo, string chartNo, DateTime visitDate, int visitNo, RaldanorServiceType serviceType)
        {
            // Any exception from the lookups or the save is logged and turned into a false result.
            try
            {
                var raldanorHospital = _raldanorHospitalService.GetHospital(hospitalNo);
                if (Equals(raldanorHospital, null))
                {
                    LogService.Instance.WriteLog("RaldanorHospital not exists. hospitalNo : " + hospitalNo);
                    return false;
                }

                // A chart number can yield several patients, one per service type; only the first
                // one with the requested service type is used, and if none matches the method
                // stops with false.
                var raldanorPatient = _raldanorPatientService.GetPatientsByChartNo(raldanorHospital.HospitalId, chartNo).FirstOrDefault(x => x.ServiceType == (int)serviceType);
                if (Equals(raldanorPatient, null))
                {
                    LogService.Instance.WriteLog(string.Format("RaldanorPatient not exists. hospitalNo : {0}, chartNo : {1}", hospitalNo, chartNo));
                    return false;
                }

                var raldanorVisit = new RaldanorVisit
                {
                    ChartNo = raldanorPatient.ChartNo,
                    PatientId = raldanorPatient.PatientId,
                    VisitDate = visitDate,
                    VisitNo = visitNo,
                    ServiceType = (int)serviceType
                };

                // Repeated calls with the same visit do no harm: an existing visit returns true
                // without being saved again, and otherwise the result of SaveVisit is returned.
                return !_raldanorVisitService.Exists(raldanorVisit) ? _raldanorVisitService.SaveVisit(raldanorVisit) : true;
            }
            catch (Exception ex)
            {
                LogService.Instance.WriteLog(string.Empty, ex);
                return false;
            }
        }

        /// <summary>
        /// 닥터바이스 내원정보 조회
        /// </summary>
        public RaldanorVisit GetRaldanorVisit(string hospitalNo, string chartNo, DateTime visitDate, int visitNo, RaldanorServiceType serviceType)
        {
            // Unlike CreateRaldanorVisit, this method has no try/catch, so service exceptions
            // reach the caller.
            var raldanorHospital = _raldanorHospitalService.GetHospital(hospitalNo);

            if (Equals(raldanorHospital, null))
            {
                LogService.Instance.WriteLog("DoctorvcieHospital not exists. hospitalNo : " + hospitalNo);
                return null;
            }

            // The visit lookup takes only chart number, date and visit number, not the hospital,
            // so rows from another hospital that shares a chart number can come back here; the
            // loop below removes them.
            var raldanorVisits = _raldanorVisitService.GetVisits(chartNo, visitDate, visitNo).Where(x => x.ServiceType == (int)serviceType).ToList();
            if (!raldanorVisits.Any())
            {
                LogService.Instance.WriteLog(string.Empty +
                    "RaldanorVisit not exists. hospitalNo : " + hospitalNo + ", " +
                    "chartNo : " + chartNo + ", " +
                    string.Format("{0} : {1:yyyy-MM-dd}, ", nameof(visitDate), visitDate) +
                    string.Format("{0} : {1}", nameof(visitNo), visitNo) +
                    string.Format("{0} : {1}", nameof(serviceType), serviceType)
                );
                return null;
            }

            // Returns the first visit whose patient ID belongs to this hospital under the same
            // service type; for example, two visits with chart "100" where only the second patient
            // is registered at this hospital return the second.
            foreach (var visit in raldanorVisits)
            {
                // 서비스 종류별로 다를 수 있으므로 병원 ID와 서비스로 환자조회 후
                // 방문 번호가 있는것을 저장후 리턴한다.
                var existsPatient = _raldanorPatientService.GetPatientsByPatientId(raldanorHospital.HospitalId, visit.PatientId).Any(x => x.ServiceType == visit.ServiceType);
                if (existsPatient)
                {
                    LogService.Instance.WriteLog(string.Empty +
                        "RaldanorVisit found. hospitalNo : " + hospitalNo + ", " +
                        "chartNo : " + chartNo + ", " +
                        string.Format("{0} : {1:yyyy-MM-dd}, ", nameof(visitDate), visitDate) +
                        string.Format("{0} : {1}", nameof(visitNo), visitNo) +
                        string.Format("{0} : {1}", nameof(serviceType), serviceType)
                    );

                    return visit;
                }
            }

            // Reached when visits exist but none of them belongs to a patient of this hospital.
            LogService.Instance.WriteLog(string.Empty +
                "RaldanorVisit not found. hospitalNo : " + hospitalNo + ", " +
                "chartNo : " + chartNo + ", " +
                string.Format("{0} : {1:yyyy-MM-dd}, ", nameof(visitDate), visitDate) +
                string.Format("{0} : {1}", nameof(visitNo), visitNo) +
                string.Format("{0} : {1}", nameof(serviceType), serviceType)
            );

            return null;
        }

        /// <summary>
        /// 의무기록 동기화
        /// </summary>
        public bool SyncMedicalRecords(RaldanorUser user, RaldanorVisit visit)
        {
            // JSO 조회
            var jso = _jsoService.GetJso(visit.ChartNo, visit.VisitDate.GetValueOrDefault(DateTime.Today), visit.VisitNo);
            // When the visit has no date, today's date is used both for the lookup and in the log;
            // a missing JSO returns false before any token refresh or API call.
            if (Equals(jso, null))
            {
                LogService.Instance.WriteLog("Jso not exists. " +
                    "ChartNo:" + visit.ChartNo + ", " +
                    string.Format("{0}:{1:yyyy-MM-dd}, ", nameof(visit.VisitDate), visit.VisitDate.GetValueOrDefault(DateTime.Today)) +
                    string.Format("{0}:{1}", nameof(visit.VisitNo), visit.VisitNo)
                );
                return false;
            }

            // 의무기록 정보 조회
            var workflowDto = GetRaldanorMedicalRecord(jso);

            // 의무기록 동기화
            try
            {
                // Only the steps from here on are caught; an exception in the JSO or record
                // lookups above reaches the caller. The refresh runs before the request is built,
                // so AccessToken is read after it.
                _raldanorUserService.UpdateUserToken(user);

                var request = new RaldanorApiRegisterMedicalInformationRequest
                {
                    AccessToken = user.AccessToken,
                    PatientId = visit.PatientId,
                    MedicalRecord = workflowDto
                };

                var raldanorPatientApiService = new RaldanorPatientApiService();
                raldanorPatientApiService.RegisterMedicalRecord(request);

                // Success means only that RegisterMedicalRecord returned without throwing.
                LogService.Instance.WriteLog("Raldanor API Response : Success");
                return true;

            }
            catch (Exception ex)
            {
                LogService.Instance.WriteLog(string.Empty + "Raldanor API Response : Error", ex);
                return false;
            }
        }

        /// <summary>
        /// 의무기록 정보 반환
        /// </summary>
        private RaldanorMedicalRecordDto GetRaldanorMedicalRecord(Jso js)
        {
            // Diagnoses and treatments are both keyed by the JSO's Year and WNo, not by chart
            // number.
            var diso = _disoService.GetDiso(js.Year, js.WNo);
            var treatments = _treatmentService.GetTreatmentList(js.Year, js.WNo);
            var dto = new RaldanorMedicalRecordDto
            {
                VisitDate = js.JsDate,
                VisitNo = js.WNo
            };

            foreach (var t in diso)
            {
                // A row with ONo 0 is flagged as the main disease, and any other order number is
                // not.
                dto.Diseases.Add(new RaldanorDisease
                {
                    Code = t.SCode,
                    IsMain = t.ONo == 0
                });
            }

            foreach (var t in treatments)
            {
                // ***Item : 02(재료대), 03(약), 04(주사)
                if (t.BCG == 0 || !t.Item.StartsWith("03") && !t.Item.StartsWith("04") || t.OneTwo != 1)
                {
                    continue;
                }

                // The order date is the JSO's FirstJinDate, falling back to JsDate when it is
                // null; ForInside is true only when BunupGubun is 0.
                dto.Drugs.Add(new RaldanorDrug
                {
                    Code = t.CgCode,
                    Name = t.KName,
                    SingleDose = t.TrYak,
                    CountPerDay = t.TrCnt,
                    NumberOfDays = t.TrDay,
                    OrderAt = js.FirstJinDate.GetValueOrDefault(js.JsDate),
                    ForInside = t.BunupGubun == 0
                });
            }

            // The DTO is returned even when no diseases or drugs were added, and the caller sends
            // it as it is.
            return dto;
        }

    }
}
