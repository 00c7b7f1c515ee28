/*
 * A member's permission in a group; every time auth is set, the setter turns the bit mask into a
 * readable label in authstr.
 */
using System;
using System.Linq;

namespace RenmeRen.bean
{ 
    public class GroupAuth
    {
        private int _auth;
        public long gid { get; set; }

        public string name { get; set; }

        public int uid { get; set; }

        public int auth { get {
                return _auth;
            } set {
                _auth = value;
                // The value is written in binary, padded to at least 16 digits and reversed, so
                // ss[0] is bit 0, ss[1] is bit 1 and ss[2] is bit 2. A negative value gives 32
                // digits, so the indexing stays in range.
                var ss = Convert.ToString(value, 2).PadLeft(16, '0').ToArray();
                Array.Reverse(ss);
                // Example: 3 gives "查看 控制", 5 gives "查看 编辑", 2 gives "查看 控制" too, and 4 gives "
                // 编辑" with a leading space. Each assignment replaces the labels of the last.
                if (value == 65535)
                {
                    authstr = "管理员";
                    
                }
                else
                {
                    // authstr is reset to null first so the label comes only from this value. Bits
                    // above 2 add nothing, so a value with none of the low three bits set, such as
                    // 8, leaves authstr null.
                    authstr = null;
                    if (ss[0] == '1')
                    {
                        authstr += "查看";
                    }
                    if (ss[1] == '1')
                    {
                        if (ss[0] == '1')
                        {
                            authstr += " 控制";
                        }
                        else
                        {
                            authstr += "查看 控制";
                        }
                    }
                    if (ss[2] == '1')
                    {
                        authstr += " 编辑";
                    }
                }
            } }

        public string phone { get; set; }

        public string authstr { get; set; }
    }
}
