/*
 * A labelled set of variables within a section; the parser drops any group that ends up with no
 * variables.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Syvidex.Data.TerminalConfiguration.Parser {
    [DebuggerDisplay("Label={Label}")]
    public class Group {
        public string Label { get; internal set; }
        public IList<Variable> Variables { get; } = new List<Variable>();
    }
}
