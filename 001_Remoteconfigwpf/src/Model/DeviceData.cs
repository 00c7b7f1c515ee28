using System.Collections.Generic;

namespace Remote_config_wpf.Model
{
    /// <summary>
    /// Configuration for one device, with a string list per rule kind. These are public fields
    /// rather than properties; Newtonsoft.Json serializes public fields by default, so renaming one
    /// changes its JSON key. No list is initialized here, so a list left unset or absent from the
    /// JSON stays null and needs a null check before use.
    /// </summary>
    class DeviceData
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string name;

        /// <summary>
        /// 自动校时
        /// </summary>
        public string IsTime;

        /// <summary>
        /// 抽水 灌溉
        /// </summary>
        public string Outtype;

        /// <summary>
        /// 非定时联动
        /// </summary>
        public List<string> LinkageList;

        /// <summary>
        /// 定时联动
        /// </summary>
        public List<string> TimeList;

        /// <summary>
        /// 定时时段联动
        /// </summary>
        public List<string> TimesList;

        /// <summary>
        /// 范围联动
        /// </summary>
        public List<string> RangeList;

        /// <summary>
        /// 手动量配置
        /// </summary>
        public List<string> MnlList;

        /// <summary>
        /// 继电器状态配置
        /// </summary>
        public List<string> ControlList;

        /// <summary>
        /// 继电器条件配置
        /// </summary>
        public List<string> ConditionList;

        /// <summary>
        /// 水溶液释放器条件
        /// </summary>
        public List<string> PIDLinkageList;

        /// <summary>
        /// 输出量联动
        /// </summary>
        public List<string> OutValueList;

        /// <summary>
        /// 场景
        /// </summary>
        public List<string> ScencList;

        /// <summary>
        /// 开度控制变译
        /// </summary>
        public List<string> BianYiList;

        /// <summary>
        /// 时间范围联动
        /// </summary>
        public List<string> RangeTimeList;

        /// <summary>
        /// 云算设置
        /// </summary>
        public List<string> YunSunList;

        /// <summary>
        /// 手动量设置联动
        /// </summary>
        public List<string> MnlLinkList;

        /// <summary>
        /// 手动量设置订阅
        /// </summary>
        public List<string> MnlTaskList;

        /// <summary>
        /// 继电器订阅
        /// </summary>
        public List<string> JdqTaskList;

        /// <summary>
        /// 继电器轮询运行
        /// </summary>
        public List<string> AuToRunList;

        /// <summary>
        /// 手动设置定义
        /// </summary>
        public List<string> MnlKDList;
    }
}
