/*
 * Sends hardware create, update, delete and reorder requests to the IoT backend. Each is a single
 * JSON POST, with the GetHEADERDATA() headers, to its own PelvodorIotHttpURL constant. Replies are
 * deserialized into ApiResponse. Any exception, whether from the network, an error status or
 * parsing, is returned as a response with result -1, the message and the exception instead of
 * being thrown.
 */
using RenmeRen.bean;
using RenmeRen.Model;
using Flurl.Http;
using System;

namespace RenmeRen
{
    public class HardwareApi
    {
        /**
         * 修改硬件排序
         */
        public static async System.Threading.Tasks.Task<ApiResponse<object>> HwSortAsync(HwSortModel data)
        {
            ApiResponse<object> response = null;
            try
            {
                // Only this method takes a typed HwSortModel. The others accept any object, so
                // their body shape is not checked at compile time.
                response = await PelvodorIotHttpURL.SORT_HARDWARE.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                // -1 here means the request or the parsing failed locally, and e holds the cause.
                response = new ApiResponse<object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }
        /**
          * 添加硬件
          */
        public static async System.Threading.Tasks.Task<ApiResponse<object>> AddHardwareAsync(Object data)
        {
            ApiResponse<object> response = null;
            try
            {
                response = await PelvodorIotHttpURL.ADD_HARDWARE.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
         * 修改硬件
         */
        public static async System.Threading.Tasks.Task<ApiResponse<object>> UpdateHardwareAsync(Object data)
        {
            ApiResponse<object> response = null;
            try
            {
                // Update follows the same path as add and differs only in the UPDATE_HARDWARE
                // endpoint.
                response = await PelvodorIotHttpURL.UPDATE_HARDWARE.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<object>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
          * 删除硬件
          */
        public static async System.Threading.Tasks.Task<ApiResponse> DeleteHardwareAsync(Object data)
        {
            ApiResponse response = null;
            try
            {
                // Delete returns the non-generic ApiResponse, so the caller gets the status fields
                // but no typed payload.
                response = await PelvodorIotHttpURL.DELETE_HARDWARE.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                // Failures are reported the same way as in the other methods: result -1 plus the
                // message and the exception.
                response = new ApiResponse();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }
    }
}
