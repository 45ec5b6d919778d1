namespace Syvidex.Scripting
{
	/// <summary>
	/// Context passed with a script statement.
	/// </summary>
	public class ScriptContext
	{
	}
}
