/*
 * Plain data holders: HardData carries a device's numeric ids, type codes, action delay, two
 * addresses, unit, two state labels and icon, and SendHard pairs one such record with a string
 * value.
 */
namespace Remote_config_wpf.Model
{
    public class HardData
    {
        public int devId { get; set; }

        public string name { get; set; }

        public int type { get; set; }

        public int subType { get; set; }

        public int actionDelay { get; set; }

        public string addr { get; set; }

        public string addr2 { get; set; }

        public string unit { get; set; }

        public string state0 { get; set; }

        public string state1 { get; set; }

        public string icon { get; set; }

        public int id { get; set; }
    }

    public class SendHard
    {
        public string value { get; set; }
        public HardData hardware { get; set; }
    }
}
