/*
 * Holds an integer Index in a plain backing field, and its combo box selection handler does
 * nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Remote_config_wpf.UserControls
{
    /// <summary>
    /// outype.xaml 的交互逻辑
    /// </summary>
    public partial class outype : System.Windows.Controls.UserControl
    {
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        private int index = 0;
        public outype()
        {
            InitializeComponent();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }


    }
}
