/*
 * Wraps one transaction as the sole payload of a stock transaction create request.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class CreateStockTransactionRequest
    {
        public Transaction Transaction { get; set; }
    }
}
