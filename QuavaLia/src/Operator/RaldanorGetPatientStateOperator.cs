/*
 * Answers a client query about one patient: it checks that the hospital and the patient exist,
 * reports which Raldanor service types the patient is mapped to, and reports whether a Raldanor
 * chronic disease is recorded for the request's base date. ParseRequestData must run before
 * Execute, because RunWork reads _request. Execute starts RunWork on a background task, and
 * RunWork fills _response. Any lookup failure becomes a Result=false response instead of an
 * exception. RunWork's finally block then sends the response, since the constructor sets
 * _needResponse, and disconnects the client.
 */
using static QuavaLia.Const.Enums;
using QuavaLia.Dao.Entity;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using System;
using System.Linq;
using System.Threading.Tasks;
using QuavaLia.Util;
using QuavaLia.Workflow;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 등록환자 상태 조회 처리
    /// </summary>
    public class RaldanorGetPatientStateOperator : BaseOperator
    {
        /// <summary>
        /// Request
        /// </summary>
        private RaldanorGetPatientStateRequest _request;

        /// <summary>
        /// 요양기관 Service
        /// </summary>
        private readonly RaldanorHospitalService _raldanorHospitalService = new RaldanorHospitalService();

        /// <summary>
        /// 환자정보 Service
        /// </summary>
        private readonly PatientService _patientService = new PatientService();

        /// <summary>
        /// JSO Service
        /// </summary>
        private readonly JsoService _jsoService = new JsoService();

        /// <summary>
        /// 질병 Service
        /// </summary>
        private readonly DisoService _disoService = new DisoService();

        /// <summary>
        /// 닥터바이스 환자매칭 정보 Workflow
        /// </summary>
        private readonly RaldanorPatientMappingWorkflow _raldanorPatientMappingWorkflow =
            new RaldanorPatientMappingWorkflow();

        /// <summary>
        /// Response
        /// </summary>
        private RaldanorGetPatientStateResponse _response;

        /// <summary>
        /// 생성자
        /// </summary>
        public RaldanorGetPatientStateOperator()
        {
            // Response 전송 여부 설정
            _needResponse = true;
        }

        /// <summary>
        /// 등록환자 상태 조회 작업 실행
        /// </summary>
        public override void Execute()
        {
            // Returns at once; the lookups, the sending of the response and the disconnect all
            // happen later on the background task.
            Task.Run(() => { RunWork(); });
        }

        /// <summary>
        /// 전처리 된 Request data를 파싱
        /// </summary>
        /// <param name="requestData"></param>
        public override void ParseRequestData(string requestData)
        {
            // The format string tells the serializer how to read day-only date strings such as
            // BaseDate, which ChronicDiseaseExists uses as its search day.
            _request = JsonConvert.DeserializeObject<RaldanorGetPatientStateRequest>(requestData,
                new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd" });
        }

        /// <summary>
        /// 작업수행
        /// </summary>
        public void RunWork()
        {
            try
            {
                // Created before the inner try so that the catch block and SendResponse in the
                // finally always have an object to fill and serialize.
                _response = new RaldanorGetPatientStateResponse();
                try
                {
                    // Check RaldanorHospital
                    var raldanorHospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                    // A missing hospital is thrown rather than returned, so the catch block builds
                    // the failure response; the message text is only logged, not sent.
                    if (Equals(raldanorHospital, null))
                        throw new Exception($"RaldanorHospital not exists : {_request.HospitalNo}");

                    // Check Patient
                    var patient = _patientService.GetPatient(_request.ChartNo);
                    // The patient lookup uses only ChartNo; a missing patient also ends in the
                    // catch block.
                    if (Equals(patient, null))
                        throw new Exception($"Patient not exists : {_request.ChartNo}");

                    // Default value; only the branches below that find a Hira or Raldanor mapping
                    // set it to true.
                    _response.IsRegistered = false;

                    // Check RaldanorPatient
                    var raldanorPatients =
                        _raldanorPatientMappingWorkflow.GetRaldanorPatients(raldanorHospital.HospitalNo,
                            _request.UserId, _request.ChartNo).ToList();

                    // Having no mapping is not a failure: Result still becomes true further down,
                    // with an empty service list.
                    if (!raldanorPatients.Any())
                    {
                        _response.IsRegistered = false;
                        _response.RegisteredServices = Array.Empty<string>();
                        LogService.Instance.WriteLog($"RaldanorPatient not exists : {_request.ChartNo}");
                    }
                    else
                    {
                        // Case table: mappings of both types give both descriptions, Hira first;
                        // Hira alone or Raldanor alone give one description; other types give an
                        // empty list. Several mappings of the same type still produce one entry,
                        // because each check uses Any.
                        if (raldanorPatients.Any(x => x.ServiceType == (int)RaldanorServiceType.Hira))
                        {
                            if (raldanorPatients.Any(x => x.ServiceType == (int)RaldanorServiceType.Raldanor))
                            {
                                _response.IsRegistered = true;
                                _response.RegisteredServices = new[]
                                {
                                    EnumUtil<RaldanorServiceType>.GetEnumDescription(RaldanorServiceType.Hira),
                                    EnumUtil<RaldanorServiceType>.GetEnumDescription(RaldanorServiceType.Raldanor)
                                };
                            }
                            else
                            {
                                _response.IsRegistered = true;
                                _response.RegisteredServices = new[]
                                    { EnumUtil<RaldanorServiceType>.GetEnumDescription(RaldanorServiceType.Hira) };
                            }
                        }
                        else if (raldanorPatients.Any(x => x.ServiceType == (int)RaldanorServiceType.Raldanor))
                        {
                            _response.IsRegistered = true;
                            _response.RegisteredServices = new[]
                                { EnumUtil<RaldanorServiceType>.GetEnumDescription(RaldanorServiceType.Raldanor) };
                        }
                        else
                        {
                            // Reached when mappings exist but none has a recognised type;
                            // IsRegistered keeps the false set above.
                            _response.RegisteredServices = Array.Empty<string>();
                        }
                    }

                    // Runs whether or not the patient is mapped, so applicability does not depend
                    // on registration; an exception here still leads to the catch block and clears
                    // every flag.
                    _response.RaldanorApplicable = ChronicDiseaseExists();

                    _response.Result = true;
                }
                catch (Exception ex)
                {
                    // Fail
                    _response.Result = false;
                    // On failure both flags are forced to false; RegisteredServices is not reset
                    // here and keeps whatever was assigned before the exception.
                    _response.RaldanorApplicable = false;
                    _response.IsRegistered = false;
                    // Write log
                    LogService.Instance.WriteLog(string.Empty, ex);
                }
            }
            finally
            {
                // Send response to client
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
            // Serializing and then parsing into a JObject lets the same data be logged indented
            // and sent compact.
            var jObject = JObject.Parse(JsonConvert.SerializeObject(_response));
            LogService.Instance.WriteLog($"Response Data : {Environment.NewLine}{jObject.ToString()}");
            try
            {
                // Encoding.Default is the platform's default encoding; the whole JSON goes out in
                // one Send call, with no length prefix or terminator added here.
                var buf = System.Text.Encoding.Default.GetBytes(jObject.ToString(Formatting.None));
                _clientSocket.Send(buf);
                LogService.Instance.WriteLog("Send Response to Client : Success");
                return true;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Send Response to Client : Fail", e);
                // RunWork ignores this return value, so a failed send shows up only in the log.
                return false;
            }
        }

        /// <summary>
        /// 만성질환 여부
        /// </summary>
        /// <returns></returns>
        private bool ChronicDiseaseExists()
        {
            // A missing BaseDate becomes DateTime.MinValue through GetValueOrDefault, and .Date
            // drops any time part; passing the same day as both bounds limits the search to that
            // single day.
            var baseDate = _request.BaseDate.GetValueOrDefault().Date;
            var jsoList = _jsoService.GetJsoList(_request.ChartNo, baseDate, baseDate);

            // With no JSO entry for that day, the chronic check is false without querying any
            // disease list.
            if (!jsoList.Any())
            {
                LogService.Instance.WriteLog($"JSO not exists : {baseDate}");
                return false;
            }

            // Stops at the first entry whose disease list qualifies; for example, with three
            // entries where the second matches, the third list is never read.
            foreach (var jso in jsoList)
            {
                var disoList = _disoService.GetDiso(jso.Year, jso.WNo);
                if (_disoService.RaldanorChronicDiseaseExists(disoList))
                {
                    LogService.Instance.WriteLog($"Raldanor Chronic Disease exists : Year {jso.Year}, ReceiptNo {jso.WNo}");
                    return true;
                }
            }
            
            // Reached only when every entry's disease list was checked and none matched.
            LogService.Instance.WriteLog($"Raldanor Chronic Disease not exists : {baseDate}");
            return false;
        }
    }
}
