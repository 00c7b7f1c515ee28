/*
 * Builds a scene configuration as a hex string, checks it, and passes it to SendEvent subscribers;
 * it can also send a read request for the same scene. Saving calls GetValue, which checks the name
 * length, the order of enabled actions and their times. It then joins a header, the scene fields
 * and GetActionTime's per-action blocks. The payload goes out as the sender argument: a SendHard
 * on save and a plain string on read, so handlers must check its type. initUi resets this control
 * and every SenceAction child.
 */
using Remote_config_wpf.Model;
using Remote_config_wpf.Utils;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Controls;
using RenmeRen.bean;

namespace Remote_config_wpf.UserControls {

    public partial class AddSence : UserControl {
        public delegate void SendEventHandler(object senders, EventArgs e);

        /// <summary>
        /// The first argument carries the payload, not this control, and the EventArgs is empty.
        /// </summary>
        public event SendEventHandler SendEvent;

        public AddSence() {
            InitializeComponent();
            //防止与其他区域共用名称
            Action1.CmbAddr.SelectedIndex = 0;
            // Each action starts on its own address index, 0 to 15, which GetActionTime writes as
            // addresses 1 to 16.
            Action2.CmbAddr.SelectedIndex = 1;
            Action3.CmbAddr.SelectedIndex = 2;
            Action4.CmbAddr.SelectedIndex = 3;
            Action5.CmbAddr.SelectedIndex = 4;
            Action6.CmbAddr.SelectedIndex = 5;
            Action7.CmbAddr.SelectedIndex = 6;
            Action8.CmbAddr.SelectedIndex = 7;

            Action9.CmbAddr.SelectedIndex = 8;
            Action10.CmbAddr.SelectedIndex = 9;
            Action11.CmbAddr.SelectedIndex = 10;
            Action12.CmbAddr.SelectedIndex = 11;
            Action13.CmbAddr.SelectedIndex = 12;
            Action14.CmbAddr.SelectedIndex = 13;
            Action15.CmbAddr.SelectedIndex = 14;
            Action16.CmbAddr.SelectedIndex = 15;
        }

        /// <summary>
        /// Height is set by hand: 450 while the action list is open, 40 when only the header shows.
        /// </summary>
        private void Expander_Expanded(object sender, System.Windows.RoutedEventArgs e) {
            Height = 450;
        }

        private void actions_Collapsed(object sender, System.Windows.RoutedEventArgs e) {
            Height = 40;
        }

        private void BtnSaveData(object sender, System.Windows.RoutedEventArgs e) {
            // GetValue shows its own message and returns an empty string on any failed check, so
            // the record below is built either way but is only sent with a non-empty value.
            var value = GetValue();
            var hardData = new HardData();
            hardData.name = TbTitle.Text;
            hardData.state0 = TbTitle.Text;
            hardData.type = HardwareType.RELAY;
            hardData.subType = HardwareType.SUB_TYPE_RELAY_TRIGGER;
            hardData.actionDelay = 1;
            hardData.addr = CmbAddr.Text;
            if (value == "") return;
            SendEvent?.Invoke(new SendHard() { value = value, hardware = hardData }, new EventArgs());
            Debug.WriteLine("场景：" + value.Length + " 内容：" + value);
        }

