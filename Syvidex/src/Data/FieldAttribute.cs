using System;

namespace Syvidex.Data
{
	/// <summary>
	/// Maps a property to a database field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class FieldAttribute : Attribute
	{
		public FieldAttribute(string fieldname)
		{
			FieldName = fieldname;
		}

		public string FieldName { get; set; }
		public bool UseEnumTextValue { get; set; }
		public object NullValue { get; set; }
		public bool ReadOnly { get; set; }
	}
}
