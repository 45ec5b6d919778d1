/*
 * SQLite link row pairing a user ID with a customer number; ID is assigned by autoincrement.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("UserCustomerLink")]
    public class UserCustomerLink
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string CustomerNo { get; set; }

        public string UserID { get; set; }
    }
}
