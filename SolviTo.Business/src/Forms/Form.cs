/*
 * Builds a one-line debug string for any form by reflecting over its properties and listing only
 * those that hold a value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SolviTo.Business.Forms
{
    /// <summary>
    /// The base class of a form.
    /// </summary>
    public abstract class Form
    {
        /// <summary>
        /// Returns an info string in the format: "[ field1={value}, field2={value} ]"
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            List<string> fields= new List<string>();

            foreach (PropertyInfo property in GetType().GetRuntimeProperties())
            {
                object value = property.GetValue(this);

                // A wrapper object is non-null even when unset, so it is tested before the null
                // check and skipped unless HasValue is true.
                if(value is Tools.IValueWrapper valueWrapper)
                {
                    if (valueWrapper.HasValue)
                    {
                        fields.Add($"{property.Name}={valueWrapper}");
                    }
                }
                else if(value != null)
                {
                    fields.Add($"{property.Name}={value}");
                }
            }

            // Line breaks inside values are escaped so the result stays on one line, e.g. "a\nb"
            // prints as a\nb with a literal backslash.
            return "[ " + string.Join(", ", fields.Select(x => x.Replace("\r", "\\r").Replace("\n", "\\n"))) + " ]";
        }
    }
}
