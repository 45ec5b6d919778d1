/*
 * A list of Field items looked up by name, ignoring case. Add replaces an existing field with the
 * same name in its current position, so names stay unique as long as items are added through this
 * class and not through a List<Field> reference, which reaches the hidden base Add.
 */
using System;
using System.Collections.Generic;

namespace Syvidex.Data {
	public class FieldCollection : List<Field> {
		public new void Add(Field item) {
			int index = this.IndexOf(item.Name);
			if (index < 0) base.Add(item);
			else this[index] = item;
		}
		public int IndexOf(string fieldname) {
			for (int i = 0; i < Count; i++)
				if (this[i].Name.Equals(fieldname, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}
		public bool Exists(string fieldname) {
			return IndexOf(fieldname) >= 0;
		}
		public void Remove(string fieldname) {
			int index = IndexOf(fieldname);
			if (index >= 0) RemoveAt(index);
		}
		public Field this[string fieldname] {
			get {
				int index = this.IndexOf(fieldname);
				if (index >= 0) return this[index];
				// Unlike IndexOf, the indexer throws when the name is absent instead of returning
				// -1.
				throw new KeyNotFoundException(string.Format("The field \"{0}\" does not exist.", fieldname));
			}
		}
	}
}
