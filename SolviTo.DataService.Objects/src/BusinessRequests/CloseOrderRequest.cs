/*
 * Names an order to close, plus a switch for also updating its order status.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class CloseOrderRequest
    {
        public OrderIdentification Order { get; set; }
        public bool UpdateOrderStatus { get; set; }
    }
}
