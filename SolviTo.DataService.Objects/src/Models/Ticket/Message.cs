/*
 * One ticket message: its ID, author name, text content and last-modified time.
 */
using System;

namespace SolviTo.DataService.Models.Ticket
{
    public class Message
    {
        public string Author { get; set; }
        public int ID { get; set; }
        public string Content { get; set; }
        public DateTime Modified { get; set; }
    }
}
