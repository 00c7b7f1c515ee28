/*
 * Same form and frame layout as set_Outrange, plus a calibration offset. get_value checks the
 * start, end and offset text, then builds a "4C8601" string whose last bytes carry the offset in
 * hundredths instead of zero padding. Save raises SendEvent only with a non-empty frame. Read
 * resets the fields and then raises a "4C8602" request. Assigning any value to initData resets the
 * fields from outside.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ZdfFlatUI;

namespace Remote_config_wpf {
    /// <summary>
    /// set_range.xaml 的交互逻辑
    /// </summary>
    public partial class set_range : UserControl {
        public delegate void SendEventHandler(object senders, EventArgs e);

        public event SendEventHandler SendEvent;

        /// <summary>
        /// 初始哈设备
        /// </summary>
        public set_range() {
            InitializeComponent();
            addrs addrs = new addrs();
            // The list comes from addrs.mnl, and get_value encodes the selected position rather
            // than the item text.
            cmb_addr.ItemsSource = addrs.mnl;

        }

        /// <summary>
        /// 展开周边参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Expander_Expanded(object sender, RoutedEventArgs e) {
            this.Height = 360;
        }

        /// <summary>
        /// 折叠周边参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void actions_Collapsed(object sender, RoutedEventArgs e) {
            this.Height = 40;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_save_Click(object sender, RoutedEventArgs e) {
            string value = get_value();
            // Nothing is sent when validation returned ""; the debug line still logs the length.
            if(!String.IsNullOrEmpty(value)) SendEvent?.Invoke(value, new EventArgs());
            System.Diagnostics.Debug.WriteLine("量程：" + value.Length + " 内容：" + value);
        }

        public string Get_Value { get { return get_value(); } }

        /// <summary>
        /// 设置值
        /// </summary>
        /// <returns></returns>
        private string get_value() {
            string value = "4C8601";
            if(cb_enable.IsChecked == true) {
                value += "01";
            } else {
                value += "00";
            }
            // The index is "0" plus lowercase hex, which gives two characters only for 0-15 (12
            // gives "0c").
            value += "0" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            value += "0" + (cmb_type.SelectedIndex + 1).ToString();
            if(cmb_addr.SelectedIndex > 14) {
                value += Convert.ToString((cmb_addr.SelectedIndex + 1), 16);
            } else {
                value += "0" + Convert.ToString((cmb_addr.SelectedIndex + 1), 16);
            }
            // Checks run in order and stop at the first failure, each with its own message: the
            // number format of both bounds, the format of the offset, then the offset range -50 to
            // 50 inclusive (50.0 passes, 50.01 fails).
            if(!Regex.IsMatch(tb_startvalue.Text, @"^(-?\d+)(\.\d+)?$") || !Regex.IsMatch(tb_endvalue.Text, @"^(-?\d+)(\.\d+)?$")) {
                ZMessageBox.Show("量程数数据格式不正确！！", "错误提示", EnumPromptType.Error);
                return "";
            } else if(!Regex.IsMatch(tb_pianyi.Text, @"^(-?\d+)(\.\d+)?$")) {
                ZMessageBox.Show("校准数据格式不正确！！", "错误提示", EnumPromptType.Error);
                return "";
            } else if(Convert.ToSingle(tb_pianyi.Text, CultureInfo.InvariantCulture) > 50 || Convert.ToSingle(tb_pianyi.Text, CultureInfo.InvariantCulture) < -50) {
                ZMessageBox.Show("校准数据格式！！数据范围-50~50", "错误提示", EnumPromptType.Error);
                return "";
            }

            // The float bytes come out in machine byte order, as in set_Outrange.
            value += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_startvalue.Text, CultureInfo.InvariantCulture)));
            value += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_endvalue.Text, CultureInfo.InvariantCulture)));
            if(cmb_beizhi.SelectedIndex == 0) {
                value += "0001";
            } else if(cmb_beizhi.SelectedIndex == 1) {
                value += "000A";
            } else if(cmb_beizhi.SelectedIndex == 2) {
                value += "0064";
            }
            // The offset is multiplied by 100, truncated to an int, written as hex padded to eight
            // digits, and only the low four digits are kept. For example, 12.5 gives 1250, then
            // "000004e2", then "04e2". A value of -1.5 gives -150, then "ffffff6a", then "ff6a"
            // (two's complement). "00" closes the frame.
            value += Convert.ToString((Int32) (float.Parse(tb_pianyi.Text, CultureInfo.InvariantCulture) * 100), 16).PadLeft(8, '0').Substring(4, 4) + "00";
            return value;
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_read_Click(object sender, RoutedEventArgs e) {
            // The index follows "000", so a single hex digit keeps the request at its expected
            // width; the trailing zeros pad it.
            string readString = "4C8602000" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16) + "000000000000000000000000000000";
            System.Diagnostics.Debug.WriteLine(readString);
            initUi();
            SendEvent?.Invoke(readString, new EventArgs());
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e) {
            Border border = (Border) sender;
            border.BorderBrush = new SolidColorBrush(Colors.Black);
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e) {
            Border border = (Border) sender;
            border.BorderBrush = new SolidColorBrush(Colors.LightGray);
        }

        /// <summary>
        /// Write-only trigger: the assigned value is ignored, and each assignment resets the
        /// fields.
        /// </summary>
        public bool initData {
            set {
                initUi();
            }
        }

        /// <summary>
        /// This also moves the address back to the first item; the offset box keeps its text.
        /// </summary>
        private void initUi() {
            cb_enable.IsChecked = false;
            cmb_addr.SelectedIndex = 0;
            cmb_type.SelectedIndex = 0;
            tb_startvalue.Text = "00.00";
            tb_endvalue.Text = "00.00";
            cmb_beizhi.SelectedIndex = 0;
        }
        
    }
}
