/*
 * Wraps one transaction, with no order or line reference, for creation.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class CreateTransactionRequest
    {
        public Transaction Transaction { get; set; }
    }
}
