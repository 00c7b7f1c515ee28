namespace Remote_config_wpf.help
{
    /// <summary>
    /// Values the clock controller's second server takes with each request (MainWindow.ClockController).
    /// </summary>
    public class APIMethodHelper
    {
        private static readonly APIMethodHelper instance = new APIMethodHelper();

        public static APIMethodHelper GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Sent as the ccid of every post to the second server; empty until something sets it.
        /// </summary>
        public string APIccid { get; set; } = "";
    }
}
