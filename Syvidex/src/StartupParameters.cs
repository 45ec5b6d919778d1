using System;
using System.Collections.Generic;
using System.Linq;

namespace Syvidex
{
    /// <summary>
    /// A class to easily read startup parameters.
    /// </summary>
    public class StartupParameters
    {
        /// <summary>
        /// An inner class that represents an object of a startup parameter.
        /// </summary>
        private class Parameter
        {
            private string name;
            private string value;

            public Parameter(string name, string value)
            {
                this.name = name;
                this.value = value;
            }

            /// <summary>
            /// Gets the name of the parameter.
            /// </summary>
            public string Name { get { return name; } }

            /// <summary>
            /// Gets the value of the parameter.
            /// </summary>
            public string Value { get { return value; } }
        }

        /// <summary>
        /// Kept in command-line order, duplicates included. Every lookup returns the first match.
        /// </summary>
        private List<Parameter> parameters;
        /// <summary>
        /// Arguments that are not switches are kept here in order. This includes a bare "/".
        /// </summary>
        private List<string> data;

        public StartupParameters()
        {
            parameters = new List<Parameter>();
            data = new List<string>();
        }

        /// <summary>
        /// Creates the StartupParameters instance and populates it with data.
        /// </summary>
        /// <param name="args">The command-line arguments.</param>
        public StartupParameters(string[] args) : this()
        {
            Parse(args);
        }

        /// <summary>
        /// Parses and re-populates the startup parameter list with new data.
        /// </summary>
        /// <param name="args">An array of the startup parameters.</param>
        public void Parse(string[] args)
        {
            // Parse replaces any earlier results; it never merges with them.
            Clear();

            for (int arg = 0; arg < args.Length; arg++)
            {
                // A lone "/" is too short to be a switch and falls through to data.
                if (args[arg].StartsWith("/") && args[arg].Length > 1)
                {
                    // The split is at the first colon only, so later colons stay in the value. For
                    // example "/out:c:\x" gives name "out" and value "c:\x".
                    int cln = args[arg].IndexOf(':');
                    if (cln > -1)
                    {
                        parameters.Add(
                            new Parameter(
                                args[arg].Substring(1,cln-1),
                                args[arg].Substring(cln+1)
                            )
                        );
                    }
                    else
                    {
                        // A switch without a colon gets an empty value. GetValue then returns the
                        // same "" as for a missing switch, so use Contains to tell the two apart.
                        parameters.Add(
                            new Parameter(
                                args[arg].Substring(1),
                                ""
                            )
                        );
                    }
                }
                else
                {
                    data.Add(args[arg]);
                }
            }
        }

        /// <summary>
        /// Clears the startup parameter list.
        /// </summary>
        public void Clear()
        {
            parameters.Clear();
            data.Clear();
        }

        /// <summary>
        /// Returns true if this instance contains a specific startup parameter.
        /// </summary>
        /// <param name="name">The name of the parameter to check.</param>
        public bool Contains(string name)
        {
            return (IndexOf(name) > -1);
        }

        /// <summary>
        /// Checks if the startup parameter list contains one of several strings.
        /// </summary>
        /// <param name="names">A one-dimensional array of strings.</param>
        [Obsolete("Use StartupParameters.Contains(params string[])")]
        public bool ContainsOneOf(params string[] names)
        {
            return Contains(names);
        }

        /// <summary>
        /// Checks if the startup parameter list contains one of several strings.
        /// </summary>
        /// <param name="names">A one-dimensional array of strings.</param>
        public bool Contains(params string[] names)
        {
            // Names are tested in the order given. An empty array returns false.
            foreach (string name in names)
                if (Contains(name)) return true;

            return false;
        }

        /// <summary>
        /// Returns a value indicating whether the startup parameters contain a command for viewing help information, i.e. "/?" or "/h" or "/help".
        /// </summary>
        public bool ContainsHelp
        {
            // These names follow IgnoreCase, so "/H" counts only when IgnoreCase is true.
            get { return Contains("?", "h", "help"); }
        }

