/*
 * Manages groups and their membership on the IoT backend: listing members, creating, updating and
 * deleting groups, granting and removing view access, and changing the owner. Every method posts
 * one JSON body, with the headers from GetHEADERDATA(), to a URL constant on PelvodorIotHttpURL
 * and returns the deserialized ApiResponse. Any exception during the request or the parsing is
 * caught and returned as a response with result -1, the exception message and the exception in e,
 * so no method throws for request failures. Calls that return data use the generic ApiResponse,
 * and calls that only change state use the plain one.
 */
using RenmeRen.bean;
using System;
using Flurl.Http;
using System.Collections.Generic;
using RenmeRen.Model;

namespace RenmeRen
{
    public class GroupApi
    {
        /*
        * 获取群组成员
        */
        public static async System.Threading.Tasks.Task<ApiResponse<List<GroupAuth>>> GetGroupAuthAsync(int gid)
        {
            ApiResponse<List<GroupAuth>> response = null;
            try
            {
                // The gid is sent inside a GidGet object, and a successful reply is parsed into a
                // list of GroupAuth items. A failure response carries no list, so check result
                // before reading it.
                response = await PelvodorIotHttpURL.LIST_GROUP_MEMBERS.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(new GidGet { gid=gid })
                            .ReceiveJson<ApiResponse<List<GroupAuth>>>();
            }
            catch (Exception e)
            {
                response = new ApiResponse<List<GroupAuth>>();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }

        /**
          * 添加群组
          */
        public static async System.Threading.Tasks.Task<ApiResponse<Object>> AddGroupAsync(Object data)
        {
            ApiResponse<Object> response = null;
            try
            {
                // Add and update pass data through untouched, so its shape is whatever the caller
                // builds. Serialization errors surface as result -1, the same as network errors.
                response = await PelvodorIotHttpURL.ADD_GROUP.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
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
         * 更新群组
         */
        public static async System.Threading.Tasks.Task<ApiResponse<Object>> UpdateGroupAsync(Object data)
        {
            ApiResponse<Object> response = null;
            try
            {
                // Mirrors AddGroupAsync but targets UPDATE_GROUP. The server's reply object is
                // returned as is.
                response = await PelvodorIotHttpURL.UPDATE_GROUP.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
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
          * 删除群组
          */
        public static async System.Threading.Tasks.Task<ApiResponse> DeleteDeviceAsync(Object data)
        {
            ApiResponse response = null;
            try
            {
                // This method posts to DELETE_GROUP. The reply is read as the non-generic
                // ApiResponse, so only the status fields are kept.
                response = await PelvodorIotHttpURL.DELETE_GROUP.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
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
         * 添加群组用户（查看权限）
         */
        public static async System.Threading.Tasks.Task<ApiResponse> GroupAddAuth(Object data)
        {
            ApiResponse response = null;
            try
            {
                // GroupAddAuth and GroupDeleteAuth differ only in their endpoint, ADD_GROUP_AUTH
                // versus DELETE_GROUP_AUTH. Both return only status fields.
                response = await PelvodorIotHttpURL.ADD_GROUP_AUTH.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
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
         * 删除群组用户（查看权限）
         */
        public static async System.Threading.Tasks.Task<ApiResponse> GroupDeleteAuth(Object data)
        {
            ApiResponse response = null;
            try
            {
                response = await PelvodorIotHttpURL.DELETE_GROUP_AUTH.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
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
        * 修改群组群主
        */
        public static async System.Threading.Tasks.Task<ApiResponse> GroupAddOwner(Object data)
        {
            ApiResponse response = null;
            try
            {
                // This method posts to CHANGE_GROUP_OWNER. The body must identify both the group
                // and the new owner as the server expects, and nothing here checks it.
                response = await PelvodorIotHttpURL.CHANGE_GROUP_OWNER.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA())
                            .PostJsonAsync(data)
                            .ReceiveJson<ApiResponse>();
            }
            catch (Exception e)
            {
                // A failed owner change returns result -1 with the exception kept in e. No retry
                // is attempted.
                response = new ApiResponse();
                response.message = e.Message;
                response.e = e;
                response.result = -1;
            }

            return response;
        }
    }
}
