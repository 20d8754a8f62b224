/*
 * Calls three endpoints of the Raldanor HTTP API, each with a Bearer access token, and hands back
 * Json.NET objects. The first two are GET calls: one lists the insurance codes claimable for a
 * patient on a base date, the other lists every insurance code on a base date. The third POSTs the
 * chosen codes into a patient's register. Every call logs its URI before sending and handles
 * failure the same way. HttpWebRequest raises a WebException for an error status. If that
 * exception carries a response, its body is logged and rethrown as a plain Exception whose message
 * is that body's JSON, serialized again.
 */
using QuavaLia.Const;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;
using QuavaLia.Service.Request;

namespace QuavaLia.Service
{
    public class RaldanorClaimApiService
    {
        /// <summary>
        /// 청구 가능한 항목 조회
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public JObject GetClaimableCgCode(RaldanorApiGetClaimableCodeRequest request)
        {
            // BaseDate goes into the query string as yyyyMMdd, eight digits with no separators.
            HttpWebRequest webRequest = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/patients/" + request.PatientId + "/insurances?baseDate=" + request.BaseDate.ToString("yyyyMMdd")) as HttpWebRequest;
            webRequest.ContentType = "application/json";
            webRequest.Method = "GET";
            webRequest.Headers.Add("Authorization", "Bearer " + request.AccessToken);
            LogService.Instance.WriteLog("Call API : " + webRequest.RequestUri.AbsoluteUri);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The whole body must be a single JSON object. Any other top-level value
                        // makes JObject.Parse throw.
                        return JObject.Parse(streamReader.ReadToEnd());
                    }
                }
            }
            catch (WebException webException)
            {
                // Reading the error body needs a response. A connection failure without a
                // response is logged and rethrown as is.
                if (webException.Response == null) { LogService.Instance.WriteLog(webException.Message, webException); throw; }
                string errorString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(errorString, webException);
                // The error body must be JSON too. A non-JSON body makes JObject.Parse throw a
                // JsonReaderException in place of the wrapped Exception.
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(errorString)));
            }
        }

        public JObject GetWholeInsuranceCodeList(RaldanorApiGetWholeInsuranceCodeListRequest request)
        {
            // This query carries no patient id, so the result is the whole code list for the base
            // date.
            HttpWebRequest webRequest = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/insurances?baseDate=" + request.BaseDate.ToString("yyyyMMdd")) as HttpWebRequest;
            webRequest.ContentType = "application/json";
            webRequest.Method = "GET";
            webRequest.Headers.Add("Authorization", "Bearer " + request.AccessToken);
            LogService.Instance.WriteLog("Call API : " + webRequest.RequestUri.AbsoluteUri);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // This endpoint answers with a top-level JSON array. It is wrapped under
                        // an "items" key so callers get a JObject, as with the other calls.
                        var items = JArray.Parse(streamReader.ReadToEnd());
                        var result = new JObject();
                        result.Add("items", items);
                        return result;
                    }
                }
            }
            catch (WebException webException)
            {
                if (webException.Response == null) { LogService.Instance.WriteLog(webException.Message, webException); throw; }
                string errorString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(errorString, webException);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(errorString)));
            }
        }

        /// <summary>
        /// 환자 명부에 선택된 보험코드 등록
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public JObject RegisterOrderedInsuranceCode(RaldanorApiRegisterOrderedInsuranceCodeRequest request)
        {
            HttpWebRequest webRequest = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/patients/" + request.PatientId + "/insurances") as HttpWebRequest;
            webRequest.ContentType = "application/json";
            webRequest.Method = "POST";
            webRequest.Headers.Add("Authorization", "Bearer " + request.AccessToken);

            // The body is the request object serialized by Json.NET. It therefore holds whatever
            // properties Json.NET writes for that type, not only the codes.
            JObject obj = JObject.Parse(JsonConvert.SerializeObject(request));
            var data = Encoding.UTF8.GetBytes(obj.ToString());
            // ContentLength must be set before GetRequestStream is opened. The body is fully
            // written and closed before GetResponse sends the request.
            webRequest.ContentLength = data.Length;
            var newStream = webRequest.GetRequestStream();
            newStream.Write(data, 0, data.Length);
            newStream.Close();

            LogService.Instance.WriteLog("Call API : " + webRequest.RequestUri.AbsoluteUri);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse){
                    // Success is signalled by reaching this line. The response body is not read,
                    // and an empty JObject is returned.
                    return new JObject();
                }
            }
            catch (WebException webException)
            {
                if (webException.Response == null) { LogService.Instance.WriteLog(webException.Message, webException); throw; }
                string errorString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(errorString, webException);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(errorString)));
            }
        }
    }
}
