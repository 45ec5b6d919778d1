/*
 * Value types a data field can declare, used by IFieldDefinition.DataType.
 */
using System;

namespace Syvidex.Data
{
	public enum DataType : int
	{
		None = 0,
		String,
		Int32,
		Double,
		Boolean,
		DateTime
	};
}
