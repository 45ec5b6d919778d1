/*
 * Holds a database schema description (tables, views, procedures, functions and scripts) as an
 * object graph that XmlSerializer writes to and reads from XML under a DataModel root element. The
 * constructor fills in default owner and version values and creates every list, so the Add methods
 * can append at once. Each Add method passes a dotted name to Function.ExtractToken by ref and
 * stores the result as the schema, and whatever is left in the name becomes the object name. The
 * stream and path Save overloads both go through the TextWriter overload, and the path Load goes
 * through the TextReader overload.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Syvidex.Data.Model
{
    [XmlRoot("DataModel", Namespace = "http://datamodel.example/xmlschema/XmlDataModel_v1r0.xsd")]
    public class XmlDataModel {

        /// <summary>
        /// Every collection starts empty rather than null, so AddTable, AddView, AddProcedure and
        /// GetScripts can use them without checks.
        /// </summary>
        public XmlDataModel() {
            this.SchemaOwner = "SYVIDEX";
            this.SchemaVersion = "1.0";
            this.Tables = new List<XmlTable>();
            this.Views = new List<XmlView>();
            this.Procedures = new List<XmlProcedure>();
            this.Functions = new List<XmlFunction>();
            this.Scripts = new List<XmlScript>();
        }

        public void Save(Stream stream) {
            // Disposing the StreamWriter at the end of the block also closes the stream the caller
            // passed in.
            using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8)) {
                this.Save(writer);
            }
        }

        public void Save(TextWriter writer) {
            XmlSerializer serializer = new XmlSerializer(typeof(XmlDataModel));
            serializer.Serialize(writer, this);
        }

        public void Save(string path) {
            // The false argument overwrites an existing file instead of appending to it.
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8)) {
                this.Save(writer);
            }
        }

        public static XmlDataModel Load(TextReader reader) {
            XmlSerializer serializer = new XmlSerializer(typeof(XmlDataModel));
            return (XmlDataModel)serializer.Deserialize(reader);
        }

        public static XmlDataModel Load(string path) {
            // The true argument lets a byte-order mark in the file override UTF-8 when the
            // encoding is detected.
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8, true)) {
                return Load(reader);
            }
        }

        public XmlTable AddTable(string name) {
            var table = new XmlTable();
            // A null name throws here; only AddProcedure checks for null before calling Contains.
            if (name.Contains(".")) {
                table.Schema = Function.ExtractToken(ref name, ".");
            }
            table.Name = name;
            this.Tables.Add(table);
            return table;
        }

        public XmlView AddView(string name) {
            var view = new XmlView();
            if (name.Contains(".")) {
                view.Schema = Function.ExtractToken(ref name, ".");
            }

            view.Name = name;
            this.Views.Add(view);
            return view;
        }

        public XmlProcedure AddProcedure(string name) {
            var procedure = new XmlProcedure();
            // Because of the null check, a procedure can be added with a null name, which is then
            // stored as its Name.
            if (name != null && name.Contains(".")) {
                procedure.Schema = Function.ExtractToken(ref name, ".");
            }
            procedure.Name = name;
            this.Procedures.Add(procedure);
            return procedure;
        }

        /// <summary>
        /// Keeps the matching scripts in list order and returns an empty array when none match.
        /// </summary>
        public XmlScript[] GetScripts(XmlScriptContext context) {
            var list = new List<XmlScript>();

            foreach (XmlScript script in this.Scripts) {
                if (script.Context == context) {
                    list.Add(script);
                }
            }

            return list.ToArray();
        }

        [XmlAttribute("schemaOwner")]
        public string SchemaOwner {
            get;
            set;
        }

        [XmlAttribute("schemaVersion")]
        public string SchemaVersion {
            get;
            set;
        }

        [XmlElement("Name")]
        public string Name {
            get;
            set;
        }

        [XmlElement("Description")]
        public string Description {
            get;
            set;
        }

        /// <summary>
        /// XmlElement on a list writes each item as its own repeated Table element directly under
        /// the root, with no wrapping element; the other lists follow the same pattern.
        /// </summary>
        [XmlElement("Table")]
        public List<XmlTable> Tables {
            get;
            set;
        }

        [XmlElement("View")]
        public List<XmlView> Views {
            get;
            set;
        }

        [XmlElement("Function")]
        public List<XmlFunction> Functions {
            get;
            set;
        }

        [XmlElement("Procedure")]
        public List<XmlProcedure> Procedures {
            get;
            set;
        }

        [XmlElement("Script")]
        public List<XmlScript> Scripts {
            get;
            set;
        }
    }
}
