/*
 * A single variable: one Value viewed as string, integer, boolean, double or DateTime, plus
 * IsNull.
 */
using System;

namespace Syvidex
{
	public interface IVariable : IVariableDefinition
	{
		bool IsNull { get; }
		object Value { get; set; }
		string StringValue { get; set; }
		int IntegerValue { get; set; }
		bool BooleanValue { get; set; }
		double DoubleValue { get; set; }
		DateTime DateTimeValue { get; set; }
	}
}
