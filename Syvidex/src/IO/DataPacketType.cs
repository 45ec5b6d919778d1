/*
 * Packet kinds stored as the byte codes of the characters '*', '+' and '-'.
 */
namespace Syvidex.IO
{
	public enum DataPacketType : byte
	{
		None = 0,
		Request = (byte)'*',
		PositiveReply = (byte)'+',
		NegativeReply = (byte)'-'
	}
}
