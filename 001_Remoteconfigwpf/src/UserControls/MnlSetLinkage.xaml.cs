using Remote_config_wpf.Utils;
using System.Diagnostics;
using System;
using System.Windows.Controls;
using System.Windows;
using System.Text.RegularExpressions;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// MnlSetLinkage.xaml 的交互逻辑（模拟量差值联动继电器开关 4D9E）
    /// </summary>
    public partial class MnlSetLinkage : UserControl
    {
        /// <summary>
        /// 联动方式：帧里写下标。下标0差值达上限开、达下限关；下标1相反。
        /// </summary>
        private static readonly string[] LinkTypes = { "上限开下限关", "上限关下限开" };

        private addrs addrs = new addrs();
        public MnlSetLinkage()
        {
            InitializeComponent();

            // Relay boxes 1 to 48; getaction and setaction parse each box's Content as its number.
            for (int i = 1; i < 49; i++)
            {
                CheckBox checkBox = new CheckBox();
                checkBox.Width = 36;
                checkBox.Margin = new Thickness(4);
                checkBox.Content = i.ToString();
                contents.Children.Add(checkBox);
            }
            CmbLinkType.ItemsSource = LinkTypes; //联动方式
            CmbMnlMunber1.ItemsSource = addrs.mnl; //模入地址（被减数）
            CmbMnlMunber2.ItemsSource = addrs.mnl; //模入地址（减数）
            CmbMonth.ItemsSource = timemodel.month; //月份
            CmbDay.ItemsSource = timemodel.day; //日期
            CmbMonth.SelectedIndex = 12; //每月
            CmbDay.SelectedIndex = 31; //每天
            initUi();
        }

        public event SendEventHandler SendEvent;
        public delegate void SendEventHandler(object senders, EventArgs e);

        public string Get_Value { get { return getLinkValue(); } }

        /// <summary>
        /// Takes a 120-character frame in the layout getLinkValue writes.
        /// </summary>
        public string setValue
        {
            set
            {
                AnalysisData(value);
            }
        }

        /// <summary>
        /// 解析模拟量差值联动配置
        /// </summary>
        private void AnalysisData(string data)
        {
            CbEnable.IsChecked = data.Substring(6, 2) == "01"; //使能
            CmbLinkType.SelectedIndex = Convert.ToInt32(data.Substring(18, 2), 16); //联动方式
            CmbMnlMunber1.SelectedIndex = Convert.ToInt32(data.Substring(20, 2), 16) - 1; //被减数通道
            CmbMnlMunber2.SelectedIndex = Convert.ToInt32(data.Substring(22, 2), 16) - 1; //减数通道
            TbUpValue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(26, 8)), 0).ToString(); //差值上限
            TbDownValue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(34, 8)), 0).ToString(); //差值下限
            setaction(data.Substring(42, 12)); //继电器
            CbTimeEnable.IsChecked = data.Substring(80, 2) == "01"; //定时使能
            // Month and day are decimal digits, as getTimeValue writes them.
            CmbMonth.SelectedIndex = data.Substring(82, 2) == "EE" ? 12 : int.Parse(data.Substring(82, 2)) - 1;
            if (data.Substring(84, 2) == "EE")
            {
                CmbDay.SelectedIndex = 31;
            }
            else if (data.Substring(84, 1) == "F")
            {
                CmbDay.SelectedIndex = 31 + int.Parse(data.Substring(85, 1));
            }
            else if (int.Parse(data.Substring(84, 2)) <= 31)
            {
                CmbDay.SelectedIndex = int.Parse(data.Substring(84, 2)) - 1;
            }
            try
            {
                TbStartTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(86, 2) + ":" + data.Substring(88, 2) + ":00"); //开始时间
                TbEndTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(90, 2) + ":" + data.Substring(92, 2) + ":00"); //结束时间
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Six bytes, one bit per relay: byte k holds relays 8k+1 to 8k+8, lowest relay in bit 0.
        /// </summary>
        private void setaction(string data)
        {
            foreach (Control control in contents.Children)
            {
                if (control is CheckBox checkBox)
                {
                    int n = int.Parse(checkBox.Content.ToString()) - 1;
                    checkBox.IsChecked = ((Convert.ToInt32(data.Substring(n / 8 * 2, 2), 16) >> (n % 8)) & 1) == 1;
                }
            }
        }

        /// <summary>
        /// The inverse of setaction, uppercase hex.
        /// </summary>
        private string getaction()
        {
            int[] bytes = new int[6];
            foreach (Control control in contents.Children)
            {
                if (control is CheckBox checkBox && checkBox.IsChecked == true)
                {
                    int n = int.Parse(checkBox.Content.ToString()) - 1;
                    bytes[n / 8] |= 1 << (n % 8);
                }
            }
            string data = "";
            for (int i = 0; i < 6; i++)
            {
                data += bytes[i].ToString("X2");
            }
            return data;
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            this.Height = 300;//展开
        }

        private void actions_Collapsed(object sender, RoutedEventArgs e)
        {
            // Stays tall while timing is on, because the time row sits below the expander.
            if (CbTimeEnable.IsChecked == true)
                this.Height = 300;//折叠
            else
                this.Height = 40;//折叠
        }

        private void CbTimeEnable_Checked(object sender, RoutedEventArgs e)
        {
            if (SpTimeControl != null)
                SpTimeControl.Visibility = Visibility.Visible;
            this.Height = 300;
        }

        private void CbTimeEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            if (SpTimeControl != null)
                SpTimeControl.Visibility = Visibility.Hidden;
            if (actions.IsExpanded)
                this.Height = 300;
            else
                this.Height = 40;
        }

        /// <summary>
        /// 写入
        /// </summary>
        private void BtnSetLink(object sender, RoutedEventArgs e)
        {
            string data = getLinkValue();
            if (SendEvent != null && !string.IsNullOrEmpty(data)) SendEvent(data, new EventArgs());
            Debug.WriteLine("模拟量差值联动==》" + data.Length + "内容：" + data);
        }

        /// <summary>
        /// 读取本位号：4D9E0201, the number, padded to the 120 characters of the frame.
        /// </summary>
        private void BtnReadLink(object sender, RoutedEventArgs e)
        {
            string data = ("4D9E0201" + Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0')).PadRight(120, '0');
            initUi();
            if (SendEvent != null) SendEvent(data, new EventArgs());
            Debug.WriteLine("模拟量差值联动读取==》" + data.Length + "内容：" + data);
        }

        /// <summary>
        /// Frame of 120 hex characters, read back by AnalysisData at the same offsets: header
        /// 4D9E01, enable 6, number 8, spare 10-17, link type 18, channel 20 minus channel 22
        /// (index+1 each), spare 24, upper 26-33 and lower 34-41 (floats), relays 42-53, spare
        /// 54-79, time block 80-99 (enable, month, day, start hhmm, end hhmm, 3 spare bytes),
        /// spare 100-119. Returns "" when a field is invalid.
        /// </summary>
        private string getLinkValue()
        {
            if (!Regex.IsMatch(TbUpValue.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("差值上限填写不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Regex.IsMatch(TbDownValue.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("差值下限填写不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            string data = "4D9E01";
            data += CbEnable.IsChecked == true ? "01" : "00"; //使能
            data += Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0'); //本位号
            data += "0".PadLeft(8, '0'); //备用
            data += Convert.ToString(CmbLinkType.SelectedIndex, 16).PadLeft(2, '0'); //联动方式
            data += Convert.ToString(CmbMnlMunber1.SelectedIndex + 1, 16).PadLeft(2, '0'); //被减数通道
            data += Convert.ToString(CmbMnlMunber2.SelectedIndex + 1, 16).PadLeft(2, '0'); //减数通道
            data += "00"; //备用
            data += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbUpValue.Text, System.Globalization.CultureInfo.InvariantCulture))); //差值上限
            data += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbDownValue.Text, System.Globalization.CultureInfo.InvariantCulture))); //差值下限
            data += getaction(); //继电器
            data += "0".PadLeft(26, '0'); //备用
            data += getTimeValue(); //定时
            data += "0".PadLeft(20, '0'); //备用
            return data;
        }

        /// <summary>
        /// 20 characters: time enable, month and day (decimal digits, "EE", "F1"-"F9"), start and
        /// end hhmm, 3 spare bytes. Written whether or not timing is on, so a read-back restores
        /// every field; an empty picker is sent as 00:00.
        /// </summary>
        private string getTimeValue()
        {
            string data = CbTimeEnable.IsChecked == true ? "01" : "00"; //定时启用
            data += RowActions.MonthDay(CmbMonth, CmbDay); //月日
            data += TbStartTime.SelectedTime == null ? "0000" : TbStartTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0') + TbStartTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0'); //开始时间
            data += TbEndTime.SelectedTime == null ? "0000" : TbEndTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0') + TbEndTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0'); //结束时间
            data += "000000"; //预留
            return data;
        }

        public void initUi()
        {
            CbEnable.IsChecked = false;
            CmbLinkType.SelectedIndex = 0;
            CmbMnlMunber1.SelectedIndex = 0;
            CmbMnlMunber2.SelectedIndex = 0;
            TbUpValue.Text = "1";
            TbDownValue.Text = "1";
        }
    }
}
