using System;
using System.Collections.Generic;

namespace Syvidex.Scripting
{
	/// <summary>
	/// Kinds of script argument, from variables and literals to lists, calculations and statements.
	/// </summary>
	public enum ScriptArgumentType : int
	{
		None = 0,
		Variable = 1,
		String = 2,
		Number = 3,
		List = 4,
		Calculation = 5,
		Statement = 6
	}
}
