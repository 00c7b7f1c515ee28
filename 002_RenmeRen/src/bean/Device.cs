/*
 * A device record with identity, type, position, SIM number, Ezviz stream and token fields, mostly
 * exposed as properties over private fields with no checks. Group filters its deviceList by
 * comparing each type against DeviceType.TYPE_EZVIZ_IPC to build its camera list.
 */
using System;

namespace RenmeRen.bean
{ 
    public class Device
    {
        private int _uid;
        private int _devid;
        private string _mac;
        private string _name;
        private int _type;
        private Nullable<int> _flag;
        private string _model;
        private int _gid;
        public string tag;
        public int version;
        /// <summary>
        /// _iccid is public despite the underscore and is the same storage as the iccid property,
        /// so writing either one changes both.
        /// </summary>
        public string _iccid;
        public string firmware;
        public string icon { get; set; }

        public string longitude { get; set; }

        public string latitude { get; set; }

        public string accessToken { get; set; }
      
        public string appkey { get; set; }
       
        public string hls;
        
        public string hlsHd;

        
        public string rtmp;
        
        public string rtmpHd;

        public int gid
        {
            get => _gid;
            set => _gid = value;
        }


        /// <summary>
        /// Defaults to 0, whereas Group.auth defaults to 65535; because it is nullable, null is
        /// also a possible value.
        /// </summary>
        private Nullable<int> _auth = 0;

     
        /// <summary>
        /// Connent is an independent flag that nothing here sets.
        /// </summary>
        public bool Connent { get; set; }

  
        private int _appAccount;
      
        public int appAccount
        {
            get => _appAccount;
            set => _appAccount = value;
        }



        /// <summary>
        /// devId and id share _devid, so both names read and write one value; setting id to 5 makes
        /// devId 5 as well.
        /// </summary>
        public int devId
        {
            get => _devid;
            set => _devid = value;
        }


       
        public Nullable<int> auth
        {
            get => _auth;
            set => _auth = value;
        }


     
        public string mac
        {
            get => _mac;
            set => _mac = value;
        }


    
        public string name
        {
            get => _name;
            set => _name = value;
        }

     
        public int type
        {
            get => _type;
            set => _type = value;
        }

    
        public Nullable<int> flag
        {
            get => _flag;
            set => _flag = value;
        }

     
        public string model
        {
            get => _model;
            set => _model = value;
        }

    
        public int id
        {
            get => _devid;
            set => _devid = value;
        }

      
        public string iccid
        {
            get => _iccid;
            set => _iccid = value;
        }
    }

    public class DeviceType
    {
        /// <summary>
        /// These are static readonly rather than const, so they cannot be used as case labels or in
        /// attributes.
        /// </summary>
        public static readonly int TYPE_LAN = 1;
        public static readonly int TYPE_GPRS = 2;
        public static readonly int TYPE_WIFI = 3;
        public static readonly int TYPE_EZVIZ_IPC = 100;
    }
}
