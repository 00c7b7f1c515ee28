using System;
using System.IO;
using System.Text;

namespace Remote_config_wpf.Utils
{
    /// <summary>
    /// Text files kept beside the program.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// The file's text, or null when there is no such file.
        /// </summary>
        public static string ReadFile(string name)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null;
        }

        /// <summary>
        /// Writes the text to the file, replacing what it held.
        /// </summary>
        public static void WriteFile(string name, string text)
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), text, Encoding.UTF8);
        }
    }
}
