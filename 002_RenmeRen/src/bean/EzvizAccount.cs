/*
 * Ezviz account credentials and token state tied to a group, plus GidGet, a body holding a single
 * group id. gid is a long here but an int in GidGet and AddEzviz.
 */
namespace RenmeRen.bean
{
    public class EzvizAccount
    {
        public string secret { get; set; }

        public string accessToken { get; set; }

        public long id { get; set; }

        public long gid { get; set; }

        public string platform { get; set; }

        public string appid { get; set; }

        public string openid { get; set; }

        public string token { get; set; }

        public string expireDateTime { get; set; }

        public long expire { get; set; }

        public string alias { get; set; }
    }

    public class GidGet
    {
        public int gid { get; set; }
    }
}
