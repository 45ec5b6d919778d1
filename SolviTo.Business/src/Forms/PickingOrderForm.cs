using SolviTo.Business.Tools;

namespace SolviTo.Business.Forms
{
    /// <summary>
    /// The form used to create a customer (picking) order.
    /// </summary>
    public class PickingOrderForm : Form
    {
        /// <summary>
        /// name of the contact
        /// </summary>
        public ValueWrapper<string> Contact { get; set; }

        /// <summary>
        /// Like Contact, these are wrappers, so an unset field is told apart from one explicitly
        /// set to null or zero.
        /// </summary>
        public ValueWrapper<string> Email { get; set; }
        public ValueWrapper<int> OrderDeliveryTypeID { get; set; }
    }
}