        /// <summary>
        /// 判断排序
        /// </summary>
        /// <returns></returns>
        private bool IsShunxu() {
            // Collects, in panel order, one hex digit per enabled action, its number minus one,
            // and then requires the digit at position i to be i. Action1 and Action2 give "01" and
            // pass; Action1 and Action3 give "02" and fail at position 1.
            string str = "";
            foreach (SenceAction child in ActionContent1.Children) {
                if (child.IsEnable.IsChecked == true) str += Convert.ToString(int.Parse(child.Name.Replace("Action", "")) - 1, 16);
            }
            foreach (SenceAction child in ActionContent2.Children) {
                if (child.IsEnable.IsChecked == true) str += Convert.ToString(int.Parse(child.Name.Replace("Action", "")) - 1, 16);
            }
            Debug.WriteLine(str);
            for (int i = 0; i < str.Length; i++) {
                if (Convert.ToString(i, 16) != str[i].ToString())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 判断时间
        /// </summary>
        /// <returns></returns>
        private bool isCheckTime() {
            // Every action is checked, enabled or not, and the first one whose getCheck is false
            // stops the check with a message naming its number.
            foreach (SenceAction child in ActionContent1.Children) {
                if (child.getCheck == false) {
                    ZdfFlatUI.ZMessageBox.Show("第" + child.Name.Replace("Action", "") + "项时间错误，请修改范围（1-65535S）", "提示", ZdfFlatUI.EnumPromptType.Error);
                    return false;
                }
            }
            foreach (SenceAction child in ActionContent2.Children) {
                if (child.getCheck == false) {
                    ZdfFlatUI.ZMessageBox.Show("第" + child.Name.Replace("Action", "") + "项时间错误，请修改范围（1-65535S）", "提示", ZdfFlatUI.EnumPromptType.Error);
                    return false;
                }
            }
            return true;
        }

        private string GetValue() {
            // The limit is counted in UTF-8 bytes, not characters, so five three-byte characters
            // already reach 15.
            if (Encoding.UTF8.GetBytes(TbTitle.Text).Length > 15) {
                ZdfFlatUI.ZMessageBox.Show("数据名称超长", "提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            } else if (IsShunxu() == false) {
                ZdfFlatUI.ZMessageBox.Show("请按照从上到下  从左到右的顺序 启用设置", "提示", ZdfFlatUI.EnumPromptType.Error);

                return "";
            } else if (isCheckTime() == false) {
                return "";
            } else {
                // Fixed prefix, then the enable flag, then the scene number from LbXuhao as two
                // hex digits, for example 12 becomes "0c".
                string str = "4D9701";
                str += IsEnable.IsChecked == true ? "01" : "00";
                str += Convert.ToString(int.Parse(LbXuhao.Content.ToString()), 16).PadLeft(2, '0');
                // The name's bytes are hex-encoded and padded with '0' to 34 characters, 17 bytes,
                // so the 15-byte limit above leaves at least two zero bytes after the name.
                str += Utils.Utils.bytesToHex(System.Text.Encoding.UTF8.GetBytes(TbTitle.Text)).PadRight(34, '0');
                // The address index is offset by 35 before encoding, so index 2 is written as 37,
                // "25".
                str += Convert.ToString(CmbAddr.SelectedIndex + 35, 16).PadLeft(2, '0');
                str += GetActionTime();
                return str;
            }
        }

        /// <summary>
        /// Reading this property reruns every check and can show the same message boxes as saving.
        /// </summary>
        public string Get_value {
            get { return GetValue(); }
        }

        private string GetActionTime() {
            int num = 0;
            string ActionTimes = "";

            foreach (SenceAction child in ActionContent1.Children) {
                if (child.IsEnable.IsChecked == true) {
                    // Each enabled action yields 12 hex characters: address index plus one, type
                    // index, then a 4-digit delay and a 4-digit jog time, zeroed where the type
                    // does not use them. For example, address index 0, type 4, delay 10 and jog
                    // 300 give "01" "04" "000a" "012c", in lowercase hex.
                    ActionTimes += Convert.ToString(child.CmbAddr.SelectedIndex + 1, 16).PadLeft(2, '0');//设备地址
                    ActionTimes += Convert.ToString(child.CmbType.SelectedIndex, 16).PadLeft(2, '0');//联动类型
                    if (child.CmbType.SelectedIndex <= 1) {
                        ActionTimes += "00000000";
                    } else if (child.CmbType.SelectedIndex == 2) {
                        ActionTimes += "0000" + Convert.ToString(int.Parse(child.TbJogyActionTime.Text), 16).PadLeft(4, '0');
                    } else if (child.CmbType.SelectedIndex == 3 || child.CmbType.SelectedIndex == 5) {
                        ActionTimes += Convert.ToString(int.Parse(child.TbDelayActionTime.Text), 16).PadLeft(4, '0') + "0000";
                    } else if (child.CmbType.SelectedIndex == 4) {
                        ActionTimes += Convert.ToString(int.Parse(child.TbDelayActionTime.Text), 16).PadLeft(4, '0') +
                            Convert.ToString(int.Parse(child.TbJogyActionTime.Text), 16).PadLeft(4, '0');
                    }
                    num++;
                } else {
                    // A disabled action still takes a zero block, so every action keeps its slot.
                    ActionTimes += "000000000000";
                }
            }
            foreach (SenceAction child in ActionContent2.Children) {
                if (child.IsEnable.IsChecked == true) {
                    ActionTimes += Convert.ToString(child.CmbAddr.SelectedIndex + 1, 16).PadLeft(2, '0');//设备地址
                    ActionTimes += Convert.ToString(child.CmbType.SelectedIndex, 16).PadLeft(2, '0');//联动类型
                    if (child.CmbType.SelectedIndex <= 1) {
                        ActionTimes += "00000000";
                    } else if (child.CmbType.SelectedIndex == 2) {
                        ActionTimes += "0000" + Convert.ToString(int.Parse(child.TbJogyActionTime.Text), 16).PadLeft(4, '0');
                    } else if (child.CmbType.SelectedIndex == 3 || child.CmbType.SelectedIndex == 5) {
                        ActionTimes += Convert.ToString(int.Parse(child.TbDelayActionTime.Text), 16).PadLeft(4, '0') + "0000";
                    } else if (child.CmbType.SelectedIndex == 4) {
                        ActionTimes += Convert.ToString(int.Parse(child.TbDelayActionTime.Text), 16).PadLeft(4, '0') +
                            Convert.ToString(int.Parse(child.TbJogyActionTime.Text), 16).PadLeft(4, '0');
                    }
                    num++;
                } else {
                    ActionTimes += "000000000000";
                }
            }
            // The count of enabled actions goes first. With sixteen actions in the panels, this is
            // 2 + 16 × 12 = 194 characters and the whole frame is 240, the length the read request
            // is padded to.
            return Convert.ToString(num, 16).PadLeft(2, '0') + ActionTimes;
        }

        private void BtnReadData(object sender, System.Windows.RoutedEventArgs e) {
            // Prefix, a zero byte and the scene number, padded with zeros to 240 characters.
            String value = ("4D970200" + Convert.ToString(int.Parse(LbXuhao.Content.ToString()), 16).PadLeft(2, '0')).PadRight(240, '0');
            initUi();
            SendEvent?.Invoke(value, new EventArgs());
            Debug.WriteLine("场景：" + value.Length + " 内容：" + value);
        }

        public bool initData {
            // Assigning any value resets the form; the value itself is ignored.
            set { initUi(); }
        }

        public void initUi() {
            IsEnable.IsChecked = false;
            TbTitle.Text = "数据名称";
            // The address index follows the scene number, so scene 1 selects index 0.
            CmbAddr.SelectedIndex = int.Parse(LbXuhao.Content.ToString()) - 1;
            // Each child resets itself through its InitUi setter.
            foreach (SenceAction child in ActionContent1.Children) child.InitUi = true;
            foreach (SenceAction child in ActionContent2.Children) child.InitUi = true;
        }
    }
}
