/*
 * Kinds of consumer barcode. ConsumerBarcodeParser sets only PriceCode or WeightCode.
 */
namespace Syvidex.Barcodes
{
	public enum ConsumerBarcodeType : int
	{
		None = 0,
		PriceCode = 1,
		WeightCode = 2,
		GtinCode = 3
	}
}
