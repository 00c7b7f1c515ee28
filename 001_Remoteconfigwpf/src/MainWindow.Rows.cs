/*
 * Builds and rebuilds the main window's rows of configuration controls, and turns their requests
 * and the window's own buttons into commands for the selected device. Every command takes the same
 * path: a hex string is Base64-encoded, wrapped with the session user id and the devId of the
 * selected group and device, and passed to send. UI and load fill the row panels and hook most
 * rows' SendEvent to SendDataEvent. btn_readall_Click rebuilds the panels and starts readall on a
 * pool thread, which sends a fixed series of read requests and waits on the shared readall_flag
 * between them. setaction shows a 48-bit mask from a hex string as checkboxes, and the scheme
 * handlers keep cmb_data and the devices list in step with Devalldata.Devices.
 */
using System.Collections.Generic;
using System.Windows;
using Remote_config_wpf.Model;
using RenmeRen.bean;
using System.Windows.Threading;
using ZdfFlatUI;
using System;
using HandyControl.Controls;
using Window = System.Windows.Window;
using Remote_config_wpf.UserControls;
using Remote_config_wpf.Utils;
using UIElement = System.Windows.UIElement;
using Action = System.Action;
using System.Diagnostics;
using RenmeRen;
using System.Threading;

namespace Remote_config_wpf
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : GlowWindow
    {
        /// <summary>
        /// Returns the characters of original in reverse order. setaction uses it so each 8-bit
        /// group is read lowest bit first; for example "00000110" becomes "01100000".
        /// </summary>
        private static string ReverseStr(string original)
        {
            char[] charArray = original.ToCharArray(); //将字符串转化为数组
            Array.Reverse(charArray); //反转数组
            return new string(charArray); //返回反转后的字符串
        }
        /// <summary>
        /// Sets the checked state of every CheckBox in panel from the first 12 hex digits of data,
        /// which is six bytes of 8 bits each. Each byte is written in binary, padded to 8 digits
        /// and reversed, so bit 0 of the first byte drives box 1 and bit 7 of the sixth byte drives
        /// box 48. data must hold at least 12 hex digits, or Substring throws.
        /// </summary>
        private void setaction(string data, System.Windows.Controls.WrapPanel panel)
        {
            string bits = "";
            string byteBits = "";
            int len = 0;
             // Parses two hex digits as one byte and writes it in base 2 without leading zeros, so
             // "05" gives "101", which the loop below pads to "00000101".
             byteBits = Convert.ToString(Convert.ToInt32(data.Substring(0, 2), 16), 2);
            // len is the number of zeros missing to reach 8 digits; for "101" it is 5.
            len = 8 - byteBits.Length;
            for (int i = 0; i < len; i++)
            {
                byteBits = "0" + byteBits;
            }
            // After reversal "00000101" becomes "10100000", so a first byte of 05 checks boxes 1
            // and 3.
            bits += ReverseStr(byteBits);
            // The next five blocks repeat the same steps for bytes two to six, taking hex digits
            // 2-3, 4-5 and so on, and each appends 8 more bits.
            byteBits = Convert.ToString(Convert.ToInt32(data.Substring(2, 2), 16), 2);
            len = 8 - byteBits.Length;
            for (int i = 0; i < len; i++)
            {
                byteBits = "0" + byteBits;
            }
            bits += ReverseStr(byteBits);
            byteBits = Convert.ToString(Convert.ToInt32(data.Substring(4, 2), 16), 2);
            len = 8 - byteBits.Length;
            for (int i = 0; i < len; i++)
            {
                byteBits = "0" + byteBits;
            }
            bits += ReverseStr(byteBits);
            byteBits = Convert.ToString(Convert.ToInt32(data.Substring(6, 2), 16), 2);
            len = 8 - byteBits.Length;
            for (int i = 0; i < len; i++)
            {
                byteBits = "0" + byteBits;
            }
            bits += ReverseStr(byteBits);
            byteBits = Convert.ToString(Convert.ToInt32(data.Substring(8, 2), 16), 2);
            len = 8 - byteBits.Length;
            for (int i = 0; i < len; i++)
            {
                byteBits = "0" + byteBits;
            }
            bits += ReverseStr(byteBits);
            byteBits = Convert.ToString(Convert.ToInt32(data.Substring(10, 2), 16), 2);
            // PadLeft gives the same 8-digit result as the padding loops above.
            byteBits = byteBits.PadLeft(8, '0');
            bits += ReverseStr(byteBits);
            // bits is always 48 characters, one per possible box number from 1 to 48.
            char[] bitChars = bits.ToCharArray();
            System.Diagnostics.Debug.WriteLine(bits);
            // The foreach casts every child to Control, so each child of panel must be a Control.
            // Children that are not a CheckBox are passed over.
            foreach (System.Windows.Controls.Control item in panel.Children)
            {
                if (item is System.Windows.Controls.CheckBox)
                {
                    System.Windows.Controls.CheckBox check = (System.Windows.Controls.CheckBox)item;
                    // Content must parse as an integer from 1 to 48, because box N reads
                    // bitChars[N-1]. A non-numeric value, a null Content or a number outside that
                    // range throws.
                    if (bitChars[int.Parse(check.Content.ToString()) - 1] == '1')
                    {
                        check.IsChecked = true;
                    }
                    else
                    {
                        check.IsChecked = false;
                    }
                }
            }
        }


        private void GlowWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Sleeps the calling thread for one second, then runs the row building on the window's
        /// dispatcher at ApplicationIdle priority. Invoke waits until all rows are built, so the
        /// caller stays blocked the whole time. One loop of 25 passes fills most panels, each row
        /// type getting its own count from a test on i. A second loop then adds 50 add_485mnl rows.
        /// </summary>
        private void UI()
        {
            Thread.Sleep(1000);
            this.Dispatcher.Invoke(new Action(delegate
            {
                #region 蜗牛
                // i runs from 0 to 24, so the tests below give these counts: 25 add_485control, 24
                // outype, 20 set_time, 16 each of set_linkage, MnlSetLinkage and set_times, 10
                // each of DJAutoRunView, add485ValueView, MnlYunSuan, setCondition,
                // add_PIDLinkage, set_range and JDQTask, 8 MnlTask, 6 each of SetBianyi and
                // AddSence, 4 DJKDView, 3 SetRangeTime and 2 set_Outrange.
                for (int i = 0; i < 25; i++)
                {
                    add_485control add = new add_485control();
                    add.Height = 40;
                    add.Margin = new Thickness(0, 5, 0, 0);
                    // Subscribing SendEvent routes whatever this row raises through SendDataEvent
                    // to the selected device. The same wiring is repeated for every row type below
                    // except outype.
                    add.SendEvent += SendDataEvent;
                    add.Width = 1000;
                    // xuhao shows the one-based row number as text, while SelectedIndex uses the
                    // zero-based i, so row N points at address entry N-1.
                    add.xuhao.Content = (i + 1).ToString();
                    add.cmb_addr.SelectedIndex = i;
                    addcontrol_view.Children.Add(add);
                    if (i < 20)
                    {
                        set_time add1 = new set_time();
                        add1.Height = 40;
                        add1.Margin = new Thickness(0, 5, 0, 0);
                        add1.SendEvent += SendDataEvent;
                        add1.Width = 1000;
                        add1.xuhao.Content = (i + 1).ToString();
                        settime_view.Children.Add(add1);
                    }
                    if (i < 4)
                    {
                        DJKDView djkdView = new DJKDView();
                        djkdView.initData = true;
                        djkdView.Width = 1000;
                        djkdView.Margin = new Thickness(15, 5, 5, 5);
                        djkdView.SendEvent += SendDataEvent;
                        djkdView.CmbDevMunber.SelectedIndex = i;
                        djkdView.LbMunber.Content = (i + 1).ToString();
                        StTJJC.Children.Add(djkdView);
                    }
                    if (i < 10)
                    {
                        DJAutoRunView view = new DJAutoRunView();
                        view.Height = 40;
                        view.Width = 850;
                        view.SendEvent += SendDataEvent;
                        view.TbMunber.Text = (i + 1).ToString();
                        view.Margin = new Thickness(15, 5, 5, 5);
                        StDJTJ.Children.Add(view);
                        add485ValueView view1 = new add485ValueView();
                        view1.Height = 40;
                        view1.Width = 1000;
                        view1.SendEvent += SendDataEvent;
                        view1.xuhao.Content = (i + 1).ToString();
                        view1.Margin = new Thickness(0, 5, 0, 0);
                        view1.cmb_addr.SelectedIndex = i;
                        set485Value.Children.Add(view1);
                        MnlYunSuan mnlView = new MnlYunSuan();
                        mnlView.Height = 40;
                        mnlView.Width = 800;
                        mnlView.SendEvent += SendDataEvent;
                        mnlView.TbMunber.Text = (i + 1).ToString();
                        mnlView.Margin = new Thickness(15, 5, 5, 5);
                        AddYunSuanContent.Children.Add(mnlView);
                    }
                    if (i < 3)
                    {
                        SetRangeTime setRangeTime = new SetRangeTime();
                        setRangeTime.initData = true;
                        setRangeTime.Margin = new Thickness(2, 5, 2, 5);
                        setRangeTime.LbMunber.Content = (i + 1).ToString();
                        setRangeTime.SendEvent += SendDataEvent;
                        setRangeTime.Width = 1110;
                        AddRangeTimeContent.Children.Add(setRangeTime);
                    }
                    if (i < 6)
                    {
                        SetBianyi setBianyi = new SetBianyi();
                        setBianyi.Height = 350;
                        setBianyi.Margin = new Thickness(0, 5, 0, 0);
                        setBianyi.SendEvent += SendDataEvent;
                        setBianyi.Width = 800;
                        setBianyi.CmbMnlAddr.SelectedIndex = i;
                        setBianyi.LbXuhao.Content = (i + 1).ToString();
                        AddBianyiContent.Children.Add(setBianyi);
                    }
                    if (i < 2)
                    {
                        set_Outrange add2 = new set_Outrange();
                        add2.Height = 40;
                        add2.Margin = new Thickness(0, 5, 0, 0);
                        add2.SendEvent += SendDataEvent;
                        add2.Width = 1000;
                        // These two rows are numbered 3 and 4 and select address entries 2 and 3,
                        // both offset by two from i.
                        add2.xuhao.Content = (i + 3).ToString();
                        add2.cmb_addr.SelectedIndex = i + 2;
                        setOutrange_view.Children.Add(add2);
                    }
                    if (i < 6)
                    {
                        AddSence add2 = new AddSence();
                        add2.Height = 40;
                        add2.Margin = new Thickness(0, 5, 0, 0);
                        add2.SendEvent += SendDataEvent;
                        add2.Width = 1100;
                        add2.LbXuhao.Content = (i + 1).ToString();
                        add2.CmbAddr.SelectedIndex = i;
                        AddScenceContent.Children.Add(add2);
                    }
                    if (i < 16)
                    {
                        set_linkage add1 = new set_linkage();
                        add1.Height = 40;
                        add1.Margin = new Thickness(0, 5, 0, 0);
                        add1.SendEvent += SendDataEvent;
                        add1.xuhao.Content = (i + 1).ToString();
                        setlinkage_view.Children.Add(add1);

                        MnlSetLinkage mnlSetLink = new MnlSetLinkage();
                        mnlSetLink.Width = 1090;
                        mnlSetLink.Height = 40;
                        mnlSetLink.Margin = new Thickness(0, 5, 0, 0);
                        mnlSetLink.SendEvent += SendDataEvent;
                        mnlSetLink.TbMunber.Text = (i + 1).ToString();
                        MnlSetLinkView.Children.Add(mnlSetLink);
                    }
                    if (i < 10)
                    {
                        setCondition condition = new setCondition();
                        condition.Height = 120;
                        condition.Margin = new Thickness(0, 5, 0, 0);
                        condition.SendEvent += SendDataEvent;
                        condition.xuhao.Content = (i + 1).ToString();
                        Setcondition.Children.Add(condition);

                        add_PIDLinkage add_PIDLinkage = new add_PIDLinkage();
                        add_PIDLinkage.Height = 40;
                        add_PIDLinkage.Width = 1100;
                        add_PIDLinkage.SendEvent += SendDataEvent;
                        add_PIDLinkage.Margin = new Thickness(0, 5, 0, 0);
                        add_PIDLinkage.xuhao.Content = (i + 1).ToString();
                        setDIPlinkageContent.Children.Add(add_PIDLinkage);
                        set_range add1 = new set_range();
                        add1.Height = 40;
                        add1.Margin = new Thickness(0, 5, 0, 0);
                        add1.SendEvent += SendDataEvent;
                        add1.Width = 1000;
                        add1.xuhao.Content = (i + 1).ToString();
                        add1.cmb_addr.SelectedIndex = i;
                        setrange_view.Children.Add(add1);
                        // Inside the enclosing i < 10 block, this adds 8 MnlTask rows, for i from
                        // 0 to 7.
                        if (i < 8)
                        {
                            MnlTask mnlTask = new MnlTask();
                            mnlTask.Width = 1100;
                            mnlTask.Height = 40;
                            mnlTask.Margin = new Thickness(0, 5, 0, 0);
                            mnlTask.SendEvent += SendDataEvent;
                            mnlTask.TbMunber.Text = (i + 1).ToString();
                            MnlTaskView.Children.Add(mnlTask);
                        }

                        // This test is always true inside the enclosing i < 10 block, so each of
                        // the ten passes adds a JDQTask row with CmbJDQMunber at index i.
                        if (i < 10)
                        {
                            JDQTask jdqTask = new JDQTask();
                            jdqTask.Width = 1090;
                            jdqTask.Height = 40;
                            jdqTask.Margin = new Thickness(0, 5, 0, 0);
                            jdqTask.SendEvent += SendDataEvent;
                            jdqTask.TbMunber.Text = (i + 1).ToString();
                            jdqTask.CmbJDQMunber.SelectedIndex = i;
                            JDQTaskView.Children.Add(jdqTask);
                        }
                    }
                    // Skips the last pass, so 24 outype rows are added, labelled with i + 1. They
                    // carry Index i and do not subscribe to SendEvent.
                    if (i != 24)
                    {
                        outype outype = new outype();
                        outype.xuhao.Content = "第" + (i + 1) + "路联动方式";
                        outype.Height = 60;
                        outype.Width = 130;
                        outype.Index = i;
                        outype.Margin = new Thickness(10);
                        mainContent.Children.Add(outype);
                    }
                    if (i < 16)
                    {
                        set_times setTimes = new set_times();
                        setTimes.Width = 1110;
                        setTimes.Height = 40;
                        setTimes.Margin = new Thickness(0, 5, 0, 0);
                        setTimes.SendEvent += SendDataEvent;
                        setTimes.xuhao.Content = (i + 1).ToString();
                        addtimes_view.Children.Add(setTimes);
                    }
                }
                // Row N of these 50 add_485mnl rows selects address entry N + 9, so the rows
                // select entries 10 to 59.
                for (int i = 0; i < 50; i++)
                {
                    add_485mnl add1 = new add_485mnl();
                    add1.Height = 40;
                    add1.Margin = new Thickness(0, 5, 0, 0);
                    add1.SendEvent += SendDataEvent;
                    add1.xuhao.Content = (i + 1).ToString();
                    add1.cmb_addr.SelectedIndex = 10 + i;
                    addmnl_view.Children.Add(add1);
                }
                #endregion
            }), DispatcherPriority.ApplicationIdle);
        }
        //接收子端数据
        private void SendDataEvent(object sender, EventArgs e)
        {
            // Rows raise SendEvent with either the hex command string itself or a SendHard that
            // carries the command in value and a hardware field. Any other sender leaves command
            // empty.
            string command = "";
            if (sender is string)
                command = (string)sender;
            else if (sender is SendHard)
            {
                command = ((SendHard)sender).value;
                // hardware is an instance field, so the last SendHard received decides its value.
                // It is set even when the send below is then stopped because no device is
                // selected.
                this.hardware = ((SendHard)sender).hardware;
            }
            // Both a group and a device must be selected. The device is taken by position, so
            // cmb_Device's items must be in the same order as the selected group's deviceList.
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZdfFlatUI.ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                return;
            }
            Device device = (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex];
            // Logs the selected device's mac. The debug output has no effect on what is sent.
            System.Diagnostics.Debug.WriteLine("DevcMac--->" + (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex].mac);
            // The command travels as Base64 of the hex string, together with the session user id
            // and the device's devId, in the anonymous object given to send. The other handlers in
            // this class build the same shape.
            var msg = new { userId = UserSession.User.uid, devId = device.devId, base64 = Utils.Utils.Base64Encode(command) };
            send(msg);
        }

        //关闭窗口时退出程序
        private void GlowWindow_Closed(object sender, EventArgs e)
        {
            // Environment.Exit ends the whole process with code 0, so a pool thread still running
            // readall stops along with the window.
            Environment.Exit(0);
        }
        /// <summary>
        /// 读取设备时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void read_devtime_Click(object sender, RoutedEventArgs e)
        {
            // The picker is set to the current time before the device check, so it changes even
            // when nothing is sent.
            datetimes.Value = DateTime.Now;
            // The two read-time handlers send the same command. They differ only in which picker
            // they reset and in the useDevtimes value, which is set before the request goes out.
            useDevtimes = false;
            // The same command string is also sent as the fourth step of readall.
            string sendstr = "4C8C02010100000000000000000000";
            if(cmb_Device.SelectedIndex<0 || Cmb_group.SelectedIndex<0)
            {
                ZdfFlatUI.ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                return;
            }
            var msg = new { userId = UserSession.User.uid, devId = (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex].devId, base64 = Utils.Utils.Base64Encode(sendstr) };
            send(msg);
        }
        //读取设备时间
        private void read_devtime1_Click(object sender, RoutedEventArgs e)
        {
            // As in read_devtime_Click, the picker is reset before the device check.
            Devtimes.Value = DateTime.Now;
            // useDevtimes is true here and false in read_devtime_Click.
            useDevtimes = true;
            string sendstr = "4C8C02010100000000000000000000";
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZdfFlatUI.ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                return;
            }
            var msg = new { userId = UserSession.User.uid, devId = (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex].devId, base64 = Utils.Utils.Base64Encode(sendstr) };
            send(msg);
        }
        //写按钮事件
        private void btn_enable_Click(object sender, RoutedEventArgs e)
        {
            string sendstr = "";
            // RbCloseTime is tested first. If neither radio button is checked, sendstr stays empty
            // and the empty string is still encoded and passed to send.
            if (this.RbCloseTime.IsChecked.GetValueOrDefault())
            {
                // The two commands are identical except for the sixth byte, AA here and 55 below.
                sendstr = "4C8D010101AA00000000";
            }
            else if (this.RbOpenTime.IsChecked.GetValueOrDefault())
            {
                sendstr = "4C8D0101015500000000";
            }
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZdfFlatUI.ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                return;
            }
            var msg = new { userId = UserSession.User.uid, devId = (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex].devId, base64 = Utils.Utils.Base64Encode(sendstr) };
            send(msg);
           
        }
        
        //禁止设备时间
        private void btn_disable_Click(object sender, RoutedEventArgs e)
        {
            // This same command is sent as the fifth step of readall.
            string sendstr = "4C8D0200000000000000";
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                
                ZdfFlatUI.ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                return;
            }
            var msg = new { userId = UserSession.User.uid, devId = (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex].devId, base64 = Utils.Utils.Base64Encode(sendstr) };
            send(msg);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        #region 协议同步界面
        //***********************协议同步态*************************************
        private void delegateUIset(string s)
        {
            // Dispatcher.Invoke runs RefleshsetTip on the UI thread and waits for it, so
            // delegateUIset can be called from any thread. RefleshsetTip has an empty body.
            this.Dispatcher.Invoke(new RefleshUI(RefleshsetTip), s);
        }
        private void RefleshsetTip(string value)
        {
        }
        //*********************读取状态下的响应******************************
        private void delegateUIwite(string s)
        {
            // Hides the wrte indicator first, then queues the completion message at
            // ApplicationIdle. Both Invoke calls block the calling thread until the UI thread has
            // run them.
            this.Dispatcher.Invoke(new RefleshUI(Refleshwrit), s);
            this.Dispatcher.Invoke(new Action(delegate
            {
                ZMessageBox.Show("读取完成", "成功提示", EnumPromptType.Success);
            }), DispatcherPriority.ApplicationIdle);
        }
        private void Refleshwrit(string value)
        {
            // Hidden keeps the element's layout space, unlike the Collapsed used in
            // btn_readall_Click.
            this.wrte.Visibility = Visibility.Hidden;
        }
        #endregion

        //*****************加载UI界面*********************************
        private void load()
        {
            // Clears eight panels and refills them with a smaller layout than UI builds: 25
            // add_485mnl, 25 add_485control, 24 outype, 16 set_times, 10 set_linkage, 10
            // set_range, 8 set_time and 4 set_Outrange. Panels that only UI fills, such as StTJJC,
            // StDJTJ and set485Value, keep the rows they have. This method touches controls
            // directly, so it must run on the UI thread.
            setlinkage_view.Children.Clear();
            settime_view.Children.Clear();
            setrange_view.Children.Clear();
            setOutrange_view.Children.Clear();
            addmnl_view.Children.Clear();
            addcontrol_view.Children.Clear();
            mainContent.Children.Clear();
            addtimes_view.Children.Clear();
            for (int i = 0; i < 25; i++)
            {
                #region 蜗牛
                if (i < 4)
                {
                    set_Outrange add = new set_Outrange();
                    add.Height = 40;
                    add.Margin = new Thickness(0, 5, 0, 0);
                    add.SendEvent += SendDataEvent;
                    add.Width = 1000;
                    add.xuhao.Content = (i + 1).ToString();
                    // The set_Outrange rows here are numbered 1 to 4 and select entries 0 to 3,
                    // where UI adds only rows 3 and 4.
                    add.cmb_addr.SelectedIndex = i;
                    setOutrange_view.Children.Add(add);
                }
                if (i < 10)
                {
                    set_linkage add = new set_linkage();
                    add.Height = 40;
                    add.Width = 1000;
                    add.SendEvent += SendDataEvent;
                    add.xuhao.Content = (i + 1).ToString();
                    setlinkage_view.Children.Add(add);
                    if (i < 8)
                    {
                        set_time add1 = new set_time();
                        add1.Height = 40;
                        add1.SendEvent += SendDataEvent;
                        add1.Width = 1000;
                        add1.xuhao.Content = (i + 1).ToString();
                        settime_view.Children.Add(add1);
                    }
                    // The set_range rows built here leave cmb_addr at its default, and only
                    // set_Outrange and outype rows get a margin in this method.
                    set_range add2 = new set_range();
                    add2.Height = 40;
                    add2.SendEvent += SendDataEvent;
                    add2.Width = 1000;
                    add2.xuhao.Content = (i + 1).ToString();
                    setrange_view.Children.Add(add2);
                }
                add_485mnl mnlItem = new add_485mnl();
                mnlItem.Height = 40;
                mnlItem.SendEvent += SendDataEvent;
                mnlItem.Width = 1100;
                mnlItem.xuhao.Content = (i + 1).ToString();
                mnlItem.cmb_addr.SelectedIndex = 10 + i;
                addmnl_view.Children.Add(mnlItem);
                add_485control controlItem = new add_485control();
                controlItem.Height = 40;
                controlItem.Width = 1000;
                controlItem.SendEvent += SendDataEvent;
                controlItem.xuhao.Content = (i + 1).ToString();
                // Every add_485control row starts on address entry 0 here, where UI gives row N
                // entry N-1.
                controlItem.cmb_addr.SelectedIndex = 0;
                addcontrol_view.Children.Add(controlItem);
                if (i != 24)
                {
                    outype outype = new outype();
                    outype.xuhao.Content = "第" + (i + 1) + "路联动方式";
                    outype.Height = 60;
                    outype.Width = 130;
                    outype.Index = i;
                    outype.Margin = new Thickness(10);
                    mainContent.Children.Add(outype);
                }
                if (i < 16)
                {
                    set_times add = new set_times();
                    add.SendEvent += SendDataEvent;
                    add.Width = 1000;
                    add.Height = 40;
                    add.xuhao.Content = (i + 1).ToString();
                    addtimes_view.Children.Add(add);
                }
                #endregion
            }
        }
        //*************************读取全部数据*************************************
        //获取全部数据
        private void btn_readall_Click(object sender, RoutedEventArgs e)
        {
            // The indicator is shown and the panels are rebuilt before the device check. Without a
            // device the indicator is collapsed again, but the rebuilt rows stay.
            wrte.Visibility = Visibility.Visible;
            load();
            if (cmb_Device.SelectedIndex < 0 || Cmb_group.SelectedIndex < 0)
            {
                ZdfFlatUI.ZMessageBox.Show("请先选择一个设备！！！", "成功提示", EnumPromptType.Success);
                wrte.Visibility = Visibility.Collapsed;
                return;
            }
            // Only the devId is read here on the UI thread, because WPF controls throw when
            // touched from another thread. readall receives it as a boxed int.
            int devid = (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex].devId;
            // readall runs on a thread-pool thread, so its waits of up to about ten seconds per
            // step do not freeze the window.
            ThreadPool.QueueUserWorkItem(readall, devid);
        }
        //获取全部数据
        private void readall(object s)
        {
            // Sends a fixed series of read requests to devId, one step at a time. Each step clears
            // readall_flag, sends through the dispatcher so that send is called on the UI thread,
            // then checks the flag every 10 ms for up to 1000 checks, about ten seconds. It moves
            // on as soon as the flag is true. Clearing the flag before each send keeps a true
            // value left over from the previous step from ending the next wait at once.
            readall_flag = false;
            int devId = (int)s;
            var msg1 = new { userId = UserSession.User.uid, devId = devId, base64 = Utils.Utils.Base64Encode("4C82FF0001000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000") };
            this.Dispatcher.Invoke(new Action(delegate
            {
                send(msg1);
            }), DispatcherPriority.ApplicationIdle);
            // Each debug line is written after its request has been sent and before the wait
            // starts.
            System.Diagnostics.Debug.WriteLine("开始读取联动");
            for (int i = 0; i < 1000; i++)
            {
                Thread.Sleep(10);
                if (readall_flag)
                {
                    // Setting i to 1000 ends the loop after this pass. If the flag never turns
                    // true, the wait runs out after about ten seconds and the next request is sent
                    // anyway.
                    i = 1000;
                }
            }
            readall_flag = false;
            var msg = new { userId = UserSession.User.uid, devId = devId, base64 = Utils.Utils.Base64Encode("4C83FF0001000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000") };
            this.Dispatcher.Invoke(new Action(delegate
            {
                send(msg);
            }), DispatcherPriority.ApplicationIdle);
            System.Diagnostics.Debug.WriteLine("开始读取定时");
            for (int i = 0; i < 1000; i++)
            {
                Thread.Sleep(10);
                if (readall_flag)
                {
                    i = 1000;
                }
            }
            readall_flag = false;
            var msg2 = new { userId = UserSession.User.uid, devId = devId, base64 = Utils.Utils.Base64Encode("4C8AFF0001000000000000000000000000000000") };
            this.Dispatcher.Invoke(new Action(delegate
            {
                send(msg2);
            }), DispatcherPriority.ApplicationIdle);
            for (int i = 0; i < 1000; i++)
            {
                Thread.Sleep(10);
                if (readall_flag)
                {
                    i = 1000;
                }
            }
            readall_flag = false;
            var msg3 = new { userId = UserSession.User.uid, devId = devId, base64 = Utils.Utils.Base64Encode("4C8C02010100000000000000000000") };
            this.Dispatcher.Invoke(new Action(delegate
            {
                send(msg3);
            }), DispatcherPriority.ApplicationIdle);
            System.Diagnostics.Debug.WriteLine("开始读取设备时间");
            for (int i = 0; i < 1000; i++)
            {
                Thread.Sleep(10);
                if (readall_flag)
                {
                    i = 1000;
                }
            }
            readall_flag = false;
            var msg4 = new { userId = UserSession.User.uid, devId = devId, base64 = Utils.Utils.Base64Encode("4C8D0200000000000000") };
            this.Dispatcher.Invoke(new Action(delegate
            {
                send(msg4);
            }), DispatcherPriority.ApplicationIdle);
            System.Diagnostics.Debug.WriteLine("开始读取时间使能");
            for (int i = 0; i < 1000; i++)
            {
                Thread.Sleep(10);
                if (readall_flag)
                {
                    i = 1000;
                }
            }
            readall_flag = false;
            var msg5 = new { userId = UserSession.User.uid, devId = devId, base64 = Utils.Utils.Base64Encode("4C85020001000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000") };
            this.Dispatcher.Invoke(new Action(delegate
            {
                send(msg5);
            }), DispatcherPriority.ApplicationIdle);
            System.Diagnostics.Debug.WriteLine("读取一对一配置");
            for (int i = 0; i < 1000; i++)
            {
                Thread.Sleep(10);
                if (readall_flag)
                {
                    i = 1000;
                }
            }
            readall_flag = false;
            var msg6 = new { userId = UserSession.User.uid, devId = devId, base64 = Utils.Utils.Base64Encode("4C86FF0001000000000000000000000000000000") };
            this.Dispatcher.Invoke(new Action(delegate
            {
                send(msg6);
            }), DispatcherPriority.ApplicationIdle);
            System.Diagnostics.Debug.WriteLine("读取量程配置");
            for (int i = 0; i < 1000; i++)
            {
                Thread.Sleep(10);
                if (readall_flag)
                {
                    i = 1000;
                }
            }
            // Sends 25 requests, one for each channel from 1 to 25, back to back with no wait
            // between them, then waits once below. The channel goes into the fifth byte as two
            // lowercase hex digits: param 9 gives "09", 12 gives "0c" and 25 gives "19".
            for (int param = 1; param < 26; param++)
            {
                readall_flag = false;
                string channelHex = "";
                // Values below 16 have a single hex digit, so a leading zero keeps the field two
                // characters wide.
                if (param < 16)
                    channelHex = "0" + Convert.ToString(param, 16);
                else
                    channelHex = Convert.ToString(param, 16);
                string sendstr = "4C870200" + channelHex + "0000000000000000000000000000000000000000000000000000000000000000000000";
                // msg7 is declared inside the loop, so each delegate captures its own request.
                // Invoke also waits for each send to finish before the next pass.
                var msg7 = new { userId = UserSession.User.uid, devId = devId, base64 = Utils.Utils.Base64Encode(sendstr) };
                this.Dispatcher.Invoke(new Action(delegate
                {
                    send(msg7);
                }), DispatcherPriority.ApplicationIdle);
            }
            System.Diagnostics.Debug.WriteLine("读取485配置");
            // The flag is cleared before each of the 25 sends, so only a true value set after the
            // last clear ends this single wait early.
            for (int i = 0; i < 1000; i++)
            {
                Thread.Sleep(10);
                if (readall_flag)
                {
                    i = 1000;
                }
            }
            readall_flag = false;
            var msg8 = new { userId = UserSession.User.uid, devId = devId, base64 = Utils.Utils.Base64Encode("4C89FF00010000000000000000000000000000000000000000000000000000000000000000000000") };
            this.Dispatcher.Invoke(new Action(delegate
            {
                send(msg8);
            }), DispatcherPriority.ApplicationIdle);
            System.Diagnostics.Debug.WriteLine("读取485指令");
            for (int i = 0; i < 1000; i++)
            {
                Thread.Sleep(10);
                if (readall_flag)
                {
                    i = 1000;
                }
            }
            // The flag is left false when the series ends.
            readall_flag = false;
        }
        #region 方案数据库操作
        //另存为
        private void btn_saveas_Click(object sender, RoutedEventArgs e)
        {
            // A scheme must be selected in cmb_data before the name dialog opens. The name that is
            // accepted is handled by accepts.
            if (cmb_data.SelectedIndex < 0)
            {
                ZMessageBox.Show("请先选择一个方案", "错误提示", EnumPromptType.Error);
                return;
            }
            adds add = new adds("方案另存");
            add.accept += accepts;
            Dialog.Show(add);
        }
        private void accepts(object sender, EventArgs e)
        {
            // Names are compared with ==, which is exact and case-sensitive, so "A" and "a" count
            // as different schemes. On a duplicate the indicator is hidden and nothing is added.
            wrte.Visibility = Visibility.Visible;
            adds add = (adds)sender;
            foreach (var item in devices)
            {
                if (item.name == add.InputValue)
                {
                    wrte.Visibility = Visibility.Hidden;
                    ZMessageBox.Show("另存为失败", "方案名称重复！！", EnumPromptType.Error);
                    return;
                }
            }
            cmb_data.Items.Add(add.InputValue);
            // GetAlldata builds the DeviceData stored under the new name. The combo box entry and
            // the list entry are added together, and devices is assigned back to
            // Devalldata.Devices after every change to the list.
            devices.Add(GetAlldata(add.InputValue));
            Devalldata.Devices = devices;
            wrte.Visibility = Visibility.Hidden;
            ZMessageBox.Show("保存成功", "成功提示", EnumPromptType.Success);
        }
        //删除方案
        private void btn_delete_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine(cmb_data.SelectedIndex);
            if (cmb_data.SelectedIndex < 0)
            {
                System.Diagnostics.Debug.WriteLine("开始显示");
                ZMessageBox.Show("请先选择一个方案", "错误提示", EnumPromptType.Error);
                return;
            }
            System.Diagnostics.Debug.WriteLine(cmb_data.SelectedIndex);
            // The first DeviceData whose name equals the selected item's text is chosen. If none
            // matches, device stays null, and null is what gets passed to devices.Remove.
            DeviceData device = null;
            foreach (var item in devices)
            {
                if (item.name == cmb_data.SelectedItem.ToString())
                {
                    device = item;
                    break;
                }
            }
            // The combo box item is removed before the list entry, and the list is then written
            // back to Devalldata.Devices.
            cmb_data.Items.Remove(cmb_data.SelectedItem);
            devices.Remove(device);
            Devalldata.Devices = devices;

        }
        //新增方案
        private void btn_add_Click(object sender, RoutedEventArgs e)
        {
            // Opens the name dialog, and frm_accept handles the name it returns.
            adds add = new adds("新增方案");
            add.accept += frm_accept;
            Dialog.Show(add);
            
        }
        private void frm_accept(object sender, EventArgs e)
        {
            adds add = (adds)sender;

            // The new scheme holds only its name. Unlike in accepts, it is not filled from
            // GetAlldata.
            DeviceData deviceData= new DeviceData();
            deviceData.name = add.InputValue;
            // This is the same exact, case-sensitive duplicate check as in accepts. No wrte
            // indicator is shown in this path.
            foreach (var item in devices)
            {
                if (item.name == deviceData.name)
                {
                    ZMessageBox.Show("添加失败", "方案名称重复！！", EnumPromptType.Error);
                    return;
                }
            }
            cmb_data.Items.Add(add.InputValue);
            devices.Add(deviceData);
            Devalldata.Devices = devices;
        }
        #endregion
    }
}
