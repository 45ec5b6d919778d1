using System;

namespace Syvidex.IO
{
	/// <summary>
	/// Data of an XModem error event.
	/// </summary>
	public class XModemErrorEventArgs : EventArgs
	{
	}
}
