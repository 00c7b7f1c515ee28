using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Remote_config_wpf.Utils
{
    /// <summary>
    /// Hex, base64 and text conversions for the device frames, and the number checks of the input fields.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Hex text such as "4C8C01" to the base64 of those bytes, as the cloud's send call carries it.
        /// </summary>
        public static string Base64Encode(string hex)
        {
            return Convert.ToBase64String(strToHexByte(hex));
        }

        /// <summary>
        /// Base64 from the cloud to upper-case hex with no spaces, e.g. "TI8A" gives "4C8F00".
        /// </summary>
        public static string Base64Decode(string base64)
        {
            return bytesToHex(Convert.FromBase64String(base64));
        }

        /// <summary>
        /// Bytes to upper-case hex with no spaces.
        /// </summary>
        public static string bytesToHex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        /// <summary>
        /// Every two hex characters become one byte: the program's own conversion in MainWindow.
        /// </summary>
        public static byte[] strToHexByte(string hexString)
        {
            return MainWindow.strToHexByte(hexString);
        }

        /// <summary>
        /// Same as strToHexByte.
        /// </summary>
        public static byte[] HexStringToByteArray(string hexString)
        {
            return strToHexByte(hexString);
        }

        /// <summary>
        /// Text to the hex of its UTF-8 bytes.
        /// </summary>
        public static string Str2Hex(string text)
        {
            return bytesToHex(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Text to the hex of its GB2312 bytes.
        /// </summary>
        public static string Str2HexGB(string text)
        {
            return bytesToHex(Encoding.GetEncoding("GB2312").GetBytes(text));
        }

        /// <summary>
        /// True when the text is a whole number, negative ones included, from min to max.
        /// </summary>
        public static bool IsNumber(this string text, int min, int max)
        {
            long value;
            if (text == null || !Regex.IsMatch(text, "^-?[0-9]+$") || !long.TryParse(text, out value))
                return false;
            return value >= min && value <= max;
        }

        /// <summary>
        /// The time as 14 decimal digits, yyyyMMddHHmmss, as the device clock frame 4C8C carries it.
        /// </summary>
        public static string gettime(DateTime time)
        {
            return time.ToString("yyyyMMddHHmmss");
        }
    }
}
