/*
 * Reads a hex reply from the device, given as text to Refleshall, and shows its meaning in the
 * window. Spaces are removed and the text is shown in the receive tip. It is then tested against a
 * long series of independent checks: exact short codes raise success messages, and replies of set
 * lengths and leading bytes are unpacked into coordinate fields, range boxes, output selectors,
 * timer buttons and date pickers. Long table reads are cut into fixed-width records for setdata.
 * Read branches set readall_flag, and setall_flag picks between popup and quiet toast.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Remote_config_wpf.UserControls;

namespace Remote_config_wpf;
/// <summary>
/// MainWindow.xaml 的交互逻辑
/// </summary>
public partial class MainWindow : HandyControl.Controls.GlowWindow
{
    //业务逻辑
    private void Refleshall(string s)
    {
        // Everything runs inside one try whose catch discards any exception. A bad hex digit, a
        // short substring or a null argument therefore stops all later checks with no message,
        // while controls already updated keep their new values.
        try
        {
            // Replies may arrive as space-separated bytes; "4C 82 EE" becomes "4C82EE", so every
            // comparison below works on packed hex text.
            string str = s.Replace(" ", "");
            // Anything under four characters, including an empty reply, is ignored and not shown.
            // Later branches read at least four characters from the start.
            if (str.Length < 4)
            {
                return;
            }
            // 显示接收区
            TbReadTip.Text = "接收数据：" + str;
            // Only replies longer than six characters reach the two prefix tests, so the
            // six-character codes below never trigger them. Both tests also require fewer than 110
            // characters, so long table reads that start with these bytes do not raise the
            // notices.
            if (str.Length > 6)
            {
                // The notice only informs; processing goes on, so a short reply starting this way
                // can still match a length branch below.
                if ((str.Substring(0, 6) == "FFFFFF") && (str.Length < 110))
                {
                    HandyControl.Controls.Growl.SuccessGlobal("此项尚未设置,请先设置后再读取。");
                }
                if ((str.Substring(0, 6) == "000000") && (str.Length < 110))
                {
                    HandyControl.Controls.Growl.SuccessGlobal("此项已清除,请先设置。");

                }
            }

            // Each of these exact six-character replies ending in EE confirms a clear command.
            // Because they are equality tests, at most one message box opens per reply.
            if (str == "4C82EE")
                ZdfFlatUI.ZMessageBox.Show("清除联动设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);

            if (str == "4C85EE")
                ZdfFlatUI.ZMessageBox.Show("清除输入输出联动成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);

            if (str == "4C83EE")
                ZdfFlatUI.ZMessageBox.Show("清除定时设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);

            if (str == "4C8AEE")
                ZdfFlatUI.ZMessageBox.Show("清除离线时间段定时设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);

            if (str == "4C86EE")
                ZdfFlatUI.ZMessageBox.Show("清除4-20ma/0-10v量程设定成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);

            if (str == "4C87EE")
                ZdfFlatUI.ZMessageBox.Show("清除485传感器设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);

            if (str == "4C89EE")
                ZdfFlatUI.ZMessageBox.Show("清除自定义指令下发成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);

            if (str == "4C8EEE")
                ZdfFlatUI.ZMessageBox.Show("清除设置数值到485设备设置", "成功提示", ZdfFlatUI.EnumPromptType.Success);

            //联动相关
            if (str == "4C8201")
            {
                // From here, exact replies ending in 01 (and 00 for restart) confirm that a
                // setting was saved. Each is a separate if, not else-if, so any new code added
                // here is tested independently of its neighbours.
                ZdfFlatUI.ZMessageBox.Show("保存联动设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //重启
            if (str == "4C8F00")
            {
                ZdfFlatUI.ZMessageBox.Show("设备重启成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //定时
            if (str == "4C8301")
            {
                ZdfFlatUI.ZMessageBox.Show("保存定时设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //同步时间
            if (str == "4C8C01")
            {
                ZdfFlatUI.ZMessageBox.Show("同步电脑时间成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //其他
            if (str == "4C8D01")
            {
                ZdfFlatUI.ZMessageBox.Show("操作成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //一对一联动
            if (str == "4C8501")
            {
                ZdfFlatUI.ZMessageBox.Show("联动设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //量程设定
            if (str == "4C8601")
            {
                ZdfFlatUI.ZMessageBox.Show("量程设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            if (str == "4C8701")
            {
                ZdfFlatUI.ZMessageBox.Show("485采集指令设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            if (str == "4C8901")
            {
                ZdfFlatUI.ZMessageBox.Show("485自定义指令设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            if (str == "4C8A01")
            {
                ZdfFlatUI.ZMessageBox.Show("离线时间段定时设置设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            if (str == "4C8E01")
            {
                ZdfFlatUI.ZMessageBox.Show("486值写入设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            if (str == "4C8B01")
            {
                ZdfFlatUI.ZMessageBox.Show("模拟量联动输出设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            if (str == "4C8801")
            {
                ZdfFlatUI.ZMessageBox.Show("自定义数据运算设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //模拟量多条件
            if (str == "4D9101")
            {
                ZdfFlatUI.ZMessageBox.Show("多条件设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //经纬度设置
            if (str == "4C8101")
            {
                ZdfFlatUI.ZMessageBox.Show("经纬度设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //继电器互锁设置
            if (str == "4D9401")
            {
                ZdfFlatUI.ZMessageBox.Show("继电器互锁设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //扩展模块输入转输出
            if (str == "4D9B01")
            {
                // This and several codes below show the same generic text, so the user cannot tell
                // them apart from the message alone.
                ZdfFlatUI.ZMessageBox.Show("设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //输出触发脉冲
            if (str == "4D9301")
            {
                ZdfFlatUI.ZMessageBox.Show("设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //模拟量数值转换
            if (str == "4D9A01")
            {
                ZdfFlatUI.ZMessageBox.Show("设置模拟量数值转换成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //场景
            if (str == "4D9701")
            {
                ZdfFlatUI.ZMessageBox.Show("设置场景成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //输出触发脉冲任务
            if (str == "4D9201")
            {
                ZdfFlatUI.ZMessageBox.Show("设置脉冲任务成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //模拟量联动任务
            if (str == "4D9D01")
            {
                ZdfFlatUI.ZMessageBox.Show("模拟量联动任务设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //模拟量差值联动
            if (str == "4D9E01")
            {
                ZdfFlatUI.ZMessageBox.Show("模拟量差值联动设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }

            //485编程1
            if (str == "4E7101")
            {
                ZdfFlatUI.ZMessageBox.Show("设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            //485编程2
            if (str == "4E7201")
            {
                ZdfFlatUI.ZMessageBox.Show("设置成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            if (str == "4E7501")
            {
                // The three 4E75 replies differ only in their last byte, and each has its own
                // message.
                ZdfFlatUI.ZMessageBox.Show("设置时间成功！！", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            if (str == "4E7505")
            {
                ZdfFlatUI.ZMessageBox.Show("设置成功！！", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }
            if (str == "4E7507")
            {
                ZdfFlatUI.ZMessageBox.Show("设置手自动成功！！", "成功提示", ZdfFlatUI.EnumPromptType.Success);
            }

            //扩展模块参数读取

            if ((str.Length == 200))
            {
                // Two hex digits at offset 8 give a payload length in bytes, doubled to get
                // characters, and the payload starts at offset 10. For example, "28" gives 40
                // bytes, so 80 characters are taken, which is the only size the read branch below
                // accepts. A count too large for the 200-character reply throws and ends
                // processing through the outer catch.
                string value = str.Substring(10, System.Convert.ToInt32(str.Substring(8, 2), 16) * 2);
                if (value == "4D4C01")
                {
                    ZdfFlatUI.ZMessageBox.Show("设置扩展4-20MA量程成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
                }
                // Any payload containing these four characters counts as a restart confirmation,
                // wherever they appear in it.
                if (value.IndexOf("4C8F") > -1)
                {
                    ZdfFlatUI.ZMessageBox.Show("重启扩展模块成功", "成功提示", ZdfFlatUI.EnumPromptType.Success);
                }
                if (value.Length == 80)
                {
                    // Inside an 80-character payload, characters 6–7 hold the enable flag, 8–9 the
                    // channel number in hex, and 44–51 and 52–59 the start and end range values.
                    if (value.Substring(0, 6) == "4D4C01")
                    {
                        this.notifiaction.AddNotifiaction(new ZdfFlatUI.NotifiactionModel
                        {
                            Title = "成功",  // 通知标題
                            Content = "读取扩展4-20MA量程成功！！" + DateTime.Now.ToString(),  // 通知内容
                            NotifiactionType = ZdfFlatUI.EnumPromptType.Success  // 通知类型
                        });
                        // The channel byte is converted from hex to a decimal string, so "0A" is
                        // compared as "10" against each title label. The chain is else-if, so only
                        // the first matching panel of the four is filled. A channel shown on none
                        // of them is still reported as read successfully by the notification
                        // above.
                        if (Lb_Title.Content.ToString() == System.Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                // Only "01" counts as enabled; any other value clears the box.
                                cb_enable.IsChecked = true;
                            }
                            else
                            {
                                cb_enable.IsChecked = false;
                            }
                            // Each eight hex characters become bytes through Utils.strToHexByte,
                            // and BitConverter.ToSingle reads the first four as a float in the
                            // machine's byte order.
                            tb_startvalue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(44, 8)), 0).ToString();
                            tb_endvalue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(52, 8)), 0).ToString();
                        }
                        else if (Lb_Title1.Content.ToString() == System.Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                cb_enable1.IsChecked = true;
                            }
                            else
                            {
                                cb_enable1.IsChecked = false;
                            }
                            tb_startvalue1.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(44, 8)), 0).ToString();
                            tb_endvalue1.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(52, 8)), 0).ToString();
                        }
                        else if (Lb_Title2.Content.ToString() == System.Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                cb_enable2.IsChecked = true;
                            }
                            else
                            {
                                cb_enable2.IsChecked = false;
                            }
                            tb_startvalue2.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(44, 8)), 0).ToString();
                            tb_endvalue2.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(52, 8)), 0).ToString();
                        }
                        else if (Lb_Title3.Content.ToString() == System.Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                cb_enable3.IsChecked = true;
                            }
                            else
                            {
                                cb_enable3.IsChecked = false;
                            }
                            tb_startvalue3.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(44, 8)), 0).ToString();
                            tb_endvalue3.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(52, 8)), 0).ToString();
                        }
                    }
                }
            }



            if (str.Length == 50)
            {
                // A 50-character reply with this prefix holds longitude at 14–21 and latitude at
                // 22–29 as floats. Sunrise and sunset are two-digit hour and minute pairs, so
                // "0630" at 30–33 is shown as "06:30".
                if (str.Substring(0, 4) == "4C81")
                {
                    TbLongitude.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(str.Substring(14, 8)), 0).ToString();
                    TbLatitude.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(str.Substring(22, 8)), 0).ToString();
                    TbsunriseTime.Text = str.Substring(30, 2) + ":" + str.Substring(32, 2);
                    TbSunsetTime.Text = str.Substring(34, 2) + ":" + str.Substring(36, 2);
                    HandyControl.Controls.Growl.SuccessGlobal("读取成功");
                }
            }
            //254输出联动读取
            if (str.Length == 100)
            {

                if (str.Substring(0, 4) == "4C85")
                {
                    // Only children that are outype controls are filled; other controls in
                    // mainContent are skipped.
                    foreach (Control control in mainContent.Children)
                    {
                        if (control is outype)
                        {
                            outype output = (outype)control;
                            // An output with Index n takes the two digits at offset 12 + 2n, so
                            // Index 3 reads characters 18–19. int.Parse reads them as decimal, not
                            // hex, so "02" selects item 2, while a digit such as "0A" throws and
                            // stops the loop partway.
                            output.type.SelectedIndex = int.Parse(str.Substring(12 + output.Index * 2, 2));
                        }
                    }
                    // Setting readall_flag marks that a read reply arrived. setall_flag suppresses
                    // the toast, so a bulk read does not raise one toast per section.
                    readall_flag = true;
                    if (!setall_flag)
                        HandyControl.Controls.Growl.SuccessGlobal("读取一对一联动设置成功");
                }
            }
            // The whole reply is handed to setdata once, whatever its length. The table branches
            // below pass each record to it again separately.
            setdata(str);
            if (str.Length == 20)
            {
                if (str.Substring(0, 4) == "4C8D")
                {
                    // The byte at characters 10–11 picks the timer mode. AA checks both close
                    // buttons, while 55, 56 and 57 each check one specific open mode plus
                    // RbOpenTime. Any other value leaves the buttons unchanged but still sets
                    // readall_flag.
                    if (str.Substring(10, 2) == "AA")
                    {
                        RbCloseTime.IsChecked = true;
                        RbCloseTime1.IsChecked = true;
                    }
                    else if (str.Substring(10, 2) == "55")
                    {
                        RbOpenDianTime.IsChecked = true;
                        RbOpenTime.IsChecked = true;
                    }
                    else if (str.Substring(10, 2) == "56")
                    {
                        RbOpenDuanTime.IsChecked = true;
                        RbOpenTime.IsChecked = true;
                    }
                    else if (str.Substring(10, 2) == "57")
                    {
                        RbOpenchixuTime.IsChecked = true;
                        RbOpenTime.IsChecked = true;
                    }
                    readall_flag = true;
                    if (!setall_flag)
                        HandyControl.Controls.Growl.SuccessGlobal("读取定时使能成功");
                }
            }
            if (str.Length == 30)
            {
                if (str.Substring(0, 4) == "4C8C")
                {
                    // Twelve digits from offset 12 are read as YYMMDDhhmmss and rebuilt as
                    // "20YY-MM-DD hh:mm:ss" for Convert.ToDateTime, so only years 2000–2099 can be
                    // shown.
                    string timeText = "20" + str.Substring(12, 2) + "-" + str.Substring(14, 2) + "-" + str.Substring(16, 2) + " " + str.Substring(18, 2) +
                       ":" + str.Substring(20, 2) + ":" + str.Substring(22, 2);
                    try
                    {
                        // useDevtimes chooses which picker receives the device time.
                        if (!useDevtimes)
                            datetimes.Value = System.Convert.ToDateTime(timeText);
                        else
                            Devtimes.Value = System.Convert.ToDateTime(timeText);
                        // Unlike the other read branches, setall_flag true gives the quiet toast
                        // here and false gives the modal box.
                        if (setall_flag)
                            HandyControl.Controls.Growl.SuccessGlobal("读取设备时间成功");
                        else
                        {
                            ZdfFlatUI.ZMessageBox.Show("读取定时成功！！！", "成功提示", ZdfFlatUI.EnumPromptType.Success);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A timestamp that does not parse resets both pickers to a fixed fallback,
                        // whichever one useDevtimes selects. The inner catch keeps this failure
                        // from ending the rest of Refleshall.
                        datetimes.Value = System.Convert.ToDateTime("1998-01-01 00:00:00");
                        Devtimes.Value = System.Convert.ToDateTime("1998-01-01 00:00:00");
                        if (setall_flag)
                            HandyControl.Controls.Growl.InfoGlobal("读取时间成功！！时间解析失败！！");
                        else
                        {

                            ZdfFlatUI.ZMessageBox.Show("时间解析出错！请确认硬件是否带此功能或同步电脑时钟后重试", "提示", ZdfFlatUI.EnumPromptType.Info);
                        }
                    }
                    // readall_flag is set on both the parsed and the fallback path.
                    readall_flag = true;
                }
            }
            // Either of these exact replies sets set_flag, which is read elsewhere.
            if (str == "313233343536" || str == "4F4B21")
            {
                set_flag = true;
            }
            // The 4C82 table comes in two sizes of 120-character records: 960 characters give 8
            // records and 1920 give 16, since the count is the length divided by 120.
            if (((str.Length == 960) || (str.Length == 1920)) && ((str.Substring(0, 4) == "4C82") || (str.Substring(0, 4) == "FFFF")))
            {
                Debug.WriteLine("进入读取联动===============》");

                readall_flag = true;
                for (int i = 0; i < (str.Length / 120); i++)
                {
                    setdata(str.Substring(i * 120, 120));
                }
            }

            if ((str.Length == 800) && ((str.Substring(0, 4) == "4D91") || (str.Substring(0, 4) == "FFFF")))
            {

                readall_flag = true;
                // Eight records of 100 characters exactly fill the 800-character reply.
                for (int i = 0; i < 8; i++)
                {
                    setdata(str.Substring(i * 100, 100));
                }
            }
            if ((str.Length == 800) && ((str.Substring(0, 4) == "4D9D") || (str.Substring(0, 4) == "FFFF")))
            {
                readall_flag = true;
                for (int i = 0; i < 8; i++)
                {
                    setdata(str.Substring(i * 100, 100));
                }
            }
            if ((str.Length == 1000) && ((str.Substring(0, 4) == "4D92") || (str.Substring(0, 4) == "FFFF")))
            {
                readall_flag = true;
                // Ten records of 100 fill the 1000-character reply.
                for (int i = 0; i < 10; i++)
                {
                    setdata(str.Substring(i * 100, 100));
                }
            }
            if ((str.Length == 960) && ((str.Substring(0, 4) == "4D9E") || (str.Substring(0, 4) == "FFFF")))
            {
                readall_flag = true;
                // Eight records of 120 fill 960 characters.
                for (int i = 0; i < 8; i++)
                {
                    setdata(str.Substring(i * 120, 120));
                }
            }
            if (((str.Length == 800) || (str.Length == 2000)) && ((str.Substring(0, 4) == "4C83") || (str.Substring(0, 4) == "FFFF")))
            {
                readall_flag = true;
                // 800 characters give 8 records of 100, and 2000 give 20.
                if (str.Length == 800)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        setdata(str.Substring(i * 100, 100));
                    }
                }
                if (str.Length == 2000)
                {
                    for (int i = 0; i < 20; i++)
                    {
                        setdata(str.Substring(i * 100, 100));
                    }
                }
            }
            if ((str.Length == 400) && ((str.Substring(0, 4) == "4C86") || (str.Substring(0, 4) == "FFFF")))
            {
                readall_flag = true;
                // Ten records of 40 fill the 400-character reply.
                for (int i = 0; i < 10; i++)
                {
                    setdata(str.Substring(i * 40, 40));
                }

            }
            // 1000 characters hold 12 whole records of 80.
            if ((str.Length == 1000) && ((str.Substring(0, 4) == "4C87") || (str.Substring(0, 4) == "FFFF")))
            {
                readall_flag = true;
                for (int i = 0; i < 12; i++)
                {
                    setdata(str.Substring(i * 80, 80));
                }
            }
            // Sixteen records of 40 use the first 640 of the 800 characters; the rest is not
            // passed to setdata.
            if ((str.Length == 800) && ((str.Substring(0, 4) == "4C8A") || (str.Substring(0, 4) == "FFFF")))
            {
                readall_flag = true;
                for (int i = 0; i < 16; i++)
                {
                    setdata(str.Substring(i * 40, 40));
                }
            }
            if ((str.Length == 800) && ((str.Substring(0, 4) == "4C89") || (str.Substring(0, 4) == "FFFF")))
            {
                // Ten records of 80 fill the 800 characters.
                readall_flag = true;
                for (int i = 0; i < 10; i++)
                {
                    setdata(str.Substring(i * 80, 80));
                }
                // The wrte control is hidden only after this table has been handed to setdata.
                wrte.Visibility = Visibility.Hidden;
            }
        }
        catch (Exception ex)
        {
        }
    }
}
