/*
 * A view of one action step that belongs to a trigger or task, holding wire fields plus text
 * properties. The action, enabled and mode setters fill those text properties, so each Text value
 * is only as current as the last assignment to its number. The action codes come from
 * ControlParams.ActionType.
 */
using System;
using RenmeRen.bean.request;

namespace RenmeRen.bean
{ 
    public class Action
    {
        public int id { get; set; }

        public string triggerId { get; set; }

        public string taskId { get; set; }

        public string order { get; set; }

        public int hwId { get; set; }

        /// <summary>
        /// Backing store for action; its setter is the only place here that also updates
        /// TextAction.
        /// </summary>
        private int _action;
        public int action
        {
            get { return _action; }
            // Any other value, FORWARD included, leaves TextAction as it was, which is null if never
            // set.
            set {
                _action = value;
                if (value == ControlParams.ActionType.OFF)
                    TextAction = "关闭";
                else if (value == ControlParams.ActionType.ON)
                    TextAction = "打开";
                else if (value == ControlParams.ActionType.STOP)
                    TextAction = "停止";
            }
        }

        public string hwName { get; set; }

        public string addr { get; set; }

        public string addr2 { get; set; }

        public int subType { get; set; }

        public int actionDelay { get; set; }

        public int devId { get; set; }

        public string mac { get; set; }

        public string devName { get; set; }

        private string _TextMode;
        /// <summary>
        /// TextMode, TextAction and TextEnable have plain setters, so a direct assignment survives
        /// until the matching number is set again.
        /// </summary>
        public string TextMode
        {
            get { return _TextMode; }
            set { _TextMode = value; }
        }

        private string _TextAction;
        public string TextAction
        {
            get { return _TextAction; }
            set { _TextAction = value; }
        }

        private string _TextEnable;
        public string TextEnable
        {
            get { return _TextEnable; }
            set { _TextEnable = value; }
        }

        private int _enabled;
        public int enabled
        {
            get { return _enabled; }
            // Only 0 reads as disabled here, so 2 counts as enabled; PelvodorTime and Trigger treat
            // only 1 as enabled.
            set { 
                _enabled = value;
                if (value == 0)
                    TextEnable = "未启用";
                else
                    TextEnable = "已启用";
            }
        }

        private int _mode;
        /// <summary>
        /// A mode of 0 gets the label for running whenever the condition holds; any other value,
        /// negative included, gets the label for running only when the condition becomes met.
        /// </summary>
        public int mode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                if (value == 0)
                    TextMode = "满足条件即执行";
                else
                    TextMode = "仅条件变为满足时执行";
            }
        }
    }
}
