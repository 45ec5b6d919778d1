/*
 * Sets a module's badge for one order type from two order counts: unsent fully completed orders
 * win in red, otherwise unsent new orders in blue, otherwise the badge is cleared.
 */
namespace TorsaLin.Data
{
    public static class BaseModuleExtensions
    {
        #region Methods

        public static void UpdateBadgeCount(this BaseModule module, OrderType orderType)
        {
            var query = new OrderQuery(orderType)
            {
                OrderStatus = OrderStatus.New,
                SynchronizeStatus = SynchronizeStatus.NotSent
            };
            var newOrdersCount = BusinessLayer.GetOrders(query, 0, 0).Count;
            // Reuses the same query object, so only the status filter changes between the two
            // counts.
            query.OrderStatus = OrderStatus.FullyCompleted;
            query.SynchronizeStatus = SynchronizeStatus.NotSent;
            var notSyncCount = BusinessLayer.GetOrders(query, 0, 0).Count;

            // With 2 unsent completed and 5 new orders, the badge shows 2 in red.
            if (notSyncCount > 0)
            {
                module.BadgeCount = notSyncCount;
                module.BadgeColor = BadgeColor.Red;
            }
            else if (newOrdersCount > 0)
            {
                module.BadgeCount = newOrdersCount;
                module.BadgeColor = BadgeColor.Blue;
            }
            else
                module.BadgeCount = null;
        }

        #endregion
    }
}
