/*
 * Parses GS1 application-identifier barcodes into BarcodeData items. The constructor seeds an
 * options collection from the format provider, and callers can change those options through
 * Options before calling Parse. Parse first normalises the separator option, then gates the input
 * on its symbology and on the RequireAim, MinLength and EnableQRCode options. It then repeatedly
 * matches the leading AI, strips it and reads the field: fixed-length fields by count, variable
 * ones up to the separator. An unknown AI ends the loop and keeps the items already read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Syvidex.Barcodes
{
	public class GS1128BarcodeParser : IBarcodeParser, IBarcodeParserWithOptions
	{
		/// <summary>
		/// Parse takes the separator from options, which the constructor copies from this provider
		/// once.
		/// </summary>
		private Ean128FormatProvider format;
		private VariableCollection options;

		public GS1128BarcodeParser(Ean128FormatProvider format)
		{
			this.format = format;

			// Defaults: the separator comes from the provider, an AIM identifier is required, and
			// unidentified input must be at least 20 characters long. EnableQRCode and
			// PutLengthInNetWeight are read by Parse but not set here.
			options = new VariableCollection();
			options["FunctionCharacter1"] = format.FunctionCharacter1;
			options["RequireAim"] = true;
			options["MinLength"] = 20;
		}

		public GS1128BarcodeParser() : this(new Ean128FormatProvider())
		{
		}

		public BarcodeData Parse(string data)
		{
			try
			{
				// A separator stored as a multi-character string, such as "29", is replaced by the
				// character with that numeric code. Errors are ignored and leave the option
				// unchanged.
				if (options.GetString("FunctionCharacter1").Length > 1)
				{
					options["FunctionCharacter1"] = Convert.ToChar(Function.ParseInteger(options.GetString("FunctionCharacter1")));
				}
			}
			catch
			{
			}

			BarcodeSymbology type = Barcode.ExtractIdentifier(ref data);

			// Accepts GS1-128, GS1 QR and GS1 DataMatrix outright. Plain QR passes only when
			// EnableQRCode is set, and unidentified input only when RequireAim is off and the data
			// is at least MinLength long. Other symbologies return null.
			switch (type)
			{
				case BarcodeSymbology.GS1_128:
				case BarcodeSymbology.GS1_QR:
				case BarcodeSymbology.GS1_DataMatrix:
					break;

				case BarcodeSymbology.QRCode:
					if (!options.GetBoolean("EnableQRCode"))
					{
						return null;
					}
					break;

				case BarcodeSymbology.None:
					if (options.GetBoolean("RequireAim") || options.GetInteger("MinLength") > data.Length)
					{
						return null;
					}
					break;

				default:
					return null;
			}

			// The result is labelled GS1_128 whatever symbology was detected.
			BarcodeData result = new BarcodeData() { BarcodeType = BarcodeSymbology.GS1_128 };

			// No try surrounds the loop, so a malformed numeric or date field throws to the caller
			// instead of returning null.
			while (data.Length > 0)
			{
				if (data.StartsWith("00"))
				{
					data = data.Remove(0, 2);
					result.Add(BarcodeDataType.Sscc, Function.ExtractString(ref data, 18));
				}
				else if (data.StartsWith("01") || data.StartsWith("02"))
				{
					data = data.Remove(0, 2);
					result.Add(BarcodeDataType.Gtin, Function.ExtractString(ref data, 14));
				}
				else if (data.StartsWith("10"))
				{
					data = data.Remove(0, 2);

					// Variable-length fields run up to the first separator. Without one, they take
					// the rest of the data and end the loop.
					if (data.IndexOf(options.GetString("FunctionCharacter1")[0]) > -1)
					{
						result.Add(BarcodeDataType.Batch, Function.ExtractToken(ref data, options.GetString("FunctionCharacter1")[0]));
					}
					else
					{
						result.Add(BarcodeDataType.Batch, data);
						data = string.Empty;
					}
				}
				else if (data.StartsWith("11"))
				{
					data = data.Remove(0, 2);

					string datestr = Function.ExtractString(ref data, 6);
					// The six digits are read as YYMMDD, with 2000 added to the year.
					result.Add(BarcodeDataType.ProductionDate, new DateTime(2000 + Convert.ToInt32(datestr.Substring(0, 2)), Convert.ToInt32(datestr.Substring(2, 2)), Convert.ToInt32(datestr.Substring(4, 2))));
				}
				else if (data.StartsWith("12"))
				{
					data = data.Remove(0, 2);

					// AI 12 is consumed and dropped: its six digits are skipped.
					Function.ExtractString(ref data, 6);
				}
				else if (data.StartsWith("13"))
				{
					data = data.Remove(0, 2);

					string datestr = Function.ExtractString(ref data, 6);
					result.Add(BarcodeDataType.PackagingDate, new DateTime(2000 + Convert.ToInt32(datestr.Substring(0, 2)), Convert.ToInt32(datestr.Substring(2, 2)), Convert.ToInt32(datestr.Substring(4, 2))));
				}
				else if (data.StartsWith("15") || data.StartsWith("17"))
				{
					data = data.Remove(0, 2);

					string datestr = Function.ExtractString(ref data, 6);
					int year = 2000 + Convert.ToInt32(datestr.Substring(0, 2));
					int month = Convert.ToInt32(datestr.Substring(2, 2));
					int day = Convert.ToInt32(datestr.Substring(4, 2));
					// A day of 00 means the last day of the month.
					result.Add(BarcodeDataType.Durability, new DateTime(year, month, day == 0 ? DateTime.DaysInMonth(year, month) : day));
				}
				else if (data.StartsWith("20"))
				{
					data = data.Remove(0, 2);

					// AI 20 consumes two digits without storing anything.
					Function.ExtractString(ref data, 2);
				}
				else if (data.StartsWith("21"))
				{
					data = data.Remove(0, 2);

					if (data.IndexOf(options.GetString("FunctionCharacter1")[0]) > -1)
					{
						result.Add(BarcodeDataType.Serial, Function.ExtractToken(ref data, options.GetString("FunctionCharacter1")[0]));
					}
					else
					{
						result.Add(BarcodeDataType.Serial, data);
						data = string.Empty;
					}
				}
				else if (data.StartsWith("30"))
				{
					data = data.Remove(0, 2);

					if (data.IndexOf(options.GetString("FunctionCharacter1")[0]) > -1)
					{
						// AI 30 is consumed up to the separator and not stored.
						Function.ExtractToken(ref data, options.GetString("FunctionCharacter1")[0]);
					}
					else
					{
						data = string.Empty;
					}
				}
				else if (data.StartsWith("310"))
				{
					// Example: "3103" followed by 012500 gives 12500 / 10^3 = 12.5.
					int decimalpoint = Convert.ToInt32(data[3].ToString());

					data = data.Remove(0, 4);
					double value = Convert.ToDouble(Function.ExtractString(ref data, 6));

					result.Add(BarcodeDataType.NetWeight, value / Math.Pow(10, decimalpoint));
				}
				else if (data.StartsWith("311"))
				{
					int decimalpoint = Convert.ToInt32(data[3].ToString());

					data = data.Remove(0, 4);
					double value = Convert.ToDouble(Function.ExtractString(ref data, 6));

					result.Add(BarcodeDataType.Length, value / Math.Pow(10, decimalpoint));

					// Copies the length into NetWeight only when no NetWeight item exists yet. A
					// 310n that comes after a 311n then adds a second NetWeight, and GetData
					// returns the first one, the length.
					if (options.GetBoolean("PutLengthInNetWeight") && !result.Contains(BarcodeDataType.NetWeight))
					{
						result.Add(BarcodeDataType.NetWeight, value / Math.Pow(10, decimalpoint));
					}
				}
				else if (data.StartsWith("320"))
				{
					int decimalpoint = Convert.ToInt32(data[3].ToString());

					data = data.Remove(0, 4);
					double value = Convert.ToDouble(Function.ExtractString(ref data, 6));

					// AI 320n is net weight in pounds, and dividing by 2.20462262185 pounds per
					// kilogram stores kilograms. For example, 220462 with n=4 gives about 10.
					result.Add(BarcodeDataType.NetWeight, value / 2.20462262185 / Math.Pow(10, decimalpoint));
				}
				else if (data.StartsWith("37"))
				{
					data = data.Remove(0, 2);

					if (data.IndexOf(options.GetString("FunctionCharacter1")[0]) > -1)
					{
						result.Add(BarcodeDataType.Pieces, Convert.ToInt32(Function.ExtractToken(ref data, options.GetString("FunctionCharacter1")[0])));
					}
					else
					{
						result.Add(BarcodeDataType.Pieces, Convert.ToInt32(data));
						data = string.Empty;
					}
				}
				else if (data.StartsWith("91"))
				{
					data = data.Remove(0, 2);

					if (data.IndexOf(options.GetString("FunctionCharacter1")[0]) > -1)
					{
						result.Add(BarcodeDataType.Product, Function.ExtractToken(ref data, options.GetString("FunctionCharacter1")[0]));
					}
					else
					{
						result.Add(BarcodeDataType.Product, data);
						data = string.Empty;
					}
				}
				else if (data.StartsWith("92"))
				{
					data = data.Remove(0, 2);

					if (data.IndexOf(options.GetString("FunctionCharacter1")[0]) > -1)
					{
						result.Add(BarcodeDataType.TransactionTemplate, Function.ExtractToken(ref data, options.GetString("FunctionCharacter1")[0]));
					}
					else
					{
						result.Add(BarcodeDataType.TransactionTemplate, data);
						data = string.Empty;
					}
				}
				else if (data.StartsWith("930"))
				{
					// AI 930n tare uses the same decimal rule as 310n.
					int decimalpoint = Convert.ToInt32(data[3].ToString());

					data = data.Remove(0, 4);
					double value = Convert.ToDouble(Function.ExtractString(ref data, 6));

					result.Add(BarcodeDataType.Tare, value / Math.Pow(10, decimalpoint));
				}
				else if (data.StartsWith("94"))
				{
					data = data.Remove(0, 2);

					if (data.IndexOf(options.GetString("FunctionCharacter1")[0]) > -1)
					{
						result.Add(BarcodeDataType.Location, Function.ExtractToken(ref data, options.GetString("FunctionCharacter1")[0]));
					}
					else
					{
						result.Add(BarcodeDataType.Location, data);
						data = string.Empty;
					}
				}
				else if (data.StartsWith("99"))
				{
					data = data.Remove(0, 2);

					if (data.IndexOf(options.GetString("FunctionCharacter1")[0]) > -1)
					{
						result.Add(BarcodeDataType.PalletNumber, Function.ExtractToken(ref data, options.GetString("FunctionCharacter1")[0]));
					}
					else
					{
						result.Add(BarcodeDataType.PalletNumber, data);
						data = string.Empty;
					}
				}
				else
				{
					// Unknown AI: the remaining data is dropped and the loop ends.
					data = string.Empty;
				}
			}

			// With RequireAim off, an empty result returns null, which lets a BarcodeParserEngine
			// move on to its next parser. With RequireAim on, an empty result is returned as is.
			if (!options.GetBoolean("RequireAim") && result.Items.Count == 0)
			{
				return null;
			}

			return result;
		}

		public IVariableCollection Options { get { return options; } }
	}
}
