/*
 * Wraps a sales order head as the single payload of a create request.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class CreateSalesOrderHeadRequest
    {
        public SalesOrderHead Order { get; set; }
    }
}
