/*
 * Kind of FTP directory entry: file, directory or link.
 */
namespace Syvidex.Net
{
	public enum FtpFileType
	{
		None = 0,
		File = 1,
		Directory = 2,
		Link = 3
	}
}
