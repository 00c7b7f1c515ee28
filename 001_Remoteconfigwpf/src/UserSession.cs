/*
 * Keeps the signed-in user, saved accounts and device groups in static fields, loading each lazily
 * from a DES-encrypted JSON file on first read and writing it back on a thread-pool thread when
 * assigned. Accounts use Account.db, the user udb, and groups data.db under a separate key.
 * Assigning Groups also rebuilds HardData, a map from device id to that device's hardware entries.
 * Switching to a user with a different uid drops the cached groups so the next read reloads them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Remote_config_wpf.Utils;
using Remote_config_wpf.Model;
using System.Threading;
using RenmeRen.bean;
using Newtonsoft.Json;

namespace Remote_config_wpf {
    internal class UserSession {
        private static User _user;
        private static List<Group> groups;
        public static bool SaveUserSession = false;
        /// <summary>
        /// Filled only by the Groups setter; groups read back through LoadGroup leave this map as
        /// it was.
        /// </summary>
        public static Dictionary<int, List<Hardware>> HardData { get => _hwdata; set => _hwdata = value; }
        private static Dictionary<int, List<Hardware>> _hwdata = new Dictionary<int, List<Hardware>>();
        public static List<AppCount> Accounts {
            get {
                // A missing file or failed load leaves accounts null, so each later read tries the
                // file again.
                if (accounts == null) {
                    accounts = LoadAppCount();
                }
                return accounts;
            }
            set {
                // The save runs on a pool thread with the new value, so Account.db can lag behind
                // the in-memory list.
                ThreadPool.QueueUserWorkItem(SaveAccount, value);
                accounts = value;
            }
        }

        private static void SaveAccount(object data) {
            try {
                string js = JsonConvert.SerializeObject(data);
                var s = EncryptHelper.DesEncrypt(js, @"<ACCOUNT_DES_KEY>");
                FileUtils.WriteFile("Account.db", s);
            } catch (Exception) {
            }
        }

        private static List<AppCount> accounts;

        /// <summary>
        /// Reads and decrypts Account.db, returning null when the file is empty or the JSON will
        /// not parse, which the getter treats as not loaded yet.
        /// </summary>
        private static List<AppCount> LoadAppCount() {
            var data = FileUtils.ReadFile("Account.db");
            if (!string.IsNullOrEmpty(data)) {
                var json = EncryptHelper.DesDecrypt(data, @"<ACCOUNT_DES_KEY>");
                try {
                    return JsonConvert.DeserializeObject<List<AppCount>>(json);
                } catch (Exception e) {
                    Debug.WriteLine(e);
                }
            }
            return null;
        }

        public static User User {
            get {
                if (_user == null) {
                    _user = LoadUser();
                }
                return _user;
            }
            set {
                // Only a change between two non-null users with different uids clears groups;
                // setting null, or the first user, keeps them.
                if (_user != null && value != null && _user.uid != value.uid) {
                    //切換帳號則重新加载數據，以兔數據錯亂
                    Groups = null;
                }
                _user = value;
                // When SaveUserSession is false the user lives only in memory and udb keeps its
                // previous contents.
                if (SaveUserSession)
                    ThreadPool.QueueUserWorkItem(SaveUser, value);
            }
        }
        public static List<Group> Groups {
            get {
                if (groups == null) {
                    groups = LoadGroup();
                }
                return groups;
            }
            set {
                // Null clears the cache without saving, so the next read reloads data.db.
                if (value == null) {
                    groups = null;
                    return;
                }
                var newGroups = new List<Group>();
                foreach (var g in value) {
                    if (g.deviceList != null) {
                        foreach (var dev in g.deviceList) {
                            if (dev.mac == "CORX00010348")
                                Debug.WriteLine("   " + g.name);
                            // For a group whose devices have ids 5 and 7 and whose hwList has
                            // devIds 5, 5 and 9, _hwdata[5] gets both entries, _hwdata[7] an empty
                            // list, and 9 gets no key.
                            var hs = new List<Hardware>();
                            if (g.hwList != null) {
                                foreach (var hw in g.hwList) {
                                    if (dev.devId == hw.devId) {
                                        hs.Add(hw);
                                    }
                                }
                            }
                            // Indexer assignment overwrites, so a devId that appears in more than
                            // one group keeps the list built from the last such group.
                            _hwdata[dev.devId] = hs;
                        }
                    }
                    newGroups.Add(g);
                }
                groups = newGroups;
                ThreadPool.QueueUserWorkItem(SaveGroups, newGroups);
            }
        }

        private static void SaveUser(object data) {
            try {
                string js = JsonConvert.SerializeObject(data);
                var s = EncryptHelper.DesEncrypt(js, @"<ACCOUNT_DES_KEY>");
                FileUtils.WriteFile("udb", s);
            } catch (Exception) {
            }
        }
        private static User LoadUser() {
            var data = FileUtils.ReadFile("udb");
            if (!string.IsNullOrEmpty(data)) {
                var json = EncryptHelper.DesDecrypt(data, @"<ACCOUNT_DES_KEY>");
                try {
                    // Deserialized as UserLogin and returned as User; null on an empty file or a
                    // parse failure.
                    return JsonConvert.DeserializeObject<UserLogin>(json);
                } catch (Exception e) {
                    Debug.WriteLine(e);
                }
            }
            return null;
        }

        private static readonly object groupsFileLock = new object();

        private static void SaveGroups(object data) {
            // One save at a time; a list assigned since then has its own save, so this one is dropped.
            lock (groupsFileLock) {
                // This is a reference comparison, and if groups was set to null in the meantime
                // the save still runs.
                if (groups != null && data != groups)
                    return;
                try {
                    string js = JsonConvert.SerializeObject(data);
                    var s = EncryptHelper.DesEncrypt(js, @"<GROUP_DES_KEY>");
                    FileUtils.WriteFile("data.db", s);
                } catch (Exception e) {
                    Debug.WriteLine(e.ToString());
                }
            }
        }
        private static List<Group> LoadGroup() {
            var data = FileUtils.ReadFile("data.db");
            if (!string.IsNullOrEmpty(data)) {
                var json = EncryptHelper.DesDecrypt(data, @"<GROUP_DES_KEY>");
                try {
                    return JsonConvert.DeserializeObject<List<Group>>(json);
                } catch (Exception) {
                }
            }
            return null;
        }
    }
}
