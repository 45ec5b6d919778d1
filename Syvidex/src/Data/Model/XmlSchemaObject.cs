/*
 * Base for named schema objects: Schema and Name are written as attributes, while Category and
 * Description become child elements named after the properties.
 */
using System.Xml.Serialization;

namespace Syvidex.Data.Model {
    public class XmlSchemaObject {

        [XmlAttribute("schema")]
        public string Schema {
            get;
            set;
        }

        [XmlAttribute("name")]
        public string Name {
            get;
            set;
        }

        [XmlElement()]
        public string Category {
            get;
            set;
        }

        [XmlElement()]
        public string Description {
            get;
            set;
        }
    }
}
