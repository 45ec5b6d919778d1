/*
 * Pairs an order identification with one order line to be created under it.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class CreateOrderLineRequest
    {
        public OrderIdentification Order { get; set; }
        public OrderLine Line { get; set; }
    }
}
