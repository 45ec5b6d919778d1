/*
 * Decides from an order's status and synchronize status whether it may still be edited or sent. A
 * null order returns the caller's ifNull value, which defaults to true for editing and false for
 * synchronizing.
 */
namespace TorsaLin.Data
{
	public static class ObjectExtensions
	{
        public static bool CanEdit(this Objects.Order order, bool ifNull = true)
        {
            if (order == null)
                return ifNull;
            
            // A canceled order that is not yet sent cannot be edited but can still be
            // synchronized.
            if (order.OrderStatus == OrderStatus.Canceled)
                return false;
            
            if (order.OrderStatus == OrderStatus.FullyCompleted)
                return false;
            
            // Once sent, an order can be neither edited nor synchronized again.
            if (order.SynchronizeStatus == SynchronizeStatus.Sent)
                return false;

            return true;
        }

        public static bool CanSynchronize(this Objects.Order order, bool ifNull = false)
		{
			if (order == null)
				return ifNull;
			
			if (order.SynchronizeStatus == SynchronizeStatus.Sent)
				return false;

			return true;
		}
	}
}
