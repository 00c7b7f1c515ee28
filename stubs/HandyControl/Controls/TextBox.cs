// Stand-in for HandyControl's TextBox (hc:TextBox in the program's XAML): the WPF TextBox under HandyControl's name.
namespace HandyControl.Controls
{
    public class TextBox : System.Windows.Controls.TextBox
    {
    }
}
