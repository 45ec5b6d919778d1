/*
 * Attaches a signature, held as a raw byte array, to the identified order.
 */
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class SetSignatureOnOrderRequest
    {
        public OrderIdentification Order { get; set; }
        public byte[] Signature { get; set; }
    }
}
