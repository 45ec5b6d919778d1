/*
 * Callback for a new TCP client, given its TcpConnectionContext.
 */
namespace Syvidex.Net
{
	public delegate void ClientConnectHandler(object sender, TcpConnectionContext context);
}
