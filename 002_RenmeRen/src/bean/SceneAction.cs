namespace RenmeRen.bean
{ 
    /// <summary>
    /// One hardware action inside a scene.
    /// </summary>
    public class SceneAction
    {
        public int id { get; set; }

        public int sid { get; set; }

        public int hwId { get; set; }

        private int _action;
        public int action 
        { 
            get { return _action; }
            // 0, 1 and 2 get the same labels as Action.TextAction. Any other value leaves
            // actionInfo as it was.
            set { 
                _action = value;
                if (value == 0)
                    actionInfo = "关闭";
                else if (value == 1)
                    actionInfo = "打开";
                else if (value == 2)
                    actionInfo = "停止";
            }
        }

        public string actionInfo { get; set; }

        public string addr { get; set; }

        public string addr2 { get; set; }

        public int subType { get; set; }

        public int actionDelay { get; set; }

        public string name { get; set; }

        public int devId { get; set; }

        public string mac { get; set; }

        public string devName { get; set; }
    }
}
