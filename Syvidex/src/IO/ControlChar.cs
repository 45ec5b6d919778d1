/*
 * ASCII control characters by name, with their standard codes.
 */
namespace Syvidex.IO
{
	public enum ControlChar
	{
		SOH = 0x01,
		EOT = 0x04,
		ACK = 0x06,
		NAK = 0x15,
		CAN = 0x18
	}
}
