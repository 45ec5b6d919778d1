/*
 * Builds T-SQL INSERT, UPDATE and SELECT text by string concatenation from named field collections
 * for columns, WHERE, GROUP BY, HAVING and ORDER BY, plus join and APPLY clauses.
 * QueryFieldCollection turns typed values into SQL text: NULL for null fields, single quotes for
 * strings and dates, and the raw text for other types. It renders name lists, value lists, and SET
 * lists or WHERE conjunctions. JoinFieldCollection uses its entries as a join's ON condition, and
 * ApplyQueryBuilder wraps a whole nested SELECT as a CROSS or OUTER APPLY. Statements are rebuilt
 * on every Get...Statement call, so the collections can be changed and rendered again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Syvidex.Data {

	public class ApplyQueryBuilder : QueryBuilder {
		public string Applyname;
		public ApplyEnum Applytype;
		/// <summary>
		/// The noLock flag applies to the FROM table of the nested SELECT.
		/// </summary>
		public ApplyQueryBuilder(string tablename,string applyname, ApplyEnum applytype, bool noLock=false) : base(tablename,noLock) {
      Applyname = applyname;
      Applytype = applytype;
		}
		/// <summary>
		/// Declared without override, so this text is produced only through an
		/// ApplyQueryBuilder-typed reference, as in GetApplyList.
		/// </summary>
		public string ToString() {
      switch (Applytype) {
        // For example, applyname "x" on table "T" with no fields gives "CROSS APPLY ( SELECT *
        // FROM [T] ) x".
        case ApplyEnum.Cross: return "CROSS APPLY ( " + GetSelectStatement() + " ) " + Applyname;
        case ApplyEnum.Outer: return "OUTER APPLY ( " + GetSelectStatement() + " ) " + Applyname;
				default: throw new Exception("Illegal apply type");
			}
		}
    public enum ApplyEnum { Cross, Outer }
	}

	public class JoinFieldCollection : QueryFieldCollection {
		public string Tablename;
		public JoinEnum Jointype;
		public bool NoLock;
		public JoinFieldCollection(string tablename, JoinEnum jointype, bool noLock=false) {
			this.Tablename = tablename;
			this.Jointype = jointype;
			NoLock = noLock;
		}
		/// <summary>
		/// Declared without override, so it is reached only through a JoinFieldCollection-typed
		/// reference, as in GetJoinList.
		/// </summary>
		public string ToString() {
			string no_lock = string.Empty;
			if (NoLock) no_lock = " WITH (NOLOCK)";

			var t = Tablename;
			// A name containing "[" is left as written; otherwise the whole name is bracketed, so
			// "dbo.Orders" becomes "[dbo.Orders]", unlike GetTableName, which splits on dots.
			if( ! t.Contains("[") ) {
				t = "[" + t + "]";
			}
			switch( Jointype ) {
				// The ON condition is the collection's WHERE rendering. Removing a quote directly
				// before "[" or after "]" lets a bracketed string value compare against a column
				// instead of a literal.
				case JoinEnum.Join: return "JOIN " + t + no_lock + " ON " + this.GetNamesAndValues(NameAndValueMode.Where).Replace("'[","[").Replace("]'","]");
				case JoinEnum.Left: return "LEFT JOIN " + t + no_lock + " ON " + this.GetNamesAndValues(NameAndValueMode.Where).Replace("'[","[").Replace("]'","]");
				case JoinEnum.Right: return "RIGHT JOIN " + t + no_lock + " ON " + this.GetNamesAndValues(NameAndValueMode.Where).Replace("'[", "[").Replace("]'", "]");
				case JoinEnum.Full: return "FULL JOIN " + t + no_lock + " ON " + this.GetNamesAndValues(NameAndValueMode.Where).Replace("'[","[").Replace("]'","]");
				default: throw new Exception("Illegal join type");
			}
		}
		public enum JoinEnum { Join, Left, Right, Full }
	}


	public class QueryBuilder : IQueryBuilder {

    /// <summary>
    /// Every collection is created here; an empty TableName is allowed until a statement is built.
    /// </summary>
    public QueryBuilder(string tablename) {
      Fields = new QueryFieldCollection();
			ApplyList = new List<ApplyQueryBuilder>();
      JoinList = new List<JoinFieldCollection>();
      Wheres = new QueryFieldCollection();
      GroupBy = new QueryFieldCollection();
      Having = new QueryFieldCollection();
      OrderByAscending = new QueryFieldCollection();
      OrderByDescending = new QueryFieldCollection();
      TableName = tablename;
    }
		public QueryBuilder(string tablename, bool noLock) : this(tablename) {
      NoLock= noLock;
    }
    public QueryBuilder() : this("") { }

		/// <summary>
		/// Empties the existing collection instances rather than replacing them, and also resets
		/// NoLock.
		/// </summary>
		public void Clear() {
			TableName = "";
      Fields.Clear();
			ApplyList.Clear();
      JoinList.Clear();
      Wheres.Clear();
      GroupBy.Clear();
      Having.Clear();
      OrderByAscending.Clear();
      OrderByDescending.Clear();
      NoLock = false;
		}

		private string GetTableName() {
			if (TableName == null || TableName == "") throw new Exception("TableName not specified.");
			// Each dot-separated part is trimmed and bracketed unless it already contains "[", so
			// "dbo.Orders" becomes "[dbo].[Orders]" and "dbo.[Order Lines]" becomes "[dbo].[Order
			// Lines]".
			var t = TableName.Split(new char[] { '.' });
			for (int i = 0; i < t.Length; i++) {
				if (!t[i].Contains("[")) {
					t[i] = "[" + t[i].Trim() + "]";
				} else {
					t[i] = t[i].Trim();
				}
			}
			return Function.JoinStrings(t, ".");
		}
    private string GetGroupBy() {
      if (GroupBy.Count>0) return " GROUP BY " + GroupBy.GetSelectNames();
      return string.Empty;
    }
    private string GetHaving() {
      if (Having.Count>0) return " HAVING " + Having.GetNamesAndValues(QueryFieldCollection.NameAndValueMode.Where);
      return string.Empty;
    }
    private string GetOrderBy() {
      if (OrderByAscending.Count>0 || OrderByDescending.Count>0) {

        // All ascending columns come before all descending ones, whatever order they were added
        // in. For example, A ascending and B descending gives " ORDER BY [A] ASC,[B] DESC".
        var asc = OrderByAscending.GetSelectNames(" ASC");
        var desc = OrderByDescending.GetSelectNames(" DESC");

        return " ORDER BY "
          + asc + (OrderByAscending.Count>0 && OrderByDescending.Count>0 ? "," : "")
          + desc;
      }
      return string.Empty;
    }
    private string GetNoLock() {
      if (NoLock) {
        return " WITH (NOLOCK)";
      } else {
        return string.Empty;
      }
    }
		private string GetApplyList() {
			if (ApplyList.Count>0) {
				string result = string.Empty;
				foreach(var join in ApplyList) {
					// Clauses are emitted in list order, each preceded by a space.
					result+=" "+join.ToString();
				}
				return result;
      } else {
        return string.Empty;
      }
		}
    private string GetJoinList() {
      if (JoinList.Count>0) {
        string result = string.Empty;
        foreach(var join in JoinList) {
          result+=" "+join.ToString();
        }
        return result;
      } else {
        return string.Empty;
      }
    }
		private void CheckFields() {
			// INSERT and UPDATE need at least one field; SELECT falls back to "*" instead.
			if (Fields.Count == 0) throw new Exception("No fields specified.");
		}
		public string GetInsertStatement() {
			CheckFields();
			// Column names and values are listed in the same collection order, with each value
			// rendered by GetValueData.
			return "INSERT " + GetTableName()
				+ " (" + Fields.GetNames() + ") VALUES ("
				+ Fields.GetValues() + ")";
		}
		public string GetUpdateStatement() {
			CheckFields();
			return "UPDATE " + GetTableName()
				+ " SET " + Fields.GetNamesAndValues(QueryFieldCollection.NameAndValueMode.Set)
				+ (Wheres.Count>0 ? " WHERE " + Wheres.GetNamesAndValues(QueryFieldCollection.NameAndValueMode.Where) : string.Empty);
		}
		public string GetSelectStatement() {
			// Clause order is: column list, FROM table, NOLOCK hint, APPLY clauses, joins, WHERE,
			// GROUP BY, HAVING, ORDER BY.
			return "SELECT " + (Fields.Count==0 ? "*" : Fields.GetSelectNames()) + " FROM " + GetTableName() + GetNoLock() + GetApplyList() + GetJoinList()
				+ (Wheres.Count>0 ? " WHERE " + Wheres.GetNamesAndValues(QueryFieldCollection.NameAndValueMode.Where) : string.Empty)
        + GetGroupBy() + GetHaving() + GetOrderBy();
		}

		public string TableName {get;set;}
		public QueryFieldCollection Fields {get;private set;}
		public List<ApplyQueryBuilder> ApplyList {get;private set;}
    public List<JoinFieldCollection> JoinList {get;private set;}
    public QueryFieldCollection Wheres {get;private set;}
    public QueryFieldCollection GroupBy {get;private set;}
    public QueryFieldCollection Having {get;private set;}
    public QueryFieldCollection OrderByAscending {get;private set;}
    public QueryFieldCollection OrderByDescending {get;private set;}
    public bool NoLock {get;set;}
  }

	public class QueryFieldCollection : FieldCollection {
    public enum NameAndValueMode { Set, Where }
		private string GetValueData(Field field) {
			// IsNull is checked before the type, so a null field of any type renders as NULL.
			if (field.IsNull) return "NULL";
			switch (field.DataType) {
				case DataType.String: return Function.SingleQuote(field.Value);
				// The format uses quoted literal colons, so the time part renders like
				// T14:05:09.123 whatever the culture's time separator.
				case DataType.DateTime: return Function.SingleQuote(field.DateTimeValue.ToString("yyyy-MM-ddTHH':'mm':'ss.fff"));
				// Other types emit the field's Value text unquoted.
				default: return field.Value;
			}
		}
		/// <summary>
		/// The anull argument is a sentinel: a value equal to it, or null, is stored as NULL. For
		/// example, Add("Name", "", "") gives "[Name] IS NULL" in a WHERE.
		/// </summary>
		public void Add(string name, string value, string anull) {
			Field field = new Field(name, DataType.String);
			if (value == null || value == anull) field.IsNull = true;
			else field.StringValue = value;
			Add(field);
		}
		public void Add(string name, string value) {
			// A null string becomes a NULL field.
			Add(new Field(name, DataType.String) { StringValue = value, IsNull = (value == null) });
		}
		public void Add(string name, int value, int anull) {
			Field field = new Field(name, DataType.Int32);
			if (value == anull) field.IsNull = true;
			else field.Int32Value = value;
			Add(field);
		}
		public void Add(string name, int value) {
			// The overloads without a sentinel never produce NULL, except the DateTime one, which
			// treats DateTime.MinValue as NULL.
			Add(new Field(name, DataType.Int32) { Int32Value = value });
		}
		public void Add(string name, double value, double anull) {
			Field field = new Field(name, DataType.Double);
			if (value == anull) field.IsNull = true;
			else field.DoubleValue = value;
			Add(field);
		}
		public void Add(string name, double value) {
			Add(new Field(name, DataType.Double) { DoubleValue = value });
		}
		public void Add(string name, bool value, bool anull) {
			Field field = new Field(name, DataType.Boolean);
			if (value == anull) field.IsNull = true;
			else field.BooleanValue = value;
			Add(field);
		}
		public void Add(string name, bool value) {
			Add(new Field(name, DataType.Boolean) { BooleanValue = value });
		}
		public void Add(string name, DateTime value, DateTime anull) {
			Field field = new Field(name, DataType.DateTime);
			if (value == anull) field.IsNull = true;
			else field.DateTimeValue = value;
			Add(field);
		}
		public void Add(string name, DateTime value) {
			Field field = new Field(name, DataType.DateTime);
			if (value == DateTime.MinValue) field.IsNull = true;
			else field.DateTimeValue = value;
			Add(field);
		}
		private static string GetHexString(byte[] value) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder("0x");
			// Each byte becomes two lowercase hex digits after "0x", so {0x0A, 0xFF} gives
			// "0x0aff". AddCustom then inserts it as raw text.
			foreach (byte b in value) sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
			return sb.ToString();
		}
		public void Add(string name, object value, object anull) {
			// A null or sentinel value becomes a NULL field of type Int32 through Add(name, 0, 0).
			if (value == null || value.Equals(anull)) {
				Add(name, 0, 0);
			} else {
				switch (value.GetType().ToString()) {
					// Integer types pass through their text to Int32; a UInt32 above int.MaxValue
					// makes Convert.ToInt32 throw OverflowException.
					case "System.Int16": Add(name, Convert.ToInt32(value.ToString())); break;
					case "System.UInt16": Add(name, Convert.ToInt32(value.ToString())); break;
					case "System.Int32": Add(name, Convert.ToInt32(value.ToString())); break;
					case "System.UInt32": Add(name, Convert.ToInt32(value.ToString())); break;
					case "System.Boolean": Add(name, (bool)value); break;
					case "System.Double": Add(name, (double)value); break;
          case "System.DateTime": Add(name, (DateTime)value); break;
					case "System.Byte[]": AddCustom(name, GetHexString((byte[])value)); break;
					// Any other type, such as long, decimal or an enum, is stored as its ToString
					// text in a String field.
					default: Add(name, value.ToString()); break;
				}
			}
		}
		public void Add(string name, object value) {
			// With a null sentinel, only a null value becomes NULL.
			Add(name, value, null);
		}
		public void AddCustom(string name, string value) {
			Add(new Field(name) { Value = value });
		}
		public void AddCustomNot(string name, string value) {
			Field field = new Field(name) { Value = value };
			field.IsNot = true;
			Add(field);
		}
		public void AddCustomIn(string name, string value) {
			// The value text goes between "IN(" and ")", so it should already be a comma-separated
			// list such as 1,2,3.
			Field field = new Field( name ){Value = value};
      field.IsIn = true;
			Add(field);
		}
    public void AddCustomNotIn(string name, string value) {
			Field field = new Field(name){Value = value};
			field.IsIn = true;
      field.IsNot = true;
			Add(field);
		}
		public void AddCustomGT(string name,string value) {
			Field field = new Field(name){Value = value};
      field.IsGT = true;
			Add(field);
		}
		public void AddCustomLT(string name,string value) {
			Field field = new Field(name){Value = value};
      field.IsLT = true;
			Add(field);
		}
		public string GetNames() {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < Count; i++)
				sb.Append("[" + this[i].Name + "]" + (i < Count - 1 ? "," : ""));
			return sb.ToString();
		}
		/// <summary>
		/// The suffix, such as " ASC", follows each name.
		/// </summary>
		public string GetSelectNames(string suffix = "") {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < Count; i++) {
				// A name containing "*", "(" or "[" is treated as an expression and left bare, so
				// "COUNT(*)" stays as written while "Total" becomes "[Total]".
				if(this[i].Name.Contains("*")||this[i].Name.Contains("(")||this[i].Name.Contains("[")) {
					sb.Append(this[i].Name + suffix + (i < Count - 1 ? "," : ""));
				} else {
					sb.Append("[" + this[i].Name + "]" + suffix + (i < Count - 1 ? "," : ""));
				}
			}
			return sb.ToString();
		}
		public string GetValues() {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < Count; i++)
				sb.Append(GetValueData(this[i]) + (i < Count - 1 ? "," : ""));
			return sb.ToString();
		}
		public string GetNamesAndValues(NameAndValueMode mode) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < Count; i++) {
				string v = GetValueData(this[i]);
				// Only WHERE mode keeps bracketed names bare; SET mode always wraps them.
				if (mode==NameAndValueMode.Where && this[i].Name.Contains("[")) {
					sb.Append(this[i].Name);
				} else {
					sb.Append("[" + this[i].Name + "]");
				}
				if (mode == NameAndValueMode.Set) {
					sb.Append("=" + v);
				} else {
					// Operator precedence: IN or NOT IN first, then > or < (> wins if both are
					// set), then NOT as != or IS NOT, then = or IS. For example, a NOT field
					// holding NULL renders as "[X] IS NOT NULL".
					if (this[i].IsIn) {
						if (this[i].IsNot) {
							sb.Append(" NOT IN(");
						} else {
							sb.Append(" IN(");
						}
					} else if (this[i].IsGT || this[i].IsLT) {
						if (this[i].IsGT) {
							sb.Append(">");
						} else {
							sb.Append("<");
						}
					} else if (this[i].IsNot) {
						if (v == "NULL") sb.Append(" IS NOT "); else sb.Append("!=");
					} else {
						if (v == "NULL") sb.Append(" IS "); else sb.Append("=");
					}
					sb.Append(v);
					if (this[i].IsIn) {
						sb.Append(")");
					}
				}
				// SET items are separated by commas and WHERE items by " AND "; there is no OR
				// form.
				if (i < Count - 1) sb.Append(mode == NameAndValueMode.Set ? "," : " AND ");
			}
			return sb.ToString();
		}
	}
}
