/*
 * Name and TypeCode describing a variable's value.
 */
using System;

namespace Syvidex
{
	public interface IVariableDefinition
	{
		string Name { get; }
		TypeCode ValueType { get; }
	}
}
