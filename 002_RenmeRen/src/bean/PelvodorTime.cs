/*
 * A timed task whose cron text is turned into a Chinese schedule summary in TimeValue each time
 * cron is set, and whose enabled code fills TextEnabled. GetTime reads the space-separated fields
 * as second, minute, hour, day of month, month and day of week. It writes them out in reverse
 * order, from month down to second.
 */
using System;

namespace RenmeRen.bean
{
    public class PelvodorTime
    {
        public int id { get; set; }

        public int gid { get; set; }

        public string title { get; set; }
        private string _cron;
        public string cron
        {
            get { return _cron; }

            set
            {
                // TimeValue is computed before _cron is stored. An expression that GetTime cannot
                // read leaves TimeValue empty, but the expression is still stored as given.
                TimeValue = GetTime(value);
                _cron = value;
            }
        }

        private string _TimeValue;
        public string TimeValue
        {
            get
            {
                return _TimeValue;
            }
            set
            {
                _TimeValue = value;
            }
        }

        private int _enable;
        public int enabled 
        {
            get { return _enable; }
            set 
            { 
                _enable = value;
                // Only 1 counts as enabled; 0, 2 or any other value gets the not-enabled label.
                if (value == 1)
                    TextEnabled = "已启用";
                else
                    TextEnabled = "未启用";
            }
        }

        public string description { get; set; }

        public int syncStatus { get; set; }

        public int syncIndex { get; set; }

        public string syncTime { get; set; }

        public string updateTime { get; set; }

        public string TextEnabled { get; set; }

        private string GetTime(string cron)
        {
            try
            {
                string Time = "";
                // The split is on single spaces, so two spaces in a row produce an empty field and
                // shift every later index.
                string[] Timearr = cron.Split(' ');
                if(Timearr[4] == "*")
                {
                    Time += "每月 ";
                }
                else
                {
                    Time +=( Timearr[4] + "月 ");
                }

                if(Timearr[3] == "*")
                {
                    Time += "每日 ";
                }
                else if (Timearr[3] == "?"){
                    // Day of week is read only when day of month is "?". With "*" or a number in
                    // that field, a five-field expression is enough.
                    if (Timearr[5] == "*")
                    {
                        Time += "每日 ";
                    }
                    else
                    {
                        string[] weekdays = Timearr[5].Split(',');
                        for(int i = 0; i < weekdays.Length;i++)
                        {
                            // "1" maps to Sunday and any other number n maps to 周(n-1). For
                            // example, "0 30 8 ? * 2,6" gives "每月 周1周5 8时 30分 0秒 ", with no
                            // separator between days and a trailing space.
                            if (weekdays[i] == "1")
                            {
                                Time += ("周日");
                            }
                            else
                            {
                                Time += ("周" + ((int.Parse(weekdays[i]) - 1).ToString()));
                            }
                        }
                        Time += " ";
                    }
                }
                else
                {
                    Time += (Timearr[3] + "日 ");
                }

                if (Timearr[2] == "*")
                {
                    Time += "每时 ";
                }
                else
                {
                    Time += (Timearr[2] + "时 ");
                }

                if (Timearr[1] == "*")
                {
                    Time += "每分 ";
                }
                else
                {
                    Time += (Timearr[1] + "分 ");
                }

                if (Timearr[0] == "*")
                {
                    Time += "每秒 ";
                }
                else
                {
                    Time += (Timearr[0] + "秒 ");
                }
                return Time;
            }
            catch(Exception)
            {
                // Every failure ends here: a null cron, fewer than five fields, "?" without a
                // sixth field, or a weekday that is not a number, such as "MON".
                return "";
            }
        }
    }
}
