/*
 * Request bodies: GroupLoadParam loads groups for a user, SendCmdParams sends a value to one
 * hardware point, and ControlParams switches a point or forwards raw data. ActionType holds the
 * action codes that Action and SceneAction turn into labels.
 */
namespace RenmeRen.bean.request
{
    public class GroupLoadParam
    {
        public int uid;
        public int gid;

        /// <summary>
        /// With this constructor, gid stays 0.
        /// </summary>
        public GroupLoadParam(int uid)
        {
            this.uid = uid;
        }

        public GroupLoadParam(int uid,int gid)
        {
            this.uid = uid;
            this.gid = gid;
        }
    }

    public class SendCmdParams
    {
        public int id;

        public int hwId;

        public string addr;

        public string addr2;

        public int? subType;

        public int? actionDelay;

        public int devId;

        public string mac;

        public int? value;

        public int? value2;

        public int uid;

        /// <summary>
        /// The point's fields are copied at construction, so later changes to the Hardware object
        /// are not seen. Both id and hwId get hardware.id, and value2 stays null. A null hardware
        /// throws a NullReferenceException.
        /// </summary>
        public  SendCmdParams(int uid,Hardware hardware,int value)
        {
            this.uid = uid;
            this.id = hardware.id;
            this.hwId = this.id;
            this.addr = hardware.addr;
            this.addr2 = hardware.addr2;
            this.subType = hardware.subType;
            this.actionDelay = hardware.actionDelay;
            this.devId = hardware.devId;
            this.mac = hardware.mac;
            this.value = value; 
        }

        public  SendCmdParams(int uid,Hardware hardware,int value,int value2)
        {
            this.uid = uid;
            this.id = hardware.id;
            this.hwId = this.id;
            this.addr = hardware.addr;
            this.addr2 = hardware.addr2;
            this.subType = hardware.subType;
            this.actionDelay = hardware.actionDelay;
            this.devId = hardware.devId;
            this.mac = hardware.mac;
            this.value = value;
            this.value2 = value2; 
        }

    }

    public class ControlParams
    {
        public int uid;

        public int hwId;

        public int action;

        public string data;

        public ControlParams(int uid,int hwId, int action)
        {
            this.uid = uid;
            this.hwId = hwId;
            this.action = action;
        }

         /// <summary>
         /// This constructor always sets action to FORWARD, a code the Action and SceneAction
         /// setters give no label. The int constructor leaves data null.
         /// </summary>
         public ControlParams(int uid, int hwId, string data)
        {
            this.uid = uid;
            this.hwId = hwId;
            this.action = ActionType.FORWARD;
            this.data = data;
        }

        public static class ActionType
        {
            public const int OFF = 0;
            public const int ON = 1;
            public const int STOP = 2;

            public const int FORWARD = 3;
        }
    }
}
