/*
 * Edits one linkage entry that maps an analog input range onto an output range, converting between
 * the form and a 70-character hex frame. get_value builds a frame starting 4C8B01, and its tail
 * depends on cmb_outType. Index 0 selects an analog output; index 1 selects an RS485 target that
 * also carries a device address, function code, register, data type and multiplier. btn_save_Click
 * checks the RS485 fields and get_value checks the four floats before SendEvent raises the frame.
 * setValue reads a frame back through AnalysisData, and btn_read_Click resets the form and sends a
 * 4C8B02 request for the entry numbered by xuhao.
 */
using Remote_config_wpf.Model;
using Remote_config_wpf.Utils;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Remote_config_wpf.UserControls
{
    public partial class add_PIDLinkage : UserControl
    {
        /// <summary>
        /// Output choices for the analog type; the frame stores index + 1, so this order fixes the
        /// codes 01 to 08.
        /// </summary>
        private string[] MnlAddrs = new string[] { "D01", "D02", "D03", "D04", "D05", "D06", "D07", "D08" };
        /// <summary>
        /// Output choices for the RS485 type, written into the frame as A1 to A4.
        /// </summary>
        private string[] Rs485Addrs = new string[] { "A1B1", "A2B2", "A3B3", "A4B4" };

        public add_PIDLinkage()
        {
            InitializeComponent();
            addrs addrs = new addrs();
            cmb_addr.ItemsSource = addrs.mnl;
            // The RS485 list is loaded first; cmb_outType_SelectionChanged swaps it when the type
            // selection changes.
            cmb_outaddr.ItemsSource = Rs485Addrs;
            cmb_outaddr.SelectedIndex = 0;
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Heights for the expanded editor and the collapsed header strip.
            Height = 360;
        }

        private void actions_Collapsed(object sender, RoutedEventArgs e)
        {
            Height = 40;
        }

        /// <summary>
        /// Subscribers receive the hex frame as the sender argument.
        /// </summary>
        public delegate void SendEventHandler(object senders, EventArgs e);
        public event SendEventHandler SendEvent;


        private void btn_save_Click(object sender, RoutedEventArgs e)
        {
            // The device address takes two hex digits and the multiplier four, so 255 gives ff and
            // 6000 gives 1770. These checks run for both output types.
            if (!Utils.Utils.IsNumber(TbDevAddr.Text, 0, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("设备地址不正确0-255！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }
            if (!Utils.Utils.IsNumber(TbDataBs.Text, 1, 6000))
            {
                ZdfFlatUI.ZMessageBox.Show("数据倍数不正确1-6000！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }
            // The raw text is padded into four hex digits of the frame, so it must be one to four.
            if (!Regex.IsMatch(TbJcqAddr.Text, "^[0-9A-Fa-f]{1,4}$"))
            {
                ZdfFlatUI.ZMessageBox.Show("寄存器地址请填写1-4位16进制字符！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }

            // get_value shows the error and returns an empty string when a numeric field fails its
            // check; then nothing is sent.
            string text = get_value();

            if (SendEvent != null && !string.IsNullOrEmpty(text))
                SendEvent?.Invoke(text, new EventArgs());
            System.Diagnostics.Debug.WriteLine("DIP输出：" + text.Length + " 内容：" + text);
        }

        /// <summary>
        /// Frame layout by offset: 0 command, 6 enable, 8 sequence, 10 a zero byte, 12 analog
        /// input, 14 and 22 input range floats, 30 output code, 32 and 40 output range floats.
        /// RS485 frames add 48 device address, 50 function code, 52 register, 56 data type and 58
        /// multiplier.
        /// </summary>
        private string get_value()
        {
            //获取当前序号
            string text = "4C8B01";

            if (cb_enable.IsChecked == true)
            {
                text = text + "01";
            }
            else
            {
                text = text + "00";
            }

            // The sequence from xuhao becomes two lowercase hex digits, e.g. 5 gives 05 and 20
            // gives 14.
            if (int.Parse(xuhao.Content.ToString()) < 16)
            {
                text = text + "0" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            else
            {
                text = text + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            text = text + "00";

            // The analog input is its index plus one in hex, e.g. index 10 gives 0b.
            if (Convert.ToString(cmb_addr.SelectedIndex + 1, 16).Length == 1)
            {
                text = text + "0" + Convert.ToString(cmb_addr.SelectedIndex + 1, 16);
            }
            else
            {
                text = text + Convert.ToString(cmb_addr.SelectedIndex + 1, 16);
            }

            // These checks run before any float is converted, so Convert.ToSingle only sees text
            // that matched.
            if (!Regex.IsMatch(tb_instart.Text, "^(-?\\d+)(\\.\\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("模拟量起始数值格式不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Regex.IsMatch(tb_inend.Text, "^(-?\\d+)(\\.\\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("模拟量结束数值格式不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Regex.IsMatch(tb_outstart.Text, "^(-?\\d+)(\\.\\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("输出起始数值格式不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Regex.IsMatch(tb_outend.Text, "^(-?\\d+)(\\.\\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("输出结束数值格式不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }

            // Each float is its four BitConverter bytes as eight hex characters; AnalysisData
            // reverses this with strToHexByte and BitConverter.ToSingle.
            text = text + Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_instart.Text, CultureInfo.InvariantCulture)));
            text = text + Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_inend.Text, CultureInfo.InvariantCulture)));

            if (cmb_outType.SelectedIndex == 0)
            {
                // The analog output code is zero-padded, 01 to 08.
                text += Convert.ToString(cmb_outaddr.SelectedIndex + 1, 16).PadLeft(2, '0');
                text += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_outstart.Text, CultureInfo.InvariantCulture)));
                text += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_outend.Text, CultureInfo.InvariantCulture)));
            }
            else if (cmb_outType.SelectedIndex == 1)
            {
                // Padding with 'A' instead of '0' marks the RS485 type: output 2 becomes A2, and
                // AnalysisData detects the type from that A.
                text += Convert.ToString(cmb_outaddr.SelectedIndex + 1, 16).PadLeft(2, 'A');
                text += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_outstart.Text, CultureInfo.InvariantCulture)));
                text += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_outend.Text, CultureInfo.InvariantCulture)));

                text += Convert.ToString(int.Parse(TbDevAddr.Text), 16).PadLeft(2, '0');
                text += cmb_code.SelectedIndex == 0 ? "06" : "10";
                text += TbJcqAddr.Text.PadLeft(4, '0');
                text += Convert.ToString((CmdDevDataType.SelectedIndex + 1), 16).PadLeft(2, '0');
                // The multiplier takes four hex digits.
                text += Convert.ToString(int.Parse(TbDataBs.Text), 16).PadLeft(4, '0');
            }
            //填充0
            text = text.PadRight(70, '0');

            return text;
        }

        /// <summary>
        /// Write-only: assigning a received frame fills the form through AnalysisData.
        /// </summary>
        public string setValue
        {
            set
            {
                AnalysisData(value);
            }
        }

        /// <summary>
        /// The sequence at offset 8 is not read back. cmb_outType is set before cmb_outaddr because
        /// its SelectionChanged handler swaps the list and resets the selection to 0, which would
        /// otherwise overwrite the decoded output.
        /// </summary>
        private void AnalysisData(string data)
        {
            cb_enable.IsChecked = data.Substring(6, 2) == "00" ? false : true;
            // Input codes above 99 fall back to the first entry.
            cmb_addr.SelectedIndex = Convert.ToInt32(data.Substring(12, 2), 16) <= 99 ? Convert.ToInt32(data.Substring(12, 2), 16) - 1 : 0;

            tb_instart.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(14, 8)), 0).ToString();
            tb_inend.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(22, 8)), 0).ToString();

            // The first character of the output code picks the type: A means RS485, anything else
            // means analog.
            cmb_outType.SelectedIndex = data.Substring(30, 1) == "A" ? 1 : 0;
            tb_outstart.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(32, 8)), 0).ToString();
            tb_outend.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(40, 8)), 0).ToString();
            if (data.Substring(30, 1) == "0")
            {
                cmb_outaddr.SelectedIndex = Convert.ToInt32(data.Substring(31, 1), 16) <= 8 ? Convert.ToInt32(data.Substring(31, 1), 16) - 1 : 0;
            }
            else if (data.Substring(30, 1) == "A")
            {
                // RS485 codes above 4 fall back to the first entry; the fields from offset 48 on
                // are read only for this type.
                cmb_outaddr.SelectedIndex = Convert.ToInt32(data.Substring(31, 1), 16) <= 4 ? Convert.ToInt32(data.Substring(31, 1), 16) - 1 : 0;
                TbDevAddr.Text = Convert.ToInt32(data.Substring(48, 2), 16).ToString();
                cmb_code.SelectedIndex = data.Substring(50, 2) == "06" ? 0 : 1;
                TbJcqAddr.Text = data.Substring(52, 4);
                // Falls back to index 0 when the first digit of the data type exceeds 7.
                CmdDevDataType.SelectedIndex = Convert.ToInt32(data.Substring(56, 1), 16) <= 7 ? Convert.ToInt32(data.Substring(56, 2), 16) - 1 : 0;
                TbDataBs.Text = Convert.ToInt32(data.Substring(58, 4), 16).ToString();
            }
        }
        /// <summary>
        /// Runs only the float checks inside get_value; the address, multiplier and register checks
        /// are in btn_save_Click.
        /// </summary>
        public string GetValue
        {
            get
            {
                return get_value();
            }
        }

        private void btn_read_Click(object sender, RoutedEventArgs e)
        {
            string sequenceHex = "";

            // Same two-digit hex sequence as in get_value.
            if (int.Parse(xuhao.Content.ToString()) < 16)
            {
                sequenceHex = "0" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            else
            {
                sequenceHex = Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }

            //获取当前序号
            string text = "4C8B0200" + sequenceHex + "00000000000000000000000000000000000000000000000000";
            //填充0
            text = text.PadRight(70, '0');
            // The form is cleared before the request is sent.
            initUi();
            SendEvent?.Invoke(text, new EventArgs());
        }

        private void Border_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The cast assumes the handler is attached only to Border elements.
            System.Windows.Controls.Border border = (System.Windows.Controls.Border)sender;
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        }

        private void Border_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Controls.Border border = (System.Windows.Controls.Border)sender;
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGray);
        }

        public bool initData
        {
            // Any assigned value resets the form.
            set
            {
                initUi();
            }
        }


        /// <summary>
        /// Defaults pass the checks in btn_save_Click: address 1, register 0000, multiplier 1, and
        /// 00.00 for each float.
        /// </summary>
        private void initUi()
        {
            cb_enable.IsChecked = false;
            cmb_addr.SelectedIndex = 0;
            tb_instart.Text = "00.00";
            tb_inend.Text = "00.00";
            cmb_outaddr.SelectedIndex = 0;
            tb_outstart.Text = "00.00";
            tb_outend.Text = "00.00";

            cmb_code.SelectedIndex = 0;
            TbDevAddr.Text = "1";
            TbJcqAddr.Text = "0000";
            CmdDevDataType.SelectedIndex = 0;
            TbDataBs.Text = "1";
        }

        private void cmb_outType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The update is skipped if the handler runs before Wp485 is created.
            if (Wp485 != null)
            {
                // RS485 fields are editable only for the RS485 type, and the output list switches
                // between the eight analog entries and the four RS485 entries.
                Wp485.IsEnabled = cmb_outType.SelectedIndex == 1;
                cmb_outaddr.ItemsSource = cmb_outType.SelectedIndex == 0 ? MnlAddrs : Rs485Addrs;
                cmb_outaddr.SelectedIndex = 0;
            }
        }
    }
}
