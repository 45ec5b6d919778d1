/*
 * Holds order criteria: a type fixed at construction, plus optional nullable synchronize and order
 * status.
 */
namespace TorsaLin.Data
{
	public class OrderQuery
	{
        public OrderQuery(OrderType ordertype)
        {
            this.OrderType = ordertype;
        }

        public OrderType OrderType { get; private set; }

		public SynchronizeStatus? SynchronizeStatus { get; set; }

        public OrderStatus? OrderStatus { get; set; }
    }
}
