/*
 * Parses INI text once into ordered sections of raw lines, then answers each lookup by scanning
 * those lines for name=value pairs. FromString builds the sections; FindSection and IndexOfValue
 * do the lookups, and AddSection merges repeated headers. ReadValue and WriteValue are what the
 * base class's typed readers go through.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Syvidex.IO
{
	/// <summary>
	/// INI text held in memory. Section names and value names are case-insensitive; lines starting
	/// with ';' and blank lines are skipped, other lines are kept as they are.
	/// </summary>
	public class IniReader : BaseIniFile
	{
		private readonly List<KeyValuePair<string, List<string>>> sections = new List<KeyValuePair<string, List<string>>>();

		public static IniReader FromString(string text)
		{
			IniReader ini = new IniReader();
			// Stays null until the first section header, so lines above any header are dropped.
			List<string> lines = null;
			using (StringReader reader = new StringReader(text ?? ""))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string trimmed = line.Trim();
					if (trimmed.Length == 0 || trimmed.StartsWith(";"))
						continue;
					// Text after ']' is ignored, so "[Main] x" opens section Main.
					if (trimmed.StartsWith("[") && trimmed.IndexOf(']') > 0)
						lines = ini.AddSection(trimmed.Substring(1, trimmed.IndexOf(']') - 1));
					else if (lines != null)
						lines.Add(line);
				}
			}
			return ini;
		}

		private List<string> FindSection(string sectionName)
		{
			foreach (var section in sections)
				if (section.Key.Equals(sectionName, StringComparison.OrdinalIgnoreCase))
					return section.Value;
			return null;
		}

		private List<string> AddSection(string sectionName)
		{
			// Reusing a found section makes a repeated header append to the earlier one.
			List<string> lines = FindSection(sectionName);
			if (lines == null)
			{
				lines = new List<string>();
				sections.Add(new KeyValuePair<string, List<string>>(sectionName, lines));
			}
			return lines;
		}

		private static int IndexOfValue(List<string> lines, string valueName)
		{
			for (int i = 0; i < lines.Count; i++)
			{
				int eq = lines[i].IndexOf('=');
				// eq > 0 skips lines without '=' or starting with it; the first match wins, so
				// later duplicates are never read.
				if (eq > 0 && lines[i].Substring(0, eq).Trim().Equals(valueName, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}

		public override string[] ReadSection(string sectionName)
		{
			List<string> lines = FindSection(sectionName);
			return lines == null ? new string[0] : lines.ToArray();
		}

		public override string[] ReadSections()
		{
			List<string> names = new List<string>();
			foreach (var section in sections)
				names.Add(section.Key);
			return names.ToArray();
		}

		public override string[] ReadValueNames(string sectionName)
		{
			List<string> names = new List<string>();
			foreach (string line in ReadSection(sectionName))
				if (line.IndexOf('=') > 0)
					names.Add(line.Substring(0, line.IndexOf('=')).Trim());
			return names.ToArray();
		}

		public override IVariableCollection GetSection(string sectionName)
		{
			List<string> lines = FindSection(sectionName);
			if (lines == null) return null;
			VariableCollection vc = new VariableCollection();
			vc.Name = sectionName;
			// Duplicate value names each get the first matching line's value.
			foreach (string name in ReadValueNames(sectionName))
				vc.Add(name, ReadValue(sectionName, name, null));
			return vc;
		}

		protected override object ReadValue(string sectionName, string valueName, object defaultValue)
		{
			List<string> lines = FindSection(sectionName);
			int i = lines == null ? -1 : IndexOfValue(lines, valueName);
			if (i < 0) return defaultValue;
			// Only the first '=' splits, and trimming makes "  Port = 80 " read as "80".
			return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
		}

		protected override void WriteValue(string sectionName, string valueName, object value)
		{
			List<string> lines = AddSection(sectionName);
			// Replacing keeps the line's position; a missing section is created by AddSection.
			string line = valueName + "=" + (value == null ? "" : value.ToString());
			int i = IndexOfValue(lines, valueName);
			if (i < 0) lines.Add(line); else lines[i] = line;
		}
	}
}
