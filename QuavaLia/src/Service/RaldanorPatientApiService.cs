/*
 * Calls the Raldanor HTTP API to register and update patients, send lab results and medical
 * records, read and bulk-set registration numbers, and check whether a patient exists; it also
 * validates register requests locally. Each call builds an HttpWebRequest from
 * APIConsts.RaldanorApiUrl with a bearer token taken from the request. It writes a UTF-8 JSON body
 * when there is one, logs the URI through LogService and reads the reply. Write calls return an
 * empty JObject on success and read calls return parsed JSON. Error replies that carry a body are
 * logged and rethrown as a plain Exception whose message is that body as JSON.
 */
using QuavaLia.Const;
using static QuavaLia.Const.Enums;
using QuavaLia.Service.Request;
using QuavaLia.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace QuavaLia.Service
{
    public class RaldanorPatientApiService
    {
        /// <summary>
        /// Posts the whole request object, token field included, as the body and returns the
        /// server's JSON reply; the type query value is the text EnumUtil gives for ServiceType.
        /// </summary>
        public JObject RegisterPatient(RaldanorPatientApiRequest.RaldanorApiRegisterPatientRequest request)
        {
            var http = WebRequest.Create(APIConsts.RaldanorApiUrl+"/ysarang/patients?type="+EnumUtil<RaldanorServiceType>.GetEnumDescription(request.ServiceType)) as HttpWebRequest;
            http.ContentType = "application/json";
            http.Method = "POST";

            // The token is used as given; an empty one still sends the header, as the word Bearer
            // with nothing after it.
            http.Headers.Add("Authorization", "Bearer " + request.AccessToken);

            // Serializing and then parsing into a JObject requires the request to serialize to a
            // JSON object; ToString then writes it out indented, and the byte count below covers
            // that exact text.
            var parsedContent = JObject.Parse(JsonConvert.SerializeObject(request));
            var bodyData = Encoding.UTF8.GetBytes(parsedContent.ToString());
            // ContentLength has to be set before GetRequestStream is called, and it must equal the
            // number of bytes written afterwards.
            http.ContentLength = bodyData.Length;

            //Stream 생성
            var stream = http.GetRequestStream();
            //Stream 에 데이터 입력 
            stream.Write(bodyData, 0, bodyData.Length);
            // Stream 닫아줌
            stream.Close();

            // The log line comes only after the body is sent, so a failure while opening the
            // request stream leaves no log line and is not caught by the handler below.
            LogService.Instance.WriteLog("Call API : " + http.RequestUri.AbsoluteUri);

            try
            {
                // HttpWebRequest throws WebException for any non-success status, so only success
                // replies reach this block.
                using (var response = http.GetResponse() as HttpWebResponse)
                {
                    var responseStream = new StreamReader(response.GetResponseStream());
                    try
                    {
                        // A reply that is not a JSON object makes JObject.Parse throw a parse
                        // exception, which is not a WebException and so is neither caught nor
                        // logged here.
                        return JObject.Parse(responseStream.ReadToEnd());
                    }
                    finally
                    {
                        responseStream.Close();
                    }
                }
            }
            // INTERNAL_SERVER_ERROR(500) 발생시 예외처리 
            catch (WebException ex)
            {
                // ex.Response is null for connection or timeout failures; those are logged and
                // rethrown as is.
                if (ex.Response == null) { LogService.Instance.WriteLog(ex.Message, ex); throw; }
                // Any error status, not only 500, arrives here with Response set; its body is read
                // in full before logging.
                string resultMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(resultMessage, ex);
                // Callers get the server's error JSON as the message text; if the body is not a
                // JSON object, JObject.Parse throws a parse exception instead.
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(resultMessage)));
            }
        }

        /// <summary>
        /// Sends the whole request as a PUT to the path for request.PatientId, with the same type
        /// query as registration; the reply body is never read.
        /// </summary>
        public JObject UpdatePatient(RaldanorPatientApiRequest.RaldanorApiUpdatePatientRequest request)
        {
            var http = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/patients/" + request.PatientId + "?type=" + EnumUtil<RaldanorServiceType>.GetEnumDescription(request.ServiceType)) as HttpWebRequest;
            http.ContentType = "application/json";
            http.Method = "PUT";

            http.Headers.Add("Authorization", "Bearer " + request.AccessToken);

            var parsedContent = JObject.Parse(JsonConvert.SerializeObject(request));
            var bodyData = Encoding.UTF8.GetBytes(parsedContent.ToString());
            http.ContentLength = bodyData.Length;

            //Stream 생성
            var stream = http.GetRequestStream();
            //Stream 에 데이터 입력 
            stream.Write(bodyData, 0, bodyData.Length);
            // Stream 닫아줌
            stream.Close();

            LogService.Instance.WriteLog("Call API : " + http.RequestUri.AbsoluteUri);

            try
            {
                using (var response = http.GetResponse() as HttpWebResponse)
                {
                    // Success returns an empty JObject whatever the server sent, so callers cannot
                    // read any fields from it.
                    return new JObject();
                }
            }
            // INTERNAL_SERVER_ERROR(500) 발생시 예외처리 
            catch (WebException ex)
            {
                if (ex.Response == null) { LogService.Instance.WriteLog(ex.Message, ex); throw; }
                string resultMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(resultMessage, ex);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(resultMessage)));
            }
        }

        /// <summary>
        /// Posts the whole request to the clinical-test path for request.PatientId; unlike the
        /// patient calls, it adds no type query.
        /// </summary>
        public JObject RegisterLabTestResult(RaldanorApiRegisterLabTestResultRequest request)
        {
            var http = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/patients/" + request.PatientId + "/clinical-test") as HttpWebRequest;
            http.ContentType = "application/json";
            http.Method = "POST";

            http.Headers.Add("Authorization", "Bearer " + request.AccessToken);

            var parsedContent = JObject.Parse(JsonConvert.SerializeObject(request));
            var bodyData = Encoding.UTF8.GetBytes(parsedContent.ToString());
            http.ContentLength = bodyData.Length;

            //Stream 생성
            var stream = http.GetRequestStream();
            //Stream 에 데이터 입력 
            stream.Write(bodyData, 0, bodyData.Length);
            // Stream 닫아줌
            stream.Close();

            LogService.Instance.WriteLog("Call API : " + http.RequestUri.AbsoluteUri);

            try
            {
                using (var response = http.GetResponse() as HttpWebResponse)
                {
                    return new JObject();
                }
            }
            // INTERNAL_SERVER_ERROR(500) 발생시 예외처리 
            catch (WebException ex)
            {
                if (ex.Response == null) { LogService.Instance.WriteLog(ex.Message, ex); throw; }
                string resultMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(resultMessage, ex);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(resultMessage)));
            }
        }

        /// <summary>
        /// Only request.MedicalRecord is sent as the body, not the wrapper with its token and
        /// PatientId. It must serialize to a JSON object, or parsing throws before the request is
        /// sent.
        /// </summary>
        public JObject RegisterMedicalRecord(RaldanorApiRegisterMedicalInformationRequest request)
        {
            var http = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/patients/" + request.PatientId + "/medical-information") as HttpWebRequest;
            http.ContentType = "application/json";
            http.Method = "POST";

            http.Headers.Add("Authorization", "Bearer " + request.AccessToken);

            var parsedContent = JObject.Parse(JsonConvert.SerializeObject(request.MedicalRecord));
            var bodyData = Encoding.UTF8.GetBytes(parsedContent.ToString());
            http.ContentLength = bodyData.Length;

            //Stream 생성
            var stream = http.GetRequestStream();
            //Stream 에 데이터 입력 
            stream.Write(bodyData, 0, bodyData.Length);
            // Stream 닫아줌
            stream.Close();

            LogService.Instance.WriteLog("Call API : " + http.RequestUri.AbsoluteUri);

            try
            {
                using (var response = http.GetResponse() as HttpWebResponse)
                {
                    return new JObject();
                }
            }
            // INTERNAL_SERVER_ERROR(500) 발생시 예외처리 
            catch (WebException ex)
            {
                if (ex.Response == null) { LogService.Instance.WriteLog(ex.Message, ex); throw; }
                string resultMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(resultMessage, ex);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(resultMessage)));
            }
        }

        /// <summary>
        /// A GET with no body: no request stream is opened, and the ContentType header is set but
        /// carries no content.
        /// </summary>
        public JObject GetRegistrationNumberOmittedPatient(RaldanorPatientApiRequest.RaldanorApiGetRegistrationNumberOmittedPatientRequest request)
        {
            var http = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/target-patients") as HttpWebRequest;
            http.ContentType = "application/json";
            http.Method = "GET";

            http.Headers.Add("Authorization", "Bearer " + request.AccessToken);

            LogService.Instance.WriteLog("Call API : " + http.RequestUri.AbsoluteUri);

            try
            {
                using (var response = http.GetResponse() as HttpWebResponse)
                {
                    var responseStream = new StreamReader(response.GetResponseStream());
                    try
                    {
                        // The endpoint replies with a JSON array, which is wrapped under an items
                        // key so that this method, like the others, returns a JObject; for
                        // example, [1,2] becomes {"items":[1,2]}.
                        var data = JArray.Parse(responseStream.ReadToEnd());

                        var responseJsonObj = new JObject();
                        responseJsonObj.Add("items", data);

                        return responseJsonObj;
                    }
                    finally
                    {
                        responseStream.Close();
                    }
                }
            }
            // INTERNAL_SERVER_ERROR(500) 발생시 예외처리 
            catch (WebException ex)
            {
                if (ex.Response == null) { LogService.Instance.WriteLog(ex.Message, ex); throw; }
                string resultMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(resultMessage, ex);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(resultMessage)));
            }
        }

        /// <summary>
        /// Posts PatientList as a bare JSON array to the same path the GET above reads from. The
        /// list must serialize to an array, so a null list makes JArray.Parse throw before anything
        /// is sent.
        /// </summary>
        public JObject BulkUpdatePatientRegistrationNumber(RaldanorPatientApiRequest.RaldanorApiBulkUpdateRegistrationNumberRequest request)
        {
            var http = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/target-patients") as HttpWebRequest;
            http.ContentType = "application/json";
            http.Method = "POST";

            http.Headers.Add("Authorization", "Bearer " + request.AccessToken);

            var parsedContent = JArray.Parse(JsonConvert.SerializeObject(request.PatientList));
            var bodyData = Encoding.UTF8.GetBytes(parsedContent.ToString());
            http.ContentLength = bodyData.Length;

            //Stream 생성
            var stream = http.GetRequestStream();
            //Stream 에 데이터 입력 
            stream.Write(bodyData, 0, bodyData.Length);
            // Stream 닫아줌
            stream.Close();

            LogService.Instance.WriteLog("Call API : " + http.RequestUri.AbsoluteUri);

            try
            {
                using (var response = http.GetResponse() as HttpWebResponse)
                {
                    return new JObject();
                }
            }
            // INTERNAL_SERVER_ERROR(500) 발생시 예외처리 
            catch (WebException ex)
            {
                if (ex.Response == null) { LogService.Instance.WriteLog(ex.Message, ex); throw; }
                string resultMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(resultMessage, ex);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(resultMessage)));
            }
        }

        /// <summary>
        /// Turns the reply into a bool: a success status gives true, 404 gives false, and every
        /// other failure ends in an exception, as in the other calls.
        /// </summary>
        public bool CheckPatientExists(RaldanorPatientApiRequest.RaldanorApiPatientExistsRequest request)
        {
            var http = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/patients/" + request.PatientId + "/exists?type=" + EnumUtil<RaldanorServiceType>.GetEnumDescription(request.ServiceType)) as HttpWebRequest;
            http.ContentType = "application/json";
            http.Method = "GET";

            http.Headers.Add("Authorization", "Bearer " + request.AccessToken);

            LogService.Instance.WriteLog("Call API : " + http.RequestUri.AbsoluteUri);

            try
            {
                using (var response = http.GetResponse() as HttpWebResponse)
                {
                    // The status is logged before returning true; the body is never read.
                    LogService.Instance.WriteLog(string.Format("Raldanor API Response. http status code : {0}({1})", response.StatusCode, (int)response.StatusCode));
                    return true;
                }
            }
            // INTERNAL_SERVER_ERROR(500) 발생시 예외처리 
            catch (WebException ex)
            {
                // ProtocolError means the server answered with an error status, so ex.Response is
                // an HttpWebResponse whose code can be tested.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    var resp = (HttpWebResponse)ex.Response;
                    LogService.Instance.WriteLog(string.Format("Raldanor API Response. http status code : {0} {1}", (int)resp.StatusCode, resp.StatusDescription));

                    // 404 means the patient is absent; it is the one error status this method
                    // treats as a normal answer.
                    if (resp.StatusCode == HttpStatusCode.NotFound) // status code 404
                    {
                        // The response is closed here because this path returns without reading
                        // the body or rethrowing.
                        resp.Close();
                        return false;
                    }
                }
                // Protocol errors other than 404 fall through to the shared handling, so they are
                // logged a second time, this time with their body.
                if (ex.Response == null) { LogService.Instance.WriteLog(ex.Message, ex); throw; }
                string resultMessage = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(resultMessage, ex);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(resultMessage)));
            }
        }

        /// <summary>
        /// Checks fields in a fixed order and stops at the first one that fails, logging which one
        /// it was. Bad fields give false rather than an exception, but a null request throws at the
        /// first access.
        /// </summary>
        public bool IsValid(RaldanorPatientApiRequest.RaldanorApiRegisterPatientRequest request)
        {
            LogService.Instance.WriteLog("Request Validation...");
            if (string.IsNullOrWhiteSpace(request.AccessToken))
            {
                LogService.Instance.WriteLog("AccessToken cannot be empty.");
                return false;
            }
            if (string.IsNullOrWhiteSpace(request.Birthday))
            {
                LogService.Instance.WriteLog("Birthday cannot be empty.");
                return false;
            }
            if (string.IsNullOrWhiteSpace(request.Gender))
            {
                LogService.Instance.WriteLog("Gender cannot be empty.");
                return false;
            }
            if (string.IsNullOrWhiteSpace(request.MobilePhoneNo))
            {
                LogService.Instance.WriteLog("MobilePhoneNo cannot be empty.");
                return false;
            }
            if (string.IsNullOrWhiteSpace(request.Name))
            {
                LogService.Instance.WriteLog("Name cannot be empty.");
                return false;
            }
            // Hira registrations need a registration number, while Raldanor ones must have none at
            // all: null is allowed there, but an empty string is not.
            if (request.ServiceType == RaldanorServiceType.Hira && string.IsNullOrWhiteSpace(request.RegistrationNumber))
            {
                LogService.Instance.WriteLog("RegistrationNumber cannot be empty.");
                return false;
            }
            if (request.ServiceType == RaldanorServiceType.Raldanor && request.RegistrationNumber != null)
            {
                LogService.Instance.WriteLog("RegistrationNumber must be null.");
                return false;
            }
            // ServiceType values other than Hira and Raldanor pass without any registration number
            // check.
            return true;
        }
    }
}
