// Stand-in for ZdfFlatUI's ZMessageBox: Show(text, title, type) shows a WPF message box with the icon of the type.
using System.Windows;

namespace ZdfFlatUI
{
    public static class ZMessageBox
    {
        public static MessageBoxResult Show(string text, string title, EnumPromptType type)
        {
            var image = type == EnumPromptType.Error ? MessageBoxImage.Error : MessageBoxImage.Information;
            return MessageBox.Show(text, title, MessageBoxButton.OK, image);
        }
    }
}
