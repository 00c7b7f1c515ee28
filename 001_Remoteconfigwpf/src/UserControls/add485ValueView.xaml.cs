/*
 * Turns the fields of this expandable panel into a hex command string for one 485 data point and
 * passes it to the host through SendEvent. Save checks the two addresses and calls get_value,
 * which appends fixed-width hex fields in order and returns an empty string, after showing a
 * message, when a field does not fit. Read sends a query with only the sequence number and resets
 * the fields through initUi.
 */
using Microsoft.Win32;
using Remote_config_wpf.Utils;
using System;
using System.Globalization;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// add485ValueView.xaml 的交互逻辑
    /// </summary>
    public partial class add485ValueView : UserControl
    {
        public add485ValueView()
        {
            InitializeComponent();
            // The selected position in this list, not its text, goes into the frame as index plus
            // 11, so the list order fixes those codes.
            addrs addrs = new addrs();
            cmb_addr.ItemsSource = addrs.setValueaddr;
        }

        #region 委托

        /// <summary>
        /// Handlers receive the built hex string as the first argument, not the control.
        /// </summary>
        public delegate void SendEventHandler(object senders, EventArgs e);
        public event SendEventHandler SendEvent;
        #endregion

        /// <summary>
        /// Sets the panel height directly: 360 while expanded, 40 when collapsed.
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            Height = 360;
        }

        private void actions_Collapsed(object sender, RoutedEventArgs e)
        {
            Height = 40;
        }

        private void btn_save_Click(object sender, RoutedEventArgs e)
        {
            // Only this handler checks the 1-255 range; get_value, and so Get_Value, parses
            // tb_485addr without it.
            if (!Utils.Utils.IsNumber(tb_485addr.Text, 1, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("485设备地址请填写1-255！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }
            // The raw text goes into the frame, so a space fails this check; get_value checks the
            // length.
            if (!Regex.IsMatch(tb_startaddr.Text, "^[0-9A-Fa-f]+$"))
            {
                ZdfFlatUI.ZMessageBox.Show("寄存器地址请填写16进制字符！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }
            string send_value = get_value();
            if (SendEvent !=null && !string.IsNullOrEmpty(send_value))
            {
                // An empty string means get_value already showed its message, so nothing is sent.
                SendEvent(send_value, new EventArgs());
            }
            Debug.WriteLine("485采集：" + send_value.Length + " 内容：" + send_value);
        }

        public string Get_Value { get => get_value(); }
        private string get_value()
        {
            // Numbers are added as hex with Convert.ToString, which writes lowercase letters;
            // tb_startaddr is copied as typed.
            string send_value = "4C8E01";
            if (cb_enable.IsChecked == true)
            {
                send_value = send_value + "01";
            }
            else
            {
                send_value = send_value + "00";
            }
            // The sequence number becomes two hex digits, e.g. 5 gives "05" and 20 gives "14".
            if (int.Parse(xuhao.Content.ToString()) < 16)
            {
                send_value = send_value + "0" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            else
            {
                send_value = send_value + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            // The name's hex is left-padded with zeros to 30 characters (15 bytes); a longer name
            // stops the build with a toast rather than a dialog.
            string datavalue = Utils.Utils.Str2Hex(tb_name.Text);
            if (datavalue.Length < 30)
            {
                int count = 30 - datavalue.Length;
                for (int i = 0; i < count; i++)
                {
                    datavalue = "0" + datavalue;
                }
            }
            else if (datavalue.Length > 30)
            {
                HandyControl.Controls.Growl.ErrorGlobal("数据名称超长！！");
                return "";
            }
            send_value = send_value + datavalue;
            // The port is "0" plus index+1, so the first entry gives "01".
            send_value = send_value + "0" + (cmb_485.SelectedIndex + 1);
            send_value = send_value + Convert.ToString(int.Parse(tb_485addr.Text), 16).PadLeft(2, '0');
            // Index 0 adds "06" and index 1 adds "10"; any other index adds nothing, so the frame
            // is two characters shorter.
            if (cmb_code.SelectedIndex == 0)
            {
                send_value = send_value + "06";
            }
            else if (cmb_code.SelectedIndex == 1)
            {
                send_value = send_value + "10";
            }

            // The register address is left-padded to four characters, e.g. "1A" becomes "001A";
            // empty or longer input is rejected.
            if (tb_startaddr.Text.Length > 4 || string.IsNullOrEmpty(tb_startaddr.Text))
            {
                ZdfFlatUI.ZMessageBox.Show("寄存器地址超长或未填写！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            else
            {
                if (tb_startaddr.Text.Length == 1)
                {
                    send_value = send_value + "000" + tb_startaddr.Text;
                }
                else if (tb_startaddr.Text.Length == 2)
                {
                    send_value = send_value + "00" + tb_startaddr.Text;
                }
                else if (tb_startaddr.Text.Length == 3)
                {
                    send_value = send_value + "0" + tb_startaddr.Text;
                }
                else if (tb_startaddr.Text.Length == 4)
                {
                    send_value = send_value + tb_startaddr.Text;
                }
                send_value = send_value + Convert.ToString(cmb_type.SelectedIndex + 1, 16).PadLeft(2, '0');
                // The multiplier must be a non-negative whole number; the offset may be negative
                // with decimals, e.g. "-1.5".
                if (!Regex.IsMatch(tb_value.Text, @"^\d+$") || !Regex.IsMatch(tb_startvalue.Text, @"^(-?\d+)(\.\d+)?$"))
                {
                    ZdfFlatUI.ZMessageBox.Show("数据倍数或偏移数值格式不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                    return "";
                }
                // The multiplier's hex must fit in four digits (up to 65535), e.g. 10 becomes
                // "000a".
                string value = Convert.ToString(int.Parse(tb_value.Text), 16);
                if(value.Length > 4)
                {
                    ZdfFlatUI.ZMessageBox.Show("数据倍数超长！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                    return "";
                }
                int count = 4 - value.Length;
                for (int i = 0; i < count; i++)
                {
                    value = "0" + value;
                }
                send_value = send_value + value;
                // Parsing with the invariant culture means "." is the decimal point; the four
                // float bytes go to bytesToHex in the order BitConverter returns them.
                byte[] bytes = BitConverter.GetBytes(Convert.ToSingle(tb_startvalue.Text, CultureInfo.InvariantCulture));
                send_value = send_value + Utils.Utils.bytesToHex(bytes);
                send_value = send_value + Convert.ToString(cmb_addr.SelectedIndex + 11, 16).PadLeft(2, '0');
                send_value = send_value + "00";
                // The length byte counts the encoded unit bytes before padding; the hex is then
                // right-padded to 10 characters, e.g. a 2-byte unit gives "02", its 4 hex
                // characters and 6 zeros.
                string unitHex = Utils.Utils.Str2HexGB(tb_init.Text);
                string unitLength = (unitHex.Length / 2).ToString("x2");
                if (unitHex.Length > 10)
                {
                    ZdfFlatUI.ZMessageBox.Show("单位超长！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                    return "";
                }
                int count2 = 10 - unitHex.Length;
                for (int i = 0; i < count2; i++)
                {
                    unitHex = unitHex + "0";
                }
                send_value = send_value + unitLength + unitHex;
                return send_value;
            }
        }

        /// <summary>
        /// The query holds "4C8E02", "00", the sequence number in two hex digits and a run of
        /// zeros.
        /// </summary>
        private void btn_read_Click(object sender, RoutedEventArgs e)
        {
            string serial_dom = "";
            serial_dom = Convert.ToString(int.Parse(xuhao.Content.ToString()), 16).PadLeft(2, '0');
            string send_value = "4C8E0200" + serial_dom + "0000000000000000000000000000000000000000000000000000000000000000000000";
            Debug.WriteLine(send_value.Length + "  " + send_value);
            // Resetting before sending discards typed values even when no handler is attached.
            initUi();
            if (SendEvent != null)
            {
                SendEvent(send_value, new EventArgs());
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            var border = (Border)sender;
            border.BorderBrush = new SolidColorBrush(Colors.Black);
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            var border = (Border)sender;
            border.BorderBrush = new SolidColorBrush(Colors.LightGray);
        }

        /// <summary>
        /// The assigned value is ignored; any assignment resets the fields.
        /// </summary>
        public bool initData { set => initUi(); }
        /// <summary>
        /// The unit text and cmb_addr are not reset here.
        /// </summary>
        private void initUi()
        {
            cb_enable.IsChecked = false;
            tb_name.Text = "数据名称";
            cmb_485.SelectedIndex = 0;
            cmb_code.SelectedIndex = 0;
            tb_485addr.Text = "01";
            tb_startaddr.Text = "0000";
            cmb_type.SelectedIndex = 0;
            tb_value.Text = "1";
            tb_startvalue.Text = "00.00";
        }
    }

}
