/*
 * Maps a row of the SQLite "Address" table, keyed by its string ID, holding name, address lines,
 * postal code, city, country, a primary flag and a customer number.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("Address")]
    public class Address
    {
        [PrimaryKey]
        public string ID { get; set; }

        public string Name { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string PostalCode { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        /// <summary>
        /// Primary address.
        /// </summary>
        public bool Primary { get; set; }

        public string CustomerNumber { get; set; }
    }
}
