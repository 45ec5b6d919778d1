/*
 * Handler signature for script data events.
 */
namespace Syvidex.Scripting
{
	public delegate void ScriptDataEventHandler(object sender, ScriptDataEventArgs e);
}
