/*
 * Sends a synchronous UTF-8 POST with the given content type and returns the response body as
 * text, blocking the calling thread until the server answers or the request fails.
 */
using System;
using System.Net;
using System.Text;

namespace DeskInfo.App.Commons.Helpers
{
    public static class HttpHelper
    {
        /// <summary>
        /// 동기 POST, 응답 본문을 돌려준다. 실패하면 null (writeErrorLog 이면 오류를 서버에 보고)
        /// </summary>
        public static string Post(string url, string body, string contentType, bool writeErrorLog)
        {
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.ContentType] = contentType;
                    return client.UploadString(url, "POST", body);
                }
            }
            catch (Exception ex)
            {
                // Any failure turns into null after logging, so callers must test for null rather
                // than catch. WebClient raises non-success HTTP statuses as exceptions, so those
                // fail too.
                LogHelper.Log($"POST 실패 {url} : {ex.Message}");
                if (writeErrorLog) LogHelper.ErrorLog(ex, url);
                return null;
            }
        }
    }
}
