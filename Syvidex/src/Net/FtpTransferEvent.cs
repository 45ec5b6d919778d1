/*
 * Handler signature for FTP transfer events.
 */
namespace Syvidex.Net
{
	public delegate void FtpTransferEventHandler(object sender, FtpTransferEventArgs e);
}
