/*
 * Builds a 560-character hex frame from a form with an enable box, an entry number label, an
 * address choice from C11 to C35 and sixteen value-to-character rows, then raises SendEvent with
 * it. Save sends the frame from getValue. Read sends a short request padded to the same length,
 * and it resets the form with initUi first. A validation failure in getValue shows a message and
 * returns an empty string, and then nothing is sent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// SetBianyi.xaml 的交互逻辑
    /// </summary>
    public partial class SetBianyi : UserControl
    {
        /// <summary>
        /// Listeners receive the hex frame string as the sender argument; the EventArgs carries
        /// nothing.
        /// </summary>
        public delegate void SendEventHandler(object senders, EventArgs e);
        public event SendEventHandler SendEvent;

        /// <summary>
        /// Reading this runs full validation, so it may show an error box and return an empty
        /// string.
        /// </summary>
        public String Get_Value { get { return getValue(); } }
        public SetBianyi()
        {
            InitializeComponent();
            // Adds the 25 entries C11 to C35; getValue recovers the number by adding 11 to the
            // selected index.
            for (int i = 11; i < 36; i++)
            {
                CmbMnlAddr.Items.Add("C" + i);
            }
            // Each row is labelled and pre-filled with its 1-based position; initUi restores the
            // same numbering.
            for (int i = 1; i <= 16; i++)
            {
                ValueToChar valueToChar = new ValueToChar();
                valueToChar.Height = 30;
                valueToChar.Width = 210;
                valueToChar.LbMunber.Content = i;
                valueToChar.TbValue.Text = i + "";
                valueToChar.Margin = new Thickness(5,5,5,5);
                WpContent.Children.Add(valueToChar);
            }
        }

        private void btn_save_Click(object sender, RoutedEventArgs e)
        {
            string value = getValue();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
            Debug.WriteLine("变译："+value.Length+" 内容：" + value);
        }

        private void btn_read_Click(object sender, RoutedEventArgs e)
        {
            string value = "4D9A0200";
            // The entry number is written as two lowercase hex digits, e.g. 10 becomes 0a; a
            // non-integer label makes int.Parse throw.
            value += Convert.ToString(int.Parse(LbXuhao.Content.ToString()), 16).PadLeft(2, '0');
            value = value.PadRight(560, '0');
            initUi();
            if (SendEvent != null && !string.IsNullOrEmpty(value))
                SendEvent(value, new EventArgs());
            Debug.WriteLine("读取变译：" + value.Length + " 内容：" + value);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        string getValue()
        {
            // Header before the rows, 44 characters: fixed prefix (6), enable flag (2), entry
            // number in hex (2), thirty zeros, address (2), enabled row count (2).
            string value = "4D9A01";
            value += CbIsEnable.IsChecked.GetValueOrDefault() ? "01" : "00";
            value += Convert.ToString(int.Parse(LbXuhao.Content.ToString()),16).PadLeft(2, '0');
            value += "0".PadLeft(30,'0');
            // Index 0 (C11) becomes 11, written as 0b.
            value += Convert.ToString(CmbMnlAddr.SelectedIndex+11, 16).PadLeft(2, '0');
            int num = 0;
            foreach (ValueToChar child in WpContent.Children)
            {
                if (child.CbIsEnable.IsChecked.GetValueOrDefault())
                {
                    num++;
                }
            }
            value += Convert.ToString(num, 16).PadLeft(2, '0');
            foreach (ValueToChar child in WpContent.Children)
            {
                // Only an enabled row with an empty value aborts; otherwise every row's value is
                // appended in display order, unchecked rows included.
                if(string.IsNullOrEmpty(child.getValue)&&child.CbIsEnable.IsChecked.GetValueOrDefault())
                {
                    ZdfFlatUI.ZMessageBox.Show("数据不能为空", "错误提示", ZdfFlatUI.EnumPromptType.Error);
                    return "";
                }
                else
                value += child.getValue;
            }
            // PadRight fills short frames to 560 characters but never shortens longer ones.
            value = value.PadRight(560, '0');
            return value;
        }

        /// <summary>
        /// 初始化ui
        /// </summary>
        public bool initData
        {
            // Any assigned value, true or false, resets the form.
            set
            {
                initUi();
            }
        }

        public void initUi()
        {
            CbIsEnable.IsChecked = false;
            CmbMnlAddr.SelectedIndex = 0;
            int num = 1;
            foreach (ValueToChar child in WpContent.Children)
            {
                child.CbIsEnable.IsChecked = false;
                child.TbChar.Text = "";
                child.TbValue.Text = num+"";
                num++;
            }
        }
    }
}
