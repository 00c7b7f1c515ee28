/*
 * Click handlers for the main window that build hex command frames for the device chosen in the
 * group and device lists and send them. Every handler that sends first checks that a group and a
 * device are selected. It then looks up the device id by the device list's index in the chosen
 * Group's deviceList. It wraps the hex text from Utils.Base64Encode in an anonymous object with
 * the session user id and device id, and passes it to send, in most cases through
 * Dispatcher.Invoke at ApplicationIdle priority. Setting and reading handlers come in pairs whose
 * frames share a prefix. The range and extension handlers nest an inner frame inside a "4D9501"
 * frame that carries a node number and a length byte.
 */
using System;
using RenmeRen.bean;
using Newtonsoft.Json;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Remote_config_wpf.Utils;
using System.Diagnostics;
using ZdfFlatUI;
using Regex = System.Text.RegularExpressions.Regex;


namespace Remote_config_wpf
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : HandyControl.Controls.GlowWindow
    {
        /// <summary>
        /// Sends one of several fixed clearing frames, chosen by the text of the item picked in the
        /// split button's menu.
        /// </summary>
        void Sb_ClearSet_ItemClick(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // The choice rests on exact string equality with the menu labels below. A label that
            // matches none of them passes the selection check and then sends nothing.
            string selecteditem = e.NewValue.ToString();
            // Inline form of DeviceChosen. Either combo at -1 shows the error and stops before the
            // deviceList lookup, which would otherwise index out of range.
            if (this.cmb_Device.SelectedIndex < 0 || this.Cmb_group.SelectedIndex < 0)
            {
                ZdfFlatUI.ZMessageBox.Show("请先选择一个设备！！！", "失败提示", ZdfFlatUI.EnumPromptType.Error);
            }
            else
            {
                // The device combo's SelectedIndex indexes the chosen group's deviceList directly.
                // The combo's items must therefore be in the same order as deviceList, or the
                // wrong devId is sent.
                int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
                // Every branch builds the same anonymous shape: userId from the session, devId,
                // and the Base64Encode result of a constant hex string.
                if (selecteditem == "清除单条件联动设置")
                {
                    var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4C82EE0001000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000")
                        };
                    // Dispatcher.Invoke queues send on the window's dispatcher at ApplicationIdle
                    // priority and waits until it has run. The handler returns only after send has
                    // finished.
                    this.Dispatcher.Invoke(() =>
                    {
                        send(data);
                    }, DispatcherPriority.ApplicationIdle);
                }
                else if (selecteditem == "清除开关量输入联动继电器")
                {
                    // Same layout as the previous branch; only the second byte of the constant
                    // frame differs.
                    var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4C85EE0001000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000")
                        };
                    this.Dispatcher.Invoke(() =>
                    {
                        send(data);
                    }, DispatcherPriority.ApplicationIdle);
                }
                else if (selecteditem == "清除定时设置")
                {
                    var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4C83EE0001000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000")
                        };
                    this.Dispatcher.Invoke(() =>
                    {
                        send(data);
                    }, DispatcherPriority.ApplicationIdle);
                }
                else if (selecteditem == "清除离线时间段定时设置")
                {
                    // This constant and the next one are shorter than the frames above. Each
                    // branch's frame length is fixed by its own string.
                    var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4C8AEE0001000000000000000000000000000000")
                        };
                    this.Dispatcher.Invoke(() =>
                    {
                        send(data);
                    }, DispatcherPriority.ApplicationIdle);
                }
                else if (selecteditem == "清除4-20ma/0-10v量程设定")
                {
                    var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4C86EE0001000000000000000000000000000000")
                        };
                    this.Dispatcher.Invoke(() =>
                    {
                        send(data);
                    }, DispatcherPriority.ApplicationIdle);
                }
                else if (selecteditem == "清除485传感器设置")
                {
                    // These last three constant frames share a length and differ only in their
                    // second byte.
                    var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4C87EE00010000000000000000000000000000000000000000000000000000000000000000000000")
                        };
                    this.Dispatcher.Invoke(() =>
                    {
                        send(data);
                    }, DispatcherPriority.ApplicationIdle);
                }
                else if (selecteditem == "清除按键发送485指令")
                {
                    var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4C89EE00010000000000000000000000000000000000000000000000000000000000000000000000")
                        };
                    this.Dispatcher.Invoke(() =>
                    {
                        send(data);
                    }, DispatcherPriority.ApplicationIdle);
                }
                else if (selecteditem == "清除设置数值到485设备设置")
                {
                    var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4C8EEE00010000000000000000000000000000000000000000000000000000000000000000000000")
                        };
                    this.Dispatcher.Invoke(() =>
                    {
                        send(data);
                    }, DispatcherPriority.ApplicationIdle);
                }
            }
        }



        #region  基础连接

        #endregion
        /// <summary>
        /// True when a group and one of its devices are chosen; otherwise says so. The setting
        /// buttons send to that device.
        /// </summary>
        private bool DeviceChosen()
        {
            if (this.cmb_Device.SelectedIndex >= 0 && this.Cmb_group.SelectedIndex >= 0)
                return true;
            ZdfFlatUI.ZMessageBox.Show("请先选择一个设备！！！", "失败提示", ZdfFlatUI.EnumPromptType.Error);
            return false;
        }
        /// <summary>
        /// Sends "4D9301010101" followed by one choice byte and "000000". Combo index 0 sends "10",
        /// and any other index sends "A1".
        /// </summary>
        private void BtnSetjizhi(object sender, RoutedEventArgs e)
        {//设置处理继电器
            if (!DeviceChosen()) return;
            // Same index lookup as in the clearing handler. It relies on the device combo and
            // deviceList being in the same order.
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D9301010101" + (cmb_jizhiType.SelectedIndex == 0 ? "10" : "A1") + "000000")
                };
            // Writes to the debug output the exact hex text that was passed to Base64Encode above.
            Debug.WriteLine("4D9301010101" + (cmb_jizhiType.SelectedIndex == 0 ? "10" : "A1") + "000000");
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Read counterpart of BtnSetjizhi. The third byte is 02 instead of 01, and the value byte
        /// and the rest are zeros.
        /// </summary>
        private void BtnReadjizhi(object sender, RoutedEventArgs e)
        {//读取处理继电器
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D930201010100000000")
                };
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }
        #region 485
        /// <summary>
        /// Builds "4D9301010102" plus a choice byte plus "000000". Index 0 sends "20". Any other
        /// index n sends "A" followed by n, except that index 5 is sent as "A6". For example, index
        /// 3 gives "A3".
        /// </summary>
        private void BtnSet485(object sender, RoutedEventArgs e)
        {//设置485
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            // Each index from 1 to 5 gives a single decimal digit after "A", so the choice stays
            // two characters.
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D9301010102" + (cmb_485Type.SelectedIndex == 0 ? "20" : "A" + (cmb_485Type.SelectedIndex == 5 ? 6 : cmb_485Type.SelectedIndex).ToString()) + "000000")
                };
            Debug.WriteLine("4D9301010102" + (cmb_485Type.SelectedIndex == 0 ? "20" : "A" + cmb_485Type.SelectedIndex.ToString()) + "000000");
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Reads the setting that BtnSet485 writes, with the same sixth byte, 02, and 02 as the
        /// third byte.
        /// </summary>
        private void BtnRead485(object sender, RoutedEventArgs e)
        {//读取485
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D930201010200000000")
                };
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }


        /// <summary>
        /// Same rule as BtnSet485 but with sixth byte 05 and without the index-5 remapping. Index n
        /// above 0 sends "A" followed by n.
        /// </summary>
        private void BtnSet4851(object sender, RoutedEventArgs e)
        {//设置485
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D9301010105" + (cmb_485Type1.SelectedIndex == 0 ? "20" : "A" + cmb_485Type1.SelectedIndex.ToString()) + "000000")
                };
            Debug.WriteLine("4D9301010105" + (cmb_485Type1.SelectedIndex == 0 ? "20" : "A" + cmb_485Type1.SelectedIndex.ToString()) + "000000");
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Read counterpart of BtnSet4851, sharing its sixth byte, 05.
        /// </summary>
        private void BtnRead4851(object sender, RoutedEventArgs e)
        {//读取485
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D930201010500000000")
                };
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }


        /// <summary>
        /// Unlike the other type selectors, this one has no "20" case. Index i always sends "A"
        /// followed by i+1, so index 0 gives "A1" and index 2 gives "A3".
        /// </summary>
        private void BtnSet4852(object sender, RoutedEventArgs e)
        {//设置485
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D9301010106A" + (cmb_485Type2.SelectedIndex + 1).ToString() + "000000")
                };
            Debug.WriteLine("4D9301010106" + (cmb_485Type2.SelectedIndex == 0 ? "20" : "A" + cmb_485Type2.SelectedIndex.ToString()) + "000000");
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Read counterpart of BtnSet4852, sharing its sixth byte, 06.
        /// </summary>
        private void BtnRead4852(object sender, RoutedEventArgs e)
        {//读取485
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D930201010600000000") };
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }
        #endregion
        #region  LED设置
        #endregion
        /// <summary>
        /// Inverts every box in WpLockContent. The foreach cast requires every child of that panel
        /// to be a CheckBox, or it throws InvalidCastException.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {//锁定显示
            foreach (CheckBox item in this.WpLockContent.Children)
            {
                // A box whose IsChecked is null stays null, because negating a nullable bool keeps
                // null.
                item.IsChecked = !(item.IsChecked);
            }
        }

        /// <summary>
        /// Does the same inversion as CheckBox_Checked, so both the check and the uncheck of the
        /// source box flip every lock box.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {//锁定显示
            foreach (CheckBox item in this.WpLockContent.Children)
            {
                item.IsChecked = !(item.IsChecked);
            }
        }
        /// <summary>
        /// Select-all: sets every lock box to checked, whatever its current state.
        /// </summary>
        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {//全选
            foreach (CheckBox item in this.WpLockContent.Children)
            {
                item.IsChecked = true;
            }
        }

        /// <summary>
        /// Clears every lock box. Like the handlers above, it requires all children of the panel to
        /// be CheckBoxes.
        /// </summary>
        private void CheckBox_Unchecked_1(object sender, RoutedEventArgs e)
        {//取消全选
            foreach (CheckBox item in this.WpLockContent.Children)
            {
                item.IsChecked = false;
            }
        }

        /// <summary>
        /// Builds the lock-display frame from a time and the state of each lock box, in panel
        /// order.
        /// </summary>
        private void BtnSetLock(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            string data = "4D94010101";
            // When IsNumber rejects the text against 0 and 3000, a notification with the current
            // time is posted and nothing is sent.
            if (!Remote_config_wpf.Utils.Utils.IsNumber(TbLockTime.Text, 0, 3000))
            {
                notifiaction.AddNotifiaction(new NotifiactionModel() { Title = "数据错误", Content = "时间范围（0-3000）ms" + DateTime.Now.ToString(), NotifiactionType = EnumPromptType.Error });
              
            }
            else
            {

                // Writes the time as four lowercase hex digits. For example, 300 becomes "12c" and
                // then "012c", and 3000 becomes "0bb8".
                data = data + Convert.ToString(int.Parse(TbLockTime.Text), 16).PadLeft(4, '0');
                // One byte per box, in the order of the panel's Children. A checked box adds "AA",
                // and an unchecked or null box adds "00". Reordering the boxes in the panel
                // reorders the bytes.
                foreach (CheckBox item in this.WpLockContent.Children)
                {
                    if (item.IsChecked ?? false) data += "AA"; else data += "00";
                }
                // Pads with zeros to 100 hex characters. The 10-character prefix and 4 time digits
                // leave room for 43 boxes. PadRight leaves longer text unchanged.
                data = data.PadRight(100, '0');
                Debug.WriteLine("lenth:" + data.Length + " " + data);
                var datCmd = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode(data)
                        };
                this.Dispatcher.Invoke(() =>
                {
                    send(datCmd);
                }, DispatcherPriority.ApplicationIdle);
            }
        }
        /// <summary>
        /// Read counterpart of BtnSetLock: the prefix with 02 as the third byte, padded to 100
        /// characters.
        /// </summary>
        private void BtnReadLock(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            string data = "4D94020101";
            data = data.PadRight(100, '0');
            var datCmd = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode(data)
                           };
            this.Dispatcher.Invoke(() =>
            {
                send(datCmd);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Sends longitude and latitude as two single-precision floats after the "4C81010101AA00"
        /// prefix.
        /// </summary>
        private void BtnSetLng(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            // The pattern accepts an optional minus sign, digits, and an optional fraction. It
            // rejects "+1", ".5", "1." and exponent forms, so Convert.ToSingle below only sees
            // plain decimals.
            if (!Regex.IsMatch(TbLongitude.Text, @"^(-?\d+)(\.\d+)?$") || !Regex.IsMatch(TbLatitude.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("经度或者纬度格式不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
            }
            else
            {
                int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
                // InvariantCulture makes "." the decimal separator whatever the system locale is.
                // BitConverter.GetBytes yields the float's four bytes in the machine's byte order,
                // and longitude comes before latitude.
                string data = "4C81010101AA00" + Remote_config_wpf.Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbLongitude.Text, System.Globalization.CultureInfo.InvariantCulture))) + Remote_config_wpf.Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(TbLatitude.Text, System.Globalization.CultureInfo.InvariantCulture)));
                // The frame is zero-padded to 50 hex characters after both floats are appended.
                data = data.PadRight(50, '0');
                var datCmd = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode(data) };
                this.Dispatcher.Invoke(() =>
                {
                    send(datCmd);
                }, DispatcherPriority.ApplicationIdle);
                // The boxes are cleared after send has run, because Dispatcher.Invoke waits for
                // the delegate. The frame was already built from their text.
                TbLongitude.Text = "";
                TbLatitude.Text = "";
            }
        }
        /// <summary>
        /// Shares the 4C81 prefix with BtnSetLng but has 02 as its third byte and no further data,
        /// padded to 50 characters.
        /// </summary>
        private void BtnReadTime(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            string data = "4C8102";
            data = data.PadRight(50, '0');
            var datCmd = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode(data) };
            this.Dispatcher.Invoke(() =>
            {
                send(datCmd);
            }, DispatcherPriority.ApplicationIdle);
        }
        #region 数据量类型处理
        /// <summary>
        /// Builds the payload that Btn_SetRange_Click wraps. On a bad address or a bad range it
        /// shows a message and returns an empty string, and the caller sends nothing.
        /// </summary>
        private string getSetRange(bool isEnable, string munber, string start, string end)
        {
            // This checks the window's TbAddr box, not a parameter. Every row of
            // Btn_SetRange_Click therefore uses the same address.
            if (!Remote_config_wpf.Utils.Utils.IsNumber(TbAddr.Text, 1, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("地址不正确 1-255！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);

                return "";
            }
            // Builds the inner frame in lowercase hex from Convert.ToString. Take munber "2",
            // address "10", start "0" and end "100". The frame starts "4D4C01", then "01" for
            // enabled, then "02", then "0a", then 28 zeros.
            string sendLeft = "4D4C01";
            if (isEnable)
            {
                sendLeft = sendLeft + "01"; //使能
            }
            else
            {
                sendLeft = sendLeft + "00";//禁止
            }
            // munber must be an integer string, or int.Parse throws FormatException. It is written
            // as "0" followed by its hex digits, so 2 gives "02".
            sendLeft = sendLeft + "0" + Convert.ToString(int.Parse(munber), 16);
            sendLeft = sendLeft + Convert.ToString(int.Parse(TbAddr.Text), 16).PadLeft(2, '0') + "0000000000000000000000000000";
            sendLeft = sendLeft + "01";//设置有效
            sendLeft = sendLeft + "0" + Convert.ToString(int.Parse(munber), 16);//模拟量输入
            // Range text is validated only after the address and header have been built. On
            // failure the partial text is discarded and the empty string tells the caller to stop.
            if (!Regex.IsMatch(start, @"^(-?\d+)(\.\d+)?$") || !Regex.IsMatch(end, @"^(-?\d+)(\.\d+)?$"))
            {
                ZdfFlatUI.ZMessageBox.Show("量程数数据格式不正确！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return "";
            }
            // The start and end floats are converted with InvariantCulture, as in BtnSetLng, and
            // appended start first, then end.
            sendLeft = sendLeft + Remote_config_wpf.Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(start, System.Globalization.CultureInfo.InvariantCulture)));
            sendLeft = sendLeft + Remote_config_wpf.Utils.Utils.bytesToHex(BitConverter.GetBytes(Convert.ToSingle(end, System.Globalization.CultureInfo.InvariantCulture)));
            sendLeft = sendLeft + "000A"; //间隔数据
            sendLeft = sendLeft + "0" + Convert.ToString(int.Parse(munber), 16);//有效限制
            // The last field is "0000000" followed by the hex of (munber−1)×2, then "000000". For
            // example, munber 1 gives "0", munber 2 gives "2" and munber 4 gives "6".
            sendLeft = sendLeft + "0000000" + Convert.ToString((int.Parse(munber) - 1) * 2, 16) + "000000";

            return sendLeft;
        }
        /// <summary>
        /// Sends the range row that belongs to the clicked button, wrapped in the outer node frame.
        /// </summary>
        private void Btn_SetRange_Click(object sender, RoutedEventArgs e)
        {//设置量程范围
            if (!DeviceChosen()) return;
            // sender must be a Button, or the cast throws InvalidCastException. The row is chosen
            // from the button's Name.
            Button btn = (Button)sender;
            // The node byte is cmb_485munber's index plus one, as two hex digits. For example,
            // index 0 gives "01" and index 10 gives "0b".
            string frame = "4D9501" + Convert.ToString(this.cmb_485munber.SelectedIndex + 1, 16).PadLeft(2, '0');
            string sendRight = "";
            // The digits are tested in the order 0, 1, 2, 3, so a name containing both '0' and '1'
            // selects row 0. A name with none of these digits leaves sendRight empty and the
            // handler returns.
            if (btn.Name.IndexOf('0') > -1)
            {
                sendRight = getSetRange(cb_enable.IsChecked ?? false, Lb_Title.Content.ToString(),
                tb_startvalue.Text, tb_endvalue.Text);
            }
            else if (btn.Name.IndexOf('1') > -1)
            {
                sendRight = getSetRange(cb_enable1.IsChecked ?? false, Lb_Title1.Content.ToString(),
                tb_startvalue1.Text, tb_endvalue1.Text);
            }
            else if (btn.Name.IndexOf('2') > -1)
            {
                sendRight = getSetRange(cb_enable2.IsChecked ?? false, Lb_Title2.Content.ToString(),
                tb_startvalue2.Text, tb_endvalue2.Text);
            }
            else if (btn.Name.IndexOf('3') > -1)
            {
                sendRight = getSetRange(cb_enable3.IsChecked ?? false, Lb_Title3.Content.ToString(),
                tb_startvalue3.Text, tb_endvalue3.Text);
            }
            // An empty result covers both no matching button and a validation failure inside
            // getSetRange, which has already shown its own message.
            if (sendRight == "")
                return;
            // The length byte is the inner frame's character count divided by two, in two hex
            // digits. For example, an 80-character inner frame gives 40 bytes, written "28".
            frame = frame + Convert.ToString(sendRight.Length / 2, 16).PadLeft(2, '0') + sendRight;

            // The whole frame is zero-padded to 200 hex characters. PadRight does not shorten
            // longer text.
            frame = frame.PadRight(200, '0');
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var datCmd = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode(frame) };
            Debug.WriteLine(frame);
            this.Dispatcher.Invoke(() =>
            {
                this.send(datCmd);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Reads one range row, using the same outer frame and the same button-name digit rule as
        /// Btn_SetRange_Click.
        /// </summary>
        private void Btn_ReadRange_Click(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            // The address is decimal 1-255, sent as one hex byte, as in getSetRange.
            if (!Remote_config_wpf.Utils.Utils.IsNumber(TbAddr.Text, 1, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("地址不正确 1-255！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }
            Button btn = (Button)sender;
            string frame = "4D9501" + Convert.ToString(this.cmb_485munber.SelectedIndex + 1, 16).PadLeft(2, '0');
            string sendRight = "";
            if (btn.Name.IndexOf('0') > -1)
            {
                // The row label's number goes in as one hex digit after "000", followed by the
                // address byte. For example, label "3" and address "16" give "4d4c020003" followed
                // by "10".
                sendRight = "4d4c02000" + Convert.ToString(int.Parse(Lb_Title.Content.ToString()), 16) + Convert.ToString(int.Parse(TbAddr.Text), 16).PadLeft(2, '0') + "00000000000000000000000000000000000000000000000000000000000000000000";

            }
            else if (btn.Name.IndexOf('1') > -1)
            {
                sendRight = "4d4c02000" + Convert.ToString(int.Parse(Lb_Title1.Content.ToString()), 16) + Convert.ToString(int.Parse(TbAddr.Text), 16).PadLeft(2, '0') + "00000000000000000000000000000000000000000000000000000000000000000000";
            }
            else if (btn.Name.IndexOf('2') > -1)
            {
                sendRight = "4d4c02000" + Convert.ToString(int.Parse(Lb_Title2.Content.ToString()), 16) + Convert.ToString(int.Parse(TbAddr.Text), 16).PadLeft(2, '0') + "00000000000000000000000000000000000000000000000000000000000000000000";
            }
            else if (btn.Name.IndexOf('3') > -1)
            {
                sendRight = "4d4c02000" + Convert.ToString(int.Parse(Lb_Title3.Content.ToString()), 16) + Convert.ToString(int.Parse(TbAddr.Text), 16).PadLeft(2, '0') + "00000000000000000000000000000000000000000000000000000000000000000000";
            }
            // The length byte and the 200-character padding follow the same rule as in
            // Btn_SetRange_Click. A button name with no digit leaves sendRight empty, which gives
            // length "00".
            frame = frame + Convert.ToString(sendRight.Length / 2, 16).PadLeft(2, '0') + sendRight;
            frame = frame.PadRight(200, '0');
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var datCmd = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode(frame) };
            this.Dispatcher.Invoke(() =>
            {
                this.send(datCmd);
            }, DispatcherPriority.ApplicationIdle);
        }
        private void BtnSetdevTime(object sender, RoutedEventArgs e)
        {
            string tmpsend = "4C8C010101";
        }
        /// <summary>
        /// Sends the extension-function frame for the address in TbAddr, inside the same outer node
        /// frame as the range handlers.
        /// </summary>
        private void BtnSetKuozhan(object sender, RoutedEventArgs e)
        {//设置扩展功能
            if (!DeviceChosen()) return;
            if (!Remote_config_wpf.Utils.Utils.IsNumber(TbAddr.Text, 1, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("地址不正确 1-255！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
            }
            else
            {
                string frame = "4D9501" + Convert.ToString(this.cmb_485munber.SelectedIndex + 1, 16).PadLeft(2, '0');//设备号节点
                // "0C" is the inner length: "4C8F000000" is five bytes, the address is one byte
                // and the twelve zeros are six bytes, for 12 bytes in all.
                frame = frame + "0C4C8F000000" + Convert.ToString(int.Parse(TbAddr.Text), 16).PadLeft(2, '0') + "000000000000";
                frame = frame.PadRight(200, '0');
                int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
                var datCmd = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode(frame) };
                // This handler calls send directly on the current thread instead of going through
                // Dispatcher.Invoke as the others do.
                this.send(datCmd);
            }
        }

        #endregion
        /// <summary>
        /// Sets the device's own address, which must pass IsNumber with bounds 1 and 15.
        /// </summary>
        private void BtnSetDevaddr(object sender, RoutedEventArgs e)
        {//设置本机地址
            if (!DeviceChosen()) return;
            if (!Remote_config_wpf.Utils.Utils.IsNumber(TbDevAddr.Text, 1, 15))
            {
                ZdfFlatUI.ZMessageBox.Show("设备地址出错！！范围（1-15）！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
            }
            else
            {
                int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
                // The 1–15 range keeps the address to one lowercase hex digit after "A". For
                // example, 10 gives "Aa" and 15 gives "Af", so the byte stays two characters.
                var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D9301010103A" + Convert.ToString(int.Parse(TbDevAddr.Text), 16) + "000000")
                    };
                this.Dispatcher.Invoke(() =>
                {
                    send(data);
                }, DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Read counterpart of BtnSetDevaddr, sharing its sixth byte, 03.
        /// </summary>
        private void BtnReadDevAddr(object sender, RoutedEventArgs e)
        {//读取本机地址
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D930201010300000000")
                };
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }



        #region  上抛逻辑
        /// <summary>
        /// Index 0 sends "00", and any other index n sends "A" followed by n. The sixth byte is 04.
        /// </summary>
        private void BtnSetAuto(object sender, RoutedEventArgs e)
        {//设置上抛值
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D9301010104" + (CmbAutomatic.SelectedIndex == 0 ? "00" : "A" + CmbAutomatic.SelectedIndex.ToString()) + "000000")
                };
            Debug.WriteLine("4D9301010104" + (CmbAutomatic.SelectedIndex == 0 ? "00" : "A" + CmbAutomatic.SelectedIndex.ToString()) + "000000");
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Read counterpart of BtnSetAuto, sharing its sixth byte, 04.
        /// </summary>
        private void BtnReadAuto(object sender, RoutedEventArgs e)
        {//读取上抛值
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D930201010400000000")
                };
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }
        #endregion

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// The first combo entry sends "55", and every other entry sends "00". The sixth byte is
        /// 08.
        /// </summary>
        private void BtnSet485Led(object sender, RoutedEventArgs e)
        {//设置使能485Led
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D9301010108" + (cmb_485LedEnable.SelectedIndex == 0 ? "55" : "00") + "000000")
                };
            Debug.WriteLine("4D9301010108" + (cmb_485LedEnable.SelectedIndex == 0 ? "55" : "00") + "000000");
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);

        }

        /// <summary>
        /// Read counterpart of BtnSet485Led, sharing its sixth byte, 08.
        /// </summary>
        private void BtnRead485Led(object sender, RoutedEventArgs e)
        {//读485Led
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D930201010800000000")
                };
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }



        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// Same selection rule as BtnSet4851: index 0 gives "20", and index n gives "A" followed by
        /// n. The sixth byte is 07.
        /// </summary>
        private void BtnSet232(object sender, RoutedEventArgs e)
        {//设置232
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D9301010107" + (cmb_232Type.SelectedIndex == 0 ? "20" : "A" + cmb_232Type.SelectedIndex.ToString()) + "000000")
                };
            Debug.WriteLine("4D9301010107" + (cmb_232Type.SelectedIndex == 0 ? "20" : "A" + cmb_232Type.SelectedIndex.ToString()) + "000000");
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Read counterpart of BtnSet232, sharing its sixth byte, 07.
        /// </summary>
        private void BtnRead232(object sender, RoutedEventArgs e)
        {//读取232
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D930201010700000000")
                };
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);

        }

        /// <summary>
        /// Sets the device's polling interval. IsNumber must accept the text with bounds 0 and 255.
        /// </summary>
        private void BtnSetDevReadTime(object sender, RoutedEventArgs e)
        {//设置捕获间隔
            if (!DeviceChosen()) return;
            if (!Remote_config_wpf.Utils.Utils.IsNumber(TbDevReadTime.Text, 0, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("设备轮询时间出错！！范围（0-255）S！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
            }
            else
            {
                int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
                // The interval is sent as two lowercase hex digits. For example, 5 becomes "05",
                // 60 becomes "3c" and 255 becomes "ff".
                var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D9301010109" + Convert.ToString(int.Parse(TbDevReadTime.Text), 16).PadLeft(2, '0') + "000000")
                    };
                this.Dispatcher.Invoke(() =>
                {
                    send(data);
                }, DispatcherPriority.ApplicationIdle);
            }

        }

        /// <summary>
        /// Read counterpart of BtnSetDevReadTime, sharing its sixth byte, 09.
        /// </summary>
        private void BtnReadDevReadTime(object sender, RoutedEventArgs e)
        {//读取捕获间隔
            if (!DeviceChosen()) return;
            int deviceid = (this.Cmb_group.SelectedItem as Group).deviceList[this.cmb_Device.SelectedIndex].devId;
            var data = new { userId = UserSession.User.uid, devId = deviceid, base64 = Remote_config_wpf.Utils.Utils.Base64Encode("4D930201010900000000")
                };
            this.Dispatcher.Invoke(() =>
            {
                send(data);
            }, DispatcherPriority.ApplicationIdle);
        }
    }
}
