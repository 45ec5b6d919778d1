/*
 * Shared body of the inventory, purchase and sales orders. It extends OrderIdentification with a
 * list of lines, order and delivery dates, a reference and an actor. It also holds five info
 * texts, project numbers, a finish, two order groups, a stock, an operator and an optional row
 * GUID. The constructor creates an empty Lines list, so every derived order starts with no lines
 * and ID -1.
 */
using System;
using System.Collections.Generic;

namespace SolviTo.DataService.Objects
{
    public class OrderWithInfo : OrderIdentification
    {
        public OrderWithInfo()
        {
            Lines = new List<OrderLine>();
        }

        public List<OrderLine> Lines { get; set; }
        public DateTime? OrderDate { get; set; }
        public string Reference { get; set; }
        public Actor Actor { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public string Info4 { get; set; }
        public string Info5 { get; set; }
        public string ProjectNumber { get; set; }
        public string ProjectGroupNumber { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public OrderFinish OrderFinish { get; set; }
        public OrderGroup OrderGroup { get; set; }
        public OrderGroup OrderGroup2 { get; set; }
        public Stock Stock { get; set; }
        public Operator Operator { get; set; }
        public Guid? RowID { get; set; }
    }
}
