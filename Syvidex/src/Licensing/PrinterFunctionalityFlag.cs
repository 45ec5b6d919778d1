/*
 * Licensed printer features as a byte, with IndustryCardSupport as its single feature value.
 */
namespace Syvidex.Licensing
{
	public enum PrinterFunctionalityFlag : byte
	{
		None = 0,
		IndustryCardSupport = 1
	};
}
