/*
 * Saves a patient verification record on a background task. The request is parsed with Json.NET's
 * default date handling. The patient is looked up by chart number. If the patient is found, a
 * verification is built from the request's fields plus the patient's PRegi value and saved. The
 * inner try catches and logs any exception into the result. The outer try/finally makes sure the
 * connection is closed even after the early return for a missing patient.
 */
using QuavaLia.Model;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    public class RaldanorSavePatientVerificationOperator : BaseOperator
    {
        private RaldanorSavePatientVerificationRequest _request;
        private RaldanorCommonResponse _response;

        private PatientService _patientService;
        private PatientVerificationService _patientVerificationService;
        public RaldanorSavePatientVerificationOperator()
        {
            _needResponse = false;

            _patientService = new PatientService();
            _patientVerificationService = new PatientVerificationService();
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
            // Unlike the other Raldanor operators, this one sets no DateFormatString, so BirthDay
            // is read with Json.NET's default date parsing.
            _request = JsonConvert.DeserializeObject<RaldanorSavePatientVerificationRequest>(requestData);
        }

        public override bool SendResponse()
        {
            return false;
        }

        public void RunWork()
        {
            try
            {
                _response = new RaldanorCommonResponse();

                try
                {
                    Dao.Entity.Patient patient = _patientService.GetPatient(_request.ChartNo);
                    if (patient == null)
                    {
                        _response.Result = false;
                        _response.ErrorMessage = "Patient not exists. ChartNo : " + _request.ChartNo;
                        // This path writes no log entry, unlike the other lookups; the outer
                        // finally still disconnects.
                        return;
                    }

                    // If the request carried no BirthDay, .Value throws InvalidOperationException,
                    // which the catch below turns into Result false with that message. .Date drops
                    // any time of day.
                    Dao.Entity.PatientVerification verification = new Dao.Entity.PatientVerification
                    {
                        ChartNo = _request.ChartNo,
                        Name = _request.Name,
                        Gender = _request.Gender,
                        BirthDay = _request.BirthDay.Value.Date,
                        Mobile = _request.Mobile,
                        MobileServiceProvider = _request.MobileServiceProvider,
                        Foreigner = _request.Foreigner,
                        Provider = _request.Provider,
                        RegistrationNo = patient.PRegi
                    };
                    // Result is set true only after Save returns without throwing.
                    _patientVerificationService.Save(verification);
                    _response.Result = true;
                }
                catch (Exception e)
                {
                    _response.Result = false;
                    _response.ErrorMessage = e.Message;
                    LogService.Instance.WriteLog(string.Empty, e);
                }
            }
            finally
            {
                // _needResponse is set false in the constructor and not changed in this class, so
                // no reply is sent.
                if (_needResponse)
                {
                    SendResponse();
                }

                Disconnect();
            }
        }
    }
}
