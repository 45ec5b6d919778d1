using System;

namespace Syvidex.IO
{
	/// <summary>
	/// Data of an XModem packet event.
	/// </summary>
	public class XModemPacketEventArgs : EventArgs
	{
	}
}
