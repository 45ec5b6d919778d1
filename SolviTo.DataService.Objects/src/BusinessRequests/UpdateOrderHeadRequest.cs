/*
 * Pairs an order identification with a form holding the head fields to update on that order.
 */
using SolviTo.Business.Forms;
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class UpdateOrderHeadRequest
    {
        public OrderIdentification Order { get; set; }
        public UpdateOrderHeadForm Form { get; set; }
    }
}
