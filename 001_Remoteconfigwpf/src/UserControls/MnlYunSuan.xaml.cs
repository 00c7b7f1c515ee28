/*
 * Edits one data operation task and converts it to and from a 40-character hexadecimal frame. The
 * task has two operands, an operation, an address byte and a decimal setting. AnalysisData and
 * getYunSuanValue read and write the same fields at the same offsets, so both must change
 * together. Each operand is either a literal number or an entry of addrs.mnl, and the type combo
 * boxes switch the value box between free text and that list. The buttons raise SendEvent with the
 * frame string, or with a read request after the form is reset.
 */
using System;
using System.Globalization;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using ZdfFlatUI;

namespace Remote_config_wpf.UserControls
{
    public partial class MnlYunSuan : UserControl
    {
        public delegate void SendEventHandler(object senders, EventArgs e);

        public event SendEventHandler SendEvent;

        /// <summary>
        /// Supplies the entries shown in a value box when its operand is not a literal.
        /// </summary>
        private addrs addrs = new addrs();

        public MnlYunSuan()
        {
            InitializeComponent();
        }

        public string Get_value
        {
            get { return getYunSuanValue(); }
        }

        public string Get_Value
        {
            get { return getYunSuanValue(); }
        }

        public string setValue
        {
            set { AnalysisData(value); }
        }

        public bool initData
        {
            set { initUi(); }
        }

        /// <summary>
        /// Offsets count hex characters: 6 enable, 10 address, 12 decimal, 14 and 26 operand types,
        /// 16 and 28 four-byte floats, 24 operation. Each type index is set before its value, so
        /// the selection handler has already switched the box to text or list.
        /// </summary>
        private void AnalysisData(string data)
        {
            CbEnable.IsChecked = data.Substring(6, 2) == "01";
            // Stored as index + 85, so byte 0x58 selects index 3.
            CmbUpAddr.SelectedIndex = Convert.ToInt32(data.Substring(10, 2), 16) - 85;
            CmbDecimal.SelectedIndex = Convert.ToInt32(data.Substring(12, 2), 16);

            int value1Type = Convert.ToInt32(data.Substring(14, 2), 16);
            CmbValue1Type.SelectedIndex = value1Type - 1;
            float value1 = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(16, 8)), 0);
            // Type 1 is a literal number, shown in fixed point with enough places for any float
            // because the save check takes no exponent. For any other type the float holds the
            // address list index plus 1.
            if (value1Type == 1)
                CmbValue1.Text = value1.ToString("0.#############################################", CultureInfo.InvariantCulture);
            else
                CmbValue1.SelectedIndex = Convert.ToInt32(value1) - 1;

            // The operation and operand types are 1-based in the frame.
            CmbYunSuanType.SelectedIndex = Convert.ToInt32(data.Substring(24, 2), 16) - 1;

            int value2Type = Convert.ToInt32(data.Substring(26, 2), 16);
            CmbValue2Type.SelectedIndex = value2Type - 1;
            float value2 = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(28, 8)), 0);
            if (value2Type == 1)
                CmbValue2.Text = value2.ToString("0.#############################################", CultureInfo.InvariantCulture);
            else
                CmbValue2.SelectedIndex = Convert.ToInt32(value2) - 1;
        }

        private void BtnSetTask(object sender, RoutedEventArgs e)
        {
            string value = getYunSuanValue();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
            Debug.WriteLine("数据运算==》" + value.Length + "内容：" + value);
        }

        private void BtnReadTask(object sender, RoutedEventArgs e)
        {
            // Padded to the length of a full frame, with the task number at offset 8 as in a
            // write.
            string value = ("4C880201" + Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0')).PadRight(40, '0');
            initUi();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
            Debug.WriteLine("模拟量循环任务读取==》" + value.Length + "内容：" + value);
        }

        /// <summary>
        /// A literal must be an optional minus, digits and an optional fraction, so forms such as
        /// 1e5, +1 or .5 are refused before Convert.ToSingle sees them. An empty result after the
        /// message tells BtnSetTask that there is nothing to send.
        /// </summary>
        private string getYunSuanValue()
        {
            if (CmbValue1Type.SelectedIndex == 0 && !Regex.IsMatch(CmbValue1.Text, "^(-?\\d+)(\\.\\d+)?$"))
            {
                ZMessageBox.Show("运算数值1填写错误！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            if (CmbValue2Type.SelectedIndex == 0 && !Regex.IsMatch(CmbValue2.Text, "^(-?\\d+)(\\.\\d+)?$"))
            {
                ZMessageBox.Show("运算数值2填写错误！！", "错误提示", EnumPromptType.Error);
                return "";
            }

            string value = "4C8801";
            value += CbEnable.IsChecked.GetValueOrDefault() ? "01" : "00";
            value += Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0');
            value += Convert.ToString(CmbUpAddr.SelectedIndex + 85, 16).PadLeft(2, '0');
            value += Convert.ToString(CmbDecimal.SelectedIndex, 16).PadLeft(2, '0');
            value += Convert.ToString(CmbValue1Type.SelectedIndex + 1, 16).PadLeft(2, '0');
            // A literal is stored as its float bytes, and an address as its list index + 1
            // converted to a float. Index 2 becomes 3.0, and AnalysisData turns it back into index
            // 2. BitConverter uses the machine byte order in both directions.
            value += CmbValue1Type.SelectedIndex == 0
                ? Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(CmbValue1.Text, CultureInfo.InvariantCulture)))
                : Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(CmbValue1.SelectedIndex + 1)));
            value += Convert.ToString(CmbYunSuanType.SelectedIndex + 1, 16).PadLeft(2, '0');
            value += Convert.ToString(CmbValue2Type.SelectedIndex + 1, 16).PadLeft(2, '0');
            value += CmbValue2Type.SelectedIndex == 0
                ? Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(CmbValue2.Text, CultureInfo.InvariantCulture)))
                : Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(CmbValue2.SelectedIndex + 1)));
            // Two zero bytes fill the frame to 40 characters.
            value += "0".PadLeft(4, '0');
            return value;
        }

        private void CmbValue1Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // CmbValue1 is null until InitializeComponent has created it, and a selection set in
            // XAML can raise this event before then.
            if (CmbValue1 == null)
                return;
            if (CmbValue1Type.SelectedIndex == 0)
            {
                CmbValue1.IsEditable = true;
                CmbValue1.ItemsSource = null;
            }
            else
            {
                CmbValue1.ItemsSource = addrs.mnl;
                // Choosing a list type always selects the first address, which discards any typed
                // number.
                CmbValue1.SelectedIndex = 0;
                CmbValue1.IsEditable = false;
            }
        }

        private void CmbValue2Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CmbValue2 == null)
                return;
            if (CmbValue2Type.SelectedIndex == 0)
            {
                CmbValue2.IsEditable = true;
                CmbValue2.ItemsSource = null;
            }
            else
            {
                CmbValue2.ItemsSource = addrs.mnl;
                CmbValue2.SelectedIndex = 0;
                CmbValue2.IsEditable = false;
            }
        }

        /// <summary>
        /// The type indexes are reset before the texts, so the handlers have already made both
        /// value boxes editable, with no list, when the default 1 is written.
        /// </summary>
        public void initUi()
        {
            CbEnable.IsChecked = false;
            CmbUpAddr.SelectedIndex = 0;
            CmbDecimal.SelectedIndex = 0;
            CmbValue1Type.SelectedIndex = 0;
            CmbYunSuanType.SelectedIndex = 0;
            CmbValue2Type.SelectedIndex = 0;
            CmbValue1.Text = "1";
            CmbValue2.Text = "1";
        }
    }
}
