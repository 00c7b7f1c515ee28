/*
 * Holds a phone number and a password as plain settable strings.
 */
namespace Remote_config_wpf.Model
{
    public class AppCount
    {
        public string Phone { get; set; }
        public string Password { get; set; }
    }
}
