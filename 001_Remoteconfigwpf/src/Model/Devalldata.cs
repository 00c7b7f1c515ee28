using System.Collections.Generic;
using Newtonsoft.Json;
using Remote_config_wpf.Utils;

namespace Remote_config_wpf.Model
{
    /// <summary>
    /// The local configuration templates, kept on disk as JSON between runs. Reading gives null
    /// when nothing has been saved yet; every assignment writes the whole list.
    /// </summary>
    internal static class Devalldata
    {
        private const string FileName = "devices.json";

        internal static List<DeviceData> Devices
        {
            get
            {
                string json = FileUtils.ReadFile(FileName);
                return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<List<DeviceData>>(json);
            }
            set { FileUtils.WriteFile(FileName, JsonConvert.SerializeObject(value)); }
        }
    }
}
