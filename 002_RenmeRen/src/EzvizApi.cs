/*
 * Manages Ezviz accounts through the IoT backend and makes one separate token request. Each method
 * posts once and turns any exception into an error response instead of throwing. The account calls
 * send JSON with the GetHEADERDATA() headers, return ApiResponse and mark failure with result -1.
 * The token call posts form-encoded data without those headers and returns EzvizResponse, whose
 * failure marker is code -1 with msg. Callers must check the matching field for each response
 * shape.
 */
using RenmeRen.bean;
using Flurl.Http;
using System;
using System.Collections.Generic;

namespace RenmeRen
{
    public class EzvizApi
    {
        /**
        * 获取萤石账户列表
        */
        public static async System.Threading.Tasks.Task<ApiResponse<List<EzvizAccount>>> GetEzvizAppcountAsync(int gid)
        {
            ApiResponse<List<EzvizAccount>> response = null;
            try
            {
                // The int group id is wrapped in a GidGet, so the body is a JSON object with a gid
                // field and not a bare number.
                response = await PelvodorIotHttpURL.GET_EZVIZAPPCOUNT.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(new GidGet { gid = gid })
                            .ReceiveJson<ApiResponse<List<EzvizAccount>>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<List<EzvizAccount>>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
        * 获取萤石access_token
        */
        public static async System.Threading.Tasks.Task<EzvizResponse<EzvizToken>> GetEzvizTokenAsync(Object data)
        {
            EzvizResponse<EzvizToken> response = null;
            try
            {
                // Form encoding turns the properties of data into key=value pairs. The shared
                // backend headers are not sent on this request.
                response = await PelvodorIotHttpURL.GET_EZVIZTOKEN.WithHeaders(new { content_type= "application/x-www-form-urlencoded" })
                            .PostUrlEncodedAsync(data)
                            .ReceiveJson<EzvizResponse<EzvizToken>>();
            }
            catch (Exception e)
            {
                // EzvizResponse has a different shape from ApiResponse, so failures here fill msg
                // and code instead of message and result.
                response = new EzvizResponse<EzvizToken>();
                response.msg = e.Message;
                response.e = e;
                response.code = -1;
            }

            return response;
        }

        /**
          * 添加萤石账户
          */
        public static async System.Threading.Tasks.Task<ApiResponse<Object>> AddEzvizAccountAsync(Object data)
        {
            ApiResponse<Object> response = null;
            try
            {
                response = await PelvodorIotHttpURL.ADD_EZVIZAPPCOUNT.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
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
        * 删除萤石账户
        */
        public static async System.Threading.Tasks.Task<ApiResponse> DeleteEzvizAccountAsync(Object data)
        {
            ApiResponse response = null;
            try
            {
                // Delete reads only the non-generic ApiResponse, so any payload the server returns
                // is dropped.
                response = await PelvodorIotHttpURL.DELETE_EZVIZAPPCOUNT.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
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
    }
}
