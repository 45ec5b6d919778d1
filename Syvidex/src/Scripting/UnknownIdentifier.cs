/*
 * Handler signature for unknown-identifier events in scripts.
 */
namespace Syvidex.Scripting
{
	public delegate void UnknownIdentifierEventHandler(object sender, UnknownIdentifierEventArgs e);
}
