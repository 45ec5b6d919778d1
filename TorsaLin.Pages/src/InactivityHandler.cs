/*
 * Raises Inactivity once, on the main thread, when a visible page goes the whole timeout without
 * Touch being called. Appearing and "AppResume" start a background polling worker with a fresh
 * token and reset the activity time. Disappearing and "AppSleep" cancel that worker, and both
 * messages are ignored while the page is hidden.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TorsaLin.Sync;
using Xamarin.Forms;

namespace TorsaLin.Pages {
	public class InactivityHandler {
		public event EventHandler Inactivity;
		private readonly Page _page;
		private readonly TimeSpan _timeout;
		private bool _isAppeared;
		private CancellationTokenSource _cancellationTokenSource;
		private DateTime _lastActivity;

		public InactivityHandler(Page page, TimeSpan timeout) {
			_page = page;
			_timeout = timeout;
			_lastActivity = DateTime.Now;
			_page.Appearing += _page_Appearing;
			_page.Disappearing += _page_Disappearing;
			MessagingCenter.Subscribe<SyncMessage>(this, "AppResume", AppResume);
			MessagingCenter.Subscribe<SyncMessage>(this, "AppSleep", AppSleep);
		}

		public void Touch() {
			_lastActivity = DateTime.Now;
		}

		private void AppSleep(SyncMessage obj) {
			if (!_isAppeared) return;
			InternalStop();
		}

		private void AppResume(SyncMessage obj) {
			if (!_isAppeared) return;
			InternalStart();
		}

		private void _page_Disappearing(object sender, EventArgs e) {
			_isAppeared = false;
			InternalStop();
		}

		private void _page_Appearing(object sender, EventArgs e) {
			_isAppeared = true;
			InternalStart();
		}

		private void InternalStart() {
			_lastActivity = DateTime.Now;
			_cancellationTokenSource = new CancellationTokenSource();
			Task.Run(() => Worker(_cancellationTokenSource.Token));
		}

		private void InternalStop() {
			_cancellationTokenSource.Cancel();
		}

		/// <summary>
		/// Checks once a second, and because the delay takes no token, a stop is noticed up to a
		/// second late. With a 30 s timeout and the last Touch 31 s ago, 30 − 31 = −1 s ≤ 0, so the
		/// event fires and the loop exits until the next start.
		/// </summary>
		private async void Worker(CancellationToken token) {
			while (!token.IsCancellationRequested) {
				await Task.Delay(1000);
				if (token.IsCancellationRequested) return;
				if ((_timeout - (DateTime.Now - _lastActivity)).TotalMilliseconds <= 0) {
					Device.BeginInvokeOnMainThread(() => {
						Inactivity?.Invoke(this, new EventArgs());
					});
					break;
				}
			}
		}
	}
}
