/*
 * Edits one indexed range entry and turns it into a hex command string. Save checks the fields and
 * builds a "4C8601" frame. Read clears the fields first and then builds a "4C8602" request for the
 * same index. Both strings leave the control only through SendEvent, with the string itself passed
 * as the sender, so nothing happens unless a handler is attached. The expander handlers switch the
 * control's height between 40 and 360.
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
    /// set_Outrange.xaml 的交互逻辑
    /// </summary>
    public partial class set_Outrange : UserControl {
        public delegate void SendEventHandler(object senders, EventArgs e);

        public event SendEventHandler SendEvent;

        public set_Outrange() {
            InitializeComponent();
            // get_value encodes the item's position, not its text: index 0 ("D01") becomes "01"
            // and index 3 becomes "04".
            cmb_addr.ItemsSource = new string[] { "D01", "D02", "D03", "D04" };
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
            // An empty string means a check failed and the message box was already shown, so
            // nothing is sent; the debug line below still runs.
            if(!String.IsNullOrEmpty(value)) SendEvent?.Invoke(value, new EventArgs());
            System.Diagnostics.Debug.WriteLine("量程：" + value.Length + " 内容：" + value);
        }

        public string Get_Value { get { return get_value(); } }

        /// <summary>
        /// 设置值
        /// </summary>
        /// <returns></returns>
        private string get_value() {
            // Fields are appended in this order: enable flag, index, type, address, start float,
            // end float, multiplier code, then fixed padding.
            string value = "4C8601";
            if(cb_enable.IsChecked == true) {
                value += "01";
            } else {
                value += "00";
            }
            // The index is written as lowercase hex behind one "0", so 11 gives "0b"; only 0-15
            // yield a two-character field.
            value += "0" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            value += "0" + (cmb_type.SelectedIndex + 1).ToString();
            // Address position + 1 in lowercase hex, two characters wide: index 9 gives "0a" and
            // index 15 gives "10".
            if(cmb_addr.SelectedIndex > 14) {
                value += Convert.ToString((cmb_addr.SelectedIndex + 1), 16);
            } else {
                value += "0" + Convert.ToString((cmb_addr.SelectedIndex + 1), 16);
            }
            // Both bounds must be an optional minus sign, digits and an optional fraction: "-12.5"
            // passes, while "1e3" and ".5" fail. On failure the partly built string is dropped and
            // "" is returned.
            if(!Regex.IsMatch(tb_startvalue.Text, @"^(-?\d+)(\.\d+)?$") || !Regex.IsMatch(tb_endvalue.Text, @"^(-?\d+)(\.\d+)?$")) {
                ZMessageBox.Show("量程数数据格式不正确！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            // BitConverter yields the float's four bytes in machine byte order
            // (BitConverter.IsLittleEndian) before they are turned into hex.
            value += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_startvalue.Text, CultureInfo.InvariantCulture)));
            value += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_endvalue.Text, CultureInfo.InvariantCulture)));
            // Multiplier code 1, 10 or 100 as four hex digits; any other selection appends nothing
            // and shortens the frame.
            if(cmb_beizhi.SelectedIndex == 0) {
                value += "0001";
            } else if(cmb_beizhi.SelectedIndex == 1) {
                value += "000A";
            } else if(cmb_beizhi.SelectedIndex == 2) {
                value += "0064";
            }
            value += "000000";
            return value;
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_read_Click(object sender, RoutedEventArgs e) {
            // Read request: "4C8602", the index behind "000", then zero padding. The fields are
            // reset before the request is raised.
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
        /// The address selection is left as it was.
        /// </summary>
        private void initUi() {
            cb_enable.IsChecked = false;
            cmb_type.SelectedIndex = 0;
            tb_startvalue.Text = "00.00";
            tb_endvalue.Text = "00.00";
            cmb_beizhi.SelectedIndex = 0;
        }
    }
}
