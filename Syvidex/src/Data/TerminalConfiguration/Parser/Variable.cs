/*
 * Describes one configuration variable as read by the parser: its type, fixed at construction, its
 * display text, its default and all of its raw attributes. ParentID holds the ID of the variable
 * it was nested in, and EnumValues lists its options in document order.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Syvidex.Data.TerminalConfiguration.Parser {
    [DebuggerDisplay("ID={ID}, Type={Type}, Label={Label}, Default={Default}")]
    public class Variable {
        public IList<EnumValue> EnumValues { get; } = new List<EnumValue>();

        public Variable(VariableType type) {
            this.Type = type;
        }

        public string ID { get; internal set; }
        public VariableType Type { get; }
        public string Help { get; internal set; }
        public string Label { get; internal set; }
        public string Default { get; internal set; }
        /// <summary>
        /// Holds every source attribute by local name, so settings not mapped to a property can
        /// still be reached.
        /// </summary>
        public Dictionary<string, string> Attributes { get; internal set; }
        public string ParentID { get; internal set; }
    }
}
