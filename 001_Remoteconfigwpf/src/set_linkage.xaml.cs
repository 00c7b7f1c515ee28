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
        /// <summary>
        /// 执行动作：编码为下标（00 关、01 开、02 点动、03 延时开、04 延时点动、05 延时关）
        /// </summary>
        private static readonly string[] ActionTypes = { "关", "开", "点动", "延时开", "延时点动", "延时关" };

        private addrs addrs = new addrs();
        private CheckBox[] actionenable;
        private ComboBox[] actionaddr;
        private ComboBox[] actiontype;
        private ComboBox[] actiontime;

        public set_linkage()
        {
            InitializeComponent();
            cmb_Linkagetype.ItemsSource = LinkageTypes;
            cmb_type.ItemsSource = Types;
            cmb_addr.ItemsSource = addrs.mnl; //输入地址，帧里写下标+1
            cmb_condition.ItemsSource = Conditions;
            CmbMonth.ItemsSource = timemodel.month;
            CmbDay.ItemsSource = timemodel.day;
            actionenable = new CheckBox[] { cb_actionenable1, cb_actionenable2, cb_actionenable3, cb_actionenable4, cb_actionenable5, cb_actionenable6, cb_actionenable7, cb_actionenable8 };
            actionaddr = new ComboBox[] { cmb_actionaddr1, cmb_actionaddr2, cmb_actionaddr3, cmb_actionaddr4, cmb_actionaddr5, cmb_actionaddr6, cmb_actionaddr7, cmb_actionaddr8 };
            actiontype = new ComboBox[] { cmb_actiontype1, cmb_actiontype2, cmb_actiontype3, cmb_actiontype4, cmb_actiontype5, cmb_actiontype6, cmb_actiontype7, cmb_actiontype8 };
            actiontime = new ComboBox[] { cmb_actiontime1, cmb_actiontime2, cmb_actiontime3, cmb_actiontime4, cmb_actiontime5, cmb_actiontime6, cmb_actiontime7, cmb_actiontime8 };
            for (int i = 0; i < 8; i++)
            {
                actionaddr[i].ItemsSource = addrs.jdq; //执行器编号
                actiontype[i].ItemsSource = ActionTypes; //执行动作
            }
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
            string action = getaction();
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
            value += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_value.Text))); //联动数值
            value += "00"; //备用
            value += action;
            value += gettime();
            value += "000000"; //备用
            return value;
        }

        /// <summary>
        /// Eight slots of 8 hex characters: executor index+1, action index, time in seconds as
        /// 4 hex digits. A slot that is not enabled is "00000000", which the read-back treats as
        /// empty. Returns "" when an enabled slot has a bad time.
        /// </summary>
        private string getaction()
        {
            string value = "";
            for (int i = 0; i < 8; i++)
            {
                if (actionenable[i].IsChecked == true)
                {
                    if (!Utils.Utils.IsMuber(actiontime[i].Text, 1, 65535))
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
        /// 14 characters: time enable, month and day (decimal digits, "EE", "F1"-"F9"), start and
        /// end as HHmm decimal digits. The fields are written whether or not timing is enabled, so
        /// a read-back restores them; an empty picker takes the current time and shows it.
        /// </summary>
        private string gettime()
        {
            string value = CbTimeEnable.IsChecked == true ? "01" : "00"; //定时使能
            value += CmbMonth.SelectedIndex == 12 ? "EE" : (CmbMonth.SelectedIndex + 1).ToString().PadLeft(2, '0'); //月份
            if (CmbDay.SelectedIndex < 31)
            {
                value += (CmbDay.SelectedIndex + 1).ToString().PadLeft(2, '0'); //日期
            }
            else if (CmbDay.SelectedIndex == 31)
            {
                value += "EE";
            }
            else
            {
                value += "F" + (CmbDay.SelectedIndex - 31).ToString();
            }
            if (!TbStartTime.SelectedTime.HasValue)
                TbStartTime.SelectedTime = DateTime.Now;
            if (!TbEndTime.SelectedTime.HasValue)
                TbEndTime.SelectedTime = DateTime.Now;
            value += TbStartTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0') + TbStartTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0'); //开始时间
            value += TbEndTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0') + TbEndTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0'); //结束时间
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

        public bool initData
        {
            set
            {
                initUi();
            }
        }

        /// <summary>
        /// Both pickers get a time here: the read-back only applies the frame's times when both
        /// already hold one.
        /// </summary>
        public void initUi()
        {
            cb_isenable.IsChecked = false;
            cmb_Linkagetype.SelectedIndex = 0;
            cmb_type.SelectedIndex = 0;
            cmb_addr.SelectedIndex = 0;
            cmb_condition.SelectedIndex = 0;
            tb_value.Text = "0";
            for (int i = 0; i < 8; i++)
            {
                actionenable[i].IsChecked = false;
                actionaddr[i].SelectedIndex = 0;
                actiontype[i].SelectedIndex = 0;
                actiontime[i].Text = "1";
            }
            CbTimeEnable.IsChecked = false;
            CmbMonth.SelectedIndex = 12;
            CmbDay.SelectedIndex = 31;
            TbStartTime.SelectedTime = DateTime.Now;
            TbEndTime.SelectedTime = DateTime.Now;
        }
    }
}
