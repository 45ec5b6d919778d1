/*
 * Recognises 13-digit codes that start with 2 and whose last digit matches the checksum. It splits
 * them into an item code (digits 2–7) and a price or weight, and the second digit picks both the
 * kind and the scale. Any other input yields null.
 */
namespace Syvidex.Barcodes
{
	public class ConsumerBarcodeParser : IBarcodeParser
	{
		private bool requireAim;

		public ConsumerBarcodeParser(bool requireAim)
		{
			this.requireAim = requireAim;
		}

		public ConsumerBarcodeParser() : this(false)
		{
		}

		public BarcodeData Parse(string data)
		{
			BarcodeSymbology type = Barcode.ExtractIdentifier(ref data);

			// With requireAim set, only input identified as EanUpc is accepted.
			if (requireAim && type != BarcodeSymbology.EanUpc)
			{
				return null;
			}

			try
			{
				if (data.Length == 13 && data[0] == '2' && Barcode.CalculateCheckSum(data.Substring(0, 12)) == data[12])
				{
					BarcodeData result = new BarcodeData();
					result.BarcodeType = type;
					result.Add(BarcodeDataType.ConsumerBarcodeData, data.Substring(2, 6));

					// Example: second digit 3 with digits 8–11 "1250" gives weight 1.25. Second
					// digit 0 gives price 12.50, and digit 2 leaves 1250 unscaled.
					double value = Function.ParseDouble(data.Substring(8, 4));

					switch (data[1])
					{
						case '3':
							value = value / 1000;
							break;

						case '0':
						case '4':
							value = value / 100;
							break;

						case '1':
						case '5':
							value = value / 10;
							break;
					}

					switch (data[1])
					{
						case '0':
						case '1':
						case '2':
							result.Add(BarcodeDataType.ConsumerBarcodeType, ConsumerBarcodeType.PriceCode);
							result.Add(BarcodeDataType.Price, value);
							break;

						case '3':
						case '4':
						case '5':
							result.Add(BarcodeDataType.ConsumerBarcodeType, ConsumerBarcodeType.WeightCode);
							result.Add(BarcodeDataType.NetWeight, value);
							break;

						// Second digits 6–9 return null here, after the value has already been
						// computed.
						default:
							return null;

					}

					return result;
				}
				else
				{
					return null;
				}
			}
			catch
			{
				// Any exception raised inside the try yields null instead of propagating.
				return null;
			}
		}
	}
}
