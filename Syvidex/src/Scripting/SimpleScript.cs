/*
 * Fills {name} and {name:format} placeholders in a template with variable values, falling back to
 * GetValueForUnknownIdentifier for unknown names. Parse repeatedly moves the text before the next
 * '{' into the result, resolves the placeholder through Identifier, and continues after its '}'. A
 * doubled '{{' yields one literal '{'. A '{' without a closing '}' is copied through unchanged,
 * along with the rest of the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Syvidex.Scripting
{
    public class SimpleScript : AbstractScriptParser
    {
        private const char starttoken = '{';
        private const char endtoken = '}';

        public SimpleScript() { }
        public SimpleScript(params Variable[] vars) : base(vars) { }

        public override string Parse(string script)
        {
            StringBuilder builder = new StringBuilder();
            while (script.Length > 0)
            {
                var i = script.IndexOf(starttoken);
                if (i > -1)
                {
                    if ((i + 1) < script.Length)
                    {
                        // '{{' is an escape: the text up to and including the first brace is kept
                        // and the second brace is dropped, so 'a{{b' gives 'a{b'.
                        if (script[i + 1] == starttoken)
                        {
                            builder.Append(script.Substring(0, i + 1));
                            script = script.Remove(0, i + 2);
                        }
                        else
                        {
                            var end = script.IndexOf(endtoken, i);
                            if (end > -1)
                            {
                                // The placeholder text is trimmed before splitting, so '{
                                // Total:0.00 }' names Total with the format '0.00'.
                                var id = new Identifier(script.Substring(i + 1, end - (i + 1)).Trim());
                                // Unlike LineScript, the fallback value for an unknown name is not
                                // stored, so it is requested again for each occurrence.
                                var value = Variables.Contains(id.Name) ? Variables[id.Name] : GetValueForUnknownIdentifier(id.Name);
                                var formatted = id.ProcessValue(value);
                                builder.Append(script.Substring(0, i));
                                builder.Append(formatted);
                                script = script.Remove(0, end + 1);
                            }
                            else
                            {
                                builder.Append(script);
                                script = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        builder.Append(script);
                        script = string.Empty;
                    }
                }
                else
                {
                    builder.Append(script);
                    script = string.Empty;
                }
            }
            return builder.ToString();
        }

        private class Identifier
        {
            private string format;

            public Identifier(string ident)
            {
                Name = ident;
                // Only the first ':' separates, so '{Start:HH:mm}' keeps 'HH:mm' as the format.
                var items = ident.Split(new[] { ':' }, 2);
                if (items.Length > 1)
                {
                    Name = items[0];
                    format = items[1];
                }
            }

            /// <summary>
            /// 'DATE' in any case becomes the short-date pattern 'd'. Any other format goes into a
            /// composite '{0:format}', so '0.00' renders 3.14159 as '3.14'. A format that
            /// string.Format rejects leaves the raw value, and no format returns the value
            /// unchanged.
            /// </summary>
            public object ProcessValue(object value)
            {
                if (!string.IsNullOrEmpty(format))
                    try
                    {
                        if (format.ToUpper() == "DATE") format = "d";
                        if (value is DateTime && string.IsNullOrEmpty(format))
                            value = ((DateTime)value).ToIsoDateTime();
                        else
                            value = string.Format("{0:" + format + "}", value);
                    }
                    catch { }
                return value;
            }

            public string Name { get; private set; }
        }

    }
}
