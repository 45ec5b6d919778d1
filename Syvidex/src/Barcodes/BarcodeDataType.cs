/*
 * Kinds of barcode field stored in BarcodeData items, numbered from 0 in declaration order.
 */
namespace Syvidex.Barcodes
{
	public enum BarcodeDataType : int
	{
		None = 0,
		Product,
		Customer,
		Order,
		Gtin,
		Batch,
		Serial,
		NetWeight,
		Length,
		Pieces,
		Durability,
		ProductionDate,
		Location,
		Sscc,
		Producer,
		PalletNumber,
		Price,
		ConsumerBarcodeType,
		ConsumerBarcodeData,
		PackagingDate,
		TransactionTemplate,
		Tare,
		/// <summary>
		/// These aliases share the numbers of Product and Batch, so a lookup by either name finds
		/// the same items.
		/// </summary>
		ProductNumber = Product,
		ManufacturingBatchNumber = Batch,
	}
}
