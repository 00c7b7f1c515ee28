/*
 * Exchanges schedule and setting frames with a remote device through an HTTP relay, using hex
 * strings whose function code sits at characters 4-5. The read buttons post a fixed request frame
 * to v1/Device/SendDataToRT, then poll GetDataWithRetry up to eight times, one second apart, and
 * hand the first accepted reply to ReTimeData. ReTimeData fills the window's time pickers, summary
 * text, value boxes or mode combos, depending on that code. GetDzTimeData walks the same 32
 * pickers in the same order to build an outgoing frame. BtnSetDevValue checks the 14 value boxes
 * before posting GetDevValue's frame. All of them act on the device picked in Cmb_group and
 * cmb_Device.
 */
using HandyControl.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Remote_config_wpf.help;
using Remote_config_wpf.Utils;
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using ZdfFlatUI;

namespace Remote_config_wpf
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : GlowWindow
    {
        
        /// <summary>
        /// 读取设备回传的时间数据
        /// </summary>
        /// <param name="reData"></param>
        public void ReTimeData(string reData)
        {
            // The two characters at offset 4 select the layout of the rest of the frame, and
            // payload fields begin at character 10. For the 02 and 03 layouts the payload is 32
            // periods of four byte pairs each: start hour, start minute, end hour, end minute.
            // Each period takes eight characters, ordered as four periods each for the BS, HS, YL
            // and GS sets, ending at character 137. Input too short for the offsets read throws
            // ArgumentOutOfRangeException from Substring.
            if (reData.Substring(4, 2) == "02")
            {
                // Each byte pair is read as base 16, zero-padded to two decimal digits and joined
                // to a fixed day so Convert.ToDateTime can parse it; only the hour and minute come
                // from the frame. For example, characters 10-13 "0817" give hour 8 and minute 23,
                // so the string ends "08:23:00". An hour above 23 or a minute above 59 makes
                // Convert.ToDateTime throw FormatException, and the pickers already set stay
                // changed.
                TpBSStartTime1.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(10, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(12, 2), 16).ToString().PadLeft(2, '0') + ":00");
                // The end of period one follows immediately at characters 14-17, so start and end
                // of one period together take eight characters.
                TpBSEndTime1.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(14, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(16, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpBSStartTime2.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(18, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(20, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpBSEndTime2.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(22, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(24, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpBSStartTime3.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(26, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(28, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpBSEndTime3.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(30, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(32, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpBSStartTime4.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(34, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(36, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpBSEndTime4.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(38, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(40, 2), 16).ToString().PadLeft(2, '0') + ":00");


                // The HS set begins right after the fourth BS period, at 42 = 10 + 32. In general,
                // set s (0 for BS up to 3 for GS) and period n start at 10 + 32×s + 8×(n−1). For
                // GS period 4 that gives 10 + 96 + 24 = 130, as read below.
                TpHSStartTime1.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(42, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(44, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpHSEndTime1.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(46, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(48, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpHSStartTime2.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(50, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(52, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpHSEndTime2.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(54, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(56, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpHSStartTime3.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(58, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(60, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpHSEndTime3.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(62, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(64, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpHSStartTime4.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(66, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(68, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpHSEndTime4.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(70, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(72, 2), 16).ToString().PadLeft(2, '0') + ":00");

                // YL block, characters 74-105, same per-period layout.
                TpYLStartTime1.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(74, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(76, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpYLEndTime1.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(78, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(80, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpYLStartTime2.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(82, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(84, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpYLEndTime2.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(86, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(88, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpYLStartTime3.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(90, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(92, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpYLEndTime3.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(94, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(96, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpYLStartTime4.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(98, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(100, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpYLEndTime4.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(102, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(104, 2), 16).ToString().PadLeft(2, '0') + ":00");

                // GS block, characters 106-137.
                TpGSStartTime1.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(106, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(108, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpGSEndTime1.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(110, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(112, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpGSStartTime2.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(114, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(116, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpGSEndTime2.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(118, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(120, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpGSStartTime3.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(122, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(124, 2), 16).ToString().PadLeft(2, '0') + ":00");
                TpGSEndTime3.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(126, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(128, 2), 16).ToString().PadLeft(2, '0') + ":00");

                TpGSStartTime4.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(130, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(132, 2), 16).ToString().PadLeft(2, '0') + ":00");
                // This reads the last pair at 136-137, the highest offset read by the 02 and 03
                // branches, so their frames need at least 138 characters.
                TpGSEndTime4.SelectedTime =
                    Convert.ToDateTime("2022-06-01 " + Convert.ToInt32(reData.Substring(134, 2), 16).ToString().PadLeft(2, '0') + ":" +
                                       Convert.ToInt32(reData.Substring(136, 2), 16).ToString().PadLeft(2, '0') + ":00");
            }
            else if (reData.Substring(4, 2) == "03")
            {
                // The 03 layout uses the same offsets as 02 but copies the raw two-character
                // slices into the text without base-16 conversion, so a byte 0x0A shows as "0A"
                // rather than 10. The first line is assigned rather than appended, which discards
                // any earlier summary.
                TbTimeTip.Text = "补水时段：\r\n";
                // Each period is written as start hour:start minute-end hour:end minute. Only the
                // fourth period of a set is followed by a line break, so all four periods of a set
                // share one line.
                TbTimeTip.Text += "时段一：" + reData.Substring(10, 2) + ":" + reData.Substring(12, 2) + "-" +
                                  reData.Substring(14, 2) + ":" + reData.Substring(16, 2);
                TbTimeTip.Text += "时段二：" + reData.Substring(18, 2) + ":" + reData.Substring(20, 2) + "-" +
                                  reData.Substring(22, 2) + ":" + reData.Substring(24, 2);
                TbTimeTip.Text += "时段三：" + reData.Substring(26, 2) + ":" + reData.Substring(28, 2) + "-" +
                                  reData.Substring(30, 2) + ":" + reData.Substring(32, 2);
                TbTimeTip.Text += "时段四：" + reData.Substring(34, 2) + ":" + reData.Substring(36, 2) + "-" +
                                  reData.Substring(38, 2) + ":" + reData.Substring(40, 2) + "\r\n";
                
                // Header for the second set, whose slices start at 42, matching the HS picker
                // block of the 02 branch.
                TbTimeTip.Text += "回水时段：\r\n";
                TbTimeTip.Text += "时段一：" + reData.Substring(42, 2) + ":" + reData.Substring(44, 2) + "-" +
                                  reData.Substring(46, 2) + ":" + reData.Substring(48, 2);
                TbTimeTip.Text += "时段二：" + reData.Substring(50, 2) + ":" + reData.Substring(52, 2) + "-" +
                                  reData.Substring(54, 2) + ":" + reData.Substring(56, 2);
                TbTimeTip.Text += "时段三：" + reData.Substring(58, 2) + ":" + reData.Substring(60, 2) + "-" +
                                  reData.Substring(62, 2) + ":" + reData.Substring(64, 2);
                TbTimeTip.Text += "时段四：" + reData.Substring(66, 2) + ":" + reData.Substring(68, 2) + "-" +
                                  reData.Substring(70, 2) + ":" + reData.Substring(72, 2) + "\r\n";
                
                // Third set, slices 74-105, matching the YL pickers.
                TbTimeTip.Text += "压力时段：\r\n";
                TbTimeTip.Text += "时段一：" + reData.Substring(74, 2) + ":" + reData.Substring(76, 2) + "-" +
                                  reData.Substring(78, 2) + ":" + reData.Substring(80, 2);
                TbTimeTip.Text += "时段二：" + reData.Substring(82, 2) + ":" + reData.Substring(84, 2) + "-" +
                                  reData.Substring(86, 2) + ":" + reData.Substring(88, 2);
                TbTimeTip.Text += "时段三：" + reData.Substring(90, 2) + ":" + reData.Substring(92, 2) + "-" +
                                  reData.Substring(94, 2) + ":" + reData.Substring(96, 2);
                TbTimeTip.Text += "时段四：" + reData.Substring(98, 2) + ":" + reData.Substring(100, 2) + "-" +
                                  reData.Substring(102, 2) + ":" + reData.Substring(104, 2) + "\r\n";
                
                // Fourth set, slices 106-137, matching the GS pickers; its closing line break ends
                // the text.
                TbTimeTip.Text += "供水时段：\r\n";
                TbTimeTip.Text += "时段一：" + reData.Substring(106, 2) + ":" + reData.Substring(108, 2) + "-" +
                                  reData.Substring(110, 2) + ":" + reData.Substring(112, 2);
                TbTimeTip.Text += "时段二：" + reData.Substring(114, 2) + ":" + reData.Substring(116, 2) + "-" +
                                  reData.Substring(118, 2) + ":" + reData.Substring(120, 2);
                TbTimeTip.Text += "时段三：" + reData.Substring(122, 2) + ":" + reData.Substring(124, 2) + "-" +
                                  reData.Substring(126, 2) + ":" + reData.Substring(128, 2);
                TbTimeTip.Text += "时段四：" + reData.Substring(130, 2) + ":" + reData.Substring(132, 2) + "-" +
                                  reData.Substring(134, 2) + ":" + reData.Substring(136, 2) + "\r\n";
                
            }
            else if (reData.Substring(4, 2) == "06")
            {
                // The 06 layout carries 14 values of eight hex characters (four bytes) each, laid
                // back to back from character 10 to 121. Each slice goes through reFloatBig, and
                // its returned text is shown. The boxes are filled in the same order in which
                // BtnSetDevValue validates them.
                TbSXWenDu.Text = reFloatBig(reData.Substring(10, 8));
                TbHSWenDu.Text = reFloatBig(reData.Substring(18, 8));
                TbSXYw.Text = reFloatBig(reData.Substring(26, 8));
                TbGSYaLi.Text = reFloatBig(reData.Substring(34, 8));
                TbSXHC.Text = reFloatBig(reData.Substring(42, 8));
                TbHSHC.Text = reFloatBig(reData.Substring(50, 8));
                TbYWHC.Text = reFloatBig(reData.Substring(58, 8));
                TbGSHC.Text = reFloatBig(reData.Substring(66, 8));
                TbSXJZ.Text = reFloatBig(reData.Substring(74, 8));
                TbHSJZ.Text = reFloatBig(reData.Substring(82, 8));
                TbYWJZ.Text = reFloatBig(reData.Substring(90, 8));
                TbGSJZ.Text = reFloatBig(reData.Substring(98, 8));
                TbFGYW.Text = reFloatBig(reData.Substring(106, 8));
                // Last slice, characters 114-121. A frame shorter than 122 characters throws
                // before this box is set, leaving the earlier boxes already updated.
                TbQDSJ.Text = reFloatBig(reData.Substring(114, 8));
            }
            else if (reData.Substring(4, 2) == "08")
            {
                // Unlike the time slices, the mode byte is parsed as a decimal number, so "02"
                // gives 2, but a pair such as "0A" throws FormatException. Codes 1, 2 and 3 map to
                // combo indexes 0, 1 and 2.
                int mode = Convert.ToInt32(reData.Substring(10, 2));
                if (mode >= 1 && mode <= 3)
                {
                    CmbBSAuto.SelectedIndex = mode - 1;
                }
                else
                {
                    // Any other value, including 0, falls back to the first entry rather than
                    // leaving the previous selection.
                    CmbBSAuto.SelectedIndex = 0;
                }

                // The next three bytes, at 12, 14 and 16, drive the HS, YL and GS combos with the
                // same 1-3 mapping and fallback.
                mode = Convert.ToInt32(reData.Substring(12, 2));
                if (mode >= 1 && mode <= 3)
                {
                    CmbHSAuto.SelectedIndex = mode - 1;
                }
                else
                {
                    CmbHSAuto.SelectedIndex = 0;
                }

                mode = Convert.ToInt32(reData.Substring(14, 2));
                if (mode >= 1 && mode <= 3)
                {
                    CmbYLAuto.SelectedIndex = mode - 1;
                }
                else
                {
                    CmbYLAuto.SelectedIndex = 0;
                }

                mode = Convert.ToInt32(reData.Substring(16, 2));
                if (mode >= 1 && mode <= 3)
                {
                    CmbGSAuto.SelectedIndex = mode - 1;
                }
                else
                {
                    CmbGSAuto.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Every two hex characters become one byte, so "4E75" gives { 0x4E, 0x75 }. Spaces are
        /// removed first, which means "4E 75" gives the same result. A last lone digit is a byte
        /// of its own: "4E7" gives { 0x4E, 0x07 }.
        /// </summary>
        public static byte[] strToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString = hexString.Insert(hexString.Length - 1, "0");
            // Convert.ToByte with base 16 accepts either letter case and throws FormatException on
            // any other character. An empty or all-space input yields an empty array, because the
            // loop never runs.
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }
        /// <summary>
        /// 拼接时间组包甲
        /// </summary>
        /// <returns></returns>
        public string GetDzTimeData()
        {
            // The first ten characters are the fixed header with function code 01. Each picker
            // then adds four characters, hour then minute, in the same BS, HS, YL, GS order and
            // period layout that the 02 branch of ReTimeData reads, so the 32 pickers add 128
            // characters.
            string frame = "4E75010101";
            // Convert.ToString(int, 16) yields lowercase hex without padding, so 14:05 gives "e"
            // and "5", padded to "0e05". SelectedTime is nullable, and .Value throws
            // InvalidOperationException if a picker holds no time, so every picker must have a
            // value before this is called.
            frame += Convert.ToString(TpBSStartTime1.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpBSStartTime1.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpBSEndTime1.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpBSEndTime1.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpBSStartTime2.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpBSStartTime2.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpBSEndTime2.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpBSEndTime2.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpBSStartTime3.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpBSStartTime3.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpBSEndTime3.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpBSEndTime3.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpBSStartTime4.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpBSStartTime4.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpBSEndTime4.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpBSEndTime4.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpHSStartTime1.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpHSStartTime1.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpHSEndTime1.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpHSEndTime1.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpHSStartTime2.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpHSStartTime2.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpHSEndTime2.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpHSEndTime2.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpHSStartTime3.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpHSStartTime3.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpHSEndTime3.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpHSEndTime3.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpHSStartTime4.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpHSStartTime4.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpHSEndTime4.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpHSEndTime4.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpYLStartTime1.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpYLStartTime1.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpYLEndTime1.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpYLEndTime1.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpYLStartTime2.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpYLStartTime2.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpYLEndTime2.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpYLEndTime2.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpYLStartTime3.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpYLStartTime3.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpYLEndTime3.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpYLEndTime3.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpYLStartTime4.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpYLStartTime4.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpYLEndTime4.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpYLEndTime4.SelectedTime.Value.Minute, 16).PadLeft(2, '0');


            frame += Convert.ToString(TpGSStartTime1.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpGSStartTime1.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpGSEndTime1.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpGSEndTime1.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpGSStartTime2.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpGSStartTime2.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpGSEndTime2.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpGSEndTime2.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpGSStartTime3.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpGSStartTime3.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpGSEndTime3.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpGSEndTime3.SelectedTime.Value.Minute, 16).PadLeft(2, '0');

            frame += Convert.ToString(TpGSStartTime4.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpGSStartTime4.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            frame += Convert.ToString(TpGSEndTime4.SelectedTime.Value.Hour, 16).PadLeft(2, '0') +
                      Convert.ToString(TpGSEndTime4.SelectedTime.Value.Minute, 16).PadLeft(2, '0');
            // The 138 characters built above are padded with '0' to 160, the same length as the
            // read request frames.
            return frame.PadRight(160, '0');
        }

        /// <summary>
        /// 读取时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadDzTime(object sender, RoutedEventArgs e)
        {
            // DeviceChosen gates the handler. The lookup below indexes the group's deviceList by
            // cmb_Device.SelectedIndex, so it depends on the combo listing that group's devices in
            // the same order.
            if (!DeviceChosen()) return;
            var devid = (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex]
                .devId;
            // The request body holds the user id, the device id and the Base64 of the frame
            // "4E75020001" zero-padded to 160 characters. Its code 02 matches the reply layout
            // accepted below.
            var data = new
            {
                user_id = UserSession.User.uid,
                device_id = devid,
                data = Utils.Utils.Base64Encode("4E75020001".PadRight(160, '0')),
            };

            // Invoke runs the delegate on the window's dispatcher thread at ApplicationIdle
            // priority, so ReTimeData can set controls directly. The one-second sleeps in the loop
            // below also run on that thread.
            this.Dispatcher.Invoke(delegate()
            {
                string responseValue = "";
                var paraData = JsonConvert.SerializeObject(data);
                var httpContent = new StringContent(paraData);
                // The language header is 1 when the saved language setting is zh-CN, and 2 for
                // anything else.
                httpContent.Headers.Add("language", Properties.Settings.Default.sel_lan == "zh-CN" ? "1" : "2");

                httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                var url = Properties.Settings.Default.BaseUrl + "v1/Device/SendDataToRT";
                // do_RecvPost returns whether the post went through and writes the body into
                // responseValue. When it returns false, nothing further happens and nothing is
                // logged here.
                var response = YSTCommonServices.CommonMethod.CommonHttp.do_RecvPost(url, httpContent, ref responseValue, APIMethodHelper.GetInstance().APIccid, Properties.Settings.Default.Token);
                if (response)
                {
                    // The code value extracted by GetSubString must parse as an integer; text that
                    // does not parse throws here, outside any try block. Only 200 starts the
                    // polling.
                    if (Convert.ToInt32(CommonServices.Common.GetSubString(responseValue, "code", @"""")) == 200)
                    {
                        log.Info("Utils.Utils.BaseUrl + \"v1/Device/SendDataToRT\",Response:" + responseValue);
                        // Polls at most eight times. Each round waits one second at the end,
                        // including rounds that fail or hold an unaccepted reply, so a device that
                        // never answers keeps the handler busy for about eight seconds plus
                        // request time.
                        for (int i = 0; i < 8; i++)
                        {
                            bool bIsSuccess = false;
                            string sJsonContent = "";
                            // The relay is queried with the device id and the key 8D010002, and
                            // success comes back through bIsSuccess.
                            sJsonContent = YSTCommonServices.CommonMethod.CommonHttp.GetDataWithRetry(data.device_id,
                                "8D010002", "serv/DevicesOptRelation/GetDeviceDataNew", ref bIsSuccess);
                            if (bIsSuccess)
                            {
                                try
                                {
                                    var jsonObject = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(sJsonContent);
                                    // The relay's JSON uses code 0 for success, unlike the 200
                                    // checked on the send call. Its data field is itself a JSON
                                    // string and is parsed a second time.
                                    if (jsonObject != null && (int)jsonObject["code"] == 0000)
                                    {
                                        var jsonData = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(jsonObject["data"].ToString());
                                        if (jsonData != null)
                                        {
                                            // The frame is the data string of the first entry
                                            // under the device id key. A missing key or an empty
                                            // array throws and lands in the catch below, which
                                            // logs the error and lets the loop continue.
                                            var dataValue = jsonData[data.device_id.ToString()][0]["data"].ToString();
                                            // A reply is taken when characters 6-7 are 02 or
                                            // characters 4-5 are 01; anything else is ignored, and
                                            // the loop polls again after the sleep. A frame
                                            // shorter than eight characters throws here and is
                                            // caught.
                                            if (dataValue.Substring(6, 2) == "02" ||
                                                (dataValue.Substring(4, 2) == "01"))
                                            {
                                                log.Info(
                                                    "Utils.Utils.BaseUrl + \"serv/DevicesOptRelation/GetDeviceDataNew\",Response:" +
                                                    sJsonContent);
                                                // The hex text is turned into bytes and back into a
                                                // hex string through Arr_To_16StrNew, so ReTimeData
                                                // works on that helper's output rather than the raw
                                                // relay string.
                                                var buffer = Utils.Utils.HexStringToByteArray(dataValue);
                                                var replyHex = CommonServices.Common.Arr_To_16StrNew(buffer, buffer.Length);

                                                // ReTimeData picks its branch from characters 4-5 of
                                                // replyHex, so an accepted reply whose code there is
                                                // not 02, 03, 06 or 08 updates no control. Either
                                                // way, break ends polling after the first accepted
                                                // reply.
                                                ReTimeData(replyHex);
                                                break;
                                            }
                                        }
                                    }

                                }
                                catch (Exception exception)
                                {
                                    // Parse and indexing errors are logged and then treated like
                                    // an unaccepted reply: the sleep follows and polling goes on.
                                    log.Error("json transform exception.", exception);
                                }
                            }
                            else
                            {
                                log.Warn("Utils.Utils.BaseUrl + \"serv/DevicesOptRelation/GetDeviceDataNew\"", sJsonContent);
                            }
                            Thread.Sleep(1000);
                        }
                    }
                    else
                        log.Warn("Utils.Utils.BaseUrl + \"v1/Device/SendDataToRT\",Response:" + responseValue);
                }
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Runs the same send-and-poll sequence as BtnReadDzTime, but with request code 03, poll
        /// key 8D010007 and acceptance on 03 at characters 6-7. A match therefore fills the text
        /// summary instead of the pickers.
        /// </summary>
        private void BtnReadDzTime1(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            // Clearing first means that if no accepted reply arrives within the eight polls, the
            // summary stays empty instead of showing text from an earlier read.
            TbTimeTip.Text = "";

            var devid = (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex]
                .devId;
            var data = new
            {
                user_id = UserSession.User.uid,
                device_id = devid,
                data = Utils.Utils.Base64Encode("4E75030001".PadRight(160, '0')),
            };
            this.Dispatcher.Invoke(delegate()
            {
                string responseValue = "";
                var paraData = JsonConvert.SerializeObject(data);
                var httpContent = new StringContent(paraData);
                httpContent.Headers.Add("language", Properties.Settings.Default.sel_lan == "zh-CN" ? "1" : "2");

                httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                var url = Properties.Settings.Default.BaseUrl + "v1/Device/SendDataToRT";
                var response = YSTCommonServices.CommonMethod.CommonHttp.do_RecvPost(url, httpContent, ref responseValue, APIMethodHelper.GetInstance().APIccid, Properties.Settings.Default.Token);
                if (response)
                {
                    if (Convert.ToInt32(CommonServices.Common.GetSubString(responseValue, "code", @"""")) == 200)
                    {
                        log.Info("Utils.Utils.BaseUrl + \"v1/Device/SendDataToRT\",Response:" + responseValue);

                        for (int i = 0; i < 8; i++)
                        {
                            bool bIsSuccess = false;
                            string sJsonContent = "";
                            sJsonContent = YSTCommonServices.CommonMethod.CommonHttp.GetDataWithRetry(data.device_id,
                                "8D010007", "serv/DevicesOptRelation/GetDeviceDataNew", ref bIsSuccess);
                            if (bIsSuccess)
                            {
                                try
                                {
                                    var jsonObject = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(sJsonContent);
                                    if (jsonObject != null && (int)jsonObject["code"] == 0000)
                                    {
                                        var jsonData = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(jsonObject["data"].ToString());
                                        if (jsonData != null)
                                        {
                                            var dataValue = jsonData[data.device_id.ToString()][0]["data"].ToString();
                                            // Characters 4-5 equal to 01 are accepted here as
                                            // well, the same second condition as in BtnReadDzTime.
                                            if (dataValue.Substring(6, 2) == "03" ||
                                                (dataValue.Substring(4, 2) == "01"))
                                            {
                                                log.Info(
                                                    "Utils.Utils.BaseUrl + \"serv/DevicesOptRelation/GetDeviceDataNew\",Response:" +
                                                    sJsonContent);
                                                var buffer = Utils.Utils.HexStringToByteArray(dataValue);
                                                var replyHex = CommonServices.Common.Arr_To_16StrNew(buffer, buffer.Length);

                                                ReTimeData(replyHex);
                                                break;
                                            }
                                        }
                                    }

                                }
                                catch (Exception exception)
                                {
                                    log.Error("json transform exception.", exception);
                                }
                            }
                            else
                            {
                                log.Warn("Utils.Utils.BaseUrl + \"serv/DevicesOptRelation/GetDeviceDataNew\"", sJsonContent);
                            }
                            // Same one-second spacing as the other read handler, giving up to
                            // eight rounds of waiting.
                            Thread.Sleep(1000);
                        }
                    }
                    else
                        log.Warn("Utils.Utils.BaseUrl + \"v1/Device/SendDataToRT\",Response:" + responseValue);
                }
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// The 14 boxes filled by the 06 branch of ReTimeData are checked in that same order. The
        /// first invalid one shows an error and ends the handler. Only when all pass is
        /// GetDevValue's frame sent.
        /// </summary>
        private void BtnSetDevValue(object sender, RoutedEventArgs e)
        {
            if (!DeviceChosen()) return;
            // The pattern accepts an optional minus sign, one or more digits and an optional
            // fraction with at least one digit. So "-3.5" and "12" pass, while "3.", ".5", "+3",
            // empty text and a comma decimal separator fail.
            if (!Regex.IsMatch(TbSXWenDu.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbHSWenDu.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbSXYw.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbGSYaLi.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbSXHC.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbHSHC.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbYWHC.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbGSHC.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbSXJZ.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbHSJZ.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbYWJZ.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbGSJZ.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbFGYW.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else if (!Regex.IsMatch(TbQDSJ.Text, @"^(-?\d+)(\.\d+)?$"))
            {
                // This is the last box checked. The message is the same for every box, so it does
                // not say which value failed.
                ZMessageBox.Show("数值填写不正确！！", "错误提示", EnumPromptType.Error);
            }
            else
            {
                // The device lookup uses the same group list and combo index as the read handlers.
                var devid = (Cmb_group.SelectedItem as RenmeRen.bean.Group).deviceList[cmb_Device.SelectedIndex]
                    .devId;
                // The frame comes from GetDevValue and is Base64 encoded like the read requests,
                // wrapped with the same user and device ids.
                var data = new
                {
                    user_id = UserSession.User.uid,
                    device_id = devid,
                    data = Utils.Utils.Base64Encode(GetDevValue()),
                };

                this.Dispatcher.Invoke(delegate()
                {
                    // The whole request body, including the encoded frame, is logged before
                    // sending.
                    log.Info("Str:{0}", JsonConvert.SerializeObject(data));

                    string responseValue = "";
                    var paraData = JsonConvert.SerializeObject(data);
                    var httpContent = new StringContent(paraData);
                    httpContent.Headers.Add("language", Properties.Settings.Default.sel_lan == "zh-CN" ? "1" : "2");

                    httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    var url = Properties.Settings.Default.BaseUrl + "v1/Device/SendDataToRT";
                    // do_SendPost takes its arguments in a different order from do_RecvPost in the
                    // read handlers: the token comes before the device id, and APIccid comes last.
                    var response = YSTCommonServices.CommonMethod.CommonHttp.do_SendPost(url, httpContent,
                        ref responseValue, Properties.Settings.Default.Token, data.device_id,
                        APIMethodHelper.GetInstance().APIccid);
                    // A false result ends the handler without logging.
                    if (response)
                    {
                        // Only a 200 code leads on. The same endpoint and body are then handed to
                        // SendAndRecv, and no reply is parsed into the window here.
                        if (Convert.ToInt32(CommonServices.Common.GetSubString(responseValue, "code", @"""")) == 200)
                        {
                            log.Info("Utils.Utils.BaseUrl + \"v1/Device/SendDataToRT\",Response:" + responseValue);
                            CommonMethod.CommonHelper.SendAndRecv("v1/Device/SendDataToRT", data);
                        }
                        else
                            log.Warn("Utils.Utils.BaseUrl + \"v1/Device/SendDataToRT\",Response:" + responseValue);
                    }

                }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }
        
    }
}
