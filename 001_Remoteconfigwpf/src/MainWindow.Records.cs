/*
 * Decodes hex-text reply frames and copies their fields into the window's configuration controls.
 * The single method setdata picks a frame kind from the first four characters together with the
 * exact string length, then finds each row control whose displayed number equals the record index
 * in characters 8–9 and fills it. Some kinds are passed whole to a row control's setValue setter
 * or to ReTimeData. The others are split here at fixed character offsets, two hex characters per
 * byte. The shared setall_flag field hides the per-frame success toast while it is true.
 */
using HandyControl.Controls;
using Newtonsoft.Json;
using Remote_config_wpf.Utils;
using System;
using System.Runtime.ConstrainedExecution;
using System.Text;
using System.Windows.Controls;

namespace Remote_config_wpf
{
    public partial class MainWindow
    {
        /// <summary>
        /// 界面数据显示统一处理
        /// </summary>
        /// <param name="value">传递过来的数据</param>
        private void setdata(String value)
        {
            // 通用数据读取刷新
            if (value.Length == 160 && value.Substring(0, 4) == "4E75")  // 时钟控制器
            {
                // The whole 160-character frame goes to ReTimeData, which parses its own fields.
                // No offsets are read here and no toast is raised for this kind, whatever
                // setall_flag holds.
                ReTimeData(value);
            }
            // The 4D92, 4C83 and 4D94 kinds are also 100 characters long, so only the prefix tells
            // these frames apart.
            if (value.Length == 100 && value.Substring(0, 4) == "4D9D")
            {
                // The foreach casts every child of MnlTaskView to MnlTask, so the panel must hold
                // only that control type or the loop throws InvalidCastException. Later branches
                // that test with is skip foreign children instead.
                foreach (UserControls.MnlTask item in MnlTaskView.Children)
                {
                    string num = item.TbMunber.Text;
                    // The record index is the byte at characters 8–9, read as hex and compared as
                    // decimal text. "0A" becomes "10" and matches the row whose TbMunber reads 10.
                    // A row showing "010" never matches. The loop has no break, so every row
                    // showing that number receives the frame.
                    if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                    {
                        // setValue takes the full frame, and the control decodes its own fields
                        // from it. This branch reads nothing beyond the index.
                        item.setValue = value;
                    }
                }
                // When setall_flag is true the toast is skipped. Otherwise it appears even if no
                // row matched the index, because it sits outside the loop.
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // 180-character frames with this prefix go whole to the matching DJKDView rows in
            // StTJJC.
            if (value.Length == 180 && value.Substring(0, 4) == "4E71")  // 滴灌开始条件
            {
                foreach (UserControls.DJKDView item in StTJJC.Children)
                {
                    // This row type shows its number in a Label, so the text comes from
                    // Content.ToString() rather than from a TextBox's Text. Matching then works as
                    // in the branch above.
                    string num = item.LbMunber.Content.ToString();
                    if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                    {
                        item.setValue = value;
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // 80-character frames with this prefix go whole to the DJAutoRunView rows in StDJTJ.
            // They share their length with 4C87, 4C89 and 4C8E, but not their prefix.
            if (value.Length == 80 && value.Substring(0, 4) == "4E72")  // 滴灌结束条件
            {
                foreach (UserControls.DJAutoRunView item in StDJTJ.Children)
                {
                    // Rows are matched on TbMunber text against the decimal form of the byte at
                    // 8–9.
                    string num = item.TbMunber.Text;
                    if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                    {
                        item.setValue = value;
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // Same handling as the 4D9D branch, with the same length and a different prefix,
            // targeting JDQTask rows in JDQTaskView.
            if (value.Length == 100 && value.Substring(0, 4) == "4D92")  // 接点控制器任务
            {
                foreach (UserControls.JDQTask item in JDQTaskView.Children)
                {
                    string num = item.TbMunber.Text;
                    if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                    {
                        item.setValue = value;
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // 120-character frames with this prefix go to MnlSetLinkage rows. The 4C82 kind has
            // the same length and is decoded inline further down.
            if (value.Length == 120 && value.Substring(0, 4) == "4D9E")  // 手自动联动设置
            {
                foreach (UserControls.MnlSetLinkage item in MnlSetLinkView.Children)
                {
                    string num = item.TbMunber.Text;
                    if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                    {
                        item.setValue = value;
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // 40-character frames with this prefix go whole to MnlYunSuan rows in
            // AddYunSuanContent. 4C86, 4C8A and the longer 4D93 frames are also 40 characters
            // long.
            if (value.Length == 40 && value.Substring(0, 4) == "4C88")  // 自定义运算
            {
                foreach (UserControls.MnlYunSuan item in AddYunSuanContent.Children)
                {
                    string num = item.TbMunber.Text;
                    if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                    {
                        item.setValue = value;
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // Layout read below: enable flag at 6–7, record index at 8–9, an address byte at
            // 40–41, an entry count at 42–43, then entries of 32 characters (16 bytes) starting at
            // 44. In 560 characters at most 16 entries fit, since 44 + 16 × 32 = 556.
            if (value.Length == 560 && value.Substring(0, 4) == "4D9A")  // 变异点设置
            {
                foreach (UserControls.SetBianyi item in AddBianyiContent.Children)
                {
                    // Rows are matched on the LbXuhao label text. The byte is decoded inline here
                    // and not passed to a setValue setter.
                    string num = item.LbXuhao.Content.ToString();
                    if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                    {
                        // Only exactly "01" checks the box. "00" or any other byte clears it.
                        item.CbIsEnable.IsChecked = (value.Substring(6, 2) == "01") ? true : false;
                        // The address byte is shifted down by 11 to get a list position. "0C" (12)
                        // selects index 1 and "0B" (11) selects index 0.
                        item.CmbMnlAddr.SelectedIndex = Convert.ToInt32(value.Substring(40, 2), 16) - 11;
                        // count walks the WpContent children in order and also serves as the entry
                        // number within the frame.
                        int count = 0;
                        foreach (UserControls.ValueToChar item1 in item.WpContent.Children)
                        {
                            // The entry count byte is read again on each pass. With a count byte
                            // of "03", children 0, 1 and 2 take the slices starting at 44, 76 and
                            // 108, and every later child is reset.
                            if (count < Convert.ToInt32(value.Substring(42, 2), 16))
                            {
                                // getValue is assigned one 32-character entry, and the ValueToChar
                                // control decodes that slice itself.
                                item1.getValue = value.Substring(count * 32 + 44, 32);
                            }
                            else  //无数据的话默认设置
                            {
                                // Children past the entry count are set to unchecked, value "1"
                                // and empty text, so values left over from an earlier read are
                                // overwritten.
                                item1.CbIsEnable.IsChecked = false;
                                item1.TbValue.Text = "1";
                                item1.TbChar.Text = "";
                            }
                            count++;
                        }

                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // Fixed offsets: enable 6–7, index 8–9, linkage type 10–11, then three condition
            // groups. Each group holds a type byte, an address byte, a comparison byte and a
            // 4-byte float, and the groups start at 12, 26 and 40. After them come eight
            // 8-character action slots from 56 to 119 and a schedule block from 120.
            if (value.Length == 140 && value.Substring(0, 4) == "4D91")  //镜防控制器联动设置
            {
                // Children are tested with is, so controls of other types in Setcondition are
                // skipped instead of causing a cast failure.
                foreach (Control item in Setcondition.Children)
                {
                    if (item is setCondition)
                    {
                        setCondition item1 = (setCondition)item;
                        string num1 = item1.xuhao.Content.ToString();
                        // The row number comes from the xuhao label. "1F" (31) matches the row
                        // labelled 31.
                        if (num1 == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {

                            // The enable flag is checked only when the byte is exactly "01".
                            if (value.Substring(6, 2) == "01")
                            {
                                item1.cb_isenable.IsChecked = true;
                            }
                            else
                            {
                                item1.cb_isenable.IsChecked = false;
                            }
                            // "A1" at 10–11 selects index 1, and any other byte selects index 0.
                            item1.cmb_Linkagetype.SelectedIndex = value.Substring(10, 2) == "A1" ? 1 : 0;
                            // The type byte is the list index directly, so "02" selects index 2.
                            item1.cmb_type.SelectedIndex = Convert.ToInt32(value.Substring(12, 2), 16);
                            // Address bytes are 1-based: "01" selects the first entry, index 0,
                            // and "05" selects index 4.
                            item1.cmb_addr.SelectedIndex = Convert.ToInt32(value.Substring(14, 2), 16) - 1;

                            // The comparison byte is used as the index with no shift, so "00"
                            // selects the first comparison entry.
                            item1.cmb_condition.SelectedIndex = Convert.ToInt32(value.Substring(16, 2), 16);
                            // The 8 hex characters become 4 bytes, which BitConverter reads as an
                            // IEEE single in the machine's byte order, little-endian on x86. The
                            // device bytes must line up with that order after strToHexByte.
                            item1.tb_value.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(18, 8)), 0).ToString();
                            // The second condition group uses the first group's layout shifted by
                            // 14 characters: type 26–27, address 28–29, comparison 30–31, float
                            // 32–39.
                            item1.cmb_type1.SelectedIndex = Convert.ToInt32(value.Substring(26, 2), 16);
                            item1.cmb_addr1.SelectedIndex = Convert.ToInt32(value.Substring(28, 2), 16) - 1;
                            item1.cmb_condition1.SelectedIndex = Convert.ToInt32(value.Substring(30, 2), 16);
                            item1.tb_value1.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(32, 8)), 0).ToString();
                            // The third group is shifted by another 14 characters: type 40–41,
                            // address 42–43, comparison 44–45, float 46–53. Characters 54–55 are
                            // not read.
                            item1.cmb_type2.SelectedIndex = Convert.ToInt32(value.Substring(40, 2), 16);
                            item1.cmb_addr2.SelectedIndex = Convert.ToInt32(value.Substring(42, 2), 16) - 1;

                            item1.cmb_condition2.SelectedIndex = Convert.ToInt32(value.Substring(44, 2), 16);
                            item1.tb_value2.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(46, 8)), 0).ToString();

                            // Each action slot is 8 characters: address byte, type byte, then a
                            // 16-bit time. A slot counts as set only when its address byte is
                            // non-zero and at most 99 decimal (0x63). "03020005" enables the slot
                            // with address index 2, type index 2 and time "5".
                            string hexstr = value.Substring(56, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                // Debug output only. Calls to Debug.WriteLine are removed from
                                // builds that lack the DEBUG symbol.
                                System.Diagnostics.Debug.WriteLine(hexstr);
                                item1.cb_actionenable1.IsChecked = true;
                                item1.cmb_actionaddr1.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype1.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                // The 16-bit time goes in as decimal text, so "012C" shows as 300
                                // and "0001" as 1.
                                item1.cmb_actiontime1.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                // A zero or out-of-range address byte, such as "00" or "64" (100),
                                // resets the slot: unchecked, first address, first type, time "1".
                                item1.cb_actionenable1.IsChecked = false;
                                item1.cmb_actionaddr1.SelectedIndex = 0;
                                item1.cmb_actiontype1.SelectedIndex = 0;
                                item1.cmb_actiontime1.Text = "1";
                            }

                            // The second slot sits 8 characters after the first, at 64–71, and is
                            // decoded the same way into the controls numbered 2.
                            hexstr = value.Substring(64, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable2.IsChecked = true;
                                item1.cmb_actionaddr2.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype2.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime2.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable2.IsChecked = false;
                                item1.cmb_actionaddr2.SelectedIndex = 0;
                                item1.cmb_actiontype2.SelectedIndex = 0;
                                item1.cmb_actiontime2.Text = "1";
                            }

                            // The third slot is at 72–79. Slots are independent, so an unset slot
                            // between set ones only resets its own controls.
                            hexstr = value.Substring(72, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable3.IsChecked = true;
                                item1.cmb_actionaddr3.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype3.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime3.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable3.IsChecked = false;
                                item1.cmb_actionaddr3.SelectedIndex = 0;
                                item1.cmb_actiontype3.SelectedIndex = 0;
                                item1.cmb_actiontime3.Text = "1";
                            }

                            // The fourth slot is at 80–87.
                            hexstr = value.Substring(80, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable4.IsChecked = true;
                                item1.cmb_actionaddr4.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype4.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime4.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable4.IsChecked = false;
                                item1.cmb_actionaddr4.SelectedIndex = 0;
                                item1.cmb_actiontype4.SelectedIndex = 0;
                                item1.cmb_actiontime4.Text = "1";
                            }

                            // The fifth slot is at 88–95.
                            hexstr = value.Substring(88, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable5.IsChecked = true;
                                item1.cmb_actionaddr5.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype5.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime5.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable5.IsChecked = false;
                                item1.cmb_actionaddr5.SelectedIndex = 0;
                                item1.cmb_actiontype5.SelectedIndex = 0;
                                item1.cmb_actiontime5.Text = "1";
                            }

                            // The sixth slot is at 96–103.
                            hexstr = value.Substring(96, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable6.IsChecked = true;
                                item1.cmb_actionaddr6.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype6.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime6.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable6.IsChecked = false;
                                item1.cmb_actionaddr6.SelectedIndex = 0;
                                item1.cmb_actiontype6.SelectedIndex = 0;
                                item1.cmb_actiontime6.Text = "1";
                            }

                            // The seventh slot is at 104–111.
                            hexstr = value.Substring(104, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable7.IsChecked = true;
                                item1.cmb_actionaddr7.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype7.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime7.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable7.IsChecked = false;
                                item1.cmb_actionaddr7.SelectedIndex = 0;
                                item1.cmb_actiontype7.SelectedIndex = 0;
                                item1.cmb_actiontime7.Text = "1";
                            }

                            // The eighth and last slot is at 112–119, just before the schedule
                            // block at 120.
                            hexstr = value.Substring(112, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable8.IsChecked = true;
                                item1.cmb_actionaddr8.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype8.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime8.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable8.IsChecked = false;
                                item1.cmb_actionaddr8.SelectedIndex = 0;
                                item1.cmb_actiontype8.SelectedIndex = 0;
                                item1.cmb_actiontime8.Text = "1";
                            }
                            // Schedule block: enable at 120–121 (exactly "01" checks it), month
                            // 122–123, day 124–125, start hour and minute 126–129, end hour and
                            // minute 130–133.
                            item1.CbTimeEnable.IsChecked = value.Substring(120, 2) == "01" ? true : false;
                            // The month is parsed as decimal digits, not hex. "12" selects index
                            // 11, "01" selects index 0, and "EE" selects index 12.
                            item1.CmbMonth.SelectedIndex = value.Substring(122, 2) == "EE" ? 12 : int.Parse(value.Substring(122, 2)) - 1;
                            // The day has three encodings. "EE" gives index 31. A first character
                            // "F" gives 31 plus the second digit, so "F3" gives 34. Otherwise the
                            // pair is read as decimal, so "15" gives 14.
                            if (value.Substring(124, 2) == "EE")
                            {
                                item1.CmbDay.SelectedIndex = 31;
                            }
                            else if (value.Substring(124, 1) == "F")
                            {
                                // Only the second character is parsed here, so "F1" selects 32 and
                                // "F9" selects 40.
                                item1.CmbDay.SelectedIndex = 31 + int.Parse(value.Substring(125, 1));
                            }
                            else if (int.Parse(value.Substring(124, 2)) <= 31)
                            {
                                item1.CmbDay.SelectedIndex = int.Parse(value.Substring(124, 2)) - 1;
                            }
                            // The time pickers are only rewritten when both already hold a time.
                            // If either is empty, this frame's times are not applied.
                            if (item1.TbStartTime.SelectedTime != null && item1.TbEndTime.SelectedTime != null)
                            {
                                try
                                {
                                    // Hour and minute are spliced into a fixed date string and
                                    // parsed by Convert.ToDateTime under the current culture, so
                                    // only the time of day comes from the frame. If parsing fails,
                                    // the empty catch swallows the error. A failed start time also
                                    // means the end time is not tried, and both pickers keep their
                                    // earlier values.
                                    item1.TbStartTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + value.Substring(126, 2) + ":" + value.Substring(128, 2) + ":00");
                                    item1.TbEndTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + value.Substring(130, 2) + ":" + value.Substring(132, 2) + ":00");
                                }
                                catch (Exception e)
                                {
                                }
                            }
                        }
                    }
                }
            }
            // Fixed offsets: enable 6–7, index 8–9, linkage type 18–19, one condition group at
            // 20–33 (type, address, comparison, float), eight action slots from 36 to 99, and a
            // schedule block from 100. Characters 10–17 and 34–35 are not read.
            if (value.Length == 120 && value.Substring(0, 4) == "4C82")  //控制器联动设置
            {
                // Children of setlinkage_view are filtered with is, so only set_linkage rows are
                // examined.
                foreach (Control item in setlinkage_view.Children)
                {
                    if (item is set_linkage)
                    {
                        set_linkage item1 = (set_linkage)item;

                        string num1 = item1.xuhao.Content.ToString();
                        if (num1 == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            // Debug-only trace, written each time a row matches.
                            System.Diagnostics.Debug.WriteLine("进入解析联动===============》");
                            if (value.Substring(6, 2) == "01")
                            {
                                item1.cb_isenable.IsChecked = true;
                            }
                            else
                            {
                                item1.cb_isenable.IsChecked = false;
                            }
                            // As in the 4D91 branch, "A1" selects index 1 and anything else
                            // selects 0, but here the byte is read from 18–19.
                            item1.cmb_Linkagetype.SelectedIndex = value.Substring(18, 2) == "A1" ? 1 : 0;
                            // Unlike the 4D91 branch, this type byte is 1-based: "01" selects
                            // index 0 and "03" selects index 2.
                            item1.cmb_type.SelectedIndex = Convert.ToInt32(value.Substring(20, 2), 16) - 1;
                            item1.cmb_addr.SelectedIndex = Convert.ToInt32(value.Substring(22, 2), 16) - 1;

                            // The comparison byte is still used directly as the index.
                            item1.cmb_condition.SelectedIndex = Convert.ToInt32(value.Substring(24, 2), 16);
                            // A 4-byte float at 26–33 is shown as text, converted the same way as
                            // the floats in the 4D91 branch.
                            item1.tb_value.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(26, 8)), 0).ToString();

                            // Action slots start at 36 and use the 8-character address, type, time
                            // layout with the non-zero and at most 99 test. "0A01003C" enables
                            // address index 9, type index 1 and time 60.
                            string hexstr = value.Substring(36, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                System.Diagnostics.Debug.WriteLine(hexstr);
                                item1.cb_actionenable1.IsChecked = true;
                                item1.cmb_actionaddr1.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype1.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime1.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable1.IsChecked = false;
                                item1.cmb_actionaddr1.SelectedIndex = 0;
                                item1.cmb_actiontype1.SelectedIndex = 0;
                                item1.cmb_actiontime1.Text = "1";
                            }

                            // The second slot is at 44–51.
                            hexstr = value.Substring(44, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable2.IsChecked = true;
                                item1.cmb_actionaddr2.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype2.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime2.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable2.IsChecked = false;
                                item1.cmb_actionaddr2.SelectedIndex = 0;
                                item1.cmb_actiontype2.SelectedIndex = 0;
                                item1.cmb_actiontime2.Text = "1";
                            }

                            // The third slot is at 52–59.
                            hexstr = value.Substring(52, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable3.IsChecked = true;
                                item1.cmb_actionaddr3.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype3.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime3.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable3.IsChecked = false;
                                item1.cmb_actionaddr3.SelectedIndex = 0;
                                item1.cmb_actiontype3.SelectedIndex = 0;
                                item1.cmb_actiontime3.Text = "1";
                            }

                            // The fourth slot is at 60–67.
                            hexstr = value.Substring(60, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable4.IsChecked = true;
                                item1.cmb_actionaddr4.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype4.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime4.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable4.IsChecked = false;
                                item1.cmb_actionaddr4.SelectedIndex = 0;
                                item1.cmb_actiontype4.SelectedIndex = 0;
                                item1.cmb_actiontime4.Text = "1";
                            }

                            // The fifth slot is at 68–75.
                            hexstr = value.Substring(68, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable5.IsChecked = true;
                                item1.cmb_actionaddr5.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype5.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime5.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable5.IsChecked = false;
                                item1.cmb_actionaddr5.SelectedIndex = 0;
                                item1.cmb_actiontype5.SelectedIndex = 0;
                                item1.cmb_actiontime5.Text = "1";
                            }

                            // The sixth slot is at 76–83.
                            hexstr = value.Substring(76, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable6.IsChecked = true;
                                item1.cmb_actionaddr6.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype6.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime6.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable6.IsChecked = false;
                                item1.cmb_actionaddr6.SelectedIndex = 0;
                                item1.cmb_actiontype6.SelectedIndex = 0;
                                item1.cmb_actiontime6.Text = "1";
                            }

                            // The seventh slot is at 84–91.
                            hexstr = value.Substring(84, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable7.IsChecked = true;
                                item1.cmb_actionaddr7.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype7.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime7.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable7.IsChecked = false;
                                item1.cmb_actionaddr7.SelectedIndex = 0;
                                item1.cmb_actiontype7.SelectedIndex = 0;
                                item1.cmb_actiontime7.Text = "1";
                            }

                            // The eighth slot is at 92–99, which ends where the schedule block
                            // begins.
                            hexstr = value.Substring(92, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable8.IsChecked = true;
                                item1.cmb_actionaddr8.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype8.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime8.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable8.IsChecked = false;
                                item1.cmb_actionaddr8.SelectedIndex = 0;
                                item1.cmb_actiontype8.SelectedIndex = 0;
                                item1.cmb_actiontime8.Text = "1";
                            }
                            // Schedule block shifted 20 characters earlier than in the 4D91
                            // branch: enable 100–101, month 102–103, day 104–105, start 106–109,
                            // end 110–113.
                            item1.CbTimeEnable.IsChecked = value.Substring(100, 2) == "01" ? true : false;
                            // The month is read as decimal: "07" gives index 6, and "EE" gives 12.
                            item1.CmbMonth.SelectedIndex = value.Substring(102, 2) == "EE" ? 12 : int.Parse(value.Substring(102, 2)) - 1;
                            // Same day rules as above at 104–105: "EE" gives 31, "F2" gives 33,
                            // "09" gives 8, and decimal values above 31 are left as they were.
                            if (value.Substring(104, 2) == "EE")
                            {
                                item1.CmbDay.SelectedIndex = 31;
                            }
                            else if (value.Substring(104, 1) == "F")
                            {
                                item1.CmbDay.SelectedIndex = 31 + int.Parse(value.Substring(105, 1));
                            }
                            else if (int.Parse(value.Substring(104, 2)) <= 31)
                            {
                                item1.CmbDay.SelectedIndex = int.Parse(value.Substring(104, 2)) - 1;
                            }
                            // As in the 4D91 branch, times are applied only when both pickers
                            // already hold a value, and parse errors are swallowed.
                            if (item1.TbStartTime.SelectedTime != null && item1.TbEndTime.SelectedTime != null)
                            {
                                try
                                {
                                    item1.TbStartTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + value.Substring(106, 2) + ":" + value.Substring(108, 2) + ":00");
                                    item1.TbEndTime.SelectedTime = Convert.ToDateTime("2022-06-01 " + value.Substring(110, 2) + ":" + value.Substring(112, 2) + ":00");
                                }
                                catch (Exception e)
                                {
                                }
                            }
                        }
                    }
                }
                // This kind uses its own toast text, still suppressed while setall_flag is true.
                if (!setall_flag)
                    Growl.SuccessGlobal("读取联动设置成功");
            }

            // Fixed offsets: enable 6–7, index 8–9, month 24–25, day 26–27, hour 28–29, minute
            // 30–31, then eight action slots from 36 to 99. Characters 10–23 and 32–35 are not
            // read.
            if (value.Length == 100 && value.Substring(0, 4) == "4C83")  //控制器定时设置
            {
                foreach (Control item in settime_view.Children)
                {
                    if (item is set_time)
                    {
                        set_time item1 = (set_time)item;

                        string num1 = item1.xuhao.Content.ToString();
                        if (num1 == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            // Exactly "01" checks cb_enable, and any other byte clears it.
                            if (value.Substring(6, 2) == "01")
                            {
                                item1.cb_enable.IsChecked = true;
                            }
                            else
                            {
                                item1.cb_enable.IsChecked = false;
                            }
                            // "EE" selects index 12. Decimal months up to 12 select month minus
                            // one, so "08" selects 7. Larger decimal values leave the selection
                            // unchanged.
                            if (value.Substring(24, 2) == "EE")
                            {
                                item1.cmb_month.SelectedIndex = 12;
                            }
                            else if (Int32.Parse(value.Substring(24, 2)) <= 12)
                            {
                                item1.cmb_month.SelectedIndex = Int32.Parse(value.Substring(24, 2)) - 1;
                            }

                            // "EE" gives index 31, and "F1" to "F9" give 32 to 40, the same as 31
                            // plus the digit. Decimal days up to 31 give day minus one, so "20"
                            // gives 19.
                            if (value.Substring(26, 2) == "EE")
                            {
                                item1.cmb_day.SelectedIndex = 31;
                            }
                            else if (value.Substring(26, 2) == "F1")
                            {
                                item1.cmb_day.SelectedIndex = 32;
                            }
                            else if (value.Substring(26, 2) == "F2")
                            {
                                item1.cmb_day.SelectedIndex = 33;
                            }
                            else if (value.Substring(26, 2) == "F3")
                            {
                                item1.cmb_day.SelectedIndex = 34;
                            }
                            else if (value.Substring(26, 2) == "F4")
                            {
                                item1.cmb_day.SelectedIndex = 35;
                            }
                            else if (value.Substring(26, 2) == "F5")
                            {
                                item1.cmb_day.SelectedIndex = 36;
                            }
                            else if (value.Substring(26, 2) == "F6")
                            {
                                item1.cmb_day.SelectedIndex = 37;
                            }
                            else if (value.Substring(26, 2) == "F7")
                            {
                                item1.cmb_day.SelectedIndex = 38;
                            }
                            else if (value.Substring(26, 2) == "F8")
                            {
                                item1.cmb_day.SelectedIndex = 39;
                            }
                            else if (value.Substring(26, 2) == "F9")
                            {
                                item1.cmb_day.SelectedIndex = 40;
                            }
                            else if (Int32.Parse(value.Substring(26, 2)) <= 31)
                            {
                                item1.cmb_day.SelectedIndex = Int32.Parse(value.Substring(26, 2)) - 1;
                            }

                            // "EE" selects index 24. A decimal hour below 24 is used as the index
                            // itself, so "07" selects 7, and "24" or above leaves the selection
                            // unchanged.
                            if (value.Substring(28, 2) == "EE")
                            {
                                item1.cmb_time.SelectedIndex = 24;
                            }
                            else if (Int32.Parse(value.Substring(28, 2)) < 24)
                            {
                                item1.cmb_time.SelectedIndex = Int32.Parse(value.Substring(28, 2));
                            }

                            // "EE" selects index 60. A decimal minute below 60 is the index
                            // itself, so "30" selects 30.
                            if (value.Substring(30, 2) == "EE")
                            {
                                item1.cmb_minute.SelectedIndex = 60;
                            }
                            else if (Int32.Parse(value.Substring(30, 2)) < 60)
                            {
                                item1.cmb_minute.SelectedIndex = Int32.Parse(value.Substring(30, 2));
                            }

                            // The eight action slots use the 8-character layout and occupy 36–99,
                            // the same positions as in the 4C82 branch.
                            string hexstr = value.Substring(36, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable1.IsChecked = true;
                                item1.cmb_actionaddr1.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype1.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime1.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable1.IsChecked = false;
                                item1.cmb_actionaddr1.SelectedIndex = 0;
                                item1.cmb_actiontype1.SelectedIndex = 0;
                                item1.cmb_actiontime1.Text = "1";
                            }

                            // The second slot is at 44–51.
                            hexstr = value.Substring(44, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable2.IsChecked = true;
                                item1.cmb_actionaddr2.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype2.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime2.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable2.IsChecked = false;
                                item1.cmb_actionaddr2.SelectedIndex = 0;
                                item1.cmb_actiontype2.SelectedIndex = 0;
                                item1.cmb_actiontime2.Text = "1";
                            }

                            // The third slot is at 52–59.
                            hexstr = value.Substring(52, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable3.IsChecked = true;
                                item1.cmb_actionaddr3.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype3.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime3.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable3.IsChecked = false;
                                item1.cmb_actionaddr3.SelectedIndex = 0;
                                item1.cmb_actiontype3.SelectedIndex = 0;
                                item1.cmb_actiontime3.Text = "1";
                            }

                            // The fourth slot is at 60–67.
                            hexstr = value.Substring(60, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable4.IsChecked = true;
                                item1.cmb_actionaddr4.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype4.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime4.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable4.IsChecked = false;
                                item1.cmb_actionaddr4.SelectedIndex = 0;
                                item1.cmb_actiontype4.SelectedIndex = 0;
                                item1.cmb_actiontime4.Text = "1";
                            }

                            // The fifth slot is at 68–75.
                            hexstr = value.Substring(68, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable5.IsChecked = true;
                                item1.cmb_actionaddr5.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype5.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime5.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable5.IsChecked = false;
                                item1.cmb_actionaddr5.SelectedIndex = 0;
                                item1.cmb_actiontype5.SelectedIndex = 0;
                                item1.cmb_actiontime5.Text = "1";
                            }

                            // The sixth slot is at 76–83.
                            hexstr = value.Substring(76, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable6.IsChecked = true;
                                item1.cmb_actionaddr6.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype6.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime6.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable6.IsChecked = false;
                                item1.cmb_actionaddr6.SelectedIndex = 0;
                                item1.cmb_actiontype6.SelectedIndex = 0;
                                item1.cmb_actiontime6.Text = "1";
                            }

                            // The seventh slot is at 84–91.
                            hexstr = value.Substring(84, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable7.IsChecked = true;
                                item1.cmb_actionaddr7.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype7.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime7.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable7.IsChecked = false;
                                item1.cmb_actionaddr7.SelectedIndex = 0;
                                item1.cmb_actiontype7.SelectedIndex = 0;
                                item1.cmb_actiontime7.Text = "1";
                            }

                            // The eighth slot is at 92–99, the last characters the branch reads
                            // from the 100-character frame.
                            hexstr = value.Substring(92, 8);
                            if (hexstr.Substring(0, 2) != "00" && Convert.ToInt32(hexstr.Substring(0, 2), 16) <= 99)
                            {
                                item1.cb_actionenable8.IsChecked = true;
                                item1.cmb_actionaddr8.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.cmb_actiontype8.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.cmb_actiontime8.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.cb_actionenable8.IsChecked = false;
                                item1.cmb_actionaddr8.SelectedIndex = 0;
                                item1.cmb_actiontype8.SelectedIndex = 0;
                                item1.cmb_actiontime8.Text = "1";
                            }
                        }
                    }
                }
                // Toast text specific to this kind, shown only while setall_flag is false.
                if (!setall_flag)
                    Growl.SuccessGlobal("读取离线定时设置成功");
            }

            // Fixed offsets: enable 6–7, index 8–9, type 10–11, address 12–13, start float 14–21,
            // end float 22–29, a 4-character code at 30–33, offset 34–37. Rows in both
            // setrange_view and setOutrange_view with a matching number are filled from this one
            // frame.
            if (value.Length == 40 && value.Substring(0, 4) == "4C86")  //设置量程
            {
                foreach (Control item in setrange_view.Children)
                {
                    if (item is set_range)
                    {
                        set_range item1 = (set_range)item;

                        string num1 = item1.xuhao.Content.ToString();
                        if (num1 == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                item1.cb_enable.IsChecked = true;
                            }
                            else
                            {
                                item1.cb_enable.IsChecked = false;
                            }
                            // "01" selects index 0 and "02" selects index 1. Any other byte leaves
                            // cmb_type unchanged.
                            if (value.Substring(10, 2) == "01")
                            {
                                item1.cmb_type.SelectedIndex = 0;
                            }
                            else if (value.Substring(10, 2) == "02")
                            {
                                item1.cmb_type.SelectedIndex = 1;
                            }
                            // The address byte is 1-based: "03" selects index 2.
                            item1.cmb_addr.SelectedIndex = Convert.ToInt32(value.Substring(12, 2), 16) - 1;

                            // Start and end floats are read from two consecutive 8-character
                            // fields and shown as text.
                            item1.tb_startvalue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(14, 8)), 0).ToString();
                            item1.tb_endvalue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(22, 8)), 0).ToString();

                            // The code "000A" selects index 1 and "0064" selects index 2. Anything
                            // else, including "0001", selects index 0.
                            if (value.Substring(30, 4) == "000A")
                            {
                                item1.cmb_beizhi.SelectedIndex = 1;
                            }
                            else if (value.Substring(30, 4) == "0064")
                            {
                                item1.cmb_beizhi.SelectedIndex = 2;
                            }
                            else
                            {
                                item1.cmb_beizhi.SelectedIndex = 0;
                            }
                            // The offset is a signed 16-bit value in hundredths, so "FC18" is
                            // -1000 and shows as -10, and "0064" is 100 and shows as 1.
                            item1.tb_pianyi.Text = ((Convert.ToInt16(value.Substring(34, 4), 16)) / 100.0).ToString();
                        }
                    }
                }

                // The second loop fills set_Outrange rows from the same frame with the same
                // offsets, except that the field at 34–37 is not read.
                foreach (Control item in setOutrange_view.Children)
                {
                    if (item is set_Outrange)
                    {
                        set_Outrange item1 = (set_Outrange)item;

                        string num1 = item1.xuhao.Content.ToString();
                        if (num1 == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                item1.cb_enable.IsChecked = true;
                            }
                            else
                            {
                                item1.cb_enable.IsChecked = false;
                            }
                            // Same type mapping as above: "01" gives 0, "02" gives 1, and other
                            // bytes leave the choice unchanged.
                            if (value.Substring(10, 2) == "01")
                            {
                                item1.cmb_type.SelectedIndex = 0;
                            }
                            else if (value.Substring(10, 2) == "02")
                            {
                                item1.cmb_type.SelectedIndex = 1;
                            }
                            // The 1-based address byte is shared with the set_range row of the
                            // same number, because both read characters 12–13.
                            item1.cmb_addr.SelectedIndex = Convert.ToInt32(value.Substring(12, 2), 16) - 1;

                            item1.tb_startvalue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(14, 8)), 0).ToString();
                            item1.tb_endvalue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(22, 8)), 0).ToString();

                            // The code at 30–33 uses the same three-way mapping as for set_range.
                            if (value.Substring(30, 4) == "000A")
                            {
                                item1.cmb_beizhi.SelectedIndex = 1;
                            }
                            else if (value.Substring(30, 4) == "0064")
                            {
                                item1.cmb_beizhi.SelectedIndex = 2;
                            }
                            else
                            {
                                item1.cmb_beizhi.SelectedIndex = 0;
                            }
                        }
                    }
                }
                // A single toast covers both panels, raised after both loops finish.
                if (!setall_flag)
                    Growl.SuccessGlobal("读取量程设置成功");
            }

