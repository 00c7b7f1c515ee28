using System;
using System.Security.Cryptography;
using System.Text;

namespace Remote_config_wpf.Utils
{
    /// <summary>
    /// DES for the files UserSession keeps on disk: the key's first 8 UTF-8 bytes (zero-padded) are both
    /// the DES key and the IV; the cipher text is base64.
    /// </summary>
    public static class EncryptHelper
    {
        public static string DesEncrypt(string text, string key)
        {
            using (var des = Create(key))
            using (var encryptor = des.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string DesDecrypt(string text, string key)
        {
            using (var des = Create(key))
            using (var decryptor = des.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static DES Create(string key)
        {
            byte[] bytes = new byte[8];
            byte[] keyBytes = Encoding.UTF8.GetBytes(key ?? "");
            Array.Copy(keyBytes, bytes, Math.Min(8, keyBytes.Length));
            DES des = DES.Create();
            des.Key = bytes;
            des.IV = bytes;
            return des;
        }
    }
}
