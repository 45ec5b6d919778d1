/*
 * Direction of an FTP transfer: upload or download.
 */
namespace Syvidex.Net
{
	public enum FtpTransferDirection
	{
		None = 0,
		Upload = 1,
		Download = 2
	}
}
