/*
 * Edits one relay pulse task and converts it to and from a 100-character hexadecimal frame.
 * AnalysisData takes a received frame apart at fixed offsets into the controls. getTaskValue
 * validates the controls and joins the same fields in the same order, so a layout change must be
 * made in both. Twenty-four numbered check boxes, created in the constructor, hold a three-byte
 * relay mask: getaction packs it and setaction unpacks it. The buttons raise SendEvent, with a
 * SendHard for a write and a plain request string for a read, and a read clears the form first.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Remote_config_wpf.Model;
using ZdfFlatUI;
using RenmeRen.bean;

namespace Remote_config_wpf.UserControls
{
    public partial class JDQTask : UserControl
    {
        /// <summary>
        /// Handlers receive the payload as the sender argument: a SendHard when a task is written,
        /// a plain string when one is requested.
        /// </summary>
        public delegate void SendEventHandler(object senders, EventArgs e);

        public event SendEventHandler SendEvent;

        private addrs addrs = new addrs();

        public JDQTask()
        {
            InitializeComponent();
            // The Content text of each box is its number from 1 to 24, and setaction and getaction
            // parse it to find the box's bit, so the labels must stay plain numbers.
            for (int number = 1; number < 25; number++)
            {
                CheckBox box = new CheckBox();
                box.Width = 36;
                box.Margin = new Thickness(4);
                box.Content = number.ToString();
                contents.Children.Add(box);
            }
            // Index i stands for relay address 51 + i, which is the value written into the frame;
            // AnalysisData ignores addresses outside 51 to 60.
            CmbJDQMunber.ItemsSource = new string[] { "A51", "A52", "A53", "A54", "A55", "A56", "A57", "A58", "A59", "A60" };
            CmbMonth.ItemsSource = timemodel.month;
            CmbDay.ItemsSource = timemodel.day;
            // These are the entries after the real months and days, which getTimeValue writes as
            // EE.
            CmbMonth.SelectedIndex = 12;
            CmbDay.SelectedIndex = 31;
        }

        /// <summary>
        /// Both spellings build a fresh frame, or return an empty string after showing a message
        /// when a field fails validation.
        /// </summary>
        public string Get_value
        {
            get { return getTaskValue(); }
        }

        public string Get_Value
        {
            get { return getTaskValue(); }
        }

        public string setValue
        {
            // Write-only: assigning a received frame fills the controls.
            set { AnalysisData(value); }
        }

        public bool initData
        {
            // The assigned value is ignored, and any assignment resets the form.
            set { initUi(); }
        }

        /// <summary>
        /// Offsets count hex characters, two per byte: 6 enable, 10 name (15 bytes), 40 relay, 42
        /// mask, 48 pulse count, 52 open time, 56 close time, 60 run type, 62 relay type, 80 timing
        /// flag, 82 month, 84 day, 86 start and 90 end. The frame needs at least 94 characters.
        /// </summary>
        private void AnalysisData(string data)
        {
            CbEnable.IsChecked = data.Substring(6, 2) == "01";
            // The name is left-padded with zero bytes when written, so the decoded NUL characters
            // are removed.
            TbName.Text = Encoding.UTF8.GetString(Utils.Utils.strToHexByte(data.Substring(10, 30))).Replace("\0", "");

            int relay = Convert.ToInt32(data.Substring(40, 2), 16);
            if (relay >= 51 && relay <= 60)
                CmbJDQMunber.SelectedIndex = relay - 51;

            // This runs before the checked boxes are counted, and the relay type is set before the
            // pulse count, because the division below depends on both.
            setaction(data.Substring(42, 6), contents);
            Debug.WriteLine("data==>" + data);

            int checkedCount = contents.Children.OfType<CheckBox>().Count(box => box.IsChecked == true);
            CmbJDQType.SelectedIndex = Convert.ToInt32(data.Substring(62, 2), 16) == 1 ? 1 : 0;

            // Relay type 1 stores the total over all selected relays, so 12 with four boxes
            // checked is shown as 3. With no box checked the raw count is shown, which avoids a
            // division by zero.
            int pulseCount = Convert.ToInt32(data.Substring(48, 4), 16);
            if (checkedCount > 0 && CmbJDQType.SelectedIndex == 1)
                TbMCMunber.Text = (pulseCount / checkedCount).ToString();
            else
                TbMCMunber.Text = pulseCount.ToString();

            TbOpenTime.Text = Convert.ToInt32(data.Substring(52, 4), 16).ToString();
            TbCloseTime.Text = Convert.ToInt32(data.Substring(56, 4), 16).ToString();

            // Only the values 1 and 2 are mapped; any other value leaves the selection unchanged.
            int runType = Convert.ToInt32(data.Substring(60, 2), 16);
            if (runType >= 1 && runType <= 2)
                CmbRunType.SelectedIndex = runType - 1;

            CbTimeEnable.IsChecked = data.Substring(80, 2) == "01";
            // Month and day are written as decimal digits, not hex, so they are read with
            // int.Parse. A frame with timing off carries 00, which selects the EE default.
            CmbMonth.SelectedIndex = data.Substring(82, 2) == "EE" || data.Substring(82, 2) == "00" ? 12 : int.Parse(data.Substring(82, 2)) - 1;

            // EE or 00 selects the default entry 31, Fn selects entry 31 + n, and 01 to 31 pick
            // the day directly; any other code leaves the day unchanged.
            string day = data.Substring(84, 2);
            if (day == "EE" || day == "00")
            {
                CmbDay.SelectedIndex = 31;
            }
            else if (data.Substring(84, 1) == "F")
            {
                CmbDay.SelectedIndex = 31 + int.Parse(data.Substring(85, 1));
            }
            else if (int.Parse(day) <= 31)
            {
                CmbDay.SelectedIndex = int.Parse(day) - 1;
            }

            if (TbStartTime != null && TbEndTime != null)
            {
                // The fixed date only lets Convert.ToDateTime build a value, and only the hour and
                // minute are used. A time that does not parse leaves the pickers as they were.
                try
                {
                    TbStartTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(86, 2) + ":" + data.Substring(88, 2) + ":00");
                    TbEndTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(90, 2) + ":" + data.Substring(92, 2) + ":00");
                }
                catch (Exception)
                {
                }
            }
        }

        private static string ReverseStr(string original)
        {
            char[] chars = original.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }

        /// <summary>
        /// Expands three bytes into 24 flags with the lowest bit of each byte first, so box 1 is
        /// bit 0 of the first byte and box 9 is bit 0 of the second. For example, 010100 checks
        /// boxes 1 and 9.
        /// </summary>
        private void setaction(string data, WrapPanel panel)
        {
            string bits = "";
            for (int offset = 0; offset < 6; offset += 2)
            {
                string binary = Convert.ToString(Convert.ToInt32(data.Substring(offset, 2), 16), 2).PadLeft(8, '0');
                bits += ReverseStr(binary);
            }
            char[] flags = bits.ToCharArray();
            Debug.WriteLine(bits);
            foreach (CheckBox box in panel.Children.OfType<CheckBox>())
            {
                box.IsChecked = flags[int.Parse(box.Content.ToString()) - 1] == '1';
            }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            Height = 240;
        }

        private void actions_Collapsed(object sender, RoutedEventArgs e)
        {
            // While timing is enabled the control keeps 240 when the list collapses; otherwise it
            // shrinks to 40.
            Height = CbTimeEnable.IsChecked.GetValueOrDefault() ? 240 : 40;
        }

        private void cb_all_Checked(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine(cb_all.IsChecked);
            foreach (CheckBox box in contents.Children.OfType<CheckBox>())
            {
                if (box.Content.ToString() != "全选" && box.Content.ToString() != "反选")
                    box.IsChecked = cb_all.IsChecked;
            }
        }

        private void CbTimeEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            // SpTimeControl can still be null if this fires while the XAML is loading.
            if (SpTimeControl != null)
                SpTimeControl.Visibility = CbTimeEnable.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
            Height = actions.IsExpanded ? 240 : 40;
        }

        private void TbStartTime_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Swallows every key, so the time can be changed only through the picker.
            e.Handled = true;
        }

        private void CbTimeEnable_Checked(object sender, RoutedEventArgs e)
        {
            if (SpTimeControl != null)
                SpTimeControl.Visibility = CbTimeEnable.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
            Height = 360;
            // Reminds the user that this per-task timing takes effect only after timing is enabled
            // in the separate timing settings.
            ZMessageBox.Show("此项设置要先到定时设置里启用定时后才生效，如已启用请忽略", "提示", EnumPromptType.Info);
        }

        private void cb_fan_Checked(object sender, RoutedEventArgs e)
        {
            // Acts only when the box becomes checked, so clearing it does not invert the selection
            // again.
            if (!cb_fan.IsChecked.GetValueOrDefault())
                return;
            foreach (CheckBox box in contents.Children.OfType<CheckBox>())
            {
                if (box.Content.ToString() != "全选" && box.Content.ToString() != "反选")
                    box.IsChecked = !box.IsChecked;
            }
        }

        private void BtnSetTask(object sender, RoutedEventArgs e)
        {
            // An empty frame means validation failed and a message was already shown, so nothing
            // is sent.
            string value = getTaskValue();
            HardData hardware = new HardData();
            hardware.name = TbName.Text;
            hardware.type = HardwareType.RELAY;
            hardware.subType = HardwareType.SUB_TYPE_RELAY_COMMON;
            hardware.actionDelay = 1;
            hardware.addr = CmbJDQMunber.Text;
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(new SendHard { value = value, hardware = hardware }, new EventArgs());
            Debug.WriteLine("脉冲任务==》" + value.Length + "内容：" + value);
        }

        private void BtnReadTask(object sender, RoutedEventArgs e)
        {
            // Request: 4D920201 plus the task number as two hex digits, padded with zeros to the
            // length of a full task frame. Task 10 gives 4D9202010A followed by 90 zeros.
            string value = ("4D920201" + Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0')).PadRight(100, '0');
            initUi();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
            Debug.WriteLine("模拟量循环任务读取==》" + value.Length + "内容：" + value);
        }

        /// <summary>
        /// Returns an empty string at the first failed check, after showing its message. Otherwise
        /// it builds the frame field by field in exactly the order AnalysisData reads, 100
        /// characters in all.
        /// </summary>
        private string getTaskValue()
        {
            if (!Utils.Utils.IsNumber(TbOpenTime.Text, 1, 65535))
            {
                ZMessageBox.Show("打开时间填写不正确，应填写1~65535整数！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            if (!Utils.Utils.IsNumber(TbCloseTime.Text, 1, 65535))
            {
                ZMessageBox.Show("关闭时间填写不正确，应填写1~65535整数！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            if (!Utils.Utils.IsNumber(TbMCMunber.Text, 0, 65535))
            {
                ZMessageBox.Show("脉冲次数填写不正确，应填写0~65535整数！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            if (Utils.Utils.Str2Hex(TbName.Text).Length > 30)
            {
                ZMessageBox.Show("数据名称超长！！", "错误提示", EnumPromptType.Error);
                return "";
            }

            string value = "4D9201";
            value += CbEnable.IsChecked.GetValueOrDefault() ? "01" : "00";
            value += Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0');
            // The zeros go on the left, so a short name is preceded by zero bytes.
            value += Utils.Utils.Str2Hex(TbName.Text).PadLeft(30, '0');
            value += Convert.ToString(CmbJDQMunber.SelectedIndex + 51, 16).PadLeft(2, '0');
            value += getaction();

            int checkedCount = contents.Children.OfType<CheckBox>().Count(box => box.IsChecked == true);
            int pulseCount = int.Parse(TbMCMunber.Text);
            // Relay type 1 stores the per-relay count multiplied by the number of selected relays,
            // so 3 pulses on 4 relays is written as 000C.
            if (CmbJDQType.SelectedIndex == 1)
                value += Convert.ToString(pulseCount * checkedCount, 16).PadLeft(4, '0');
            else
                value += Convert.ToString(pulseCount, 16).PadLeft(4, '0');
            Debug.WriteLine(pulseCount * checkedCount);

            // The product written in relay type 1 must fit the four-digit hex field, whose maximum
            // is FFFF.
            if (CmbJDQType.SelectedIndex == 1 && pulseCount * checkedCount > 65535)
            {
                ZMessageBox.Show("循环次数过大！！", "错误提示", EnumPromptType.Error);
                return "";
            }

            // Both times were checked to lie between 1 and 65535, so four hex digits are enough.
            value += Convert.ToString(int.Parse(TbOpenTime.Text), 16).PadLeft(4, '0');
            value += Convert.ToString(int.Parse(TbCloseTime.Text), 16).PadLeft(4, '0');
            // The run type is stored 1-based and the relay type 0-based, matching how AnalysisData
            // maps them back.
            value += Convert.ToString(CmbRunType.SelectedIndex + 1, 16).PadLeft(2, '0');
            value += Convert.ToString(CmbJDQType.SelectedIndex, 16).PadLeft(2, '0');
            // Sixteen zero characters fill the frame so the timing block starts at offset 80.
            value += "0".PadLeft(16, '0');
            value += getTimeValue();
            return value;
        }

        /// <summary>
        /// Box n goes to bits[24 - n], and the groups are read from the top, so each output byte
        /// has box 8k+8 as its high bit and box 8k+1 as its low bit. Boxes 1 and 9 give 010100, the
        /// inverse of setaction.
        /// </summary>
        private string getaction()
        {
            int[] bits = new int[24];
            foreach (CheckBox box in contents.Children.OfType<CheckBox>())
            {
                bits[24 - int.Parse(box.Content.ToString())] = box.IsChecked.GetValueOrDefault() ? 1 : 0;
            }

            string result = "";
            for (int group = 2; group >= 0; group--)
            {
                string chunk = "";
                for (int bit = 0; bit < 8; bit++)
                    chunk += bits[group * 8 + bit].ToString();
                result += Convert.ToInt32(chunk, 2).ToString("X2");
            }
            return result;
        }

        /// <summary>
        /// Always 20 characters: flag, month, day, start hour and minute, end hour and minute and
        /// six zeros, or all zeros when timing is off.
        /// </summary>
        private string getTimeValue()
        {
            string value = "";
            if (CbTimeEnable.IsChecked.GetValueOrDefault())
            {
                value += "01";
                // Month and day are written as decimal digits, and index 12 or 31 becomes the EE
                // code.
                value += CmbMonth.SelectedIndex == 12 ? "EE" : (CmbMonth.SelectedIndex + 1).ToString().PadLeft(2, '0');
                if (CmbDay.SelectedIndex < 31)
                {
                    value += (CmbDay.SelectedIndex + 1).ToString().PadLeft(2, '0');
                }
                else if (CmbDay.SelectedIndex == 31)
                {
                    value += "EE";
                }
                else if (CmbDay.SelectedIndex > 31 && CmbDay.SelectedIndex < 41)
                {
                    // The entries after the EE day, indexes 32 to 40, are sent as F1 to F9.
                    value += "F" + (CmbDay.SelectedIndex - 31);
                }

                // A time that is not set is sent as 0000.
                if (!TbStartTime.SelectedTime.HasValue)
                {
                    value += "0000";
                }
                else
                {
                    value += TbStartTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0');
                    value += TbStartTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0');
                }

                if (!TbEndTime.SelectedTime.HasValue)
                {
                    value += "0000";
                }
                else
                {
                    value += TbEndTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0');
                    value += TbEndTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0');
                }
                value += "000000";
            }
            else
            {
                value += "0".PadLeft(20, '0');
            }
            return value;
        }

        /// <summary>
        /// The task number and the timing fields are left untouched.
        /// </summary>
        public void initUi()
        {
            CbEnable.IsChecked = false;
            TbName.Text = "设备名称";
            CmbJDQMunber.SelectedIndex = 0;
            foreach (CheckBox box in contents.Children.OfType<CheckBox>())
            {
                box.IsChecked = false;
            }
            TbMCMunber.Text = "1";
            TbOpenTime.Text = "1";
            TbCloseTime.Text = "1";
            CmbRunType.SelectedIndex = 0;
            CmbJDQType.SelectedIndex = 0;
        }
    }
}
