/*
 * Marks FTP command events as requests or replies, and declares their handler.
 */
namespace Syvidex.Net
{
	public enum FtpCommandEventType
	{
		Request = 0,
		Reply = 1
	}

	public delegate void FtpCommandEventHandler(object sender, FtpCommandEventArgs e);
}
