/*
 * One step of a scene: a hardware point with its address, subtype, delay and device, plus an
 * action code whose setter fills actionInfo. The codes come from ControlParams.ActionType.
 */
using RenmeRen.bean.request;

namespace RenmeRen.bean
{ 
    public class SceneAction
    {
        public int id { get; set; }

        public int sid { get; set; }

        public int hwId { get; set; }

        private int _action;
        public int action 
        { 
            get { return _action; }
            // The same labels as Action.TextAction. Any other value leaves actionInfo as it was.
            set { 
                _action = value;
                if (value == ControlParams.ActionType.OFF)
                    actionInfo = "关闭";
                else if (value == ControlParams.ActionType.ON)
                    actionInfo = "打开";
                else if (value == ControlParams.ActionType.STOP)
                    actionInfo = "停止";
            }
        }

        /// <summary>
        /// actionInfo has a plain setter, so a direct assignment stays until action is set again.
        /// </summary>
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
