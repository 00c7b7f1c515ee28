/*
 * Edits one pulse-output task that fires from an analog reading, converting between the form
 * fields and an 80-character hex frame. getTaskValue validates the fields and builds a frame
 * starting 4E7201, then appends the 20-character timing block from getTimeValue. BtnSetTask and
 * the Get_value and Get_Value properties send or return that frame. setValue passes a received
 * frame to AnalysisData, which reads the same character offsets back into the controls.
 * BtnReadTask resets the fields through initUi and sends a 4E7202 request. Frames leave only
 * through SendEvent, which gets the frame string as its sender argument.
 */
using Remote_config_wpf.Model;
using Remote_config_wpf.Utils;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Remote_config_wpf.UserControls
{
    public partial class DJAutoRunView : UserControl
    {
        /// <summary>
        /// Supplies the mnl list bound to CmbMnlMunber; the list order decides the analog type code
        /// written into and read from the frame.
        /// </summary>
        addrs addrs = new addrs();

        /// <summary>
        /// 构造函数初始化
        /// </summary>
        public DJAutoRunView()
        {
            InitializeComponent();
            CmbMnlMunber.ItemsSource = addrs.mnl;
            CmbMonth.ItemsSource = timemodel.month;
            CmbDay.ItemsSource = timemodel.day;
            // Index 12 in the month list and index 31 in the day list are the entries getTimeValue
            // writes as EE, so the timing fields start on that default.
            CmbMonth.SelectedIndex = 12;
            CmbDay.SelectedIndex = 31;
        }
        /// <summary>
        /// Subscribers receive the finished hex frame as the sender argument and empty EventArgs.
        /// </summary>
        public delegate void SendEventHandler(object senders, EventArgs e);
        public event SendEventHandler SendEvent;


        /// <summary>
        /// Each read reruns getTaskValue, so an invalid field shows an error box and the property
        /// yields an empty string.
        /// </summary>
        public string Get_value
        {
            get
            {
                return getTaskValue();
            }
        }
        /// <summary>
        /// Same as Get_value; both names return a freshly built frame.
        /// </summary>
        public string Get_Value
        {
            get
            {
                return getTaskValue();
            }
        }
        /// <summary>
        /// Write-only: assigning a received frame fills the controls from it through AnalysisData.
        /// </summary>
        public string setValue
        {
            set
            {
                AnalysisData(value);
            }
        }

        /// <summary>
        /// Reads the offsets written by getTaskValue: 6 enable, 18 analog type, 20 and 28 the two
        /// floats, 36 and 40 open and close times, 44 output port, 46 run type, 60 timing flag,
        /// then month, day and times. One-based codes become zero-based indexes, e.g. port byte 03
        /// selects index 2. The task ID at offset 8 is not read back.
        /// </summary>
        private void AnalysisData(string data)
        {
            CbEnable.IsChecked = data.Substring(6, 2) == "01" ? true : false;
            CmbMnlMunber.SelectedIndex = Convert.ToInt32(data.Substring(18, 2), 16) - 1;
            // The eight hex digits become four bytes that are reinterpreted as a float, reversing
            // the BitConverter.GetBytes encoding in getTaskValue.
            TbValue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(20, 8)), 0).ToString();
            TbUpDownValue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(28, 8)), 0).ToString();
            // Open and close times are four hex digits, e.g. 00FF gives 255.
            TbTime.Text = Convert.ToInt32(data.Substring(36, 4), 16).ToString();
            TbStopTime.Text = Convert.ToInt32(data.Substring(40, 4), 16).ToString();
            CmbDevMunber.SelectedIndex = Convert.ToInt32(data.Substring(44, 2), 16) - 1;
            CmbRunType.SelectedIndex = Convert.ToInt32(data.Substring(46, 2), 16) - 1;
            CbTimeEnable.IsChecked = data.Substring(60, 2) == "01" ? true : false;

            // Month digits are parsed as decimal, e.g. "12" selects index 11. A frame with timing off
            // carries 00, which selects the EE default.
            CmbMonth.SelectedIndex = data.Substring(62, 2) == "EE" || data.Substring(62, 2) == "00" ? 12 : int.Parse(data.Substring(62, 2)) - 1;
            if (data.Substring(64, 2) == "EE" || data.Substring(64, 2) == "00")
            {
                CmbDay.SelectedIndex = 31;
            }
            else if (data.Substring(64, 1) == "F")
            {
                // F followed by a digit maps past the EE entry: F2 selects index 33, mirroring the
                // F plus (index - 31) written by getTimeValue.
                CmbDay.SelectedIndex = 31 + int.Parse(data.Substring(65, 1));
            }
            else if (int.Parse(data.Substring(64, 2)) <= 31)
            {
                // Plain day numbers are decimal, e.g. 05 selects index 4; a value above 31 leaves
                // the day selection unchanged.
                CmbDay.SelectedIndex = int.Parse(data.Substring(64, 2)) - 1;
            }

            if (TbStartTime != null && TbEndTime != null)
            {
                // Hours and minutes are decimal pairs, e.g. 0830 becomes 08:30; the date only
                // makes the string parseable. A conversion failure is swallowed and skips any
                // assignment not yet made.
                try
                {
                    TbStartTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(66, 2) + ":" + data.Substring(68, 2) + ":00");
                    TbEndTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(70, 2) + ":" + data.Substring(72, 2) + ":00");
                }

                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// setaction uses this to turn a most-significant-first bit string into
        /// least-significant-first order.
        /// </summary>
        private static string ReverseStr(string original)
        {
            char[] array = original.ToCharArray();
            Array.Reverse(array);
            return new string(array);
        }

        /// <summary>
        /// Expands the first six hex digits of data into 24 flags, with each byte written least
        /// significant bit first. It then checks each CheckBox whose numeric Content n has flag n-1
        /// set. Example: first byte 05 gives 00000101, which reversed is 10100000, so boxes 1 and 3
        /// are checked. Content must be a number from 1 to 24 or the lookup throws.
        /// </summary>
        private void setaction(string data, WrapPanel panel)
        {
            string actions = "";
            string text = "";
            int num = 0;

            text = Convert.ToString(Convert.ToInt32(data.Substring(0, 2), 16), 2);
            // Convert drops leading zeros, so the string is padded back to eight bits before it is
            // reversed.
            num = 8 - text.Length;
            for (int i = 0; i < num; i++)
            {
                text = "0" + text;
            }
            actions += ReverseStr(text);

            text = Convert.ToString(Convert.ToInt32(data.Substring(2, 2), 16), 2);
            num = 8 - text.Length;
            for (int j = 0; j < num; j++)
            {
                text = "0" + text;
            }
            actions += ReverseStr(text);


            text = Convert.ToString(Convert.ToInt32(data.Substring(4, 2), 16), 2);
            num = 8 - text.Length;
            for (int k = 0; k < num; k++)
            {
                text = "0" + text;
            }
            actions += ReverseStr(text);
            char[] ch = actions.ToCharArray();

            System.Diagnostics.Debug.WriteLine(actions);
            foreach (var child in panel.Children)
            {

                if (child is CheckBox cb)
                {
                    if (ch[int.Parse(cb.Content.ToString()) - 1] == '1')
                    {
                        cb.IsChecked = true;
                    }
                    else
                    {
                        cb.IsChecked = false;
                    }
                }
            }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // The taller height leaves room for the timing panel that shows when timing is
            // enabled.
            Height = CbTimeEnable.IsChecked == true ? 360 : 240;
        }

        private void CbTimeEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            // If the handler runs before SpTimeControl is created, the visibility update is
            // skipped.
            if(SpTimeControl !=null)
            SpTimeControl.Visibility = CbTimeEnable.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            // Without timing, the control shrinks to 240 when the expander is open or to the
            // 40-high collapsed strip.
            this.Height = actions.IsExpanded ? 240 : 40;
        }

        private void TbStartTime_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Marking every key as handled blocks typing, so times can be set only through the
            // picker itself.
            e.Handled = true;
        }

        private void CbTimeEnable_Checked(object sender, RoutedEventArgs e)
        {
            if (SpTimeControl != null)
                SpTimeControl.Visibility = CbTimeEnable.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            this.Height = 360;

            // The message tells the user this setting takes effect only once timing is enabled in
            // the timer settings.
            ZdfFlatUI.ZMessageBox.Show("此项设置要先到定时设置里启用定时后才生效，如已启用请忽略", "提示", ZdfFlatUI.EnumPromptType.Info); //显示弹窗
        }

        private void BtnSetTask(object sender, RoutedEventArgs e)
        {
            // An empty string means a check failed and its error was already shown, so nothing is
            // sent.
            string text = getTaskValue();
            if (SendEvent != null && !string.IsNullOrEmpty(text))
                SendEvent(text, new EventArgs());

            System.Diagnostics.Debug.WriteLine("脉冲任务==》" + text.Length + "内容：" + text);
        }

        private void BtnReadTask(object sender, RoutedEventArgs e)
        {
            // The request carries only 4E720201 and the task ID in hex, e.g. ID 10 gives
            // 4E7202010a, followed by zeros up to the 80-character frame length.
            string text = "4E720201" + Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0');
            //填充0
            text = text.PadRight(80, '0');
            // Fields are reset before the request goes out; initUi leaves the timing controls
            // untouched.
            initUi();
            if (SendEvent != null && !string.IsNullOrEmpty(text))
                SendEvent(text, new EventArgs());

            System.Diagnostics.Debug.WriteLine("模拟量循环任务读取==》" + text.Length + "内容：" + text);
        }

        /// <summary>
        /// Validates the fields, then concatenates fixed-width hex fields in the order AnalysisData
        /// reads them. Returns an empty string after the first failed check.
        /// </summary>
        private string getTaskValue()
        {
            // Open and close times must fit the four hex digits they occupy; 65535 encodes as
            // ffff.
            if (!Utils.Utils.IsNumber(TbTime.Text, 1, 65535))
            {
                ZdfFlatUI.ZMessageBox.Show("打开时间填写不正确，应填写1~65535整数！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Utils.Utils.IsNumber(TbStopTime.Text, 1, 65535))
            {
                ZdfFlatUI.ZMessageBox.Show("关闭时间填写不正确，应填写1~65535整数！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            // Floats must be plain decimals with an optional minus sign, with no exponent or
            // leading dot. They are converted with InvariantCulture, so '.' is the decimal
            // separator.
            if (!Regex.IsMatch(TbValue.Text, "^(-?\\d+)(\\.\\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("数值填写不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Regex.IsMatch(TbUpDownValue.Text, "^(-?\\d+)(\\.\\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("数值填写不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }

            //定时任务命令
            string text = "4E7201";
            if (CbEnable.IsChecked == true)
            {
                text += "01";
            }
            else
            {
                text += "00";
            }
            //任务ID
            text += Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0');
            //定时任务的启动时间
            text += "0".PadLeft(8, '0');
            //目标模拟量类型 system_status_max
            text += Convert.ToString(CmbMnlMunber.SelectedIndex + 1, 16).PadLeft(2, '0');
            //目标模拟量判断值小于等于时触发脉冲输出
            text += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbValue.Text, CultureInfo.InvariantCulture)));
            //目标模拟量滞回判断小于该值触发脉冲输出
            text += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbUpDownValue.Text, CultureInfo.InvariantCulture)));
            //输出脉冲的打开时间
            text += Convert.ToString(int.Parse(TbTime.Text), 16).PadLeft(4, '0');
            //输出脉冲的关闭时间
            text += Convert.ToString(int.Parse(TbStopTime.Text), 16).PadLeft(4, '0');
            //目标模拟口ID  输出口（1~8）
            text += Convert.ToString(CmbDevMunber.SelectedIndex + 1, 16).PadLeft(2, '0');
            //目标模拟量判断方式小于等于 system_status_max;status_min;
            text += Convert.ToString(CmbRunType.SelectedIndex + 1, 16).PadLeft(2, '0');
            //已启用周循环
            text += "0".PadLeft(12, '0');

            //启用定时
            text += getTimeValue();

            // The fields before the timing block total 60 characters, so with the 20 from
            // getTimeValue the frame reaches the 80 that BtnReadTask pads to.
            return text;
        }

        /// <summary>
        /// Builds 20 characters: flag 01, month, day, start HHMM, end HHMM and six zeros. When
        /// timing is off, all 20 characters are zero.
        /// </summary>
        private string getTimeValue()
        {
            string text = "";
            if (CbTimeEnable.IsChecked == true)
            {
                text += CbTimeEnable.IsChecked == true ? "01" : "00";
                // The month is written as decimal text, not hex: index 9 gives 10 and index 12
                // gives EE.
                text += CmbMonth.SelectedIndex == 12 ? "EE" : (CmbMonth.SelectedIndex + 1).ToString().PadLeft(2, '0');
                if (CmbDay.SelectedIndex < 31)
                {
                    text += (CmbDay.SelectedIndex + 1).ToString().PadLeft(2, '0');
                }
                else if (CmbDay.SelectedIndex == 31)
                {
                    text += "EE";
                }
                else if (CmbDay.SelectedIndex > 31 && CmbDay.SelectedIndex < 41)
                {
                    text = text + "F" + (CmbDay.SelectedIndex - 31).ToString();
                }

                // An unset picker writes 0000, so the block keeps its width.
                if (TbStartTime.SelectedTime == null)
                {
                    text += "00";
                    text += "00";
                }
                else
                {
                    text += TbStartTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0');
                    text += TbStartTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0');
                }
                if (TbEndTime.SelectedTime == null)
                {
                    text += "00";
                    text += "00";
                }
                else
                {
                    text += TbEndTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0');
                    text += TbEndTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0');
                }
                text += "000000";
            }
            else
            {//时间不启用
                text += "0".PadLeft(20, '0');
            }

            return text;
        }

        /// <summary>
        /// Assigning any value, true or false, resets the fields.
        /// </summary>
        public bool initData
        {
            set
            {
                initUi();
            }
        }

        /// <summary>
        /// Restores defaults that pass the checks in getTaskValue. The task ID, the timing
        /// checkbox, the month and day, and the time pickers are left as they are.
        /// </summary>
        public void initUi()
        {
            CbEnable.IsChecked = false;
            CmbMnlMunber.SelectedIndex = 0;
            TbValue.Text = "1";
            TbUpDownValue.Text = "1";
            TbTime.Text = "1";
            TbStopTime.Text = "1";
            CmbDevMunber.SelectedIndex = 0;
            CmbRunType.SelectedIndex = 0;
        }
    }
}
