/*
 * Index-based sequence of values with typed getters and a null check per index, enumerable as raw
 * objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Syvidex
{
	public interface IValues : IEnumerable<object>
	{
		int Count { get; }
		bool IsNull(int index);
		bool GetBoolean(int index);
		DateTime GetDateTime(int index);
		double GetDouble(int index);
		int GetInteger(int index);
		string GetString(int index);
		object GetValue(int index);
		object this[int index] { get; }
	}
}
