// Stand-in for HandyControl's Dialog: Show(content) shows the content in a window of its own over the
// program's main window; the user closes it with the window's close button.
using System.Windows;

namespace HandyControl.Controls
{
    public static class Dialog
    {
        public static Window Show(object content)
        {
            var window = new Window
            {
                Content = content,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false
            };
            var owner = Application.Current != null ? Application.Current.MainWindow : null;
            if (owner != null && owner.IsLoaded)
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            window.Show();
            return window;
        }
    }
}
