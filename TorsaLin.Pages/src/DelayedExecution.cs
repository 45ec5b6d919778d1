/*
 * Debounces an action for a page. Each Schedule call cancels any pending wait and starts a new
 * one. Execute is raised on the main thread only when a full timeout passes without another
 * Schedule call, because a cancelled delay ends as Canceled rather than RanToCompletion. The page
 * disappearing or an "AppSleep" message cancels the pending wait, so nothing fires.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TorsaLin.Sync;
using Xamarin.Forms;

namespace TorsaLin.Pages {
	public class DelayedExecution {
		private readonly Page _page;
		private readonly TimeSpan _timeout;
		private CancellationTokenSource _cancellationTokenSource;

		public event EventHandler Execute;

		public DelayedExecution(Page page, TimeSpan timeout) {
			_page = page;
			_timeout = timeout;
			_page.Disappearing += _page_Disappearing;
			MessagingCenter.Subscribe<SyncMessage>(this, "AppSleep", AppSleep);
		}

		public void Schedule() {
			_cancellationTokenSource?.Cancel();
			_cancellationTokenSource = new CancellationTokenSource();
			Task.Delay(_timeout, _cancellationTokenSource.Token).ContinueWith(t => {
				if (t.Status == TaskStatus.RanToCompletion) {
					Device.BeginInvokeOnMainThread(() => {
						Execute?.Invoke(this, new EventArgs());
					});
				}
			});
		}

		private void _page_Disappearing(object sender, EventArgs e) {
			_cancellationTokenSource?.Cancel();
		}

		private void AppSleep(SyncMessage obj) {
			_cancellationTokenSource?.Cancel();
		}
	}
}
