/*
 * Pairs an order identification with a line form describing the order line change to apply.
 */
using SolviTo.Business.Forms;
using SolviTo.Business.Models;

namespace SolviTo.DataService.BusinessRequests
{
    public class UpdateOrderLineRequest
    {
        public OrderLineForm Line { get; set; }
        public OrderIdentification Order { get; set; }
    }
}
