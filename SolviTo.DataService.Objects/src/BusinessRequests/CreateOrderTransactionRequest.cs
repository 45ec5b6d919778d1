/*
 * Pairs an order identification with one transaction to record against that order.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class CreateOrderTransactionRequest
    {
        public OrderIdentification Order { get; set; }
        public Transaction Transaction { get; set; }
    }
}
