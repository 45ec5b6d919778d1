/*
 * Opens the order synchronization and update-check pages and waits on a TaskCompletionSource that
 * each page completes. After a successful order sync, SyncOrder prunes locally stored synchronized
 * orders of the same type down to the configured history size.
 */
namespace TorsaLin.Sync
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Data;
    using Data.Objects;
    using Helpers;
    using Views;
    using Xamarin.Forms;

    public static class SyncManager
    {
        /// <summary>
        /// Shows OrderSyncPage
        /// </summary>
        /// <param name="id">Order ID</param>
        /// <param name="autoclose">If successful and autoclose = true, closes sync diolog automatically</param>
        public static Task<bool> SyncOrder(INavigation navigation, int id, bool autoclose = false, bool showCancel = true)
        {
            // Wraps the single ID in a one-element array for the overload below.
            return SyncOrder(navigation, new[] {id}, autoclose, showCancel);
        }

        public static async Task<bool> SyncOrder(INavigation navigation, int[] ids, bool autoclose = false, bool showCancel = true)
        {
            // An empty array is rejected here; the pruning step below reads ids[0].
            if (ids.Length == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(ids),"Argument cannot be an empty array");
            }

            var tcs = new TaskCompletionSource<bool>();

            await navigation.PushAsync(new OrderSyncPage(tcs, ids, autoclose, showCancel), false);

            // Waits until OrderSyncPage completes the source with the sync outcome; a cancelled
            // sync is a failed one, so callers get false rather than an exception.
            var result = await tcs.Task.ContinueWith(t => !t.IsCanceled && t.Result);

            if (result)
            {
                // "HistoryCount" defaults to 10. A negative value turns pruning off, 0 deletes
                // every synchronized order of that type, and a positive N keeps the N orders with
                // the highest IDs. For example, with 15 synchronized orders and N = 10, they are
                // sorted by descending ID, the first 10 are skipped and the 5 with the lowest IDs
                // are deleted.
                var historyCount = TerminalConfiguration.System.GetInteger("HistoryCount", 10);

                if (historyCount >= 0)
                {
                    // The type comes only from the first ID, so synchronized orders of other types
                    // in ids are not pruned here.
                    var syncedOrders = BusinessLayer.GetOrders(new OrderQuery(BusinessLayer.GetOrderByID(ids[0]).Type) {
                            SynchronizeStatus = SynchronizeStatus.Synchronized
                        }, 0, 0)
                        .OrderByDescending(x => x.ID).ToList();

                    if (historyCount > 0)
                    {
                        syncedOrders = syncedOrders.Skip(historyCount).ToList();
                    }

                    foreach (var syncedOrder in syncedOrders)
                    {
                        BusinessLayer.DeleteOrder(syncedOrder);
                    }
                }
            }

            return result;
        }

        public static Task CheckForUpdate(INavigation navigation)
        {
            var tcs = new TaskCompletionSource<object>();

            // PushAsync is not awaited; the returned task finishes when CheckForUpdatePage
            // completes the source, not when the page appears.
            navigation.PushAsync(new CheckForUpdatePage(tcs), false);

            return tcs.Task;
        }
    }
}
