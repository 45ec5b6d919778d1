/*
 * Names a key and lists its columns; XmlForeignKey adds the referenced table and a second column
 * list. ToString shows the key name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syvidex.Data.Model {
    public class XmlPrimaryKey {

        /// <summary>
        /// Fields starts empty so XmlTable.SetPrimaryKey can clear it and refill it.
        /// </summary>
        public XmlPrimaryKey() {
            this.Fields = new List<string>();
        }

        public override string ToString() {
            return this.Name;
        }

        [XmlAttribute("name")]
        public string Name {
            get;
            set;
        }

        [XmlAttribute("fields")]
        public List<string> Fields {
            get;
            set;
        }
    }

    public class XmlForeignKey : XmlPrimaryKey {

        /// <summary>
        /// The base constructor runs first, so Fields and PrimaryFields both start as empty lists.
        /// </summary>
        public XmlForeignKey() {
            this.PrimaryFields = new List<string>();
        }

        [XmlAttribute("primaryTable")]
        public string PrimaryTable {
            get;
            set;
        }

        [XmlAttribute("primaryFields")]
        public List<string> PrimaryFields {
            get;
            set;
        }
    }
}
