/*
 * Every public overload builds its message text and passes it to Write. Write takes a single lock
 * for the append and drops any I/O error, so a failed log line does not reach the caller.
 */
using System;
using System.IO;

namespace Remote_config_wpf
{
    /// <summary>
    /// The program's log: each call appends one time-stamped line to Remote_config_wpf.log
    /// beside the program.
    /// </summary>
    internal static class log
    {
        /// <summary>
        /// One lock object shared by every call, so only one append runs at a time in this process.
        /// </summary>
        private static readonly object locker = new object();
        /// <summary>
        /// The path is fixed once, from the program's base directory rather than the current
        /// working directory.
        /// </summary>
        private static readonly string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Remote_config_wpf.log");

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Info(string format, string arg)
        {
            // The format is applied before Write's try block, so it may only refer to placeholder
            // {0}.
            Write("INFO", string.Format(format, arg));
        }

        public static void Warn(string message)
        {
            Write("WARN", message);
        }

        public static void Warn(string message, string detail)
        {
            Write("WARN", message + " " + detail);
        }

        public static void Error(string message, Exception exception)
        {
            // Concatenating the exception uses its ToString, so its type, message and stack trace
            // land on the same line.
            Write("ERROR", message + " " + exception);
        }

        private static void Write(string level, string message)
        {
            lock (locker)
            {
                // A failed append, such as one on a locked or read-only file, is dropped.
                try
                {
                    File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + level + " " + message + Environment.NewLine);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
