// Stand-in for HandyControl's Growl: SuccessGlobal/InfoGlobal/ErrorGlobal show the message in a small
// window at the top right of the screen that closes by itself after a few seconds (or on a click).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace HandyControl.Controls
{
    public static class Growl
    {
        private static int open;

        public static void SuccessGlobal(string message) { Show(message, Brushes.SeaGreen); }

        public static void InfoGlobal(string message) { Show(message, Brushes.SteelBlue); }

        public static void ErrorGlobal(string message) { Show(message, Brushes.Firebrick); }

        private static void Show(string message, Brush color)
        {
            var app = Application.Current;
            if (app == null) return;
            app.Dispatcher.BeginInvoke(new Action(() =>
            {
                var text = new TextBlock { Text = message, Foreground = Brushes.White, Margin = new Thickness(12, 8, 12, 8), TextWrapping = TextWrapping.Wrap, MaxWidth = 300 };
                var window = new Window
                {
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    Topmost = true,
                    ShowInTaskbar = false,
                    ShowActivated = false,
                    Background = color,
                    Content = text
                };
                window.Left = SystemParameters.WorkArea.Right - 340;
                window.Top = SystemParameters.WorkArea.Top + 10 + 50 * (open++ % 10);
                var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };
                timer.Tick += (s, e) => window.Close();
                window.MouseLeftButtonUp += (s, e) => window.Close();
                window.Closed += (s, e) => { timer.Stop(); open--; };
                window.Show();
                timer.Start();
            }));
        }
    }
}
