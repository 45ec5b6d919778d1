/*
 * Positional script arguments with typed getters by index, plus conversion to an object array or a
 * string array.
 */
using System;

namespace Syvidex.Scripting
{
	public interface IArguments
	{
		int Count { get; }
		object GetValue(int index);
		string GetString(int index);
		int GetInteger(int index);
		double GetDouble(int index);
		bool GetBoolean(int index);
		DateTime GetDateTime(int index);
		object[] ToArray();
		string[] GetStrings();
	}
}
