/*
 * Pairs a barcode's symbology with its data as a string, both settable.
 */
namespace TorsaLin.Barcode
{
	public class Barcode
	{
		public Symbology Symbology { get; set; }
		public string BarcodeData { get; set; }

	}
}
