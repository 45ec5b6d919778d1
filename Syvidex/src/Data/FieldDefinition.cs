/*
 * Describes a field by name, data type and description, defaulting to empty text and
 * DataType.None. It also provides a list type with shortcuts to add definitions by name.
 */
using System.Collections.Generic;

namespace Syvidex.Data {
	public class FieldDefinition : IFieldDefinition {
		private DataType datatype;
		private string name;
		private string description;

		public FieldDefinition() {
			datatype = DataType.None;
			name = string.Empty;
			description = string.Empty;
		}
		public FieldDefinition(string name) : this() {
			this.name = name;
		}
		public FieldDefinition(string name, DataType datatype) : this() {
			this.name = name;
			this.datatype = datatype;
		}
		public override string ToString() {
			// A description, when set, takes precedence; for example, name "qty" with description
			// "Quantity" shows as "Quantity".
			if (description != string.Empty) return description;
			return name;
		}
		public string Name {
			get { return name; }
			set { name = value; }
		}
		public string Description {
			get { return description; }
			set { description = value; }
		}
		public DataType DataType {
			get { return datatype; }
			set { datatype = value; }
		}
	}

	public class FieldDefinitionCollection : List<FieldDefinition> {
		public FieldDefinitionCollection() { }
		public FieldDefinitionCollection(FieldDefinition[] items) {
      foreach (FieldDefinition item in items)
				this.Add(item);
		}
		public void Add(string fieldname) {
			// A definition added by name alone has DataType.None.
			this.Add(new FieldDefinition(fieldname));
		}
		public void Add(string fieldname, DataType datatype) {
			this.Add(new FieldDefinition(fieldname, datatype));
		}
	}
}
