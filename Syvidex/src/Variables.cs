using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Syvidex
{
    /// <summary>
    /// Variable definition.
    /// </summary>
    public class VariableDefinition : IVariableDefinition
    {
        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type of the variable.
        /// </summary>
        public TypeCode ValueType { get; set; }
    }

    /// <summary>
    /// Contains a single application-/page-scope defined variable.
    /// </summary>
    public class Variable : IVariable
    {
        /// <summary>
        /// The default separator used by Parse and ToString(bool).
        /// </summary>
        private const string SEPARATOR = "=";

        /// <summary>
        /// Creates a new instance of a variable and assigns a name and value.
        /// </summary>
        /// <param name="name">The name of the variable.</param>
        /// <param name="value">The value of the variable.</param>
        public Variable(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// Creates a new instance of a variable and assigns a name.
        /// </summary>
        /// <param name="name">The name of the variable.</param>
        public Variable(string name) : this(name, null) { }

        /// <summary>
        /// Parses a single variable from a data string defining both a name and value using the default separator.
        /// </summary>
        public static Variable Parse(string data)
        {
            // The name is trimmed, but the value is passed on untrimmed and stays a string. Text
            // with no separator gives a variable whose value is null.
            if (data.IndexOf(Variable.SEPARATOR) > -1)
            {
                string key = Function.ExtractToken(ref data, Variable.SEPARATOR);
                return new Variable(key.Trim(), data);
            }
            else
                return new Variable(data.Trim());
        }

        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Returns a string representation of this Variable object.
        /// </summary>
        /// <param name="includename">Value indicating whether to include the variable name.</param>
        public string ToString(bool includename)
        {
            if (includename)
                return Name + Variable.SEPARATOR + StringValue;
            else
                return StringValue;
        }

        /// <summary>
        /// Returns a string representation of this Variable object using the specified value separator.
        /// </summary>
        /// <param name="valueSeparator">A string constant separator for separating a name from a value.</param>
        public string ToString(string valueSeparator)
        {
            // A null or empty separator falls back to "=".
            if (!string.IsNullOrEmpty(valueSeparator))
                return Name + valueSeparator + StringValue;
            else
                return Name + Variable.SEPARATOR + StringValue;
        }

        /// <summary>
        /// Gets a value indicating whether the value of the variable is NULL.
        /// </summary>
        public bool IsNull
        {
            get { return Value == null; }
        }
        /// <summary>
        /// Gets the name of this variable.
        /// </summary>
        public string Name { get; private set;}

        /// <summary>
        /// Gets or sets the value of this variable.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets the value type of this variable.
        /// </summary>
        public TypeCode ValueType
        {
            get
            {
                if (this.IsNull)
                    return TypeCode.Empty;

                return Type.GetTypeCode(Value.GetType());
            }
        }

        /// <summary>
        /// Gets the string value of this variable.
        /// </summary>
        public string StringValue
        {
            get
            {
                try
                {
                    // DateTime uses ToIsoDateTime instead of the culture-dependent
                    // Convert.ToString. Other types fall through, and null becomes "".
                    if (Value != null && Value is DateTime)
                        return (DateTimeValue).ToIsoDateTime();

                    return Convert.ToString(Value);
                }
                catch
                {
                    return string.Empty;
                }
            }
            // Stores the string itself, so ValueType becomes String.
            set { Value = value; }
        }

        /// <summary>
        /// Gets the integer value of this variable.
        /// If the value of the variable is of type string, an attempt is made to parse it first.
        /// </summary>
        public int IntegerValue
        {
            get
            {
                try
                {
                    // null gives 0. A string that Convert cannot read goes to the parse helper.
                    return Convert.ToInt32(Value);
                }
                catch
                {
                    return Function.ParseInteger(StringValue);
                }
            }
            set { Value = value; }
        }

        /// <summary>
        /// Gets the boolean value of this variable.
        /// If the value of the variable is of type string, an attempt is made to parse it first.
        /// </summary>
        public bool BooleanValue
        {
            get
            {
                try
                {
                    return Convert.ToBoolean(Value);
                }
                catch
                {
                    return Function.ParseBoolean(StringValue);
                }
            }
            set { Value = value; }
        }

        /// <summary>
        /// Gets the floating-point value of this variable.
        /// An attempt is made to parse the string value of the variable.
        /// </summary>
        public double DoubleValue
        {
            // Always goes through text. A stored double is formatted and then parsed again.
            get { return Function.ParseDouble(StringValue); }
            set { Value = value; }
        }

        /// <summary>
        /// Gets the date/time value of this variable.
        /// An attempt is made to parse the string value of the variable.
        /// </summary>
        public DateTime DateTimeValue
        {
            get
            {
                try
                {
                    // null gives DateTime.MinValue without using the fallback.
                    return Convert.ToDateTime(Value);
                }
                catch
                {
                    return Function.ParseDateTime(StringValue);
                }
            }
            set { Value = value; }
        }
    }

    /// <summary>
    /// Serves as a collection of page-scope variables.
    /// </summary>
    public class VariableCollection : List<Variable>, IVariableCollection, IXmlSerializable
    {
        /// <summary>
        /// Names are unique regardless of case. Adding an existing name overwrites its value.
        /// </summary>
        public VariableCollection() { }
        /// <summary>
        /// Creates a variable collection and populates it with original data.
        /// </summary>
        /// <param name="collection">An object of type IVariables containing the original data.</param>
        public VariableCollection(IVariables collection)
        {
            AddRange(collection);
        }

        public VariableCollection(IEnumerable<Variable> items)
        {
            AddRange(items);
        }
        
        /// <summary>
        /// Gets or sets the name of the collection.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Adds a variable to the collection.
        /// </summary>
        /// <param name="item">An object of type Variable.</param>
        public virtual void Add(Variable item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            int index = IndexOf(item.Name);
            if (index > -1)
            {
                // The existing Variable is updated in place and keeps its original name casing.
                // The passed item itself is not stored.
                this[index].Value = item.Value;
            }
            else
                base.Add(item);
        }

        /// <summary>
        /// Adds a new variable with the specified name and value to the collection.
        /// </summary>
        /// <param name="name">The name of the variable to add.</param>
        /// <param name="value">The value of the variable to add.</param>
        public void Add(string name, object value)
        {
            Add(new Variable(name, value));
        }

        /// <summary>
        /// Adds a new variable with the specified name to the collection.
        /// </summary>
        /// <param name="name">The name of the variable to add.</param>
        public void Add(string name)
        {
            Add(new Variable(name));
        }

        /// <summary>
        /// Adds a range of variables to the collection.
        /// </summary>
        /// <param name="items">An object implementing IEnumerable. </param>
        public void AddRange(IEnumerable<Variable> items)
        {
            // Later duplicates overwrite earlier ones.
            foreach (Variable v in items) Add(v);
        }

        /// <summary>
        /// Adds a range of variables to the collection.
        /// </summary>
        /// <param name="collection">An object implementing IVariables. </param>
        public void AddRange(IVariables collection)
        {
            foreach (string key in collection.GetNames())
                this.Add(key, collection.GetValue(key));
        }

        /// <summary>
        /// Returns the index of a variable in the collection having the specified name.
        /// </summary>
        /// <param name="name">The name of the variable to find.</param>
        /// <returns>The zero-based index of the item found, or -1 if the variable wasn't found.</returns>
        public int IndexOf(string name)
        {
            for (int i=0; i < this.Count; i++)
            {
                // Always case-insensitive, unlike the configurable StartupParameters.
                if (this[i].Name.Equals(name,StringComparison.OrdinalIgnoreCase))
                    return i;
            }

            return -1;
        }

        public void Remove(string name)
        {
            int i = this.IndexOf(name);
            if (i >= 0) this.RemoveAt(i);
        }

        /// <summary>
        /// Gets the variable object with the specified name.
        /// </summary>
        /// <param name="name">The name of the variable to find.</param>
        /// <returns>An object of type Variable, or NULL if the variable wasn't found.</returns>
        public Variable GetItem(string name)
        {
            int index = IndexOf(name);

            if (index > -1)
                return this[index];

            return null;
        }

        public object this[string name]
        {
            get
            {
                int index = IndexOf(name);

                if (index > -1)
                    return this[index].Value;

                return null;
            }
            // The setter adds the variable or overwrites an existing one.
            set { this.Add(name, value); }
        }

        public override string ToString()
        {
            // Every item, the last included, is followed by the separator. An empty collection
            // gives "".
            return ToString("\r\n");
        }

        public string ToString(string itemSeparator)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Variable v in this)
            {
                sb.Append(v.ToString(true));
                sb.Append(itemSeparator);
            }
            return sb.ToString();
        }

        public string ToString(string itemSeparator, string valueSeparator)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Variable v in this)
            {
                sb.Append(v.ToString(valueSeparator));
                sb.Append(itemSeparator);
            }
            return sb.ToString();
        }

        public static VariableCollection Parse(string data)
        {
            VariableCollection vc = new VariableCollection();
            // Each line becomes one variable. A blank line gives a variable with an empty name and
            // a null value.
            StringReader sr = new StringReader(data);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                vc.Add(Variable.Parse(line));
            }
            return vc;
        }

        public static VariableCollection Parse(string data, string itemSeparator, string valueSeparator)
        {
            VariableCollection vc = new VariableCollection();
            StringTokenizer tk = new StringTokenizer(data);
            while (!tk.EndReached)
            {
                // Items are split without quoting, so a separator can never appear inside a value.
                // Values are not trimmed.
                string d = tk.GetNext(itemSeparator);
                string key = Function.ExtractToken(ref d, valueSeparator);
                vc.Add(key, d);

            }
            return vc;
        }

        public static VariableCollection Parse(string[] variabledata)
        {
            VariableCollection vc = new VariableCollection();
            foreach (string data in variabledata)
            {
                vc.Add(Variable.Parse(data));
            }
            return vc;
        }

        public bool Contains(string name)
        {
            return (IndexOf(name) > -1);
        }
        public string[] GetNames()
        {
            return GetNames(null);
        }

        public string[] GetNames(string matchPattern)
        {
            List<string> names = new List<string>();
            foreach (Variable v in this)
            {
                // A null pattern returns every name.
                if (matchPattern == null)
                    names.Add(v.Name);
                else if (v.Name.Match(matchPattern))
                    names.Add(v.Name);
            }
            return names.ToArray();
        }

        /// <summary>
        /// Gets the boolean value of the variable with the specified name.
        /// </summary>
        /// <param name="name">The name of the variable to find.</param>
        /// <returns>Returns a bool value. If the variable wasn't found, FALSE is returned.</returns>
        public bool GetBoolean(string name)
        {
            Variable v = GetItem(name);
            if (v == null) return false;
            return v.BooleanValue;
        }

        /// <summary>
        /// Gets the date/time value of the variable with the specified name.
        /// An attempt is made to parse the variable's string value.
        /// </summary>
        /// <param name="name">The name of the variable to find.</param>
        /// <returns>Returns a DateTime value. If the variable wasn't found, DateTime(0) is returned.</returns>
        public DateTime GetDateTime(string name)
        {
            Variable v = GetItem(name);
            // DateTime(0) equals DateTime.MinValue.
            if (v == null) return new DateTime(0);
            return v.DateTimeValue;
        }

        /// <summary>
        /// Gets the floating point value of the variable with the specified name.
        /// An attempt is made to parse the string value of the variable.
        /// </summary>
        /// <param name="name">The name of the variable to find.</param>
        /// <returns>Returns a double value. If the variable wasn't found, 0 is returned.</returns>
        public double GetDouble(string name)
        {
            Variable v = GetItem(name);
            if (v == null) return 0;
            return v.DoubleValue;
        }

        /// <summary>
        /// Gets the integer value of the variable with the specified name.
        /// If the value of the variable is of type string, an attempt is made to parse it first.
        /// </summary>
        /// <param name="name">The name of the variable to find.</param>
        /// <returns>Returns an int value. If the variable wasn't found, 0 is returned.</returns>
        public int GetInteger(string name)
        {
            Variable v = GetItem(name);
            if (v == null) return 0;
            return v.IntegerValue;
        }

        /// <summary>
        /// Gets the string value of the variable with the specified name.
        /// </summary>
        /// <param name="name">The name of the variable to find.</param>
        /// <returns>Returns a string value. If the variable wasn't found, an empty string instance is returned.</returns>
        public string GetString(string name)
        {
            Variable v = GetItem(name);
            if (v == null) return string.Empty;
            return v.StringValue;
        }

        /// <summary>
        /// Gets the data type of the variable with the specified name.
        /// </summary>
        /// <param name="name">The name of the variable to find.</param>
        /// <returns>Returns an object value.</returns>
        public object GetValue(string name)
        {
            Variable v = GetItem(name);
            if (v == null) return null;
            return v.Value;
        }

        /// <summary>
        /// Returns a value indicating whether the value of a variable is NULL.
        /// </summary>
        /// <param name="name">The name of the variable to check.</param>
        /// <returns>A bool value indicating whether the variable value is NULL. If the variable wasn't found, TRUE is returned.</returns>
        public bool IsNull(string name)
        {
            Variable v = GetItem(name);
            return (v == null || v.Value == null);
        }

        #region Xml serialization (experimental)

        public XmlSchema GetSchema()
        { return null; }

        public void ReadXml(XmlReader reader)
        {
            // Remembers the wrapper element name so its own end tag can end the loop.
            string name = reader.Name;

            // An empty wrapper is consumed and adds no items.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            // ReadElementContent* moves past each Item, so only the other branch needs a Read.
            while (true)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Item")
                {
                    Variable v = new Variable(reader.GetAttribute("name"));
                    var typeName = reader.GetAttribute("type");

                    if (!string.IsNullOrEmpty(typeName))
                    {
                        // WriteXml stores FullName without an assembly name. Type.GetType then
                        // resolves it only from the calling assembly or the core library.
                        v.Value = reader.ReadElementContentAs(
                            Type.GetType(typeName), null
                        );
                    }
                    else
                        v.Value = reader.ReadElementContentAsObject();

                    Add(v);
                }
                else
                {
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == name)
                    {
                        reader.ReadEndElement();
                        break;
                    }
                    reader.Read();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (Variable v in this)
            {
                writer.WriteStartElement("Item");
                writer.WriteAttributeString("name", v.Name);
                // A null value is written with no type and no content. It reads back as an empty
                // string, not null.
                if (!v.IsNull)
                {
                    writer.WriteAttributeString("type", v.Value.GetType().FullName);
                    // Only values that XmlWriter can map to XML types can be written.
                    writer.WriteValue(v.Value);
                }
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
