using System;
using System.Windows;
using System.Windows.Controls;
using Remote_config_wpf.Utils;
using ZdfFlatUI;

namespace Remote_config_wpf
{
    /// <summary>
    /// set_time.xaml 的交互逻辑（离线定时 4C83）
    /// </summary>
    public partial class set_time : UserControl
    {
        public delegate void SendEventHandler(object senders, EventArgs e);
        public event SendEventHandler SendEvent;

        /// <summary>
        /// 执行动作：编码为下标（00 关、01 开、02 点动、03 延时开、04 延时点动、05 延时关）
        /// </summary>
        private static readonly string[] ActionTypes = { "关", "开", "点动", "延时开", "延时点动", "延时关" };

        private addrs addrs = new addrs();
        private CheckBox[] actionenable;
        private ComboBox[] actionaddr;
        private ComboBox[] actiontype;
        private ComboBox[] actiontime;

        public set_time()
        {
            InitializeComponent();
            cmb_month.ItemsSource = timemodel.month; //月份，下标12为每月(EE)
            cmb_day.ItemsSource = timemodel.day; //日期，下标31为每天(EE)，32-40为F1-F9
            // Hour 0-23 and minute 0-59 go out as decimal digits; the last item of each is "EE".
            for (int i = 0; i < 24; i++)
            {
                cmb_time.Items.Add(i.ToString().PadLeft(2, '0'));
            }
            cmb_time.Items.Add("每时");
            for (int i = 0; i < 60; i++)
            {
                cmb_minute.Items.Add(i.ToString().PadLeft(2, '0'));
            }
            cmb_minute.Items.Add("每分");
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
            this.Height = 340;
        }

        private void actions_Collapsed(object sender, RoutedEventArgs e)
        {
            this.Height = 40;
        }

        /// <summary>
        /// Frame of 100 hex characters, read back at the same offsets by MainWindow's 4C83 branch:
        /// header 4C8301, enable 6, number 8, spare 10-23, month 24, day 26, hour 28, minute 30
        /// (all decimal digits or "EE"), spare 32-35, eight action slots of 8 from 36.
        /// Returns "" when a field is invalid.
        /// </summary>
        private string get_value()
        {
            string action = getaction();
            if (action == "")
                return "";
            string value = "4C8301";
            value += cb_enable.IsChecked == true ? "01" : "00"; //使能
            value += Convert.ToString(int.Parse(xuhao.Content.ToString()), 16).PadLeft(2, '0'); //序号
            value += "0".PadLeft(14, '0'); //备用
            value += cmb_month.SelectedIndex == 12 ? "EE" : (cmb_month.SelectedIndex + 1).ToString().PadLeft(2, '0'); //月
            if (cmb_day.SelectedIndex < 31)
            {
                value += (cmb_day.SelectedIndex + 1).ToString().PadLeft(2, '0'); //日
            }
            else if (cmb_day.SelectedIndex == 31)
            {
                value += "EE";
            }
            else
            {
                value += "F" + (cmb_day.SelectedIndex - 31).ToString();
            }
            value += cmb_time.SelectedIndex == 24 ? "EE" : cmb_time.SelectedIndex.ToString().PadLeft(2, '0'); //时
            value += cmb_minute.SelectedIndex == 60 ? "EE" : cmb_minute.SelectedIndex.ToString().PadLeft(2, '0'); //分
            value += "0000"; //备用
            value += action;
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
        /// 保存
        /// </summary>
        private void btn_save_Click(object sender, RoutedEventArgs e)
        {
            string value = get_value();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
            System.Diagnostics.Debug.WriteLine("离线定时：" + value.Length + " 内容：" + value);
        }

        /// <summary>
        /// 读取：4C8302, a zero byte, the number, padded to the 100 characters of the frame.
        /// </summary>
        private void btn_read_Click(object sender, RoutedEventArgs e)
        {
            string value = ("4C830200" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16).PadLeft(2, '0')).PadRight(100, '0');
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

        public void initUi()
        {
            cb_enable.IsChecked = false;
            cmb_month.SelectedIndex = 12;
            cmb_day.SelectedIndex = 31;
            cmb_time.SelectedIndex = 0;
            cmb_minute.SelectedIndex = 0;
            for (int i = 0; i < 8; i++)
            {
                actionenable[i].IsChecked = false;
                actionaddr[i].SelectedIndex = 0;
                actiontype[i].SelectedIndex = 0;
                actiontime[i].Text = "1";
            }
        }
    }
}
