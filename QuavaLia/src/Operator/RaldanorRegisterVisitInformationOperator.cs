/*
 * Parses a visit request whose dates are read in yyyy-MM-dd form, then on a background task stores
 * a visit for the named patient. The hospital is found by its number, and the patient is found by
 * chart number within that hospital. A visit is saved only if the visit service reports no
 * matching one. ParseRequestData must run before Execute, because RunWork reads _request. Missing
 * records and exceptions set Result false with a message and are logged, and the finally block
 * closes the connection on every path.
 */
using System;
using System.Threading.Tasks;
using QuavaLia.Dao.Entity;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using Newtonsoft.Json;

namespace QuavaLia.Operator
{
    public class RaldanorRegisterVisitInformationOperator : BaseOperator
    {
        private RaldanorRegisterVisitInformationRequest _request;
        private RaldanorCommonResponse _response;

        private RaldanorHospitalService _raldanorHospitalService;
        private RaldanorPatientService _raldanorPatientService;
        private RaldanorVisitService _raldanorVisitService;

        public RaldanorRegisterVisitInformationOperator()
        {
            // Nothing in this class sets this back to true, so the finally block in RunWork never
            // calls SendResponse.
            _needResponse = false;

            _raldanorHospitalService = new RaldanorHospitalService();
            _raldanorPatientService = new RaldanorPatientService();
            _raldanorVisitService = new RaldanorVisitService();
        }

        public override void Execute()
        {
            // Execute returns before the work finishes; the caller gets no handle to wait on the
            // task or to see its outcome.
            Task.Run(() =>
            {
                RunWork();
            });
        }

        public override void ParseRequestData(string requestData)
        {
            // DateFormatString makes Json.NET read date strings in the request with this exact
            // pattern, so VisitDate must arrive as year-month-day.
            _request = JsonConvert.DeserializeObject<RaldanorRegisterVisitInformationRequest>(requestData, new JsonSerializerSettings
            {
                DateFormatString = "yyyy-MM-dd"
            });
        }

        public void RunWork()
        {
            _response = new RaldanorCommonResponse();

            try
            {
                RaldanorHospital hospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                if (hospital == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "RaldanorHospital not exists. HospitalNo : " + _request.HospitalNo;
                    LogService.Instance.WriteLog(_response.ErrorMessage);
                    // Returning inside the try still runs the finally block, so the connection is
                    // closed here too.
                    return;
                }

                RaldanorPatient patient = _raldanorPatientService.GetPatientByChartNo(hospital.HospitalId, _request.ChartNo);
                if (patient == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "RaldanorPatient not exists. ChartNo : " + _request.ChartNo;
                    LogService.Instance.WriteLog(_response.ErrorMessage);
                    return;
                }

                RaldanorVisit visit = new RaldanorVisit
                {
                    ChartNo = patient.ChartNo,
                    PatientId = patient.PatientId,
                    VisitDate = _request.VisitDate,
                    VisitNo = _request.VisitNo
                };

                // Checking Exists first keeps a repeated request for the same visit from storing a
                // second row; the visit service decides what counts as the same visit.
                if (!_raldanorVisitService.Exists(visit))
                {
                    _raldanorVisitService.SaveVisit(visit);
                }

                _response.Result = true;
            }
            catch (Exception e)
            {
                _response.Result = false;
                _response.ErrorMessage = e.Message;
                LogService.Instance.WriteLog(string.Empty, e);
            }
            finally
            {
                if (_needResponse)
                {
                    SendResponse();
                }

                // Reached after success, an early return or a caught exception alike.
                Disconnect();
            }
        }

        public override bool SendResponse()
        {
            return false;
        }
    }
}
