/*
 * Holds the IoT cloud API endpoint URLs as mutable static strings and builds the authentication
 * headers the API calls send. Most URLs are BASE_URL plus a fixed path, and setting SerUrl stores
 * a new base and rebuilds them through updateUrl; GET_EZVIZTOKEN and GET_Version are absolute and
 * ignore the base. GetHEADERDATA first refreshes the shared Unix timestamp, then hashes that
 * timestamp, a fixed literal, UID and PELVODOR_TOKEN into a SHA-1 hex signature, so the token and
 * UID must be set before signed calls. All of this state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace RenmeRen
{
    public class PelvodorIotHttpURL
    {
        /// <summary>
        /// Static field initializers run in textual order, so BASE_URL is set before the lines
        /// below read it. Assigning it directly later leaves every derived URL on the old host,
        /// while SerUrl changes the base and the URLs together.
        /// </summary>
        public static string BASE_URL = "https://api.iot-cloud.example";
        public static string LOGIN = BASE_URL + "/api/v1/sign_in";
        public static string SIGN_UP = BASE_URL + "/api/v1/sign_up";
        public static string USER_NAME_CHECK = BASE_URL + "/api/v1/check_user_name";
        public static string CHANGE_PASSWORD = BASE_URL + "/api/v1/change_password";
        public static string RESET_PASSWORD = BASE_URL + "/api/v1/reset_password";
        public static string ADD_DEVICE = BASE_URL + "/api/v1/add_device";
        public static string UPDATE_DEVICE = BASE_URL + "/api/v1/update_device";
        public static string GET_DEVICE = BASE_URL + "/api/v1/get_device";
        public static string DELETE_DEVICE = BASE_URL + "/api/v1/delete_device";
        public static string ADD_GROUP = BASE_URL + "/api/v1/add_group";
        public static string UPDATE_GROUP = BASE_URL + "/api/v1/update_group";
        public static string GET_GROUP = BASE_URL + "/api/v1/get_group";
        public static string DELETE_GROUP = BASE_URL + "/api/v1/delete_group";
        public static string ADD_GROUP_AUTH = BASE_URL + "/api/v1/group_auth_add";
        public static string DELETE_GROUP_AUTH = BASE_URL + "/api/v1/group_auth_delete";
        public static string CHANGE_GROUP_OWNER = BASE_URL + "/api/v1/group_change_owner";
        public static string LIST_GROUP_MEMBERS = BASE_URL + "/api/v1/group_user_list";
        public static string ADD_HARDWARE = BASE_URL + "/api/v1/add_hardware";
        public static string UPDATE_HARDWARE = BASE_URL + "/api/v1/update_hardware";
        public static string DELETE_HARDWARE = BASE_URL + "/api/v1/delete_hardware";
        public static string GET_HARDWARE = BASE_URL + "/api/v1/get_hardware";
        public static string SORT_HARDWARE = BASE_URL + "/api/v1/order_hardware";
        public static string LOAD_DATA = BASE_URL + "/api/v1/load";
        public static string SEND_COMMAND_V1 = BASE_URL + "/api/v1/send_cmd";
        public static string SEND_COMMAND = BASE_URL + "/api/v2/send_cmd";
        public static string SENDCOUST_COMMAND = BASE_URL + "/api/v1/send_customed_cmd";
        public static string GET_UNIT_LIST = BASE_URL + "/api/v1/unit_list";
        public static string SMS_CODE = BASE_URL + "/api/v1/get_sms_code";
        public static string LIST_DEVICE_TRIGGERS = BASE_URL + "/api/v1/trigger/list_by_devids";
        public static string LIST_TRIGGERS = BASE_URL + "/api/v1/trigger/list";
        public static string ADD_TRIGGER = BASE_URL + "/api/v1/trigger/add";
        public static string UPDATE_TRIGGER = BASE_URL + "/api/v1/trigger/update";
        public static string DELETE_TRIGGER = BASE_URL + "/api/v1/trigger/delete";
        public static string ACTION_ENABLE = BASE_URL + "/api/v1/trigger/action_enable";
        public static string LIST_ACTIONS = BASE_URL + "/api/v1/trigger/action/get";
        public static string ADD_ACTION = BASE_URL + "/api/v1/trigger/action/add";
        public static string UPDATE_ACTION = BASE_URL + "/api/v1/trigger/action/update";
        public static string DELETE_ACTION = BASE_URL + "/api/v1/trigger/action/delete";
        public static string TRIGGER_HISTORY = BASE_URL + "/api/v1/trigger/history";
        public static string ADD_TASK = BASE_URL + "/api/v1/task/add";
        public static string UPDATE_TASK = BASE_URL + "/api/v1/task/update";
        public static string DELETE_TASK = BASE_URL + "/api/v1/task/delete";
        public static string LIST_TASK = BASE_URL + "/api/v1/task/list";
        public static string GET_ADVERTISEMENT = BASE_URL + "/api/v1/ad";
        public static string GET_EZVIZ_TOKEN = BASE_URL + "/api/v1/ezviz/get_access_token";
        public static string GET_LATEST_APP_VERSION = BASE_URL + "/api/v1/app_version";
        public static string GET_EZVIZAPPCOUNT = BASE_URL + "/api/v1/camera/platform/list_account";
        public static string ADD_EZVIZAPPCOUNT = BASE_URL + "/api/v1/camera/platform/add_account";
        public static string DELETE_EZVIZAPPCOUNT = BASE_URL + "/api/v1/camera/platform/del_account";
        /// <summary>
        /// These two history paths sit outside /api and differ only in the order of "history" and
        /// "v1".
        /// </summary>
        public static string DATA_HISTORY = BASE_URL + "/history/v1/get";
        public static string DATA_HISTORY_NOW = BASE_URL + "/v1/history/get";
        public static string CONTROL_HISTORY = BASE_URL + "/api/v1/control/history";
        public static string DELETE_CONTROL_HISTORY = BASE_URL + "/api/v1/trigger/history/delete";
        public static string SEND_RAW = BASE_URL + "/api/v1/send_raw";
        /// <summary>
        /// Absolute host, not built from BASE_URL, so changing the base never moves it.
        /// </summary>
        public static string GET_EZVIZTOKEN = "https://open.ys7.com/api/lapp/token/get";
        public static string GET_CARDICCID = BASE_URL + "/api/v1/sim/get_info";

        public static string ADD_SCENE = BASE_URL + "/api/v1/scene/add";

        public static  string EDIT_SCENE = BASE_URL + "/api/v1/scene/edit";

        public static  string DELETE_SCENE = BASE_URL + "/api/v1/scene/delete";

        public static  string GET_SCENE = BASE_URL + "/api/v1/scene/list";

        public static  string ADD_SCENEACTION = BASE_URL + "/api/v1/scene/action/add";

        public static  string RUN_SCENE = BASE_URL + "/api/v1/scene/run";

        public static string DELETE_SCENEACTION = BASE_URL + "/api/v1/scene/action/delete";

        public static string GET_SCENEACTION = BASE_URL + "/api/v1/scene/action/list";
        /// <summary>
        /// Also absolute, and updateUrl reassigns it to the same literal.
        /// </summary>
        public static string GET_Version = "http://www.iot-cloud.example/apps/windows/app_version.php";
        public static string ADDUSER = BASE_URL + "/api/v1/admin/user/add";
        public static string UPDATEPASS = BASE_URL + "/api/v1/admin/user/reset_password";


        /// <summary>
        /// Recomputes every derived URL from the current BASE_URL. Each path here repeats the
        /// matching initializer above, so a path added or changed in one place must be mirrored in
        /// the other, or that URL would differ before and after a base change.
        /// </summary>
        public static void updateUrl() {

            LOGIN = BASE_URL + "/api/v1/sign_in";
            SIGN_UP = BASE_URL + "/api/v1/sign_up";
            USER_NAME_CHECK = BASE_URL + "/api/v1/check_user_name";
            CHANGE_PASSWORD = BASE_URL + "/api/v1/change_password";
            RESET_PASSWORD = BASE_URL + "/api/v1/reset_password";
            ADD_DEVICE = BASE_URL + "/api/v1/add_device";
            UPDATE_DEVICE = BASE_URL + "/api/v1/update_device";
            GET_DEVICE = BASE_URL + "/api/v1/get_device";
            DELETE_DEVICE = BASE_URL + "/api/v1/delete_device";
            ADD_GROUP = BASE_URL + "/api/v1/add_group";
            UPDATE_GROUP = BASE_URL + "/api/v1/update_group";
            GET_GROUP = BASE_URL + "/api/v1/get_group";
            DELETE_GROUP = BASE_URL + "/api/v1/delete_group";
            ADD_GROUP_AUTH = BASE_URL + "/api/v1/group_auth_add";
            DELETE_GROUP_AUTH = BASE_URL + "/api/v1/group_auth_delete";
            CHANGE_GROUP_OWNER = BASE_URL + "/api/v1/group_change_owner";
            LIST_GROUP_MEMBERS = BASE_URL + "/api/v1/group_user_list";
            ADD_HARDWARE = BASE_URL + "/api/v1/add_hardware";
            UPDATE_HARDWARE = BASE_URL + "/api/v1/update_hardware";
            DELETE_HARDWARE = BASE_URL + "/api/v1/delete_hardware";
            GET_HARDWARE = BASE_URL + "/api/v1/get_hardware";
            SORT_HARDWARE = BASE_URL + "/api/v1/order_hardware";
            LOAD_DATA = BASE_URL + "/api/v1/load";
            SEND_COMMAND_V1 = BASE_URL + "/api/v1/send_cmd";
            SEND_COMMAND = BASE_URL + "/api/v2/send_cmd";
            SENDCOUST_COMMAND = BASE_URL + "/api/v1/send_customed_cmd";
            GET_UNIT_LIST = BASE_URL + "/api/v1/unit_list";
            SMS_CODE = BASE_URL + "/api/v1/get_sms_code";
            LIST_DEVICE_TRIGGERS = BASE_URL + "/api/v1/trigger/list_by_devids";
            LIST_TRIGGERS = BASE_URL + "/api/v1/trigger/list";
            ADD_TRIGGER = BASE_URL + "/api/v1/trigger/add";
            UPDATE_TRIGGER = BASE_URL + "/api/v1/trigger/update";
            DELETE_TRIGGER = BASE_URL + "/api/v1/trigger/delete";
            ACTION_ENABLE = BASE_URL + "/api/v1/trigger/action_enable";
            LIST_ACTIONS = BASE_URL + "/api/v1/trigger/action/get";
            ADD_ACTION = BASE_URL + "/api/v1/trigger/action/add";
            UPDATE_ACTION = BASE_URL + "/api/v1/trigger/action/update";
            DELETE_ACTION = BASE_URL + "/api/v1/trigger/action/delete";
            TRIGGER_HISTORY = BASE_URL + "/api/v1/trigger/history";
            ADD_TASK = BASE_URL + "/api/v1/task/add";
            UPDATE_TASK = BASE_URL + "/api/v1/task/update";
            DELETE_TASK = BASE_URL + "/api/v1/task/delete";
            LIST_TASK = BASE_URL + "/api/v1/task/list";
            GET_ADVERTISEMENT = BASE_URL + "/api/v1/ad";
            GET_EZVIZ_TOKEN = BASE_URL + "/api/v1/ezviz/get_access_token";
            GET_LATEST_APP_VERSION = BASE_URL + "/api/v1/app_version";
            GET_EZVIZAPPCOUNT = BASE_URL + "/api/v1/camera/platform/list_account";
            ADD_EZVIZAPPCOUNT = BASE_URL + "/api/v1/camera/platform/add_account";
            DELETE_EZVIZAPPCOUNT = BASE_URL + "/api/v1/camera/platform/del_account";
            DATA_HISTORY = BASE_URL + "/history/v1/get";
            DATA_HISTORY_NOW = BASE_URL + "/v1/history/get";
            CONTROL_HISTORY = BASE_URL + "/api/v1/control/history";
            DELETE_CONTROL_HISTORY = BASE_URL + "/api/v1/trigger/history/delete";
            SEND_RAW = BASE_URL + "/api/v1/send_raw";
            GET_EZVIZTOKEN = "https://open.ys7.com/api/lapp/token/get";
            GET_CARDICCID = BASE_URL + "/api/v1/sim/get_info";
            ADD_SCENE = BASE_URL + "/api/v1/scene/add";
            EDIT_SCENE = BASE_URL + "/api/v1/scene/edit";
            DELETE_SCENE = BASE_URL + "/api/v1/scene/delete";
            GET_SCENE = BASE_URL + "/api/v1/scene/list";
            ADD_SCENEACTION = BASE_URL + "/api/v1/scene/action/add";
            RUN_SCENE = BASE_URL + "/api/v1/scene/run";
            DELETE_SCENEACTION = BASE_URL + "/api/v1/scene/action/delete";
            GET_SCENEACTION = BASE_URL + "/api/v1/scene/action/list";
            GET_Version = "http://www.iot-cloud.example/apps/windows/app_version.php";
            ADDUSER = BASE_URL + "/api/v1/admin/user/add";
            UPDATEPASS = BASE_URL + "/api/v1/admin/user/reset_password";
        }

        /// <summary>
        /// Same effect as updateUrl: it rebuilds from whatever BASE_URL currently holds without
        /// changing it.
        /// </summary>
        public static void updateApi() {
            updateUrl();
        }

        public static string SerUrl {
            set {
                BASE_URL = value;
                updateUrl();
            }
        }

        /// <summary>
        /// Sent as a header and hashed into pelvodor-sign, so replacing it changes both.
        /// </summary>
        public static string PELVODOR_TOKEN = "";
        /// <summary>
        /// Unix time in whole seconds, written by Gettimes and read by both the timestamp header
        /// and SHA1. It stays 0 until Gettimes first runs.
        /// </summary>
        public static long CORXtimestamp = 0;
        /// <summary>
        /// Enters only the signature input, not any header built here, formatted in decimal; its
        /// default is 0.
        /// </summary>
        public static int UID = 0;

        /// <summary>
        /// Returns the headers as a dictionary typed as object, which Flurl's WithHeaders expands
        /// into name/value pairs. Gettimes runs first so the timestamp header and the timestamp
        /// inside pelvodor-sign are the same fresh value. The collection initializer evaluates
        /// entries in order, so both read CORXtimestamp after the refresh.
        /// </summary>
        public static object GetHEADERDATA() {
            Gettimes();
            Dictionary<string, string> keys = new Dictionary<string, string>{
                { "pelvodor-token", PELVODOR_TOKEN },
                { "pelvodor-client-type", "WindowsApp" },
                { "timestamp", CORXtimestamp.ToString() },
                { "pelvodor-sign", SHA1() },
            };

            return keys;
        }



        /// <summary>
        /// Builds the signature as the lowercase hex SHA-1 of timestamp + fixed literal + UID +
        /// PELVODOR_TOKEN, concatenated in that order with no separators and encoded as UTF-8. E.g.
        /// timestamp 1000 and UID 5 put "1000" first, then the literal, then "5", then the token.
        /// The 20-byte hash becomes 40 characters. It reads the current statics and does not
        /// refresh the timestamp itself, so it must follow Gettimes to match the timestamp header.
        /// </summary>
        public static string SHA1()
        {
            // 创建一个SHA1对象实例
            using (SHA1 sha1 = new SHA1CryptoServiceProvider())
            {
                // 计算哈希值
                byte[] hashBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(CORXtimestamp.ToString() + "SIGN_SECRET_PLACEHOLDER" + UID.ToString() + PELVODOR_TOKEN));

                // 将哈希值转换为字符串表示
                StringBuilder stringBuilder = new StringBuilder();
                foreach (byte hashByte in hashBytes)
                {
                    // "x2" gives two lowercase hex digits per byte with a leading zero, e.g. 0x0A
                    // becomes "0a", so the output length stays fixed.
                    stringBuilder.Append(hashByte.ToString("x2"));
                }

                // 返回哈希值的字符串表示
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Counts seconds since the Unix epoch in UTC, and the cast drops the fraction, e.g. 90.7
        /// elapsed seconds gives 90. Two calls within the same second therefore produce the same
        /// timestamp and, with unchanged UID and token, the same signature.
        /// </summary>
        public static void Gettimes() {
            DateTime utcNow = DateTime.UtcNow; // 获取当前标准时间（UTC）
            TimeSpan elapsedTime = utcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            CORXtimestamp = (long)elapsedTime.TotalSeconds;
           
        }

    }
}
