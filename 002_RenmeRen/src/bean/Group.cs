/*
 * A group holding its devices, hardware points, members, triggers, scenes, timed tasks and Ezviz
 * accounts, plus UI state such as SelectedIndex and the ListFlag booleans. Most members are plain
 * fields or pass-through properties. The exception is EzvizDeviceList, which builds a filtered
 * list from deviceList on first read and keeps it.
 */
using System;
using System.Collections.Generic;

namespace RenmeRen.bean
{
    public class Group
    {

        private long _gid;
        private string _name;
        private int _uid;
        /// <summary>
        /// Starts at 65535, the value that GroupAuth labels as administrator, unless something
        /// assigns another value.
        /// </summary>
        private Nullable<int> _auth = 65535;
        private List<EzvizAccount> _ezvizAccountList;
        private List<Device> ezvizDeviceList;
        private string _ImgPath;
        public List<Device> deviceList;
        public List<Hardware> hwList;
        private int selectedIndex;
        /// <summary>
        /// The five flags start false, and nothing here reads them.
        /// </summary>
        private bool _EzvizAccountListFlag = false;
        private bool _AuthListFlag = false;
        private bool _TriggerListFlag = false;
        private bool _TimeListFlag = false;
        private bool _SceneListFlag = false;



        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; }
        }

        public string alarmPhone { get; set; }

        public string ImgPath
        {
            get => _ImgPath;
            set => _ImgPath = value;
        }
        public List<GroupAuth> AuthList;
        public List<Trigger> TriggerList;
        public List<SceneMode> SceneList;
        public List<PelvodorTime> TimeList;
        public long gid
        {
            get => _gid;
            set => _gid = value;
        }

        
        public string name
        {
            get => _name;
            set => _name = value;
        }

   
        public int uid
        {
            get => _uid;
            set => _uid = value;
        }

       
        public Nullable<int> auth
        {
            get => _auth;
            set => _auth = value;
        }

     
        public List<EzvizAccount> EzvizAccountList
        {
            get => _ezvizAccountList;
            set => _ezvizAccountList = value;
        }

        public List<Device> EzvizDeviceList
        {
            get
            {
                // The list is built only while the cache is null, so devices added to deviceList
                // later are not picked up. Assigning null through the setter makes the next read
                // rebuild it. If deviceList is still null on the first read, the result is an
                // empty list that stays cached.
                if (ezvizDeviceList == null)
                {
                    ezvizDeviceList = new List<Device>();
                    if (deviceList != null)
                    {
                        foreach (Device d in deviceList)
                        {
                            // Example: devices of types 1, 100 and 3 give a one-item list holding
                            // the type-100 device. The list holds the same Device objects, not
                            // copies.
                            if (d.type == DeviceType.TYPE_EZVIZ_IPC)
                            {
                                ezvizDeviceList.Add(d);
                            }
                        }
                    }
                }
                return ezvizDeviceList;    
            }
            set => ezvizDeviceList = value;
        }

        
        public bool EzvizAccountListFlag
        {
            get => _EzvizAccountListFlag;
            set => _EzvizAccountListFlag = value;
        }

        public bool AuthListFlag
        {
            get => _AuthListFlag;
            set => _AuthListFlag = value;
        }

        public bool TriggerListFlag
        {
            get => _TriggerListFlag;
            set => _TriggerListFlag = value;
        }

        public bool TimeListFlag
        {
            get => _TimeListFlag;
            set => _TimeListFlag = value;
        }

        public bool SceneListFlag
        {
            get => _SceneListFlag;
            set => _SceneListFlag = value;
        }

    }
}
