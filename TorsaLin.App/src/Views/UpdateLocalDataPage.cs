/*
 * Lets the user start, cancel and follow an update of local data run by LocalDataUpdater. While
 * the page is visible, progress arrives as StatusMessage objects through MessagingCenter, and each
 * one is applied to the view model on the main thread. The model's IsBusy flag decides which
 * labels are shown and whether the single button starts or cancels. A one-second timer counts down
 * from the elapsed time of the last finished run, and each finished run stores its own time as the
 * next estimate. When no full update has ever been done, the constructor starts one, and when it
 * finishes the app shows its main page.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using TorsaLin.DataService;
using TorsaLin.Helpers;
using TorsaLin.Sync;
using static TorsaLin.Sync.LocalDataUpdater;
using TorsaLin.ValueConverters;
using TorsaLin.ViewModels;
using Xamarin.Forms;

namespace TorsaLin.Views
{
    public class UpdateLocalDataPage : BaseView
    {
        UpdateLocalDataPageViewModel model;
        /// <summary>
        /// True only when the constructor started the first update itself; in that case a Finished
        /// message leads to the main page.
        /// </summary>
        readonly bool _updateStartedAutomatically;
        /// <summary>
        /// Times a run from its Starting message to Finished; Exception and Canceled reset it, so
        /// only completed runs become the estimate.
        /// </summary>
        readonly Stopwatch stopWatch = new System.Diagnostics.Stopwatch();

        public UpdateLocalDataPage()
        {
            model = new UpdateLocalDataPageViewModel
            {
                Title = T("Title.Update local data"),
                IsBusy = false,
                LastUpdate = (Settings.LastFullUpdate != DateTime.MinValue) ? Settings.LastFullUpdate.ToLocalTime().ToString("g") : "–",
                RemainingTime = Settings.ApproxUpdateTime
            };
            BindingContext = model;

            var statusActivityIndicator = new ActivityIndicator();
            // The spinner runs and is visible only while busy.
            statusActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            statusActivityIndicator.SetBinding(ActivityIndicator.IsVisibleProperty, "IsBusy");

            var progressText = new Label { FontSize = FontSize.Medium, HorizontalOptions = LayoutOptions.CenterAndExpand };
            progressText.SetBinding(Label.IsVisibleProperty, "IsBusy");
            progressText.SetBinding(Label.TextProperty, "ProgressText");

            var status = new Label { FontSize = FontSize.Normal, HorizontalOptions = LayoutOptions.CenterAndExpand };
            status.SetBinding(Label.IsVisibleProperty, "IsBusy");
            status.SetBinding(Label.TextProperty, "Status");

            var lastUpdate = new Label { FontSize = FontSize.Normal, HorizontalOptions = LayoutOptions.CenterAndExpand };
            // While idle, this is the only label shown, through the negated IsBusy binding.
            lastUpdate.SetBinding(Label.IsVisibleProperty, "IsBusy", converter: new NegateBooleanConverter());
            // The translated text is the format string, and the LastUpdate text is placed into it.
            lastUpdate.SetBinding(Label.TextProperty, "LastUpdate", stringFormat: T("Label.LastFullUpdate"));

            var remainingTime = new Label { FontSize = FontSize.Medium, HorizontalOptions = LayoutOptions.CenterAndExpand };
            remainingTime.SetBinding(Label.IsVisibleProperty, "IsBusy");
            remainingTime.SetBinding(Label.TextProperty, "RemainingTime",
                                     converter: new TimeSpanToTimeStringConverter());

            var dataServiceTooOld = new ContentView
            {
                Padding = 3,
                BackgroundColor = Color.Orange,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = model.DataServiceTooOld,
                Content = new Label { FontSize = FontSize.Normal, Text = T("Error.SolviTo Data Service is too old") }
            };
            // This binding replaces the initial IsVisible value and keeps the warning in step with
            // the model.
            dataServiceTooOld.SetBinding(ContentView.IsVisibleProperty, "DataServiceTooOld");

            Content = new StackLayout
            {
                Padding = 2,
                Children =
                    {
                        new StackLayout
                        {
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Children = { lastUpdate, status, progressText, remainingTime, statusActivityIndicator }
                        },
                        dataServiceTooOld
                    }
            };

            var btn = new Button
            {
                Text = T("Button.Start update"),
                Command = new Command(() => StartUpdate())
            };
            this.ButtonBar.Add(btn, ButtonColor.Color.Green);

            // The full-update menu exists only when incremental updating is configured, and that
            // setting defaults to off.
            if (TerminalConfiguration.System.GetBoolean("LocalData.IncrementalUpdate", false))
            {
                // Add menu for a manual full update
                ToolbarItems.Add(new ToolbarItem(T("Menu"), Icons.Toolbar.MoreVertical, Menu));
            }

            // One button serves both actions: each IsBusy change swaps its text, command and
            // colour between start and cancel.
            model.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "IsBusy")
                    {
                        btn.Text = model.IsBusy ? T("Button.Cancel update") : T("Button.Start update");
                        btn.Command = model.IsBusy ? new Command(() => CancelUpdate()) : new Command(() => StartUpdate());
                        ButtonColor.Apply(btn, model.IsBusy ? ButtonColor.Color.Red : ButtonColor.Color.Green);
                    }
                };

            // If no update has been performed yet, start
            // an initial update automatically
            if (Settings.LastFullUpdate == DateTime.MinValue)
            {
                // Must be set before StartUpdate so that a Finished message arriving later can
                // see it.
                _updateStartedAutomatically = true;
                StartUpdate();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Each appearance re-reads the updater's running state and the last full update time,
            // because status messages are only received while subscribed.
            model.IsBusy = LocalDataUpdater.IsRunning;
            model.LastUpdate = Settings.LastFullUpdate == DateTime.MinValue ? "–" : Settings.LastFullUpdate.ToLocalTime().ToString("g");

            // Subscribe for updater progress updates
            MessagingCenter.Subscribe<StatusMessage>(this, "StatusMessage", OnStatusMessage);

            SolviToState.Instance.PropertyChanged += SolviToStatePropertyChanged;
            // The current value is copied after subscribing, so the warning matches the shared
            // state from this point on.
            model.DataServiceTooOld = SolviToState.Instance.DataServiceTooOld;
        }

        void SolviToStatePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is SolviToState state)
            {
                // Only a change to true is copied here; a change back to false reaches the model
                // on the next OnAppearing.
                if (e.PropertyName == "DataServiceTooOld" && state.DataServiceTooOld)
                {
                    // The assignment goes through the main thread because the model property
                    // drives a bound view.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        model.DataServiceTooOld = state.DataServiceTooOld;
                    });
                }
            }
        }

        protected override void OnDisappearing()
        {
            // Unsubscribe from status message
            SolviToState.Instance.PropertyChanged -= SolviToStatePropertyChanged;
            // Pairs with the subscriptions in OnAppearing, so a hidden page receives no status
            // messages or state changes.
            MessagingCenter.Unsubscribe<StatusMessage>(this, "StatusMessage");
            base.OnDisappearing();
        }

        async void Menu()
        {
            // Offers a single choice; the returned text is matched against the same translated
            // label to detect that choice.
            var res = await DisplayActionSheet(T("Title.Menu"), T("Cancel"), null, new string[]
        {
            T("Button.Start full update")
        });

            if (res == T("Button.Start full update"))
            {
                // FULL UPDATE
                try
                {
                    // Set timestamp to DateTime.MinValue (1 Jan 0001 00:00:00)
                    // to force full update
                    Application.Instance.LocalConfiguration.SetDateTime("LocalData.IncrementalUpdate.LastModified", DateTime.MinValue);

                    // Unlike StartUpdate, this path schedules no countdown timer, so the remaining
                    // time is not counted down.
                    LocalDataUpdater.Start();
                    model.IsBusy = LocalDataUpdater.IsRunning;
                }
                catch (Exception ex)
                {
                    // A failure from Start is shown as an alert, and the busy flag is left as it
                    // was.
                    await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
                }
            }
        }

        void OnStatusMessage(StatusMessage message)
        {
            // All model and stopwatch changes run on the main thread, where the bound views are
            // updated.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Busy only for in-progress states; Finished, Exception and Canceled all clear it,
                // which also stops the countdown timer.
                model.IsBusy = (message.Status == LocalDataUpdater.Status.Starting
                                || message.Status == LocalDataUpdater.Status.Message
                                || message.Status == LocalDataUpdater.Status.ProgressMessage);

                switch (message.Status)
                {
                    case LocalDataUpdater.Status.Starting:
                        // Starts timing the run; the elapsed time is read when Finished arrives.
                        stopWatch.Start();
                        break;

                    case LocalDataUpdater.Status.Message:
                        model.Status = message.Message;
                        break;

                    case LocalDataUpdater.Status.ProgressMessage:
                        model.ProgressText = message.Message;
                        break;

                    case LocalDataUpdater.Status.Finished:
                        model.Status = message.Message;
                        // LastUpdate is re-read from Settings rather than taken from the message.
                        model.LastUpdate = Settings.LastFullUpdate.ToLocalTime().ToString("g");
                        stopWatch.Stop();
                        var elapsedTime = stopWatch.Elapsed;
                        stopWatch.Reset();

                        // The measured duration becomes the next countdown start: a run of 4 min
                        // 30 s makes the next update begin at 04:30.
                        Settings.ApproxUpdateTime = elapsedTime;

                        if (_updateStartedAutomatically)
                        {
                            // The page is left only after the automatic first update; a manual run
                            // stays on this page.
                            Application.Instance.ShowMainPage();
                        }
                        break;

                    case LocalDataUpdater.Status.Exception:
                        // Discards the partial timing, so a failed run does not change
                        // ApproxUpdateTime.
                        stopWatch.Reset();
                        await DisplayAlert(T("Title.Error message"), message.Message, T("Button.Ok"));
                        break;

                    case LocalDataUpdater.Status.Canceled:
                        // A canceled run is likewise left out of the estimate.
                        stopWatch.Reset();
                        model.Status = message.Message;
                        break;
                }
            });
        }

        void CancelUpdate()
        {
            // Only asks the updater to cancel; IsBusy is left to the next status message.
            LocalDataUpdater.Cancel();
        }

        void StartUpdate()
        {
            try
            {
                // The countdown restarts from the stored estimate on every start.
                model.RemainingTime = Settings.ApproxUpdateTime;
                // The callback fires every second, and returning false stops the timer. With an
                // estimate of 3 s it shows 2, 1 and 0 s and then stops on the fourth tick. It also
                // stops as soon as the model is idle or the updater is no longer running.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    if (model.IsBusy && LocalDataUpdater.IsRunning)
                    {
                        if (model.RemainingTime.TotalSeconds > 0)
                        {
                            model.RemainingTime = model.RemainingTime - TimeSpan.FromSeconds(1);
                        }
                        else
                        {
                            return false;
                        }
                        return model.IsBusy;
                    }
                    return false;
                });
                LocalDataUpdater.Start();
                // IsBusy follows the updater's own running flag right after Start, which lets the
                // timer ticks pass their check while the run lasts.
                model.IsBusy = LocalDataUpdater.IsRunning;
            }
            catch (Exception ex)
            {
                // Errors from starting are shown in an alert, which the method does not wait for.
                DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
        }

        /// <summary>
        /// Turns the remaining time into the countdown text bound on this page.
        /// </summary>
        private class TimeSpanToTimeStringConverter : IValueConverter
        {
            public static readonly TimeSpanToTimeStringConverter Instance = new TimeSpanToTimeStringConverter();
            private static readonly TimeSpan zero = TimeSpan.FromSeconds(0);

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var timeSpan = (TimeSpan)value;
                // Zero or negative time yields an empty string, so the label is blank once the
                // countdown has run out.
                if (timeSpan <= zero)
                {
                    return "";
                }

                // Formats as minutes and seconds, with hours in front from one hour on: 1 h 2 min
                // 5 s shows as 1:02:05.
                return L10N.GetText("ApproxRemainingTime") + (timeSpan.TotalHours >= 1 ? $"{(int)timeSpan.TotalHours}:" : "") + $"{timeSpan:mm\\:ss}";
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The countdown binding only flows from model to label, so converting back is not
                // supported.
                throw new NotImplementedException("TimeSpanToTimeStringConverter.ConvertBack");
            }
        }
    }
}
