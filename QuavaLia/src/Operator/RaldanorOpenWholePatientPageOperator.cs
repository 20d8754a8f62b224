/*
 * RunWork resolves the hospital and user from the request, refreshes the user's token and opens
 * the whole-patient page in the default browser. It picks the general variant only when the
 * request's ServiceType equals Raldanor. It sends no reply and always ends with Disconnect.
 * UpdateRegistrationNumberOmittedPatient is a separate retry routine that fetches KMS credentials
 * once with the user's token. Then, up to MaxTryCount times and after waiting RetryIntervalMSec,
 * it gets registration-number-omitted patients from the API, decrypts them and matches them with
 * local patients. It then saves each new chart mapping locally and bulk-uploads the matched
 * patients' encrypted registration numbers.
 */
using QuavaLia.Const;
using static QuavaLia.Const.Enums;
using QuavaLia.Dao.Entity;
using QuavaLia.Model;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using static QuavaLia.Service.Request.RaldanorPatientApiRequest;
using QuavaLia.Service.Response;
using static QuavaLia.Service.Response.RaldanorPatientApiResponse;
using QuavaLia.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 전체 환자 페이지 열기를 위한 Operator
    /// </summary>
    public class RaldanorOpenWholePatientPageOperator : BaseOperator
    {
        private RaldanorOpenWholePatientPageRequest _request;        //Request Data

        private RaldanorCommonResponse _response;
        private readonly RaldanorHospitalService _raldanorHospitalService;
        private readonly RaldanorUserService _raldanorUserService;

        /// <summary>
        /// These two values bound the retry loop: 5 attempts, each preceded by a 10 * 1000 = 10,000
        /// ms delay. When every attempt runs, the loop waits at least 50 seconds in total.
        /// </summary>
        private const int MaxTryCount = 5;
        private const int RetryIntervalMSec = 10 * 1000;
        
        public RaldanorOpenWholePatientPageOperator()
        {
            // False, so the finally block never calls SendResponse for this operator.
            _needResponse = false;

            _raldanorHospitalService = new RaldanorHospitalService();
            _raldanorUserService = new RaldanorUserService();
        }

        //Operator Task 실행
        public override void Execute()
        {
            Task.Run(() => RunWork());
        }

        //Request Data 파싱
        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorOpenWholePatientPageRequest>(requestData);
        }

        public void RunWork()
        {
            try
            {
                _response = new RaldanorCommonResponse();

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
                        LogService.Instance.WriteLog("RaldanorUser not exists : " + _request.UserId);
                        _response.Result = false;

                        return;
                    }

                    // The token update comes before the URL is built, so the at= value is whatever
                    // AccessToken targetUser holds afterwards.
                    _raldanorUserService.UpdateUserToken(targetUser);

                    string url = UrlConsts.RaldanorWholePatientPage;
                    // The nullable request value is compared with the int of Raldanor. Null or any
                    // other value keeps RaldanorWholePatientPage.
                    if(_request.ServiceType == (int)RaldanorServiceType.Raldanor)
                    {
                        url = UrlConsts.RaldanorWholeGeneralPatientPage;
                    }
                    ExternalUtil.ExecuteDefaultWebBrowser(url + "?" + $"status={targetUser.Status}" + "&at=" + targetUser.AccessToken);

                    _response.Result = true;
                    return;
                }
                catch (Exception ex)
                {
                    _response.Result = false;
                    _response.ErrorMessage = ex.Message;

                    LogService.Instance.WriteLog(string.Empty, ex);
                }
            }
            finally
            {
                if (_needResponse)
                {
                    SendResponse();
                }

                // Reached after every return and after the catch, so Disconnect always runs once
                // the work ends.
                Disconnect();
            }
        }

        //Response 전송
        public override bool SendResponse()
        {
            return false;
        }

        /// <summary>
        /// Being async void, the method returns to its caller at its first await. A failure to get
        /// credentials ends it before any attempt is made.
        /// </summary>
        private async void UpdateRegistrationNumberOmittedPatient(RaldanorHospital doctorvcieHospital, RaldanorUser raldanorUser)
        {
            RaldanorKmsApiService raldanorKmsService = new RaldanorKmsApiService();
            RaldanorKmsCredential credentials;
            JObject response;

            try
            {
                //get raldanor kms service credential
                response = raldanorKmsService.GetKmsCredential(raldanorUser.AccessToken);
                // The credentials are parsed once and reused by every attempt for both Decrypt and
                // Encrypt.
                credentials = JsonConvert.DeserializeObject<RaldanorKmsCredential>(response.ToString());
                LogService.Instance.WriteLog("Raldanor API Response : Success");
            }
            catch (Exception ex)
            {
                LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                return;
            }
            
            RaldanorPatientApiService raldanorApi = new RaldanorPatientApiService();
            // No path breaks out of this loop early. Even after a successful bulk update, the next
            // pass waits and queries again, so up to five full rounds can run.
            for (int tryCount = 0; tryCount < MaxTryCount; tryCount++)
            {
                //delay. 새로 올린 버젼의 Api 적용 대기.
                await Task.Delay(RetryIntervalMSec);

                try
                {
                    LogService.Instance.WriteLog($"Raldanor API Call Try Count :{tryCount + 1}");
                    //request
                    RaldanorApiGetRegistrationNumberOmittedPatientRequest request = new RaldanorApiGetRegistrationNumberOmittedPatientRequest()
                    {
                        AccessToken = raldanorUser.AccessToken
                    };

                    
                    try
                    {
                        //get respose
                        response = raldanorApi.GetRegistrationNumberOmittedPatient(request);
                        RaldanorApiGetRegistrationNumberOmittedPatientResponse raldanorApiGetRegistrationNumberOmittedPatientResponse = JsonConvert.DeserializeObject<RaldanorApiGetRegistrationNumberOmittedPatientResponse>(response.ToString());
                        LogService.Instance.WriteLog($"Raldanor API Response : Success{Environment.NewLine}{response.ToString(Formatting.Indented)}");

                        // A null body, a null list or an empty list means there is nothing to do
                        // in this attempt. The loop moves on to the next attempt after another
                        // delay.
                        if (object.Equals(raldanorApiGetRegistrationNumberOmittedPatientResponse, null) || raldanorApiGetRegistrationNumberOmittedPatientResponse.Patients == null || !raldanorApiGetRegistrationNumberOmittedPatientResponse.Patients.Any())
                        {
                            LogService.Instance.WriteLog("No Patients without RRN");
                            continue;
                        }

                        //decrypt credential
                        var decryptedPatients = new List<RaldanorMatchedPatient>();
                        foreach (var patient in raldanorApiGetRegistrationNumberOmittedPatientResponse.Patients)
                        {
                            // Each patient is decrypted on its own. Birth must decrypt to exactly
                            // yyyyMMdd, and MobileNo has dashes and spaces removed, e.g. "12-34
                            // 56" becomes "123456". Any exception drops only that patient.
                            try
                            {
                                //decryption
                                RaldanorMatchedPatient target = new RaldanorMatchedPatient()
                                {
                                    Id = patient.Id,
                                    Name = raldanorKmsService.Decrypt(credentials, patient.Name),
                                    Gender = raldanorKmsService.Decrypt(credentials, patient.Gender),
                                    Birth = DateTime.ParseExact(raldanorKmsService.Decrypt(credentials, patient.Birth), "yyyyMMdd", null),
                                    MobileNo = raldanorKmsService.Decrypt(credentials, patient.Mobile).Replace("-", "").Replace(" ", ""),
                                };


                                decryptedPatients.Add(target);
                            }
                            catch (Exception ex)
                            {
                                // The failed patient is left out of decryptedPatients, so it is
                                // neither matched, saved nor uploaded in this attempt.
                                LogService.Instance.WriteLog($"Decryption Fail.", ex);
                            }
                        }

                        // If every patient failed to decrypt, this attempt stops here and no local
                        // lookup runs.
                        if (!decryptedPatients.Any())
                        {
                            LogService.Instance.WriteLog($"No Decryption Result for Patients without RRN.");
                            continue;
                        }

                        //match patient information
                        RaldanorPatientService raldanorPatientService = new RaldanorPatientService();
                        PatientService patientService = new PatientService();
                        RaldanorPatientService raldanorService = new RaldanorPatientService();
                        foreach (var decryptedPatient in decryptedPatients)
                        {
                            // The local lookup uses all four decrypted values, so the phone number
                            // must match in its stripped form.
                            var patientInfo = patientService.GetPatient(decryptedPatient.Name, decryptedPatient.Gender, decryptedPatient.Birth, decryptedPatient.MobileNo);

                            // A local match is used only when no Raldanor patient already maps
                            // that chart number in this hospital. In that case the patient gets
                            // the chart number and the local PRegi, stripped of dashes and spaces,
                            // encrypted with the same credentials.
                            if (!object.Equals(patientInfo, null) && object.Equals(raldanorService.GetPatientByChartNo(doctorvcieHospital.HospitalId, patientInfo.CNo), null))
                            {
                                //set update information 
                                decryptedPatient.ChartNo = patientInfo.CNo;
                                decryptedPatient.RegistrationNumber = raldanorKmsService.Encrypt(credentials, patientInfo.PRegi.Replace("-", "").Replace(" ", ""));
                            }
                        }

                        //update raldanor patients
                        foreach (var registeredPatient in decryptedPatients)
                        {
                            // A non-empty ChartNo marks a matched patient, and unmatched ones are
                            // skipped. The local mapping is saved before the bulk update is sent,
                            // so it stays even if that call fails below.
                            if (!string.IsNullOrEmpty(registeredPatient.ChartNo))
                            {
                                RaldanorPatient raldanorPatient = new RaldanorPatient()
                                {
                                    HospitalId = doctorvcieHospital.HospitalId,
                                    PatientId = registeredPatient.Id.ToString(),
                                    ChartNo = registeredPatient.ChartNo
                                };

                                raldanorPatientService.SavePatient(raldanorPatient);
                            }
                        }

                        //request
                        RaldanorApiBulkUpdateRegistrationNumberRequest raldanorApiBulkUpdateRegistrationNumberRequest = new RaldanorApiBulkUpdateRegistrationNumberRequest()
                        {
                            AccessToken = raldanorUser.AccessToken,
                            PatientList = new List<RaldanorPatientNewRegistrationNumber>()
                        };

                        // Only matched patients go into the bulk request, each carrying the remote
                        // Id and the encrypted registration number set during matching.
                        foreach (var patient in decryptedPatients)
                        {
                            if (!string.IsNullOrEmpty(patient.ChartNo))
                            {
                                RaldanorPatientNewRegistrationNumber target = new RaldanorPatientNewRegistrationNumber()
                                {
                                    PatientId = patient.Id,
                                    RegistrationNumber = patient.RegistrationNumber
                                };

                                raldanorApiBulkUpdateRegistrationNumberRequest.PatientList.Add(target);
                            }
                        }

                        
                        // When nothing matched, no update call is made and the next attempt
                        // follows.
                        if (!raldanorApiBulkUpdateRegistrationNumberRequest.PatientList.Any())
                        {
                            LogService.Instance.WriteLog("Matched Patient Not Exists");
                            continue;
                        }

                        try
                        {
                            // The update call's JSON response is logged indented. An exception is
                            // logged and the loop goes on to the next attempt.
                            response = raldanorApi.BulkUpdatePatientRegistrationNumber(raldanorApiBulkUpdateRegistrationNumberRequest);
                            LogService.Instance.WriteLog($"Raldanor API Response : Success{Environment.NewLine}{response.ToString(Formatting.Indented)}");
                        }
                        catch (Exception ex)
                        {
                            LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                            continue;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Catches failures of the fetch, matching or save steps, logs them and
                        // moves on to the next attempt.
                        LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                        continue;
                    }                    
                }
                catch (Exception ex)
                {
                    // Catches anything thrown outside the inner try, such as while building the
                    // request, so the loop still goes on.
                    LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                }
            }
        }
    }
}