        /// <summary>
        /// Returns an array of the names of all startup parameters.
        /// </summary>
        public string[] GetNames()
        {
            List<string> l = new List<string>();
            foreach (Parameter p in parameters) l.Add(p.Name);
            return l.ToArray();
        }

        /// <summary>
        /// Returns the value of a specific startup parameter. 
        /// If more than one startup parameter has the same name, the first parameter is used.
        /// </summary>
        /// <param name="name">The name of the parameter to find.</param>
        /// <returns>A string containing the value of the requested parameter, or an empty string if the parameter wasn't found.</returns>
        public string GetValue(string name)
        {
            int index = IndexOf(name);
            if (index > -1)
                return parameters[index].Value;
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns the value of any of several startup parameters. 
        /// The method returns the value of the parameter for which a name is found first.
        /// </summary>
        /// <param name="names">An array of names of the parameters to find.</param>
        /// <returns>A string containing the value of the requested parameter, 
        /// or an empty string if neither of the parameters were found.</returns>
        public string GetValue(params string[] names)
        {
            // Priority comes from the order of the names, not the command-line order. With "/b:2
            // /a:1", GetValue("a", "b") returns "1".
            foreach (string name in names)
            {
                int index = IndexOf(name);
                if (index > -1)
                    return parameters[index].Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns all values of a startup parameter in an array.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <returns>A string array of the values with the specified name. If none found, an empty array is returned.</returns>
        public string[] GetValues(string name)
        {
            List<string> l = new List<string>();

            foreach (Parameter p in parameters)
            {
                if (CompareNames(p.Name, name))
                    l.Add(p.Value);
            }

            return l.ToArray();
        }

        /// <summary>
        /// Returns the value of the specified startup parameter as an array of strings
        /// by splitting it at commas. If the parameter wasn't found, an array holding a single empty string is returned.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <returns>An array of strings.</returns>
        public string[] GetListValue(string name)
        {
            // A missing parameter yields "", which splits into one empty element. "/l:a,,b" gives
            // three entries, one of them empty.
            return GetValue(name).Split(',');
        }

        /// <summary>
        /// Compares the names of the startup parameters.
        /// </summary>
        /// <param name="name1">The first string.</param>
        /// <param name="name2">The second string.</param>
        private bool CompareNames(string name1, string name2)
        {
            // IgnoreCase is read on every comparison, so changing it after Parse affects later
            // lookups at once. Names are stored exactly as typed.
            return name1.Equals(name2, IgnoreCase ?
                StringComparison.OrdinalIgnoreCase :
                StringComparison.Ordinal
            );
        }

        /// <summary>
        /// Private method used to locate a startup parameter.
        /// </summary>
        /// <param name="name">The name of the parameter to find.</param>
        /// <returns>The list index of the parameter, or -1 if it was't found.</returns>
        private int IndexOf(string name)
        {
            for (int i = 0; i < parameters.Count; i++)
            {
                if (CompareNames(
                        parameters[i].Name, name
                    ))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Gets the number of startup parameters found.
        /// </summary>
        public int Count
        {
            get { return parameters.Count; }
        }

        /// <summary>
        /// Gets additional data specified in the startup parameters, enclosed in double-quotes to define it as a single string.
        /// </summary>
        public string[] Data
        {
            // Returns a copy, so callers cannot change the internal list.
            get { return data.ToArray(); }
        }

        /// <summary>
        /// Returns one single string containing all additional data specified in the startup parameters.
        /// </summary>
        public string AllData
        {
            // Items are joined with single spaces. Original spacing and quotes are not restored.
            get { return string.Join(" ", data.ToArray()); }
        }

        /// <summary>
        /// Gets or sets the option that indicates whether parameter names are handled case-insensitively.
        /// </summary>
        public bool IgnoreCase { get; set; }
    }
}
