/*
 * Sends one blocking JSON POST. Success, an HTTP error status and any exception all fold into a
 * bool, plus text in res.
 */
using System;
using System.Net.Http;
using System.Text;

namespace CommonService.Utils.Common
{
    public class NetUtils
    {
        /// <summary>
        /// Posts json to url. Returns true with the reply body in res, or false with the error
        /// text in res. An empty contentType sends application/json.
        /// </summary>
        public static bool PostTrans_Json(string url, string json, ref string res, string contentType, int timeoutMs)
        {
            try
            {
                // A new HttpClient is created and disposed on each call. A timeoutMs of zero or
                // less makes the Timeout setter throw; the catch below turns that into false with
                // the exception message.
                using (HttpClient client = new HttpClient() { Timeout = TimeSpan.FromMilliseconds(timeoutMs) })
                {
                    StringContent content = new StringContent(json, Encoding.UTF8);
                    content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(string.IsNullOrEmpty(contentType) ? "application/json; charset=utf-8" : contentType);
                    // GetResult blocks the calling thread until the reply arrives. A timeout or a
                    // failed connection surfaces as an exception, which goes to the catch.
                    HttpResponseMessage response = client.PostAsync(url, content).GetAwaiter().GetResult();
                    res = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        // For a failing status the body is kept after the code and reason, for
                        // example "500 Internal Server Error " followed by the body.
                        res = (int)response.StatusCode + " " + response.ReasonPhrase + " " + res;
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                res = ex.Message;
                return false;
            }
        }
    }
}
