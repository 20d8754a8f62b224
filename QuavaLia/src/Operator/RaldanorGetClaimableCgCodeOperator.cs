/*
 * Returns the care codes a patient can claim on a base date, using the Raldanor claim API. RunWork
 * checks the hospital, user and patient, updates the user's token, and fetches the insurance codes
 * for the base date. It then builds dated orders from the request's medical records and from
 * stored JSO records with their treatments, registers those orders for the patient, and asks the
 * API for claimable codes, naming each one from the fetched list. Each API helper rethrows
 * failures as a plain exception, which RunWork turns into Result false. The finally block then
 * replies and disconnects.
 */
using QuavaLia.Dao.Entity;
using QuavaLia.Dto;
using QuavaLia.Model;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Service.Request;
using QuavaLia.Service.Response;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 케어코드 조회 API 오퍼레이터
    /// </summary>
    public class RaldanorGetClaimableCgCodeOperator : BaseOperator
    {
        /// <summary>
        /// 요청서비스
        /// </summary>
        private RaldanorGetClaimableCgCodeRequest _request;

        /// <summary>
        /// 응답서비스
        /// </summary>
        private RaldanorGetClaimableCgCodeResponse _response;

        private RaldanorHospitalService _raldanorHospitalService;

        private RaldanorUserService _raldanorUserService;

        private RaldanorPatientService _raldanorPatientService;

        /// <summary>
        /// Supplies JSO records for the chart number. Their JsDate and WNo are matched against
        /// request visits, and their Year and WNo key the treatment lookup.
        /// </summary>
        private JsoService _jsoService;

        public RaldanorGetClaimableCgCodeOperator()
        {
            _needResponse = true;
            _raldanorHospitalService = new RaldanorHospitalService();
            _raldanorUserService = new RaldanorUserService();
            _raldanorPatientService = new RaldanorPatientService();
            _jsoService = new JsoService();
        }

        public override void Execute()
        {
            Task.Run(() => RunWork());
        }

        public override void ParseRequestData(string requestData)
        {
            // Dates in the request are read with the yyyy-MM-dd format.
            _request = JsonConvert.DeserializeObject<RaldanorGetClaimableCgCodeRequest>(requestData,
                new JsonSerializerSettings
                {
                    DateFormatString = "yyyy-MM-dd"
                });

            // BaseDate defaults to today's date, and a missing record list becomes empty. This
            // lets RunWork cast BaseDate and loop over the records without null checks.
            _request.BaseDate = _request.BaseDate ?? DateTime.Now.Date;
            if (Object.Equals(_request.CurrentMedicalRecords, null)) _request.CurrentMedicalRecords = new List<QuavaLia.Operator.Request.MedicalRecord>();
        }

        public override bool SendResponse()
        {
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
                _response = new RaldanorGetClaimableCgCodeResponse();

                // 유저 토큰 확인
                try
                {
                    var dHospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);

                    // A missing hospital, user or patient sets the message directly and returns.
                    // The return still triggers the reply in the finally block.
                    if (Object.Equals(dHospital, null))
                    {
                        _response.Result = false;
                        _response.ErrorMessage = "RaldanorHospital not exists : " + _request.HospitalNo;
                        LogService.Instance.WriteLog(_response.ErrorMessage);
                        return;
                    }

                    var dUser = _raldanorUserService.GetUser(dHospital.HospitalId, _request.UserId);

                    if (Object.Equals(dUser, null))
                    {
                        _response.Result = false;
                        _response.ErrorMessage = "RaldanorUser not exists : " + _request.UserId;
                        LogService.Instance.WriteLog(_response.ErrorMessage);
                        return;
                    }

                    _raldanorUserService.UpdateUserToken(dUser);

                    // The patient is looked up within the hospital, and its PatientId, not the
                    // chart number, identifies the patient to the API calls below.
                    var dPatient = _raldanorPatientService.GetPatientByChartNo(dHospital.HospitalId, _request.ChartNo);

                    if (Object.Equals(dPatient, null))
                    {
                        _response.Result = false;
                        _response.ErrorMessage = "RaldanorPatient not exists : " + _request.ChartNo;
                        LogService.Instance.WriteLog(_response.ErrorMessage);
                        return;
                    }

                    /*
                     * Dcotorvice Connect API를 통해 처리
                     * 1. 케어코드 등록 가능 코드 목록 조회 : BaseDate에 적용된 코드만 조회
                     * 2. JSO 매핑 
                     * 2-1. MedicalRecords에 있는 치료기록 주문일 매핑
                     * 2-2. 해당 환자 내원기록 기록일 매핑
                     * 2-3. 주문일정보를 Raldanor Connect에 등록
                     * 3. 케어코드 목록 조회 : Response 데이터에 저장
                     */
                    var diCodeList = GetRaldanorWholeInsuranceCodeList(dUser.AccessToken, (DateTime)_request.BaseDate);

                    // If no code is valid on the base date, nothing can be claimed, so the reply
                    // is a success with no items. This return also guarantees a non-empty catalog
                    // for the Min call in GetOrderedRaldanorInsuranceCodeList.
                    if (diCodeList.Items.Count() < 1)
                    {
                        _response.Result = true;
                        LogService.Instance.WriteLog($"RaldanorInsuranceCode not exists. {nameof(_request.BaseDate)}:{_request.BaseDate}");
                        return;
                    }

                    // Stored JSO records are searched up to today, not up to BaseDate.
                    var orderedCodeList = GetOrderedRaldanorInsuranceCodeList(
                        diCodeList,
                        DateTime.Now.Date);

                    // An empty order list is only logged. Registration and the claimable query
                    // still run with it.
                    if (orderedCodeList.Count() < 1)
                        LogService.Instance.WriteLog($"RaldanorOrderdInsuranceCode not exists. {nameof(_request.BaseDate)}:{_request.BaseDate}");

                    RegisterOrderedInsuranceCode(dUser.AccessToken, dPatient.PatientId, orderedCodeList);

                    var claimableCode = GetClaimableCode(dUser.AccessToken, dPatient.PatientId, (DateTime)_request.BaseDate);

                    if (claimableCode != null)
                    {
                        foreach (var code in claimableCode)
                        {
                            // NameKor comes from the catalog entry whose Code equals the returned
                            // ItemCode. With no match it is null, and more than one match throws.
                            _response.Items.Add(
                            new RaldanorClaimableCgcode()
                            {
                                CgCode = code.InsuranceCode,
                                NameKor = diCodeList.Items.Where(x => x.Code.Equals(code.ItemCode)).SingleOrDefault()?.Name,

                            });
                        }
                    }

                    _response.Result = true;
                }
                catch (Exception e)
                {
                    _response.Result = false;
                    _response.ErrorMessage = e.Message;
                    LogService.Instance.WriteLog(_response.ErrorMessage ?? "", e);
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
        /// Converts the API's JSON reply into the code list DTO. A failure in either the call or
        /// the conversion is logged with the full exception, then rethrown carrying only the
        /// message, JSON-encoded with quotes, which RunWork reports as ErrorMessage.
        /// </summary>
        private RaldanorInsuranceCodeListDto GetRaldanorWholeInsuranceCodeList(string accessToken, DateTime baseDate)
        {
            RaldanorClaimApiService service = new RaldanorClaimApiService();
            try
            {
                var request = new RaldanorApiGetWholeInsuranceCodeListRequest
                {
                    AccessToken = accessToken,
                    BaseDate = baseDate
                };
                var response = service.GetWholeInsuranceCodeList(request);

                LogService.Instance.WriteLog("Raldanor API Response : Success" + Environment.NewLine + response.ToString(Formatting.Indented));

                return JsonConvert.DeserializeObject<RaldanorInsuranceCodeListDto>(response.ToString());
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                throw new Exception("Raldanor API Response : Error" + Environment.NewLine + JsonConvert.SerializeObject(e.Message));
            }
        }

        /// <summary>
        /// Builds one dated order per treatment whose code falls under a catalog code valid on the
        /// order date. Matching is by prefix with inclusive dates: treatment code "AB123" falls
        /// under catalog code "AB1" when the date lies between StartDate and EndDate, the end day
        /// included. A treatment that matches more than one valid catalog entry makes
        /// SingleOrDefault throw.
        /// </summary>
        private List<RaldanorOrderedCodeDto> GetOrderedRaldanorInsuranceCodeList(RaldanorInsuranceCodeListDto targetCodeList, DateTime searchEndDate)
        {
            var orderedCodeList = new List<RaldanorOrderedCodeDto>();

            // Min needs at least one item. RunWork returns before this call when the catalog is
            // empty.
            var beginDateFrom = targetCodeList.Items.Select(x => x.StartDate).Min();
            var beginDateTo = searchEndDate.Date;

            var jsoList = _jsoService.GetJsoList(_request.ChartNo, beginDateFrom, beginDateTo);

            var jsoTargetList = new List<Dao.Entity.Jso>();

            foreach (var sourceJs in jsoList)
            {
                // A JSO is dropped only when a request record has the same day and the same
                // VisitNo, so that visit's orders come from the request alone. A same-day JSO with
                // another WNo is kept.
                if (!_request.CurrentMedicalRecords.Where(x =>
                    DateTime.Compare(x.VisitDate.Date, sourceJs.JsDate.Date) == 0 &&
                    (x.VisitNo == sourceJs.WNo)).Any())
                {
                    jsoTargetList.Add(sourceJs);
                }
            }

            foreach (var mr in _request.CurrentMedicalRecords)
            {
                foreach (var tr in mr.Treatments)
                {
                    // Request records use the day part of VisitDate, both for the range check and
                    // as the order date.
                    var code = targetCodeList.Items.Where(c =>
                    (tr.InsuranceCode.StartsWith(c.InsuranceCode)) &&
                    (DateTime.Compare(mr.VisitDate.Date, c.StartDate) >= 0) &&
                    (DateTime.Compare(mr.VisitDate.Date, c.EndDate) <= 0)
                    ).SingleOrDefault();

                    if (!Object.Equals(code, null))
                    {
                        orderedCodeList.Add(
                            new RaldanorOrderedCodeDto()
                            {
                                Code = code.InsuranceCode,
                                OrderDate = mr.VisitDate.Date
                            });

                    }
                }
            }

            // Each JSO loads its treatments by Year and WNo with its own TreatmentService. The
            // nested loops run concurrently, so adds to the shared list are locked, and orders
            // from this part come out in no fixed order. An exception in either loop surfaces from
            // Parallel.ForEach as an AggregateException.
            Parallel.ForEach(jsoTargetList, j =>
            {
                var treatmentService = new TreatmentService();
                var treatmentList = treatmentService.GetTreatmentList(j.Year, j.WNo);

                Parallel.ForEach(treatmentList, t =>
                {
                    // Here JsDate is compared with its time of day included, and it is used
                    // unchanged as the order date.
                    var code = targetCodeList.Items.Where(c =>
                    t.CgCode.StartsWith(c.InsuranceCode) &&
                    (DateTime.Compare(j.JsDate, c.StartDate) >= 0) &&
                    (DateTime.Compare(j.JsDate, c.EndDate) <= 0))
                    .SingleOrDefault();

                    if (!Object.Equals(code, null))
                    {
                        lock (orderedCodeList)
                        {
                            orderedCodeList.Add(
                                new RaldanorOrderedCodeDto()
                                {
                                    Code = code.InsuranceCode,
                                    OrderDate = j.JsDate
                                }
                                );
                        }
                    }
                });
            });

            return orderedCodeList;
        }

        /// <summary>
        /// Sends the combined order list for the patient. The reply is only logged, and failures
        /// are rethrown the same way as in the other API helpers.
        /// </summary>
        private void RegisterOrderedInsuranceCode(string accessToken, string patientId, List<RaldanorOrderedCodeDto> codeList)
        {
            RaldanorClaimApiService service = new RaldanorClaimApiService();
            try
            {
                var request = new RaldanorApiRegisterOrderedInsuranceCodeRequest
                {
                    AccessToken = accessToken,
                    PatientId = patientId,
                    CodeList = codeList
                };

                var response = service.RegisterOrderedInsuranceCode(request);

                LogService.Instance.WriteLog("Raldanor API Response : Success" + Environment.NewLine + response.ToString(Formatting.Indented));
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                throw new Exception("Raldanor API Response : Error" + Environment.NewLine + JsonConvert.SerializeObject(e.Message));
            }
        }

        private List<RaldanorClaimableCode> GetClaimableCode(string accessToken, string patientId, DateTime baseDate)
        {
            RaldanorClaimApiService service = new RaldanorClaimApiService();
            try
            {
                var request = new RaldanorApiGetClaimableCodeRequest
                {
                    AccessToken = accessToken,
                    PatientId = patientId,
                    BaseDate = baseDate
                };

                var response = service.GetClaimableCgCode(request);
                // Deserialization runs before the success log, so a reply that fails to convert is
                // logged only as an error. RunWork handles a null ClaimableCodeList by adding no
                // items.
                var result = JsonConvert.DeserializeObject<RaldanorApiGetClaimableCodeResponse>(response.ToString());

                LogService.Instance.WriteLog("Raldanor API Response : Success" + Environment.NewLine + response.ToString(Formatting.Indented));

                return result.ClaimableCodeList;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", e);
                throw new Exception("Raldanor API Response : Error" + Environment.NewLine + JsonConvert.SerializeObject(e.Message));
            }
        }

    }
}
