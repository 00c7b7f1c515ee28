// Stand-in for HandyControl's ComboBox: the WPF ComboBox under HandyControl's name.
namespace HandyControl.Controls
{
    public class ComboBox : System.Windows.Controls.ComboBox
    {
    }
}
