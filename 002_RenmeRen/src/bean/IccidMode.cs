namespace RenmeRen.bean
{
    /// <summary>
    /// SIM card status as received. Every field is a string, dates included, and nothing is parsed
    /// here.
    /// </summary>
    public class IccidMode
    {
        public string iccid { get; set; }
        public string msisdn { get; set; }
        public string state { get; set; }
        public string stateMsg { get; set; }
        public string package { get; set; }
        public string usage { get; set; }
        public string activateDate { get; set; }
        public string expireTime { get; set; }
        public string chargeUrl { get; set; }
    }
}
