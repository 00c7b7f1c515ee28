/*
 * A scene in a group with its name and intro text; no logic.
 */
namespace RenmeRen.bean
{ 
    public class SceneMode
    {
        public int id { get; set; }

        public int gid { get; set; }

        public string name { get; set; }

        public string intro { get; set; }
    }
}
