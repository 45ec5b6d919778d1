/*
 * Adds statement text, written as a Statement child element, to the schema objects that carry a
 * script.
 */
using System.Xml.Serialization;

namespace Syvidex.Data.Model {
    public class XmlScriptBase : XmlSchemaObject {

        [XmlElement("Statement")]
        public string Statement {
            get;
            set;
        }
    }
}
