/*
 * Column types for the XML data model. Int16 and Int32 are aliases that share the values of
 * Smallint and Integer.
 */
using System;

namespace Syvidex.Data.Model
{
	public enum XmlFieldDataType : int
	{
		None = 0,
		String,
		Text,
		Boolean,
		Byte,
		Smallint, Int16 = Smallint,
		Integer, Int32 = Integer,
		Long,
		Double,
		Guid,
		DateTime,
		Image,
		AnsiString,
		Geography,
		FixedString,
		FixedAnsiString,
	}
}
