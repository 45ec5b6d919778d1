/*
 * Bit flags saying whether a data packet has parameters, data, or both (3).
 */
using System;

namespace Syvidex.IO
{
	[Flags]
	public enum DataPacketFlags : byte
	{
		None = 0,
		HasParameters = 1,
		HasData = 2
	}
}
