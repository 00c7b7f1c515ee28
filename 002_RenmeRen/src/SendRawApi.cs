using RenmeRen.bean;
using Flurl.Http;
using System;

namespace RenmeRen
{
    /// <summary>
    /// Raw frames to a device. data in the reply is the device's answer in base64; result 2003
    /// means the device did not answer in time.
    /// </summary>
    public class SendRawApi
    {
        /**
         * 发送原始数据
         */
        public static async System.Threading.Tasks.Task<ApiResponse<string>> SendRawAsync(Object data)
        {
            ApiResponse<string> response = null;
            try
            {
                response = await PelvodorIotHttpURL.SEND_RAW.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<string>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<string>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }
    }
}
