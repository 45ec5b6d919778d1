/*
 * Whether a line script identifier names a variable or a macro.
 */
namespace Syvidex.Scripting
{
	public enum LineScriptIdentifierType : int
	{
		None = 0,
		Variable = 1,
		Macro = 2
	}
}
