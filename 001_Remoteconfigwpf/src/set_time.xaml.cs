using System;
using System.Windows;
using System.Windows.Controls;

namespace Remote_config_wpf
{
    /// <summary>
    /// set_time.xaml 的交互逻辑（离线定时 4C83）
    /// </summary>
    public partial class set_time : UserControl
    {
        public delegate void SendEventHandler(object senders, EventArgs e);
        public event SendEventHandler SendEvent;

        private RowActions slots;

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
            string action = slots.Get();
            if (action == "")
                return "";
            string value = "4C8301";
            value += cb_enable.IsChecked == true ? "01" : "00"; //使能
            value += Convert.ToString(int.Parse(xuhao.Content.ToString()), 16).PadLeft(2, '0'); //序号
            value += "0".PadLeft(14, '0'); //备用
            value += RowActions.MonthDay(cmb_month, cmb_day); //月日
            value += cmb_time.SelectedIndex == 24 ? "EE" : cmb_time.SelectedIndex.ToString().PadLeft(2, '0'); //时
            value += cmb_minute.SelectedIndex == 60 ? "EE" : cmb_minute.SelectedIndex.ToString().PadLeft(2, '0'); //分
            value += "0000"; //备用
            value += action;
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

        public void initUi()
        {
            cb_enable.IsChecked = false;
            cmb_month.SelectedIndex = 12;
            cmb_day.SelectedIndex = 31;
            cmb_time.SelectedIndex = 0;
            cmb_minute.SelectedIndex = 0;
            slots.Init();
        }
    }
}
