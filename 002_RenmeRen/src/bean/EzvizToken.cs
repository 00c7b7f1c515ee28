/*
 * An access token with its expiry time as a long; no logic.
 */
namespace RenmeRen.bean
{ 
    public class EzvizToken
    {
        public string accessToken;
        public long expireTime;
    }
}
