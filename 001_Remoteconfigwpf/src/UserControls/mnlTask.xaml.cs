/*
 * Edits one analog-input linkage task as a 100-character hex frame exchanged with a device. The
 * constructor builds 48 numbered relay checkboxes and fills the combo boxes. Assigning setValue
 * passes a received frame to AnalysisData, which spreads its fields over the controls.
 * getTaskValue checks the controls and rebuilds the same layout, with getaction producing the
 * relay bitmask and getTimeValue the timing block. The write and read buttons hand their frame to
 * SendEvent subscribers, and the read path clears the form with initUi first. Encoding and parsing
 * use the same field offsets, so a layout change has to be made in both.
 */
using Remote_config_wpf.Utils;
using System.Diagnostics;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows;
using System.Text.RegularExpressions;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// mnlTask.xaml 的交互逻辑
    /// </summary>
    public partial class MnlTask : UserControl
    {
        /// <summary>
        /// Supplies the item list bound to CmbMnlMunber.
        /// </summary>
        private addrs addrs = new addrs();
        public MnlTask()
        {
            InitializeComponent();

            // Checkbox n (1 to 48) stands for bit n-1 of the 6-byte relay mask. setaction and
            // getaction recover n by parsing the Content text, so the label has to stay the bare
            // number.
            for (int i = 1; i < 49; i++)
            {
                CheckBox checkBox = new CheckBox();
                checkBox.Width = 36;
                checkBox.Margin = new Thickness(4);
                checkBox.Content = i.ToString();
                contents.Children.Add(checkBox);
            }
            CmbMnlMunber.ItemsSource = addrs.mnl; //模入地址
            CmbMonth.ItemsSource = timemodel.month; //月份
            CmbDay.ItemsSource = timemodel.day; //日期
            // Index 12 is the month entry that getTimeValue encodes as EE. Index 31 is the day
            // entry encoded as EE.
            CmbMonth.SelectedIndex = 12; //月份
            CmbDay.SelectedIndex = 31; //日期
        }

        /// <summary>
        /// Subscribers receive the finished hex frame as the sender argument, not this control, and
        /// the EventArgs carries nothing.
        /// </summary>
        public event SendEventHandler SendEvent;
        public delegate void SendEventHandler(object senders, EventArgs e);


        /// <summary>
        /// Both getters rebuild the frame from the controls on every read. Each read reruns
        /// validation, so it can show an error box and return an empty string.
        /// </summary>
        public string Get_value { get { return getTaskValue(); } }

        public string Get_Value { get { return getTaskValue(); } }

        /// <summary>
        /// Write-only: assigning a received frame string fills the form, and the assigned value is
        /// not stored.
        /// </summary>
        public string setValue
        {
            set
            {
                AnalysisData(value);
            }
        }

        /// <summary>
        /// 解析模拟量任务配置
        /// </summary>
        /// <param name="data"></param>
        private void AnalysisData(string data)
        {
            // 4D9D 01 01 00000000 00 01 01 09  B01BC03F  0000803E 1500FFFFFFFFFD0F03000000 1000 01 1000 01 2A00 0000000000 000000 01 07 1D 00001218 00004B18 0900
            // 任务配置名称 使能 编号 备用1 连带方式	条件触发标志  模拟输入通道号  备用2	模拟量上限值（浮点数）	模拟量下限值（浮点数）	联动事件继电器动作编码	动作时间-打开量	动作编号-打开量	动作时间-关闭量	动作编号-关闭量	预留	预留	预留	预留	预留	预留	预留	预留	预留
            CbEnable.IsChecked = data.Substring(6, 2) == "01" ? true : false; //使能
            // Offsets count hex characters, two per byte. Offset 6 is the enable byte after the
            // 4D9D01 header, 8-9 hold the task number, 10-17 are spare, and then come the link
            // type, trigger flag and channel.
            CmbLinkType.SelectedIndex = data.Substring(18, 2) == "00" ? 0 : 1; //连带方式
            CbIsCondition.IsChecked = data.Substring(20, 2) == "01" ? true : false; //条件触发标志
            // The channel is stored 1-based in hex, so "0A" selects index 9.
            CmbMnlMunber.SelectedIndex = Convert.ToInt32(data.Substring(22, 2), 16) - 1; //模拟输入通道号

            // Each limit is the 4-byte float written by getTaskValue as 8 hex characters, turned
            // back into a float with BitConverter.ToSingle.
            TbUpValue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(26, 8)), 0).ToString();//上限
            TbDownValue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(34, 8)), 0).ToString();//下限
            // Characters 42-53 are the 6-byte relay mask.
            setaction(data.Substring(42, 12), contents);//远控双动作
            // Times and the loop count are 16-bit values in 4 hex characters, so "012C" shows 300.
            // The init-state bytes are 1-based indexes.
            TbOpenTime.Text = Convert.ToInt32(data.Substring(54, 4), 16).ToString();//打开时间1~65535 单位秒
            TbOpenTimeInit.SelectedIndex = Convert.ToInt32(data.Substring(58, 2), 16) - 1;//时间初始状态
            TbCloseTime.Text = Convert.ToInt32(data.Substring(60, 4), 16).ToString();//关闭时间
            TbCloseTimeInit.SelectedIndex = Convert.ToInt32(data.Substring(64, 2), 16) - 1;//时间初始状态
            TbRunMunber.Text = Convert.ToInt32(data.Substring(66, 4), 16).ToString();//循环次数

            // The timing block starts at offset 80: enable, month, day, start hour and minute, end
            // hour and minute.
            CbTimeEnable.IsChecked = data.Substring(80, 2) == "01";//定时使能

            // A frame with timing off carries 00 here, which also selects the EE default.
            if (data.Substring(82, 2) == "EE" || data.Substring(82, 2) == "00")
            {
                CmbMonth.SelectedIndex = 12;//定时月
            }
            else
            {
                // Month and day are written as decimal digits, not hex, so int.Parse is used: "07"
                // selects index 6.
                CmbMonth.SelectedIndex = int.Parse(data.Substring(82, 2)) - 1;//定时月
            }
            if (data.Substring(84, 2) == "EE" || data.Substring(84, 2) == "00")
            {
                CmbDay.SelectedIndex = 31;
            }
            else if (data.Substring(84, 1) == "F")
            {
                // F1 to F9 map to day indexes 32 to 40, matching what getTimeValue writes for
                // those entries.
                CmbDay.SelectedIndex = 31 + int.Parse(data.Substring(85, 1));
            }
            else if (int.Parse(data.Substring(84, 2)) <= 31)
            {
                // A plain value above 31 matches no branch and leaves CmbDay as it was.
                CmbDay.SelectedIndex = int.Parse(data.Substring(84, 2)) - 1;//定时日
            }
            if (TbStartTime != null && TbEndTime != null)
            {
                // Bad digits or a frame too short for these offsets throw here, and the empty
                // catch leaves both pickers as they were.
                try //数字时间
                {
                    // The fixed date prefix only lets Convert.ToDateTime parse the hour and minute
                    // digits; only the time of day is used.
                    TbStartTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(86, 2) + ":" + data.Substring(88, 2) + ":00"); //启动时间
                    TbEndTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(90, 2) + ":" + data.Substring(92, 2) + ":00"); //关闭时间      
                }
                catch (Exception)
                {

                }
            }

        }

        /// <summary>
        /// 字符串反转
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        private static string ReverseStr(string original)
        {
            // string转char数组
            char[] charArray = original.ToCharArray();
            // 反转char数组
            Array.Reverse(charArray);
            // char数组转string
            return new string(charArray);
        }


        /// <summary>
        /// 数据解析成checnkbox的配置
        /// </summary>
        /// <param name="data"></param>
        /// <param name="panel"></param>
        private void setaction(string data, WrapPanel panel)
        {
            // Builds a 48-character bit string, one character per checkbox, from the 6 mask bytes
            // in order.
            string bin = "";
            string tmp = "";
            int zifu = 0;
            // Each byte is written in binary, left-padded to 8 digits, then reversed so the least
            // significant bit comes first. "05" becomes 00000101, reversed 10100000, which checks
            // boxes 1 and 3.
            tmp = Convert.ToString(Convert.ToInt32(data.Substring(0, 2), 16), 2);
            zifu = 8 - tmp.Length;
            for (int i = 0; i < zifu; i++)
            {
                tmp = "0" + tmp;
            }
            bin = bin + ReverseStr(tmp);
            tmp = Convert.ToString(Convert.ToInt32(data.Substring(2, 2), 16), 2);
            zifu = 8 - tmp.Length;
            for (int i = 0; i < zifu; i++)
            {
                tmp = "0" + tmp;
            }
            bin = bin + ReverseStr(tmp);
            tmp = Convert.ToString(Convert.ToInt32(data.Substring(4, 2), 16), 2);
            zifu = 8 - tmp.Length;
            for (int i = 0; i < zifu; i++)
            {
                tmp = "0" + tmp;
            }
            bin = bin + ReverseStr(tmp);
            tmp = Convert.ToString(Convert.ToInt32(data.Substring(6, 2), 16), 2);
            zifu = 8 - tmp.Length;
            for (int i = 0; i < zifu; i++)
            {
                tmp = "0" + tmp;
            }
            bin = bin + ReverseStr(tmp);
            tmp = Convert.ToString(Convert.ToInt32(data.Substring(8, 2), 16), 2);
            zifu = 8 - tmp.Length;
            for (int i = 0; i < zifu; i++)
            {
                tmp = "0" + tmp;
            }
            bin = bin + ReverseStr(tmp);
            tmp = Convert.ToString(Convert.ToInt32(data.Substring(10, 2), 16), 2);
            // PadLeft does the same padding as the loops above.
            tmp = tmp.PadLeft(8, '0');
            bin = bin + ReverseStr(tmp);
            char[] charAll = bin.ToCharArray();
            Debug.WriteLine(bin);

            foreach (Control control in panel.Children)
            {
                if (control is CheckBox checkBox)
                {
                    // Checkbox n reads character n-1, which is byte (n-1)/8, bit (n-1)%8 counted
                    // from the least significant end.
                    if (charAll[int.Parse(checkBox.Content.ToString()) - 1] == '1')
                    {
                        checkBox.IsChecked = true;
                    }
                    else
                    {
                        checkBox.IsChecked = false;
                    }
                }
            }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // 360 gives room for the expanded relay list.
            this.Height = 360;//展开
        }

        private void actions_Collapsed(object sender, RoutedEventArgs e)
        {

            // When the list collapses, the control stays tall if timing is enabled, because the
            // time controls still need room.
            if (CbTimeEnable.IsChecked == true)
                this.Height = 360;//折叠
            else
                this.Height = 40;//折叠
        }

        /// <summary>
        /// Copies cb_all's current state to every checkbox in contents except ones labelled
        /// select-all or invert.
        /// </summary>
        private void cb_all_Checked(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine(cb_all.IsChecked);
            foreach (Control control in contents.Children)
            {
                if (control is CheckBox checkBox)
                {
                    if (checkBox.Content.ToString() != "全选" && checkBox.Content.ToString() != "反选")
                    {
                        checkBox.IsChecked = cb_all.IsChecked;
                    }
                }
            }
        }

        private void CbTimeEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            // Named elements can still be null while InitializeComponent raises events, hence the
            // check.
            if (SpTimeControl != null)
                SpTimeControl.Visibility = CbTimeEnable.IsChecked.Value ? Visibility.Visible : Visibility.Hidden;

            // The height follows the same rule as actions_Collapsed: 360 when expanded, otherwise
            // 40.
            if (actions.IsExpanded)
                this.Height = 360;//折叠
            else
                this.Height = 40;//折叠
        }

        /// <summary>
        /// Swallows every key, so the time can only be chosen with the picker and not typed.
        /// </summary>
        private void TbStartTime_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void CbTimeEnable_Checked(object sender, RoutedEventArgs e)
        {

            if (SpTimeControl != null)
                SpTimeControl.Visibility = CbTimeEnable.IsChecked.Value ? Visibility.Visible : Visibility.Hidden;

            this.Height = 360;//折叠
            // Tells the user this setting takes effect only once timing is enabled in the timing
            // settings.
            ZdfFlatUI.ZMessageBox.Show("此项设置要先到定时设置里启用定时后才生效，如已启用请忽略", "提示", ZdfFlatUI.EnumPromptType.Info);
        }

        private void cb_fan_Checked(object sender, RoutedEventArgs e)
        {
            // Inverts only when cb_fan becomes checked; unchecking it leaves the boxes as they
            // are.
            if (cb_fan.IsChecked == true)
            {
                foreach (Control control in contents.Children)
                {
                    if (control is CheckBox checkBox)
                    {
                        if (checkBox.Content.ToString() != "全选" && checkBox.Content.ToString() != "反选")
                        {
                            checkBox.IsChecked = !checkBox.IsChecked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 写入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSetTask(object sender, RoutedEventArgs e)
        {
            string data = getTaskValue();
            // An empty string means validation failed and an error box was already shown, so
            // nothing is sent.
            if (SendEvent != null && !string.IsNullOrEmpty(data)) SendEvent(data, new EventArgs());
            Debug.WriteLine("模拟量循环任务==》" + data.Length + "内容：" + data);
        }

        /// <summary>
        /// 读取本位号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadTask(object sender, RoutedEventArgs e)
        {
            // The read request is header 4D9D0201 plus the task number in lowercase hex (12
            // becomes "0c"), zero-padded to the same 100 characters as a write frame.
            String data = "4D9D0201" + Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0');
            data = data.PadRight(100, '0');
            // Clears the basic fields before the reply arrives.
            initUi();
            if (SendEvent != null && !string.IsNullOrEmpty(data)) SendEvent(data, new EventArgs());
            Debug.WriteLine("模拟量循环任务读取==》" + data.Length + "内容：" + data);
        }

        /// <summary>
        /// 获取产品值
        /// </summary>
        /// <returns></returns>
        private string getTaskValue()
        {
            // Accepts an optional minus sign, digits and an optional fractional part. "1.", ".5"
            // and exponent forms are rejected.
            if (!Regex.IsMatch(TbUpValue.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("上限数值填写不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Regex.IsMatch(TbDownValue.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("下限数值填写不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }

            // Each failed check shows an error and returns "", which callers treat as nothing to
            // send.
            if (!Utils.Utils.IsNumber(TbOpenTime.Text, 1, 65535))
            {
                ZdfFlatUI.ZMessageBox.Show("打开时间填写不正确，应填写1~65535整数！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Utils.Utils.IsNumber(TbCloseTime.Text, 1, 65535))
            {
                ZdfFlatUI.ZMessageBox.Show("关闭时间填写不正确，应填写1~65535整数！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Utils.Utils.IsNumber(TbRunMunber.Text, 0, 65535))
            {
                ZdfFlatUI.ZMessageBox.Show("循环次数填写不正确，应填写0~65535整数！！填0则一直循环", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            // Field order and widths match the offsets read in AnalysisData, and the result is 100
            // hex characters.
            String data = "4D9D01";
            data += CbEnable.IsChecked == true ? "01" : "00"; //使能
            // Convert.ToString with base 16 gives lowercase hex, so 12 becomes "0c".
            data += Convert.ToString(int.Parse(TbMunber.Text), 16).PadLeft(2, '0'); //本位号
            data += "0".PadLeft(8, '0'); //备用
            data += CmbLinkType.SelectedIndex == 0 ? "00" : "01"; //联动方式
            data += CbIsCondition.IsChecked == true ? "01" : "00"; //条件触发标志
            data += Convert.ToString(CmbMnlMunber.SelectedIndex + 1, 16).PadLeft(2, '0'); //输入通道号
            data += "00"; //备用
            // GetBytes gives the 4 bytes of the float in machine byte order. InvariantCulture
            // makes the dot the decimal separator whatever the system locale is.
            data += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbUpValue.Text, CultureInfo.InvariantCulture)));//上限值
            data += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbDownValue.Text, CultureInfo.InvariantCulture)));//下限值
            data += getaction();//开启动作
            // For example, 300 seconds becomes "012c".
            data += Convert.ToString(int.Parse(TbOpenTime.Text), 16).PadLeft(4, '0');//打开时间1~65535 单位秒
            data += Convert.ToString(TbOpenTimeInit.SelectedIndex + 1, 16).PadLeft(2, '0');//时间初始状态
            data += Convert.ToString(int.Parse(TbCloseTime.Text), 16).PadLeft(4, '0');//关闭时间1~65535 单位秒
            data += Convert.ToString(TbCloseTimeInit.SelectedIndex + 1, 16).PadLeft(2, '0');//时间初始状态
            data += Convert.ToString(int.Parse(TbRunMunber.Text), 16).PadLeft(4, '0');//循环次数
            data += "0".PadLeft(10, '0'); //备用
            // getTimeValue supplies the last 20 characters.
            data += getTimeValue();//时间
            return data;

        }

        /// <summary>
        /// 返回设置
        /// </summary>
        /// <returns></returns>
        private string getaction()
        {
            // This is the inverse of setaction: checkbox n goes to bin[48-n], so checkbox 1 lands
            // in bin[47] and checkbox 48 in bin[0].
            string data = "";
            int[] bin = new int[48];
            foreach (Control control in contents.Children)
            {
                if (control is CheckBox checkBox)
                {
                    if (checkBox.IsChecked == true)
                    {
                        bin[48 - int.Parse(checkBox.Content.ToString())] = 1;
                    }
                    else
                    {
                        bin[48 - int.Parse(checkBox.Content.ToString())] = 0;
                    }
                }
            }
            string[] byteBits = new string[6];
            // Output byte 0 is bin[40..47] read most significant first, which is checkboxes 8 down
            // to 1. Checking boxes 1 and 3 gives "00000101", that is "05".
            for (int i = 5; i >= 0; i--)
            {
                string tmp = "";
                for (int k = 0; k <= 7; k++)
                {
                    tmp = tmp + bin[i * 8 + k].ToString();
                }
                byteBits[5 - i] = tmp;
            }
            for (int i = 0; i <= 5; i++)
            {
                // X2 gives two uppercase hex digits per byte, 12 characters in all.
                data += Convert.ToInt32(byteBits[i], 2).ToString("X2");
            }
            return data;
        }
        /// <summary>
        /// Builds the 20-character timing block: enable, month, day, start hour and minute, end
        /// hour and minute, then 6 reserved zeros. The block is all zeros when timing is off.
        /// </summary>
        private string getTimeValue()
        {
            string data = "";
            if (CbTimeEnable.IsChecked == true)
            {
                data += CbTimeEnable.IsChecked == true ? "01" : "00"; //定时启用
                // Month index 12 encodes as EE, and the other indexes as decimal 01 to 12.
                data += CmbMonth.SelectedIndex == 12 ? "EE" : (CmbMonth.SelectedIndex + 1).ToString().PadLeft(2, '0'); //月份

                // Day indexes 0-30 give 01-31, index 31 gives EE, and indexes 32-40 give F1-F9.
                if (CmbDay.SelectedIndex < 31)
                {
                    data += (CmbDay.SelectedIndex + 1).ToString().PadLeft(2, '0'); //日期
                }
                else if (CmbDay.SelectedIndex == 31)
                {
                    data += "EE";
                }
                else if (CmbDay.SelectedIndex > 31 && CmbDay.SelectedIndex < 41)
                {
                    data += "F" + (CmbDay.SelectedIndex - 31).ToString();
                }
                // An empty picker encodes as 00:00.
                if (TbStartTime.SelectedTime == null) //大时间转小时间
                {
                    data += "00"; //打开小时 
                    data += "00"; //打开分钟 
                }
                else
                {
                    data += TbStartTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0'); //打开小时 
                    data += TbStartTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0'); //打开分钟 
                }

                if (TbEndTime.SelectedTime == null)//大时间转小时间
                {
                    data += "00";  //结束小时 
                    data += "00";  //结束分钟 
                }
                else
                {
                    data += TbEndTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0'); //结束小时 
                    data += TbEndTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0'); //结束分钟 
                }

                data += "000000";//结束24-25 预留
            }
            else
            {
                data += "0".PadLeft(20, '0');
            }
            return data;
        }

        /// <summary>
        /// Any assigned value resets the form; the value itself is ignored.
        /// </summary>
        public bool initData
        {
            set
            {
                initUi();
            }
        }

        /// <summary>
        /// Restores defaults for the basic fields. The relay checkboxes, task number and timing
        /// controls are left unchanged.
        /// </summary>
        public void initUi()
        {
            CbEnable.IsChecked = false;//使能
            CmbLinkType.SelectedIndex = 0;//联动方式
            CmbMnlMunber.SelectedIndex = 0;
            TbOpenTimeInit.SelectedIndex = 0;
            TbCloseTimeInit.SelectedIndex = 0;
            TbUpValue.Text = "1";//上限
            TbDownValue.Text = "1";//下限
            TbOpenTime.Text = "1";
            TbCloseTime.Text = "1";
        }
    }
}
