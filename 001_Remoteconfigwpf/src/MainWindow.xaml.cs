/*
 * Lets the user pick a group and a device from the session data, build hex command frames from the
 * controls, and send them base64-encoded through SendRawApi. Each send goes through send, which
 * shows the frame, and then through RawAsync. RawAsync decodes the reply and passes it to
 * Refleshall on the UI thread; when the hardware field holds an address, it also adds or updates
 * that hardware record on the server. Successful hardware saves reload the group list through
 * loaddataAsync, and RefleshFlag and keepDevIndex decide how the comboboxes are rebound. Table
 * reads run on worker threads through ReadTable, and templates in cmb_data store and replay the
 * frames of every settings panel.
 */
using RenmeRen;
using RenmeRen.bean;
using Remote_config_wpf.Model;
using Remote_config_wpf.UserControls;
using Remote_config_wpf.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ZdfFlatUI;

namespace Remote_config_wpf
{
    public partial class MainWindow : HandyControl.Controls.GlowWindow
    {
        public static Socket socket;
        private StringBuilder builder = new StringBuilder();
        /// <summary>
        /// Created by InitTimer and null until then; the null check there keeps a second call from
        /// adding another Tick handler.
        /// </summary>
        private DispatcherTimer mDataTimer = null;

        /// <summary>
        /// Hardware record waiting to be saved. After a successful reply, RawAsync sends it to the
        /// server when addr is set, then replaces it with a fresh HardData so it is not saved
        /// twice.
        /// </summary>
        private HardData hardware = new HardData();
        /// <summary>
        /// Tells loaddataAsync to rebind Cmb_group after its reload. The refresh button and
        /// successful hardware saves set it, and it is cleared once the rebind has run.
        /// </summary>
        private bool RefleshFlag = false;
        private bool set_flag = false;
        private bool SendSetFlag = false;
        private bool Send485MnlFlag = false;
        Notifiaction notifiaction = new Notifiaction();
        bool readall_flag = false;
        /// <summary>
        /// Saved templates, index-aligned with cmb_data's items: the constructor adds one name per
        /// entry in the same order, and the template handlers index both by cmb_data.SelectedIndex.
        /// </summary>
        List<DeviceData> devices = new List<DeviceData>();
        /// <summary>
        /// Hardware of every device in the selected group; Cmb_group_SelectionChanged rebuilds it.
        /// </summary>
        List<Hardware> NowHwList = new List<Hardware>();


        bool HardWareFlag = false;
        string[] HardWareTip = new string[14];
        private bool useDevtimes = false;
        /// <summary>
        /// When true, the next Cmb_group_SelectionChanged keeps the device index chosen before the
        /// rebind instead of falling back to the first device; it is cleared there after one use.
        /// </summary>
        private bool keepDevIndex = false;

        public MainWindow()
        {
            InitializeComponent();
            InitTimer();

            Debug.WriteLine(reFloatBig("40A00000"));
            // Devalldata.Devices may be null; the empty list set below lets the later index and
            // assignment code on devices work anyway.
            devices = Devalldata.Devices;
            if (devices != null)
            {
                foreach (DeviceData device in devices)
                {
                    cmb_data.Items.Add(device.name);
                }
            }
            else
            {
                devices = new List<DeviceData>();
            }

            // UI runs on its own thread, so any control access from it has to be marshalled
            // through the Dispatcher.
            Thread thread = new Thread(new ThreadStart(UI));
            thread.Start();
            List<Group> groups;
            groups = UserSession.Groups;//获取群组列表
            // Binding the groups and selecting the first one raises Cmb_group_SelectionChanged,
            // which fills cmb_Device and NowHwList.
            Cmb_group.ItemsSource = groups;
            if (Cmb_group.Items.Count > 0)
            {
                Cmb_group.SelectedIndex = 0;
            }

            // These read texts are the same strings DropDownButton_ItemClick switches on; an item
            // whose text matches no case does nothing there.
            List<String> fun = new List<string>();
            fun.Add("读取多条件边缘联动");
            fun.Add("读取开关量输入联动继电器");
            fun.Add("读取离线定时设置");
            fun.Add("读取离线时间段定时设置");
            fun.Add("读取装置角度进程精准调节");
            fun.Add("读取4-20ma/0-10v量程设定");
            fun.Add("读取485传感器设置");
            fun.Add("读取按键发送485指令");
            fun.Add("读取设置数值到485设备设置");
            fun.Add("读取场景按钮设置");
            fun.Add("读取数字转换文字显示设置");
            fun.Add("读取数据加减乘除计算");
            fun.Add("读取模拟量差值联动继电器开关");
            fun.Add("读取模拟量联动继电器顺序循环动作");
            fun.Add("读取PID调节");
            fun.Add("读取一键多继电器顺序循环开关");
            fun.Add("读取正反转比例调节基础设置");
            fun.Add("读取恒温联动卷帘风口调节");
            SplitButton2.ItemsSource = fun;
            fun = new List<string>();
            fun.Add("清除开关量输入联动继电器");
            fun.Add("清除定时设置");
            fun.Add("清除离线时间段定时设置");
            fun.Add("清除4-20ma/0-10v量程设定");
            fun.Add("清除485传感器设置");
            fun.Add("清除按键发送485指令");
            fun.Add("清除单条件联动设置");
            fun.Add("清除设置数值到485设备设置");
            Sb_ClearSet.ItemsSource = fun;
        }



