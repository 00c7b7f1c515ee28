/*
 * Builds the hex command that configures one numbered 485 control entry and raises SendEvent with
 * it. On save, the command goes out wrapped in a SendHard together with a relay-trigger HardData.
 * On read, a bare read-request string goes out instead. get_value assembles the frame from the
 * form fields, and Value and Get_Value both expose it. The save handler checks and strips the
 * command text before calling get_value, and a Modbus CRC helper can append a checksum to the
 * typed command beforehand.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using ZdfFlatUI;
using Remote_config_wpf.Model;
using System.Windows.Threading;
using RenmeRen.bean;



namespace Remote_config_wpf
{
	/// <summary>
	/// add_485control.xaml 的交互逻辑
	/// </summary>
	public partial class add_485control : UserControl
	{
		/// <summary>
		/// The sender argument of SendEvent carries the payload instead of this control: a SendHard
		/// on save and a plain string on read, so subscribers must tell them apart by type.
		/// </summary>
		public delegate void SendEventHandler(Object senders, EventArgs e);
		public event SendEventHandler SendEvent;
        public add_485control()
        {
			this.InitializeComponent();
			// The combo's item order matters, because get_value sends the selected index, offset
			// by 25, as the target route.
			addrs addrs=new addrs();
			cmb_addr.ItemsSource = addrs.addjdq;
		}

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanding grows the control to 360 so its content shows; actions_Collapsed shrinks
            // it back to 40.
            this.Height = 360;
            
        }



        /// <summary>
        /// Every read reruns get_value, so reading it with bad input pops an error box and yields
        /// an empty string; Get_Value behaves the same.
        /// </summary>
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
        //字符串转16进制字节数组

        public static byte[] hexStringToByteArray(string hexString)
        {
            // Spaces are dropped first so "01 03" and "0103" give the same bytes; a digit pair
            // that Convert.ToByte rejects with FormatException leaves that byte at 0.
            hexString = hexString.Replace(" ", "");
            // An odd digit count gets a trailing space so the last digit still forms a pair;
            // CRCForModbus checks for whole pairs before calling, so it never passes an odd count.
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                try
                {
                    returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
                }
                catch (FormatException) { }
            }
            return returnBytes;
        }
        //CRC
        public static string CRCForModbus(string data)
        {

            // Input is normalised by trimming, dropping spaces, turning ASCII and full-width
            // commas into spaces and removing 0x or 0X prefixes; if the result is not whole hex
            // pairs, an error box shows and the original text comes back unchanged.
            string value = data;
            string sTemp = value.Trim();
            string sTemp1 = sTemp.Replace(" ", "");
            string sTemp2 = sTemp1.Replace(',', ' ');
            string sTemp3 = sTemp2.Replace('，', ' ');
            string sTemp4 = sTemp3.Replace("0x", "");
            data = sTemp4.Replace("0X", "");
            if (!Regex.IsMatch(data.Replace(" ", ""), "^([0-9A-Fa-f]{2})*$"))
            {
                ZdfFlatUI.ZMessageBox.Show("下发指令请填写16进制字符！！", "错误提示", EnumPromptType.Error);
                return value;
            }

            byte[] datas = hexStringToByteArray(data);
  
            // CRC-16/Modbus: start at 0xFFFF, XOR each byte in, then shift right eight times,
            // XORing 0xA001 whenever the bit shifted out was 1.
            int CRCData = 0xffff;
            int dataLength = datas.Length;
            for (int i = 0; i < dataLength; i++)
            {
                CRCData = CRCData ^ datas[i];
                for (byte j = 0; j < 8; j++)
                {
                    int lowBit = (CRCData & 1);
                    CRCData = CRCData >> 1;
                    CRCData = CRCData & 0x7fff;
                    if (lowBit == 1)
                    {
                        CRCData = CRCData ^ 0xA001;
                    }
                    CRCData = CRCData & 0xffff;
                }
            }
            // The bytes are swapped so the low byte is written first: for 01 03 00 00 00 01 the
            // CRC is 0x0A84, and the text becomes "010300000001840A".
            CRCData = (CRCData & 0xff) << 8 | (CRCData >> 8);
            string crcStr = CRCData.ToString("X4");
            if (crcStr.Length % 2 != 0)
            {
                crcStr = '0' + crcStr;
            }//对于单字节的进行补零

                // What comes back is the normalised text, not the original, followed by four CRC
                // digits.
                return data + crcStr;//返回带crc的指令集

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
           
            // The box text is replaced in place, so pressing twice appends a second CRC computed
            // over the first.
            this.tb_value.Text = CRCForModbus(tb_value.Text);//计算CRC
        }

        /// <summary>
        /// Frame layout in hex digits: header 4C8901, enable flag 01 or 00, sequence number from
        /// xuhao, 30-digit name, target route, 485 port, command length and a 34-digit command. Any
        /// failure shows a message box and returns an empty string.
        /// </summary>
        private string get_value()
        {
            string SendData = "4C8901";

            if (cb_enable.IsChecked.GetValueOrDefault())
            {
                SendData += "01";
            }
            else
            {
                SendData += "00";
            }
            SendData += Convert.ToString(int.Parse(xuhao.Content.ToString()), 16).PadLeft(2, '0');
            string nameHex = Utils.Utils.Str2Hex(tb_name.Text);
            // The name's hex is left-padded with zeros to exactly 30 digits (15 bytes); longer
            // names are rejected, not cut.
            if (nameHex.Length < 30)
            {
                for (int i = nameHex.Length; i < 30; i++)
                {
                    nameHex = "0" + nameHex;
                }
            }
            else if (nameHex.Length > 30)
            {
                ZdfFlatUI.ZMessageBox.Show("数据名称超长！！", "错误提示", EnumPromptType.Error);
                return "";
            }
            SendData += nameHex;
            // The route is the selected index plus 25 in hex, without padding: index 0 gives "19",
            // index 6 gives "1f".
            SendData += Convert.ToString(this.cmb_addr.SelectedIndex + 25, 16); //目标路由
            // The port is the selected index plus 1 after a "0": index 0 gives "01".
            SendData += "0" + (this.cmb_485.SelectedIndex + 1).ToString();
            // Command text must be under 34 digits. Its length byte is half the digit count before
            // padding, and zeros are then appended up to 34 digits. Example: "010300000001840A"
            // has 16 digits, so the length is "08" and 18 zeros follow.
            if (this.tb_value.Text.Length < 34)
            {
                string lengthHex = Convert.ToString(this.tb_value.Text.Length / 2, 16);
                if (lengthHex.Length < 2)
                {
                    lengthHex = '0' + lengthHex;
                }
                string command = this.tb_value.Text;
                int len = 34 - command.Length;
                for (int i = 0; i < len; i++)
                {
                    command += "0";
                }


                SendData += lengthHex + command;
                return SendData;
            }
            else
            {
                ZdfFlatUI.ZMessageBox.Show("指令内容超长！！", "错误提示", EnumPromptType.Error);
                return "";
            }
        }

        public string Get_Value
        {
            get { return get_value(); }
        }


        private void tb_save_Click(object sender, RoutedEventArgs e)
        {
          
            // The command must be hex once spaces are removed; the stripped text is written back
            // so get_value measures and pads digits only.
            if(!Regex.IsMatch(tb_value.Text.Replace(" ", ""), "^[0-9A-Fa-f]+$"))
            {
                ZdfFlatUI.ZMessageBox.Show("下发指令请填写16进制字符！！", "错误提示", EnumPromptType.Error);
                return;
            }
            tb_value.Text = tb_value.Text.Replace(" ", "");
            string code=this.get_value();
            // The entry is described as a relay trigger: the name fills both name and state0, and
            // addr takes the combo's display text, not its index.
            HardData h = new HardData();
            h.name = tb_name.Text;
            h.state0 = tb_name.Text;
            h.type = HardwareType.RELAY;
            h.subType = HardwareType.SUB_TYPE_RELAY_TRIGGER;
            h.actionDelay = 1;
            h.addr = cmb_addr.Text;

            // Nothing is raised when get_value failed, since it has already shown its own message;
            // the debug line still runs.
            if (SendEvent!=null && !String.IsNullOrEmpty(code)) SendEvent(new SendHard() { value=code,hardware=h},new EventArgs());
            Debug.WriteLine("长度：" + code.Length.ToString() + " 内容：" + code);
        }

        private void tb_read_Click(object sender, RoutedEventArgs e)
        {

            string xh = "";
            // The sequence number becomes at least two lowercase hex digits: 5 gives "05", 26
            // gives "1a".
            if (int.Parse(xuhao.Content.ToString()) < 16)
            {
                xh = "0" + Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }
            else
            {
                xh = Convert.ToString(int.Parse(xuhao.Content.ToString()), 16);
            }

            // Read request: header 4C8902, a 00 byte, the sequence number, then zero filler.
            string senddata = "4C890200"+xh+"0000000000000000000000000000000000000000000000000000000000000000000000";
            // The form is reset before the request is raised; initUi leaves the route combo and
            // the set-all box as they are.
            initUi() ;
       
            if (SendEvent != null) SendEvent(senddata, new EventArgs());
            Debug.WriteLine(senddata);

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
                // Write-only trigger: assigning any value, true or false, resets the form.
                initUi();
            }
        }
        private void initUi()
        {
            this.cb_enable.IsChecked = false;
            this.tb_name.Text = "数据名称";
            this.cmb_485.SelectedIndex = 0;
         
            tb_value.Text = "";
        }


	}
}
