/*
 * A hardware point on a device (a relay, a switch-state input or an analog value) with display
 * text derived from its codes. Setting type fills type1, and setting subType fills the relay-kind
 * text that subType1 shows only for relays. HardwareType holds the codes these setters compare
 * against. SendCmdParams copies a point's address, subtype, delay and device fields into a
 * command.
 */
using System;

namespace RenmeRen.bean
{
    public class Hardware
    {
        /// <summary>
        /// icons and icon are separate properties with separate storage.
        /// </summary>
        private string _icons;
        public string icons
        {
            get { return _icons; }
            set { _icons = value; }
        }

        private Nullable<int> _gid;
        private int _id;
        private int _type;
        private int _devid;
        private string _mac;
        private string _name;
        private string _addr;
        private string _unit;
        /// <summary>
        /// subType, actionDelay and order start at 0 rather than null, while gid starts null.
        /// </summary>
        private Nullable<int> _subtype = 0;
        private Nullable<int> _actiondelay = 0;
        private Nullable<int> _order = 0;
        private string _extend;
        private string _state0;
        private string _state1;
        private string _icon;
        private string _type1;
        private string _subtype1;
        private int _index;

        public int index 
        { 
            get { return _index; } 
            set { _index = value; } 
        }

        public string subType1
        {
            // Returns "/" for any type other than RELAY, whatever text is stored. For a relay
            // whose subType never matched a known code, it returns null or whatever label was
            // stored earlier.
            get { if (_type == HardwareType.RELAY) return _subtype1;else return "/"; }
            set { _subtype1 = value; }
        }

        public string type1
        {
            get { return _type1; }
            set { _type1 = value; }
        }
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public Nullable<int> gid
        {
            get => _gid;
            set => _gid = value;
        }


        public int id
        {
            get => _id;
            set => _id = value;
        }


        /// <summary>
        /// type1 is derived only when type is set, so a direct assignment to type1 is overwritten
        /// by the next type assignment that has a known code.
        /// </summary>
        public int type
        {
            get => _type;
            set
            {
                // Other values leave type1 as it was.
                _type = value;
                if (value == HardwareType.RELAY)
                    _type1 = "继电器";
                else if (value == HardwareType.RELAY_STATE)
                    _type1 = "开关量";
                else if (value == HardwareType.DIGITAL_VALUE)
                    _type1 = "模拟量";
            }
        }

        public int devId
        {
            get => _devid;
            set => _devid = value;
        }


        /// <summary>
        /// mac and devname are plain auto-properties with no link to devId here.
        /// </summary>
        public string mac { get; set; }

        public string devname { get; set; }

        public string name
        {
            get => _name;
            set => _name = value;
        }


        public string addr
        {
            get => _addr;
            set => _addr = value;
        }

        public string addr2 { get; set; }

        public string unit
        {
            get => _unit;
            set => _unit = value;
        }

        public Nullable<int> subType
        {
            get => _subtype;
            set
            {
                _subtype = value;
                // A null value matches none of the constants, so _subtype1 keeps its earlier text.
                // Example: subType 3 on a point of type 1 makes subType1 show the delay-relay
                // label.
                if (value == HardwareType.SUB_TYPE_RELAY_COMMON)
                    _subtype1 = "普通继电器";
                else if (value == HardwareType.SUB_TYPE_RELAY_TRIGGER)
                    _subtype1 = "点动继电器";
                else if (value == HardwareType.SUB_TYPE_RELAY_DELAY)
                    _subtype1 = "延时继电器";
                else if (value == HardwareType.SUB_TYPE_RELAY_COMBINED)
                    _subtype1 = "互锁继电器";
            }
        }

        public Nullable<int> actionDelay
        {
            get => _actiondelay;
            set => _actiondelay = value;
        }

        public Nullable<int> order
        {
            get => _order;
            set => _order = value;
        }

        public string extend
        {
            get => _extend;
            set => _extend = value;
        }

        public string state0
        {
            get => _state0;
            set => _state0 = value;
        }

        public string state1
        {
            get => _state1;
            set => _state1 = value;
        }
    }

    public class HardwareType
    {
        /// <summary>
        /// These are the codes for type; the setters derive subtype text only for RELAY.
        /// </summary>
        public const int RELAY = 1;
        public const int RELAY_STATE = 2; //反馈状态
        public const int DIGITAL_VALUE = 3; //模拟量

        //继电器类型 -- 普通继电器（开关量及开关）
        public const int SUB_TYPE_RELAY_COMMON = 1;
        //继电器类型 -- 点动继电器（点动）
        public const int SUB_TYPE_RELAY_TRIGGER = 2;
        //继电器类型 -- 延时继电器（延时启动）
        public const int SUB_TYPE_RELAY_DELAY = 3;
        //继电器类型 -- 互锁继电器
        public const int SUB_TYPE_RELAY_COMBINED = 4;
    }
}
