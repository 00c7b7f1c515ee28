// Stand-in for HandyControl's GlowWindow: the program's main window derives from it; here it is a plain Window.
using System.Windows;

namespace HandyControl.Controls
{
    public class GlowWindow : Window
    {
    }
}
