/*
 * SQLite row in TicketSummary holding an integer key, title, timestamps, customer name, message
 * count and state flags.
 */
using SQLite;
using System;

namespace TorsaLin.Data.Objects.Ticket
{
    [Table("TicketSummary")]
    public class TicketSummary
    {
        [PrimaryKey]
        public int ID { get; set; }

        public string Title { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public string CustomerName { get; set; }

        public int Messages { get; set; }

        public bool Started { get; set; }

        public bool Closed { get; set; }

        /// <summary>
        /// Marked Ignore, so not stored; ID 42 with Title Leak gives "#42–Leak", joined by an en
        /// dash.
        /// </summary>
        [Ignore]
        public string NumberAndTitle => $"#{ID}–{Title}";
    }
}
