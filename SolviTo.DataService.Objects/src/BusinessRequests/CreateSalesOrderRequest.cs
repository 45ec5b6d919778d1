/*
 * Wraps one complete sales order as the only payload of a create request.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class CreateSalesOrderRequest
    {
        public SalesOrder Order { get; set; }
    }
}
