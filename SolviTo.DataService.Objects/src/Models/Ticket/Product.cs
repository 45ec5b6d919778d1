/*
 * A ticket-side product entry, separate from Models.Product, keyed by an int ID rather than a
 * string. It has an optional ParentID plus created, modified and deleted markers.
 */
using System;

namespace SolviTo.DataService.Models.Ticket
{
    public class Product
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int? ParentID { get; set; }
        public DateTime Created { get; set; }
        public bool Deleted { get; set; }
        public DateTime Modified { get; set; }
    }
}
