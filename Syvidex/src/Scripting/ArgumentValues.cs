/*
 * A list of loosely typed argument values that answers the IArguments accessors by position. Every
 * typed getter goes through GetString, so an out-of-range index or a null entry becomes an empty
 * string before Function parses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syvidex.Scripting
{
    public class ArgumentValues : List<object>, IArguments
    {
        /// <summary>
        /// Explicit IArguments member that forwards to the inherited List&lt;object&gt;.ToArray.
        /// </summary>
        object[] IArguments.ToArray()
        {
            return ToArray();
        }

        #region IArguments Members

        public object GetValue(int index)
        {
            // An index below zero or past the end returns null instead of throwing.
            if (index > -1 && index < this.Count)
                return this[index];
            return null;
        }

        public string GetString(int index)
        {
            var r = GetValue(index);
            return r == null ? string.Empty : r.ToString();
        }

        public string[] GetStrings()
        {
            List<string> r = new List<string>();
            foreach (var v in this)
                r.Add(v == null ? string.Empty : v.ToString());
            return r.ToArray();
        }

        public int GetInteger(int index)
        {
            return Function.ParseInteger(GetString(index));
        }

        public double GetDouble(int index)
        {
            return Function.ParseDouble(GetString(index));
        }

        public bool GetBoolean(int index)
        {
            return Function.ParseBoolean(GetString(index));
        }

        public DateTime GetDateTime(int index)
        {
            return Function.ParseDateTime(GetString(index));
        }

        #endregion
    }
}
