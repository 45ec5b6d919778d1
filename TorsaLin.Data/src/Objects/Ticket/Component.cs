/*
 * SQLite entity for the TicketComponent table: string primary key ID and Name.
 */
using SQLite;

namespace TorsaLin.Data.Objects.Ticket
{
    [Table("TicketComponent")]
    public class Component
    {
        [PrimaryKey] public string ID { get; set; }

        public string Name { get; set; }
    }


}
