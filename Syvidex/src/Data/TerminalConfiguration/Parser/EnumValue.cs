/*
 * Holds one selectable option of a configuration variable, its stored value and its display label,
 * which only code inside the assembly can set.
 */
namespace Syvidex.Data.TerminalConfiguration.Parser {
    public class EnumValue {

        public string Label { get; internal set; }
        public string Value { get; internal set; }

    }
}
