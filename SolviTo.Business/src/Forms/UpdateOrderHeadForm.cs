using SolviTo.Business.Models;
using SolviTo.Business.Tools;

namespace SolviTo.Business.Forms
{
    /// <summary>
    /// The form used to update an order.
    /// </summary>
    public class UpdateOrderHeadForm : Form
    {
        /// <summary>
        /// Error message raised by the order completion procedure. The message indicates the cause of the order error.
        /// </summary>
        public ValueWrapper<string> ProcessExceptionMessage { get; set; }
        /// <summary>
        /// Receipt number of the shipping service handling the tracking details.
        /// </summary>
        public ValueWrapper<string> ReceiptNo { get; set; }
        /// <summary>
        /// Stock related to the order.
        /// </summary>
        public ValueWrapper<Stock> Stock { get; set; }
    }
}
