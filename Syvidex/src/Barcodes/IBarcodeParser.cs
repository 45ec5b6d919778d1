/*
 * Contract for turning one scanned string into BarcodeData. Returning null means not recognised,
 * which the engine relies on to try the next parser.
 */
namespace Syvidex.Barcodes
{
	public interface IBarcodeParser
	{
		BarcodeData Parse(string data);
	}
}
