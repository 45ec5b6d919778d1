/*
 * Accepts a bare GTIN-8, -12, -13 or -14 whose last digit matches the checksum of the digits
 * before it, and returns it as a single Gtin item. Each length can be switched off through
 * Options.
 */
namespace Syvidex.Barcodes
{
	public class GtinBarcodeParser : IBarcodeParser, IBarcodeParserWithOptions
	{
		private bool requireAim;
		private VariableCollection options;

		public GtinBarcodeParser(bool requireAim)
		{
			this.requireAim = requireAim;

			options = new VariableCollection();
			options["EnableGtin8"] = true;
			options["EnableGtin12"] = true;
			options["EnableGtin13"] = true;
			options["EnableGtin14"] = true;
		}

		public GtinBarcodeParser() : this(false)
		{
		}

		public BarcodeData Parse(string data)
		{
			BarcodeSymbology type = Barcode.ExtractIdentifier(ref data);

			// Without requireAim, unidentified input still goes through RemoveIdentifier. With
			// requireAim, only EanUpc passes. Any other combination keeps the data as
			// ExtractIdentifier left it.
			if (!requireAim && type == BarcodeSymbology.None)
			{
				data = Barcode.RemoveIdentifier(data);
			}
			else if (requireAim && type != BarcodeSymbology.EanUpc)
			{
				return null;
			}

			try
			{
				if (
					(options.GetBoolean("EnableGtin8") && data.Length == 8 && Barcode.CalculateCheckSum(data.Substring(0, 7)) == data[7]) ||
					(options.GetBoolean("EnableGtin12") && data.Length == 12 && Barcode.CalculateCheckSum(data.Substring(0, 11)) == data[11]) ||
					(options.GetBoolean("EnableGtin13") && data.Length == 13 && Barcode.CalculateCheckSum(data.Substring(0, 12)) == data[12]) ||
					(options.GetBoolean("EnableGtin14") && data.Length == 14 && Barcode.CalculateCheckSum(data.Substring(0, 13)) == data[13])
					)
				{
					BarcodeData result = new BarcodeData() { BarcodeType = type };
					result.Add(BarcodeDataType.Gtin, data);
					return result;
				}
				else
				{
					return null;
				}
			}
			catch
			{
				// Any exception inside the check yields null.
				return null;
			}
		}

		public IVariableCollection Options { get { return options; } }
	}
}
