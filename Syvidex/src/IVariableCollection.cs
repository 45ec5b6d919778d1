/*
 * Named, editable set of variables keyed by name. The parsers' Options use its indexer to set
 * settings.
 */
using System.Collections.Generic;
using System.Collections;

namespace Syvidex
{
	public interface IVariableCollection : IEnumerable, IVariables
	{
		string Name { get; }
		void Add(string name, object value);
		void Remove(string name);
		object this[string name] { get; set; }
	}
}
