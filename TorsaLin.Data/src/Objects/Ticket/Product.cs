/*
 * SQLite entity for the TicketProduct table, separate from the Objects.Product class; string ID
 * key.
 */
using SQLite;

namespace TorsaLin.Data.Objects.Ticket
{
    [Table("TicketProduct")]
    public class Product
    {
        [PrimaryKey] public string ID { get; set; }

        public string Name { get; set; }

        public string ParentID { get; set; }
    }
}
