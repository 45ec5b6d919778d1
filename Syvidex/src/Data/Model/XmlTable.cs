/*
 * Describes a table with its fields, primary key, foreign keys and triggers, and offers helpers
 * that build these in place. The constructor creates every child object so the helpers can append
 * at once. The AddField overloads chain down to the three-argument form and fill in defaults along
 * the way.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syvidex.Data.Model {
    public class XmlTable : XmlSchemaObject {

        public XmlTable() {
            this.Fields = new List<XmlField>();
            this.PrimaryKey = new XmlPrimaryKey();
            this.ForeignKeys = new List<XmlForeignKey>();
            this.Triggers = new List<XmlTrigger>();
        }

        public XmlField AddField(string name, XmlFieldDataType type, int size) {
            var field = new XmlField();

            field.Name = name;
            field.Type = type;
            field.Size = size;

            this.Fields.Add(field);

            return field;
        }

        public XmlField AddField(string name, XmlFieldDataType type) {
            // Strings get a default size of 50 and every other type gets 0, which XmlField leaves
            // out of the XML. For example, AddField("Code") gives a String field with Size 50.
            return this.AddField(name, type, type == XmlFieldDataType.String ? 50 : 0);
        }

        public XmlField AddField(string name) {
            return this.AddField(name, XmlFieldDataType.String);
        }

        /// <summary>
        /// Replaces the key columns rather than appending to them, so a second call keeps only the
        /// second set, and a call with no arguments empties the key.
        /// </summary>
        public void SetPrimaryKey(params string[] fields) {
            this.PrimaryKey.Fields.Clear();
            this.PrimaryKey.Fields.AddRange(fields);
        }

        /// <summary>
        /// Returns the new, blank trigger so the caller can set its name, type and statement.
        /// </summary>
        public XmlTrigger AddTrigger() {
            var trigger = new XmlTrigger();
            this.Triggers.Add(trigger);
            return trigger;
        }

        #region Xml Serialization

        [XmlElement("Field")]
        public List<XmlField> Fields {
            get;
            set;
        }

        [XmlElement("PrimaryKey")]
        public XmlPrimaryKey PrimaryKey {
            get;
            set;
        }

        [XmlElement("ForeignKey")]
        public List<XmlForeignKey> ForeignKeys {
            get;
            set;
        }

        [XmlElement("Trigger")]
        public List<XmlTrigger> Triggers {
            get;
            set;
        }

        #endregion
    }
}
