/*
 * Envelopes for server replies. ApiResponse carries result, message and optional data, and
 * EzvizResponse carries code, msg and data. Each has a spare Exception field that nothing here
 * sets, and AppInfo holds a version record.
 */
using System;

namespace RenmeRen.bean
{
    public class ApiResponse<T>
    {
        public int result;
        public string message;
        public T data;

        public Exception e;

        public bool isSuccessful()
        {
            // Both 0 and 1 count as success; any other result, negative included, fails.
            return result == 1 || result == 0;
        }
    }

    public class ApiResponse
    {
        public int result;
        public string message;
        public Exception e;

        public bool isSuccessful()
        {
            return result == 1 || result == 0;
        }
    }

    public class EzvizResponse<T>
    {
        public int code;
        public string msg;
        public T data;

        public Exception e;

        public bool isSuccessful(){
             // Only code 200 counts as success.
             return code == 200;
        }
    }

    public class EzvizResponse
    {
        public int code;
        public string msg;
        public Exception e;

        public bool isSuccessful(){
             return code == 200;
        }
    }

    public class AppInfo {
        public int VersionCode;
        public string VersionName;
        public string VersionLog;
        public string DownloadURL;
        public string WebPage;
    }
}
