/*
 * Declares the WPF application class, which adds no behavior of its own.
 */
using System.Windows;

namespace Remote_config_wpf
{
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Does nothing beyond running the base Application constructor.
        /// </summary>
        public App()
        {
        }
    }
}
