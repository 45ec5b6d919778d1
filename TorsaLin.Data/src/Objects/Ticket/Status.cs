/*
 * SQLite entity for the TicketStatus table: string ID key and Name.
 */
using SQLite;

namespace TorsaLin.Data.Objects.Ticket
{
    [Table("TicketStatus")]
    public class Status
    {
        [PrimaryKey] public string ID { get; set; }

        public string Name { get; set; }
    }
}
