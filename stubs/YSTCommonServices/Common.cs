// Stand-in for CommonServices.Common of the outside YSTCommonServices library: the two text helpers
// MainWindow.ClockController calls. Only the called members.
using System;
using System.Text;

namespace CommonServices
{
    public static class Common
    {
        /// <summary>
        /// The value after "key": in text, without an opening quote, up to the end marker or the
        /// end of the JSON value (',' or '}'); "" when the key is absent.
        /// </summary>
        public static string GetSubString(string text, string key, string end)
        {
            string mark = "\"" + key + "\":";
            int start = text.IndexOf(mark, StringComparison.Ordinal);
            if (start < 0)
                return "";
            string rest = text.Substring(start + mark.Length).TrimStart();
            if (rest.StartsWith("\""))
                rest = rest.Substring(1);
            int stop = rest.Length;
            foreach (var marker in new[] { end, ",", "}" })
            {
                int i = rest.IndexOf(marker, StringComparison.Ordinal);
                if (i >= 0 && i < stop)
                    stop = i;
            }
            return rest.Substring(0, stop).Trim();
        }

        /// <summary>The first length bytes as upper-case hex without separators.</summary>
        public static string Arr_To_16StrNew(byte[] bytes, int length)
        {
            var builder = new StringBuilder(length * 2);
            for (int i = 0; i < length; i++)
                builder.Append(bytes[i].ToString("X2"));
            return builder.ToString();
        }
    }
}
