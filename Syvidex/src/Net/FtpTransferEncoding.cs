/*
 * FTP transfer mode: binary or ASCII.
 */
using System.Text;

namespace Syvidex.Net
{
	public enum FtpTransferEncoding
	{
		None = 0,
		Binary = 1,
		Ascii = 2
	}
}
