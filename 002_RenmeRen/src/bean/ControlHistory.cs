/*
 * One row of a control log: the user, the device and hardware point, the cmd and response strings
 * with their ctime and rtime, and the action code. No member has logic.
 */
namespace RenmeRen.bean
{ 
    public class ControlHistory
    {
        public int index { get; set; }
        public string userName { get; set; }
        public string tel { get; set; }
        public string devName { get; set; }
        public string mac { get; set; }
        public int hwId { get; set; }
        public string hwName { get; set; }
        public string ctime { get; set; }
        public string rtime { get; set; }
        public string cmd { get; set; }
        public string response { get; set; }
        public int action { get; set; }
        public string description { get; set; }
    }
}
