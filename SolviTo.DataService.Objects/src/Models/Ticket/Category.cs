/*
 * A ticket category with an optional ParentID of the same int type as ID, plus created, modified
 * and deleted markers.
 */
using System;

namespace SolviTo.DataService.Models.Ticket
{
    public class Category
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int? ParentID { get; set; }
        public DateTime Created { get; set; }
        public bool Deleted { get; set; }
        public DateTime Modified { get; set; }
    }
}
