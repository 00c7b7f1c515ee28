/*
 * Provides a WPF panel that edits one numbered digital-output configuration record and converts it
 * to and from a fixed 180-character hex string. setValue parses an incoming record into the
 * controls through AnalysisData and SetActionValue. GetValue validates the controls and builds the
 * same layout back, with getActionValue encoding each of the three action groups. BtnSave and
 * BtnRead pass the result to the host through SendEvent. The record number is taken from LbMunber
 * and is written into both the record and the read request.
 */
using Newtonsoft.Json.Linq;
using Remote_config_wpf.Model;
using System;
using System.Reflection.Emit;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZdfFlatUI;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using TextBox = System.Windows.Controls.TextBox;
using RenmeRen.bean;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// DJKDView.xaml 的交互逻辑
    /// </summary>
    public partial class DJKDView : UserControl
    {
        /// <summary>
        /// Raised with a SendHard object as sender on save, or with the plain request string as
        /// sender on read.
        /// </summary>
        public delegate void SendEventHandler(object senders, EventArgs e);
        public event SendEventHandler SendEvent;
        addrs addrs=new addrs();
        public DJKDView()
        {
            InitializeComponent();

            // Each of the three groups gets four action rows, which matches the four 8-character
            // slots that SetActionValue and getActionValue handle per group.
            for (int i = 0; i < 4; i++)
            {
                //信息域
                ScenceOneAction sendData = new ScenceOneAction();
                sendData.CmbControlType.Items.Clear();
                sendData.CmbControlType.Items.Add("断开");
                sendData.CmbControlType.Items.Add("导通");


                sendData.Margin = new Thickness(0, 2, 0, 2);
                SpConenct1.Children.Add(sendData);
            }

            for (int i = 0; i < 4; i++)
            {
                //信息域
                ScenceOneAction sendData = new ScenceOneAction();
                sendData.CmbControlType.Items.Clear();
                sendData.CmbControlType.Items.Add("断开");
                sendData.CmbControlType.Items.Add("导通");


                sendData.Margin = new Thickness(0, 2, 0, 2);
                SpConenct2.Children.Add(sendData);
            }
            for (int i = 0; i < 4; i++)
            {
                //信息域
                ScenceOneAction sendData = new ScenceOneAction();
                sendData.CmbControlType.Items.Clear();
                sendData.CmbControlType.Items.Add("断开");
                sendData.CmbControlType.Items.Add("导通");


                sendData.Margin = new Thickness(0, 2, 0, 2);
                SpConenct3.Children.Add(sendData);
            }

            // Index 0 means unused and index N means DIN, so the selected index is stored in the
            // record as it is.
            CmbLDAddr1.Items.Add("不使用");
            CmbLDAddr2.Items.Add("不使用");
            for (int i = 1; i <= 16; i++)
            {
                CmbLDAddr1.Items.Add("DI" + i.ToString());
                CmbLDAddr2.Items.Add("DI" + i.ToString());

            }

        }

        /// <summary>
        /// Reading this property runs full validation and can show an error box. An empty string
        /// means the input is invalid.
        /// </summary>
        public String Get_value
        {
            get
            {
                return GetValue();
            }
        }



        public String Get_Value
        {
            get { return GetValue(); }
        }

        /// <summary>
        /// The assigned string must be at least 180 characters long, or Substring throws.
        /// </summary>
        public String setValue
        {
            set { AnalysisData(value); }
        }
        /// <summary>
        /// Reads fields at fixed offsets: 6 enable, 10 device number (stored as index+1), 12 an
        /// 8-character float, 20 min, 22 max, 24 and 26 the input addresses, 48/82/116 three
        /// 34-character action groups, and 150 a 30-character name.
        /// </summary>
        private void AnalysisData(string data)
        {
            CbIsEnable.IsChecked = data.Substring(6, 2) == "01" ? true : false;
            CmbDevMunber.SelectedIndex = Convert.ToInt32(data.Substring(10, 2), 16) - 1;

            TbTimeValue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(12, 8)),0).ToString();
            TbMinValue.Text = Convert.ToInt32(data.Substring(20, 2), 16).ToString();
            TbMaxValue.Text = Convert.ToInt32(data.Substring(22, 2), 16).ToString();
            CmbLDAddr1.SelectedIndex = Convert.ToInt32(data.Substring(24, 2), 16);
            CmbLDAddr2.SelectedIndex = Convert.ToInt32(data.Substring(26, 2), 16);


            SetActionValue(SpConenct1, data.Substring(48, 34));
            SetActionValue(SpConenct2, data.Substring(82, 34));
            SetActionValue(SpConenct3, data.Substring(116, 34));
            // The name is left-padded with zero characters when encoded, and removing "\0" strips
            // those leading zero bytes after decoding.
            tb_name.Text = Encoding.GetEncoding("UTF-8").GetString(Utils.Utils.strToHexByte(data.Substring(150, 30))).Replace("\0", "");
        }
        private void EpAction1_Expanded(object sender, RoutedEventArgs e)
        {
            // The height is 120 plus 200 for each open expander, so two open expanders give 520.
            int i = 0;
            // This guards against expander events that arrive while XAML is still loading, before
            // all three fields are assigned.
            if (EpAction1 != null && EpAction2 != null && EpAction3 != null)
            {
                if (EpAction1.IsExpanded) i++;
                if (EpAction2.IsExpanded) i++;
                if (EpAction3.IsExpanded) i++;
                Height = i * 200 + 120;
            }

        }

        /// <summary>
        /// Uses the same height rule as the Expanded handler, so both events give the same layout.
        /// </summary>
        private void EpAction1_Collapsed(object sender, RoutedEventArgs e)
        {
            int i = 0;
            if (EpAction1 != null && EpAction2 != null && EpAction3 != null)
            {
                if (EpAction1.IsExpanded) i++;
                if (EpAction2.IsExpanded) i++;
                if (EpAction3.IsExpanded) i++;
                Height = i * 200 + 120;
            }
        }

        /// <summary>
        /// Returns an empty string after the first failed check. Callers treat an empty string as
        /// "do not send".
        /// </summary>
        private String GetValue()
        {
            //ADDR  C9
            //ADDR2 D9
            if (!System.Text.RegularExpressions.Regex.IsMatch(TbTimeValue.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            // Bounds 0 and 100 are passed to IsNumber, even though the message text names 0-255.
            if (!Utils.Utils.IsNumber(TbMaxValue.Text, 0, 100))
            {
                ZMessageBox.Show("上限错误0-255！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            if (!Utils.Utils.IsNumber(TbMinValue.Text, 0, 100))
            {
                ZMessageBox.Show("下限错误0-255！！", "错误提示", EnumPromptType.Error);
                return "";
            }

            // The header takes six characters, so the enable flag lands at offset 6, where
            // AnalysisData reads it.
            string value = "4E7101";
            value += CbIsEnable.IsChecked == true ? "01" : "00";
            // LbMunber is parsed as a decimal and written as two lowercase hex digits, so "12"
            // becomes "0c".
            value += Convert.ToString(int.Parse(LbMunber.Content.ToString()), 16).PadLeft(2, '0');
            value += Convert.ToString(CmbDevMunber.SelectedIndex + 1, 16).PadLeft(2, '0');
            // The float is written as its four BitConverter bytes in machine order, and
            // AnalysisData reverses this with BitConverter.ToSingle.
            value +=
                Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbTimeValue.Text, System.Globalization.CultureInfo.InvariantCulture))) +
                Convert.ToString(int.Parse(TbMinValue.Text), 16).PadLeft(2, '0') +
                Convert.ToString(int.Parse(TbMaxValue.Text), 16).PadLeft(2, '0');
            value += Convert.ToString(CmbLDAddr1.SelectedIndex, 16).PadLeft(2, '0');
            value += Convert.ToString(CmbLDAddr2.SelectedIndex, 16).PadLeft(2, '0');

            // Twenty zero characters fill offsets 28 to 47, so the first action group starts at
            // 48.
            value += "0".PadLeft(20, '0');

            string groupValue = getActionValue(SpConenct1);
            if (groupValue == "") return "";
            value += groupValue;
            groupValue = getActionValue(SpConenct2);
            if (groupValue == "") return "";
            value += groupValue;
            groupValue = getActionValue(SpConenct3);
            if (groupValue == "") return "";
            value += groupValue;

            //输出名称
            string name = Utils.Utils.Str2Hex(tb_name.Text);
            if (name.Length < 30)
            {
                // Leading zero characters bring the name up to exactly 30 hex characters, matching
                // the slot that AnalysisData reads.
                for (int i = (30 - name.Length); i > 0; --i)
                {
                    name = "0" + name;
                }
            }
            else if (name.Length > 30)
            {
                ZMessageBox.Show("数据名称超长！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            value += name;

            return value;
        }

        /// <summary>
        /// Produces 34 characters: a two-digit hex count of rows with a non-empty Value, then their
        /// values joined and right-padded to 32. With two filled rows, this is "02", then 16 value
        /// characters, then 16 zeros.
        /// </summary>
        private string getActionValue(StackPanel stackPanel)
        {
            string value = "";
            int count = 0;
            foreach (ScenceOneAction con in stackPanel.Children)
            {
                // Only the time-based control types (indexes 2 to 4) have their time checked
                // against 1 to 65535.
                if (con.CmbControlType.SelectedIndex == 2 || con.CmbControlType.SelectedIndex == 3 || con.CmbControlType.SelectedIndex == 4)
                {
                    if (!Utils.Utils.IsNumber(con.TbTime.Text, 1, 65535))
                    {
                        ZMessageBox.Show("时间不正确！！", "1-65535S", EnumPromptType.Error);
                        return "";
                    }
                }
                if (con.Value != "")
                {
                    count++;
                    value += con.Value;
                }

            }
            value = Convert.ToString(count, 16).PadLeft(2, '0') + value.PadRight(32, '0');

            return value;
        }
        /// <summary>
        /// Skips the two-character count and gives each row the next 8 characters. Rows after the
        /// counted ones therefore get zeros.
        /// </summary>
        private void SetActionValue(StackPanel stackPanel, string data)
        {
            int row = 0;
            foreach (ScenceOneAction con in stackPanel.Children)
            {
                con.Value = data.Substring(2 + 8 * row, 8);
                row++;
            }
        }
        private void BtnSave(object sender, RoutedEventArgs e)
        {
            // The HardData is built even when validation fails, but it is sent only when value is
            // non-empty.
            var value = GetValue();

            HardData hardData = new HardData();
            hardData.name = tb_name.Text;
            hardData.type = HardwareType.DIGITAL_VALUE;
            // addr and addr2 are the record number appended to the prefixes "C9" and "D9".
            hardData.addr = "C9" +  LbMunber.Content?.ToString();
            hardData.addr2 = "D9" + LbMunber.Content?.ToString();
            hardData.unit = "%";

            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(new SendHard()
                {
                    value = value,
                    hardware = hardData,
                }, new EventArgs());
        }

        private void BtnRead(object sender, RoutedEventArgs e)
        {
            // The read request uses command byte 02 with a zero flag and the record number, padded
            // with zeros to the 180-character record length.
            string value = "4E710200" + Convert.ToString(int.Parse(LbMunber.Content.ToString()), 16).PadLeft(2, '0');
            value = value.PadRight(180, '0');
            // The controls are reset before the request is sent, so stale values do not remain
            // while the reply is pending.
            initUi();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
        }

        private void TbStartTime_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Swallows every key press, so the box cannot be typed into.
            e.Handled = true;
        }

        /// <summary>
        /// Any assigned value, true or false, resets the panel.
        /// </summary>
        public bool initData
        {
            set { initUi(); }
        }

        /// <summary>
        /// These defaults pass GetValue's checks, except the name, whose length depends on Str2Hex.
        /// </summary>
        public void initUi()
        {
            CbIsEnable.IsChecked = false;
            tb_name.Text = "设备名称";
            TbTimeValue.Text = "0.0";
            TbMinValue.Text = "0";
            TbMaxValue.Text = "100";
            CmbLDAddr1.SelectedIndex = 0;
            CmbLDAddr2.SelectedIndex = 0;
            CmbDevMunber.SelectedIndex = 0;

            // Each action row resets itself through its own InitUi setter.
            foreach (ScenceOneAction con in SpConenct1.Children)
            {
                con.InitUi = true;
            }

            foreach (ScenceOneAction con in SpConenct2.Children)
            {
                con.InitUi = true;
            }

            foreach (ScenceOneAction con in SpConenct3.Children)
            {
                con.InitUi = true;
            }
        }
    }
}
