/*
 * Reads a terminal configuration XML document into sections, groups, variables and enum values,
 * recording many problems as warnings instead of throwing. Parse scans the nodes after the root
 * with a forward-only XmlReader, loads each Section or Configuration element into an XElement, and
 * hands it to ReadSection or ReadConfiguration. ReadSection then works down through ReadGroup,
 * ReadVariable (which calls itself for nested variables) and ReadEnumValue. Results build up in
 * instance fields, and the typed properties read from them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Syvidex.Data.TerminalConfiguration.Parser {
    public class TerminalConfigurationParser {

        /// <summary>
        /// Parse fills these and nothing clears them, so parsing a second document adds to the
        /// results of the first.
        /// </summary>
        private List<string> m_Warnings = new List<string>();
        private List<Section> m_Sections = new List<Section>();
        private Dictionary<string, string> m_Configuration = new Dictionary<string, string>();

        public TerminalConfigurationParser() { }

        public void Parse(string path) {
            // The using declaration disposes the reader when the method ends, after
            // Parse(TextReader) returns.
            using var reader = new StreamReader(path, Encoding.UTF8);
            this.Parse(reader);
        }

        public void Parse(TextReader input) {
            using (XmlReader reader = XmlReader.Create(input)) {
                // MoveToContent lands on the root element and Read steps past its start tag, so
                // the root itself is never matched as a Section or Configuration.
                reader.MoveToContent();
                reader.Read();

                while (!reader.EOF) {
                    if (reader.NodeType == XmlNodeType.Element) {
                        switch (reader.Name) {
                            case "Section": {
                                    // ReadFrom consumes the whole element and leaves the reader on
                                    // the next node, so the loop continues without calling Read; a
                                    // Read here would skip that node, which may be a following
                                    // Section.
                                    var node = (XElement)XElement.ReadFrom(reader);
                                    this.ReadSection(node);
                                    continue;
                                }
                            case "Configuration": {
                                    var node = (XElement)XElement.ReadFrom(reader);
                                    this.ReadConfiguration(node);
                                    continue;
                                }
                        }
                    }

                    // Any other node, end tags and unknown elements included, is passed one step
                    // at a time, so Section elements nested inside unknown elements are still
                    // found.
                    reader.Read();
                }
            }
        }

        /// <summary>
        /// Each access filters the current section list again and returns a new array.
        /// </summary>
        public Section[] Modules => this.m_Sections.Where(x => x.Type == SectionType.Module).ToArray();
        public Section[] SystemSections => this.m_Sections.Where(x => x.Type == SectionType.System).ToArray();
        public string[] Warnings => m_Warnings.ToArray();

        public string ModuleSectionName {
            get {
                string value = string.Empty;
                // The key is the text "ModuleSectionName", taken from a child of a Configuration
                // element. It defaults to Modules when absent, while an empty value stays empty.
                if (!this.m_Configuration.TryGetValue(nameof(this.ModuleSectionName), out value)) {
                    value = "Modules";
                }

                return value;
            }
        }

        private void ReadConfiguration(XElement node) {
            foreach (var element in node.Elements()) {
                try {
                    // Dictionary.Add throws on a repeated key; the catch turns that into a
                    // warning, so the first value read is kept.
                    this.m_Configuration.Add(element.Name.LocalName, element.Value);
                } catch {
                    this.m_Warnings.Add($"Configuration {element.Name.LocalName} has already been set");
                }
            }
        }

        private void ReadSection(XElement node) {
            var type = SectionType.None;
            try {
                // A missing type attribute becomes an empty string, which Enum.Parse rejects, so
                // the section is skipped with a warning. Matching ignores case.
                type = (SectionType)Enum.Parse(typeof(SectionType), node.Attribute("type")?.Value ?? "", true);
            } catch {
                this.m_Warnings.Add($"Unknown section type {node.Attribute("type")?.Value}");
                return;
            }

            var section = new Section(type);
            // The id and label attributes are required; if one is missing, .Value throws outside
            // any try and the whole parse stops.
            section.ID = node.Attribute("id").Value.Trim();
            section.Label = node.Attribute("label").Value;
            // The sectionid attribute falls back to id when absent here, and when empty just
            // below; for example, sectionid=" " trims to empty and becomes the id.
            section.SectionID = node.Attribute("sectionid")?.Value.Trim() ?? section.ID;
            if (string.IsNullOrEmpty(section.SectionID)) {
                section.SectionID = section.ID;
            }


            // Duplicates are matched by ID ignoring case, so 'Main' after 'main' is rejected with
            // a warning and its groups are never read.
            var existingSection = this.m_Sections.Where(x => string.Equals(x.ID, section.ID, StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (existingSection is not null) {
                this.m_Warnings.Add($"Unable to register Section '{section.ID}', it's already registered");
                return;
            }

            // The section is registered before its groups are read, so a section whose groups are
            // all empty still appears, with no groups.
            this.m_Sections.Add(section);

            foreach (var element in node.Elements().Where(x => x.Name.LocalName == "Group")) {
                this.ReadGroup(element, section);
            }
        }

        private void ReadGroup(XElement node, Section section) {
            var group = new Group();
            // The group is attached before its variables are read, so the duplicate check in
            // ReadVariable, which scans section.Groups, also sees variables added earlier to this
            // same group.
            group.Label = node.Attribute("label").Value;
            section.Groups.Add(group);

            foreach (var element in node.Elements().Where(x => x.Name.LocalName == "Variable")) {
                this.ReadVariable(element, group, section);
            }

            // Empty groups are removed, including groups whose variables were all rejected as
            // duplicates.
            if (group.Variables.Count == 0) {
                section.Groups.Remove(group);
            }
        }

        /// <summary>
        /// parentid is null for top-level variables and holds the enclosing variable's ID for
        /// nested ones; nested variables go flat into the same group, not under their parent.
        /// </summary>
        private void ReadVariable(XElement node, Group group, Section section, string parentid = null) {
            var id = node.Attribute("id").Value;

            // IDs must be unique across the whole section, ignoring case and including nested
            // variables. A duplicate is skipped together with its children and values.
            var existingVariableWithSameId = section.Groups
                .SelectMany(x => x.Variables)
                .Where(v => string.Equals(v.ID, id, StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (existingVariableWithSameId is not null) {
                this.m_Warnings.Add($"Unable to register variable '{id}' in Section '{section.ID}', it's already registered");
                return;
            }


            var type = VariableType.None;
            // The type comes from the xsi:type attribute in the XML Schema instance namespace. A
            // missing or unknown type adds a warning, but the variable is still kept with
            // VariableType.None.
            var typeAttrValue = node.Attribute(XName.Get("type", "http://www.w3.org/2001/XMLSchema-instance"))?.Value ?? "";
            try {
                type = (VariableType)Enum.Parse(typeof(VariableType), typeAttrValue, true);
            } catch (Exception) {
                this.m_Warnings.Add($"Unknown variable type '{typeAttrValue}'");
            }

            var variable = new Variable(type);
            variable.ID = id;
            variable.ParentID = parentid;
            variable.Label = node.Attribute("label").Value;
            variable.Help = node.Attribute("help")?.Value;
            variable.Default = node.Attribute("default")?.Value ?? "";
            // Every attribute is stored under its local name, so the xsi:type value appears under
            // the key type.
            variable.Attributes = node.Attributes().ToDictionary(x => x.Name.LocalName, x => x.Value);

            // The parent is added before its nested variables, so within a group a parent always
            // comes before its children.
            group.Variables.Add(variable);


            var childvariables = node.Elements().Where(x => x.Name.LocalName == "Variable");
            foreach (var childvariable in childvariables) {
                this.ReadVariable(childvariable, group, section, variable.ID);
            }

            // Value elements become enum options in document order.
            var values = node.Elements().Where(x => x.Name.LocalName == "Value");
            foreach (var value in values) {
                this.ReadEnumValue(value, variable);
            }
        }

        private void ReadEnumValue(XElement node, Variable variable) {
            var enumValue = new EnumValue();
            // The value and label attributes are required, and a missing one throws.
            enumValue.Value = node.Attribute("value").Value;
            enumValue.Label = node.Attribute("label").Value;

            variable.EnumValues.Add(enumValue);
        }
    }
}
