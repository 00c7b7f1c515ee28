/*
 * Request bodies for creating and updating groups, devices, hardware points, Ezviz accounts, timed
 * tasks and triggers, plus a version record and a hardware ordering list. Each class is a flat set
 * of auto-properties with no logic or checks, so every field not assigned stays at its default of
 * 0 or null. UpdateTask and UpdateTrigger inherit all fields of AddTask and AddTrigger and add
 * only the record id. UpdateDevice, UpdateGroup and UpdateHardware instead repeat a subset of
 * fields by hand.
 */
using System.Collections.Generic;

namespace RenmeRen.Model
{
    public class AddDevice
    {
        public int gid { get; set; }
        public int uid { get; set; }
        public int type { get; set; }
        public string mac { get; set; }
        public string name { get; set; }
        public string model { get; set; }
        public string verify { get; set; }
        /// <summary>
        /// Position is carried as longitude and latitude strings rather than numbers, so no range
        /// or format is checked here.
        /// </summary>
        public string longitude { get; set; }
        public string latitude { get; set; }
        public int appAccount { get; set; }
    }

    public class AddEzviz
    {
        public int gid { get; set; }
        public string platform { get; set; }
        public string appid { get; set; }
        public string secret { get; set; }
        public string alias { get; set; }
    }

    public class AddGroup
    {
        public int uid { get; set; }
        public string name { get; set; }
    }

    public class AddHardware
    {
        /// <summary>
        /// devId ties a new point to its device; UpdateHardware has no devId field and carries the
        /// hardware id instead, so it holds no device for the point.
        /// </summary>
        public int devId{ get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int subType { get; set; }
        public int actionDelay { get; set; }
        public string addr { get; set; }
        public string addr2 { get; set; }
        public string unit { get; set; }
        public string state0 { get; set; }
        public string state1 { get; set; }
        public string icon { get; set; }
    }

    public class AddTask
    {
        public int enabled { get; set; }
        public int gid { get; set; }
        public string title { get; set; }
        /// <summary>
        /// The field name here is corn; PelvodorTime reads its expression from a property named cron.
        /// </summary>
        public string corn { get; set; }
    }

    public class AddTrigger
    {
        public int alertEnabled { get; set; }
        public int callEnabled { get; set; }
        public int hwId { get; set; }
        public string title { get; set; }
        public string alertPhone { get; set; }
        public string condition { get; set; }
        public string alert { get; set; }
        /// <summary>
        /// value is a float here, while Trigger.value, the read model, is a string.
        /// </summary>
        public float value { get; set; }
    }

    public class HwSortModel
    { 
        public int gid { get; set; }
        /// <summary>
        /// The order of the ints in this list is the payload for the group; it is null until
        /// assigned.
        /// </summary>
        public List<int> orderList { get; set; }
    }

    public class UpdateDevice
    {
        public int gid { get; set; }
        public string longitude { get; set; }
        public string latitude { get; set; }
        public string name { get; set; }
        public string model { get; set; }
        public int id { get; set; }
    }

    public class UpdateGroup
    {
        public int uid { get; set; }
        public int gid { get; set; }
        public string name { get; set; }
    }

    public class UpdateHardware
    {
        public int id { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int subType { get; set; }
        public int actionDelay { get; set; }
        public string addr { get; set; }
        public string addr2 { get; set; }
        public string unit { get; set; }
        public string state0 { get; set; }
        public string state1 { get; set; }
        public string icon { get; set; }
    }

    public class UpdateTask:AddTask
    {
        public int id { get; set; }
    }

    public class UpdateTrigger:AddTrigger
    {
        public int id { get; set; }
    }

    public class VersionModel
    {
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
        public string VersionLog { get; set; }
        public string DownloadURL { get; set; }
    }
}
