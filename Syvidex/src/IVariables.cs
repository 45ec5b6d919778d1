/*
 * Read access to values by name: existence and null checks, the list of names, and typed getters,
 * as the barcode parsers use for their options.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Syvidex
{
	public interface IVariables : IEnumerable
	{
		bool Contains(string name);
		int Count { get; }
		string[] GetNames();
		bool IsNull(string name);
		bool GetBoolean(string name);
		DateTime GetDateTime(string name);
		double GetDouble(string name);
		int GetInteger(string name);
		string GetString(string name);
		object GetValue(string name);
	}
}
