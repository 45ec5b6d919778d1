using System;

namespace Syvidex.Data
{
	/// <summary>
	/// Maps a class to a database table.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class TableAttribute : Attribute
	{
		public TableAttribute(string tablename)
		{
			TableName = tablename;
		}

		public string TableName { get; set; }
		public string DefaultFilter { get; set; }

		/// <summary>
		/// Gets the Table attribute of a type, or null when it has none.
		/// </summary>
		public static TableAttribute GetAttribute(Type type)
		{
			return (TableAttribute)Attribute.GetCustomAttribute(type, typeof(TableAttribute), true);
		}
	}
}
