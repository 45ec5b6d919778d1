/*
 * Links an external user ID to a customer number in the ExternalUserCustomerLink2 table, with one
 * pair per string-keyed row.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("ExternalUserCustomerLink2")]
    public class ExternalUserCustomerLink : IUpdatable<string>
    {
        [PrimaryKey]
        public string ID { get; set; }

        /// <summary>
        /// Kept in memory only, because Ignore leaves it out of the table columns.
        /// </summary>
        [Ignore]
        public bool Deleted { get; set; }

        /// <summary>
        /// Customer Number
        /// </summary>
        public string CustomerNo { get; set; }
        /// <summary>
        /// External User Id
        /// </summary>
        public string UserID { get; set; }
    }
}
