/*
 * Posts a GroupLoadParam built from the user id, with the headers from
 * PelvodorIotHttpURL.GetHEADERDATA, to the LOAD_DATA address, and decodes the JSON reply into an
 * ApiResponse of groups. Any exception, whether from sending or decoding, is caught and returned
 * as a response with result -1, its message and the exception, so LoadData itself does not throw.
 */
using RenmeRen.bean;
using RenmeRen.bean.request;
using Flurl.Http;
using System;
using System.Collections.Generic;

namespace RenmeRen
{
    /// <summary>
    /// Loads the user's groups, each with its deviceList and hwList.
    /// </summary>
    public class UserDataApi
    {
        /**
         * 加载用户数据
         */
        public static async System.Threading.Tasks.Task<ApiResponse<List<Group>>> LoadData(int uid)
        {
            ApiResponse<List<Group>> response = null;
            try
            {
                response = await PelvodorIotHttpURL.LOAD_DATA.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(new GroupLoadParam(uid))
                            .ReceiveJson<ApiResponse<List<Group>>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<List<Group>>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }
    }
}
