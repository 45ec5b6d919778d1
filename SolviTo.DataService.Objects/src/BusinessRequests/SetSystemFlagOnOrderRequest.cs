/*
 * Pairs one system flag with the identified order it is to be set on; it is the counterpart of
 * ClearSystemFlagOnOrderRequest.
 */
using SolviTo.Business;
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class SetSystemFlagOnOrderRequest
    {
        public SystemFlag Flag { get; set; }
        public OrderIdentification Order { get; set; }
    }
}
