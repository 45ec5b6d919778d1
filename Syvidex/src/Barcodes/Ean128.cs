/*
 * Reads a GS1-128 string into the fixed properties of an Ean128. A loop matches the leading
 * application identifier, removes it and reads its field, until the input is used up or an unknown
 * identifier appears. Fixed-length fields are read by count; batch, pieces and AI 91 run to the
 * FunctionCharacter1 separator or to the end. A repeated identifier overwrites the earlier value,
 * and AI 91 writes the same Product property as 01/02. No exceptions are caught, so a non-numeric
 * weight, count or date throws to the caller.
 */
using System;

namespace Syvidex.Barcodes
{
	public class Ean128
	{
		public string Product { get; set; }
		public string Batch { get; set; }
		public double NetWeight { get; set; }
		public double Length { get; set; }
		public int Pieces { get; set; }
		public DateTime Durability { get; set; }
		public string SSCC { get; set; }

		public static Ean128 Parse(string barcode, Ean128FormatProvider format)
		{
			Ean128 result = new Ean128();

			barcode = Barcode.RemoveIdentifier(barcode);

			while (barcode != string.Empty)
			{
				if (barcode.StartsWith("01") || barcode.StartsWith("02"))
				{
					barcode = barcode.Remove(0, 2);
					result.Product = Function.ExtractString(ref barcode, 14);
				}
				else if (barcode.StartsWith("310"))
				{
					// The fourth digit of 310n is the number of decimals. For example, "3102"
					// followed by 001234 gives 1234 / 10^2 = 12.34.
					int decimalpoint = Convert.ToInt32(barcode[3].ToString());

					barcode = barcode.Remove(0, 4);
					int value = Convert.ToInt32(Function.ExtractString(ref barcode, 6));

					result.NetWeight = (double)value / Math.Pow(10, decimalpoint);
				}
				else if (barcode.StartsWith("311"))
				{
					int decimalpoint = Convert.ToInt32(barcode[3].ToString());

					barcode = barcode.Remove(0, 4);
					int value = Convert.ToInt32(Function.ExtractString(ref barcode, 6));

					result.Length = (double)value / Math.Pow(10, decimalpoint);
				}
				else if (barcode.StartsWith("15") || barcode.StartsWith("17"))
				{
					barcode = barcode.Remove(0, 2);
					string datestr = Function.ExtractString(ref barcode, 6);
					// The two-digit year is always placed in 2000–2099. A day of "00" stands for
					// the last day of the month.
					int year = 2000 + Convert.ToInt32(datestr.Substring(0, 2));
					int month = Convert.ToInt32(datestr.Substring(2, 2));
					int day = Convert.ToInt32(datestr.Substring(4, 2));
					result.Durability = new DateTime(year, month, day == 0 ? DateTime.DaysInMonth(year, month) : day);
				}
				else if (barcode.StartsWith("10"))
				{
					barcode = barcode.Remove(0, 2);

					// Without a separator, the batch takes the rest of the input, which ends the
					// loop.
					if (barcode.IndexOf(format.FunctionCharacter1) > -1)
					{
						result.Batch = Function.ExtractToken(ref barcode, format.FunctionCharacter1.ToString());
					}
					else
					{
						result.Batch = barcode;
						barcode = string.Empty;
					}
				}
				else if (barcode.StartsWith("37"))
				{
					barcode = barcode.Remove(0, 2);

					if (barcode.IndexOf(format.FunctionCharacter1) > -1)
					{
						result.Pieces = Convert.ToInt32(Function.ExtractToken(ref barcode, format.FunctionCharacter1.ToString()));
					}
					else
					{
						result.Pieces = Convert.ToInt32(barcode);
						barcode = string.Empty;
					}
				}
				else if (barcode.StartsWith("00"))
				{
					barcode = barcode.Remove(0, 2);
					result.SSCC = Function.ExtractString(ref barcode, 18);
				}
				else if (barcode.StartsWith("91"))
				{
					barcode = barcode.Remove(0, 2);

					if (barcode.IndexOf(format.FunctionCharacter1) > -1)
					{
						result.Product = Function.ExtractToken(ref barcode, format.FunctionCharacter1.ToString());
					}
					else
					{
						result.Product = barcode;
						barcode = string.Empty;
					}
				}
				else
				{
					// An unrecognised identifier discards the remaining input, and parsing ends
					// with what has been read so far.
					barcode = string.Empty;
				}
			}
			return result;
		}

		/// <summary>
		/// Uses a default-constructed Ean128FormatProvider to supply the separator character.
		/// </summary>
		public static Ean128 Parse(string barcode)
		{
			return Ean128.Parse(barcode, new Ean128FormatProvider());
		}
	}
}
