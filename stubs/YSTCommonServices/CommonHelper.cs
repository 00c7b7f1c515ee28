// Stand-in for CommonMethod.CommonHelper of the outside YSTCommonServices library: sends data to the
// clock controller's second server by path. Only the called member.
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using YSTCommonServices.CommonMethod;

namespace CommonMethod
{
    public static class CommonHelper
    {
        /// <summary>
        /// Posts data as JSON to path on the server of the last post, with its token and ccid,
        /// and returns the answer's body ("" when the call fails).
        /// </summary>
        public static string SendAndRecv(string path, object data)
        {
            string body = "";
            var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            return CommonHttp.Post(CommonHttp.Server + path, content, ref body, CommonHttp.Token, CommonHttp.Ccid, null) ? body : "";
        }
    }
}
