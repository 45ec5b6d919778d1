/*
 * Macro callback: takes the sender and named variables and returns a string.
 */
namespace Syvidex.Scripting
{
	public delegate string LineScriptMacro(object sender, IVariables p);
}
