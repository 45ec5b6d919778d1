/*
 * Names the order whose lines are requested and a filter narrowing which lines come back.
 */
using SolviTo.Business.Filter;
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class GetOrderLinesRequest
    {
        public OrderIdentification Order { get; set; }
        public OrderLineFilter Filter { get; set; }
    }
}
