/*
 * Fallback parser: Parse puts the input, after ExtractIdentifier, into one item of the type given
 * at construction, and it does not return null. Parsers listed after it in a BarcodeParserEngine
 * are therefore never reached.
 */
namespace Syvidex.Barcodes
{
	public class DefaultBarcodeParser : IBarcodeParser
	{
		private BarcodeDataType defaultdatatype;

		public DefaultBarcodeParser(BarcodeDataType defaultdatatype)
		{
			this.defaultdatatype = defaultdatatype;
		}

		public DefaultBarcodeParser() : this(BarcodeDataType.None)
		{
		}

		public override string ToString()
		{
			return GetType().ToString() + "(" + defaultdatatype + ")";
		}

		public BarcodeData Parse(string data)
		{
			return new BarcodeData()
			{
				BarcodeType = Barcode.ExtractIdentifier(ref data),
				Items =
				{
					new BarcodeData.Item(defaultdatatype, data)
				}
			};
		}
	}
}
