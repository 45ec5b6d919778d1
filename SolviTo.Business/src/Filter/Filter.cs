using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The base class of a filter.
    /// </summary>
    public abstract class Filter
    {
        /// <summary>
        /// Returns an info string in the format: "[ filter1={value}, filter2={value} ]"
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Unlike forms, filters have no wrapper handling and do not escape line breaks, so a
            // string with a newline spreads the text over several lines.
            List<string> fields = new List<string>();

            foreach (PropertyInfo property in this.GetType().GetRuntimeProperties())
            {
                object value = property.GetValue(this);
                
                // Null marks a filter that is not applied and is left out. Non-nullable members
                // such as Status are therefore always listed, even at their default.
                if (value != null)
                {
                    fields.Add($"{property.Name}={value}");
                }
            }

            // A filter with no set values renders as "[  ]".
            return "[ " + string.Join(", ", fields) + " ]";
        }
    }
}
