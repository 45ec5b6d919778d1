/*
 * Handler signature for XModem packet events.
 */
namespace Syvidex.IO
{
	public delegate void XModemPacketEventHandler(object sender, XModemPacketEventArgs e);
}
