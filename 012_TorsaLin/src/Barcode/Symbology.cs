namespace TorsaLin.Barcode
{
	public enum Symbology
	{
		/// <summary>
		/// First member, so an unset Symbology reads as Unknown.
		/// </summary>
		Unknown,
		PDF417,
		EAN13,
		QRCODE,
		CODE128,
		AZTECCODE,
		GS1,
		CODE39,
		CODE93,
		UPCA,
		GS1128
	}
}
