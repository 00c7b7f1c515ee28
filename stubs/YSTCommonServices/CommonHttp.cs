// Stand-in for YSTCommonServices.CommonMethod.CommonHttp of the outside YSTCommonServices library:
// the HTTP calls MainWindow.ClockController makes to the clock controller's second server. Only the called members.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace YSTCommonServices.CommonMethod
{
    public static class CommonHttp
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>Scheme, host and port of the last post; the calls that get only a path go there.</summary>
        internal static string Server = "";
        internal static string Token = "";
        internal static string Ccid = "";

        /// <summary>Posts the content to url with the ccid and token; the body goes into responseValue.</summary>
        public static bool do_RecvPost(string url, HttpContent content, ref string responseValue, string ccid, string token)
        {
            return Post(url, content, ref responseValue, token, ccid, null);
        }

        /// <summary>As do_RecvPost, with the device id as a header too.</summary>
        public static bool do_SendPost(string url, HttpContent content, ref string responseValue, string token, int devId, string ccid)
        {
            return Post(url, content, ref responseValue, token, ccid, devId);
        }

        /// <summary>
        /// Asks the server of the last post for the device's latest answer (path relative to it),
        /// trying up to three times; success says whether a call got through.
        /// </summary>
        public static string GetDataWithRetry(int devId, string cmd, string path, ref bool success)
        {
            string body = "";
            for (int i = 0; i < 3 && !success; i++)
            {
                var content = new StringContent(JsonConvert.SerializeObject(new { device_id = devId, cmd }), Encoding.UTF8, "application/json");
                success = Post(Server + path, content, ref body, Token, Ccid, devId);
            }
            return body;
        }

        internal static bool Post(string url, HttpContent content, ref string responseValue, string token, string ccid, int? devId)
        {
            try
            {
                var uri = new Uri(url);
                Server = uri.GetLeftPart(UriPartial.Authority) + "/";
                Token = token ?? "";
                Ccid = ccid ?? "";
                var request = new HttpRequestMessage(HttpMethod.Post, uri) { Content = content };
                request.Headers.Add("token", Token);
                request.Headers.Add("ccid", Ccid);
                if (devId != null)
                    request.Headers.Add("device_id", devId.ToString());
                var response = Task.Run(() => client.SendAsync(request)).GetAwaiter().GetResult();
                responseValue = Task.Run(() => response.Content.ReadAsStringAsync()).GetAwaiter().GetResult();
                return response.IsSuccessStatusCode;
            }
            catch (Exception e)
            {
                responseValue = e.Message;
                return false;
            }
        }
    }
}
