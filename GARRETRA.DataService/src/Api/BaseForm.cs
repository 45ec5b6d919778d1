/*
 * Gives every form a ToString listing each runtime property as Name=value, so a whole form logs on
 * one line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace GARRETRA.DataService.Api
{
    public abstract class BaseForm
    {
        public override string ToString()
        {
            var props = new List<string>();
            foreach (var prop in GetType().GetRuntimeProperties())
            {
                var val = prop.GetValue(this, null);
                props.Add($"{prop.Name}={val}");
            }
            // Escaping applies to names and values alike; a null value prints as nothing after the
            // equals sign.
            return $"[ {string.Join(", ", props.Select(x => x.Replace("\r", "\\r").Replace("\n", "\\n")))} ]";
        }
    }
}
