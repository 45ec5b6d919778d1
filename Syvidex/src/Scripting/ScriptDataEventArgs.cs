/*
 * Event data holding one object payload, which handlers may replace through Data.
 */
using System;

namespace Syvidex.Scripting
{
    public class ScriptDataEventArgs : EventArgs
    {
        public ScriptDataEventArgs(object data)
        {
            this.Data = data;
        }

        public object Data { get; set; }
    }
}
