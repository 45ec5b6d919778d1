/*
 * Text lookup by name, with an overload that takes a default value, and an indexer.
 */
namespace Syvidex
{
	public interface ILanguage
	{
		string GetText(string name, string defaultvalue);
		string GetText(string name);
		string this[string name] { get; }
	}
}
