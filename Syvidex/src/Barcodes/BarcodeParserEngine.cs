/*
 * Tries its parsers in list order and returns the first non-null BarcodeData. It returns null when
 * none match or the list is empty, so list order sets priority.
 */
using System.Collections.Generic;

namespace Syvidex.Barcodes
{
	public class BarcodeParserEngine : IBarcodeParser
	{
		public BarcodeParserEngine()
		{
			Parsers = new List<IBarcodeParser>();
		}

		public BarcodeData Parse(string data)
		{
			BarcodeData result = null;

			foreach (IBarcodeParser parser in Parsers)
			{
				result = parser.Parse(data);

				if (result != null)
				{
					return result;
				}
			}

			return result;
		}	

		public List<IBarcodeParser> Parsers { get; private set; }
	}
}
