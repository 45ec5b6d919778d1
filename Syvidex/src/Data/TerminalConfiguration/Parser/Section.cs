/*
 * A configuration section built by the parser, with its kind fixed at construction and its groups
 * kept in document order. The parser sets SectionID to ID when the source gives no sectionid or an
 * empty one.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Syvidex.Data.TerminalConfiguration.Parser {
    [DebuggerDisplay("ID={ID}, Label={Label}, IsGeneralSettings={IsGeneralSettings}")]
    public class Section {
        public IList<Group> Groups { get; } = new List<Group>();

        public Section(SectionType type) {
            this.Type = type;
        }

        public string ID { get; internal set; }
        public string SectionID { get; internal set; }
        public SectionType Type { get; }
        public string Label { get; internal set; }
    }
}
