/*
 * Runs one background refresh of local data at a time and broadcasts its progress over the
 * Xamarin.Forms MessagingCenter under the "StatusMessage" key. Start creates a new cancellation
 * source and launches DoUpdate on the thread pool, Cancel signals that source, and IsRunning reads
 * the stored task; all three take the same lock. DoUpdate creates a SyncAdapter, forwards its
 * status callbacks to the same channel, and keeps the idle timer disabled while it works. It
 * brackets the work with a Starting message and then a Finished, Canceled or Exception message.
 */
namespace TorsaLin.Sync
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using DependencyServices;
    using Helpers;
    using Utils;
    using Xamarin.Forms;

    public static class LocalDataUpdater
    {
        /// <summary>
        /// Guards _task and _cancellationTokenSource. Start reads IsRunning while already holding
        /// this lock, which works because the same thread can enter the lock again.
        /// </summary>
        private static object _lock = new object();

        private static Task _task;
        private static CancellationTokenSource _cancellationTokenSource;

        public static bool IsRunning
        {
            get
            {
                lock (_lock)
                {
                    // A null task counts as not running, and so does a task that finished, faulted
                    // or was canceled, so Start may run again after any of these.
                    return !(_task?.IsCompleted ?? true);
                }
            }
        }

        public static void Start()
        {
            lock (_lock)
            {
                if (IsRunning)
                {
                    throw new InvalidOperationException("Updater already running");
                }

                _cancellationTokenSource = new CancellationTokenSource();
                // The token is also passed to Task.Run, so a cancel that arrives before the
                // delegate starts leaves the task canceled without DoUpdate running.
                _task = Task.Run(async () => await DoUpdate(_cancellationTokenSource.Token),
                                 _cancellationTokenSource.Token);
            }
        }

        public static void Cancel()
        {
            lock (_lock)
            {
                _cancellationTokenSource?.Cancel();
            }
        }

        public class StatusMessage
        {
            public StatusMessage(Status status, string message)
            {
                Status = status;
                Message = message;
            }

            public Status Status { get; internal set; }
            public string Message { get; }
        }

        public enum Status
        {
            Starting,
            Finished,
            Message,
            Exception,
            Canceled,
            ProgressMessage
        }

        private static async Task DoUpdate(CancellationToken token)
        {
            try
            {
                Log.Info("Updating local data starting");
                MessagingCenter.Send(new StatusMessage(Status.Starting, string.Empty), "StatusMessage");

                // Posted to the UI thread; if no IIdleTimer is registered the null-conditional
                // call does nothing.
                Device.BeginInvokeOnMainThread(() => DependencyService.Get<IIdleTimer>()?.Disable());

                using (var sync = SyncAdapter.Create())
                {
                    if (sync == null)
                    {
                        throw new Exception(L10N.GetText("Error.Unable to create sync adapter"));
                    }

                    sync.OnStatus = status =>
                    {
                        MessagingCenter.Send(status, "StatusMessage");
                    };

                    await sync.UpdateLocalData(token);
                }

                // Reached only when UpdateLocalData returns without throwing, so a failed or
                // canceled run leaves the previous time in place.
                Settings.LastFullUpdate = DateTime.Now;

                Log.Info("Updating local data finished");
                MessagingCenter.Send(new StatusMessage(Status.Finished, string.Empty), "StatusMessage");
            }
            catch (OperationCanceledException) when (token.IsCancellationRequested)
            {
                // Only a cancellation raised through this run's own token reaches here and is
                // rethrown, so the stored task ends canceled. Any other exception, including the
                // one for a null adapter, becomes an Exception message carrying its text and is
                // not rethrown.
                MessagingCenter.Send(new StatusMessage(Status.Canceled, string.Empty), "StatusMessage");
                throw;
            }
            catch (Exception e)
            {
                MessagingCenter.Send(new StatusMessage(Status.Exception, e.Message), "StatusMessage");
                Log.Error(e, "Unable to update local data");
            }
            finally
            {
                // Runs on every path, so the idle timer is enabled again after success, failure
                // and cancellation alike.
                Device.BeginInvokeOnMainThread(() => DependencyService.Get<IIdleTimer>()?.Enable());
            }
        }
    }
}
