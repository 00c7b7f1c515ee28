namespace Remote_config_wpf
{
    /// <summary>
    /// A record-by-record read for ReadAllAsync: SendData is the read frame, whose byte 4 takes
    /// each record number from 1 to munber.
    /// </summary>
    public class ReadDataModel
    {
        public int munber;
        public string SendData;
    }

    /// <summary>
    /// One value point of the clock controller: its name and its two hardware addresses.
    /// </summary>
    public class ValueHwModel
    {
        public string name;
        public string addr;
        public string addr2;
    }
}
