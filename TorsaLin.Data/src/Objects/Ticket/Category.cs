/*
 * SQLite entity for the TicketCategory table, keyed by string ID, with a ParentID string.
 */
using SQLite;

namespace TorsaLin.Data.Objects.Ticket
{
    [Table("TicketCategory")]
    public class Category
    {
        [PrimaryKey] public string ID { get; set; }

        public string Name { get; set; }

        public string ParentID { get; set; }
    }
}
