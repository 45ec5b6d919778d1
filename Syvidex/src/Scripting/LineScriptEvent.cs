/*
 * Handler signature for line script events.
 */
namespace Syvidex.Scripting
{
	public delegate void LineScriptEventHandler(object sender, LineScriptEventArgs e);
}
