/*
 * Describes one table column for XML serialization. Size and IsIdentity are left out of the XML
 * and are reached through string proxy properties mapped to the size and identity attributes.
 */
using System;
using System.Xml.Serialization;

namespace Syvidex.Data.Model
{
    public class XmlField {

        [XmlAttribute("name")]
        public string Name {
            get;
            set;
        }

        [XmlAttribute("type")]
        public XmlFieldDataType Type {
            get;
            set;
        }

        /// <summary>
        /// Positive sizes are written as digits and negative ones as MAX; zero returns null, so no
        /// size attribute is written. When reading, MAX in any case gives -1 and empty gives 0, so
        /// size="255" becomes 255.
        /// </summary>
        [XmlAttribute("size")]
        public string __size {
            get {
                if (Size > 0) {
                    return Size.ToString();
                } else if (Size < 0) {
                    return "MAX";
                } else {
                    return null;
                }
            }
            set {
                if (string.IsNullOrEmpty(value)) {
                    this.Size = 0;
                } else {
                    if (value.Equals("MAX", StringComparison.CurrentCultureIgnoreCase)) {
                        this.Size = -1;
                    } else {
                        // Text that is neither empty, MAX nor a number makes Convert.ToInt32
                        // throw, and the deserialization fails.
                        this.Size = Convert.ToInt32(value);
                    }
                }
            }
        }

        [XmlIgnore]
        public int Size {
            get;
            set;
        }

        /// <summary>
        /// When IsIdentity is set the attribute is written as the fixed text 1,1. When reading, any
        /// nonempty value turns IsIdentity on, so the actual text is not kept.
        /// </summary>
        [XmlAttribute("identity")]
        public string __identity {
            get {
                if (IsIdentity) {
                    return "1,1";
                } else {
                    return null;
                }
            }
            set {
                this.IsIdentity = !string.IsNullOrEmpty(value);
            }
        }

        [XmlIgnore]
        public bool IsIdentity {
            get;
            set;
        }

        [XmlAttribute("nullable")]
        public bool Nullable {
            get;
            set;
        }

        [XmlAttribute("defaultValue")]
        public string DefaultValue {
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
