using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Local contact person record; ID is the primary key and Customer is filled in by the data
    /// layer, never stored.
    /// </summary>
    [Table("Contact")]
    public class Contact
    {
        /// <summary>
        /// Contact Person ID
        /// </summary>
        [PrimaryKey]
        public string ID { get; set; }
        /// <summary>
        /// Contact Person Name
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
        private string _name;
        /// <summary>
        /// Lower case Name property for indexing purpose
        /// </summary>
        [Indexed]
        public string NameLC
        {
            // Derived from Name on every read, so the stored column always follows Name;
            // lower-invariant keeps case-insensitive lookups culture-independent. Null Name gives
            // null.
            get
            {
                return _name?.ToLowerInvariant();
            }
            // Empty setter lets SQLite-net map the column when loading rows; the loaded value is
            // discarded in favour of the derived one.
            set { }
        }
        /// <summary>
        /// Phone numbers
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// Email address
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Additional Info 1
        /// </summary>
        public string Info1 { get; set; }
        /// <summary>
        /// Additional Info 2
        /// </summary>
        public string Info2 { get; set; }
        /// <summary>
        /// Additional Info 3
        /// </summary>
        public string Info3 { get; set; }
        /// <summary>
        /// Primary contact (true, false)
        /// </summary>
        public bool Primary { get; set; }
        /// <summary>
        /// Customer Number
        /// </summary>
        public string CustomerNumber { get; set; }
        /// <summary>
        /// Customer, 
        /// Linked though CustomerNumber
        /// </summary>
        [Ignore]
        public Customer Customer { get; internal set; }
    }
}
