/*
 * Sends two JSON POST checks about a hospital to the clinic admin API and returns the parsed JSON
 * reply. Each method serializes its request object with Json.NET, writes the UTF-8 bytes to the
 * request stream and logs the URL, then reads the response. The body has to be fully written
 * before GetResponse is called. Errors that carry a server response are logged and turned into a
 * plain Exception whose message is the server's JSON, re-serialized. Transport failures without a
 * response are logged and rethrown unchanged. No state is kept between calls.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

using QuavaLia.Const;
using QuavaLia.Service.Request;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuavaLia.Service
{
    public class RaldanorClinicAdminApiService
    {
        /// <summary>
        /// Unauthenticated POST of the serialized request to the clinic admin API. The error
        /// handling matches the other API services.
        /// </summary>
        public JObject CheckHospitalId(RaldanorApiCheckHospitalIdRequest request)
        {
            // No Authorization header is added here, so these calls carry no bearer token.
            var webRequest = WebRequest.Create(APIConsts.RaldanorClinicAdminApiUrl + "/hospitals/check/id") as HttpWebRequest;
            webRequest.ContentType = "application/json";
            webRequest.Method = "POST";
            // Serializing and then parsing turns the request's public properties into JSON fields,
            // with names as Json.NET assigns them.
            var obj = JObject.Parse(JsonConvert.SerializeObject(request));
            // ContentLength must equal the UTF-8 byte count, not the string length, because
            // multibyte characters take more than one byte.
            var data = Encoding.UTF8.GetBytes($"{obj}");
            webRequest.ContentLength = data.Length;

            // Writing exactly ContentLength bytes and closing the stream completes the body.
            // GetResponse below then waits for the reply.
            var newStream = webRequest.GetRequestStream();
            newStream.Write(data, 0, data.Length);
            newStream.Close();

            LogService.Instance.WriteLog("Call API : " + webRequest.RequestUri.AbsoluteUri);
            try
            {
                // An error status makes GetResponse throw a WebException, so only successful
                // replies reach this parse. An empty or non-object body makes JObject.Parse throw,
                // and that exception is not caught here.
                using (var response = webRequest.GetResponse() as HttpWebResponse)
                {
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        return JObject.Parse(streamReader.ReadToEnd());
                    }
                }
            }
            catch (WebException webException)
            {
                // Response is null for failures such as DNS or connection errors, where there is
                // no body to read.
                if (webException.Response == null)
                {
                    LogService.Instance.WriteLog(webException.Message, webException);
                    throw;
                }
                // The raw error text is logged before it is parsed, so it reaches the log even
                // when it is not JSON.
                var errorString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(errorString, webException);
                // Callers can parse Exception.Message back into a JObject. An error body that is
                // not JSON makes JObject.Parse throw here instead.
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(errorString)));
            }
        }

        /// <summary>
        /// Same flow as CheckHospitalId, but posting to the status endpoint.
        /// </summary>
        public JObject CheckHospitalStatus(RaldanorApiCheckHospitalStatusRequest request)
        {
            // Only this URL and the request type differ from CheckHospitalId.
            var webRequest = WebRequest.Create(APIConsts.RaldanorClinicAdminApiUrl + "/hospitals/check/status/ykiho") as HttpWebRequest;
            webRequest.ContentType = "application/json";
            webRequest.Method = "POST";
            var obj = JObject.Parse(JsonConvert.SerializeObject(request));
            var data = Encoding.UTF8.GetBytes($"{obj}");
            webRequest.ContentLength = data.Length;

            var newStream = webRequest.GetRequestStream();
            newStream.Write(data, 0, data.Length);
            newStream.Close();

            LogService.Instance.WriteLog("Call API : " + webRequest.RequestUri.AbsoluteUri);
            try
            {
                using (var response = webRequest.GetResponse() as HttpWebResponse)
                {
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        return JObject.Parse(streamReader.ReadToEnd());
                    }
                }
            }
            catch (WebException webException)
            {
                if (webException.Response == null)
                {
                    LogService.Instance.WriteLog(webException.Message, webException);
                    throw;
                }
                var errorString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(errorString, webException);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(errorString)));
            }
        }
    }
}
