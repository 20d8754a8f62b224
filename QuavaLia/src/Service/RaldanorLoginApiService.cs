/*
 * Obtains and renews user tokens from the service's API with two JSON POSTs that carry no bearer
 * header. GetUserToken sends the hospital, user and agent version, and RefreshUserToken sends a
 * refresh token. Both return the parsed JSON reply untouched, so callers read the token fields
 * from it. Each writes the UTF-8 body before calling GetResponse and logs only the URL. On an HTTP
 * error the server's JSON body is rethrown as an Exception message. When no response came back,
 * the WebException itself is rethrown.
 */
using QuavaLia.Const;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace QuavaLia.Service
{
    public class RaldanorLoginApiService
    {
        /// <summary>
        /// Sends userId, hospitalId and agentVersion as camel-named JSON fields. Returns the
        /// service's token response.
        /// </summary>
        public JObject GetUserToken(string hospitalId, string userId, string agentVersion)
        {
            HttpWebRequest webRequest = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/login") as HttpWebRequest;
            webRequest.ContentType = "application/json";
            webRequest.Method = "POST";

            // The anonymous type's property names become the JSON keys exactly as written. A null
            // argument is still sent, as a JSON null.
            JObject obj = JObject.FromObject(new
            {
                userId,
                hospitalId,
                agentVersion,
            });
            // ToString gives indented JSON. The extra whitespace bytes are counted in
            // ContentLength along with the rest.
            var data = Encoding.UTF8.GetBytes(obj.ToString());
            webRequest.ContentLength = data.Length;

            // The body must be written and closed before GetResponse, which sends the request and
            // waits for the reply.
            var newStream = webRequest.GetRequestStream();
            newStream.Write(data, 0, data.Length);
            newStream.Close();

            LogService.Instance.WriteLog("Call API : " + webRequest.RequestUri.AbsoluteUri);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        return JObject.Parse(streamReader.ReadToEnd());
                    }
                }
            }
            catch (WebException webException)
            {
                // There is no response to read after a DNS or connection failure, so the original
                // WebException is rethrown.
                if (webException.Response == null)
                {
                    LogService.Instance.WriteLog(webException.Message, webException);
                    throw;
                }
                string errorString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(errorString, webException);
                // The message is the server's error JSON, compacted. A body that is not JSON makes
                // JObject.Parse throw here instead.
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(errorString)));
            }
        }

        /// <summary>
        /// Trades a refresh token for new tokens and returns the service's response unchanged.
        /// </summary>
        public JObject RefreshUserToken(string userRefreshToken)
        {
            HttpWebRequest webRequest = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/refresh-token") as HttpWebRequest;
            webRequest.ContentType = "application/json";
            webRequest.Method = "POST";

            // The parameter is renamed, so the body is {"refreshToken": "<value>"}.
            JObject obj = JObject.FromObject(new
            {
                refreshToken = userRefreshToken,
            });
            var data = Encoding.UTF8.GetBytes(obj.ToString());
            webRequest.ContentLength = data.Length;

            var newStream = webRequest.GetRequestStream();
            newStream.Write(data, 0, data.Length);
            newStream.Close();

            // Only the URL is logged. The refresh token in the body stays out of the log.
            LogService.Instance.WriteLog("Call API : " + webRequest.RequestUri.AbsoluteUri);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        // The new tokens come back in the reply as the server sends them. No
                        // fields are checked or extracted here.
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
                string errorString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(errorString, webException);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(errorString)));
            }
        }
    }
}
