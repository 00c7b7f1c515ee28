using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Remote_config_wpf.Utils;
using ZdfFlatUI;

namespace Remote_config_wpf
{
    /// <summary>
    /// set_linkage.xaml 的交互逻辑（单条件联动 4C82）
    /// </summary>
    public partial class set_linkage : UserControl
    {
        public delegate void SendEventHandler(object senders, EventArgs e);
        public event SendEventHandler SendEvent;

        /// <summary>
        /// 联动方式：下标0写A0，下标1写A1（读回时只认A1）
        /// </summary>
        private static readonly string[] LinkageTypes = { "持续联动", "边沿联动" };
        /// <summary>
        /// 条件类型：帧里写下标+1
        /// </summary>
        private static readonly string[] Types = { "模拟量", "开关量" };
        /// <summary>
        /// 判断条件：帧里写下标
        /// </summary>
        private static readonly string[] Conditions = { "大于", "小于", "等于" };

        private addrs addrs = new addrs();
        private RowActions slots;

        public set_linkage()
        {
            InitializeComponent();
            cmb_Linkagetype.ItemsSource = LinkageTypes;
            cmb_type.ItemsSource = Types;
            cmb_addr.ItemsSource = addrs.mnl; //输入地址，帧里写下标+1
            cmb_condition.ItemsSource = Conditions;
            slots = new RowActions(this);
            initUi();
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public string Get_Value
        {
            get { return get_value(); }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            this.Height = 370;
        }

        private void actions_Collapsed(object sender, RoutedEventArgs e)
        {
            this.Height = 40;
        }

        /// <summary>
        /// Frame of 120 hex characters, read back at the same offsets by MainWindow's 4C82 branch:
        /// header 4C8201, enable 6, number 8, spare 10-17, linkage type 18 (A0/A1), type 20
        /// (index+1), input 22 (index+1), condition 24, value 26-33 (float), spare 34, eight action
        /// slots from 36, time enable 100, month 102, day 104, start 106, end 110, spare 114-119.
        /// Returns "" when a field is invalid.
        /// </summary>
        private string get_value()
        {
            if (!Regex.IsMatch(tb_value.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("联动数值填写不正确！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            string action = slots.Get();
            if (action == "")
                return "";
            string value = "4C8201";
            value += cb_isenable.IsChecked == true ? "01" : "00"; //使能
            value += Convert.ToString(int.Parse(xuhao.Content.ToString()), 16).PadLeft(2, '0'); //序号
            value += "0".PadLeft(8, '0'); //备用
            value += cmb_Linkagetype.SelectedIndex == 1 ? "A1" : "A0"; //联动方式
            value += Convert.ToString(cmb_type.SelectedIndex + 1, 16).PadLeft(2, '0'); //条件类型
            value += Convert.ToString(cmb_addr.SelectedIndex + 1, 16).PadLeft(2, '0'); //输入地址
            value += Convert.ToString(cmb_condition.SelectedIndex, 16).PadLeft(2, '0'); //判断条件
            value += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_value.Text, System.Globalization.CultureInfo.InvariantCulture))); //联动数值
            value += "00"; //备用
            value += action;
            value += slots.GetTime();
            value += "000000"; //备用
            return value;
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void btn_save_Click(object sender, RoutedEventArgs e)
        {
            string value = get_value();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
            System.Diagnostics.Debug.WriteLine("联动设置：" + value.Length + " 内容：" + value);
        }

        /// <summary>
        /// 读取：4C8202, a zero byte, the number, padded to the 120 characters of the frame.
        /// </summary>
        private void btn_read_Click(object sender, RoutedEventArgs e)
        {
            string value = ("4C820200" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16).PadLeft(2, '0')).PadRight(120, '0');
            initUi();
            if (SendEvent != null)
                SendEvent(value, new EventArgs());
        }

        public void initUi()
        {
            cb_isenable.IsChecked = false;
            cmb_Linkagetype.SelectedIndex = 0;
            cmb_type.SelectedIndex = 0;
            cmb_addr.SelectedIndex = 0;
            cmb_condition.SelectedIndex = 0;
            tb_value.Text = "0";
            slots.Init();
        }
    }

    /// <summary>
    /// What set_time, set_linkage and setCondition share: the eight action slots
    /// (cb_actionenableN, cmb_actionaddrN, cmb_actiontypeN, cmb_actiontimeN) and, in the two
    /// linkage rows, the timing fields (CbTimeEnable, CmbMonth, CmbDay, TbStartTime, TbEndTime),
    /// found by name in the row and written at the offsets MainWindow.Records reads back.
    /// </summary>
    internal class RowActions
    {
        /// <summary>
        /// 执行动作：编码为下标（00 关、01 开、02 点动、03 延时开、04 延时点动、05 延时关）
        /// </summary>
        private static readonly string[] ActionTypes = { "关", "开", "点动", "延时开", "延时点动", "延时关" };

