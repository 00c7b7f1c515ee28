/*
 * Edits one time-range linkage entry as a 160-character hex frame. The frame holds an enable flag,
 * month and day codes, start and end times, input and output addresses, and a float value with
 * lower, upper and fault bytes. It ends with three groups of up to four actions taken from
 * ScenceOneAction rows. GetValue validates the form and builds the frame, and AnalysisData,
 * reached through setValue, fills the form back from a frame at the same offsets. BtnSave and
 * BtnRead raise SendEvent with either the frame or a read request, and initUi restores defaults,
 * every action row included.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json;
using static Remote_config_wpf.MainWindow;
using static Remote_config_wpf.Utils.Utils;
using Remote_config_wpf.Utils;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// SetRangeTime.xaml 的交互逻辑
    /// </summary>
    public partial class SetRangeTime : UserControl
    {
        public delegate void SendEventHandler(object senders, EventArgs e);
        public event SendEventHandler SendEvent;
        /// <summary>
        /// Supplies the input address list bound to CmbMnlAddr.
        /// </summary>
        addrs addrs = new addrs();
        public SetRangeTime()
        {
            InitializeComponent();
            CmbMnlAddr.ItemsSource = addrs.mnl;
            CmbMonth.ItemsSource = timemodel.month;
            CmbDay.ItemsSource = timemodel.day;
            // Month index 12 and day index 31 are the entries written as EE; GetValue and
            // AnalysisData depend on these positions.
            CmbMonth.SelectedIndex = 12;
            CmbDay.SelectedIndex = 31;
            // Each of the three panels gets four action rows, matching the four 8-character slots
            // per group that AnalysisData reads.
            for (int i = 0; i < 4; i++)
            {
                ScenceOneAction scenceOne = new ScenceOneAction();
                scenceOne.Margin = new Thickness(0,2,0,2);
                SpConenct1.Children.Add(scenceOne);
            }
            for (int i = 0; i < 4; i++)
            {
                ScenceOneAction scenceOne = new ScenceOneAction();
                scenceOne.Margin = new Thickness(0, 2, 0, 2);
                SpConenct2.Children.Add(scenceOne);
            }
            for (int i = 0; i < 4; i++)
            {
                ScenceOneAction scenceOne = new ScenceOneAction();
                scenceOne.Margin = new Thickness(0, 2, 0, 2);
                SpConenct3.Children.Add(scenceOne);
            }
        }

        public String Get_value
        {
            get
            {
                return GetValue();
            }
        }

        public string setValue
        {
            set
            {
                // The assigned frame must be at least 150 characters long or Substring throws.
                AnalysisData(value);
            }
        }
        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="data"></param>
        private void AnalysisData(string data)
        {
            // Offsets follow GetValue's layout: 6 enable, 16 month, 18 day, 20 and 24 start and
            // end HHMM, 28 input address, 30 output address, 32 float, 40 lower, 42 upper, 44
            // fault, 48/82/116 action groups.
            CbIsEnable.IsChecked = data.Substring(6, 2) == "01" ? true : false;
            // Month is stored as decimal digits, not hex: 06 selects index 5, EE selects index 12.
            CmbMonth.SelectedIndex = data.Substring(16, 2) == "EE"? 12:int.Parse(data.Substring(16, 2)) - 1;
            // EE selects index 31, F plus a digit selects 31 plus that digit (F3 gives 34), 01 to
            // 31 select day minus one, and anything else leaves the selection unchanged.
            if (data.Substring(18, 2) == "EE")
            {
                CmbDay.SelectedIndex = 31;
            }
            else if (data.Substring(18, 1) == "F")
            {
                CmbDay.SelectedIndex = 31+int.Parse(data.Substring(19,1));
            }
            else if (int.Parse(data.Substring(18, 2)) <= 31)
            {
                CmbDay.SelectedIndex = int.Parse(data.Substring(18, 2)) - 1;
            }
            // Times are applied only when the picker already has a value, which BtnRead and initUi
            // ensure; only the hour and minute from the frame matter, the date part is fixed.
            if (TbStartTime.SelectedTime.HasValue)
                TbStartTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(20, 2)+":"+ data.Substring(22, 2)+":00");
            if (TbEndTime.SelectedTime.HasValue)
                TbEndTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + data.Substring(24, 2)+":"+ data.Substring(26, 2)+":00");
            // Addresses are hex; the input address is 1-based and the output address starts at 21,
            // so 15 (21) selects the first output entry.
            CmbMnlAddr.SelectedIndex = Convert.ToInt32(data.Substring(28,2),16)-1;
            CmbOutAddr.SelectedIndex = Convert.ToInt32(data.Substring(30, 2), 16)-21;
            // The eight hex characters become four bytes read as a float, with the same
            // BitConverter byte order GetValue writes.
            TbValue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(data.Substring(32, 8)), 0).ToString();
            TbMinValue.Text = Convert.ToInt32(data.Substring(40, 2), 16).ToString();
            TbMaxValue.Text = Convert.ToInt32(data.Substring(42, 2), 16).ToString();
            TbErrValue.Text = Convert.ToInt32(data.Substring(44, 2), 16).ToString();
            // Each group is 34 characters: a 2-character count then four 8-character action slots.
            SetActionValue(SpConenct1,data.Substring(48, 34));
            SetActionValue(SpConenct2,data.Substring(82, 34));
            SetActionValue(SpConenct3,data.Substring(116, 34));
        }
        /// <summary>
        /// 联动1展开
        /// </summary>
        private void EpAction1_Expanded(object sender, RoutedEventArgs e)
        {
            // Height is 120 plus 200 per expanded section, e.g. two expanded gives 520.
            int num = 0;
            // The null checks cover the handler running before all three expanders are assigned.
            if (EpAction1 != null && EpAction2 != null && EpAction3 != null)
            {
                if (EpAction1.IsExpanded) num++;
                if (EpAction2.IsExpanded) num++;
                if (EpAction3.IsExpanded) num++;
                this.Height = num * 200 + 120;
            }
        }
        /// <summary>
        /// 联动1收起
        /// </summary>
        private void EpAction1_Collapsed(object sender, RoutedEventArgs e)
        {
            int num = 0;
            if (EpAction1 != null && EpAction2 != null && EpAction3 != null)
            {
                if (EpAction1.IsExpanded) num++;
                if (EpAction2.IsExpanded) num++;
                if (EpAction3.IsExpanded) num++;
                this.Height = num * 200 + 120;
            }
           
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <returns></returns>
        string GetValue()
        {
            // Checks run in order value, upper, fault, lower; the first failure shows a message
            // and returns empty, which BtnSave treats as nothing to send. The pattern accepts e.g.
            // -1.5 or 3 but not .5.
            if (!Regex.IsMatch(TbValue.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("数值填写不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }

            if (!Utils.Utils.IsNumber(TbMaxValue.Text, 0, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("上限错误0-255！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Utils.Utils.IsNumber(TbErrValue.Text, 0, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("故障值填写错误错误0-255！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            if (!Utils.Utils.IsNumber(TbMinValue.Text, 0, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("下限错误0-255！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            // Fixed prefix, enable flag, entry number as two hex digits and six zeros put the
            // month at offset 16.
            string value = "4D9B01";
            value += CbIsEnable.IsChecked.GetValueOrDefault()?"01":"00";
            value += Convert.ToString(int.Parse(LbMunber.Content.ToString()), 16).PadLeft(2, '0');
            value += "000000";
            // Month and day are written in decimal, e.g. December (index 11) gives 12.
            value += CmbMonth.SelectedIndex == 12 ? "EE" : (CmbMonth.SelectedIndex + 1).ToString().PadLeft(2, '0');
            // Day indices 0 to 30 give 01 to 31, 31 gives EE and 32 to 40 give F1 to F9, the
            // reverse of AnalysisData.
            if(CmbDay.SelectedIndex < 31)
            {
                value += (CmbDay.SelectedIndex + 1).ToString().PadLeft(2, '0');
            }
            else if(CmbDay.SelectedIndex == 31)
            {
                value += "EE";
            }
            else if(CmbDay.SelectedIndex>31&&CmbDay.SelectedIndex<41)
            {
                value =value+"F"+ (CmbDay.SelectedIndex-31).ToString();
            }
            // An empty picker falls back to the current hour and minute, so four time digits are
            // always written.
            if (!TbStartTime.SelectedTime.HasValue)
            {
                value += DateTime.Now.Hour.ToString().PadLeft(2, '0');
                value += DateTime.Now.Minute.ToString().PadLeft(2, '0');
            }
            else
            {
                value += TbStartTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0');
                value += TbStartTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0');
            }
            if (!TbEndTime.SelectedTime.HasValue)
            {
                value += DateTime.Now.Hour.ToString().PadLeft(2, '0');
                value += DateTime.Now.Minute.ToString().PadLeft(2, '0');
            }
            else
            {
                value += TbEndTime.SelectedTime.Value.Hour.ToString().PadLeft(2, '0');
                value += TbEndTime.SelectedTime.Value.Minute.ToString().PadLeft(2, '0');
            }
            value += Convert.ToString(CmbMnlAddr.SelectedIndex + 1, 16).PadLeft(2, '0');
            value += Convert.ToString(CmbOutAddr.SelectedIndex + 21, 16).PadLeft(2, '0');
            // The float is parsed with the invariant culture, so a dot is the decimal separator;
            // the trailing 00 fills offsets 46 to 47, which AnalysisData skips.
            value += Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbValue.Text, System.Globalization.CultureInfo.InvariantCulture))) + Convert.ToString(int.Parse(TbMinValue.Text), 16).PadLeft(2, '0') + Convert.ToString(int.Parse(TbMaxValue.Text), 16).PadLeft(2, '0') + Convert.ToString(int.Parse(TbErrValue.Text), 16).PadLeft(2, '0') + "00";
            // A group that fails validation aborts the whole frame.
            string str = getActionValue(SpConenct1);
            if (str == "") return "";
            value += str;
            str = getActionValue(SpConenct2);
            if (str == "") return "";
            value += str;
            str = getActionValue(SpConenct3);
            if (str == "") return "";
            value += str;
            // Ten closing zeros bring the total to 160: a 48-character header, three 34-character
            // groups, then 10.
            value += "0".PadLeft(10, '0');
            return value;
        }
        /// <summary>
        /// 获取一组联动数据
        /// </summary>
        /// <param name="stackPanel"></param>
        /// <returns></returns>
        private string getActionValue(StackPanel stackPanel)
        {
            string str = "";
            int count = 0;
            foreach (ScenceOneAction child in stackPanel.Children)
            {
                // Control types 2, 3 and 4 need a time of 1 to 65535 seconds; the check also runs
                // for rows whose Value is empty.
                if(child.CmbControlType.SelectedIndex == 2 || child.CmbControlType.SelectedIndex == 3 || child.CmbControlType.SelectedIndex == 4)
                {
                    if (!Utils.Utils.IsNumber(child.TbTime.Text, 1, 65535))
                    {
                        ZdfFlatUI.ZMessageBox.Show("时间不正确！！", "1-65535S", ZdfFlatUI.EnumPromptType.Error);
                        return "";
                    }
                }
                // Only rows with a non-empty Value are counted and packed together, so an empty
                // row in the middle moves later rows forward.
                if (child.Value != "")
                {
                    count++;
                    str += child.Value;
                }
            }
            // Example: two filled rows give 02, their 16 characters, then 16 zeros.
            str = Convert.ToString(count, 16).PadLeft(2, '0') + str.PadRight(32, '0');
            return str;
        }

        /// <summary>
        /// 设置控件值
        /// </summary>
        /// <param name="stackPanel"></param>
        /// <param name="data"></param>
        private void SetActionValue(StackPanel stackPanel,string data)
        {
            // Skips the 2-character count and gives each row its own 8-character slot in panel
            // order.
            int i = 0;
            foreach (ScenceOneAction child in stackPanel.Children)
            {
                child.Value = data.Substring(2 + i * 8,8);
                i++;
            }
        }

        private void BtnSave(object sender, RoutedEventArgs e)
        {
            string value = GetValue();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
        }

        private void BtnRead(object sender, RoutedEventArgs e)
        {
            // Both pickers must hold a value so AnalysisData applies the times from the reply.
            if (!TbStartTime.SelectedTime.HasValue)
            {
                TbStartTime.SelectedTime = DateTime.Now;
            }
            if (!TbEndTime.SelectedTime.HasValue)
            {
                TbEndTime.SelectedTime = DateTime.Now;
            }
            // The read request is a fixed prefix and the entry number in hex, padded to the full
            // 160 characters.
            string value = "4D9B0200";
            value += Convert.ToString(int.Parse(LbMunber.Content.ToString()), 16).PadLeft(2, '0');
            value = value.PadRight(160, '0');
            // The form is reset to defaults before the request is sent.
            initUi();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
        }

        private void TbStartTime_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key is marked handled, so typed input never reaches the control this handler
            // is attached to.
            e.Handled = true;
        }
        /// <summary>
        /// 初始化ui
        /// </summary>
        public bool initData
        {
            set
            {
                // Any assigned value resets the form.
                initUi();
            }
        }
        public void initUi()
        {
            CbIsEnable.IsChecked = false;
            // Month and day return to the EE entries, times to now, addresses to their first
            // entries and all numbers to 0.
            CmbMonth.SelectedIndex = 12;
            CmbDay.SelectedIndex = 31;
            TbStartTime.SelectedTime = DateTime.Now;
            TbEndTime.SelectedTime = DateTime.Now;
            CmbMnlAddr.SelectedIndex = 0;
            CmbOutAddr.SelectedIndex = 0;
            TbValue.Text = "0";
            TbMaxValue.Text = "0";
            TbMinValue.Text = "0";
            TbErrValue.Text = "0";
            foreach (ScenceOneAction child in SpConenct1.Children)
            {
                // Setting InitUi makes each action row reset itself.
                child.InitUi = true;
            }
            foreach (ScenceOneAction child in SpConenct2.Children)
            {
                child.InitUi = true;
            }
            foreach (ScenceOneAction child in SpConenct3.Children)
            {
                child.InitUi = true;
            }
        }
    }
}
