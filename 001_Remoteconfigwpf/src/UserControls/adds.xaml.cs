/*
 * Shows a titled input box; its OK button raises accept with the control as sender, and the host
 * then reads the typed text through InputValue.
 */
using HandyControl.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// adds.xaml 的交互逻辑
    /// </summary>
    public partial class adds : UserControl
    {
        public adds(string title)
        {
            InitializeComponent();
            Title.Text = title;
        }

        // define the accept method as an event
        public event EventHandler accept;

        // method that raises the accept event
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (accept != null)
            {
                accept(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads and writes the input box directly, so setting it pre-fills the box.
        /// </summary>
        public string InputValue
        {
            get
            {
                return this.input.Text;
            }
            set
            {
                this.input.Text = value;
            }
        }
        private void Done_Button_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
