/*
 * SQLite entity for the TicketProject table with string ID key, name, department ID and
 * responsible ID.
 */
using SQLite;

namespace TorsaLin.Data.Objects.Ticket
{
    [Table("TicketProject")]
    public class Project
    {
        [PrimaryKey] public string ID { get; set; }

        public string Name { get; set; }

        public string DepartmentID { get; set; }

        public string ResponsibleID { get; set; }
    }
}
