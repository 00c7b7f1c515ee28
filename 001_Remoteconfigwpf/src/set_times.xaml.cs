/*
 * Edits one indexed time-slot schedule and encodes it as a "4C8A01" hex frame. The frame holds an
 * enable flag, the index, two time offsets, a repeat-day code, start and end times, an execution
 * type, six bytes built from 48 numbered check boxes, and an exclusion flag. Save checks the
 * offsets first and raises SendEvent only with a non-empty frame. Read fills empty time pickers,
 * clears the flags and check boxes, and raises a "4C8A02" request. The select-all and invert boxes
 * act on the same check boxes that getaction reads, and the "AAAA" boxes disable their time picker
 * while checked.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using HandyControl.Controls;
using Remote_config_wpf.Utils;
using ZdfFlatUI;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;

namespace Remote_config_wpf {
    /// <summary>
    /// set_times.xaml 的交互逻辑
    /// </summary>
    public partial class set_times : UserControl {
        public delegate void SendEventHandler(object senders, EventArgs e);

        public event SendEventHandler SendEvent;

        private addrs addrs = new addrs();

        /// <summary>
        /// Plain pair of a numeric id and display text.
        /// </summary>
        internal class CheckComboBoxTest {
            public int ID {
                get;
                set;
            }

            public string Content {
                get;
                set;
            }

            public CheckComboBoxTest(int id, string content) {
                ID = id;
                Content = content;
            }
        }

        /// <summary>
        /// 为用户控件
        /// </summary>
        public set_times() {
            InitializeComponent();
            // In get_value the day's position, not its text, decides the repeat code.
            cmb_day.ItemsSource = timemodel.days;
            cmb_day.SelectedIndex = 0;
            start_time.SelectedTime = DateTime.Now;
            end_time.SelectedTime = DateTime.Now;
            // Adds 48 check boxes labelled "1" to "48". getaction parses these labels to place
            // each bit, so every check box in contents must carry a number from 1 to 48.
            for(int i = 1; i < 49; i++) {
                CheckBox checkBox = new CheckBox();
                checkBox.Width = 36;
                checkBox.Margin = new System.Windows.Thickness(4);
                checkBox.Content = i.ToString();
                contents.Children.Add(checkBox);
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public string Get_Value {
            get {
                return get_value();
            }
        }

        /// <summary>
        /// 展开周边服务参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Expander_Expanded(object sender, RoutedEventArgs e) {
            this.Height = 210;
        }

        /// <summary>
        /// 折叠周边服务参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void actions_Collapsed(object sender, RoutedEventArgs e) {
            this.Height = 40;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {

        }

        /// <summary>
        /// Marks every key as handled, so keyboard input never reaches the control this handler is
        /// attached to.
        /// </summary>
        private void TbStartTime_PreviewKeyDown(object sender, KeyEventArgs e) {
            e.Handled = true;
        }

        /// <summary>
        /// 设置值
        /// </summary>
        /// <returns></returns>
        private string get_value() {
            // Both offsets are checked before anything is built, so a bad offset returns ""
            // without touching the pickers.
            if(!Tbpanyi1.Text.IsNumber(-60, 60) || !Tbpanyi2.Text.IsNumber(-60, 60)) {
                ZMessageBox.Show("时间偏移格式填写不正确！！（-60-60min）", "错误提示", EnumPromptType.Error);
                return "";
            }
            string value = "4C8A01";
            if(cb_isenable.IsChecked == true) {
                value += "01";
            } else {
                value += "00";
            }
            // The index becomes two lowercase hex digits: 9 gives "09" and 26 gives "1a".
            if(int.Parse(xuhao.Content.ToString()) < 16) {
                value += "0" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            } else {
                value += Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            //时间偏移值
            int offset = int.Parse(Tbpanyi1.Text);
            // A non-negative offset goes out as its decimal digits (45 gives "45"). For a negative
            // one, the decimal digits of its magnitude are read as hex and 128 is added: -25 gives
            // 0x25 + 128 = 0xA5, written "a5", and -60 gives "e0".
            value += (offset >= 0 ? offset.ToString().PadLeft(2, '0') : Convert.ToString(Convert.ToInt32(Math.Abs(offset).ToString(), 16) + 128, 16).PadLeft(2, '0'));
            offset = int.Parse(Tbpanyi2.Text);
            value += (offset >= 0 ? offset.ToString().PadLeft(2, '0') : Convert.ToString(Convert.ToInt32(Math.Abs(offset).ToString(), 16) + 128, 16).PadLeft(2, '0'));
            //重复几天
            if(cmb_day.SelectedIndex == 0) {
                // Position 0 sends "EE". Position n from 1 upward sends "F" followed by n in
                // decimal, so 3 gives "F3". Positions outside 0-10 add nothing.
                value += "EE"; //EEh	默认功能：每天
            } else if(cmb_day.SelectedIndex > 0 && cmb_day.SelectedIndex < 11) {
                value += "F" + cmb_day.SelectedIndex.ToString(); //FXh	自定义功能：1-9天
            }

            //开始时间分和小时
            if(cb_isenablesun.IsChecked == true)
                value += "AAAA";
            else {
                // An empty picker is set to the current time and that time is sent. Otherwise the
                // hour and minute go out as two decimal digits each, so 7:05 gives "0705". When
                // cb_isenablesun is checked, "AAAA" replaces both.
                if(!start_time.SelectedTime.HasValue) {
                    start_time.SelectedTime = DateTime.Now;
                    value += DateTime.Now.Hour.ToString().PadLeft(2, '0');//时
                    value += DateTime.Now.Minute.ToString().PadLeft(2, '0');//分
                } else {
                    value += start_time.SelectedTime.Value.Hour.ToString().PadLeft(2, '0');//时
                    value += start_time.SelectedTime.Value.Minute.ToString().PadLeft(2, '0');//分
                }
            }
            //结束时间分和小时
            if(cb_isenableend.IsChecked == true)
                value += "AAAA";
            else {
                // The end time follows the same rule, with cb_isenableend choosing "AAAA".
                if(!end_time.SelectedTime.HasValue) {
                    end_time.SelectedTime = DateTime.Now;
                    value += DateTime.Now.Hour.ToString().PadLeft(2, '0');
                    value += DateTime.Now.Minute.ToString().PadLeft(2, '0');
                } else {
                    value += end_time.SelectedTime.Value.Hour.ToString().PadLeft(2, '0');
                    value += end_time.SelectedTime.Value.Minute.ToString().PadLeft(2, '0');
                }
            }
            // The execution type is fixed at "01"; the 48-slot mask and the exclusion flag follow
            // it.
            value += "01";// 为执行类型
            value += getaction();

            if(cb_huchi.IsChecked == true) {
                value += "01";
            } else {
                value += "00";
            }

            return value;
        }

        /// <summary>
        /// 获取为执行类型
        /// </summary>
        /// <returns></returns>
        private string getaction() {
            string value = "";
            // nums is filled in reverse: check box n goes to nums[48 - n], so box 48 is nums[0]
            // and box 1 is nums[47].
            int[] nums = new int[48];
            foreach(Control control in contents.Children) {
                if(control is CheckBox) {
                    CheckBox checkBox = (CheckBox) control;
                    if(checkBox.IsChecked == true) {
                        nums[48 - int.Parse(checkBox.Content.ToString())] = 1;
                    } else {
                        nums[48 - int.Parse(checkBox.Content.ToString())] = 0;
                    }
                }
            }
            string[] byteBits = new string[6];
            // Eight-element slices are taken from the end of nums, so byte k holds boxes 8k+8 down
            // to 8k+1, from most to least significant bit. For example, with only boxes 1 and 10
            // checked the bytes are "01" and "02" followed by four "00", giving "010200000000".
            for(int i = 5; i >= 0; i--) {
                string bits = "";
                for(int j = 0; j <= 7; j++) {
                    bits += nums[i * 8 + j];
                }
                byteBits[5 - i] = bits;
            }
            for(int i = 0; i <= 5; i++) {
                // X2 gives two uppercase hex digits per byte, twelve characters in all.
                value += Convert.ToInt32(byteBits[i], 2).ToString("X2");
            }
            return value;
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_1(object sender, RoutedEventArgs e) {
            // Empty pickers get the current time before the read request is built.
            if(!start_time.SelectedTime.HasValue) {
                start_time.SelectedTime = DateTime.Now;
            }
            if(!end_time.SelectedTime.HasValue) {
                end_time.SelectedTime = DateTime.Now;
            }
            string no = "";
            if(int.Parse(xuhao.Content.ToString()) < 16) {
                no = "0" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            } else {
                no = Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            // The request is "4C8A02", then "00", the two-digit index and zero padding.
            string readString = "4C8A0200" + no + "000000000000000000000000000000";
            System.Diagnostics.Debug.WriteLine(readString);
            // The flags and check boxes are cleared before the request is raised.
            initUi();
            SendEvent?.Invoke(readString, new EventArgs());
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e) {
            string value = get_value();
            // Sends only when a handler is attached and validation succeeded; the length is logged
            // either way.
            if(SendEvent != null && !String.IsNullOrEmpty(value))
                SendEvent?.Invoke(value, new EventArgs());
            System.Diagnostics.Debug.WriteLine("时间段定时==》" + value.Length + "内容：" + value);
        }

        private void cmb_action_SizeChanged(object sender, SizeChangedEventArgs e) {
        }

        private void cmb_action_Selected(object sender, RoutedEventArgs e) {

        }

        /// <summary>
        /// Copies cb_all's state, including a null third state, to each check box in contents
        /// except those labelled 全选 or 反选.
        /// </summary>
        private void cb_all_Checked(object sender, RoutedEventArgs e) {
            Debug.WriteLine(cb_all.IsChecked);
            foreach(Control control in contents.Children) {
                if(control is CheckBox) {
                    CheckBox checkBox = (CheckBox) control;
                    if(checkBox.Content.ToString() != "全选" && checkBox.Content.ToString() != "反选") {
                        checkBox.IsChecked = cb_all.IsChecked;
                    }
                }
            }
        }

        /// <summary>
        /// Inverts each numbered box only when cb_fan is checked, and does nothing otherwise. A box
        /// in the null state stays null because !null is null.
        /// </summary>
        private void cb_fan_Checked(object sender, RoutedEventArgs e) {
            if(cb_fan.IsChecked == true) {

                foreach(Control control in contents.Children) {
                    if(control is CheckBox) {
                        CheckBox checkBox = (CheckBox) control;
                        if(checkBox.Content.ToString() != "全选" && checkBox.Content.ToString() != "反选") {
                            checkBox.IsChecked = !checkBox.IsChecked;
                        }
                    }
                }

            }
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
        /// Write-only trigger: the assigned value is ignored, and each assignment runs initUi.
        /// </summary>
        public bool initData {
            set {
                initUi();
            }
        }

        /// <summary>
        /// Clears the enable flag, every check box in contents and the exclusion flag, and selects
        /// the second cmb_type item. Offsets, times and the day choice keep their values.
        /// </summary>
        private void initUi() {
            cb_isenable.IsChecked = false;
            cmb_type.SelectedIndex = 1;
            foreach(Control control in contents.Children) {
                if(control is CheckBox) {
                    CheckBox checkBox = (CheckBox) control;
                    checkBox.IsChecked = false;
                }
            }
            cb_huchi.IsChecked = false;
        }

        /// <summary>
        /// The start picker is disabled while cb_isenablesun is checked, because "AAAA" replaces
        /// its time; the unchecked handler re-enables it with the same expression.
        /// </summary>
        private void cb_isenablesun_Checked(object sender, RoutedEventArgs e) {
            start_time.IsEnabled = !cb_isenablesun.IsChecked.Value;
        }

        private void cb_isenablesun_Unchecked(object sender, RoutedEventArgs e) {
            start_time.IsEnabled = !cb_isenablesun.IsChecked.Value;
        }

        /// <summary>
        /// Same pairing for the end picker and cb_isenableend.
        /// </summary>
        private void cb_isenableend_Checked(object sender, RoutedEventArgs e) {
            end_time.IsEnabled = !cb_isenableend.IsChecked.Value;
        }

        private void cb_isenableend_Unchecked(object sender, RoutedEventArgs e) {
            end_time.IsEnabled = !cb_isenableend.IsChecked.Value;
        }
    }
}
