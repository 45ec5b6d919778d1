/*
 * Expands text by replacing $NAME variable references with their stored values and @NAME(arg;arg)
 * macro calls with whatever the registered macro delegate returns. Parse walks the text with a
 * ScriptParser, copies literal runs and resolves each token; macro arguments are split on
 * top-level semicolons and, unless the macro sets SkipParsing, expanded recursively before the
 * macro runs. Macros sit in a MacroCollection matched by upper-cased name, and AddStandardMacros
 * fills it with the built-in set. Table macros store a DataTable as a variable that GETFIELD,
 * GETFIELDCOUNT and GETROWCOUNT read back, and many macros turn exceptions into the parsed
 * ErrorString.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace Syvidex.Scripting
{

    public class LineScript : AbstractScriptParser
    {
        /// <summary>
        /// Characters that may form a variable or macro name. Digits and '.' are allowed, so
        /// '$A.B1' reads as one name.
        /// </summary>
        private const string identTokens = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_.";
        private const char variableToken = '$';
        private const char commentToken = '\'';
        private const char macroToken = '@';

        /// <summary>
        /// Registered macros. The collection is created empty by the variable constructor, which
        /// every other constructor chains to.
        /// </summary>
        private MacroCollection macros;

        /// <summary>
        /// Raised for each variable reference and for each macro that is found, before its value is
        /// appended. An unknown macro does not raise it.
        /// </summary>
        public event LineScriptEventHandler IdentifierFound;

        public LineScript() : this(null) { }

        /// <summary>
        /// Text returned by failing macros. GetErrorString parses it on each call, so it may itself
        /// contain variables or macros.
        /// </summary>
        private string errorString = "#ERR#";
        public LineScript(params Variable[] vars) : base(vars) 
        {
            macros = new MacroCollection();
        }

        /// <summary>
        /// Chains to the parameterless constructor, then registers the standard macros.
        /// </summary>
        public LineScript(bool enablemacros) : this() 
        {
            AddStandardMacros();
        }

        #region Statics

        /// <summary>
        /// Reads the longest run of identifier characters and upper-cases it, so '$total' and
        /// '$TOTAL' name the same variable. When no identifier character follows but a backslash
        /// does, the backslash is consumed. For '$\NAME', Parse writes '$' and then copies 'NAME'
        /// as plain text, giving a literal '$NAME'.
        /// </summary>
        private static string ExtractIdentifier(ScriptParser parser)
        {
            StringBuilder str = new StringBuilder();
            while (!parser.IsEmpty && identTokens.IndexOf(parser.PeekString(1)) >= 0)
                str.Append(parser.Get());
            if ((str.Length == 0) && (!parser.IsEmpty) && (parser.Peek() == '\\'))
                parser.Remove();
            return str.ToString().ToUpper();
        }

        private string ExtractParameterString(ScriptParser s)
        {
            StringBuilder str = new StringBuilder(ExtractIdentifier(s));
            if (s.Peek() == '(')
            {
                int i = FindClosingParanthesis(s.ToString(), 1);
                if (i > -1)
                {
                    s.Remove();
                    str.Append(s.GetString(i - 1));
                    s.Remove();
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// Scans from startindex with depth already at one, standing for an opening parenthesis
        /// just before it. Returns the index where nesting falls to zero, or -1 if the text ends
        /// first.
        /// </summary>
        private int FindClosingParanthesis(string s, int startindex)
        {
            int depth = 1;
            for (int i = startindex; i < s.Length; i++)
            {
                switch (s[i])
                {
                    case '(': depth++; break;
                    case ')': depth--; break;
                }
                if (depth == 0) return i;
            }
            return -1;
        }

        private int FindParameterSeparator(string s)
        {
            int depth = 0;
            for (int i = 0; i < s.Length; i++)
            {
                switch (s[i])
                {
                    case '(': depth++; break;
                    case ')': depth--; break;
                    case ';': if (depth == 0) return i; else break;
                }
            }
            return -1;
        }

        #endregion

        /// <summary>
        /// An unknown name is filled from GetValueForUnknownIdentifier and added to Variables, so
        /// later references reuse that value instead of asking again.
        /// </summary>
        private string GetVariableValue(string identifier)
        {
            var v = Variables.GetItem(identifier);
            if (v == null)
            {
                v = new Variable(identifier, GetValueForUnknownIdentifier(identifier));
                Variables.Add(v);
            }
            // Renders by runtime type. Null becomes empty and DateTime becomes yyyyMMddHHmmss. A
            // double has any comma turned into a dot, so '3,5' under a comma culture becomes
            // '3.5'. A bool becomes '1' or '0', a string array becomes the marker '_ARRAY_', and
            // anything else goes through StringValue.
            return v.IsNull ? string.Empty :
                v.Value.GetType() == typeof(DateTime) ?
                v.DateTimeValue.ToString("yyyyMMddHHmmss") :
                v.Value.GetType() == typeof(double) ?
                v.DoubleValue.ToString().Replace(',', '.') :
                v.Value.GetType() == typeof(bool) ?
                (v.BooleanValue ? "1" : "0") :
                v.Value.GetType() == typeof(string[]) ? 
                "_ARRAY_" : 
                v.StringValue;
        }

        private string GetErrorString()
        {
            return Parse(errorString);
        }

        /// <summary>
        /// Maps a few single-letter codes before falling back to DateTime.ToString. The calling
        /// macros catch the FormatException that a bad pattern throws. Codes are case-sensitive, so
        /// 'W' and 'w' differ.
        /// </summary>
        private string GetDateTimeString(DateTime value, string format)
        {
            switch(format)
            {
                // An empty format gives the culture's short date.
                case "":
                    return value.ToShortDateString();
                // DayOfWeek counts Sunday as 0. It is mapped to 7, so Monday to Sunday run 1 to 7.
                case "W":
                    int x = (int)value.DayOfWeek;
                    return x == 0 ? "7" : x.ToString();
                case "w":
                // The padding width is the format length, so 'ww' turns week 5 into '05' and 'w'
                // leaves it as '5'.
                case "ww":
                    return Function.GetNorwegianWeekNumber(value).ToString().PadLeft(format.Length, '0');
                // Gives the last digit of the year only.
                case "Y":
                    string year = value.Year.ToString();
                    return year.Substring(year.Length - 1, 1);
                case "j":
                    return value.DayOfYear.ToString();
                default:
                    return value.ToString(format);


            }
        }

        /// <summary>
        /// Copies literal text and resolves one '$' or '@' token per loop pass until the parser is
        /// exhausted.
        /// </summary>
        public override string Parse(string scriptSource)
        {
            // ScriptParser's constructor skips leading whitespace. Leading spaces and line breaks
            // of the source, and of each recursively parsed argument, are therefore dropped.
            var parser = new ScriptParser(scriptSource);
            var builder = new StringBuilder();
            while (!parser.IsEmpty)
            {
                // IndexOfAny is relative to the parser's current position, which is what GetString
                // on the next line expects.
                var i = parser.IndexOfAny(new char[] { variableToken, macroToken });
                if (i < 0)
                {
                    // No token remains, so the rest is appended (ToString returns the unread text)
                    // and the loop ends.
                    builder.Append(parser);
                    parser.Clear();
                }
                else
                {
                    builder.Append(parser.GetString(i));
                    var tok = parser.Get();
                    var id = ExtractIdentifier(parser);
                    // A token not followed by an identifier character is written back literally,
                    // so '5 $ each' stays unchanged.
                    if (id == string.Empty)
                        builder.Append(tok);
                    else switch (tok)
                        {
                            case variableToken:
                                if (IdentifierFound != null)
                                    IdentifierFound(this, new LineScriptEventArgs(LineScriptIdentifierType.Variable, id, string.Empty));
                                // A backslash directly after a variable name ends the name and is
                                // dropped. '$A\B' gives A's value followed by 'B'.
                                if (parser.Peek() == '\\') parser.Remove();
                                builder.Append(GetVariableValue(id));
                                break;
                            case macroToken:
                                var macro = macros.GetMacro(id);
                                // Arguments are consumed even when the macro is unknown, so an
                                // unknown '@X(1)' vanishes from the output.
                                var parameterText = ExtractParameterString(parser);
                                if (macro != null)
                                {
                                    var vars = new VariableCollection();
                                    var parameterIndex = 0;
                                    // Consumes one argument per pass. Arguments beyond the macro's
                                    // declared parameter names are still expanded and then
                                    // discarded, and missing trailing ones are absent from vars.
                                    while (parameterText.Length > 0)
                                    {
                                        string parameter;
                                        int separatorIndex = FindParameterSeparator(parameterText);
                                        if (separatorIndex > -1)
                                        {
                                            parameter = parameterText.Substring(0, separatorIndex);
                                            parameterText = parameterText.Remove(0, separatorIndex + 1);
                                        }
                                        else
                                        {
                                            parameter = parameterText;
                                            parameterText = "";
                                        }
                                        // Arguments are expanded before the macro runs, innermost
                                        // first. Both result arguments of IF are therefore
                                        // expanded, so side effects such as SET run in either
                                        // branch.
                                        if (!macro.SkipParsing)        
                                            parameter = Parse(parameter);
                                        if (parameterIndex < macro.Parameters.Length)
                                            vars.Add(macro.Parameters[parameterIndex], parameter);
                                        parameterIndex++;
                                    }
                                    if (IdentifierFound != null)
                                        IdentifierFound(this, new LineScriptEventArgs(LineScriptIdentifierType.Macro, id, vars.ToString(";")));
                                    // A null result, as from QUERY and SPLIT, appends nothing.
                                    builder.Append(macro.Method(this, vars));
                                }
                                break;
                            default:
                                break;
                        }
                }
            }
            // A backslash followed by CRLF is removed from the result, joining the two lines.
            return builder.ToString().Replace("\\\r\n", "");
        }

        /// <summary>
        /// Each macro is registered under its upper-case name, with its parameter names in
        /// positional order. Calling this twice adds duplicates, but GetMacro returns the first
        /// match.
        /// </summary>
        public void AddStandardMacros()
        {
            macros.Add(Nul, "NUL");
            macros.Add(NewLine, "NL");
            macros.Add(Set, "SET", new string[] { "name", "value" });
            macros.Add(Get, "GET", new string[] { "name" });
            macros.Add(StrTrim, "TRIM", new string[] { "value" });
            macros.Add(StrUpper, "UPPER", new string[] { "value" });
            macros.Add(StrLower, "LOWER", new string[] { "value" });
            macros.Add(StrPadLeft, "PADLEFT", new string[] { "value", "length", "char" });
            macros.Add(StrPadRight, "PADRIGHT", new string[] { "value", "length", "char" });
            macros.Add(StrDate, "DATE", new string[] { "format" });
            macros.Add(StrLen, "LEN", new string[] { "value" });
            macros.Add(StrSub, "SUBSTR", new string[] { "value", "startpos", "length", "direction" });
            macros.Add(StrChrFromByte, "CHR", new string[] { "value" });
            macros.Add(StrReplace, "REPL", new string[] { "value", "oldvalue", "newvalue" });
            macros.Add(StrSplit, "SPLIT", new string[] { "value", "splitter", "table" });
            macros.Add(NumAdd, "ADD", new string[] { "value1", "value2" });
            macros.Add(NumSub, "SUB", new string[] { "value1", "value2" });
            macros.Add(NumMul, "MUL", new string[] { "value1", "value2" });
            macros.Add(NumDiv, "DIV", new string[] { "value1", "value2" });
            macros.Add(FormatNumber, "FNUM", new string[] { "value", "decimals", "hidedecimalseparator", "padding" });
            macros.Add(FormatDate, "FDATE", new string[] { "date", "format" });
            macros.Add(If, "IF", new string[] { "value1", "value2", "true", "false" });
            macros.Add(CreateGuid, "GUID", new string[] { "format" });
            macros.Add(DatabaseQuery, "QUERY", new string[] { "statement", "table" });
            macros.Add(DatabaseQueryScalar, "QUERYSCALAR", new string[] { "statement" });
            macros.Add(GetDataTableField, "GETFIELD", new string[] { "table", "row", "field" });
            macros.Add(GetDataTableFieldCount, "GETFIELDCOUNT", new string[] { "table" });
            macros.Add(GetDataTableRowCount, "GETROWCOUNT", new string[] { "table" });
            macros.Add(DateAdd, "DATEADD", new string[] { "date", "value", "type" });
        }

        private string Nul(object sender, IVariables p)
        {
            return "";
        }

        private string NewLine(object sender, IVariables p)
        {
            return "\r\n";
        }

        /// <summary>
        /// Stores the value as a string in the calling script's variables and expands to nothing.
        /// </summary>
        private string Set(Object sender, IVariables p)
        {
            (sender as LineScript).Variables.Add(p.GetString("name"), p.GetString("value"));
            return "";
        }

        private string Get(object sender, IVariables p)
        {
            return (sender as LineScript).Variables.GetString(p.GetString("name"));
        }

        /// <summary>
        /// Splits on the exact splitter string, keeping empty pieces, into a one-column 'item'
        /// table named by the trimmed table argument. The table is stored as a variable for the
        /// GETFIELD macros, and the call expands to nothing.
        /// </summary>
        private string StrSplit(object sender, IVariables p)
        {
            string s = p.GetString("value");
            string c = p.GetString("splitter");
            DataTable t = new DataTable(p.GetString("table").Trim());
            t.Columns.Add("item", typeof(string));
            foreach (string v in s.Split(new string[] { c }, StringSplitOptions.None))
            {
                DataRow r = t.NewRow();
                r[0] = v;
                t.Rows.Add(r);
            }
            Variables.Add(t.TableName, t);
            return null;
        }

        private string StrTrim(object sender, IVariables p)
        {
            return p.GetString("value").Trim();
        }

        private string StrUpper(object sender, IVariables p)
        {
            return p.GetString("value").ToUpper();
        }

        private string StrLower(object sender, IVariables p)
        {
            return p.GetString("value").ToLower();
        }

        /// <summary>
        /// Pads with the first character of 'char', or with a space when it is empty. PadRight
        /// below works the same way.
        /// </summary>
        private string StrPadLeft(object sender, IVariables p)
        {
            char padChar = ' ';
            if (p.GetString("char").Length > 0) 
                padChar = p.GetString("char")[0];
            return p.GetString("value").PadLeft(p.GetInteger("length"), padChar);
        }

        private string StrPadRight(object sender, IVariables p)
        {
            char padChar = ' ';
            if (p.GetString("char").Length > 0) 
                padChar = p.GetString("char")[0];
            return p.GetString("value").PadRight(p.GetInteger("length"), padChar);
        }

        /// <summary>
        /// Formats the current local time through GetDateTimeString. An invalid pattern yields the
        /// error string.
        /// </summary>
        private string StrDate(object sender, IVariables p)
        {
            try
            {
                return GetDateTimeString(DateTime.Now, p.GetString("format"));
            }
            catch
            {
                return GetErrorString();
            }
        }

        private string StrLen(object sender, IVariables p)
        {
            return p.GetString("value").Length.ToString();
        }

        /// <summary>
        /// startpos is one-based. With direction 0 the substring starts at startpos counted from
        /// the front; otherwise it starts at s.Length - startpos, counted back from the end. For
        /// 'ABCDEF' with startpos 2 and length 2, direction 0 gives 'BC' and direction 1 starts at
        /// index 4 and gives 'EF'. A length of zero or less, or one reaching the string length,
        /// takes the rest. Out-of-range positions give the error string.
        /// </summary>
        private string StrSub(object sender, IVariables p)
        {
            string s = p.GetString("value");
            int i = p.GetInteger("startpos") - 1;
            int length = p.GetInteger("length");
            int direction = p.GetInteger("direction");
            try
            {
                if (length > 0)
                    if (length < s.Length)
                        return direction == 0 ? s.Substring(i, length) : s.Substring(s.Length - i - 1, length);
                    else
                        return direction == 0 ? s.Substring(i) : s.Substring(s.Length - i - 1);
                else
                    return s.Substring(i);
            }
            catch
            {
                return GetErrorString();
            }
        }

        /// <summary>
        /// Converts the integer to the char with that code, so 65 gives 'A'.
        /// </summary>
        private string StrChrFromByte(object sender, IVariables p)
        {
            return ((char)p.GetInteger("value")).ToString();
        }

        private string StrReplace(object sender, IVariables p)
        {
            return p.GetString("value").Replace(p.GetString("oldvalue"), p.GetString("newvalue"));
        }

        /// <summary>
        /// The arithmetic macros parse both operands as doubles and format the result with the
        /// current culture, unlike the dot-only rendering of double variables.
        /// </summary>
        private string NumAdd(object sender, IVariables p)
        {
            return (p.GetDouble("value1") + p.GetDouble("value2")).ToString();
        }

        private string NumSub(object sender, IVariables p)
        {
            return (p.GetDouble("value1") - p.GetDouble("value2")).ToString();
        }

        private string NumMul(object sender, IVariables p)
        {
            return (p.GetDouble("value1") * p.GetDouble("value2")).ToString();
        }

        /// <summary>
        /// Division by zero does not throw for doubles. It yields the culture's infinity or NaN
        /// text rather than the error string.
        /// </summary>
        private string NumDiv(object sender, IVariables p)
        {
            try
            {
                return (p.GetDouble("value1") / p.GetDouble("value2")).ToString();
            }
            catch
            {
                return GetErrorString();
            }
        }

        /// <summary>
        /// Builds a custom format of '0.' plus one zero per decimal, so decimals 2 gives '0.00' and
        /// 3.14159 becomes '3.14'. hidedecimalseparator strips both ',' and '.', and padding then
        /// left-fills with zeros. With hiding and padding 6, '3.14' becomes '000314'.
        /// </summary>
        private string FormatNumber(object sender, IVariables p)
        {
            try
            {
                string result = p.GetDouble("value").ToString("0." + "".PadLeft(p.GetInteger("decimals"), '0'));
                if (p.GetBoolean("hidedecimalseparator")) result = result.Replace(",", "").Replace(".", "");
                if (p.GetInteger("padding") > 0) result = result.PadLeft(p.GetInteger("padding"), '0');
                return result;
            }
            catch
            {
                return GetErrorString();
            }
        }

        /// <summary>
        /// Empty date or format text is forced into the catch, so it returns the error string.
        /// </summary>
        private string FormatDate(object sender, IVariables p)
        {
            try
            {
                string str = p.GetString("date").Trim();
                if (str == string.Empty) throw new Exception();
                string format = p.GetString("format").Trim();
                if (format == string.Empty) throw new Exception();
                DateTime d = new DateTime(0);
                // Text that DateTime.Parse rejects is handed to
                // Function.DecodeCompressedDateTimeString. If that also throws, the outer catch
                // returns the error string.
                try 
                { d = DateTime.Parse(str); }
                catch { d = Function.DecodeCompressedDateTimeString(str); }
                return GetDateTimeString(d, format);

            }
            catch
            {
                return GetErrorString();
            }
        }

        /// <summary>
        /// Compares value1 and value2 ordinally, ignoring case, after Parse has expanded both.
        /// Returns the true or false argument.
        /// </summary>
        private string If(object sender, IVariables p)
        {
            try
            {
                return p.GetString("value1").Equals(p.GetString("value2"), StringComparison.OrdinalIgnoreCase) ?
                    p.GetString("true") : p.GetString("false");
            }
            catch
            {
                return GetErrorString();
            }
        }

        /// <summary>
        /// The format is upper-cased and passed to Guid.ToString, so 'n' and 'N' both give 32
        /// digits without hyphens. An empty format gives the default hyphenated form, and an
        /// unknown one gives the error string.
        /// </summary>
        private string CreateGuid(object sender, IVariables p)
        {
            try
            {
                return Guid.NewGuid().ToString(p.GetString("format").ToUpper());
            }
            catch 
            {
                return GetErrorString();
            }
        }

        /// <summary>
        /// Runs the statement on DatabaseConnection and copies every column name, type and row into
        /// a DataTable named by the trimmed table argument. The table is stored as a variable, and
        /// the call expands to nothing unless it fails.
        /// </summary>
        private string DatabaseQuery(object sender, IVariables p)
        {
            try
            {
                if (DatabaseConnection == null)
                    throw new Exception("DatabaseConnection is not assigned.");
                var cmd = DatabaseConnection.CreateCommand();
                cmd.CommandText = p.GetString("statement").Trim();
                DataTable dt = new DataTable(p.GetString("table").Trim());
                using (var r = cmd.ExecuteReader())
                {
                    for (int i = 0; i < r.FieldCount; i++)
                        dt.Columns.Add(r.GetName(i), r.GetFieldType(i));
                    while (r.Read())
                    {
                        var dr = dt.NewRow();
                        for (int c = 0; c < r.FieldCount; c++)
                            dr[c] = r[c];
                        dt.Rows.Add(dr);
                    }
                }
                Variables.Add(dt.TableName, dt);
                return null;
            }
            catch
            {
                return GetErrorString();
            }   
        }

        /// <summary>
        /// Returns the first column of the first row as text, or empty when the command returns
        /// null.
        /// </summary>
        private string DatabaseQueryScalar(object sender, IVariables p)
        {
            try
            {
                if (DatabaseConnection == null)
                    throw new Exception("DatabaseConnection is not assigned.");
                var cmd = DatabaseConnection.CreateCommand();
                cmd.CommandText = p.GetString("statement").Trim();
                var s = cmd.ExecuteScalar();
                return s != null ? s.ToString() : string.Empty;
            }
            catch
            {
                return GetErrorString();
            }
        }

        /// <summary>
        /// Reads a cell from a table variable. Rows are zero-based, and an out-of-range row gives
        /// an empty string. Field text that parses as a non-negative integer selects the column by
        /// index; anything else selects it by name. A missing or non-table variable ends in the
        /// error string.
        /// </summary>
        private string GetDataTableField(object sender, IVariables p)
        {
            try
            {
                DataTable t = (DataTable)(sender as LineScript).Variables[p.GetString("table")];
                int r = p.GetInteger("row");
                if (r > -1 && r < t.Rows.Count)
                {
                    var v = Extensions.ToInt32(p.GetString("field"), -1) > -1 ?
                        t.Rows[r][p.GetInteger("field")] :
                        t.Rows[r][p.GetString("field")];
                    return v != null ? v.ToString() : string.Empty;
                }
                else
                    return string.Empty;
            }
            catch
            {
                return GetErrorString();
            }
        }

        /// <summary>
        /// Both count macros read the named table variable and give its column or row count, or the
        /// error string if it is not a table.
        /// </summary>
        private string GetDataTableFieldCount(object sender, IVariables p)
        {
            try
            {
                DataTable t = (DataTable)(sender as LineScript).Variables[p.GetString("table")];
                return t.Columns.Count.ToString();
            }
            catch
            {
                return GetErrorString();
            }
        }

        private string GetDataTableRowCount(object sender, IVariables p)
        {
            try
            {
                DataTable t = (DataTable)(sender as LineScript).Variables[p.GetString("table")];
                return t.Rows.Count.ToString();
            }
            catch
            {
                return GetErrorString();
            }
        }

        /// <summary>
        /// Type '' or 'D' adds the value as days, with fractions allowed. Type '1' or 'M' adds
        /// whole months, and any other type leaves the date unchanged. The result is encoded with
        /// Function.EncodeCompressedDateTimeString, and any exception falls through the empty catch
        /// to the error string.
        /// </summary>
        private string DateAdd(object sender, IVariables p)
        {
            try
            {
                var date = p.GetDateTime("date");
                var type = p.GetString("type");
                switch(type)
                {
                    case "": 
                    case "D":
                        date = date.AddDays(p.GetDouble("value"));
                        break;
                    case "1":
                    case "M":
                        date = date.AddMonths(p.GetInteger("value"));
                        break;
                    default:
                        break;
                }
                return Function.EncodeCompressedDateTimeString(date);
            }
            catch { }
            return GetErrorString();
        }

        #region Properties
        /// <summary>
        /// Exposes the collection so callers can register their own macros or clear the built-ins.
        /// </summary>
        public MacroCollection Macros 
        {
            get { return macros; }
        }

        public string ErrorString
        {
            get { return errorString; }
            set { errorString = value; }
        }

        /// <summary>
        /// Connection used by QUERY and QUERYSCALAR. When it is null, those macros return the error
        /// string.
        /// </summary>
        public IDbConnection DatabaseConnection { get; set; }
        #endregion

        #region Classes
        /// <summary>
        /// A named macro: its delegate, its positional parameter names, and whether its arguments
        /// are expanded before the call.
        /// </summary>
        public class Macro
        {
            private LineScriptMacro method;
            private string[] parameters;
            private string name;
            private bool skipparsing;

            public Macro(LineScriptMacro method, string[] parameters, string name)
            {
                this.method = method;
                this.parameters = parameters;
                // Stored upper-case so it matches the upper-cased identifiers that Parse looks up.
                this.name = name.ToUpper();
            }

            public LineScriptMacro Method { get { return method; } }
            public string[] Parameters { get { return parameters; } }
            public string Name { get { return name; } }
            /// <summary>
            /// When true, Parse passes the raw argument text to the macro without expanding
            /// variables or macros in it.
            /// </summary>
            public bool SkipParsing { get { return skipparsing; } set { skipparsing = value; } }

            /// <summary>
            /// Describes the signature, for example 'PADLEFT(value;length;char)', or 'NL()' for a
            /// macro without parameters.
            /// </summary>
            public override string ToString()
            {
                string s = string.Empty;
                foreach (var t in parameters) s += t + ";";
                s = Function.RemoveTrailingChar(s, ';');
                return name + "(" + (s != string.Empty ? s : string.Empty) + ")";
            }
        }

        /// <summary>
        /// A linear list of macros. Lookups upper-case the name and then scan in insertion order,
        /// so matching ignores case and the first duplicate wins.
        /// </summary>
        public class MacroCollection : IEnumerable
        {
            private List<Macro> list;

            public MacroCollection()
            {
                list = new List<Macro>();
            }

            public void Add(LineScriptMacro macro, string name, string[] parameters)
            {
                list.Add(new Macro(macro, parameters, name));
            }

            /// <summary>
            /// Without a name, the delegate's method name, upper-cased, is used.
            /// </summary>
            public void Add(LineScriptMacro macro)
            {
                Add(macro, macro.Method.Name.ToUpper(), new string[] { });
            }

            public void Add(LineScriptMacro macro, string name)
            {
                Add(macro, name, new string[] { });
            }

            public void Add(LineScriptMacro macro, string[] parameters)
            {
                list.Add(new Macro(macro, parameters, macro.Method.Name.ToUpper()));
            }

            public Macro GetMacro(string name)
            {
                name = name.ToUpper();
                foreach (Macro x in list)
                    if (x.Name == name) return x;
                return null;
            }

            public void Clear()
            {
                list.Clear();
            }

            #region Properties

            public int Count
            {
                get { return list.Count; }
            }

            public Macro this[int index]
            {
                get { return list[index]; }
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return list.GetEnumerator();
            }

            #endregion
        }
        #endregion
    }

    #region Delegates & EventHandlers

    /// <summary>
    /// Describes an identifier found during Parse: its kind, its upper-case name and, for macros,
    /// the argument list joined with ';'.
    /// </summary>
    public class LineScriptEventArgs : EventArgs
    {
        private LineScriptIdentifierType type;
        private string token;
        private string parameters;

        public LineScriptEventArgs(LineScriptIdentifierType type, string token, string parameters)
        {
            this.type = type;
            this.token = token;
            this.parameters = Function.CleanString(parameters);
        }

        /// <summary>
        /// Gives 'Macro: NAME(args)' for macros and 'Variable: NAME' for variables.
        /// </summary>
        public override string ToString()
        {
            switch (type)
            {
                case LineScriptIdentifierType.Macro:
                    return type.ToString() + ": " + token + "(" + parameters + ")";
                case LineScriptIdentifierType.Variable:
                    return type.ToString() + ": " + token;
                default:
                    return type.ToString();
            }           
        }

        public LineScriptIdentifierType IdentifierType { get { return type; } }
        public string Token { get { return token; } }
        public string Parameters { get { return parameters; } }
    }

    #endregion

}
