/*
 * Types a terminal configuration variable can have: basic value types and four domain kinds.
 */
using System;

namespace Syvidex.Data.TerminalConfiguration.Parser
{
	public enum VariableType : int
	{
		None = 0,
		Bool,
		Float,
		Integer,
		Enum,
		String,
		District,
		Department,
		Unit,
		Stock
	}
}
