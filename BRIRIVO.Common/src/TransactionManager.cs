using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SolviTo.Business.Models;
using SQLite;
using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DependencyServices;
using Xamarin.Forms;

namespace BRIRIVO.Common
{
    /// <summary>
    /// Keeps each queued transaction in a local table until the server has it. Sending runs in
    /// the background, oldest first, and is retried after a failure.
    /// </summary>
    public class TransactionManager
    {
        [Table("TransactionQueue")]
        public class QueuedTransaction
        {
            [PrimaryKey, AutoIncrement]
            public int ID { get; set; }
            public string Transaction { get; set; }
        }

        private static readonly object _lock = new object();
        // One sender at a time for all managers, so no transaction is sent twice.
        private static readonly SemaphoreSlim _sending = new SemaphoreSlim(1, 1);
        private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(30);
        private static bool _retryScheduled;

        private readonly BusinessProvider _businessProvider;
        private readonly Page _page;
        private bool _errorShown;

        public TransactionManager(BusinessProvider businessProvider, Page page)
        {
            _businessProvider = businessProvider;
            _page = page;
            // Sends what an earlier run left in the queue.
            Task.Run(Send);
        }

        public static void Initialize()
        {
            lock (_lock)
            {
                using (var db = OpenDatabase())
                {
                    db.CreateTable<QueuedTransaction>();
                }
            }
        }

        public void Queue(Transaction transaction)
        {
            lock (_lock)
            {
                using (var db = OpenDatabase())
                {
                    db.Insert(new QueuedTransaction { Transaction = JsonConvert.SerializeObject(transaction) });
                }
            }
            Task.Run(Send);
        }

        private async Task Send()
        {
            // The queue is checked again after the sender is released, so a transaction queued
            // while another sender was finishing is not left behind.
            while (Next() != null && await _sending.WaitAsync(0))
            {
                try
                {
                    QueuedTransaction next;
                    while ((next = Next()) != null)
                    {
                        await _businessProvider.CreateTransaction(JsonConvert.DeserializeObject<Transaction>(next.Transaction));
                        lock (_lock)
                        {
                            using (var db = OpenDatabase())
                            {
                                db.Delete(next);
                            }
                        }
                    }
                    _errorShown = false;
                }
                catch (Exception e)
                {
                    // Tried again after a while, or at once when another transaction is queued.
                    if (!_retryScheduled)
                    {
                        _retryScheduled = true;
                        _ = Task.Delay(RetryDelay).ContinueWith(t =>
                        {
                            _retryScheduled = false;
                            return Send();
                        });
                    }
                    ShowError(e);
                    return;
                }
                finally
                {
                    _sending.Release();
                }
            }
        }

        private void ShowError(Exception e)
        {
            // Shown once until a send succeeds again, not on every retry.
            if (_errorShown)
                return;
            _errorShown = true;
            Device.BeginInvokeOnMainThread(async () => await _page.DisplayAlert(L10N.GetText("Title.Error message"), L10N.GetText("Error.Unable to send transaction") + Environment.NewLine + Environment.NewLine + e.Message, L10N.GetText("Button.Ok")));
        }

        private static QueuedTransaction Next()
        {
            lock (_lock)
            {
                using (var db = OpenDatabase())
                {
                    return db.Table<QueuedTransaction>().OrderBy(x => x.ID).FirstOrDefault();
                }
            }
        }

        private static SQLiteConnection OpenDatabase()
        {
            // The file name follows the namespace, giving "BRIRIVO.Common.db".
            return DependencyService.Get<ISQLite>().GetConnection(typeof(TransactionManager).Namespace + ".db");
        }
    }
}
