/*
 * Keeps key/value pairs in insertion order and renders them as one delimited string; keys match
 * without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Syvidex.Data
{
	/// <summary>
	/// Ordered key/value list rendered as key, FieldSeparator, value, LineSeparator for each pair.
	/// </summary>
	public class ParamList
	{
		private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

		public string FieldSeparator { get; set; } = "=";
		public string LineSeparator { get; set; } = ";";

		private int IndexOf(string key)
		{
			return items.FindIndex(x => x.Key.Equals(key, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// A missing key reads as "".
		/// </summary>
		public string this[string key]
		{
			get
			{
				int i = IndexOf(key);
				return i < 0 ? "" : items[i].Value;
			}
			set
			{
				int i = IndexOf(key);
				// A new key is appended at the end, while an existing key keeps its position and
				// its first spelling.
				if (i < 0) items.Add(new KeyValuePair<string, string>(key, value));
				else items[i] = new KeyValuePair<string, string>(items[i].Key, value);
			}
		}

		public void Remove(string key)
		{
			int i = IndexOf(key);
			if (i >= 0) items.RemoveAt(i);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (var item in items)
				sb.Append(item.Key).Append(FieldSeparator).Append(item.Value).Append(LineSeparator);
			return sb.ToString();
		}
	}
}
