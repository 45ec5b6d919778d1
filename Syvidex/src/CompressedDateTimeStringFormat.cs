/*
 * Bit flags for which parts of a date-time to include. Normal is 3 (date and time), and Full is 7,
 * adding the fraction.
 */
using System;

namespace Syvidex
{
	[Flags]
	public enum CompressedDateTimeStringFormat : byte
	{
		DatePart = 1,
		TimePart = 2,
		TimeFractionPart = 4,
		Normal = DatePart | TimePart,
		Full = DatePart | TimePart | TimeFractionPart
	}
}
