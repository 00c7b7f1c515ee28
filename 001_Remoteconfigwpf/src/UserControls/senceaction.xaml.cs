/*
 * Configures one scene relay action. CmbAddr lists the addresses from addrs.jdq, CmbType picks the
 * action, and two text boxes hold the jog and delay times. getCheck validates only the times the
 * selected action uses, and the selection handler enables the same boxes, so only the fields that
 * count can be edited.
 */
using Remote_config_wpf.Utils;
using System.Windows;
using System.Windows.Controls;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// senceaction.xaml 的交互逻辑
    /// </summary>
    public partial class SenceAction : UserControl
    {
        private addrs addrs = new addrs();

        public SenceAction()
        {
            InitializeComponent();
            // The relay address list comes from addrs.jdq.
            CmbAddr.ItemsSource = addrs.jdq;
        }

        /// <summary>
        /// Any assigned value resets the action; the value itself is ignored.
        /// </summary>
        public bool InitUi
        {
            set
            {
                IsEnable.IsChecked = false;
                CmbAddr.SelectedIndex = 0; //执行器编号
                CmbType.SelectedIndex = 0; //执行动作
                TbJogyActionTime.Text = "1"; //动作时间
                TbDelayActionTime.Text = "1"; //动作时间
            }
        }

        public bool getCheck
        {
            get
            {
                // Codes 0 and 1, and also -1 when nothing is selected, need no time. Code 2 needs
                // the jog time, 3 and 5 the delay time, and 4 both. Any index above 5 fails.
                if (CmbType.SelectedIndex <= 1)//'00':'关','01':'开',
                {
                    return true;
                }
                else if (CmbType.SelectedIndex == 2)//'02':'点动',
                {
                    // The time has to be an integer from 1 to 65535 as judged by Utils.IsNumber.
                    return Utils.Utils.IsNumber(TbJogyActionTime.Text, 1, 65535);
                }
                else if (CmbType.SelectedIndex == 3 || CmbType.SelectedIndex == 5)//'03':'延时开',
                {
                    return Utils.Utils.IsNumber(TbDelayActionTime.Text, 1, 65535);
                }
                else if (CmbType.SelectedIndex == 4)//'04':'延时点动',
                {

                    return Utils.Utils.IsNumber(TbDelayActionTime.Text, 1, 65535) && Utils.Utils.IsNumber(TbJogyActionTime.Text, 1, 65535);
                }
                return false;
            }
        }

        /// <summary>
        /// 动作切换操时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both boxes can be null while InitializeComponent raises this event. The enabling
            // below follows the same code groups as getCheck.
            if (TbDelayActionTime != null && TbJogyActionTime != null)
            {
                if (CmbType.SelectedIndex <= 1)
                {
                    TbDelayActionTime.IsEnabled = false; //动作时间
                    TbJogyActionTime.IsEnabled = false; //动作时间
                }
                else if (CmbType.SelectedIndex == 2)
                {
                    TbDelayActionTime.IsEnabled = false; //动作时间
                    TbJogyActionTime.IsEnabled = true; //动作时间

                }
                else if (CmbType.SelectedIndex == 3)
                {
                    TbDelayActionTime.IsEnabled = true; //动作时间
                    TbJogyActionTime.IsEnabled = false; //动作时间
                }
                else if (CmbType.SelectedIndex == 4)
                {
                    TbDelayActionTime.IsEnabled = true; //动作时间
                    TbJogyActionTime.IsEnabled = true; //动作时间
                }
                else if (CmbType.SelectedIndex == 5)
                {
                    TbDelayActionTime.IsEnabled = true; //动作时间
                    TbJogyActionTime.IsEnabled = false; //动作时间
                }
            }
        }
    }
}
