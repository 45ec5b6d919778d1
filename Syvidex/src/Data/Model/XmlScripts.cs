/*
 * Views, functions and procedures add nothing to XmlScriptBase and differ only by type, which
 * decides the list they go into in XmlDataModel. Triggers add a type attribute and general scripts
 * a context attribute.
 */
using System.Xml.Serialization;

namespace Syvidex.Data.Model {
    public class XmlTrigger : XmlScriptBase {

        [XmlAttribute("type")]
        public XmlTriggerType Type {
            get;
            set;
        }
    }

    public class XmlView : XmlScriptBase {

    }

    public class XmlFunction : XmlScriptBase {

    }

    public class XmlProcedure : XmlScriptBase {

    }

    public class XmlScript : XmlScriptBase {

        [XmlAttribute("context")]
        public XmlScriptContext Context {
            get;
            set;
        }
    }
}
