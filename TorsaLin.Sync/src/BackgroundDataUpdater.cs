/*
 * Runs a background loop that checks a crontab schedule once a minute against the time of the last
 * full update, and starts LocalDataUpdater when a run is due. Start and Stop share one lock, task
 * and CancellationTokenSource. Start launches the loop only when the AutomaticUpdate setting is on
 * and no earlier loop is still running. A ConfigurationChanged message stops the loop and restarts
 * it five seconds later, which reads both the setting and the crontab again.
 */
using Syvidex.Tools;
using TorsaLin.Helpers;
using TorsaLin.Utils;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorsaLin.Sync
{
    public static class BackgroundDataUpdater
    {
        static Task _task;
        private static readonly object _lock = new object();
        private static CancellationTokenSource _cancellationTokenSource;

        static object _configurationChangedSubscriber;

        public static void Start()
        {
            lock (_lock)
            {
                if (TerminalConfiguration.System.GetBoolean("AutomaticUpdate", false))
                {
                    // A null task, or one that has completed (including cancelled or faulted),
                    // allows a new loop; a loop that is still running is left alone.
                    if (_task?.IsCompleted ?? true)
                    {
                        _cancellationTokenSource = new CancellationTokenSource();

                        _task = Task.Run(async () => await DoUpdate(_cancellationTokenSource.Token), _cancellationTokenSource.Token);

                    }
                }
            }

            if (_configurationChangedSubscriber == null)
            {
                _configurationChangedSubscriber = new object();
                MessagingCenter.Subscribe<SyncMessage>(_configurationChangedSubscriber, "ConfigurationChanged", async (message) =>
                {
                    Stop();
                    // Stop only requests cancellation. If the old loop has not completed within
                    // these five seconds, Start sees it still running and launches nothing.
                    await Task.Delay(5000);
                    Start();
                });
            }
        }

        /// <summary>
        /// Ends at once, without logging, unless the app is activated, configured and logged in;
        /// the completed task then lets a later Start try again.
        /// </summary>
        private static async Task DoUpdate(CancellationToken token)
        {
            // Only when application is activated, terminal is configured and serviceclient is logged in.
            if (!Settings.IsActivated)
                return;

            if (!Settings.IsConfigured)
                return;

            if (!Settings.IsLoggedIn)
                return;

            string strCrontab = TerminalConfiguration.System.GetString("AutomaticUpdate.Crontab", "");
            var crontab = new Crontab(strCrontab);

            // 60000 ms between checks, so the first check comes a full minute after the loop
            // starts.
            var delay = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;
            Log.Debug("Automatic updater starting, crontab={0}", crontab.ToString());
            try
            {
                // Check every 60 seconds
                while (!token.IsCancellationRequested)
                {
                    await Task.Delay(delay, token);

                    var lastFullUpdate = Settings.LastFullUpdate.ToLocalTime();
                    // Any occurrence between the last full update and now means a run was missed
                    // or is due; the first one found is enough.
                    if (crontab.GetNextOccurrence(lastFullUpdate, DateTime.Now) != null)
                    {
                        Log.Info("Starting background update");

                        // Skips the start while a local update is already running. Any exception
                        // from Start is swallowed, so the loop keeps checking.
                        if (!LocalDataUpdater.IsRunning)
                        {
                            try
                            {
                                LocalDataUpdater.Start();
                            }
                            catch
                            {
                            }
                        }

                    }
                }
            }
            catch (TaskCanceledException) when (token.IsCancellationRequested)
            {
                // Cancellation raised by Task.Delay is rethrown, so the task ends cancelled. Any
                // other exception is logged as an error and ends the loop.
                Log.Debug("Automatic updater stopped");
                throw;
            }
            catch (Exception e)
            {
                Log.Error(e, "Unable to update local data");
            }
            Log.Debug("Automatic updater stopped");
        }

        public static void Stop()
        {
            lock (_lock)
            {
                _cancellationTokenSource?.Cancel();
            }
        }
    }
}
