/*
 * Supplier row with a name, address lines, postal code, city and organisation number, plus an
 * indexed lower-case copy of the name.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("Supplier")]
    public class Supplier
    {
        /// <summary>
        /// Backing field shared by Name and NameLC, so the lower-case column always follows Name.
        /// </summary>
        private string _name;

        [PrimaryKey]
        public string ID { get; set; }

        /// <summary>
        /// Supplier Name
        /// </summary>
        [Indexed]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Lower case Name property for indexing purpose
        /// </summary>
        [Indexed]
        public string NameLC
        {
            // Computed from Name with invariant-culture lower case, so "ACME Ltd" is stored as
            // "acme ltd" and a null name gives null. The empty setter discards values loaded from
            // the table, so NameLC is always recomputed from Name.
            get
            {
                return _name?.ToLowerInvariant();
            }
            set { }
        }

        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }

        public string OrganisationNumber { get; set; }
    }
}
