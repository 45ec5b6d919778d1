/*
 * Kinds of section in a terminal configuration: system or module.
 */
namespace Syvidex.Data.TerminalConfiguration.Parser
{
	public enum SectionType : int
	{
		None = 0,
		System,
		Module
	}
}
