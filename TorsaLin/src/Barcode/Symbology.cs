/*
 * Barcode symbologies; Unknown comes first, so it is the enum's default value.
 */
namespace TorsaLin.Barcode
{
	public enum Symbology
	{
		Unknown,
		Pdf417,
		Ean13,
		QrCode,
		Code128,
		AztecCode,
		Gs1,
		Code39,
		Code93,
		Upca,
		Gs1128,
		GS1DataBar
	}
}
