using SolviTo.Business.Tools;

namespace SolviTo.Business.Forms
{
    /// <summary>
    /// The form used to create or update a sales order line.
    /// </summary>
    public class OrderLineForm : Form
    {
        /// <summary>
        /// Order Line number.
        /// </summary>
        public int LineNo { get; set; }
        /// <summary>
        /// Order Line status.
        /// </summary>
        public OrderLineStatus Status { get; set; }
    }
}
