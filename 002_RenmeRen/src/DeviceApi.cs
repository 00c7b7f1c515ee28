/*
 * Wraps device calls to the IoT backend. Each method posts its argument as JSON to one URL
 * constant on PelvodorIotHttpURL, with the headers from GetHEADERDATA(), and deserializes the
 * reply into an ApiResponse. The one exception is the Ezviz token call at the end. No exception
 * raised during a request leaves a method: network errors, error status codes that Flurl raises as
 * exceptions, and unreadable JSON all come back as a built response with result -1, the exception
 * message and the exception itself. Callers must check result rather than rely on try/catch. The
 * methods share no state and can be called in any order.
 */
using RenmeRen.bean;
using RenmeRen.bean.request;
using Flurl.Http;
using System;
using System.Threading.Tasks;

namespace RenmeRen
{
    public static class DeviceApi
    {
        /**
         * 添加设备
         */
        public static async Task<ApiResponse<Object>> AddDeviceAsync(Object data)
        {
            // The null start value never reaches the caller. The try block replaces it with the
            // server's reply, or the catch block replaces it with a failure object.
            ApiResponse<Object> response = null;
            try
            {
                // GetHEADERDATA() is called again for every request, so header values are read at
                // call time and not cached by this class.
                response = await PelvodorIotHttpURL.ADD_DEVICE.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<Object>>();
            }
            catch (Exception e)
            {
                // -1 marks any local failure. message carries the exception text, and e keeps the
                // full exception for logging or inspection.
                response = new ApiResponse<Object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
         * 修改设备
         */
        public static async Task<ApiResponse<Object>> UpdateDeviceAsync(Object data)
        {
            ApiResponse<Object> response = null;
            try
            {
                // Same flow as AddDeviceAsync but sent to UPDATE_DEVICE. The server reply is
                // returned unchanged.
                response = await PelvodorIotHttpURL.UPDATE_DEVICE.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<Object>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<Object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
           * 删除设备数据
           */
        public static async Task<ApiResponse> DeleteDeviceAsync(Object data)
        {
            ApiResponse response = null;
            try
            {
                // Delete reads the reply as the non-generic ApiResponse, so only the status fields
                // are deserialized and no payload is typed.
                response = await PelvodorIotHttpURL.DELETE_DEVICE.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                response = new ApiResponse();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
        *发送指令 指定cmd key val 
        */
        public static async Task<ApiResponse<Object>> SendCommand(SendCmdParams cmdParams)
        {
            ApiResponse<Object> response = null;
            try
            {
                // This overload is chosen only when the argument's static type is SendCmdParams,
                // and it posts to SEND_COMMAND_V1. For example, the same object held in an Object
                // variable selects the overload below, which uses SEND_COMMAND instead.
                response = await PelvodorIotHttpURL.SEND_COMMAND_V1.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())               
                            .PostJsonAsync(cmdParams)
                            .ReceiveJson<ApiResponse<Object>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<Object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }
        /**
        *发送指令 自定义键值对
        */
        public static async Task<ApiResponse<Object>> SendCommand(Object cmdParams)
        {
            ApiResponse<Object> response = null;
            try
            {
                // Any argument not statically typed SendCmdParams lands here, including a
                // ControlParams passed as Object. It posts to SEND_COMMAND, the same endpoint
                // Control uses.
                response = await PelvodorIotHttpURL.SEND_COMMAND.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(cmdParams)
                            .ReceiveJson<ApiResponse<Object>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<Object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }
        /**
        *发送指令 自定义键值对
        */
        public static async Task<ApiResponse<Object>> SendCustomedCommand(Object cmdParams)
        {
            ApiResponse<Object> response = null;
            try
            {
                // SENDCOUST_COMMAND is a separate endpoint from SEND_COMMAND, even though both
                // methods accept any object as the body.
                response = await PelvodorIotHttpURL.SENDCOUST_COMMAND.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(cmdParams)
                            .ReceiveJson<ApiResponse<Object>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<Object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
        * 布撤防
        */
        public static async Task<ApiResponse<Object>> Control(ControlParams cmdParams)
        {
            ApiResponse<Object> response = null;
            try
            {
                // Control shares SEND_COMMAND with the Object overload of SendCommand. The two
                // differ only in the declared type of the body they serialize.
                response = await PelvodorIotHttpURL.SEND_COMMAND.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(cmdParams)
                            .ReceiveJson<ApiResponse<Object>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<Object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
       * 获取萤石token
       */
        public static async Task<ApiResponse<EzvizToken>> GetEzvizAccessToken()
        {
            ApiResponse<EzvizToken> response = null;
            try
            {
                // Unlike the other calls, this one sends none of the GetHEADERDATA() headers and
                // posts a plain string body instead of JSON. The reply is still parsed as JSON
                // into ApiResponse<EzvizToken>.
                response = await PelvodorIotHttpURL.GET_EZVIZ_TOKEN.PostStringAsync("")
                            .ReceiveJson<ApiResponse<EzvizToken>>();
            }
            catch (Exception e)
            {
                // Failure handling matches the other methods, so a failed token fetch shows up as
                // result -1 and not as a thrown exception.
                response = new ApiResponse<EzvizToken>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

    }
}
