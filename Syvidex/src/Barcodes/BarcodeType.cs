/*
 * BarcodeType is the obsolete form of BarcodeSymbology and uses the same numbers, so a cast
 * between them keeps the meaning. In BarcodeSymbology, Ean128 aliases GS1_128, and QRCode (6) has
 * no old counterpart.
 */
using System;

namespace Syvidex.Barcodes
{
	[Obsolete("Use Syvidex.Barcodes.BarcodeSymbology")]
	public enum BarcodeType : int
	{
		None = 0,
		Code39 = 1,
		Code128 = 2,
		Ean128 = 3,
		EanUpc = 4,
		GS1QR = 5,
		GS1DataMatrix = 7
	}

	public enum BarcodeSymbology
	{
		None = 0,
		Code39 = 1,
		Code128 = 2,
		GS1_128 = 3,
		EanUpc = 4,
		Ean128 = 3,
		GS1_QR = 5,
		QRCode = 6,
		GS1_DataMatrix = 7
	}
}
