using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Syvidex
{
	/// <summary>
	/// Extension methods for strings, numbers and dates.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Bad or empty input gives the default (0 when none).
		/// </summary>
		public static int ToInt32(this string s, int defaultValue = 0)
		{
			return Function.ParseInteger(s, defaultValue);
		}

		/// <summary>
		/// Accepts '.' or ',' as decimal separator; bad input gives 0.
		/// </summary>
		public static double ToDouble(this string s)
		{
			return Function.ParseDouble(s, 0.0);
		}

		public static T Clamp<T>(this T value, T min, T max) where T : IComparable<T>
		{
			if (value.CompareTo(min) < 0) return min;
			if (value.CompareTo(max) > 0) return max;
			return value;
		}

		/// <summary>
		/// yyyy-MM-ddTHH:mm:ss, independent of culture.
		/// </summary>
		public static string ToIsoDateTime(this DateTime value)
		{
			return value.ToString("yyyy-MM-dd'T'HH':'mm':'ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Parses yyyy-MM-ddTHH:mm:ss (other forms via Function.ParseDateTime); bad input gives DateTime.MinValue.
		/// </summary>
		public static DateTime ToDateTime(this string s)
		{
			DateTime result;
			if (s != null && DateTime.TryParseExact(s.Trim(), "yyyy-MM-dd'T'HH':'mm':'ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
				return result;
			return Function.ParseDateTime(s);
		}

		/// <summary>
		/// Wildcard match of the whole string, '*' standing for any run of characters (case-insensitive).
		/// </summary>
		public static bool Match(this string s, string pattern)
		{
			if (s == null) return false;
			string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$";
			return Regex.IsMatch(s, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}

		public static string Truncate(this string s, int length)
		{
			return s != null && s.Length > length ? s.Substring(0, length) : s;
		}
	}
}
