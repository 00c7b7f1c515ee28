using RenmeRen;
using RenmeRen.bean;
using Remote_config_wpf.Model;
using Remote_config_wpf.UserControls;
using Remote_config_wpf.Utils;
using Remote_config_wpf.Windows;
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
        private DispatcherTimer mDataTimer = null;

        private HardData hardware = new HardData();
        private bool RefleshFlag = false;
        private bool set_flag = false;
        private bool SendSetFlag = false;
        private bool Send485MnlFlag = false;
        Notifiaction notifiaction = new Notifiaction();
        bool readall_flag = false;
        List<DeviceData> devices = new List<DeviceData>();
        List<Hardware> NowHwList = new List<Hardware>();


        bool HardWareFlag = false;
        string[] HardWareTip = new string[14];
        private bool ismow = false;
        private bool nowDevIndex = false;

        public MainWindow()
        {
            InitializeComponent();
            InitTimer();

            Debug.WriteLine(reFloatBig("40A00000"));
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
                // An empty list lets later code iterate without a null check.
                devices = new List<DeviceData>();
            }

            Thread thread = new Thread(new ThreadStart(UI));
            thread.Start();
            List<Group> groups;
            groups = UserSession.Groups;//获取群组列表
            Cmb_group.ItemsSource = groups;
            if (Cmb_group.Items.Count > 0)
            {
                // Defaults to the first group when the session has any.
                Cmb_group.SelectedIndex = 0;
            }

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
        /// Reloads the user's groups into the session while the busy overlay is shown, and rebinds
        /// the group list only if RefleshFlag is set.
        /// </summary>
        private async Task loaddataAsync()
        {

            // ApplicationIdle priority makes Invoke wait until pending UI work has finished before
            // the overlay is shown.
            this.Dispatcher.Invoke(() =>
            {
                wrte.Visibility = Visibility.Visible;
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

            ApiResponse<List<Group>> alldata = await UserDataApi.LoadData(UserSession.User.uid);
            if (alldata.isSuccessful())
            {
                UserSession.Groups = alldata.data;//设备列表
                // The group list is rebound only when a refresh was requested; otherwise only the
                // session data changes.
                if (RefleshFlag)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        int index = Cmb_group.SelectedIndex;
                        List<RenmeRen.bean.Group> groups;
                        groups = UserSession.Groups;//获取群组列表
                        Cmb_group.ItemsSource = groups;
                        if (Cmb_group.Items.Count > 0)
                        {
                            // Keeps the previous selection when it still exists after the reload.
                            // If nothing was selected the index is -1, and the list stays
                            // unselected.
                            if (Cmb_group.Items.Count > index)
                                Cmb_group.SelectedIndex = index;
                            else
                                Cmb_group.SelectedIndex = 0;
                        }
                        RefleshFlag = false;
                    }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }
            this.Dispatcher.Invoke(() =>
            {
                wrte.Visibility = Visibility.Collapsed;
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void send(object data)
        {

            try
            {
                // The payload is cut back out of the anonymous object's ToString text. It takes
                // everything after "base64 = " (9 characters) up to the last " }", so base64 must
                // stay the last member of every object passed in.
                TbSendTip.Text = "发送数据：" + Utils.Utils.Base64Decode(data.ToString().Substring(data.ToString().LastIndexOf("base64 = ") + 9, data.ToString().LastIndexOf(" }") - data.ToString().LastIndexOf("base64 = ") - 9));
                TbReadTip.Text = "接收数据：";
                // This call is not awaited, so failures after the first await inside RawAsync are
                // reported there and not by this catch.
                RawAsync(data);

            }
            catch (Exception e)
            {
                Debug.WriteLine("Send===>" + e);
                ZMessageBox.Show(e.Message, "错误提示", EnumPromptType.Error);
            }
        }
        /// <summary>
        /// Updates an existing hardware data item on the server and reports the outcome as a
        /// notification rather than a dialog.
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
        /// Adds a new hardware data item on the server and reports the outcome as a notification
        /// rather than a dialog.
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
        /// Sends a raw command to the device, hands the decoded reply to the UI, and then creates
        /// or updates the pending hardware item.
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
                // A non-empty addr means the last command also defines a hardware data item. It is
                // matched by addr against the selected device's items, updated if found and added
                // otherwise.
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
                        AddHardWareAsync(adddata);
                    }
                    else
                    {
                        var updatedata = new { id = hwid, devId = (cmb_Device.SelectedItem as Device).devId, name = hardware.name, type = hardware.type, subType = hardware.subType, actionDelay = hardware.actionDelay, addr = hardware.addr, addr2 = hardware.addr2, unit = hardware.unit, state0 = hardware.state0, value = "", value3 = "moren" };
                        UpdateHardWareAsync(updatedata);
                    }
                }
                // This is reset only after a successful send, so an item prepared before a failed
                // send is still pending for the next successful one.
                hardware = new HardData();
            }
            else
            {

                Debug.WriteLine(result.e);
                if (result.e != null)
                {
                    ZMessageBox.Show("网络异常！！！", "错误提示", EnumPromptType.Error);
                    wrte.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Result code 2003 is shown as a timeout, and any other code shows the
                    // server's message.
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

        private void InitTimer()
        {
            // The guard keeps a second call from adding another Tick handler.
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
            // The time pickers are overwritten with the current time every second, but only while
            // their tab is selected.
            if (tbtime.IsSelected)
                DT_Nows.Value = DateTime.Now;
            if (TITimeS.IsSelected)
                DT_NowsTimes.Value = DateTime.Now;
        }
        #endregion
        #region 设置设备时间
        private void set_devtime_Click(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine(datetimes.Value);
            string value = "4C8C010101";
            // The device clock is set from the PC's current time, followed by three zero bytes.
            value += Utils.Utils.gettime(DateTime.Now) + "000000";
            Debug.WriteLine(value);
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                return;
            }
            // devId is picked by position from the selected group's deviceList, so cmb_Device must
            // list that group's devices in the same order.
            var data = new { userId = UserSession.User.uid, devId = (Cmb_group.SelectedItem as Group).deviceList[cmb_Device.SelectedIndex].devId, base64 = Utils.Utils.Base64Encode(value) };
            send(data);
        }
        #endregion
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
        private string get_value()
        {
            string value;
            // The frame is this header, then 24 two-digit output slots, then 20 "00" padding
            // bytes: 12 + 48 + 40 = 100 characters.
            value = "4C8501010100";
            string[] ouput_value = new string[24];
            foreach (Control control in mainContent.Children)
            {
                if (control is outype)
                {
                    var stackPanel = (outype)control;
                    // Each output adds "0" plus its selector index, so indexes must stay within
                    // 0–9 to keep every slot two hex digits. Index must also lie within 0–23.
                    ouput_value[stackPanel.Index] = ("0") + stackPanel.type.SelectedIndex;
                    Debug.WriteLine(stackPanel.xuhao.Content);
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
                    var stackPanel = (outype)control;
                    // Every selector is reset first, so earlier values are not shown while the
                    // reply is pending.
                    stackPanel.type.SelectedIndex = 0;
                }
            }
            send(data);
            Debug.WriteLine(value);
        }


        #region 接收消息处理

        private void delegateUITip(string s)
        {
            this.Dispatcher.Invoke(new RefleshUI(RefleshTip), new object[] { s });
        }
        private void RefleshTip(string s)
        {
            ZMessageBox.Show(s, "错误提示", EnumPromptType.Error);
        }
        private void delegateUIall(string s)
        {
            // Invoke runs Refleshall synchronously on the UI thread, so the caller waits until the
            // reply has been handled.
            this.Dispatcher.Invoke(new RefleshUI(Refleshall), new object[] { s });
        }
        #endregion







    }
}
