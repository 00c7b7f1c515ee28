/*
 * Edits one optional entry, a number and a short text, and converts it to and from one hex string.
 * The getter writes the number as two hex digits and then the text as 15 UTF-8 bytes. The setter
 * reads that layout back and ticks the enable box. The checkbox handlers keep the input panel's
 * enabled state matched to the box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using ZdfFlatUI;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// ValueToChar.xaml 的交互逻辑
    /// </summary>
    public partial class ValueToChar : UserControl
    {
        public ValueToChar()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 获取16进制，名称
        /// </summary>
        public string getValue
        {
            get
            {
                if (CbIsEnable.IsChecked.GetValueOrDefault())
                {
                    string str = string.Empty;
                    // A value that fails the 0–255 check shows an error box and returns an empty
                    // string, the same result as a disabled entry.
                    if (!Utils.Utils.IsNumber(TbValue.Text, 0, 255))
                    {
                        ZMessageBox.Show("数值不对！！（0-255）", "错误提示", EnumPromptType.Error);
                        return "";
                    }
                    // For example, 10 gives "a", which is padded to "0a".
                    str = Convert.ToString(int.Parse(TbValue.Text), 16).PadLeft(2, '0');
                    byte[] bytes = Encoding.GetEncoding("UTF-8").GetBytes(TbChar.Text);
                    // The text always takes 15 bytes. Longer UTF-8 is cut off, and shorter text is
                    // filled with spaces (byte 32).
                    byte[] paddedBytes = new byte[15];
                    for (int i = 0; i < 15; i++)
                    {
                        if (i < bytes.Length)
                        {
                            paddedBytes[i] = bytes[i];
                        }
                        else
                        {
                            paddedBytes[i] = 32;
                        }
                    }
                    str += Utils.Utils.bytesToHex(paddedBytes);
                    return str;
                }
                else
                {
                    return "";
                }

            }
            set
            {
                CbIsEnable.IsChecked = true;
                // The input needs at least 32 characters, or Substring throws. Any padding spaces
                // stay in the text box.
                TbValue.Text = Convert.ToInt32(value.Substring(0,2),16).ToString() ;
                TbChar.Text = Encoding.GetEncoding("UTF-8").GetString(Utils.Utils.strToHexByte(value.Substring(2,30)));
            }
        }

        private void CbIsEnable_Checked(object sender, RoutedEventArgs e)
        {
            // The input fields can be edited only while the box is checked.
            wpIsEnable.IsEnabled = CbIsEnable.IsChecked.Value;
        }

        private void CbIsEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            wpIsEnable.IsEnabled = CbIsEnable.IsChecked.Value;
        }
    }
}
