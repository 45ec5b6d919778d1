/*
 * Callback for a received datagram, together with the sender's IPEndPoint.
 */
using System.Net;

namespace Syvidex.Net
{
	public delegate void DataRecievedHandler(object sender, byte[] dgram, IPEndPoint ep);
}
