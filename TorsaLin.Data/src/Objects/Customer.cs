/*
 * Maps the Customer table for SQLite, keyed by the string ID. Both Name and its lower-case copy
 * NameLC are indexed, so a search can run on the lower-cased column.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Customer row with a derived lower-case name for searching; Deleted is not stored.
    /// </summary>
    [Table("Customer")]
    public class Customer : IUpdatable<string>
    {
        private string _name;

        [PrimaryKey]
        public string ID { get; set; }

        [Ignore]
        public bool Deleted { get; set; }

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
            get
            {
                // Computed from _name on every read with the invariant culture, so "North Shop"
                // gives "north shop" whatever culture the device uses. A null Name gives null.
                return _name?.ToLowerInvariant();
            }
            // The setter drops its value, so NameLC always follows Name, even when a loaded row
            // holds something else in that column.
            set { }
        }

        public string Email { get; set; }
        public string Phone { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string OrganisationNumber { get; set; }
        public string PriceGroupID { get; set; }
        public string DistrictID { get; set; }
        public string UserID { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
    }
}
