/*
 * Handles the device-configuration buttons of the main window. Each handler turns control values
 * into a hex command string, Base64-encodes it, and posts it through SendRawApi together with the
 * user id and the device id of the selected group's device. Single commands go through RawAllAsync
 * on the UI thread. RawAllAsync decodes the reply, raises Send485MnlFlag on the acknowledgement
 * codes and passes other replies to Refleshall. Batch writes collect their commands from the 485
 * panels on the UI thread, and SetAll then sends them one by one from a pool thread, waiting on
 * Send485MnlFlag between sends. The wrte element serves as the busy indicator throughout.
 */
using RenmeRen;
using RenmeRen.bean;
using HandyControl.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Remote_config_wpf.Utils;
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Channels;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Action = System.Action;
using Group = RenmeRen.bean.Group;

namespace Remote_config_wpf
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class MainWindow : GlowWindow
    {

        #region 读写配置

        /// <summary>
        /// Picks one of four fixed 10-byte commands from the checked radio button; if none is
        /// checked, SendData stays empty and that empty string is what gets encoded and sent. The
        /// device check comes after the command is chosen, so a missing selection only stops the
        /// send.
        /// </summary>
        private void BtnSetTimeduan(object sender, RoutedEventArgs e)
        {

            string SendData = "";
            if (RbCloseTime1.IsChecked == true)
            {
                SendData = "4C8D010101AA00000000";
            }
            else if (RbOpenDianTime.IsChecked == true)
            {
                SendData = "4C8D0101015500000000";
            }
            else if (RbOpenDuanTime.IsChecked == true)
            {
                SendData = "4C8D0101015600000000";
            }
            else if (RbOpenchixuTime.IsChecked == true)
            {
                SendData = "4C8D0101015700000000";
            }

            // Both combos need a selection because the device id is read from the group's
            // deviceList at cmb_Device's index.
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZdfFlatUI.ZMessageBox.Show("请先选择一个设备！！！", "成功提示", ZdfFlatUI.EnumPromptType.Success);
                return;
            }
            var data = new
            {
                userId = UserSession.User.uid,
                devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId,
                base64 = Utils.Utils.Base64Encode(SendData)//指令
            };
            send(data);
        }
        //写全部
        private void BtnSetAll(object sender, RoutedEventArgs e)
        {
            // The command list is gathered here on the UI thread because SetAll runs on a pool
            // thread and reads no panel itself. SendSetFlag stays true until SetAll reaches its
            // success path.
            if (cmb_Device.SelectedIndex > -1)
            {
                string[] SetData = getSetValue();
                SendSetFlag = true;
                System.Threading.ThreadPool.QueueUserWorkItem(SetAll, SetData);

            }
            else
            {
                ZdfFlatUI.ZMessageBox.Show("请先选择设备", "错误提示", ZdfFlatUI.EnumPromptType.Error);
            }

        }


        /// <summary>
        /// Same as BtnSetAll, but takes its commands from the add_485control panel through
        /// getSetValueCon.
        /// </summary>
        private void BtnSetAllCon(object sender, RoutedEventArgs e)
        {
            if (cmb_Device.SelectedIndex > -1)
            {
                string[] SetData = getSetValueCon();
                SendSetFlag = true;
                System.Threading.ThreadPool.QueueUserWorkItem(SetAll, SetData);

            }
            else
            {
                ZdfFlatUI.ZMessageBox.Show("请先选择设备", "错误提示", ZdfFlatUI.EnumPromptType.Error);
            }

        }

        /// <summary>
        /// Sends each command in order and waits for an acknowledgement before the next. The array
        /// comes from getSetValue or getSetValueCon, whose unfilled slots are null at the end, so
        /// the first empty entry ends the loop. Example: three panels with only the second marked
        /// IsSetAll give {value, null, null}, which means one send and then the break.
        /// </summary>
        void SetAll(object obj)
        {
            Dispatcher.Invoke(() =>
            {
                wrte.Visibility = Visibility.Visible;
            });
            string[] SetData = (string[])obj;
            foreach (var item in SetData)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    int devid = 0;
                    // The device id is re-read from the combos on the UI thread for every command,
                    // so changing the selection mid-batch changes the target of the remaining
                    // sends.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
                    }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    Thread.Sleep(10);
                    var sendData = new
                    {
                        userId = UserSession.User.uid,
                        devId = devid,
                        base64 = Utils.Utils.Base64Encode(item)//指令
                    };
                    // Cleared before sending so that only an acknowledgement to this send can end
                    // the wait below. RawAllAsync sets the flag when the reply is 4C8701 or
                    // 4C8901.
                    Send485MnlFlag = false;
                    // Invoke returns as soon as RawAllAsync reaches its first await, so the
                    // request is still in flight while this thread polls the flag.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        RawAllAsync(sendData);
                    }));
                    // Polls up to 2000 times with a 1 ms sleep, giving a wait of at least about
                    // two seconds; Thread.Sleep(1) often lasts longer, so the real window is
                    // usually wider.
                    for (int i = 0; i < 2000; i++)
                    {
                        Thread.Sleep(1);
                        if (Send485MnlFlag == true)
                        {
                            break;
                        }
                    }
                    // Retries once: the same payload is sent again with the same wait. If that
                    // also gets no acknowledgement, the busy indicator is hidden, an error box is
                    // shown and the remaining commands are not sent.
                    if (Send485MnlFlag == false)
                    {
                        Send485MnlFlag = false;
                        Dispatcher.Invoke(new Action(() =>
                        {
                            RawAllAsync(sendData);
                        }));
                        for (int i = 0; i < 2000; i++)
                        {
                            Thread.Sleep(1);
                            if (Send485MnlFlag == true)
                            {
                                break;
                            }
                        }
                        if (Send485MnlFlag == false)
                        {
                            Dispatcher.Invoke(new Action(() =>
                            {
                                wrte.Visibility = Visibility.Hidden;
                                ZdfFlatUI.ZMessageBox.Show("通信异常", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                            }));
                            return;
                        }
                    }
                }
                else
                {
                    break;
                }

            }

            // Reached when the loop runs out or stops at the first empty entry, including when the
            // array has no entries at all.
            Dispatcher.Invoke(new Action(() =>
            {
                ZdfFlatUI.ZMessageBox.Show("设置完成", "提示", ZdfFlatUI.EnumPromptType.Success);
                wrte.Visibility = Visibility.Hidden;
            }));

            SendSetFlag = false;
        }

        /// <summary>
        /// Collects the Value of each add_485mnl child that is marked IsSetAll and has a non-empty
        /// value, packed to the front of an array sized to the child count. Example: five children
        /// where the first and fourth qualify give {v1, v4, null, null, null}.
        /// </summary>
        public string[] getSetValue()
        {
            string[] values = new string[addmnl_view.Children.Count];
            int i = 0;
            foreach (var item in addmnl_view.Children)
            {
                if ((item as add_485mnl).IsSetAll)
                {
                    string value = (item as add_485mnl).Value;
                    if (!string.IsNullOrEmpty(value))
                    {
                        values[i] = value;
                        i++;
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Uses the same packing as getSetValue, over the add_485control children of
        /// addcontrol_view.
        /// </summary>
        public string[] getSetValueCon()
        {
            string[] values = new string[addcontrol_view.Children.Count];
            int i = 0;
            foreach (var item in addcontrol_view.Children)
            {
                if ((item as add_485control).IsSetAll)
                {
                    string value = (item as add_485control).Value;
                    if (!string.IsNullOrEmpty(value))
                    {
                        values[i] = value;
                        i++;
                    }
                }
            }
            return values;
        }
        //写全部
        private async Task RawAllAsync(object data)
        {
            // Runs on the UI thread, since it sets wrte and shows Growl notices directly; every
            // caller here reaches it through Dispatcher.Invoke.
            wrte.Visibility = Visibility.Visible;
            if (data == null)
                return;

            ApiResponse<string> responseData = await RenmeRen.SendRawApi.SendRawAsync(data);

            if (responseData.isSuccessful())
            {
                //解码base64 转为hex  可以直接用上面方法的（有些是json字符串，无法转二进制，此处有所不同）
                string recive = Utils.Utils.Base64Decode(responseData.data);
                Debug.WriteLine(DateTime.Now.ToString() + "  收到数据==>" + recive);
                // Only these two replies count as an acknowledgement for SetAll. Any other
                // successful reply goes to Refleshall, which shows it and hands it to setdata.
                if (recive == "4C8701")
                {
                    HandyControl.Controls.Growl.SuccessGlobal("485采集指令设置成功");
                    Send485MnlFlag = true;
                }
                if (recive == "4C8901")
                {
                    HandyControl.Controls.Growl.SuccessGlobal("设置自定义下发成功");
                    Send485MnlFlag = true;
                }
                else if (recive != "4C8701")
                    Refleshall(recive);
                wrte.Visibility = Visibility.Hidden;
            }
            else
            {
                // The failure text is chosen in order: an exception gives the network-error text,
                // then result code 2003 gives the timeout text, and otherwise the server's own
                // message is shown.
                Debug.WriteLine(responseData.e);
                wrte.Visibility = Visibility.Hidden;
                // The same texts as RawAsync's, as a notice that closes by itself.
                HandyControl.Controls.Growl.ErrorGlobal(responseData.e != null ? "网络异常！！！" : responseData.result == 2003 ? "超时未响应！！！" : responseData.message);
            }



        }
        //读全部
        private async Task ReadAllAsync(object value)
        {
            // Expects a ReadDataModel and is meant to run off the UI thread, since it blocks with
            // Thread.Sleep and touches the window only through Dispatcher.Invoke.
            ReadDataModel readDataModel = (ReadDataModel)value;

            Dispatcher.Invoke(new Action(() =>
            {
                wrte.Visibility = Visibility.Visible;
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);

            int devid = 0;
            Dispatcher.Invoke(new Action(() =>
            {
                devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            Thread.Sleep(10);

            // Sends munber requests, counted from 1, by replacing characters 8 and 9 of SendData
            // (its fifth byte) with the counter in lowercase hex. Example with the 4C8702
            // template: i = 1 gives "4C87020001…", i = 10 gives "4C8702000a…" and i = 40 gives
            // "4C87020028…".
            for (int i = 1; i <= readDataModel.munber; i++)
            {
                Debug.WriteLine(DateTime.Now.ToString() + "  发送数据==>" + (readDataModel.SendData.Substring(0, 8) + Convert.ToString(i, 16).PadLeft(2, '0') + readDataModel.SendData.Substring(10, readDataModel.SendData.Length - 10)));
                var sendData = new
                {
                    userId = UserSession.User.uid,
                    devId = devid,
                    base64 = Utils.Utils.Base64Encode(readDataModel.SendData.Substring(0, 8) + Convert.ToString(i, 16).PadLeft(2, '0') + readDataModel.SendData.Substring(10, readDataModel.SendData.Length - 10))//指令
                };
                // Requests are awaited one at a time, so each reply is decoded and handed to
                // setdata on the UI thread before the next request goes out. A failed request
                // stops the loop and shows the timeout box, so later counters are never sent.
                ApiResponse<string> responseData = await RenmeRen.SendRawApi.SendRawAsync(sendData);

                if (responseData.isSuccessful())
                {
                    //解码base64 转为hex  可以直接用上面方法的（有些是json字符串，无法转二进制，此处有所不同）
                    string recive = Utils.Utils.Base64Decode(responseData.data);

                    Debug.WriteLine(DateTime.Now.ToString() + "  收到数据==>" + recive);

                    Dispatcher.Invoke(new Action(() =>
                    {
                        setdata(recive);
                    }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);

                }
                else
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        wrte.Visibility = Visibility.Hidden;
                        ZdfFlatUI.ZMessageBox.Show("超时", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                    }));
                    return;
                }
            }
            Dispatcher.Invoke(new Action(() =>
            {
                ZdfFlatUI.ZMessageBox.Show("读取完成", "提示", ZdfFlatUI.EnumPromptType.Success);
                wrte.Visibility = Visibility.Hidden;

            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }


        #endregion


        #region tabBTn点击

        //写常用脉动控制回复
        private void BtnSetUpJdqStauts(object sender, RoutedEventArgs e)
        {
            // Follows the same shape as the other 4D93 handlers: return unless DeviceChosen() is
            // true, then send one command through RawAllAsync. In the shown 4D93 commands the
            // third byte is 01 for writes and 02 for reads, and the sixth byte selects the item:
            // 0A, 0B, 0C, 0D or 0E.
            if (!DeviceChosen()) return;
            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // The seventh byte is A1 when the checkbox is checked and 00 otherwise, giving
            // "4D930101010AA1000000" or "4D930101010A00000000".
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930101010A" + (CbIsUpJdqStauts.IsChecked == true ? "A1" : "00") + "000000")//指令
            };
            // The handler already runs on the UI thread, so Invoke runs the lambda at once. The
            // await completes inside the lambda, and the click handler returns before the reply
            // arrives.
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        //读常用脉动控制回复
        private void BtnReadUpJdqStauts(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;

            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930201010A00000000")//指令
            };
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        //读采集指令
        private void BtnReadAll(object sender, RoutedEventArgs e)
        {
            // Starts a dedicated thread on ReadAllDataAsync, which receives a model with munber 40
            // and the 4C8702 template as its object argument. The second tab is selected before
            // the thread starts.
            if (!DeviceChosen()) return;
            ReadDataModel readDataModel = new ReadDataModel();
            readDataModel.munber = 40;
            readDataModel.SendData = "4C870200010000000000000000000000000000000000000000000000000000000000000000000000";
            TbContent.SelectedIndex = 1;
            var thread = new Thread(ReadAllDataAsync);
            thread.Start(readDataModel);
        }


        //发送自定义数据
        private void BtnSendCoustmData(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;

            // Only hex digits pass, so an empty box is rejected here as well.
            if (!Regex.IsMatch(TbCoustmData.Text, "^[0-9A-Fa-f]+$"))
            {
                ZdfFlatUI.ZMessageBox.Show("请填写16进制数据！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }

            // 190 hex characters make 95 bytes. The check runs before the odd-length padding, so
            // 189 characters pass and become 190.
            if (TbCoustmData.Text.Length > 190)
            {
                ZdfFlatUI.ZMessageBox.Show("数据超长 （最大95个字节）", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }
            // Builds the frame as 4D9501, then the 485 port as the 1-based combo index in two hex
            // digits, then the byte count in two hex digits, then the data, zero-padded on the
            // right to 200 characters. Example: port index 0 and text "ABC" (rewritten in the box
            // as "0ABC") give count 02 and "4D950101020ABC" followed by zeros. With 190 characters
            // the count is 5f and the frame is exactly 200 characters long.
            string data = "4D9501" + Convert.ToString(cmb_485munber.SelectedIndex + 1, 16).PadLeft(2, '0');
            if (TbCoustmData.Text.Length % 2 == 1)
                TbCoustmData.Text = "0" + TbCoustmData.Text;
            data += Convert.ToString(TbCoustmData.Text.Length / 2, 16).PadLeft(2, '0') + TbCoustmData.Text;
            data = data.PadRight(200, '0');
            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            var sendData = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode(data)//指令
            };

            this.Dispatcher.Invoke(new Action(async () =>
              {
                  await RawAllAsync(sendData);
              }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        //写串口1设置
        private void BtnSetDevComA1B1(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;

            // Each serial setting is sent as "A" followed by its 1-based combo index in decimal.
            // Example: baud index 2 with the other three combos at index 0 gives
            // "4D930101010BA3A1A1A1".
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930101010BA" + (cmb_485Btv1.SelectedIndex + 1) + "A" +
                (cmb_485DataBit1.SelectedIndex + 1) + "A" + (cmb_485StopBit1.SelectedIndex + 1) + "A" + (cmb_485CheckBit1.SelectedIndex + 1))//指令
            };
            Debug.WriteLine("4D93010100B1A" + (cmb_485Btv1.SelectedIndex + 1) + "A" +
                (cmb_485DataBit1.SelectedIndex + 1) + "A" + (cmb_485StopBit1.SelectedIndex + 1) + "A" + (cmb_485CheckBit1.SelectedIndex + 1));
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }
        //读串口1设置
        private void BtnReadDevComA1B1(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;

            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930201010B00000000")//指令
            };
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);

        }


        //写串口3设置
        private void BtnSetDevComA3B3(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;

            // Uses the same encoding as the port 1 write, with item byte 0C and the port 3 combos.
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930101010CA" + (cmb_485Btv3.SelectedIndex + 1) + "A" +
                (cmb_485DataBit3.SelectedIndex + 1) + "A" + (cmb_485StopBit3.SelectedIndex + 1) + "A" + (cmb_485CheckBit3.SelectedIndex + 1))//指令
            };
            Debug.WriteLine("4D930101010CA" + (cmb_485Btv2.SelectedIndex + 1) + "A" +
              (cmb_485DataBit2.SelectedIndex + 1) + "A" + (cmb_485StopBit2.SelectedIndex + 1) + "A" + (cmb_485CheckBit2.SelectedIndex + 1));
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        //读串口3设置
        private void BtnReadDevComA3B3(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930201010C00000000")//指令
            };
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        //自动按钮

        private void BtnSetKglAuto(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;


            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // The seventh byte is A1 when CbIsAuto is on its first item and 00 otherwise.
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930101010D" + (CbIsAuto.SelectedIndex == 0 ? "A1" : "00") + "000000")//指令
            };
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }
        private void BtnReadKglAuto(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930201010D00000000")//指令
            };
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }


        //tab切换事件
        private void TbContent_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Writes the index of the last tab to the debug output; a tab change triggers nothing
            // else here.
            Debug.WriteLine(TbContent.Items.Count - 1);
        }
        #endregion

        #region new修改

        private void BtnSetPidTime(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            // The upper bound 65535 is the largest value that fits the four hex digits used below.
            if (!Utils.Utils.IsNumber(TbPidTime.Text, 1, 65535))
            {
                ZdfFlatUI.ZMessageBox.Show("pid时间填写错误（1-65535s）", "提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }
            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // The time goes out as four lowercase hex digits: 300 becomes 12c, padded to 012c,
            // giving "4D930101010E012c0000".
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930101010E" + Convert.ToString(int.Parse(TbPidTime.Text), 16).PadLeft(4, '0') + "0000")//指令
            };
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }


        private void BtnReadPidTime(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode("4D930201010E00000000")//指令
            };
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }


        //写对照表
        private void BtnsetDzTime(object sender, RoutedEventArgs e)
        {
            // The whole command string comes from GetDzTimeData and is sent as returned, with no
            // length or format check in this handler.
            if (!DeviceChosen()) return;


            int devid = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;

            var data = new
            {
                userId = UserSession.User.uid,
                devId = devid,
                base64 = Utils.Utils.Base64Encode(GetDzTimeData())//指令
            };
            this.Dispatcher.Invoke(new Action(async () =>
            {
                await RawAllAsync(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }
        #endregion
    }
}
