/*
 * Handler signature for XModem error events.
 */
namespace Syvidex.IO
{
	public delegate void XModemErrorEventHandler(object sender, XModemErrorEventArgs e);
}
