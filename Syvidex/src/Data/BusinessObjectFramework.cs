/*
 * Attributes here mark properties as primary-key or foreign-key columns, and the internal classes
 * read them by reflection to describe a mapped type. BusinessObjectInfo requires a Table attribute
 * on the type and builds a FieldAttributeInfoCollection from every public instance property that
 * carries a FieldAttribute. Each foreign-key entry gets its own nested collection, built from the
 * property's type. A dictionary of types already under construction is passed down that recursion,
 * so a type that refers back to itself or to an ancestor reuses the existing collection instead of
 * recursing without end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Syvidex.Data {
	#region Attributes

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class PrimaryKeyAttribute : FieldAttribute {
		private bool autoincrement;
		public PrimaryKeyAttribute(string fieldname) : base(fieldname) { }
		public bool AutoIncrement {
			get { return autoincrement; }
			set { autoincrement = value; }
		}
	}

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class ForeignKeyAttribute : FieldAttribute {
		private string primarytablename;
		private string primaryfieldname;
		/// <summary>
		/// With only a field name, the primary table name is the empty string and the referenced
		/// field defaults to the same name.
		/// </summary>
		public ForeignKeyAttribute(string fieldname) : this(fieldname, string.Empty) { }
		public ForeignKeyAttribute(string fieldname, string primarytablename) : base(fieldname) {
			this.primarytablename = primarytablename;
			// The referenced column defaults to the foreign-key column's own name; set
			// PrimaryFieldName when they differ.
			primaryfieldname = fieldname;
		}
		public string PrimaryTableName {
			get { return primarytablename; }
			set { primarytablename = value; }
		}
		public string PrimaryFieldName {
			get { return primaryfieldname; }
			set { primaryfieldname = value; }
		}
	}

	#endregion

	#region BusinessObjectInfo

	internal class BusinessObjectInfo {

		Type objecttype;
		TableAttribute table;
		FieldAttributeInfoCollection fields;

		public BusinessObjectInfo(Type objecttype) {
			this.objecttype = objecttype;
      table = TableAttribute.GetAttribute(objecttype);
			// A mapped type must carry a Table attribute; without it no info object can be
			// created.
			if (table == null) throw new InvalidOperationException("The Table attribute is not set on the type " + objecttype + ".");
			fields = new FieldAttributeInfoCollection(objecttype);
		}

		public Type ObjectType {
			get { return objecttype; }
		}

		public string TableName {
			get { return table.TableName; }
		}

		public string DefaultFilter {
			get { return table.DefaultFilter; }
		}

		public FieldAttributeInfoCollection Fields {
			get { return fields; }
		}

	}

	internal class FieldAttributeInfo {

		PropertyInfo propertyinfo;
		FieldAttribute fieldattribute;

		public FieldAttributeInfo(PropertyInfo propertyinfo, FieldAttribute fieldattribute) {
			this.propertyinfo = propertyinfo;
			this.fieldattribute = fieldattribute;
			this.Expression = null;
		}

		/// <summary>
		/// The cast throws InvalidCastException unless the field's attribute is a
		/// ForeignKeyAttribute, so check IsForeignKey first.
		/// </summary>
		public ForeignKeyAttribute GetForeignKeyAttribute() {
			return (ForeignKeyAttribute)fieldattribute;
		}

		public string FieldName {
			get { return fieldattribute.FieldName; }
		}

    public bool UseEnumTextValue {
      get { return fieldattribute.UseEnumTextValue; }
    }

    public object NullValue {
      get { return fieldattribute.NullValue; }
    }

		public bool IsPrimaryKey {
			get { return fieldattribute is PrimaryKeyAttribute; }
		}

		public bool IsForeignKey {
			get { return fieldattribute is ForeignKeyAttribute; }
		}

		public bool IsAutoIncrementField {
			// The IsPrimaryKey test comes first, so the cast is never tried on a non-key
			// attribute.
			get { return (this.IsPrimaryKey && ((PrimaryKeyAttribute)fieldattribute).AutoIncrement); }
		}

		public bool IsReadOnlyField {
			get { return fieldattribute.ReadOnly; }
		}

		public object GetValue(object instance) {
			return propertyinfo.GetValue(instance, null);
		}

		public void SetValue(object instance, object value) {
			propertyinfo.SetValue(instance, value, null);
		}

		public Type PropertyType {
			get { return propertyinfo.PropertyType; }
		}

		/// <summary>
		/// Set only for foreign-key fields, to the field collection of the property's type; null
		/// for every other field.
		/// </summary>
		public FieldAttributeInfoCollection Fields { get; set; }
		public string Expression { get; set; }

	}

	internal class FieldAttributeInfoCollection : List<FieldAttributeInfo> {

		public FieldAttributeInfoCollection(Type type) : this(type, new Dictionary<Type, FieldAttributeInfoCollection>()) { }

		private FieldAttributeInfoCollection(Type type, Dictionary<Type, FieldAttributeInfoCollection> building) {
			// The collection is registered before its properties are scanned. For example, if type
			// A has a foreign-key property of type A, the lookup below finds A and points that
			// field's Fields back at this same collection.
			building[type] = this;
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
				// Inherited attributes are included, and only the first FieldAttribute found on a
				// property is used.
				FieldAttribute[] attributes = (FieldAttribute[])property.GetCustomAttributes(typeof(FieldAttribute), true);
				if (attributes.Length > 0) {
					FieldAttributeInfo info = new FieldAttributeInfo(property, attributes[0]);
					if (info.IsForeignKey) {
						FieldAttributeInfoCollection existing;
						// A type met twice in one tree, or met again while it is still being
						// built, shares a single collection through the building dictionary.
						info.Fields = building.TryGetValue(info.PropertyType, out existing) ? existing : new FieldAttributeInfoCollection(info.PropertyType, building);
					}
					Add(info);
				}
			}
		}

		/// <summary>
		/// Returns the key fields in property order; a composite key yields several entries and a
		/// type without a key yields an empty array.
		/// </summary>
		public FieldAttributeInfo[] GetPrimaryKeyFields() {
			List<FieldAttributeInfo> fields = new List<FieldAttributeInfo>();
			foreach (FieldAttributeInfo field in this)
				if (field.IsPrimaryKey) fields.Add(field);
			return fields.ToArray();
		}

	}

	#endregion

}
