/*
 * Targets a transaction at the line numbered LineNo within an identified order, with a switch to
 * also update that line.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class CreateOrderLineTransactionRequest
    {
        public OrderIdentification Order { get; set; }
        public int LineNo { get; set; }
        public Transaction Transaction { get; set; }
        public bool UpdateOrderLine { get; set; }
    }
}
