/*
 * Reads and deletes device history on the IoT backend: trigger history, arm/disarm control
 * history, current data, and deletion of control history. Each method posts the caller's object as
 * JSON with the GetHEADERDATA() headers and deserializes the reply into ApiResponse. The history
 * calls parse into typed lists, while the others keep an Object payload. Exceptions are caught and
 * turned into a response with result -1, the message and the exception in e, so callers check
 * result instead of catching.
 */
using RenmeRen.bean;
using System;
using Flurl.Http;
using System.Collections.Generic;

namespace RenmeRen
{
    public class HistoryApi
    {
        /**
         * 获取触发历史
         */
        public static async System.Threading.Tasks.Task<ApiResponse<List<TriggerHistory>>> GetTriggerHistoryAsync(Object data)
        {
            ApiResponse<List<TriggerHistory>> response = null;
            try
            {
                // The data object is sent unmodified, so the caller must set any filter fields the
                // server needs before calling.
                response = await PelvodorIotHttpURL.TRIGGER_HISTORY.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<List<TriggerHistory>>>();
            }
            catch (Exception e)
            {
                // A failure response attaches no list, so check result before iterating.
                response = new ApiResponse<List<TriggerHistory>>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
       * 获取布撤防历史
       */
        public static async System.Threading.Tasks.Task<ApiResponse<List<ControlHistory>>> GetControlHistoryAsync(Object data)
        {
            ApiResponse<List<ControlHistory>> response = null;
            try
            {
                // Same flow as the trigger history call, but the reply is parsed into
                // ControlHistory items from CONTROL_HISTORY.
                response = await PelvodorIotHttpURL.CONTROL_HISTORY.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<List<ControlHistory>>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<List<ControlHistory>>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
        * 获取当前数据
        */
        public static async System.Threading.Tasks.Task<ApiResponse<Object>> GetdataHistoryAsync(Object data)
        {
            ApiResponse<Object> response = null;
            try
            {
                // The current data is read as Object, which leaves its structure for the caller to
                // interpret.
                response = await PelvodorIotHttpURL.DATA_HISTORY_NOW.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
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
         * 删除布撤防触发历史
         */
        public static async System.Threading.Tasks.Task<ApiResponse<Object>> DeleteControlHistoryAsync(Object data)
        {
            ApiResponse<Object> response = null;
            try
            {
                // This deletion still returns the generic ApiResponse<Object>, unlike the delete
                // calls for devices, groups and hardware, which use the plain ApiResponse.
                response = await PelvodorIotHttpURL.DELETE_CONTROL_HISTORY.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse<Object>>();
            }
            catch (Exception e)
            {
                // A failed deletion is reported as result -1 and does not throw.
                response = new ApiResponse<Object>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }
    }
}
