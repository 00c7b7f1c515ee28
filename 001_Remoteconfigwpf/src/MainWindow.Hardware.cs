/*
 * Builds device commands and manages hardware points for the device picked in the group and device
 * combo boxes. Read and write commands are assembled as hex strings from the form's fields,
 * Base64-encoded and passed with the user id and device id to CustomControl on the dispatcher.
 * Adding or removing hardware points runs on a thread-pool worker, which calls ConHardWare or
 * ValueHardWare once per point. After each call the worker polls the shared HardWareFlag every 10
 * ms, up to 300 times (about 3 s). Each call writes a status text into HardWareTip at a slot
 * derived from the point's address. When all points are done, the worker reloads data and shows
 * the joined texts.
 */
using RenmeRen;
using RenmeRen.bean;
using Group = RenmeRen.bean.Group;
using Newtonsoft.Json.Linq;
using Remote_config_wpf;
using Remote_config_wpf.Model;
using Remote_config_wpf.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ZdfFlatUI;

namespace Remote_config_wpf
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : HandyControl.Controls.GlowWindow
    {
        /// <summary>
        /// Builds the write frame for the fourteen limit, hysteresis, calibration and timing
        /// fields. The header "4E75050101" is followed by four big-endian float bytes per text box,
        /// in this fixed order. The result is padded with '0' on the right to 160 hex digits. With
        /// two hex digits per byte that is 10 + 14×8 = 122 digits before padding. Each box must
        /// hold a number readable with a dot as the decimal mark, because Convert.ToSingle throws
        /// otherwise and nothing here catches it.
        /// </summary>
        public string GetDevValue()
        {
            string result = "4E75050101";
            result += Utils.Utils.bytesToHex(getFloatBig(TbSXWenDu.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbHSWenDu.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbSXYw.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbGSYaLi.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbSXHC.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbHSHC.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbYWHC.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbGSHC.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbSXJZ.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbHSJZ.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbYWJZ.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbGSJZ.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbFGYW.Text));
            result += Utils.Utils.bytesToHex(getFloatBig(TbQDSJ.Text));
            return result.PadRight(160, '0');
        }
        /// <summary>
        /// Returns the IEEE 754 single in big-endian order by reversing BitConverter's output on
        /// little-endian machines. For example, 1.0 gives 3F 80 00 00 and 25.5 gives 41 CC 00 00.
        /// The text is read with a dot as the decimal mark, as the checks before it require.
        /// </summary>
        public byte[] getFloatBig(string text)
        {
            byte[] bytes = BitConverter.GetBytes(Convert.ToSingle(text, System.Globalization.CultureInfo.InvariantCulture));
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
        /// <summary>
        /// Reverses getFloatBig: eight hex digits become four bytes, are put back into machine
        /// order and are read as a single. For example, "41CC0000" gives 25.5. Only the length is
        /// checked here, and the result is formatted with the current culture.
        /// </summary>
        public string reFloatBig(string hexString)
        {
            if (hexString.Length != 8)
            {
                throw new ArgumentException("Hex string must be 8 characters long.");
            }
            byte[] bytes = strToHexByte(hexString);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return BitConverter.ToSingle(bytes, 0).ToString();
        }
        private void BtnReadDevValue(object sender, RoutedEventArgs e)
        {
            // Returns without sending anything unless DeviceChosen reports a usable selection.
            if (!DeviceChosen()) return;
            // The device combo's index is used directly in the selected group's deviceList, so the
            // combo must list that group's devices in the same order.
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // The read-values request is a fixed header zero-padded to the same 160-digit frame
            // length as the write frame.
            var data = new Tuple<int, int, string>(UserSession.User.uid, devId, Utils.Utils.Base64Encode("4E75060001".PadRight(160, '0')));
            // The async lambda becomes an async void Action, so Invoke returns at its first
            // incomplete await and the click handler does not wait for CustomControl to finish.
            this.Dispatcher.Invoke(async () =>
            {
                await CustomControl(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        private void BtnSetDevAuto(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // Four one-byte mode codes follow the header, each being SelectedIndex + 1 in two hex
            // digits. For example, indices 0, 1, 0 and 2 give "01020103". An unselected combo (-1)
            // yields "00". The frame is then padded to 160 digits.
            var data = new Tuple<int, int, string>(UserSession.User.uid, devId, Utils.Utils.Base64Encode(("4E75070101" + Convert.ToString(CmbBSAuto.SelectedIndex + 1, 16).PadLeft(2, '0') + Convert.ToString(CmbHSAuto.SelectedIndex + 1, 16).PadLeft(2, '0') + Convert.ToString(CmbYLAuto.SelectedIndex + 1, 16).PadLeft(2, '0') + Convert.ToString(CmbGSAuto.SelectedIndex + 1, 16).PadLeft(2, '0')).PadRight(160, '0')));

            this.Dispatcher.Invoke(async () =>
            {
                await CustomControl(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        private void BtnReadDevAuto(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // Fixed read request for the four mode settings, padded like the other 4E75 frames.
            var data = new Tuple<int, int, string>(UserSession.User.uid, devId, Utils.Utils.Base64Encode("4E75080001".PadRight(160, '0')));
            this.Dispatcher.Invoke(async () =>
            {
                await CustomControl(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Checks the selection directly instead of calling DeviceChosen. It clears the tip slots
        /// before the worker starts and queues the work with the boxed devId. The worker does the
        /// blocking waits, which keeps them off the UI thread.
        /// </summary>
        private void BtnAddHard(object sender, RoutedEventArgs e)
        {
            if (Cmb_group.SelectedItem == null || cmb_Device.SelectedIndex == -1)
            {
                return;
            }
            initTip();
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // AddHardAsync unboxes the state object with (int)obj, so devId must stay an int here.
            ThreadPool.QueueUserWorkItem(new WaitCallback(AddHardAsync), devId);
        }
        private void BtnDeleHard(object sender, RoutedEventArgs e)
        {
            if (Cmb_group.SelectedItem == null || cmb_Device.SelectedIndex == -1)
            {
                return;
            }
            initTip();
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            ThreadPool.QueueUserWorkItem(new WaitCallback(DeleteHardAsync), devId);
        }



        /// <summary>
        /// Maps point number i (1–4) to its name box and an address: A71–A74 for a relay and
        /// C71–C74 for a digital value. For example, i = 3 with isJDQ false gives the text of
        /// TbYLName, the address "C73" and DIGITAL_VALUE. Any other i leaves name and addr empty,
        /// and an empty addr makes ConHardWare's Substring throw. All relay and digital points get
        /// subType 2.
        /// </summary>
        public Hardware GetHardWare(int i, bool isJDQ, int devid)
        {
            string pointName = "";
            string addr = "";
            if (i == 1)
            {
                // This runs on the worker thread, so the text box is read through the dispatcher.
                // Invoke is synchronous, so pointName is set before the method returns.
                Dispatcher.Invoke(() =>
                {
                    pointName = TbBSName.Text;
                }, DispatcherPriority.ApplicationIdle);
                addr = isJDQ ? "A71" : "C71";
            }
            else if (i == 2)
            {
                Dispatcher.Invoke(() =>
                {
                    pointName = TbHSName.Text;
                }, DispatcherPriority.ApplicationIdle);
                addr = isJDQ ? "A72" : "C72";
            }
            else if (i == 3)
            {
                Dispatcher.Invoke(() =>
                {
                    pointName = TbYLName.Text;
                }, DispatcherPriority.ApplicationIdle);
                addr = isJDQ ? "A73" : "C73";
            }
            else if (i == 4)
            {
                Dispatcher.Invoke(() =>
                {
                    pointName = TbGSName.Text;
                }, DispatcherPriority.ApplicationIdle);
                addr = isJDQ ? "A74": "C74";
            }
            return new Hardware()
            {
                devId = devid,
                name = pointName,
                type = isJDQ ? HardwareType.RELAY : HardwareType.DIGITAL_VALUE,
                subType = 2,
                actionDelay = 1,
                addr = addr,
                icon = "moren"
            };
        }
        private void AddHardAsync(object obj)
        {
            // Shows the busy overlay on the UI thread before the first request.
            Dispatcher.Invoke(() =>
            {
                this.wrte.Visibility = Visibility.Visible;
            }, DispatcherPriority.ApplicationIdle);
            var devid = (int)obj;
            //修改 或 添加 （遍历硬件，检查地址是否已被使用。没有则添加 有则 修改）（A71-A74，C71-C74）
            //检查继电器是否被占用

            HardWareFlag = false;
            // The returned Task is not awaited. ConHardWare runs here until its API call yields,
            // and the flag is set later by its continuation, which the loop below waits for.
            // Points go in the order 1 to 4, relay then digital, so HardWareTip slots 0 to 7 fill
            // in that order.
            ConHardWare(false, GetHardWare(1, true, devid), devid);
            // Waits up to 300 × 10 ms ≈ 3 s. If no reply comes, the worker moves on and that
            // point's tip slot keeps the empty text set by initTip.
            for (int i = 0; i < 300; i++)
            {
                Thread.Sleep(10);
                if (HardWareFlag)
                    break;
            }

            // The flag is cleared before each call, so the completion of the previous point cannot
            // end the next wait.
            HardWareFlag = false;
            ConHardWare(false, GetHardWare(1, false, devid), devid);
            for (int i = 0; i < 300; i++)
            {
                Thread.Sleep(10);
                if (HardWareFlag)
                    break;
            }
            HardWareFlag = false;
            ConHardWare(false, GetHardWare(2, true, devid), devid);
            for (int i = 0; i < 300; i++)
            {
                Thread.Sleep(10);
                if (HardWareFlag)
                    break;
            }

            HardWareFlag = false;
            ConHardWare(false, GetHardWare(2, false, devid), devid);
            for (int i = 0; i < 300; i++)
            {
                Thread.Sleep(10);
                if (HardWareFlag)
                    break;
            }

            HardWareFlag = false;
            ConHardWare(false, GetHardWare(3, true, devid), devid);
            for (int i = 0; i < 300; i++)
            {
                Thread.Sleep(10);
                if (HardWareFlag)
                    break;
            }

            HardWareFlag = false;
            ConHardWare(false, GetHardWare(3, false, devid), devid);
            for (int i = 0; i < 300; i++)
            {
                Thread.Sleep(10);
                if (HardWareFlag)
                    break;
            }

            HardWareFlag = false;
            ConHardWare(false, GetHardWare(4, true, devid), devid);
            for (int i = 0; i < 300; i++)
            {
                Thread.Sleep(10);
                if (HardWareFlag)
                    break;
            }

            HardWareFlag = false;
            ConHardWare(false, GetHardWare(4, false, devid), devid);
            for (int i = 0; i < 300; i++)
            {
                Thread.Sleep(10);
                if (HardWareFlag)
                    break;
            }

            HardWareFlag = false;

            // Reloads the hardware list once, after all eight points, so NowHwList is not
            // refreshed between the calls of this run.
            keepDevIndex = true;
            loaddataAsync();

            RefleshFlag = true;
            Dispatcher.Invoke(() =>
            {
                TbHwTip.Text = "";
                // Reads slots 0 to 7 by index, so HardWareTip must hold at least eight entries.
                TbHwTip.Text = HardWareTip[0] + "    " + HardWareTip[1] + "    " + HardWareTip[2] + "    " + HardWareTip[3] + "    " + HardWareTip[4] + "    " + HardWareTip[5] + "    " + HardWareTip[6] + "    " + HardWareTip[7] + "    ";
                this.wrte.Visibility = Visibility.Hidden;
                ZMessageBox.Show("完成", "提示！！", EnumPromptType.Info);
            }, DispatcherPriority.ApplicationIdle);
        }
        /// <summary>
        /// Deletes, one at a time and with the same 3 s wait, every entry in NowHwList that belongs
        /// to this device and has one of the eight relay or digital addresses. Entries of other
        /// devices and other addresses are left alone.
        /// </summary>
        private void DeleteHardAsync(object obj)
        {
            Dispatcher.Invoke(() =>
            {
                this.wrte.Visibility = Visibility.Visible;
            }, DispatcherPriority.ApplicationIdle);
            var devid = (int)obj;
            foreach (var hd in NowHwList)
            {
                if (devid != hd.devId)
                {
                    continue;
                }
                if (hd.addr == "A71" || hd.addr == "C71" || hd.addr == "A72" || hd.addr == "C72"
                    || hd.addr == "A73" || hd.addr == "C73" || hd.addr == "A74" || hd.addr == "C74")
                {
                    HardWareFlag = false;
                    ConHardWare(true, hd, devid);
                    for (int i = 0; i < 300; i++)
                    {
                        Thread.Sleep(10);
                        if (HardWareFlag)
                            break;
                    }
                }
            }

            keepDevIndex = true;
            RefleshFlag = true;
            loaddataAsync();
            Dispatcher.Invoke(() =>
            {
                TbHwTip.Text = "";
                foreach (string tip in HardWareTip)
                {
                    TbHwTip.Text += tip + "    ";
                }
                this.wrte.Visibility = Visibility.Hidden;
                ZMessageBox.Show("完成", "提示！！", EnumPromptType.Info);
            }, DispatcherPriority.ApplicationIdle);
        }

        public async Task ConHardWare(bool IsDelete, Hardware Hardware, int devid)
        {
            // The tip slot is two per point, with relay first. An address containing "A" gets (nn
            // − 71) × 2 and any other gets (nn − 71) × 2 + 1, where nn is the two digits after the
            // first character. For example, A73 gives 4 and C73 gives 5. Addresses outside 71–74
            // give slots outside 0–7.
            int TipIndex = Hardware.addr.IndexOf("A") > -1 ? (int.Parse(Hardware.addr.Substring(1,2))-71) *2 : (int.Parse(Hardware.addr.Substring(1, 2)) - 71) * 2 + 1;
            if (!IsDelete)
            {
                bool IsUpData = false;
                Debug.WriteLine(TipIndex);
                // If this device already has a point at the same address, its server id is copied
                // into the new object, so the request updates that point instead of adding a
                // duplicate.
                foreach (var hardware in NowHwList)
                {
                    if (devid != hardware.devId)
                        continue;
                    if (hardware.addr == Hardware.addr)
                    {
                        Hardware.id = hardware.id;
                        IsUpData = true;
                        break;
                    }
                }
                Debug.WriteLine(Hardware.addr + "开始");
                if (!IsUpData)
                {
                    // Every completed outcome sets HardWareFlag so the waiting worker can go on.
                    // If the API call throws instead, the flag stays false, the caller waits out
                    // its full timeout, and the exception stays in the discarded Task.
                    var response = await HardwareApi.AddHardwareAsync(Hardware);
                    if (!response.isSuccessful())
                    {
                        HardWareFlag = true;
                        HardWareTip[TipIndex] = Hardware.addr + "添加失败";
                        return;
                    }
                    HardWareFlag = true;
                    HardWareTip[TipIndex] = Hardware.addr + "添加成功";
                }
                else
                {
                    var response = await HardwareApi.UpdateHardwareAsync(Hardware);
                    if (!response.isSuccessful())
                    {
                        HardWareFlag = true;
                        HardWareTip[TipIndex] = Hardware.addr + "修改失败";
                        return;
                    }
                    HardWareFlag = true;
                    HardWareTip[TipIndex] = Hardware.addr + "修改成功";
                }
            }
            else
            {
                // Deletion uses the object taken from NowHwList, so it carries the id the server
                // knows. The failure text has no address.
                var response = await HardwareApi.DeleteHardwareAsync(Hardware);
                if (!response.isSuccessful())
                {
                    HardWareFlag = true;
                    HardWareTip[TipIndex] = "删除失败";
                    return;
                }
                HardWareFlag = true;
                HardWareTip[TipIndex] = Hardware.addr + "删除成功";
            }

        }
        /// <summary>
        /// Same add, update or delete flow as ConHardWare, but with one slot per value point: slot
        /// = nn − 50. For example, C50 gives 0 and C63 gives 13, so HardWareTip must have at least
        /// 14 entries on this path.
        /// </summary>
        public async Task ValueHardWare(bool IsDelete, Hardware Hardware, int devid)
        {
            int TipIndex = int.Parse(Hardware.addr.Substring(1, 2))-50;
            if (!IsDelete)
            {
                bool IsUpData = false;
                Debug.WriteLine(TipIndex);
                foreach (var hardware in NowHwList)
                {
                    if (devid != hardware.devId)
                        continue;
                    if (hardware.addr == Hardware.addr)
                    {
                        Hardware.id = hardware.id;
                        IsUpData = true;
                        break;
                    }
                }
                Debug.WriteLine(Hardware.addr + "开始");
                if (!IsUpData)
                {
                    var response = await HardwareApi.AddHardwareAsync(Hardware);
                    if (!response.isSuccessful())
                    {
                        HardWareFlag = true;
                        HardWareTip[TipIndex] = Hardware.addr + "添加失败";
                        return;
                    }
                    HardWareFlag = true;
                    HardWareTip[TipIndex] = Hardware.addr + "添加成功";
                }
                else
                {
                    var response = await HardwareApi.UpdateHardwareAsync(Hardware);
                    if (!response.isSuccessful())
                    {
                        HardWareFlag = true;
                        HardWareTip[TipIndex] = Hardware.addr + "修改失败";
                        return;
                    }
                    HardWareFlag = true;
                    HardWareTip[TipIndex] = Hardware.addr + "修改成功";
                }
            }
            else
            {
                var response = await HardwareApi.DeleteHardwareAsync(Hardware);
                if (!response.isSuccessful())
                {
                    HardWareFlag = true;
                    HardWareTip[TipIndex] = "删除失败";
                    return;
                }
                HardWareFlag = true;
                HardWareTip[TipIndex] = Hardware.addr + "删除成功";
            }

        }

        /// <summary>
        /// Entry point for provisioning the value points. It follows the same pattern as
        /// BtnAddHard.
        /// </summary>
        private void BurnAddValueHw(object sender, RoutedEventArgs e)
        {
            if (Cmb_group.SelectedItem == null || cmb_Device.SelectedIndex == -1)
            {
                return;
            }
            initTip();
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            ThreadPool.QueueUserWorkItem(new WaitCallback(AddValueHardAsync), devId);
        }
        
        private void AddValueHardAsync(object obj)
        {
            // The fourteen value points, C50 to C63, each paired with the matching D address as
            // addr2. They are processed in list order, so tip slots 0 to 13 fill in order.
            List<ValueHwModel> ValueHardware = new List<ValueHwModel>() {
                new ValueHwModel(){
                    name = "水箱温度限值",
                    addr = "C50",
                    addr2 = "D50"
                },
                new ValueHwModel(){
                    name = "回水温度限值",
                    addr = "C51",
                    addr2 = "D51"
                },
                new ValueHwModel(){
                    name = "水箱液位限值",
                    addr = "C52",
                    addr2 = "D52"
                },
                new ValueHwModel(){
                    name = "供水压力限值",
                    addr = "C53",
                    addr2 = "D53"
                },
                new ValueHwModel(){
                    name = "水箱温度回差",
                    addr = "C54",
                    addr2 = "D54"
                },
                new ValueHwModel(){
                    name = "回水温度回差",
                    addr = "C55",
                    addr2 = "D55"
                },
                new ValueHwModel(){
                    name = "水箱液位回差",
                    addr = "C56",
                    addr2 = "D56"
                },
                new ValueHwModel(){
                    name = "供水压力回差",
                    addr = "C57",
                    addr2 = "D57"
                },
                new ValueHwModel(){
                    name = "水箱温度校准",
                    addr = "C58",
                    addr2 = "D58"
                },
                new ValueHwModel(){
                    name = "回水温度校准",
                    addr = "C59",
                    addr2 = "D59"
                },
                new ValueHwModel(){
                    name = "水箱液位校准",
                    addr = "C60",
                    addr2 = "D60"
                },
                new ValueHwModel(){
                    name = "供水压力校准",
                    addr = "C61",
                    addr2 = "D61"
                },
                new ValueHwModel(){
                    name = "防干液位",
                    addr = "C62",
                    addr2  ="D62"
                },
                new ValueHwModel(){
                    name = "启动时间",
                    addr = "C63",
                    addr2  ="D63"
                }
            };

            Dispatcher.Invoke(() =>
            {
                this.wrte.Visibility = Visibility.Visible;
            }, DispatcherPriority.ApplicationIdle);
            var devid = (int)obj;
            foreach (var hd in ValueHardware)
            {
                // Value points are DIGITAL_VALUE with subType 1, while the relay and digital
                // points use subType 2.
                Hardware hardware = new Hardware()
                {
                    devId = devid,
                    name = hd.name,
                    type = HardwareType.DIGITAL_VALUE,
                    subType = 1,
                    actionDelay = 1,
                    addr = hd.addr,
                    addr2 = hd.addr2,
                    icon = "moren"
                };
                HardWareFlag = false;
                // As in AddHardAsync, the Task is discarded and completion is seen only through
                // HardWareFlag in the wait loop below.
                ValueHardWare(false, hardware, devid);
                for (int i = 0; i < 300; i++)
                {
                    Thread.Sleep(10);
                    if (HardWareFlag)
                        break;
                }
            }

            keepDevIndex = true;
            loaddataAsync();

            RefleshFlag = true;
            Dispatcher.Invoke(() =>
            {
                TbHwTip.Text = "";
                // Joins every slot, including empty ones, with four spaces, so untouched slots
                // appear as gaps.
                foreach (string tip in HardWareTip)
                {
                    TbHwTip.Text += tip + "    ";
                }
                this.wrte.Visibility = Visibility.Hidden;
                ZMessageBox.Show("完成", "提示！！", EnumPromptType.Info);
            }, DispatcherPriority.ApplicationIdle);
        }
        /// <summary>
        /// Deletes only this device's entries at C50 to C63, one at a time, waiting up to 3 s for
        /// each before checking the next.
        /// </summary>
        private void DeleteValHardAsync(object obj)
        {
            Dispatcher.Invoke(() =>
            {
                this.wrte.Visibility = Visibility.Visible;
            }, DispatcherPriority.ApplicationIdle);
            var devid = (int)obj;
            foreach (var hd in NowHwList)
            {
                if (devid != hd.devId)
                {
                    continue;
                }
                if (hd.addr == "C50" || hd.addr == "C51" || hd.addr == "C52" || hd.addr == "C53"
                        || hd.addr == "C54" || hd.addr == "C55" || hd.addr == "C56" || hd.addr == "C57"
                        || hd.addr == "C58" || hd.addr == "C59" || hd.addr == "C60" || hd.addr == "C61" ||
                        hd.addr == "C62" || hd.addr == "C63")
                {
                    HardWareFlag = false;
                    ValueHardWare(true, hd, devid);
                    for (int i = 0; i < 300; i++)
                    {
                        Thread.Sleep(10);
                        if (HardWareFlag)
                            break;
                    }
                }
            }
            // Unlike the add path, RefleshFlag is set here before the reload is started.
            keepDevIndex = true;
            RefleshFlag = true;
            loaddataAsync();
            Dispatcher.Invoke(() =>
            {
                TbHwTip.Text = "";
                foreach (string tip in HardWareTip)
                {
                    TbHwTip.Text += tip + "    ";
                }
                this.wrte.Visibility = Visibility.Hidden;
                ZMessageBox.Show("完成", "提示！！", EnumPromptType.Info);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Entry point for removing the value points. It clears the tips and queues
        /// DeleteValHardAsync with the selected devId.
        /// </summary>
        private void BurndeletealueHw(object sender, RoutedEventArgs e)
        {
            if (Cmb_group.SelectedItem == null || cmb_Device.SelectedIndex == -1)
            {
                return;
            }
            initTip();
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            ThreadPool.QueueUserWorkItem(new WaitCallback(DeleteValHardAsync), devId);
        }
        /// <summary>
        /// Empties every slot, so only this run's texts are shown.
        /// </summary>
        public void initTip()
        {
            for (int i = 0; i < this.HardWareTip.Length; i++)
            {
                this.HardWareTip[i] = "";
            }
        }
        private void BtnSetDevComA2B2(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // The header "4D930101010F" is followed by four "A"-prefixed fields: baud, data bits,
            // stop bits and parity, each SelectedIndex + 1 in decimal. For example, indices 2, 0,
            // 0, 0 give "…0FA3A1A1A1". An index of 9 or more gives two digits and lengthens the
            // frame. This frame is not padded.
            var data = new Tuple<int, int, string>(UserSession.User.uid, devId, Utils.Utils.Base64Encode("4D930101010FA" + (cmb_485Btv2.SelectedIndex + 1).ToString() + "A" + (cmb_485DataBit2.SelectedIndex + 1).ToString() + "A" + (cmb_485StopBit2.SelectedIndex + 1).ToString() + "A" + (cmb_485CheckBit2.SelectedIndex + 1).ToString()));
            this.Dispatcher.Invoke(async () =>
            {
                await CustomControl(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        private void BtnReadDevComA2B2(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // Fixed 20-digit request to read back the A2/B2 serial settings.
            var data = new Tuple<int, int, string>(UserSession.User.uid, devId, Utils.Utils.Base64Encode("4D930201010F00000000"));
            this.Dispatcher.Invoke(async () =>
            {
                await CustomControl(data);
            }, DispatcherPriority.ApplicationIdle);
        }
        private void BtnSetLora(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;

            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // Builds the LoRa write frame, which is later zero-padded to 40 hex digits (20 bytes).
            // The three numbers are one byte each, as the read-back takes them, so each must be
            // 0 to 255. As an example, channel 23 becomes "17". A rate index outside 0–3, such
            // as -1 when nothing is selected, appends no byte.
            if (!Utils.Utils.IsNumber(Tb_LoraXindao.Text, 0, 255) || !Utils.Utils.IsNumber(Tb_LoraMunber.Text, 0, 255) || !Utils.Utils.IsNumber(Cmb_LoraTbMunber.Text, 0, 255))
            {
                ZdfFlatUI.ZMessageBox.Show("信道、序号、同播序号请填写0-255的整数！！", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                return;
            }
            // Header of the LoRa write frame. For example, channel 5, number 12, rate index 2,
            // passthrough 1 and group 0 give "4D9301010111" + "05" + "0C" + "04" + "01" + "00" =
            // 22 digits, which are then padded to 40.
            string dataSend = "4D9301010111";
            //信道 10进制转16进制加左边补位 两个字节
            dataSend += Convert.ToString(int.Parse(Tb_LoraXindao.Text), 16).PadLeft(2, '0');
            //序号10转16进制加左边补位成两个字符，支持0-FF
            dataSend += Convert.ToString(int.Parse(Tb_LoraMunber.Text), 16).PadLeft(2, '0');
            //速率模式 01 10k 02 20k 04 40k 08 80k
            if (Cmb_LoraType.SelectedIndex == 0)
                dataSend += "01";
            else if (Cmb_LoraType.SelectedIndex == 1)
                dataSend += "02";
            else if (Cmb_LoraType.SelectedIndex == 2)
                dataSend += "04";
            else if (Cmb_LoraType.SelectedIndex == 3)
                dataSend += "08";
            //透播 00 不透传 01 透传
            dataSend += Convert.ToString(Cmb_LoraTobu.SelectedIndex, 16).PadLeft(2, '0');
            //同播序号 10转16进制加左边补位成两个字符，支持0-FF
            dataSend += Convert.ToString(int.Parse(Cmb_LoraTbMunber.Text), 16).PadLeft(2, '0');
            // Pads to 40 digits but does not truncate, so a longer frame is sent as is.
            dataSend = dataSend.PadRight(40, '0');
            var data = new Tuple<int, int, string>(UserSession.User.uid, devId, Utils.Utils.Base64Encode(dataSend));
            this.Dispatcher.Invoke(async () =>
            {
                await CustomControl(data);
            }, DispatcherPriority.ApplicationIdle);
        }

        private void BtnReadLora(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            var devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId;
            // Fixed LoRa read request, zero-padded to the same 40-digit length as the write frame.
            var data = new Tuple<int, int, string>(UserSession.User.uid, devId, Utils.Utils.Base64Encode("4D9302010111".PadRight(40, '0')));
            this.Dispatcher.Invoke(async () =>
            {
                await CustomControl(data);
            }, DispatcherPriority.ApplicationIdle);
        }
    }
}
