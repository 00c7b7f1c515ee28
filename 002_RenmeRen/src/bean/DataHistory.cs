/*
 * One recorded point value with its device name, time and a row index; no logic.
 */
namespace RenmeRen.bean
{
    public class DataHistory
    {
        public string devname { set; get; }

        public string name { set; get; }

        public string time { set; get; }

        public string value { set; get; }
        
        public int index {get; set;}
    }
}
