/*
 * Wraps one DataRow and reads typed values from it, mapping DBNull to false, 0, an empty string or
 * DateTime.MinValue. Each getter chooses its branch from the exact runtime type name of the stored
 * value, so a column holding, say, Int64 or Single throws InvalidCastException rather than being
 * widened or narrowed. The Read* methods are obsolete aliases that forward to the Get* methods.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;

namespace Syvidex.Data {

	public class DataRowReader : IVariables {

		/// <summary>
		/// Format arguments: column name, actual runtime type, requested type.
		/// </summary>
		private const string converterrormsg="The column {0} ({1}) cannot be converted to {2}.";

		private DataRow row;
    public DataRowReader(DataRow row) {
      if (row==null) throw new ArgumentNullException("row");
      this.row = row;
    }
    [Obsolete("Use DataRowReader.GetString(String)")]
    public string ReadString(string columnname) { return GetString(columnname); }
    [Obsolete("Use DataRowReader.GetInteger(String)")]
    public int ReadInt32(string columnname) { return GetInteger(columnname); }
    [Obsolete("Use DataRowReader.GetDouble(String)")]
    public double ReadDouble(string columnname) { return GetDouble(columnname); }
    [Obsolete("Use DataRowReader.GetBoolean(String)")]
    public bool ReadBoolean(string columnname) { return GetBoolean(columnname); }
    [Obsolete("Use DataRowReader.GetDateTime(String)")]
    public DateTime ReadDateTime(string columnname) { return GetDateTime(columnname); }

		public bool IsNull(string name) {
			// Any failure, such as a missing column, is reported as null instead of throwing.
			try { return row.IsNull(name); } catch { return true; }
		}
		public bool Contains(string name) {
			return row.Table.Columns.Contains(name);
		}
		public int Count {
			get { return row.Table.Columns.Count; }
		}
		public string[] GetNames() {
			List<string> list = new List<string>();
			foreach (DataColumn col in row.Table.Columns)
				list.Add(col.ColumnName);
			return list.ToArray();
		}
		public bool GetBoolean(string name) {
			// The exact runtime type name decides the branch; a value of any other type falls
			// through to the exception.
			string type = row[name].GetType().ToString();
			switch (type) {
				case "System.Boolean": return (bool)row[name];
				case "System.DBNull": return false;
				default: throw new InvalidCastException(string.Format(converterrormsg, name, type, "System.Boolean"));
			}
		}
		public DateTime GetDateTime(string name) {
			string type = row[name].GetType().ToString();
			switch (type) {
				case "System.DateTime": return (DateTime)row[name];
				// Zero ticks equals DateTime.MinValue, which QueryFieldCollection.Add(string,
				// DateTime) turns back into NULL.
				case "System.DBNull": return new DateTime(0);
				default: throw new InvalidCastException(string.Format(converterrormsg, name, type, "System.DateTime"));
			}
		}
		public double GetDouble(string name) {
			string type = row[name].GetType().ToString();
			switch (type) {
        case "System.Double": return (double)row[name];
				case "System.DBNull": return 0;
				case "System.String": try { return Convert.ToDouble(row[name].ToString().Trim()); } catch { return 0; };
				default: throw new InvalidCastException(string.Format(converterrormsg, name, type, "System.Double"));
			}
		}
		public int GetInteger(string name) {
			string type = row[name].GetType().ToString();
			switch (type) {
        case "System.Int32": return (int)row[name];
				// A Byte value is widened to int.
				case "System.Byte": return (byte)row[name];
				case "System.DBNull": return 0;
				// Text such as " 42 " gives 42, while "4.2" or "abc" fails to parse and gives 0.
				case "System.String": try { return Convert.ToInt32(row[name].ToString().Trim()); } catch { return 0; };
				default: throw new InvalidCastException(string.Format(converterrormsg, name, type, "System.Int32"));
			}
		}
		public string GetString(string name) {
			string type = row[name].GetType().ToString();
			switch (type) {
				case "System.String": return (string)row[name];
				case "System.DBNull": return "";
				default: throw new InvalidCastException(string.Format(converterrormsg, name, type, "System.String"));
			}
		}
		public object GetValue(string name) {
			return row[name];
		}

		public object this[string name] {
			get { return GetValue(name); }
		}

		public IEnumerator GetEnumerator() {
			// The row cannot be enumerated; use GetNames and the indexer instead.
			throw new NotSupportedException();
		}
	}
}
