/*
 * Shared single and double quote characters and the CR-LF line ending.
 */
namespace Syvidex
{
	public static class StringConstants
	{
		public const char SingleQuote = '\'';
		public const char DoubleQuote = '"';
		public const string NewLine = "\r\n";
	}
}
