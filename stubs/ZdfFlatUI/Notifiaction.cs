// Stand-in for ZdfFlatUI's Notifiaction and NotifiactionModel: AddNotifiaction shows the model's Title and
// Content in a small window at the bottom right of the screen that closes by itself after a few seconds.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace ZdfFlatUI
{
    public class NotifiactionModel
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public EnumPromptType NotifiactionType { get; set; }
    }

    public class Notifiaction
    {
        private int open;

        public void AddNotifiaction(NotifiactionModel model)
        {
            var app = Application.Current;
            if (app == null) return;
            app.Dispatcher.BeginInvoke(new Action(() =>
            {
                var panel = new StackPanel { Margin = new Thickness(12, 8, 12, 8), MaxWidth = 300 };
                panel.Children.Add(new TextBlock { Text = model.Title, FontWeight = FontWeights.Bold, Foreground = Brushes.White });
                panel.Children.Add(new TextBlock { Text = model.Content, Foreground = Brushes.White, TextWrapping = TextWrapping.Wrap });
                var window = new Window
                {
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    Topmost = true,
                    ShowInTaskbar = false,
                    ShowActivated = false,
                    Background = model.NotifiactionType == EnumPromptType.Error ? Brushes.Firebrick
                        : model.NotifiactionType == EnumPromptType.Success ? Brushes.SeaGreen : Brushes.SteelBlue,
                    Content = panel
                };
                window.Left = SystemParameters.WorkArea.Right - 340;
                window.Top = SystemParameters.WorkArea.Bottom - 80 - 70 * (open++ % 8);
                var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(4) };
                timer.Tick += (s, e) => window.Close();
                window.MouseLeftButtonUp += (s, e) => window.Close();
                window.Closed += (s, e) => { timer.Stop(); open--; };
                window.Show();
                timer.Start();
            }));
        }
    }
}
