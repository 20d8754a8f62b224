/*
 * Looks up a platform visit for the request and starts a background sync of its medical records,
 * without ever replying to the client. ParseRequestData must run before Execute, because RunWork
 * reads the request it stores. RunWork resolves the hospital, then a user within that hospital,
 * then the visit. If any of these is missing, it records a failed result, logs it and returns.
 * Every path ends in the finally block, which closes the connection.
 */
using System;
using System.Threading.Tasks;
using QuavaLia.Const;
using QuavaLia.Dao.Entity;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Workflow;
using Newtonsoft.Json;

namespace QuavaLia.Operator
{
    /// <summary>
    /// Finds the platform visit for the request and starts a background sync of its medical
    /// records.
    /// </summary>
    public class RaldanorChangeVisitStatusToCompletionOperator : BaseOperator
    {
        /// <summary>
        /// Set only by ParseRequestData; if it is still null, the first lookup throws inside the
        /// try and the catch logs the failure.
        /// </summary>
        private RaldanorChangeVisitStatusToCompletionRequest _request;
        /// <summary>
        /// Filled on each path but never sent, since _needResponse stays false and SendResponse
        /// writes nothing; only its messages reach the log.
        /// </summary>
        private RaldanorCommonResponse _response;

        private readonly JsoService _jsoService = new JsoService();
        private readonly DisoService _disoService = new DisoService();
        private readonly TreatmentService _treatmentService = new TreatmentService();

        private readonly RaldanorHospitalService _raldanorHospitalService = new RaldanorHospitalService();
        private readonly RaldanorUserService _raldanorUserService = new RaldanorUserService();
        private readonly RaldanorPatientService _raldanorPatientService = new RaldanorPatientService();

        private readonly RaldanorMedicalRecordsSyncWorkflow _medicalRecordsSyncWorkflow = new RaldanorMedicalRecordsSyncWorkflow();
        
        public RaldanorChangeVisitStatusToCompletionOperator()
        {
            // With replies off, the finally block only disconnects.
            _needResponse = false;
        }

        public override void Execute()
        {
            // Execute returns at once and RunWork runs on the thread pool, so RunWork handles its
            // own failures.
            Task.Run(() =>
            {
                RunWork();
            });
        }

        public override void ParseRequestData(string requestData)
        {
            // VisitDate must arrive as yyyy-MM-dd, for example "2024-03-05".
            _request = JsonConvert.DeserializeObject<RaldanorChangeVisitStatusToCompletionRequest>(requestData, new JsonSerializerSettings
            {
                DateFormatString = "yyyy-MM-dd"
            });
        }

        public void RunWork()
        {
            // Result is set to false only on the failure paths below.
            _response = new RaldanorCommonResponse();

            try
            {
                RaldanorHospital hospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                if (hospital == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "DoctorvcieHospital not exists. " + "HospitalNo:" + _request.HospitalNo;
                    LogService.Instance.WriteLog(_response.ErrorMessage ?? string.Empty);
                    return;
                }

                // The user is matched by the hospital's HospitalId from the row just read, not by
                // the HospitalNo sent in the request.
                RaldanorUser raldanorUser = _raldanorUserService.GetUser(hospital.HospitalId, _request.UserId);
                if (raldanorUser == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "DoctorvcieUser not exists. " + "HospitalNo:" + _request.HospitalNo + "UserId:" + _request.UserId;
                    LogService.Instance.WriteLog(_response.ErrorMessage ?? string.Empty);
                    return;
                }

                // When no date is given the visit is looked up for today; the service type is
                // always Hira here.
                RaldanorVisit visit = _medicalRecordsSyncWorkflow.GetRaldanorVisit(hospital.HospitalNo, _request.ChartNo, _request.VisitDate ?? DateTime.Today, _request.VisitNo, Enums.RaldanorServiceType.Hira);
                if (visit == null)
                {
                    _response.Result = false;
                    // Applies the same today fallback as the lookup, so the log shows the date
                    // that was actually searched.
                    _response.ErrorMessage = "RaldanorVisit not exists. "
                        + "ChartNo:" + _request.ChartNo + ", "
                        + $"{nameof(_request.VisitDate)}:{_request.VisitDate ?? DateTime.Today}, "
                        + $"{nameof(_request.VisitNo)}:{_request.VisitNo}";
                    LogService.Instance.WriteLog(_response.ErrorMessage ?? string.Empty);
                    return;
                }

                // The sync is started and never awaited: its result and any exception stay on that
                // task, and the connection closes before it finishes.
                Task.Run(() =>
                {
                    return _medicalRecordsSyncWorkflow.SyncMedicalRecords(raldanorUser, visit);
                });
            }
            catch (Exception e)
            {
                // Catches failures from the lookups and from starting the task, but not exceptions
                // thrown later inside the sync.
                _response.Result = false;
                _response.ErrorMessage = e.Message;
                LogService.Instance.WriteLog(string.Empty, e);
                return;
            }
            finally
            {
                if (_needResponse)
                {
                    SendResponse();
                }

                // Runs after early returns and after the catch alike, so every path closes the
                // connection here.
                Disconnect();
            }
        }

        public override bool SendResponse()
        {
            // Always reports that nothing was sent.
            return false;
        }
    }
}