        private CheckBox[] actionenable = new CheckBox[8];
        private ComboBox[] actionaddr = new ComboBox[8];
        private ComboBox[] actiontype = new ComboBox[8];
        private ComboBox[] actiontime = new ComboBox[8];
        private CheckBox timeenable;
        private ComboBox month, day;
        private HandyControl.Controls.TimePicker start, end;

        public RowActions(FrameworkElement row)
        {
            addrs addrs = new addrs();
            for (int i = 0; i < 8; i++)
            {
                actionenable[i] = (CheckBox)row.FindName("cb_actionenable" + (i + 1));
                actionaddr[i] = (ComboBox)row.FindName("cmb_actionaddr" + (i + 1));
                actiontype[i] = (ComboBox)row.FindName("cmb_actiontype" + (i + 1));
                actiontime[i] = (ComboBox)row.FindName("cmb_actiontime" + (i + 1));
                actionaddr[i].ItemsSource = addrs.jdq; //执行器编号
                actiontype[i].ItemsSource = ActionTypes; //执行动作
            }
            timeenable = row.FindName("CbTimeEnable") as CheckBox;
            month = row.FindName("CmbMonth") as ComboBox;
            day = row.FindName("CmbDay") as ComboBox;
            start = row.FindName("TbStartTime") as HandyControl.Controls.TimePicker;
            end = row.FindName("TbEndTime") as HandyControl.Controls.TimePicker;
            if (month != null)
            {
                month.ItemsSource = timemodel.month;
                day.ItemsSource = timemodel.day;
            }
        }

        /// <summary>
        /// Eight slots of 8 hex characters: executor index+1, action index, time in seconds as
        /// 4 hex digits. A slot that is not enabled is "00000000", which the read-back treats as
        /// empty. Returns "" when an enabled slot has a bad time.
        /// </summary>
        public string Get()
        {
            string value = "";
            for (int i = 0; i < 8; i++)
            {
                if (actionenable[i].IsChecked == true)
                {
                    if (!Utils.Utils.IsNumber(actiontime[i].Text, 1, 65535))
                    {
                        ZMessageBox.Show("动作" + (i + 1) + "时间填写不正确，应填写1~65535整数！！", "错误提示", EnumPromptType.Error);
                        return "";
                    }
                    value += Convert.ToString(actionaddr[i].SelectedIndex + 1, 16).PadLeft(2, '0'); //执行器编号
                    value += Convert.ToString(actiontype[i].SelectedIndex, 16).PadLeft(2, '0'); //执行动作
                    value += Convert.ToString(int.Parse(actiontime[i].Text), 16).PadLeft(4, '0'); //动作时间
                }
                else
                {
                    value += "00000000";
                }
            }
            return value;
        }

        /// <summary>
        /// Month and day as decimal digits; "EE" for every month (index 12) or every day (index
        /// 31), "F1"-"F9" for day indexes 32-40.
        /// </summary>
        public static string MonthDay(ComboBox month, ComboBox day)
        {
            string value = month.SelectedIndex == 12 ? "EE" : (month.SelectedIndex + 1).ToString().PadLeft(2, '0'); //月份
            if (day.SelectedIndex < 31)
            {
                value += (day.SelectedIndex + 1).ToString().PadLeft(2, '0'); //日期
            }
            else if (day.SelectedIndex == 31)
            {
                value += "EE";
            }
            else
            {
                value += "F" + (day.SelectedIndex - 31).ToString();
            }
            return value;
        }

        /// <summary>
        /// 14 characters: time enable, month and day, start and end as HHmm decimal digits. The
        /// fields are written whether or not timing is enabled, so a read-back restores them; an
        /// empty picker takes the current time and shows it.
        /// </summary>
        public string GetTime()
        {
            string value = timeenable.IsChecked == true ? "01" : "00"; //定时使能
            value += MonthDay(month, day);
            if (!start.SelectedTime.HasValue)
                start.SelectedTime = DateTime.Now;
            if (!end.SelectedTime.HasValue)
                end.SelectedTime = DateTime.Now;
            value += start.SelectedTime.Value.ToString("HHmm"); //开始时间
            value += end.SelectedTime.Value.ToString("HHmm"); //结束时间
            return value;
        }

        /// <summary>
        /// Clears the slots; in the linkage rows also the timing, where both pickers get a time:
        /// the read-back only applies the frame's times when both already hold one.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < 8; i++)
            {
                actionenable[i].IsChecked = false;
                actionaddr[i].SelectedIndex = 0;
                actiontype[i].SelectedIndex = 0;
                actiontime[i].Text = "1";
            }
            if (timeenable == null)
                return;
            timeenable.IsChecked = false;
            month.SelectedIndex = 12;
            day.SelectedIndex = 31;
            start.SelectedTime = DateTime.Now;
            end.SelectedTime = DateTime.Now;
        }
    }
}
