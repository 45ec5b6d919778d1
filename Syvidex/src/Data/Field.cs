/*
 * Keeps a named, typed field's value as one string, with typed properties that parse it on read
 * and format it on write. Parse failures give defaults (0, false, a zero-tick DateTime) instead of
 * exceptions. Setting Value also updates IsNull, while the other flags are plain settable
 * booleans.
 */
using System;
using System.Globalization;

namespace Syvidex.Data {
	public class Field : FieldDefinition, IField {
		private string value;
		private bool isnull;
		private bool isnot;
		private bool isin;
		private bool isgt;
		private bool islt;
		protected NumberFormatInfo NumberFormatInfo;
		public Field(string name, string value, DataType datatype) : base(name, datatype) {
			this.value = value;
			// IsNull starts true even when a value is passed. Only the (name, value) constructor
			// resets it from its argument; otherwise it changes when Value is assigned.
			isnull = true;
			isnot = false;
			isin = false;
			isgt = false;
			islt = false;
			// The cloned format with "." as decimal separator makes DoubleValue write and read the
			// same text under any current culture, so 1.5 becomes "1.5".
			NumberFormatInfo = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			NumberFormatInfo.NumberDecimalSeparator = ".";
		}
		public Field(string name) : this(name, string.Empty, DataType.None) { }
		public Field(string name, string value) : this(name, value, DataType.None) { isnull = value == null; }
		public Field(string name, DataType datatype) : this(name, string.Empty, datatype) { }
		public Field(FieldDefinition definition) : this(definition.Name, string.Empty, definition.DataType) { }
		public Field(IFieldDefinition definition) : this(definition.Name, string.Empty, definition.DataType) { }
		public Field() : this(string.Empty, string.Empty, DataType.None) { }
		public string Value {
			get { return this.value; }
			set {
				this.value = value;
				if (value == null) this.isnull = true;
				else this.isnull = false;
			}
		}
		public string StringValue {
			get { return Value; }
			set { Value = value; }
		}
		public int Int32Value {
			// A null or non-numeric Value throws inside the try, so the result is 0.
			get { try { return int.Parse(this.Value.Trim()); } catch { return 0; } }
			set { Value = value.ToString(); }
		}
		public double DoubleValue {
			get { try { return double.Parse(this.Value.Trim(), this.NumberFormatInfo); } catch { return 0d; } }
			set { Value = value.ToString(this.NumberFormatInfo); }
		}
		public bool BooleanValue {
			// "1" and "7" give true, while "0", "-1" and unparseable text give false.
			get { return Int32Value > 0; }
			set { Value = value ? "1" : "0"; }
		}
		public DateTime DateTimeValue {
			get {
				string str = Value?.Trim();
				try {
					// Lengths 8, 14 and 17 are read as fixed digit fields. Other lengths go to
					// culture-based DateTime.Parse, and a null Value ends in the catch.
					if (str.Length == 8) { //yyyyMMdd
						return new DateTime(int.Parse(str.Substring(0, 4)), int.Parse(str.Substring(4, 2)), int.Parse(str.Substring(6, 2)));
					} else if (str.Length == 14) { //yyyyMMddHHmmss
						return new DateTime(int.Parse(str.Substring(0, 4)), int.Parse(str.Substring(4, 2)), int.Parse(str.Substring(6, 2)), int.Parse(str.Substring(8, 2)), int.Parse(str.Substring(10, 2)), int.Parse(str.Substring(12, 2)));
					} else if (str.Length == 17) { //yyyyMMddHHmmssfff
						return new DateTime(int.Parse(str.Substring(0, 4)), int.Parse(str.Substring(4, 2)), int.Parse(str.Substring(6, 2)), int.Parse(str.Substring(8, 2)), int.Parse(str.Substring(10, 2)), int.Parse(str.Substring(12, 2)), int.Parse(str.Substring(14, 3)));
					}
					return DateTime.Parse(str);
				} catch { return new DateTime(0); }
			}
			// The 17-character form is read back by the length-17 branch, keeping milliseconds.
			set { Value = value.ToString("yyyyMMddHHmmssfff"); }
		}
		public bool IsNull {
			get { return isnull; }
			set { isnull = value; }
		}
		public bool IsNot {
			get { return isnot; }
			set { isnot = value; }
		}
		public bool IsIn {
			get { return isin; }
			set { isin = value; }
		}
		public bool IsGT {
			get { return isgt; }
			set { isgt = value; }
		}
		public bool IsLT {
			get { return islt; }
			set { islt = value; }
		}
	}
}
