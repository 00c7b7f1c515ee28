/*
 * A trigger on a hardware point, plus a history row for each firing. Trigger keeps condition and
 * value as strings and derives two display texts: TextEnabled from alertEnabled, and limitTimeInfo
 * from the first range in limitTime. TriggerHistory is a plain record that holds the hardware
 * value and the threshold as doubles.
 */
using System;

namespace RenmeRen.bean
{
    public class Trigger
    {
        private int _alertEnabled;
        public int id { get; set; }

        public string title { get; set; }

        public int hwId { get; set; }

        public string condition { get; set; }

        public string value { get; set; }

        public string alert { get; set; }

        public int alertEnabled 
        {
            get { return _alertEnabled; }
            set
            {
                _alertEnabled = value;
                // Only 1 counts as enabled, and the label follows alertEnabled, not actionEnabled.
                if (value == 1)
                    TextEnabled = "已启用";
                else
                    TextEnabled = "未启用";
            }
        }

        public int actionEnabled { get; set; }

        public int smsEnabled { get; set; }

        public int callEnabled { get; set; }

        public string alertPhone { get; set; }

        public string hwName { get; set; }

        public string hwAddr { get; set; }

        public string mac { get; set; }

        public int devId { get; set; }

        public string devName { get; set; }

        public int syncStatus { get; set; }

        public string syncTime { get; set; }

        public int syncIndex { get; set; }

        public string updateTime { get; set; }

        private string _limitTime;
        public string limitTime 
        { 
            get { return _limitTime; }
            set 
            { 
                _limitTime = value;
                // Only the part before the first comma is shown, each number split into value/60
                // and value%60 and padded to two digits; "480-1020,600-660" gives "08:00-17:00".
                // Without a '-' the value is stored but limitTimeInfo keeps its last text. A
                // non-numeric piece makes int.Parse throw out of the setter. A first part with no
                // '-' while a later part has one, such as "5,1-2", throws an index error.
                if(!string.IsNullOrWhiteSpace(value) && value.IndexOf('-') > -1)
                    limitTimeInfo = (int.Parse(value.Split(',')[0].Split('-')[0])/60).ToString().PadLeft(2,'0') + ":" 
                                    + (int.Parse(value.Split(',')[0].Split('-')[0]) % 60).ToString().PadLeft(2, '0') + "-"
                                    + (int.Parse(value.Split(',')[0].Split('-')[1]) / 60).ToString().PadLeft(2, '0') + ":"
                                    + (int.Parse(value.Split(',')[0].Split('-')[1]) % 60).ToString().PadLeft(2, '0');
            }
        }

        public string limitTimeInfo { get; set; }

        public string TextEnabled { get; set; }
    }

    public class TriggerHistory
    {
        public string title { get; set; }
        public int index { get; set; }
        public int id { get; set; }
        public string ts { get; set; }
        public int triggerId { get; set; }
        public int devId { get; set; }
        public int hwId { get; set; }
        public string mac { get; set; }
        public String addr { get; set; }
        /// <summary>
        /// hwValue and triggerValue are doubles here, while Trigger.value is a string and
        /// AddTrigger.value is a float.
        /// </summary>
        public double hwValue { get; set; }
        public double triggerValue { get; set; }
        public string alert { get; set; }
        public int alertEnabled { get; set; }
        public int actionEnabled { get; set; }
        public int smsEnabled { get; set; }
        public int callEnabled { get; set; }
        public string alertPhone { get; set; }
        public string hwName { get; set; }
        public int uid { get; set; }
        public int gid { get; set; }
    }
}
