/*
 * Edits one scene step as an 8-hex-character string: actuator number, action code and a 16-bit
 * time. The Value getter builds the string from the controls and returns an empty string when the
 * step is disabled. The setter parses a string back and treats 00000000 as an unused slot. The
 * selection handler enables the time box only for action codes 2 to 4.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// scenceoneaction.xaml 的交互逻辑
    /// </summary>
    public partial class ScenceOneAction : UserControl
    {
        public ScenceOneAction()
        {
            InitializeComponent();

            // The entries are A01 to A24, and the selected index plus one is the actuator number
            // in the string.
            for (int i = 1; i <= 24; i++)
            {
                CmbMunber.Items.Add("A" + i.ToString().PadLeft(2, '0'));
            }
        }

        /// <summary>
        /// Any assigned value resets the step; the value itself is ignored.
        /// </summary>
        public bool InitUi
        {
            set
            {
                CbEnable.IsChecked = false;
                CmbMunber.SelectedIndex = 0; //执行器编号
                CmbControlType.SelectedIndex = 0; //执行动作
                TbTime.Text = "1"; //动作时间
            }
        }

        public string Value
        {
            get
            {
                string data = "";

                if (CbEnable.IsChecked == false)
                    return "";


                data = Convert.ToString(CmbMunber.SelectedIndex + 1, 16).PadLeft(2, '0'); //执行器编号
                // The action code is the combo index itself, not shifted by one.
                data += Convert.ToString(CmbControlType.SelectedIndex, 16).PadLeft(2, '0'); //执行动作

                // Time is written only for codes 2, 3 and 4. For example, A03 with code 2 and 10
                // seconds gives "0302000a".
                if (CmbControlType.SelectedIndex == 2 || CmbControlType.SelectedIndex == 3 || CmbControlType.SelectedIndex == 4) //如果是点动 延时
                    data += Convert.ToString(int.Parse(TbTime.Text), 16).PadLeft(4, '0'); //动作时间
                else
                    data += "0000"; //动作时间
                return data;
            }
            set
            {
                string data = value;
                // All zeros marks an unused slot.
                if (data == "00000000")
                {
                    CbEnable.IsChecked = false;
                    CmbMunber.SelectedIndex = 0; //执行器编号
                    CmbControlType.SelectedIndex = 0; //执行动作
                    TbTime.Text = "1"; //动作时间
                }
                else
                {
                    CbEnable.IsChecked = true;
                    CmbMunber.SelectedIndex = Convert.ToInt32(data.Substring(0, 2), 16) - 1; //执行器编号
                    // Setting this index raises the selection handler, which enables or disables
                    // TbTime.
                    CmbControlType.SelectedIndex = Convert.ToInt32(data.Substring(2, 2), 16); //执行动作

                    // For other codes TbTime keeps its previous text.
                    if (CmbControlType.SelectedIndex == 2 || CmbControlType.SelectedIndex == 3 || CmbControlType.SelectedIndex == 4) //如果是点动 延时
                        TbTime.Text = Convert.ToInt32(data.Substring(4, 4), 16).ToString(); //动作时间
                           
                }
            }
        }

        /// <summary>
        /// 动作切换操时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // TbTime can still be null while InitializeComponent raises this event.
            if (TbTime != null)
            {
                if (CmbControlType.SelectedIndex == 2 || CmbControlType.SelectedIndex == 3 || CmbControlType.SelectedIndex == 4)
                    TbTime.IsEnabled = true; //动作时间
                else
                    TbTime.IsEnabled = false; //动作时间
            }
        }
        
    }
}
