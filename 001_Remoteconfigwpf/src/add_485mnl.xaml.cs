/*
 * Builds the hex frame that configures one numbered 485 data-collection entry. The frame names a
 * 485 device and register address and maps the reading to a platform data address with a scale, an
 * offset and a unit. btn_save_Click checks the device address, the register address and the
 * platform address choice in turn, then calls get_value. It raises SendEvent with a SendHard
 * carrying the frame and a DIGITAL_VALUE HardData. btn_read_Click instead resets the form and
 * raises SendEvent with a bare read-request string, while initUi restores the form defaults.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Remote_config_wpf.Model;
using Remote_config_wpf.Utils;
using ZdfFlatUI;
using System.Windows.Threading;
using RenmeRen.bean;
namespace Remote_config_wpf
{
	/// <summary>
	/// add_485mnl.xaml 的交互逻辑
	/// </summary>
	public partial class add_485mnl : UserControl
	{
		/// <summary>
		/// As in the control form, the sender argument carries the payload: a SendHard on save and
		/// a plain string on read.
		/// </summary>
		public delegate void SendEventHandler(Object senders, EventArgs e);
		public event SendEventHandler SendEvent;
        public add_485mnl()
        {
            this.InitializeComponent();
           addrs addrs = new addrs();
            // The combo's item order matters, because the selected index plus 1 is sent as the
            // platform address and the save check limits that index.
            cmb_addr.ItemsSource = addrs.mnl;
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            this.Height = 360;
            
        }

        /// <summary>
        /// Get_Value and Value both rerun get_value on every read, so either can show error
        /// messages and return an empty string.
        /// </summary>
        public string Get_Value
        {
            get { return get_value(); }
        }

        public string Value
        {
            get
            {

                return get_value();
            }
        }

        public bool IsSetAll
        {
            get
            {
                return this.CbIsSetAll.IsChecked.Value;
            }
        }


        private void actions_Collapsed(object sender, RoutedEventArgs e)
        {
            this.Height = 40;
        }

        private void btn_save_Click(object sender, RoutedEventArgs e)
        {

         
            // Checks stop at the first failure: device address through IsNumber with 1 and 255,
            // register address as hex digits, then the platform address combo limited to indices
            // 10 through 59.
            if (!Utils.Utils.IsNumber(tb_485addr.Text, 1,255))
            {
                ZdfFlatUI.ZMessageBox.Show("485设备地址请填写1-255！！", "错误提示", EnumPromptType.Error);
                return;
            }
            else if(!Regex.IsMatch(tb_startaddr.Text.Replace(" ", ""), "^[0-9A-Fa-f]+$"))
            {
                ZdfFlatUI.ZMessageBox.Show("寄存器地址请填写16进制字符！！", "错误提示", EnumPromptType.Error);
                return;
            }
            else if(cmb_addr.SelectedIndex<10||cmb_addr.SelectedIndex>=60)
            {
                ZdfFlatUI.ZMessageBox.Show("平台数据地址限制C11-C50", "错误提示", EnumPromptType.Error);
                return;
            }
            // Spaces are stripped from the register address before get_value, which pads it
            // according to its digit count.
            tb_startaddr.Text = tb_startaddr.Text.Replace(" ", "");
            string code = this.get_value();
            // The entry is described as a digital value, with the unit from tb_init and addr from
            // the combo's display text.
            HardData h = new HardData();
            h.name = tb_name.Text;
            h.unit = tb_init.Text;
            h.type = HardwareType.DIGITAL_VALUE;
            h.subType = 0;
            h.actionDelay = 0;
            h.addr = cmb_addr.Text;

            if (SendEvent != null && !String.IsNullOrEmpty(code)) SendEvent(new SendHard() { value = code, hardware = h }, new EventArgs());
            Debug.WriteLine("485采集：" + code.Length.ToString() + " 内容：" + code);
        }

        private string get_value()
        {
            // Frame in hex digits: header 4C8701, enable flag, sequence number, 30-digit name,
            // port, device address, function byte, 4-digit register address, type, 4-digit scale,
            // offset float, platform address, D plus a selected index, unit length and 10-digit
            // unit.
            string SendData = "4C8701";

            if (cb_enable.IsChecked.GetValueOrDefault())
            {
                SendData += "01";
            }
            else
            {
                SendData += "00";
            }
            // A sequence number below 16 gets a leading zero: 5 gives "05".
            if (int.Parse(xuhao.Content.ToString()) <16)
            {
                SendData += "0"+Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            else
            {
                SendData += Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }

            string nameHex = Utils.Utils.Str2Hex(tb_name.Text);
            if (nameHex.Length < 30)
            {
                for (int i = nameHex.Length; i < 30; i++)
                {
                    nameHex = "0" + nameHex;
                }
            }
            else if (nameHex.Length > 30)
            {
                // This one error is shown through a HandyControl Growl notification instead of a
                // message box.
                HandyControl.Controls.Growl.ErrorGlobal("数据名称超长！！");
                return "";
            }
            SendData += nameHex;
            SendData += "0" + (this.cmb_485.SelectedIndex + 1).ToString();
            // The device address goes out as two hex digits: 10 gives "0a".
            SendData += Convert.ToString(int.Parse(this.tb_485addr.Text), 16).PadLeft(2, '0');
            // The function byte is the selected index plus 3 after a "0": index 0 gives "03",
            // index 1 gives "04".
            SendData += "0" + (this.cmb_code.SelectedIndex + 3).ToString();
            if (this.tb_startaddr.Text.Length > 4 || string.IsNullOrEmpty(this.tb_startaddr.Text))
            {
                ZdfFlatUI.ZMessageBox.Show("寄存器地址超长或未填写！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            // The register address is left-padded to four digits: "1F" becomes "001F".
            if (this.tb_startaddr.Text.Length == 1)
            {
                SendData += "000" + tb_startaddr.Text;
            }
            else if (this.tb_startaddr.Text.Length == 2)
            {
                SendData += "00" + tb_startaddr.Text;
            }
            else if (this.tb_startaddr.Text.Length == 3)
            {
                SendData += "0" + tb_startaddr.Text;
            }
            else if (this.tb_startaddr.Text.Length == 4)
            {
                SendData += tb_startaddr.Text;
            }
            // The type is the selected index plus 1 in two hex digits: index 0 gives "01".
            SendData += Convert.ToString(this.cmb_type.SelectedIndex + 1, 16).PadLeft(2, '0');
            float varValue;
            if (!float.TryParse(tb_value.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out varValue))
            {

                ZdfFlatUI.ZMessageBox.Show("数据倍数值格式不正确！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            // Only scales above 0 and up to 6000 pass; anything else shows a message and returns "".
            if (varValue <= 0||varValue>6000)
            {
                ZdfFlatUI.ZMessageBox.Show("数据倍数值格式不正确！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            // The scale is sent in tenths and truncated: 1.5 becomes 15, which pads to "000f", and
            // the ceiling of 6000 gives 60000, or "ea60".
            string scaleHex = Convert.ToString((int)(varValue * 10), 16);
            if (scaleHex.Length > 4)
            {
                ZdfFlatUI.ZMessageBox.Show("数据倍数超长！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            for (int i = scaleHex.Length; i < 4; i++)
            {
                scaleHex = "0" + scaleHex;
            }

            SendData += scaleHex;


            // varValue is reused for the offset, which has no range limit. Its four BitConverter
            // bytes, in the machine's byte order, are appended as hex, so 1.0 on a little-endian
            // machine gives the bytes 00 00 80 3F.
            if (!float.TryParse(tb_startvalue.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out varValue))
            {

                ZdfFlatUI.ZMessageBox.Show("偏移数值格式不正确！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            SendData += Utils.Utils.bytesToHex(BitConverter.GetBytes(varValue));

            // The platform address is the selected index plus 1 in two hex digits; the save
            // handler's range of 10 to 59 gives "0b" to "3c".
            if (Convert.ToString(this.cmb_addr.SelectedIndex + 1, 16).Length == 1)
            {
                SendData += "0" + Convert.ToString(this.cmb_addr.SelectedIndex + 1, 16);
            }
            else
            {
                SendData += Convert.ToString(this.cmb_addr.SelectedIndex + 1, 16);
            }
            // "D" is followed by the selected bit index in decimal: index 2 gives "D2".
            SendData += "D" + this.cmb_bit.SelectedIndex.ToString();
            // An empty unit is encoded as a single space instead.
            string unitHex = string.IsNullOrEmpty(tb_init.Text) == true ? Utils.Utils.Str2HexGB(" ") : Utils.Utils.Str2HexGB(tb_init.Text);
            // The length byte counts the unit's bytes before padding, as two lowercase hex digits.
            // Units over 10 hex digits (5 bytes) are rejected, and shorter ones are right-padded
            // with zeros to 10.
            string unitLength = (unitHex.Length / 2).ToString("x2");
            if (unitHex.Length > 10)
            {
                ZdfFlatUI.ZMessageBox.Show("单位超长！！", "错误提示", EnumPromptType.Error);
                return "";
            }

            for (int i = unitHex.Length; i < 10; i++)
            {
                unitHex += "0";
            }


            SendData += unitLength + unitHex;
            return SendData;
        }

        private void btn_read_Click(object sender, RoutedEventArgs e)
        {
            string xh = "";
            if (int.Parse(xuhao.Content.ToString()) < 16)
            {
                xh = "0" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            else
            {
                xh = Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }

            // Read request: header 4C8702, a 00 byte, the sequence number and zero filler; the
            // form is reset before it is raised.
            string senddata = "4C870200" + xh + "0000000000000000000000000000000000000000000000000000000000000000000000";
            initUi();
            if (SendEvent != null) SendEvent(senddata, new EventArgs());

        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            Border bd = (Border)sender;
            bd.BorderBrush = new SolidColorBrush(Colors.Black);
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            Border bd = (Border)sender;
            bd.BorderBrush = new SolidColorBrush(Colors.LightGray);
        }

        public bool initData
        {
            set
            {
                // Write-only trigger: assigning any value resets the form.
                initUi();
            }
        }
        public void initUi()
        {
            // Restores the defaults: device address 01, register 0000, scale 1 and an empty unit.
            // The offset, platform address, bit choice and set-all box keep their values.
            this.cb_enable.IsChecked = false;
            this.tb_name.Text = "数据名称";
            this.cmb_485.SelectedIndex = 0;
            this.cmb_code.SelectedIndex = 0;
            this.tb_485addr.Text = "01";
            tb_startaddr.Text = "0000";
            this.cmb_type.SelectedIndex = 0;
            tb_value.Text = "1";
            tb_init.Text = "";
        }
    }
}
