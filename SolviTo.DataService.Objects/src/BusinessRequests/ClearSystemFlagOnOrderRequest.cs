/*
 * Pairs one system flag with the identified order that the flag is to be cleared from.
 */
using SolviTo.Business;
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class ClearSystemFlagOnOrderRequest
    {
        public SystemFlag Flag { get; set; }
        public OrderIdentification Order { get; set; }
    }
}
