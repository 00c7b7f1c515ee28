/*
 * Edits one multi-condition linkage entry and encodes it as a 4D91 frame. The three condition rows
 * are held as parallel control arrays indexed 0 to 2, so validation, encoding and reset loop over
 * them together. The eight action slots and the timing fields are handled by a RowActions built
 * over this control, which finds them by name. Save raises SendEvent with the encoded frame as the
 * sender. Read clears the form and raises a read request; the reply is decoded elsewhere.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Remote_config_wpf.Utils;
using ZdfFlatUI;

namespace Remote_config_wpf
{
    /// <summary>
    /// setCondition.xaml 的交互逻辑（多条件联动 4D91）
    /// </summary>
    public partial class setCondition : UserControl
    {
        public delegate void SendEventHandler(object senders, EventArgs e);
        /// <summary>
        /// Listeners get the frame as the sender argument; the EventArgs carries nothing.
        /// </summary>
        public event SendEventHandler SendEvent;

        /// <summary>
        /// 联动方式：下标0写A0，下标1写A1（读回时只认A1）
        /// </summary>
        private static readonly string[] LinkageTypes = { "持续联动", "边沿联动" };
        /// <summary>
        /// 条件类型：帧里写下标，00 为不用此条件
        /// </summary>
        private static readonly string[] Types = { "无", "模拟量", "开关量" };
        /// <summary>
        /// 判断条件：帧里写下标
        /// </summary>
        private static readonly string[] Conditions = { "大于", "小于", "等于" };

        /// <summary>
        /// mnl offers C01 to C60, so input index 0 to 59 becomes 01 to 3c in the frame.
        /// </summary>
        private addrs addrs = new addrs();
        /// <summary>
        /// It looks up the named controls, so it can only be built after InitializeComponent.
        /// </summary>
        private RowActions slots;
        private ComboBox[] types;
        private ComboBox[] inaddrs;
        private ComboBox[] conditions;
        private TextBox[] tb_values;

        public setCondition()
        {
            InitializeComponent();
            cmb_Linkagetype.ItemsSource = LinkageTypes;
            // Index i in all four arrays is condition i+1, so the arrays must stay aligned.
            tb_values = new TextBox[] { tb_value, tb_value1, tb_value2 };
            types = new ComboBox[] { cmb_type, cmb_type1, cmb_type2 };
            inaddrs = new ComboBox[] { cmb_addr, cmb_addr1, cmb_addr2 };
            conditions = new ComboBox[] { cmb_condition, cmb_condition1, cmb_condition2 };
            for (int i = 0; i < 3; i++)
            {
                types[i].ItemsSource = Types;
                inaddrs[i].ItemsSource = addrs.mnl; //输入地址，帧里写下标+1
                conditions[i].ItemsSource = Conditions;
            }
            // Must come after InitializeComponent and before initUi, because initUi calls
            // slots.Init.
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
            this.Height = 450;
        }

        private void actions_Collapsed(object sender, RoutedEventArgs e)
        {
            this.Height = 120;
        }

        /// <summary>
        /// Frame of 140 hex characters, read back at the same offsets by MainWindow's 4D91 branch:
        /// header 4D9101, enable 6, number 8, linkage type 10 (A0/A1), three conditions of 14 from
        /// 12 (type index, input index+1, condition, float value), spare 54, eight action slots
        /// from 56, time enable 120, month 122, day 124, start 126, end 130, spare 134-139.
        /// Returns "" when a field is invalid.
        /// </summary>
        private string get_value()
        {
            for (int i = 0; i < 3; i++)
            {
                // Only plain decimals with a dot pass, e.g. "-2.5"; "1e3", "+1" and "1,5" are
                // rejected. All three values are checked, even for conditions of type 无.
                if (!Regex.IsMatch(tb_values[i].Text, @"^(-?\d+)(\.\d+)?$"))
                {
                    ZMessageBox.Show("条件" + (i + 1) + "数值填写不正确！！", "错误提示", EnumPromptType.Error);
                    return "";
                }
            }
            // Action slots are checked after the values and show their own message; "" stops the
            // frame.
            string action = slots.Get();
            if (action == "")
                return "";
            string value = "4D9101";
            value += cb_isenable.IsChecked == true ? "01" : "00"; //使能
            // The number is written as one lowercase hex byte, e.g. 12 gives "0c".
            value += Convert.ToString(int.Parse(xuhao.Content.ToString()), 16).PadLeft(2, '0'); //序号
            value += cmb_Linkagetype.SelectedIndex == 1 ? "A1" : "A0"; //联动方式
            for (int i = 0; i < 3; i++)
            {
                // Type 无 writes 00; 模拟量 writes 01.
                value += Convert.ToString(types[i].SelectedIndex, 16).PadLeft(2, '0'); //条件类型
                value += Convert.ToString(inaddrs[i].SelectedIndex + 1, 16).PadLeft(2, '0'); //输入地址
                value += Convert.ToString(conditions[i].SelectedIndex, 16).PadLeft(2, '0'); //判断条件
                // These are the float's bytes in machine order; on a little-endian machine 1.5
                // gives "0000C03F".
                value += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(tb_values[i].Text, System.Globalization.CultureInfo.InvariantCulture))); //联动数值
            }
            value += "00"; //备用
            value += action;
            // Adds 14 characters starting at offset 120, so the six spare zeros bring the frame to
            // 140.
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
            // On a failed check value is "", so nothing is sent and the debug line shows length 0.
            System.Diagnostics.Debug.WriteLine("多条件联动：" + value.Length + " 内容：" + value);
        }

        /// <summary>
        /// 读取：4D9102, a zero byte, the number, padded to the 140 characters of the frame.
        /// </summary>
        private void btn_read_Click(object sender, RoutedEventArgs e)
        {
            // Example: number 3 gives "4D91020003" followed by 130 zeros.
            string value = ("4D910200" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16).PadLeft(2, '0')).PadRight(140, '0');
            // The form is cleared before the request goes out, so unsaved edits are lost and the
            // reply fills a blank form.
            initUi();
            if (SendEvent != null)
                SendEvent(value, new EventArgs());
        }

        public void initUi()
        {
            cb_isenable.IsChecked = false;
            cmb_Linkagetype.SelectedIndex = 0;
            for (int i = 0; i < 3; i++)
            {
                // Condition 1 starts as 模拟量 and the other two as 无, so a new entry encodes one
                // used condition.
                types[i].SelectedIndex = i == 0 ? 1 : 0;
                inaddrs[i].SelectedIndex = 0;
                conditions[i].SelectedIndex = 0;
                tb_values[i].Text = "0";
            }
            // Also clears the action slots and sets the timing back to every month and every day.
            slots.Init();
        }
    }
}
