/*
 * Probes a URL with a HEAD request and returns the HTTP status code, error statuses included, or
 * -1 when no HTTP response arrives.
 */
using System;
using System.Net;

namespace BA.Tools
{
    class NetworkInfo
    {
        public static int GetUrlStatus(string url)
        {
            try
            {
                // A non-HTTP URL makes the cast yield null, and the exception that follows is
                // caught below as -1.
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Method = "HEAD";
                // A timeout raises WebException with no response, which also ends in -1.
                request.Timeout = 5000;
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    return (int)response.StatusCode;
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                // Error statuses such as 404 arrive as a WebException carrying the response. Their
                // code is logged and returned rather than -1, and the response is disposed.
                using (var httpResponse = (HttpWebResponse)ex.Response)
                {
                    var code = (int)httpResponse.StatusCode;
                    EvvaTra.TrackDebug($"GetUrlStatus({url}): HTTP {code} - {ex.Message}");
                    return code;
                }
            }
            catch (Exception ex)
            {
                EvvaTra.TrackDebug($"GetUrlStatus({url}): {ex.GetType().Name} - {ex.Message}");
                return -1;
            }
        }
    }
}
