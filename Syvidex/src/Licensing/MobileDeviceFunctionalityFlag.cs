/*
 * Licensed mobile-device features as a byte. Only None is defined.
 */
namespace Syvidex.Licensing
{
	public enum MobileDeviceFunctionalityFlag : byte
	{
		None = 0,
	};
}
