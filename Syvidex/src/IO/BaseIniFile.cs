using System;

namespace Syvidex.IO
{
	/// <summary>
	/// Base of INI style configuration sources: sections of name=value lines, read with typed helpers.
	/// </summary>
	public abstract class BaseIniFile
	{
		/// <summary>
		/// Gets the lines of a section as "name=value" text; an unknown section gives an empty array.
		/// </summary>
		public abstract string[] ReadSection(string sectionName);
		public abstract string[] ReadSections();
		public abstract string[] ReadValueNames(string sectionName);
		public abstract IVariableCollection GetSection(string sectionName);

		protected abstract object ReadValue(string sectionName, string valueName, object defaultValue);
		protected abstract void WriteValue(string sectionName, string valueName, object value);

		/// <summary>
		/// A missing value gives the default ("" when none).
		/// </summary>
		public string ReadString(string sectionName, string valueName, string defaultValue = "")
		{
			object value = ReadValue(sectionName, valueName, null);
			return value == null ? defaultValue : value.ToString();
		}

		public int ReadInt32(string sectionName, string valueName, int defaultValue = 0)
		{
			return Function.ParseInteger(ReadString(sectionName, valueName, null), defaultValue);
		}

		public bool ReadBoolean(string sectionName, string valueName, bool defaultValue = false)
		{
			return Function.ParseBoolean(ReadString(sectionName, valueName, null), defaultValue);
		}

		public double ReadDouble(string sectionName, string valueName, double defaultValue = 0.0)
		{
			return Function.ParseDouble(ReadString(sectionName, valueName, null), defaultValue);
		}

		public DateTime ReadDateTime(string sectionName, string valueName, DateTime defaultValue = default(DateTime))
		{
			return Function.ParseDateTime(ReadString(sectionName, valueName, null), defaultValue);
		}
	}
}
