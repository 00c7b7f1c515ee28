using System.Collections.Generic;

namespace Remote_config_wpf
{
    /// <summary>
    /// Month and day choices of the timer rows, in the order their frames encode by index.
    /// </summary>
    public static class timemodel
    {
        /// <summary>
        /// 1-12 (index+1 in the frame), then index 12 = every month ("EE").
        /// </summary>
        public static List<string> month { get; } = Build(12, "月", "每月", 0);

        /// <summary>
        /// 1-31 (index+1), index 31 = every day ("EE"), indexes 32-40 = the custom 1-9 day settings ("F1"-"F9").
        /// </summary>
        public static List<string> day { get; } = Build(31, "日", "每日", 9);

        /// <summary>
        /// Index 0 = every day ("EE"), indexes 1-9 = the custom 1-9 day settings ("F1"-"F9").
        /// </summary>
        public static List<string> days { get; } = Build(0, "日", "每日", 9);

        private static List<string> Build(int count, string unit, string every, int custom)
        {
            var list = new List<string>();
            for (int i = 1; i <= count; i++)
            {
                list.Add(i + unit);
            }
            list.Add(every);
            for (int i = 1; i <= custom; i++)
            {
                list.Add("自定义" + i + "天");
            }
            return list;
        }
    }
}