        /// <summary>
        /// Reloads the user's groups from the server into UserSession.Groups and shows the wrte
        /// indicator while it runs. The group combobox is rebound only when RefleshFlag is set. A
        /// failed load changes nothing and reports nothing, but the indicator is still hidden.
        /// Dispatcher.Invoke waits for the UI thread, so each block finishes before the method goes
        /// on.
        /// </summary>
        private async Task loaddataAsync()
        {

            this.Dispatcher.Invoke(() =>
            {
                wrte.Visibility = Visibility.Visible;
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

            ApiResponse<List<Group>> alldata = await UserDataApi.LoadData(UserSession.User.uid);
            if (alldata.isSuccessful())
            {
                UserSession.Groups = alldata.data;//设备列表
                if (RefleshFlag)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        // The index is read before ItemsSource is replaced, because the new list
                        // resets the selection. With 4 groups and index 3 the selection is kept;
                        // if the reload returns only 3 groups, the first is chosen.
                        int index = Cmb_group.SelectedIndex;
                        List<RenmeRen.bean.Group> groups;
                        groups = UserSession.Groups;//获取群组列表
                        Cmb_group.ItemsSource = groups;
                        if (Cmb_group.Items.Count > 0)
                        {
                            if (Cmb_group.Items.Count > index)
                                Cmb_group.SelectedIndex = index;
                            else
                                Cmb_group.SelectedIndex = 0;
                        }
                        // Cleared inside the UI block, so a later reload without a refresh request
                        // leaves the comboboxes alone.
                        RefleshFlag = false;
                    }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }
            this.Dispatcher.Invoke(() =>
            {
                wrte.Visibility = Visibility.Collapsed;
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Shows the outgoing frame and forwards data to RawAsync. data must be an anonymous object
        /// whose last member is base64, because the frame is cut from its ToString text between the
        /// last "base64 = " and the last " }". For example, "{ userId = 5, devId = 7, base64 = XYZ=
        /// }" yields XYZ=, which is decoded for TbSendTip. Being async void, send returns to
        /// callers at once, and they cannot await it or catch its errors.
        /// </summary>
        private async void send(object data)
        {

            try
            {
                TbSendTip.Text = "发送数据：" + Utils.Utils.Base64Decode(data.ToString().Substring(data.ToString().LastIndexOf("base64 = ") + 9, data.ToString().LastIndexOf(" }") - data.ToString().LastIndexOf("base64 = ") - 9));
                // Resets the receive box to its bare label before the reply arrives.
                TbReadTip.Text = "接收数据：";
                // Awaited, so a failure inside RawAsync also reaches this catch. send still returns
                // to its caller at the first await.
                await RawAsync(data);

            }
            catch (Exception e)
            {
                Debug.WriteLine("Send===>" + e);
                ZMessageBox.Show(e.Message, "错误提示", EnumPromptType.Error);
            }
        }
        /// <summary>
        /// Saves a changed hardware record on the server. Failures are told apart by result: a set
        /// e means the request itself failed, code 2003 is reported as no response in time, and any
        /// other code shows the server's message. Every notice carries the current time.
        /// </summary>
        private async Task UpdateHardWareAsync(Object data)
        {
            wrte.Visibility = Visibility.Visible;
            if (data == null) return;
            ApiResponse<Object> result = await HardwareApi.UpdateHardwareAsync(data);
            if (result.isSuccessful())//成功
            {
                // This is not awaited, so the success notice appears at once while the group list
                // reloads in the background.
                // The list is rebound with the device kept, so NowHwList holds the changed item.
                keepDevIndex = true;
                RefleshFlag = true;
                loaddataAsync();
                notifiaction.AddNotifiaction(new NotifiactionModel { Title = "成功", Content = "修改数据项成功！！" + DateTime.Now.ToString(), NotifiactionType = EnumPromptType.Success });
                wrte.Visibility = Visibility.Collapsed;
            }
            else
            {
                Debug.WriteLine(result.e);
                if (result.e != null)
                {
                    notifiaction.AddNotifiaction(new NotifiactionModel { Title = "错误提示", Content = "网络异常！！" + DateTime.Now.ToString(), NotifiactionType = EnumPromptType.Error });
                    wrte.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if (result.result == 2003)
                    {
                        notifiaction.AddNotifiaction(new NotifiactionModel { Title = "错误提示", Content = "超时未响应！！" + DateTime.Now.ToString(), NotifiactionType = EnumPromptType.Error });
                        wrte.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        notifiaction.AddNotifiaction(new NotifiactionModel { Title = "错误提示", Content = result.message + DateTime.Now.ToString(), NotifiactionType = EnumPromptType.Error });
                        wrte.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }
        /// <summary>
        /// Same flow and failure handling as UpdateHardWareAsync, for a new record; the payload
        /// carries no id.
        /// </summary>
        private async Task AddHardWareAsync(Object data)
        {
            wrte.Visibility = Visibility.Visible;
            if (data == null) return;
            ApiResponse<Object> result = await HardwareApi.AddHardwareAsync(data);
            if (result.isSuccessful())//成功
            {
                // This is not awaited, so the success notice appears at once while the group list
                // reloads in the background.
                // The list is rebound with the device kept, so NowHwList holds the changed item.
                keepDevIndex = true;
                RefleshFlag = true;
                loaddataAsync();
                notifiaction.AddNotifiaction(new NotifiactionModel { Title = "成功", Content = "添加数据项成功！！" + DateTime.Now.ToString(), NotifiactionType = EnumPromptType.Success });
                wrte.Visibility = Visibility.Collapsed;
            }
            else
            {
                Debug.WriteLine(result.e);
                if (result.e != null)
                {
                    notifiaction.AddNotifiaction(new NotifiactionModel { Title = "错误提示", Content = "网络异常！！" + DateTime.Now.ToString(), NotifiactionType = EnumPromptType.Error });
                    wrte.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if (result.result == 2003)
                    {
                        notifiaction.AddNotifiaction(new NotifiactionModel { Title = "错误提示", Content = "超时未响应！！" + DateTime.Now.ToString(), NotifiactionType = EnumPromptType.Error });
                        wrte.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        notifiaction.AddNotifiaction(new NotifiactionModel { Title = "错误提示", Content = result.message + DateTime.Now.ToString(), NotifiactionType = EnumPromptType.Error });
                        wrte.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Posts the frame through SendRawApi and waits for the reply. On success the reply is
        /// base64-decoded and passed to Refleshall through Dispatcher.Invoke, which runs it to
        /// completion before the hardware field is checked below.
        /// </summary>
        async Task RawAsync(object data)
        {
            wrte.Visibility = Visibility.Visible;
            if (data == null) return;
            ApiResponse<String> result = await SendRawApi.SendRawAsync(data);


            if (result.isSuccessful())//成功
            {
                string value = Utils.Utils.Base64Decode(result.data);
                Debug.WriteLine(DateTime.Now.ToString() + "  收到数据==>" + value);
                delegateUIall(value);

                wrte.Visibility = Visibility.Collapsed;
                // A non-empty addr marks a pending hardware record. Its address is searched among
                // the selected device's hardware: a match reuses that record's id for an update,
                // and no match adds a new record.
                if (!string.IsNullOrEmpty(hardware.addr))
                {
                    bool isupdata = false;
                    int hwid = 0;
                    List<Hardware> hardwares = UserSession.HardData[((cmb_Device.SelectedItem as Device).devId)];
                    foreach (Hardware hard in hardwares)
                    {
                        Debug.WriteLine(hard.name);
                        if (hard.addr == hardware.addr)
                        {
                            isupdata = true;
                            hwid = hard.id;
                            break;
                        }
                    }
                    if (!isupdata)
                    {
                        var adddata = new { devId = (cmb_Device.SelectedItem as Device).devId, name = hardware.name, type = hardware.type, subType = hardware.subType, actionDelay = hardware.actionDelay, addr = hardware.addr, addr2 = hardware.addr2, unit = hardware.unit, state0 = hardware.state0, value = "", value3 = "moren" };
                        // Not awaited: the save runs on while RawAsync finishes, and its own
                        // notices report the outcome.
                        AddHardWareAsync(adddata);
                    }
                    else
                    {
                        var updatedata = new { id = hwid, devId = (cmb_Device.SelectedItem as Device).devId, name = hardware.name, type = hardware.type, subType = hardware.subType, actionDelay = hardware.actionDelay, addr = hardware.addr, addr2 = hardware.addr2, unit = hardware.unit, state0 = hardware.state0, value = "", value3 = "moren" };
                        UpdateHardWareAsync(updatedata);
                    }
                }
                // Reset after every successful reply, whether or not a record was saved, so the
                // next reply starts with no pending hardware.
                hardware = new HardData();
            }
            else
            {

                // Same failure classification as the hardware saves, but shown as message boxes
                // instead of notices.
                Debug.WriteLine(result.e);
                if (result.e != null)
                {
                    ZMessageBox.Show("网络异常！！！", "错误提示", EnumPromptType.Error);
                    wrte.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if (result.result == 2003)
                    {
                        ZMessageBox.Show("超时未响应！！！", "错误提示", EnumPromptType.Error);
                        wrte.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ZMessageBox.Show(result.message, "错误提示", EnumPromptType.Error);
                        wrte.Visibility = Visibility.Collapsed;
                    }
                }
            }

        }

        #region 时间获取

        /// <summary>
        /// Starts a one-second clock on a DispatcherTimer, so DataTimer_Tick runs on the UI thread
        /// and can set controls directly.
        /// </summary>
        private void InitTimer()
        {
            if (mDataTimer == null)
            {
                mDataTimer = new DispatcherTimer();
                mDataTimer.Tick += new EventHandler(DataTimer_Tick);
                mDataTimer.Interval = TimeSpan.FromSeconds(1);
                mDataTimer.Start();
            }
        }
        private void DataTimer_Tick(object sender, EventArgs e)
        {
            //在这里编写触发时间到来时所要执行的动作
            this.times.Content = DateTime.Now.ToString();
            // Each picker tracks the clock only while its tbtime or TITimeS item is selected.
            if (tbtime.IsSelected)
                DT_Nows.Value = DateTime.Now;
            if (TITimeS.IsSelected)
                DT_NowsTimes.Value = DateTime.Now;
        }
        #endregion
        #region 设置设备时间
        /// <summary>
        /// Sends the time-set frame built from the PC's current clock: a fixed prefix, then
        /// Utils.gettime's encoding of DateTime.Now, then six zero characters. datetimes.Value is
        /// only logged and does not enter the frame.
        /// </summary>
        private void set_devtime_Click(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine(datetimes.Value);
            string value = "4C8C010101";
            value += Utils.Utils.gettime(DateTime.Now) + "000000";
            Debug.WriteLine(value);
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                return;
            }
            // The device is taken by index from the group's deviceList, which matches cmb_Device's
            // order. base64 stays the last member because send parses it out of ToString.
            var data = new { userId = UserSession.User.uid, devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId, base64 = Utils.Utils.Base64Encode(value) };
            send(data);
        }
        #endregion
        /// <summary>
        /// Writes the output types shown in mainContent to the device. The frame is built before
        /// the device check, so it is discarded when nothing is selected.
        /// </summary>
        private void btn_save_Click(object sender, RoutedEventArgs e)
        {
            string value = get_value();
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                return;
            }
            var data = new { userId = UserSession.User.uid, devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId, base64 = Utils.Utils.Base64Encode(value) };
            send(data);

            Debug.WriteLine("长度：" + value.Length.ToString() + "  内容：" + value);

        }
        /// <summary>
        /// Builds the output-type write frame: a 12-character prefix, two characters per output
        /// slot 0 to 23 in slot order, then 20 "00" pairs. Each outype writes "0" plus its dropdown
        /// index into the slot named by its Index, so index 3 gives "03", and Index must lie in 0
        /// to 23. A slot with no outype stays null and adds nothing. With all 24 slots present the
        /// frame is 12 + 48 + 40 = 100 characters.
        /// </summary>
        private string get_value()
        {
            string value;
            value = "4C8501010100";
            string[] ouput_value = new string[24];
            foreach (Control control in mainContent.Children)
            {
                if (control is outype)
                {
                    var output = (outype)control;
                    ouput_value[output.Index] = ("0") + output.type.SelectedIndex;
                    Debug.WriteLine(output.xuhao.Content);
                }
            }
            for (int i = 0; i <= 23; i++)
            {
                value += ouput_value[i];
            }
            for (int i = 0; i < 20; i++)
            {
                value += "00";
            }
            return value;
        }

        /// <summary>
        /// Requests the output types with a fixed read frame. Every outype dropdown is reset to its
        /// first entry before the request goes out, so earlier choices do not remain in the panel.
        /// </summary>
        private void btn_read_Click(object sender, RoutedEventArgs e)
        {
            string value = ("4C85020001000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                return;
            }
            var data = new { userId = UserSession.User.uid, devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId, base64 = Utils.Utils.Base64Encode(value) };

            foreach (Control control in mainContent.Children)
            {
                if (control is outype)
                {
                    var output = (outype)control;
                    output.type.SelectedIndex = 0;
                }
            }
            send(data);
            Debug.WriteLine(value);
        }


        #region 接收消息处理

        /// <summary>
        /// Marshals an error message box onto the UI thread; Dispatcher.Invoke blocks the calling
        /// thread until RefleshTip returns.
        /// </summary>
        private void delegateUITip(string s)
        {
            this.Dispatcher.Invoke(new RefleshUI(RefleshTip), new object[] { s });
        }
        private void RefleshTip(string s)
        {
            ZMessageBox.Show(s, "错误提示", EnumPromptType.Error);
        }
        /// <summary>
        /// Runs Refleshall on the UI thread and waits for it, so a caller on another thread sees
        /// its effects once this returns.
        /// </summary>
        private void delegateUIall(string s)
        {
            this.Dispatcher.Invoke(new RefleshUI(Refleshall), new object[] { s });
        }
        #endregion

        /// <summary>
        /// Signature shared by the marshalled handlers; each takes the decoded reply or message
        /// text.
        /// </summary>
        private delegate void RefleshUI(string s);

        /// <summary>
        /// keepDevIndex stays false here, so after the rebind the group's first device is selected.
        /// The reload is not awaited.
        /// </summary>
        private void btn_Reflesh_Click(object sender, RoutedEventArgs e)
        {
            RefleshFlag = true;
            loaddataAsync();
        }

        /// <summary>
        /// Lists the chosen group's devices in deviceList order, so the senders' index into
        /// deviceList and RawAsync's SelectedItem name the same device. After a hardware change
        /// (keepDevIndex) the device chosen before the reload stays selected. NowHwList takes the
        /// group's hardware, which the hardware add and delete handlers match by devId.
        /// </summary>
        private void Cmb_group_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Group group = Cmb_group.SelectedItem as Group;
            if (group == null || group.deviceList == null)
                return;
            // Read before ItemsSource is replaced, which resets it. With keepDevIndex true and
            // index 2, three devices keep index 2; with only two devices the selection falls back
            // to 0.
            int index = cmb_Device.SelectedIndex;
            cmb_Device.DisplayMemberPath = "name";
            cmb_Device.ItemsSource = group.deviceList;
            cmb_Device.SelectedIndex = keepDevIndex && index < group.deviceList.Count ? index : 0;
            // Cleared so that only the rebind right after a hardware save keeps the device.
            keepDevIndex = false;
            // A fresh list drops the previous group's hardware; devices with no entry in
            // UserSession.HardData add nothing.
            NowHwList = new List<Hardware>();
            foreach (Device device in group.deviceList)
                if (UserSession.HardData.ContainsKey(device.devId))
                    NowHwList.AddRange(UserSession.HardData[device.devId]);
        }

        private void btn_reset_Click(object sender, RoutedEventArgs e)
        {
            // Restart frame; Refleshall answers its reply "4C8F00".
            SendDataEvent("4C8F00000000000000000000", EventArgs.Empty);
        }

        /// <summary>
        /// Reads one setting: the outputs with their read frame, each table record by record as
        /// BtnReadAll does (ReadAllAsync puts the record number at byte 4 of the row's read frame).
        /// </summary>
        private void DropDownButton_ItemClick(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZMessageBox.Show("请先选择一个设备！！！", "失败提示", EnumPromptType.Error);
                return;
            }
            // Each table read pads its fixed read prefix with '0' to that table's frame length;
            // for example, "4C8A020001".PadRight(40, '0') is the 10 given characters plus 30
            // zeros. Texts that match no case fall through and send nothing.
            switch (e.NewValue.ToString())
            {
                case "读取多条件边缘联动": ReadTable(Setcondition, "4D91020001".PadRight(140, '0')); break;
                // Output types are a single frame, not a table, so the read button handler is
                // reused; it does not use its event args, so null is passed.
                case "读取开关量输入联动继电器": btn_read_Click(sender, null); break;
                case "读取离线定时设置": ReadTable(settime_view, "4C83020001".PadRight(100, '0')); break;
                case "读取离线时间段定时设置": ReadTable(addtimes_view, "4C8A020001".PadRight(40, '0')); break;
                case "读取装置角度进程精准调节": ReadTable(StTJJC, "4E71020001".PadRight(180, '0')); break;
                case "读取4-20ma/0-10v量程设定": ReadTable(setrange_view, "4C86020001".PadRight(40, '0')); break;
                case "读取485传感器设置": ReadTable(addmnl_view, "4C87020001".PadRight(80, '0')); break;
                case "读取按键发送485指令": ReadTable(addcontrol_view, "4C89020001".PadRight(80, '0')); break;
                case "读取设置数值到485设备设置": ReadTable(set485Value, "4C8E020001".PadRight(80, '0')); break;
                case "读取场景按钮设置": ReadTable(AddScenceContent, "4D97020001".PadRight(240, '0')); break;
                case "读取数字转换文字显示设置": ReadTable(AddBianyiContent, "4D9A020001".PadRight(560, '0')); break;
                case "读取数据加减乘除计算": ReadTable(AddYunSuanContent, "4C88020101".PadRight(40, '0')); break;
                case "读取模拟量差值联动继电器开关": ReadTable(MnlSetLinkView, "4D9E020101".PadRight(120, '0')); break;
                case "读取模拟量联动继电器顺序循环动作": ReadTable(MnlTaskView, "4D9D020101".PadRight(100, '0')); break;
                case "读取PID调节": ReadTable(setDIPlinkageContent, "4C8B020001".PadRight(70, '0')); break;
                case "读取一键多继电器顺序循环开关": ReadTable(JDQTaskView, "4D92020101".PadRight(100, '0')); break;
                case "读取正反转比例调节基础设置": ReadTable(AddRangeTimeContent, "4D9B020001".PadRight(160, '0')); break;
                case "读取恒温联动卷帘风口调节": ReadTable(StDJTJ, "4E72020101".PadRight(80, '0')); break;
            }
        }

        /// <summary>
        /// Starts a new background thread for each read. munber is the panel's row count at the
        /// moment of the click, and ReadAllAsync runs off the UI thread, so its control access has
        /// to go through the Dispatcher.
        /// </summary>
        private void ReadTable(Panel rows, string sendData)
        {
            new Thread(ReadAllDataAsync).Start(new ReadDataModel { munber = rows.Children.Count, SendData = sendData });
        }

        /// <summary>
        /// Entry point for the parameterized thread start, which can pass only an object.
        /// </summary>
        private void ReadAllDataAsync(object value)
        {
            ReadAllAsync(value);
        }

        /// <summary>
        /// Sends the frame through send(), so the reply reaches Refleshall like every other.
        /// </summary>
        private Task CustomControl(Tuple<int, int, string> data)
        {
            // Members are in send's order with base64 last, and Item3 must already be base64. The
            // returned task is complete before the send finishes, because send is async void and
            // cannot be awaited.
            send(new { userId = data.Item1, devId = data.Item2, base64 = data.Item3 });
            return Task.CompletedTask;
        }

        /// <summary>
        /// A template of the current settings: the outputs' frame and each panel's rows' write
        /// frames (rows whose fields fail their checks give none).
        /// </summary>
        private DeviceData GetAlldata(string name)
        {
            DeviceData data = new DeviceData();
            data.name = name;
            data.Outtype = get_value();
            data.LinkageList = Frames<set_linkage>(setlinkage_view, r => r.Get_Value);
            data.TimeList = Frames<set_time>(settime_view, r => r.Get_Value);
            data.TimesList = Frames<set_times>(addtimes_view, r => r.Get_Value);
            data.RangeList = Frames<set_range>(setrange_view, r => r.Get_Value);
            // Input and output ranges share RangeList with the input rows first, so replaying a
            // template hands both kinds to setdata in that order.
            data.RangeList.AddRange(Frames<set_Outrange>(setOutrange_view, r => r.Get_Value));
            data.MnlList = Frames<add_485mnl>(addmnl_view, r => r.Get_Value);
            data.ControlList = Frames<add_485control>(addcontrol_view, r => r.Get_Value);
            data.ConditionList = Frames<setCondition>(Setcondition, r => r.Get_Value);
            // The row types name their frame getters differently (GetValue, Get_value, Get_Value);
            // each lambda picks its type's getter.
            data.PIDLinkageList = Frames<add_PIDLinkage>(setDIPlinkageContent, r => r.GetValue);
            data.OutValueList = Frames<add485ValueView>(set485Value, r => r.Get_Value);
            data.ScencList = Frames<AddSence>(AddScenceContent, r => r.Get_value);
            data.BianYiList = Frames<SetBianyi>(AddBianyiContent, r => r.Get_Value);
            data.RangeTimeList = Frames<SetRangeTime>(AddRangeTimeContent, r => r.Get_value);
            data.YunSunList = Frames<MnlYunSuan>(AddYunSuanContent, r => r.Get_Value);
            data.MnlLinkList = Frames<MnlSetLinkage>(MnlSetLinkView, r => r.Get_Value);
            data.MnlTaskList = Frames<MnlTask>(MnlTaskView, r => r.Get_Value);
            data.JdqTaskList = Frames<JDQTask>(JDQTaskView, r => r.Get_Value);
            data.AuToRunList = Frames<DJAutoRunView>(StDJTJ, r => r.Get_Value);
            data.MnlKDList = Frames<DJKDView>(StTJJC, r => r.Get_Value);
            return data;
        }

        /// <summary>
        /// Collects, in panel order, the frames of the panel's rows of type T; other children and
        /// rows that return null or empty are skipped. For example, three rows where the second
        /// fails its checks give a two-item list, so a list may be shorter than its panel.
        /// </summary>
        private static List<string> Frames<T>(Panel rows, Func<T, string> frame)
        {
            List<string> list = new List<string>();
            foreach (object row in rows.Children)
            {
                string value = row is T ? frame((T)row) : null;
                if (!string.IsNullOrEmpty(value))
                    list.Add(value);
            }
            return list;
        }

        /// <summary>
        /// Puts the chosen template's frames back into the rows, as a read of each would.
        /// </summary>
        private void cmb_data_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmb_data.SelectedIndex < 0)
                return;
            DeviceData data = devices[cmb_data.SelectedIndex];
            // Keeps the per-record read notices quiet while the rows fill.
            setall_flag = true;
            // Outtype goes through Refleshall like an output read reply; when it is empty, the
            // template sets no output types.
            if (!string.IsNullOrEmpty(data.Outtype))
                Refleshall(data.Outtype);
            // Lists are replayed in this fixed order, frame by frame through setdata; a null list
            // is skipped.
            foreach (List<string> list in new List<string>[] { data.LinkageList, data.TimeList, data.TimesList, data.RangeList, data.MnlList, data.ControlList, data.ConditionList, data.PIDLinkageList, data.OutValueList, data.ScencList, data.BianYiList, data.RangeTimeList, data.YunSunList, data.MnlLinkList, data.MnlTaskList, data.JdqTaskList, data.AuToRunList, data.MnlKDList })
                if (list != null)
                    foreach (string frame in list)
                        setdata(frame);
            setall_flag = false;
        }

        private void btn_savedev_Click(object sender, RoutedEventArgs e)
        {
            if (cmb_data.SelectedIndex < 0)
            {
                ZMessageBox.Show("请先选择一个方案", "错误提示", EnumPromptType.Error);
                return;
            }
            // Overwrites the selected template in place under its current name; the rows' current
            // frames replace whatever it held.
            devices[cmb_data.SelectedIndex] = GetAlldata(cmb_data.SelectedItem.ToString());
            // The whole list is handed back to Devalldata.Devices, not just the changed entry.
            Devalldata.Devices = devices;
            ZMessageBox.Show("保存成功", "成功提示", EnumPromptType.Success);
        }







    }
}
