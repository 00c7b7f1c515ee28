/*
 * Signs a user in by posting the login data as JSON with freshly signed headers. Any thrown
 * failure is turned into a response whose result is -1.
 */
using Flurl.Http;
using RenmeRen.bean;
using System;
namespace RenmeRen
{
    public class AccountApi
    {
        /**
         * 登录
         */
        public static async System.Threading.Tasks.Task<ApiResponse<User>> LoginAsync(UserLogin data)
        {
            ApiResponse<User> response = null;
            try
            {
                response = await PelvodorIotHttpURL.LOGIN.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<User>>();
            }
            catch (Exception e)
            {
                // Network, HTTP-status and JSON-parsing errors all end here, and the exception and
                // its message are kept for the caller.
                response = new ApiResponse<User>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }
    }
}
