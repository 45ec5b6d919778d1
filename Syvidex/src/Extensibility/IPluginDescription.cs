/*
 * Display information for a plug-in: only its display name.
 */
namespace Syvidex.Extensibility
{
    public interface IPluginDescription
    {
		string DisplayName { get; }
	}
}
