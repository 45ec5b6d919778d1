using System;
using System.Globalization;
using System.Text;

namespace Syvidex
{
	/// <summary>
	/// General string, parsing and date helpers.
	/// </summary>
	public static class Function
	{
		/// <summary>
		/// Returns the text before the separator and removes it and the separator from s.
		/// Without a separator the rest is returned and s becomes "".
		/// </summary>
		public static string ExtractToken(ref string s, string separator)
		{
			int i = s.IndexOf(separator, StringComparison.Ordinal);
			if (i < 0)
			{
				string rest = s;
				s = "";
				return rest;
			}
			string token = s.Substring(0, i);
			s = s.Substring(i + separator.Length);
			return token;
		}

		public static string ExtractToken(ref string s, char separator)
		{
			return ExtractToken(ref s, separator.ToString());
		}

		/// <summary>
		/// Removes and returns the first n characters of s.
		/// </summary>
		public static string ExtractString(ref string s, int n)
		{
			if (n > s.Length) n = s.Length;
			string result = s.Substring(0, n);
			s = s.Substring(n);
			return result;
		}

		/// <summary>
		/// s starts with the quote char; returns the text up to the next quote and removes the quoted
		/// span from s. Without a closing quote the rest is returned.
		/// </summary>
		public static string UnQuote(ref string s, char quote)
		{
			int start = s.Length > 0 && s[0] == quote ? 1 : 0;
			int end = s.IndexOf(quote, start);
			if (end < 0) end = s.Length;
			string result = s.Substring(start, end - start);
			s = end < s.Length ? s.Substring(end + 1) : "";
			return result;
		}

		public static int ParseInteger(string s)
		{
			return ParseInteger(s, 0);
		}

		public static int ParseInteger(string s, int defaultValue)
		{
			int result;
			return s != null && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static double ParseDouble(string s)
		{
			return ParseDouble(s, 0.0);
		}

		public static double ParseDouble(string s, double defaultValue)
		{
			double result;
			return TryParseDouble(s, out result) ? result : defaultValue;
		}

		/// <summary>
		/// With throwOnError a bad value throws a FormatException, otherwise it gives 0.
		/// </summary>
		public static double ParseDouble(string s, bool throwOnError)
		{
			double result;
			if (TryParseDouble(s, out result)) return result;
			if (throwOnError) throw new FormatException("Not a number: " + s);
			return 0.0;
		}

		private static bool TryParseDouble(string s, out double result)
		{
			result = 0.0;
			return s != null && double.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
		}

		public static bool ParseBoolean(string s)
		{
			return ParseBoolean(s, false);
		}

		/// <summary>
		/// true/yes/y/on and false/no/n/off (any case), else an integer (non-zero is true), else the default.
		/// </summary>
		public static bool ParseBoolean(string s, bool defaultValue)
		{
			if (s == null) return defaultValue;
			switch (s.Trim().ToUpperInvariant())
			{
				case "TRUE": case "YES": case "Y": case "ON": return true;
				case "FALSE": case "NO": case "N": case "OFF": return false;
			}
			int i;
			return int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i != 0 : defaultValue;
		}

		public static DateTime ParseDateTime(string s)
		{
			return ParseDateTime(s, DateTime.MinValue);
		}

		/// <summary>
		/// Reads ISO text, the compressed yyyyMMdd[HHmmss[fff]] form, or text in the current culture.
		/// </summary>
		public static DateTime ParseDateTime(string s, DateTime defaultValue)
		{
			if (string.IsNullOrWhiteSpace(s)) return defaultValue;
			s = s.Trim();
			DateTime result;
			if (s.Length >= 8 && IsDigits(s))
			{
				try { return DecodeCompressedDateTimeString(s); }
				catch { return defaultValue; }
			}
			if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out result)) return result;
			if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out result)) return result;
			return defaultValue;
		}

		private static bool IsDigits(string s)
		{
			foreach (char c in s)
				if (c < '0' || c > '9') return false;
			return true;
		}

		public static bool IsNumeric(string s)
		{
			double d;
			return s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
		}

		/// <summary>
		/// Quotes a value for SQL text, doubling embedded single quotes.
		/// </summary>
		public static string SingleQuote(string s)
		{
			return "'" + (s ?? "").Replace("'", "''") + "'";
		}

		public static string RemoveTrailingChar(string s, char c)
		{
			return s.Length > 0 && s[s.Length - 1] == c ? s.Substring(0, s.Length - 1) : s;
		}

		public static string JoinStrings(string[] values, string separator)
		{
			return string.Join(separator, values);
		}

		/// <summary>
		/// Drops control characters and trims; null gives "".
		/// </summary>
		public static string CleanString(string s)
		{
			if (s == null) return "";
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
				if (!char.IsControl(c)) sb.Append(c);
			return sb.ToString().Trim();
		}

		public static bool ArrayContains<T>(T value, T[] array)
		{
			return Array.IndexOf(array, value) >= 0;
		}

		/// <summary>
		/// Week number as used in Norway (ISO 8601: weeks start Monday, week 1 holds the first Thursday).
		/// </summary>
		public static int GetNorwegianWeekNumber(DateTime date)
		{
			return ISOWeek.GetWeekOfYear(date);
		}

		public static string EncodeCompressedDateTimeString(DateTime date)
		{
			return EncodeCompressedDateTimeString(date, CompressedDateTimeStringFormat.Normal);
		}

		private static string EncodeCompressedDateTimeString(DateTime date, CompressedDateTimeStringFormat format)
		{
			string s = "";
			if ((format & CompressedDateTimeStringFormat.DatePart) != 0) s += date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
			if ((format & CompressedDateTimeStringFormat.TimePart) != 0) s += date.ToString("HHmmss", CultureInfo.InvariantCulture);
			if ((format & CompressedDateTimeStringFormat.TimeFractionPart) != 0) s += date.ToString("fff", CultureInfo.InvariantCulture);
			return s;
		}

		/// <summary>
		/// Reads yyyyMMdd, yyyyMMddHHmmss or yyyyMMddHHmmssfff; anything else throws a FormatException.
		/// </summary>
		public static DateTime DecodeCompressedDateTimeString(string s)
		{
			switch (s.Length)
			{
				case 8: return DateTime.ParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture);
				case 14: return DateTime.ParseExact(s, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
				case 17: return DateTime.ParseExact(s, "yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
				default: throw new FormatException("Not a compressed date: " + s);
			}
		}

		/// <summary>
		/// Seconds since 1970-01-01 as an unsigned 32-bit value.
		/// </summary>
		public static uint ConvertToTimeStamp32(DateTime date)
		{
			return (uint)(date - new DateTime(1970, 1, 1)).TotalSeconds;
		}

		/// <summary>
		/// 16-bit checksum of a string: the sum of its character codes, each weighted by its position.
		/// </summary>
		public static ushort GetStringCheckSum(string s)
		{
			int sum = 0;
			for (int i = 0; i < s.Length; i++)
				sum = (sum + s[i] * (i + 1)) & 0xFFFF;
			return (ushort)sum;
		}
	}
}
