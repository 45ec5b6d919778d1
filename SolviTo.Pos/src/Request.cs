/*
 * Base for request types, giving them a ToString that lists each non-null runtime property as
 * Name=value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SolviTo.Pos
{

    public abstract class Request
    {
        public override string ToString()
        {
            var members = new List<string>();
            foreach (PropertyInfo property in GetType().GetRuntimeProperties())
            {
                var value = property.GetValue(this);
                // Null properties are left out, so StockID=5 with every other property null prints
                // "[ StockID=5 ]".
                if (value != null)
                {
                    members.Add(property.Name + "=" + value);
                }
            }

            return "[ " + String.Join(", ", members) + " ]";
        }
    }
}