            // Fixed offsets: enable 6–7, index 8–9, name 10–39, port 40–41, device address 42–43,
            // code 44–45, start address 46–49, type 50–51, a 16-bit value 52–55, float 56–63,
            // address 64–65, bit 66–67, init text length 68–69, init text from 70.
            if (value.Length == 80 && value.Substring(0, 4) == "4C87")  //设置集控器扩展模块
            {
                foreach (Control item in addmnl_view.Children)
                {
                    if (item is add_485mnl)
                    {
                        add_485mnl item1 = (add_485mnl)item;

                        string num1 = item1.xuhao.Content.ToString();
                        if (num1 == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                item1.cb_enable.IsChecked = true;
                            }
                            else
                            {
                                item1.cb_enable.IsChecked = false;
                            }
                            // The 30 hex characters give 15 bytes. They are decoded as UTF-8 and
                            // every NUL character is removed, so a short name padded with 00 bytes
                            // shows without the padding.
                            item1.tb_name.Text = Encoding.GetEncoding("UTF-8").GetString(Utils.Utils.strToHexByte(value.Substring(10, 30))).Replace("\0", "");
                            // The port byte is 1-based: "02" selects index 1.
                            item1.cmb_485.SelectedIndex = Convert.ToInt32(value.Substring(40, 2), 16) - 1;
                            // The device address is shown as decimal text: "10" shows as 16.
                            item1.tb_485addr.Text = Convert.ToInt32(value.Substring(42, 2), 16).ToString();
                            // The code byte is shifted down by 3: "03" selects 0, "04" selects 1
                            // and "06" selects 3.
                            item1.cmb_code.SelectedIndex = Convert.ToInt32(value.Substring(44, 2), 16) - 3;
                            // The start address is copied as its raw 4 hex characters with no
                            // conversion, so "0100" shows as "0100", not 256.
                            item1.tb_startaddr.Text = value.Substring(46, 4);
                            // The type byte is 1-based.
                            item1.cmb_type.SelectedIndex = Convert.ToInt32(value.Substring(50, 2), 16) - 1;
                            // The 16-bit value is divided by ten: "0064" (100) shows as 10 and
                            // "0005" shows as 0.5.
                            item1.tb_value.Text = ((Convert.ToInt32(value.Substring(52, 4), 16)) / 10.0).ToString();
                            item1.tb_startvalue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(56, 8)), 0).ToString();
                            // Debug-only output of the address byte before it is applied.
                            System.Diagnostics.Debug.WriteLine(value.Substring(64, 2));
                            // The address byte is 1-based: "01" selects index 0.
                            item1.cmb_addr.SelectedIndex = Convert.ToInt32(value.Substring(64, 2), 16) - 1;
                            // Only the low hex digit at character 67 is used, and only values 0 to
                            // 3 are applied. "02" selects index 2, while "05" or "0A" leave the
                            // selection unchanged.
                            if (Convert.ToInt32(value.Substring(67, 1), 16) < 4)
                                item1.cmb_bit.SelectedIndex = Convert.ToInt32(value.Substring(67, 1), 16);
                            // The byte at 68–69 gives a byte count n, and the 2n characters from
                            // 70 are decoded as GB2312 text. The frame ends at 80, so n can be at
                            // most 5. "03" reads characters 70–75.
                            item1.tb_init.Text = Encoding.GetEncoding("GB2312").GetString(Utils.Utils.strToHexByte(value.Substring(70, 2 * Convert.ToInt32(value.Substring(68, 2), 16))));
                        }
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // Fixed offsets: enable 6–7, index 8–9, name 10–39, address 40–41, port 42–43, data
            // length 44–45, data from 46.
            if (value.Length == 80 && value.Substring(0, 4) == "4C89")  //485扩展总控
            {
                foreach (Control item in addcontrol_view.Children)
                {
                    if (item is add_485control)
                    {
                        add_485control item1 = (add_485control)item;

                        string num1 = item1.xuhao.Content.ToString();
                        if (num1 == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                item1.cb_enable.IsChecked = true;
                            }
                            else
                            {
                                item1.cb_enable.IsChecked = false;
                            }
                            // The 15-byte name is decoded as UTF-8 with NUL padding removed, as in
                            // the 4C87 branch.
                            item1.tb_name.Text = Encoding.GetEncoding("UTF-8").GetString(Utils.Utils.strToHexByte(value.Substring(10, 30))).Replace("\0", "");

                            // Address bytes below 25 leave the selection unchanged. From 25 up
                            // they are shifted down by 25, so "1A" (26) selects index 1.
                            if (Convert.ToInt32(value.Substring(40, 2), 16) >= 25)
                            {
                                item1.cmb_addr.SelectedIndex = Convert.ToInt32(value.Substring(40, 2), 16) - 25;
                            }
                            // The port byte is 1-based.
                            item1.cmb_485.SelectedIndex = Convert.ToInt32(value.Substring(42, 2), 16) - 1;
                            // The data is shown as raw hex text. A length byte of "03" copies the
                            // 6 characters starting at 46. In an 80-character frame the length
                            // byte can be at most 17, since 46 + 34 = 80.
                            item1.tb_value.Text = value.Substring(46, Convert.ToInt32(value.Substring(44, 2), 16) * 2);
                        }
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // 160-character frames with this prefix go whole to the SetRangeTime rows, matched by
            // label text. The clock frame has the same length but a different prefix.
            if (value.Length == 160 && value.Substring(0, 4) == "4D9B")  // 时段控制器
            {
                foreach (UserControls.SetRangeTime item in AddRangeTimeContent.Children)
                {
                    string num = item.LbMunber.Content.ToString();
                    if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                    {
                        item.setValue = value;
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // Fixed offsets: enable 6–7, index 8–9, two signed bytes at 10–13, day 14–15, start
            // 16–19, end 20–23, type 24–25, action data 26–37, flag 38–39.
            if (value.Length == 40 && value.Substring(0, 4) == "4C8A")  //定时排液
            {
                foreach (Control item in addtimes_view.Children)
                {
                    if (item is set_times)
                    {
                        set_times item1 = (set_times)item;

                        string num1 = item1.xuhao.Content.ToString();
                        if (num1 == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                item1.cb_isenable.IsChecked = true;
                            }
                            else
                            {
                                item1.cb_isenable.IsChecked = false;
                            }

                            // Bytes above 128 are shown as a minus sign followed by the remainder
                            // in hex. "85" (133) becomes "-05", and "8C" (140) becomes "-0c"
                            // because Convert.ToString with base 16 emits lower case. Bytes of 128
                            // or less, including "80", are shown as their raw two characters.
                            if (Convert.ToInt32(value.Substring(10, 2), 16) > 128)
                                item1.Tbpanyi1.Text = "-" + Convert.ToString(Convert.ToInt32(value.Substring(10, 2), 16) - 128, 16).PadLeft(2, '0');
                            else
                                item1.Tbpanyi1.Text = value.Substring(10, 2);
                            // The second byte at 12–13 follows the same rule, so "81" shows as
                            // "-01" and "10" shows as "10".
                            if (Convert.ToInt32(value.Substring(12, 2), 16) > 128)
                                item1.Tbpanyi2.Text = "-" + Convert.ToString(Convert.ToInt32(value.Substring(12, 2), 16) - 128, 16).PadLeft(2, '0');
                            else
                                item1.Tbpanyi2.Text = value.Substring(12, 2);

                            // "EE" selects index 0 and "F1" to "F9" select 1 to 9. Any other byte,
                            // such as "05", leaves the selection unchanged.
                            if (value.Substring(14, 2) == "EE")
                            {
                                item1.cmb_day.SelectedIndex = 0;
                            }
                            else if (value.Substring(14, 2) == "F1")
                            {
                                item1.cmb_day.SelectedIndex = 1;
                            }
                            else if (value.Substring(14, 2) == "F2")
                            {
                                item1.cmb_day.SelectedIndex = 2;
                            }
                            else if (value.Substring(14, 2) == "F3")
                            {
                                item1.cmb_day.SelectedIndex = 3;
                            }
                            else if (value.Substring(14, 2) == "F4")
                            {
                                item1.cmb_day.SelectedIndex = 4;
                            }
                            else if (value.Substring(14, 2) == "F5")
                            {
                                item1.cmb_day.SelectedIndex = 5;
                            }
                            else if (value.Substring(14, 2) == "F6")
                            {
                                item1.cmb_day.SelectedIndex = 6;
                            }
                            else if (value.Substring(14, 2) == "F7")
                            {
                                item1.cmb_day.SelectedIndex = 7;
                            }
                            else if (value.Substring(14, 2) == "F8")
                            {
                                item1.cmb_day.SelectedIndex = 8;
                            }
                            else if (value.Substring(14, 2) == "F9")
                            {
                                item1.cmb_day.SelectedIndex = 9;
                            }

                            // "AAAA" at 16–19 checks cb_isenablesun and leaves start_time
                            // untouched. Any other value is read as hour and minute.
                            if (value.Substring(16, 4) == "AAAA")
                                item1.cb_isenablesun.IsChecked = true;
                            else
                            {
                                item1.cb_isenablesun.IsChecked = false;
                                // If the picker already holds a time, it is first set to the
                                // current time, so a failed parse below leaves the current time in
                                // place. An empty picker stays empty because the parse has the
                                // same guard.
                                if (item1.start_time.SelectedTime != null)
                                    item1.start_time.SelectedTime = DateTime.Now;
                                try
                                {
                                    if (item1.start_time.SelectedTime != null)
                                        item1.start_time.SelectedTime = Convert.ToDateTime("2022-06-01 " + value.Substring(16, 2) + ":" + value.Substring(18, 2) + ":00");
                                }
                                catch (Exception e)
                                {
                                    // Parse failures are only written to debug output, and the
                                    // remaining fields are still loaded.
                                    System.Diagnostics.Debug.WriteLine(e);
                                }
                            }
                            // The end time at 20–23 follows the same rules as the start time:
                            // "AAAA" checks cb_isenableend, otherwise hour and minute are parsed.
                            if (value.Substring(20, 4) == "AAAA")
                                item1.cb_isenableend.IsChecked = true;
                            else
                            {
                                item1.cb_isenableend.IsChecked = false;
                                if (item1.end_time.SelectedTime != null)
                                    item1.end_time.SelectedTime = DateTime.Now;
                                try
                                {
                                    if (item1.end_time.SelectedTime != null)
                                        item1.end_time.SelectedTime = Convert.ToDateTime("2022-06-01 " + value.Substring(20, 2) + ":" + value.Substring(22, 2) + ":00");
                                }
                                catch (Exception e)
                                {
                                    System.Diagnostics.Debug.WriteLine(e);
                                }
                            }
                            // "01" selects index 1 and "00" selects index 0. Other bytes leave
                            // cmb_type as it was.
                            if (value.Substring(24, 2) == "01")
                            {
                                item1.cmb_type.SelectedIndex = 1;
                            }
                            else if (value.Substring(24, 2) == "00")
                            {
                                item1.cmb_type.SelectedIndex = 0;
                            }

                            // The 12 characters at 26–37 go to setaction together with this row's
                            // contents panel. Nothing else in this branch reads that range.
                            setaction(value.Substring(26, 12), item1.contents);
                            // cb_huchi is set only for "01" or "00". Any other byte keeps its
                            // current state.
                            if (value.Substring(38, 2) == "01")
                            {
                                item1.cb_huchi.IsChecked = true;
                            }
                            else if (value.Substring(38, 2) == "00")
                            {
                                item1.cb_huchi.IsChecked = false;
                            }
                        }
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // Short 4D93 frames carry one setting each: the sub-code at 10–11 chooses the setting,
            // and its data starts at 12. Unlisted sub-codes change nothing, but the success toast
            // still appears.
            if (value.Length == 20 && value.Substring(0, 4) == "4D93")  //定时排液
            {
                // For sub-code "01", data "10" selects index 0 and "A1" selects index 1. Anything
                // else is ignored.
                if (value.Substring(10, 2) == "01")
                {
                    if (value.Substring(12, 2) == "10")
                        cmb_jizhiType.SelectedIndex = 0;
                    else if (value.Substring(12, 2) == "A1")
                        cmb_jizhiType.SelectedIndex = 1;
                }
                else if (value.Substring(10, 2) == "02")
                {
                    // For sub-code "02", data "20" selects 0, "A1" to "A4" select 1 to 4, and "A6"
                    // selects 5. "A5" is not listed and leaves the selection unchanged.
                    if (value.Substring(12, 2) == "20")
                        cmb_485Type.SelectedIndex = 0;
                    else if (value.Substring(12, 2) == "A1")
                        cmb_485Type.SelectedIndex = 1;
                    else if (value.Substring(12, 2) == "A2")
                        cmb_485Type.SelectedIndex = 2;
                    else if (value.Substring(12, 2) == "A3")
                        cmb_485Type.SelectedIndex = 3;
                    else if (value.Substring(12, 2) == "A4")
                        cmb_485Type.SelectedIndex = 4;
                    else if (value.Substring(12, 2) == "A6")
                        cmb_485Type.SelectedIndex = 5;
                }
                else if (value.Substring(10, 2) == "03")
                {
                    // Only the low hex digit at 13 is used: data "0A" shows address 10, and the
                    // digit at 12 is ignored, so "1A" also shows 10.
                    TbDevAddr.Text = Convert.ToInt32(value.Substring(13, 1), 16).ToString();
                }
                else if (value.Substring(10, 2) == "04")
                {
                    // The low digit is the index directly: data "02" selects index 2.
                    CmbAutomatic.SelectedIndex = Convert.ToInt32(value.Substring(13, 1), 16);
                }
                else if (value.Substring(10, 2) == "05")
                {
                    // For sub-code "05", data "20" selects 0 and "A1" to "A4" select 1 to 4.
                    if (value.Substring(12, 2) == "20")
                        cmb_485Type1.SelectedIndex = 0;
                    else if (value.Substring(12, 2) == "A1")
                        cmb_485Type1.SelectedIndex = 1;
                    else if (value.Substring(12, 2) == "A2")
                        cmb_485Type1.SelectedIndex = 2;
                    else if (value.Substring(12, 2) == "A3")
                        cmb_485Type1.SelectedIndex = 3;
                    else if (value.Substring(12, 2) == "A4")
                        cmb_485Type1.SelectedIndex = 4;
                }
                else if (value.Substring(10, 2) == "06")
                {
                    // For sub-code "06" there is no "20" entry: "A1" selects 0, and "A2" to "A6"
                    // select 1 to 5.
                    if (value.Substring(12, 2) == "A1")
                        cmb_485Type2.SelectedIndex = 0;
                    else if (value.Substring(12, 2) == "A2")
                        cmb_485Type2.SelectedIndex = 1;
                    else if (value.Substring(12, 2) == "A3")
                        cmb_485Type2.SelectedIndex = 2;
                    else if (value.Substring(12, 2) == "A4")
                        cmb_485Type2.SelectedIndex = 3;
                    else if (value.Substring(12, 2) == "A5")
                        cmb_485Type2.SelectedIndex = 4;
                    else if (value.Substring(12, 2) == "A6")
                        cmb_485Type2.SelectedIndex = 5;
                }
                else if (value.Substring(10, 2) == "07")
                {
                    // For sub-code "07", data "20" selects 0 and "A1" to "A4" select 1 to 4, the
                    // same mapping as sub-code "05".
                    if (value.Substring(12, 2) == "20")
                        cmb_232Type.SelectedIndex = 0;
                    else if (value.Substring(12, 2) == "A1")
                        cmb_232Type.SelectedIndex = 1;
                    else if (value.Substring(12, 2) == "A2")
                        cmb_232Type.SelectedIndex = 2;
                    else if (value.Substring(12, 2) == "A3")
                        cmb_232Type.SelectedIndex = 3;
                    else if (value.Substring(12, 2) == "A4")
                        cmb_232Type.SelectedIndex = 4;
                }
                else if (value.Substring(10, 2) == "08")
                {
                    // "55" selects index 0, and every other byte selects 1.
                    if (value.Substring(12, 2) == "55")
                        cmb_485LedEnable.SelectedIndex = 0;
                    else
                        cmb_485LedEnable.SelectedIndex = 1;
                }
                else if (value.Substring(10, 2) == "09")
                {
                    // The byte is shown as decimal text: "1E" shows as 30.
                    TbDevReadTime.Text = Convert.ToInt32(value.Substring(12, 2), 16).ToString();
                }
                else if (value.Substring(10, 2) == "0A")
                {
                    // Only "A1" checks the box. Any other byte clears it.
                    CbIsUpJdqStauts.IsChecked = (value.Substring(12, 2) == "A1" ? true : false);
                }
                else if (value.Substring(10, 2) == "0B")
                {
                    // Four settings are packed as the low digits of the bytes at 12, 14, 16 and
                    // 18, each 1-based. Data "03080101" gives indices 2, 7, 0 and 0.
                    cmb_485Btv1.SelectedIndex = Convert.ToInt32(value.Substring(13, 1), 16) - 1;
                    cmb_485DataBit1.SelectedIndex = Convert.ToInt32(value.Substring(15, 1), 16) - 1;
                    cmb_485StopBit1.SelectedIndex = Convert.ToInt32(value.Substring(17, 1), 16) - 1;
                    cmb_485CheckBit1.SelectedIndex = Convert.ToInt32(value.Substring(19, 1), 16) - 1;
                }
                else if (value.Substring(10, 2) == "0F")
                {
                    // Sub-code "0F" fills the second set of these four lists from the same digit
                    // positions.
                    cmb_485Btv2.SelectedIndex = Convert.ToInt32(value.Substring(13, 1), 16) - 1;
                    cmb_485DataBit2.SelectedIndex = Convert.ToInt32(value.Substring(15, 1), 16) - 1;
                    cmb_485StopBit2.SelectedIndex = Convert.ToInt32(value.Substring(17, 1), 16) - 1;
                    cmb_485CheckBit2.SelectedIndex = Convert.ToInt32(value.Substring(19, 1), 16) - 1;
                }
                else if (value.Substring(10, 2) == "0C")
                {
                    // Sub-code "0C" fills the third set the same way.
                    cmb_485Btv3.SelectedIndex = Convert.ToInt32(value.Substring(13, 1), 16) - 1;
                    cmb_485DataBit3.SelectedIndex = Convert.ToInt32(value.Substring(15, 1), 16) - 1;
                    cmb_485StopBit3.SelectedIndex = Convert.ToInt32(value.Substring(17, 1), 16) - 1;
                    cmb_485CheckBit3.SelectedIndex = Convert.ToInt32(value.Substring(19, 1), 16) - 1;
                }
                else if (value.Substring(10, 2) == "0D")
                {
                    // "A1" selects index 0 with one tip text. Every other byte selects index 1
                    // with the other text.
                    if (value.Substring(12, 2) == "A1")
                    {
                        CbIsAuto.SelectedIndex = 0;
                        TbKglTip.Text = "手自动由开关量切换";
                    }
                    else
                    {
                        CbIsAuto.SelectedIndex = 1;
                        TbKglTip.Text = "手自动由485A3B3切换";
                    }
                }
                else if (value.Substring(10, 2) == "0E")
                {
                    // A 16-bit value at 12–15 is shown as decimal text: "012C" shows as 300.
                    TbPidTime.Text = Convert.ToInt32(value.Substring(12, 4), 16).ToString();
                }
                // The toast is shown for every short 4D93 frame, whichever sub-code was handled.
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }


            // The 40-character form of the same prefix is decoded only for sub-code "11". Other
            // sub-codes change nothing, and this form never raises a toast.
            if (value.Length == 40 && value.Substring(0, 4) == "4D93")  //Lora设置
            {
                if (value.Substring(10, 2) == "11")
                {
                    // Bytes at 12–13 and 14–15 are shown as decimal text: "17" shows as 23.
                    Tb_LoraXindao.Text = Convert.ToInt32(value.Substring(12, 2), 16).ToString();
                    Tb_LoraMunber.Text = Convert.ToInt32(value.Substring(14, 2), 16).ToString();
                    // The byte at 16–17 maps "01", "02", "04" and "08" to indices 0 to 3. Other
                    // values leave the selection unchanged.
                    if (value.Substring(16, 2) == "01")
                        Cmb_LoraType.SelectedIndex = 0;
                    else if (value.Substring(16, 2) == "02")
                        Cmb_LoraType.SelectedIndex = 1;
                    else if (value.Substring(16, 2) == "04")
                        Cmb_LoraType.SelectedIndex = 2;
                    else if (value.Substring(16, 2) == "08")
                        Cmb_LoraType.SelectedIndex = 3;
                    // Exactly 1 selects index 1. Any other value, including 0, selects index 0.
                    if (Convert.ToInt32(value.Substring(18, 2), 16) == 1)
                        Cmb_LoraTobu.SelectedIndex = 1;
                    else
                        Cmb_LoraTobu.SelectedIndex = 0;
                    // The value is written to Text rather than SelectedIndex, so the decimal
                    // number appears as entered text: "05" shows "5".
                    Cmb_LoraTbMunber.Text = Convert.ToInt32(value.Substring(20, 2), 16).ToString();
                }
            }

            // Fixed offsets: a 16-bit time at 10–13, then one byte per checkbox starting at 14.
            if (value.Length == 100 && value.Substring(0, 4) == "4D94")  //锁屏设置
            {
                // The time is shown as decimal: "0258" shows as 600.
                TbLockTime.Text = Convert.ToInt32(value.Substring(10, 4), 16).ToString();
                int xh = 0;
                // Every child is cast to CheckBox. Checkbox k reads the byte at 14 + 2k: "AA"
                // checks it and anything else clears it. The frame holds bytes for at most 43
                // checkboxes, since 14 + 43 × 2 = 100.
                foreach (CheckBox item in WpLockContent.Children)
                {
                    if (value.Substring(14 + xh * 2, 2) == "AA")
                        item.IsChecked = true;
                    else
                        item.IsChecked = false;
                    xh++;
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }

            // Fixed offsets: enable 6–7, index 8–9, title 10–39, address 44–45, then 12-character
            // action slots from 48. In 240 characters at most 16 slots fit, since 48 + 16 × 12 =
            // 240.
            if (value.Length == 240 && value.Substring(0, 4) == "4D97")  //场景控制器
            {

                // This kind reports through notifiaction with the current time appended. It does
                // so before any row is matched and whatever setall_flag holds, and no Growl toast
                // is raised.
                notifiaction.AddNotifiaction(new ZdfFlatUI.NotifiactionModel()
                {
                    Title = "成功",
                    Content = "读取场景成功！！" + DateTime.Now.ToString(),
                    NotifiactionType = ZdfFlatUI.EnumPromptType.Success
                });

                // The foreach casts every child of AddScenceContent to AddSence.
                foreach (UserControls.AddSence item in AddScenceContent.Children)
                {
                    string num = item.LbXuhao.Content.ToString();
                    if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                    {
                        if (value.Substring(6, 2) == "01")
                        {
                            item.IsEnable.IsChecked = true;
                        }
                        else
                        {
                            item.IsEnable.IsChecked = false;
                        }
                        // The 15-byte title is decoded as UTF-8 with NUL padding removed.
                        item.TbTitle.Text = Encoding.GetEncoding("UTF-8").GetString(Utils.Utils.strToHexByte(value.Substring(10, 30))).Replace("\0", "");
                        // Only address bytes 35 to 40 are applied, becoming indices 0 to 5. "23"
                        // (35) selects index 0, and other values leave the selection as it was.
                        if (Convert.ToInt32(value.Substring(44, 2), 16) >= 35 && Convert.ToInt32(value.Substring(44, 2), 16) <= 40)
                            item.CmbAddr.SelectedIndex = Convert.ToInt32(value.Substring(44, 2), 16) - 35;
                        // count is shared across both action panels, so ActionContent2 continues
                        // where ActionContent1 stopped. With four actions in the first panel, the
                        // second panel starts at slot 4, character 96.
                        int count = 0;
                        foreach (UserControls.SenceAction item1 in item.ActionContent1.Children)
                        {
                            // Slot layout within the slice: address 0–1, type 2–3, delay time 4–7,
                            // second time 8–11. "010200050003" gives address index 0, type index
                            // 2, TbDelayActionTime "5" and TbJogyActionTime "3".
                            string hexstr = value.Substring(count * 12 + 48, 12);
                            if (hexstr != "000000000000")
                            {
                                item1.IsEnable.IsChecked = true;
                                item1.CmbAddr.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.CmbType.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.TbJogyActionTime.Text = Convert.ToInt32(hexstr.Substring(8, 4), 16).ToString();
                                item1.TbDelayActionTime.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                // An all-zero slot resets the action: unchecked, first address,
                                // first type, and both times "1".
                                item1.IsEnable.IsChecked = false;
                                item1.CmbAddr.SelectedIndex = 0;
                                item1.CmbType.SelectedIndex = 0;
                                item1.TbJogyActionTime.Text = "1";
                                item1.TbDelayActionTime.Text = "1";
                            }
                            count++;
                        }
                        foreach (UserControls.SenceAction item1 in item.ActionContent2.Children)
                        {
                            // The slot position comes from the shared count, so each
                            // ActionContent2 entry reads the slot after the last ActionContent1
                            // entry.
                            string hexstr = value.Substring(count * 12 + 48, 12);
                            if (hexstr != "000000000000")
                            {
                                item1.IsEnable.IsChecked = true;
                                item1.CmbAddr.SelectedIndex = Convert.ToInt32(hexstr.Substring(0, 2), 16) - 1;
                                item1.CmbType.SelectedIndex = Convert.ToInt32(hexstr.Substring(2, 2), 16);
                                item1.TbJogyActionTime.Text = Convert.ToInt32(hexstr.Substring(8, 4), 16).ToString();
                                item1.TbDelayActionTime.Text = Convert.ToInt32(hexstr.Substring(4, 4), 16).ToString();
                            }
                            else
                            {
                                item1.IsEnable.IsChecked = false;
                                item1.CmbAddr.SelectedIndex = 0;
                                item1.CmbType.SelectedIndex = 0;
                                item1.TbJogyActionTime.Text = "1";
                                item1.TbDelayActionTime.Text = "1";
                            }
                            count++;
                        }
                    }
                }
            }

            // Same layout as the 4C87 branch up to character 63, with these differences: the code
            // byte is mapped by value, the 16-bit value is not scaled, the address byte is shifted
            // by 11, and no bit field is read.
            if (value.Length == 80 && value.Substring(0, 4) == "4C8E")  //485扩展模块转换
            {
                foreach (Control item in set485Value.Children)
                {
                    if (item is Remote_config_wpf.UserControls.add485ValueView)
                    {
                        Remote_config_wpf.UserControls.add485ValueView item1 = (Remote_config_wpf.UserControls.add485ValueView)item;

                        string num1 = item1.xuhao.Content.ToString();
                        if (num1 == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            if (value.Substring(6, 2) == "01")
                            {
                                item1.cb_enable.IsChecked = true;
                            }
                            else
                            {
                                item1.cb_enable.IsChecked = false;
                            }
                            // The 15-byte name is decoded as UTF-8 with NUL padding removed.
                            item1.tb_name.Text = Encoding.GetEncoding("UTF-8").GetString(Utils.Utils.strToHexByte(value.Substring(10, 30))).Replace("\0", "");
                            item1.cmb_485.SelectedIndex = Convert.ToInt32(value.Substring(40, 2), 16) - 1;
                            item1.tb_485addr.Text = Convert.ToInt32(value.Substring(42, 2), 16).ToString();
                            // "06" selects 0 and "10" selects 1. Any other code leaves the
                            // selection unchanged.
                            if (value.Substring(44, 2) == "06")
                                item1.cmb_code.SelectedIndex = 0;
                            else if (value.Substring(44, 2) == "10")
                                item1.cmb_code.SelectedIndex = 1;
                            // The start address is shown as its raw 4 hex characters.
                            item1.tb_startaddr.Text = value.Substring(46, 4);
                            item1.cmb_type.SelectedIndex = Convert.ToInt32(value.Substring(50, 2), 16) - 1;
                            // Unlike the 4C87 branch, this 16-bit value is shown whole, not
                            // divided by ten: "0064" shows as 100.
                            item1.tb_value.Text = Convert.ToInt32(value.Substring(52, 4), 16).ToString();
                            item1.tb_startvalue.Text = BitConverter.ToSingle(Utils.Utils.strToHexByte(value.Substring(56, 8)), 0).ToString();
                            System.Diagnostics.Debug.WriteLine(value.Substring(64, 2));
                            try
                            {
                                // The address byte at 64–65 is shifted down by 11, so "0D" (13)
                                // selects index 2. Any exception from this assignment is
                                // discarded, so the init text below is still loaded.
                                item1.cmb_addr.SelectedIndex = Convert.ToInt32(value.Substring(64, 2), 16) - 11;
                            }
                            catch (System.Exception e)
                            {
                            }

                            // As in the 4C87 branch, the byte at 68–69 gives a byte count n, and
                            // the 2n characters from 70 are decoded as GB2312. At most 5 bytes fit
                            // before character 80.
                            item1.tb_init.Text = Encoding.GetEncoding("GB2312").GetString(Utils.Utils.strToHexByte(value.Substring(70, 2 * Convert.ToInt32(value.Substring(68, 2), 16))));
                        }
                    }
                }

                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
            // 70-character frames with this prefix go whole to the matching add_PIDLinkage rows.
            // Other controls in setDIPlinkageContent are skipped by the is test.
            if (value.Length == 70 && value.Substring(0, 4) == "4C8B")  // 镜防PID联动
            {
                foreach (Control item in setDIPlinkageContent.Children)
                {
                    if (item is Remote_config_wpf.UserControls.add_PIDLinkage)
                    {
                        Remote_config_wpf.UserControls.add_PIDLinkage item1 = (Remote_config_wpf.UserControls.add_PIDLinkage)item;

                        string num = item1.xuhao.Content.ToString();
                        // Rows are matched on the xuhao label text against the decimal form of the
                        // byte at 8–9.
                        if (num == Convert.ToInt32(value.Substring(8, 2), 16).ToString())
                        {
                            item1.setValue = value;
                        }
                    }
                }
                if (!setall_flag)
                    Growl.SuccessGlobal("读取成功");
            }
        }
    }
}
