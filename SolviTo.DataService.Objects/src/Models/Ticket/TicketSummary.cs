/*
 * Plain data holder for one ticket list row; System is imported for the two DateTime fields.
 */
using System;

namespace SolviTo.DataService.Models.Ticket
{
    /// <summary>
    /// Ticket list row, as returned by ticket/summaries.
    /// </summary>
    public class TicketSummary
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// An int, so this is a count of messages rather than the messages themselves.
        /// </summary>
        public int Messages { get; set; }
        public bool Started { get; set; }
        public bool Closed { get; set; }
    }
}
