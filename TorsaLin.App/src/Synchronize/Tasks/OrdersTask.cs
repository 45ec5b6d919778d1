/*
 * Synchronize step that sends completed, unsent orders to the server and then trims the local
 * history of sent orders. It first gathers orders of every type except the excluded ones. Each
 * order is sent through a sync adapter and marked with its server id. Afterwards, older sent
 * orders of the same types are deleted beyond a configured count.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using TorsaLin.Data;
using TorsaLin.Data.Objects;


namespace TorsaLin.Synchronize.Tasks {
    internal class OrdersTask : SynchronizeTask {

        /// <summary>
        /// Holds only the enum's zero value, so orders of that type are never gathered.
        /// </summary>
        static readonly OrderType[] _excludedOrders = new OrderType[] {
            default(OrderType)
		};

        public OrdersTask() {
            Title = L10N.GetText ("Text.Unsent orders");
        }

        public override async Task Worker ()
        {
            var orders = new List<Order> ();

            Message = L10N.GetText ("Text.Finding orders to send");

            foreach (OrderType type in Enum.GetValues (typeof(OrderType))) {
                if (!_excludedOrders.Contains (type)) {
                    var query = new OrderQuery (type);
                    query.OrderStatus = OrderStatus.Complete;
                    query.SynchronizeStatus = SynchronizeStatus.NotSent;
                    orders.AddRange (BusinessLayer.GetOrders (query));
                }
            }

            if (orders.Count == 0) {
                Message = L10N.GetText ("Text.No unsent orders found");
                // Keeps the message visible for a second before the step ends.
                await Task.Delay (1000);
                return;
            }

            using (var sync = TorsaLin.Sync.SyncAdapter.Create()) {
                if (sync == null) {
                    throw new Exception (L10N.GetText ("Error.Unable to create sync adapter"));
                }
                // Adapter status updates are discarded; this step reports its own progress.
                sync.OnStatus = (TorsaLin.Sync.LocalDataUpdater.StatusMessage status) => {};
                int idx = 1;
                int count = orders.Count;
                foreach (var order in orders) {
                    Message = string.Format (L10N.GetText ("Text.Sending order {0} of {1}"), idx++, count);
                    var serverOrderId = await sync.SyncOrder (order.ID);
                    // Rereads the stored order after sending and records the server id. If a send
                    // throws, orders already processed stay marked, so a rerun sends only the
                    // rest.
                    var storedOrder = BusinessLayer.GetOrderByID (order.ID);
                    storedOrder.ExternalID = serverOrderId.ToString();
                    storedOrder.SynchronizeStatus = SynchronizeStatus.KeepOnDevice;
                    BusinessLayer.UpdateOrder (storedOrder);
                }

                var historyCount = TerminalConfiguration.System.GetInteger ("HistoryCount", 10);
                // A negative count disables pruning, and zero deletes every kept order of the sent
                // types. Only types with orders sent in this run are pruned.
                if (historyCount >= 0) {
                    // drop old orders
                    foreach(var type in orders.Select(x=>x.Type).Distinct()) {
                        var ordersToRemove = BusinessLayer.GetOrders (
                            new OrderQuery (type) { SynchronizeStatus = SynchronizeStatus.KeepOnDevice }
                        );
                        var toRemove = ordersToRemove.OrderByDescending (x => x.ID).ToList ();
                        if (historyCount > 0) {
                            // Keeps the newest by ID: with 15 kept orders and a count of 10, the
                            // 10 highest IDs stay and 5 are deleted.
                            toRemove = toRemove.Skip (historyCount).ToList ();
                        }
                        foreach (var order in toRemove) {
                            BusinessLayer.DeleteOrder (order);
                        }
                    }
                }
            }

            Message = L10N.GetText ("Text.Finished");
        }
    }
}
