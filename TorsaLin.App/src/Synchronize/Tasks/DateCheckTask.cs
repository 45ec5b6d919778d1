/*
 * Synchronize step that compares the device clock with the server's and fails when they differ by
 * more than a configured number of minutes.
 */
using System;
using System.Threading.Tasks;

using TorsaLin.DataService;


namespace TorsaLin.Synchronize.Tasks {
    internal class DateCheckTask : SynchronizeTask {
        public DateCheckTask() {
            Title = L10N.GetText ("Text.Device date");
        }

        public override async Task Worker ()
        {
            Message = L10N.GetText ("Text.Fetching current date from server");

            using (var client = new TorsaLin.DataService.DataProvider())
            {
                // Positive when the device is behind. For example, server 10:05 and device 10:00
                // give +5 minutes, which exceeds the default limit of 2 and throws reporting 5.
                var clockOffset = (await client.GetCurrentDate()) - DateTime.Now;

                // The comparison is strict, so an offset of exactly the limit passes.
                if (Math.Abs (clockOffset.TotalMinutes) > TerminalConfiguration.System.GetInteger("BatchSync.CheckDate.MinutesOffset", 2)) {
                    throw new Exception (string.Format (L10N.GetText ("Text.Date on device is off by {0} minutes"), Math.Abs ((int)clockOffset.TotalMinutes)));
                }
                Message = L10N.GetText ("Text.Date on device is ok");

            }
        }
    }
}
