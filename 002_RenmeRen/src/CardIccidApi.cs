/*
 * Fetches SIM card information by posting the given identifier as JSON with signed headers,
 * turning any thrown failure into a result of -1.
 */
using RenmeRen.bean;
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using Flurl.Http;
namespace RenmeRen
{
    public static class CardIccidApi
    {
        public static async Task<ApiResponse<IccidMode>> GetCarInfo(object Iccid)
        {
            ApiResponse<IccidMode> response;
            try{
                 // Iccid is typed object, so whatever shape the caller passes is serialized as the
                 // JSON body.
                 response = await PelvodorIotHttpURL.GET_CARDICCID.WithHeaders(PelvodorIotHttpURL.GetHEADERDATA(), true).PostJsonAsync(Iccid).ReceiveJson<ApiResponse<IccidMode>>();
            }
            catch (Exception e){
                 response = new ApiResponse<IccidMode>();
                 response.message = e.Message;
                 response.e = e;
                 response.result = -1;
            }
            return response;
        }

    }
}
