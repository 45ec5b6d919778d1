/*
 * Synchronize step that refreshes local data through the sync adapter, forwarding its status
 * messages, and then records and shows the time of the last full update.
 */
using System;
using System.Threading.Tasks;
using TorsaLin.Helpers;
using TorsaLin.Sync;

namespace TorsaLin.Synchronize.Tasks {
    internal class UpdateLocalDataTask : SynchronizeTask { 

        public UpdateLocalDataTask() {
            Title = L10N.GetText("Title.Update local data");

            var format = L10N.GetText("Label.LastFullUpdate");
            // MinValue means no update has been recorded and shows as a dash; otherwise the time
            // uses the culture's short date and time pattern.
            var value = Settings.LastFullUpdate == DateTime.MinValue ? "–" : Settings.LastFullUpdate.ToLocalTime().ToString("g");
            Message = string.Format(format, value);
        }

        public override async Task Worker()
        {
            using (var sync = SyncAdapter.Create()) {
                if (sync == null) {
                    throw new Exception (L10N.GetText ("Error.Unable to create sync adapter"));
                }
                // Adapter status messages go through Message, so they reach the cell from whatever
                // thread the adapter reports on.
                sync.OnStatus = (status) => Message = status.Message;

                await sync.UpdateLocalData();
            }
            // Set only after UpdateLocalData completes, so a failure leaves the previous time in
            // place.
            Settings.LastFullUpdate = DateTime.Now;

            var format = L10N.GetText("Label.LastFullUpdate");
            // Reread after the update so the message shows the new time.
            var value = Settings.LastFullUpdate == DateTime.MinValue ? "–" : Settings.LastFullUpdate.ToLocalTime().ToString("g");
            Message = string.Format(format, value);
        }

    }
}
